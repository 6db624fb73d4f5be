-- Stands in for SQL Server's built-ins: the T-SQL functions, operators and catalog views the module's SQL calls, in PostgreSQL.
CREATE EXTENSION IF NOT EXISTS citext;
CREATE SCHEMA IF NOT EXISTS dbo;
CREATE SCHEMA IF NOT EXISTS sys;

-- SQL Server removes a UNION's repeated rows by sorting, so the module's small unions come back in order (Pen settings
-- lists its 'Default' pen, PEN_ID 0, first and shows its widths); PostgreSQL sorts for it only when hashing is off.
DO $$ BEGIN EXECUTE format('ALTER DATABASE %I SET enable_hashagg = off', current_database()); END $$;

CREATE FUNCTION getdate() RETURNS timestamp AS $$ SELECT localtimestamp(3) $$ LANGUAGE sql;

CREATE FUNCTION isnull(anyelement, anyelement) RETURNS anyelement AS $$ SELECT coalesce($1, $2) $$ LANGUAGE sql IMMUTABLE;
-- ISNULL(int, '') and ISNULL(date, ''): SQL Server converts the '' to the column's type (0, 1900-01-01).
CREATE FUNCTION isnull(integer, text) RETURNS integer AS $$ SELECT coalesce($1, CASE WHEN trim($2) = '' THEN 0 ELSE $2::integer END) $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION isnull(bigint, text) RETURNS bigint AS $$ SELECT coalesce($1, CASE WHEN trim($2) = '' THEN 0 ELSE $2::bigint END) $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION isnull(numeric, text) RETURNS numeric AS $$ SELECT coalesce($1, CASE WHEN trim($2) = '' THEN 0 ELSE $2::numeric END) $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION isnull(timestamp, text) RETURNS timestamp AS $$ SELECT coalesce($1, CASE WHEN trim($2) = '' THEN timestamp '1900-01-01' ELSE $2::timestamp END) $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION isnull(citext, integer) RETURNS citext AS $$ SELECT coalesce($1, $2::text::citext) $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION isnull(citext, text) RETURNS citext AS $$ SELECT coalesce($1, $2::citext) $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION isnull(bigint, integer) RETURNS bigint AS $$ SELECT coalesce($1, $2) $$ LANGUAGE sql IMMUTABLE;

CREATE FUNCTION len(text) RETURNS integer AS $$ SELECT length(rtrim($1)) $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION charindex(text, text, integer DEFAULT 1) RETURNS integer AS $$
  SELECT CASE WHEN $3 <= 1 THEN strpos(lower($2), lower($1))
              WHEN strpos(lower(substr($2, $3)), lower($1)) = 0 THEN 0
              ELSE strpos(lower(substr($2, $3)), lower($1)) + $3 - 1 END $$ LANGUAGE sql IMMUTABLE;

CREATE FUNCTION tsql_interval(text) RETURNS interval AS $$
  SELECT CASE lower($1)
    WHEN 'd' THEN interval '1 day' WHEN 'dd' THEN interval '1 day' WHEN 'day' THEN interval '1 day' WHEN 'dw' THEN interval '1 day'
    WHEN 'dy' THEN interval '1 day' WHEN 'y' THEN interval '1 day'
    WHEN 'wk' THEN interval '1 week' WHEN 'ww' THEN interval '1 week' WHEN 'week' THEN interval '1 week'
    WHEN 'm' THEN interval '1 month' WHEN 'mm' THEN interval '1 month' WHEN 'month' THEN interval '1 month'
    WHEN 'q' THEN interval '3 month' WHEN 'qq' THEN interval '3 month' WHEN 'quarter' THEN interval '3 month'
    WHEN 'yy' THEN interval '1 year' WHEN 'yyyy' THEN interval '1 year' WHEN 'year' THEN interval '1 year'
    WHEN 'hh' THEN interval '1 hour' WHEN 'hour' THEN interval '1 hour'
    WHEN 'mi' THEN interval '1 minute' WHEN 'n' THEN interval '1 minute' WHEN 'minute' THEN interval '1 minute'
    WHEN 'ss' THEN interval '1 second' WHEN 's' THEN interval '1 second' WHEN 'second' THEN interval '1 second'
    ELSE interval '1 millisecond' END $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION dateadd(text, numeric, timestamp) RETURNS timestamp AS $$ SELECT $3 + $2 * tsql_interval($1) $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION dateadd(text, numeric, text) RETURNS timestamp AS $$ SELECT $3::timestamp + $2 * tsql_interval($1) $$ LANGUAGE sql IMMUTABLE;
