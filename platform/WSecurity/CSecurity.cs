/*
 * Answers whether a user holds a right on an object type or on one object, from SEC_OBJECT_RIGHTS
 * rows granted to the user directly or to any of his groups. The single-object SM_CheckSecurity
 * reads the combined mask through GetRights and tests it against the requested SecurityAccess
 * bits. The DataSet overload repeats that check for each row and writes the results into the
 * table. ProjectViewResourcesSecurity checks no rights: it extends a caller's SQL so that only
 * orders the user is a resource of remain.
 */
using System;
using System.Data;
using Npgsql;
using Shared;

namespace WSecurity
{
    /// <summary>The user's rights on the program's objects: SEC_OBJECT_RIGHTS holds, per user or group (USERS_IN_GROUP), the rights (a mask of SecurityAccess) on an object type (OBJECT_ID -1; OBJECT_TYPE -1 for every type) or on one object.</summary>
    public class CSecurity
    {
        private Shared.Tools oTools;

        /// <summary>
        /// Names that share a value are aliases of one bit (ADD and Add, VIEW and View). Denied,
        /// Forbidden, NONE, None, NOPERMISSION and Object_NotDefined are all 0, so each of them
        /// asks for nothing.
        /// </summary>
        [Flags]
        public enum SecurityAccess : long
        {
            Access = 1L << 0,
            AccessRead = 1L << 1,
            ADD = 1L << 2,
            Add = 1L << 2,
            AddClientComment = 1L << 3,
            AddRevision = 1L << 4,
            ADD_ATTACH = 1L << 5,
            Attach = 1L << 6,
            AttachComment = 1L << 7,
            Change = 1L << 8,
            Checkin = 1L << 9,
            Clone_Revise = 1L << 10,
            Copy = 1L << 11,
            CopyandRevise = 1L << 12,
            COPY_OUT = 1L << 13,
            CreateSubmittal = 1L << 14,
            Delete = 1L << 15,
            Denied = 0,
            DOC_GENERAL_RECEIVE = 1L << 16,
            DOC_OVERWRITE_REVISION = 1L << 17,
            Drawing_Download = 1L << 18,
            eAdd = 1L << 19,
            EditAccess = 1L << 20,
            ESign = 1L << 21,
            Export = 1L << 22,
            Forbidden = 0,
            List = 1L << 23,
            MODIFY = 1L << 24,
            Modify = 1L << 24,
            NAV = 1L << 25,
            NONE = 0,
            None = 0,
            NOPERMISSION = 0,
            Object_NotDefined = 0,
            OBSOLOTEDOCUMENT = 1L << 26,
            OPEN = 1L << 27,
            Open = 1L << 27,
            PRINT = 1L << 28,
            Print = 1L << 28,
            PrintFile = 1L << 29,
            READ = 1L << 30,
            Read = 1L << 30,
            ReadAccess = 1L << 31,
            ReadOnly = 1L << 32,
            ReadPDF = 1L << 33,
            ReadPermission = 1L << 34,
            Reference = 1L << 35,
            Ref_Add = 1L << 36,
            ReleaseBOM = 1L << 37,
            Remove = 1L << 38,
            REMOVEDOCUMENT = 1L << 39,
            RESPONDTOKEY = 1L << 40,
            RW = 1L << 41,
            SA_DOC_REV = 1L << 42,
            Scan = 1L << 43,
            SEC_PRINT = 1L << 44,
            SpectorAttachment = 1L << 45,
            SquadCheckAdd = 1L << 46,
            TRANSMITTALDOWNLOAD = 1L << 47,
            UpdateApprovalCode = 1L << 48,
            UPDATE_DOCUMENTTRANSMITTAL_APPROVAL_STATUS = 1L << 49,
            USER_MODIFY = 1L << 50,
            USER_VIEW = 1L << 51,
            USER_VIEW_ATTRIBUTE = 1L << 52,
            V = 1L << 53,
            VIEW = 1L << 54,
            View = 1L << 54,
            VIEWDOCUMENT = 1L << 55,
            ViewDocument = 1L << 55,
            View_Latest_Version = 1L << 56,
            View_Old_Versions = 1L << 57,
            Write = 1L << 58
        }

        public CSecurity(ref Shared.Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>True when the user holds one of the rights eAccess on the object; otherwise false with the reason in rsMessage.</summary>
        public bool SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects eObject, int iObjectId, string sLoginName, SecurityAccess eAccess, ref string rsMessage)
        {
            return SM_CheckSecurity((int)eObject, iObjectId, sLoginName, eAccess, ref rsMessage);
        }

        public bool SM_CheckSecurity(int iObjectType, int iObjectId, string sLoginName, SecurityAccess eAccess, ref string rsMessage)
        {
            try
            {
                long lRights = GetRights(iObjectType, iObjectId, sLoginName);
                // A request of 0 always passes. Otherwise one shared bit is enough: with rights 4
                // | 1073741824 (ADD and READ), asking for READ gives a non-zero result, so true.
                // Asking for Write | READ also passes, because the test is any bit, not all bits.
                if (eAccess == SecurityAccess.None || (lRights & (long)eAccess) != 0) return true;
                rsMessage = "You do not have the '" + eAccess + "' permission on this " + ObjectName(iObjectType) + ".";
                return false;
            }
            catch (Exception ex)
            {
                // Any failure, such as an unreachable database, refuses the right and puts the
                // exception message in rsMessage.
                rsMessage = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "SM_CheckSecurity", "CSecurity", "WSecurity");
                return false;
            }
        }

