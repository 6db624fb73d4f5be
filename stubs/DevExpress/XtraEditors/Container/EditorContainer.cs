// Stands in for the vendor control library's DevExpress.XtraEditors.Container.EditorContainer (base of the grid and the tree list).
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Container
{
    public class EditorContainer : Control, ISupportInitialize
    {
        private ToolTipController oToolTipController;

        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        // Attaches the controller to this control and to its children, so it is asked for the tooltip under the mouse.
        public ToolTipController ToolTipController
        {
            get { return oToolTipController; }
            set
            {
                oToolTipController = value;
                if (value == null) return;
                value.Attach(this);
                foreach (Control c in Controls) value.Attach(c);
            }
        }

        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }
}
