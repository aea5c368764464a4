/*
 * Checks the look-up lists and the summary view against rows the tests add. GetLookUp with only a
 * type lists all rows of that kind. Given DBParameters, it filters on the column each parameter
 * names, and a parameter name that is not a bare column name throws ArgumentException. The summary
 * view is asked once for one member and once with null, with a deposit and a policy saved under
 * different members.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.WM;
using Bralerio.AppServices.BL.VMGold.WM;
using Bralerio.AppServices.BusinessLogic;
using Bralerio.AppServices.BusinessLogic.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    public class LookUpTests
    {
        [Fact]
        public void CommonLookUpsListTheRowsAndFilterByTheColumnNamed()
        {
            LookUpBL lookUps = new LookUpBL(new DataLib());
            int group = Database.AddGroup("Look-up common");
            int member = Database.AddMember("Look-up common", group);
            int scrip = Database.AddScrip("Scrip look-up");

            Assert.Contains(member, lookUps.GetLookUp(CommonLookUpType.Member).Rows.Cast<DataRow>().Select(row => row["MembID"]));
            Assert.Contains(scrip, lookUps.GetLookUp(CommonLookUpType.Scrip).Rows.Cast<DataRow>().Select(row => row["ScriID"]));
            // Filtering on GrouID returns only the member added to this new group, even though
            // other tests add more members.
            Assert.Equal(member, Assert.Single(lookUps.GetLookUp(CommonLookUpType.Member, Database.DBParameters(("GrouID", group))).Rows.Cast<DataRow>())["MembID"]);
            Assert.Equal("Look-up common", Assert.Single(lookUps.GetLookUp(CommonLookUpType.Group, Database.DBParameters(("GrouID", group))).Rows.Cast<DataRow>())["GrouName"]);
            // A parameter name carrying more than a column name throws ArgumentException.
            Assert.Throws<ArgumentException>(() => lookUps.GetLookUp(CommonLookUpType.Scrip, Database.DBParameters(("ScriFullName; DROP TABLE Scrips", "x"))));
        }

        [Fact]
        public void WMLookUpsGiveAMembersDematAccountsSchemesAndTheFormsMembers()
        {
            WMLookUpBL lookUps = new WMLookUpBL(new DataLib());
            object account = StockTests.SaveDematAccount("IN300-LOOKUP");
            // The account's member is read back from the saved account, so the DematAccount
            // look-up can be filtered on it.
            object member = new DematAccountBL(new DataLib()).GetMasterRow(account)["MembID"];
            int scheme = SchemeTests.SaveScheme("Scheme look-up", "Y");

            Assert.Equal("IN300-LOOKUP", Assert.Single(lookUps.GetLookUp(WMLookUpType.DematAccount, Database.DBParameters(("MembID", member))).Rows.Cast<DataRow>())["DemaAccoNumb"]);
            Assert.Contains(scheme, lookUps.GetLookUp(WMLookUpType.InvestmentScheme).Rows.Cast<DataRow>().Select(row => row["ScheCode"]));
            // This overload takes a form type rather than a look-up type, and it gives the members
            // listed for that form.
            Assert.Contains(member, lookUps.GetLookUp(TableSummaryViewFormType.WMDataTransaction).Rows.Cast<DataRow>().Select(row => row["MembID"]));
        }

        [Fact]
        public void SummaryViewListsEachSavedRecordOfTheMemberGiven()
        {
            TableSummaryViewBL summary = new TableSummaryViewBL(new DataLib());
            int member = Database.AddMember("Summary view");
            object deposit = FixedTermTests.SaveDeposit(member, 900001, "SV-DEPOSIT", 5000m, 7m, new DateTime(2026, 3, 1), new DateTime(2027, 3, 1))["FixeTermID"];
            // SavePolicy adds its own member, so this policy is not among the first member's
            // records.
            object policy = PolicyTests.SavePolicy("SV-NL-POLICY")["NLPoliID"];

            DataRow record = Assert.Single(summary.GetTableSummaryViewData(member).Rows.Cast<DataRow>());
            Assert.Equal(("FIXEDTERM", deposit, "SV-DEPOSIT"), (record["RecoKind"], record["RecoID"], record["RecoNumb"]));
            // Passing null instead of a member lists the records of every member, and the policy
            // is among them.
            Assert.Contains(("NLPOLICY", policy), summary.GetTableSummaryViewData(null).Rows.Cast<DataRow>().Select(row => (row["RecoKind"], row["RecoID"])));
        }
    }
}
