/*
 * Runs a SQL query and maps the first result row onto a new T by matching column names to property
 * names, returning null when there is no row.
 */
using Microsoft.Data.SqlClient;

namespace Ixdalin.Ace.VisitorManagement.BusinessLibrary.Helpers
{
    public static class RepositoryHelper
    {
        public static async Task<T?> GetAsync<T>(SqlConnection sqlConnection,
                string sqlQuery,
                params SqlParameter[] parameters) where T : class, new()
        {
            var properties = typeof(T).GetProperties();
            // A connection that was already open is left open; one opened here is closed in the
            // finally block.
            var isOpen = sqlConnection.State == System.Data.ConnectionState.Open;
            if (!isOpen)
            {
                sqlConnection.Open();
            }
            try
            {
                var command = new SqlCommand(sqlQuery, sqlConnection);

                command.Parameters.AddRange(parameters);

                using var reader = await command.ExecuteReaderAsync();

                if (reader.Read())
                {
                    var record = new T();
                    properties.ForEach((prop) =>
                    {
                        // Every public property of T needs a column of the same name in the
                        // result; DBNull becomes null.
                        var value = reader[prop.Name];
                        prop.SetValue(record, value == DBNull.Value ? null : value);
                    });
                    return record;
                }

                return null;
            }
            finally
            {
                if (!isOpen)
                {
                    sqlConnection.Close();
                }
            }
        }
    }
}
