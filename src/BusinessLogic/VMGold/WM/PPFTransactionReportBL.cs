/*
 * Passes PPF transaction report queries to the data-access layer. Each of the three public methods
 * builds a fresh IPPFTransactionReportDAL through CreateDALInstance. It then returns the DataTable
 * produced by the DAL method of the same name for the caller's DBParameters, changing neither
 * parameters nor results. The data library stored by the constructor is the only shared state; it
 * is given both to the factory and to its GetPPFTransaction call.
 */
namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    #region using directives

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
    #region PPF Transaction Report BL
    /// <summary>
    /// Process PPF Transaction report data.
    /// </summary>
    public class PPFTransactionReportBL
    {
        // <summary>
        // Data library object.
        // </summary>
        DataLib dataLibrary = null;

        /// <summary>
        /// Constructor for class PPFTransactionReportBL.
        /// To initialize data library objects.
        /// </summary>
        /// <param name="dataLib">
        /// A parameter of type <see cref="DataLib"/>
        /// </param>
        public PPFTransactionReportBL(DataLib dataLib)
        {
            // Every DAL created later is built from this library.
            this.dataLibrary = dataLib;
        }

        /// <summary>
        /// Create DAL instance.
        /// </summary>
        /// <returns>
        /// An IPPFTransactionReportDAL instance.
        /// </returns>
        private IPPFTransactionReportDAL CreateDALInstance()
        {
            IPPFTransactionReportDAL objDAL = null;
            PPFReportDALFactory objPPFTrnsReportDALFactory = null;
            try
            {
                objPPFTrnsReportDALFactory = new PPFReportDALFactory(dataLibrary);
                // The same stored library is given to the factory's constructor and to this call,
                // so both receive one object.
                objDAL = objPPFTrnsReportDALFactory.GetPPFTransaction(dataLibrary);
            }
            catch
            {
                throw;
            }
            return objDAL;
        }

        /// <summary>
        /// To GetPPFTransaction Report details
        /// </summary>
        public DataTable GetPPFTransaction(DBParameters parameters)
        {
            IPPFTransactionReportDAL ppfTransactionReportDAL = null;
            try
            {
                // A new DAL is created per call, so each method works on an instance of its own.
                ppfTransactionReportDAL = this.CreateDALInstance();

                return ppfTransactionReportDAL.GetPPFTransaction(parameters);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To GetPPFDetailTrans Report details
        /// </summary>
        public DataTable GetPPFDetailTrans(DBParameters parameters)
        {
            IPPFTransactionReportDAL ppfTransactionReportDAL = null;
            try
            {
                ppfTransactionReportDAL = this.CreateDALInstance();

                // The detail table is fetched separately from GetPPFTransaction; the caller
                // decides the order of these calls and supplies parameters for each.
                return ppfTransactionReportDAL.GetPPFDetailTrans(parameters);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To ProcessData details
        /// </summary>
        public DataTable ProcessData(DBParameters parameters)
        {
            IPPFTransactionReportDAL ppfTransactionReportDAL = null;
            try
            {
                ppfTransactionReportDAL = this.CreateDALInstance();

                // This ProcessData takes DBParameters and returns a DataTable, unlike the
                // ProcessParameters-to-DataMembers form used by the report classes in this
                // namespace.
                return ppfTransactionReportDAL.ProcessData(parameters);
            }
            catch
            {
                throw;
            }
        }
    }
    #endregion
}
