-- Stand-in for Microsoft SQL Server (stubs/SqlServer): what PostgreSQL defines itself for the
-- T-SQL the project uses. Run by the stand-in at start in database postgres (= master) and in
-- SVDesktopManager; every statement may run again.
create or replace function tsql_concat(text, text) returns text language sql immutable strict as 'select $1 || $2';
do $$ begin
  if not exists (select 1 from pg_operator where oprname = '+' and oprleft = 'text'::regtype and oprright = 'text'::regtype) then
    create operator + (leftarg = text, rightarg = text, function = tsql_concat);
  end if;
end $$;
-- The legacy catalog views that 019 reads (master..sysdatabases, sysprocesses).
create or replace view sysdatabases as select datname::varchar(128) as name, oid::int as dbid from pg_database;
create or replace view sysprocesses as select pid as spid, datid::int as dbid, coalesce(wait_event, '')::varchar(32) as lastwaittype,
  usename::varchar(128) as loginame from pg_stat_activity where datid is not null;
-- Stored procedures of the T-SQL scripts: run by the stand-in through its translation.
create table if not exists tsql_procedures(name varchar(128) primary key, params text not null, body text not null);
-- A string column compared with a number is compared as a number, as SQL Server converts it
-- (QueryStatus != 0 over the nvarchar QueryStatus).
create or replace function tsql_num(text) returns numeric language sql immutable strict as 'select case when trim($1) = '''' then 0 else trim($1)::numeric end';
do $$
declare op text; fn text;
begin
  foreach op in array array['=', '<>', '<', '>', '<=', '>='] loop
    fn := 'tsql_cmp_' || md5(op);
    execute format('create or replace function %I(text, integer) returns boolean language sql immutable strict as %L', fn || '_ti', 'select tsql_num($1) ' || op || ' $2');
    execute format('create or replace function %I(integer, text) returns boolean language sql immutable strict as %L', fn || '_it', 'select $1 ' || op || ' tsql_num($2)');
    if not exists (select 1 from pg_operator where oprname = op and oprleft = 'text'::regtype and oprright = 'integer'::regtype) then
      execute format('create operator %s (leftarg = text, rightarg = integer, function = %I)', op, fn || '_ti');
      execute format('create operator %s (leftarg = integer, rightarg = text, function = %I)', op, fn || '_it');
    end if;
  end loop;
end $$;
-- Which version of the schema script made the tables (a hash of it).
create table if not exists tsql_schema(hash text not null);
