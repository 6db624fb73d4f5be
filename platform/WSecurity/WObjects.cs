namespace WSecurity
{
    // The objects a task (WBS_OBJECTS.OBJECT_TYPE) or a right refers to.
    public class WObjects
    {
        public enum eType
        {
            dDocument = 0
        }
    }
}
