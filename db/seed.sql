-- The plainest data that a first start needs.
INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED, LOGIN_ID, INITIAL, MYDOC_DISPLAY_COUNT) VALUES ('ADMIN', 'Administrator', 0, 1, 'AD', 100);

INSERT INTO SYS_CONFIG (DB_TYPE, FILE_CHUNK_SIZE, NUMBER_OF_REVISIONS, ENABLE_COPYOUT, PERMENANT_DELETE_DOCUMENT, CAN_CHANGE_REV_IN_ORDER, PR_DEFAULT_COPIES, PR_MAX_COPIES, PR_MAX_OPEN_REQ)
  VALUES ('SQL', 1024, 0, 1, 0, 1, 1, 10, 10);
-- Printing reads WM_HDR_FTR as a number: 1 adds the printed-by line to the watermark, 0 leaves it out.
UPDATE SYS_CONFIG SET WM_HDR_FTR = '0';
INSERT INTO CONFIG_DOC (REV_SERIES_ID, DOC_NUM_AUTOGEN, SHEETNO_AUTO_INCREMENT, ALLOW_DUPLICATE_FILE_NAME, ALLOW_OLD_VERSION_DOCUMENTS, ENABLE_PUBLISHING, SHOW_UPLOAD_MANAGER, PROMPT_MAIL_CHOICE, ALLOW_STATUS_INDPNDNT_LCS)
  VALUES (1, 0, 0, 1, 1, 0, 0, 0, 0);

-- Revision series 1: internal revisions 0, 1, 2 ... shown as 0, A, B ...
INSERT INTO REV_SERIES_HDR_MST (REV_SERIES_ID, DESCR, IS_DOC_SERIES) VALUES (1, 'Standard', 1);
INSERT INTO REV_SERIES_DTL_MSTR (REV_SERIES_ID, INTERNAL_REV_NO, EXTERNAL_REV_NO)
  VALUES (1, 0, '0'), (1, 1, 'A'), (1, 2, 'B'), (1, 3, 'C'), (1, 4, 'D'), (1, 5, 'E');

INSERT INTO DOC_SIZE_MSTR (SHT_SIZE, SHT_DESC) VALUES (1, 'A4'), (2, 'A3'), (3, 'A2'), (4, 'A1'), (5, 'A0');

INSERT INTO CUSTOMER_MSTR (CUSTOMER_CODE, NAME) VALUES ('C001', 'First customer');
INSERT INTO ORDER_MASTER (ORDER_ID, ORDER_NO, ORDER_SHORT_DESCRIPTION, ORDER_DESCRIPTION, DOC_REV_SERIES_ID, CUSTOMER, PROJECT_MANAGER, AGING_DAYS)
  VALUES (1, 'P-0001', 'First project', 'First project', 1, 'C001', 'ADMIN', 0);
INSERT INTO ORDER_RESOURCES (ORDER_ID, LOGIN_NAME) VALUES (1, 'ADMIN');

-- One document type: genealogy 1 (object 0 = document) with its document settings.
INSERT INTO GENEALOGY (GENO_KEY, GENEALOGY_STRING, OBJECT, PARENT_GENO_KEY, LEVEL_NUMBER, LEVEL_CODE, LEVEL_DESCRIPTION, IS_HIDDEN_IN_TREE)
  VALUES (1, 'DOC', 0, 0, 1, 'DOC', 'Documents', 0);
INSERT INTO DP_LEVEL_DOC (GENO_KEY, GENO_CORRES, REVISION_SERIES_ID, CAN_CHANGE_NUM_LOGIC, SHEET_SIZE_ID, ADD_AS_RELEASED, START_WORKFLOW, PROJ_MANDATORY, INC_REV_NO_ON_REPLACE, TRANSMITTAL_NEEDED)
  VALUES (1, 0, 1, 1, 1, 0, 0, 0, 0, 0);
-- It is a document level (CORR_SOURCE 0), and level 1 of documents has its LEVEL_MASTER row: the level screens list it.
UPDATE DP_LEVEL_DOC SET CORR_SOURCE = 0 WHERE GENO_KEY = 1;
INSERT INTO LEVEL_MASTER (LEVEL_NUMBER, OBJECT) VALUES (1, 0);
-- Messages of the settings jobs (file types, replication, template mapping) and the module captions of the field picker.
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (119, 'The file type is saved.'), (530, 'The settings are saved.'),
  (2147, 'There are no pending replication requests.'), (3455, 'The selected files are replicated.'),
  (7807, 'Some of the selected files were already processed or could not be replicated: see Error Details.'),
  (3749, 'The mapping details are saved.'), (3743, 'The mapping is saved.') ON CONFLICT (MSG_NO) DO NOTHING;
