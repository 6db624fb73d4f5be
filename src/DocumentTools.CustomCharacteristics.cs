/*
 * Routes a workflow task and reads custom characteristic data for objects, passing the shared
 * oTools instance to each helper it creates (cWorkFlow, cCustomProperties) and using it for data
 * access and error logging. RouteTask copies the chosen task's rows into a new DataSet and hands
 * them to the workflow router. GetCustomDetails and GetCustomCharacteristics wrap
 * cCustomProperties calls, rename the first result table and map failures to the Nucleus return
 * codes. CollectCustomProperty reads the custom property definitions for an object type and builds
 * one SELECT per TABLE_ID against that type's details table. It then merges every result into the
 * caller's DataSet, using ToIdList to normalise each comma-separated ID string before it is placed
 * in an IN clause.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WSecurity;
using WBizLogics;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data.SqlClient;
using Nucleus_GateWay;

namespace Document
{
    public partial class DocumentTools : IDisposable
    {
        /// <summary>
        /// Returns 1 on success and -1 on any exception, with the message in sErr; sErr is left
        /// untouched on success. It also returns 1 when no row in oDsTask matches the selected
        /// task, in which case nothing is routed.
        /// </summary>
        public int RouteTask(string sRoutingComments, ref DataSet oDsTask, System.Data.DataRow oRowSelectTask, int iNextStageID, ref string sErr)
        {

            int iRetVal = 0;
            Workflow.cWorkFlow oCWorkFlow = new Workflow.cWorkFlow(ref oTools);

            try
            {
                DataSet DsTask = new DataSet();
                // Convert.ToInt32 throws on a DBNull or non-numeric TASK_ID, which lands in the
                // catch and yields -1.
                int iTaskID = Convert.ToInt32(oRowSelectTask["TASK_ID"]);

                // The filter text is built from an int, so it always has the form "TASK_ID =42"
                // and cannot carry other filter syntax.
                DataRow[] drTask = oDsTask.Tables[0].Select("TASK_ID =" + iTaskID);
                if (drTask.Length > 0)
                {
                    // Merging the matched rows brings their table schema into the empty DsTask, so
                    // RouteOperation receives only this task and not the whole oDsTask.
                    DsTask.Merge(drTask);

                    bool bSequenceCompleted = false;
                    // bSequenceCompleted is filled by the router but not read or passed back to
                    // the caller.
                    oCWorkFlow.RouteOperation(sRoutingComments, 0, iNextStageID, 0, DsTask, true, true, ref bSequenceCompleted);
                }
                iRetVal = 1;

                return iRetVal;
            }
            catch (Exception ex)
            {
                iRetVal = -1;
                sErr = ex.Message;
                return iRetVal;
            }
            finally
            {
            }
        }


        /// <summary>
        /// Replaces oDsCustom with a one-table DataSet named "Custom" that holds the property
        /// structure returned by GetCustomPropertyStructure(0, -1, ...). It returns
        /// SUCCESS_RETURN_Nucleus or ERROR_RETURN_Nucleus, with the message in rsErr on error.
        /// </summary>
        public Int32 GetCustomDetails(ref DataSet oDsCustom, ref string rsErr)
        {
            Int32 iRetVal = -1;

            string sSQLQuery = string.Empty;
            String[] SQLArray = new String[1];
            cCustomProperties oCCustomProperties = new cCustomProperties(ref oTools);
            string sMsg = string.Empty;
            DataSet oDS = new DataSet();
            try
            {
                // oDsCustom is replaced before the lookup, so even on failure the caller gets a
                // new DataSet rather than its old one.
                oDsCustom = new DataSet();

                // Any code other than SUCCESS_RETURN_Nucleus is treated as failure, and sMsg from
                // the callee becomes the exception text reported in rsErr.
                if (oCCustomProperties.GetCustomPropertyStructure(0, -1, ref oDS, ref sMsg) != Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS_RETURN_Nucleus)
                {
                    throw new Exception(sMsg);
                }
                DataTable dt = new DataTable();
                // Copy gives a detached table; a DataTable can belong to only one DataSet, so
                // adding oDS.Tables[0] itself would throw. If oDS has no tables, this index throws
                // and the method returns the error code.
                dt = oDS.Tables[0].Copy();
                oDsCustom.Tables.Add(dt);
                // AcceptChanges marks the copied rows Unchanged, so the caller sees no pending
                // edits in the result.
                oDsCustom.AcceptChanges();
                // The table is renamed after it is added, and callers look for it under "Custom".
                oDsCustom.Tables[0].TableName = "Custom";

                return (Int32)Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS_RETURN_Nucleus;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                // Failures inside ErrorLog are swallowed so that the caller still gets rsErr and
                // the error code.
                try
                {
                    oTools.ErrorLog((string)("" + ex), (string)("" + ex.Message), " ", "Document Tool class", " Document");
                }
                catch
                {
                }
                return (Int32)Shared.NucleusEnumerators.ReturnCode_Nucleus.ERROR_RETURN_Nucleus;
            }
        }

        /// <summary>
        /// Loads the custom properties of one generic object into rods and names the first table
        /// "IP". It returns SUCCESS_RETURN_Nucleus or ERROR_RETURN_Nucleus, with rsErr holding the
        /// message on error.
        /// </summary>
        public Int32 GetCustomCharacteristics(ref DataSet rods, string sCondition, Int32 objType, ref string rsErr)
        {
            #region Variable Declaration
            Int32 iOBJECT_ID = -1;
            string casdot = string.Empty;
            string sSQLQuery = string.Empty;
            cCustomProperties oCCustomProperties = null;
            #endregion

            try
            {
                rods = new DataSet();
                // If sCondition is not an integer, TryParse sets iOBJECT_ID to 0, overriding its
                // initial -1. For example, "abc" queries object 0, while "15" queries object 15. A
                // null sCondition throws here and returns the error code.
                int.TryParse(sCondition.ToString(), out iOBJECT_ID);
                oCCustomProperties = new cCustomProperties(ref oTools);
                // Only an explicit ERROR_RETURN_Nucleus is treated as failure, and any other code
                // from GetCustomProperties counts as success. rsErr is passed by ref, so the
                // callee's message is what gets thrown and reported.
                if ((Int32)oCCustomProperties.GetCustomProperties((int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.GENERICOBJECT, iOBJECT_ID, 0, ref rods, ref rsErr) == (Int32)Shared.NucleusEnumerators.ReturnCode_Nucleus.ERROR_RETURN_Nucleus) throw new Exception(rsErr);
                // The rename is guarded because the callee may leave rods null or without tables,
                // and both cases still return success.
                if (rods != null && rods.Tables.Count > 0) rods.Tables[0].TableName = "IP";
                return (Int32)Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS_RETURN_Nucleus;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                #region Error Handler
                try
                {
                    oTools.ErrorLog((string)("" + ex), (string)("" + ex.Message), " ", "DocumentTools", " Document");
                }
                catch
                {
                }
                #endregion
                return (Int32)Shared.NucleusEnumerators.ReturnCode_Nucleus.ERROR_RETURN_Nucleus;
            }
            finally
            {
                oCCustomProperties = null;
            }
        }

        /// <summary>
        /// Appends the custom characteristic values of the objects listed in sObjectIDs to
        /// oDsCustProperty, which must already exist because it is never reassigned. An empty
        /// sObjectTypeID returns success without touching it. Errors are shown in a message box and
        /// return ERROR_RETURN_Nucleus, with no error text passed back.
        /// </summary>
        public int CollectCustomProperty(int iObjectType, ref DataSet oDsCustProperty, string sObjectTypeID, string sObjectIDs)
        {
            string[] saSQLQuery = new string[2];
            string[] saSQLQueryCust = null;
            DataSet dsCustomInfo = new DataSet();
            int? iTableID = null;
            List<string> items = null;
            List<string> itemHeader = new List<string>();
            List<string> listAll = new List<string>();
            string sSelCustColls = string.Empty;
            string sMainCustomfield = string.Empty;
            string sChangeOrderID = string.Empty;
            string sErr = string.Empty;
            try
            {
                // A null sObjectTypeID throws here and ends in the message box path.
                if (!sObjectTypeID.Equals(string.Empty))
                {
                    // ToIdList throws FormatException on any non-integer piece, for example
                    // "3,,4", so malformed type IDs become an error message.
                    sObjectTypeID = ToIdList(sObjectTypeID);
                    // The first query lists the property definitions for this object type and
                    // these type IDs, ordered by TABLE_ID. Each row supplies a FIELD_NAME column
                    // and a CHAR_NAME header.
                    saSQLQuery[0] = "*,Select * from VCustomProperty WHERE OBJ_TYPE=" + iObjectType + " AND OBJ_TYPE_ID in(" + sObjectTypeID + ")ORDER BY TABLE_ID";
                    // The second query returns the highest TABLE_ID in the whole view, not just
                    // for this type, with ISNULL mapping an empty view to 0. It sets how many
                    // per-table queries are prepared.
                    saSQLQuery[1] = "*,SELECT ISNULL(MAX(TABLE_ID),0) AS TABLE_ID FROM VCustomProperty";

                    // For this first fetch, success is any positive return from GetData; the
                    // second fetch below requires exactly 1.
                    if (!(oTools.GetData(oTools.Native, saSQLQuery, ref dsCustomInfo, ref sErr) > 0))
                    {
                        throw new Exception(sErr);
                    }
                    if (dsCustomInfo != null && dsCustomInfo.Tables.Count > 0)
                    {
                        // With no definitions for these type IDs, nothing is queried and the
                        // method returns success.
                        if (dsCustomInfo.Tables[0].Rows.Count > 0)
                        {
                            // Tables[1] is read once Tables[0] is known to exist, so GetData must
                            // return both result sets.
                            if (dsCustomInfo.Tables[1].Rows.Count > 0)
                            {
                                if (dsCustomInfo.Tables[1].Rows[0]["TABLE_ID"] != null && dsCustomInfo.Tables[1].Rows[0]["TABLE_ID"].ToString().Length > 0)
                                {
                                    iTableID = Convert.ToInt32(dsCustomInfo.Tables[1].Rows[0]["TABLE_ID"]);
                                }

                                if (iTableID != null)
                                {
                                    // The array is sized max TABLE_ID + 1 so that it can be
                                    // indexed directly by TABLE_ID from 1 to max; slot 0 is never
                                    // filled. For example, a maximum of 3 gives four slots and the
                                    // loop runs for i = 1, 2, 3.
                                    saSQLQueryCust = new string[iTableID.Value + 1];

                                    // Slots for TABLE_IDs with no definitions for this type, or
                                    // for an object type with no case below, stay null in the
                                    // array passed to GetData.
                                    for (int i = 1; i <= iTableID; i++)
                                    {
                                        // items is recreated for each TABLE_ID, while listAll and
                                        // itemHeader collect names across all tables.
                                        items = new List<string>();
                                        sSelCustColls = string.Empty;
                                        DataRow[] dr = dsCustomInfo.Tables[0].Select("TABLE_ID=" + i);
                                        if (dr != null && dr.Length != 0)
                                        {
                                            for (int j = 0; j < dr.Length; j++)
                                            {
                                                // Duplicate field names within one TABLE_ID are
                                                // dropped, so each column appears once in that
                                                // table's SELECT. For example, rows A, B, A give
                                                // items [A, B].
                                                if (!items.Contains((oTools.CompileSQL(dr[j]["FIELD_NAME"].ToString()))))
                                                {
                                                    items.Add(oTools.CompileSQL(dr[j]["FIELD_NAME"].ToString()));
                                                }
                                                if (!listAll.Contains((oTools.CompileSQL(dr[j]["FIELD_NAME"].ToString()))))
                                                {
                                                    listAll.Add(oTools.CompileSQL(dr[j]["FIELD_NAME"].ToString()));
                                                }

                                                if (!itemHeader.Contains((oTools.CompileSQL(dr[j]["CHAR_NAME"].ToString()))))
                                                {
                                                    itemHeader.Add(oTools.CompileSQL(dr[j]["CHAR_NAME"].ToString()));
                                                }
                                            }
                                            // Joining [A, B] gives "A,B,", and the trim below
                                            // removes the trailing comma to give "A,B".
                                            if (items.Count > 0)
                                            {
                                                foreach (string s in items)
                                                {
                                                    sSelCustColls = sSelCustColls + s.ToString() + ",";
                                                }

                                                if (oTools.CompileSQL(sSelCustColls) != string.Empty)
                                                {
                                                    sSelCustColls = sSelCustColls.Substring(0, (sSelCustColls.Length - 1));
                                                }

                                                // The object IDs are normalised again on every pass.
                                                // This is harmless because the output is already
                                                // normalised, for example "1,2" stays "1,2". An
                                                // empty sObjectIDs throws FormatException here.
                                                sObjectIDs = ToIdList(sObjectIDs);

                                                // Each object type reads its own
                                                // CUSTOM_..._CHAR_DETAILS table. The query always
                                                // selects OBJECT_ID first and filters by
                                                // OBJECT_TYPE, so rows from different tables for the
                                                // same object share that column.
                                                switch (iObjectType)
                                                {
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.DOCUMENT:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_DOC_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.DOCUMENT;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.TASK:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_TASK_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.TASK;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.PART:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_PART_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.PART;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.PROJECT:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_PROJECT_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.PROJECT;
                                                        break;                                                    
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.PRODUCTSTRUCTURE:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_PRODUCT_STRUCTURE_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.PRODUCTSTRUCTURE;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.PRODUCTINPROJECT:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_PRODUCT_SYSTEM_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.PRODUCTINPROJECT;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.CHANGEREQUEST:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_CHANGE_REQUEST_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.CHANGEREQUEST;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.CHANGENOTE:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_CHANGE_NOTE_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.CHANGENOTE;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.BOM:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_BOM_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.BOM;
                                                        break;

                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.ORDERTYPE:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_PROJECT_ORDER_TYPE_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.ORDERTYPE;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.GENERICOBJECT:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_GENO_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.GENERICOBJECT;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.TRANSMITTAL:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_TRANSMITTAL_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.TRANSMITTAL;
                                                        break;

                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.USER:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_USER_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.USER;
                                                        break;

                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.TIMESHEET:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_TIMESHEET_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.TIMESHEET;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.SUBMITTAL:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_SUBMITTAL_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.SUBMITTAL;
                                                        break;

                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.USERORIGIN:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_USER_ORIGIN_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.USERORIGIN;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.BOQ:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_BOQ_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.BOQ;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.CRS:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_CRS_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.CRS;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.SNAGMODULE:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_SNAG_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.SNAGMODULE;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.ISSUEMODULE:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_ISSUE_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.ISSUEMODULE;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.SAFETY:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_SAFETY_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.SAFETY;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.QUALITY:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_QUALITY_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.QUALITY;
                                                        break;

                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.TASKRULE:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_TASK_RULE_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.TASKRULE;
                                                        break;
                                                    case (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.RULE:
                                                        saSQLQueryCust[i] = "*,Select OBJECT_ID, " + sSelCustColls + " from CUSTOM_RULE_CHAR_DETAILS where  OBJECT_ID in (" + sObjectIDs + ") and OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.NucleusCore_ObjectTypes.RULE;
                                                        break;
                                                }

                                            }
                                        }

                                    }

                                    if (itemHeader.Count > 0)
                                    {
                                        foreach (string s in itemHeader)
                                        {
                                            sMainCustomfield = sMainCustomfield + s.ToString() + "|";
                                        }

                                        if (oTools.CompileSQL(sMainCustomfield) != string.Empty)
                                        {
                                            sMainCustomfield = sMainCustomfield.Substring(0, (sMainCustomfield.Length - 1));
                                        }
                                    }

                                    if (listAll.Count > 0)
                                    {
                                        foreach (string s in listAll)
                                        {
                                            sChangeOrderID = sChangeOrderID + s.ToString() + ",";
                                        }

                                        if (oTools.CompileSQL(sChangeOrderID) != string.Empty)
                                        {
                                            sChangeOrderID = sChangeOrderID.Substring(0, (sChangeOrderID.Length - 1));
                                        }
                                    }
                                }


                                DataSet dsCustomLogDetails = new DataSet();
                                // All per-table SELECTs run in one GetData call, and any return
                                // other than 1 becomes an exception with sErr as its message.
                                if (!(oTools.GetData(oTools.Native, saSQLQueryCust, ref dsCustomLogDetails, ref sErr) == 1))
                                {
                                    throw new Exception(sErr);
                                }


                                if (dsCustomLogDetails != null && dsCustomLogDetails.Tables.Count > 0)
                                {

                                    // The loop runs from ci = 0 to Tables.Count - 1, so every
                                    // result table is merged in order.
                                    for (int ci = 0; !(ci > dsCustomLogDetails.Tables.Count - 1); ci++)

                                    {

                                        // The first result table is merged into the empty DataSet
                                        // to create its table. Later results are merged into that
                                        // same first table, so all custom columns end up in one
                                        // table.
                                        if (oDsCustProperty.Tables.Count == 0)
                                        {
                                            oDsCustProperty.Merge(dsCustomLogDetails.Tables[ci]);
                                        }
                                        else
                                        {
                                            // DataTable.Merge adds any columns it lacks. Rows are
                                            // matched only through a primary key; without one,
                                            // each result's rows are appended.
                                            oDsCustProperty.Tables[0].Merge(dsCustomLogDetails.Tables[ci]);
                                        }
                                        // AcceptChanges clears the Added state left by each merge,
                                        // so the caller receives unchanged rows.
                                        oDsCustProperty.AcceptChanges();
                                    }
                                }
                            }
                        }
                    }
                }
                return ((int)Shared.NucleusEnumerators.ReturnCode_Nucleus.SUCCESS_RETURN_Nucleus);
            }
            catch (Exception ex)
            {
                // The exception text is shown to the user in a message box titled with
                // oTools.ApplicationName instead of being returned. Callers on a non-UI thread
                // still get only the error code.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return ((int)Shared.NucleusEnumerators.ReturnCode_Nucleus.ERROR_RETURN_Nucleus);
            }
            finally
            {
                // These are local references, so clearing them has no effect on the caller's
                // oDsCustProperty.
                saSQLQuery = null;
                saSQLQueryCust = null;
                items = null;
                itemHeader = null;
            }

        }

        /// <summary>
        /// Rewrites a comma-separated ID string as invariant-culture integers joined by commas. For
        /// example, " 7, 012 ,3" becomes "7,12,3" and "+5" becomes "5".
        /// </summary>
        private static string ToIdList(string sIds)
        {
            List<string> ids = new List<string>();
            // Splitting keeps empty pieces, so an empty input or a trailing comma such as "1,2,"
            // produces an empty piece that long.Parse rejects.
            foreach (string sId in sIds.Split(','))
            {
                // long.Parse with the invariant culture accepts surrounding spaces and a leading
                // sign but no thousands separators. Any other text throws FormatException, and a
                // value beyond the long range throws OverflowException, so the IN list can hold
                // only integers.
                ids.Add(long.Parse(sId.Trim(), System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            // The output keeps the input order and any duplicates, and is the exact text placed
            // inside the SQL IN (...) lists.
            return string.Join(",", ids);
        }

    }
}
