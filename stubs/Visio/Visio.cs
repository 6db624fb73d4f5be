// Stand-in for Visio's automation interface (on the shared HostFiles core): its files keep their fields (beside the file, in "<file>.fields") and the files they reference ("<file>.refs"); it exports a file as a PDF (one page naming the file and its fields).
namespace Visio
{
    public class VisioApplication : HostFiles.HostApplication<VisioDocument>
    {
        protected override VisioDocument NewDocument(string sPath) => new VisioDocument(sPath);
    }

    public class VisioDocument : HostFiles.HostDocument
    {
        internal VisioDocument(string sPath) : base(sPath) { }
    }
}
