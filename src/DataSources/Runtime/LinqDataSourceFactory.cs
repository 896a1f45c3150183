/*
 * Wraps any IQueryable in a LinqDataSource whose projection hands back each element unchanged.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Melreza.WebStore.Extranet.Web.DataSources.Runtime
{
    public static class LinqDataSourceFactory
    {
        public static LinqDataSource<T, T> CreateFrom<T>(IQueryable<T> query)
        {
            var pe = Expression.Parameter(typeof(T), "o");
            // The lambda body is the parameter itself, giving o => o.
            var expr = Expression.Lambda<Func<T, T>>(pe, new ParameterExpression[] { pe});
            return new LinqDataSource<T, T>(query, expr);
        }
    }
}
