namespace uctrlScope
{
    partial class rtcaScope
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.swScopeMeas = new NationalInstruments.UI.WindowsForms.Switch();
            this.swNormSingle = new NationalInstruments.UI.WindowsForms.Switch();
            this.swRiseFall = new NationalInstruments.UI.WindowsForms.Switch();
            this.swTopBottom = new NationalInstruments.UI.WindowsForms.Switch();
            this.btnSingleShot = new System.Windows.Forms.Button();
            this.btnSaveWF1 = new System.Windows.Forms.Button();
            this.btnSaveWF2 = new System.Windows.Forms.Button();
            this.btnDelWF = new System.Windows.Forms.Button();
            this.numBlkCnt = new System.Windows.Forms.NumericUpDown();
            this.cboSrcCh1 = new System.Windows.Forms.ComboBox();
            this.cboSrcCh2 = new System.Windows.Forms.ComboBox();
            this.cboTrigSrc = new System.Windows.Forms.ComboBox();
            this.chkCh1 = new System.Windows.Forms.CheckBox();
            this.chkCh2 = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numBlkCnt)).BeginInit();
            this.SuspendLayout();
            // 
            // swScopeMeas
            // 
            this.swScopeMeas.Location = new System.Drawing.Point(8, 8);
            this.swScopeMeas.Name = "swScopeMeas";
            this.swScopeMeas.Size = new System.Drawing.Size(120, 28);
            this.swScopeMeas.TabIndex = 0;
            this.swScopeMeas.Text = "Scope / Measurement";
            this.swScopeMeas.StateChanged += new System.EventHandler<NationalInstruments.UI.ActionEventArgs>(this.swScopeMeas_StateChanged);
            // 
            // swNormSingle
            // 
            this.swNormSingle.Location = new System.Drawing.Point(136, 8);
            this.swNormSingle.Name = "swNormSingle";
            this.swNormSingle.Size = new System.Drawing.Size(120, 28);
            this.swNormSingle.TabIndex = 1;
            this.swNormSingle.Text = "Normal / Single";
            this.swNormSingle.StateChanged += new System.EventHandler<NationalInstruments.UI.ActionEventArgs>(this.swNormSingle_StateChanged);
            // 
            // swRiseFall
            // 
            this.swRiseFall.Location = new System.Drawing.Point(264, 8);
            this.swRiseFall.Name = "swRiseFall";
            this.swRiseFall.Size = new System.Drawing.Size(120, 28);
            this.swRiseFall.TabIndex = 2;
            this.swRiseFall.Text = "Rising / Falling";
            this.swRiseFall.StateChanged += new System.EventHandler<NationalInstruments.UI.ActionEventArgs>(this.swRiseFall_StateChanged);
            // 
            // swTopBottom
            // 
            this.swTopBottom.Location = new System.Drawing.Point(392, 8);
            this.swTopBottom.Name = "swTopBottom";
            this.swTopBottom.Size = new System.Drawing.Size(120, 28);
            this.swTopBottom.TabIndex = 3;
            this.swTopBottom.Text = "Top / Bottom";
            this.swTopBottom.StateChanged += new System.EventHandler<NationalInstruments.UI.ActionEventArgs>(this.swTopBottom_StateChanged);
            // 
            // btnSingleShot
            // 
            this.btnSingleShot.Location = new System.Drawing.Point(8, 44);
            this.btnSingleShot.Name = "btnSingleShot";
            this.btnSingleShot.Size = new System.Drawing.Size(120, 28);
            this.btnSingleShot.TabIndex = 4;
            this.btnSingleShot.Text = "Single Shot";
            this.btnSingleShot.Click += new System.EventHandler(this.btnSingleShot_Click);
            // 
            // btnSaveWF1
            // 
            this.btnSaveWF1.Location = new System.Drawing.Point(136, 44);
            this.btnSaveWF1.Name = "btnSaveWF1";
            this.btnSaveWF1.Size = new System.Drawing.Size(120, 28);
            this.btnSaveWF1.TabIndex = 5;
            this.btnSaveWF1.Text = "Save WF1";
            this.btnSaveWF1.Click += new System.EventHandler(this.btnSaveWF1_Click);
            // 
            // btnSaveWF2
            // 
            this.btnSaveWF2.Location = new System.Drawing.Point(264, 44);
            this.btnSaveWF2.Name = "btnSaveWF2";
            this.btnSaveWF2.Size = new System.Drawing.Size(120, 28);
            this.btnSaveWF2.TabIndex = 6;
            this.btnSaveWF2.Text = "Save WF2";
            this.btnSaveWF2.Click += new System.EventHandler(this.btnSaveWF2_Click);
            // 
            // btnDelWF
            // 
            this.btnDelWF.Location = new System.Drawing.Point(392, 44);
            this.btnDelWF.Name = "btnDelWF";
            this.btnDelWF.Size = new System.Drawing.Size(120, 28);
            this.btnDelWF.TabIndex = 7;
            this.btnDelWF.Text = "Delete WF";
            this.btnDelWF.Click += new System.EventHandler(this.btnDelWF_Click);
            // 
            // numBlkCnt
            // 
            this.numBlkCnt.Location = new System.Drawing.Point(8, 80);
            this.numBlkCnt.Name = "numBlkCnt";
            this.numBlkCnt.Size = new System.Drawing.Size(120, 21);
            this.numBlkCnt.TabIndex = 8;
            this.numBlkCnt.ValueChanged += new System.EventHandler(this.numBlkCnt_ValueChanged);
            // 
            // cboSrcCh1
            // 
            this.cboSrcCh1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSrcCh1.Location = new System.Drawing.Point(136, 80);
            this.cboSrcCh1.Name = "cboSrcCh1";
            this.cboSrcCh1.Size = new System.Drawing.Size(120, 21);
            this.cboSrcCh1.TabIndex = 9;
            this.cboSrcCh1.SelectedIndexChanged += new System.EventHandler(this.cboSrcCh1_SelectedIndexChanged);
            // 
            // cboSrcCh2
            // 
            this.cboSrcCh2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSrcCh2.Location = new System.Drawing.Point(264, 80);
            this.cboSrcCh2.Name = "cboSrcCh2";
            this.cboSrcCh2.Size = new System.Drawing.Size(120, 21);
            this.cboSrcCh2.TabIndex = 10;
            this.cboSrcCh2.SelectedIndexChanged += new System.EventHandler(this.cboSrcCh2_SelectedIndexChanged);
            // 
            // cboTrigSrc
            // 
            this.cboTrigSrc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTrigSrc.Location = new System.Drawing.Point(392, 80);
            this.cboTrigSrc.Name = "cboTrigSrc";
            this.cboTrigSrc.Size = new System.Drawing.Size(120, 21);
            this.cboTrigSrc.TabIndex = 11;
            this.cboTrigSrc.SelectedIndexChanged += new System.EventHandler(this.cboTrigSrc_SelectedIndexChanged);
            // 
            // chkCh1
            // 
            this.chkCh1.Location = new System.Drawing.Point(8, 112);
            this.chkCh1.Name = "chkCh1";
            this.chkCh1.Size = new System.Drawing.Size(120, 24);
            this.chkCh1.TabIndex = 12;
            this.chkCh1.Text = "Ch1";
            this.chkCh1.CheckedChanged += new System.EventHandler(this.chkCh1_CheckedChanged);
            // 
            // chkCh2
            // 
            this.chkCh2.Location = new System.Drawing.Point(136, 112);
            this.chkCh2.Name = "chkCh2";
            this.chkCh2.Size = new System.Drawing.Size(120, 24);
            this.chkCh2.TabIndex = 13;
            this.chkCh2.Text = "Ch2";
            this.chkCh2.CheckedChanged += new System.EventHandler(this.chkCh2_CheckedChanged);
            // 
            // rtcaScope
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.swScopeMeas);
            this.Controls.Add(this.swNormSingle);
            this.Controls.Add(this.swRiseFall);
            this.Controls.Add(this.swTopBottom);
            this.Controls.Add(this.btnSingleShot);
            this.Controls.Add(this.btnSaveWF1);
            this.Controls.Add(this.btnSaveWF2);
            this.Controls.Add(this.btnDelWF);
            this.Controls.Add(this.numBlkCnt);
            this.Controls.Add(this.cboSrcCh1);
            this.Controls.Add(this.cboSrcCh2);
            this.Controls.Add(this.cboTrigSrc);
            this.Controls.Add(this.chkCh1);
            this.Controls.Add(this.chkCh2);
            this.Name = "rtcaScope";
            this.Size = new System.Drawing.Size(520, 144);
            ((System.ComponentModel.ISupportInitialize)(this.numBlkCnt)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private NationalInstruments.UI.WindowsForms.Switch swScopeMeas;
        private NationalInstruments.UI.WindowsForms.Switch swNormSingle;
        private NationalInstruments.UI.WindowsForms.Switch swRiseFall;
        private NationalInstruments.UI.WindowsForms.Switch swTopBottom;
        private System.Windows.Forms.Button btnSingleShot;
        private System.Windows.Forms.Button btnSaveWF1;
        private System.Windows.Forms.Button btnSaveWF2;
        private System.Windows.Forms.Button btnDelWF;
        private System.Windows.Forms.NumericUpDown numBlkCnt;
        private System.Windows.Forms.ComboBox cboSrcCh1;
        private System.Windows.Forms.ComboBox cboSrcCh2;
        private System.Windows.Forms.ComboBox cboTrigSrc;
        private System.Windows.Forms.CheckBox chkCh1;
        private System.Windows.Forms.CheckBox chkCh2;
    }
}
