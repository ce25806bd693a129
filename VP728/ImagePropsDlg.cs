/*
 * Shows and edits a device's image settings through five sliders and eight drop-down lists. On
 * load the controls get default values and a single round of query commands is queued on the
 * connection's cycle sender. A two-second timer then copies whatever the shared DeviceSetup holds
 * into the controls, disabling those whose value is an error and keeping the sand clock running
 * until no value is uninitialized. Each user change sends one command with the new value, unless
 * the ignoreEvents flag shows that the code itself is filling the controls. SetConnection and
 * SetSetup must be called before the form loads, since both loaders return at once while their
 * field is null.
 */
using System;
using System.Threading;
using SydaLia.Connections;
using System.Windows.Forms;


namespace Teltavex
{
    public class ImagePropsDlg : KMain.KDialog
    {
        /// <summary>
        /// Used to queue the query commands on load and refresh, and to send each user change.
        /// </summary>
        Connection connect = null;
        /// <summary>
        /// Read on every timer tick; its fields are the values the device reported, or the markers
        /// for uninitialized and error.
        /// </summary>
        DeviceSetup setup = null;
        /// <summary>
        /// Set while code fills the controls, so that change events raised by that filling are not
        /// sent back to the device as user edits.
        /// </summary>
        bool ignoreEvents = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.NumericUpDown nudBrightness;
        private KMain.KControls.KSlider kSliderBrightness;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudContrast;
        private KMain.KControls.KSlider kSliderContrast;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudColor;
        private KMain.KControls.KSlider kSliderColor;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudSharp;
        private KMain.KControls.KSlider kSliderSharp;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown nudHue;
        private KMain.KControls.KSlider kSliderHue;
        private System.Windows.Forms.Label label9;
        private KMain.KControls.KButton okButton;
        private KMain.KControls.KCombo kComboGamma;
        private KMain.KControls.KCombo kComboMosquito;
        private KMain.KControls.KCombo kComboTemporal;
        private System.Windows.Forms.Label label5;
        private KMain.KControls.KCombo kComboChroma;
        private KMain.KControls.KCombo kComboFilmMode;
        private KMain.KControls.KCombo kComboLuma;
        private KMain.KControls.KCombo kComboDtailEnhance;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label17;
        private KMain.KControls.KCombo kComboBlock;
        private System.Windows.Forms.Label label11;
        private KMain.KControls.KButton kButtonReset;
        private KMain.KControls.KButton kButtonRefresh;

        public void SetConnection(Connection conn)
        {
            connect = conn;
        }
        public void SetSetup(DeviceSetup setu)
        {
            setup = setu;
        }

        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so its handler may set control values
        /// directly.
        /// </summary>
        System.Windows.Forms.Timer refreshTimer = new System.Windows.Forms.Timer();

        public ImagePropsDlg()
        {
            InitializeComponent();

            // Every 2000 ms the controls are rebuilt from setup; nothing else moves device values
            // into the controls.
            refreshTimer.Interval = 2000;
            refreshTimer.Tick += new EventHandler(refreshTimer_Tick);

            // The sand clock starts at construction and ends only in LoadValuesFromSetup, on a
            // tick where every parameter has left the uninitialized state.
            InitSandClock();
            BeginSandClock(200, 5000);
        }

        private void ImagePropsDlg_Load(object sender, EventArgs e)
        {
            // Covers the combo initialisation and the default values below, so none of them is
            // sent to the device.
            ignoreEvents = true;
            
            // Intitialize Combobox Items
            kComboBlock.InitItems();
            kComboChroma.InitItems();
            kComboDtailEnhance.InitItems();
            kComboFilmMode.InitItems();
            kComboGamma.InitItems();
            kComboLuma.InitItems();
            kComboMosquito.InitItems();
            kComboTemporal.InitItems();

            // Defaults are shown first; the device values queued next arrive later and reach the
            // controls only through the timer.
            LoadDefaultValues();
            LoadValuesFromDevice();

            refreshTimer.Start();
            ignoreEvents = false;
        }

        // Loads imaging setting from device
        private void LoadValuesFromDevice()
        {
            if (connect == null)
                return;

            try
            {
                // The sender is disabled before its queue is cleared and refilled, and it is
                // enabled again only after all thirteen queries and the interval are set. A single
                // cycle sends each query once instead of repeating the list.
                connect.CycleSender.setEnable(false);
                connect.CycleSender.clearSendQueue();

                connect.CycleSender.setSingleCycle(true);

                connect.CycleSender.addCommandToSendQueue("BRIGHTNESS", true);
                connect.CycleSender.addCommandToSendQueue("CONTRAST", true);
                connect.CycleSender.addCommandToSendQueue("COLOR", true);
                connect.CycleSender.addCommandToSendQueue("HUE", true);
                connect.CycleSender.addCommandToSendQueue("SHARPNESS", true);

                connect.CycleSender.addCommandToSendQueue("NR_MOSQUITO", true);
                connect.CycleSender.addCommandToSendQueue("NR_TEMPORAL", true);
                connect.CycleSender.addCommandToSendQueue("NR_BLOCK", true);
                connect.CycleSender.addCommandToSendQueue("FILM_MODE", true);
                connect.CycleSender.addCommandToSendQueue("GAMMA", true);
                connect.CycleSender.addCommandToSendQueue("DETAIL_ENANCE", true);
                connect.CycleSender.addCommandToSendQueue("LUMA_TRANS_ENHANCE", true);
                connect.CycleSender.addCommandToSendQueue("CHROMA_TRANS_ENHANCE", true);

                connect.CycleSender.setSendInterval(200);

                connect.CycleSender.setEnable(true);
            }
            catch (Exception) { }
        }

        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            LoadValuesFromSetup();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
 	        base.OnFormClosed(e);

