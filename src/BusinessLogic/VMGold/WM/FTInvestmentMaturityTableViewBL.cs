/*
 * Serves paged table-view data for FTInvestmentMaturity records and a total record count.
 * GetTablePageView asks one data-access object for the record summary, keeps it in propertiesData,
 * then fetches the requested page. RecordCount reads the first row of that stored summary, so it
 * depends on an earlier GetTablePageView call on the same instance. GetTableViewRecord returns the
 * summary without storing it.
 */
using System;
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    public class FTInvestmentMaturityTableViewBL
    {
        /// <summary>
        /// Summary table from the last GetTablePageView call. It is null until then and is
        /// overwritten by each later call.
        /// </summary>
        private DataTable propertiesData;

        DataLib dataLibrary = null;

        public FTInvestmentMaturityTableViewBL(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }

        public UInt64 RecordCount
        {
            get
            {
                // Reading this before GetTablePageView throws, because propertiesData is null. An
                // empty summary table throws on Rows[0], and a DBNull count fails the conversion.
                return Convert.ToUInt64(propertiesData.Rows[0]["RecordCount"]);
            }
        }

        #region Private Functions

        private IFTInvestmentMaturityTableViewDAL CreateDALInstance()
        {
            IFTInvestmentMaturityTableViewDAL ftInvestmentMaturityTableViewDAL = null;
            FTInvestmentMaturityTableViewDALFactory ftInvestmentMaturityTableViewDALFactory = null;
            try
            {
                ftInvestmentMaturityTableViewDALFactory = new FTInvestmentMaturityTableViewDALFactory(dataLibrary);
                ftInvestmentMaturityTableViewDAL = ftInvestmentMaturityTableViewDALFactory.GetFTInvestmentMaturityTableViewDAL(dataLibrary);
            }
            catch
            {
                throw;
            }
            return ftInvestmentMaturityTableViewDAL;
        }
        #endregion

        #region IFTInvestmentMaturityTableViewDAL Members

        public DataTable GetTableViewRecord(Shared.DBParameters parameters)
        {
            IFTInvestmentMaturityTableViewDAL ftInvestmentMaturityTableViewDAL = null;
            try
            {
                ftInvestmentMaturityTableViewDAL = CreateDALInstance();
                return ftInvestmentMaturityTableViewDAL.GetTableViewRecord(parameters);
            }
            catch
            {
                throw;
            }
        }

        public DataTable GetTablePageView(Bralerio.Shared.DBParameters parameters)
        {
            IFTInvestmentMaturityTableViewDAL ftInvestmentMaturityTableViewDAL = null;
            DataTable tableViewData = null;
            DataTable tableGridViewData = null;
            try
            {
                ftInvestmentMaturityTableViewDAL = CreateDALInstance();
                tableViewData = ftInvestmentMaturityTableViewDAL.GetTableViewRecord(parameters);
                // The summary is stored before the page query, so if the page query fails,
                // RecordCount still reflects this call's summary.
                propertiesData = tableViewData;
                // Both queries use the same parameters and the same data-access object.
                tableGridViewData = ftInvestmentMaturityTableViewDAL.GetTableViewPageData(parameters);
            }
            catch
            {
                throw;
            }
            return tableGridViewData;
        }

        #endregion
    }
}