INSERT INTO SYS_CAPTIONS (MSG_NO, MSG_TEXT) VALUES (574, 'Document'), (575, 'Organization'), (579, 'Workflow'), (9013, 'Association purpose of Related files') ON CONFLICT (MSG_NO) DO NOTHING;
-- The refusals of a restricted file type (restricted for the module at the document level, or everywhere), and the signature log's removal.
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (17647, 'This file type is restricted for this module at the selected document level.'),
  (17649, 'This file type is restricted and cannot be added.'), (770, 'Remove the selected signature?') ON CONFLICT (MSG_NO) DO NOTHING;

INSERT INTO SYS_COUNTERS (NEXT_PEN_ID, NEXT_FILE_TYPE_ID, NEXT_MENU_ID, NEXT_WRENCH_FILE_TYPE_ID, NEXT_HTML_TEMPLATE_FILE_ID, NEXT_TEMPLATE_DTL_ID)
  VALUES (1, 1, 1, 1, 1, 1);
INSERT INTO MASTER_MST (MASTER_ID, NEXT_ID) VALUES (41, 1);



-- ===== Core libraries: message texts (the numbers the module uses), the administrators' group and its rights =====
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES
  (700001, E'You cannot add a document to a project which does not have a revision series defined'),
  (700020, E'Failed to validate document''s relation with other modules'),
  (700021, E'Failed to validate document''s relation with other modules'),
  (700059, E'Failed to update template. Selected document seems to be deleted from the vault'),
  (700083, E'Failed to find a location to copy out'),
  (700084, E'Failed to retrieve document details'),
  (700120, E'Failed to assign workflow details, Selected document seems to be deleted from the vault'),
  (700128, E'This document is Obsolete and you cannot assign workflow'),
  (700129, E'Document is not in ''Work in progress'' and cannot assign a new workflow at this stage'),
  (702052, E'No file is selected to preview'),
  (702053, E'Selected file does not exist.'),
  (702062, E'Failed to Print request details'),
  (702063, E'Please Select Print Purpose'),
  (702065, E'Please specify print comments'),
  (708008, E'Failed to show document details. Selected document seems to be deleted from the vault.'),
  (708022, E'The Refered document is already checked out. Please check in the file and try again'),
  (708105, E'This document checked out by different user'),
  (1100309, E'Failed to get revision series management data'),
  (1100310, E'Document: With out defining a revision series you can not uncheck the ''Allow project wise  revision number mapping'''),
  (1100311, E'Document:  With out defining a  revision number series as ''Default'' you can not uncheck the ''Allow project wise revision number mapping'''),
  (1100312, E'Failed to read configuration details'),
  (1100349, E'Are you sure to remove the selected view ?'),
  (2020149, E'Failed to get the file details'),
  (2100053, E'You are about to abort the action.\n Document Number, Client/Vendor Document numbers will not get updated in to the vault.\n Do you want to continue?'),
  (2100071, E'View saved successfully'),
  (2100072, E'Select a view to replace.'),
  (2100073, E'Failed to delete view.'),
  (2100075, E'Are you sure you want to replace this view?'),
  (2100076, E'Cannot save view without name'),
  (2100077, E'Failed to copy the view layout file'),
  (2100078, E'View saved successfully.'),
  (2100303, E'You donot have enough rights to detach this correspondence. \n\\rEither the document is not in your work space or you donot have edit right in this document''s genealogy.'),
  (2222408, E'In valid object id'),
  (2222409, E'Object type not in correct format'),
  (9000004, E'The file is larger than the allowed size.'),
  (9000005, E'The name can''t contain the characters: ');
INSERT INTO USERS_IN_GROUP (LOGIN_NAME, GROUP_CODE) SELECT 'ADMIN', 'ADMIN'
  WHERE NOT EXISTS (SELECT 1 FROM USERS_IN_GROUP WHERE LOGIN_NAME = 'ADMIN' AND GROUP_CODE = 'ADMIN');
-- The administrators' group holds every right on every object.
INSERT INTO SEC_OBJECT_RIGHTS (GROUP_CODE, OBJECT_TYPE, OBJECT_ID, RIGHTS) VALUES ('ADMIN', -1, -1, -1);
-- and may add documents (object 0) at the seeded level, which the level lists of bulk add's template read.
INSERT INTO SEC_GENEALOGY_USER_GRP (GENO_KEY, OBJECT_TYPE, CAN_ADD, USER_GROUP_ID) VALUES (1, 0, 1, 'ADMIN');


