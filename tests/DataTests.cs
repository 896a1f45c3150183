/*
 * Integration tests that write their own rows with Database.Execute, read them back through
 * User.GetByLogin and ExtensionManager, and delete them in finally blocks even when an assertion
 * fails. Guid suffixes keep each test's logins and names from clashing with other rows in the same
 * tables.
 */
using System;
using System.Linq;
using Melreza.WebStore.Compatibility.Data;
using Melreza.WebStore.Compatibility.Managers;
using Xunit;

namespace Melreza.WebStore.Extranet.Web.Tests
{
    /// <summary>
    /// The runtime's data access, started as ApplicationModule.Init starts it, over App.config.
    /// </summary>
    public class DataTests
    {
        /// <summary>
        /// xUnit constructs the class once per test, so every test sets the connection string that
        /// OpenConnection reads.
        /// </summary>
        public DataTests()
        {
            Runtime.Application.Start();
        }

        [Fact]
        public void GetByLoginGivesTheStoredUICultureOrNullForAnUnknownLogin()
        {
            string login = "culture." + Guid.NewGuid() + "@tests";
            string withoutCulture = "none." + Guid.NewGuid() + "@tests";
            // One row stores culture id 1036 and the other null, so both branches of the IsDBNull
            // check in GetByLogin are exercised.
            Database.Execute("insert into melreza.webstoreUser(UserId, Login, PreferedUICultureId) values (@p0, @p1, 1036), (@p2, @p3, null)", Guid.NewGuid(), login, Guid.NewGuid(), withoutCulture);
            try
            {
                Assert.Equal("fr-FR", User.GetByLogin(login).UICulture.Name);
                Assert.Equal(System.Globalization.CultureInfo.InvariantCulture, User.GetByLogin(withoutCulture).UICulture);
                // A login with no row makes reader.Read return false, so GetByLogin returns null.
                Assert.Null(User.GetByLogin("unknown." + Guid.NewGuid()));
            }
            finally
            {
                Database.Execute("delete from melreza.webstoreUser where Login in (@p0, @p1)", login, withoutCulture);
            }
        }

        [Fact]
        public void GetExtensionInfosGivesActiveAndInactiveExtensionsInStoredOrder()
        {
            // The Zeta name is inserted first yet sorts after Alpha, so expecting it first checks
            // ordering by ExtensionId and not by name.
            string first = "Zeta" + Guid.NewGuid().ToString("N"), second = "Alpha" + Guid.NewGuid().ToString("N");
            Database.Execute("insert into melreza.extension(Name, Version, IsActive) values (@p0, '2.1', false), (@p1, '1.0', true)", first, second);
            try
            {
                var stored = new ExtensionManager().GetExtensionInfos().Where(ei => ei.Name == first || ei.Name == second).ToList();

                Assert.Equal(new[] { first + " 2.1 False", second + " 1.0 True" }, stored.Select(ei => ei.Name + " " + ei.Version + " " + ei.IsActive));
            }
            finally
            {
                Database.Execute("delete from melreza.extension where Name in (@p0, @p1)", first, second);
            }
        }
    }
}
