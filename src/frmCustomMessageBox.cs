/*
 * Shows a message with the system information icon and a caption, and closes on its single button.
 * bDontShow mirrors the checkbox, so the caller can read it after the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Document
{
    public partial class frmCustomMessageBox : Form
    {
        public bool bDontShow = false;

        public frmCustomMessageBox(string strMsg, string MessageBoxCaption)
        {
            InitializeComponent();
          
            picMsgBoxIcon.Image = System.Drawing.Bitmap.FromHicon(SystemIcons.Information.Handle);

            lblMsg.Text = strMsg.ToString();

            this.Text = MessageBoxCaption;
        }


        private void ChkDontShowMsg_CheckedChanged(object sender, EventArgs e)
        {
         // Together the two checks keep bDontShow equal to the box's current state after each
         // change.
         if (ChkDontShowMsg.Checked)
          {
                bDontShow = true;  
          }
         if (!ChkDontShowMsg.Checked)
         {
             bDontShow = false;
         }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