        /// <summary>Checks each row of Tables[0] (its OBJECT_ID): OBJECT_PERMISSION becomes 1 or 0 and SEC_MESSAGE the reason. True when every row is granted.</summary>
        public bool SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects eObject, ref DataSet roDsObjects, string sLoginName, SecurityAccess eAccess)
        {
            bool bAll = true;
            DataTable oDt = roDsObjects.Tables[0];
            // The result columns are added when missing, so any table with an OBJECT_ID column can
            // be passed. A table without OBJECT_ID makes the row access throw, and this overload
            // has no catch of its own.
            if (!oDt.Columns.Contains("OBJECT_PERMISSION")) oDt.Columns.Add("OBJECT_PERMISSION", typeof(int));
            if (!oDt.Columns.Contains("SEC_MESSAGE")) oDt.Columns.Add("SEC_MESSAGE", typeof(string));
            foreach (DataRow oRow in oDt.Rows)
            {
                string sMessage = "";
                bool bGranted = SM_CheckSecurity(eObject, oTools.ConvertToInt(oRow["OBJECT_ID"]), sLoginName, eAccess, ref sMessage);
                oRow["OBJECT_PERMISSION"] = bGranted ? 1 : 0;
                oRow["SEC_MESSAGE"] = sMessage;
                bAll &= bGranted;
            }
            // Marks the written flags as unchanged so they do not show up as edits of the caller's
            // rows.
            oDt.AcceptChanges();
            return bAll;
        }

        /// <summary>The rights on a genealogy (document type): those on the object type and on that genealogy.</summary>
        public bool SM_CheckGenealogySecurity(NucleusEnumerators.Nucleus_Objects eObject, int iGenoKey, string sLoginName, SecurityAccess eAccess, ref string rsMessage)
        {
            // The genealogy key is checked as the object id under the DOCUMENTGENEALOGY type, so
            // rows for that type with OBJECT_ID -1 and rows for that key both count.
            return SM_CheckSecurity((int)NucleusEnumerators.Nucleus_Objects.DOCUMENTGENEALOGY, iGenoKey, sLoginName, eAccess, ref rsMessage);
        }

        /// <summary>With project security on, limits ORDER_MASTER to the projects the user is a resource of: a join on ORDER_RES_GROUP and its condition.</summary>
        public void ProjectViewResourcesSecurity(ref string rsJoin, ref string rsWhere, string sJoinType, string sLoginName, string sOrderTable)
        {
            // Leaves both strings untouched unless project security is 1 and the user is not in
            // the admin group.
            if (oTools.ProjectSecurity != 1 || oTools.bAdminGroupUser) return;
            // DISTINCT gives one row per order, so the join cannot repeat order rows. With a left
            // join, orders without a resource row get a null RES_ORDER_ID, which the added
            // condition then drops.
            rsJoin += " " + sJoinType + " (SELECT DISTINCT ORDER_ID AS RES_ORDER_ID FROM ORDER_RES_GROUP WHERE LOGIN_NAME = N'" + oTools.CompileSQL(sLoginName) + "') RES ON RES.RES_ORDER_ID = " + sOrderTable + ".ORDER_ID ";
            // Appended with AND, so rsWhere must already hold a condition.
            rsWhere += " AND RES.RES_ORDER_ID IS NOT NULL ";
        }

        /// <summary>The rights of the user (and of his groups) on the object type and the object.</summary>
        private long GetRights(int iObjectType, int iObjectId, string sLoginName)
        {
            long lRights = 0;
            using (var oConn = new NpgsqlConnection(oTools.ConnectionString))
            using (var oCmd = new NpgsqlCommand("SELECT R.RIGHTS FROM SEC_OBJECT_RIGHTS R WHERE (R.OBJECT_TYPE = -1 OR R.OBJECT_TYPE = @type) AND (R.OBJECT_ID = -1 OR R.OBJECT_ID = @id) AND (R.LOGIN_NAME = CAST(@login AS citext) OR R.GROUP_CODE IN (SELECT G.GROUP_CODE FROM USERS_IN_GROUP G WHERE G.LOGIN_NAME = CAST(@login AS citext)))", oConn))
            {
                oCmd.Parameters.AddWithValue("type", iObjectType);
                oCmd.Parameters.AddWithValue("id", iObjectId);
                // The citext cast makes the login comparison case-insensitive; a null login is
                // sent as an empty string.
                oCmd.Parameters.AddWithValue("login", sLoginName ?? "");
                oConn.Open();
                using (var oRdr = oCmd.ExecuteReader())
                    while (oRdr.Read()) lRights |= oRdr.GetInt64(0);
            }
            return lRights;
        }

        private static string ObjectName(int iObjectType)
        {
            // A type number with no enum name is shown as object.
            return Enum.GetName(typeof(NucleusEnumerators.Nucleus_Objects), iObjectType) ?? "object";
        }
    }
}
