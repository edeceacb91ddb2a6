-- Stand-in for the accounting program's tables (SQL Server in production), in PostgreSQL: only
-- the tables and columns that the service's SQL reads and writes.
CREATE TABLE TASKQUEUE (
    TQ_ORDER serial PRIMARY KEY,
    TQ_TASKID varchar(100) NOT NULL,
    TQ_PARAMETERS text,
    TQ_CREATIONDATE timestamptz NOT NULL DEFAULT now(),
    TQ_EXECUTIONDATE timestamptz NOT NULL DEFAULT now(),
    TQ_STATUSEVENT smallint
);
CREATE TABLE SETTINGS (
    ST_KEY varchar(100) PRIMARY KEY,
    ST_VALUE text
);
CREATE TABLE NOTIFICATIONQUEUE (
    NQ_ORDER serial PRIMARY KEY,
    NQ_CREATIONDATE timestamptz NOT NULL,
    NQ_ISACTION smallint NOT NULL DEFAULT 0,
    NQ_NOTIFID varchar(100),
    NQ_PARAMETERS text,
    NQ_STATUS varchar(50),
    NQ_DOMAIN varchar(10)
);
CREATE TABLE PROTECTION (
    PROT_EMAIL varchar(255) PRIMARY KEY,
    PROT_ROLESXP varchar(100),
    PROT_INVITATIONSXP int,
    PROT_COPILOT smallint,
    PROT_UPDATEFLAG smallint NOT NULL DEFAULT 0
);
CREATE TABLE ECDOCDN (
    DO_PIECE varchar(50) PRIMARY KEY,
    EC_STATUS int,
    EC_COMMENT text
);
CREATE TABLE COMPANY (
    CO_SIREN varchar(9),
    CO_SIRET varchar(14),
    CO_VATID varchar(20)
);
