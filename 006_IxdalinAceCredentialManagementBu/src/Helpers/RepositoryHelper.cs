/*
 * ADO.NET helpers that run a parameterized SQL text on a SqlConnection and shape the result: one
 * object mapped from the first row, a list built from the first column, or a single converted
 * scalar. Each method opens the connection only if it is not already open and, in finally, closes
 * it only in that case, so a caller's open connection stays open after the call.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;

using Microsoft.Data.SqlClient;

namespace Ixdalin.Ace.CredentialManagement.BusinessLibrary.Helpers
{
    public static class RepositoryHelper
    {
        public static async Task<T> GetAsync<T>(SqlConnection sqlConnection, string sqlQuery, params SqlParameter[] parameters)
            where T : class, new()
        {
            // Every public property of T needs a column of the same name in the result, since each
            // is read by name.
            PropertyInfo[] properties = typeof(T).GetProperties();

            bool isOpen = sqlConnection.State == System.Data.ConnectionState.Open;

            if (!isOpen)
            {
                sqlConnection.Open();
            }

            try
            {
                var command = new SqlCommand(sqlQuery, sqlConnection);
                command.Parameters.AddRange(parameters);
                using (var reader = await command.ExecuteReaderAsync())
                {
                    // Only the first row is mapped; any later rows are ignored.
                    if (reader.Read())
                    {
                        T result = new T();
                        properties.ForEach(prop =>
                        {
                            var value = reader[prop.Name];
                            // DBNull becomes null; other values are assigned without conversion,
                            // so the column types must match the property types.
                            prop.SetValue(result, value == DBNull.Value ? null : value, null);
                        });

                        return result;
                    }
                }

                // A query with no rows gives null.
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

        /// <summary>
        /// First column of every row of the query, converted to T.
        /// </summary>
        public static async Task<List<T>> GetListAsync<T>(this SqlConnection sqlConnection, string sqlQuery, params SqlParameter[] parameters)
        {
            bool isOpen = sqlConnection.State == System.Data.ConnectionState.Open;
            if (!isOpen)
            {
                await sqlConnection.OpenAsync();
            }

            try
            {
                var command = new SqlCommand(sqlQuery, sqlConnection);
                command.Parameters.AddRange(parameters);
                var result = new List<T>();
                using (var reader = await command.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                    {
                        // Column 0 of each row is read directly as T, so its database type must
                        // match T.
                        result.Add(reader.GetFieldValue<T>(0));
                    }
                }
                return result;
            }
            finally
            {
                if (!isOpen)
                {
                    sqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// First column of the first row the batch returns; a batch that returns no rows gives the
        /// number of rows it changed.
        /// </summary>
        public static async Task<T> ExecuteSqlScalarAsync<T>(this SqlConnection sqlConnection, string sqlQuery, params SqlParameter[] parameters)
        {
            bool isOpen = sqlConnection.State == System.Data.ConnectionState.Open;
            if (!isOpen)
            {
                await sqlConnection.OpenAsync();
            }

            try
            {
                var command = new SqlCommand(sqlQuery, sqlConnection);
                command.Parameters.AddRange(parameters);
                using (var reader = await command.ExecuteReaderAsync())
                {
                    if (await reader.ReadAsync())
                    {
                        // The first column of the first row is converted to T with
                        // Convert.ChangeType.
                        return (T)Convert.ChangeType(reader.GetValue(0), typeof(T));
                    }
                    // The reader is closed first because RecordsAffected is only final once it is
                    // closed.
                    await reader.CloseAsync();
                    return (T)Convert.ChangeType(reader.RecordsAffected, typeof(T));
                }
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
