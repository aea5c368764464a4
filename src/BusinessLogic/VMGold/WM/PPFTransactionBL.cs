namespace Bralerio.AppServices.BusinessLogic.VMGold.WM
{
    #region using directives

    using System;

    using Bralerio.Shared.Report;
    using Bralerio.Shared;
    using Bralerio.Shared.VMGold;
    using Bralerio.Shared.VMGold.WM;

    using Bralerio.AppServices.DataAccess.IDAL.VMGold;
    using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;
    using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;
    using Bralerio.Shared.DataAccess;
    using Bralerio.AppServices.DataAccess;

    #endregion
    #region PPF Transaction BL
    /// <summary>
    /// Business Logic for PPF Transaction
    /// </summary>
    public class PPFTransactionBL
    {
        // <summary>
        // Get data library object.
        // </summary>
        DataLib dataLibrary = null;

        /// <summary>
        /// Constructor for class PPFTransactionBL.
        /// To initialize data library objects.
        /// </summary>
        /// <param name="dataLib">
        /// A parameter of type <see cref="DataLib"/>
        /// </param>
        public PPFTransactionBL(DataLib dataLib)
        {
            // Every DAL in this class, including the one in GetDetailsData, is built from this
            // data library.
            this.dataLibrary = dataLib;
        }

        /// <summary>
        /// Master Row
        /// </summary>
        public System.Data.DataRow GetMasterRow(object primaryKey)
        {
            IDEMasterDetailDAL detailMasterDAL = null;
            try
            {
                // Each operation creates its own DAL instance.
                detailMasterDAL = CreateDALInstance();
                return detailMasterDAL.GetMasterRow(primaryKey);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Create DAL instance.
        /// </summary>
        /// <returns>
        /// An IDEMasterDetailDAL instance.
        /// </returns>
        private IDEMasterDetailDAL CreateDALInstance()
        {
            IDEMasterDetailDAL objDAL = null;
            OtherAssetsDALFactory otherAssetsDALFactory = null;
            try
            {
                otherAssetsDALFactory = new OtherAssetsDALFactory(dataLibrary);
                // PPF_TRANSACTION selects the transaction master-detail DAL, so every
                // master-detail call here uses the transaction tables.
                objDAL = otherAssetsDALFactory.GetOTDEMasterDetailDAL(WMDEMasterDetail.PPF_TRANSACTION);
            }
            catch
            {
                throw;
            }
            finally
            {
                // The factory is dropped whether or not creation threw; the DAL is returned on its
                // own.
                otherAssetsDALFactory = null;

            }
            return objDAL;
        }

        #region Detail Processing

        /// <summary>
        /// To get Detail Data
        /// </summary>
        /// <returns>
        /// DataSet
        /// </returns>
        public System.Data.DataSet GetDetailsData(ProcessParameters parameters)
        {
            //Create Instance
            INLDAL objDAL_NL = null;

            System.Data.DataSet objDs = null;

            NLDALFactory objNLDALFactory =null;

            try
            {
                // This method uses a separate factory and DAL, not CreateDALInstance, so it does
                // not go through the transaction DAL.
                objNLDALFactory = new NLDALFactory(dataLibrary);
                // The list member picks the DAL that supplies the policy-related details
                // subreport.
                objDAL_NL = objNLDALFactory.GetOTDEMasterDAL(DALFactoryClassList.Get_Data_For_OT_Policy_related_Details_Subreport);
                objDs = objDAL_NL.GetDetailsData(parameters);

                return objDs;
            }
            catch
            {
                throw;
            }

        }
        #endregion
        #region Master Detail Operations
        /// <summary>
        /// To Delete MasterDetail
        /// </summary>
        /// <param name="primaryKey">
        /// dataType- Primarykey hashtable, int, string etc.
        /// </param>
        /// <returns>
        /// bool
        /// </returns>
        public bool DeleteMasterDetail(object primaryKey)
        {
            IDEMasterDetailDAL detailMasterDAL = null;
            try
            {
                detailMasterDAL = CreateDALInstance();
                // The DAL's result is returned as-is; the key may be any type the DAL accepts.
                return detailMasterDAL.DeleteMasterDetail(primaryKey);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To get Detail Data
        /// </summary>
        /// <param name="primaryKey">
        /// A parameter of type <see cref="System.Object"/>
        /// </param>
        /// <returns>
        /// DataSet
        /// </returns>
        public System.Data.DataSet GetDetailData(object primaryKey)
        {
            IDEMasterDetailDAL detailMasterDAL = null;
            try
            {
                detailMasterDAL = CreateDALInstance();
                return detailMasterDAL.GetDetailData(primaryKey);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// To save Master and Detail info
        /// </summary>
        /// <param name="masterRow">
        /// A parameter of type <see cref="System.Data.DataRow"/>
        /// </param>
        /// <param name="detailData">
        /// A parameter of type <see cref="System.Data.DataSet"/>
        /// </param>
        /// <returns>
        /// bool
        /// </returns>
        public bool SaveMasterDetail(System.Data.DataRow masterRow, System.Data.DataSet detailData)
        {
            IDEMasterDetailDAL detailMasterDAL = null;
            bool result = false;
            try
            {
                detailMasterDAL = CreateDALInstance();
                // Validation runs first on the same DAL; when it returns false nothing is saved
                // and false is returned.
                if (detailMasterDAL.ValidateMasterDetail(masterRow))
                {
                    // The master row and detail data are passed together in one call.
                    result = detailMasterDAL.SaveMasterDetail(masterRow, detailData);
                }
                return result;
            }
            catch
            {
                throw;
            }
        }

        #endregion Master Detail Operations
    }
    #endregion

}