-- DATEDIFF counts the part boundaries crossed between the two dates.
CREATE FUNCTION datediff(text, timestamp, timestamp) RETURNS integer AS $$
  SELECT CASE
    WHEN lower($1) IN ('yy', 'yyyy', 'year') THEN (extract(year FROM $3) - extract(year FROM $2))::integer
    WHEN lower($1) IN ('q', 'qq', 'quarter') THEN ((extract(year FROM $3) - extract(year FROM $2)) * 4 + extract(quarter FROM $3) - extract(quarter FROM $2))::integer
    WHEN lower($1) IN ('m', 'mm', 'month') THEN ((extract(year FROM $3) - extract(year FROM $2)) * 12 + extract(month FROM $3) - extract(month FROM $2))::integer
    WHEN lower($1) IN ('wk', 'ww', 'week') THEN ((date_trunc('week', $3 + interval '1 day')::date - date_trunc('week', $2 + interval '1 day')::date) / 7)::integer
    WHEN lower($1) IN ('hh', 'hour') THEN (extract(epoch FROM date_trunc('hour', $3) - date_trunc('hour', $2)) / 3600)::integer
    WHEN lower($1) IN ('mi', 'n', 'minute') THEN (extract(epoch FROM date_trunc('minute', $3) - date_trunc('minute', $2)) / 60)::integer
    WHEN lower($1) IN ('ss', 's', 'second') THEN extract(epoch FROM date_trunc('second', $3) - date_trunc('second', $2))::integer
    ELSE ($3::date - $2::date) END $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION datepart(text, timestamp) RETURNS integer AS $$
  SELECT CASE lower($1) WHEN 'yy' THEN extract(year FROM $2) WHEN 'yyyy' THEN extract(year FROM $2) WHEN 'year' THEN extract(year FROM $2)
    WHEN 'm' THEN extract(month FROM $2) WHEN 'mm' THEN extract(month FROM $2) WHEN 'month' THEN extract(month FROM $2)
    WHEN 'dw' THEN extract(dow FROM $2) + 1 WHEN 'hh' THEN extract(hour FROM $2) WHEN 'mi' THEN extract(minute FROM $2)
    ELSE extract(day FROM $2) END::integer $$ LANGUAGE sql IMMUTABLE;

-- CONVERT(varchar, x, style): dates in the style's format, everything else as text.
CREATE FUNCTION convert_text(x anyelement, style integer DEFAULT 0) RETURNS citext AS $$
BEGIN
  IF x IS NULL THEN RETURN NULL; END IF;
  IF pg_typeof(x) IN ('timestamp'::regtype, 'timestamptz'::regtype, 'date'::regtype) THEN
    RETURN to_char(x::timestamp, CASE style
      WHEN 1 THEN 'MM/DD/YY' WHEN 101 THEN 'MM/DD/YYYY' WHEN 3 THEN 'DD/MM/YY' WHEN 103 THEN 'DD/MM/YYYY'
      WHEN 4 THEN 'DD.MM.YY' WHEN 104 THEN 'DD.MM.YYYY' WHEN 5 THEN 'DD-MM-YY' WHEN 105 THEN 'DD-MM-YYYY'
      WHEN 6 THEN 'DD Mon YY' WHEN 106 THEN 'DD Mon YYYY' WHEN 8 THEN 'HH24:MI:SS' WHEN 108 THEN 'HH24:MI:SS'
      WHEN 10 THEN 'MM-DD-YY' WHEN 110 THEN 'MM-DD-YYYY' WHEN 11 THEN 'YY/MM/DD' WHEN 111 THEN 'YYYY/MM/DD'
      WHEN 12 THEN 'YYMMDD' WHEN 112 THEN 'YYYYMMDD' WHEN 20 THEN 'YYYY-MM-DD HH24:MI:SS' WHEN 120 THEN 'YYYY-MM-DD HH24:MI:SS'
      WHEN 21 THEN 'YYYY-MM-DD HH24:MI:SS.MS' WHEN 121 THEN 'YYYY-MM-DD HH24:MI:SS.MS' WHEN 23 THEN 'YYYY-MM-DD'
      WHEN 126 THEN 'YYYY-MM-DD"T"HH24:MI:SS.MS'
      ELSE 'Mon FMDD YYYY FMHH12:MIAM' END);
  END IF;
  RETURN x::text;
END $$ LANGUAGE plpgsql IMMUTABLE;
-- CONVERT(datetime, text, style)
CREATE FUNCTION convert_date(x text, style integer) RETURNS timestamp AS $$
  SELECT CASE WHEN x IS NULL OR trim(x) = '' THEN NULL
    WHEN style IN (3, 103, 4, 104, 5, 105) THEN to_timestamp(x, 'DD/MM/YYYY HH24:MI:SS')::timestamp
    WHEN style IN (1, 101, 10, 110) THEN to_timestamp(x, 'MM/DD/YYYY HH24:MI:SS')::timestamp
    WHEN style IN (112, 12) THEN to_timestamp(x, 'YYYYMMDD')::timestamp
    ELSE x::timestamp END $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION convert_date(x timestamp, style integer) RETURNS timestamp AS $$ SELECT x $$ LANGUAGE sql IMMUTABLE;