-- ===== Workflow: one team with two stages for the seeded document type =====
INSERT INTO WF_MST (WF_ID, WF_NAME) VALUES (1, 'Review and approval');
INSERT INTO WF_STAGE_DET (WF_ID, STAGE_ID, STAGE_NAME) VALUES (1, 1, 'Review'), (1, 2, 'Approval');
INSERT INTO WF_TEAM_MST (WF_TEAM_ID, WF_TEAM_NAME, WF_ID, BYPASS_FIRST_STAGE_ON_START) VALUES (1, 'Document review', 1, '0');
INSERT INTO WF_TEAM_STAGE_DET (WF_TEAM_ID, STAGE_ID, STAGE_NAME, STAGE_TYPE, APPROVAL_OF_STAGE, IS_COND, ACCEPTED)
  VALUES (1, 1, 'Review', 0, '0', 0, '2'), (1, 2, 'Approval', 0, '0', 0, NULL);
INSERT INTO WF_TEAM_RES_DET (WF_TEAM_ID, STAGE_ID, LOGIN_NAME, SEQUENCE, LOCK_SEQUENCE, SEND_MAIL) VALUES (1, 1, 'ADMIN', 1, 0, '0'), (1, 2, 'ADMIN', 1, 0, '0');
UPDATE DP_LEVEL_DOC SET WORK_FLOW_TEAM_ID = 1 WHERE GENO_KEY = 1;

-- ===== Small libraries: one numbering template for documents (DOC-<year>-<5-digit serial>) =====
INSERT INTO NGEN_TEMPLATE_MASTER (TEMPLATE_ID, TEMPLATE_CODE, TEMPLATE_DESC, MODULE_ID) VALUES (1, 'DOC', 'Document number', 1);
INSERT INTO NGEN_TEMPLATE_BLOCKS (TEMPLATE_ID, BLOCK_SEQ, BLOCK_TYPE, BLOCK_VALUE, BLOCK_LENGTH) VALUES
  (1, 1, 'TEXT', 'DOC-', NULL), (1, 2, 'DATE', 'yyyy', NULL), (1, 3, 'TEXT', '-', NULL), (1, 4, 'SERIAL', NULL, 5);
-- The first project numbers its documents with it.
INSERT INTO ORDER_DOC_NUM_TEMPLATE (DOC_NUM_TEMPLATE_ID, ORDER_ID) VALUES (1, 1);
-- Level 1 numbers its documents with it; the numbering dialog's template picker offers the project template (module 3).
UPDATE DP_LEVEL_DOC SET DOC_NUM_TMPL_ID = 1 WHERE GENO_KEY = 1;
-- Its documents' origin: bulk add's sheet import finds a level through it.
INSERT INTO DOC_ORG_MSTR (ID, CODE, DESCR) VALUES (0, 'CLT', 'Client');
UPDATE DP_LEVEL_DOC SET DOC_ORIGIN_CODE = 0 WHERE GENO_KEY = 1;
INSERT INTO NGEN_TEMPLATE_MASTER (TEMPLATE_ID, TEMPLATE_CODE, TEMPLATE_DESC, MODULE_ID) VALUES (2, 'PRJ', 'Project document number', 3);
INSERT INTO NGEN_TEMPLATE_BLOCKS (TEMPLATE_ID, BLOCK_SEQ, BLOCK_TYPE, BLOCK_VALUE, BLOCK_LENGTH) VALUES (2, 1, 'TEXT', 'PRJ-', NULL), (2, 2, 'SERIAL', NULL, 5);

-- The headings of the where-used screen.
INSERT INTO SYS_CAPTIONS (MSG_NO, MSG_TEXT) VALUES (576, 'Task'), (577, 'Part'), (578, 'BOM'), (580, 'Project'), (581, 'Correspondence'), (582, 'Xref'),
  (583, 'Transmittal'), (584, 'MOM'), (585, 'ReferencedDocuments'), (586, 'CR'), (587, 'CN') ON CONFLICT (MSG_NO) DO NOTHING;

-- The viewer choices of a file type (IS_WIN_SETTING holds the VIEWER_ID).
INSERT INTO CONFIG_VIEWER (VIEWER_ID, VIEWER_NAME) VALUES (0, 'Use only the viewer (desktop)'), (1, 'Use the viewer if available (desktop)'),
  (2, 'Native application'), (3, 'Use the viewer only if the native application is not available (desktop)'), (4, 'Use only the viewer (web viewer)'),
  (5, 'Use the viewer if available (web viewer)'), (6, 'Use the viewer only if the native application is not available (web viewer)');

-- The document statuses a watermark is set for (DOC_INFO.DOC_STATUS), and the properties its text may name (the first is none).
INSERT INTO DOCUMENT_STATUS_TYPE (STATUS_TYPE_ID, STATUS_DESC) VALUES (0, 'Work in progress'), (1, 'Submitted for approval'), (3, 'Released'), (4, 'Obsolete');
INSERT INTO WATERMARK_PROPERTIES (WM_PROPERTY_ID, WM_PROPERTY_DESC) VALUES (0, ''), (1, 'DOC_NO'), (2, 'REV_NO'), (3, 'DOC_DESCRIPTION');

