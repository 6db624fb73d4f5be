-- The plainest data that a first start needs.
INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES ('ADMIN', 'Administrator', 0);

-- ===== Workflow: one team with two stages for the seeded document type =====
INSERT INTO WF_MST (WF_ID, WF_NAME) VALUES (1, 'Review and approval');
INSERT INTO WF_STAGE_DET (WF_ID, STAGE_ID, STAGE_NAME) VALUES (1, 1, 'Review'), (1, 2, 'Approval');
INSERT INTO WF_TEAM_MST (WF_TEAM_ID, WF_TEAM_NAME, WF_ID, BYPASS_FIRST_STAGE_ON_START) VALUES (1, 'Document review', 1, 0);
INSERT INTO WF_TEAM_STAGE_DET (WF_TEAM_ID, STAGE_ID, STAGE_NAME, ACCEPTED) VALUES (1, 1, 'Review', 2), (1, 2, 'Approval', NULL);
INSERT INTO WF_TEAM_RES_DET (WF_TEAM_ID, STAGE_ID, LOGIN_NAME, SEQUENCE) VALUES (1, 1, 'ADMIN', 1), (1, 2, 'ADMIN', 1);
DO $$ BEGIN
  IF EXISTS (SELECT 1 FROM information_schema.columns WHERE table_name = 'dp_level_doc' AND column_name = 'work_flow_team_id') THEN
    EXECUTE 'UPDATE DP_LEVEL_DOC SET WORK_FLOW_TEAM_ID = 1 WHERE WORK_FLOW_TEAM_ID IS NULL';
  END IF;
END $$;
