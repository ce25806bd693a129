/*
 * A Windows Forms dialog that shows a device's aspect ratio, pan and zoom settings and sends the
 * user's changes back to it. On load it fills the controls with defaults, queues one cycle of nine
 * read commands on the connection's CycleSender, and starts a 2-second timer that copies the
 * values held in the shared DeviceSetup into the controls. Each slider or combo change sends one
 * command through SetValueToDevice, which then queues the read cycle again. The ignoreEvents flag
 * stops change handlers from sending while the code itself updates controls. SetConnection and
 * SetSetup should be called before the form loads, because loading and refreshing return early
 * while either is null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using KMain;
using SydaLia.Connections;
using KMain.KControls;

namespace Teltavex
{
    public class ScalePropsDlg : KDialog
    {
        //============================================================ variables

        private const int NoAnswer = (int)ParamValue.UNINITIALIZED;
        /// <summary>
        /// A setup field equal to NotSupported disables the matching control instead of setting a
        /// value on it.
        /// </summary>
        private const int NotSupported = (int)ParamValue.ERROR;

        private Connection connect;
        /// <summary>
        /// Polled by refreshTimer; this dialog only reads it and never writes to it.
        /// </summary>
        private DeviceSetup setup;

        /// <summary>
        /// True while code sets control values, so SetValueToDevice returns at once instead of
        /// echoing those values to the device.
        /// </summary>
        private bool ignoreEvents;

        //============================================================ design ui

        private IContainer components;

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private KMain.KControls.KButton okButton;
        private System.Windows.Forms.Label label6;
        private KButton kButtonReset;
        private KButton kButtonRefresh;
        private KCombo kComboAspectRatio;
        private KSlider kSliderHPan;
        private KSlider kSliderVPan;
        private KCombo kComboZoom;
        private KSlider kSliderVZoom;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label14;
        private KSlider kSliderHZoom;
        private System.Windows.Forms.Label label9;
        private KSlider kSliderCustomZoom;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown upDownHPan;
        private System.Windows.Forms.NumericUpDown upDownVPan;
        private System.Windows.Forms.NumericUpDown upDownHZoom;
        private System.Windows.Forms.NumericUpDown upDownVZoom;
        private System.Windows.Forms.NumericUpDown upDownCustomZoom;

        private System.Windows.Forms.NumericUpDown nudZoomHPan;
        private KSlider kSliderZoomHPan;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudZoomVPan;
        private KSlider kSliderZoomVPan;
        private System.Windows.Forms.Label label5;
        
        //============================================================ methods


        public void SetConnection(Connection conn)
        {
            this.connect = conn;
        }

        public void SetSetup(DeviceSetup setu)
        {
            this.setup = setu;
        }


        /// <summary>
        /// Drives LoadValuesFromSetup every 2000 ms; started in OnLoad and after each send, stopped
        /// when the form closes.
        /// </summary>
        Timer refreshTimer = new Timer();

        public ScalePropsDlg()
        {
            InitializeComponent();

            this.refreshTimer.Interval = 2000;
            this.refreshTimer.Tick += new EventHandler(this.refreshTimer_Tick);
        }

        //============================================================ events


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Set before the defaults are applied, so any change events raised while the combos
            // and sliders are filled do not send commands.
            this.ignoreEvents = true;
            this.kComboAspectRatio.InitItems();
            this.kComboZoom.InitItems();
            this.LoadDefaultValues();
            this.LoadValuesFromDevice();
            this.refreshTimer.Start();

            this.ignoreEvents = false;

            // The wait indicator stays up until LoadValuesFromSetup finds every field answered and
            // calls EndSandClock.
            base.InitSandClock();
            base.BeginSandClock(200, 5000);
        }

        

        private void LoadValuesFromDevice()
        {
            if (this.connect == null)
                return;

            try
            {
                // The sender is disabled and its queue emptied before the read commands are
                // queued, so old queued commands are not mixed into this cycle.
                this.connect.CycleSender.setEnable(false);
                this.connect.CycleSender.clearSendQueue();

                // Single-cycle mode is set so the nine reads below form one pass through the
                // queue.
                this.connect.CycleSender.setSingleCycle(true);

                this.connect.CycleSender.addCommandToSendQueue("ASPECT_RATIO", true);
                this.connect.CycleSender.addCommandToSendQueue("ZOOM_H_PAN", true);
                this.connect.CycleSender.addCommandToSendQueue("ZOOM_V_PAN", true);
                this.connect.CycleSender.addCommandToSendQueue("H_PAN", true);
                this.connect.CycleSender.addCommandToSendQueue("V_PAN", true);
                this.connect.CycleSender.addCommandToSendQueue("H_ZOOM", true);
                this.connect.CycleSender.addCommandToSendQueue("V_ZOOM", true);
                this.connect.CycleSender.addCommandToSendQueue("CUSTOM_ZOOM", true);
                this.connect.CycleSender.addCommandToSendQueue("ZOOM", true);


                // The sender is enabled only after the whole queue is built, sending commands 200
                // ms apart.
                this.connect.CycleSender.setSendInterval(200);
                this.connect.CycleSender.setEnable(true);
            }
            catch (Exception)
            {

            }
        }

        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            this.LoadValuesFromSetup();
        }

        private void LoadDefaultValues()
        {
            // Pan and zoom sliders start at 0, the zoom-pan sliders at 16 within their 0..31
            // range, and aspect ratio at index 2, which is "Follow Output" in the list.
            this.kSliderCustomZoom.setLevel(0);
            this.kSliderHPan.setLevel(0);
            this.kSliderVPan.setLevel(0);
            this.kSliderHZoom.setLevel(0);
            this.kSliderVZoom.setLevel(0);
            this.kSliderZoomHPan.setLevel(16);
            this.kSliderZoomVPan.setLevel(16);

            this.kComboAspectRatio.SelectedIndex = 2;
        }

        /// <summary>
        /// Runs on every timer tick and copies each of the nine setup values into its control,
        /// applying the same three-way rule to each one.
        /// </summary>
        private void LoadValuesFromSetup()
        {
            if (this.setup == null)
                return;

            // Stays true only if no field is NoAnswer. For example, if AspectRatio holds 1 but
            // Zoom is still NoAnswer, ended becomes false, the sand clock keeps running, and the
            // next tick tries again.
            bool ended = true;

            this.ignoreEvents = true;
            try
            {
                if (this.setup.AspectRatio == NoAnswer)
                {
                    ended = false;
                }
                else if (setup.AspectRatio == NotSupported)
                {
                    this.kComboAspectRatio.IsEnabled = false;
                }
                else
                {
                    this.kComboAspectRatio.IsEnabled = true;
                    // The setup value is used as the item position, the same index that
                    // kComboAspectRatio_SelectionChanged sends.
                    this.kComboAspectRatio.setSelectedItem(setup.AspectRatio, true);
                }

                if (this.setup.H_Pan == NoAnswer)
                {
                    ended = false;
                }
                else if (setup.H_Pan == NotSupported)
                {
                    this.kSliderHPan.IsEnabled = false;
                }
                else
                {
                    this.kSliderHPan.IsEnabled = true;
                    this.kSliderHPan.setLevel(setup.H_Pan);
                }

                if (this.setup.V_Pan == NoAnswer)
                {
                    ended = false;
                }
                else if (setup.V_Pan == NotSupported)
                {
                    this.kSliderVPan.IsEnabled = false;
                }
                else
                {
                    this.kSliderVPan.IsEnabled = true;
                    this.kSliderVPan.setLevel(setup.V_Pan);
                }


                if (this.setup.H_Zoom == NoAnswer)
                {
                    ended = false;
                }
                else if (setup.H_Zoom == NotSupported)
                {
                    this.kSliderHZoom.IsEnabled = false;
                }
                else
                {
                    this.kSliderHZoom.IsEnabled = true;
                    this.kSliderHZoom.setLevel(setup.H_Zoom);
                }

                if (this.setup.V_Zoom == NoAnswer)
                {
                    ended = false;
                }
                else if (setup.V_Zoom == NotSupported)
                {
                    this.kSliderVZoom.IsEnabled = false;
                }
                else
                {
                    this.kSliderVZoom.IsEnabled = true;
                    this.kSliderVZoom.setLevel(setup.V_Zoom);
                }


                if (this.setup.CustomZoom == NoAnswer)
                {
                    ended = false;
                }
                else if (setup.CustomZoom == NotSupported)
                {
                    this.kSliderCustomZoom.IsEnabled = false;
                }
                else
                {
                    this.kSliderCustomZoom.IsEnabled = true;
                    this.kSliderCustomZoom.setLevel(setup.CustomZoom);
                }


                if (this.setup.Zoom_H_Pan == NoAnswer)
                {
                    ended = false;
                }
                else if (setup.Zoom_H_Pan == NotSupported)
                {
                    this.kSliderZoomHPan.IsEnabled = false;
                }
                else
                {
                    this.kSliderZoomHPan.IsEnabled = true;
                    this.kSliderZoomHPan.setLevel(setup.Zoom_H_Pan);
                }

                if (this.setup.Zoom_V_Pan == NoAnswer)
                {
                    ended = false;
                }
                else if (setup.Zoom_V_Pan == NotSupported)
                {
                    this.kSliderZoomVPan.IsEnabled = false;
                }
                else
                {
                    this.kSliderZoomVPan.IsEnabled = true;
                    this.kSliderZoomVPan.setLevel(setup.Zoom_V_Pan);
                }


                if (this.setup.Zoom == NoAnswer)
                {
                    ended = false;
                }
                else if (setup.Zoom == NotSupported)
                {
                    this.kComboZoom.IsEnabled = false;
                }
                else
                {
                    this.kComboZoom.IsEnabled = true;
                    this.kComboZoom.setSelectedItem(setup.Zoom, true);
                }

                if (ended)
                {
                    this.EndSandClock();
                }
            }
            catch (Exception)
            {
            }
            // Placed after the catch, so the flag is cleared even when an update throws; otherwise
            // every later user change would be ignored.
            this.ignoreEvents = false;
        }

        /// <summary>
        /// Stopping the timer around the send keeps a tick from resetting the controls while a
        /// command is going out. Afterwards the full read cycle is queued again, so the controls
        /// come to show what the device reports.
        /// </summary>
        private void SetValueToDevice(string commandName, string value)
        {
            if (this.ignoreEvents)
                return;

            this.refreshTimer.Stop();

            this.connect.SendCommand(commandName, new string[] { value }, false);

            this.refreshTimer.Start();
            this.LoadValuesFromDevice();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void kButtonReset_Click(object sender, EventArgs e)
        {
            // Reachable only from kButtonReset, which is created hidden. ignoreEvents is false
            // here, so any change events the defaults raise go to the device.
            this.LoadDefaultValues();
        }

        private void kButtonRefresh_Click(object sender, EventArgs e)
        {
            // This only queues the read commands; the controls change on a later timer tick, once
            // setup holds the answers.
            this.LoadValuesFromDevice();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Stopping the timer keeps ticks from updating the controls of a closed form.
            this.refreshTimer.Stop();
        }

        private void kSliderHPan_levelValueChange(int level)
        {
            // The level is sent as a decimal string, so a slider at -3 sends "-3".
            this.SetValueToDevice("H_PAN", level.ToString());
        }

        private void kSliderVPan_levelValueChange(int level)
        {
            this.SetValueToDevice("V_PAN", level.ToString());
        }


        private void kSliderHZoom_levelValueChange(int level)
        {
            this.SetValueToDevice("H_ZOOM", level.ToString());
        }

        private void kSliderVZoom_levelValueChange(int level)
        {
            this.SetValueToDevice("V_ZOOM", level.ToString());
        }


        private void kSliderCustomZoom_levelValueChange(int level)
        {
            this.SetValueToDevice("CUSTOM_ZOOM", level.ToString());
        }

        private void kComboAspectRatio_SelectionChanged(object sender, string itemText)
        {
            // The device gets the item's list position, not its text, so "Letterbox" sends "1" and
            // "Custom" sends "5".
            this.SetValueToDevice("ASPECT_RATIO", this.kComboAspectRatio.SelectedIndex.ToString());
        }

        private void kComboZoom_SelectionChanged(object sender, string itemText)
        {
            // Also index-based: "Off" sends "0", "150%" sends "1" and "Custom" sends "11".
            this.SetValueToDevice("ZOOM", this.kComboZoom.SelectedIndex.ToString());
        }

        private void kSliderZoomHPan_levelValueChange(int level)
        {
            this.SetValueToDevice("ZOOM_H_PAN", level.ToString());
        }

       

        private void kSliderZoomVPan_levelValueChange(int level)
        {
            this.SetValueToDevice("ZOOM_V_PAN", level.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Sets up the layout. Each slider is linked through NudLevel to a NumericUpDown with the
        /// same range: pans run -16..16, H/V zoom -8..8, custom zoom 0..32 and zoom pans 0..31. The
        /// negative minimums are built as decimals whose last element, -2147483648, sets the sign
        /// bit.
        /// </summary>
        private void InitializeComponent()
        {
            
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.okButton = new KMain.KControls.KButton();
            this.label6 = new System.Windows.Forms.Label();
            this.kButtonReset = new KMain.KControls.KButton();
            this.kButtonRefresh = new KMain.KControls.KButton();
            this.kComboAspectRatio = new KMain.KControls.KCombo();
            this.kSliderHPan = new KMain.KControls.KSlider();
            this.upDownHPan = new System.Windows.Forms.NumericUpDown();
            this.kSliderVPan = new KMain.KControls.KSlider();
            this.upDownVPan = new System.Windows.Forms.NumericUpDown();
            this.kComboZoom = new KMain.KControls.KCombo();
            this.kSliderVZoom = new KMain.KControls.KSlider();
            this.upDownVZoom = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.kSliderHZoom = new KMain.KControls.KSlider();
            this.upDownHZoom = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.kSliderCustomZoom = new KMain.KControls.KSlider();
            this.upDownCustomZoom = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.nudZoomHPan = new System.Windows.Forms.NumericUpDown();
            this.kSliderZoomHPan = new KMain.KControls.KSlider();
            this.label1 = new System.Windows.Forms.Label();
            this.nudZoomVPan = new System.Windows.Forms.NumericUpDown();
            this.kSliderZoomVPan = new KMain.KControls.KSlider();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.upDownHPan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownVPan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownVZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownHZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownCustomZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudZoomHPan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudZoomVPan)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.White;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label3.Location = new System.Drawing.Point(31, 125);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 16);
            this.label3.TabIndex = 16;
            this.label3.Text = "Vertical Pan";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label2.Location = new System.Drawing.Point(31, 94);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 16);
            this.label2.TabIndex = 13;
            this.label2.Text = "Horizontal Pan";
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
            this.okButton.Location = new System.Drawing.Point(308, 416);
            this.okButton.Name = "okButton";
            this.okButton.Seleceted = false;
            this.okButton.SelecetedImage = null;
            this.okButton.SelectOnClick = false;
            this.okButton.Size = new System.Drawing.Size(85, 26);
            this.okButton.TabIndex = 56;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.White;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label6.Location = new System.Drawing.Point(31, 63);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(97, 16);
            this.label6.TabIndex = 74;
            this.label6.Text = "Aspect Ratio";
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
            this.kButtonReset.Location = new System.Drawing.Point(268, 347);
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
            this.kButtonRefresh.Location = new System.Drawing.Point(268, 382);
            this.kButtonRefresh.Name = "kButtonRefresh";
            this.kButtonRefresh.Seleceted = false;
            this.kButtonRefresh.SelecetedImage = null;
            this.kButtonRefresh.SelectOnClick = false;
            this.kButtonRefresh.Size = new System.Drawing.Size(125, 24);
            this.kButtonRefresh.TabIndex = 87;
            this.kButtonRefresh.Click += new System.EventHandler(this.kButtonRefresh_Click);
            // 
            // kComboAspectRatio
            // 
            this.kComboAspectRatio.BackColor = System.Drawing.Color.White;
            this.kComboAspectRatio.IsEnabled = true;
            this.kComboAspectRatio.ListItems.Add("Best Fit");
            this.kComboAspectRatio.ListItems.Add("Letterbox");
            this.kComboAspectRatio.ListItems.Add("Follow Output");
            this.kComboAspectRatio.ListItems.Add("Virtual Wide");
            this.kComboAspectRatio.ListItems.Add("Follow Input");
            this.kComboAspectRatio.ListItems.Add("Custom");
            this.kComboAspectRatio.Location = new System.Drawing.Point(151, 62);
            this.kComboAspectRatio.Name = "kComboAspectRatio";
            this.kComboAspectRatio.Open = false;
            this.kComboAspectRatio.SelectedIndex = -1;
            this.kComboAspectRatio.SelectedItem = "";
            this.kComboAspectRatio.ShowLines = 3;
            this.kComboAspectRatio.Size = new System.Drawing.Size(174, 24);
            this.kComboAspectRatio.TabIndex = 88;
            this.kComboAspectRatio.TextBold = false;
            this.kComboAspectRatio.TextSize = 8;
            this.kComboAspectRatio.TextValue = "";
            this.kComboAspectRatio.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboAspectRatio_SelectionChanged);
            // 
            // kSliderHPan
            // 
            this.kSliderHPan.BackgroundColor = System.Drawing.Color.White;
            this.kSliderHPan.Inverted = false;
            this.kSliderHPan.IsEnabled = true;
            this.kSliderHPan.LblLevel = null;
            this.kSliderHPan.Level = 0;
            this.kSliderHPan.Location = new System.Drawing.Point(151, 92);
            this.kSliderHPan.Max = 16;
            this.kSliderHPan.Min = -16;
            this.kSliderHPan.Name = "kSliderHPan";
            this.kSliderHPan.NudLevel = this.upDownHPan;
            this.kSliderHPan.Size = new System.Drawing.Size(173, 20);
            this.kSliderHPan.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderHPan.TabIndex = 92;
            this.kSliderHPan.ThickStyle = false;
            this.kSliderHPan.Vertical = false;
            this.kSliderHPan.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderHPan_levelValueChange);
            // 
            // upDownHPan
            // 
            this.upDownHPan.Location = new System.Drawing.Point(342, 92);
            this.upDownHPan.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.upDownHPan.Minimum = new decimal(new int[] {
            16,
            0,
            0,
            -2147483648});
            this.upDownHPan.Name = "upDownHPan";
            this.upDownHPan.Size = new System.Drawing.Size(45, 20);
            this.upDownHPan.TabIndex = 105;
            // 
            // kSliderVPan
            // 
            this.kSliderVPan.BackgroundColor = System.Drawing.Color.White;
            this.kSliderVPan.Inverted = false;
            this.kSliderVPan.IsEnabled = true;
            this.kSliderVPan.LblLevel = null;
            this.kSliderVPan.Level = 0;
            this.kSliderVPan.Location = new System.Drawing.Point(151, 123);
            this.kSliderVPan.Max = 16;
            this.kSliderVPan.Min = -16;
            this.kSliderVPan.Name = "kSliderVPan";
            this.kSliderVPan.NudLevel = this.upDownVPan;
            this.kSliderVPan.Size = new System.Drawing.Size(173, 20);
            this.kSliderVPan.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderVPan.TabIndex = 93;
            this.kSliderVPan.ThickStyle = false;
            this.kSliderVPan.Vertical = false;
            this.kSliderVPan.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderVPan_levelValueChange);
            // 
            // upDownVPan
            // 
            this.upDownVPan.Location = new System.Drawing.Point(342, 123);
            this.upDownVPan.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.upDownVPan.Minimum = new decimal(new int[] {
            16,
            0,
            0,
            -2147483648});
            this.upDownVPan.Name = "upDownVPan";
            this.upDownVPan.Size = new System.Drawing.Size(45, 20);
            this.upDownVPan.TabIndex = 106;
            // 
            // kComboZoom
            // 
            this.kComboZoom.BackColor = System.Drawing.Color.White;
            this.kComboZoom.IsEnabled = true;
            this.kComboZoom.ListItems.Add("Off");
            this.kComboZoom.ListItems.Add("150%");
            this.kComboZoom.ListItems.Add("200%");
            this.kComboZoom.ListItems.Add("225%");
            this.kComboZoom.ListItems.Add("250%");
            this.kComboZoom.ListItems.Add("275%");
            this.kComboZoom.ListItems.Add("300%");
            this.kComboZoom.ListItems.Add("325%");
            this.kComboZoom.ListItems.Add("350%");
            this.kComboZoom.ListItems.Add("375%");
            this.kComboZoom.ListItems.Add("400%");
            this.kComboZoom.ListItems.Add("Custom");
            this.kComboZoom.Location = new System.Drawing.Point(151, 245);
            this.kComboZoom.Name = "kComboZoom";
            this.kComboZoom.Open = false;
            this.kComboZoom.SelectedIndex = -1;
            this.kComboZoom.SelectedItem = "";
            this.kComboZoom.ShowLines = 3;
            this.kComboZoom.Size = new System.Drawing.Size(174, 24);
            this.kComboZoom.TabIndex = 101;
            this.kComboZoom.TextBold = false;
            this.kComboZoom.TextSize = 8;
            this.kComboZoom.TextValue = "";
            this.kComboZoom.SelectionChanged += new KMain.KControls.KCombo.SelectionChangedHandler(this.kComboZoom_SelectionChanged);
            // 
            // kSliderVZoom
            // 
            this.kSliderVZoom.BackgroundColor = System.Drawing.Color.White;
            this.kSliderVZoom.Inverted = false;
            this.kSliderVZoom.IsEnabled = true;
            this.kSliderVZoom.LblLevel = null;
            this.kSliderVZoom.Level = 0;
            this.kSliderVZoom.Location = new System.Drawing.Point(151, 186);
            this.kSliderVZoom.Max = 8;
            this.kSliderVZoom.Min = -8;
            this.kSliderVZoom.Name = "kSliderVZoom";
            this.kSliderVZoom.NudLevel = this.upDownVZoom;
            this.kSliderVZoom.Size = new System.Drawing.Size(173, 20);
            this.kSliderVZoom.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderVZoom.TabIndex = 100;
            this.kSliderVZoom.ThickStyle = false;
            this.kSliderVZoom.Vertical = false;
            this.kSliderVZoom.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderVZoom_levelValueChange);
            // 
            // upDownVZoom
            // 
            this.upDownVZoom.Location = new System.Drawing.Point(342, 185);
            this.upDownVZoom.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.upDownVZoom.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            -2147483648});
            this.upDownVZoom.Name = "upDownVZoom";
            this.upDownVZoom.Size = new System.Drawing.Size(45, 20);
            this.upDownVZoom.TabIndex = 111;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.White;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label4.Location = new System.Drawing.Point(31, 156);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(121, 16);
            this.label4.TabIndex = 94;
            this.label4.Text = "Horizontal Zoom";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.White;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label14.Location = new System.Drawing.Point(31, 249);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(47, 16);
            this.label14.TabIndex = 99;
            this.label14.Text = "Zoom";
            // 
            // kSliderHZoom
            // 
            this.kSliderHZoom.BackgroundColor = System.Drawing.Color.White;
            this.kSliderHZoom.Inverted = false;
            this.kSliderHZoom.IsEnabled = true;
            this.kSliderHZoom.LblLevel = null;
            this.kSliderHZoom.Level = 0;
            this.kSliderHZoom.Location = new System.Drawing.Point(151, 153);
            this.kSliderHZoom.Max = 8;
            this.kSliderHZoom.Min = -8;
            this.kSliderHZoom.Name = "kSliderHZoom";
            this.kSliderHZoom.NudLevel = this.upDownHZoom;
            this.kSliderHZoom.Size = new System.Drawing.Size(173, 20);
            this.kSliderHZoom.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderHZoom.TabIndex = 95;
            this.kSliderHZoom.ThickStyle = false;
            this.kSliderHZoom.Vertical = false;
            this.kSliderHZoom.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderHZoom_levelValueChange);
            // 
            // upDownHZoom
            // 
            this.upDownHZoom.Location = new System.Drawing.Point(342, 154);
            this.upDownHZoom.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.upDownHZoom.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            -2147483648});
            this.upDownHZoom.Name = "upDownHZoom";
            this.upDownHZoom.Size = new System.Drawing.Size(45, 20);
            this.upDownHZoom.TabIndex = 110;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.White;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label9.Location = new System.Drawing.Point(31, 187);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(104, 16);
            this.label9.TabIndex = 97;
            this.label9.Text = "Vertical Zoom";
            // 
            // kSliderCustomZoom
            // 
            this.kSliderCustomZoom.BackgroundColor = System.Drawing.Color.White;
            this.kSliderCustomZoom.Inverted = false;
            this.kSliderCustomZoom.IsEnabled = true;
            this.kSliderCustomZoom.LblLevel = null;
            this.kSliderCustomZoom.Level = 0;
            this.kSliderCustomZoom.Location = new System.Drawing.Point(151, 217);
            this.kSliderCustomZoom.Max = 32;
            this.kSliderCustomZoom.Min = 0;
            this.kSliderCustomZoom.Name = "kSliderCustomZoom";
            this.kSliderCustomZoom.NudLevel = this.upDownCustomZoom;
            this.kSliderCustomZoom.Size = new System.Drawing.Size(173, 20);
            this.kSliderCustomZoom.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderCustomZoom.TabIndex = 104;
            this.kSliderCustomZoom.ThickStyle = false;
            this.kSliderCustomZoom.Vertical = false;
            this.kSliderCustomZoom.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderCustomZoom_levelValueChange);
            // 
            // upDownCustomZoom
            // 
            this.upDownCustomZoom.Location = new System.Drawing.Point(342, 216);
            this.upDownCustomZoom.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
            this.upDownCustomZoom.Name = "upDownCustomZoom";
            this.upDownCustomZoom.Size = new System.Drawing.Size(45, 20);
            this.upDownCustomZoom.TabIndex = 112;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.White;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label10.Location = new System.Drawing.Point(31, 218);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(102, 16);
            this.label10.TabIndex = 102;
            this.label10.Text = "Custom Zoom";
            // 
            // nudZoomHPan
            // 
            this.nudZoomHPan.Location = new System.Drawing.Point(341, 278);
            this.nudZoomHPan.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.nudZoomHPan.Name = "nudZoomHPan";
            this.nudZoomHPan.Size = new System.Drawing.Size(45, 20);
            this.nudZoomHPan.TabIndex = 115;
            // 
            // kSliderZoomHPan
            // 
            this.kSliderZoomHPan.BackgroundColor = System.Drawing.Color.White;
            this.kSliderZoomHPan.Inverted = false;
            this.kSliderZoomHPan.IsEnabled = true;
            this.kSliderZoomHPan.LblLevel = null;
            this.kSliderZoomHPan.Level = 0;
            this.kSliderZoomHPan.Location = new System.Drawing.Point(150, 279);
            this.kSliderZoomHPan.Max = 31;
            this.kSliderZoomHPan.Min = 0;
            this.kSliderZoomHPan.Name = "kSliderZoomHPan";
            this.kSliderZoomHPan.NudLevel = this.nudZoomHPan;
            this.kSliderZoomHPan.Size = new System.Drawing.Size(173, 20);
            this.kSliderZoomHPan.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderZoomHPan.TabIndex = 114;
            this.kSliderZoomHPan.ThickStyle = false;
            this.kSliderZoomHPan.Vertical = false;
            this.kSliderZoomHPan.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderZoomHPan_levelValueChange);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label1.Location = new System.Drawing.Point(30, 280);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(94, 16);
            this.label1.TabIndex = 113;
            this.label1.Text = "Zoom H-Pan";
            // 
            // nudZoomVPan
            // 
            this.nudZoomVPan.Location = new System.Drawing.Point(341, 309);
            this.nudZoomVPan.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.nudZoomVPan.Name = "nudZoomVPan";
            this.nudZoomVPan.Size = new System.Drawing.Size(45, 20);
            this.nudZoomVPan.TabIndex = 118;
            // 
            // kSliderZoomVPan
            // 
            this.kSliderZoomVPan.BackgroundColor = System.Drawing.Color.White;
            this.kSliderZoomVPan.Inverted = false;
            this.kSliderZoomVPan.IsEnabled = true;
            this.kSliderZoomVPan.LblLevel = null;
            this.kSliderZoomVPan.Level = 0;
            this.kSliderZoomVPan.Location = new System.Drawing.Point(150, 310);
            this.kSliderZoomVPan.Max = 31;
            this.kSliderZoomVPan.Min = 0;
            this.kSliderZoomVPan.Name = "kSliderZoomVPan";
            this.kSliderZoomVPan.NudLevel = this.nudZoomVPan;
            this.kSliderZoomVPan.Size = new System.Drawing.Size(173, 20);
            this.kSliderZoomVPan.SliderSize = new System.Drawing.Size(20, 10);
            this.kSliderZoomVPan.TabIndex = 117;
            this.kSliderZoomVPan.ThickStyle = false;
            this.kSliderZoomVPan.Vertical = false;
            this.kSliderZoomVPan.levelValueChange += new KMain.KControls.KSlider.levelValueChangeHandler(this.kSliderZoomVPan_levelValueChange);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.White;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label5.Location = new System.Drawing.Point(30, 311);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(93, 16);
            this.label5.TabIndex = 116;
            this.label5.Text = "Zoom V-Pan";
            // 
            // ScalePropsDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(425, 465);
            this.Controls.Add(this.nudZoomVPan);
            this.Controls.Add(this.kSliderZoomVPan);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.nudZoomHPan);
            this.Controls.Add(this.kSliderZoomHPan);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.upDownCustomZoom);
            this.Controls.Add(this.upDownVZoom);
            this.Controls.Add(this.upDownHZoom);
            this.Controls.Add(this.upDownVPan);
            this.Controls.Add(this.upDownHPan);
            this.Controls.Add(this.kSliderCustomZoom);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.kComboZoom);
            this.Controls.Add(this.kSliderVZoom);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.kSliderHZoom);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.kSliderVPan);
            this.Controls.Add(this.kSliderHPan);
            this.Controls.Add(this.kComboAspectRatio);
            this.Controls.Add(this.kButtonRefresh);
            this.Controls.Add(this.kButtonReset);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label6);
            this.Name = "ScalePropsDlg";
            this.Text = "Scale Properties";
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.okButton, 0);
            this.Controls.SetChildIndex(this.kButtonReset, 0);
            this.Controls.SetChildIndex(this.kButtonRefresh, 0);
            this.Controls.SetChildIndex(this.kComboAspectRatio, 0);
            this.Controls.SetChildIndex(this.kSliderHPan, 0);
            this.Controls.SetChildIndex(this.kSliderVPan, 0);
            this.Controls.SetChildIndex(this.label9, 0);
            this.Controls.SetChildIndex(this.kSliderHZoom, 0);
            this.Controls.SetChildIndex(this.label14, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.kSliderVZoom, 0);
            this.Controls.SetChildIndex(this.kComboZoom, 0);
            this.Controls.SetChildIndex(this.label10, 0);
            this.Controls.SetChildIndex(this.kSliderCustomZoom, 0);
            this.Controls.SetChildIndex(this.upDownHPan, 0);
            this.Controls.SetChildIndex(this.upDownVPan, 0);
            this.Controls.SetChildIndex(this.upDownHZoom, 0);
            this.Controls.SetChildIndex(this.upDownVZoom, 0);
            this.Controls.SetChildIndex(this.upDownCustomZoom, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.kSliderZoomHPan, 0);
            this.Controls.SetChildIndex(this.nudZoomHPan, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.kSliderZoomVPan, 0);
            this.Controls.SetChildIndex(this.nudZoomVPan, 0);
            ((System.ComponentModel.ISupportInitialize)(this.upDownHPan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownVPan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownVZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownHZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upDownCustomZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudZoomHPan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudZoomVPan)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
