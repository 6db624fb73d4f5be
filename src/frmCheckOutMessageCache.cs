/*
 * Shows a Yes/No prompt with a caller-supplied message and a "do not show again" box, and reports
 * the result through two public fields. The caller passes the text to the constructor, shows the
 * form, and reads bYes and bDotonshow after it closes. Load copies the text into the label and
 * hides the title-bar buttons. Each of Yes and No sets bYes and then closes the form, and the
 * checkbox handler keeps bDotonshow equal to the box's state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using Shared;
using System.Drawing.Text;

namespace Document
{
    /// <summary>
    /// Summary description for frmCheckOutMessageCache.
    /// </summary>
    public class frmCheckOutMessageCache : System.Windows.Forms.Form
    {
        
        private System.Windows.Forms.Button btnchkno;
        private System.Windows.Forms.Button btnchkYes;
        private System.Windows.Forms.CheckBox ChkDontshowCheckoutmsg;
        private System.Windows.Forms.Label lblCheckoutMsg;
        /// <summary>
        /// Holds the prompt text until Load. The parameterless constructor leaves it empty, so the
        /// label shows no message.
        /// </summary>
        private string lblmsg = string.Empty;
        /// <summary>
        /// Starts true and only the No button sets it false, so a close by any other route reads as
        /// Yes.
        /// </summary>
        public bool bYes = true;
        /// <summary>
        /// Tracks the checkbox; it stays false unless the user ticks the box.
        /// </summary>
        public bool bDotonshow = false;
        private Panel panel4;        
        private PictureBox pictureBox1;
        private System.ComponentModel.IContainer components = null;

        public frmCheckOutMessageCache()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }
        public frmCheckOutMessageCache(string sMSG)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            lblmsg = sMSG;
        }
        private void btnchkYes_Click(object sender, System.EventArgs e)
        {                      
            bYes = true;            
            this.Close();
        }

        private void btnchkno_Click(object sender, System.EventArgs e)
        {
            bYes = false;
            this.Close();
        }

        private void ChkDontshowCheckoutmsg_CheckedChanged(object sender, System.EventArgs e)
        {
            if (ChkDontshowCheckoutmsg.Checked)
            {
                bDotonshow = true;
            }
            if (!ChkDontshowCheckoutmsg.Checked)
            {
                bDotonshow = false;
            }
        }

        private void frmCheckOutMessageCache_Load(object sender, System.EventArgs e)
        {
            lblCheckoutMsg.Text = lblmsg.ToString();            
        }
        #region "Form Events"
        /// <summary>
        /// This Event calls when the form loads
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmCheckOutMessageCache_Load_1(object sender, System.EventArgs e)
        {
            // The label is AutoSize, so longer messages widen it to the right of the icon panel.
            lblCheckoutMsg.Text = lblmsg.ToString();
            // Removing the control box drops the title-bar close button, leaving Yes and No as the
            // buttons that end the prompt.
            this.ControlBox = false;
        }
        /// <summary>
        /// This Event calls when user clicks Yes Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnchkYes_Click_1(object sender, System.EventArgs e)
        {
            // The result is set before Close so it is already in place when the caller reads it
            // after the form closes.
            bYes = true;
            this.Close();
        }
        /// <summary>
        /// This Event calls when user clicks No Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnchkno_Click_1(object sender, System.EventArgs e)
        {
            // Set to false before closing so the caller sees No.
            bYes = false;
            this.Close();
        }
        /// <summary>
        /// This Event calls when user clicks or UnClicks the CheckBox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChkDontshowCheckoutmsg_CheckedChanged_1(object sender, System.EventArgs e)
        {
            // Copies the box's state into bDotonshow on every change, so unticking resets it to
            // false.
            if (ChkDontshowCheckoutmsg.Checked == true)
            {
                bDotonshow = true;
            }
            if (ChkDontshowCheckoutmsg.Checked == false)
            {
                bDotonshow = false;
            }
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCheckOutMessageCache));
            this.btnchkno = new System.Windows.Forms.Button();
            this.btnchkYes = new System.Windows.Forms.Button();
            this.ChkDontshowCheckoutmsg = new System.Windows.Forms.CheckBox();
            this.lblCheckoutMsg = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnchkno
            // 
            this.btnchkno.Location = new System.Drawing.Point(461, 79);
            this.btnchkno.Name = "btnchkno";
            this.btnchkno.Size = new System.Drawing.Size(75, 24);
            this.btnchkno.TabIndex = 7;
            this.btnchkno.Text = "No";
            this.btnchkno.UseVisualStyleBackColor = true;
            this.btnchkno.Click += new System.EventHandler(this.btnchkno_Click_1);
            // 
            // btnchkYes
            // 
            this.btnchkYes.Location = new System.Drawing.Point(380, 79);
            this.btnchkYes.Name = "btnchkYes";
            this.btnchkYes.Size = new System.Drawing.Size(75, 24);
            this.btnchkYes.TabIndex = 6;
            this.btnchkYes.Text = "Yes";
            this.btnchkYes.UseVisualStyleBackColor = true;
            this.btnchkYes.Click += new System.EventHandler(this.btnchkYes_Click_1);
            // 
            // ChkDontshowCheckoutmsg
            // 
            this.ChkDontshowCheckoutmsg.AutoSize = true;
            this.ChkDontshowCheckoutmsg.Location = new System.Drawing.Point(69, 67);
            this.ChkDontshowCheckoutmsg.Name = "ChkDontshowCheckoutmsg";
            this.ChkDontshowCheckoutmsg.Size = new System.Drawing.Size(182, 17);
            this.ChkDontshowCheckoutmsg.TabIndex = 5;
            this.ChkDontshowCheckoutmsg.Text = "Do not show this message again.";
            this.ChkDontshowCheckoutmsg.UseVisualStyleBackColor = true;
            this.ChkDontshowCheckoutmsg.CheckedChanged += new System.EventHandler(this.ChkDontshowCheckoutmsg_CheckedChanged_1);
            // 
            // lblCheckoutMsg
            // 
            this.lblCheckoutMsg.AutoSize = true;
            this.lblCheckoutMsg.Location = new System.Drawing.Point(66, 26);
            this.lblCheckoutMsg.Name = "lblCheckoutMsg";
            this.lblCheckoutMsg.Size = new System.Drawing.Size(37, 13);
            this.lblCheckoutMsg.TabIndex = 4;
            this.lblCheckoutMsg.Text = "lblMsg";
            // 
            // panel4
            // 
            this.panel4.AutoSize = true;
            this.panel4.Controls.Add(this.pictureBox1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(66, 115);
            this.panel4.TabIndex = 8;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Document.Properties.Resources.Export_Wizard;
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(9, 26);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(54, 41);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // frmCheckOutMessageCache
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(582, 115);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.btnchkno);
            this.Controls.Add(this.btnchkYes);
            this.Controls.Add(this.ChkDontshowCheckoutmsg);
            this.Controls.Add(this.lblCheckoutMsg);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmCheckOutMessageCache";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wrench Enterprise";
            this.TransparencyKey = System.Drawing.Color.LightGray;
            this.Load += new System.EventHandler(this.frmCheckOutMessageCache_Load_1);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
