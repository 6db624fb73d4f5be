/*
 * Small enumerations the gateway shares, and a text helper that lines up "name: value" lines so
 * that every separator starts in the same column.
 */
using System;
using System.Text;

namespace Nucleus_GateWay
{
    public enum ReturnValue { Error = -1, Fail = 0, Success = 1, Warning = 2 }

    // DOC_INFO_ASSO.ASSOCIATION_TYPE
    public enum AssociationType { Markup = 0, Comment = 1, COMMENT = 1, Specter = 4, SPECTER_ASSOCIATION = 4, Related = 6, SquadCheck = 10, ClientComment = 11, AnnotationFile = 13 }

    public enum ClientMessages { INFORMATION = 0, ERROR = 1, WARNING = 2 }

    public enum ProjectSecurity { None = 0, LevelBasedSecurity = 1 }

    // DOC_INFO.USER_REV_NO_STATUS
    public enum Revision_Status { OVERRIDEN = 1, ASSIGNED = 2 }

    public enum ShowProjIndependentDocs { Deny = 0, Allow = 1 }

    public static class NucleusGateway_Enum
    {
    }

    public class CNucleusTools
    {
        // Lines "name: value" with the values lined up after the longest name.
        public static string AlignText(string sText, string sSeparator)
        {
            if (string.IsNullOrEmpty(sText)) return sText;
            // CRLF is turned into LF before splitting so that no line keeps a trailing carriage
            // return that would spoil the padding.
            string[] asLines = sText.Replace("\r\n", "\n").Split('\n');
            int iWidth = 0;
            // The width is the largest separator position over all lines; lines without the
            // separator give -1 and never raise it.
            foreach (string s in asLines)
            {
                int i = s.IndexOf(sSeparator, StringComparison.Ordinal);
                if (i > iWidth) iWidth = i;
            }
            StringBuilder sb = new StringBuilder();
            foreach (string s in asLines)
            {
                int i = s.IndexOf(sSeparator, StringComparison.Ordinal);
                // With ": " as separator, "a: 1" and "long: 2" give a width of 4, so "a" is padded
                // to "a   " before ": 1"; lines without the separator are copied as they are.
                sb.Append(i < 0 ? s : s.Substring(0, i).PadRight(iWidth) + s.Substring(i)).Append(Environment.NewLine);
            }
            // TrimEnd drops the newline added after the last line, and any trailing blanks of that
            // line with it.
            return sb.ToString().TrimEnd();
        }

        // The same for lines given one by one.
        public static string AlignText(System.Collections.Generic.List<string> lLines, string sSeparator)
        {
            // A null list gives null; an empty list joins to an empty string, which the other
            // overload returns unchanged.
            return lLines == null ? null : AlignText(string.Join("\n", lLines), sSeparator);
        }
    }
}
