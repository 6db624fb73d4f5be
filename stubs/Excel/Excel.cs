// Stand-in for Excel's automation interface (on the shared HostFiles core): its files keep their named cells (beside the file, in "<file>.fields") and the files they reference ("<file>.refs"); it exports a file as a PDF (one page naming the file and its fields).
namespace Excel
{
    public class ExcelApplication : HostFiles.HostApplication<Workbook>
    {
        protected override Workbook NewDocument(string sPath) => new Workbook(sPath);
    }

    public class Workbook : HostFiles.HostDocument
    {
        internal Workbook(string sPath) : base(sPath) { }
    }
}
