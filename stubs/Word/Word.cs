// Stand-in for Word's automation interface (on the shared HostFiles core): its files keep their bookmarks (beside the file, in "<file>.fields") and the files they reference ("<file>.refs"); it exports a file as a PDF (one page naming the file and its fields).
namespace Word
{
    public class WordApplication : HostFiles.HostApplication<WordDocument>
    {
        protected override WordDocument NewDocument(string sPath) => new WordDocument(sPath);
    }

    public class WordDocument : HostFiles.HostDocument
    {
        internal WordDocument(string sPath) : base(sPath) { }
    }
}
