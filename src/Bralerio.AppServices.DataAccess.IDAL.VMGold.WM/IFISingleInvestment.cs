using System;
using System.Data;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold.WM
{
    /// <summary>
    /// The rates of investment schemes.
    /// </summary>
    public interface IFISingleInvestment
    {
        DataRow GetFISingleInvestmentRate(int scheCode, DateTime investmentDate);
    }
}