-- The default pen of each of the seven standard CAD colours (width in inches), which a saved pen setting overrides.
INSERT INTO PEN_SETTINGS_DEFAULT (COLOR_INDEX, PEN_WIDTH) VALUES (1, 0.01), (2, 0.01), (3, 0.01), (4, 0.01), (5, 0.01), (6, 0.01), (7, 0.01);

-- The document properties a template maps (category 0, the document).
INSERT INTO DOC_TEMPLATE_MAP_CHAR_LIST (ID, CHAR_NAME, FIELD_NAME, IS_NAME, OBJECT_TYPE, WRENCH_TABLE, INTEGRATED_OBJECT) VALUES
  (1, 'Document number', 'DOC_NO', 0, 0, 'DOC_INFO', 0), (2, 'Description', 'DOC_DESCRIPTION', 0, 0, 'DOC_INFO', 0), (3, 'Revision', 'REV_NO_VALUE', 0, 0, 'DOC_INFO', 0);

-- ===== Three documents of the first project, created by ADMIN and sent to his workflow inbox; the second checked out to him; their files in the vault as documents/<name> =====
INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, FILE_TYPE, DOC_TYPE, SERVER_ID, IS_ENCRYPTED, VAULT_PATH, COUT_BY, COUT_ON, COUT_MCID, COUT_PATH, IS_CHECKEDOUT) VALUES
  (1, 'pump-layout.txt', '.TXT', '1', 1, 0, 'documents/pump-layout.txt', NULL, NULL, NULL, NULL, 0),
  (2, 'piping-plan.txt', '.TXT', '1', 1, 0, 'documents/piping-plan.txt', 'ADMIN', now(), 'localhost', '/tmp/Document/piping-plan.txt', 1),
  (3, 'valve-datasheet.txt', '.TXT', '1', 1, 0, 'documents/valve-datasheet.txt', NULL, NULL, NULL, NULL, 0);
INSERT INTO DOC_INFO (IDOC_ID, FILE_ID, GENO_KEY, DOC_NO, SHEET_NO, DOC_DESCRIPTION, INT_REV_NO, REV_NO_INDEX, REV_NO_VALUE, REV_SERIES_ID, VERSION_NO, ORDER_ID, SHEET_SIZE, DOC_STATUS, FILE_COMPOSITION,
  CREATED_BY, CREATED_ON, LAST_EDITED_BY, LAST_EDITED_ON, USER_REV_NO_VALUE, USER_REV_NO_INDEX, USER_REV_SERIES_ID, USER_REV_NO_STATUS) VALUES
  (1, 1, 1, 'DOC-0001', '1', 'Pump layout', 0, 0, '0', 1, 1, 1, 1, 0, 0, 'ADMIN', now(), 'ADMIN', now(), '0', 0, 1, '2'),
  (2, 2, 1, 'DOC-0002', '1', 'Piping plan', 0, 0, '0', 1, 1, 1, 1, 0, 0, 'ADMIN', now(), 'ADMIN', now(), '0', 0, 1, '2'),
  (3, 3, 1, 'DOC-0003', '1', 'Valve datasheet', 0, 0, '0', 1, 1, 1, 1, 0, 0, 'ADMIN', now(), 'ADMIN', now(), '0', 0, 1, '2');
INSERT INTO DOC_INFO_REV (IDOC_ID, INT_REV_NO, FILE_ID, VERSION_NO, GENO_KEY, DOC_NO, SHEET_NO, DOC_DESCRIPTION, REV_NO_VALUE, REV_NO_INDEX, ORDER_ID, SHEET_SIZE, DOC_STATUS, FILE_COMPOSITION, USER_REV_NO_VALUE)
  SELECT IDOC_ID, INT_REV_NO, FILE_ID, VERSION_NO, GENO_KEY, DOC_NO, SHEET_NO, DOC_DESCRIPTION, REV_NO_VALUE, REV_NO_INDEX, ORDER_ID, SHEET_SIZE, DOC_STATUS, FILE_COMPOSITION, USER_REV_NO_VALUE FROM DOC_INFO WHERE IDOC_ID <= 3;
INSERT INTO DOC_INFO_VER (IDOC_ID, INT_REV_NO, VERSION_NO, FILE_ID, FILE_COMPOSITION, CREATED_BY, CREATED_ON) SELECT IDOC_ID, INT_REV_NO, 1, FILE_ID, FILE_COMPOSITION, 'ADMIN', now() FROM DOC_INFO WHERE IDOC_ID <= 3;
INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, WF_TEAM_ID, GUIDED_UNGUIDED, STATUS, STARTED_BY, STARTED_ON, ROUTING_SUB_ID)
  VALUES (1, 1, 'DOC', 1, 1, 0, 'ADMIN', now(), 1), (2, 2, 'DOC', 1, 1, 0, 'ADMIN', now(), 1), (3, 3, 'DOC', 1, 1, 0, 'ADMIN', now(), 1);
