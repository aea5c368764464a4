/*
 * WM look-ups by WMLookUpType, with or without DBParameters, or by form type. WMLookUpDALFactory
 * returns LookUpDAL for it, the class behind ILookUpDAL too.
 */
using System.Data;
using Bralerio.Shared;
using Bralerio.Shared.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.IDAL.VMGold.WM
{
    /// <summary>
    /// The look-ups of WMLookUpBL.
    /// </summary>
    public interface IWMLookUpDAL
    {
        DataTable GetLookUp(WMLookUpType lookUpType);

        DataTable GetLookUp(WMLookUpType lookUpType, DBParameters parameters);

        DataTable GetLookUp(TableSummaryViewFormType lookUpType);
    }
}
