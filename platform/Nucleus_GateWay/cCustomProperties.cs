/*
 * Reads custom properties, the extra named fields an object type may carry. The detail table of
 * the object type decides which fields exist: each of its columns is matched against
 * CUSTOM_CHAR_MSTR by name to get the field definitions. GetCustomProperties builds on that
 * structure, reads one revision's values row and joins each field to its class link. The result is
 * a single table with one row per field that combines definition, value and class flags.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Shared;

namespace Nucleus_GateWay
{
    // Custom properties: CUSTOM_CHAR_MSTR names them (FIELD_NAME), each object type keeps its values in a column per field of its CUSTOM_*_CHAR_DETAILS table.
    public class cCustomProperties : GwBase
    {
        /// <summary>
        /// The name given to the base is used in the error log and in the schema keys.
        /// </summary>
        public cCustomProperties(ref Tools oApp) : base(oApp, "cCustomProperties") { }

        private static string DetailsTable(int iObjectType)
        {
            // Any object type other than these three, documents included, reads the document
            // detail table.
            switch (iObjectType)
            {
                case (int)NucleusEnumerators.Nucleus_Objects.TASK: return "CUSTOM_TASK_CHAR_DETAILS";
                case (int)NucleusEnumerators.Nucleus_Objects.Project: return "CUSTOM_PROJECT_CHAR_DETAILS";
                case (int)NucleusEnumerators.Nucleus_Objects.DOCUMENT_GENEALOGY: return "CUSTOM_GENO_CHAR_DETAILS";
                default: return "CUSTOM_DOC_CHAR_DETAILS";
            }
        }

        // The properties that the object type has (Tables[0], one row per field).
        public NucleusEnumerators.ReturnCode_Nucleus GetCustomPropertyStructure(int iObjectType, int iGenoKey, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                // The column names of the detail table decide which master rows come back; a field
                // without a column of its own is not listed.
                Dictionary<string, string> dCols = oData.Columns(DetailsTable(iObjectType));
                // The names go in as one array parameter for ANY, and the master's FIELD_NAME is
                // upper-cased before it is compared with them.
                roDs = oData.Fill("SELECT CCM.* FROM CUSTOM_CHAR_MSTR CCM WHERE upper(CCM.FIELD_NAME) = ANY(@p0) ORDER BY CCM.CHAR_ID", new object[] { new List<string>(dCols.Keys).ToArray() });
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetCustomPropertyStructure", ref rsErr); }
        }

        // The object's values (Tables[0]: FIELD_NAME, CHAR_NAME, CHAR_VALUE) of the revision (the latest for -1).
        public NucleusEnumerators.ReturnCode_Nucleus GetCustomProperties(int iObjectType, int iObjectId, int iRevNo, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                string sTable = DetailsTable(iObjectType);
                DataTable oStruct = null;
                DataSet oDsStruct = null;
                // The structure is read through the public method; any failure there ends this
                // call with Failure, with the error already filled in by that call.
                if (GetCustomPropertyStructure(iObjectType, -1, ref oDsStruct, ref rsErr) != NucleusEnumerators.ReturnCode_Nucleus.Success) return NucleusEnumerators.ReturnCode_Nucleus.Failure;
                oStruct = oDsStruct.Tables[0];
                // A negative revision disables the revision test, so the sort and LIMIT 1 pick the
                // highest OBJECT_REV_NO: -1 reads the latest revision, while 3 reads revision 3
                // only, or no row at all.
                DataTable oVal = oData.Table("SELECT * FROM " + sTable + " WHERE OBJECT_ID = @p0 AND (@p1 < 0 OR OBJECT_REV_NO = @p1) ORDER BY OBJECT_REV_NO DESC LIMIT 1", iObjectId, iRevNo);
                // the document type (genealogy) each property is shown under, through its class: the object's own id first (a genealogy asks for its own)
                DataTable oLinks = oData.Table("SELECT CC.CHAR_ID, CL.OBJ_TYPE_ID, CC.CLASS_ID, CC.IS_OBSOLETE, CC.IS_MANDATORY FROM CUSTOM_OBJ_TYPE_CLASS_LINK CL INNER JOIN CUSTOM_CLASS_CHAR_MSTR CC ON CC.CLASS_ID = CL.CLASS_ID WHERE CL.OBJ_TYPE = 0 ORDER BY (CL.OBJ_TYPE_ID = @p0) DESC, CL.OBJ_TYPE_ID", iObjectId);
                DataTable oDt = new DataTable("CUSTOM_PROPERTIES");
                // All columns are strings except OBJ_TYPE_ID, which is added next as an int.
                foreach (string s in new[] { "CHAR_ID", "FIELD_NAME", "CHAR_NAME", "CHAR_VALUE", "CLASS_ID", "IS_OBSOLETE", "IS_MANDATORY", "LOV_TYPE", "DATA_TYPE" }) oDt.Columns.Add(s, typeof(string));
                oDt.Columns.Add("OBJ_TYPE_ID", typeof(int));
                foreach (DataRow oS in oStruct.Rows)
                {
                    string sField = Convert.ToString(oS["FIELD_NAME"]).ToUpperInvariant();
                    // Only the first matching link is used, and the ORDER BY above puts a link for
                    // the object's own id before the others.
                    DataRow[] aoLink = oLinks.Select("CHAR_ID = " + Convert.ToInt32(oS["CHAR_ID"]));
                    // The value is empty when there is no values row or the table lacks the
                    // field's column; without a link, class and obsolete are null, mandatory comes
                    // from the master and OBJ_TYPE_ID is 0.
                    oDt.Rows.Add(oS["CHAR_ID"], sField, oS["CHAR_NAME"], oVal.Rows.Count > 0 && oVal.Columns.Contains(sField) ? Convert.ToString(oVal.Rows[0][sField]) : string.Empty,
                        aoLink.Length > 0 ? aoLink[0]["CLASS_ID"] : null, aoLink.Length > 0 ? aoLink[0]["IS_OBSOLETE"] : null, aoLink.Length > 0 ? aoLink[0]["IS_MANDATORY"] : oS["IS_MANDATORY"],
                        oS["LOV_TYPE"], oS["DATA_TYPE"], aoLink.Length > 0 ? aoLink[0]["OBJ_TYPE_ID"] : 0);
                }
                roDs = new DataSet();
                roDs.Tables.Add(oDt);
                return NucleusEnumerators.ReturnCode_Nucleus.Success;
            }
            catch (Exception ex) { return Fail(ex, "GetCustomProperties", ref rsErr); }
        }
    }
}
