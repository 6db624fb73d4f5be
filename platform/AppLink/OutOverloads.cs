namespace AppLink
{
    // The overloads of the AutoCAD link methods that some callers call with "out" where the others pass "ref".
    public static class OutOverloads
    {
        public static WrenchAutoCADLink.ReturnCodes StartAutoCAD(this WrenchAutoCADLink oCad, WrenchAutoCADLink.ShowMode eMode, out string rsErr)
        { rsErr = string.Empty; return oCad.StartAutoCAD(eMode, ref rsErr); }

        public static WrenchAutoCADLink.ReturnCodes CloseDocument(this WrenchAutoCADLink oCad, WrenchAutoCADLink.SaveMode eMode, out string rsErr)
        { rsErr = string.Empty; return oCad.CloseDocument(eMode, ref rsErr); }

        public static WrenchAutoCADLink.ReturnCodes QuitApplication(this WrenchAutoCADLink oCad, out string rsErr)
        { rsErr = string.Empty; return oCad.QuitApplication(ref rsErr); }
    }
}
