namespace Shared
{
    /// <summary>The fixed numbers of the core services (read as Nucleus.Constants, Nucleus.MessageSource ...).</summary>
    public static class Nucleus
    {
        public class Constants
        {
            public static class EnumIdentifiers
            {
                public const int SUCCESS = 1;
                public const int FAILURE = -1;
            }

            public static class ArrayIdentifiers
            {
                public const int FirstEntry = 0;
            }
        }

        /// <summary>Where a message comes from; its number is the message number of Tools.GetMessage.</summary>
        public enum MessageSource { NucleusClient = 9000001, WSecurity = 9000002 }

        public class NucleusEnumerators
        {
            public enum Logoperation_Description { Electronically_Signed = 1 }
        }
    }
}
