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
    #region ProcessData using ProcessParameters
    /// <summary>
    /// Process Private Equity Portfolio Valuation report data.
    /// </summary>
    public class PrivateEquityPorfolioValuationReportBL
    {
        // <summary>
        // Data library object.
        // </summary>
        DataLib dataLibrary = null;
        /// <summary>
        /// Constructor for class PrivateEquityPorfolioValuationReportBL.
        /// To initialize data library objects.
        /// </summary>
        /// <param name="dataLib">
        /// A parameter of type <see cref="DataLib"/>
        /// </param>
        public PrivateEquityPorfolioValuationReportBL(DataLib dataLib)
        {
            // Stored for CreateDALInstance, which uses it on every report run.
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
            WMOtherAssestsReportDALFactory wmOtherAssestsReportDALFactory = null;
            try
            {
                // A new factory per call; nothing is cached.
                wmOtherAssestsReportDALFactory = new WMOtherAssestsReportDALFactory(dataLibrary);
                // This member selects the private-equity valuation report DAL; another member
                // would bind another report's data.
                objDAL = wmOtherAssestsReportDALFactory.GetWMOtherAssestsDAL(WMREOtherAssets.Private_Equity_Porfolio_Valuation_OpeninReport);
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
                // The DAL result is bound even if it is empty.
                dataSet = objDAL.ProcessReportData(parameters);
                member.DataSource = dataSet;
                // This name must match the main report definition for the data to bind.
                member.ReportName = "MainReport";
                member.ReportObjectType = ReportObjectType.CommonReport;
                members.Add(member);
                // Exactly one member is returned; failures propagate unchanged.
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
