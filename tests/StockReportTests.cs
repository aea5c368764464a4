/*
 * Checks the report BL classes for stock trades, bullion bills and private equity. Each test
 * stores its data through the helpers of StockTests, BullionTests and PrivateEquityTests. It then
 * runs a report's ProcessData with parameters built by Database.Parameters, turns the result into
 * a table with Database.Report and checks chosen columns. Every test creates its own demat
 * account, scrip or member and filters the report by it, so only its own rows come back.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using Npgsql;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using Bralerio.AppServices.BL.VMGold.WM;
using Bralerio.AppServices.BusinessLogic.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    public class StockReportTests
    {
        /// <summary>
        /// Saves a trade of 'B' or 'S' through its BL class, its contract numbered after the
        /// account and date.
        /// </summary>
        private static void Trade(object account, int scrip, string type, DateTime date, decimal units, decimal amount)
        {
            // The contract number joins the account key, scrip and date, so each account, scrip
            // and day gets a separate number. The detail set is passed as null because trades have
            // no detail tables.
            Assert.True(new StocksTransactionDetailsBL(new DataLib()).SaveMasterDetail(
                StockTests.NewTrade(account, scrip, "CN-" + account + "-" + scrip + "-" + date.ToString("yyyyMMdd"), type, date, units, amount), null));
        }

        [Fact]
        public void LedgerRunsTheBalanceOfUnitsFromTheFirstTransaction()
        {
            object account = StockTests.SaveDematAccount("IN300-LEDGER");
            int scrip = Database.AddScrip("Scrip ledger report");
            Trade(account, scrip, "B", new DateTime(2026, 1, 1), 10m, 1000m);
            Trade(account, scrip, "S", new DateTime(2026, 2, 1), 4m, 480m);
            Trade(account, scrip, "B", new DateTime(2026, 3, 1), 5m, 550m);

            // The report starts on 2026-02-01, so the January buy is left out of the rows but
            // still counts toward the balance. The sale leaves 10 - 4 = 6 units, and the March buy
            // brings it to 6 + 5 = 11.
            DataTable ledger = Database.Report(new StockLedgerReportBL(new DataLib()).ProcessData(Database.Parameters(("DemaAccoID", account), ("StartDate", new DateTime(2026, 2, 1)))));

            Assert.Equal(new object[] { 6m, 11m }, ledger.Rows.Cast<DataRow>().Select(row => row["BalUnits"]));
        }

        [Fact]
        public void SaleIsMatchedToLotsOldestFirstAndSplitIntoLongAndShortTerm()
        {
            object account = StockTests.SaveDematAccount("IN300-GAINS");
            int scrip = Database.AddScrip("Scrip gains");
            Trade(account, scrip, "B", new DateTime(2025, 1, 1), 60m, 6000m);
            Trade(account, scrip, "B", new DateTime(2025, 6, 1), 70m, 8400m);
            Trade(account, scrip, "S", new DateTime(2026, 1, 1), 100m, 15000m);
            Trade(account, scrip, "S", new DateTime(2026, 5, 31), 30m, 3900m);

            // Unit prices are 100 and 120 for the two lots and 150 and 130 for the two sales. The
            // start date covers every trade.
            DataTable gains = Database.Report(new StockCapitalGainsBL(new DataLib()).ProcessData(Database.Parameters(("DemaAccoID", account), ("StartDate", new DateTime(2025, 1, 1)))));

            // 60 of the first lot held 365 days: long term (150 - 100) * 60; 40 of the second:
            // short term (150 - 120) * 40; the last 30 of it held 364 days: short (130 - 120) * 30.
            Assert.Equal(28, gains.Columns.Count);
            // Each row is one match of a sale against a lot. The first sale of 100 units takes all
            // 60 of the first lot, then 40 of the second. From 2025-06-01 to 2026-05-31 is 364
            // days, so that lot's last 30 units are short term, while 365 days counts as long
            // term. Only one of LongTerm and ShortTerm is filled on each row, and the other stays
            // DBNull.
            Assert.Equal(new[] { (60m, (object)3000m, (object)DBNull.Value), (40m, DBNull.Value, 1200m), (30m, DBNull.Value, 300m) },
                gains.Rows.Cast<DataRow>().Select(row => ((decimal)row["PurcUnit"], row["LongTerm"], row["ShortTerm"])));
        }

        [Fact]
        public void SaleBeforeStartDateUsesUpLotsAndASaleWithNoLotIsStillReported()
        {
            object account = StockTests.SaveDematAccount("IN300-GAINS-NL");
            int scrip = Database.AddScrip("Scrip gains no lot");
            Trade(account, scrip, "B", new DateTime(2025, 1, 1), 50m, 5000m);
            // This sale falls before the 2025-06-01 start date, so it is not reported. It still
            // uses up all 50 units of the only lot.
            Trade(account, scrip, "S", new DateTime(2025, 3, 1), 50m, 5500m);
            Trade(account, scrip, "S", new DateTime(2025, 9, 1), 20m, 2400m);

            DataRow sale = Assert.Single(Database.Report(new StockCapitalGainsBL(new DataLib()).ProcessData(
                Database.Parameters(("DemaAccoID", account), ("StartDate", new DateTime(2025, 6, 1))))).Rows.Cast<DataRow>());

            // The later sale of 20 units finds no lot left, yet it still gives a row with
            // RedeemUnits 20 and no purchase date.
            Assert.Equal((20m, (object)DBNull.Value), ((decimal)sale["RedeemUnits"], sale["PurcDate"]));
        }

        [Fact]
        public void ValuationHoldsUnitsBoughtLessSoldAtTheLatestPriceOnTheDate()
        {
            object account = StockTests.SaveDematAccount("IN300-VALUATION");
            int scrip = Database.AddScrip("Scrip valuation");
            Trade(account, scrip, "B", new DateTime(2026, 1, 1), 100m, 1000m);
            Trade(account, scrip, "S", new DateTime(2026, 4, 1), 30m, 330m);
            // Prices go straight into ScripPrices as positional values (scrip, date, price), one
            // row per date, with no BL call.
            foreach ((DateTime date, decimal price) in new[] { (new DateTime(2026, 1, 1), 10m), (new DateTime(2026, 6, 1), 12m), (new DateTime(2026, 12, 1), 15m) })
            {
                new DataLib().ExecuteScalar("INSERT INTO ScripPrices VALUES (@scrip, @date, @price)",
                    new NpgsqlParameter("scrip", scrip), new NpgsqlParameter("date", date), new NpgsqlParameter("price", price));
            }

            // With EndDate 2026-09-30, the latest price on or before it is 12, from 2026-06-01.
            // The 15 dated 2026-12-01 comes after it and is ignored.
            DataRow holding = Assert.Single(Database.Report(new STPortfolioValuationBL(new DataLib()).ProcessData(
                Database.Parameters(("DemaAccoID", account), ("EndDate", new DateTime(2026, 9, 30))))).Rows.Cast<DataRow>());

            // 100 bought less 30 sold leaves 70 units, and 70 * 12 = 840. The trade amounts play
            // no part in the value.
            Assert.Equal((70m, 12m, 840m), ((decimal)holding["Units"], (decimal)holding["Price"], (decimal)holding["MarketValue"]));
        }

        [Fact]
        public void BullionReportHoldsThePurchasesAndSalesInTheRange()
        {
            int member = Database.AddMember("Bullion report");
            // BILL-1 is dated 2025-12-31, one day before the range starts, and is the only bill
            // left out.
            BullionTests.SaveBill(member, false, "BILL-1", new DateTime(2025, 12, 31), 10m, 70m);
            BullionTests.SaveBill(member, false, "BILL-2", new DateTime(2026, 1, 5), 20m, 72m);
            BullionTests.SaveBill(member, true, "BILL-3", new DateTime(2026, 2, 5), 5m, 75m);

            DataTable bills = Database.Report(new BullionTransactionReportBL(new DataLib()).ProcessData(
                Database.Parameters(("MembID", member), ("StartDate", new DateTime(2026, 1, 1)), ("EndDate", new DateTime(2026, 12, 31)))));

            // BILL-3 is saved with the other flag value and is still listed, so bills of either
            // kind in the range are returned, ordered as saved by date.
            Assert.Equal(new object[] { "BILL-2", "BILL-3" }, bills.Rows.Cast<DataRow>().Select(row => row["BillNumb"]));
        }

        [Fact]
        public void PrivateEquityValuationHoldsWhatWasInvestedAndTheValue()
        {
            PrivateEquityTransactionBL equity = new PrivateEquityTransactionBL(new DataLib());
            object holding = PrivateEquityTests.SaveHolding(equity, "Company valuation");
            PrivateEquityTests.SaveTransaction(equity, holding, 500000m);
            PrivateEquityTests.SaveTransaction(equity, holding, 200000m);

            DataRow valuation = Assert.Single(Database.Report(new PrivateEquityPorfolioValuationReportBL(new DataLib()).ProcessData(
                Database.Parameters(("MembID", equity.GetMasterRow(holding)["MembID"])))).Rows.Cast<DataRow>());

            // InveAmount sums the two transactions, 500000 + 200000 = 700000. CurrValue is the
            // 900000 that SaveHolding stored.
            Assert.Equal((700000m, 900000m), ((decimal)valuation["InveAmount"], (decimal)valuation["CurrValue"]));
        }
    }
}
