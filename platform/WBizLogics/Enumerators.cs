// A namespace, so that files importing both Shared and WBizLogics still read a bare Enumerators as Shared's.
namespace WBizLogics.Enumerators
{
    public enum ReturnCode { Failed = -1, Successful = 1 }

    public class Document
    {
        /// <summary>CUSTOM_CHAR_MSTR.DATA_TYPE.</summary>
        public enum DataTypes { Text = 0, Number = 2, DateTime = 3 }
        /// <summary>DOC_INFO's DOC_TYPE.</summary>
        public enum DocumentType { Document = 1, Correspondence = 2 }
        public enum MailDirection { In = 1, Out = 2 }
    }

    public class Generic
    {
        public enum Objects { DOCUMENT = 1 }
        public enum YesNo { No = 0, Yes = 1 }
    }
}
