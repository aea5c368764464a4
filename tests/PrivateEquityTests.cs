/*
 * Tests the private equity holding (master) and transaction (detail) calls of
 * PrivateEquityTransactionBL against the database reached through DataLib. Two internal helpers
 * build a holding from the blank row of GetMasterRow(0) and a transaction from the holding's
 * detail table, save them and return the key each save writes back into its row. The tests call
 * them in that order because every transaction carries its holding's PrivEquiID. StockReportTests
 * reuses both helpers for its valuation report.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.BusinessLogic.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    public class PrivateEquityTests
    {
        /// <summary>
        /// Creates a fresh member named after the company for each holding. The key is read from
        /// the row after the save, so SavePrivateEquityMast is expected to fill PrivEquiID into the
        /// row it was given. CurrValue is fixed at 900000, which the valuation report test expects
        /// unchanged.
        /// </summary>
        internal static object SaveHolding(PrivateEquityTransactionBL equity, string company)
        {
            DataRow holding = equity.GetMasterRow(0);
            holding["MembID"] = Database.AddMember("PE " + company);
            holding["CompName"] = company;
            holding["CurrValue"] = 900000m;
            Assert.True(equity.SavePrivateEquityMast(holding));
            return holding["PrivEquiID"];
        }

        /// <summary>
        /// The new row comes from the holding's own detail table, so it has that table's columns.
        /// Each transaction is of type "I" on 2026-06-01 and differs only by amount. PrivEquiDetaID
        /// is read back after the save for later deletes.
        /// </summary>
        internal static object SaveTransaction(PrivateEquityTransactionBL equity, object holding, decimal amount)
        {
            DataRow investment = equity.GetDetailData(holding).Tables["PrivateEquityDetail"].NewRow();
            investment["PrivEquiID"] = holding;
            investment["TranDate"] = new DateTime(2026, 6, 1);
            investment["TranType"] = "I";
            investment["Amount"] = amount;
            Assert.True(equity.SavaPrivateEquityDetail(investment));
            return investment["PrivEquiDetaID"];
        }

        [Fact]
        public void HoldingAndItsTransactionAreSavedReadBackAndDeleted()
        {
            PrivateEquityTransactionBL equity = new PrivateEquityTransactionBL(new DataLib());
            object holding = SaveHolding(equity, "Company holding");
            SaveTransaction(equity, holding, 500000m);
            // Reading the holding back and saving it again exercises the update path rather than
            // the insert.
            DataRow saved = equity.GetMasterRow(holding);
            saved["CurrValue"] = 950000m;
            Assert.True(equity.SavePrivateEquityMast(saved));

            Assert.Equal(950000m, equity.GetMasterRow(holding)["CurrValue"]);
            DataRow investment = Assert.Single(equity.GetDetailData(holding).Tables["PrivateEquityDetail"].Rows.Cast<DataRow>());
            Assert.Equal(500000m, investment["Amount"]);
            // Deleting the holding is expected to take its transactions with it. Afterwards
            // GetMasterRow gives a row whose key is DBNull rather than no row, and the detail
            // table comes back empty.
            Assert.True(equity.DeletePrivateEquityMast(holding));
            Assert.Equal(DBNull.Value, equity.GetMasterRow(holding)["PrivEquiID"]);
            Assert.Empty(equity.GetDetailData(holding).Tables["PrivateEquityDetail"].Rows);
        }

        [Fact]
        public void DeletedTransactionLeavesItsHoldingAndTheOthers()
        {
            PrivateEquityTransactionBL equity = new PrivateEquityTransactionBL(new DataLib());
            object holding = SaveHolding(equity, "Company PE-DEL");
            object first = SaveTransaction(equity, holding, 200000m);
            SaveTransaction(equity, holding, 300000m);

            // Only the first of the two transactions is deleted. The holding and the 300000
            // transaction must stay.
            Assert.True(equity.DeletePrivateEquityDetail(first));

            Assert.Equal("Company PE-DEL", equity.GetMasterRow(holding)["CompName"]);
            DataRow left = Assert.Single(equity.GetDetailData(holding).Tables["PrivateEquityDetail"].Rows.Cast<DataRow>());
            Assert.Equal(300000m, left["Amount"]);
            // Deleting the same key a second time is expected to return false rather than throw.
            Assert.False(equity.DeletePrivateEquityDetail(first));
        }
    }
}
