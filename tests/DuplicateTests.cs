/*
 * Tests the duplicate rule of three record kinds: PPF transactions by RefeNumb, stock trades by
 * ContNumb and NL policies by PoliNumb. The save tests show that a refused save returns false and
 * writes no key, and that the same row saves once its number changes.
 */
using System;
using System.Data;
using Xunit;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.BL.VMGold.WM;
using Bralerio.AppServices.BusinessLogic.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    /// <summary>
    /// Each validating kind refuses a record whose number another record holds, and takes it once
    /// the number is unique.
    /// </summary>
    public class DuplicateTests
    {
        [Fact]
        public void PPFTransactionWithATakenReferenceIsNotSaved()
        {
            PPFTransactionBL transactions = new PPFTransactionBL(new DataLib());
            object account = PPFTests.SaveAccount("PPF-DUP")["PPFAccoID"];
            Assert.True(transactions.SaveMasterDetail(PPFTests.NewTransaction(account, "CH-DUP"), null));

            DataRow second = PPFTests.NewTransaction(account, "CH-DUP");
            // The refused save returns false and leaves PPFTranID DBNull, so no key was written
            // into the row.
            Assert.False(transactions.SaveMasterDetail(second, null));
            Assert.Equal(DBNull.Value, second["PPFTranID"]);
            second["RefeNumb"] = "CH-DUP-2";
            Assert.True(transactions.SaveMasterDetail(second, null));
        }

        [Fact]
        public void StockTransactionWithATakenContractIsNotSaved()
        {
            StocksTransactionDetailsBL trades = new StocksTransactionDetailsBL(new DataLib());
            object account = StockTests.SaveDematAccount("IN300-DUP");
            int scrip = Database.AddScrip("Scrip DUP");
            Assert.True(trades.SaveMasterDetail(StockTests.NewTrade(account, scrip, "CN-DUP", "B", new DateTime(2026, 1, 5), 10m, 1000m), null));

            // This trade has the same account, scrip and contract number but is a sale on another
            // date, and the repeated contract number still makes the save fail.
            DataRow second = StockTests.NewTrade(account, scrip, "CN-DUP", "S", new DateTime(2026, 3, 5), 5m, 600m);
            Assert.False(trades.SaveMasterDetail(second, null));
            Assert.Equal(DBNull.Value, second["TranID"]);
            second["ContNumb"] = "CN-DUP-2";
            Assert.True(trades.SaveMasterDetail(second, null));
        }

        [Fact]
        public void PolicyWithATakenNumberIsNotValid()
        {
            NLPolicyBL policies = new NLPolicyBL(new DataLib());
            DataRow saved = PolicyTests.SavePolicy("NL-DUP");
            // A blank row with only PoliNumb set is enough for ValidateMasterDetail here.
            DataRow second = policies.GetMasterRow(0);

            second["PoliNumb"] = "NL-DUP";
            Assert.False(policies.ValidateMasterDetail(second));
            // The saved policy passes validation against its own number, so a record is not
            // counted as its own duplicate.
            Assert.True(policies.ValidateMasterDetail(saved));
            second["PoliNumb"] = "NL-DUP-2";
            Assert.True(policies.ValidateMasterDetail(second));
        }
    }
}
