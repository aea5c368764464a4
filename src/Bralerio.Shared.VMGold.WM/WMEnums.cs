namespace Bralerio.Shared.VMGold.WM
{
    /// <summary>
    /// The record kinds kept as a master row with detail tables.
    /// </summary>
    public enum WMDEMasterDetail
    {
        FIXEDTERM,
        PPFACCOUNT,
        PPF_ACCOUNT,
        PPF_TRANSACTION,
        NLPOLICY,
        STOCKSTRANSACTIONDETAILS,
        BULLION,
        BULLION_SALE,
        OT_InvestmentScheme_LongNL
    }

    /// <summary>
    /// The record kinds kept as a master row alone.
    /// </summary>
    public enum WMDEMaster
    {
        OT_DEMatAcc_TNSRet,
        ULIP
    }

    /// <summary>
    /// The other-assets reports.
    /// </summary>
    public enum WMREOtherAssets
    {
        StockLedger,
        StockCapitalGain,
        StockPortfolioValuation,
        BULLIONTRANSACTIONREPORT,
        Private_Equity_Porfolio_Valuation_OpeninReport,
        FixedTermInvestment,
        FTInvestmentMaturity,
        NL_Policy_Details_OpeninReport,
        Outstanding_Event_Details_OpeninReport,
        Portfolio_Event_Details_OpeninReport,
        PPF_Challan_Reports,
        PPF_Passbook_Reports
    }

    /// <summary>
    /// The look-ups of LookUpBL.
    /// </summary>
    public enum CommonLookUpType
    {
        Member,
        Group,
        Scrip
    }

    /// <summary>
    /// The look-ups of WMLookUpBL.
    /// </summary>
    public enum WMLookUpType
    {
        InvestmentScheme,
        DematAccount
    }

    /// <summary>
    /// The forms that have a table summary view and a look-up of their own.
    /// </summary>
    public enum TableSummaryViewFormType
    {
        WMDataTransaction
    }
}
