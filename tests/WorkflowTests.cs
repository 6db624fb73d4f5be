/*
 * Runs the workflow module's routing against the test database. NewTeam seeds a two-stage team,
 * and Start assigns its workflow to a fresh document id as T_WF_ONE. Routing then reads the
 * routing rows back with the module's own query, so each test can act through cWorkFlow or
 * cSendObjects and check who holds the document and at which stage. The last test drives the
 * assign dialog from DocumentTools and breaks the connection partway through, to see the message
 * it shows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using Workflow;
using Xunit;

namespace Tests
{
    public class WorkflowTests
    {
        /// <summary>
        /// Shared by every test in the class; team and document ids are drawn from 100000 to
        /// 899999, since the upper bound of Next is exclusive.
        /// </summary>
        private static readonly Random oRandom = new Random();

        /// <summary>A team of its own: stage 1 held by T_WF_ONE, stage 2 by T_WF_TWO; returns its id.</summary>
        private static int NewTeam()
        {
            // ON CONFLICT DO NOTHING lets each test insert the two users, even when an earlier run
            // or test already added them.
            TestDb.Execute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES ('T_WF_ONE','Reviewer',0), ('T_WF_TWO','Approver',0) ON CONFLICT DO NOTHING");
            int iTeam = oRandom.Next(100000, 900000);
            TestDb.Execute("INSERT INTO WF_TEAM_MST (WF_TEAM_ID, WF_TEAM_NAME, WF_ID, BYPASS_FIRST_STAGE_ON_START) VALUES (@t, 'Test team', 1, '0')", "t", iTeam);
            // Both stages belong to the new team id, so the two-stage routing of one test cannot
            // mix with another test's team.
            TestDb.Execute("INSERT INTO WF_TEAM_STAGE_DET (WF_TEAM_ID, STAGE_ID, STAGE_NAME, STAGE_TYPE, APPROVAL_OF_STAGE, IS_COND, ACCEPTED) VALUES (@t,1,'Review',0,'0',0,'2'), (@t,2,'Approval',0,'0',0,NULL)", "t", iTeam);
            TestDb.Execute("INSERT INTO WF_TEAM_RES_DET (WF_TEAM_ID, STAGE_ID, LOGIN_NAME) VALUES (@t,1,'T_WF_ONE'), (@t,2,'T_WF_TWO')", "t", iTeam);
            return iTeam;
        }

        /// <summary>Starts the team's workflow on a new document id as T_WF_ONE.</summary>
        private static int Start(Tools oTools, int iTeam)
        {
            int iDocId = oRandom.Next(100000, 900000);
            oTools.LoginName = "T_WF_ONE";
            string sErr = "";
            // The assign call must return 1; the document id is random, so nothing has to exist in
            // DOC_INFO for this workflow run.
            Assert.Equal(1, new cWorkFlow(ref oTools).Assign(iDocId, "DOC", iTeam, -1, 0, 0, 0, 1, 0, null, "Please review", 0, ref sErr, false));
            return iDocId;
        }

        /// <summary>The object's routing as the module reads it (DocumentTools.RouteTask's query).</summary>
        private static DataTable Routing(Tools oTools, int iDocId, int iStatus)
        {
            DataSet oDs = new DataSet();
            string sErr = "";
            // Rows come from WF_RUN joined to its routing history and to the stage of the team the
            // routing was sent to. The tests treat status 0 as the open routing and 1 as the
            // finished one.
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*,SELECT WR.RUN_ID, WR.OBJECT_ID, ROUTING_ID, SENT_BY, FROM_STAGE_ID, SENT_TO_STAGE_ID STAGE_ID, SENT_TO, OBJECT_TYPE, STAGE_NAME, ROUTE_SUB_TYPE " +
                " FROM WF_RUN WR INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID " +
                " INNER JOIN WF_TEAM_STAGE_DET SD ON WR.WF_TEAM_ID = SD.WF_TEAM_ID AND SD.STAGE_ID = RH.SENT_TO_STAGE_ID " +
                " WHERE OBJECT_ID =" + iDocId + " AND RH.STATUS =" + iStatus + " AND OBJECT_TYPE ='DOC'" }, ref oDs, ref sErr));
            // Tables[0] is the query's result; a DataTable can belong to one DataSet only, so
            // callers that add it to another DataSet copy it first.
            return oDs.Tables[0];
        }

        [Fact]
        public void StartedWorkflowIsSentToTheNextStage()
        {
            Tools oTools = TestDb.NewTools();
            int iDocId = Start(oTools, NewTeam());
            DataTable oOpen = Routing(oTools, iDocId, 0);
            Assert.Single(oOpen.Rows);
            Assert.Equal("T_WF_ONE", oOpen.Rows[0]["SENT_TO"].ToString());
            Assert.Equal("Review", oOpen.Rows[0]["STAGE_NAME"].ToString());

            string sErr = "";
            // RUN_ID and ROUTING_ID of the single open row identify the routing that T_WF_ONE
            // completes.
            Assert.Equal(1, new cSendObjects(ref oTools).CompleteObject(Convert.ToInt32(oOpen.Rows[0]["RUN_ID"]), Convert.ToInt32(oOpen.Rows[0]["ROUTING_ID"]),
                cWorkFlow.WorkflowType.Normal, null, null, null, null, ref sErr));

            oOpen = Routing(oTools, iDocId, 0);
            Assert.Single(oOpen.Rows);
            Assert.Equal("T_WF_TWO", oOpen.Rows[0]["SENT_TO"].ToString());
            Assert.Equal("Approval", oOpen.Rows[0]["STAGE_NAME"].ToString());
            Assert.Equal(1, Convert.ToInt32(oOpen.Rows[0]["FROM_STAGE_ID"]));
            Assert.Equal("T_WF_ONE", oOpen.Rows[0]["SENT_BY"].ToString());
            // Completing stage 1 leaves exactly one finished row beside the new open row at stage
            // 2.
            Assert.Single(Routing(oTools, iDocId, 1).Rows);
        }

        [Fact]
        public void UserNotOnTheCurrentStageIsRefused()
        {
            Tools oTools = TestDb.NewTools();
            int iDocId = Start(oTools, NewTeam());
            DataTable oOpen = Routing(oTools, iDocId, 0);

            // Switching the login to the stage 2 user makes the same Tools act as a user who does
            // not hold stage 1.
            oTools.LoginName = "T_WF_TWO";
            bool bInStage = true;
            string sErr = "";
            Assert.Equal(1, new cWorkFlow(ref oTools).CurrUsrInActStage(iDocId, "DOC", ref bInStage, ref sErr));
            Assert.False(bInStage);
            Assert.True(new cSendObjects(ref oTools).CompleteObject(Convert.ToInt32(oOpen.Rows[0]["RUN_ID"]), Convert.ToInt32(oOpen.Rows[0]["ROUTING_ID"]),
                cWorkFlow.WorkflowType.Normal, null, null, null, null, ref sErr) < 1);
            Assert.Contains("not a user of the current stage", sErr);
            // The refused completion leaves the open routing with T_WF_ONE.
            Assert.Equal("T_WF_ONE", Routing(oTools, iDocId, 0).Rows[0]["SENT_TO"].ToString());
        }

        [Fact]
        public void FirstStageIsBypassed()
        {
            Tools oTools = TestDb.NewTools();
            int iDocId = Start(oTools, NewTeam());
            DataSet dsItems = new DataSet();
            // Copy is needed because the table Routing returns already belongs to its own DataSet.
            dsItems.Tables.Add(Routing(oTools, iDocId, 0).Copy());
            DataSet dsSettings = new DataSet();
            string sErr = "", sMsg = "";
            cWorkFlow oWF = new cWorkFlow(ref oTools);
            Assert.Equal(1, oWF.ByPass("", 2, "Not needed", "", "ByPassed", Enumerators.Workflow.WorkflowOperation.BYPASS, ref dsItems, ref dsSettings, ref sErr, ref sMsg));

            DataTable oOpen = Routing(oTools, iDocId, 0);
            Assert.Single(oOpen.Rows);
            Assert.Equal("T_WF_TWO", oOpen.Rows[0]["SENT_TO"].ToString());
            DataTable oDone = Routing(oTools, iDocId, 1);
            Assert.Single(oDone.Rows);
            // The bypassed stage's finished row carries ROUTE_SUB_TYPE 1, while the new open row
            // goes to T_WF_TWO.
            Assert.Equal(1, Convert.ToInt32(oDone.Rows[0]["ROUTE_SUB_TYPE"]));
        }

        // The database goes away while the user picks the team in the assign dialog: the dialog says that the team's users could not be loaded.
        [Fact]
        public void AssignDialogSaysWhyTheTeamsUsersCouldNotBeLoaded()
        {
            Tools oTools = DialogTests.LoggedIn();
            int iDocId = DialogTests.AddDocument(oTools, "assign.txt", "text");
            int iTeam = NewTeam();
            string sConnection = oTools.ConnectionString, sErr = "";
            int[] aiShown = new int[1];
            DialogTests.When("frmAssignWF", oFrm =>
            {
                DialogTests.When("frmPickRows", oPick =>
                {
                    foreach (DataGridViewRow oRow in ((DataGridView)DialogTests.Member(oPick, "grdRows")).Rows)
                        oRow.Selected = Convert.ToInt32(oRow.Cells["WF_TEAM_ID"].Value) == iTeam;
                    // Port 1 points the connection at a port with no server, so loading the team's
                    // users fails after the team is picked.
                    oTools.ConnectionString = "Host=127.0.0.1;Port=1;Database=document;Username=postgres";
                    oPick.DialogResult = DialogResult.OK;
                });
                DialogTests.Click(oFrm, "btnSelectWFT");
                // The working connection is restored before the assign form closes, so the rest of
                // the test and later tests run against the database again.
                oTools.ConnectionString = sConnection;
                oFrm.Close();
            });
            Timer oAnswer = DialogTests.AnswerMessages(DialogResult.OK, aiShown);
            new Document.DocumentTools(ref oTools).AssignWorkflow(iDocId, false, ref sErr);
            oAnswer.Stop();
            // aiShown[0] counts the message boxes that were answered; exactly one must have been
            // shown for the failed load.
            Assert.Equal(1, aiShown[0]);
        }
    }
}
