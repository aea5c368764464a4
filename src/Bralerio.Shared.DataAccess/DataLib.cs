using System;
using System.Data;
using Npgsql;

namespace Bralerio.Shared.DataAccess
{
    /// <summary>
    /// Holds the connection string of the back office's PostgreSQL database and opens every
    /// connection to it. The connection string is read from the BRALERIO_CONNECTION environment
    /// variable.
    /// </summary>
    public class DataLib
    {
        /// <summary>
        /// The environment variable that holds the connection string.
        /// </summary>
        public const string ConnectionSetting = "BRALERIO_CONNECTION";

        private string connectionString = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataLib" /> class from the connection
        /// setting.
        /// </summary>
        public DataLib()
        {
            connectionString = Environment.GetEnvironmentVariable(ConnectionSetting);
            if (string.IsNullOrEmpty(connectionString))
            {
                throw new InvalidOperationException("The environment variable " + ConnectionSetting + " holds no connection string.");
            }
        }

        /// <summary>
        /// Opens a new connection; the caller disposes it.
        /// </summary>
        public NpgsqlConnection OpenConnection()
        {
            NpgsqlConnection connection = new NpgsqlConnection(connectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Runs a query and returns its rows.
        /// </summary>
        public DataTable GetDataTable(string sql, params NpgsqlParameter[] parameters)
        {
            DataTable table = new DataTable();
            using (NpgsqlConnection connection = OpenConnection())
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(CreateCommand(connection, null, sql, parameters)))
            {
                adapter.Fill(table);
            }
            return table;
        }

        /// <summary>
        /// Runs a query and returns the first column of its first row.
        /// </summary>
        public object ExecuteScalar(string sql, params NpgsqlParameter[] parameters)
        {
            using (NpgsqlConnection connection = OpenConnection())
            {
                return CreateCommand(connection, null, sql, parameters).ExecuteScalar();
            }
        }

        /// <summary>
        /// Builds a command on an open connection, in the transaction when one is given.
        /// </summary>
        public static NpgsqlCommand CreateCommand(NpgsqlConnection connection, NpgsqlTransaction transaction, string sql, params NpgsqlParameter[] parameters)
        {
            NpgsqlCommand command = new NpgsqlCommand(sql, connection, transaction);
            command.Parameters.AddRange(parameters);
            return command;
        }
    }
}