INSERT INTO WF_RUN_STAGE_STATUS (ROUTING_ID, RUN_ID, STAGE_ID, STAGE_TYPE, IS_EXTERNAL, APPROVAL_OF_STAGE, STATUS) VALUES (1, 1, 1, 0, 0, '0', 0), (2, 2, 1, 0, 0, '0', 0), (3, 3, 1, 0, 0, '0', 0);
INSERT INTO WF_RUN_ROUTING_HISTORY (RUN_ID, ROUTING_ID, ROUTING_SUB_ID, SENT_TO, SENT_BY, SENT_DATE, STATUS, SENT_TO_STAGE_ID, FROM_STAGE_ID, SEQUENCE, ROUTING_COMMENTS,
  GUIDED_UNGUIDED, ROUTE_STATUS, ROUTE_SUB_TYPE, IS_READ, PROGRESS_MODE, PROGRESS_AND_CLOSURE, USR_ACCESS) VALUES
  (1, 1, 1, 'ADMIN', 'ADMIN', now(), 0, 1, 0, 1, 'Please review', 1, 0, 0, 0, '0', '0', '0'),
  (2, 2, 1, 'ADMIN', 'ADMIN', now(), 0, 1, 0, 1, 'Please review', 1, 0, 0, 0, '0', '0', '0'),
  (3, 3, 1, 'ADMIN', 'ADMIN', now(), 0, 1, 0, 1, 'Please review', 1, 0, 0, 0, '0', '0', '0');
UPDATE SYS_COUNTERS SET NEXT_IDOC_ID = 4, NEXT_FILE_ID = 4, NEXT_RUN_ID = 4, NEXT_ROUTING_ID = 4;
-- What check-in, check-out and replace of several documents say when they are done.
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (143, 'None of the selected documents is checked out.'), (3904, 'The selected documents have been checked in.'), (3906, 'The selected documents have been checked out.'),
  (3907, 'The selected documents have been replaced.') ON CONFLICT (MSG_NO) DO NOTHING;
-- The properties the document details screen shows.
INSERT INTO DOC_PROPERTIES_DISPLAY (FIELD_NAME, FIELD_DESC, GROUP_NAME, DATA_TYPE, IS_LOV, IS_EDITABLE, IS_VISIBLE, SEQUENCE, IS_FOR_CORRESPONDENCE, GROUP_SEQUENCE) VALUES
  ('DOC_NO', 'Document number', 'General', 0, 0, 0, 1, 1, 0, 1), ('SHEET_NO', 'Sheet number', 'General', 0, 0, 1, 1, 2, 0, 1),
  ('DOC_DESCRIPTION', 'Description', 'General', 0, 0, 1, 1, 3, 0, 1), ('REV_NO_VALUE', 'Revision', 'General', 0, 0, 0, 1, 4, 0, 1);
-- The administrator keeps his local copies after a check-in.
UPDATE USER_MSTR SET LOCAL_FILE_DELETION = 0 WHERE LOGIN_NAME = 'ADMIN';
-- and the rest of the details screen's properties.
INSERT INTO DOC_PROPERTIES_DISPLAY (FIELD_NAME, FIELD_DESC, GROUP_NAME, DATA_TYPE, IS_LOV, IS_EDITABLE, IS_VISIBLE, SEQUENCE, IS_FOR_CORRESPONDENCE, GROUP_SEQUENCE) VALUES
  ('GENEALOGY_STRING', 'Document type', 'General', 0, 0, 0, 1, 5, 0, 1),
  ('ORIGINAL_F_NAME', 'File name', 'General', 0, 0, 0, 1, 6, 0, 1),
  ('CREATED_BY', 'Created by', 'History', 0, 0, 0, 1, 7, 0, 2),
  ('CREATED_ON', 'Created on', 'History', 2, 0, 0, 1, 8, 0, 2),
  ('LAST_EDITED_BY', 'Last edited by', 'History', 0, 0, 0, 1, 9, 0, 2),
  ('LAST_EDITED_ON', 'Last edited on', 'History', 2, 0, 0, 1, 10, 0, 2),
  ('COUT_BY', 'Checked out by', 'History', 0, 0, 0, 1, 11, 0, 2),
  ('COUT_ON', 'Checked out on', 'History', 2, 0, 0, 1, 12, 0, 2),
  ('SHT_DESC', 'Sheet size', 'General', 0, 0, 0, 1, 17, 0, 1);
