/*
 * Saves ULIP policies with their fund rows through the master-detail DAL that
 * OtherAssetsDALFactory hands out for WMDEMaster.ULIP, then checks UlipBL.GetDetailsData for a
 * member group. Every fund tuple becomes one UlipFund row under its policy. The report form of the
 * query is expected to repeat the member totals and the group totals on every fund row.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using Bralerio.Shared.DataAccess;
using Bralerio.Shared.VMGold.WM;
using Bralerio.AppServices.BL.VMGold.WM;
using Bralerio.AppServices.DataAccess.IDAL.VMGold;
using Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM;

namespace Bralerio.AppServices.Tests
{
    public class UlipTests
    {
        /// <summary>
        /// Saves a policy and its two funds; no BL class saves ULIPs, so through the ULIP kind.
        /// </summary>
        private static void SavePolicy(int member, decimal premium, params (decimal Units, decimal NAV)[] funds)
        {
            // The factory's result is cast to IDEMasterDetailDAL so the policy and its funds can
            // be saved in one call.
            IDEMasterDetailDAL ulips = (IDEMasterDetailDAL)new OtherAssetsDALFactory(new DataLib()).GetOTDEMasterDAL(WMDEMaster.ULIP);
            DataRow policy = ulips.GetMasterRow(0);
            policy["MembID"] = member;
            // The policy number joins the member and premium, so each of the four policies in the
            // test gets its own number, e.g. "UL-7-1000" for member 7.
            policy["PoliNumb"] = "UL-" + member + "-" + premium;
            policy["PremiumPaid"] = premium;
            DataSet detail = ulips.GetDetailData(0);
            foreach ((decimal units, decimal nav) in funds)
            {
                DataRow fund = detail.Tables["UlipFund"].NewRow();
                fund["FundName"] = "Fund " + units;
                fund["Units"] = units;
                fund["NAV"] = nav;
                fund["NavDate"] = new DateTime(2026, 12, 1);
                detail.Tables["UlipFund"].Rows.Add(fund);
            }
            Assert.True(ulips.SaveMasterDetail(policy, detail));
        }

        [Fact]
        public void ReportCarriesMemberAndGroupTotals()
        {
            int group = Database.AddGroup("ULIP group");
            int first = Database.AddMember("ULIP group A", group);
            int second = Database.AddMember("ULIP group B", group);
            SavePolicy(first, 1000m, (10m, 20m), (5m, 30m));
            SavePolicy(first, 500m, (4m, 25m), (2m, 50m));
            SavePolicy(second, 2000m, (100m, 1m), (1m, 100m));
            SavePolicy(second, 300m, (3m, 10m), (7m, 10m));
            UlipBL ulip = new UlipBL(new DataLib());

            // Without ForReport, the query gives one row per fund: 4 policies with 2 funds each
            // gives 8 rows.
            Assert.Equal(8, ulip.GetDetailsData(Database.Parameters(("GrouID", group))).Tables[0].Rows.Count);
            // ForReport "R" renames the table to InvestmentInUlip and adds the total columns,
            // keeping the same 8 rows.
            DataTable report = ulip.GetDetailsData(Database.Parameters(("GrouID", group), ("ForReport", "R"))).Tables[0];

            Assert.Equal("InvestmentInUlip", report.TableName);
            Assert.Equal(8, report.Rows.Count);
            // A: premiums 1000 + 500, funds 200 + 150 + 100 + 100; B: 2000 + 300, 100 + 100 + 30 + 70.
            foreach (DataRow row in report.Rows)
            {
                bool isFirst = (string)row["FullName"] == "ULIP group A";
                // The totals are compared as doubles, so these columns come back as double and not
                // decimal. Fund value is units times NAV, for example 10 * 20 = 200.
                Assert.Equal(isFirst ? 1500d : 2300d, row["MemberPremiumPaid"]);
                Assert.Equal(isFirst ? 550d : 300d, row["MemberFundValue"]);
                // The group totals add both members: 1500 + 2300 = 3800 premium and 550 + 300 =
                // 850 fund value.
                Assert.Equal(3800d, row["GroupPremiumPaid"]);
                Assert.Equal(850d, row["GroupFundValue"]);
            }
        }
    }
}
