/*
 * Produces the data for the FTInvestmentMaturity report. ProcessData gets a report data-access
 * object for the WMREOtherAssets.FTInvestmentMaturity entry and runs it with the caller's
 * parameters. It wraps the resulting DataSet, unchanged, in a single DataMember inside a new
 * DataMembers collection.
 */
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Bralerio.Shared.VMGold.WM;
using Bralerio.Shared.Report;
using System.Data;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    public class FTInvestmentMaturityReportBL
    {
        DataLib dataLibrary = null;

        public FTInvestmentMaturityReportBL(DataLib dataLib)
        {
            this.dataLibrary = dataLib;
        }

        /// <summary>
        /// Returns a collection that holds exactly one member. The DataSet is attached as is, even
        /// when it is null or empty, because no check is made here.
        /// </summary>
        public DataMembers ProcessData(ProcessParameters parameters)
        {
            DataMembers dataMembers = null;
            DataMember dataMember = null;
            IProcessReportData iDAL = null;
            DataSet processedDataSet = null;
            try
            {
                dataMembers = new DataMembers();
                dataMember = new DataMember();
                iDAL = CreateDALInstance();
                processedDataSet = iDAL.ProcessReportData(parameters);
                dataMember.DataSource = processedDataSet;
                // The member is named after DataMemberClass.MainReport and marked as a Process
                // object, the same labels FixedTermInvestmentReportBL uses for its report data.
                dataMember.ReportName = DataMemberClass.MainReport.ToString();
                dataMember.ReportObjectType = Bralerio.Shared.Report.ReportObjectType.Process;
                dataMembers.Add(dataMember);
                return dataMembers;
            }
            catch
            {
                throw;
            }
        }

        #region Private Functions

        private IProcessReportData CreateDALInstance()
        {
            IProcessReportData reportDAL = null;
            WMOtherAssestsReportDALFactory reportDALFactory = null;
            try
            {
                reportDALFactory = new WMOtherAssestsReportDALFactory(dataLibrary);
                // The enum value picks the report data-access implementation from
                // WMOtherAssestsReportDALFactory, and a new factory is built on each call.
                reportDAL = reportDALFactory.GetWMOtherAssestsDAL(WMREOtherAssets.FTInvestmentMaturity);
            }
            catch
            {
                throw;
            }
            return reportDAL;
        }
        #endregion
    }
}
