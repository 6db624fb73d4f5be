// Stands in for the vendor control library's DevExpress.XtraEditors.Mask settings.
namespace DevExpress.XtraEditors.Mask
{
    public enum MaskType { None, DateTime, Numeric, Regular, Simple, Custom }

    public class MaskProperties
    {
        public MaskType MaskType { get; set; }
        public string EditMask { get; set; } = "";
    }
}
