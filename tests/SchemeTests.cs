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
        [Fact]
        public void SchemeWithItsRatesIsSavedReadBackAndDeleted()
        {
            InvestmentSchemeBL schemes = new InvestmentSchemeBL(new DataLib());
            DataRow scheme = schemes.GetMasterRow(0);
            scheme["ScheName"] = "Scheme J10";
            scheme["CompFreq"] = "Q";
            DataSet rates = schemes.GetDetailData(0);
            foreach ((DateTime from, decimal rate) in new[] { (new DateTime(2025, 1, 1), 7.1m), (new DateTime(2026, 1, 1), 7.4m) })
            {
                DataRow row = rates.Tables["InvestmentSchemeRate"].NewRow();
                row["EffeDate"] = from;
                row["InteRate"] = rate;
                rates.Tables["InvestmentSchemeRate"].Rows.Add(row);
            }

            Assert.True(schemes.SaveMasterDetail(scheme, rates));

            object key = scheme["ScheCode"];
            Assert.Equal("Scheme J10", schemes.GetMasterRow(key)["ScheName"]);
            Assert.Equal(new[] { 7.1m, 7.4m }, schemes.GetDetailData(key).Tables["InvestmentSchemeRate"].Rows.Cast<DataRow>().Select(row => (decimal)row["InteRate"]));
            Assert.True(schemes.DeleteMasterDetail(key));
            Assert.Empty(schemes.GetDetailData(key).Tables["InvestmentSchemeRate"].Rows);
        }
    }
}
