/*
 * Shows and edits a device's audio settings: input and output volume, bass, treble and balance as
 * sliders paired with number boxes, and type, loudness, delay, USB and HDMI sources as combos. On
 * load the combos get one of two sets of source lists, chosen by setup.is730, and defaults are
 * shown. A one-shot cycle of twelve query commands is then queued on the connection's CycleSender.
 * A one-second timer copies the answers held in DeviceSetup into the controls, disabling any the
 * device reports as unsupported and ending the sand clock once every value has answered. User
 * edits go back to the device through SetValueToDevice, which the shared ignoreEvents flag
 * silences whenever the code itself is filling the controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using KMain;
using SydaLia.Connections;


namespace Teltavex
{
    /// <summary>
    /// The connection and the setup are passed in after construction, through SetConnection and
    /// SetSetup. The setup must be in place before the Load event runs, because Load reads
    /// setup.is730 without a null check.
    /// </summary>
    public class AudioPropsDlg : KDialog
    {
        private System.ComponentModel.IContainer components;
        private NumericUpDown nudInputVolume;
        private KMain.KControls.KSlider kSliderInputVolume;
        private Label label2;
        private NumericUpDown nudOutputVolume;
        private KMain.KControls.KSlider kSliderOutputVolume;
        private Label label3;
        private NumericUpDown nudBass;
        private KMain.KControls.KSlider kSliderBass;
        private Label label4;
        private NumericUpDown nudBalance;
        private KMain.KControls.KSlider kSliderBalance;
        private Label label10;
        private NumericUpDown nudTreble;
        private KMain.KControls.KSlider kSliderTreble;
        private Label label9;
        private KMain.KControls.KButton okButton;

        /// <summary>
        /// Its interval is set in the constructor and it is started in Load. It is stopped and
        /// restarted around each outgoing command and stopped when the form closes.
        /// </summary>
        Timer refreshTimer = new Timer();
        private KMain.KControls.KCombo kComboType;
        private KMain.KControls.KCombo kComboDelay;
        private System.Windows.Forms.Label label5;
        private KMain.KControls.KCombo kComboLoudness;
        private KMain.KControls.KCombo kComboHDMI2;
        private KMain.KControls.KCombo kComboHDMI1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label14;

        /// <summary>
        /// A position in these arrays is the value sent and received for the HDMI source, since the
        /// combos are selected by index and send SelectedIndex. Index 6, the last entry, is the
        /// HDMI input itself, and LoadDefaultValues selects it.
        /// </summary>
        string[] HDMI1_list = new string[7] { "Input 1", "Input 2", "Input 3", "Input 4", "VGA 1", "VGA 2", "HDMI 1" };
        string[] HDMI2_list = new string[7] { "Input 1", "Input 2", "Input 3", "Input 4", "VGA 1", "VGA 2", "HDMI 2" };


        /// <summary>
        /// Used instead of the lists above when setup.is730 is true. They have the same length of
        /// seven, so index 6 still names the HDMI entry.
        /// </summary>
        string[] HDMI1_list_730 = new string[7] { "Input 1", "Input 2", "VGA 1", "VGA 2", "VGA 3", "VGA 4", "HDMI 1" };
        string[] HDMI2_list_730 = new string[7] { "Input 1", "Input 2", "VGA 1", "VGA 2", "VGA 3", "VGA 4", "HDMI 2" };

        /// <summary>
        /// Index 0 means no audio and is the default that LoadDefaultValues selects.
        /// </summary>
        string[] USB_list = new string[7] { "No Audio", "Input 1", "Input 2", "Input 3", "Input 4", "VGA 1", "VGA 2" };

        /// <summary>
        /// The is730 counterpart of USB_list, again seven entries with no audio at index 0.
        /// </summary>
        string[] USB_list_730 = new string[7] { "No Audio", "Input 1", "Input 2", "VGA 1", "VGA 2", "VGA 3", "VGA 4" };

        private KMain.KControls.KCombo kComboUSB;
        private System.Windows.Forms.Label label11;
        private KMain.KControls.KButton kButtonReset;
        private NumericUpDown nudUserDelay;
        private KMain.KControls.KButton kButtonRefresh;

        /// <summary>
        /// Stays null until SetConnection is called. LoadValuesFromDevice returns at once while it
        /// is null.
        /// </summary>
        Connection connect = null;
        /// <summary>
        /// Holds the last values read from the device. LoadValuesFromSetup treats
        /// ParamValue.UNINITIALIZED as not yet answered and ParamValue.ERROR as unsupported.
        /// </summary>
        DeviceSetup setup = null;

        /// <summary>
        /// True while the code fills the controls itself. SetValueToDevice then drops any change
        /// events this raises instead of echoing device values back to the device.
        /// </summary>
        bool ignoreEvents = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Slider ranges match their linked number boxes: input volume -22 to 22, output volume
        /// -100 to 24, bass and treble -36 to 36, and balance -10 to 10. The user delay box runs
        /// from 0 to 340 in steps of 2. A decimal built from bits with a last word of -2147483648
        /// has its sign bit set, so {10,0,0,-2147483648} is -10.
        /// </summary>
        private void InitializeComponent()
        {
            this.nudBalance = new System.Windows.Forms.NumericUpDown();
            this.kSliderBalance = new KMain.KControls.KSlider();
            this.label10 = new System.Windows.Forms.Label();
            this.nudTreble = new System.Windows.Forms.NumericUpDown();
            this.kSliderTreble = new KMain.KControls.KSlider();
            this.label9 = new System.Windows.Forms.Label();
            this.nudBass = new System.Windows.Forms.NumericUpDown();
            this.kSliderBass = new KMain.KControls.KSlider();
            this.label4 = new System.Windows.Forms.Label();
            this.nudOutputVolume = new System.Windows.Forms.NumericUpDown();
            this.kSliderOutputVolume = new KMain.KControls.KSlider();
            this.label3 = new System.Windows.Forms.Label();
            this.nudInputVolume = new System.Windows.Forms.NumericUpDown();
            this.kSliderInputVolume = new KMain.KControls.KSlider();
            this.label2 = new System.Windows.Forms.Label();
            this.okButton = new KMain.KControls.KButton();
            this.kComboType = new KMain.KControls.KCombo();
            this.kComboDelay = new KMain.KControls.KCombo();
            this.label5 = new System.Windows.Forms.Label();
            this.kComboLoudness = new KMain.KControls.KCombo();
            this.kComboHDMI2 = new KMain.KControls.KCombo();
            this.kComboHDMI1 = new KMain.KControls.KCombo();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.kComboUSB = new KMain.KControls.KCombo();
            this.label11 = new System.Windows.Forms.Label();
            this.kButtonReset = new KMain.KControls.KButton();
            this.nudUserDelay = new System.Windows.Forms.NumericUpDown();
            this.kButtonRefresh = new KMain.KControls.KButton();
            ((System.ComponentModel.ISupportInitialize)(this.nudBalance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTreble)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBass)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOutputVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInputVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudUserDelay)).BeginInit();
            this.SuspendLayout();
            // 
            // nudBalance
            // 
            this.nudBalance.Location = new System.Drawing.Point(693, 203);
            this.nudBalance.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudBalance.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.nudBalance.Name = "nudBalance";
            this.nudBalance.Size = new System.Drawing.Size(45, 20);
            this.nudBalance.TabIndex = 37;
            // 
            // kSliderBalance
            // 
            this.kSliderBalance.BackgroundColor = System.Drawing.Color.White;
            this.kSliderBalance.Inverted = false;
            this.kSliderBalance.IsEnabled = true;
            this.kSliderBalance.LblLevel = null;
            this.kSliderBalance.Level = 0;
            this.kSliderBalance.Location = new System.Drawing.Point(503, 203);
            this.kSliderBalance.Max = 10;
            this.kSliderBalance.Min = -10;
            this.kSliderBalance.Name = "kSliderBalance";
            this.kSliderBalance.NudLevel = this.nudBalance;
            this.kSliderBalance.PathColor = System.Drawing.Color.Silver;
            this.kSliderBalance.PathThickness = 1;
            this.kSliderBalance.Size = new System.Drawing.Size(173, 20);
            this.kSliderBalance.SliderImage = null;
            this.kSliderBalance.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderBalance.TabIndex = 36;
            this.kSliderBalance.ThickStyle = false;
            this.kSliderBalance.Vertical = false;
            this.kSliderBalance.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderBalance_levelValueChange);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.White;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label10.Location = new System.Drawing.Point(387, 205);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(65, 16);
            this.label10.TabIndex = 35;
            this.label10.Text = "Balance";
            // 
            // nudTreble
            // 
            this.nudTreble.Location = new System.Drawing.Point(693, 168);
            this.nudTreble.Maximum = new decimal(new int[] {
            36,
            0,
            0,
            0});
            this.nudTreble.Minimum = new decimal(new int[] {
            36,
            0,
            0,
            -2147483648});
            this.nudTreble.Name = "nudTreble";
            this.nudTreble.Size = new System.Drawing.Size(45, 20);
            this.nudTreble.TabIndex = 34;
            // 
            // kSliderTreble
            // 
            this.kSliderTreble.BackgroundColor = System.Drawing.Color.White;
            this.kSliderTreble.Inverted = false;
            this.kSliderTreble.IsEnabled = true;
            this.kSliderTreble.LblLevel = null;
            this.kSliderTreble.Level = 0;
            this.kSliderTreble.Location = new System.Drawing.Point(503, 168);
            this.kSliderTreble.Max = 36;
            this.kSliderTreble.Min = -36;
            this.kSliderTreble.Name = "kSliderTreble";
            this.kSliderTreble.NudLevel = this.nudTreble;
            this.kSliderTreble.PathColor = System.Drawing.Color.Silver;
            this.kSliderTreble.PathThickness = 1;
            this.kSliderTreble.Size = new System.Drawing.Size(173, 20);
            this.kSliderTreble.SliderImage = null;
            this.kSliderTreble.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderTreble.TabIndex = 33;
            this.kSliderTreble.ThickStyle = false;
            this.kSliderTreble.Vertical = false;
            this.kSliderTreble.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderTreble_levelValueChange);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.White;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label9.Location = new System.Drawing.Point(387, 170);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(54, 16);
            this.label9.TabIndex = 32;
            this.label9.Text = "Treble";
            // 
            // nudBass
            // 
            this.nudBass.Location = new System.Drawing.Point(693, 133);
            this.nudBass.Maximum = new decimal(new int[] {
            36,
            0,
            0,
            0});
            this.nudBass.Minimum = new decimal(new int[] {
            36,
            0,
            0,
            -2147483648});
            this.nudBass.Name = "nudBass";
            this.nudBass.Size = new System.Drawing.Size(45, 20);
            this.nudBass.TabIndex = 21;
            // 
            // kSliderBass
            // 
            this.kSliderBass.BackgroundColor = System.Drawing.Color.White;
            this.kSliderBass.Inverted = false;
            this.kSliderBass.IsEnabled = true;
            this.kSliderBass.LblLevel = null;
            this.kSliderBass.Level = 0;
            this.kSliderBass.Location = new System.Drawing.Point(503, 133);
            this.kSliderBass.Max = 36;
            this.kSliderBass.Min = -36;
            this.kSliderBass.Name = "kSliderBass";
            this.kSliderBass.NudLevel = this.nudBass;
            this.kSliderBass.PathColor = System.Drawing.Color.Silver;
            this.kSliderBass.PathThickness = 1;
            this.kSliderBass.Size = new System.Drawing.Size(173, 20);
            this.kSliderBass.SliderImage = null;
            this.kSliderBass.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderBass.TabIndex = 20;
            this.kSliderBass.ThickStyle = false;
            this.kSliderBass.Vertical = false;
            this.kSliderBass.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderBass_levelValueChange);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label4.Location = new System.Drawing.Point(387, 135);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 16);
            this.label4.TabIndex = 19;
            this.label4.Text = "Bass";
            // 
            // nudOutputVolume
            // 
            this.nudOutputVolume.Location = new System.Drawing.Point(693, 98);
            this.nudOutputVolume.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.nudOutputVolume.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.nudOutputVolume.Name = "nudOutputVolume";
            this.nudOutputVolume.Size = new System.Drawing.Size(45, 20);
            this.nudOutputVolume.TabIndex = 18;
            // 
            // kSliderOutputVolume
            // 
            this.kSliderOutputVolume.BackgroundColor = System.Drawing.Color.White;
            this.kSliderOutputVolume.Inverted = false;
            this.kSliderOutputVolume.IsEnabled = true;
            this.kSliderOutputVolume.LblLevel = null;
            this.kSliderOutputVolume.Level = 0;
            this.kSliderOutputVolume.Location = new System.Drawing.Point(503, 98);
            this.kSliderOutputVolume.Max = 24;
            this.kSliderOutputVolume.Min = -100;
            this.kSliderOutputVolume.Name = "kSliderOutputVolume";
            this.kSliderOutputVolume.NudLevel = this.nudOutputVolume;
            this.kSliderOutputVolume.PathColor = System.Drawing.Color.Silver;
            this.kSliderOutputVolume.PathThickness = 1;
            this.kSliderOutputVolume.Size = new System.Drawing.Size(173, 20);
            this.kSliderOutputVolume.SliderImage = null;
            this.kSliderOutputVolume.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderOutputVolume.TabIndex = 17;
            this.kSliderOutputVolume.ThickStyle = false;
            this.kSliderOutputVolume.Vertical = false;
            this.kSliderOutputVolume.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderOutputVolume_levelValueChange);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label3.Location = new System.Drawing.Point(387, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(108, 16);
            this.label3.TabIndex = 16;
            this.label3.Text = "Output Volume";
            // 
            // nudInputVolume
            // 
            this.nudInputVolume.Location = new System.Drawing.Point(693, 63);
            this.nudInputVolume.Maximum = new decimal(new int[] {
            22,
            0,
            0,
            0});
            this.nudInputVolume.Minimum = new decimal(new int[] {
            22,
            0,
            0,
            -2147483648});
            this.nudInputVolume.Name = "nudInputVolume";
            this.nudInputVolume.Size = new System.Drawing.Size(45, 20);
            this.nudInputVolume.TabIndex = 15;
            // 
            // kSliderInputVolume
            // 
            this.kSliderInputVolume.BackgroundColor = System.Drawing.Color.White;
            this.kSliderInputVolume.Inverted = false;
            this.kSliderInputVolume.IsEnabled = true;
            this.kSliderInputVolume.LblLevel = null;
            this.kSliderInputVolume.Level = 0;
            this.kSliderInputVolume.Location = new System.Drawing.Point(503, 63);
            this.kSliderInputVolume.Max = 22;
            this.kSliderInputVolume.Min = -22;
            this.kSliderInputVolume.Name = "kSliderInputVolume";
            this.kSliderInputVolume.NudLevel = this.nudInputVolume;
            this.kSliderInputVolume.PathColor = System.Drawing.Color.Silver;
            this.kSliderInputVolume.PathThickness = 1;
            this.kSliderInputVolume.Size = new System.Drawing.Size(173, 20);
            this.kSliderInputVolume.SliderImage = null;
            this.kSliderInputVolume.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderInputVolume.TabIndex = 14;
            this.kSliderInputVolume.ThickStyle = false;
            this.kSliderInputVolume.Vertical = false;
            this.kSliderInputVolume.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderInputVolume_levelValueChange);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label2.Location = new System.Drawing.Point(387, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(97, 16);
            this.label2.TabIndex = 13;
            this.label2.Text = "Input Volume";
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
            this.okButton.Location = new System.Drawing.Point(657, 318);
            this.okButton.Name = "okButton";
            this.okButton.Seleceted = false;
            this.okButton.SelecetedImage = null;
            this.okButton.SelectOnClick = false;
            this.okButton.Size = new System.Drawing.Size(85, 26);
            this.okButton.TabIndex = 56;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // kComboType
            // 
            this.kComboType.BackColor = System.Drawing.Color.White;
            this.kComboType.IsEnabled = true;
            this.kComboType.ListItems.Add("Analog");
            this.kComboType.ListItems.Add("S/PDIF");
            this.kComboType.Location = new System.Drawing.Point(150, 63);
            this.kComboType.Name = "kComboType";
            this.kComboType.Open = false;
            this.kComboType.SelectedIndex = -1;
            this.kComboType.SelectedItem = "";
            this.kComboType.ShowLines = 3;
            this.kComboType.Size = new System.Drawing.Size(174, 24);
            this.kComboType.TabIndex = 82;
            this.kComboType.TextBold = false;
            this.kComboType.TextSize = 8;
            this.kComboType.TextValue = "";
            this.kComboType.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboType_SelectionChanged);
            // 
            // kComboDelay
            // 
            this.kComboDelay.BackColor = System.Drawing.Color.White;
            this.kComboDelay.IsEnabled = true;
            this.kComboDelay.ListItems.Add("Dynamic");
            this.kComboDelay.ListItems.Add("User Define");
            this.kComboDelay.Location = new System.Drawing.Point(150, 133);
            this.kComboDelay.Name = "kComboDelay";
            this.kComboDelay.Open = false;
            this.kComboDelay.SelectedIndex = -1;
            this.kComboDelay.SelectedItem = "";
            this.kComboDelay.ShowLines = 3;
            this.kComboDelay.Size = new System.Drawing.Size(174, 24);
            this.kComboDelay.TabIndex = 80;
            this.kComboDelay.TextBold = false;
            this.kComboDelay.TextSize = 8;
            this.kComboDelay.TextValue = "";
            this.kComboDelay.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboDelay_SelectionChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label5.Location = new System.Drawing.Point(30, 168);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 16);
            this.label5.TabIndex = 79;
            this.label5.Text = "User Delay";
            // 
            // kComboLoudness
            // 
            this.kComboLoudness.BackColor = System.Drawing.Color.White;
            this.kComboLoudness.IsEnabled = true;
            this.kComboLoudness.ListItems.Add("Off");
            this.kComboLoudness.ListItems.Add("On");
            this.kComboLoudness.Location = new System.Drawing.Point(150, 98);
            this.kComboLoudness.Name = "kComboLoudness";
            this.kComboLoudness.Open = false;
            this.kComboLoudness.SelectedIndex = -1;
            this.kComboLoudness.SelectedItem = "";
            this.kComboLoudness.ShowLines = 3;
            this.kComboLoudness.Size = new System.Drawing.Size(174, 24);
            this.kComboLoudness.TabIndex = 77;
            this.kComboLoudness.TextBold = false;
            this.kComboLoudness.TextSize = 8;
            this.kComboLoudness.TextValue = "";
            this.kComboLoudness.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboLoudness_SelectionChanged);
            // 
            // kComboHDMI2
            // 
            this.kComboHDMI2.BackColor = System.Drawing.Color.White;
            this.kComboHDMI2.IsEnabled = true;
            this.kComboHDMI2.Location = new System.Drawing.Point(150, 273);
            this.kComboHDMI2.Name = "kComboHDMI2";
            this.kComboHDMI2.Open = false;
            this.kComboHDMI2.SelectedIndex = -1;
            this.kComboHDMI2.SelectedItem = "";
            this.kComboHDMI2.ShowLines = 3;
            this.kComboHDMI2.Size = new System.Drawing.Size(174, 24);
            this.kComboHDMI2.TabIndex = 76;
            this.kComboHDMI2.TextBold = false;
            this.kComboHDMI2.TextSize = 8;
            this.kComboHDMI2.TextValue = "";
            this.kComboHDMI2.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboHDMI2_SelectionChanged);
            // 
            // kComboHDMI1
            // 
            this.kComboHDMI1.BackColor = System.Drawing.Color.White;
            this.kComboHDMI1.IsEnabled = true;
            this.kComboHDMI1.Location = new System.Drawing.Point(150, 238);
            this.kComboHDMI1.Name = "kComboHDMI1";
            this.kComboHDMI1.Open = false;
            this.kComboHDMI1.SelectedIndex = -1;
            this.kComboHDMI1.SelectedItem = "";
            this.kComboHDMI1.ShowLines = 3;
            this.kComboHDMI1.Size = new System.Drawing.Size(174, 24);
            this.kComboHDMI1.TabIndex = 75;
            this.kComboHDMI1.TextBold = false;
            this.kComboHDMI1.TextSize = 8;
            this.kComboHDMI1.TextValue = "";
            this.kComboHDMI1.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboHDMI1_SelectionChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label1.Location = new System.Drawing.Point(30, 238);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 16);
            this.label1.TabIndex = 69;
            this.label1.Text = "HDMI 1";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label6.Location = new System.Drawing.Point(30, 63);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(44, 16);
            this.label6.TabIndex = 74;
            this.label6.Text = "Type";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.White;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label7.Location = new System.Drawing.Point(30, 273);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 16);
            this.label7.TabIndex = 70;
            this.label7.Text = "HDMI 2";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.White;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label8.Location = new System.Drawing.Point(30, 133);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(49, 16);
            this.label8.TabIndex = 73;
            this.label8.Text = "Delay";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.White;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label14.Location = new System.Drawing.Point(30, 98);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(75, 16);
            this.label14.TabIndex = 71;
            this.label14.Text = "Loudness";
            // 
            // kComboUSB
            // 
            this.kComboUSB.BackColor = System.Drawing.Color.White;
            this.kComboUSB.IsEnabled = true;
            this.kComboUSB.ListItems.Add("No audio");
            this.kComboUSB.ListItems.Add("Input 1");
            this.kComboUSB.ListItems.Add("Input 2");
            this.kComboUSB.ListItems.Add("Input 3");
            this.kComboUSB.ListItems.Add("Input 4");
            this.kComboUSB.ListItems.Add("VGA1");
            this.kComboUSB.ListItems.Add("VGA2");
            this.kComboUSB.Location = new System.Drawing.Point(150, 203);
            this.kComboUSB.Name = "kComboUSB";
            this.kComboUSB.Open = false;
            this.kComboUSB.SelectedIndex = -1;
            this.kComboUSB.SelectedItem = "";
            this.kComboUSB.ShowLines = 3;
            this.kComboUSB.Size = new System.Drawing.Size(174, 24);
            this.kComboUSB.TabIndex = 84;
            this.kComboUSB.TextBold = false;
            this.kComboUSB.TextSize = 8;
            this.kComboUSB.TextValue = "";
            this.kComboUSB.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboUSB_SelectionChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.White;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label11.Location = new System.Drawing.Point(30, 203);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(39, 16);
            this.label11.TabIndex = 83;
            this.label11.Text = "USB";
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
            this.kButtonReset.Location = new System.Drawing.Point(617, 238);
            this.kButtonReset.Name = "kButtonReset";
            this.kButtonReset.Seleceted = false;
            this.kButtonReset.SelecetedImage = null;
            this.kButtonReset.SelectOnClick = false;
            this.kButtonReset.Size = new System.Drawing.Size(125, 24);
            this.kButtonReset.TabIndex = 85;
            this.kButtonReset.Visible = false;
            this.kButtonReset.Click += new System.EventHandler(this.kButtonReset_Click);
            // 
            // nudUserDelay
            // 
            this.nudUserDelay.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nudUserDelay.Location = new System.Drawing.Point(150, 168);
            this.nudUserDelay.Maximum = new decimal(new int[] {
            340,
            0,
            0,
            0});
            this.nudUserDelay.Name = "nudUserDelay";
            this.nudUserDelay.Size = new System.Drawing.Size(55, 20);
            this.nudUserDelay.TabIndex = 86;
            this.nudUserDelay.ValueChanged += new System.EventHandler(this.nudUserDelay_ValueChanged);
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
            this.kButtonRefresh.Location = new System.Drawing.Point(617, 273);
            this.kButtonRefresh.Name = "kButtonRefresh";
            this.kButtonRefresh.Seleceted = false;
            this.kButtonRefresh.SelecetedImage = null;
            this.kButtonRefresh.SelectOnClick = false;
            this.kButtonRefresh.Size = new System.Drawing.Size(125, 24);
            this.kButtonRefresh.TabIndex = 87;
            this.kButtonRefresh.Click += new System.EventHandler(this.kButtonRefresh_Click);
            // 
            // AudioPropsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(774, 367);
            this.Controls.Add(this.kButtonRefresh);
            this.Controls.Add(this.nudUserDelay);
            this.Controls.Add(this.kButtonReset);
            this.Controls.Add(this.kComboUSB);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.kSliderInputVolume);
            this.Controls.Add(this.nudInputVolume);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.nudBalance);
            this.Controls.Add(this.kComboDelay);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.kComboType);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.kSliderBalance);
            this.Controls.Add(this.kComboLoudness);
            this.Controls.Add(this.kSliderOutputVolume);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.kComboHDMI1);
            this.Controls.Add(this.kComboHDMI2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.nudOutputVolume);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.nudTreble);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.kSliderTreble);
            this.Controls.Add(this.kSliderBass);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.nudBass);
            this.Name = "AudioPropsDlg";
            this.Text = "Audio Properties";
            this.Load += new System.EventHandler(this.AudioPropsDlg_Load);
            this.Controls.SetChildIndex(this.nudBass, 0);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.kSliderBass, 0);
            this.Controls.SetChildIndex(this.kSliderTreble, 0);
            this.Controls.SetChildIndex(this.label14, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.nudTreble, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.nudOutputVolume, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.kComboHDMI2, 0);
            this.Controls.SetChildIndex(this.kComboHDMI1, 0);
            this.Controls.SetChildIndex(this.label10, 0);
            this.Controls.SetChildIndex(this.kSliderOutputVolume, 0);
            this.Controls.SetChildIndex(this.kComboLoudness, 0);
            this.Controls.SetChildIndex(this.kSliderBalance, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.kComboType, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.kComboDelay, 0);
            this.Controls.SetChildIndex(this.nudBalance, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.nudInputVolume, 0);
            this.Controls.SetChildIndex(this.kSliderInputVolume, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.okButton, 0);
            this.Controls.SetChildIndex(this.label11, 0);
            this.Controls.SetChildIndex(this.kComboUSB, 0);
            this.Controls.SetChildIndex(this.kButtonReset, 0);
            this.Controls.SetChildIndex(this.nudUserDelay, 0);
            this.Controls.SetChildIndex(this.kButtonRefresh, 0);
            ((System.ComponentModel.ISupportInitialize)(this.nudBalance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTreble)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBass)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOutputVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInputVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudUserDelay)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        /// <summary>
        /// Must be called before any user edit reaches SetValueToDevice, which calls connect
        /// directly.
        /// </summary>
        public void SetConnection(Connection conn)
        {
            this.connect = conn;           
        }

        /// <summary>
        /// Must be called before the form loads.
        /// </summary>
        public void SetSetup(DeviceSetup setu)
        {
            this.setup = setu;
        }

        public AudioPropsDlg()
        {
            InitializeComponent();

            

            // The tick handler reads from setup, so the timer only starts in Load, after setup is
            // available.
            refreshTimer.Interval = 1000;
            refreshTimer.Tick += new EventHandler(refreshTimer_Tick);

            // The sand clock begun here is ended only by LoadValuesFromSetup, once no value is
            // still uninitialized.
            InitSandClock();


            BeginSandClock(200, 5000);

        }
        private void AudioPropsDlg_Load(object sender, EventArgs e)
        {
            // Set first so that InitItems and the default selections below send nothing to the
            // device.
            ignoreEvents = true;

            kComboLoudness.InitItems();
            kComboType.InitItems();
            kComboDelay.InitItems();
            // The HDMI and USB combos get the is730 lists or the standard lists. This choice must
            // match the HDMI command names used in LoadValuesFromDevice and in the HDMI handlers.
            if (setup.is730)
            {
                kComboHDMI1.InitItems(HDMI1_list_730);
                kComboHDMI2.InitItems(HDMI2_list_730);
                kComboUSB.InitItems(USB_list_730);
            }
            else
            {
                kComboHDMI1.InitItems(HDMI1_list);
                kComboHDMI2.InitItems(HDMI2_list);
                kComboUSB.InitItems(USB_list);
            }

            // Defaults fill the controls before the device answers. The queries queued next only
            // change the controls later, through the timer.
            LoadDefaultValues();

            LoadValuesFromDevice();

            // Started after the queries are queued, so the first tick, one second later, may
            // already find answers in setup.
            refreshTimer.Start();

            ignoreEvents = false;
        }

        /// <summary>
        /// Queues one query per audio value and lets the sender run through them once. The answers
        /// are stored in setup, not in the controls, and refreshTimer_Tick picks them up from
        /// there.
        /// </summary>
        private void LoadValuesFromDevice()
        {
            if (connect == null)
                return;

            try
            {
                // The sender is switched off first and only switched on again after the queue and
                // the interval are set, so the queue is rebuilt while it is off. If any call
                // throws, the empty catch skips the steps after it.
                connect.CycleSender.setEnable(false);
                connect.CycleSender.clearSendQueue();
                // Single-cycle mode sends the queued commands once rather than repeatedly.
                connect.CycleSender.setSingleCycle(true);


                connect.CycleSender.addCommandToSendQueue("INPUT_VOLUME", true);
                connect.CycleSender.addCommandToSendQueue("OUTPUT_VOLUME", true);
                connect.CycleSender.addCommandToSendQueue("BASS", true);
                connect.CycleSender.addCommandToSendQueue("TREBLE", true);
                connect.CycleSender.addCommandToSendQueue("BALANCE", true);
                connect.CycleSender.addCommandToSendQueue("AUDIO_TYPE", true);
                connect.CycleSender.addCommandToSendQueue("AUDIO_DELAY", true);
                connect.CycleSender.addCommandToSendQueue("AUDIO_USER_DELAY", true);
                connect.CycleSender.addCommandToSendQueue("AUDIO_USB", true);
                connect.CycleSender.addCommandToSendQueue("LOUDNESS", true);
                // The HDMI queries use different command names on is730 devices, matching the list
                // sets chosen in Load.
                if (!setup.is730)
                {
                    connect.CycleSender.addCommandToSendQueue("AUDIO_HDMI1", true);
                    connect.CycleSender.addCommandToSendQueue("AUDIO_HDMI2", true);
                }
                else
                {
                    connect.CycleSender.addCommandToSendQueue("AUDIO_HDMI1_730", true);
                    connect.CycleSender.addCommandToSendQueue("AUDIO_HDMI2_730", true);
                }

                // The twelve queued commands go out 200 ms apart, so a full pass takes about 2.4
                // seconds, spread over several timer ticks.
                connect.CycleSender.setSendInterval(200);
                connect.CycleSender.setEnable(true);

            }

            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Copies whatever setup holds into the controls every second, so answers show up as they
        /// arrive.
        /// </summary>
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            LoadValuesFromSetup();
        }

        /// <summary>
        /// Sliders and user delay go to 0. The delay, USB, loudness and type combos select their
        /// first entry, and both HDMI combos select index 6. Load calls this under ignoreEvents and
        /// the reset button calls it without it.
        /// </summary>
        private void LoadDefaultValues()
        {
            kSliderInputVolume.setLevel(0);
            kSliderOutputVolume.setLevel(0);
            kSliderBass.setLevel(0);
            kSliderTreble.setLevel(0);
            kSliderBalance.setLevel(0);

            nudUserDelay.Value = 0;


            kComboDelay.setSelectedItem(0, false);
            kComboUSB.setSelectedItem(0, false);
            kComboLoudness.setSelectedItem(0, false);
            kComboType.setSelectedItem(0, false);

            kComboHDMI1.setSelectedItem(6, false);
            kComboHDMI2.setSelectedItem(6, false);

        }

        /// <summary>
        /// Each of the twelve values follows the same rule: still uninitialized keeps the sand
        /// clock running, ERROR disables the control, and any other value enables the control and
        /// shows the value.
        /// </summary>
        private void LoadValuesFromSetup()
        {
            if (setup == null)
                return;

            // Set so that the setLevel and setSelectedItem calls below are not sent back to the
            // device.
            ignoreEvents = true;

            // Cleared by any value that has not answered yet. EndSandClock runs only if it is
            // still true after all twelve checks.
            Boolean finishSandClock = true;

            

            try
            {
                {
                    // For example, if input volume answered 5, the slider is enabled and set to 5.
                    // If it is still uninitialized, the slider keeps its current level and the
                    // sand clock stays up.
                    if (setup.Audio_InputVolume == (int)ParamValue.UNINITIALIZED) //No Answer From RCU, -500 is returned
                    {
                        finishSandClock = false;
                    }
                    else if (setup.Audio_InputVolume == (int)ParamValue.ERROR) //This command is not supported by RCU
                    {
                        kSliderInputVolume.IsEnabled = false;
                    }
                    else
                    {
                        kSliderInputVolume.IsEnabled = true;
                        kSliderInputVolume.setLevel(setup.Audio_InputVolume);
                    }


                    if (setup.Audio_OutputVolume == (int)ParamValue.UNINITIALIZED) //No Answer From RCU, -500 is returned
                    {
                        finishSandClock = false;
                    }
                    else if (setup.Audio_OutputVolume == (int)ParamValue.ERROR) //This command is not supported by RCU
                    {
                        kSliderOutputVolume.IsEnabled = false;
                    }
                    else
                    {
                        kSliderOutputVolume.IsEnabled = true;
                        kSliderOutputVolume.setLevel(setup.Audio_OutputVolume);
                    }



                    if (setup.Audio_Bass == (int)ParamValue.UNINITIALIZED) //No Answer From RCU, -500 is returned
                    {
                        finishSandClock = false;
                    }
                    else if (setup.Audio_Bass == (int)ParamValue.ERROR) //This command is not supported by RCU
                    {
                        kSliderBass.IsEnabled = false;
                    }
                    else
                    {
                        kSliderBass.IsEnabled = true;
                        kSliderBass.setLevel(setup.Audio_Bass);
                    }



                    if (setup.Audio_Treble == (int)ParamValue.UNINITIALIZED) //No Answer From RCU, -500 is returned
                    {
                        finishSandClock = false;
                    }
                    else if (setup.Audio_Treble == (int)ParamValue.ERROR) //This command is not supported by RCU
                    {
                        kSliderTreble.IsEnabled = false;
                    }
                    else
                    {
                        kSliderTreble.IsEnabled = true;
                        kSliderTreble.setLevel(setup.Audio_Treble);
                    }



                    if (setup.Audio_Balance == (int)ParamValue.UNINITIALIZED) //No Answer From RCU, -500 is returned
                    {
                        finishSandClock = false;
                    }
                    else if (setup.Audio_Balance == (int)ParamValue.ERROR) //This command is not supported by RCU
                    {
                        kSliderBalance.IsEnabled = false;
                    }
                    else
                    {
                        kSliderBalance.IsEnabled = true;
                        kSliderBalance.setLevel(setup.Audio_Balance);
                    }



                    if (setup.Audio_Delay == (int)ParamValue.UNINITIALIZED) //No Answer From RCU, -500 is returned
                    {
                        finishSandClock = false;
                    }
                    else if (setup.Audio_Delay == (int)ParamValue.ERROR) //This command is not supported by RCU
                    {
                        kComboDelay.IsEnabled = false;
                    }
                    else
                    {
                        kComboDelay.IsEnabled = true;
                        kComboDelay.setSelectedItem(setup.Audio_Delay, true);
                    }

                    // User delay is also disabled when Audio_Delay is 0, the first delay entry.
                    // With Audio_Delay 1 and Audio_UserDelay 40, the box is enabled and shows 40.
                    if (setup.Audio_UserDelay == (int)ParamValue.UNINITIALIZED) //No Answer From RCU, -500 is returned
                    {
                        finishSandClock = false;
                    }
                    else if ((setup.Audio_UserDelay == (int)ParamValue.ERROR) || (setup.Audio_Delay == 0)) //This command is not supported by RCU
                    {
                        nudUserDelay.Enabled = false;
                    }
                    else
                    {
                        nudUserDelay.Enabled = true;
                        // A value outside 0 to 340 throws here. The empty catch swallows it, so
                        // the controls after this point and EndSandClock are skipped on this tick
                        // and tried again on the next.
                        nudUserDelay.Value = setup.Audio_UserDelay;
                    }

                    if (setup.Audio_USB == (int)ParamValue.UNINITIALIZED) //No Answer From RCU, -500 is returned
                    {
                        finishSandClock = false;
                    }
                    else if (setup.Audio_USB == (int)ParamValue.ERROR) //This command is not supported by RCU
                    {
                        kComboUSB.IsEnabled = false;
                    }
                    else
                    {
                        kComboUSB.IsEnabled = true;
                        kComboUSB.setSelectedItem(setup.Audio_USB, true);
                    }



                    if (setup.Audio_Loudness == (int)ParamValue.UNINITIALIZED) //No Answer From RCU, -500 is returned
                    {
                        finishSandClock = false;
                    }
                    else if (setup.Audio_Loudness == (int)ParamValue.ERROR) //This command is not supported by RCU
                    {
                        kComboLoudness.IsEnabled = false;
                    }
                    else
                    {
                        kComboLoudness.IsEnabled = true;
                        kComboLoudness.setSelectedItem(setup.Audio_Loudness, true);
                    }



                    if (setup.Audio_Type == (int)ParamValue.UNINITIALIZED) //No Answer From RCU, -500 is returned
                    {
                        finishSandClock = false;
                    }
                    else if (setup.Audio_Type == (int)ParamValue.ERROR) //This command is not supported by RCU
                    {
                        kComboType.IsEnabled = false;
                    }
                    else
                    {
                        kComboType.IsEnabled = true;
                        kComboType.setSelectedItem(setup.Audio_Type, true);
                    }



                    if (setup.Audio_HDMI1 == (int)ParamValue.UNINITIALIZED) //No Answer From RCU, -500 is returned
                    {
                        finishSandClock = false;
                    }
                    else if (setup.Audio_HDMI1 == (int)ParamValue.ERROR) //This command is not supported by RCU
                    {
                        kComboHDMI1.IsEnabled = false;
                    }
                    else
                    {
                        kComboHDMI1.IsEnabled = true;
                        kComboHDMI1.setSelectedItem(setup.Audio_HDMI1, true);
                    }



                    if (setup.Audio_HDMI2 == (int)ParamValue.UNINITIALIZED) //No Answer From RCU, -500 is returned
                    {
                        finishSandClock = false;
                    }
                    else if (setup.Audio_HDMI2 == (int)ParamValue.ERROR) //This command is not supported by RCU
                    {
                        kComboHDMI2.IsEnabled = false;
                    }
                    else
                    {
                        kComboHDMI2.IsEnabled = true;
                        kComboHDMI2.setSelectedItem(setup.Audio_HDMI2, true);
                    }



                    // Once every value has answered, this runs on every later tick, not just the
                    // first.
                    if (finishSandClock)
                    {
                        EndSandClock();
                    }
                }
            }
            catch (Exception)
            {
            }

           

            // Cleared even after an exception, since the catch above swallows it.
            ignoreEvents = false;
        }
        /// <summary>
        /// Sends one command with a single text argument. Slider handlers pass the level and combo
        /// handlers pass SelectedIndex. Nothing is sent while ignoreEvents is true.
        /// </summary>
        private void SetValueToDevice(string commandName, string value)
        {
            if (ignoreEvents)
                return;

            // Stopping and starting the timer restarts its one-second interval, so the next
            // refresh tick comes a full second after the send.
            refreshTimer.Stop();
            connect.SendCommand(commandName, new string[] { value }, false);
            refreshTimer.Start();
        }

        /// <summary>
        /// The level is sent as its decimal text; a level of -3 is sent as "-3".
        /// </summary>
        private void kSliderInputVolume_levelValueChange(int level)
        {
            SetValueToDevice("INPUT_VOLUME", level.ToString());
        }

        private void kSliderOutputVolume_levelValueChange(int level)
        {
            SetValueToDevice("OUTPUT_VOLUME", level.ToString());
        }

        private void kSliderBass_levelValueChange(int level)
        {
            SetValueToDevice("BASS", level.ToString());
        }

        /// <summary>
        /// Stops the refresh timer so its ticks no longer write setup values into the closed form.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            refreshTimer.Stop();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void kSliderTreble_levelValueChange(int level)
        {
            SetValueToDevice("TREBLE", level.ToString());
        }

        private void kSliderBalance_levelValueChange(int level)
        {
            SetValueToDevice("BALANCE", level.ToString());
        }

        /// <summary>
        /// Sends the selected index, 0 for the first list entry and 1 for the second.
        /// </summary>
        private void kComboType_SelectionChanged(object sender, string itemText)
        {
            SetValueToDevice("AUDIO_TYPE", kComboType.SelectedIndex.ToString());
        }

        private void kComboLoudness_SelectionChanged(object sender, string itemText)
        {
            SetValueToDevice("LOUDNESS", kComboLoudness.SelectedIndex.ToString());
        }

        /// <summary>
        /// Sends the delay mode and then the current user delay value, in that order.
        /// </summary>
        private void kComboDelay_SelectionChanged(object sender, string itemText)
        {
            SetValueToDevice("AUDIO_DELAY", kComboDelay.SelectedIndex.ToString());
            // Blocks the UI thread for 200 ms between the two sends.
            System.Threading.Thread.Sleep(200); // To avoid time-out in lib
            SetValueToDevice("AUDIO_USER_DELAY", nudUserDelay.Value.ToString());            
        }

        private void kComboUSB_SelectionChanged(object sender, string itemText)
        {
            SetValueToDevice("AUDIO_USB", kComboUSB.SelectedIndex.ToString());
        }

        /// <summary>
        /// Uses the is730 command name when that flag is set, matching the list loaded into this
        /// combo.
        /// </summary>
        private void kComboHDMI1_SelectionChanged(object sender, string itemText)
        {
            if (setup.is730)
            {
                SetValueToDevice("AUDIO_HDMI1_730", kComboHDMI1.SelectedIndex.ToString());
            }
            else
            {
                SetValueToDevice("AUDIO_HDMI1", kComboHDMI1.SelectedIndex.ToString());
            }
        }

        private void kComboHDMI2_SelectionChanged(object sender, string itemText)
        {
            if (setup.is730)
            {
                SetValueToDevice("AUDIO_HDMI2_730", kComboHDMI2.SelectedIndex.ToString());
            }
            else
            {
                SetValueToDevice("AUDIO_HDMI2", kComboHDMI2.SelectedIndex.ToString());
            }
        }
    

        /// <summary>
        /// ignoreEvents is not set here, so any change events raised by the resets go through
        /// SetValueToDevice to the device.
        /// </summary>
        private void kButtonReset_Click(object sender, EventArgs e)
        {
            LoadDefaultValues();
        }

        /// <summary>
        /// The box steps by 2, and each change sends the decimal value as text, such as "40".
        /// </summary>
        private void nudUserDelay_ValueChanged(object sender, EventArgs e)
        {
            SetValueToDevice("AUDIO_USER_DELAY", nudUserDelay.Value.ToString());
        }

        /// <summary>
        /// Requeues the device queries. The controls change later, on timer ticks, not during this
        /// call.
        /// </summary>
        private void kButtonRefresh_Click(object sender, EventArgs e)
        {
            ignoreEvents = true;
            LoadValuesFromDevice();
            ignoreEvents = false;
        }

    
    }

}
