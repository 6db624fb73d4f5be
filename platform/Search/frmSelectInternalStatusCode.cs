using System.Windows.Forms;
using Shared;

namespace Search
{
    // The project whose internal status codes CommomSearch.Get_InternalStatus offers.
    public class frmSelectInternalStatusCode : Form
    {
        public int iOrderId = -2;

        public frmSelectInternalStatusCode()
        {
        }

        public frmSelectInternalStatusCode(ref Tools roTools)
        {
        }
    }
}
