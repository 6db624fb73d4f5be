-- The tables, keys and functions that the document module's SQL and the gateway use (PostgreSQL).
CREATE EXTENSION IF NOT EXISTS citext;

CREATE TABLE USER_MSTR (
  LOGIN_NAME citext PRIMARY KEY,
  USER_NAME citext,
  USERDISABLED int NOT NULL DEFAULT 0
);