-- The receipt details and internal response of a document, which the workspace's Update receipt details / Update internal response open the details screen on for one document.
INSERT INTO DOC_PROPERTIES_DISPLAY (FIELD_NAME, FIELD_DESC, GROUP_NAME, DATA_TYPE, IS_LOV, IS_EDITABLE, IS_VISIBLE, SEQUENCE, IS_FOR_CORRESPONDENCE, GROUP_SEQUENCE) VALUES
  ('EXT_AGENCY_TRN_NO', 'External transmittal number', 'Receipt', 0, 0, 1, 1, 13, 0, 3),
  ('EXT_AGENCY_TRN_RCPT_DATE', 'External transmittal received on', 'Receipt', 2, 0, 1, 1, 14, 0, 3),
  ('INT_APPR_STATUS_CODE', 'Internal status', 'Receipt', 0, 1, 1, 1, 15, 0, 3),
  ('EXPECTED_RCPT_DATE', 'Expected receipt date', 'Receipt', 2, 0, 1, 1, 16, 0, 3);
-- What approval code and receipt details of several documents say.
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (512, 'No records found.'), (1680, 'The external transmittal of the selected document has not been released.'),
  (3908, 'Select documents of one document type.'), (3909, 'Select documents of one project.'), (4372, 'The details have been updated.') ON CONFLICT (MSG_NO) DO NOTHING;

-- The purposes a print request is asked for.
INSERT INTO PRINT_PURPOSE_MSTR (PURPOSE_ID, PURPOSE_DESC) VALUES (1, 'For review'), (2, 'For construction');
-- A personal folder of ADMIN's (the program's explorer, not part of this program, makes them), to send documents to.
INSERT INTO PERSONAL_FOLDER (FOLDER_ID, CREATED_USER_ID, FOLDER_NAME, FOLDER_STRING) VALUES (1, 1, 'My folder', 'My folder');
-- What printing, a print request and a scan request tell the user.
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (3065, 'The print request has been sent.'), (3199, 'The scan request has been sent.'),
  (6637, 'The documents could not be printed.');
-- The default columns that the export template of bulk add/update offers for documents.
INSERT INTO EXPORT_TEMPLATE_DEFAULT_COLUMN (ID, OBJECT_TYPE, FIELD_NAME, FIELD_DESC, SL_NO, IS_MANDATORY, IS_RULE_CUSTOM) VALUES
  (1, 0, 'GENEALOGY_STRING', 'Genealogy', 1, 1, 0), (2, 0, 'DOCUMENT_NO', 'Document Number', 2, 1, 0),
  (3, 0, 'DOC_DESCRIPTION', 'Document Description', 3, 0, 0), (4, 0, 'SHEET_NO', 'Sheet Number', 4, 1, 0),
  (5, 0, 'CLIENT_DOC_NO', 'Client Document Number', 5, 0, 0);

-- The seeded document type's basic property view (number, sheet, description, revision, order), which the add screen lists.
INSERT INTO OBJECT_FIELD_MSTR (FIELD_NAME, FIELD_DESCRIPTION, CUSTOMIZE_OBJECT, CORR_SOURCE, IS_MANDATORY)
  SELECT F, D, 0, 0, 0 FROM (VALUES ('DOC_NO', 'Document number'), ('SHEET_NO', 'Sheet number'), ('DOC_DESCRIPTION', 'Description'), ('INT_REV_NO', 'Revision'), ('ORDER_ID', 'Project')) V(F, D)
  WHERE NOT EXISTS (SELECT 1 FROM OBJECT_FIELD_MSTR O WHERE O.FIELD_NAME = V.F AND O.CUSTOMIZE_OBJECT = 0);
INSERT INTO OBJECT_GENO_VIEWS (VIEW_ID, VIEW_NAME, IS_BASIC, CUSTOMIZE_VIEW) VALUES (1, 'Basic', 1, 0);
INSERT INTO OBJECT_GENO_FIELDS (GENO_KEY, VIEW_ID, CUSTOMIZE_OBJECT, IS_SELECTED_VIEW, DISPLAY, FIELD_NAME, IS_MANDATORY)
  VALUES (1, 1, 0, 1, 1, 'DOC_NO', 1), (1, 1, 0, 1, 1, 'SHEET_NO', 0), (1, 1, 0, 1, 1, 'DOC_DESCRIPTION', 0), (1, 1, 0, 1, 1, 'INT_REV_NO', 0), (1, 1, 0, 1, 1, 'ORDER_ID', 0);
-- and its user revision (Revision Number), which an add sends with its series: the series' first revision '0' (index 0) of series 1.
INSERT INTO OBJECT_FIELD_MSTR (FIELD_NAME, FIELD_DESCRIPTION, CUSTOMIZE_OBJECT, CORR_SOURCE, IS_MANDATORY)
  SELECT 'REV_NO_VALUE', 'Revision Number', 0, 0, 0 WHERE NOT EXISTS (SELECT 1 FROM OBJECT_FIELD_MSTR WHERE FIELD_NAME = 'REV_NO_VALUE' AND CUSTOMIZE_OBJECT = 0);
