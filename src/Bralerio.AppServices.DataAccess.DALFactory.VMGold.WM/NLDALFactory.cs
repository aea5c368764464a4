using System;
using Bralerio.Shared.DataAccess;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.WM;

namespace Bralerio.AppServices.DataAccess.DALFactory.VMGold.WM
{
    /// <summary>
    /// The portfolio and details data that NLDALFactory serves.
    /// </summary>
    public enum DALFactoryClassList
    {
        FIXEDTERM,
        NLPOLICY,
        BULLION,
        PortfolioList,
        Get_Data_For_OT_Policy_related_Details_Subreport,
        ULIP,
        STLRDetails
    }

    /// <summary>
    /// Gives the portfolio and details data access of each kind of holding.
    /// </summary>
    public class NLDALFactory
    {
        private DataLib dataLibrary = null;

        public NLDALFactory(DataLib dataLib)
        {
            dataLibrary = dataLib;
        }

        public INLDAL GetOTDEMasterDAL(DALFactoryClassList kind)
        {
            throw new NotSupportedException("The data kind " + kind + " is not served yet.");
        }
    }
}