            // Stopped after the form closes, so no further tick writes into its controls.
            refreshTimer.Stop();
        }

        /// <summary>
        /// Each default equals the designer's initial level. Temporal index 3 is "High", and Luma
        /// and Chroma index 1 is "Low". When run from the reset button, ignoreEvents is false, so
        /// if these setters raise change events the defaults are also sent to the device.
        /// </summary>
        private void LoadDefaultValues()
        {
            kSliderBrightness.setLevel(50);
            kSliderContrast.setLevel(50);
            kSliderColor.setLevel(55);
            kSliderHue.setLevel(180);
            kSliderSharp.setLevel(50);
            
            kComboMosquito.setSelectedItem(0, false);
            kComboTemporal.setSelectedItem(3, false);
            kComboBlock.setSelectedItem(0, false);
            kComboFilmMode.setSelectedItem(0, false);
            kComboGamma.setSelectedItem(0, false);
            kComboDtailEnhance.setSelectedItem(0, false);
            kComboLuma.setSelectedItem(1, false);
            kComboChroma.setSelectedItem(1, false);           
        }

        // Loads imaging setting from DeviceSetup object which has that setting
        private void LoadValuesFromSetup()
        {
            if (setup == null)
                return;

            // Stays true only if no parameter is uninitialized. For example, if brightness is 70
            // and every other value is known, the slider moves to 70 and the sand clock ends. If
            // hue is still uninitialized, the hue slider is left alone and the sand clock keeps
            // running until a later tick.
            bool finishSandClock = true;
            ignoreEvents = true;

            try
            {
                // Each parameter follows the same three cases. Uninitialized leaves the control
                // untouched, error disables it, and any other value re-enables it and shows the
                // value. A control disabled by an error comes back on a later tick once setup
                // holds a real value.
                if (setup.Image_Brightness == (int)ParamValue.UNINITIALIZED)
                    finishSandClock = false;
                else if (setup.Image_Brightness == (int)ParamValue.ERROR)
                    kSliderBrightness.IsEnabled = false;
                else
                {
                    kSliderBrightness.IsEnabled = true;
                    kSliderBrightness.setLevel(setup.Image_Brightness);
                }

                if (setup.Image_Contrast == (int)ParamValue.UNINITIALIZED)
                    finishSandClock = false;
                else if (setup.Image_Contrast == (int)ParamValue.ERROR)
                    kSliderContrast.IsEnabled = false;
                else
                {
                    kSliderContrast.IsEnabled = true;
                    kSliderContrast.setLevel(setup.Image_Contrast);
                }

                if (setup.Image_Color == (int)ParamValue.UNINITIALIZED)
                    finishSandClock = false;
                else if (setup.Image_Color == (int)ParamValue.ERROR)
                    kSliderColor.IsEnabled = false;
                else
                {
                    kSliderColor.IsEnabled = true;
                    kSliderColor.setLevel(setup.Image_Color);
                }

                if (setup.Image_Hue == (int)ParamValue.UNINITIALIZED)
                    finishSandClock = false;
                else if (setup.Image_Hue == (int)ParamValue.ERROR)
                    kSliderHue.IsEnabled = false;
                else
                {
                    kSliderHue.IsEnabled = true;
                    kSliderHue.setLevel(setup.Image_Hue);
                }

                if (setup.Image_Sharp == (int)ParamValue.UNINITIALIZED)
                    finishSandClock = false;
                else if (setup.Image_Sharp == (int)ParamValue.ERROR)
                    kSliderSharp.IsEnabled = false;
                else
                {
                    kSliderSharp.IsEnabled = true;
                    kSliderSharp.setLevel(setup.Image_Sharp);
                }

                // A combo value from setup is used directly as the list index. The device's number
                // must therefore match the position in ListItems: for example, Mosquito 2 selects
                // "Medium".
                if (setup.Image_NR_Mosquito == (int)ParamValue.UNINITIALIZED)
                    finishSandClock = false;
                else if (setup.Image_NR_Mosquito == (int)ParamValue.ERROR)
                    kComboMosquito.IsEnabled = false;
                else
                {
                    kComboMosquito.IsEnabled = true;
                    kComboMosquito.setSelectedItem(setup.Image_NR_Mosquito, true);
                }

                if (setup.Image_NR_Temporal == (int)ParamValue.UNINITIALIZED)
                    finishSandClock = false;
                else if (setup.Image_NR_Temporal == (int)ParamValue.ERROR)
                    kComboTemporal.IsEnabled = false;
                else
                {
                    kComboTemporal.IsEnabled = true;
                    kComboTemporal.setSelectedItem(setup.Image_NR_Temporal, true);
                }

                if (setup.Image_NR_Block == (int)ParamValue.UNINITIALIZED)
                    finishSandClock = false;
                else if (setup.Image_NR_Block == (int)ParamValue.ERROR)
                    kComboBlock.IsEnabled = false;
                else
                {
                    kComboBlock.IsEnabled = true;
                    kComboBlock.setSelectedItem(setup.Image_NR_Block, true);
                }

                if (setup.Image_FilmMode == (int)ParamValue.UNINITIALIZED)
                    finishSandClock = false;
                else if (setup.Image_FilmMode == (int)ParamValue.ERROR)
                    kComboFilmMode.IsEnabled = false;
                else
                {
                    kComboFilmMode.IsEnabled = true;
                    kComboFilmMode.setSelectedItem(setup.Image_FilmMode, true);
                }

                if (setup.Image_Gamma == (int)ParamValue.UNINITIALIZED)
                    finishSandClock = false;
                else if (setup.Image_Gamma == (int)ParamValue.ERROR)
                    kComboGamma.IsEnabled = false;
                else
                {
                    kComboGamma.IsEnabled = true;
                    kComboGamma.setSelectedItem(setup.Image_Gamma, true);
                }

                if (setup.Image_DetailEnhance == (int)ParamValue.UNINITIALIZED)
                    finishSandClock = false;
                else if (setup.Image_DetailEnhance == (int)ParamValue.ERROR)
                    kComboDtailEnhance.IsEnabled = false;
                else
                {
                    kComboDtailEnhance.IsEnabled = true;
                    kComboDtailEnhance.setSelectedItem(setup.Image_DetailEnhance, true);
                }

                if (setup.Image_LumaEnhance == (int)ParamValue.UNINITIALIZED)
                    finishSandClock = false;
                else if (setup.Image_LumaEnhance == (int)ParamValue.ERROR)
                    kComboLuma.IsEnabled = false;
                else
                {
                    kComboLuma.IsEnabled = true;
                    kComboLuma.setSelectedItem(setup.Image_LumaEnhance, true);
                }

                if (setup.Image_ChromaEnhance == (int)ParamValue.UNINITIALIZED)
                    finishSandClock = false;
                else if (setup.Image_ChromaEnhance == (int)ParamValue.ERROR)
                    kComboChroma.IsEnabled = false;
                else
                {
                    kComboChroma.IsEnabled = true;
                    kComboChroma.setSelectedItem(setup.Image_ChromaEnhance, true);
                }

                if (finishSandClock)
                    EndSandClock();
            }
            catch (Exception) { }

            // Reset after the catch, so an exception while filling controls does not leave the
            // dialog ignoring every later user change.
            ignoreEvents = false;
        }

