using Npgsql;
using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.Tests
{
    /// <summary>
    /// Fills the tables that other parts of the larger program keep, with plain SQL.
    /// </summary>
    internal static class Database
    {
        public static int AddMember(string shortName)
        {
            using (NpgsqlConnection connection = new DataLib().OpenConnection())
            {
                NpgsqlCommand command = new NpgsqlCommand("INSERT INTO Members (ShorName, FullName) VALUES (@name, @name) RETURNING MembID", connection);
                command.Parameters.AddWithValue("name", shortName);
                return (int)command.ExecuteScalar();
            }
        }

        public static int AddScrip(string fullName)
        {
            using (NpgsqlConnection connection = new DataLib().OpenConnection())
            {
                NpgsqlCommand command = new NpgsqlCommand("INSERT INTO Scrips (ScriFullName) VALUES (@name) RETURNING ScriID", connection);
                command.Parameters.AddWithValue("name", fullName);
                return (int)command.ExecuteScalar();
            }
        }
    }
}
