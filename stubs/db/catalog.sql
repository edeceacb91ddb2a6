-- Stand-in for SQL Server's catalogue view sys.databases, in the catalogue database: the user
-- databases of the server; and for HAS_DBACCESS: 1 when the login may connect to the database.
CREATE SCHEMA IF NOT EXISTS sys;
CREATE OR REPLACE VIEW sys.databases AS
    SELECT datname::varchar AS name, oid::int AS database_id
    FROM pg_database
    WHERE NOT datistemplate AND datname <> 'postgres';
CREATE OR REPLACE FUNCTION has_dbaccess(database_name text) RETURNS int
    LANGUAGE sql STABLE AS $$ SELECT has_database_privilege(database_name, 'CONNECT')::int $$;
