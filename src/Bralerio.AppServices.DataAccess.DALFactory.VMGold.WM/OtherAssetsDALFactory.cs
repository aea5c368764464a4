/*
 * Maps each other-assets record kind to a MasterDetailDAL built on the DataLib given at
 * construction, naming the kind's master table, its key column, a third column and, for some
 * kinds, a detail table. Master-detail kinds go through GetOTDEMasterDetailDAL and master-only
 * kinds through GetOTDEMasterDAL. Both methods hand out the same MasterDetailDAL class, under two
 * interfaces. Each call builds a new object, so nothing is cached between calls.
 */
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
        /// <summary>
        /// Every data-access object this factory builds shares this DataLib.
        /// </summary>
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
                case WMDEMasterDetail.PPFACCOUNT:
                case WMDEMasterDetail.PPF_ACCOUNT:
                    // Both PPF account kinds read and write PPFAccount, but only PPF_ACCOUNT turns
                    // on ValidateFindsDuplicate, so PPFACCOUNT gets the same table without that
                    // flag.
                    return new MasterDetailDAL(dataLibrary, "PPFAccount", "PPFAccoID", "AccoNumb") { ValidateFindsDuplicate = kind == WMDEMasterDetail.PPF_ACCOUNT };
                case WMDEMasterDetail.PPF_TRANSACTION:
                    return new MasterDetailDAL(dataLibrary, "PPFTransaction", "PPFTranID", "RefeNumb", new DetailTable("PPFTransactionDetail", "PPFTranDetaID"));
                case WMDEMasterDetail.NLPOLICY:
                    return new MasterDetailDAL(dataLibrary, "NLPolicy", "NLPoliID", "PoliNumb", new DetailTable("NLPolicyDetail", "NLPoliDetaID"));
                case WMDEMasterDetail.STOCKSTRANSACTIONDETAILS:
                    return new MasterDetailDAL(dataLibrary, "StockTransaction", "TranID", "ContNumb");
                case WMDEMasterDetail.BULLION:
                    return new MasterDetailDAL(dataLibrary, "Bullion", "BullID", "BillNumb");
                case WMDEMasterDetail.BULLION_SALE:
                    return new MasterDetailDAL(dataLibrary, "BullionSale", "BullSaleID", "BillNumb");
                case WMDEMasterDetail.OT_InvestmentScheme_LongNL:
                    // Investment schemes are keyed by ScheCode, with ScheName as the third column,
                    // and their rates are kept in InvestmentSchemeRate.
                    return new MasterDetailDAL(dataLibrary, "InvestmentScheme", "ScheCode", "ScheName", new DetailTable("InvestmentSchemeRate", "ScheRateID"));
                default:
                    // Every named WMDEMasterDetail value has a case above, so only a value cast
                    // from an unnamed number, such as (WMDEMasterDetail)42, reaches this throw.
                    throw new NotSupportedException("The record kind " + kind + " is not served yet.");
            }
        }

        /// <summary>
        /// Returns the master data access configured for the kind.
        /// </summary>
        public IDEMasterDAL GetOTDEMasterDAL(WMDEMaster kind)
        {
            switch (kind)
            {
                case WMDEMaster.OT_DEMatAcc_TNSRet:
                    return new MasterDetailDAL(dataLibrary, "DematAccount", "DemaAccoID", "DemaAccoNumb");
                case WMDEMaster.ULIP:
                    return new MasterDetailDAL(dataLibrary, "Ulip", "PoliKey", "PoliNumb", new DetailTable("UlipFund", "FundID"));
                default:
                    // Both named WMDEMaster values are handled above, so only an unnamed value,
                    // such as one cast from an int, throws here.
                    throw new NotSupportedException("The record kind " + kind + " is not served yet.");
            }
        }
    }
}
