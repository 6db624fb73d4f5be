using System;
using Shared;

namespace WMsg
{
    /// <summary>The message texts of the program, by id ("M_1344" or "1344"): the texts of SYS_MESSAGES (captions: SYS_CAPTIONS) through Tools.</summary>
    public class MsgManager
    {
        public static string GetMessage(string Key)
        {
            return Read(Key, "SYS_MESSAGES");
        }

        private static string Read(string Key, string sTable)
        {
            int iMsgNo = MessageNumber(Key);
            string sText = iMsgNo > 0 && Tools.oCurrent != null ? Tools.oCurrent.ReadMessage(iMsgNo, sTable) : null;
            return string.IsNullOrEmpty(sText) ? "Message " + Key : sText;
        }

        public static string GetMessage(MessageID eKey)
        {
            return GetMessage(eKey.ToString());
        }

        public static string getMessage(string Key)
        {
            return GetMessage(Key);
        }

        /// <summary>Captions (labels, titles) are a list of their own (SYS_CAPTIONS): a number may be both a caption and a message.</summary>
        public static string GetCaptions(string Key)
        {
            return Read(Key, "SYS_CAPTIONS");
        }

        /// <summary>"M_1344" and "1344" are message 1344.</summary>
        public static int MessageNumber(string Key)
        {
            int iMsgNo;
            string sKey = (Key ?? "").Trim();
            if (sKey.StartsWith("M_", StringComparison.OrdinalIgnoreCase)) sKey = sKey.Substring(2);
            return int.TryParse(sKey, out iMsgNo) ? iMsgNo : -1;
        }
    }

    public enum MessageID { M_855 = 855, M_857 = 857, M_858 = 858, M_860 = 860, M_861 = 861, M_4138 = 4138, M_6201 = 6201, M_7868 = 7868, M_9002 = 9002, M_9003 = 9003, M_9239 = 9239, M_9240 = 9240, M_9241 = 9241, M_9242 = 9242, M_9243 = 9243, M_9247 = 9247, M_9537 = 9537, M_9538 = 9538, M_9539 = 9539, M_9540 = 9540 }
}
