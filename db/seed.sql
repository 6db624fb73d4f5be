-- The plainest data that a first start needs.
INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES ('ADMIN', 'Administrator', 0);
