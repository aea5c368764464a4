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

    #region OutstandingEventBL Process Data

    /// <summary>
    /// Process Outstanding Event report data.
    /// </summary>
    public class OutstandingEventBL
    {
        // <summary>
        // Get data library object.
        // </summary>
        DataLib dataLibrary = null;

        /// <summary>
        /// Constructor for class OutstandingEventBL.
        /// To initialize data library objects.
        /// </summary>
        /// <param name="dataLib">
        /// A parameter of type <see cref="DataLib"/>
        /// </param>
        public OutstandingEventBL(DataLib dataLib)
        {
            // Every DAL this class creates is built from this data library, so it must be set
            // before ProcessData is called.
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
            // Starts null; it only leaves null if the factory call returns without throwing.
            IProcessReportData objDAL = null;
            WMOtherAssestsReportDALFactory allAssetEventReportDALFactory = null;
            try
            {
                // A new factory is built on each call, so each report run gets its own DAL object
                // tied to the current data library.
                allAssetEventReportDALFactory = new WMOtherAssestsReportDALFactory(dataLibrary);
                // The enum member picks which report DAL the factory returns; another member would
                // feed this report with another report's data.
                objDAL = allAssetEventReportDALFactory.GetWMOtherAssestsDAL(WMREOtherAssets.Outstanding_Event_Details_OpeninReport);
            }
            catch
            {
                // Rethrows with the original stack trace, so callers see the factory's own
                // failure.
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
                // The data set comes back as-is; an empty result still becomes the report source.
                dataSet = objDAL.ProcessReportData(parameters);
                member.DataSource = dataSet;
                // "MainReport" is the name the report layer looks up, so it must match the report
                // definition.
                member.ReportName = "MainReport";
                member.ReportObjectType = ReportObjectType.CommonReport;
                // The collection always holds exactly one member when this returns.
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