INSERT INTO OBJECT_GENO_FIELDS (GENO_KEY, VIEW_ID, CUSTOMIZE_OBJECT, IS_SELECTED_VIEW, DISPLAY, FIELD_NAME, IS_MANDATORY, DEFAULT_VALUE, DEFAULT_VALUE_INTERNAL, DEFAULT_VALUE_INTERNAL_ID)
  VALUES (1, 1, 0, 1, 1, 'REV_NO_VALUE', 0, '0', '0', 1);
-- Messages of the add screen: the file options' captions and the save's confirmation.
INSERT INTO SYS_CAPTIONS (MSG_NO, MSG_TEXT) VALUES (471, 'Select file'), (472, 'Select folder'), (473, 'Outlook'), (474, 'Documents'), (475, 'Templates') ON CONFLICT (MSG_NO) DO NOTHING;
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (855, 'Document successfully added.') ON CONFLICT (MSG_NO) DO NOTHING;
-- The results of bulk add, bulk update and adding a new reference document.
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (9003, 'Documents successfully added.'), (3541, 'Some documents were not added; their rows stay in the list with the reason.'), (878, 'Documents successfully updated.'), (17281, 'The changes not yet saved will be lost. Do you want to close?'),
  (3543, 'Some documents were not updated; their rows stay in the list with the reason.'), (3117, 'Reference documents successfully added.'),
  (8082, 'The files of the sheet are uploaded.') ON CONFLICT (MSG_NO) DO NOTHING;
-- Bulk update's sheet import (a list already loaded is replaced, after a question; declined; a sheet naming no document of the update),
-- a selection the bulk screens need, and Create Specter (made here, or asked of the server, whose conversion is attached later).
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES
  (7909, 'The documents in the list will be replaced by those of the sheet. Do you want to continue?'),
  (8083, 'The documents in the list are removed; the documents of the sheet are loaded.'), (6609, 'The operation was cancelled.'),
  (7141, 'The sheet names no document of this update (Unique ID).'), (2159, 'Please select at least one document.'),
  (3633, 'The specter has been created.'), (8007, 'A request to create the specter has been sent to the server. '),
  (17198, 'The specter is attached to the document when the server has converted the file.') ON CONFLICT (MSG_NO) DO NOTHING;
-- The groups of the details screen's attachments tab and its removal confirmations.
INSERT INTO SYS_CAPTIONS (MSG_NO, MSG_TEXT) VALUES (565, 'Specter files'), (566, 'Attachments'), (567, 'Comment files'), (568, 'Client comments'),
  (569, 'Markups'), (570, 'Squad check comments'), (8546, 'Reference documents') ON CONFLICT (MSG_NO) DO NOTHING;
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (17659, 'The file will be deleted permanently. Do you want to continue?'), (17660, 'The file will be removed. Do you want to continue?') ON CONFLICT (MSG_NO) DO NOTHING;
-- The details screen's confirmations and results: roll back, apply, obsolete, revoke, release, route.
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (308, 'Do you want to roll back to the selected version?'), (823, 'The document details have been saved.'),
  (851, 'The document has been made obsolete.'), (853, 'The obsolete state of the document has been revoked.'), (5629, 'The document has been rolled back to the selected version.'),
  (5630, 'The documents have been released.'), (9589, 'Do you want to release the document(s)?'), (9590, 'The document has been released.'),
  (7773, 'A modified consolidated document cannot be routed.') ON CONFLICT (MSG_NO) DO NOTHING;
-- The texts the document workspace's menus show (acknowledge, regret, open checked-out file, send all, single selection, approval code, copy specter, reply, replace).
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES
  (164, E'The selected document has not been issued on an external transmittal.'),
  (189, E'Do you want to acknowledge the receipt of the selected document?'),
  (254, E'Do you want to regret the receipt of the selected document?'),
  (548, E'The checked-out file is not found at its checkout path.'),
  (1860, E'Please select a valid document to route.'),
  (2644, E'Select only one document.'),
  (3393, E'The document is not checked out.'),
  (7812, E'The following document(s) could not be sent. Do you want to view details?'),
  (5628, E'The document is replaced.'),
  (7120, E'The selected documents have no specter files.'),
  (7814, E'Only a correspondence can be replied to.'),
  (8078, E'The document is checked out on another computer ('),
  (8079, E'The document is checked out by ');

