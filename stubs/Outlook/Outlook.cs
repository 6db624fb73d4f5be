// Stand-in for Outlook's automation interface (on the shared HostFiles core): its files keep their mail fields (From, To, Subject ...) (beside the file, in "<file>.fields") and the files they reference ("<file>.refs").
namespace Outlook
{
    public class OutlookApplication : HostFiles.HostApplication<MailItem>
    {
        protected override MailItem NewDocument(string sPath) => new MailItem(sPath);
    }

    public class MailItem : HostFiles.HostDocument
    {
        internal MailItem(string sPath) : base(sPath) { }
    }
}
