using System;
using System.Data;
using Npgsql;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.DAL.VMGold
{
    /// <summary>
    /// The summary view of the WM data transaction form: the saved transaction records of every
    /// kind, one row each, with the kind (a WMDEMasterDetail member) and key to open it by.
    /// </summary>
    public class TableSummaryViewDAL : ITableSummaryViewDAL
    {
        private const string Records = "SELECT 'FIXEDTERM' AS RecoKind, f.FixeTermID AS RecoID, f.MembID, f.RefeNumb AS RecoNumb, f.InveDate AS TranDate, f.Amount FROM FixedTerm f"
            + " UNION ALL SELECT 'PPF_TRANSACTION', t.PPFTranID, a.MembID, t.RefeNumb, t.TranDate, t.Amount FROM PPFTransaction t JOIN PPFAccount a ON a.PPFAccoID = t.PPFAccoID"
            + " UNION ALL SELECT 'NLPOLICY', p.NLPoliID, p.MembID, p.PoliNumb, p.StarDate, p.SumAssu FROM NLPolicy p"
            + " UNION ALL SELECT 'STOCKSTRANSACTIONDETAILS', t.TranID, d.MembID, t.ContNumb, t.TranDate, t.Amount FROM StockTransaction t JOIN DematAccount d ON d.DemaAccoID = t.DemaAccoID"
            + " UNION ALL SELECT 'BULLION', b.BullID, b.MembID, b.BillNumb, b.PurcDate, b.Amount FROM Bullion b"
            + " UNION ALL SELECT 'BULLION_SALE', b.BullSaleID, b.MembID, b.BillNumb, b.SaleDate, b.Amount FROM BullionSale b";

        private DataLib dataLibrary = null;

        public TableSummaryViewDAL(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        /// <summary>
        /// The records of the member whose MembID is the parameter, or of every member when it is
        /// null.
        /// </summary>
        public DataTable GetTableSummaryViewData(object parameter)
        {
            DataTable summary = null;
            try
            {
                summary = dataLibrary.GetDataTable("SELECT r.*, m.FullName FROM (" + Records + ") r JOIN Members m ON m.MembID = r.MembID WHERE "
                    + QueryParameters.Filter("r.MembID", "MembID") + " ORDER BY m.FullName, r.TranDate, r.RecoKind, r.RecoID",
                    new NpgsqlParameter("MembID", parameter == null || parameter == DBNull.Value ? DBNull.Value : Convert.ToInt32(parameter)));
                summary.TableName = "WMDataTransaction";
                return summary;
            }
            catch
            {
                throw;
            }
        }
    }
}
