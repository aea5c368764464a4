/*
 * Serves the PPF account maturity list and report. Three query methods each build a fresh
 * data-access object through CreateDALInstance and pass the caller's DBParameters to the matching
 * method, returning its DataTable or count unchanged. GetData takes a different path. It reads
 * paging, filter, sort and structure options out of the parameters, asks TableViewBL for one page
 * of a table view, and then prepends a boolean column. The data library given to the constructor
 * is the only state shared between calls.
 */
namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    #region using directives

    using System;
    using System.Data;

    using Bralerio.Shared;
    using Bralerio.Shared.VMGold;
    using Bralerio.Shared.VMGold.WM;

    using Bralerio.AppServices.DataAccess.IDAL.VMGold;
    using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
    using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;
    using Bralerio.Shared.DataAccess;
    using Bralerio.Shared.Report;
    using Bralerio.AppServices.BusinessLogic.VMGold;
    using Bralerio.Shared.VMGold.Common;

    #endregion
    #region PPFAccountMaturityReportBL Process Data
    /// <summary>
    /// Process PPF Account Maturity report data.
    /// </summary>
    public class PPFAccountMaturityReportBL
    {
        // <summary>
        // Data library object.
        // </summary>
        DataLib dataLibrary = null;

        /// <summary>
        /// Constructor for class PPFAccountMaturityReportBL.
        /// To initialize data library objects.
        /// </summary>
        /// <param name="dataLib">
        /// A parameter of type <see cref="DataLib"/>
        /// </param>
        public PPFAccountMaturityReportBL(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }

        /// <summary>
        /// Create DAL instance.
        /// </summary>
        /// <returns>
        /// An IPPFAccountMaturityReportDAL instance.
        /// </returns>
        private IPPFAccountMaturityReportDAL CreateDALInstance()
        {
            IPPFAccountMaturityReportDAL objDAL = null;

            PPFAccountMaturityDALFactory ppfAccountMaturityDALFactory = null;
            try
            {
                ppfAccountMaturityDALFactory = new PPFAccountMaturityDALFactory(dataLibrary);
                // The stored data library goes both into the factory's constructor and into this
                // call, so both receive the same object.
                objDAL = ppfAccountMaturityDALFactory.GetPPFAccountMaturityDetails(dataLibrary);

            }
            catch
            {
                throw;
            }
            return objDAL;
        }

        /// <summary>
        /// To Get PPFAccount Maturity Report details
        /// </summary>
        public DataTable GetPPFAccountMaturityReportDetails( DBParameters parameters)
        {
            IPPFAccountMaturityReportDAL ppfAccountMaturityDAL = null;
            try
            {
                // A new data-access object is made for each call, so no call depends on an
                // instance left over from another.
                ppfAccountMaturityDAL = this.CreateDALInstance();

                return ppfAccountMaturityDAL.GetPPFAccountMaturityReportDetails(parameters);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To Get PPFAccount Maturity details
        /// </summary>
        public DataTable GetPPFAccountMaturityDetails(DBParameters parameters)
        {
            IPPFAccountMaturityReportDAL ppfAccountMaturityDAL = null;
            try
            {
                ppfAccountMaturityDAL = this.CreateDALInstance();

                return ppfAccountMaturityDAL.GetPPFAccountMaturityDetails(parameters);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To Get Record Count
        /// </summary>
        public int GetPPFAccountMaturityRecordCount(DBParameters parameters)
        {
            IPPFAccountMaturityReportDAL ppfAccountMaturityDAL = null;

            try
            {
                ppfAccountMaturityDAL = this.CreateDALInstance();
                // The count comes straight from the data-access layer and is not adjusted here.
                return ppfAccountMaturityDAL.GetPPFAccountMaturityRecordCount(parameters);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To return all details of the payment
        /// </summary>
        public System.Data.DataTable GetData(DBParameters dbParams)
        {
            int currentPageIndex = 0;
            System.Data.DataTable filterQueryTable = null;
            System.Data.DataTable viewTable = null;
            bool isStructureOnly = false;
            string orderByColumn = null;
            string ascendingOrDescending = string.Empty;

            TableViewBL tableViewBL = null;

            try
            {
                // Each option is read from dbParams by name. A null Value converts to 0 here, to
                // false for IsStructureOnly, and to an empty string for the two sort entries.
                currentPageIndex = Convert.ToInt32(dbParams["CurrentPage"].Value);
                // The cast passes a null Value through as a null filter table. A Value of any
                // other type throws InvalidCastException before the view is requested.
                filterQueryTable = ((System.Data.DataTable)dbParams["FilterCriteriaTable"].Value);
                // The structure-only flag is read but not passed to GetTablePageView, so it does
                // not change the result.
                isStructureOnly = Convert.ToBoolean(dbParams["IsStructureOnly"].Value);
                orderByColumn = Convert.ToString(dbParams["OrderByColumn"].Value);
                ascendingOrDescending = Convert.ToString(dbParams["OrderBy"].Value);


                tableViewBL = new TableViewBL();
                // The page index, filter table, sort column and direction come from the
                // parameters. The first and fourth arguments are fixed literals, and the
                // application is always BraleRio.
                viewTable  = tableViewBL.GetTablePageView(313, ApplicationName.BraleRio, currentPageIndex, 33, filterQueryTable, orderByColumn, ascendingOrDescending);

                // DefaultValue is set after the column is added, so it governs rows added to the
                // table later. SetOrdinal(0) then moves the column ahead of all the view's own
                // columns.
                viewTable.Columns.Add("Column1", typeof(bool));
                viewTable.Columns["Column1"].DefaultValue = false;
                viewTable.Columns["Column1"].SetOrdinal(0);

                

            }
            catch
            {
                throw;
            }
            finally
            {
            }

            // The result is the table from TableViewBL with the extra leading column; no rows are
            // filtered or changed here.
            return viewTable;

        }
    }
    #endregion
}
