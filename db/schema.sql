-- The tables, keys and functions that the document module's SQL and the gateway use (PostgreSQL).
CREATE EXTENSION IF NOT EXISTS citext;

CREATE TABLE USER_MSTR (
  LOGIN_NAME citext PRIMARY KEY,
  USER_NAME citext,
  USERDISABLED int NOT NULL DEFAULT 0
);

-- ===== Core libraries (Shared, WMsg, WSecurity): messages, rights, recent items, operation log =====
-- Message texts by number: Tools.GetMessage(default, number) and WMsg.MsgManager.GetMessage("M_<number>").
CREATE TABLE IF NOT EXISTS SYS_MESSAGES (
  MSG_NO int PRIMARY KEY,
  MSG_TEXT citext NOT NULL
);

CREATE TABLE IF NOT EXISTS USERS_IN_GROUP (
  LOGIN_NAME citext NOT NULL,
  GROUP_CODE citext NOT NULL,
  IS_PRIMARY int DEFAULT 0
);

-- Rights of a user or of a group: RIGHTS is a mask of WSecurity.CSecurity.SecurityAccess;
-- OBJECT_TYPE is a Nucleus_Objects value (-1: every type), OBJECT_ID one object (-1: every object of the type).
CREATE TABLE IF NOT EXISTS SEC_OBJECT_RIGHTS (
  SEC_RIGHT_ID serial PRIMARY KEY,
  LOGIN_NAME citext,
  GROUP_CODE citext,
  OBJECT_TYPE int NOT NULL,
  OBJECT_ID int NOT NULL DEFAULT -1,
  RIGHTS bigint NOT NULL,
  CHECK (LOGIN_NAME IS NOT NULL OR GROUP_CODE IS NOT NULL)
);
CREATE INDEX IF NOT EXISTS IX_SEC_OBJECT_RIGHTS ON SEC_OBJECT_RIGHTS (OBJECT_TYPE, OBJECT_ID);

CREATE TABLE IF NOT EXISTS USER_RECENT_ITEMS (
  LOGIN_NAME citext NOT NULL,
  OBJECT_ID int NOT NULL,
  OBJECT_TYPE int NOT NULL,
  OBJECT_NO citext,
  DESCRIPTION citext,
  USED_ON timestamp NOT NULL DEFAULT now(),
  PRIMARY KEY (LOGIN_NAME, OBJECT_ID, OBJECT_TYPE)
);

CREATE TABLE IF NOT EXISTS OPERATION_LOG (
  LOG_ID serial PRIMARY KEY,
  OPERATION citext NOT NULL,
  OBJECT_TYPE citext NOT NULL,
  OBJECT_ID int NOT NULL,
  REVISION_NO int,
  VERSION_NO int,
  REMARKS citext,
  LOGIN_NAME citext,
  MACHINE_NAME citext,
  LOGGED_ON timestamp NOT NULL DEFAULT now()
);
