using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;
using Bralerio.Shared;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.DAL.VMGold
{
    /// <summary>
    /// The paged table views. A view is a query filtered by the filter parameters given; a page
    /// of it is further filtered by the rows of a filter criteria table (ColumnName, Operator,
    /// Value) and sorted by one column (OrderByColumn, OrderBy ASC or DESC). Filter and sort
    /// columns are taken only from the view's own columns, and pages are numbered from 1.
    /// </summary>
    public class TableViewDAL : IFTInvestmentMaturityTableViewDAL
    {
        /// <summary>
        /// The rows of a page, as PPFAccountMaturityReportBL.GetData asks for view 313.
        /// </summary>
        public const int PageSize = 33;

        /// <summary>
        /// The fixed-term deposits of the member, group and maturity dates asked for, with what
        /// they mature to.
        /// </summary>
        internal static readonly string FixedTermMaturities = "SELECT f.FixeTermID, m.MembID, m.FullName, f.RefeNumb, f.InveDate, f.MatuDate, f.Amount, f.InteRate,"
            + " MaturityAmount(f.Amount, f.InteRate, s.CompFreq, f.InveDate, f.MatuDate) AS MatuAmount"
            + " FROM FixedTerm f JOIN Members m ON m.MembID = f.MembID LEFT JOIN InvestmentScheme s ON s.ScheCode = f.InveID"
            + " WHERE " + QueryParameters.MemberFilter + " AND " + QueryParameters.DateFilter("f.MatuDate");

        /// <summary>
        /// View 313: the PPF accounts of the member, group and maturity dates asked for, with
        /// their balance.
        /// </summary>
        internal static readonly string PPFAccountMaturities = "SELECT a.PPFAccoID, m.MembID, m.FullName, a.AccoNumb, a.BankName, a.OpenDate, a.MatuDate,"
            + " (SELECT COALESCE(SUM(" + NLDAL.PPFSignedAmount + "), 0) FROM PPFTransaction t WHERE t.PPFAccoID = a.PPFAccoID) AS Balance"
            + " FROM PPFAccount a JOIN Members m ON m.MembID = a.MembID WHERE " + QueryParameters.MemberFilter + " AND " + QueryParameters.DateFilter("a.MatuDate");

        private static readonly string[] Operators = { "=", "<>", "<", "<=", ">", ">=", "LIKE" };

        private DataLib dataLibrary = null;

        public TableViewDAL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// A page of the view of that number.
        /// </summary>
        public DataTable GetTablePageView(int viewID, int currentPageIndex, int pageSize, DataTable filterCriteriaTable, string orderByColumn, string orderBy)
        {
            if (viewID != 313)
            {
                throw new NotSupportedException("The table view " + viewID + " is not served.");
            }
            return GetPage(PPFAccountMaturities, null, currentPageIndex, pageSize, filterCriteriaTable, orderByColumn, orderBy);
        }

        /// <summary>
        /// One row: the RecordCount of the maturing deposits asked for.
        /// </summary>
        public DataTable GetTableViewRecord(DBParameters parameters)
        {
            List<NpgsqlParameter> values = new List<NpgsqlParameter>();
            try
            {
                return dataLibrary.GetDataTable("SELECT COUNT(*) AS RecordCount" + Filtered(FixedTermMaturities, parameters, values, out _), values.ToArray());
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The page CurrentPage of the maturing deposits asked for.
        /// </summary>
        public DataTable GetTableViewPageData(DBParameters parameters)
        {
            return GetPage(FixedTermMaturities, parameters, Convert.ToInt32(QueryParameters.Value(parameters, "CurrentPage") ?? 1), PageSize, null,
                Convert.ToString(QueryParameters.Value(parameters, "OrderByColumn")), Convert.ToString(QueryParameters.Value(parameters, "OrderBy")));
        }

        /// <summary>
        /// The number of rows of the view that the parameters, and their FilterCriteriaTable,
        /// keep.
        /// </summary>
        internal int GetCount(string view, DBParameters parameters)
        {
            List<NpgsqlParameter> values = new List<NpgsqlParameter>();
            return Convert.ToInt32(dataLibrary.ExecuteScalar("SELECT COUNT(*)" + Filtered(view, parameters, values, out _), values.ToArray()));
        }

        private DataTable GetPage(string view, DBParameters parameters, int currentPage, int pageSize, DataTable filterCriteria, string orderByColumn, string orderBy)
        {
            List<NpgsqlParameter> values = new List<NpgsqlParameter>();
            DataColumnCollection columns = null;
            string rows = null;
            try
            {
                rows = Filtered(view, parameters, values, out columns, filterCriteria);
                string key = columns[0].ColumnName;
                string order = string.IsNullOrEmpty(orderByColumn) ? key : Column(columns, orderByColumn).ColumnName;
                return dataLibrary.GetDataTable("SELECT v.*" + rows + " ORDER BY v." + order + (string.Equals(orderBy, "DESC", StringComparison.OrdinalIgnoreCase) ? " DESC" : " ASC")
                    + ", v." + key + " LIMIT " + pageSize + " OFFSET " + (currentPage - 1) * pageSize, values.ToArray());
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The FROM and WHERE clauses of the view's rows that the parameters and the filter
        /// criteria (those given, or else the parameters' FilterCriteriaTable) keep, adding their
        /// values; columns are the view's columns.
        /// </summary>
        private string Filtered(string view, DBParameters parameters, List<NpgsqlParameter> values, out DataColumnCollection columns, DataTable filterCriteria = null)
        {
            string rows = " FROM (" + view + ") v WHERE true";
            columns = dataLibrary.GetDataTable("SELECT *" + rows + " LIMIT 0", QueryParameters.From(parameters)).Columns;
            values.AddRange(QueryParameters.From(parameters));
            filterCriteria = filterCriteria ?? QueryParameters.Value(parameters, "FilterCriteriaTable") as DataTable;
            foreach (DataRow criterion in filterCriteria == null ? new DataRow[0] : filterCriteria.Select())
            {
                DataColumn column = Column(columns, Convert.ToString(criterion["ColumnName"]));
                string comparison = Convert.ToString(criterion["Operator"]).ToUpperInvariant();
                if (Array.IndexOf(Operators, comparison) < 0)
                {
                    throw new ArgumentException("The operator " + comparison + " is refused.");
                }
                values.Add(new NpgsqlParameter("f" + values.Count, Convert.ChangeType(criterion["Value"], column.DataType)));
                rows += " AND v." + column.ColumnName + " " + comparison + " @" + values[values.Count - 1].ParameterName;
            }
            return rows;
        }

        private static DataColumn Column(DataColumnCollection columns, string name)
        {
            if (!columns.Contains(name))
            {
                throw new ArgumentException("The view has no column " + name + ".");
            }
            return columns[name];
        }
    }
}
