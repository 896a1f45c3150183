using System.Configuration;
using Npgsql;

namespace Melreza.WebStore.Extranet.Web.Tests
{
    /// <summary>
    /// Writes the rows the tests need in the application database named by App.config.
    /// </summary>
    static class Database
    {
        public static void Execute(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["APPLICATION"].ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("p" + i, values[i]);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
