/*
 * Works out which users receive a document or task at its current workflow stage, split into TO
 * and CC recipients, and binds both lists to two tree lists and two text boxes on the form.
 * Identifiers are first derived from the selected detail rows. The workflow service is then asked
 * for resources, either by object ID or by order, area, system and document key. When anything
 * other than a task still has no resources, SQL queries run through oTools.GetData, first to test
 * whether a resource pool is configured and then to load users. The result is merged with reply
 * users, reduced to one row per login, stage and resource type, and filtered by iStageID into
 * oDtPreTOUsers and oDtPreCCUsers, with the form fields shared across the class carrying state
 * between the steps.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using Nucleus_GateWay;
using DevExpress.XtraTreeList.Nodes;
using Workflow; using cWorkFlow = Workflow.cWorkFlow;
using DevExpress.XtraTreeList;
using DevExpress.XtraTab;
using System.Net.Mail;

using System.Linq;
using WMsg;

namespace Document
{
	public partial class frmAssignWF : System.Windows.Forms.Form
    {
        /// <summary>
        /// Loads the workflow's first-stage TO and CC recipients for the current document or task.
        /// It binds them to xtlResource/txtPWFStageUsers and xtlCCRes/txtPWFCcUsers. Any
        /// ApplicationException is shown to the user as a warning. Any other exception is shown
        /// and logged, and the trees may be left unbound.
        /// </summary>
        private void ShowWorkflowStageUsers()
        {

            // Reused twice as the result of a "differs from the first row" Select. An empty array
            // means every detail row agrees with row 0 on the tested column.
            DataRow[] oDrArray = null;
            int iIsOwner = 0;
            // Only slot 0 is filled in this method. It carries either the pool-count query or the
            // final user query for oTools.GetData.
            string[] oStrQries = new String[2];
            // Slot 0 holds a resource count, slot 1 a system filter flag and slot 2 an area filter
            // flag. The system/area branch reads the results back as tables 0, 1 and 2 in that
            // order.
            string[] oCheckResources = new String[3];
            DataSet oDsCheckResources = new DataSet();

            // Passed by reference to every service and GetData call. Whatever text it holds is
            // appended to the message thrown when GetWFresources does not succeed.
            string orderDuplicate = string.Empty;
            // Starts at -1 and takes the return of each GetData call, where -1 ends the method
            // early. It is set to 1 after a successful service call and reset to -1 before the SQL
            // fallback.
            int ioOwnerType = -1;

            try
            {
                
                // The detail table describes the selected objects. Its first row supplies every
                // identifier, and the other rows are only compared against it.
                if (oDtObjectDetails != null && oDtObjectDetails.Rows.Count > 0)
                {
                    // int.TryParse leaves iObjectID at 0 when the ID text is not a number, and
                    // that sends the code to the lookup without an object ID further down.
                    if (sObjectType == "DOC")
                        int.TryParse(oDtObjectDetails.Rows[0]["IDOC_ID"].ToString(), out iObjectID);
                    else if (sObjectType == "TSK")
                        int.TryParse(oDtObjectDetails.Rows[0]["TASK_ID"].ToString(), out iObjectID);

                    if (sObjectType == "DOC")
                    {
                        // ORDER_ID is kept only when every selected row has the same order. Mixed
                        // orders set iOrderID to -2, which later routes a document to the GENO_KEY
                        // resource pool.
                        oDrArray = oDtObjectDetails.Select("ORDER_ID <>" + Convert.ToInt32(oDtObjectDetails.Rows[0]["ORDER_ID"].ToString()));
                        // Example: ORDER_ID values 7 and 7 give no differing row, so iOrderID
                        // becomes 7. Values 7 and 9 give one differing row, so iOrderID becomes
                        // -2. An empty ORDER_ID in row 0 makes Convert.ToInt32 throw, and the
                        // general catch reports it.
                        if (oDrArray != null && oDrArray.Length == 0)
                            int.TryParse(oDtObjectDetails.Rows[0]["ORDER_ID"].ToString(), out iOrderID);
                        else
                            iOrderID = -2;
                    }
                    
                    // Clears the ORDER_ID result so that the key test below sees only the GENO_KEY
                    // or DOC_GENO_KEY comparison.
                    oDrArray = null;
                    if (sObjectType == "DOC")
                        oDrArray = oDtObjectDetails.Select("GENO_KEY <>" + Convert.ToInt32(oDtObjectDetails.Rows[0]["GENO_KEY"].ToString()));
                    else if (sObjectType == "TSK")
                    {
                        // DOC_GENO_KEY may be absent or empty for tasks. In that case oDrArray
                        // stays null and iDocGenoKey becomes 0.
                        if (oDtObjectDetails != null && oDtObjectDetails.Rows.Count > 0 &&
                        oDtObjectDetails.Columns.Contains("DOC_GENO_KEY") && oDtObjectDetails.Rows[0]["DOC_GENO_KEY"].ToString().Length > 0)
                            oDrArray = oDtObjectDetails.Select("DOC_GENO_KEY <>" + Convert.ToInt32(oDtObjectDetails.Rows[0]["DOC_GENO_KEY"].ToString()));
                    }

                    // Same agreement rule as for orders. Keys 15 and 15 give iDocGenoKey 15, and
                    // keys 15 and 16 give 0, which the GENO_KEY pool query below needs to be above
                    // 0.
                    if (oDrArray != null && oDrArray.Length == 0)
                    {
                        if (sObjectType == "DOC")
                            int.TryParse(oDtObjectDetails.Rows[0]["GENO_KEY"].ToString(), out iDocGenoKey);
                        else if (sObjectType == "TSK")
                            int.TryParse(oDtObjectDetails.Rows[0]["DOC_GENO_KEY"].ToString(), out iDocGenoKey);
                    }
                    else
                        iDocGenoKey = 0;
                }
                else
                {
                    // Without detail rows, the ID comes from the value the form was opened with.
                    if (sObjectType == "DOC")
                        iObjectID = iDocID;
                    else if (sObjectType == "TSK")
                        iObjectID = iTaksID;
                }

                // Runs on every path, after the object ID is settled and before any resources are
                // requested.
                FillWorkflowStages();

                // A positive object ID lets the service resolve resources for that exact document
                // or task.
                if ((sObjectType == "DOC" || sObjectType == "TSK") && iObjectID > 0)
                {
                    // Despite their names, iSystemIndex and iSystemDesc receive the first detail
                    // row's SYSTEM_ID and AREACODE_ID for the mixed-row test below.
                    int iObjType = 0;
                    int iSystemIndex = 0;
                    int iSystemDesc = 0;
                    DataRow[] drAreaCode = null;
                    // The service receives 0 for a document and 1 for a task. Any other
                    // sObjectType never reaches this branch.
                    if (sObjectType == "DOC")
                        iObjType = 0;
                    else if (sObjectType == "TSK")
                        iObjType = 1;

                    // The workflow helper shares the form's oTools instance by reference.
                    cWorkFlow oWFlow = new cWorkFlow(ref oTools);
                    // Fills oDsPreUsersGroups by object ID. Anything other than Succesful raises a
                    // general Exception, which the catch below shows and logs.
                    if (oWFlow.GetWFresources(iObjectID, iObjType, iTeamID, ref oDsPreUsersGroups,true, ref orderDuplicate) == NucleusEnumerators.ReturnCode_Nucleus.Succesful)
                    {
                        // For a task that spans several rows, the pre-filled pool is kept only
                        // when every row shares the first row's SYSTEM_ID and AREACODE_ID.
                        // Otherwise table 0 is emptied, so the resource-pool queries below are
                        // skipped only for documents, because that fallback excludes TSK.
                        if (oDtObjectDetails != null && oDtObjectDetails.Rows.Count > 1 &&  sObjectType == "TSK")
                        {
                            int.TryParse(oDtObjectDetails.Rows[0]["SYSTEM_ID"].ToString(), out iSystemIndex);
                            int.TryParse(oDtObjectDetails.Rows[0]["AREACODE_ID"].ToString(), out iSystemDesc);
                            // The IDs are quoted, and the DataTable expression engine compares
                            // them against the column values. Example: three task rows, first row
                            // SYSTEM_ID 4 and AREACODE_ID 2, but only two rows match, so 2 differs
                            // from 3 and table 0 is cleared.
                            drAreaCode = oDtObjectDetails.Select("SYSTEM_ID ='"+ iSystemIndex.ToString()+ "' AND AREACODE_ID ='" + iSystemDesc.ToString() + "'");
                            // If no row matches, for instance when row 0's values did not parse
                            // and 0 was used, the pool is kept unchanged.
                            if(drAreaCode != null && drAreaCode.Length != 0)
                            {
                                if (drAreaCode.Length != oDtObjectDetails.Rows.Count)
                                {
                                    if (oDsPreUsersGroups != null && oDsPreUsersGroups.Tables.Count > 0)
                                    {
                                        oDsPreUsersGroups.Tables[0].Clear();                                       
                                    }
                                }
                            }
                        }

                        // Rows from the workflow service may lack ROW_STATUS. The column is added
                        // and every existing row is marked "O".
                        if (!oDsPreUsersGroups.Tables[0].Columns.Contains("ROW_STATUS"))
                        {
                            // AcceptChanges runs after the schema change and before the values are
                            // written, so the new column is part of the committed schema.
                            oDsPreUsersGroups.Tables[0].Columns.Add("ROW_STATUS", typeof(string));
                            oDsPreUsersGroups.Tables[0].AcceptChanges();
                            for (int i = 0; i < oDsPreUsersGroups.Tables[0].Rows.Count; i++)
                            {
                                oDsPreUsersGroups.Tables[0].Rows[i]["ROW_STATUS"] = "O";
                            }
                        }

                        // The CC step below always reads Tables[1], so an empty second table with
                        // the expected columns is added when the service returned only one.
                        if (oDsPreUsersGroups.Tables.Count < 2)
                        {
                            // This added table has no rows, so the CC step below takes its rows
                            // from table 0 and never filters this table by RESOURCE_TYPE.
                            DataTable dtUserType = new DataTable();
                            dtUserType.Columns.Add("WF_TEAM_ID", typeof(int));
                            dtUserType.Columns.Add("STAGE_ID", typeof(int));
                            dtUserType.Columns.Add("STAGE_NAME", typeof(string));
                            dtUserType.Columns.Add("LOGIN_NAME", typeof(string));
                            dtUserType.Columns.Add("USER_NAME", typeof(string));
                            dtUserType.Columns.Add("CRITERIA", typeof(string));
                            dtUserType.Columns.Add("IS_CRITERIA", typeof(int));
                            dtUserType.Columns.Add("ROW_STATUS", typeof(string));
                            dtUserType.AcceptChanges();
                            oDsPreUsersGroups.Tables.Add(dtUserType);
                            oDsPreUsersGroups.AcceptChanges();
                        }
                        // A positive value marks that the service supplied the pool. The document
                        // fallback resets it if table 0 turns out empty.
                        ioOwnerType = 1;
                    }
                    else
                    {
                        // The message text comes from the message catalog by key. The service's
                        // orderDuplicate text is appended so the user sees why resolution failed.
                        throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17315") + "\n\n", 305071, true) + orderDuplicate);
                    }
                }
                else if ((sObjectType == "DOC" || sObjectType == "TSK") && !(iObjectID > 0))
                {
                    // Same local setup as the object-ID branch. Here the IDs are not usable, so
                    // the service is asked by order, area, system and key.
                    int iObjType = 0;
                    int iSystemIndex = 0;
                    int iSystemDesc = 0;
                    DataRow[] drAreaCode = null;
                    if (sObjectType == "DOC")
                        iObjType = 0;
                    else if (sObjectType == "TSK")
                        iObjType = 1;

                    cWorkFlow oWFlow = new cWorkFlow(ref oTools);
                    // Without an object ID, resources are resolved from the order, area, system
                    // and document key instead.
                    if (oWFlow.GetWFresources(iOrderID, iAreaCodeId, iSystemId, iDocGenoKey, iTeamID, ref oDsPreUsersGroups,true, ref orderDuplicate) == NucleusEnumerators.ReturnCode_Nucleus.Succesful)
                    {
                        // Same mixed system/area rule as in the object-ID branch: differing rows
                        // clear the pool.
                        if (oDtObjectDetails != null && oDtObjectDetails.Rows.Count > 1 && sObjectType == "TSK")
                        {
                            int.TryParse(oDtObjectDetails.Rows[0]["SYSTEM_ID"].ToString(), out iSystemIndex);
                            int.TryParse(oDtObjectDetails.Rows[0]["AREACODE_ID"].ToString(), out iSystemDesc);
                            drAreaCode = oDtObjectDetails.Select("SYSTEM_ID ='" + iSystemIndex.ToString() + "' AND AREACODE_ID ='" + iSystemDesc.ToString() + "'");
                            if (drAreaCode != null && drAreaCode.Length != 0)
                            {
                                if (drAreaCode.Length != oDtObjectDetails.Rows.Count)
                                {
                                    if (oDsPreUsersGroups != null && oDsPreUsersGroups.Tables.Count > 0)
                                    {
                                        oDsPreUsersGroups.Tables[0].Clear();
                                    }
                                }
                            }
                        }

                        // Same ROW_STATUS and second-table normalisation as in the object-ID
                        // branch, so later steps can assume both columns and both tables exist.
                        if (!oDsPreUsersGroups.Tables[0].Columns.Contains("ROW_STATUS"))
                        {
                            oDsPreUsersGroups.Tables[0].Columns.Add("ROW_STATUS", typeof(string));
                            oDsPreUsersGroups.Tables[0].AcceptChanges();
                            for (int i = 0; i < oDsPreUsersGroups.Tables[0].Rows.Count; i++)
                            {
                                oDsPreUsersGroups.Tables[0].Rows[i]["ROW_STATUS"] = "O";
                            }
                        }
                        if (oDsPreUsersGroups.Tables.Count < 2)
                        {
                            DataTable dtUserType = new DataTable();
                            dtUserType.Columns.Add("WF_TEAM_ID", typeof(int));
                            dtUserType.Columns.Add("STAGE_ID", typeof(int));
                            dtUserType.Columns.Add("STAGE_NAME", typeof(string));
                            dtUserType.Columns.Add("LOGIN_NAME", typeof(string));
                            dtUserType.Columns.Add("USER_NAME", typeof(string));
                            dtUserType.Columns.Add("CRITERIA", typeof(string));
                            dtUserType.Columns.Add("IS_CRITERIA", typeof(int));
                            dtUserType.Columns.Add("ROW_STATUS", typeof(string));
                            dtUserType.AcceptChanges();
                            oDsPreUsersGroups.Tables.Add(dtUserType);
                            oDsPreUsersGroups.AcceptChanges();
                        }
                        ioOwnerType = 1;
                    }
                    else
                    {
                        throw new Exception(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_17315") + "\n\n", 305071, true) + orderDuplicate);
                    }
                }

                // This fallback runs only for documents with an empty pool. It first decides
                // through iIsOwner whether a resource pool is configured. The query branch chosen
                // further down must follow the same priority: GENO_KEY for mixed orders, then
                // system/area, then the document's area, then the order, then the plain team
                // definition.
                if ((oDsPreUsersGroups == null || oDsPreUsersGroups.Tables.Count == 0 || oDsPreUsersGroups.Tables[0].Rows.Count == 0) && sObjectType != "TSK")
                {
                    // Clears the service-success marker, so only the fallback's own GetData
                    // results decide whether to continue.
                    ioOwnerType = -1;
                    // Mixed orders (iOrderID -2) can only be resolved through the shared document
                    // key, so the pool check counts GENO_KEY pool logins.
                    if (iOrderID == -2 && sObjectType == "DOC")
                    {
                        // The leading "*," prefix is passed through to oTools.GetData with every
                        // query string in this method.
                        oStrQries[0] = "*, SELECT COUNT(LOGIN_NAME) LOGIN_COUNT FROM VIEW_DP_LEVEL_DOC_RESOURCE_POOL WHERE FLTR_WF_RES = 1 AND GENO_KEY = " + iDocGenoKey.ToString();

                        // GetData executes the query array and fills oDsCheckResources with one
                        // table per query.
                        ioOwnerType = oTools.GetData(oTools.Native, oStrQries, ref oDsCheckResources, ref orderDuplicate);
                        // A -1 return from GetData aborts without binding anything.
                        if (ioOwnerType == -1)
                            return;
                        if (oDsCheckResources != null && oDsCheckResources.Tables.Count > 0 && oDsCheckResources.Tables[0].Rows.Count > 0)
                        {
                            // The login count itself becomes iIsOwner. Example: a count of 3 gives
                            // 3, which passes the later "greater than 0" test, and a count of 0
                            // leaves the GENO_KEY query unused.
                            int.TryParse(oDsCheckResources.Tables[0].Rows[0]["LOGIN_COUNT"].ToString(), out iIsOwner);
                        }
                    }
                    else if (iSystemId > 0 || iAreaCodeId > 0)
                    {
                        // Slot 0 only has to return a row for the flags to be read, because the
                        // pool decision depends on slots 1 and 2.
                        oCheckResources[0] = "*, SELECT COUNT(LOGIN_NAME ) LOGIN_COUNT FROM DBO.GET_SYSTEM_AREA_RES( " + iOrderID.ToString() + ", " + iSystemId.ToString() + ", " + iAreaCodeId.ToString() + ")";
                        // Without a system ID, a constant query keeps table 1 in place and reads
                        // as "filter off".
                        if (iSystemId > 0)
                        {
                            oCheckResources[1] = "*, SELECT FILTER_TASK_RES_SYSTEM FROM ORDER_SYSTEM WHERE ORD_SYS_ID = " + iSystemId.ToString() + " AND ORDER_ID = " + iOrderID.ToString(); 
                        }
                        else
                        {
                            oCheckResources[1] = "*, SELECT 0 FILTER_TASK_RES_SYSTEM";
                        }
                        // Same placeholder rule for the area, so table 2 always exists when this
                        // branch runs GetData.
                        if (iAreaCodeId > 0)
                        {
                            oCheckResources[2] = "*, SELECT FILTER_TASK_RES_AREA FROM ORDER_AREA WHERE ORD_AREA_ID = " + iAreaCodeId.ToString() + " AND ORDER_ID = " + iOrderID.ToString(); 
                        }
                        else
                        {
                            oCheckResources[2] = "*, SELECT 0 FILTER_TASK_RES_AREA";
                        }
                        // A -1 result returns immediately, leaving both trees without data from
                        // this call.
                        ioOwnerType = oTools.GetData(oTools.Native, oCheckResources, ref oDsCheckResources, ref orderDuplicate);
                        if (ioOwnerType == -1)
                            return;
                        // Tables 1 and 2 are read only after table 0 has a row. Empty flag text
                        // counts as off, because Convert.ToInt32 is called only on non-empty
                        // values.
                        if (oDsCheckResources != null && oDsCheckResources.Tables.Count > 0 && oDsCheckResources.Tables[0].Rows.Count > 0)
                        {
                            // For system/area, a pool is used only when FILTER_TASK_RES_SYSTEM or
                            // FILTER_TASK_RES_AREA equals 1. The placeholder "SELECT 0" queries
                            // make a missing ID count as off.
                            if ((oDsCheckResources.Tables[1].Rows.Count > 0 && oDsCheckResources.Tables[1].Rows[0]["FILTER_TASK_RES_SYSTEM"].ToString().Length > 0 && Convert.ToInt32(oDsCheckResources.Tables[1].Rows[0]["FILTER_TASK_RES_SYSTEM"].ToString()) == 1)
                            || (oDsCheckResources.Tables[2].Rows.Count > 0 && oDsCheckResources.Tables[2].Rows[0]["FILTER_TASK_RES_AREA"].ToString().Length > 0 && Convert.ToInt32(oDsCheckResources.Tables[2].Rows[0]["FILTER_TASK_RES_AREA"].ToString()) == 1))
                            {
                                // Either flag equal to 1 is enough. Example:
                                // FILTER_TASK_RES_SYSTEM 0 and FILTER_TASK_RES_AREA 1 give
                                // iIsOwner 1.
                                iIsOwner = 1;
                            }
                        }
                    }
                    else if (iAreaCodeIdForDoc > 0)
                    {
                        // The document's own area ID, iAreaCodeIdForDoc, takes the area slot in
                        // the count query here.
                        oCheckResources[0] = "*, SELECT COUNT(LOGIN_NAME ) LOGIN_COUNT FROM DBO.GET_SYSTEM_AREA_RES( " + iOrderID.ToString() + ", " + iSystemId.ToString() + ", " + iAreaCodeIdForDoc.ToString() + ")";
                        oCheckResources[1] = "*, SELECT * FROM ORDER_AREA_RESOURCES WHERE ORD_AREA_ID = " + iAreaCodeIdForDoc.ToString() + " AND ORDER_ID = " + iOrderID.ToString();
                        ioOwnerType = oTools.GetData(oTools.Native, oCheckResources, ref oDsCheckResources, ref orderDuplicate);
                        if (ioOwnerType == -1)
                            return;
                        if (oDsCheckResources != null && oDsCheckResources.Tables.Count > 0 && oDsCheckResources.Tables[0].Rows.Count > 0)
                        {
                            // For the document's area, any row in ORDER_AREA_RESOURCES enables the
                            // area pool.
                            if (oDsCheckResources.Tables[1].Rows.Count > 0)
                            {
                                // The content of the area resource rows is not inspected, because
                                // their presence is the whole condition.
                                iIsOwner = 1;
                            }
                        }
                    }
                    
                    // Every branch returns TO rows as RESOURCE_TYPE 2 and CC rows as RESOURCE_TYPE
                    // 1 in one table. The CC rows carry the fixed criteria text and IS_CRITERIA 0.
                    if (iOrderID == -2 && sObjectType == "DOC" && iDocGenoKey > 0 && iIsOwner > 0)
                    {
                        // Runs only when the key is known. Example: iOrderID -2 with iDocGenoKey 0
                        // skips this branch and, with no system, area or document area, reaches
                        // the team-only query.
                        oStrQries[0] = "*, SELECT WF_TEAM_ID,STAGE_ID,STAGE_NAME,LOGIN_NAME,USER_NAME,SEQUENCE,SEND_MAIL,LOCK_SEQUENCE,'' CRITERIA,'' IS_CRITERIA, 'O' ROW_STATUS,2 as RESOURCE_TYPE FROM DBO.GET_RESOURCEPOOL_GENO_WITHOUT_PREV(" + iTeamID.ToString() + "," + iDocGenoKey.ToString() + ", " + iObjectID.ToString() + ",  N'" + sObjectType + "')" +
                        ' ' + "UNION " +
                        ' ' + " SELECT WF_TEAM_ID,STAGE_ID,STAGE_NAME,LOGIN_NAME,USER_NAME,'' SEQUENCE,'' SEND_MAIL,'' LOCK_SEQUENCE,'Do not block progress and closure' AS CRITERIA,0 AS IS_CRITERIA,'O' ROW_STATUS,1 as RESOURCE_TYPE FROM DBO.GET_RESOURCEPOOL_GENO_CC( " + iTeamID.ToString() + "," + iDocGenoKey.ToString() + ", " + iObjectID.ToString() + ",  N'" + sObjectType + "')" +
                        ' ' + " ";
                    }
                    else if ((iSystemId > 0 || iAreaCodeId > 0) && iIsOwner > 0)
                    {
                        // The TO and CC functions receive the same arguments, so both halves of
                        // the UNION describe the same system/area scope.
                        oStrQries[0] = "*,SELECT WF_TEAM_ID,STAGE_ID,STAGE_NAME,LOGIN_NAME,USER_NAME,SEQUENCE,SEND_MAIL,LOCK_SEQUENCE,'' CRITERIA,'' IS_CRITERIA, 'O' ROW_STATUS,2 as RESOURCE_TYPE FROM DBO.GET_RESOURCEPOOL_SYSTEM_AREA_WITHOUT_PREV( " + iTeamID.ToString() + ", " + iOrderID.ToString() + ", " + iSystemId.ToString() + ", " + iAreaCodeId.ToString() + ", " + iObjectID.ToString() + ",  N'" + sObjectType + "')" +
                            ' ' + "UNION " +
                            ' ' + " SELECT WF_TEAM_ID,STAGE_ID,STAGE_NAME,LOGIN_NAME,USER_NAME,'' SEQUENCE,'' SEND_MAIL,'' LOCK_SEQUENCE,'Do not block progress and closure' AS CRITERIA,0 AS IS_CRITERIA,'O' ROW_STATUS,1 as RESOURCE_TYPE FROM DBO.GET_RESOURCEPOOL_SYSTEM_AREA_CC(  " + iTeamID.ToString() + ", " + iOrderID.ToString() + ", " + iSystemId.ToString() + ", " + iAreaCodeId.ToString() + ", " + iObjectID.ToString() + ",  N'" + sObjectType + "')";
                    }
                    else if (iAreaCodeIdForDoc > 0 && iIsOwner > 0)
                    {
                        // Same functions as the system/area branch, with the document's area ID in
                        // place of iAreaCodeId.
                        oStrQries[0] = "*,SELECT WF_TEAM_ID,STAGE_ID,STAGE_NAME,LOGIN_NAME,USER_NAME,SEQUENCE,SEND_MAIL,LOCK_SEQUENCE,'' CRITERIA,'' IS_CRITERIA, 'O' ROW_STATUS,2 as RESOURCE_TYPE FROM DBO.GET_RESOURCEPOOL_SYSTEM_AREA_WITHOUT_PREV( " + iTeamID.ToString() + ", " + iOrderID.ToString() + ", " + iSystemId.ToString() + ", " + iAreaCodeIdForDoc.ToString() + ", " + iObjectID.ToString() + ",  N'" + sObjectType + "')" +
                            ' ' + "UNION " +
                            ' ' + " SELECT WF_TEAM_ID,STAGE_ID,STAGE_NAME,LOGIN_NAME,USER_NAME,'' SEQUENCE,'' SEND_MAIL,'' LOCK_SEQUENCE,'Do not block progress and closure' AS CRITERIA,0 AS IS_CRITERIA,'O' ROW_STATUS,1 as RESOURCE_TYPE FROM DBO.GET_RESOURCEPOOL_SYSTEM_AREA_CC(  " + iTeamID.ToString() + ", " + iOrderID.ToString() + ", " + iSystemId.ToString() + ", " + iAreaCodeIdForDoc.ToString() + ", " + iObjectID.ToString() + ",  N'" + sObjectType + "')";
                    }
                    else if (iOrderID > 0 && iDocGenoKey > 0)
                    {
                        // Both arms build the same query, so iDocID does not change the result.
                        if (iDocID > 0)
                        {
                            oStrQries[0] = "*, SELECT WF_TEAM_ID,STAGE_ID,STAGE_NAME,LOGIN_NAME,USER_NAME,SEQUENCE,SEND_MAIL,LOCK_SEQUENCE,'' CRITERIA,'' IS_CRITERIA,'O' ROW_STATUS,2 as RESOURCE_TYPE FROM DBO.GET_RESOURCEPOOL_ORDER_WITHOUT_PREV_OVERLOAD( " + iTeamID.ToString() + "," + iOrderID.ToString() + ", " + iObjectID.ToString() + ",  N'" + sObjectType + "'," + iDocGenoKey.ToString() + ") " +
                            ' ' + "UNION " +
                            ' ' + "SELECT WF_TEAM_ID,STAGE_ID,STAGE_NAME,LOGIN_NAME,USER_NAME,'' SEQUENCE,'' SEND_MAIL,'' LOCK_SEQUENCE,'Do not block progress and closure' AS CRITERIA,0 AS IS_CRITERIA,'O' ROW_STATUS,1 as RESOURCE_TYPE FROM DBO.GET_RESOURCEPOOL_ORDER_CC(" + iTeamID.ToString() + "," + iOrderID.ToString() + ", " + iObjectID.ToString() + ",  N'" + sObjectType + "')";
                        }
                        else
                        {
                            oStrQries[0] = "*, SELECT WF_TEAM_ID,STAGE_ID,STAGE_NAME,LOGIN_NAME,USER_NAME,SEQUENCE,SEND_MAIL,LOCK_SEQUENCE,'' CRITERIA,'' IS_CRITERIA,'O' ROW_STATUS,2 as RESOURCE_TYPE FROM DBO.GET_RESOURCEPOOL_ORDER_WITHOUT_PREV_OVERLOAD(  " + iTeamID.ToString() + "," + iOrderID.ToString() + ", " + iObjectID.ToString() + ",  N'" + sObjectType + "'," + iDocGenoKey.ToString() + ") " +
                            ' ' + "UNION " +
                            ' ' + "SELECT WF_TEAM_ID,STAGE_ID,STAGE_NAME,LOGIN_NAME,USER_NAME,'' SEQUENCE,'' SEND_MAIL,'' LOCK_SEQUENCE,'Do not block progress and closure' AS CRITERIA,0 AS IS_CRITERIA,'O' ROW_STATUS,1 as RESOURCE_TYPE FROM DBO.GET_RESOURCEPOOL_ORDER_CC(" + iTeamID.ToString() + "," + iOrderID.ToString() + ", " + iObjectID.ToString() + ",  N'" + sObjectType + "')";
                        }
                    }
                    else if (iOrderID > 0)
                    {
                        // Order-level pool without a document key, for example a document whose
                        // rows share an order but not a GENO_KEY.
                        oStrQries[0] = "*, SELECT WF_TEAM_ID,STAGE_ID,STAGE_NAME,LOGIN_NAME,USER_NAME,SEQUENCE,SEND_MAIL,LOCK_SEQUENCE,'' CRITERIA,'' IS_CRITERIA, 'O' ROW_STATUS,2 as RESOURCE_TYPE FROM DBO.GET_RESOURCEPOOL_ORDER_WITHOUT_PREV(  " + iTeamID.ToString() + "," + iOrderID.ToString() + ", " + iObjectID.ToString() + ",  N'" + sObjectType + "') " +
                        ' ' + "UNION " +
                        ' ' + " SELECT WF_TEAM_ID,STAGE_ID,STAGE_NAME,LOGIN_NAME,USER_NAME,'' SEQUENCE,'' SEND_MAIL,'' LOCK_SEQUENCE,'Do not block progress and closure' AS CRITERIA,0 AS IS_CRITERIA,'O' ROW_STATUS,1 as RESOURCE_TYPE FROM DBO.GET_RESOURCEPOOL_ORDER_CC(" + iTeamID.ToString() + "," + iOrderID.ToString() + ", " + iObjectID.ToString() + ",  N'" + sObjectType + "')";
                    }
                    else
                    {
                        // Team-only fallback: direct and group resources for TO and CC, plus one
                        // empty-login row for every stage without any enabled TO user, or without
                        // any enabled CC user. Those empty rows let a first stage be taken by the
                        // initiator below.
                        oStrQries[0] = "*,SELECT  TRD.WF_TEAM_ID,TRD.STAGE_ID,TSD.STAGE_NAME,ISNULL(TRD.LOGIN_NAME,'') LOGIN_NAME,UM.USER_NAME, TRD.SEQUENCE, TRD.SEND_MAIL,ISNULL(TRD.LOCK_SEQUENCE,0) AS LOCK_SEQUENCE, 'O' ROW_STATUS  ,2 as RESOURCE_TYPE "
                            + ' ' + "FROM WF_TEAM_RES_DET TRD "
                            + ' ' + " INNER JOIN WF_TEAM_STAGE_DET TSD on TSD.stage_id = TRD.stage_id "
                            + ' ' + " and TSD.wf_team_id = TRD.wf_team_id "
                            + ' ' + " INNER JOIN USER_MSTR UM on UM.login_name = TRD.login_name "
                            + ' ' + " where TRD.wf_team_id = " + iTeamID.ToString() + " AND USERDISABLED = 0 "
                            + ' ' + " UNION "
                            + ' ' + " Select TRG.WF_TEAM_ID,TRG.STAGE_ID,stage_name,ISNULL(UIG.LOGIN_NAME,'') LOGIN_NAME, UM.USER_NAME, TRG.SEQUENCE, TRG.SEND_MAIL,ISNULL(TRG.LOCK_SEQUENCE,0) AS LOCK_SEQUENCE, 'O' ROW_STATUS ,2 as RESOURCE_TYPE "
                            + ' ' + " from WF_TEAM_STAGE_RES_GROUP TRG join USERS_IN_GROUP UIG on "
                            + ' ' + " TRG.GROUP_CODE = UIG.GROUP_CODE "
                            + ' ' + " INNER join WF_TEAM_STAGE_DET TSD on TSD.stage_id = TRG.stage_id "
                            + ' ' + " and TSD.wf_team_id = TRG.wf_team_id "
                            + ' ' + " INNER join user_mstr UM on UM.login_name = UIG.login_name "
                            + ' ' + " where TRG.wf_team_id = " + iTeamID.ToString() + " AND USERDISABLED = 0 "
                            + ' ' + " UNION "
                            + ' ' + " SELECT TRD.WF_TEAM_ID,TRD.STAGE_ID,TSD.STAGE_NAME,ISNULL(TRD.LOGIN_NAME,'') LOGIN_NAME,UM.USER_NAME,'' SEQUENCE, '' SEND_MAIL,'' LOCK_SEQUENCE,'O' ROW_STATUS,1 as RESOURCE_TYPE "
                            + ' ' + "FROM WF_TEAM_CC_RES_DET TRD "
                            + ' ' + " INNER JOIN WF_TEAM_STAGE_DET TSD on TSD.stage_id = TRD.stage_id "
                            + ' ' + " and TSD.wf_team_id = TRD.wf_team_id "
                            + ' ' + " INNER JOIN USER_MSTR UM on UM.login_name = TRD.login_name "
                            + ' ' + " where TRD.wf_team_id =" + iTeamID.ToString() + "and UM.USERDISABLED = 0 "
                            + ' ' + " UNION "
                            + ' ' + " Select TRG.WF_TEAM_ID,TRG.STAGE_ID,STAGE_NAME,ISNULL(UIG.LOGIN_NAME,'') LOGIN_NAME, UM.USER_NAME,'' SEQUENCE, '' SEND_MAIL,'' LOCK_SEQUENCE,'O' ROW_STATUS ,1 as RESOURCE_TYPE "
                            + ' ' + " from WF_TEAM_STAGE_CC_RES_GROUP TRG join USERS_IN_GROUP UIG on "
                            + ' ' + " TRG.GROUP_CODE = UIG.GROUP_CODE "
                            + ' ' + " INNER join WF_TEAM_STAGE_DET TSD on TSD.stage_id = TRG.stage_id "
                            + ' ' + " and TSD.wf_team_id = TRG.wf_team_id "
                            + ' ' + " INNER join user_mstr UM on UM.login_name = UIG.login_name "
                            + ' ' + " where TRG.wf_team_id =" + iTeamID.ToString() + "and UM.USERDISABLED = 0 "
                            + ' ' + " UNION "
                            + ' ' + " SELECT  WF_TEAM_STAGE_DET.WF_TEAM_ID, STAGE_ID,stage_name,'' as LOGIN_NAME, '' USER_NAME,  NULL SEQUENCE, 0 SEND_MAIL,0 LOCK_SEQUENCE, 'O' ROW_STATUS,2 RESOURCE_TYPE "
                            + ' ' + " FROM WF_TEAM_STAGE_DET where WF_TEAM_STAGE_DET.wf_team_id = " + iTeamID.ToString() + " and stage_id not in("
                            + ' ' + " SELECT  distinct STAGE_ID "
                            + ' ' + "FROM WF_TEAM_RES_DET WTR"
                            + ' ' + " INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = WTR.LOGIN_NAME "
                            + ' ' + " where WTR.wf_team_id = " + iTeamID.ToString() + " AND USERDISABLED = 0 "
                            + ' ' + " UNION "
                            + ' ' + " select distinct STAGE_ID "
                            + ' ' + " from WF_TEAM_STAGE_RES_GROUP TRG "
                            + ' ' + " inner join USERS_IN_GROUP UIG on TRG.GROUP_CODE = UIG.GROUP_CODE INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = UIG.LOGIN_NAME "
                            + ' ' + " where UM.USERDISABLED =0 AND TRG.wf_team_id = " + iTeamID.ToString() + ") "
                            + ' ' + " UNION "
                            + ' ' + " SELECT  WF_TEAM_STAGE_DET.WF_TEAM_ID, STAGE_ID,stage_name,'' as LOGIN_NAME, '' USER_NAME,  NULL SEQUENCE, 0 SEND_MAIL,0 LOCK_SEQUENCE, 'O' ROW_STATUS,2 RESOURCE_TYPE "
                            + ' ' + " FROM WF_TEAM_STAGE_DET where WF_TEAM_STAGE_DET.wf_team_id = " + iTeamID.ToString() + " and stage_id not in("
                            + ' ' + " SELECT  distinct STAGE_ID "
                            + ' ' + "FROM WF_TEAM_CC_RES_DET WTR"
                            + ' ' + " INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = WTR.LOGIN_NAME "
                            + ' ' + " where WTR.wf_team_id = " + iTeamID.ToString() + " AND USERDISABLED = 0 "
                            + ' ' + " UNION "
                            + ' ' + " select distinct STAGE_ID "
                            + ' ' + " from WF_TEAM_STAGE_CC_RES_GROUP TRG "
                            + ' ' + " inner join USERS_IN_GROUP UIG on TRG.GROUP_CODE = UIG.GROUP_CODE INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME = UIG.LOGIN_NAME "
                            + ' ' + " where UM.USERDISABLED =0 AND TRG.wf_team_id = " + iTeamID.ToString() + ")";

                    }

                    // The result replaces oDsPreUsersGroups, so TO and CC rows both arrive in
                    // table 0 and are told apart by RESOURCE_TYPE.
                    ioOwnerType = oTools.GetData(oTools.Native, oStrQries, ref oDsPreUsersGroups, ref orderDuplicate);
                    // Stops when the query failed or returned no tables. An empty first table
                    // continues.
                    if (!(ioOwnerType != -1 && oDsPreUsersGroups != null) || oDsPreUsersGroups.Tables.Count == 0)
                        return;
                }

                // Runs on every path, including a pool that came from the service, so reply users
                // join whichever pool was loaded.
                if (oDtReplyUser != null && oDtReplyUser.Rows.Count > 0 && oDsPreUsersGroups != null && oDsPreUsersGroups.Tables.Count > 0)
                {
                    DataRow[] drResource = null;
                    DataRow drRow = null;
                    DataRow drNew = null;
                    // Reply users missing from the current stage are added as TO resources. They
                    // copy the team, name, sequence, mail and lock settings from an existing row
                    // of that stage. A reply user is skipped when iStageID has no rows to copy
                    // from.
                    if (iStageID > 0)
                    {
                        for (int i = 0; i < oDtReplyUser.Rows.Count; i++)
                        {
                            drRow = oDtReplyUser.Rows[i];
                            // The login is passed through oTools.CompileSQL before it is placed
                            // inside the quoted filter text.
                            drResource = oDsPreUsersGroups.Tables[0].Select("STAGE_ID =" + iStageID.ToString() + " AND LOGIN_NAME = '" + oTools.CompileSQL(drRow["LOGIN_NAME"].ToString()) + "'");
                            if (drResource.Length == 0)
                            {
                                // Any row of the stage serves as the template. The first match
                                // supplies the stage-wide settings.
                                drResource = oDsPreUsersGroups.Tables[0].Select("STAGE_ID =" + iStageID.ToString() + " ");
                                if (drResource.Length == 0)
                                    continue;
                                drNew = oDsPreUsersGroups.Tables[0].NewRow();
                                drNew["WF_TEAM_ID"] = drResource[0]["WF_TEAM_ID"];
                                drNew["STAGE_ID"] = iStageID;
                                drNew["STAGE_NAME"] = drResource[0]["STAGE_NAME"];
                                drNew["LOGIN_NAME"] = drRow["LOGIN_NAME"];
                                drNew["USER_NAME"] = drRow["USER_NAME"];
                                drNew["SEQUENCE"] = drResource[0]["SEQUENCE"];
                                // Added reply users are always TO recipients, because the TO list
                                // below keeps only type 2.
                                drNew["RESOURCE_TYPE"] = 2;
                                drNew["SEND_MAIL"] = drResource[0]["SEND_MAIL"];
                                drNew["LOCK_SEQUENCE"] = drResource[0]["LOCK_SEQUENCE"];
                                // The template's ROW_STATUS is copied, so a reply user counts as
                                // the same kind of row as the existing stage users.
                                drNew["ROW_STATUS"] = drResource[0]["ROW_STATUS"];
                                oDsPreUsersGroups.Tables[0].Rows.Add(drNew);
                            }
                        }
                        // Commits the added rows before the table is sorted, cleared and rebuilt
                        // below.
                        oDsPreUsersGroups.Tables[0].AcceptChanges();
                    }
                }

                // orderNumber and wfTeamId hold the LOGIN_NAME and STAGE_ID of the last emitted
                // row. Their starting values, empty and 0, make sure the first group is emitted.
                string orderNumber = string.Empty;
                int wfTeamId = 0;
                int sFlagIsOwner = -1;
                // Clone copies only the schema, so dtTempTable starts empty and receives one row
                // per group.
                DataTable dtTempTable = oDsPreUsersGroups.Tables[0].Clone();
                //Order By to Get only lower Sequence Records Per User
                oDsPreUsersGroups.Tables[0].DefaultView.Sort = "LOGIN_NAME ASC,STAGE_ID ASC,RESOURCE_TYPE DESC ";
                
                // The table is rewritten in sorted order: ToTable materialises the sorted view,
                // and Clear plus Merge puts the rows back so that Rows[i] follows the sort.
                // Example: (bob,2,2), (amy,2,1), (amy,2,2) become amy type 2, amy type 1, bob type
                // 2.
                DataTable dtSorted = new DataTable();
                dtSorted = oDsPreUsersGroups.Tables[0].DefaultView.ToTable();
                oDsPreUsersGroups.Tables[0].Clear();
                oDsPreUsersGroups.Tables[0].Merge(dtSorted);

                // Trace: amy/stage 2/type 2 twice and amy/stage 2/type 1 once. Row 0 emits the
                // type-2 group, row 1 matches the previous login, stage and type and is skipped,
                // and row 2 emits the type-1 group.
                for (int i = 0; i < oDsPreUsersGroups.Tables[0].Rows.Count; i++)
                {
                    if (oDsPreUsersGroups.Tables[0].Rows[i]["LOGIN_NAME"] == DBNull.Value)
                        oDsPreUsersGroups.Tables[0].Rows[i]["LOGIN_NAME"] = string.Empty;

                    // Finds every row for this user, stage and resource type. After the sort,
                    // drRows[0] is the first of that group. A group is emitted only when login,
                    // stage or type differs from the previous emitted row, so each (LOGIN_NAME,
                    // STAGE_ID, RESOURCE_TYPE) is imported once. Rows with a null login were set
                    // to empty above, which keeps the CompileSQL filter valid.
                    DataRow[] drRows = oDsPreUsersGroups.Tables[0].Select("LOGIN_NAME='" + oTools.CompileSQL(oDsPreUsersGroups.Tables[0].Rows[i]["LOGIN_NAME"].ToString()) + "'AND STAGE_ID=" + Convert.ToInt32(oDsPreUsersGroups.Tables[0].Rows[i]["STAGE_ID"].ToString()) + " AND RESOURCE_TYPE = " + Convert.ToInt32(oDsPreUsersGroups.Tables[0].Rows[i]["RESOURCE_TYPE"].ToString()));
                    // sFlagIsOwner holds the resource type of the previous emitted row, so this
                    // comparison skips the later rows of an already emitted group.
                    if ((orderNumber != drRows[0]["LOGIN_NAME"].ToString().Trim() || wfTeamId != Convert.ToInt32(drRows[0]["STAGE_ID"].ToString())) || (sFlagIsOwner != Convert.ToInt32(drRows[0]["RESOURCE_TYPE"].ToString())))
                    {
                        // Records the emitted group, so that its remaining rows, which follow
                        // directly after the sort, fail the comparison above.
                        orderNumber = drRows[0]["LOGIN_NAME"].ToString();
                        wfTeamId = Convert.ToInt32(drRows[0]["STAGE_ID"].ToString());
                        sFlagIsOwner = Convert.ToInt32(drRows[0]["RESOURCE_TYPE"].ToString());
                        if (drRows.Length > 1)
                        {
                            // When a user appears more than once, the kept row gets the lowest
                            // SEQUENCE among that user's rows in the kept row's stage.
                            // Example: sequences 3 and 1 give 1.
                            drRows[0]["SEQUENCE"] = oDsPreUsersGroups.Tables[0].Compute("MIN(SEQUENCE)", "LOGIN_NAME='" + oTools.CompileSQL(orderNumber) + "'AND STAGE_ID=" + wfTeamId.ToString());
                        }
                        // ImportRow carries the row's values, including any SEQUENCE just replaced
                        // by the minimum, into the result table.
                        dtTempTable.ImportRow(drRows[0]);
                        dtTempTable.AcceptChanges();
                    }
                }
                // With iAddResFirstStage set, the stage of the first sorted row is used. If the
                // current login is not yet a recipient, the first empty-login placeholder in that
                // stage is claimed by the current user as a TO resource.
                if (iAddResFirstStage == 1)
                {
                    // Empty logins sort before named ones. When a placeholder exists, row 0 and
                    // therefore iStageId belong to a placeholder's stage.
                    int iStageId = 0;
                    if (dtTempTable != null && dtTempTable.Rows.Count > 0 && oDsPreUsersGroups != null && oDsPreUsersGroups.Tables.Count > 0 && oDsPreUsersGroups.Tables[0].Rows.Count > 0)
                    {
                        int.TryParse(oDsPreUsersGroups.Tables[0].Rows[0]["STAGE_ID"].ToString(), out iStageId);
                        
                        DataRow[] drAbandon = dtTempTable.Select("STAGE_ID = " + iStageId.ToString() + "AND (LOGIN_NAME = '' OR  LOGIN_NAME is null) ");
                        // This membership test covers every stage and both resource types, not
                        // just the stage found above.
                        DataRow[] drLoginName = dtTempTable.Select("LOGIN_NAME = '" + oTools.CompileSQL(oTools.LoginName) + "'");
                        if (drLoginName.Length < 1)
                        {
                            if (drAbandon != null && drAbandon.Length != 0)
                            {
                                // The placeholder row is changed in place inside dtTempTable, so
                                // the change is carried into table 0 by the merge below.
                                drAbandon[0]["LOGIN_NAME"] = oTools.LoginName;
                                drAbandon[0]["USER_NAME"] = oTools.UserName;
                                drAbandon[0]["RESOURCE_TYPE"] = 2;
                            }
                        }
                    }
                }
                // The de-duplicated rows replace table 0. Merge without a primary key appends
                // them.
                oDsPreUsersGroups.Tables[0].Clear();
                // Merge brings back the de-duplicated rows, including any placeholder the current
                // user claimed.
                oDsPreUsersGroups.Tables[0].Merge(dtTempTable);

                // TO list: only named type-2 rows of the current stage. The view filter stays set
                // on table 0.
                oDsPreUsersGroups.Tables[0].DefaultView.RowFilter = "STAGE_ID = " + iStageID.ToString() + "AND LOGIN_NAME <>'' AND RESOURCE_TYPE=2";
                // ToTable produces an independent table of the filtered rows, so later edits to it
                // do not touch table 0.
                oDtPreTOUsers = oDsPreUsersGroups.Tables[0].DefaultView.ToTable();
                oDtPreTOUsers.AcceptChanges();
                xtlResource.RootValue = null;
                if (iAddResFirstStage == 1)
                    GetInitiatorASFirstStageUser(ref oDtPreTOUsers,ref orderDuplicate);
                // The tree binds to the table's own default view, not to the filtered view of
                // table 0.
                xtlResource.DataSource = oDtPreTOUsers.DefaultView;

                // AppendUsers receives a fresh copy of the TO rows together with the text box that
                // shows them.
                ioOwnerType = AppendUsers(oDtPreTOUsers.DefaultView.ToTable(), txtPWFStageUsers, ref orderDuplicate);


                //For CC only
                DataTable dtTempCC = new DataTable();
                // CC rows come from table 1 when it has any. Otherwise they come from table 0,
                // where the SQL fallbacks place them as type 1.
                if (oDsPreUsersGroups.Tables[1].Rows.Count == 0)
                {
                    // Table 1 is empty when the service returned no CC rows or when the empty
                    // placeholder table was added. In those cases the CC rows carried as type 1 in
                    // table 0 are used.
                    dtTempCC = oDsPreUsersGroups.Tables[0].Copy();
                }
                else
                {
                    dtTempCC = oDsPreUsersGroups.Tables[1].Copy();
                }
                // Same stage and named-login rule as the TO list, but it keeps type 1.
                dtTempCC.DefaultView.RowFilter = "STAGE_ID = " + iStageID.ToString() + "AND LOGIN_NAME <>'' AND RESOURCE_TYPE=1";
                // Only the rows the filter lets through are copied into oDtPreCCUsers.
                oDtPreCCUsers = dtTempCC.DefaultView.ToTable();
                xtlCCRes.RootValue = null;
                // The copy is already filtered, so the filter is cleared before binding the tree.
                oDtPreCCUsers.DefaultView.RowFilter = null;
                oDtPreCCUsers.AcceptChanges();
                xtlCCRes.DataSource = oDtPreCCUsers.DefaultView;
                // The CC text box is filled from a copy of the bound rows, in the same way as the
                // TO list.
                ioOwnerType = AppendUsers(oDtPreCCUsers.DefaultView.ToTable(), txtPWFCcUsers, ref orderDuplicate);

            }
            catch (ApplicationException appex)
            {
                // An ApplicationException is shown as a warning and is not logged.
                MessageBox.Show(appex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception exp)
            {
                // Any other failure, including the service error thrown above, is shown first and
                // then logged.
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Logging failures are swallowed so the form stays open.
                try
                {
                    // The log entry records the full exception text, its message, this method's
                    // name and the form's name.
                    oTools.ErrorLog(exp.ToString(), exp.Message, "ShowWorkflowStageUsers", this.Name, "Documents");
                }

                catch
                {
                }
            }
            finally
            {

            }
        }
	}
}
