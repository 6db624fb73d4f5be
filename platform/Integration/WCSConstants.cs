namespace Integration
{
    // The numbers the task and work breakdown services store.
    public class WCSConstants
    {
        public class WCSConstant
        {
            // WBS_OBJECTS.OBJECT_TYPE.
            public enum OBJECT_TYPE
            {
                OBJECT_TYPE_DOCUMENT = 0
            }
        }
    }
}
