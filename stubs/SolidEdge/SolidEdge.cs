// Stand-in for Solid Edge's automation interface (on the shared HostFiles core): its files keep their title-block properties (beside the file, in "<file>.fields") and the files they reference ("<file>.refs").
namespace SolidEdge
{
    public class SeApplication : HostFiles.HostApplication<SeDocument>
    {
        protected override SeDocument NewDocument(string sPath) => new SeDocument(sPath);
    }

    public class SeDocument : HostFiles.HostDocument
    {
        internal SeDocument(string sPath) : base(sPath) { }
    }
}
