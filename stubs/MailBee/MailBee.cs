// Stands in for the MailBee mail library: no licence key is valid for it, so a POP3 client can't be created.
using System;
using System.Collections.Generic;
using MailBee.Mime;

namespace MailBee
{
    public enum AuthenticationMethods { Auto }
}

namespace MailBee.Mime
{
    public class EmailAddress
    {
        public string AsString { get; set; } = "";
        public override string ToString() { return AsString; }
    }

    public class EmailAddressCollection : List<EmailAddress>
    {
        public override string ToString() { return string.Join(", ", this.ConvertAll(a => a.AsString)); }
    }

    public class Attachment
    {
        public string Name { get; set; } = "";
        public string Filename { get; set; } = "";
        public byte[] Data { get; set; } = new byte[0];
        public bool Save(string filename, bool overwrite)
        {
            if (!overwrite && System.IO.File.Exists(filename)) return false;
            System.IO.File.WriteAllBytes(filename, Data);
            return true;
        }
    }

    public class AttachmentCollection : List<Attachment>
    {
        public override string ToString() { return string.Join(", ", this.ConvertAll(a => a.Filename)); }
    }

    public class MailMessage
    {
        public int IndexOnServer { get; set; }
        public DateTime Date { get; set; }
        public DateTime DateReceived { get; set; }
        public EmailAddress From { get; set; } = new EmailAddress();
        public EmailAddressCollection To { get; } = new EmailAddressCollection();
        public EmailAddressCollection Cc { get; } = new EmailAddressCollection();
        public string Subject { get; set; } = "";
        public string BodyHtmlText { get; set; } = "";
        public string BodyPlainText { get; set; } = "";
        public AttachmentCollection Attachments { get; } = new AttachmentCollection();
    }

    public class MailMessageCollection : List<MailMessage>
    {
    }
}

namespace MailBee.Pop3Mail
{
    public class Pop3
    {
        public static string LicenseKey { get; set; }
        public int Timeout { get; set; }
        public int InboxMessageCount { get; private set; }
        public bool IsConnected { get; private set; }

        public Pop3()
        {
            // Constructing a Pop3 always throws here, so no client and none of the members below
            // can ever be reached; MailBee itself builds the client when its licence key is valid.
            throw new InvalidOperationException("The MailBee licence key is not valid.");
        }

        /// <summary>
        /// Connect and Login only return false here, unlike MailBee, which contacts the server.
        /// </summary>
        public bool Connect(string serverName, int port) { return false; }
        public bool Disconnect() { IsConnected = false; return true; }
        public bool Login(string accountName, string password, AuthenticationMethods authMethods) { return false; }
        public MailMessageCollection DownloadMessageHeaders(int startIndex, int count) { return new MailMessageCollection(); }
        public MailMessage DownloadEntireMessage(int index) { return new MailMessage(); }
    }
}
