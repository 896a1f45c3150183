/*
 * Extends the SQL membership provider so that a successfully created user also gets a row in
 * melreza.webstoreUser, keyed by the provider's user key.
 */
using Melreza.WebStore.Runtime;
using System.Data.SqlClient;
using System.Web.Security;

namespace Melreza.WebStore.Extranet.Web.Security
{
    public class ExtranetMembershipProvider : SqlMembershipProvider
    {
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            MembershipUser user = base.CreateUser(username, password, email, passwordQuestion, passwordAnswer, isApproved, providerUserKey, out status);
            // On any status other than Success no row is inserted, and the base result is returned
            // as it came.
            if (status == MembershipCreateStatus.Success)
            {
                UnitOfWorkContext.Current.Entities.ExecuteStoreCommand("insert into melreza.webstoreUser(UserId) values(@UserId)", new SqlParameter()
                {
                    ParameterName = "UserId", Value = user.ProviderUserKey
                });
            }
            return user;
        }
    }
}
