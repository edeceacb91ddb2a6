-- Stand-in for SQL Server's catalogue view sys.databases, in the catalogue database: the user
-- databases of the server.
CREATE SCHEMA IF NOT EXISTS sys;
CREATE OR REPLACE VIEW sys.databases AS
    SELECT datname::varchar AS name, oid::int AS database_id
    FROM pg_database
    WHERE NOT datistemplate AND datname <> 'postgres';
