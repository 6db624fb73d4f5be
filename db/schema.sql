-- The tables, keys and functions that the document module's SQL and the gateway use (PostgreSQL).
CREATE EXTENSION IF NOT EXISTS citext;

CREATE TABLE USER_MSTR (
  LOGIN_NAME citext PRIMARY KEY,
  USER_NAME citext,
  USERDISABLED int NOT NULL DEFAULT 0
);

-- ==== Utilities (platform/Utilities): mails, PDF server requests, markups, remembered choices, stamps ====
CREATE TABLE IF NOT EXISTS MAIL_QUEUE (
  MAIL_ID serial PRIMARY KEY,
  MAIL_FROM citext,
  MAIL_TO citext NOT NULL,
  IS_CC int NOT NULL DEFAULT 0,
  SUBJECT citext,
  BODY citext,
  OBJECT_TYPE citext,
  OBJECT_ID int,
  MAIL_TYPE citext,
  CREATED_ON timestamp NOT NULL DEFAULT now(),
  STATUS int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS PDF_SERVER_REQUEST (
  REQUEST_ID serial PRIMARY KEY,
  FILE_ID int NOT NULL,
  IDOC_ID int,
  REQUESTED_BY citext,
  REQUESTED_ON timestamp NOT NULL DEFAULT now(),
  STATUS int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS MARKUP (
  MARKUP_ID serial PRIMARY KEY,
  IDOC_ID int NOT NULL,
  INT_REV_NO int,
  VERSION_NO int,
  RUN_ID int,
  ROUTING_ID int,
  ROUTING_SUB_ID int,
  MARKUP_DESC citext,
  MARKUP_FILE_NAME citext,
  CREATED_BY citext,
  CREATED_ON timestamp NOT NULL DEFAULT now()
);

CREATE TABLE IF NOT EXISTS USER_OPERATION_CACHE (
  LOGIN_NAME citext NOT NULL,
  CACHE_KEY citext NOT NULL,
  CACHE_VALUE citext,
  PRIMARY KEY (LOGIN_NAME, CACHE_KEY)
);

CREATE TABLE IF NOT EXISTS STAMP_CONFIG (
  STAMP_ID int PRIMARY KEY,
  STAMP_TEXT citext,
  POSITION citext,
  APP_STAT_CODE citext
);
