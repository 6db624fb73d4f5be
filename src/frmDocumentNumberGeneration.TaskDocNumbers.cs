/*
 * Generates document numbers from a template for the input rows not yet numbered, and writes each
 * number back into the input grid data. It also appends the generated rows, plus the query rows
 * linked to each one, to the oDsUpdateFlag dataset, which the form keeps between calls. The method
 * reads form state: sOrderNo, txtOrderID.Tag, txtTemplate, oDsInput, oDsMapFields, oDsSyCode and
 * oTools. MapBlockValues must return 1 before NumberGen.Generate is called, and Generate must
 * return 1 before any output is copied. Two option buttons select near-identical branches that
 * differ mainly in the quantity requested from Generate.
 */
using System;
using System.Windows.Forms;
using System.Data;
using AutoVue;
using DevExpress.XtraTreeList;
using Shared;
using WSecurity;
using Utilities;
using NumberGenerator;


namespace Document
{
	/// <summary>
	/// created on 11/06/2008 for generation of interdisiplinary Doc No. and Task Doc No.
	/// </summary>
	public partial class frmDocumentNumberGeneration : System.Windows.Forms.Form
	{
        /// <summary>
        /// Returns 1 when numbers were generated, when every row was already numbered, or when
        /// neither option is checked. Returns -1 after a message box on failure, or silently when
        /// any exception reaches the outer catch.
        /// </summary>
        private Int32 GenerateNewNumberTaskDocForAllFiles()
        {
            Int32 count = 0;
            string msg = string.Empty;
            
            // The generator receives the shared tools object by reference. It is created before
            // any check, so it is built even when the method returns early.
            NumberGenerator.NumberGen oNumberGenerator = new NumberGenerator.NumberGen(ref oTools);

            DataSet oDsInterDocOutput = new DataSet();
            Int32 IDInterDisp = 0;

            Int32 iNewID = 0;
            // Defaults to -2 and is passed as Generate's third argument. It changes only when an
            // order is set and txtOrderID.Tag holds text.
            Int32 iArgID = -2;
            Int32 intSLNO = 0;
            // Stays 1 only if no row has VALUE_CHANGED equal to 0. For example, with values 1, 1,
            // 0 the scan sets it to 0 at the third row and stops.
            Int32 VALUECHANGE = 1;

                DataRow[] drowsQuery = null;
            DataRow[] trowsQuery = null;
            Int32 iSNoIssue = 0;

            try
            {
                // An order number of "-2" or empty keeps iArgID at -2. Otherwise the Tag is
                // parsed, and a non-numeric Tag throws and ends in the outer catch with -1.
                if (sOrderNo == "-2" || sOrderNo == "")
                {
                    iArgID = -2;
                }
                else
                {
                    if (txtOrderID.Tag != null && txtOrderID.Tag.ToString().Length > 0)
                    {
                        iArgID = Convert.ToInt32(txtOrderID.Tag);
                    }
                }
              
                // Requests one number for each unnumbered row, counted below.
                if (optGenearateForAll.Checked == true)
                {
                    foreach (DataRow row in oDsInput.Tables[0].Rows)
                    {
                        // The value is converted through its string form, so a null cell yields an
                        // empty string, whose conversion throws and makes the method return -1.
                        if (Convert.ToInt32(row["VALUE_CHANGED"].ToString()) == 0)
                        {
                            VALUECHANGE = 0;
                            break;
                        }
                    }
                    // Every row already has a number, so the method succeeds without checking the
                    // template or calling the generator.
                    if (VALUECHANGE == 1)
                    {
                        return 1;
                    }

                    if (txtTemplate.Text.Trim().Length == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2970"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // After the message, the exception is caught by the outer handler, so the
                        // caller receives -1.
                        throw new Exception();
                    }

                    // Equals(0) compares the boxed cell value, so only a cell holding an Int32
                    // zero is counted. For example, three such rows give count 3, the quantity
                    // passed to Generate.
                    foreach (DataRow row in oDsInput.Tables[0].Rows)
                    {
                        if (row["VALUE_CHANGED"].Equals(0))
                        {
                            count = count + 1;
                        }
                    }
                    // Block values must be mapped successfully before generation; any other result
                    // shows message M_1443 and returns -1.
                    if (this.MapBlockValues() == 1)
                    {
                        // The values in the first table of oDsSyCode are merged into oDsMapFields
                        // only when both already hold rows. Any exception from the merge is
                        // ignored, so generation goes on with the map as it was.
                        try
                        {
                            if (oDsSyCode != null && oDsSyCode.Tables.Count > 0)
                            {
                                if (oDsSyCode.Tables[0].Rows.Count > 0)
                                {
                                    if (oDsMapFields != null && oDsMapFields.Tables.Count > 0)
                                    {
                                        if (oDsMapFields.Tables[0].Rows.Count > 0)
                                        {
                                            oDsMapFields.Merge(oDsSyCode.Tables[0]);
                                            oDsMapFields.AcceptChanges();
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }

                        // The template id comes from txtTemplate.Tag, and a null Tag throws into
                        // the outer catch. Results arrive in oDsInterDocOutput, and only a return
                        // of 1 counts as success.
                        if (oNumberGenerator.Generate(Convert.ToInt32(txtTemplate.Tag.ToString()),
                            "TEMPLATE", iArgID, count, oDsMapFields, System.Type.Missing,
                            ref oDsInterDocOutput, ref msg, ref IDInterDisp, false) == 1)
                        {
                            // The code below reads output tables 0, 1 and 2 by index, so an output
                            // with no tables ends here with -1.
                            if (oDsInterDocOutput == null || oDsInterDocOutput.Tables.Count == 0) return -1;
                            if (oDsUpdateFlag == null || oDsUpdateFlag.Tables.Count == 0)
                            {
                                // Clone copies the schema without rows, so the first successful
                                // run creates the accumulator and later runs append to it.
                                oDsUpdateFlag = oDsInterDocOutput.Clone();
                            }

                            if (oDsInterDocOutput.Tables[1].Rows.Count > 0)
                            {
                                // New ids continue from the rows already accumulated. For example,
                                // with 3 existing rows the generated rows get ids 4, 5 and so on.
                                iNewID = oDsUpdateFlag.Tables[1].Rows.Count;//new id for the new set 
                                Int32 counter = 0;

                                foreach (DataRow row in oDsInterDocOutput.Tables[1].Rows)
                                {
                                    DataRow iRow = oDsUpdateFlag.Tables[1].NewRow();
                                    DataRow jRow = oDsUpdateFlag.Tables[2].NewRow();

                                    // Keeps the generator's own id so the matching query rows in
                                    // output tables 0 and 2 can be selected. The copied row is
                                    // stored under the renumbered iNewID instead.
                                    iSNoIssue = Convert.ToInt32(row["ID"].ToString());

                                    iRow["ID"] = iNewID = iNewID + 1;
                                    iRow["PROJECT_ID"] = Convert.ToInt32(row["PROJECT_ID"].ToString());

                                    iRow["TEMPLATE_ID"] = Convert.ToInt32(row["TEMPLATE_ID"].ToString());
                                    iRow["GENERATED_NO"] = row["GENERATED_NO"].ToString();
                                    iRow["ASSIGNED"] = Convert.ToInt32(row["ASSIGNED"].ToString());

                                    oDsUpdateFlag.Tables[1].Rows.Add(iRow);
                                    oDsUpdateFlag.AcceptChanges();

                                    // The nth generated number is written into the nth input row
                                    // by position. Setting VALUE_CHANGED to 1 excludes that row
                                    // from the count on the next run.
                                    oDsInput.Tables[0].Rows[counter]["DOC_NO"] = row["GENERATED_NO"].ToString();
                                    oDsInput.Tables[0].Rows[counter]["VALUE_CHANGED"] = 1; counter++;
                                    // Commits the edits so the input rows no longer carry a
                                    // modified state.
                                    oDsInput.AcceptChanges();
                                    if (oDsInterDocOutput.Tables[0].Rows.Count > 0)
                                    {
                                       
                                        // The filter is built from an integer, so it matches the
                                        // generator's ID column directly.
                                        drowsQuery = oDsInterDocOutput.Tables[0].Select("ID =" + iSNoIssue.ToString());
                                        if (drowsQuery.Length != 0)
                                        {
                                            // SLNO continues after the rows already in table 0.
                                            // For example, 5 existing rows and 2 matches give SLNO
                                            // 6 and 7, both under the current iNewID.
                                            intSLNO = oDsUpdateFlag.Tables[0].Rows.Count;
                                            foreach (DataRow rw in drowsQuery)
                                            {
                                                iRow = oDsUpdateFlag.Tables[0].NewRow();
                                                iRow["ID"] = iNewID;
                                                iRow["SLNO"] = intSLNO = intSLNO + 1;
                                                iRow["QUERY"] = rw["QUERY"].ToString();
                                                oDsUpdateFlag.Tables[0].Rows.Add(iRow);
                                                oDsUpdateFlag.Tables[0].AcceptChanges();
                                            }
                                        }
                                    }
                                    // Table 2 gets the same copy with its own SLNO sequence, which
                                    // starts from table 2's row count.
                                    if (oDsInterDocOutput.Tables[2].Rows.Count > 0)
                                    {
                                        trowsQuery = oDsInterDocOutput.Tables[2].Select("ID =" + iSNoIssue.ToString());
                                        if (trowsQuery.Length != 0)
                                        {
                                            trowsQuery = oDsInterDocOutput.Tables[2].Select("ID =" + iSNoIssue.ToString());
                                            intSLNO = oDsUpdateFlag.Tables[2].Rows.Count;
                                            foreach (DataRow rw in trowsQuery)
                                            {
                                                jRow = oDsUpdateFlag.Tables[2].NewRow();
                                                jRow["ID"] = iNewID;
                                                jRow["SLNO"] = intSLNO= intSLNO + 1;
                                                jRow["QUERY"] = rw["QUERY"].ToString();
                                                oDsUpdateFlag.Tables[2].Rows.Add(jRow);
                                                oDsUpdateFlag.Tables[2].AcceptChanges();
                                            }
                                        }
                                    }

                                    oDsUpdateFlag.AcceptChanges();
                                }
                            }
                            else
                            {
                                // The generator succeeded but produced no rows in table 1, so
                                // nothing is written back.
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return -1;
                            }
                            // Every generated row and its query rows have been copied.
                            return 1;
                        }
                        else
                        {
                            // Generate returned something other than 1.
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return -1;
                        }
                    }
                    else
                    {
                        // MapBlockValues did not return 1, so no number is generated.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1443"), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -1;
                    }
                }
                else if (optGenerateAndUseForAll.Checked == true)
                {
                    foreach (DataRow row in oDsInput.Tables[0].Rows)
                    {
                        if (Convert.ToInt32(row["VALUE_CHANGED"].ToString()) == 0)
                        {
                            VALUECHANGE = 0;
                            break;
                        }
                    }
                    // Every row already has a number, so the method returns success without
                    // calling the generator.
                    if (VALUECHANGE == 1)
                    {
                        return 1;
                    }

                    if (txtTemplate.Text.Trim().Length == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2970"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // The outer catch turns this into a return of -1.
                        throw new Exception();
                    }
                    foreach (DataRow row in oDsInput.Tables[0].Rows)
                    {
                        if (row["VALUE_CHANGED"].Equals(0))
                        {
                            count = count + 1;
                        }
                    }
                    // Generation runs only after block values are mapped successfully.
                    if (this.MapBlockValues() == 1)
                    {

                        // Passes 1 as the quantity where the other branch passes count. The copy
                        // loop below still walks every row Generate returns in table 1.
                        if (oNumberGenerator.Generate(Convert.ToInt32(txtTemplate.Tag.ToString())
                            , "TEMPLATE", iArgID, 1, oDsMapFields,
                            System.Type.Missing, ref oDsInterDocOutput, ref msg,
                            ref IDInterDisp, false) == 1)
                        {
                            // Tables 0 to 2 are indexed below, so an output with no tables returns
                            // -1.
                            if (oDsInterDocOutput == null || oDsInterDocOutput.Tables.Count == 0) return -1;
                            if (oDsUpdateFlag == null || oDsUpdateFlag.Tables.Count == 0)
                            {
                                // The schema is cloned once; later calls append to the same
                                // accumulator.
                                oDsUpdateFlag = oDsInterDocOutput.Clone(); 
                            }

                            if (oDsInterDocOutput.Tables[1].Rows.Count > 0)
                            {
                                // New ids continue after the rows already accumulated in table 1.
                                iNewID = oDsUpdateFlag.Tables[1].Rows.Count;//new id for the new set 
                                Int32 counter = 0;

                                foreach (DataRow row in oDsInterDocOutput.Tables[1].Rows)
                                {
                                    DataRow iRow = oDsUpdateFlag.Tables[1].NewRow();
                                    DataRow jRow = oDsUpdateFlag.Tables[2].NewRow();
                                    // The generator's id links this row to its query rows in
                                    // output tables 0 and 2.
                                    iSNoIssue = Convert.ToInt32(row["ID"].ToString());

                                    iRow["ID"] = iNewID = iNewID + 1;
                                    iRow["PROJECT_ID"] = Convert.ToInt32(row["PROJECT_ID"].ToString());

                                    iRow["TEMPLATE_ID"] = Convert.ToInt32(row["TEMPLATE_ID"].ToString());
                                    iRow["GENERATED_NO"] = row["GENERATED_NO"].ToString();
                                    iRow["ASSIGNED"] = Convert.ToInt32(row["ASSIGNED"].ToString());

                                    oDsUpdateFlag.Tables[1].Rows.Add(iRow);
                                    oDsUpdateFlag.AcceptChanges();

                                    // The number is written into the input row at the same
                                    // position, and the row is marked as numbered.
                                    oDsInput.Tables[0].Rows[counter]["DOC_NO"] = row["GENERATED_NO"].ToString();
                                    oDsInput.Tables[0].Rows[counter]["VALUE_CHANGED"] = 1; counter++;
                                    oDsInput.AcceptChanges();
                                    if (oDsInterDocOutput.Tables[0].Rows.Count > 0)
                                    {

                                        drowsQuery = oDsInterDocOutput.Tables[0].Select("ID =" + iSNoIssue.ToString());
                                        if (drowsQuery.Length != 0)
                                        {
                                            // SLNO continues from table 0's current row count, and
                                            // each copied query row takes the new iNewID.
                                            intSLNO = oDsUpdateFlag.Tables[0].Rows.Count;
                                            foreach (DataRow rw in drowsQuery)
                                            {
                                                iRow = oDsUpdateFlag.Tables[0].NewRow();
                                                iRow["ID"] = iNewID;
                                                iRow["SLNO"] = intSLNO = intSLNO + 1;
                                                iRow["QUERY"] = rw["QUERY"].ToString();
                                                oDsUpdateFlag.Tables[0].Rows.Add(iRow);
                                                oDsUpdateFlag.Tables[0].AcceptChanges();
                                            }
                                        }
                                    }
                                    if (oDsInterDocOutput.Tables[2].Rows.Count > 0)
                                    {
                                        // The same filter is evaluated twice: once to test for
                                        // matches and once to fetch them.
                                        if (oDsInterDocOutput.Tables[2].Select("ID =" + iSNoIssue.ToString()).Length != 0)
                                        {
                                            trowsQuery = oDsInterDocOutput.Tables[2].Select("ID =" + iSNoIssue.ToString());
                                            // Table 2's SLNO sequence is separate from table 0's
                                            // and starts at its own row count.
                                            intSLNO = oDsUpdateFlag.Tables[2].Rows.Count;
                                            foreach (DataRow rw in trowsQuery)
                                            {
                                                jRow = oDsUpdateFlag.Tables[2].NewRow();
                                                jRow["ID"] = iNewID;
                                                jRow["SLNO"] = intSLNO = intSLNO + 1;
                                                jRow["QUERY"] = rw["QUERY"].ToString();
                                                oDsUpdateFlag.Tables[2].Rows.Add(jRow);
                                                oDsUpdateFlag.Tables[2].AcceptChanges();
                                            }
                                        }
                                    }

                                    oDsUpdateFlag.AcceptChanges();
                                }
                            }
                            else
                            {
                                // Generation reported success but returned no rows in table 1.
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return -1;
                            }
                            // Every generated row has been copied and written back.
                            return 1;
                        }
                        else
                        {
                            // Generate did not return 1.
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_1321"), oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return -1;
                        }
                    }
                    else
                    {
                        // Mapping block values failed.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1443"), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -1;
                    }
                }
                // Reached only when neither option is checked; the method returns 1 without
                // changing anything.
                return 1;
            }
            catch (Exception)
            {
                // Catches every exception, including the deliberate throw after a missing
                // template. The caller gets -1 with no message beyond any already shown.
                return -1;
            }
        }
	}
}
