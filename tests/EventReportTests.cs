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
            object member = PolicyTests.SavePolicy("NL-J26")["MembID"];

            DataRow policy = Assert.Single(Database.Report(new NLPolicyReportBL(new DataLib()).ProcessData(Database.Parameters(("MembID", member)))).Rows.Cast<DataRow>());

            Assert.Equal(("NL-J26", 14200m), ((string)policy["PoliNumb"], (decimal)policy["PremiumPaid"]));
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
            int member = MemberWithTwoMaturities("Events J27");

            DataTable events = Database.Report(new OutstandingEventBL(new DataLib()).ProcessData(Database.Parameters(("MembID", member))));

            Assert.Equal(("Deposit maturity", "Events J27 future"), Assert.Single(events.Rows.Cast<DataRow>().Select(row => ((string)row["EventType"], (string)row["RecoNumb"]))));
        }

        [Fact]
        public void PortfolioEventsAreThoseInTheRange()
        {
            int member = MemberWithTwoMaturities("Events J28");
            FixedTermTests.SaveDeposit(member, 900001, "Events J28 undated", 1000m, 7m, new DateTime(2026, 1, 1), null);

            DataTable events = Database.Report(new PortfolioEventReportBL(new DataLib()).ProcessData(Database.Parameters(("MembID", member),
                ("StartDate", new DateTime(2020, 1, 1)), ("EndDate", new DateTime(2020, 12, 31)))));
            DataTable allEvents = Database.Report(new PortfolioEventReportBL(new DataLib()).ProcessData(Database.Parameters(("MembID", member))));

            Assert.Equal("Events J28 past", Assert.Single(events.Rows.Cast<DataRow>())["RecoNumb"]);
            Assert.Equal(new object[] { "Events J28 past", "Events J28 future" }, allEvents.Rows.Cast<DataRow>().Select(row => row["RecoNumb"]));
        }
    }
}
