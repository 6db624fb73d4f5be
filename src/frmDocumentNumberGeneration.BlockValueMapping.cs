/*
 * Builds and maintains a two-column FIELD_NAME/VALUE table in oDsMapFields that collects the
 * values used for document numbering. The values come from the input DataSet given to the
 * constructor, form text boxes, the login name, task fields and two database lookups.
 * GetUniqueMapVal is the shared helper: it reports a column's value only when every input row
 * agrees, so a multi-row input with mixed values yields an empty string. GetOrderNo and
 * GetSystemCode use it to fill the sOrderNo and sGroupCode fields, substituting "-2" when no
 * single value exists, and MapBlockValues reads those fields, so they need to run before it.
 * MapBlockValues upserts each entry by primary-key lookup, commits every change with
 * AcceptChanges, and returns 1 on success or -1 after showing the exception message.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraEditors;
using System.Diagnostics;
using System.Timers;
using Nodes = DevExpress.XtraTreeList.Nodes;
using WSecurity;
using DevExpress.XtraTreeList;
using DevExpress.XtraNavBar;
using WMsg;




namespace Document
{
	public partial class frmDocumentNumberGeneration : System.Windows.Forms.Form
	{
        private CSecurity oCsecurity = null;                
        private bool IsAdminUser = false;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// When set to 1, MapBlockValues also writes AREA_CODE, SYSTEM_CODE, ORGIN_NAME_CODE and
        /// LEAF_LEVEL from the matching string fields; any other value skips that step.
        /// </summary>
        public int iTaskOptions = 0;
        public bool bIsFromDefaultproperties = false;
        public int iTabOrderforTask = 0;
        public int iGenoKey = -1;
        public bool cacheOptions = false;
        /// <summary>
        /// Field/value table filled by MapBlockValues; being public, it can be preset or read from
        /// outside the form. A preset table must already have FIELD_NAME as its primary key,
        /// because every upsert relies on Rows.Find, which throws without one.
        /// </summary>
        public DataSet oDsMapFields = new DataSet();
        public bool bFromDocProps = false;
        public bool bHasProjectType = false;
        public bool bFromProjectType = false;
        private int iProject_id = -2;
        private int iCorrespondence = 0;
        private bool bTaskDocNoCreated = false;
        private bool bTaskClientDocNoCreated = false;
        private bool bTaskVenderDocNoCreated = false;
        private bool bCalledFromProject = false;

        /// <summary>
        /// Order number taken from the input by GetOrderNo; holds "-2" when the input rows lack one
        /// common PROJECT_NO, and MapBlockValues then leaves a newly created PROJ_NO value unset.
        /// </summary>
        private string sOrderNo = string.Empty;
        /// <summary>
        /// Locals of the same name in MapBlockValues and GetOrderNo hide this field inside those
        /// methods.
        /// </summary>
        private string sErr = string.Empty;
        /// <summary>
        /// sAreaCode, sOriginNameCode and sDocLeafLevel are read only in the iTaskOptions == 1
        /// branch of MapBlockValues, where an empty string means the entry is left as it is.
        /// </summary>
        private string sAreaCode = string.Empty;
        /// <summary>
        /// System code from GetSystemCode, "-2" when no common value exists; MapBlockValues skips
        /// that marker only when creating a new SYSTEM_CODE row, not in the task branch.
        /// </summary>
        private string sGroupCode = string.Empty;
        private string sOriginNameCode = string.Empty;
        private string sDocLeafLevel = string.Empty;
        /// <summary>
        /// Copied into CORRESPONDENCE_TYPE on every MapBlockValues call, even when empty.
        /// </summary>
        private string sCoresType = string.Empty;
        /// <summary>
        /// Shared result slot set by GetOrderNo and GetSystemCode; each call overwrites it, so
        /// their return values are the reliable result.
        /// </summary>
        private int iRet = 0;
        
		/// <summary>
		/// Keeps the caller's Tools and input DataSet; the input's first table is the source for
		/// every GetUniqueMapVal lookup.
		/// </summary>
		public frmDocumentNumberGeneration(ref Shared.Tools roTools, ref DataSet roDs)
		{
			InitializeComponent();
            oTools = roTools;
            oDsInput = roDs;
		}

        /// <summary>
        /// With calledFromProject true, the tbDocNumber page is removed from the tab control; this
        /// must follow InitializeComponent, which is where the page is created and added.
        /// </summary>
        public frmDocumentNumberGeneration(ref Shared.Tools roTools, ref DataSet roDs, bool calledFromProject)
        {
            InitializeComponent();
            oTools = roTools;
            oDsInput = roDs;
            bCalledFromProject = calledFromProject;
            if (bCalledFromProject)
            {
                tbDocumentNumber.TabPages.Remove(tbDocNumber);
            }
        }
        #region Mapping Block Values
		/// <summary>
		/// Upserts each mapped field in a fixed order, so later steps override earlier ones: a
		/// LEAF_LEVEL from the genealogy lookup is replaced by sDocLeafLevel when iTaskOptions is 1
		/// and that field is non-empty. Returns 1 when all steps finish and -1 if an exception
		/// escapes, after showing its message; failures inside the leaf-level block are only logged
		/// and do not stop the rest.
		/// </summary>
		private int MapBlockValues()
		{
			int iReturn = -1;

			string[] sSQL = new string[1];
            DataSet oDs = new DataSet();
            string sErr = string.Empty;

            //For Getting Leaf Level
            string[] sSearchSQL = new string[1];   
            DataSet MySearchDS = new DataSet();
            string sMySearchErr= string.Empty;
            // Index into sSearchSQL; it stays 0, so the single-slot array holds exactly one
            // statement.
            int irunning = 0;
            string sOriginCode = string.Empty;
           
			try
			{                
                #region Field & Value

                DataRow newRow, MatchRow;


                // Creates the table on first use, keyed on FIELD_NAME so Rows.Find can locate
                // entries and a second row with the same name is rejected by the key constraint.
                if (oDsMapFields == null || oDsMapFields.Tables.Count == 0)
                {
                    System.Data.DataTable dt = new DataTable();
                    oDsMapFields.Tables.Add(dt);
                    oDsMapFields.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                    oDsMapFields.Tables[0].Columns.Add("VALUE", typeof(string));
                    oDsMapFields.AcceptChanges();
                    oDsMapFields.Tables[0].PrimaryKey = new DataColumn[] { oDsMapFields.Tables[0].Columns["FIELD_NAME"] };
                    oDsMapFields.AcceptChanges();
                }


                newRow = null;                
                MatchRow = null;
                //Order Number
                MatchRow = oDsMapFields.Tables[0].Rows.Find("PROJ_NO");
                if (MatchRow != null)
                {
                    MatchRow["VALUE"] = txtOrderID.Text.ToString().Trim();
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    newRow = oDsMapFields.Tables[0].NewRow();
                    newRow["FIELD_NAME"] = "PROJ_NO";
                    if (sOrderNo.Length > 0 && sOrderNo != "-2")
                        newRow["VALUE"] = sOrderNo;
                    oDsMapFields.Tables[0].Rows.Add(newRow);
                    oDsMapFields.AcceptChanges();
                }

                MatchRow = null;
                string sSheetNo = string.Empty;
                // SHEET_NO priority: a non-empty text box, then a sheet number shared by every
                // input row, else an empty string. For example, a blank box with input rows
                // "S1","S1" gives "S1", while rows "S1","S2" give "".
                GetUniqueMapVal("SHEET_NO", ref sSheetNo);
                MatchRow = oDsMapFields.Tables[0].Rows.Find("SHEET_NO");
                if (MatchRow != null)
                {
                    if (txtSheetNo != null && txtSheetNo.Text.Trim().Length > 0)
                        MatchRow["VALUE"] = txtSheetNo.Text.ToString();
                    else if (sSheetNo.Length > 0)
                    {
                        MatchRow["VALUE"] = sSheetNo;
                    }
                    else
                    {
                        MatchRow["VALUE"] = "";
                    }
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    newRow = oDsMapFields.Tables[0].NewRow();
                    newRow["FIELD_NAME"] = "SHEET_NO";
                    if (txtSheetNo != null && txtSheetNo.Text.Trim().Length > 0)
                        newRow["VALUE"] = txtSheetNo.Text.ToString();
                    else if (sSheetNo.Length > 0)
                    {
                        newRow["VALUE"] = sSheetNo;
                    }
                    else
                    {
                        newRow["VALUE"] = "";
                    }
                    oDsMapFields.Tables[0].Rows.Add(newRow);
                    oDsMapFields.AcceptChanges();
                }

                //Group Code
                MatchRow = oDsMapFields.Tables[0].Rows.Find("SYSTEM_CODE");
                if (MatchRow != null)
                {
                }
                else
                {
                    newRow = oDsMapFields.Tables[0].NewRow();
                    newRow["FIELD_NAME"] = "SYSTEM_CODE";
                    if (sGroupCode.Length > 0 && sGroupCode != "-2")
                        newRow["VALUE"] = sGroupCode;
                    oDsMapFields.Tables[0].Rows.Add(newRow);
                    oDsMapFields.AcceptChanges();
                }

                //Origin Name Code 
                MatchRow = null;
                string sOriginName = string.Empty;
                // DOC_ORIGIN is rewritten on every call and becomes empty when the input rows
                // disagree.
                GetUniqueMapVal("DOC_ORIGIN", ref sOriginName);
                MatchRow = oDsMapFields.Tables[0].Rows.Find("DOC_ORIGIN");
                if (MatchRow != null)
                {
                    MatchRow["VALUE"] = sOriginName;
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    newRow = oDsMapFields.Tables[0].NewRow();
                    newRow["FIELD_NAME"] = "DOC_ORIGIN";
                    newRow["VALUE"] = sOriginName;
                    oDsMapFields.Tables[0].Rows.Add(newRow);
                    oDsMapFields.AcceptChanges();
                } 
			    
                //Login Name
                MatchRow = null;
                // Login name is refreshed on every call from the shared Tools instance.
                MatchRow = oDsMapFields.Tables[0].Rows.Find("LOGIN_NAME");
                if (MatchRow != null)
                {
                    MatchRow["VALUE"] = oTools.LoginName.ToString();
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    newRow = oDsMapFields.Tables[0].NewRow();
                    newRow["FIELD_NAME"] = "LOGIN_NAME";
                    newRow["VALUE"] = oTools.LoginName.ToString();
                    oDsMapFields.Tables[0].Rows.Add(newRow);
                    oDsMapFields.AcceptChanges();
                }
        
                #region get leaf level

                // The leaf-level lookup has its own try so that a query or parsing failure is
                // logged through ErrorLog and the remaining fields are still mapped.
                try
                { 
                    string sGenealogyId=string.Empty ;
                    // The id is used only when all input rows share it; the number is then parsed
                    // from the first input row, and a non-numeric or non-positive value skips the
                    // query.
                    GetUniqueMapVal("DOCUMENT_GENEALOGYID", ref sGenealogyId);              
                    if (sGenealogyId.Trim().Length > 0)
                    {                     
                        int iGenealogyId = 0;
                        if (oDsInput.Tables[0].Columns.Contains("DOCUMENT_GENEALOGYID"))
                            int.TryParse(oDsInput.Tables[0].Rows[0]["DOCUMENT_GENEALOGYID"].ToString(), out iGenealogyId);

                        if (iGenealogyId > 0)
                        {

                            // Joins the genealogy node with its level-document settings; only
                            // LEVEL_CODE and DOC_ORIGIN_CODE from the first returned row are used
                            // below. The id is concatenated from an int, so only digits and a sign
                            // can reach the statement.
                            sSearchSQL[irunning] = "*,SELECT GN.LEVEL_CODE,DL.DOC_ORIGIN_CODE ,DL.DOC_NUM_TMPL_ID,DL.CAN_CHANGE_NUM_LOGIC FROM GENEALOGY GN " +
                                                        " INNER JOIN DP_LEVEL_DOC DL on DL.GENO_KEY=GN.GENO_KEY " +
                                                        " WHERE GN.GENO_KEY = " + iGenealogyId.ToString();
                           
                                                       

                                // Only a return of 1 from GetData is treated as success; anything
                                // else leaves LEAF_LEVEL and DOC_ORIGIN_CODE untouched.
                                if (oTools.GetData(oTools.Native, sSearchSQL, ref MySearchDS, ref sMySearchErr) == 1)
                                {
                                    if ((MySearchDS != null) && (MySearchDS.Tables.Count > 0) && (MySearchDS.Tables[0].Rows.Count > 0))
                                    {
                                        MatchRow = null;
                                        MatchRow = oDsMapFields.Tables[0].Rows.Find("LEAF_LEVEL");
                                        if (MatchRow != null)
                                        {
                                            MatchRow["VALUE"] = MySearchDS.Tables[0].Rows[0]["LEVEL_CODE"].ToString();
                                            oDsMapFields.AcceptChanges();
                                        }
                                        else
                                        {
                                            newRow = oDsMapFields.Tables[0].NewRow();
                                            newRow["FIELD_NAME"] = "LEAF_LEVEL";
                                            newRow["VALUE"] = MySearchDS.Tables[0].Rows[0]["LEVEL_CODE"].ToString();
                                            oDsMapFields.Tables[0].Rows.Add(newRow);
                                            oDsMapFields.AcceptChanges();
                                        } 
                                        MatchRow = oDsMapFields.Tables[0].Rows.Find("DOC_ORIGIN_CODE");
                                        int iOriginCode = 0;
                                        // A missing or non-numeric origin code parses to 0, and
                                        // that 0 is stored as the value.
                                        int.TryParse(MySearchDS.Tables[0].Rows[0]["DOC_ORIGIN_CODE"].ToString(), out iOriginCode);
                                        if (MatchRow != null)
                                        {
                                            MatchRow["VALUE"] = iOriginCode;
                                            oDsMapFields.AcceptChanges();
                                        }
                                        else
                                        {
                                            newRow = oDsMapFields.Tables[0].NewRow();
                                            newRow["FIELD_NAME"] = "DOC_ORIGIN_CODE";
                                            newRow["VALUE"] = iOriginCode;                                        
                                            oDsMapFields.Tables[0].Rows.Add(newRow);
                                            oDsMapFields.AcceptChanges();
                                        } 
                                    }

                               }
                                              
                        }
                    }                  
                }
                catch (Exception ExecCom)
                {
                    // Logging failures are swallowed so the outer mapping carries on.
                    try
                    {
                        oTools.ErrorLog ( ExecCom.ToString(),ExecCom.Message, "MapBlockValues", this.Name, "Document");
                    }
                    catch { }
                }

                #endregion

		    	// Task-mode overrides: each non-empty field replaces or adds its entry, so these
		    	// win over values set above.
		    	if (iTaskOptions ==1)
                {                   
                    if (sAreaCode != string.Empty )
                    {
                        MatchRow = null;
                        MatchRow = oDsMapFields.Tables[0].Rows.Find("AREA_CODE");
                        if (MatchRow != null)
                        {
                            MatchRow["VALUE"] = sAreaCode;
                            oDsMapFields.AcceptChanges();
                        }
                        else
                        {
                            newRow = oDsMapFields.Tables[0].NewRow();
                            newRow["FIELD_NAME"] = "AREA_CODE";
                            newRow["VALUE"] = sAreaCode;
                            oDsMapFields.Tables[0].Rows.Add(newRow);
                            oDsMapFields.AcceptChanges();
                        }
                    }

                    // Unlike the earlier SYSTEM_CODE step, any non-empty value, including "-2", is
                    // written here and replaces an existing row's value.
                    if (sGroupCode != string.Empty )
                    {
                        MatchRow = null;
                        MatchRow = oDsMapFields.Tables[0].Rows.Find("SYSTEM_CODE");
                        if (MatchRow != null)
                        {
                            MatchRow["VALUE"] = sGroupCode;
                            oDsMapFields.AcceptChanges();
                        }
                        else
                        {
                            newRow = oDsMapFields.Tables[0].NewRow();
                            newRow["FIELD_NAME"] = "SYSTEM_CODE";
                            newRow["VALUE"] = sGroupCode;
                            oDsMapFields.Tables[0].Rows.Add(newRow);
                            oDsMapFields.AcceptChanges();
                        }  
                    }

                    //Origin Name Code
                    if (sOriginNameCode != string.Empty)
                    {
                        MatchRow = null;
                        // This key is kept separately from DOC_ORIGIN and DOC_ORIGIN_CODE set
                        // above; callers must look it up under exactly this name.
                        MatchRow = oDsMapFields.Tables[0].Rows.Find("ORGIN_NAME_CODE");
                        if (MatchRow != null)
                        {
                            MatchRow["VALUE"] = sOriginNameCode;
                            oDsMapFields.AcceptChanges();
                        }
                        else
                        {
                            newRow = oDsMapFields.Tables[0].NewRow();
                            newRow["FIELD_NAME"] = "ORGIN_NAME_CODE";
                            newRow["VALUE"] = sOriginNameCode;
                            oDsMapFields.Tables[0].Rows.Add(newRow);
                            oDsMapFields.AcceptChanges();
                        }
                    }

                    if (sDocLeafLevel != string.Empty )
                    {
                        MatchRow = null;
                        MatchRow = oDsMapFields.Tables[0].Rows.Find("LEAF_LEVEL");
                        if (MatchRow != null)
                        {
                            MatchRow["VALUE"] = sDocLeafLevel;
                            oDsMapFields.AcceptChanges();
                        }
                        else
                        {
                            newRow = oDsMapFields.Tables[0].NewRow();
                            newRow["FIELD_NAME"] = "LEAF_LEVEL";
                            newRow["VALUE"] = sDocLeafLevel;
                            oDsMapFields.Tables[0].Rows.Add(newRow);
                            oDsMapFields.AcceptChanges();
                        }  
                    }
                }

                //Correspondence Type 
                MatchRow = null;
                // Written on every call, so an empty sCoresType clears any earlier correspondence
                // type.
                MatchRow = oDsMapFields.Tables[0].Rows.Find("CORRESPONDENCE_TYPE");
	    		if (MatchRow != null)
	    		{                  
                    MatchRow["VALUE"] = sCoresType;
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    newRow = oDsMapFields.Tables[0].NewRow();
                    newRow["FIELD_NAME"] = "CORRESPONDENCE_TYPE";
                    newRow["VALUE"] = sCoresType;
                    oDsMapFields.Tables[0].Rows.Add(newRow);
                    oDsMapFields.AcceptChanges();     
                }
                //Department 
                sSQL[0] = "*,SELECT DISPLN_CODE FROM USER_MSTR WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName.ToString().Trim()) + "'";
	    		if (oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErr) == 1)
	    		{
	    			if ((oDs != null) && (oDs.Tables.Count > 0) && (oDs.Tables[0].Rows.Count > 0))
	    			{
                        MatchRow = null;
                        MatchRow = oDsMapFields.Tables[0].Rows.Find("DISPLN_CODE");
                        if (MatchRow != null)
                        {
                            MatchRow["VALUE"] = oDs.Tables[0].Rows[0]["DISPLN_CODE"].ToString();
                            oDsMapFields.AcceptChanges();
                        }
                        else
                        {
                            newRow = oDsMapFields.Tables[0].NewRow();
                            newRow["FIELD_NAME"] = "DISPLN_CODE";
                            newRow["VALUE"] = oDs.Tables[0].Rows[0]["DISPLN_CODE"].ToString();
                            oDsMapFields.Tables[0].Rows.Add(newRow);
                            oDsMapFields.AcceptChanges();
                        }
	    			}

                }

                #endregion
                 
				iReturn=1;
			}
            catch (Exception oExp)
            {
                // Shows the error and falls through with iReturn still -1; entries already
                // upserted and accepted stay in the table.
                MessageBox.Show(oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);            
            }
			return iReturn;
        }

        /// <summary>
        /// Returns through sVal the column's value only when the input is unanimous: it takes the
        /// trimmed first-row value, accepts it directly for a single row, and otherwise keeps it
        /// only if Select finds that value in every row. Example: three rows "A","A","B" give two
        /// matches, not three, so sVal becomes empty. A missing table, no rows or a missing column
        /// also yield empty.
        /// </summary>
        private void GetUniqueMapVal(string sField_Name, ref string sVal)
        {
            try
            {
                sVal = string.Empty;

                if (oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                {
                    if (oDsInput.Tables[0].Columns.Contains(sField_Name))
                    {
                        sVal = oDsInput.Tables[0].Rows[0][sField_Name].ToString().Trim();
                        if (oDsInput.Tables[0].Rows.Count == 1)
                        {
                            return;
                        }
                        else
                        {
                            // An empty first value is returned as empty without checking the other
                            // rows.
                            if (sVal.Trim().Length > 0)
                            {
                                // The filter compares with the trimmed value, so rows whose stored
                                // text carries padding do not match and make the result empty. The
                                // value passes through CompileSQL before being quoted in the
                                // expression.
                                DataRow[] drCol = oDsInput.Tables[0].Select(sField_Name + "='" +
                                                      oTools.CompileSQL(sVal) + "'");
                                // Keeps sVal only when the match count equals the row count.
                                if (drCol.Length > 0 && drCol.Length != oDsInput.Tables[0].Rows.Count)
                                {
                                    sVal = string.Empty;
                                }
                                else if (drCol.Length == 0)
                                {
                                    sVal = string.Empty;
                                }
                            }
                        }
                    }
                }                                
            }             
            catch (Exception oExp)
            {
                // On exception, sVal keeps whatever was assigned before the failure.
                MessageBox.Show(oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

       }

        #region Process Order Number
        /// <summary>
        /// Fills sOrderNo from the PROJECT_NO column, using "-2" when the input rows do not share
        /// one value; MapBlockValues reads sOrderNo, so this has to run first. Returns 1, or -1
        /// with rsErr set; GetUniqueMapVal handles its own exceptions, so its failures do not reach
        /// this catch.
        /// </summary>
        private int GetOrderNo(ref string rsErr) 
        {
            iRet = -1;
            string sErr = string.Empty;
            try
            {
                GetUniqueMapVal("PROJECT_NO", ref sOrderNo);
                if (sOrderNo.Trim().Length == 0)
                    sOrderNo = "-2";                    

                iRet = 1;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                iRet = -1;
            }

            return iRet;
        }
        #endregion

        #region Process "System Code
        //Check for Multi select value
        private int GetSystemCode(ref string rsErr)
        {
             iRet = -1;          
            try
            {
                // Same pattern as GetOrderNo for SYSTEM_CODE into sGroupCode; a "-2" result keeps
                // MapBlockValues from creating a SYSTEM_CODE row with that value, though the task
                // branch can still write it.
                GetUniqueMapVal("SYSTEM_CODE", ref sGroupCode);

               if (sGroupCode.Trim().Length == 0)
                    sGroupCode = "-2";
                  
                iRet = 1;
            }
            catch (Exception Ex)
            {
                rsErr = Ex.Message;
                iRet = -1;
            }
            return iRet;
        }
        #endregion

        #endregion
	}
}
