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
    using Bralerio.AppServices.DataAccess;

    #endregion
    #region PPF Duplicate Account BL
    /// <summary>
    /// Business Logic for PPF duplicate account check
    /// </summary>
    public class PPFDupAccountBL
    {
        // <summary>
        // Get data library object.
        // </summary>
        DataLib dataLibrary = null;

        /// <summary>
        /// Constructor for class PPFDupAccountBL.
        /// To initialize data library objects.
        /// </summary>
        /// <param name="dataLib">
        /// A parameter of type <see cref="DataLib"/>
        /// </param>
        public PPFDupAccountBL(DataLib dataLib)
        {
            // Used each time a DAL is created; set it before calling IsDuplicateAccount.
            this.dataLibrary = dataLib;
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
                // The factory is dropped in finally; the returned DAL does not depend on keeping
                // it.
                otherAssetsDALFactory = new OtherAssetsDALFactory(dataLibrary);
                // PPF_ACCOUNT selects the account master-detail DAL, so the duplicate rule is the
                // one for accounts.
                objDAL = otherAssetsDALFactory.GetOTDEMasterDetailDAL(WMDEMasterDetail.PPF_ACCOUNT);
            }
            catch
            {
                throw;
            }
            finally
            {
                otherAssetsDALFactory = null;

            }
            return objDAL;
        }
        /// <summary>
        /// To Check for duplicate account
        /// </summary>
        public bool IsDuplicateAccount(System.Data.DataRow masterRow)
        {
            IDEMasterDetailDAL detailMasterDAL = null;
            try
            {
                detailMasterDAL = CreateDALInstance();
                // The result is passed through unchanged from the DAL's validation of the master
                // row.
                return detailMasterDAL.ValidateMasterDetail(masterRow);
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
