/*
 * Investment-scheme calculations and look-ups: a count and a maturity-amount calculation driven by
 * ProcessParameters, and a scheme's transactions fetched by its scheme code.
 */
using System.Data;
using Bralerio.Shared.Report;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold.WM.CommonLib
{
    /// <summary>
    /// Calculations and look-ups on investment schemes.
    /// </summary>
    public interface ICommonMethodsDAL
    {
        int GetSchemeTransactionsCount(ProcessParameters parameters);

        DataTable CalculateMaturityAmount(ProcessParameters parameters);

        DataTable GetInvestmentSchemeTransactions(int scheCode);
    }
}
