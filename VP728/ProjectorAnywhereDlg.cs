/*
 * Shows and edits a connected device's projector geometry settings in a Windows Forms dialog:
 * compensation type, projector location, horizontal and vertical keystone, pincushion, rotation,
 * and eight diagonal corner coordinates. On load it queues a one-shot read of every parameter on
 * the connection's cycle sender. A 3-second timer then copies the values found in the DeviceSetup
 * object into the controls, and enables only the controls that belong to the current compensation
 * type. Each user edit goes to the device as a single command through SetValueToDevice. The shared
 * ignoreEvents flag stops those sends while the code itself is writing control values, so values
 * read from the device are not echoed back. SetConnection and SetSetup supply the two
 * collaborators and are meant to be called before the dialog loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Teltavex
{
    /// <summary>
    /// Dialog class; the combo item order set in InitializeComponent is the numbering used on the
    /// wire, so reordering items changes what is sent.
    /// </summary>
    public class projectorAnywhereDlg : KMain.KDialog
    {
        /// <summary>
        /// Used both for queued reads through its CycleSender and for direct writes; while null,
        /// LoadValuesFromDevice does nothing.
        /// </summary>
        private SydaLia.Connections.Connection connect = null;
        /// <summary>
        /// Holds the values the device has reported; polled on every timer tick, and while null
        /// LoadValuesFromSetup returns at once.
        /// </summary>
        private DeviceSetup setup = null;
        /// <summary>
        /// True while the code sets control values itself, so the change handlers return without
        /// sending anything to the device.
        /// </summary>
        private bool ignoreEvents;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so the Tick handler can touch controls
        /// directly.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer = new System.Windows.Forms.Timer();

        public projectorAnywhereDlg()
        {
            InitializeComponent();

            // 3000 ms between reloads from setup; started in Load, stopped on close, and restarted
            // around each write.
            refreshTimer.Interval = 3000;
            refreshTimer.Tick += refreshTimer_Tick;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Each slider is linked through NudLevel to its companion box, and both share one range:
        /// horizontal keystone ±40, vertical ±30, pincushion ±20, rotation ±180. The TLX, TLY, TRY
        /// and BLX boxes accept 0..999, while TRX, BRX, BLY and BRY accept -999..0. Type items are
        /// 0 Keystone, 1 Anyplace, 2 Rotation; location items are 0 Front through 3 Rear Ceiling.
        /// </summary>
        private void InitializeComponent()
        {
            this.upDownRotation = new System.Windows.Forms.NumericUpDown();
            this.upDownPincushion = new System.Windows.Forms.NumericUpDown();
            this.upDownVKeystone = new System.Windows.Forms.NumericUpDown();
            this.upDownHKeystone = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.kComboType = new KMain.KControls.KCombo();
            this.kSliderRotation = new KMain.KControls.KSlider();
            this.label4 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.kSliderPincushion = new KMain.KControls.KSlider();
            this.label9 = new System.Windows.Forms.Label();
            this.kSliderVKeystone = new KMain.KControls.KSlider();
            this.kSliderHKeystone = new KMain.KControls.KSlider();
            this.kComboProjectorLocation = new KMain.KControls.KCombo();
            this.kButtonRefresh = new KMain.KControls.KButton();
            this.kButtonReset = new KMain.KControls.KButton();
            this.okButton = new KMain.KControls.KButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.nudDiagonalTLX = new System.Windows.Forms.NumericUpDown();
            this.nudDiagonalBRY = new System.Windows.Forms.NumericUpDown();
            this.nudDiagonalBRX = new System.Windows.Forms.NumericUpDown();
            this.nudDiagonalTRY = new System.Windows.Forms.NumericUpDown();
            this.nudDiagonalTRX = new System.Windows.Forms.NumericUpDown();
            this.nudDiagonalBLX = new System.Windows.Forms.NumericUpDown();
            this.nudDiagonalBLY = new System.Windows.Forms.NumericUpDown();
            this.nudDiagonalTLY = new System.Windows.Forms.NumericUpDown();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.upDownRotation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPincushion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownVKeystone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownHKeystone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalTLX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalBRY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalBRX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalTRY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalTRX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalBLX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalBLY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalTLY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
            this.SuspendLayout();
            // 
            // upDownRotation
            // 
            this.upDownRotation.Location = new System.Drawing.Point(415, 285);
            this.upDownRotation.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.upDownRotation.Minimum = new decimal(new int[] {
            180,
            0,
            0,
            -2147483648});
            this.upDownRotation.Name = "upDownRotation";
            this.upDownRotation.Size = new System.Drawing.Size(45, 20);
            this.upDownRotation.TabIndex = 133;
            // 
            // upDownPincushion
            // 
            this.upDownPincushion.Location = new System.Drawing.Point(415, 240);
            this.upDownPincushion.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.upDownPincushion.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.upDownPincushion.Name = "upDownPincushion";
            this.upDownPincushion.Size = new System.Drawing.Size(45, 20);
            this.upDownPincushion.TabIndex = 132;
            // 
            // upDownVKeystone
            // 
            this.upDownVKeystone.Location = new System.Drawing.Point(415, 195);
            this.upDownVKeystone.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.upDownVKeystone.Minimum = new decimal(new int[] {
            30,
            0,
            0,
            -2147483648});
            this.upDownVKeystone.Name = "upDownVKeystone";
            this.upDownVKeystone.Size = new System.Drawing.Size(45, 20);
            this.upDownVKeystone.TabIndex = 131;
            // 
            // upDownHKeystone
            // 
            this.upDownHKeystone.Location = new System.Drawing.Point(415, 150);
            this.upDownHKeystone.Maximum = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.upDownHKeystone.Minimum = new decimal(new int[] {
            40,
            0,
            0,
            -2147483648});
            this.upDownHKeystone.Name = "upDownHKeystone";
            this.upDownHKeystone.Size = new System.Drawing.Size(45, 20);
            this.upDownHKeystone.TabIndex = 130;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.White;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label10.Location = new System.Drawing.Point(24, 330);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(145, 16);
            this.label10.TabIndex = 128;
            this.label10.Text = "Diagonal Projection";
            // 
            // kComboType
            // 
            this.kComboType.BackColor = System.Drawing.Color.White;
            this.kComboType.IsEnabled = true;
            this.kComboType.ListItems.Add("Keystone");
            this.kComboType.ListItems.Add("Anyplace");
            this.kComboType.ListItems.Add("Rotation");
            this.kComboType.Location = new System.Drawing.Point(224, 50);
            this.kComboType.Name = "kComboType";
            this.kComboType.Open = false;
            this.kComboType.SelectedIndex = -1;
            this.kComboType.SelectedItem = "";
            this.kComboType.ShowLines = 3;
            this.kComboType.Size = new System.Drawing.Size(174, 24);
            this.kComboType.TabIndex = 127;
            this.kComboType.TextBold = false;
            this.kComboType.TextSize = 8;
            this.kComboType.TextValue = "";
            this.kComboType.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboType_SelectionChanged);
            // 
            // kSliderRotation
            // 
            this.kSliderRotation.BackgroundColor = System.Drawing.Color.White;
            this.kSliderRotation.Inverted = false;
            this.kSliderRotation.IsEnabled = true;
            this.kSliderRotation.LblLevel = null;
            this.kSliderRotation.Level = 0;
            this.kSliderRotation.Location = new System.Drawing.Point(225, 285);
            this.kSliderRotation.Max = 180;
            this.kSliderRotation.Min = -180;
            this.kSliderRotation.Name = "kSliderRotation";
            this.kSliderRotation.NudLevel = this.upDownRotation;
            this.kSliderRotation.PathColor = System.Drawing.Color.Silver;
            this.kSliderRotation.PathThickness = 1;
            this.kSliderRotation.Size = new System.Drawing.Size(173, 20);
            this.kSliderRotation.SliderImage = null;
            this.kSliderRotation.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderRotation.TabIndex = 126;
            this.kSliderRotation.ThickStyle = false;
            this.kSliderRotation.Vertical = false;
            this.kSliderRotation.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderRotation_levelValueChange);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label4.Location = new System.Drawing.Point(24, 240);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(189, 16);
            this.label4.TabIndex = 122;
            this.label4.Text = "Pincushion / Barrel Effects";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.White;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label14.Location = new System.Drawing.Point(24, 56);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(147, 16);
            this.label14.TabIndex = 125;
            this.label14.Text = "Compensation Type";
            // 
            // kSliderPincushion
            // 
            this.kSliderPincushion.BackgroundColor = System.Drawing.Color.White;
            this.kSliderPincushion.Inverted = false;
            this.kSliderPincushion.IsEnabled = true;
            this.kSliderPincushion.LblLevel = null;
            this.kSliderPincushion.Level = 0;
            this.kSliderPincushion.Location = new System.Drawing.Point(224, 240);
            this.kSliderPincushion.Max = 20;
            this.kSliderPincushion.Min = -20;
            this.kSliderPincushion.Name = "kSliderPincushion";
            this.kSliderPincushion.NudLevel = this.upDownPincushion;
            this.kSliderPincushion.PathColor = System.Drawing.Color.Silver;
            this.kSliderPincushion.PathThickness = 1;
            this.kSliderPincushion.Size = new System.Drawing.Size(173, 20);
            this.kSliderPincushion.SliderImage = null;
            this.kSliderPincushion.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderPincushion.TabIndex = 123;
            this.kSliderPincushion.ThickStyle = false;
            this.kSliderPincushion.Vertical = false;
            this.kSliderPincushion.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderPincushion_levelValueChange);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.White;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label9.Location = new System.Drawing.Point(24, 285);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(146, 16);
            this.label9.TabIndex = 124;
            this.label9.Text = "Rotation in Degrees";
            // 
            // kSliderVKeystone
            // 
            this.kSliderVKeystone.BackgroundColor = System.Drawing.Color.White;
            this.kSliderVKeystone.Inverted = false;
            this.kSliderVKeystone.IsEnabled = true;
            this.kSliderVKeystone.LblLevel = null;
            this.kSliderVKeystone.Level = 0;
            this.kSliderVKeystone.Location = new System.Drawing.Point(224, 195);
            this.kSliderVKeystone.Max = 30;
            this.kSliderVKeystone.Min = -30;
            this.kSliderVKeystone.Name = "kSliderVKeystone";
            this.kSliderVKeystone.NudLevel = this.upDownVKeystone;
            this.kSliderVKeystone.PathColor = System.Drawing.Color.Silver;
            this.kSliderVKeystone.PathThickness = 1;
            this.kSliderVKeystone.Size = new System.Drawing.Size(173, 20);
            this.kSliderVKeystone.SliderImage = null;
            this.kSliderVKeystone.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderVKeystone.TabIndex = 121;
            this.kSliderVKeystone.ThickStyle = false;
            this.kSliderVKeystone.Vertical = false;
            this.kSliderVKeystone.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderVKeystone_levelValueChange);
            // 
            // kSliderHKeystone
            // 
            this.kSliderHKeystone.BackgroundColor = System.Drawing.Color.White;
            this.kSliderHKeystone.Inverted = false;
            this.kSliderHKeystone.IsEnabled = true;
            this.kSliderHKeystone.LblLevel = null;
            this.kSliderHKeystone.Level = 0;
            this.kSliderHKeystone.Location = new System.Drawing.Point(224, 150);
            this.kSliderHKeystone.Max = 40;
            this.kSliderHKeystone.Min = -40;
            this.kSliderHKeystone.Name = "kSliderHKeystone";
            this.kSliderHKeystone.NudLevel = this.upDownHKeystone;
            this.kSliderHKeystone.PathColor = System.Drawing.Color.Silver;
            this.kSliderHKeystone.PathThickness = 1;
            this.kSliderHKeystone.Size = new System.Drawing.Size(173, 20);
            this.kSliderHKeystone.SliderImage = null;
            this.kSliderHKeystone.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderHKeystone.TabIndex = 120;
            this.kSliderHKeystone.ThickStyle = false;
            this.kSliderHKeystone.Vertical = false;
            this.kSliderHKeystone.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderHKeystone_levelValueChange);
            // 
            // kComboProjectorLocation
            // 
            this.kComboProjectorLocation.BackColor = System.Drawing.Color.White;
            this.kComboProjectorLocation.IsEnabled = true;
            this.kComboProjectorLocation.ListItems.Add("Front");
            this.kComboProjectorLocation.ListItems.Add("Ceiling");
            this.kComboProjectorLocation.ListItems.Add("Rear");
            this.kComboProjectorLocation.ListItems.Add("Rear Ceiling");
            this.kComboProjectorLocation.Location = new System.Drawing.Point(224, 87);
            this.kComboProjectorLocation.Name = "kComboProjectorLocation";
            this.kComboProjectorLocation.Open = false;
            this.kComboProjectorLocation.SelectedIndex = -1;
            this.kComboProjectorLocation.SelectedItem = "";
            this.kComboProjectorLocation.ShowLines = 3;
            this.kComboProjectorLocation.Size = new System.Drawing.Size(174, 24);
            this.kComboProjectorLocation.TabIndex = 119;
            this.kComboProjectorLocation.TextBold = false;
            this.kComboProjectorLocation.TextSize = 8;
            this.kComboProjectorLocation.TextValue = "";
            this.kComboProjectorLocation.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboProjectorLocation_SelectionChanged);
            // 
            // kButtonRefresh
            // 
            this.kButtonRefresh.ActualColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(149)))), ((int)(((byte)(153)))));
            this.kButtonRefresh.BackColor = System.Drawing.Color.White;
            this.kButtonRefresh.ButtonBorderColor = System.Drawing.Color.White;
            this.kButtonRefresh.ButtonEnabled = true;
            this.kButtonRefresh.ButtonText = "Refresh";
            this.kButtonRefresh.DrawImage = false;
            this.kButtonRefresh.Image = null;
            this.kButtonRefresh.ImagePosition = new System.Drawing.Point(0, 0);
            this.kButtonRefresh.Location = new System.Drawing.Point(27, 540);
            this.kButtonRefresh.Name = "kButtonRefresh";
            this.kButtonRefresh.Seleceted = false;
            this.kButtonRefresh.SelecetedImage = null;
            this.kButtonRefresh.SelectOnClick = false;
            this.kButtonRefresh.Size = new System.Drawing.Size(125, 24);
            this.kButtonRefresh.TabIndex = 118;
            this.kButtonRefresh.Click += new System.EventHandler(this.kButtonRefresh_Click);
            // 
            // kButtonReset
            // 
            this.kButtonReset.ActualColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(149)))), ((int)(((byte)(153)))));
            this.kButtonReset.BackColor = System.Drawing.Color.White;
            this.kButtonReset.ButtonBorderColor = System.Drawing.Color.White;
            this.kButtonReset.ButtonEnabled = true;
            this.kButtonReset.ButtonText = "Reset to defaults";
            this.kButtonReset.DrawImage = false;
            this.kButtonReset.Image = null;
            this.kButtonReset.ImagePosition = new System.Drawing.Point(0, 0);
            this.kButtonReset.Location = new System.Drawing.Point(27, 579);
            this.kButtonReset.Name = "kButtonReset";
            this.kButtonReset.Seleceted = false;
            this.kButtonReset.SelecetedImage = null;
            this.kButtonReset.SelectOnClick = false;
            this.kButtonReset.Size = new System.Drawing.Size(125, 24);
            this.kButtonReset.TabIndex = 117;
            this.kButtonReset.Click += new System.EventHandler(this.kButtonReset_Click);
            // 
            // okButton
            // 
            this.okButton.ActualColor = System.Drawing.Color.FromArgb(((int)(((byte)(148)))), ((int)(((byte)(149)))), ((int)(((byte)(153)))));
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.BackColor = System.Drawing.Color.Transparent;
            this.okButton.ButtonBorderColor = System.Drawing.Color.White;
            this.okButton.ButtonEnabled = true;
            this.okButton.ButtonText = "Close";
            this.okButton.DrawImage = false;
            this.okButton.Image = null;
            this.okButton.ImagePosition = new System.Drawing.Point(0, 0);
            this.okButton.Location = new System.Drawing.Point(381, 579);
            this.okButton.Name = "okButton";
            this.okButton.Seleceted = false;
            this.okButton.SelecetedImage = null;
            this.okButton.SelectOnClick = false;
            this.okButton.Size = new System.Drawing.Size(85, 26);
            this.okButton.TabIndex = 115;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label2.Location = new System.Drawing.Point(24, 150);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(146, 16);
            this.label2.TabIndex = 113;
            this.label2.Text = "Horizontal Keystone";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label3.Location = new System.Drawing.Point(24, 195);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(129, 16);
            this.label3.TabIndex = 114;
            this.label3.Text = "Vertical Keystone";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label6.Location = new System.Drawing.Point(24, 90);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(134, 16);
            this.label6.TabIndex = 116;
            this.label6.Text = "Projector Location";
            // 
            // nudDiagonalTLX
            // 
            this.nudDiagonalTLX.Location = new System.Drawing.Point(224, 330);
            this.nudDiagonalTLX.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudDiagonalTLX.Name = "nudDiagonalTLX";
            this.nudDiagonalTLX.Size = new System.Drawing.Size(45, 20);
            this.nudDiagonalTLX.TabIndex = 134;
            this.nudDiagonalTLX.ValueChanged += new System.EventHandler(this.nudDiagonalTLX_ValueChanged);
            // 
            // nudDiagonalBRY
            // 
            this.nudDiagonalBRY.Location = new System.Drawing.Point(415, 481);
            this.nudDiagonalBRY.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nudDiagonalBRY.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
            this.nudDiagonalBRY.Name = "nudDiagonalBRY";
            this.nudDiagonalBRY.Size = new System.Drawing.Size(45, 20);
            this.nudDiagonalBRY.TabIndex = 135;
            this.nudDiagonalBRY.ValueChanged += new System.EventHandler(this.nudDiagonalBRY_ValueChanged);
            // 
            // nudDiagonalBRX
            // 
            this.nudDiagonalBRX.Location = new System.Drawing.Point(415, 455);
            this.nudDiagonalBRX.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nudDiagonalBRX.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
            this.nudDiagonalBRX.Name = "nudDiagonalBRX";
            this.nudDiagonalBRX.Size = new System.Drawing.Size(45, 20);
            this.nudDiagonalBRX.TabIndex = 136;
            this.nudDiagonalBRX.ValueChanged += new System.EventHandler(this.nudDiagonalBRX_ValueChanged);
            // 
            // nudDiagonalTRY
            // 
            this.nudDiagonalTRY.Location = new System.Drawing.Point(415, 356);
            this.nudDiagonalTRY.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudDiagonalTRY.Name = "nudDiagonalTRY";
            this.nudDiagonalTRY.Size = new System.Drawing.Size(45, 20);
            this.nudDiagonalTRY.TabIndex = 137;
            this.nudDiagonalTRY.ValueChanged += new System.EventHandler(this.nudDiagonalTRY_ValueChanged);
            // 
            // nudDiagonalTRX
            // 
            this.nudDiagonalTRX.Location = new System.Drawing.Point(415, 330);
            this.nudDiagonalTRX.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nudDiagonalTRX.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
            this.nudDiagonalTRX.Name = "nudDiagonalTRX";
            this.nudDiagonalTRX.Size = new System.Drawing.Size(45, 20);
            this.nudDiagonalTRX.TabIndex = 138;
            this.nudDiagonalTRX.ValueChanged += new System.EventHandler(this.nudDiagonalTRX_ValueChanged);
            // 
            // nudDiagonalBLX
            // 
            this.nudDiagonalBLX.Location = new System.Drawing.Point(224, 454);
            this.nudDiagonalBLX.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudDiagonalBLX.Name = "nudDiagonalBLX";
            this.nudDiagonalBLX.Size = new System.Drawing.Size(45, 20);
            this.nudDiagonalBLX.TabIndex = 139;
            this.nudDiagonalBLX.ValueChanged += new System.EventHandler(this.nudDiagonalBLX_ValueChanged);
            // 
            // nudDiagonalBLY
            // 
            this.nudDiagonalBLY.Location = new System.Drawing.Point(224, 481);
            this.nudDiagonalBLY.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nudDiagonalBLY.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
            this.nudDiagonalBLY.Name = "nudDiagonalBLY";
            this.nudDiagonalBLY.Size = new System.Drawing.Size(45, 20);
            this.nudDiagonalBLY.TabIndex = 140;
            this.nudDiagonalBLY.ValueChanged += new System.EventHandler(this.nudDiagonalBLY_ValueChanged);
            // 
            // nudDiagonalTLY
            // 
            this.nudDiagonalTLY.Location = new System.Drawing.Point(224, 356);
            this.nudDiagonalTLY.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudDiagonalTLY.Name = "nudDiagonalTLY";
            this.nudDiagonalTLY.Size = new System.Drawing.Size(45, 20);
            this.nudDiagonalTLY.TabIndex = 141;
            this.nudDiagonalTLY.ValueChanged += new System.EventHandler(this.nudDiagonalTLY_ValueChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::Teltavex.Properties.Resources.Diagonal;
            this.pictureBox1.Location = new System.Drawing.Point(269, 377);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(145, 78);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 142;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = global::Teltavex.Properties.Resources.iconBarrel;
            this.pictureBox2.Location = new System.Drawing.Point(381, 221);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(16, 16);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 143;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.Image = global::Teltavex.Properties.Resources.iconHkeystoneLess;
            this.pictureBox3.Location = new System.Drawing.Point(224, 128);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(16, 16);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox3.TabIndex = 144;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox4.Image = global::Teltavex.Properties.Resources.iconHkeystoneMore;
            this.pictureBox4.Location = new System.Drawing.Point(381, 128);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(16, 16);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabIndex = 145;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox5.Image = global::Teltavex.Properties.Resources.iconVkeystoneLess;
            this.pictureBox5.Location = new System.Drawing.Point(224, 176);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(16, 16);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox5.TabIndex = 146;
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox6.Image = global::Teltavex.Properties.Resources.iconVkeystoneMore;
            this.pictureBox6.Location = new System.Drawing.Point(381, 176);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(16, 16);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox6.TabIndex = 147;
            this.pictureBox6.TabStop = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox7.Image = global::Teltavex.Properties.Resources.iconPincushion;
            this.pictureBox7.Location = new System.Drawing.Point(224, 221);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(16, 16);
            this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox7.TabIndex = 148;
            this.pictureBox7.TabStop = false;
            // 
            // pictureBox8
            // 
            this.pictureBox8.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox8.Image = global::Teltavex.Properties.Resources.iconRotationLess;
            this.pictureBox8.Location = new System.Drawing.Point(224, 266);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(16, 16);
            this.pictureBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox8.TabIndex = 149;
            this.pictureBox8.TabStop = false;
            // 
            // pictureBox9
            // 
            this.pictureBox9.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox9.Image = global::Teltavex.Properties.Resources.iconRotationMore;
            this.pictureBox9.Location = new System.Drawing.Point(381, 266);
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.Size = new System.Drawing.Size(16, 16);
            this.pictureBox9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox9.TabIndex = 150;
            this.pictureBox9.TabStop = false;
            // 
            // projectorAnywhereDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(498, 632);
            this.Controls.Add(this.pictureBox9);
            this.Controls.Add(this.pictureBox8);
            this.Controls.Add(this.pictureBox7);
            this.Controls.Add(this.pictureBox6);
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.nudDiagonalTLY);
            this.Controls.Add(this.nudDiagonalBLY);
            this.Controls.Add(this.nudDiagonalBLX);
            this.Controls.Add(this.nudDiagonalTRX);
            this.Controls.Add(this.nudDiagonalTRY);
            this.Controls.Add(this.nudDiagonalBRX);
            this.Controls.Add(this.nudDiagonalBRY);
            this.Controls.Add(this.upDownRotation);
            this.Controls.Add(this.upDownPincushion);
            this.Controls.Add(this.upDownVKeystone);
            this.Controls.Add(this.upDownHKeystone);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.kComboType);
            this.Controls.Add(this.kSliderRotation);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.nudDiagonalTLX);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.kSliderPincushion);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.kSliderVKeystone);
            this.Controls.Add(this.kSliderHKeystone);
            this.Controls.Add(this.kComboProjectorLocation);
            this.Controls.Add(this.kButtonRefresh);
            this.Controls.Add(this.kButtonReset);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label6);
            this.Name = "projectorAnywhereDlg";
            this.Text = "Projector Anywhere™ Properties";
            this.Load += new System.EventHandler(this.projectorAnywhereDlg_Load);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.okButton, 0);
            this.Controls.SetChildIndex(this.kButtonReset, 0);
            this.Controls.SetChildIndex(this.kButtonRefresh, 0);
            this.Controls.SetChildIndex(this.kComboProjectorLocation, 0);
            this.Controls.SetChildIndex(this.kSliderHKeystone, 0);
            this.Controls.SetChildIndex(this.kSliderVKeystone, 0);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.kSliderPincushion, 0);
            this.Controls.SetChildIndex(this.label14, 0);
            this.Controls.SetChildIndex(this.nudDiagonalTLX, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.kSliderRotation, 0);
            this.Controls.SetChildIndex(this.kComboType, 0);
            this.Controls.SetChildIndex(this.label10, 0);
            this.Controls.SetChildIndex(this.upDownHKeystone, 0);
            this.Controls.SetChildIndex(this.upDownVKeystone, 0);
            this.Controls.SetChildIndex(this.upDownPincushion, 0);
            this.Controls.SetChildIndex(this.upDownRotation, 0);
            this.Controls.SetChildIndex(this.nudDiagonalBRY, 0);
            this.Controls.SetChildIndex(this.nudDiagonalBRX, 0);
            this.Controls.SetChildIndex(this.nudDiagonalTRY, 0);
            this.Controls.SetChildIndex(this.nudDiagonalTRX, 0);
            this.Controls.SetChildIndex(this.nudDiagonalBLX, 0);
            this.Controls.SetChildIndex(this.nudDiagonalBLY, 0);
            this.Controls.SetChildIndex(this.nudDiagonalTLY, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.pictureBox2, 0);
            this.Controls.SetChildIndex(this.pictureBox3, 0);
            this.Controls.SetChildIndex(this.pictureBox4, 0);
            this.Controls.SetChildIndex(this.pictureBox5, 0);
            this.Controls.SetChildIndex(this.pictureBox6, 0);
            this.Controls.SetChildIndex(this.pictureBox7, 0);
            this.Controls.SetChildIndex(this.pictureBox8, 0);
            this.Controls.SetChildIndex(this.pictureBox9, 0);
            ((System.ComponentModel.ISupportInitialize)(this.upDownRotation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownPincushion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownVKeystone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownHKeystone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalTLX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalBRY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalBRX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalTRY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalTRX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalBLX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalBLY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiagonalTLY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Numeric boxes that the sliders use as their NudLevel companions; they have no handlers
        /// of their own.
        /// </summary>
        private System.Windows.Forms.NumericUpDown upDownRotation;
        private System.Windows.Forms.NumericUpDown upDownPincushion;
        private System.Windows.Forms.NumericUpDown upDownVKeystone;
        private System.Windows.Forms.NumericUpDown upDownHKeystone;
        private System.Windows.Forms.Label label10;
        private KMain.KControls.KCombo kComboType;
        private KMain.KControls.KSlider kSliderRotation;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label14;
        private KMain.KControls.KSlider kSliderPincushion;
        private System.Windows.Forms.Label label9;
        private KMain.KControls.KSlider kSliderVKeystone;
        private KMain.KControls.KSlider kSliderHKeystone;
        private KMain.KControls.KCombo kComboProjectorLocation;
        private KMain.KControls.KButton kButtonRefresh;
        private KMain.KControls.KButton kButtonReset;
        private KMain.KControls.KButton okButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// Corner coordinate boxes for diagonal projection, enabled only when the type is 1.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudDiagonalTLX;
        private System.Windows.Forms.NumericUpDown nudDiagonalBRY;
        private System.Windows.Forms.NumericUpDown nudDiagonalBRX;
        private System.Windows.Forms.NumericUpDown nudDiagonalTRY;
        private System.Windows.Forms.NumericUpDown nudDiagonalTRX;
        private System.Windows.Forms.NumericUpDown nudDiagonalBLX;
        private System.Windows.Forms.NumericUpDown nudDiagonalBLY;
        private System.Windows.Forms.NumericUpDown nudDiagonalTLY;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.PictureBox pictureBox9;

        #endregion

        #region Methods

        #region Functions
        /// <summary>
        /// Runs with ignoreEvents set, so filling the combos and applying defaults sends nothing to
        /// the device. The wait indicator started at the end is ended by LoadValuesFromSetup once
        /// every value the current type needs has arrived.
        /// </summary>
        private void projectorAnywhereDlg_Load(object sender, EventArgs e)
        {
            ignoreEvents = true;

            kComboType.InitItems();
            kComboProjectorLocation.InitItems();
            LoadDefaultValues();

            // Only queues read requests; the answers reach the controls through setup on a later
            // timer tick.
            LoadValuesFromDevice();
            refreshTimer.Start();

            ignoreEvents = false;

            InitSandClock();
            BeginSandClock(200, 5000);
        }

        /// <summary>
        /// Rebuilds the cycle sender's queue as a single cycle of 14 reads: type, location, both
        /// keystones, pincushion, rotation and the eight corner values. The sender is disabled
        /// while the queue is cleared and refilled, then re-enabled with a 200 ms send interval.
        /// Any exception is swallowed, so a failed request leaves the controls as they were.
        /// </summary>
        private void LoadValuesFromDevice()
        {
            if (connect != null)
            {
                try
                {
                    SydaLia.Connections.Connection._CycleSender cycleSender = connect.CycleSender;

                    cycleSender.setEnable(false);

                    cycleSender.clearSendQueue();

                    cycleSender.setSingleCycle(true);
                    cycleSender.addCommandToSendQueue("PROJECTOR_APPLICATION", true);
                    cycleSender.addCommandToSendQueue("PROJECTOR_LOCATION", true);
                    cycleSender.addCommandToSendQueue("V_KEYSTONE", true);
                    cycleSender.addCommandToSendQueue("H_KEYSTONE", true);
                    // The pincushion write in kSliderPincushion_levelValueChange uses this same
                    // command string, so the two must be kept in step.
                    cycleSender.addCommandToSendQueue("PICUSHION", true);
                    cycleSender.addCommandToSendQueue("ROTATION", true);
                    cycleSender.addCommandToSendQueue("DIAGONAL_PROJECTION_TLX", true);
                    cycleSender.addCommandToSendQueue("DIAGONAL_PROJECTION_TLY", true);
                    cycleSender.addCommandToSendQueue("DIAGONAL_PROJECTION_TRX", true);
                    cycleSender.addCommandToSendQueue("DIAGONAL_PROJECTION_TRY", true);
                    cycleSender.addCommandToSendQueue("DIAGONAL_PROJECTION_BLX", true);
                    cycleSender.addCommandToSendQueue("DIAGONAL_PROJECTION_BLY", true);
                    cycleSender.addCommandToSendQueue("DIAGONAL_PROJECTION_BRX", true);
                    cycleSender.addCommandToSendQueue("DIAGONAL_PROJECTION_BRY", true);

                    cycleSender.setSendInterval(200);
                    cycleSender.setEnable(true);
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Each tick copies the latest setup values into the controls.
        /// </summary>
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            LoadValuesFromSetup();
        }

        /// <summary>
        /// Only the combos and sliders are reset here; the diagonal boxes keep their designer
        /// values.
        /// </summary>
        private void LoadDefaultValues()
        {
            kComboType.SelectedIndex = 0;
            kComboProjectorLocation.SelectedIndex = 0;
            kSliderHKeystone.setLevel(0);
            kSliderPincushion.setLevel(0);
            kSliderRotation.setLevel(0);
            kSliderVKeystone.setLevel(0);
        }

        /// <summary>
        /// Copies setup into the controls under ignoreEvents and enables the group for the current
        /// type. It ends the wait indicator only when no checked value is still UNINITIALIZED.
        /// </summary>
        private void LoadValuesFromSetup()
        {
            if (setup == null)
                return;

            ignoreEvents = true;

            // Becomes false as soon as any checked value is still UNINITIALIZED, which leaves the
            // wait indicator running until a later tick.
            bool close = true;
            try
            {
                // When the reset flag is set, this pass re-requests every value and clears the
                // flag without touching the controls. The finally block still clears ignoreEvents
                // after this return.
                if (setup.Projector_Reset != false)
                {
                    LoadValuesFromDevice();
                    setup.Projector_Reset = false;
                    return;
                }

                // A negative type means it has not been reported yet; returning here keeps the
                // wait indicator running.
                if (setup.Projector_Type < 0)
                    return;

                // The type number is used directly as the combo index. A type above 2 matches no
                // case, so no control changes state and close stays true.
                kComboType.SelectedIndex = setup.Projector_Type;
                switch (setup.Projector_Type)
                {
                    // Keystone: location, both keystones and pincushion are enabled; rotation and
                    // all corner boxes are disabled.
                    case 0:
                        kComboProjectorLocation.IsEnabled = true;
                        kComboProjectorLocation.setSelectedItem(setup.Projector_Location, true);
                        kSliderHKeystone.IsEnabled = true;
                        kSliderPincushion.IsEnabled = true;
                        kSliderVKeystone.IsEnabled = true;
                        kButtonReset.Enabled = true;

                        // Example: if the horizontal keystone is still UNINITIALIZED, the slider
                        // keeps its previous level and close becomes false.
                        if (setup.Projector_HKeystone == (int)ParamValue.UNINITIALIZED)
                            close = false;
                        else
                            kSliderHKeystone.setLevel(setup.Projector_HKeystone);

                        if (setup.Projector_VKeystone == (int)ParamValue.UNINITIALIZED)
                            close = false;
                        else
                            kSliderVKeystone.setLevel(setup.Projector_VKeystone);

                        if (setup.Projector_Pincushion == (int)ParamValue.UNINITIALIZED)
                            close = false;
                        else
                            kSliderPincushion.setLevel(setup.Projector_Pincushion);

                        kSliderRotation.IsEnabled = false;

                        nudDiagonalTLX.Enabled = false;
                        nudDiagonalTLY.Enabled = false;
                        nudDiagonalTRX.Enabled = false;
                        nudDiagonalTRY.Enabled = false;
                        nudDiagonalBLX.Enabled = false;
                        nudDiagonalBLY.Enabled = false;
                        nudDiagonalBRX.Enabled = false;
                        nudDiagonalBRY.Enabled = false;

                        break;

                    // Anyplace: only location and the eight corner boxes are editable.
                    case 1:
                        kComboProjectorLocation.IsEnabled = true;
                        kComboProjectorLocation.setSelectedItem(setup.Projector_Location, true);
                        kSliderHKeystone.IsEnabled = false;
                        kSliderPincushion.IsEnabled = false;
                        kSliderVKeystone.IsEnabled = false;
                        kButtonReset.Enabled = true;
                        kSliderRotation.IsEnabled = false;

                        nudDiagonalTLX.Enabled = true;
                        nudDiagonalTLY.Enabled = true;
                        nudDiagonalTRX.Enabled = true;
                        nudDiagonalTRY.Enabled = true;
                        nudDiagonalBLX.Enabled = true;
                        nudDiagonalBLY.Enabled = true;
                        nudDiagonalBRX.Enabled = true;
                        nudDiagonalBRY.Enabled = true;

                        // Only the bottom-right pair below is checked against UNINITIALIZED. If a
                        // value falls outside a box's Minimum..Maximum, the Value setter throws
                        // ArgumentOutOfRangeException, and the catch then skips the rest of this
                        // pass, including EndSandClock.
                        nudDiagonalTLX.Value = setup.Projector_Diagonal_TLX;
                        nudDiagonalTLY.Value = setup.Projector_Diagonal_TLY;
                        nudDiagonalTRX.Value = setup.Projector_Diagonal_TRX;
                        nudDiagonalTRY.Value = setup.Projector_Diagonal_TRY;
                        nudDiagonalBLX.Value = setup.Projector_Diagonal_BLX;
                        nudDiagonalBLY.Value = setup.Projector_Diagonal_BLY;

                        if (setup.Projector_Diagonal_BRX == (int)ParamValue.UNINITIALIZED)
                            close = false;
                        else
                            nudDiagonalBRX.Value = setup.Projector_Diagonal_BRX;

                        if (setup.Projector_Diagonal_BRY == (int)ParamValue.UNINITIALIZED)
                            close = false;
                        else
                            nudDiagonalBRY.Value = setup.Projector_Diagonal_BRY;

                        break;

                    // Rotation: location, pincushion and rotation are enabled; both keystones and
                    // the corner boxes are disabled.
                    case 2:
                        kComboProjectorLocation.IsEnabled = true;
                        kComboProjectorLocation.setSelectedItem(setup.Projector_Location, true);
                        kSliderHKeystone.IsEnabled = false;
                        kSliderPincushion.IsEnabled = true;

                        if (setup.Projector_Pincushion == (int)ParamValue.UNINITIALIZED)
                            close = false;
                        else
                            kSliderPincushion.setLevel(setup.Projector_Pincushion);

                        kSliderVKeystone.IsEnabled = false;
                        kButtonReset.Enabled = true;
                        kSliderRotation.IsEnabled = true;

                        if (setup.Projector_Rotation == (int)ParamValue.UNINITIALIZED)
                            close = false;
                        else
                            kSliderRotation.setLevel(setup.Projector_Rotation);

                        nudDiagonalTLX.Enabled = false;
                        nudDiagonalTLY.Enabled = false;
                        nudDiagonalTRX.Enabled = false;
                        nudDiagonalTRY.Enabled = false;
                        nudDiagonalBLX.Enabled = false;
                        nudDiagonalBLY.Enabled = false;
                        nudDiagonalBRX.Enabled = false;
                        nudDiagonalBRY.Enabled = false;
                        break;
                }

                // Reached only if no exception occurred and every checked value was present.
                if (close)
                    EndSandClock();
            }
            catch (Exception)
            { }
            finally
            {
                // Runs on early returns and exceptions too, so user edits are never left blocked.
                ignoreEvents = false;
            }
        }

        /// <summary>
        /// Stopping and restarting the timer resets its 3-second countdown. The next reload from
        /// setup therefore comes a full interval after the write.
        /// </summary>
        private void SetValueToDevice(string commandName, string value)
        {
            // The change handlers already check this flag; this check covers any other caller.
            if (ignoreEvents)
                return;

            refreshTimer.Stop();
            // The value goes out as a single-element string array.
            connect.SendCommand(commandName, new string[] { value }, false);
            refreshTimer.Start();
        }

        #endregion

        #region Public
        /// <summary>
        /// Must be set before the dialog loads for the initial read to be queued; writes also go
        /// through this connection.
        /// </summary>
        public void SetConnection(SydaLia.Connections.Connection conn)
        {
            connect = conn;
        }

        /// <summary>
        /// Must be set for timer ticks to update the controls.
        /// </summary>
        public void SetSetup(DeviceSetup setu)
        {
            setup = setu;
        }

        #endregion

        #endregion

        #region Events

        #region ComboBox
        /// <summary>
        /// Sends the selected index as the type, for example choosing "Rotation" sends "2".
        /// </summary>
        private void kComboType_SelectionChanged(object sender, string itemText)
        {
            if (ignoreEvents)
                return;
            SetValueToDevice("PROJECTOR_APPLICATION",kComboType.SelectedIndex.ToString());
        }
        /// <summary>
        /// Sends the selected index, for example "Rear Ceiling" sends "3".
        /// </summary>
        private void kComboProjectorLocation_SelectionChanged(object sender, string itemText)
        {
            if (ignoreEvents)
                return;
            SetValueToDevice("PROJECTOR_LOCATION", kComboProjectorLocation.SelectedIndex.ToString());
        }
       
        #endregion

        #region Sliders
        /// <summary>
        /// Sends the level as signed text, for example -12 becomes "-12", within ±40.
        /// </summary>
        private void kSliderHKeystone_levelValueChange(int level)
        {
            if (ignoreEvents)
                return;
            SetValueToDevice("H_KEYSTONE", level.ToString());
        }

        /// <summary>
        /// Level range is ±30.
        /// </summary>
        private void kSliderVKeystone_levelValueChange(int level)
        {
            if (ignoreEvents)
                return;
            SetValueToDevice("V_KEYSTONE", level.ToString());
        }

        /// <summary>
        /// Level range is ±20; the command name matches the read queued in LoadValuesFromDevice.
        /// </summary>
        private void kSliderPincushion_levelValueChange(int level)
        {
            if (ignoreEvents)
                return;
            SetValueToDevice("PICUSHION", level.ToString());
        }

        /// <summary>
        /// Level range is ±180 degrees.
        /// </summary>
        private void kSliderRotation_levelValueChange(int level)
        {
            if (ignoreEvents)
                return;
            SetValueToDevice("ROTATION", level.ToString());
        }
        #endregion


        #region NumericUpDown

        /// <summary>
        /// The decimal value is sent as text; with the boxes' whole-number steps it formats like
        /// "25".
        /// </summary>
        private void nudDiagonalTLX_ValueChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
                return;

            SetValueToDevice("DIAGONAL_PROJECTION_TLX", nudDiagonalTLX.Value.ToString());
        }

        private void nudDiagonalTLY_ValueChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
                return;

            SetValueToDevice("DIAGONAL_PROJECTION_TLY", nudDiagonalTLY.Value.ToString());
        }


        private void nudDiagonalTRX_ValueChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
                return;

            SetValueToDevice("DIAGONAL_PROJECTION_TRX", nudDiagonalTRX.Value.ToString());
        }

        private void nudDiagonalTRY_ValueChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
                return;

            SetValueToDevice("DIAGONAL_PROJECTION_TRY", nudDiagonalTRY.Value.ToString());
        }


        private void nudDiagonalBLX_ValueChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
                return;

            SetValueToDevice("DIAGONAL_PROJECTION_BLX", nudDiagonalBLX.Value.ToString());
        }

        private void nudDiagonalBLY_ValueChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
                return;

            SetValueToDevice("DIAGONAL_PROJECTION_BLY", nudDiagonalBLY.Value.ToString());
        }


        /// <summary>
        /// The bottom-right boxes only accept -999..0, so the values sent here are zero or
        /// negative, for example "-40".
        /// </summary>
        private void nudDiagonalBRX_ValueChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
                return;

            SetValueToDevice("DIAGONAL_PROJECTION_BRX", nudDiagonalBRX.Value.ToString());
        }

        private void nudDiagonalBRY_ValueChanged(object sender, EventArgs e)
        {
            if (ignoreEvents)
                return;

            SetValueToDevice("DIAGONAL_PROJECTION_BRY", nudDiagonalBRY.Value.ToString());
        }


        #endregion

        #region Buttons

        /// <summary>
        /// Sends the reset command with no value and does not change any control here; the controls
        /// follow whatever later timer ticks find in setup.
        /// </summary>
        private void kButtonReset_Click(object sender, EventArgs e)
        {
            if (ignoreEvents)
                return;

            refreshTimer.Stop();
            connect.SendCommand("PROJECTOR_RESET", false);
            refreshTimer.Start();
        }
        /// <summary>
        /// Closing raises OnFormClosed, which stops the timer.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
      
        /// <summary>
        /// Only queues fresh read requests; the new values appear on a later timer tick.
        /// </summary>
        private void kButtonRefresh_Click(object sender, EventArgs e)
        {
            ignoreEvents = true;
            LoadValuesFromDevice();
            ignoreEvents = false;
        }
        /// <summary>
        /// Stops the timer so that no further tick reloads the controls of a closed dialog.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            refreshTimer.Stop();
        }
        #endregion
        #endregion
    }
}
