namespace Teltavex
{
    partial class MainForm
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
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnConnect = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFull = new System.Windows.Forms.ToolStripButton();
            this.btnPip = new System.Windows.Forms.ToolStripButton();
            this.btnPbp = new System.Windows.Forms.ToolStripButton();
            this.btnSplit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFreeze = new KMain.KControls.KToolStripButton();
            this.btnBlank = new KMain.KControls.KToolStripButton();
            this.cmbResolution = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnScale = new System.Windows.Forms.ToolStripButton();
            this.btnImage = new System.Windows.Forms.ToolStripButton();
            this.btnAudio = new System.Windows.Forms.ToolStripButton();
            this.btnProjector = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSave = new System.Windows.Forms.ToolStripButton();
            this.btnLoad = new System.Windows.Forms.ToolStripButton();
            this.inputList = new KMain.KControls.KPushLabelList();
            this.preview = new WindowsManager.WindowManager();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnConnect,
            this.toolStripSeparator1,
            this.btnFull,
            this.btnPip,
            this.btnPbp,
            this.btnSplit,
            this.toolStripSeparator2,
            this.btnFreeze,
            this.btnBlank,
            this.cmbResolution,
            this.toolStripSeparator3,
            this.btnScale,
            this.btnImage,
            this.btnAudio,
            this.btnProjector,
            this.toolStripSeparator4,
            this.btnSave,
            this.btnLoad});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(944, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // btnConnect
            // 
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Text = "Connect";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnFull
            // 
            this.btnFull.Name = "btnFull";
            this.btnFull.Text = "Full";
            this.btnFull.Click += new System.EventHandler(this.btnFull_Click);
            // 
            // btnPip
            // 
            this.btnPip.Name = "btnPip";
            this.btnPip.Text = "PIP";
            this.btnPip.Click += new System.EventHandler(this.btnPip_Click);
            // 
            // btnPbp
            // 
            this.btnPbp.Name = "btnPbp";
            this.btnPbp.Text = "PBP";
            this.btnPbp.Click += new System.EventHandler(this.btnPbp_Click);
            // 
            // btnSplit
            // 
            this.btnSplit.Name = "btnSplit";
            this.btnSplit.Text = "Split";
            this.btnSplit.Click += new System.EventHandler(this.btnSplit_Click);
            // 
            // btnFreeze
            // 
            this.btnFreeze.Checked = true;
            this.btnFreeze.CheckOnClick = true;
            this.btnFreeze.Name = "btnFreeze";
            this.btnFreeze.Text = "Freeze";
            this.btnFreeze.Click += new System.EventHandler(this.btnFreeze_Click);
            // 
            // btnBlank
            // 
            this.btnBlank.CheckOnClick = true;
            this.btnBlank.Name = "btnBlank";
            this.btnBlank.Text = "Blank";
            this.btnBlank.Click += new System.EventHandler(this.btnBlank_Click);
            // 
            // cmbResolution
            // 
            this.cmbResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbResolution.Name = "cmbResolution";
            this.cmbResolution.Size = new System.Drawing.Size(140, 25);
            this.cmbResolution.DropDown += new System.EventHandler(this.cmbResolution_DropDown);
            this.cmbResolution.SelectedIndexChanged += new System.EventHandler(this.cmbResolution_SelectedIndexChanged);
            // 
            // btnScale
            // 
            this.btnScale.Enabled = false;
            this.btnScale.Name = "btnScale";
            this.btnScale.Text = "Scale";
            this.btnScale.Click += new System.EventHandler(this.btnScale_Click);
            // 
            // btnImage
            // 
            this.btnImage.Enabled = false;
            this.btnImage.Name = "btnImage";
            this.btnImage.Text = "Image";
            this.btnImage.Click += new System.EventHandler(this.btnImage_Click);
            // 
            // btnAudio
            // 
            this.btnAudio.Enabled = false;
            this.btnAudio.Name = "btnAudio";
            this.btnAudio.Text = "Audio";
            this.btnAudio.Click += new System.EventHandler(this.btnAudio_Click);
            // 
            // btnProjector
            // 
            this.btnProjector.Enabled = false;
            this.btnProjector.Name = "btnProjector";
            this.btnProjector.Text = "Projector";
            this.btnProjector.Click += new System.EventHandler(this.btnProjector_Click);
            // 
            // btnSave
            // 
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "Save setup";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Text = "Load setup";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // inputList
            // 
            this.inputList.Dock = System.Windows.Forms.DockStyle.Left;
            this.inputList.Location = new System.Drawing.Point(0, 25);
            this.inputList.Name = "inputList";
            this.inputList.Size = new System.Drawing.Size(160, 536);
            this.inputList.TabIndex = 1;
            this.inputList.InputClicked += new KMain.KControls.KPushLabelList.InputClickedHandler(this.inputList_InputClicked);
            // 
            // preview
            // 
            this.preview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.preview.Location = new System.Drawing.Point(160, 25);
            this.preview.Name = "preview";
            this.preview.Size = new System.Drawing.Size(784, 536);
            this.preview.TabIndex = 2;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "xml";
            this.saveFileDialog.Filter = "Setup files (*.xml)|*.xml";
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Setup files (*.xml)|*.xml";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(944, 561);
            this.Controls.Add(this.preview);
            this.Controls.Add(this.inputList);
            this.Controls.Add(this.toolStrip);
            this.Name = "MainForm";
            this.Text = "VP-728";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnConnect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnFull;
        private System.Windows.Forms.ToolStripButton btnPip;
        private System.Windows.Forms.ToolStripButton btnPbp;
        private System.Windows.Forms.ToolStripButton btnSplit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private KMain.KControls.KToolStripButton btnFreeze;
        private KMain.KControls.KToolStripButton btnBlank;
        private System.Windows.Forms.ToolStripComboBox cmbResolution;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnScale;
        private System.Windows.Forms.ToolStripButton btnImage;
        private System.Windows.Forms.ToolStripButton btnAudio;
        private System.Windows.Forms.ToolStripButton btnProjector;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btnSave;
        private System.Windows.Forms.ToolStripButton btnLoad;
        private KMain.KControls.KPushLabelList inputList;
        private WindowsManager.WindowManager preview;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