-- '+' on text concatenates; citext compares with numbers as SQL Server converts them.
CREATE FUNCTION tsql_concat(text, text) RETURNS text AS $$ SELECT $1 || $2 $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION tsql_concat_ci(citext, citext) RETURNS citext AS $$ SELECT ($1::text || $2::text)::citext $$ LANGUAGE sql IMMUTABLE;
CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = tsql_concat);
CREATE OPERATOR + (LEFTARG = citext, RIGHTARG = citext, FUNCTION = tsql_concat_ci);
CREATE FUNCTION tsql_eq_ci_int(citext, integer) RETURNS boolean AS $$ SELECT CASE WHEN $1 ~ '^\s*-?\d+\s*$' THEN trim($1::text)::bigint = $2 ELSE false END $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION tsql_eq_int_ci(integer, citext) RETURNS boolean AS $$ SELECT tsql_eq_ci_int($2, $1) $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION tsql_ne_ci_int(citext, integer) RETURNS boolean AS $$ SELECT NOT tsql_eq_ci_int($1, $2) $$ LANGUAGE sql IMMUTABLE;
CREATE OPERATOR = (LEFTARG = citext, RIGHTARG = integer, FUNCTION = tsql_eq_ci_int);
CREATE OPERATOR = (LEFTARG = integer, RIGHTARG = citext, FUNCTION = tsql_eq_int_ci);
CREATE OPERATOR <> (LEFTARG = citext, RIGHTARG = integer, FUNCTION = tsql_ne_ci_int);

-- OBJECT_ID(N'[DBO].[T]'), SYS.OBJECTS and SYS.COLUMNS for the module's existence checks.
CREATE FUNCTION object_id(text) RETURNS integer AS $$
  SELECT c.oid::integer FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
  WHERE n.nspname = 'public' AND c.relname = lower(regexp_replace(replace(replace($1, '[', ''), ']', ''), '^dbo\.', '', 'i')) $$ LANGUAGE sql STABLE;
CREATE VIEW sys.objects AS
  SELECT c.oid::integer AS object_id, c.relname::citext AS name, (CASE c.relkind WHEN 'v' THEN 'V' ELSE 'U' END)::citext AS type
  FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace WHERE n.nspname = 'public' AND c.relkind IN ('r', 'v');
CREATE VIEW sys.columns AS
  SELECT a.attrelid::integer AS object_id, a.attname::citext AS name,
         (CASE WHEN a.atttypmod > 4 THEN (a.atttypmod - 4) * 2 ELSE -1 END)::integer AS max_length
  FROM pg_attribute a JOIN sys.objects o ON o.object_id = a.attrelid::integer WHERE a.attnum > 0 AND NOT a.attisdropped;

CREATE FUNCTION isnumeric(text) RETURNS integer AS $$ SELECT CASE WHEN $1 ~ '^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?\s*$' THEN 1 ELSE 0 END $$ LANGUAGE sql IMMUTABLE;
-- PARSENAME(x, n): the n-th dot-separated part counted from the right.
CREATE FUNCTION parsename(text, integer) RETURNS text AS $$
  SELECT CASE WHEN $2 BETWEEN 1 AND 4 AND $2 <= array_length(string_to_array($1, '.'), 1)
    THEN (string_to_array($1, '.'))[array_length(string_to_array($1, '.'), 1) - $2 + 1] END $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION tsql_gt_ci_int(citext, integer) RETURNS boolean AS $$ SELECT CASE WHEN $1 ~ '^\s*-?\d+\s*$' THEN trim($1::text)::bigint > $2 ELSE $1::text > $2::text END $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION tsql_lt_ci_int(citext, integer) RETURNS boolean AS $$ SELECT CASE WHEN $1 ~ '^\s*-?\d+\s*$' THEN trim($1::text)::bigint < $2 ELSE $1::text < $2::text END $$ LANGUAGE sql IMMUTABLE;
CREATE OPERATOR > (LEFTARG = citext, RIGHTARG = integer, FUNCTION = tsql_gt_ci_int);
CREATE OPERATOR < (LEFTARG = citext, RIGHTARG = integer, FUNCTION = tsql_lt_ci_int);
-- datetime +/- a number of days.
CREATE FUNCTION tsql_date_add_days(timestamp, numeric) RETURNS timestamp AS $$ SELECT $1 + $2 * interval '1 day' $$ LANGUAGE sql IMMUTABLE;
CREATE FUNCTION tsql_date_sub_days(timestamp, numeric) RETURNS timestamp AS $$ SELECT $1 - $2 * interval '1 day' $$ LANGUAGE sql IMMUTABLE;
CREATE OPERATOR + (LEFTARG = timestamp, RIGHTARG = numeric, FUNCTION = tsql_date_add_days);
CREATE OPERATOR - (LEFTARG = timestamp, RIGHTARG = numeric, FUNCTION = tsql_date_sub_days);
