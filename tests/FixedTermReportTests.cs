/*
 * Checks the fixed-term reports: the remaining instalment amount of recurring deposits, the
 * maturity report's date range and amount, and the paged maturity view. Every test adds its own
 * member and saves deposits through FixedTermTests.SaveDeposit, so a report filtered by MembID
 * sees only those rows. The first test saves each deposit once, then sets the recurring columns on
 * the same row and saves it again. It expects one report row per reference, in the order the
 * deposits were saved.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.Report;
using Bralerio.AppServices.BL.VMGold.WM;
using Bralerio.AppServices.BusinessLogic.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    public class FixedTermReportTests
    {
        [Fact]
        public void RemainingAmountIsTheInstalmentsStillDueOnARecurringDeposit()
        {
            int member = Database.AddMember("FT report");
            // FT-FD has frequency "0" and a zero instalment and is reported as "--". FT-NF and
            // FT-EF have no frequency or an empty one, and their remaining amount is "0".
            foreach ((string reference, object scheType, object inveScheType, decimal instalment, object frequency, DateTime paidUpto, DateTime matures) in new[]
            {
                ("FT-M", (object)2, (object)DBNull.Value, 1000m, (object)"M", new DateTime(2026, 1, 15), new DateTime(2026, 4, 15)),
                ("FT-Q", DBNull.Value, "R", 5000m, "Q", new DateTime(2026, 1, 1), new DateTime(2026, 12, 31)),
                ("FT-FD", DBNull.Value, DBNull.Value, 0m, "0", new DateTime(2026, 1, 1), new DateTime(2027, 1, 1)),
                ("FT-NF", 2, DBNull.Value, 1000m, DBNull.Value, new DateTime(2026, 1, 1), new DateTime(2027, 1, 1)),
                ("FT-EF", 2, DBNull.Value, 1000m, "", new DateTime(2026, 1, 1), new DateTime(2027, 1, 1)),
                ("FT-PM", 2, DBNull.Value, 1000m, "M", new DateTime(2026, 6, 1), new DateTime(2026, 4, 1))
            })
            {
                // The report expects one row per reference, so the second SaveMasterDetail below
                // saves the recurring columns onto this already saved deposit.
                DataRow deposit = FixedTermTests.SaveDeposit(member, 900001, reference, 10000m, 7m, new DateTime(2026, 1, 1), matures);
                deposit["ScheType"] = scheType;
                deposit["InveScheType"] = inveScheType;
                deposit["IntallmentAmount"] = instalment;
                deposit["DepoFreq"] = frequency;
                deposit["PaidUpto"] = paidUpto;
                Assert.True(new FixedTermBL(new DataLib()).SaveMasterDetail(deposit, null));
            }

            DataTable report = Database.Report(new FixedTermInvestmentReportBL(new DataLib()).ProcessData(Database.Parameters(("MembID", member))));

            // Monthly: 15 Jan to 15 Apr is four instalments, one paid; quarterly: 1 Jan, Apr, Jul
            // and Oct, one paid; with no or an empty frequency, or paid up past maturity, none is due.
            Assert.Equal(new[] { ("FT-M", "3000"), ("FT-Q", "15000"), ("FT-FD", "--"), ("FT-NF", "0"), ("FT-EF", "0"), ("FT-PM", "0") },
                report.Rows.Cast<DataRow>().Select(row => ((string)row["RefeNumb"], (string)row["RemainingAmount"])));
        }

        [Fact]
        public void MaturityReportHoldsTheDepositsMaturingInTheRange()
        {
            int member = Database.AddMember("FT maturity");
            FixedTermTests.SaveDeposit(member, 900001, "MATURITY-IN", 10000m, 8m, new DateTime(2026, 1, 1), new DateTime(2028, 1, 1));
            FixedTermTests.SaveDeposit(member, 900001, "MATURITY-OUT", 10000m, 8m, new DateTime(2026, 1, 1), new DateTime(2029, 1, 1));

            // Only MATURITY-IN matures between 1 Jun 2027 and 1 Jun 2028. Its MatuAmount compounds
            // yearly over the two years from 2026 to 2028: 10000 * 1.08^2 = 11664.
            DataRow deposit = Assert.Single(Database.Report(new FTInvestmentMaturityReportBL(new DataLib()).ProcessData(Database.Parameters(("MembID", member),
                ("StartDate", new DateTime(2027, 6, 1)), ("EndDate", new DateTime(2028, 6, 1))))).Rows.Cast<DataRow>());

            Assert.Equal(("MATURITY-IN", 11664m), ((string)deposit["RefeNumb"], (decimal)deposit["MatuAmount"]));
        }

        [Fact]
        public void MaturityViewGivesAPageInTheOrderAskedAndCountsAll()
        {
            FTInvestmentMaturityTableViewBL view = new FTInvestmentMaturityTableViewBL(new DataLib());
            int member = Database.AddMember("FT view");
            for (int number = 1; number <= 35; number++)
            {
                // Amounts run from 100 to 3500, so in descending order 200 and 100 come last.
                FixedTermTests.SaveDeposit(member, 900001, "VIEW-" + number, number * 100m, 7m, new DateTime(2026, 1, 1), new DateTime(2027, 1, 1));
            }

            DataTable page = view.GetTablePageView(Database.DBParameters(("CurrentPage", 2), ("FilterCriteriaTable", Database.FilterCriteria(("MembID", "=", member))),
                ("OrderByColumn", "Amount"), ("OrderBy", "DESC")));

            // 33 rows a page: the second holds the two smallest.
            Assert.Equal(new object[] { 200m, 100m }, page.Rows.Cast<DataRow>().Select(row => row["Amount"]));
            // RecordCount is a ulong and counts all 35 rows that match the filter, not just the
            // two on the page read.
            Assert.Equal(35UL, view.RecordCount);
            // MembID is accepted as a filter column above, but a filter on PaidUpto makes the view
            // throw ArgumentException.
            Assert.Throws<ArgumentException>(() => view.GetTablePageView(Database.DBParameters(("FilterCriteriaTable", Database.FilterCriteria(("PaidUpto", "=", DateTime.Today))))));
        }
    }
}