        // Sends imaging setting value command to device
        private void SetValueToDevice(string commandName, string value)
        {
            // Drops changes caused by code filling the controls, so only user edits reach the
            // device.
            if (ignoreEvents)
                return;

            // Stopping and restarting the timer restarts its 2000 ms countdown. The next copy from
            // setup then comes at least two seconds after the send, instead of possibly right
            // after it, when setup may still hold the old value.
            refreshTimer.Stop();
            // The value always goes as a single string argument, the slider level or the combo
            // index as text.
            connect.SendCommand(commandName, new string[] {value}, false);
            refreshTimer.Start();
        }        

        private void kSliderBrightness_levelValueChange(int level)
        {
            // The level is the slider's integer, 0 to 100 here; for hue the slider and its number
            // box allow 0 to 360, so 180 is sent as "180".
            SetValueToDevice("BRIGHTNESS", level.ToString());
        }

        private void kSliderContrast_levelValueChange(int level)
        {
            SetValueToDevice("CONTRAST", level.ToString());
        }

        private void kSliderColor_levelValueChange(int level)
        {
            SetValueToDevice("COLOR", level.ToString());
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void kSliderHue_levelValueChange(int level)
        {
            SetValueToDevice("HUE", level.ToString());
        }

        private void kSliderSharp_levelValueChange(int level)
        {
            SetValueToDevice("SHARPNESS", level.ToString());
        }

        private void kComboGamma_SelectionChanged(object sender, string itemText)
        {
            // Sends the position in the list, not the item text. For example, "Gamma 3" is index
            // 2, sent as "2".
            SetValueToDevice("GAMMA", kComboGamma.SelectedIndex.ToString());
        }

        private void kComboFilmMode_SelectionChanged(object sender, string itemText)
        {
            SetValueToDevice("FILM_MODE", kComboFilmMode.SelectedIndex.ToString());
        }

        private void kComboTemporal_SelectionChanged(object sender, string itemText)
        {
            // Off, Low, Medium and High map to "0" to "3"; Block has only "0" and "1", and Film
            // Mode, Luma and Chroma use "0" to "2".
            SetValueToDevice("NR_TEMPORAL", kComboTemporal.SelectedIndex.ToString());
        }

        private void kComboMosquito_SelectionChanged(object sender, string itemText)
        {
            SetValueToDevice("NR_MOSQUITO", kComboMosquito.SelectedIndex.ToString());
        }

        private void kComboBlock_SelectionChanged(object sender, string itemText)
        {
            SetValueToDevice("NR_BLOCK", kComboBlock.SelectedIndex.ToString());
        }

        private void kComboDtailEnhance_SelectionChanged(object sender, string itemText)
        {
            SetValueToDevice("DETAIL_ENANCE", kComboDtailEnhance.SelectedIndex.ToString());
        }

        private void kComboLuma_SelectionChanged(object sender, string itemText)
        {
            SetValueToDevice("LUMA_TRANS_ENHANCE", kComboLuma.SelectedIndex.ToString());
        }

        private void kComboChroma_SelectionChanged(object sender, string itemText)
        {
            SetValueToDevice("CHROMA_TRANS_ENHANCE", kComboChroma.SelectedIndex.ToString());
        }

        private void kButtonReset_Click(object sender, EventArgs e)
        {
            // The reset button is created hidden in the designer, so this handler runs only if
            // something makes the button visible.
            LoadDefaultValues();
        }

        private void kButtonRefresh_Click(object sender, EventArgs e)
        {
            // LoadValuesFromDevice only queues queries and does not touch the controls. The
            // refreshed values appear on a later timer tick, once setup holds them.
            ignoreEvents = true;
            LoadValuesFromDevice();
            ignoreEvents = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out two columns. Labels sit at x 30 with drop-down lists at x 237, and labels at x
        /// 453 with sliders at x 541 and their number boxes at x 731. Each slider's NudLevel links
        /// it to its number box, and its Min, Max and Level match that box's range and value. The
        /// order of each list's items sets the index sent to the device, so reordering or inserting
        /// items changes which setting a command selects.
        /// </summary>
        private void InitializeComponent()
        {
            this.nudSharp = new System.Windows.Forms.NumericUpDown();
            this.kSliderSharp = new KMain.KControls.KSlider();
            this.label10 = new System.Windows.Forms.Label();
            this.nudHue = new System.Windows.Forms.NumericUpDown();
            this.kSliderHue = new KMain.KControls.KSlider();
            this.label9 = new System.Windows.Forms.Label();
            this.nudColor = new System.Windows.Forms.NumericUpDown();
            this.kSliderColor = new KMain.KControls.KSlider();
            this.label4 = new System.Windows.Forms.Label();
            this.nudContrast = new System.Windows.Forms.NumericUpDown();
            this.kSliderContrast = new KMain.KControls.KSlider();
            this.label3 = new System.Windows.Forms.Label();
            this.nudBrightness = new System.Windows.Forms.NumericUpDown();
            this.kSliderBrightness = new KMain.KControls.KSlider();
            this.label2 = new System.Windows.Forms.Label();
            this.okButton = new KMain.KControls.KButton();
            this.kComboGamma = new KMain.KControls.KCombo();
            this.kComboMosquito = new KMain.KControls.KCombo();
            this.kComboTemporal = new KMain.KControls.KCombo();
            this.label5 = new System.Windows.Forms.Label();
            this.kComboChroma = new KMain.KControls.KCombo();
            this.kComboFilmMode = new KMain.KControls.KCombo();
            this.kComboLuma = new KMain.KControls.KCombo();
            this.kComboDtailEnhance = new KMain.KControls.KCombo();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.kComboBlock = new KMain.KControls.KCombo();
            this.label11 = new System.Windows.Forms.Label();
            this.kButtonReset = new KMain.KControls.KButton();
            this.kButtonRefresh = new KMain.KControls.KButton();
            ((System.ComponentModel.ISupportInitialize)(this.nudSharp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBrightness)).BeginInit();
            this.SuspendLayout();
            // 
            // nudSharp
            // 
            this.nudSharp.Location = new System.Drawing.Point(731, 203);
            this.nudSharp.Name = "nudSharp";
            this.nudSharp.Size = new System.Drawing.Size(45, 20);
            this.nudSharp.TabIndex = 37;
            this.nudSharp.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // kSliderSharp
            // 
            this.kSliderSharp.BackgroundColor = System.Drawing.Color.White;
            this.kSliderSharp.Inverted = false;
            this.kSliderSharp.IsEnabled = true;
            this.kSliderSharp.LblLevel = null;
            this.kSliderSharp.Level = 50;
            this.kSliderSharp.Location = new System.Drawing.Point(541, 203);
            this.kSliderSharp.Max = 100;
            this.kSliderSharp.Min = 0;
            this.kSliderSharp.Name = "kSliderSharp";
            this.kSliderSharp.NudLevel = this.nudSharp;
            this.kSliderSharp.Size = new System.Drawing.Size(173, 20);
            this.kSliderSharp.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderSharp.TabIndex = 36;
            this.kSliderSharp.ThickStyle = false;
            this.kSliderSharp.Vertical = false;
            this.kSliderSharp.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderSharp_levelValueChange);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.White;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label10.Location = new System.Drawing.Point(453, 205);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(82, 16);
            this.label10.TabIndex = 35;
            this.label10.Text = "Sharpness";
            // 
            // nudHue
            // 
            this.nudHue.Location = new System.Drawing.Point(731, 168);
            this.nudHue.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.nudHue.Name = "nudHue";
            this.nudHue.Size = new System.Drawing.Size(45, 20);
            this.nudHue.TabIndex = 34;
            this.nudHue.Value = new decimal(new int[] { 180, 0, 0, 0 });
            // 
            // kSliderHue
            // 
            this.kSliderHue.BackgroundColor = System.Drawing.Color.White;
            this.kSliderHue.Inverted = false;
            this.kSliderHue.IsEnabled = true;
            this.kSliderHue.LblLevel = null;
            this.kSliderHue.Level = 180;
            this.kSliderHue.Location = new System.Drawing.Point(541, 168);
            this.kSliderHue.Max = 360;
            this.kSliderHue.Min = 0;
            this.kSliderHue.Name = "kSliderHue";
            this.kSliderHue.NudLevel = this.nudHue;
            this.kSliderHue.Size = new System.Drawing.Size(173, 20);
            this.kSliderHue.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderHue.TabIndex = 33;
            this.kSliderHue.ThickStyle = false;
            this.kSliderHue.Vertical = false;
            this.kSliderHue.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderHue_levelValueChange);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.White;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label9.Location = new System.Drawing.Point(453, 170);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(36, 16);
            this.label9.TabIndex = 32;
            this.label9.Text = "Hue";
            // 
            // nudColor
            // 
            this.nudColor.Location = new System.Drawing.Point(731, 133);
            this.nudColor.Name = "nudColor";
            this.nudColor.Size = new System.Drawing.Size(45, 20);
            this.nudColor.TabIndex = 21;
            this.nudColor.Value = new decimal(new int[] { 55, 0, 0, 0 });
            // 
            // kSliderColor
            // 
            this.kSliderColor.BackgroundColor = System.Drawing.Color.White;
            this.kSliderColor.Inverted = false;
            this.kSliderColor.IsEnabled = true;
            this.kSliderColor.LblLevel = null;
            this.kSliderColor.Level = 55;
            this.kSliderColor.Location = new System.Drawing.Point(541, 133);
            this.kSliderColor.Max = 100;
            this.kSliderColor.Min = 0;
            this.kSliderColor.Name = "kSliderColor";
            this.kSliderColor.NudLevel = this.nudColor;
            this.kSliderColor.Size = new System.Drawing.Size(173, 20);
            this.kSliderColor.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderColor.TabIndex = 20;
            this.kSliderColor.ThickStyle = false;
            this.kSliderColor.Vertical = false;
            this.kSliderColor.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderColor_levelValueChange);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label4.Location = new System.Drawing.Point(453, 135);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 16);
            this.label4.TabIndex = 19;
            this.label4.Text = "Color";
            // 
            // nudContrast
            // 
            this.nudContrast.Location = new System.Drawing.Point(731, 98);
            this.nudContrast.Name = "nudContrast";
            this.nudContrast.Size = new System.Drawing.Size(45, 20);
            this.nudContrast.TabIndex = 18;
            this.nudContrast.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // kSliderContrast
            // 
            this.kSliderContrast.BackgroundColor = System.Drawing.Color.White;
            this.kSliderContrast.Inverted = false;
            this.kSliderContrast.IsEnabled = true;
            this.kSliderContrast.LblLevel = null;
            this.kSliderContrast.Level = 50;
            this.kSliderContrast.Location = new System.Drawing.Point(541, 98);
            this.kSliderContrast.Max = 100;
            this.kSliderContrast.Min = 0;
            this.kSliderContrast.Name = "kSliderContrast";
            this.kSliderContrast.NudLevel = this.nudContrast;
            this.kSliderContrast.Size = new System.Drawing.Size(173, 20);
            this.kSliderContrast.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderContrast.TabIndex = 17;
            this.kSliderContrast.ThickStyle = false;
            this.kSliderContrast.Vertical = false;
            this.kSliderContrast.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderContrast_levelValueChange);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label3.Location = new System.Drawing.Point(453, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 16);
            this.label3.TabIndex = 16;
            this.label3.Text = "Contrast";
            // 
            // nudBrightness
            // 
            this.nudBrightness.Location = new System.Drawing.Point(731, 63);
            this.nudBrightness.Name = "nudBrightness";
            this.nudBrightness.Size = new System.Drawing.Size(45, 20);
            this.nudBrightness.TabIndex = 15;
            this.nudBrightness.Value = new decimal(new int[] { 50, 0, 0, 0 });
            // 
            // kSliderBrightness
            // 
            this.kSliderBrightness.BackgroundColor = System.Drawing.Color.White;
            this.kSliderBrightness.Inverted = false;
            this.kSliderBrightness.IsEnabled = true;
            this.kSliderBrightness.LblLevel = null;
            this.kSliderBrightness.Level = 50;
            this.kSliderBrightness.Location = new System.Drawing.Point(541, 63);
            this.kSliderBrightness.Max = 100;
            this.kSliderBrightness.Min = 0;
            this.kSliderBrightness.Name = "kSliderBrightness";
            this.kSliderBrightness.NudLevel = this.nudBrightness;
            this.kSliderBrightness.Size = new System.Drawing.Size(173, 20);
            this.kSliderBrightness.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderBrightness.TabIndex = 14;
            this.kSliderBrightness.ThickStyle = false;
            this.kSliderBrightness.Vertical = false;
            this.kSliderBrightness.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderBrightness_levelValueChange);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label2.Location = new System.Drawing.Point(453, 65);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 16);
            this.label2.TabIndex = 13;
            this.label2.Text = "Brightness";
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
            this.okButton.Location = new System.Drawing.Point(691, 308);
            this.okButton.Name = "okButton";
            this.okButton.Seleceted = false;
            this.okButton.SelecetedImage = null;
            this.okButton.SelectOnClick = false;
            this.okButton.Size = new System.Drawing.Size(85, 26);
            this.okButton.TabIndex = 56;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // kComboGamma
            // 
            this.kComboGamma.BackColor = System.Drawing.Color.White;
            this.kComboGamma.IsEnabled = true;
            this.kComboGamma.ListItems.Add("Gamma 1");
            this.kComboGamma.ListItems.Add("Gamma 2");
            this.kComboGamma.ListItems.Add("Gamma 3");
            this.kComboGamma.ListItems.Add("Gamma 4");
            this.kComboGamma.ListItems.Add("Gamma 5");
            this.kComboGamma.Location = new System.Drawing.Point(237, 63);
            this.kComboGamma.Name = "kComboGamma";
            this.kComboGamma.Open = false;
            this.kComboGamma.SelectedIndex = -1;
            this.kComboGamma.ShowLines = 3;
            this.kComboGamma.Size = new System.Drawing.Size(174, 24);
            this.kComboGamma.TabIndex = 82;
            this.kComboGamma.TextBold = false;
            this.kComboGamma.TextSize = 8;
            this.kComboGamma.TextValue = "";
            this.kComboGamma.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboGamma_SelectionChanged);
            // 
            // kComboMosquito
            // 
            this.kComboMosquito.BackColor = System.Drawing.Color.White;
            this.kComboMosquito.IsEnabled = true;
            this.kComboMosquito.ListItems.Add("Off");
            this.kComboMosquito.ListItems.Add("Low");
            this.kComboMosquito.ListItems.Add("Medium");
            this.kComboMosquito.ListItems.Add("High");
            this.kComboMosquito.Location = new System.Drawing.Point(237, 168);
            this.kComboMosquito.Name = "kComboMosquito";
            this.kComboMosquito.Open = false;
            this.kComboMosquito.SelectedIndex = -1;
            this.kComboMosquito.ShowLines = 3;
            this.kComboMosquito.Size = new System.Drawing.Size(174, 24);
            this.kComboMosquito.TabIndex = 81;
            this.kComboMosquito.TextBold = false;
            this.kComboMosquito.TextSize = 8;
            this.kComboMosquito.TextValue = "";
            this.kComboMosquito.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboMosquito_SelectionChanged);
            // 
            // kComboTemporal
            // 
            this.kComboTemporal.BackColor = System.Drawing.Color.White;
            this.kComboTemporal.IsEnabled = true;
            this.kComboTemporal.ListItems.Add("Off");
            this.kComboTemporal.ListItems.Add("Low");
            this.kComboTemporal.ListItems.Add("Medium");
            this.kComboTemporal.ListItems.Add("High");
            this.kComboTemporal.Location = new System.Drawing.Point(237, 133);
            this.kComboTemporal.Name = "kComboTemporal";
            this.kComboTemporal.Open = false;
            this.kComboTemporal.SelectedIndex = -1;
            this.kComboTemporal.ShowLines = 3;
            this.kComboTemporal.Size = new System.Drawing.Size(174, 24);
            this.kComboTemporal.TabIndex = 80;
            this.kComboTemporal.TextBold = false;
            this.kComboTemporal.TextSize = 8;
            this.kComboTemporal.TextValue = "";
            this.kComboTemporal.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboTemporal_SelectionChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label5.Location = new System.Drawing.Point(30, 168);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(97, 16);
            this.label5.TabIndex = 79;
            this.label5.Text = "Mosquito NR";
            // 
            // kComboChroma
            // 
            this.kComboChroma.BackColor = System.Drawing.Color.White;
            this.kComboChroma.IsEnabled = true;
            this.kComboChroma.ListItems.Add("Off");
            this.kComboChroma.ListItems.Add("Low");
            this.kComboChroma.ListItems.Add("High");
            this.kComboChroma.Location = new System.Drawing.Point(237, 308);
            this.kComboChroma.Name = "kComboChroma";
            this.kComboChroma.Open = false;
            this.kComboChroma.SelectedIndex = -1;
            this.kComboChroma.ShowLines = 3;
            this.kComboChroma.Size = new System.Drawing.Size(174, 24);
            this.kComboChroma.TabIndex = 78;
            this.kComboChroma.TextBold = false;
            this.kComboChroma.TextSize = 8;
            this.kComboChroma.TextValue = "";
            this.kComboChroma.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboChroma_SelectionChanged);
            // 
            // kComboFilmMode
            // 
            this.kComboFilmMode.BackColor = System.Drawing.Color.White;
            this.kComboFilmMode.IsEnabled = true;
            this.kComboFilmMode.ListItems.Add("Auto");
            this.kComboFilmMode.ListItems.Add("Video");
            this.kComboFilmMode.ListItems.Add("Film");
            this.kComboFilmMode.Location = new System.Drawing.Point(237, 98);
            this.kComboFilmMode.Name = "kComboFilmMode";
            this.kComboFilmMode.Open = false;
            this.kComboFilmMode.SelectedIndex = -1;
            this.kComboFilmMode.ShowLines = 3;
            this.kComboFilmMode.Size = new System.Drawing.Size(174, 24);
            this.kComboFilmMode.TabIndex = 77;
            this.kComboFilmMode.TextBold = false;
            this.kComboFilmMode.TextSize = 8;
            this.kComboFilmMode.TextValue = "";
            this.kComboFilmMode.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboFilmMode_SelectionChanged);
            // 
            // kComboLuma
            // 
            this.kComboLuma.BackColor = System.Drawing.Color.White;
            this.kComboLuma.IsEnabled = true;
            this.kComboLuma.ListItems.Add("Off");
            this.kComboLuma.ListItems.Add("Low");
            this.kComboLuma.ListItems.Add("High");
            this.kComboLuma.Location = new System.Drawing.Point(237, 273);
            this.kComboLuma.Name = "kComboLuma";
            this.kComboLuma.Open = false;
            this.kComboLuma.SelectedIndex = -1;
            this.kComboLuma.ShowLines = 3;
            this.kComboLuma.Size = new System.Drawing.Size(174, 24);
            this.kComboLuma.TabIndex = 76;
            this.kComboLuma.TextBold = false;
            this.kComboLuma.TextSize = 8;
            this.kComboLuma.TextValue = "";
            this.kComboLuma.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboLuma_SelectionChanged);
            // 
            // kComboDtailEnhance
            // 
            this.kComboDtailEnhance.BackColor = System.Drawing.Color.White;
            this.kComboDtailEnhance.IsEnabled = true;
            this.kComboDtailEnhance.ListItems.Add("Off");
            this.kComboDtailEnhance.ListItems.Add("Low");
            this.kComboDtailEnhance.ListItems.Add("Medium");
            this.kComboDtailEnhance.ListItems.Add("High");
            this.kComboDtailEnhance.Location = new System.Drawing.Point(237, 238);
            this.kComboDtailEnhance.Name = "kComboDtailEnhance";
            this.kComboDtailEnhance.Open = false;
            this.kComboDtailEnhance.SelectedIndex = -1;
            this.kComboDtailEnhance.ShowLines = 3;
            this.kComboDtailEnhance.Size = new System.Drawing.Size(174, 24);
            this.kComboDtailEnhance.TabIndex = 75;
            this.kComboDtailEnhance.TextBold = false;
            this.kComboDtailEnhance.TextSize = 8;
            this.kComboDtailEnhance.TextValue = "";
            this.kComboDtailEnhance.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboDtailEnhance_SelectionChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label1.Location = new System.Drawing.Point(30, 238);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(146, 16);
            this.label1.TabIndex = 69;
            this.label1.Text = "Detail Enhancement";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label6.Location = new System.Drawing.Point(30, 63);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 16);
            this.label6.TabIndex = 74;
            this.label6.Text = "Output Gamma";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.White;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label7.Location = new System.Drawing.Point(30, 273);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(182, 16);
            this.label7.TabIndex = 70;
            this.label7.Text = "Luma Transition Enhance";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.White;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label8.Location = new System.Drawing.Point(30, 133);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(101, 16);
            this.label8.TabIndex = 73;
            this.label8.Text = "Temporal NR";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.White;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label14.Location = new System.Drawing.Point(30, 98);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(80, 16);
            this.label14.TabIndex = 71;
            this.label14.Text = "Film Mode";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.BackColor = System.Drawing.Color.White;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label17.Location = new System.Drawing.Point(30, 308);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(198, 16);
            this.label17.TabIndex = 72;
            this.label17.Text = "Chroma Transition Enhance";
            // 
            // kComboBlock
            // 
            this.kComboBlock.BackColor = System.Drawing.Color.White;
            this.kComboBlock.IsEnabled = true;
            this.kComboBlock.ListItems.Add("Off");
            this.kComboBlock.ListItems.Add("On");
            this.kComboBlock.Location = new System.Drawing.Point(237, 203);
            this.kComboBlock.Name = "kComboBlock";
            this.kComboBlock.Open = false;
            this.kComboBlock.SelectedIndex = -1;
            this.kComboBlock.ShowLines = 3;
            this.kComboBlock.Size = new System.Drawing.Size(174, 24);
            this.kComboBlock.TabIndex = 84;
            this.kComboBlock.TextBold = false;
            this.kComboBlock.TextSize = 8;
            this.kComboBlock.TextValue = "";
            this.kComboBlock.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboBlock_SelectionChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.White;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label11.Location = new System.Drawing.Point(30, 203);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(73, 16);
            this.label11.TabIndex = 83;
            this.label11.Text = "Block NR";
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
            this.kButtonReset.Location = new System.Drawing.Point(651, 238);
            this.kButtonReset.Name = "kButtonReset";
            this.kButtonReset.Seleceted = false;
            this.kButtonReset.SelecetedImage = null;
            this.kButtonReset.SelectOnClick = false;
            this.kButtonReset.Size = new System.Drawing.Size(125, 24);
            this.kButtonReset.TabIndex = 85;
            this.kButtonReset.Visible = false;
            this.kButtonReset.Click += new System.EventHandler(this.kButtonReset_Click);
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
            this.kButtonRefresh.Location = new System.Drawing.Point(651, 265);
            this.kButtonRefresh.Name = "kButtonRefresh";
            this.kButtonRefresh.Seleceted = false;
            this.kButtonRefresh.SelecetedImage = null;
            this.kButtonRefresh.SelectOnClick = false;
            this.kButtonRefresh.Size = new System.Drawing.Size(125, 24);
            this.kButtonRefresh.TabIndex = 86;
            this.kButtonRefresh.Click += new System.EventHandler(this.kButtonRefresh_Click);
            // 
            // ImagePropsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(822, 364);
            this.Controls.Add(this.kButtonRefresh);
            this.Controls.Add(this.kButtonReset);
            this.Controls.Add(this.kComboBlock);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.kSliderBrightness);
            this.Controls.Add(this.nudBrightness);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.nudSharp);
            this.Controls.Add(this.kComboMosquito);
            this.Controls.Add(this.kComboTemporal);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.kComboGamma);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.kSliderSharp);
            this.Controls.Add(this.kComboFilmMode);
            this.Controls.Add(this.kSliderContrast);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.kComboDtailEnhance);
            this.Controls.Add(this.kComboLuma);
            this.Controls.Add(this.kComboChroma);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.nudContrast);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.nudHue);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.kSliderHue);
            this.Controls.Add(this.kSliderColor);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.nudColor);
            this.Name = "ImagePropsDlg";
            this.Text = "Image Properties";
            this.Load += new System.EventHandler(this.ImagePropsDlg_Load);
            this.Controls.SetChildIndex(this.nudColor, 0);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.kSliderColor, 0);
            this.Controls.SetChildIndex(this.kSliderHue, 0);
            this.Controls.SetChildIndex(this.label14, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.nudHue, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.nudContrast, 0);
            this.Controls.SetChildIndex(this.label17, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.kComboChroma, 0);
            this.Controls.SetChildIndex(this.kComboLuma, 0);
            this.Controls.SetChildIndex(this.kComboDtailEnhance, 0);
            this.Controls.SetChildIndex(this.label10, 0);
            this.Controls.SetChildIndex(this.kSliderContrast, 0);
            this.Controls.SetChildIndex(this.kComboFilmMode, 0);
            this.Controls.SetChildIndex(this.kSliderSharp, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.kComboGamma, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.kComboTemporal, 0);
            this.Controls.SetChildIndex(this.kComboMosquito, 0);
            this.Controls.SetChildIndex(this.nudSharp, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.nudBrightness, 0);
            this.Controls.SetChildIndex(this.kSliderBrightness, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.okButton, 0);
            this.Controls.SetChildIndex(this.label11, 0);
            this.Controls.SetChildIndex(this.kComboBlock, 0);
            this.Controls.SetChildIndex(this.kButtonReset, 0);
            this.Controls.SetChildIndex(this.kButtonRefresh, 0);
            ((System.ComponentModel.ISupportInitialize)(this.nudSharp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudHue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBrightness)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
