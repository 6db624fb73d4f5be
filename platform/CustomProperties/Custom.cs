/*
 * Reads and stores custom characteristic values for tasks, projects, genealogies and documents.
 * GetCustomChar lists the characteristics of the classes linked to a genealogy.
 * ShowCustomCharValues adds the object's stored values from the type's details table and hands the
 * rows to frmCUstomCharValues, whose save comes back into SaveCustomCharValues. The list-value
 * methods read CUSTOM_LOV_MSTR and the values chosen per object, and CollectingCustomLovs merges
 * rows picked in a dialog into a running set. Every public method returns 1 on success and -1
 * after Fail, with the message in the ref string.
 */
using System;
using System.Data;
using Search;
using Shared;

namespace CustomProperties
{
    // Custom properties (characteristics): the classes linked to a genealogy (CUSTOM_OBJ_TYPE_CLASS_LINK), their
    // characteristics (CUSTOM_CLASS_CHAR_MSTR, CUSTOM_CHAR_MSTR), the lists of values (CUSTOM_LOV_MSTR) and the
    // object's values, one column per FIELD_NAME of the object type's details table.
    public class Custom
    {
        private Tools oTools;
        public bool HasGenoChanged;
        public bool IsForWorkflow;
        /// <summary>
        /// When false, ShowCustomCharValues fills roDs and returns 1 without opening the edit form.
        /// </summary>
        public bool OpenShowDialogue = true;
        public int iOrderID;
        /// <summary>
        /// Read only when ShowCustomCharValues gets bForWorkflow: characteristics whose FIELD_NAME
        /// is absent from its first table are dropped.
        /// </summary>
        public DataSet odsWf;

        public Custom(ref Tools roTools)
        {
            oTools = roTools;
        }

        internal static string DetailsTable(int iObjectType)
        {
            // Picks the details table that holds one column per characteristic; any type other
            // than task, project or genealogy, including an unknown one, falls back to the
            // document table.
            switch (iObjectType)
            {
                case (int)NucleusEnumerators.Nucleus_Objects.TASK: return "CUSTOM_TASK_CHAR_DETAILS";
                case (int)NucleusEnumerators.Nucleus_Objects.Project: return "CUSTOM_PROJECT_CHAR_DETAILS";
                case (int)NucleusEnumerators.Nucleus_Objects.DOCUMENT_GENEALOGY: return "CUSTOM_GENO_CHAR_DETAILS";
                default: return "CUSTOM_DOC_CHAR_DETAILS";
            }
        }

        private int Fail(Exception ex, string sMethod, ref string rsErr)
        {
            // Logs the full exception text and passes only the message back, so every public
            // method has the same -1 failure result.
            rsErr = ex.Message;
            oTools.ErrorLog(ex.ToString(), ex.Message, sMethod, "Custom", " CustomProperties");
            return -1;
        }

        // The characteristics of the genealogy's classes (no values).
        public int GetCustomChar(int iGenoKey, int iObjType, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Mandatory comes from the class link, then the characteristic, else 0; a blank
                // MULTIPLE_LOV becomes '0'; VALUE is an empty text column for callers to fill. A
                // characteristic linked through two classes appears once per class.
                roDs = SmallDb.Query(oTools,
                    "SELECT CC.CLASS_ID, CM.CHAR_ID, CM.CHAR_NAME, upper(CM.FIELD_NAME) AS FIELD_NAME, CM.CHAR_NAME AS FIELD_DESC, CM.DATA_TYPE, CM.LOV_TYPE, CM.FIELD_SIZE, CM.DECIMAL_SIZE, " +
                    "CM.DEFAULT_VALUE, COALESCE(CC.IS_MANDATORY, CM.IS_MANDATORY, 0) AS IS_MANDATORY, COALESCE(CC.IS_OBSOLETE, 0) AS IS_OBSOLETE, COALESCE(NULLIF(CAST(CC.MULTIPLE_LOV AS text), ''), '0') AS MULTIPLE_LOV, " +
                    "1 AS CAN_VIEW, 1 AS CAN_MODIFY, 1 AS IS_CUSTOM_PROPERTY, CAST(NULL AS text) AS VALUE " +
                    "FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL JOIN CUSTOM_CLASS_CHAR_MSTR CC ON CC.CLASS_ID = CL.CLASS_ID JOIN CUSTOM_CHAR_MSTR CM ON CM.CHAR_ID = CC.CHAR_ID " +
                    "WHERE CL.OBJ_TYPE_ID = @p0 AND CL.OBJ_TYPE = @p1 ORDER BY CC.CLASS_ID, CM.CHAR_ID", iGenoKey, iObjType);
                return 1;
            }
            catch (Exception ex) { return Fail(ex, "GetCustomChar", ref rsErr); }
        }

