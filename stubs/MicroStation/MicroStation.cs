// Stand-in for MicroStation's automation interface (on the shared HostFiles core): its files keep their title-block attributes (beside the file, in "<file>.fields") and the files they reference ("<file>.refs"); it exports a file as a PDF (one page naming the file and its fields).
namespace MicroStation
{
    public class MstnApplication : HostFiles.HostApplication<DesignFile>
    {
        protected override DesignFile NewDocument(string sPath) => new DesignFile(sPath);
    }

    public class DesignFile : HostFiles.HostDocument
    {
        internal DesignFile(string sPath) : base(sPath) { }
    }
}
