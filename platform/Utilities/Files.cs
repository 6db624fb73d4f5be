namespace Utilities
{
    // A file of the vault picked by the user: its FILE_ID and the name it is saved under.
    public class Files
    {
        public int FileId { get; set; }
        public string FileName { get; set; }
    }
}
