namespace WMsg
{
    // The state a document is checked in with: still in work, or released (active).
    public enum CheckInStatus
    {
        WorkInProgress = 0,
        Active = 1
    }
}
