/*
 * Reads every row of melreza.extension, ordered by ExtensionId, into ExtensionInfo objects over a
 * connection from Runtime.Application.OpenConnection, so Runtime.Application.Start must have run
 * first.
 */
using System.Collections.Generic;
using Melreza.WebStore.Extensions;
using Npgsql;

namespace Melreza.WebStore.Compatibility.Managers
{
    /// <summary>
    /// Reads the installed extensions from melreza.extension.
    /// </summary>
    public class ExtensionManager
    {
        /// <summary>
        /// Returns every installed extension, active or not, in stored order.
        /// </summary>
        public IEnumerable<ExtensionInfo> GetExtensionInfos()
        {
            // The list is filled completely inside the using blocks, so callers can enumerate it
            // after the reader and connection are disposed; an empty table gives an empty list,
            // not null.
            List<ExtensionInfo> extensionInfos = new List<ExtensionInfo>();
            using (NpgsqlConnection connection = Runtime.Application.OpenConnection())
            using (NpgsqlCommand command = new NpgsqlCommand("select Name, Version, IsActive from melreza.extension order by ExtensionId", connection))
            using (NpgsqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    extensionInfos.Add(new ExtensionInfo { Name = reader.GetString(0), Version = reader.GetString(1), IsActive = reader.GetBoolean(2) });
                }
            }
            return extensionInfos;
        }
    }
}
