/*
 * Tests investment schemes: a master row with a compounding frequency and a detail table of dated
 * interest rates, saved together through InvestmentSchemeBL.SaveMasterDetail. The other tests
 * cover the lookups built on them: CommonMethodsBL's count and list of a scheme's transactions,
 * its maturity calculation, and FISingleInvestmentBL's rate in force on a date. SaveScheme is
 * internal and returns the generated ScheCode, and FixedTermTests.SaveDeposit supplies the
 * deposits held under a scheme.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.BusinessLogic.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    public class SchemeTests
    {
        /// <summary>
        /// Adds one rate row per tuple, in the order given, to the empty detail set of a new scheme
        /// (key 0). After the save, ScheCode must hold the generated key, since it is cast straight
        /// to int.
        /// </summary>
        internal static int SaveScheme(string name, string compounding, params (DateTime From, decimal Rate)[] rates)
        {
            InvestmentSchemeBL schemes = new InvestmentSchemeBL(new DataLib());
            DataRow scheme = schemes.GetMasterRow(0);
            scheme["ScheName"] = name;
            scheme["CompFreq"] = compounding;
            DataSet detail = schemes.GetDetailData(0);
            foreach ((DateTime from, decimal rate) in rates)
            {
                DataRow row = detail.Tables["InvestmentSchemeRate"].NewRow();
                row["EffeDate"] = from;
                row["InteRate"] = rate;
                detail.Tables["InvestmentSchemeRate"].Rows.Add(row);
            }
            Assert.True(schemes.SaveMasterDetail(scheme, detail));
            return (int)scheme["ScheCode"];
        }

        [Fact]
        public void SchemeWithItsRatesIsSavedReadBackAndDeleted()
        {
            InvestmentSchemeBL schemes = new InvestmentSchemeBL(new DataLib());
            int key = SaveScheme("Scheme saved", "Q", (new DateTime(2025, 1, 1), 7.1m), (new DateTime(2026, 1, 1), 7.4m));

            Assert.Equal("Scheme saved", schemes.GetMasterRow(key)["ScheName"]);
            // The rates are expected back in the order of their effective dates, 2025 before 2026.
            Assert.Equal(new[] { 7.1m, 7.4m }, schemes.GetDetailData(key).Tables["InvestmentSchemeRate"].Rows.Cast<DataRow>().Select(row => (decimal)row["InteRate"]));
            // After the delete, the scheme's rate rows are expected to be gone as well.
            Assert.True(schemes.DeleteMasterDetail(key));
            Assert.Empty(schemes.GetDetailData(key).Tables["InvestmentSchemeRate"].Rows);
        }

        [Fact]
        public void SchemeTransactionsAreCountedListedAndMaturityIsCompoundedAtTheSchemeRate()
        {
            CommonMethodsBL common = new CommonMethodsBL(new DataLib());
            int scheme = SaveScheme("Scheme transactions", "Q", (new DateTime(2025, 1, 1), 7m), (new DateTime(2026, 1, 1), 8m));
            int member = Database.AddMember("Scheme transactions");
            // The deposits are saved in the reverse of the order the listing is expected to
            // return: SCHEME-2 first, dated 2026-06-01, then SCHEME-1, dated 2026-02-01.
            FixedTermTests.SaveDeposit(member, scheme, "SCHEME-2", 20000m, 8m, new DateTime(2026, 6, 1), new DateTime(2027, 6, 1));
            FixedTermTests.SaveDeposit(member, scheme, "SCHEME-1", 10000m, 8m, new DateTime(2026, 2, 1), new DateTime(2027, 2, 1));

            Assert.Equal(2, common.GetSchemeTransactionsCount(Database.Parameters(("ScheCode", scheme))));
            Assert.Equal(new object[] { "SCHEME-1", "SCHEME-2" }, common.GetInvestmentSchemeTransactions(scheme).Rows.Cast<DataRow>().Select(row => row["RefeNumb"]));
            // 100000 at 8% a year compounded quarterly for a year: 100000 * 1.02^4 = 108243.216.
            DataRow maturity = Assert.Single(common.CalculateMaturityAmount(Database.Parameters(("ScheCode", scheme), ("Amount", 100000m),
                ("InveDate", new DateTime(2026, 1, 1)), ("MatuDate", new DateTime(2027, 1, 1)))).Rows.Cast<DataRow>());
            // The investment date 2026-01-01 falls exactly on the second rate's effective date, so
            // the 8% rate applies instead of 7%.
            Assert.Equal(8m, maturity["InteRate"]);
            // The 108243.216 of the comment above is expected rounded to two places, giving
            // 108243.22.
            Assert.Equal(108243.22m, maturity["MatuAmount"]);
        }

        [Fact]
        public void RateInForceIsTheLatestOnOrBeforeTheInvestmentDate()
        {
            FISingleInvestmentBL rates = new FISingleInvestmentBL(new DataLib());
            int scheme = SaveScheme("Scheme rate", "Y", (new DateTime(2025, 1, 1), 7m), (new DateTime(2026, 1, 1), 8m));

            // A date before the scheme's first effective date has no rate, so null is returned.
            Assert.Null(rates.GetFISingleInvestmentRate(scheme, new DateTime(2024, 12, 31)));
            // On 2025-12-31 the 2025 rate of 7 is still in force, one day before the 8% rate
            // starts.
            Assert.Equal(7m, rates.GetFISingleInvestmentRate(scheme, new DateTime(2025, 12, 31))["InteRate"]);
            // On the effective date itself the new rate applies, so the boundary counts as on or
            // before.
            Assert.Equal(8m, rates.GetFISingleInvestmentRate(scheme, new DateTime(2026, 1, 1))["InteRate"]);
        }
    }
}
