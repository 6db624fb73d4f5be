// Stand-in for the CAD file library WW.Cad, which reads a drawing file without AutoCAD: here a drawing's external references, as the AutoCAD stand-in keeps them beside the file ("<file>.refs", one referenced file a line).
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WW.Cad.Model
{
    public class DxfModel
    {
        public List<Tables.DxfBlock> Blocks { get; } = new List<Tables.DxfBlock>();
    }
}

namespace WW.Cad.Model.Tables
{
    // A block of the drawing that stands for another drawing file (an xref).
    public class DxfBlock
    {
        public string ExternalReference { get; internal set; }
    }
}

namespace WW.Cad.IO
{
    public static class DwgReader
    {
        public static Model.DxfModel Read(string sFile)
        {
            if (!File.Exists(sFile)) throw new FileNotFoundException("The drawing can't be found: " + sFile, sFile);
            Model.DxfModel oModel = new Model.DxfModel();
            if (File.Exists(sFile + ".refs"))
                foreach (string sRef in File.ReadAllLines(sFile + ".refs").Where(s => s.Trim().Length > 0))
                    oModel.Blocks.Add(new Model.Tables.DxfBlock { ExternalReference = sRef });
            return oModel;
        }
    }
}
