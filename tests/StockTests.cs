/*
 * Holds the shared helpers for demat accounts and stock trades, plus tests that save, update and
 * read back an account and save, read and delete a trade. SaveDematAccount saves a new account for
 * a fresh member and returns the key the save writes back. NewTrade only fills a blank trade row
 * and leaves the save to the caller, which picks the detail set to pass to SaveMasterDetail.
 */
using System;
using System.Data;
using Xunit;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.BL.VMGold.WM;
using Bralerio.AppServices.BusinessLogic.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    public class StockTests
    {
        internal static object SaveDematAccount(string number)
        {
            DematAccountBL accounts = new DematAccountBL(new DataLib());
            DataRow account = accounts.GetMasterRow(0);
            account["MembID"] = Database.AddMember("Demat " + number);
            account["DemaAccoNumb"] = number;
            Assert.True(accounts.SaveMaster(account));
            // DemaAccoID is read from the row after SaveMaster, which is expected to fill in the
            // generated key.
            return account["DemaAccoID"];
        }

        internal static DataRow NewTrade(object dematAccount, int scrip, string contract, string type, DateTime date, decimal units, decimal amount)
        {
            DataRow trade = new StocksTransactionDetailsBL(new DataLib()).GetMasterRow(0);
            trade["DemaAccoID"] = dematAccount;
            trade["ScriID"] = scrip;
            trade["ContNumb"] = contract;
            trade["TranType"] = type;
            trade["TranDate"] = date;
            trade["Units"] = units;
            trade["Amount"] = amount;
            // STT is set to a thousandth of the amount. For example, 10500 gives 10.5, the value
            // the trade test reads back.
            trade["STT"] = amount / 1000;
            // adjUnits starts at zero on every trade built here.
            trade["adjUnits"] = 0m;
            return trade;
        }

        [Fact]
        public void DematAccountIsSavedUpdatedAndReadBack()
        {
            DematAccountBL accounts = new DematAccountBL(new DataLib());
            object key = SaveDematAccount("IN300-ACCOUNT");

            DataRow saved = accounts.GetMasterRow(key);
            Assert.Equal("IN300-ACCOUNT", saved["DemaAccoNumb"]);
            // Changing a field that SaveDematAccount left alone, then saving the read-back row,
            // checks that the update path keeps the change.
            saved["DPName"] = "Depository renamed";
            Assert.True(accounts.SaveMaster(saved));
            Assert.Equal("Depository renamed", accounts.GetMasterRow(key)["DPName"]);
        }

        [Fact]
        public void StockTransactionIsSavedReadBackAndDeleted()
        {
            StocksTransactionDetailsBL trades = new StocksTransactionDetailsBL(new DataLib());
            DataRow buy = NewTrade(SaveDematAccount("IN300-TRADE"), Database.AddScrip("Scrip trade"), "CN-TRADE", "B", new DateTime(2026, 1, 5), 70m, 10500m);

            // The detail set comes from the blank key 0. The trade's key is expected in TranID
            // once the save returns.
            Assert.True(trades.SaveMasterDetail(buy, trades.GetDetailData(0)));

            object key = buy["TranID"];
            DataRow saved = trades.GetMasterRow(key);
            Assert.Equal(70m, saved["Units"]);
            Assert.Equal(10.5m, saved["STT"]);
            // Stock trades have no detail data, so the returned set holds no tables at all.
            Assert.Empty(trades.GetDetailData(key).Tables);
            Assert.True(trades.DeleteMasterDetail(key));
            // After the delete, GetMasterRow gives a blank row with a DBNull key rather than no
            // row.
            Assert.Equal(DBNull.Value, trades.GetMasterRow(key)["TranID"]);
        }
    }
}
