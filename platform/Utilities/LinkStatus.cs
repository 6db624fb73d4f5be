namespace Utilities
{
    // The state of a referenced file in the program (WRENCH_STATUS of the xref tables): 1 = linked to a document.
    public enum IPStatus
    {
        Linked = 1
    }

    // What the interface customisation reports when it initialises a window.
    public enum WEI
    {
        RemindersModified
    }
}
