/*
 * Extension methods turn a flat sequence, where each item yields its own key and its parent's key,
 * into an IHierarchicalEnumerable; the shorter overloads forward to the full one and supply an
 * empty string as the type and path of every element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Melreza.WebStore.Extranet.Web.UI
{
    public static class LinqHierarchicalExtension
    {
        public static IHierarchicalEnumerable ToHierarchicalEnumerable<TElement, TKey>(this IEnumerable<TElement> elements,
            Func<TElement, TKey> getCurrentID,
            Func<TElement, TKey> getParentID,
            TKey rootValue)
        {
            return ToHierarchicalEnumerable(elements, getCurrentID, getParentID, obj => string.Empty, obj => string.Empty, rootValue);
        }

        public static IHierarchicalEnumerable ToHierarchicalEnumerable<TElement, TKey>(this IEnumerable<TElement> elements,
            Func<TElement, TKey> getCurrentID,
            Func<TElement, TKey> getParentID,
            Func<TElement, string> getType,
            TKey rootValue)
        {
            // Only the path is defaulted here; the caller's type selector is passed through
            // unchanged.
            return ToHierarchicalEnumerable(elements, getCurrentID, getParentID, getType, obj => string.Empty, rootValue);
        }

        public static IHierarchicalEnumerable ToHierarchicalEnumerable<TElement, TKey>(this IEnumerable<TElement> elements,
            Func<TElement, TKey> getCurrentID,
            Func<TElement, TKey> getParentID,
            Func<TElement, string> getType,
            Func<TElement, string> getPath,
            TKey rootValue)
        {
            // Each call builds a new, empty cache keyed by element ID, so nodes are not shared
            // between results of separate calls.
            var cache = new Dictionary<TKey, LinqNodeCollection<TElement, TKey>.LinqNode>();
            // ToList reads the source sequence once, so later changes to it are not seen by the
            // returned collection.
            return new LinqNodeCollection<TElement, TKey>(elements.ToList(), getCurrentID, getParentID, getType, getPath, cache, rootValue);
        }
    }
}
