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
    /// Contains the methods related to Fixed Term operations.
    /// </summary>
    public class FixedTermBL
    {
        /// <summary>
        /// The data library handed to the constructor is kept as is and passed to every factory
        /// this class creates; the class does not check it for null.
        /// </summary>
        private DataLib dataLibrary = null;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="FixedTermBL" /> class.
        /// </summary>
        /// <param name="dataLib">Data library object.</param>
        public FixedTermBL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// This method is used to return the specified Masterkey row. 
        /// </summary>
        /// <param name="primaryKey">An Unique Identitier to specify the returning masterRow</param>
        /// <returns>DataRow</returns>
        public DataRow GetMasterRow(Object primaryKey)
        {
            // Each call builds its own data-access object through CreateDALInstance, so no
            // instance is shared or kept between calls.
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            try
            {
                ideMasterDetailDAL = CreateDALInstance();
                return ideMasterDetailDAL.GetMasterRow(primaryKey);
            }
            catch
            {
                // Rethrows with the original stack trace; a caller sees the data-access exception
                // unchanged.
                throw;
            }
        }

        /// <summary>
        /// This method is invoked to do the Save operation on Master and Detail Data. 
        /// </summary>
        /// <param name="masterRow">Master Row containing value to save.</param>
        /// <param name="detailData">Detail Data containing values to save.</param>
        /// <returns>True - if the save operation succeeds
        /// False - if the save operation fails</returns>
        public Boolean SaveMasterDetail(DataRow masterRow, DataSet detailData)
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            try
            {
                // Saving the master row and its detail data is left entirely to the data-access
                // object, which also decides the true or false result.
                ideMasterDetailDAL = CreateDALInstance();
                return ideMasterDetailDAL.SaveMasterDetail(masterRow, detailData);
            }
            catch
            {
                throw;
            }
        }
        #region Check Duplicate FD
        /// <summary>
        /// Check duplicate fd
        /// </summary>
        /// <param name="inveID">PKISINNumber value</param>
        /// <param name="refeNumb">ReferenceNumber value</param>
        /// <returns>Return Bool value</returns>
        public Boolean CheckDuplicate(int inveID, string refeNumb)
        {
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            try
            {
                // The duplicate check is passed to the data-access object built for fixed terms,
                // so the rule for what counts as a duplicate lies there.
                ideMasterDetailDAL = CreateDALInstance();
                return ideMasterDetailDAL.CheckDuplicate(inveID, refeNumb);
            }
            catch
            {
                throw;
            }
        }
        #endregion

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
                // A false result and an exception reach the caller by different paths: false is
                // returned, while an exception is rethrown.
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
        /// Creates an instance of IIDEMasterDetailDAL.
        /// </summary>
        /// <returns>Instance of IIDEMasterDetailDAL.</returns>
        private DataAccessIDAL.VMGold.IDEMasterDetailDAL CreateDALInstance()
        {
            // Fixed-term records use the general other-assets factory with the FIXEDTERM kind;
            // passing another kind would return the data access for a different asset type.
            DataAccessIDAL.VMGold.IDEMasterDetailDAL ideMasterDetailDAL = null;
            DataAccessDALFactory.VMGold.WM.OtherAssetsDALFactory dalFactory = null;
            try
            {
                dalFactory = new DataAccessDALFactory.VMGold.WM.OtherAssetsDALFactory(dataLibrary);
                ideMasterDetailDAL = dalFactory.GetOTDEMasterDetailDAL(SharedLibrary.WM.WMDEMasterDetail.FIXEDTERM);
            }
            catch
            {
                throw;
            }
            finally
            {
                // Clearing the factory only drops this local reference, and the selected
                // data-access object is still returned.
                dalFactory = null;
            } 
            return ideMasterDetailDAL;
        }
        #region Added for Portfolio Report
        /// <summary>
        /// This method is used to process the report filter parameters and to get all required client name details for Generation of Report.
        /// </summary>
        /// <param name="parameters">ProcessParameters parameters</param>

        public DataTable GetPortfolioData(ProcessParameters parameters)
        {
            DataAccessIDAL.VMGold.WM.INLDAL iDAL = null;
            DataAccessDALFactory.VMGold.WM.NLDALFactory dalFactory = null;
            try
            {
                // Portfolio data comes from a different factory, NLDALFactory, keyed by its own
                // FIXEDTERM entry in DALFactoryClassList rather than the master-detail enum.
                dalFactory = new DataAccessDALFactory.VMGold.WM.NLDALFactory(dataLibrary);
                iDAL = dalFactory.GetOTDEMasterDAL(DataAccessDALFactory.VMGold.WM.DALFactoryClassList.FIXEDTERM);
                return iDAL.GetPortfolioData(parameters);
            }
            catch
            {
                throw;
            }
            finally
            {
                dalFactory = null;
            }
        }
        #endregion
    }
}
