using System;
using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using SharedLibrary = Bralerio.Shared.VMGold;
using DataAccessIDAL = Bralerio.AppServices.DataAccess.IDAL;
using DataAccessDALFactory = Bralerio.AppServices.DataAccess.DALFactory;

namespace Bralerio.AppServices.BL.VMGold.WM
{
    /// <summary>
    /// This class is used to call Other Assets StocksTrasaction Details Form Operations.
    /// </summary>
    public class StocksTransactionDetailsBL
    {
        /// <summary>
        /// The shared data library is kept for building a new data-access object on each call.
        /// </summary>
        private DataLib dataLibrary = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="StocksTransactionDetailsBL" /> class.
        /// </summary>
        public StocksTransactionDetailsBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        private DataAccessIDAL.VMGold.IDEMasterDetailDAL CreateDALInstance()
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            DataAccessDALFactory.VMGold.WM.OtherAssetsDALFactory dalFactory = null;
            try
            {
                dalFactory = new DataAccessDALFactory.VMGold.WM.OtherAssetsDALFactory(dataLibrary);
                // The STOCKSTRANSACTIONDETAILS kind selects the stock transaction data-access
                // object used for load, delete and save.
                ideMasterDetailDAL = dalFactory.GetOTDEMasterDetailDAL(SharedLibrary.WM.WMDEMasterDetail.STOCKSTRANSACTIONDETAILS);
            }
            catch
            {
                throw;
            }
            finally
            {
                dalFactory = null;
            }
            return ideMasterDetailDAL;
        }
      
        /// <summary>
        /// This method is used to return the specified Masterkey row. 
        /// </summary>
        /// <param name="primaryKey">An Unique Identitier to specify the returning masterRow</param>
        /// <returns>DataRow</returns>
        public DataRow GetMasterRow(Object primaryKey)
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            try
            {
                ideMasterDetailDAL = CreateDALInstance();
                return ideMasterDetailDAL.GetMasterRow(primaryKey);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This method is accessed to delete MasterDetail Information.
        /// </summary>
        /// <param name="primaryKey">Unique Identifier for the Master Information.</param>
        /// <returns>True if the Delete Succeeds
        /// False if the Delete Fails.</returns>
        public Boolean DeleteMasterDetail(object primaryKey)
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            try
            {
                // The delete goes through a data-access object built for this call only.
                ideMasterDetailDAL = CreateDALInstance();
                return ideMasterDetailDAL.DeleteMasterDetail(primaryKey);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This method is used to return the specified Detail Information. 
        /// </summary>
        /// <param name="primaryKey">An Unique Indentitier to specify the returning detailData</param>
        /// <returns>DataSet</returns>
        public DataSet GetDetailData(object primaryKey)
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            try
            {
                ideMasterDetailDAL = CreateDALInstance();
                return ideMasterDetailDAL.GetDetailData(primaryKey);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This method is used to Save the MasterDetail Information.
        /// </summary>
        /// <param name="masterRow">Datarow contains the Master Information.</param>
        /// <param name="detailData">DataSet contains the Detail Information.</param>
        /// <returns>True 
        /// False if the Save fails.</returns>
        public Boolean SaveMasterDetail(DataRow masterRow, DataSet detailData)
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            // Starts false so that a master row which fails validation returns false without
            // saving anything.
            Boolean isSaved = false;
            
            try
            {
                ideMasterDetailDAL = CreateDALInstance();
                // Validation runs on the master row only, and the detail data is not passed in; a
                // row that fails validation is never saved.
                if (ideMasterDetailDAL.ValidateMasterDetail(masterRow))
                {
                    isSaved = ideMasterDetailDAL.SaveMasterDetail(masterRow, detailData);
                }
                return isSaved;
            }
            catch
            {
                throw;
            }
        }

    }
}