        // The characteristics of the genealogy with the object's values of the revision in VALUE; unless OpenShowDialogue is off,
        // they are shown for editing and saved (0 when the user closed the dialog without saving).
        public int ShowCustomCharValues(int iGenoKey, int iObjectId, int iObjectType, int iRevNo, ref DataSet roDs, int iFlag, int iRecords, bool bForWorkflow, ref string rsErr, bool bBulk, bool bReadOnly)
        {
            try
            {
                // Object type 0 is passed as OBJ_TYPE of the class link; on failure rsErr already
                // holds the message.
                if (GetCustomChar(iGenoKey, 0, ref roDs, ref rsErr) != 1) return -1;
                DataTable oDtChars = roDs.Tables[0];
                // VALUE came from a constant in the query, so it is made writable before the loop
                // assigns it.
                oDtChars.Columns["VALUE"].ReadOnly = false;
                if (!oDtChars.Columns.Contains("CHAR_VALUE")) oDtChars.Columns.Add("CHAR_VALUE", typeof(string));
                // A negative iRevNo matches every revision, and the descending order with LIMIT 1
                // then takes the latest: with revisions 1, 2 and 3 and iRevNo -1, the row of
                // revision 3 is used.
                DataTable oDtVal = SmallDb.Query(oTools, "SELECT * FROM " + DetailsTable(iObjectType) + " WHERE OBJECT_ID = @p0 AND (@p1 < 0 OR OBJECT_REV_NO = @p1) ORDER BY OBJECT_REV_NO DESC LIMIT 1", iObjectId, iRevNo).Tables[0];
                foreach (DataRow oRow in oDtChars.Rows)
                {
                    string sField = Convert.ToString(oRow["FIELD_NAME"]);
                    // The stored column wins whenever the details row exists and has the column,
                    // even if it is NULL (Convert.ToString gives an empty string); DEFAULT_VALUE
                    // is used only when there is no row or no such column yet.
                    string sValue = oDtVal.Rows.Count > 0 && oDtVal.Columns.Contains(sField) ? Convert.ToString(oDtVal.Rows[0][sField]) : Convert.ToString(oRow["DEFAULT_VALUE"]);
                    oRow["VALUE"] = sValue;
                    // CHAR_VALUE keeps a second copy of the loaded value next to VALUE, which the
                    // form edits.
                    oRow["CHAR_VALUE"] = sValue;
                }
                // Select() gives a fixed array, so rows can be deleted while looping; single
                // quotes are doubled to keep the filter expression valid.
                if (bForWorkflow && odsWf != null && odsWf.Tables.Count > 0 && odsWf.Tables[0].Columns.Contains("FIELD_NAME"))
                    foreach (DataRow oRow in oDtChars.Select())
                        if (odsWf.Tables[0].Select("FIELD_NAME = '" + Convert.ToString(oRow["FIELD_NAME"]).Replace("'", "''") + "'").Length == 0) oRow.Delete();
                // Removes the deleted rows for good and marks the rest unchanged, so the form and
                // the save see only the kept characteristics.
                oDtChars.AcceptChanges();
                if (!OpenShowDialogue) return 1;
                using (frmCUstomCharValues oFrm = new frmCUstomCharValues(ref oTools))
                {
                    oFrm.ObjectId = iObjectId;
                    oFrm.RevisionNumber = iRevNo;
                    oFrm.ObjectType = iObjectType;
                    // bReadOnly makes the VALUE column read-only in the form.
                    oFrm.IsUpdatable = bReadOnly ? 0 : 1;
                    oFrm.Datasourse = roDs;
                    oFrm.ShowDialog();
                    // bSaveSucceed stays false on Cancel or when the window is closed, giving 0.
                    return oFrm.bSaveSucceed ? 1 : 0;
                }
            }
            catch (Exception ex) { return Fail(ex, "ShowCustomCharValues", ref rsErr); }
        }

