/*
 * Produces the data source for the bullion transaction report: it obtains an IProcessReportData
 * from WMOtherAssestsReportDALFactory for BULLIONTRANSACTIONREPORT, runs it with the caller's
 * ProcessParameters and wraps the resulting DataSet for the reporting layer. Exactly one
 * DataMember, named MainReport, is returned inside a DataMembers collection.
 */
using System;
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using SharedLibrary = Bralerio.Shared.VMGold;
using DataAccessIDAL = Bralerio.AppServices.DataAccess.IDAL;
using DataAccessDALFactory = Bralerio.AppServices.DataAccess.DALFactory;

namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    public class BullionTransactionReportBL
    {
        private DataLib dataLibrary = null;

        public BullionTransactionReportBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// Builds a report DAL rather than a master-detail one; a new factory and DAL are made on
        /// each ProcessData call.
        /// </summary>
        private IProcessReportData CreateDALInstance()
        {
            IProcessReportData iProcessReportData = null;
            DataAccessDALFactory.VMGold.WM.WMOtherAssestsReportDALFactory WMDalFactory = null;
            try
            {
                WMDalFactory = new DataAccessDALFactory.VMGold.WM.WMOtherAssestsReportDALFactory(dataLibrary);
                iProcessReportData = WMDalFactory.GetWMOtherAssestsDAL(SharedLibrary.WM.WMREOtherAssets.BULLIONTRANSACTIONREPORT);
            }
            catch
            {
                throw;
            }
            return iProcessReportData;
        }

        /// <summary>
        /// This method gets the Datasource required for Processing Report
        /// </summary>
        /// <param name="parameters">Process Parameters conatining the filter parameters.</param>
        /// <returns>Object of DataMembers</returns>
        public DataMembers ProcessData(ProcessParameters parameters)
        {
            DataMembers dataMembers = null;
            DataMember dataMember = null;
            IProcessReportData iProcessReportData = null;
            DataSet dataSet = null;
            try
            {
                dataMembers = new DataMembers();
                dataMember = new DataMember();
                iProcessReportData = CreateDALInstance();
                dataSet = iProcessReportData.ProcessReportData(parameters);
                dataMember.DataSource = dataSet;
                // The DataSet is attached as returned, and this single member is labelled
                // MainReport with the ReportStation object type before being added to the
                // collection.
                dataMember.ReportName = "MainReport";
                dataMember.ReportObjectType = ReportObjectType.ReportStation;
                dataMembers.Add(dataMember);
                return dataMembers;
            }
            catch
            {
                throw;
            }
        }
    }
}
