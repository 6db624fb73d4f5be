// Stand-in for PowerPoint's automation interface (on the shared HostFiles core): its files keep their fields (beside the file, in "<file>.fields") and the files they reference ("<file>.refs"); it exports a file as a PDF (one page naming the file and its fields).
namespace PowerPoint
{
    public class PowerPointApplication : HostFiles.HostApplication<Presentation>
    {
        protected override Presentation NewDocument(string sPath) => new Presentation(sPath);
    }

    public class Presentation : HostFiles.HostDocument
    {
        internal Presentation(string sPath) : base(sPath) { }
    }
}
