using System.Data;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.DAL.VMGold
{
    /// <summary>
    /// Data access to private-equity holdings (PrivateEquity) and their transactions
    /// (PrivateEquityDetail), each saved and deleted on its own.
    /// </summary>
    public class PrivateEquityTransactionDAL : IPrivateEquityTransactionDAL
    {
        private MasterDetailDAL holdings = null;
        private MasterDetailDAL transactions = null;

        public PrivateEquityTransactionDAL(DataLib dataLib)
        {
            holdings = new MasterDetailDAL(dataLib, "PrivateEquity", "PrivEquiID", "CompName", new DetailTable("PrivateEquityDetail", "PrivEquiDetaID"));
            transactions = new MasterDetailDAL(dataLib, "PrivateEquityDetail", "PrivEquiDetaID", "PrivEquiDetaID");
        }

        public DataRow GetMasterRow(object primaryKey)
        {
            return holdings.GetMasterRow(primaryKey);
        }

        public DataSet GetDetailData(object primaryKey)
        {
            return holdings.GetDetailData(primaryKey);
        }

        public bool SavePrivateEquityMast(DataRow masterRow)
        {
            return holdings.SaveMaster(masterRow);
        }

        /// <summary>
        /// Inserts or updates one transaction row of a holding (its PrivEquiID set).
        /// </summary>
        public bool SavaPrivateEquityDetail(DataRow detailRow)
        {
            return transactions.SaveMaster(detailRow);
        }

        public bool DeletePrivateEquityDetail(object primaryKey)
        {
            return transactions.DeleteMasterDetail(primaryKey);
        }

        /// <summary>
        /// Deletes the holding with its transactions.
        /// </summary>
        public bool DeletePrivateEquityMast(object primaryKey)
        {
            return holdings.DeleteMasterDetail(primaryKey);
        }
    }
}
