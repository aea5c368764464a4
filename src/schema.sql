-- The back office's database (PostgreSQL 15). Names follow the code's abbreviations and are
-- unquoted, so PostgreSQL keeps them in lower case; the DataTable look-ups ignore case. Dates are
-- timestamps, which Npgsql reads as DateTime (a date column would come back as DateOnly).

-- Groups and their members are kept by other parts of the larger program.
CREATE TABLE Groups (
    GrouID serial PRIMARY KEY,
    GrouCode varchar(20) NOT NULL,
    GrouName varchar(100) NOT NULL
);

-- MembInde is the member's index number, by which reports order members; then the member's
-- telephones, contact address and business e-mail.
CREATE TABLE Members (
    MembID serial PRIMARY KEY,
    GrouID int REFERENCES Groups,
    ShorName varchar(50) NOT NULL,
    FullName varchar(100),
    MembInde varchar(20),
    landLine varchar(20),
    Mobile varchar(20),
    ConsAddr varchar(200),
    BusiEmai varchar(100)
);

-- A fixed-term deposit. ScheType 2, or InveScheType 'R' where ScheType is not set, marks a
-- recurring deposit, which pays IntallmentAmount every DepoFreq (M, Q, H or Y; '0' for none) and
-- is paid up to PaidUpto.
CREATE TABLE FixedTerm (
    FixeTermID serial PRIMARY KEY,
    MembID int NOT NULL REFERENCES Members,
    InveID int NOT NULL,
    RefeNumb varchar(50) NOT NULL,
    ScheType int,
    InveScheType char(1),
    Amount numeric(18,2) NOT NULL,
    InteRate numeric(8,4),
    IntallmentAmount numeric(18,2),
    DepoFreq char(1),
    InveDate timestamp NOT NULL,
    MatuDate timestamp,
    PaidUpto timestamp
);

-- The payments of a fixed-term deposit: TranType 'P' for an instalment paid, 'I' for interest
-- received.
CREATE TABLE FixedTermDetail (
    FixeTermDetaID serial PRIMARY KEY,
    FixeTermID int NOT NULL REFERENCES FixedTerm,
    TranDate timestamp NOT NULL,
    TranType char(1) NOT NULL,
    Amount numeric(18,2) NOT NULL
);

-- A PPF account. MatuDate is when it matures (fifteen full financial years after opening).
CREATE TABLE PPFAccount (
    PPFAccoID serial PRIMARY KEY,
    MembID int NOT NULL REFERENCES Members,
    AccoNumb varchar(50) NOT NULL,
    BankName varchar(100),
    OpenDate timestamp NOT NULL,
    MatuDate timestamp
);

-- A PPF transaction with its reference (challan) number: TranType 'D' for a deposit, 'W' for a
-- withdrawal, 'I' for interest credited. Its detail rows are the instruments it was paid with:
-- PaymMode 'C' for cash, 'Q' for a cheque.
CREATE TABLE PPFTransaction (
    PPFTranID serial PRIMARY KEY,
    PPFAccoID int NOT NULL REFERENCES PPFAccount,
    RefeNumb varchar(50) NOT NULL,
    TranDate timestamp NOT NULL,
    TranType char(1) NOT NULL,
    Amount numeric(18,2) NOT NULL
);

CREATE TABLE PPFTransactionDetail (
    PPFTranDetaID serial PRIMARY KEY,
    PPFTranID int NOT NULL REFERENCES PPFTransaction,
    PaymMode char(1) NOT NULL,
    InstNumb varchar(50),
    BankName varchar(100),
    Amount numeric(18,2) NOT NULL
);

-- A non-life (general insurance) policy, renewed on RenewDate, with the premiums paid on it.
CREATE TABLE NLPolicy (
    NLPoliID serial PRIMARY KEY,
    MembID int NOT NULL REFERENCES Members,
    PoliNumb varchar(50) NOT NULL,
    InsuComp varchar(100),
    PoliType varchar(50),
    SumAssu numeric(18,2),
    StarDate timestamp NOT NULL,
    RenewDate timestamp
);

CREATE TABLE NLPolicyDetail (
    NLPoliDetaID serial PRIMARY KEY,
    NLPoliID int NOT NULL REFERENCES NLPolicy,
    PremDate timestamp NOT NULL,
    Amount numeric(18,2) NOT NULL
);

-- A unit-linked insurance policy and the funds its premiums are invested in. A fund's value is
-- its Units at its NAV of NavDate.
CREATE TABLE Ulip (
    PoliKey serial PRIMARY KEY,
    MembID int NOT NULL REFERENCES Members,
    PoliNumb varchar(50) NOT NULL,
    InsuComp varchar(100),
    PremiumPaid numeric(18,2),
    StarDate timestamp
);

CREATE TABLE UlipFund (
    FundID serial PRIMARY KEY,
    PoliKey int NOT NULL REFERENCES Ulip,
    FundName varchar(100) NOT NULL,
    Units numeric(18,4) NOT NULL,
    NAV numeric(18,4) NOT NULL,
    NavDate timestamp NOT NULL
);

