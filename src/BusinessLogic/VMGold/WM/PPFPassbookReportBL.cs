/*
 * Builds the single report member for the PPF passbook report. The constructor keeps the data
 * library. ProcessData obtains a data-access object for the PPF_Passbook_Reports entry through
 * CreateDALInstance, runs its query with the caller's parameters, and places the resulting DataSet
 * in one DataMember inside a new DataMembers collection. Each call creates its own factory and
 * data-access object, so calls share only the stored library.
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
    #region PPFPassbookReportBL Process Data
    /// <summary>
    /// Process Passbook report data.
    /// </summary>
    public class PPFPassbookReportBL
    {
        // <summary>
        // Get data library object.
        // </summary>
        DataLib dataLibrary = null;
        /// <summary>
        /// Constructor for class PPFPassbookReportBL.
        /// To initialize data library objects.
        /// </summary>
        /// <param name="dataLib">
        /// A parameter of type <see cref="DataLib"/>
        /// </param>
        public PPFPassbookReportBL(DataLib dataLib)
        {
            try
            {
                // The stored library is passed to the factory each time a data-access object is
                // created.
                this.dataLibrary = dataLib;
            }
            catch
            {
                throw;
            }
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
                // The DataSet is used as returned; a result with no rows is wrapped just the same.
                dataSet = objDAL.ProcessReportData(parameters);
                member.DataSource = dataSet;
                // The report name and type are fixed, so the collection always holds one member
                // carrying "MainReport" and CommonReport.
                member.ReportName = "MainReport";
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

        /// <summary>
        /// Create DAL instance.
        /// </summary>
        /// <returns>
        /// An IProcessReportData instance.
        /// </returns>
        private IProcessReportData CreateDALInstance()
        {
            IProcessReportData objDAL = null;
            WMOtherAssestsReportDALFactory wmOtherAssestReportDALFactory = null;
            try
            {
                wmOtherAssestReportDALFactory = new WMOtherAssestsReportDALFactory(dataLibrary);
                // Changing this WMREOtherAssets entry changes which query ProcessData runs.
                objDAL = wmOtherAssestReportDALFactory.GetWMOtherAssestsDAL(WMREOtherAssets.PPF_Passbook_Reports);
            }
            catch
            {
                throw;
            }
            return objDAL;
        }
        
    }
    #endregion
}
