/*
 * Builds the single report member for the portfolio event report. ProcessData asks
 * CreateDALInstance for a data-access object tied to the Portfolio_Event_Details_OpeninReport
 * entry, runs its query with the caller's parameters, and wraps the DataSet in one DataMember in a
 * new collection. Each call creates its own factory and data-access object, so only the data
 * library given to the constructor is shared.
 */
namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    #region using directives


    using Bralerio.Shared.Report;
    using Bralerio.Shared;
    using Bralerio.Shared.VMGold;
    using Bralerio.Shared.VMGold.WM;

    using Bralerio.AppServices.DataAccess.IDAL.VMGold;
    using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
    using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;
    using Bralerio.Shared.DataAccess;

    #endregion
    #region PortfolioEventReportBL Process Data
    /// <summary>
    /// Process Portfolio Event report data.
    /// </summary>
    public class PortfolioEventReportBL
    {
        // <summary>
        // Get data library object.
        // </summary>
        DataLib dataLibrary = null;

        /// <summary>
        /// PortfolioEvent Class Constructor
        /// </summary>
        public PortfolioEventReportBL(DataLib dataLib)
        {
            // This library is handed to a new factory whenever a data-access object is made.
            this.dataLibrary = dataLib;
        }

        /// <summary>
        /// Create DAL instance.
        /// </summary>
        /// <returns>
        /// An IProcessReportData instance.
        /// </returns>
        private IProcessReportData CreateDALInstance()
        {
            IProcessReportData objDAL = null;
            WMOtherAssestsReportDALFactory allAssetEventReportDALFactory = null;
            try
            {
                allAssetEventReportDALFactory = new WMOtherAssestsReportDALFactory(dataLibrary);
                // This WMREOtherAssets entry picks the query that ProcessData runs.
                objDAL = allAssetEventReportDALFactory.GetWMOtherAssestsDAL(WMREOtherAssets.Portfolio_Event_Details_OpeninReport);
            }
            catch
            {
                throw;
            }
            return objDAL;
        }

        #region ProcessData using ProcessParameters

        /// <summary>
        /// Method to process data based on Process parameters
        /// </summary>
        public DataMembers ProcessData(ProcessParameters parameters)
        {
            DataMembers members = null;
            DataMember member = null;
            IProcessReportData objDAL = null;

            System.Data.DataSet dataSet = null;
            try
            {
                members = new DataMembers();
                member = new DataMember();
                objDAL = CreateDALInstance();
                // The result is not checked; an empty DataSet is still returned as the report
                // source.
                dataSet = objDAL.ProcessReportData(parameters);
                member.DataSource = dataSet;
                member.ReportName = "MainReport";
                // The fixed name and type mean every call yields exactly one member marked
                // "MainReport" and CommonReport.
                member.ReportObjectType = ReportObjectType.CommonReport;
                members.Add(member);
                return members;
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
    #endregion
}
