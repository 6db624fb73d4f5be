namespace Document
{
    partial class frmBlockInsertionPoints
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBlockInsertionPoints));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nudZScale = new System.Windows.Forms.NumericUpDown();
            this.nudYScale = new System.Windows.Forms.NumericUpDown();
            this.nudXScale = new System.Windows.Forms.NumericUpDown();
            this.nudAngleOfRotation = new System.Windows.Forms.NumericUpDown();
            this.nudInsertionPointZ = new System.Windows.Forms.NumericUpDown();
            this.nudInsertionPointY = new System.Windows.Forms.NumericUpDown();
            this.nudInsertionPointX = new System.Windows.Forms.NumericUpDown();
            this.chkDoNotShow = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudZScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudYScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudXScale)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAngleOfRotation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInsertionPointZ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInsertionPointY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInsertionPointX)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.nudZScale);
            this.groupBox1.Controls.Add(this.nudYScale);
            this.groupBox1.Controls.Add(this.nudXScale);
            this.groupBox1.Controls.Add(this.nudAngleOfRotation);
            this.groupBox1.Controls.Add(this.nudInsertionPointZ);
            this.groupBox1.Controls.Add(this.nudInsertionPointY);
            this.groupBox1.Controls.Add(this.nudInsertionPointX);
            this.groupBox1.Controls.Add(this.chkDoNotShow);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Controls.Add(this.btnOK);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // nudZScale
            // 
            resources.ApplyResources(this.nudZScale, "nudZScale");
            this.nudZScale.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudZScale.Name = "nudZScale";
            this.nudZScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nudYScale
            // 
            resources.ApplyResources(this.nudYScale, "nudYScale");
            this.nudYScale.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudYScale.Name = "nudYScale";
            this.nudYScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nudXScale
            // 
            resources.ApplyResources(this.nudXScale, "nudXScale");
            this.nudXScale.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudXScale.Name = "nudXScale";
            this.nudXScale.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // nudAngleOfRotation
            // 
            resources.ApplyResources(this.nudAngleOfRotation, "nudAngleOfRotation");
            this.nudAngleOfRotation.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.nudAngleOfRotation.Name = "nudAngleOfRotation";
            // 
            // nudInsertionPointZ
            // 
            resources.ApplyResources(this.nudInsertionPointZ, "nudInsertionPointZ");
            this.nudInsertionPointZ.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudInsertionPointZ.Name = "nudInsertionPointZ";
            // 
            // nudInsertionPointY
            // 
            resources.ApplyResources(this.nudInsertionPointY, "nudInsertionPointY");
            this.nudInsertionPointY.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudInsertionPointY.Name = "nudInsertionPointY";
            // 
            // nudInsertionPointX
            // 
            resources.ApplyResources(this.nudInsertionPointX, "nudInsertionPointX");
            this.nudInsertionPointX.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudInsertionPointX.Name = "nudInsertionPointX";
            // 
            // chkDoNotShow
            // 
            resources.ApplyResources(this.chkDoNotShow, "chkDoNotShow");
            this.chkDoNotShow.Name = "chkDoNotShow";
            this.chkDoNotShow.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // frmBlockInsertionPoints
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBlockInsertionPoints";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmBlockInsertionPoints_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudZScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudYScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudXScale)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudAngleOfRotation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInsertionPointZ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInsertionPointY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInsertionPointX)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkDoNotShow;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudZScale;
        private System.Windows.Forms.NumericUpDown nudYScale;
        private System.Windows.Forms.NumericUpDown nudXScale;
        private System.Windows.Forms.NumericUpDown nudAngleOfRotation;
        private System.Windows.Forms.NumericUpDown nudInsertionPointZ;
        private System.Windows.Forms.NumericUpDown nudInsertionPointY;
        private System.Windows.Forms.NumericUpDown nudInsertionPointX;
    }
}
