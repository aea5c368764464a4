using System;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM
{
    /// <summary>
    /// Gives the data access of the common look-ups.
    /// </summary>
    public class LookUpDALFactory
    {
        public ILookUpDAL GetLookUpDAL(DataLib dataLib)
        {
            throw new NotSupportedException("The data access of the common look-ups is not served yet.");
        }
    }
}
