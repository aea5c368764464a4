/*
 * Each insert builds a new DataLib, so it needs BRALERIO_CONNECTION set and runs on a connection
 * of its own, apart from the code under test. Parameters and DBParameters turn name-value tuples
 * into the case-insensitive collections that queries take. FilterCriteria builds the criteria
 * table of a paged view.
 */
using System.Data;
using Npgsql;
using Bralerio.Shared;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;

namespace Bralerio.AppServices.Tests
{
    /// <summary>
    /// Fills the tables that other parts of the larger program keep, with plain SQL, and builds
    /// the parameters of a query.
    /// </summary>
    internal static class Database
    {
        public static int AddMember(string shortName, int? groupID = null)
        {
            // RETURNING hands the new MembID back through ExecuteScalar. The short name fills
            // FullName too, and a missing group is sent as DBNull so that GrouID is stored as
            // NULL.
            return (int)new DataLib().ExecuteScalar("INSERT INTO Members (ShorName, FullName, GrouID) VALUES (@name, @name, @group) RETURNING MembID",
                new NpgsqlParameter("name", shortName), new NpgsqlParameter("group", (object)groupID ?? System.DBNull.Value));
        }

        public static int AddGroup(string code)
        {
            // The code doubles as GrouName, and the new GrouID comes back through RETURNING.
            return (int)new DataLib().ExecuteScalar("INSERT INTO Groups (GrouCode, GrouName) VALUES (@code, @code) RETURNING GrouID", new NpgsqlParameter("code", code));
        }

        public static int AddScrip(string fullName)
        {
            return (int)new DataLib().ExecuteScalar("INSERT INTO Scrips (ScriFullName) VALUES (@name) RETURNING ScriID", new NpgsqlParameter("name", fullName));
        }

        public static ProcessParameters Parameters(params (string Name, object Value)[] values)
        {
            ProcessParameters parameters = new ProcessParameters();
            // Names are keys compared regardless of case, so passing ("Date", 1) and ("date", 2)
            // together makes Add throw ArgumentException.
            foreach ((string name, object value) in values)
            {
                parameters.Add(new ProcessParameter(name, value));
            }
            return parameters;
        }

        /// <summary>
        /// The table of a report's one data member.
        /// </summary>
        public static DataTable Report(DataMembers members)
        {
            // Fails the test unless the report returned exactly one data member, then takes the
            // first table of its DataSource.
            return Xunit.Assert.Single(members).DataSource.Tables[0];
        }

        public static DBParameters DBParameters(params (string Name, object Value)[] values)
        {
            DBParameters parameters = new DBParameters();
            foreach ((string name, object value) in values)
            {
                parameters.Add(name, value);
            }
            return parameters;
        }

        /// <summary>
        /// A filter criteria table of a paged view, a row per criterion.
        /// </summary>
        public static DataTable FilterCriteria(params (string ColumnName, string Operator, object Value)[] criteria)
        {
            DataTable table = new DataTable();
            table.Columns.Add("ColumnName");
            table.Columns.Add("Operator");
            // This column is typed object so each criterion keeps its value's own type, while the
            // two columns above default to string.
            table.Columns.Add("Value", typeof(object));
            foreach ((string column, string comparison, object value) in criteria)
            {
                table.Rows.Add(column, comparison, value);
            }
            return table;
        }
    }
}
