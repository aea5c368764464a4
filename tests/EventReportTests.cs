/*
 * Checks three event and policy reports against rows the tests save themselves. Each test makes
 * its own member and saves deposits or a policy for it through the FixedTermTests and PolicyTests
 * helpers. It then runs a report's ProcessData with that member as the MembID parameter and reads
 * the rows through Database.Report. MemberWithTwoMaturities gives one member a deposit that
 * matured in 2020 and one that matures in 2030, so the two event reports can be told apart by
 * which maturity they keep.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.BusinessLogic.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    public class EventReportTests
    {
        [Fact]
        public void PolicyReportHoldsThePolicyWithItsPremiums()
        {
            // SavePolicy gives the policy a new member and one 14200 premium, so the report for
            // that member must hold exactly this policy with that total.
            object member = PolicyTests.SavePolicy("NL-EVENT")["MembID"];

            DataRow policy = Assert.Single(Database.Report(new NLPolicyReportBL(new DataLib()).ProcessData(Database.Parameters(("MembID", member)))).Rows.Cast<DataRow>());

            Assert.Equal(("NL-EVENT", 14200m), ((string)policy["PoliNumb"], (decimal)policy["PremiumPaid"]));
        }

        /// <summary>
        /// A member with a deposit that matured in 2020 and one that matures in 2030.
        /// </summary>
        private static int MemberWithTwoMaturities(string name)
        {
            int member = Database.AddMember(name);
            FixedTermTests.SaveDeposit(member, 900001, name + " past", 1000m, 7m, new DateTime(2019, 6, 1), new DateTime(2020, 6, 1));
            FixedTermTests.SaveDeposit(member, 900001, name + " future", 1000m, 7m, new DateTime(2026, 6, 1), new DateTime(2030, 6, 1));
            return member;
        }

        [Fact]
        public void OutstandingEventsAreThoseStillToCome()
        {
            int member = MemberWithTwoMaturities("Events outstanding");

            // Only the 2030 maturity is still to come, so the report must leave out the one from
            // 2020.
            DataTable events = Database.Report(new OutstandingEventBL(new DataLib()).ProcessData(Database.Parameters(("MembID", member))));

            Assert.Equal(("Deposit maturity", "Events outstanding future"), Assert.Single(events.Rows.Cast<DataRow>().Select(row => ((string)row["EventType"], (string)row["RecoNumb"]))));
        }

        [Fact]
        public void PortfolioEventsAreThoseInTheRange()
        {
            int member = MemberWithTwoMaturities("Events portfolio");
            // This deposit has no maturity date and so no maturity event; it must appear in
            // neither run below.
            FixedTermTests.SaveDeposit(member, 900001, "Events portfolio undated", 1000m, 7m, new DateTime(2026, 1, 1), null);

            DataTable events = Database.Report(new PortfolioEventReportBL(new DataLib()).ProcessData(Database.Parameters(("MembID", member),
                ("StartDate", new DateTime(2020, 1, 1)), ("EndDate", new DateTime(2020, 12, 31)))));
            // Without StartDate and EndDate the report takes every dated maturity of the member,
            // and the past one comes first.
            DataTable allEvents = Database.Report(new PortfolioEventReportBL(new DataLib()).ProcessData(Database.Parameters(("MembID", member))));

            Assert.Equal("Events portfolio past", Assert.Single(events.Rows.Cast<DataRow>())["RecoNumb"]);
            Assert.Equal(new object[] { "Events portfolio past", "Events portfolio future" }, allEvents.Rows.Cast<DataRow>().Select(row => row["RecoNumb"]));
        }
    }
}
