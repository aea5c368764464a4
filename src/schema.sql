-- The back office's database (PostgreSQL 15). Names follow the code's abbreviations and are
-- unquoted, so PostgreSQL keeps them in lower case; the DataTable look-ups ignore case. Dates are
-- timestamps, which Npgsql reads as DateTime (a date column would come back as DateOnly).

-- Groups and their members are kept by other parts of the larger program.
CREATE TABLE Groups (
    GrouID serial PRIMARY KEY,
    GrouCode varchar(20) NOT NULL,
    GrouName varchar(100) NOT NULL
);

CREATE TABLE Members (
    MembID serial PRIMARY KEY,
    GrouID int REFERENCES Groups,
    ShorName varchar(50) NOT NULL,
    FullName varchar(100)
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