-- ===== A second user (send a copy, reassign): in the administrators' group =====
INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED, LOGIN_ID, INITIAL, MYDOC_DISPLAY_COUNT) VALUES ('REVIEWER', 'Reviewer', 0, 2, 'RV', 100);
INSERT INTO USERS_IN_GROUP (LOGIN_NAME, GROUP_CODE) VALUES ('REVIEWER', 'ADMIN');
-- ===== One document template (a blank text file, kept in the vault as templates/blank.txt), for every project and class =====
INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, FILE_TYPE, DOC_TYPE, SERVER_ID, IS_ENCRYPTED, VAULT_PATH, IS_CHECKEDOUT) VALUES (4, 'blank.txt', '.TXT', '1', 1, 0, 'templates/blank.txt', 0);
INSERT INTO TEMPLATE_HDR (TEMPLATE_ID, TEMPLATE_NAME, FILE_ID, PROJECT_DEPENDENT, FILE_NAMING_LOGIC) VALUES (1, 'Blank text', 4, 0, 1);
UPDATE SYS_COUNTERS SET NEXT_FILE_ID = 5 WHERE NEXT_FILE_ID < 5;
-- ===== One submittal package of the first project: two files a vendor sent (named by the document numbers they revise), not yet registered
-- as documents; kept in the vault under submittals/ =====
INSERT INTO FILE_INDEX (FILE_ID, ORIGINAL_F_NAME, FILE_TYPE, DOC_TYPE, SERVER_ID, IS_ENCRYPTED, VAULT_PATH, IS_CHECKEDOUT) VALUES
  (101, 'DOC-0001.txt', '.TXT', '1', 1, 0, 'submittals/DOC-0001.txt', 0), (102, 'DOC-0003.txt', '.TXT', '1', 1, 0, 'submittals/DOC-0003.txt', 0);
INSERT INTO SUBMITTAL_HEADER (SUBMITTAL_ID, SUBMITTAL_REF_NO, SUBMITTAL_DESC, ORDER_ID, CREATED_BY, CREATED_ON, SUBMITTED_BY, SUBMITTED_ON, SUBMITTAL_TYPE, EXT_AGENCY_TRN_NO)
  VALUES (1, 'SUB-0001', 'Vendor drawings', 1, 'ADMIN', now(), 'ADMIN', now(), 0, 'VT-0001');
INSERT INTO SUBMITTAL_FILES (SUBMITTAL_FILE_ID, SUBMITTAL_ID, FILE_ID) VALUES (1, 1, 101), (2, 1, 102);
UPDATE SYS_COUNTERS SET NEXT_FILE_ID = 103 WHERE NEXT_FILE_ID < 103;
UPDATE SYS_COUNTERS SET NEXT_SUBMITTAL_FILE_ID = 3;
-- The messages that registering a package's files ends with.
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (3907, E'The documents were replaced.') ON CONFLICT (MSG_NO) DO NOTHING;
-- The messages of correspondence replies (the workspace's reply items), of detaching a reply where a letter is used, and of fetching mail for a project.
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (3877, E'A correspondence cannot be its own reply.'),
  (17328, E'Select correspondences of one project and one mail direction.'), (237, E'Detach the selected correspondence?'),
  (5023, E'The correspondence is detached.'), (6749, E'Select the project to fetch mail for.') ON CONFLICT (MSG_NO) DO NOTHING;
INSERT INTO SYS_CAPTIONS (MSG_NO, MSG_TEXT) VALUES (588, E'Detach') ON CONFLICT (MSG_NO) DO NOTHING;
-- The texts of undo check-out, replace with template and copy specter (confirmations, results and the status line).
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (241, 'Do you want to undo the check-out? The changes made to the checked-out file will not be checked in.'),
  (543, 'The check-out has been undone.'), (9094, 'Working...'), (2240, 'The document''s file will be replaced by a copy of a template. Do you want to continue?'),
  (852, 'The document''s file has been replaced by the template.'), (9153, 'The specter files have been copied.') ON CONFLICT (MSG_NO) DO NOTHING;
-- Search's refusals of a checked-out document for a transmittal (general, release, final release); the captions of the details' workflow label
-- and of an incoming correspondence's reply date, whose numbers are also messages.
INSERT INTO SYS_MESSAGES (MSG_NO, MSG_TEXT) VALUES (475, 'A checked-out document cannot be sent in a general transmittal. Check it in first.'),
  (476, 'A checked-out document cannot be sent in a release transmittal. Check it in first.'),
  (474, 'A checked-out document cannot be sent in a final release transmittal. Check it in first.') ON CONFLICT (MSG_NO) DO NOTHING;
INSERT INTO SYS_CAPTIONS (MSG_NO, MSG_TEXT) VALUES (542, 'Workflow of the task'), (543, 'Workflow of the document'), (544, 'No workflow is assigned.'),
  (548, 'Expected reply by') ON CONFLICT (MSG_NO) DO NOTHING;
