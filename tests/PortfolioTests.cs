/*
 * Checks GetPortfolioData and GetDetailsData of the deposit, scheme, policy, bullion, PPF and
 * stock business classes, each filtered on one member or account. Holdings come from the save
 * helpers of the other test classes. Each test adds a fresh member or account, so only its own
 * rows match. The expected amounts are worked out from the saved inputs: compound maturity values,
 * the average cost of the bullion still held, and the latest rate as the current value.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.BL.VMGold.WM;
using Bralerio.AppServices.BusinessLogic.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    public class PortfolioTests
    {
        [Fact]
        public void DepositPortfolioHoldsOnlyTheMemberAskedForWithWhatItMaturesTo()
        {
            int member = Database.AddMember("Portfolio FT");
            FixedTermTests.SaveDeposit(member, 900001, "PF-FT-1", 10000m, 8m, new DateTime(2026, 1, 1), new DateTime(2028, 1, 1));
            // This deposit belongs to another member and must not appear in the first member's
            // portfolio.
            FixedTermTests.SaveDeposit(Database.AddMember("Portfolio FT other"), 900001, "PF-FT-2", 5000m, 8m, new DateTime(2026, 1, 1), new DateTime(2028, 1, 1));

            DataRow holding = Assert.Single(new FixedTermBL(new DataLib()).GetPortfolioData(Database.Parameters(("MembID", member))).Rows.Cast<DataRow>());
            Assert.Equal("PF-FT-1", holding["RefeNumb"]);
            Assert.Equal(10000m, holding["InveAmount"]);
            // No scheme 900001, so yearly: 10000 * 1.08^2.
            Assert.Equal(11664m, holding["MatuAmount"]);
        }

        [Fact]
        public void SchemePortfolioTakesTheRateInForceOnTheInvestmentDate()
        {
            // The scheme compounds quarterly ("Q"), with 7% from 1 Jan 2025 and 8% from 1 Jan
            // 2026.
            int scheme = SchemeTests.SaveScheme("Scheme portfolio", "Q", (new DateTime(2025, 1, 1), 7m), (new DateTime(2026, 1, 1), 8m));
            int member = Database.AddMember("Portfolio scheme");
            // The deposit's own 6% is not used: it was invested on 1 Jan 2026, the day the
            // scheme's 8% took effect.
            FixedTermTests.SaveDeposit(member, scheme, "PF-SC-1", 100000m, 6m, new DateTime(2026, 1, 1), new DateTime(2027, 1, 1));

            DataRow holding = Assert.Single(new InvestmentSchemeBL(new DataLib()).GetPortfolioData(Database.Parameters(("MembID", member))).Rows.Cast<DataRow>());
            Assert.Equal("Scheme portfolio", holding["ScheName"]);
            Assert.Equal(8m, holding["InteRate"]);
            // Quarterly at 8% for one year gives 100000 * 1.02^4 = 108243.216, which rounds to
            // 108243.22.
            Assert.Equal(108243.22m, holding["MatuAmount"]);
        }

        [Fact]
        public void PolicyPortfolioAndDetailsCarryThePremiumsPaid()
        {
            NLPolicyBL policies = new NLPolicyBL(new DataLib());
            object member = PolicyTests.SavePolicy("NL-PF")["MembID"];

            DataRow holding = Assert.Single(policies.GetPortfolioData(Database.Parameters(("MembID", member))).Rows.Cast<DataRow>());
            Assert.Equal(600000m, holding["SumAssu"]);
            Assert.Equal(14200m, holding["PremiumPaid"]);
            DataRow premium = Assert.Single(policies.GetDetailsData(Database.Parameters(("MembID", member))).Tables["NLPolicyDetail"].Rows.Cast<DataRow>());
            Assert.Equal("NL-PF", premium["PoliNumb"]);
        }

        [Fact]
        public void BullionHoldingIsBoughtLessSoldAtTheLatestRate()
        {
            BullionBL purchases = new BullionBL(new DataLib());
            int member = Database.AddMember("Portfolio bullion");
            // The boolean marks the third bill as the sale. The last two numbers are grams and
            // rate: 100 at 80 and 50 at 90 bought, 30 at 95 sold.
            BullionTests.SaveBill(member, false, "PF-BU-1", new DateTime(2031, 1, 10), 100m, 80m);
            BullionTests.SaveBill(member, false, "PF-BU-2", new DateTime(2031, 2, 10), 50m, 90m);
            BullionTests.SaveBill(member, true, "PF-BU-3", new DateTime(2031, 3, 10), 30m, 95m);

            DataRow holding = Assert.Single(purchases.GetPortfolioData(Database.Parameters(("MembID", member))).Rows.Cast<DataRow>());
            Assert.Equal(120m, holding["Quantity"]);
            // 12500 paid for 150 grams, 120 of them held; worth 120 at the sale's 95.
            Assert.Equal(10000m, holding["InveAmount"]);
            // InveAmount is the average cost of the grams held, 12500 / 150 * 120 = 10000.
            // CurrValue uses the latest rate, which is the sale's 95.
            Assert.Equal(11400m, holding["CurrValue"]);
            DataSet details = purchases.GetDetailsData(Database.Parameters(("MembID", member)));
            // Details keep purchases and sales in separate tables: two Bullion rows and one
            // BullionSale row.
            Assert.Equal(2, details.Tables["Bullion"].Rows.Count);
            Assert.Single(details.Tables["BullionSale"].Rows);
        }

        [Fact]
        public void PPFDetailsHoldTheAccountsTransactionsAndTheirInstruments()
        {
            PPFTransactionBL transactions = new PPFTransactionBL(new DataLib());
            object account = PPFTests.SaveAccount("PPF-PF")["PPFAccoID"];
            DataRow deposit = PPFTests.NewTransaction(account, "CH-PF");
            DataSet detail = transactions.GetDetailData(0);
            PPFTests.AddInstrument(detail, "Q-1", 100000m);
            PPFTests.AddInstrument(detail, "Q-2", 50000m);
            Assert.True(transactions.SaveMasterDetail(deposit, detail));

            DataSet details = transactions.GetDetailsData(Database.Parameters(("PPFAccoID", account)));
            Assert.Equal("CH-PF", Assert.Single(details.Tables["PPFTransaction"].Rows.Cast<DataRow>())["RefeNumb"]);
            // The cheques come back in the order they were added.
            Assert.Equal(new object[] { "Q-1", "Q-2" }, details.Tables["PPFTransactionDetail"].Rows.Cast<DataRow>().Select(row => row["InstNumb"]));
        }

        [Fact]
        public void StockLedgerDetailsAreTheAccountsTradesFromEitherCall()
        {
            StocksTransactionDetailsBL trades = new StocksTransactionDetailsBL(new DataLib());
            StockLedgerReportBL ledger = new StockLedgerReportBL(new DataLib());
            object account = StockTests.SaveDematAccount("IN300-LD");
            int scrip = Database.AddScrip("Scrip ledger");
            // The sale is saved before the buy, but the buy has the earlier date.
            Assert.True(trades.SaveMasterDetail(StockTests.NewTrade(account, scrip, "CN-LD-2", "S", new DateTime(2026, 3, 1), 4m, 700m), null));
            Assert.True(trades.SaveMasterDetail(StockTests.NewTrade(account, scrip, "CN-LD-1", "B", new DateTime(2026, 1, 1), 10m, 1500m), null));

            // Both calls must give the same STLRDetails rows, with the January buy first even
            // though it was saved second.
            foreach (DataSet details in new[] { ledger.GetDetailsData(Database.Parameters(("DemaAccoID", account))), ledger.GetSTLedgerDetailsData(Database.Parameters(("DemaAccoID", account))) })
            {
                Assert.Equal(new object[] { "CN-LD-1", "CN-LD-2" }, details.Tables["STLRDetails"].Rows.Cast<DataRow>().Select(row => row["ContNumb"]));
            }
        }
    }
}
