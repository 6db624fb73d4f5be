/*
 * Assigns document numbers to the rows of the form's input table, either from the external number
 * generator (client or vendor tab) or from each row's file name.
 * GenerateNewNumberForClientandVenderAllFiles reads the active tab and option buttons, checks that
 * some row still lacks a number, calls NumberGen.Generate with the chosen template, and writes
 * each generated number back to the matching input row in order. It also appends the generated
 * numbers and their query rows to a per-tab update-flag dataset, renumbering IDs so that the rows
 * from repeated runs follow on from one another. CreateDocumentNumberUsingFileName instead builds
 * DOCUMENT_NO from the file name, optionally with the order text appended. Both methods return 1
 * on success or when there is nothing to do, and -1 after a message or a caught exception.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using NumberGenerator;
using WMsg;

namespace Document
{
    /// <summary>
    /// Generates document numbers for the selected files.
    /// </summary>
    public partial class frmDocumentNumberGeneration : System.Windows.Forms.Form
    {
        #region Common_Methods

        /// <summary>
        /// Generates the new number for client and vender all files.
        /// </summary>
        /// <returns></returns>

        int GenerateNewNumberForClientandVenderAllFiles()
        {

            string sMessage = string.Empty;

            // The generator gets the form's shared oTools by reference. It runs once per call and
            // fills oDsOutput, sMessage and iID through its ref arguments.
            NumberGen oNumberGen = new NumberGen(ref oTools);
            // After a successful Generate, table 1 holds one row per generated number. Tables 0
            // and 2 hold QUERY rows linked to those numbers by the generator's own ID values.
            DataSet oDsOutput = new DataSet();


            int iID = 0;
            // Holds the generator-side ID of the number row being copied. That ID is used to find
            // its query rows in output tables 0 and 2 before they are renumbered.
            int old_id = 1;
            // Number of input rows on the active tab whose VALUE_CHANGED flag is still zero. The
            // client/vendor-for-all branch passes it to Generate as the count of numbers wanted.
            int existqueryCnt = 0;
            // Running ID for rows added to the update-flag dataset. It starts at that table's
            // current row count, so IDs continue after earlier runs instead of restarting.
            int existqueryCntCounter = 0;
            // Running SLNO for query rows added to update-flag tables 0 and 2. It is reset to the
            // target table's row count before each group of query rows is copied.
            int notexistassignedsize = 1;

            try
            {
                // The value passed to Generate as the order item. It stays at -2 unless an order
                // number is set and txtOrderID carries a non-empty Tag.
                int itemcnt = -2;
                int returnvalue = 1;

                // An order number of "-2" or an empty order number both mean "no order", so -2 is
                // kept.
                if (sOrderNo == "-2" || sOrderNo == "")
                {
                    itemcnt = -2;
                }
                else
                {
                    if (txtOrderID.Tag != null && txtOrderID.Tag.ToString().Length > 0)
                    {
                        // The Tag must hold an integer. Any other non-empty text makes
                        // Convert.ToInt32 throw, and the outer catch then returns -1.
                        itemcnt = Convert.ToInt32(txtOrderID.Tag);
                    }
                }

                // The generate-for-all path is tested first and each of its paths returns. So when
                // both flags are set, only that path runs; when neither is set, the method falls
                // through to return 1.
                bool IsGenerateForAll = false;
                bool IsGenerateAndAssignToAll = false;

                // Only the selected tab decides whether the client or the vendor options, columns
                // and datasets are used. The same tab test is repeated at every step below.
                if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                {
                    if (optClientGenerateAndUseForAll.Checked)
                        IsGenerateAndAssignToAll = true;
                    if (optClientGenearateForAll.Checked)
                        IsGenerateForAll = true;
                }
                if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                {
                    if (optVenderGenerateAndUseForAll.Checked)
                        IsGenerateAndAssignToAll = true;
                    if (optVenderGenearateForAll.Checked)
                        IsGenerateForAll = true;
                }

                if (IsGenerateForAll)
                {
                    // This scan looks for the first row whose changed flag is 0. If every row is
                    // already flagged, or the table has no rows, returnvalue stays 1 and the
                    // method returns 1 without generating anything.
                    foreach (DataRow dr in oDsInput.Tables[0].Rows)
                    {
                        if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                        {
                            // The flag is parsed from its text form. A DBNull cell gives an empty
                            // string, Convert.ToInt32 throws, and the outer catch returns -1.
                            if (Convert.ToInt32(dr["CLIENT_VALUE_CHANGED"].ToString()) == 0)
                            {
                                returnvalue = 0;
                                break;
                            }
                        }
                        if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                        {
                            if (Convert.ToInt32(dr["VENDER_VALUE_CHANGED"].ToString()) == 0)
                            {
                                returnvalue = 0;
                                break;
                            }
                        }
                    }

                    if (returnvalue == 1)
                    {
                        return 1;
                    }

                    if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                    {
                        // Generation needs a template, and txtClientTemplate.Tag is read later as
                        // its ID. An empty template box shows M_2970 and returns -1 before any
                        // data is changed.
                        if (txtClientTemplate.Text.Trim().Length == 0)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2970"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                    }
                    if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                    {
                        if (txtVenderTemplate.Text.Trim().Length == 0)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2970"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                    }

                    // This counts the rows still waiting for a number. Equals(0) compares the
                    // boxed cell with an Int32 zero, so a row is counted only when the column
                    // stores an Int32 value.
                    foreach (DataRow dr in oDsInput.Tables[0].Rows)
                    {
                        if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                        {
                            if (dr["CLIENT_VALUE_CHANGED"].Equals(0))
                            {
                                existqueryCnt++;
                            }
                        }
                        if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                        {
                            if (dr["VENDER_VALUE_CHANGED"].Equals(0))
                            {
                                existqueryCnt++;
                            }
                        }
                    }

                    // MapBlockValues must return 1 before generation; any other result shows
                    // M_1443 and returns -1. It is expected to prepare oDsMapFields, which is
                    // passed to Generate.
                    if (MapBlockValues() == 1)
                    {
                        // The oDsSyCode rows are merged into the field map only when both datasets
                        // have a non-empty first table. Any exception from the merge is swallowed,
                        // and generation then goes ahead with the unmerged map.
                        try
                        {
                            if (oDsSyCode != null && oDsSyCode.Tables.Count > 0 && oDsSyCode.Tables[0].Rows.Count > 0)
                            {
                                if (oDsMapFields != null && oDsMapFields.Tables.Count > 0 && oDsMapFields.Tables[0].Rows.Count > 0)
                                {
                                    oDsMapFields.Merge(oDsSyCode.Tables[0]);
                                    oDsMapFields.AcceptChanges();
                                }
                            }
                        }
                        catch { }

                        string TemplateID = string.Empty;

                        if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                        {
                            // The template box Tag holds the numeric template ID. A null Tag
                            // throws here and ends in the outer catch with -1.
                            TemplateID = txtClientTemplate.Tag.ToString();
                        }
                        if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                        {
                            TemplateID = txtVenderTemplate.Tag.ToString();
                        }
                        // Asks for existqueryCnt numbers from the template, for the order item in
                        // itemcnt. Only a return of 1 counts as success; any other result shows
                        // M_1321 and returns -1.
                        if (oNumberGen.Generate(Convert.ToInt32(TemplateID.ToString()), "TEMPLATE", itemcnt, existqueryCnt, oDsMapFields, Type.Missing, ref oDsOutput, ref sMessage, ref iID, false) == 1)
                        {
                            //Maintain a clone of the update flag dataset. 
                            if (oDsOutput == null || oDsOutput.Tables.Count == 0) return -1;

                            // The update-flag dataset is cloned from the first successful output.
                            // The clone takes the schema but no rows, so later runs append into
                            // the same table layout. Once the dataset exists, it is kept and never
                            // re-cloned.
                            if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                            {
                                if (oDsClientUpdateFlag == null || oDsClientUpdateFlag.Tables.Count == 0)
                                {
                                    oDsClientUpdateFlag = oDsOutput.Clone();
                                }
                            }
                            if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                            {
                                if (oDsVenderUpdateFlag == null || oDsVenderUpdateFlag.Tables.Count == 0)
                                {
                                    oDsVenderUpdateFlag = oDsOutput.Clone();
                                }
                            }

                            // An output with no generated number rows is treated as a failure,
                            // with the same M_1321 message.
                            if (oDsOutput.Tables[1].Rows.Count > 0)
                            {
                                if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                    existqueryCntCounter = oDsClientUpdateFlag.Tables[1].Rows.Count;
                                if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                    existqueryCntCounter = oDsVenderUpdateFlag.Tables[1].Rows.Count;

                                // Index into the input table. The i-th generated number is written
                                // to the i-th input row, so this relies on the generator returning
                                // numbers in input-row order.
                                int i = 0;

                                foreach (DataRow dr in oDsOutput.Tables[1].Rows)
                                {
                                    DataRow NewRow = null;
                                    DataRow NewRow1 = null;

                                    if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                    {
                                        // NewRow and NewRow1 are both created from the update-flag
                                        // tables on the active tab. NewRow1 is replaced later,
                                        // when a matching table 2 row is actually copied.
                                        NewRow = oDsClientUpdateFlag.Tables[1].NewRow();
                                        NewRow1 = oDsClientUpdateFlag.Tables[2].NewRow();
                                    }
                                    if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                    {
                                        NewRow = oDsVenderUpdateFlag.Tables[1].NewRow();
                                        NewRow1 = oDsVenderUpdateFlag.Tables[2].NewRow();
                                    }

                                    // The generator's ID is saved before the row is renumbered.
                                    // Its query rows in output tables 0 and 2 can only be found by
                                    // this original value.
                                    old_id = Convert.ToInt32(dr["ID"].ToString());


                                    // The compound assignment advances the running counter and
                                    // stores the new value as the row ID. The query rows below
                                    // reuse that same counter value.
                                    NewRow["ID"] = existqueryCntCounter = existqueryCntCounter + 1;
                                    NewRow["PROJECT_ID"] = Convert.ToInt32(dr["PROJECT_ID"].ToString());
                                    NewRow["TEMPLATE_ID"] = Convert.ToInt32(dr["TEMPLATE_ID"].ToString());
                                    NewRow["GENERATED_NO"] = dr["GENERATED_NO"].ToString();
                                    NewRow["ASSIGNED"] = Convert.ToInt32(dr["ASSIGNED"].ToString());

                                    if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                    {
                                        // AcceptChanges marks the copied row as unchanged, so the
                                        // update-flag dataset carries no pending row states
                                        // between runs.
                                        oDsClientUpdateFlag.Tables[1].Rows.Add(NewRow);
                                        oDsClientUpdateFlag.AcceptChanges();
                                    }

                                    if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                    {
                                        oDsVenderUpdateFlag.Tables[1].Rows.Add(NewRow);
                                        oDsVenderUpdateFlag.AcceptChanges();
                                    }

                                    if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                    {
                                        // The generated number is copied into the visible client
                                        // column, and the row is flagged as changed. A later run
                                        // will then skip this row in its scans and counts.
                                        oDsInput.Tables[0].Rows[i]["CLIENT_DOC_NO"] = dr["GENERATED_NO"].ToString();
                                        oDsInput.Tables[0].Rows[i]["CLIENT_VALUE_CHANGED"] = 1;
                                    }

                                    if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                    {
                                        oDsInput.Tables[0].Rows[i]["VENDOR_DOC_NO"] = dr["GENERATED_NO"].ToString();
                                        oDsInput.Tables[0].Rows[i]["VENDER_VALUE_CHANGED"] = 1;
                                    }


                                    i++;

                                    // Committing after each row makes the new numbers and flags
                                    // the current values of oDsInput.
                                    oDsInput.AcceptChanges();

                                    if (oDsOutput.Tables[0].Rows.Count > 0)
                                    {
                                        // Selects the table 0 query rows that belong to this
                                        // number, using a filter expression built from the saved
                                        // generator ID.
                                        DataRow[] row = oDsOutput.Tables[0].Select("ID =" + old_id.ToString());

                                        if (row.Length != 0)
                                        {
                                            if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                                notexistassignedsize = oDsClientUpdateFlag.Tables[0].Rows.Count;
                                            if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                                notexistassignedsize = oDsVenderUpdateFlag.Tables[0].Rows.Count;

                                            foreach (DataRow r in row)
                                            {
                                                if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                                    NewRow = oDsClientUpdateFlag.Tables[0].NewRow();
                                                if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                                    NewRow = oDsVenderUpdateFlag.Tables[0].NewRow();

                                                // The copied query row takes the renumbered ID of
                                                // its number, not the generator's ID, so the link
                                                // survives in the update-flag dataset.
                                                NewRow["ID"] = existqueryCntCounter;
                                                NewRow["SLNO"] = notexistassignedsize = notexistassignedsize + 1;
                                                NewRow["QUERY"] = r["QUERY"].ToString();


                                                if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                                {
                                                    oDsClientUpdateFlag.Tables[0].Rows.Add(NewRow);
                                                    oDsClientUpdateFlag.Tables[0].AcceptChanges();
                                                }
                                                if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                                {
                                                    oDsVenderUpdateFlag.Tables[0].Rows.Add(NewRow);
                                                    oDsVenderUpdateFlag.Tables[0].AcceptChanges();
                                                }

                                            }
                                        }
                                    }

                                    if (oDsOutput.Tables[2].Rows.Count > 0)
                                    {
                                        // The table 2 query rows are copied in the same way as
                                        // those of table 0, with their own SLNO run based on the
                                        // table 2 row count.
                                        if (oDsOutput.Tables[2].Select("ID =" + old_id.ToString()).Length != 0)
                                        {
                                            DataRow[] row1 = oDsOutput.Tables[2].Select("ID =" + old_id.ToString());

                                            if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                                notexistassignedsize = oDsClientUpdateFlag.Tables[2].Rows.Count;
                                            if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                                notexistassignedsize = oDsVenderUpdateFlag.Tables[2].Rows.Count;

                                            foreach (DataRow r in row1)
                                            {
                                                if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                                    NewRow1 = oDsClientUpdateFlag.Tables[2].NewRow();
                                                if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                                    NewRow1 = oDsVenderUpdateFlag.Tables[2].NewRow();

                                                NewRow1["ID"] = existqueryCntCounter;
                                                NewRow1["SLNO"] = notexistassignedsize = notexistassignedsize + 1;
                                                NewRow1["QUERY"] = r["QUERY"].ToString();

                                                if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                                {
                                                    oDsClientUpdateFlag.Tables[2].Rows.Add(NewRow1);
                                                    oDsClientUpdateFlag.Tables[2].AcceptChanges();
                                                }
                                                if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                                {
                                                    oDsVenderUpdateFlag.Tables[2].Rows.Add(NewRow1);
                                                    oDsVenderUpdateFlag.Tables[2].AcceptChanges();
                                                }

                                            }
                                        }
                                    }

                                    // A final commit for this number, so all three update-flag
                                    // tables leave the loop with no pending changes.
                                    if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                        oDsClientUpdateFlag.AcceptChanges();
                                    if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                        oDsVenderUpdateFlag.AcceptChanges();
                                }
                            }
                            else
                            {
                                // Generate reported success but returned no number rows.
                                MessageBox.Show(MsgManager.GetMessage("M_1321"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                return -1;
                            }
                            // Every generated row has now been copied, both to the input table and
                            // to the update-flag dataset.
                            return 1;
                        }
                        else
                        {
                            // Generate returned something other than 1. sMessage is filled by the
                            // call but is not shown; M_1321 is shown instead.
                            MessageBox.Show(MsgManager.GetMessage("M_1321"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk); ;

                            return -1;
                        }
                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1443"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return -1;
                    }
                }

                // The generate-and-assign-to-all mode repeats the same checks and copying as the
                // mode above. It differs in that it does not merge oDsSyCode, it asks the
                // generator for a count of 1, and a missing template throws rather than returning
                // directly.
                if (IsGenerateAndAssignToAll)
                {
                    // As above, if every row already carries the changed flag, or there are no
                    // rows, the method returns 1 without generating anything.
                    foreach (DataRow dr in oDsInput.Tables[0].Rows)
                    {
                        if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                        {
                            if (Convert.ToInt32(dr["CLIENT_VALUE_CHANGED"].ToString()) == 0)
                            {
                                returnvalue = 0;
                                break;
                            }
                        }
                        if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                        {
                            if (Convert.ToInt32(dr["VENDER_VALUE_CHANGED"].ToString()) == 0)
                            {
                                returnvalue = 0;
                                break;
                            }
                        }
                    }

                    if (returnvalue == 1)
                    {
                        return 1;
                    }

                    if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                    {
                        if (txtClientTemplate.Text.Trim().Length == 0)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2970"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // The empty exception is caught by the outer handler, which returns -1
                            // without logging. The message shown here is the only feedback the
                            // user gets.
                            throw new Exception();
                        }
                    }

                    if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                    {
                        if (txtVenderTemplate.Text.Trim().Length == 0)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2970"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            throw new Exception();
                        }
                    }
                    // This counts rows still waiting for a number, in the same way as before. Here
                    // the count is not passed to Generate, which gets a fixed 1 instead.
                    foreach (DataRow dr in oDsInput.Tables[0].Rows)
                    {
                        if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                        {
                            if (dr["CLIENT_VALUE_CHANGED"].Equals(0))
                            {
                                existqueryCnt++;
                            }
                        }
                        if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                        {
                            if (dr["VENDER_VALUE_CHANGED"].Equals(0))
                            {
                                existqueryCnt++;
                            }
                        }
                    }

                    // No oDsSyCode merge is done on this path, so Generate receives oDsMapFields
                    // exactly as MapBlockValues left it.
                    if (MapBlockValues() == 1)
                    {
                        string TemplateID = string.Empty;

                        if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                        {
                            TemplateID = txtClientTemplate.Tag.ToString();
                        }
                        if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                        {
                            TemplateID = txtVenderTemplate.Tag.ToString();
                        }

                        // Requests from the template with a count argument of 1. Every row in
                        // output table 1 is still copied to the input rows by position.
                        if (oNumberGen.Generate(Convert.ToInt32(TemplateID.ToString()), "TEMPLATE", itemcnt, 1, oDsMapFields, Type.Missing, ref oDsOutput, ref sMessage, ref iID, false) == 1)
                        {
                            //Maintain a clone of the update flag dataset. 
                            if (oDsOutput == null || oDsOutput.Tables.Count == 0) return -1;

                            // The update-flag dataset for the active tab is created from the
                            // output schema only when it is missing or has no tables.
                            if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                            {
                                if (oDsClientUpdateFlag == null || oDsClientUpdateFlag.Tables.Count == 0)
                                {
                                    oDsClientUpdateFlag = oDsOutput.Clone();
                                }
                            }
                            if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                            {
                                if (oDsVenderUpdateFlag == null || oDsVenderUpdateFlag.Tables.Count == 0)
                                {
                                    oDsVenderUpdateFlag = oDsOutput.Clone();
                                }
                            }

                            if (oDsOutput.Tables[1].Rows.Count > 0)
                            {
                                if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                    existqueryCntCounter = oDsClientUpdateFlag.Tables[1].Rows.Count;
                                if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                    existqueryCntCounter = oDsVenderUpdateFlag.Tables[1].Rows.Count;

                                int i = 0;

                                foreach (DataRow dr in oDsOutput.Tables[1].Rows)
                                {
                                    DataRow NewRow = null;
                                    DataRow NewRow1 = null;

                                    if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                    {
                                        NewRow = oDsClientUpdateFlag.Tables[1].NewRow();
                                        NewRow1 = oDsClientUpdateFlag.Tables[2].NewRow();
                                    }
                                    if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                    {
                                        NewRow = oDsVenderUpdateFlag.Tables[1].NewRow();
                                        NewRow1 = oDsVenderUpdateFlag.Tables[2].NewRow();
                                    }

                                    // The original generator ID is kept so the related query rows
                                    // can be found in output tables 0 and 2.
                                    old_id = Convert.ToInt32(dr["ID"].ToString());


                                    NewRow["ID"] = existqueryCntCounter = existqueryCntCounter + 1;
                                    NewRow["PROJECT_ID"] = Convert.ToInt32(dr["PROJECT_ID"].ToString());
                                    NewRow["TEMPLATE_ID"] = Convert.ToInt32(dr["TEMPLATE_ID"].ToString());
                                    NewRow["GENERATED_NO"] = dr["GENERATED_NO"].ToString();
                                    NewRow["ASSIGNED"] = Convert.ToInt32(dr["ASSIGNED"].ToString());

                                    if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                    {
                                        oDsClientUpdateFlag.Tables[1].Rows.Add(NewRow);
                                        oDsClientUpdateFlag.AcceptChanges();
                                    }

                                    if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                    {
                                        oDsVenderUpdateFlag.Tables[1].Rows.Add(NewRow);
                                        oDsVenderUpdateFlag.AcceptChanges();
                                    }

                                    if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                    {
                                        // The i-th generated number goes to the i-th input row,
                                        // and the row is flagged so that later runs skip it.
                                        oDsInput.Tables[0].Rows[i]["CLIENT_DOC_NO"] = dr["GENERATED_NO"].ToString();
                                        oDsInput.Tables[0].Rows[i]["CLIENT_VALUE_CHANGED"] = 1;
                                    }

                                    if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                    {
                                        oDsInput.Tables[0].Rows[i]["VENDOR_DOC_NO"] = dr["GENERATED_NO"].ToString();
                                        oDsInput.Tables[0].Rows[i]["VENDER_VALUE_CHANGED"] = 1;
                                    }

                                    i++;

                                    oDsInput.AcceptChanges();

                                    if (oDsOutput.Tables[0].Rows.Count > 0)
                                    {
                                        // The table 0 queries for this number are copied under its
                                        // new ID, with SLNO continuing from that table's row
                                        // count.
                                        DataRow[] row = oDsOutput.Tables[0].Select("ID =" + old_id.ToString());

                                        if (row.Length != 0)
                                        {
                                            if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                                notexistassignedsize = oDsClientUpdateFlag.Tables[0].Rows.Count;
                                            if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                                notexistassignedsize = oDsVenderUpdateFlag.Tables[0].Rows.Count;

                                            foreach (DataRow r in row)
                                            {
                                                if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                                    NewRow = oDsClientUpdateFlag.Tables[0].NewRow();
                                                if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                                    NewRow = oDsVenderUpdateFlag.Tables[0].NewRow();

                                                NewRow["ID"] = existqueryCntCounter;
                                                NewRow["SLNO"] = notexistassignedsize = notexistassignedsize + 1;
                                                NewRow["QUERY"] = r["QUERY"].ToString();


                                                if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                                {
                                                    oDsClientUpdateFlag.Tables[0].Rows.Add(NewRow);
                                                    oDsClientUpdateFlag.Tables[0].AcceptChanges();
                                                }
                                                if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                                {
                                                    oDsVenderUpdateFlag.Tables[0].Rows.Add(NewRow);
                                                    oDsVenderUpdateFlag.Tables[0].AcceptChanges();
                                                }

                                            }
                                        }
                                    }

                                    if (oDsOutput.Tables[2].Rows.Count > 0)
                                    {
                                        // The table 2 queries are matched and renumbered in the
                                        // same way as those of table 0.
                                        if (oDsOutput.Tables[2].Select("ID =" + old_id.ToString()).Length != 0)
                                        {
                                            DataRow[] row1 = oDsOutput.Tables[2].Select("ID =" + old_id.ToString());

                                            if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                                notexistassignedsize = oDsClientUpdateFlag.Tables[2].Rows.Count;
                                            if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                                notexistassignedsize = oDsVenderUpdateFlag.Tables[2].Rows.Count;

                                            foreach (DataRow r in row1)
                                            {
                                                if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                                    NewRow1 = oDsClientUpdateFlag.Tables[2].NewRow();
                                                if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                                    NewRow1 = oDsVenderUpdateFlag.Tables[2].NewRow();

                                                NewRow1["ID"] = existqueryCntCounter;
                                                NewRow1["SLNO"] = notexistassignedsize = notexistassignedsize + 1;
                                                NewRow1["QUERY"] = r["QUERY"].ToString();

                                                if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                                {
                                                    oDsClientUpdateFlag.Tables[2].Rows.Add(NewRow1);
                                                    oDsClientUpdateFlag.Tables[2].AcceptChanges();
                                                }
                                                if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                                {
                                                    oDsVenderUpdateFlag.Tables[2].Rows.Add(NewRow1);
                                                    oDsVenderUpdateFlag.Tables[2].AcceptChanges();
                                                }

                                            }
                                        }
                                    }

                                    if (tbDocumentNumber.SelectedTab == tbClientDocNo)
                                        oDsClientUpdateFlag.AcceptChanges();
                                    if (tbDocumentNumber.SelectedTab == tbVenderDocNo)
                                        oDsVenderUpdateFlag.AcceptChanges();
                                }
                            }
                            else
                            {
                                // A successful Generate with no rows in output table 1 is reported
                                // with the same message as a failed Generate.
                                MessageBox.Show(MsgManager.GetMessage("M_1321"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return -1;
                            }
                            return 1;
                        }
                        else
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_1321"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk); ;
                            return -1;
                        }
                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1443"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return -1;
                    }
                }
                // Reached only when neither generate option is checked on the active tab.
                return 1;

            }
            catch (Exception)
            {
                // Any exception, including the deliberate empty throws, conversion errors and null
                // Tags, gives -1 with no message and no log entry. Rows already updated before the
                // exception keep their new values.
                return -1;
            }
        }

        /// <summary>
        /// Creates the document number using file name.
        /// </summary>
        /// <returns></returns>
        int CreateDocumentNumberUsingFileName()
        {
            // Length receives the prefix length when the option text is a number. IntValue is used
            // only for the range check on that text.
            int Length = -1;
            int IntValue = -1;
            string sFileName;
            string docno = string.Empty;
            string docnochar = string.Empty;
            string fileNamePart = string.Empty;

            try
            {
                // The project option validates txtFileProject and fills DOCUMENT_NO for each row
                // that has a project. The text must be "ALL" or an integer no greater than 100.
                if (optChatProject.Checked)
                {
                    // Text that is not an integer must read "ALL" in any letter case, otherwise
                    // M_1869 is shown. Surrounding spaces are not trimmed for this comparison,
                    // although they are trimmed for TryParse.
                    if (!int.TryParse(txtFileProject.Text.Trim(), out IntValue))
                    {
                        if (txtFileProject.Text.ToString().ToUpper() != "ALL")
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_1869"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            throw new Exception();
                        }
                    }
                    else
                    {
                        // Only an upper bound is checked. 0 gives an empty prefix, and a negative
                        // value makes Substring throw later, which the catch logs and turns into
                        // -1.
                        if (IntValue > 100)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_932"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            throw new Exception();
                        }
                    }
                    foreach (DataRow dr in oDsInput.Tables[0].Rows)
                    {
                        // Rows with no project get an explanatory comment and keep their current
                        // DOCUMENT_NO. The loop goes on to the other rows.
                        if (dr["PROJECT_ID"].ToString() == string.Empty)
                        {
                            dr["COMMENTS"] = "Project is not selected ";

                            continue;
                        }
                        if (txtFileProject.Text.ToString().Trim().ToUpper() == "ALL")
                        {
                            sFileName = dr["FILE_NAME"].ToString();
                            // Every dot-separated part except the last is joined, each followed by
                            // a dot. For example, "A.B.dwg" gives "A.B.", and a name with no dot
                            // gives an empty string.
                            string[] arr = sFileName.Split('.');

                            if (arr.Length != 0)
                            {
                                for (int i = 0; i < arr.Length - 1; i++)
                                {
                                    docno = docno + arr[i].ToString().Trim() + ".";
                                }

                                // The trailing dot is removed only when oTools.CompileSQL returns
                                // a non-empty string for the joined text. So "A.B." becomes "A.B",
                                // while an empty join stays empty.
                                if (oTools.CompileSQL(docno) != string.Empty)
                                {
                                    docno = docno.Substring(0, docno.Length - 1);
                                }
                            }

                            // The order text is appended after a space unless it reads exactly
                            // "Others". For example, "A.B" with order "ORD1" becomes "A.B ORD1".
                            if (txtOrderID.Text.ToString().Trim().Equals("Others"))
                                docno = docno.ToString().Trim();
                            else
                                docno = docno.ToString().Trim() + " " + txtOrderID.Text.ToString().Trim();

                            // Document numbers are capped at 100 characters. A longer value stops
                            // the whole loop through the exception path, and rows filled before it
                            // keep their new numbers.
                            if (docno.Length > 100)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_1686"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                throw new Exception();
                            }
                            // The row is flagged as changed, and docno is cleared because the loop
                            // above appends to it for every row.
                            dr["DOCUMENT_NO"] = docno;
                            dr["VALUE_CHANGED"] = 1;
                            docno = string.Empty;
                        }
                        else if (int.TryParse(txtFileProject.Text.Trim(), out Length))
                        {
                            fileNamePart = string.Empty;

                            // The numeric path works on the file name with its extension removed
                            // by Path.GetFileNameWithoutExtension.
                            fileNamePart = Path.GetFileNameWithoutExtension(dr["FILE_NAME"].ToString());

                            // A file name shorter than the requested prefix stops the whole run
                            // with M_3843, rather than skipping only that row.
                            if (fileNamePart.Length < Length)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_3843"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                throw new Exception();
                            }
                            // The first Length characters are taken. For example, "PUMP-001.dwg"
                            // with length 4 gives "PUMP".
                            docnochar = fileNamePart.ToString().Substring(0, Length);
                            // Here the "Others" test reads the row's PROJECT_DESC, not the order
                            // text. Any other project gets " " plus the order text appended, for
                            // example "PUMP ORD1".
                            if (dr["PROJECT_DESC"].ToString().Equals("Others"))
                                docno = docnochar;
                            else
                                docno = docnochar + " " + txtOrderID.Text.ToString().Trim();

                            // The same 100-character cap applies to the prefix with the order
                            // suffix added. The message text is literal here rather than coming
                            // from MsgManager.
                            if (docno.Length > 100)
                            {
                                MessageBox.Show("\u00A0Length of the document number generated exceeds the permitted length. Failed to update drawing number for such files",
                                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                throw new Exception();
                            }
                            dr["DOCUMENT_NO"] = docno;
                            dr["VALUE_CHANGED"] = 1;
                        }
                        else
                        {
                            // Reached when the text is neither "ALL" (after trimming) nor an
                            // integer. In practice this means spaces defeated the earlier "ALL"
                            // check.
                            MessageBox.Show("Length specified is not valid.Please enter a valid length", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            throw new Exception();
                        }
                    }
                }

                else if (optCharFileName.Checked)
                {
                    // The file-name option validates txtFile with the same rules as the project
                    // option. Its numbers do not depend on project fields or on the order text.
                    if (!int.TryParse(txtFile.Text.Trim(), out IntValue))
                    {
                        if (txtFile.Text.ToString().ToUpper() != "ALL")
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_1869"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            throw new Exception();
                        }
                    }
                    else
                    {
                        if (IntValue > 100)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_932"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            throw new Exception();
                        }
                    }
                    foreach (DataRow dr in oDsInput.Tables[0].Rows)
                    {
                        // With "ALL", the whole file name without its extension becomes
                        // DOCUMENT_NO. No project check or order suffix is applied.
                        if (txtFile.Text.ToString().Trim().ToUpper() == "ALL")
                        {
                            fileNamePart = Path.GetFileNameWithoutExtension(dr["FILE_NAME"].ToString());

                            // A file name longer than 100 characters stops the run. Rows already
                            // filled in this loop keep their values.
                            if (fileNamePart.Length > 100)
                            {
                                MessageBox.Show("\u00A0Length of the document number generated exceeds the permitted length. Failed to update drawing number for such files",
                                                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                throw new Exception();
                            }
                            dr["DOCUMENT_NO"] = fileNamePart;
                            dr["VALUE_CHANGED"] = 1;
                        }
                        else if (int.TryParse(txtFile.Text.Trim(), out Length))
                        {
                            fileNamePart = string.Empty;

                            fileNamePart = Path.GetFileNameWithoutExtension(dr["FILE_NAME"].ToString());

                            // As on the project path, a name shorter than the prefix length aborts
                            // the run for all remaining rows.
                            if (fileNamePart.Length < Length)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_3843"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                throw new Exception();
                            }

                            // Only the prefix is used. For example, "VALVE12.pdf" with length 5
                            // gives "VALVE".
                            docnochar = fileNamePart.ToString().Substring(0, Length);

                            docno = docnochar;

                            // A prefix can be at most 100 characters after the earlier range
                            // check, so this limit matters only for the value stored in docno.
                            if (docno.Length > 100)
                            {
                                MessageBox.Show("\u00A0Length of the document number generated exceeds the permitted length. Failed to update drawing number for such files",
                                                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                throw new Exception();
                            }
                            dr["DOCUMENT_NO"] = docno;
                            dr["VALUE_CHANGED"] = 1;
                        }
                        else
                        {
                            MessageBox.Show("Length specified is not valid.Please enter a valid length", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            throw new Exception();
                        }
                    }
                }
                // Also returned when neither option is checked, in which case no row is changed.
                return 1;
            }
            catch (Exception ex)
            {
                // Unlike the generator method, this catch logs the exception through
                // oTools.ErrorLog under this method's name before returning -1.
                oTools.ErrorLog(ex.ToString(), ex.Message, "CreateDocumentNumberUsingFileName", this.Name, "Document");
                return -1;
            }
        }
        #endregion
    }
}
