// Stand-in for AutoCAD's automation interface (on the shared HostFiles core): its files keep their title-block attributes (beside the file, in "<file>.fields") and the files they reference ("<file>.refs"); it exports a file as a PDF (one page naming the file and its fields).
namespace AutoCAD
{
    public class AcadApplication : HostFiles.HostApplication<AcadDocument>
    {
        protected override AcadDocument NewDocument(string sPath) => new AcadDocument(sPath);
    }

    public class AcadDocument : HostFiles.HostDocument
    {
        internal AcadDocument(string sPath) : base(sPath) { }
    }
}
