// Stand-in for Inventor's automation interface (on the shared HostFiles core): its files keep their title-block properties (beside the file, in "<file>.fields") and the files they reference ("<file>.refs").
namespace Inventor
{
    public class InventorApplication : HostFiles.HostApplication<InventorDocument>
    {
        protected override InventorDocument NewDocument(string sPath) => new InventorDocument(sPath);
    }

    public class InventorDocument : HostFiles.HostDocument
    {
        internal InventorDocument(string sPath) : base(sPath) { }
    }
}
