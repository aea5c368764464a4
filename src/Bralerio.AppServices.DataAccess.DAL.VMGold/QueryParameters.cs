using System;
using Npgsql;
using Bralerio.Shared;
using Bralerio.Shared.Report;

namespace Bralerio.AppServices.DataAccess.DAL.VMGold
{
    /// <summary>
    /// The filter parameters of the report, portfolio and details queries. A query filters by a
    /// column only when a parameter of the column's name is given: a name that is not given goes
    /// in as NULL, which its clause reads as "any".
    /// </summary>
    internal static class QueryParameters
    {
        /// <summary>
        /// The names of the filter parameters.
        /// </summary>
        public static readonly string[] FilterNames = { "MembID", "GrouID", "PPFAccoID", "PPFTranID", "DemaAccoID", "ScriID", "StartDate", "EndDate" };

        /// <summary>
        /// The clauses that keep the rows of the member MembID and of the group GrouID, on the
        /// Members table aliased m.
        /// </summary>
        public static readonly string MemberFilter = Filter("m.MembID", "MembID") + " AND " + Filter("m.GrouID", "GrouID");

        /// <summary>
        /// The clause that keeps the rows whose column equals the parameter of that name, or
        /// compares to it as the comparison given.
        /// </summary>
        public static string Filter(string column, string name, string comparison = "=")
        {
            return "(" + column + " " + comparison + " @" + name + " OR @" + name + " IS NULL)";
        }

        /// <summary>
        /// The clause that keeps the rows whose date column lies between StartDate and EndDate.
        /// </summary>
        public static string DateFilter(string column)
        {
            return Filter(column, "StartDate", ">=") + " AND " + Filter(column, "EndDate", "<=");
        }

        /// <summary>
        /// Returns a parameter of each name, or of each filter name when none is named, with the
        /// value given under it, or NULL.
        /// </summary>
        public static NpgsqlParameter[] From(ProcessParameters parameters, params string[] names)
        {
            return From(names.Length > 0 ? names : FilterNames, name => parameters != null && parameters.Contains(name) ? parameters[name].Value : null);
        }

        /// <summary>
        /// Returns a parameter of each filter name with the value given under it, or NULL.
        /// </summary>
        public static NpgsqlParameter[] From(DBParameters parameters)
        {
            return From(FilterNames, name => Value(parameters, name));
        }

        private static NpgsqlParameter[] From(string[] names, Func<string, object> value)
        {
            return Array.ConvertAll(names, name => new NpgsqlParameter(name, value(name) ?? DBNull.Value));
        }

        /// <summary>
        /// The value given under the name, or null when none was given.
        /// </summary>
        public static object Value(DBParameters parameters, string name)
        {
            return parameters != null && parameters.Contains(name) ? parameters[name].Value : null;
        }
    }
}