-- Scrips and their prices are kept by other parts of the larger program.
CREATE TABLE Scrips (
    ScriID serial PRIMARY KEY,
    ScriFullName varchar(100) NOT NULL
);

CREATE TABLE ScripPrices (
    ScriID int NOT NULL REFERENCES Scrips,
    PricDate timestamp NOT NULL,
    Price numeric(18,4) NOT NULL,
    PRIMARY KEY (ScriID, PricDate)
);

CREATE TABLE DematAccount (
    DemaAccoID serial PRIMARY KEY,
    MembID int NOT NULL REFERENCES Members,
    DemaAccoNumb varchar(50) NOT NULL,
    DPName varchar(100)
);

-- A buy ('B') or sell ('S') of a scrip in a demat account, on contract note ContNumb. Amount is
-- what the units cost or fetched; STT and Brokerage are paid on it. adjUnits are the units of a
-- purchase already matched to earlier sales.
CREATE TABLE StockTransaction (
    TranID serial PRIMARY KEY,
    DemaAccoID int NOT NULL REFERENCES DematAccount,
    ScriID int NOT NULL REFERENCES Scrips,
    ContNumb varchar(50) NOT NULL,
    TranType char(1) NOT NULL,
    TranDate timestamp NOT NULL,
    Units numeric(18,4) NOT NULL,
    Amount numeric(18,2) NOT NULL,
    STT numeric(18,2),
    Brokerage numeric(18,2),
    adjUnits numeric(18,4)
);

-- Bullion bought and sold on bill BillNumb: Metal 'G' for gold, 'S' for silver; Quantity in
-- grams at Rate a gram.
CREATE TABLE Bullion (
    BullID serial PRIMARY KEY,
    MembID int NOT NULL REFERENCES Members,
    Metal char(1) NOT NULL,
    BillNumb varchar(50) NOT NULL,
    PurcDate timestamp NOT NULL,
    Quantity numeric(18,3) NOT NULL,
    Rate numeric(18,2) NOT NULL,
    Amount numeric(18,2) NOT NULL
);

CREATE TABLE BullionSale (
    BullSaleID serial PRIMARY KEY,
    MembID int NOT NULL REFERENCES Members,
    Metal char(1) NOT NULL,
    BillNumb varchar(50) NOT NULL,
    SaleDate timestamp NOT NULL,
    Quantity numeric(18,3) NOT NULL,
    Rate numeric(18,2) NOT NULL,
    Amount numeric(18,2) NOT NULL
);

-- An investment scheme: interest compounds every CompFreq (M, Q, H or Y) at the rate in force
-- from EffeDate on.
CREATE TABLE InvestmentScheme (
    ScheCode serial PRIMARY KEY,
    ScheName varchar(100) NOT NULL,
    CompFreq char(1) NOT NULL
);

CREATE TABLE InvestmentSchemeRate (
    ScheRateID serial PRIMARY KEY,
    ScheCode int NOT NULL REFERENCES InvestmentScheme,
    EffeDate timestamp NOT NULL,
    InteRate numeric(8,4) NOT NULL
);

-- A private-equity holding in a company, worth CurrValue on ValuDate, and its transactions:
-- TranType 'I' for money invested, 'R' for money returned.
CREATE TABLE PrivateEquity (
    PrivEquiID serial PRIMARY KEY,
    MembID int NOT NULL REFERENCES Members,
    CompName varchar(100) NOT NULL,
    CurrValue numeric(18,2),
    ValuDate timestamp
);

CREATE TABLE PrivateEquityDetail (
    PrivEquiDetaID serial PRIMARY KEY,
    PrivEquiID int NOT NULL REFERENCES PrivateEquity,
    TranDate timestamp NOT NULL,
    TranType char(1) NOT NULL,
    Units numeric(18,4),
    Amount numeric(18,2) NOT NULL
);

-- The rate row of a scheme in force on a date: the one of the latest EffeDate on or before it (none
-- before the scheme's first rate).
CREATE FUNCTION SchemeRate(scheCode int, onDate timestamp) RETURNS SETOF InvestmentSchemeRate AS $$
    SELECT * FROM InvestmentSchemeRate WHERE ScheCode = $1 AND EffeDate <= $2 ORDER BY EffeDate DESC LIMIT 1
$$ LANGUAGE sql STABLE;

-- What an amount grows to from fromDate to toDate at a yearly rate in per cent, compounded every
-- compFreq (M, Q, H or Y; yearly where none is given), for the years of 365 days in between.
CREATE FUNCTION MaturityAmount(amount numeric, rate numeric, compFreq char, fromDate timestamp, toDate timestamp) RETURNS numeric AS $$
    SELECT ROUND(amount * POWER(1 + rate / 100 / periods, periods * (toDate::date - fromDate::date) / 365.0), 2)
    FROM (SELECT CASE compFreq WHEN 'M' THEN 12 WHEN 'Q' THEN 4 WHEN 'H' THEN 2 ELSE 1 END AS periods) frequency
$$ LANGUAGE sql IMMUTABLE;
