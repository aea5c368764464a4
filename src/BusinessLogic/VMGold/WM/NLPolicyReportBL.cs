/*
 * Builds the single report member for the non-life policy report. The constructor keeps the data
 * library. ProcessData asks CreateDALInstance for a report data-access object, runs its query with
 * the caller's parameters, and wraps the returned DataSet in one DataMember inside a new
 * DataMembers collection. A new factory and data-access object are made on every call, so only the
 * stored data library is shared between calls.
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
    #region NLPolicyReportBL Process Data
    /// <summary>
    /// Process non-life policy report data.
    /// </summary>
    public class NLPolicyReportBL
    {
        // <summary>
        // Get data library object.
        // </summary>
        DataLib dataLibrary = null;
        /// <summary>
        /// Constructor for class NLPolicyReportBL.
        /// To initialize data library objects.
        /// </summary>
        /// <param name="dataLib">
        /// A parameter of type <see cref="DataLib"/>
        /// </param>
        public NLPolicyReportBL(DataLib dataLib)
        {
            try
            {
                // This library is handed to a new factory on each CreateDALInstance call. It is
                // not checked for null here.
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
                // The DataSet is not examined, so an empty result is still wrapped and returned as
                // the report source.
                dataSet = objDAL.ProcessReportData(parameters);
                member.DataSource = dataSet;
                // The name and type are fixed, so every successful call returns a collection
                // holding exactly one member with these values.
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
            WMOtherAssestsReportDALFactory otherAssestsReportDALFactory = null;
            try
            {
                // The WMREOtherAssets entry picks the data-access implementation, so it decides
                // which report query ProcessData runs.
                otherAssestsReportDALFactory = new WMOtherAssestsReportDALFactory(dataLibrary);
                objDAL = otherAssestsReportDALFactory.GetWMOtherAssestsDAL(WMREOtherAssets.NL_Policy_Details_OpeninReport);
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
