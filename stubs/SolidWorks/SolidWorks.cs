// Stand-in for SolidWorks' automation interface (on the shared HostFiles core): its files keep their title-block properties (beside the file, in "<file>.fields") and the files they reference ("<file>.refs").
namespace SolidWorks
{
    public class SldWorks : HostFiles.HostApplication<ModelDoc>
    {
        protected override ModelDoc NewDocument(string sPath) => new ModelDoc(sPath);
    }

    public class ModelDoc : HostFiles.HostDocument
    {
        internal ModelDoc(string sPath) : base(sPath) { }
    }
}
