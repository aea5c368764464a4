/*
 * Handles reads, saves and deletes of private equity transaction master and detail records. Every
 * public method builds a new IPrivateEquityTransactionDAL through CreateDALInstance and forwards
 * its single argument to the DAL method of the same name, returning the result unchanged. No
 * validation or ordering is enforced here. Master and detail records are saved and deleted by
 * separate calls, so a caller that needs both must make both calls and act on a false result
 * between them.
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
    using Bralerio.AppServices.BusinessLogic.VMGold;

    #endregion
    #region PrivateEquityTransactionBL
    /// <summary>
    /// BL class to deal with 'Private Equity Transaction page'.
    /// </summary>
    public class PrivateEquityTransactionBL
    {
        // <summary>
        // Data library object.
        // </summary>
        DataLib dataLibrary = null;

        /// <summary>
        /// Constructor for class PrivateEquityTransactionBL.
        /// To initialize data library objects.
        /// </summary>
        /// <param name="dataLib">
        /// A parameter of type <see cref="DataLib"/>
        /// </param>
        public PrivateEquityTransactionBL(DataLib dataLib)
        {
            // All DAL objects this class creates are built from this library.
            this.dataLibrary = dataLib;
        }

        /// <summary>
        /// Create DAL instance.
        /// </summary>
        /// <returns>
        /// An IPrivateEquityTransactionDAL instance.
        /// </returns>
        private IPrivateEquityTransactionDAL CreateDALInstance()
        {
            IPrivateEquityTransactionDAL objDAL = null;
            PrivateEquityTransactionDALFactory PvtEquityTranDALFactory = null;

            try
            {
                PvtEquityTranDALFactory = new PrivateEquityTransactionDALFactory(dataLibrary);
                // Unlike the other factories in this namespace, this one takes no selector value;
                // the library passed to its constructor is all it receives.
                objDAL = PvtEquityTranDALFactory.GetMasterDetailDAL();

            }
            catch
            {
                throw;
            }
            finally
            {
                // Clearing the local factory reference runs whether or not creation succeeded and
                // does not affect the DAL object being returned.
                PvtEquityTranDALFactory = null;

            }

            return objDAL;
          

        }

        /// <summary>
        /// To Get Master Row
        /// </summary>
        public System.Data.DataRow GetMasterRow(object primarykey)
        {
            IPrivateEquityTransactionDAL privateEquityTransactionDAL = null;
            try
            {
                privateEquityTransactionDAL = CreateDALInstance(); 
                // The key is passed on as an object, so its form is whatever the DAL accepts.
                return privateEquityTransactionDAL.GetMasterRow(primarykey);
            }
            catch
            {
                throw;
            }
        }
        
        /// <summary>
        /// To Get Detail Data
        /// </summary>
        public System.Data.DataSet GetDetailData(object primarykey)
        {
            IPrivateEquityTransactionDAL privateEquityTransactionDAL = null;
            try
            {
                privateEquityTransactionDAL = CreateDALInstance();
                // The detail DataSet is fetched apart from the master row, so a screen needing
                // both makes two calls, each with its own DAL.
                return privateEquityTransactionDAL.GetDetailData(primarykey);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To Save Master
        /// </summary>
        public bool SavePrivateEquityMast(System.Data.DataRow masterRow)
        {
            IPrivateEquityTransactionDAL privateEquityTransactionDAL = null;
            try
            {
                privateEquityTransactionDAL = CreateDALInstance();
                // The boolean comes straight from the DAL, and no detail rows are saved by this
                // call.
                return privateEquityTransactionDAL.SavePrivateEquityMast(masterRow);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To Save Detail
        /// </summary>
        public bool SavaPrivateEquityDetail(System.Data.DataRow masterRow)
        {
            IPrivateEquityTransactionDAL privateEquityTransactionDAL = null;
            try
            {
                privateEquityTransactionDAL = CreateDALInstance();
                // The DataRow passed here is the row the DAL saves as a detail, even though the
                // parameter is named masterRow.
                return privateEquityTransactionDAL.SavaPrivateEquityDetail(masterRow);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To Delete Detail
        /// </summary>
        public bool DeletePrivateEquityDetail(object PrimaryKey)
        {
            IPrivateEquityTransactionDAL privateEquityTransactionDAL = null;
            try
            {
                privateEquityTransactionDAL = CreateDALInstance();
                // Only the detail is targeted here; the master is removed through
                // DeletePrivateEquityMast.
                return privateEquityTransactionDAL.DeletePrivateEquityDetail(PrimaryKey);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To Delete Master
        /// </summary>
        public bool DeletePrivateEquityMast(object PrimaryKey)
        {
            IPrivateEquityTransactionDAL privateEquityTransactionDAL = null;
            try
            {
                privateEquityTransactionDAL = CreateDALInstance();
                // The DAL's result for the key is returned as is; this method does not delete
                // detail rows first.
                return privateEquityTransactionDAL.DeletePrivateEquityMast(PrimaryKey);
            }
            catch
            {
                throw;
            }

        }
        #endregion
    }
}
