using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Shared
{
    /// <summary>Prepares a window of a module for the user (WEI: the window's environment): it takes the icon of the active window.</summary>
    public class CWEIManager
    {
        private Tools oTools;

        public CWEIManager(ref Tools oApp)
        {
            oTools = oApp;
        }

        /// <summary>Initialises the window or control frmMainform of sSubModule/sFormName. Returns 1, or WEI_ERROR with the error.</summary>
        public int Initialise<T>(string sSubModule, string sFormName, ref T frmMainform, ref string sErrorMessage)
        {
            try
            {
                Form oForm = (object)frmMainform as Form;
                if (oForm != null && oForm.Icon == null && Form.ActiveForm != null) oForm.Icon = Form.ActiveForm.Icon;
                return (int)WEI_Helper.RESULT.WEI_SUCCESS;
            }
            catch (Exception ex)
            {
                sErrorMessage = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Initialise", "CWEIManager", "Shared");
                return (int)WEI_Helper.RESULT.WEI_ERROR;
            }
        }
    }

    public class WEI_Helper
    {
        public enum RESULT { WEI_SUCCESS = 1, WEI_ERROR = -1, WEI_IGNORE = 2 }
    }

    /// <summary>Adapts a form of a module to the user's interface settings.</summary>
    public class CGuiApi
    {
        public int CustomiseUI(string subModuleName, ref Form frmMainform, ref string sErrorMessage)
        {
            return (int)WEI_Helper.RESULT.WEI_SUCCESS;
        }
    }

    /// <summary>Reads and writes values of the program's XML settings file: &lt;Config&gt;&lt;Section Key="value"/&gt;&lt;/Config&gt;.</summary>
    public class Manager
    {
        public static int ReadData(string sSection, string sKey, ref string rsValue, string sFile, ref string rsErr)
        {
            try
            {
                if (!File.Exists(sFile)) return 0;
                XmlDocument oDoc = new XmlDocument();
                oDoc.Load(sFile);
                XmlElement oSection = oDoc.DocumentElement[sSection];
                if (oSection == null || !oSection.HasAttribute(sKey)) return 0;
                rsValue = oSection.GetAttribute(sKey);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }

        public static int WriteData(string sSection, string sKey, string sValue, string sFile, ref string rsErr)
        {
            try
            {
                XmlDocument oDoc = new XmlDocument();
                if (File.Exists(sFile)) oDoc.Load(sFile);
                else oDoc.AppendChild(oDoc.CreateElement("Config"));
                XmlElement oSection = oDoc.DocumentElement[sSection];
                if (oSection == null) oSection = (XmlElement)oDoc.DocumentElement.AppendChild(oDoc.CreateElement(sSection));
                oSection.SetAttribute(sKey, sValue);
                oDoc.Save(sFile);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
    }

    /// <summary>Settings of the print paths shared by the screens of one session.</summary>
    public static class Config
    {
        public static bool bULkPrint;
        public static bool ShowPrintIconInAutovue = true;
        public static string sPrintYes = string.Empty;
    }

    /// <summary>Gives a window the system's visual styles.</summary>
    public static class WidowsXP
    {
        public static void XPVisualize(Control oControl)
        {
            if (Application.RenderWithVisualStyles && oControl is Form) ((Form)oControl).AutoScaleMode = AutoScaleMode.Font;
        }
    }

    /// <summary>Texts that the services send encoded (Base64 of UTF-8).</summary>
    public static class Cryptography
    {
        public static int Decrypt_String(string sEncoded, ref string rsDecoded, ref string rsErr)
        {
            try
            {
                rsDecoded = Encoding.UTF8.GetString(Convert.FromBase64String(sEncoded));
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
    }

    public class ApplicationMessage
    {
        public class MsgManager
        {
            public static string getMessage(int iMsgNo)
            {
                return WMsg.MsgManager.GetMessage(iMsgNo.ToString());
            }
        }
    }

}

// A namespace, as the module reads it: inside namespace Document, a bare Document.X is the module's own type.
namespace Shared.Document
{
    public class Attachment
    {
        // The kind of attached file a screen shows, as the bulk attach screen numbers them (1 specter, 2 related, 3 comments, 4 markups, 5 squad check).
        public enum FormName { SpectorFile = 1, AttachmentSpector = 2, Comments = 3, Markup = 4, SquardCheck = 5 }
    }
}

namespace Shared
{
    /// <summary>The first message number of each module's messages (Tools.GetMessage numbers are the base plus the message's own number).</summary>
    public enum WMsgClass { DOCUMENT_MANAGEMENT = 700000 }
}
