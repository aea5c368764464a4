/*
 * Saves a motor policy with one premium through NLPolicyBL, then checks that it reads back and
 * deletes together with its premium rows. The report, portfolio and look-up tests share
 * SavePolicy. It gives each policy a new member, so a MembID filter finds only that policy.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.BL.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    public class PolicyTests
    {
        internal static DataRow SavePolicy(string policyNumber)
        {
            NLPolicyBL policies = new NLPolicyBL(new DataLib());
            // GetMasterRow(0) gives a blank policy row, and the premium goes into the empty
            // NLPolicyDetail table from GetDetailData(0).
            DataRow policy = policies.GetMasterRow(0);
            policy["MembID"] = Database.AddMember("NL " + policyNumber);
            policy["PoliNumb"] = policyNumber;
            policy["PoliType"] = "Motor";
            policy["SumAssu"] = 600000m;
            policy["StarDate"] = new DateTime(2026, 3, 1);
            policy["RenewDate"] = new DateTime(2027, 3, 1);
            DataSet detail = policies.GetDetailData(0);
            DataRow premium = detail.Tables["NLPolicyDetail"].NewRow();
            premium["PremDate"] = new DateTime(2026, 3, 1);
            premium["Amount"] = 14200m;
            detail.Tables["NLPolicyDetail"].Rows.Add(premium);
            // The returned row carries the new NLPoliID and MembID that callers read back.
            Assert.True(policies.SaveMasterDetail(policy, detail));
            return policy;
        }

        [Fact]
        public void PolicyIsSavedReadBackAndDeleted()
        {
            NLPolicyBL policies = new NLPolicyBL(new DataLib());
            object key = SavePolicy("NL-POLICY")["NLPoliID"];

            Assert.Equal(new DateTime(2027, 3, 1), policies.GetMasterRow(key)["RenewDate"]);
            DataRow premium = Assert.Single(policies.GetDetailData(key).Tables["NLPolicyDetail"].Rows.Cast<DataRow>());
            Assert.Equal(14200m, premium["Amount"]);
            Assert.True(policies.DeleteMasterDetail(key));
            // GetMasterRow on the deleted key returns a blank row rather than null.
            Assert.Equal(DBNull.Value, policies.GetMasterRow(key)["NLPoliID"]);
            Assert.Empty(policies.GetDetailData(key).Tables["NLPolicyDetail"].Rows);
        }
    }
}
