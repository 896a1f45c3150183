using System.Globalization;
using Npgsql;

namespace Melreza.WebStore.Compatibility.Data
{
    /// <summary>
    /// Extranet user, as stored in melreza.webstoreUser.
    /// </summary>
    public class User
    {
        /// <summary>
        /// The culture the user's screens are shown in; invariant when none is stored.
        /// </summary>
        public CultureInfo UICulture { get; private set; }

        /// <summary>
        /// Returns the user with the given login, or null when no user has it.
        /// </summary>
        /// <param name="login">The login of the user.</param>
        public static User GetByLogin(string login)
        {
            using (NpgsqlConnection connection = Runtime.Application.OpenConnection())
            using (NpgsqlCommand command = new NpgsqlCommand("select PreferedUICultureId from melreza.webstoreUser where Login = @Login", connection))
            {
                command.Parameters.AddWithValue("Login", login);
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    return new User { UICulture = reader.IsDBNull(0) ? CultureInfo.InvariantCulture : new CultureInfo(reader.GetInt32(0)) };
                }
            }
        }
    }
}
