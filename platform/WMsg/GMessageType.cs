namespace WMsg
{
    /// <summary>Message numbers of the kinds of messages that Tools.GetMessage reads.</summary>
    public static class GMessageType
    {
        public const int LangID_Changeable = 9000003;
    }
}
