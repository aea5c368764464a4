/*
 * The common look-ups by CommonLookUpType, filtered or not. LookUpDALFactory returns LookUpDAL for
 * it, the class WMLookUpDALFactory also returns.
 */
using System.Data;
using Bralerio.Shared;
using Bralerio.Shared.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold.WM
{
    /// <summary>
    /// The look-ups of LookUpBL.
    /// </summary>
    public interface ILookUpDAL
    {
        DataTable GetLookUp(CommonLookUpType lookUpType, DBParameters parameters);

        DataTable GetLookUp(CommonLookUpType lookUpType);
    }
}