        // Writes the VALUE of each characteristic row into the object's revision row.
        public int SaveCustomCharValues(int iObjectType, int iObjectId, int iRevNo, DataTable oDtChars, ref string rsErr)
        {
            try
            {
                string sTable = DetailsTable(iObjectType);
                // The row check, any column additions and every update run inside one transaction.
                SmallDb.InTransaction(oTools, (oConn, oTrans) =>
                {
                    // The revision row is created first so the per-column UPDATEs below have a row
                    // to change.
                    if (SmallDb.Scalar(oConn, oTrans, "SELECT 1 FROM " + sTable + " WHERE OBJECT_ID = @p0 AND OBJECT_REV_NO = @p1", iObjectId, iRevNo) == null)
                        SmallDb.Scalar(oConn, oTrans, "INSERT INTO " + sTable + " (OBJECT_ID, OBJECT_TYPE, OBJECT_REV_NO) VALUES (@p0, @p1, @p2)", iObjectId, iObjectType, iRevNo);
                    foreach (DataRow oRow in oDtChars.Rows)
                    {
                        // Rows deleted but not yet accepted are skipped, since reading their
                        // fields would throw.
                        if (oRow.RowState == DataRowState.Deleted) continue;
                        string sField = Convert.ToString(oRow["FIELD_NAME"]).ToUpperInvariant();
                        // The field name is spliced into the statement text, so only a letter or
                        // underscore followed by letters, digits and underscores passes; anything
                        // else throws out of the transaction and comes back as -1.
                        if (!System.Text.RegularExpressions.Regex.IsMatch(sField, "^[A-Z_][A-Z0-9_]*$")) throw new ApplicationException("Invalid field name " + sField);
                        // A characteristic without a column yet gets one of type citext, so every
                        // value is stored as text.
                        SmallDb.Scalar(oConn, oTrans, "ALTER TABLE " + sTable + " ADD COLUMN IF NOT EXISTS " + sField + " citext");
                        // An empty or null VALUE is written as NULL, which ShowCustomCharValues
                        // later reads back as an empty string rather than the default.
                        object oValue = oRow["VALUE"] == DBNull.Value || Convert.ToString(oRow["VALUE"]).Length == 0 ? null : (object)Convert.ToString(oRow["VALUE"]);
                        // If two rows share a FIELD_NAME, the later row's value is the one left.
                        SmallDb.Scalar(oConn, oTrans, "UPDATE " + sTable + " SET " + sField + " = @p2 WHERE OBJECT_ID = @p0 AND OBJECT_REV_NO = @p1", iObjectId, iRevNo, oValue);
                    }
                });
                return 1;
            }
            catch (Exception ex) { return Fail(ex, "SaveCustomCharValues", ref rsErr); }
        }

