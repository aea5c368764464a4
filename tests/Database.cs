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
            return (int)new DataLib().ExecuteScalar("INSERT INTO Members (ShorName, FullName) VALUES (@name, @name) RETURNING MembID", new NpgsqlParameter("name", shortName));
        }

        public static int AddScrip(string fullName)
        {
            return (int)new DataLib().ExecuteScalar("INSERT INTO Scrips (ScriFullName) VALUES (@name) RETURNING ScriID", new NpgsqlParameter("name", fullName));
        }
    }
}
