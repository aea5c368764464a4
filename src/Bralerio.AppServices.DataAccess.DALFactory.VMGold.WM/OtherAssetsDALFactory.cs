using System;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Bralerio.AppServices.DataAccess.DAL.VMGold;

namespace Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM
{
    /// <summary>
    /// Gives the data-access object of each kind of other-assets record.
    /// </summary>
    public class OtherAssetsDALFactory
    {
        private DataLib dataLibrary = null;

        public OtherAssetsDALFactory(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// Returns the master-detail data access configured for the kind.
        /// </summary>
        public IDEMasterDetailDAL GetOTDEMasterDetailDAL(WMDEMasterDetail kind)
        {
            switch (kind)
            {
                case WMDEMasterDetail.FIXEDTERM:
                    return new MasterDetailDAL(dataLibrary, "FixedTerm", "FixeTermID", "RefeNumb", new DetailTable("FixedTermDetail", "FixeTermDetaID"));
                default:
                    throw new NotSupportedException("The record kind " + kind + " is not served yet.");
            }
        }

        /// <summary>
        /// Returns the master data access configured for the kind.
        /// </summary>
        public IDEMasterDAL GetOTDEMasterDAL(WMDEMaster kind)
        {
            throw new NotSupportedException("The record kind " + kind + " is not served yet.");
        }
    }
}