        // The list of values of a characteristic of a class.
        public int LoadWrenchLov(int iClassId, int iCharId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // A class id of 0 or less drops the class filter and returns the characteristic's
                // values for every class; here @p0 is the class and @p1 the characteristic.
                roDs = SmallDb.Query(oTools, "SELECT LOV_ID, CHAR_ID, CLASS_ID, LOV_VALUE, LOV_DISPLAY, LOV_DESCRIPTION FROM CUSTOM_LOV_MSTR WHERE CHAR_ID = @p1 AND (@p0 <= 0 OR CLASS_ID = @p0) ORDER BY LOV_DISPLAY", iClassId, iCharId);
                return 1;
            }
            catch (Exception ex) { return Fail(ex, "LoadWrenchLov", ref rsErr); }
        }

        // Every list value (of the class, or all classes for -1).
        public int GetCustomLovValues(int iObjectType, int iClassId, int iCharId, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // Each filter is skipped when its id is 0 or less, so -1 for both returns the
                // whole list ordered by characteristic.
                roDs = SmallDb.Query(oTools, "SELECT LOV_ID, CHAR_ID, CLASS_ID, LOV_VALUE, LOV_DISPLAY, LOV_DESCRIPTION FROM CUSTOM_LOV_MSTR WHERE (@p0 <= 0 OR CLASS_ID = @p0) AND (@p1 <= 0 OR CHAR_ID = @p1) ORDER BY CHAR_ID, LOV_DISPLAY", iClassId, iCharId);
                return 1;
            }
            catch (Exception ex) { return Fail(ex, "GetCustomLovValues", ref rsErr); }
        }

        // The list values chosen for the objects (revision by revision): OBJECT_ID, CHAR_ID, LOV_VALUE.
        public int CollectLovValues(int[] aiObjectIds, int iObjectType, int[] aiRevNos, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // unnest of two arrays pairs them by position and pads the shorter with NULL, and
                // a NULL revision matches every revision: ids {5, 6} with revisions {2} read
                // revision 2 of object 5 and all revisions of object 6. LOV_VALUE holds the
                // display texts joined with commas in sorted order.
                roDs = SmallDb.Query(oTools,
                    "SELECT V.OBJECT_ID, V.CHAR_ID, string_agg(L.LOV_DISPLAY::text, ',' ORDER BY L.LOV_DISPLAY) AS LOV_VALUE FROM CUSTOM_OBJECT_CHAR_LOV_VALUES V JOIN CUSTOM_LOV_MSTR L ON L.LOV_ID = V.LOV_ID " +
                    "JOIN unnest(@p0::int[], @p2::int[]) AS O(OBJECT_ID, REV_NO) ON O.OBJECT_ID = V.OBJECT_ID AND (O.REV_NO IS NULL OR O.REV_NO = V.OBJECT_REV_NO) WHERE V.OBJECT_TYPE = @p1 GROUP BY V.OBJECT_ID, V.CHAR_ID",
                    aiObjectIds ?? new int[0], iObjectType, aiRevNos ?? new int[0]);
                return 1;
            }
            catch (Exception ex) { return Fail(ex, "CollectLovValues", ref rsErr); }
        }

        // The chosen list rows of a characteristic take the place of the ones collected before for it.
        public int CollectingCustomLovs(ref DataSet roDsCollected, DataSet oDsChosen, int iCharId, bool bAppend, ref string rsLovValues, int iClassId)
        {
            try
            {
                if (roDsCollected == null || roDsCollected.Tables.Count == 0)
                {
                    // Without a collected set, the chosen set's schema (no rows) starts it, or an
                    // empty table when nothing was chosen either.
                    roDsCollected = oDsChosen == null ? new DataSet() : oDsChosen.Clone();
                    if (roDsCollected.Tables.Count == 0) roDsCollected.Tables.Add();
                }
                DataTable oDt = roDsCollected.Tables[0];
                if (!oDt.Columns.Contains("CHAR_ID")) oDt.Columns.Add("CHAR_ID", typeof(int));
                // Unless appending, the earlier rows of this characteristic are removed, so the
                // new choice replaces them while other characteristics' rows stay.
                if (!bAppend)
                    foreach (DataRow oRow in oDt.Select("CHAR_ID = " + iCharId)) oDt.Rows.Remove(oRow);
                rsLovValues = string.Empty;
                if (oDsChosen != null && oDsChosen.Tables.Count > 0)
                    foreach (DataRow oRow in oDsChosen.Tables[0].Rows)
                    {
                        DataRow oNew = oDt.NewRow();
                        foreach (DataColumn oCol in oDsChosen.Tables[0].Columns)
                            if (oDt.Columns.Contains(oCol.ColumnName)) oNew[oCol.ColumnName] = oRow[oCol];
                        oNew["CHAR_ID"] = iCharId;
                        // A positive iClassId overrides the class of each copied row.
                        if (oDt.Columns.Contains("CLASS_ID") && iClassId > 0) oNew["CLASS_ID"] = iClassId;
                        oDt.Rows.Add(oNew);
                        // rsLovValues lists only the rows added in this call, joined by commas,
                        // not the ones kept from before.
                        if (oDsChosen.Tables[0].Columns.Contains("LOV_VALUE"))
                            rsLovValues += (rsLovValues.Length > 0 ? "," : "") + Convert.ToString(oRow["LOV_VALUE"]);
                    }
                return 1;
            }
            catch (Exception ex) { return Fail(ex, "CollectingCustomLovs", ref rsLovValues); }
        }
    }
}
