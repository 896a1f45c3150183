using System.Configuration;
using Melreza.WebStore.Extranet.Web.UI.Tools;
using Npgsql;

namespace Melreza.WebStore.Runtime
{
    /// <summary>
    /// Runtime of the web store: holds the data access that the compatibility layer uses.
    /// </summary>
    public static class Application
    {
        private static string _connectionString;

        /// <summary>
        /// Reads the application connection string from the configuration; harmless when repeated.
        /// </summary>
        public static void Start()
        {
            _connectionString = ConfigurationManager.ConnectionStrings[ConstantManager.SECTION_APPLICATION].ConnectionString;
        }

        /// <summary>
        /// Releases the pooled database connections.
        /// </summary>
        public static void Stop()
        {
            NpgsqlConnection.ClearAllPools();
        }

        /// <summary>
        /// Opens a connection to the application database; the runtime must have been started.
        /// </summary>
        internal static NpgsqlConnection OpenConnection()
        {
            NpgsqlConnection connection = new NpgsqlConnection(_connectionString);
            connection.Open();
            return connection;
        }
    }
}
