using System.Windows.Forms;

namespace Search
{
    // The project whose internal status codes CommomSearch.Get_InternalStatus offers.
    public class frmSelectInternalStatusCode : Form
    {
        public int iOrderId = -2;
    }
}
