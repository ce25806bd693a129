/*
 * Keeps a two-window layout editor, a nine-row input list and two toolbar buttons in step with a
 * device reached through a Connection. User actions come in through the public methods or through
 * window-manager events. Those that talk to the device send a command only while a connection is
 * up and take mode is off; otherwise they change the on-screen panels alone. Replies come back
 * through pTeltavex_dataReceived, which only writes values into the shared DeviceSetup and raises
 * refresh flags. A two-second timer, started by Init, turns those flags into redraws, requeries or
 * change events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using WindowsManager;
using KMain;
using KMain.KControls;
using SydaLia;
using SydaLia.Connections;

namespace Teltavex
{
    /// <summary>
    /// Order of use: construct, call Init once to build the panels and start the timer, then call
    /// RefreshView once the connection is up. RefreshView and every sending method return early
    /// while the connection is null or not connected, so calling them before connecting does
    /// nothing.
    /// </summary>
    public class DeviceController
    {
        #region Private Variables

        /// <summary>
        /// Display names for the nine input rows; row i shows number i+1 and this name as its info
        /// text. Slots 2 to 5 start empty. A timer tick fills them from InputNames730 or
        /// InputNames, using enum values 2 to 5, once is730 is known. The array is public and
        /// changed in place, so anyone holding it sees the renamed slots.
        /// </summary>
        public string[] InputNamesString = new String[9]{"INPUT1", "INPUT2", "", "", "", "", "HDMI1", "HDMI2", "USB"};
        /// <summary>
        /// May be null. The sending methods check both null and isConnected before use, and
        /// SetConnection replaces it without touching anything already queued.
        /// </summary>
        private Connection myConnect;
        /// <summary>
        /// The state shared by both directions. Reply handling writes device values here, LoadSetup
        /// draws from it, and SettingsChanged writes panel geometry back. PipSize and PipPosition
        /// hold device units: sizes run up to 255 and positions on a 0–128 scale. Windows[0] and
        /// Windows[1] hold pixels.
        /// </summary>
        private DeviceSetup mySetup;
        /// <summary>
        /// A Windows Forms timer, so Tick runs on the thread pumping the form's messages. It is
        /// started in Init and restarted at the end of RefreshView.
        /// </summary>
        private Timer refreshTimer = new Timer();

        /// <summary>
        /// Set in this class only by the IS_730 reply. It picks which input and HDMI queries
        /// RefreshInputView sends, which HDMI replies are accepted, and which names the tick gives
        /// input slots 2 to 5.
        /// </summary>
        public bool is730 = false;
        /// <summary>
        /// While true, the command-sending methods below return without sending. The layout methods
        /// then change only the local panels, and SettingsChanged does not store the new geometry.
        /// </summary>
        public bool isInTakeMode = false;
        /// <summary>
        /// These flags are set by pTeltavex_dataReceived and read by refreshTimer_Tick, so several
        /// replies arriving within one interval collapse into a single action. This one asks the
        /// tick to redraw everything through LoadSetup.
        /// </summary>
        private bool refreshsetup = false;
        /// <summary>
        /// Asks the tick to rename input slots 2 to 5 for the current variant. The tick does not
        /// clear it; its name check on slot 2 keeps the rename from repeating on every tick.
        /// </summary>
        private bool refreshdevice = false;
        /// <summary>
        /// Set by a RECALL_SETUP reply; the tick answers with a full RefreshView.
        /// </summary>
        private bool refreshview = false;
        /// <summary>
        /// Set by a WINDOW_SOURCE reply; the tick requeries the input properties and raises
        /// pipSourceChange.
        /// </summary>
        private bool refreshInput = false;
        /// <summary>
        /// Set by PIP_SOURCE and by every source-type reply; the tick only raises pipSourceChange.
        /// </summary>
        private bool refreshPIP = false;
        /// <summary>
        /// Set by input property replies; the tick raises inputPropsChange.
        /// </summary>
        private bool refreshInputview = false;
        /// <summary>
        /// Set by MUTE and OUTPUT_VOLUME replies; the tick raises outputVolumeChange.
        /// </summary>
        private bool refreshVolumeview = false;
        /// <summary>
        /// Holds the two on-screen panels. Panel 0 is the main window and panel 1 the PIP window,
        /// addressed by the same indices as mySetup.Windows.
        /// </summary>
        private WindowsManager.WindowManager myWindowManger;
        /// <summary>
        /// The nine-row input list; rows are addressed 0 to 8, the same as mySetup.Inputs.
        /// </summary>
        private KPushLabelList myInputList;
        

        #endregion 

        #region Event Variables

        /// <summary>
        /// These three events are raised only from refreshTimer_Tick and carry no data, so a
        /// handler must read the changed values from the DeviceSetup.
        /// </summary>
        public delegate void InputPropsChangeHandler();
        public event InputPropsChangeHandler inputPropsChange;
        public delegate void OutputVolumeChangeHandler();
        public event OutputVolumeChangeHandler outputVolumeChange;
        public delegate void PIPSourceChangeHandler();
        public event PIPSourceChangeHandler pipSourceChange;
        /// <summary>
        /// Toolbar buttons whose Checked state LoadSetup copies from window 0's freeze and blank
        /// flags.
        /// </summary>
        private KToolStripButton myFreezeBtn;
        private KToolStripButton myVisibleBtn;

        #endregion

        #region Public Functions

        /// <summary>
        /// Stores the passed references as they are; nothing here assigns to the ref parameters.
        /// Creates a fresh DeviceSetup, subscribes to the window manager and sets up the timer
        /// without starting it, so nothing is polled or drawn until Init runs.
        /// </summary>
        public DeviceController(Connection connect, ref WindowsManager.WindowManager windowManger, ref KPushLabelList inputList, ref KToolStripButton freezebtn, ref KToolStripButton visiblebtn)
        {
            myConnect = connect;
            myWindowManger = windowManger;
            myInputList = inputList;
            myFreezeBtn = freezebtn;
            myVisibleBtn = visiblebtn;

            // The rest of the class indexes Windows 0 to 1 and Inputs 0 to 8 on this object.
            mySetup = new DeviceSetup(2, 9);
            // While these handlers are subscribed, the window manager holds a reference to this
            // controller. ChannelChanged tracks the selected panel; SettingsChanged turns panel
            // moves into commands.
            myWindowManger.ChannelChanged += new WindowsManager.WindowManager.ChannelChangedHandler(deviceController_ChannelChanged);
            myWindowManger.SettingsChanged += new WindowsManager.WindowManager.SettingsChangedHandler(deviceController_SettingsChanged);
            // The interval is in milliseconds. Reply effects reach the screen only at the next
            // tick, so they can lag up to about two seconds.
            refreshTimer.Interval = 2000;
            refreshTimer.Tick += new EventHandler(refreshTimer_Tick);
        }

        /// <summary>
        /// Swaps the link without starting a refresh; the new connection is read only when
        /// RefreshView or RefreshInputView is called.
        /// </summary>
        public void SetConnection(Connection connect)
        {
            myConnect = connect;
        }

        /// <summary>
        /// Returns the live object rather than a copy, so a caller's changes show up on the next
        /// LoadSetup.
        /// </summary>
        public DeviceSetup GetSetup()
        {
            return mySetup;
        }

        /// <summary>
        /// Replaces the model outright. Later replies and ticks write to and draw from the new
        /// object, and the panels change only when LoadSetup next runs.
        /// </summary>
        public void SetSetup(DeviceSetup setup)
        {
            mySetup = setup;
        }

        /// <summary>
        /// Must run once before use. It creates the two panels the rest of the class addresses by
        /// index 0 and 1, fills the input rows and starts the timer. addPanel is called twice with
        /// no check for panels that already exist.
        /// </summary>
        public void Init()
        {
            mySetup.ActiveWindow = 0;
            // FromArgb(int) takes the top byte as alpha, and 0x333333 has none there, so the outer
            // call forces alpha to 255 to keep the colour opaque.
            myWindowManger.BackgroundColor = Color.FromArgb(255, Color.FromArgb(0x333333));
            myWindowManger.SetSelectedPanelColor(KStyle.K_TITLE_BACK_COLOR);
            myWindowManger.Maximizable = false;
            myWindowManger.Ordered = false;
            myWindowManger.FullyOrdered = false;
            myWindowManger.setTitle("");

            // The first panel added becomes the main window (0) and the second the PIP window (1).
            for (int i = 0; i < 2; i++)
                myWindowManger.addPanel();

            // ConvertFromUtf32(65 + i) yields the panel names "A" and "B".
            for (int i = 0; i < 2; i++)
                myWindowManger.setPanelName(i, Char.ConvertFromUtf32(65 + i));
        
            // Panel 1 starts selected. Neither panel can be moved, and only panel 1 can be
            // resized, in width alone, down to the 0.2 minimum passed to setMinResizable.
            myWindowManger.setActivePanelIndex(1);
            myWindowManger.SetMovable(0, false);
            myWindowManger.SetMovable(1, false);
            myWindowManger.SetResizableH(0, false);
            myWindowManger.SetResizableH(1, false);
            myWindowManger.SetResizableW(0, false);
            myWindowManger.SetResizableW(1, true);
            myWindowManger.setMinResizable(1, 0.2f);

            // Count, spacing and row height are set before createInputs builds the rows that the
            // loop below addresses.
            myInputList.Count = 9;
            myInputList.HeightSpace = 5;
            myInputList.ControlHeight = 45;
            myInputList.createInputs();
            // Row 0 shows "1" and row 8 shows "9". Slots 2 to 5 get empty info text here until the
            // tick names them.
            for (int i = 0; i < 9; i++)
            {
                myInputList.setIndex(i, (i + 1).ToString());
                mySetup.Inputs[i].Info = InputNamesString[i];
                myInputList.setInfo(i, InputNamesString[i]);
            }

            // Starts in the split layout with the timer running; the real layout is drawn once
            // replies set refreshsetup.
            myWindowManger.split();
            refreshTimer.Start();
        }

        /// <summary>
        /// Rereads the whole device state. It empties the send queue, switches the cycle sender to
        /// single-cycle mode at interval 200 and queues one query per setting. The replies then
        /// arrive through pTeltavex_dataReceived. When offline it returns at once, leaving the
        /// timer and the queue untouched.
        /// </summary>
        public void RefreshView()
        {
            if (myConnect == null || !myConnect.isConnected())
                return;
            // Stopping here and starting again at the end also restarts the two-second countdown,
            // so the first tick comes a full interval after the queue is rebuilt.
            refreshTimer.Stop();
            // The sender stays disabled while the queue is cleared and refilled, so nothing is
            // sent from a half-built queue.
            myConnect.CycleSender.setEnable(false);
            myConnect.CycleSender.clearSendQueue();
            myConnect.CycleSender.setSingleCycle(true);
            myConnect.CycleSender.setSendInterval(200);
            // RefreshInputView below reads is730 before any of these queries can be sent. Its
            // input queries therefore follow the is730 value held now, and a changed IS_730 answer
            // affects only later input refreshes, such as the one a WINDOW_SOURCE reply starts.
            myConnect.CycleSender.addCommandToSendQueue("IS_730", true);
            myConnect.CycleSender.addCommandToSendQueue("VIDEORESOLUTION", true);
            myConnect.CycleSender.addCommandToSendQueue("WINDOW_SOURCE", true);

            // PIP state and geometry; the WIN_SIZE and WIN_POS replies are stored in PipSize and
            // PipPosition in device units and each triggers a redraw.
            myConnect.CycleSender.addCommandToSendQueue("PIP_ON", true);
            myConnect.CycleSender.addCommandToSendQueue("PIP_SOURCE", true);
            myConnect.CycleSender.addCommandToSendQueue("PIP_TYPE", true);
            myConnect.CycleSender.addCommandToSendQueue("PIP_FRAME", true);
            myConnect.CycleSender.addCommandToSendQueue("PIP_SIZE", true);
            myConnect.CycleSender.addCommandToSendQueue("WIN_SIZE_W", true);
            myConnect.CycleSender.addCommandToSendQueue("WIN_SIZE_H", true);
            myConnect.CycleSender.addCommandToSendQueue("WIN_POS_X", true);
            myConnect.CycleSender.addCommandToSendQueue("WIN_POS_Y", true);

            // Of the remaining queries, only MUTE, OUTPUT_VOLUME, FREEZE_WINDOW and BLANK raise a
            // refresh flag when answered. The others only fill DeviceSetup fields for views that
            // read them later.
            myConnect.CycleSender.addCommandToSendQueue("OUTPUT_VOLUME", true);
            myConnect.CycleSender.addCommandToSendQueue("MUTE", true);
            myConnect.CycleSender.addCommandToSendQueue("FREEZE_WINDOW", true);
            myConnect.CycleSender.addCommandToSendQueue("BLANK", true);
           
            myConnect.CycleSender.addCommandToSendQueue("FRAME_LOCK", true);
            myConnect.CycleSender.addCommandToSendQueue("HDMI_TYPE", true);
            myConnect.CycleSender.addCommandToSendQueue("AUTO_IMAGE", true);
            myConnect.CycleSender.addCommandToSendQueue("SWITCHING_MODE", true);
          
            myConnect.CycleSender.addCommandToSendQueue("RESOLUTION_MODE_SET_1", true);
            myConnect.CycleSender.addCommandToSendQueue("RESOLUTION_MODE_SET_2", true);
            myConnect.CycleSender.addCommandToSendQueue("RESOLUTION_MODE_SET_3", true);
            myConnect.CycleSender.addCommandToSendQueue("HDCP_SETTING", true);
          
            myConnect.CycleSender.addCommandToSendQueue("PANEL_LOCK", true);
            myConnect.CycleSender.addCommandToSendQueue("LOCK_SAVE", true);
            myConnect.CycleSender.addCommandToSendQueue("LOCK_INPUT", true);

            myConnect.CycleSender.addCommandToSendQueue("FREEZE_MUTE", true);
            myConnect.CycleSender.addCommandToSendQueue("BLANK_MUTE", true);

            // This appends the input queries to the same queue. RefreshInputView enables the
            // sender at its own end, so sending starts inside that call, before the timer
            // restarts.
            this.RefreshInputView();
            myConnect.CycleSender.setEnable(true);
            refreshTimer.Start();
        }

        /// <summary>
        /// Queues input-property queries without clearing the queue or changing the cycle settings,
        /// so it adds to whatever is already set up. It is called from RefreshView and from the
        /// tick after a WINDOW_SOURCE reply.
        /// </summary>
        public void RefreshInputView()
        {
            if (myConnect == null || !myConnect.isConnected())
                return;
            myConnect.CycleSender.setEnable(false);
            //get inputs source props
            myConnect.CycleSender.addCommandToSendQueue("INPUT1_SOURCE_TYPE", true);
            myConnect.CycleSender.addCommandToSendQueue("INPUT2_SOURCE_TYPE", true);

            // Without is730, the third and fourth sources are queried as INPUT3 and INPUT4; with
            // it, four PC sources are queried instead. Each reply type has its own field in
            // DeviceSetup.
            if (!is730)
            {
                myConnect.CycleSender.addCommandToSendQueue("INPUT3_SOURCE_TYPE", true);
                myConnect.CycleSender.addCommandToSendQueue("INPUT4_SOURCE_TYPE", true);
            }
            else
            {
                myConnect.CycleSender.addCommandToSendQueue("PC1_SOURCE_TYPE", true);
                myConnect.CycleSender.addCommandToSendQueue("PC2_SOURCE_TYPE", true);
                myConnect.CycleSender.addCommandToSendQueue("PC3_SOURCE_TYPE", true);
                myConnect.CycleSender.addCommandToSendQueue("PC4_SOURCE_TYPE", true);
            }
            myConnect.CycleSender.addCommandToSendQueue("INPUT_COLOR_FORMAT", true);
            myConnect.CycleSender.addCommandToSendQueue("INPUT_VIDEO_STANDARD", true);
            myConnect.CycleSender.addCommandToSendQueue("INPUT_H_POSITION", true);
            myConnect.CycleSender.addCommandToSendQueue("INPUT_V_POSITION", true);
            myConnect.CycleSender.addCommandToSendQueue("INPUT_FREQUENCY", true);
            myConnect.CycleSender.addCommandToSendQueue("INPUT_PHASE", true);
            myConnect.CycleSender.addCommandToSendQueue("SLIDE_SHOW", true);
            // On the 730 variant the HDMI queries use the _730 command names. The reply handler
            // accepts each name only while is730 matches, so a reply under the other variant's
            // name is dropped.
            if (!is730)
            {
                myConnect.CycleSender.addCommandToSendQueue("HDMI1_SWITCH", true);
                myConnect.CycleSender.addCommandToSendQueue("HDMI2_SWITCH", true);
                myConnect.CycleSender.addCommandToSendQueue("HDMI1_HDCP", true);
                myConnect.CycleSender.addCommandToSendQueue("HDMI2_HDCP", true);
            }
            else
            {
                myConnect.CycleSender.addCommandToSendQueue("HDMI1_SWITCH_730", true);
                myConnect.CycleSender.addCommandToSendQueue("HDMI2_SWITCH_730", true);
                myConnect.CycleSender.addCommandToSendQueue("HDMI1_HDCP_730", true);
                myConnect.CycleSender.addCommandToSendQueue("HDMI2_HDCP_730", true);
            }

            // PIP_SOURCE is queued again so the PIP window's input is reread along with the input
            // properties.
            myConnect.CycleSender.addCommandToSendQueue("PIP_SOURCE", true);
           
            myConnect.CycleSender.setEnable(true);
        }

        /// <summary>
        /// Queues only the PIP geometry queries. Their replies set refreshsetup, so the layout is
        /// redrawn on a later tick. It is used after each layout switch and by LoadSetup when the
        /// stored geometry is negative.
        /// </summary>
        public void RefreshPIP()
        {
            if (myConnect == null || !myConnect.isConnected())
                return;
            myConnect.CycleSender.setEnable(false);
            myConnect.CycleSender.addCommandToSendQueue("PIP_SIZE", true);
            myConnect.CycleSender.addCommandToSendQueue("WIN_SIZE_W", true);
            myConnect.CycleSender.addCommandToSendQueue("WIN_SIZE_H", true);
            myConnect.CycleSender.addCommandToSendQueue("WIN_POS_X", true);
            myConnect.CycleSender.addCommandToSendQueue("WIN_POS_Y", true);
            myConnect.CycleSender.setEnable(true);
        }


        /// <summary>
        /// Draws the model onto the panels. It converts PIP size and position from device units to
        /// pixels, lays out both windows for the current PipType, copies the freeze and blank
        /// state, and refreshes the nine input rows. It returns "OK", or the message of any
        /// exception thrown along the way; the timer tick discards the result.
        /// </summary>
        public string LoadSetup()
        {
            try
            {
                // When the stored geometry holds a negative value, it asks the device for the PIP
                // geometry again and returns "OK" without drawing. By C# precedence this reads:
                // (type not NONE and width negative) or (PicInPic and height, X or Y negative).
                if (mySetup.PipType != PIPType.NONE && mySetup.PipSize.Width < 0 ||
                    ((mySetup.PipType == PIPType.PicInPic) && (
                    mySetup.PipSize.Height < 0 ||
                    mySetup.PipPosition.X < 0 ||
                    mySetup.PipPosition.Y < 0)))
                {
                    RefreshPIP();
                    return "OK";
                }

                // The output size goes to the manager first; every pixel value below is scaled
                // from OutputResolution.
                myWindowManger.setOutputSize(mySetup.OutputResolution.Width, mySetup.OutputResolution.Height);
                // In PicInPic with an output wider than 960 pixels, the width scale shrinks by
                // 960/width. At 1920 wide the factor is 0.5, so the full 0–255 width range covers
                // half as many pixels.
                float w_factor = 1.0f;
                if (mySetup.PipType == PIPType.PicInPic && mySetup.OutputResolution.Width > 960)
                {
                    w_factor = 960.0f / mySetup.OutputResolution.Width;
                
                }

                // Height in pixels is 20% of the output height plus PipSize.Height/255 of the
                // other 80%. Example: 1080 lines and size 128 give 216 + 128 × 3.388 = 649.7,
                // stored as 649.
                float hUnit = (mySetup.OutputResolution.Height * 0.2f) + ((mySetup.PipSize.Height) * (mySetup.OutputResolution.Height * 0.8f / 255));
                mySetup.Windows[1].Size.Height = (int)hUnit;
                float wUnit;
                if (mySetup.PipType == PIPType.PicInPic)
                {
                    // PicInPic width is 20% plus the scaled 80%. Example: 1920 wide, factor 0.5
                    // and size 128 give 384 + 128 × 0.5 × 6.024 = 769.5, stored as 769.
                    wUnit = (mySetup.OutputResolution.Width * 0.2f) + ((mySetup.PipSize.Width) * w_factor * (mySetup.OutputResolution.Width * 0.8f / 255));
                }else{
                    // For the side-by-side types, width is 20% plus up to 30%, so size 255 reaches
                    // half the output. At 1920 wide that is 384 + 576 = 960; size 0 gives 384.
                    wUnit = (mySetup.OutputResolution.Width * 0.2f) + ((mySetup.PipSize.Width) * (mySetup.OutputResolution.Width * 0.3f / 255));
                }
                mySetup.Windows[1].Size.Width = (int)wUnit;

                // Position spreads 0–128 over the free space: X = PipPosition.X × (outputWidth −
                // windowWidth)/128. With 1920, 769 and X 64 this gives 64 × 8.992 = 575.5, stored
                // as 575. It uses the width just computed, so the size steps must stay above it.
                float xUnit = (mySetup.PipPosition.X) * ((mySetup.OutputResolution.Width - mySetup.Windows[1].Size.Width) / (float)128.0);
                mySetup.Windows[1].Position.X = (int)xUnit;

                // Same rule vertically. With 1080 lines, height 649 and Y 64: 64 × 431/128 =
                // 215.5, stored as 215.
                float yUnit = (mySetup.PipPosition.Y) * ((mySetup.OutputResolution.Height - mySetup.Windows[1].Size.Height) / (float)128.0);
                mySetup.Windows[1].Position.Y = (int)yUnit;

                // The main window fills the output and the PIP panel is hidden. Window 1's
                // computed pixels stay in the model but are not applied to the manager.
                if (mySetup.PipType == PIPType.NONE)
                {
                    mySetup.Windows[0].Position = new Point(0, 0);
                    mySetup.Windows[0].Size = mySetup.OutputResolution;

                    myWindowManger.setPanelVisible(1, false);

                    myWindowManger.setWindowLocation(0, mySetup.Windows[0].Position.X, mySetup.Windows[0].Position.Y);
                    myWindowManger.setWindowSize(0, mySetup.Windows[0].Size.Width, mySetup.Windows[0].Size.Height);

                }
                else if (mySetup.PipType == PIPType.PicInPic)
                {
                    // Window 1 floats over a full-size window 0 and may be moved and resized in
                    // both directions. Panel order and the active panel are set before both
                    // windows' geometry is pushed.
                    myWindowManger.OrderPanels(1);
                    myWindowManger.setPanelIndex(mySetup.ActiveWindow);
                    myWindowManger.setMaxResizableH(1, 1.0f);
                    myWindowManger.SetMovable(1, true);
                    myWindowManger.SetResizableH(1, true);
                    myWindowManger.SetResizableW(1, true);
                    mySetup.Windows[0].Position = new Point(0, 0);
                    mySetup.Windows[0].Size = mySetup.OutputResolution;
                    myWindowManger.setPanelVisible(1, true);

                    myWindowManger.setWindowLocation(0, mySetup.Windows[0].Position.X, mySetup.Windows[0].Position.Y);
                    myWindowManger.setWindowSize(0, mySetup.Windows[0].Size.Width, mySetup.Windows[0].Size.Height);
                    myWindowManger.setWindowLocation(1, mySetup.Windows[1].Position.X, mySetup.Windows[1].Position.Y);
                    myWindowManger.setWindowSize(1, mySetup.Windows[1].Size.Width, mySetup.Windows[1].Size.Height);
                    
                }
                else if (mySetup.PipType == PIPType.PicPlusPic || mySetup.PipType == PIPType.Split)
                {
                    myWindowManger.setMaxResizableH(1, 0.5f);
                    myWindowManger.SetMovable(1, false);
                    myWindowManger.SetResizableH(1, false);
                    myWindowManger.SetResizableW(1, true);
                    myWindowManger.setPanelVisible(1, true);
                    mySetup.Windows[1].Position.X = 0;
                    // Window 0 starts where window 1 ends. With 1920 and a window 1 width of 960,
                    // window 0 gets X 960 and width 960.
                    mySetup.Windows[0].Position.X = mySetup.Windows[1].Size.Width;
                    mySetup.Windows[0].Size.Width = mySetup.OutputResolution.Width - mySetup.Windows[1].Size.Width;
                    if (mySetup.PipType == PIPType.PicPlusPic)
                    {
                        // PicPlusPic gives each window the output's aspect ratio and centres it
                        // vertically. At 1920×1080, a 960-wide window gets height 540 and Y (1080
                        // − 540)/2 = 270.
                        mySetup.Windows[0].Size.Height = (int)(((float)mySetup.OutputResolution.Height / (float)mySetup.OutputResolution.Width) * mySetup.Windows[0].Size.Width);
                        mySetup.Windows[1].Size.Height = (int)(((float)mySetup.OutputResolution.Height / (float)mySetup.OutputResolution.Width) * mySetup.Windows[1].Size.Width);
                        mySetup.Windows[0].Position.Y = (mySetup.OutputResolution.Height - mySetup.Windows[0].Size.Height) / 2;
                        mySetup.Windows[1].Position.Y = (mySetup.OutputResolution.Height - mySetup.Windows[1].Size.Height) / 2;
                    }
                    else //if split
                    {
                        // Split keeps both windows top-aligned at full output height.
                        mySetup.Windows[0].Position.Y = 0;
                        mySetup.Windows[1].Position.Y = 0;
                        mySetup.Windows[0].Size.Height = mySetup.OutputResolution.Height;
                        mySetup.Windows[1].Size.Height = mySetup.OutputResolution.Height;
                    }

                    // Window 0's X is read back from the manager's size for window 1 rather than
                    // from the model, so it follows the width the manager actually applied.
                    myWindowManger.setWindowSize(1, mySetup.Windows[1].Size.Width, mySetup.Windows[1].Size.Height);

                    myWindowManger.setWindowLocation(1, mySetup.Windows[1].Position.X, mySetup.Windows[1].Position.Y);
                    myWindowManger.setWindowSize(0, mySetup.Windows[0].Size.Width, mySetup.Windows[0].Size.Height);
                    myWindowManger.setWindowLocation(0, myWindowManger.getWindowsSize(1).Width, mySetup.Windows[0].Position.Y);

                    // Here, ordering and reselecting the active panel come after placement,
                    // whereas the PicInPic branch does them first.
                    myWindowManger.OrderPanels(1);
                    myWindowManger.setPanelIndex(mySetup.ActiveWindow);
                }

                // These apply to every layout. Panel 1's visibility is set again from PipType, so
                // all branches end the same way.
                myWindowManger.freezeWindow(0, mySetup.Windows[0].Freeze);
                myWindowManger.setPanelBlank(0, mySetup.Windows[0].Blank);

                myWindowManger.freezeWindow(1, mySetup.Windows[1].Freeze);
                myWindowManger.setPanelVisible(1, mySetup.PipType != PIPType.NONE);
                myWindowManger.setPanelBlank(1, mySetup.Windows[1].Blank);

                // The freeze button is checked while window 0 is not frozen; the blank button is
                // checked while window 0 is blank.
                myFreezeBtn.Checked = !mySetup.Windows[0].Freeze;
                myVisibleBtn.Checked = mySetup.Windows[0].Blank;

                // While window 0 is frozen or blank, window 1 cannot be moved or resized,
                // overriding whatever the branch above allowed.
                if (mySetup.Windows[0].Freeze == true || mySetup.Windows[0].Blank == true)
                {
                    myWindowManger.SetMovable(1, false);
                    myWindowManger.SetResizableH(1, false);
                    myWindowManger.SetResizableW(1, false);
                }

                // Refreshes the label, info text and icon of all nine rows. A row whose image
                // comes back null keeps its current icon.
                for (int i = 0; i < 9; i++)
                {
                    myInputList.setLabel(i, mySetup.Inputs[i].Label);
                    myInputList.setInfo(i, InputNamesString[i]);
                    Image image = GetInputImageFromFile(mySetup.Inputs[i].IconFileName);
                    if (image != null)
                        myInputList.setIcon(i, image);
                }
                // Highlights the main window's input, which the WINDOW_SOURCE reply stores in
                // Windows[0].Input.
                myInputList.selectInput(mySetup.Windows[0].Input);
            }
            catch (Exception e)
            {
                // Any failure above, such as a null icon name, is reported only through this
                // string. Steps already applied before the exception stay applied.
                return e.Message;
            }
            return "OK";
        }

        /// <summary>
        /// A name containing a dot is treated as a file path: it is loaded and resized to 32×32, or
        /// null is returned if loading throws. Any other name goes to GetImageByName on a new
        /// InputPropertiesForm. A null name throws at Contains, which LoadSetup's catch turns into
        /// its return message.
        /// </summary>
        private Image GetInputImageFromFile(string filename)
        {
            if (filename.Contains("."))
            {
                try
                {
                    Image image = Image.FromFile(filename);
                    return InputPropertiesForm.ResizeImage(image, 32, 32);
                }
                catch
                {
                    return null;
                }
            }
            else
            {
                // A new form instance is created for every such lookup.
                InputPropertiesForm InputForm = new InputPropertiesForm();
                return InputForm.GetImageByName(filename);
            }
        }
        #endregion

        #region Command Functions

        /// <summary>
        /// Records the selected panel, so LoadSetup can reselect it after reordering panels.
        /// </summary>
        void deviceController_ChannelChanged()
        {
            mySetup.ActiveWindow = myWindowManger.getPanelIndex();
        }

        /// <summary>
        /// Runs when a panel is moved or resized. It stores the pixel geometry, converts it to
        /// device units and sends it. Size commands go only when the size actually changed;
        /// position commands go only for the PIP window in PicInPic. The selected panel is
        /// converted and sent even when it is window 0.
        /// </summary>
        void deviceController_SettingsChanged()
        {
            int index = myWindowManger.getPanelIndex();
            Point newPosition = myWindowManger.getWindowsLocation(index);
            Size newSize = myWindowManger.getWindowsSize(index);
            // The comparison runs before anything is written, so it sees the size stored before
            // this move.
            bool sizeChanged = !newSize.Equals(mySetup.Windows[index].Size);

            // Offline or in take mode, the model keeps its old geometry and only the panel shows
            // the change.
            if (myConnect == null || !myConnect.isConnected() || isInTakeMode)
                return;
            mySetup.Windows[index].Size = newSize;
            mySetup.Windows[index].Position = newPosition;
            // This is the same 960-pixel width factor LoadSetup uses, so the conversions below
            // invert its formulas.
            decimal w_factor = 1;
            if (mySetup.PipType == PIPType.PicInPic && mySetup.OutputResolution.Width > 960)
            {
                w_factor = (decimal)960 / mySetup.OutputResolution.Width;
            }

            // Inverse of LoadSetup's position rule; Math.Max keeps the divisor at least 1 when the
            // window fills the output. Example: X 575 with 1920 − 769 = 1151 free gives 128 ×
            // 575/1151 = 63.9, truncated to 63.
            newPosition.X = (int)(128f * ((float)newPosition.X / Math.Max(1, mySetup.OutputResolution.Width - newSize.Width)));
            newPosition.Y = (int)(128f * ((float)newPosition.Y / Math.Max(1, mySetup.OutputResolution.Height - newSize.Height)));

            // Height back to the 0–255 scale: 255 × (649 − 216)/864 = 127.8, rounded up to 128 and
            // capped at 255. A window shorter than 20% of the output gives a negative result,
            // which passes through unchanged.
            decimal myH = (255) * (((decimal)newSize.Height - (decimal)mySetup.OutputResolution.Height * 0.2m) / ((decimal)mySetup.OutputResolution.Height * 0.8m));
            newSize.Height = Math.Min(255, (int)Math.Ceiling(myH));
            decimal myW;
            if (mySetup.PipType == PIPType.PicInPic)
            {
                // PicInPic width inverse: 255 × (769 − 384)/(1920 × 0.5 × 0.8) = 255 × 385/768 =
                // 127.8, rounded up to 128.
                myW = (255) * (((decimal)newSize.Width - ((decimal)mySetup.OutputResolution.Width) * 0.2m) / ((decimal)mySetup.OutputResolution.Width * w_factor * 0.8m));
            }
            else
            {
                // Side-by-side types divide by 30% of the width, matching LoadSetup's other width
                // branch; a window half the output wide maps to 255.
                myW = (255) * (((decimal)newSize.Width - ((decimal)mySetup.OutputResolution.Width) * 0.2m) / ((decimal)mySetup.OutputResolution.Width * 0.3m));
            }
            newSize.Width = Math.Min(255, (int)Math.Ceiling(myW));

            // A one-element argument array, reused for each command below.
            string[] cmdValue = { "" };
            if (sizeChanged)
            {
                // Stores the device-unit size in PipSize first. It then sends PIP_SIZE 4 followed
                // by the explicit width and height, 200 ms apart, so the calling thread sleeps
                // about 600 ms in all.
                mySetup.PipSize = newSize;
                cmdValue[0] = (4).ToString();
                myConnect.SendCommand("PIP_SIZE", cmdValue, false);

                System.Threading.Thread.Sleep(200);
                cmdValue[0] = newSize.Width.ToString();
                myConnect.SendCommand("WIN_SIZE_W", cmdValue, false);

                System.Threading.Thread.Sleep(200);
                cmdValue[0] = newSize.Height.ToString();
                myConnect.SendCommand("WIN_SIZE_H", cmdValue, false);
                System.Threading.Thread.Sleep(200);
            }
            // Position is sent only for the PIP window in PicInPic, because the side-by-side
            // layouts place their windows themselves. Y follows X after 200 ms.
            if (mySetup.PipType == PIPType.PicInPic && index == 1)
            {

                mySetup.PipPosition = newPosition;
                cmdValue[0] = (newPosition.X).ToString();
                myConnect.SendCommand("WIN_POS_X", cmdValue, false);
                System.Threading.Thread.Sleep(200);
                cmdValue[0] = newPosition.Y.ToString();
                myConnect.SendCommand("WIN_POS_Y", cmdValue, false);
            }
        }

        /// <summary>
        /// Offline or in take mode, it hides the PIP panel and fills the view locally. Online it
        /// only sends PIP_ON 0; the panels change when that reply sets PipType to NONE and the next
        /// tick runs LoadSetup.
        /// </summary>
        public void fullWindow()
        {
            if (myConnect == null || !myConnect.isConnected() || isInTakeMode)
            {
                myWindowManger.setPanelVisible(1, false);
                myWindowManger.setPanelIndex(0);
                myWindowManger.full();
                return;
            }
            string[] cmdValue = { "0" };
            myConnect.SendCommand("PIP_ON", cmdValue, false);
        }

        /// <summary>
        /// Offline it lays out the panels locally. Online it sends PIP_ON 1, then PIP_TYPE 2 after
        /// 100 ms, waits 2.5 s and queues the geometry queries, blocking the calling thread for
        /// about 2.6 s. The on-screen layout then follows from the replies.
        /// </summary>
        public void SplitEqually()
        {
            if (myConnect == null || !myConnect.isConnected() || isInTakeMode)
            {
                myWindowManger.setPanelVisible(1, true);
                myWindowManger.setPanelIndex(0);
                myWindowManger.splitEqually();
                return;
            }

            string[] cmdValue = { "1" };
            myConnect.SendCommand("PIP_ON", cmdValue, false);
            System.Threading.Thread.Sleep(100);
            cmdValue[0] = "2";
            myConnect.SendCommand("PIP_TYPE", cmdValue, false);
            System.Threading.Thread.Sleep(2500);
            RefreshPIP();
        }

        /// <summary>
        /// Same sequence as SplitEqually with PIP_TYPE 1; offline it calls picturePlusPicture on
        /// the manager instead.
        /// </summary>
        public void PicturePlusPicture()
        {
            if (myConnect == null || !myConnect.isConnected() || isInTakeMode)
            {
                myWindowManger.setPanelVisible(1, true);
                myWindowManger.setPanelIndex(0);
                myWindowManger.picturePlusPicture();
                return;
            }
            string[] cmdValue = { "1" };
            myConnect.SendCommand("PIP_ON", cmdValue, false);
            System.Threading.Thread.Sleep(100);
            cmdValue[0] = "1";
            myConnect.SendCommand("PIP_TYPE", cmdValue, false);
            System.Threading.Thread.Sleep(2500);
            RefreshPIP();
        }

        /// <summary>
        /// Same sequence with PIP_TYPE 0; offline it falls back to the manager's split layout, the
        /// same call Init uses.
        /// </summary>
        public void PictureInPicture()
        {
            if (myConnect == null || !myConnect.isConnected() || isInTakeMode)
            {
                myWindowManger.setPanelVisible(1, true);
                myWindowManger.setPanelIndex(0);
                myWindowManger.split();
                return;
            }
            string[] cmdValue = { "1" };
            myConnect.SendCommand("PIP_ON", cmdValue, false);
            System.Threading.Thread.Sleep(100);
            cmdValue[0] = "0";
            myConnect.SendCommand("PIP_TYPE", cmdValue, false);
            System.Threading.Thread.Sleep(2500);
            RefreshPIP();
        }

        /// <summary>
        /// Freezes or unfreezes both windows at once, in the model and on the panels, before
        /// sending FREEZE_WINDOW when online and not in take mode. The device's reply sets both
        /// flags again and triggers a redraw.
        /// </summary>
        public void freezeWindow(bool freeze)
        {
            mySetup.Windows[0].Freeze = freeze;
            mySetup.Windows[1].Freeze = freeze;
            myWindowManger.freezeWindow(0, freeze);
            myWindowManger.freezeWindow(1, freeze);
            UpdateWindowFreeze(freeze);
        }

        /// <summary>
        /// Same pattern as freezeWindow for blanking: both windows change locally first, then BLANK
        /// is sent when online and not in take mode.
        /// </summary>
        public void blankWindow(bool blank)
        {
            mySetup.Windows[0].Blank = blank;
            mySetup.Windows[1].Blank = blank;
            myWindowManger.setPanelBlank(0, blank);
            myWindowManger.setPanelBlank(1, blank);
            UpdateWindowBlank(blank);
        }
        /// <summary>
        /// Sends only the index. The VIDEORESOLUTION reply maps it to pixels through the table for
        /// the current variant and triggers a redraw.
        /// </summary>
        public void setOutputResolution(int index)
        {
            if (myConnect == null || !myConnect.isConnected() || isInTakeMode)
                return;
            string[] cmdValue = { index.ToString() };
            myConnect.SendCommand("VIDEORESOLUTION", cmdValue, false);
        }



        /// <summary>
        /// Copies pixel position and size of both panels into the model without converting or
        /// sending anything.
        /// </summary>
        private void RefreshSetupFromWindowManager()
        {
            for (int i = 0; i < 2; i++)
            {
                mySetup.Windows[i].Position = myWindowManger.getWindowsLocation(i);
                mySetup.Windows[i].Size = myWindowManger.getWindowsSize(i);
            }
        }

        /// <summary>
        /// Sends the chosen input index as WINDOW_SOURCE. The reply updates Windows[0].Input and
        /// sets flags for both an input requery and a redraw.
        /// </summary>
        public void UpdateInputChange(int selectedWin, int selecetedInput)
        {
            if (myConnect == null || !myConnect.isConnected() || isInTakeMode)
                return;
            string[] cmdValue = { selecetedInput.ToString() };
            myConnect.SendCommand("WINDOW_SOURCE", cmdValue, false);
        }

        /// <summary>
        /// Sends any command name with one integer argument, formatted with ToString. A reply comes
        /// back through pTeltavex_dataReceived keyed by its type name.
        /// </summary>
        public void UpdatePropertyChange(string propertyName, int propertyValue)
        {
            if (myConnect == null || !myConnect.isConnected() || isInTakeMode)
                return;

            string[] cmdValue = { propertyValue.ToString() };
            myConnect.SendCommand(propertyName, cmdValue, false);
        }

        /// <summary>
        /// Overload for commands that take no argument.
        /// </summary>
        public void UpdatePropertyChange(string propertyName)
        {
            if (myConnect == null || !myConnect.isConnected() || isInTakeMode)
                return;       
            myConnect.SendCommand(propertyName, false);
        }

        /// <summary>
        /// Convert.ToInt32 turns true into 1 and false into 0; the BLANK reply handler treats any
        /// nonzero value as blank.
        /// </summary>
        public void UpdateWindowBlank(bool isBlank)
        {
            if (myConnect == null || !myConnect.isConnected() || isInTakeMode)
                return;
            string[] cmdValue = { Convert.ToInt32(isBlank).ToString() };
            myConnect.SendCommand("BLANK", cmdValue, false);
        }

        /// <summary>
        /// Sends 1 or 0 the same way; the FREEZE_WINDOW reply handler counts only 1 as frozen.
        /// </summary>
        public void UpdateWindowFreeze(bool isFreese)
        {
            if (myConnect == null || !myConnect.isConnected() || isInTakeMode)
                return;
            string[] cmdValue = { Convert.ToInt32(isFreese).ToString() };
            myConnect.SendCommand("FREEZE_WINDOW", cmdValue, false);
        }
        #endregion

        #region Delegates


        /// <summary>
        /// Runs every two seconds and turns flags into actions in a fixed order: redraw, full
        /// requery, input and volume events, input requery, PIP event, then variant names. Each
        /// flag except refreshdevice is cleared after its action, so a later reply sets it again
        /// for the next tick.
        /// </summary>
        private void refreshTimer_Tick(object sender, EventArgs e)
        {
            if (refreshsetup)
            {
                // LoadSetup's return value is dropped, so a failed redraw is not repeated unless
                // another reply sets the flag.
                LoadSetup();
                refreshsetup = false;
            }
            if (refreshview)
            {
                // RefreshView stops and restarts this timer itself.
                RefreshView();
                refreshview = false;
            }
            if (refreshInputview)
            {
                if (inputPropsChange != null)
                    inputPropsChange();
                refreshInputview = false;
            }if (refreshVolumeview)
            {
                if (outputVolumeChange != null)
                    outputVolumeChange();
                refreshVolumeview = false;
            }
            // A WINDOW_SOURCE reply requeries inputs and raises pipSourceChange here. When
            // refreshPIP is also set, the event fires a second time below in the same tick.
            if (refreshInput)
            {
                RefreshInputView();
                if (pipSourceChange != null)
                    pipSourceChange();
                refreshInput = false;
            }
            if (refreshPIP)
            {
                if (pipSourceChange != null)
                    pipSourceChange();
                refreshPIP = false;
            }
            // Renames slots 2 to 5 from enum values 2 to 5 of the variant's name enum. Because
            // refreshdevice stays set, the check on slot 2 is what stops the rename once the names
            // are in place.
            if (refreshdevice)
            {
                if (is730 && !InputNamesString[2].Equals("PC1"))
                {
                    for (int i = 2; i < 6; i++)
                        InputNamesString[i] = Enum.GetName(typeof(InputNames730), i);
                }
                else if(!is730 && !InputNamesString[2].Equals("INPUT3"))
                {
                    for (int i = 2; i < 6; i++)
                        InputNamesString[i] = Enum.GetName(typeof(InputNames), i);
                }
                 
            }
        }

        /// <summary>
        /// Handles one parsed reply: type is the command name, and the value is read from coord[3].
        /// It only updates mySetup and raises flags; nothing on screen changes until the next tick.
        /// Any exception, such as too few fields or a non-numeric value, is swallowed and the reply
        /// dropped.
        /// </summary>
        public void pTeltavex_dataReceived(string[] coord, string type, int kid)
        {
            int errorCode = 0;

            try
            {
                // When the first field contains "Y", all fields are joined and the single
                // character after "ERR" is read as the code; fields joined to "...ERR3" give 3.
                // Only one digit is read, and a non-digit or nothing there throws and drops the
                // reply.
                if (coord[0].Contains("Y"))
                {
                    string sAns = String.Join("", coord);
                    int errorIndex = sAns.IndexOf("ERR");
                    if (errorIndex >= 0)
                        errorCode = Convert.ToInt32(sAns.Substring(errorIndex + 3, 1));
                }
                // Two error rules follow. Device settings skip the update on any nonzero code.
                // Most property cases further down store ParamValue.ERROR only for code 3 and
                // otherwise still parse coord[3].
                switch (type)
                {
                    case "VIDEORESOLUTION":
                        if (errorCode > 0)
                            break;
                        // The table is chosen by mySetup.is730, which the IS_730 reply sets
                        // together with this class's own field.
                        if (mySetup.is730)
                            mySetup.OutputResolution = ResolutionDictionary_730.GetSizeFromIndex(Convert.ToInt32(coord[3]));
                        else
                            mySetup.OutputResolution = ResolutionDictionary.GetSizeFromIndex(Convert.ToInt32(coord[3]));
                        mySetup.OutputResolutionIndex = Convert.ToInt32(coord[3]);
                        refreshsetup = true;
                        break;
                    case "IS_730":
                        // The reply's value is not read. Only ERR code 2 marks the non-730
                        // variant; any other reply, including a plain success, sets is730.
                        if (errorCode == 2)
                            is730 = false;
                        else
                            is730 = true;
                        mySetup.is730 = is730;
                        refreshdevice = true;
                        break;
                    // Plain device settings, stored for other views; they raise no refresh flag.
                    case "HDMI_TYPE":
                        if (errorCode > 0)
                            break;
                        mySetup.HDMIType = Convert.ToInt32(coord[3]);
                        break;
                    case "FRAME_LOCK":
                        if (errorCode > 0)
                            break;
                        mySetup.FrameLock = Convert.ToInt32(coord[3]);
                        break;
                    case "PANEL_LOCK":
                        if (errorCode > 0)
                            break;
                        mySetup.PanelLock = Convert.ToInt32(coord[3]);
                        break;
                    case "FREEZE_MUTE":
                        if (errorCode > 0)
                            break;
                        mySetup.FreezeMute = Convert.ToInt32(coord[3]);
                        break;
                    case "BLANK_MUTE":
                        if (errorCode > 0)
                            break;
                        mySetup.BlankMute = Convert.ToInt32(coord[3]);
                        break;
                    case "LOCK_SAVE":
                        if (errorCode > 0)
                            break;
                        mySetup.PanelLockSave= Convert.ToInt32(coord[3]);
                        break;
                    case "LOCK_INPUT":
                        if (errorCode > 0)
                            break;
                        mySetup.PanelLockInput= Convert.ToInt32(coord[3]);
                        break;
                    case "AUTO_IMAGE":
                        if (errorCode > 0)
                            break;
                        mySetup.AutoImage = Convert.ToInt32(coord[3]);
                        break;
                    case "SWITCHING_MODE":
                        if (errorCode > 0)
                            break;
                        mySetup.SwitchingMode = Convert.ToInt32(coord[3]);
                        break;
                    case "HDCP_SETTING":
                        if (errorCode > 0)
                            break;
                        mySetup.HDCPSetting = Convert.ToInt32(coord[3]);
                        break;
                    case "RESOLUTION_MODE_SET_1":
                        if (errorCode > 0)
                            break;
                        // The three RESOLUTION_MODE_SET replies fill indices 0 to 2.
                        mySetup.ResolutionModeSet[0] = Convert.ToInt32(coord[3]);
                        break;
                    case "RESOLUTION_MODE_SET_2":
                        if (errorCode > 0)
                            break;
                        mySetup.ResolutionModeSet[1] = Convert.ToInt32(coord[3]);
                        break;
                    case "RESOLUTION_MODE_SET_3":
                        if (errorCode > 0)
                            break;
                        mySetup.ResolutionModeSet[2] = Convert.ToInt32(coord[3]);
                        break;
                    // Geometry replies in device units; each sets refreshsetup, so the next tick
                    // redraws through LoadSetup.
                    case "WIN_POS_X":
                        if (errorCode > 0)
                            break;
                        mySetup.PipPosition.X = Convert.ToInt32(coord[3]);
                        refreshsetup = true;
                        break;
                    case "WIN_POS_Y":
                        if (errorCode > 0)
                            break;
                        mySetup.PipPosition.Y = Convert.ToInt32(coord[3]);
                        refreshsetup = true;
                        break;
                    case "WIN_SIZE_H":
                        if (errorCode > 0)
                            break;
                        mySetup.PipSize.Height = Convert.ToInt32(coord[3]);
                        refreshsetup = true;
                        break;
                    case "WIN_SIZE_W":
                        if (errorCode > 0)
                            break;
                        mySetup.PipSize.Width = Convert.ToInt32(coord[3]);
                        refreshsetup = true;
                        break;
                    case "FREEZE_WINDOW":
                        if (errorCode > 0)
                            break;
                        // One FREEZE_WINDOW value covers both windows, and only 1 counts as
                        // frozen.
                        mySetup.Windows[0].Freeze = Convert.ToInt32(coord[3]) == 1;
                        mySetup.Windows[1].Freeze = Convert.ToInt32(coord[3]) == 1;
                        refreshsetup = true;
                        break;
                    case "BLANK":
                        if (errorCode > 0)
                            break;
                        // 0 means visible; any other value blanks both windows.
                        bool visible = Convert.ToInt32(coord[3]) == 0;
                        mySetup.Windows[0].Blank = ! visible;
                        mySetup.Windows[1].Blank = ! visible;
                        refreshsetup = true;
                        break;
                    // On error PipType falls back to NONE. A value of 1 sets PicInPic, and a later
                    // PIP_TYPE reply can change the type again.
                    case "PIP_ON":
                        if (errorCode > 0)
                        {
                            mySetup.PipType = PIPType.NONE;
                            break;
                        }
                        if (Convert.ToInt32(coord[3]) == 1)
                            mySetup.PipType = PIPType.PicInPic;
                        else
                            mySetup.PipType = PIPType.NONE;
                        refreshsetup = true;
                        break;
                    case "PIP_TYPE":
                        // The value is cast straight to PIPType with no range check, so the
                        // device's numbers are used as the enum's values as they stand.
                        if (errorCode > 0)
                            mySetup.PipType = PIPType.NONE;
                        else
                            mySetup.PipType = (PIPType)Convert.ToInt32(coord[3]);
                        refreshsetup = true;
                        break;
                    case "PIP_SOURCE":
                        // Read without checking the error code; refreshPIP makes the tick raise
                        // pipSourceChange.
                        mySetup.Windows[1].Input = Convert.ToInt32(coord[3]);
                        refreshPIP = true;
                        break;
                    case "PIP_SIZE":
                        if (errorCode > 0)
                            break;
                        // Values 0 to 3 become an equal width and height of 255/(5 − value): 0
                        // gives 51, 1 gives 63, 2 gives 85 and 3 gives 127. Other values change
                        // nothing.
                        int factor = Convert.ToInt32(coord[3]);
                        if (factor < 0 || factor > 3) {
                            break;
                        }
                        factor = 5 - factor;
                        int s = 255 / factor;
                        int f = 255 / factor;
                        mySetup.PipSize.Height = s;
                        mySetup.PipSize.Width = f;
                        refreshsetup = true;
                        break;
                    case "WINDOW_SOURCE":
                        if (errorCode > 0)
                            break;
                        // The main window's input. It also sets refreshInput, so the input
                        // properties are requeried for the new source.
                        mySetup.Windows[0].Input = Convert.ToInt32(coord[3]);
                        refreshInput = true;
                        refreshsetup = true;
                        break;
                    case "RECALL_SETUP":
                        // A recalled setup leads to a full RefreshView on the next tick.
                        refreshview = true;
                        break;
                    case "ASPECT_RATIO":
                        // The zoom and pan settings use the code-3 rule and raise no flag; views
                        // showing them see new values only when they read mySetup.
                        if (errorCode == 3)
                            mySetup.AspectRatio = (int)ParamValue.ERROR;
                        else
                            mySetup.AspectRatio = Convert.ToInt32(coord[3]);
                        break;
                    case "ZOOM_H_PAN":
                        if (errorCode == 3)
                            mySetup.Zoom_H_Pan = (int)ParamValue.ERROR;
                        else
                            mySetup.Zoom_H_Pan = Convert.ToInt32(coord[3]);
                        break;
                    case "ZOOM_V_PAN":
                        if (errorCode == 3)
                            mySetup.Zoom_V_Pan = (int)ParamValue.ERROR;
                        else
                            mySetup.Zoom_V_Pan = Convert.ToInt32(coord[3]);
                        break;
                    case "H_PAN":
                        if (errorCode == 3)
                            mySetup.H_Pan = (int)ParamValue.ERROR;
                        else
                            mySetup.H_Pan = Convert.ToInt32(coord[3]);
                        break;
                    case "V_PAN":
                        if (errorCode == 3)
                            mySetup.V_Pan = (int)ParamValue.ERROR;
                        else
                            mySetup.V_Pan = Convert.ToInt32(coord[3]);
                        break;
                    case "H_ZOOM":
                        if (errorCode == 3)
                            mySetup.H_Zoom = (int)ParamValue.ERROR;
                        else
                            mySetup.H_Zoom = Convert.ToInt32(coord[3]);
                        break;
                    case "V_ZOOM":
                        if (errorCode == 3)
                            mySetup.V_Zoom = (int)ParamValue.ERROR;
                        else
                            mySetup.V_Zoom = Convert.ToInt32(coord[3]);
                        break;
                    case "ZOOM":
                        if (errorCode == 3)
                            mySetup.Zoom = (int)ParamValue.ERROR;
                        else
                            mySetup.Zoom = Convert.ToInt32(coord[3]);
                        break;
                    case "CUSTOM_ZOOM":
                        if (errorCode == 3)
                            mySetup.CustomZoom = (int)ParamValue.ERROR;
                        else
                            mySetup.CustomZoom = Convert.ToInt32(coord[3]);
                        break;
                    // Read without an error check; any nonzero value counts as muted.
                    case "MUTE":
                        mySetup.Audio_Mute = Convert.ToBoolean(Convert.ToInt32(coord[3]));
                        refreshVolumeview = true;
                        break;
                    case "INPUT_VOLUME":
                        // Audio settings use the code-3 rule. Among them, only OUTPUT_VOLUME
                        // raises a flag for the volume view.
                        if (errorCode == 3)
                            mySetup.Audio_InputVolume = (int)ParamValue.ERROR;
                        else
                            mySetup.Audio_InputVolume = Convert.ToInt32(coord[3]);
                        break;
                    case "OUTPUT_VOLUME":
                        if (errorCode == 3)
                            mySetup.Audio_OutputVolume = (int)ParamValue.ERROR;
                        else
                            mySetup.Audio_OutputVolume = Convert.ToInt32(coord[3]);
                        refreshVolumeview = true;
                        break;
                    case "BASS":
                        if (errorCode == 3)
                            mySetup.Audio_Bass = (int)ParamValue.ERROR;
                        else
                            mySetup.Audio_Bass = Convert.ToInt32(coord[3]);
                        break;
                    case "TREBLE":
                        if (errorCode == 3)
                            mySetup.Audio_Treble = (int)ParamValue.ERROR;
                        else
                            mySetup.Audio_Treble = Convert.ToInt32(coord[3]);
                        break;
                    case "BALANCE":
                        if (errorCode == 3)
                            mySetup.Audio_Balance = (int)ParamValue.ERROR;
                        else
                            mySetup.Audio_Balance = Convert.ToInt32(coord[3]);
                        break;
                    case "AUDIO_TYPE":
                        if (errorCode == 3)
                            mySetup.Audio_Type = (int)ParamValue.ERROR;
                        else
                            mySetup.Audio_Type = Convert.ToInt32(coord[3]);
                        break;
                    case "LOUDNESS":
                        if (errorCode == 3)
                            mySetup.Audio_Loudness = (int)ParamValue.ERROR;
                        else
                            mySetup.Audio_Loudness = Convert.ToInt32(coord[3]);
                        break;
                    case "AUDIO_DELAY":
                        if (errorCode == 3)
                            mySetup.Audio_Delay = (int)ParamValue.ERROR;
                        else
                            mySetup.Audio_Delay = Convert.ToInt32(coord[3]);
                        break;
                    case "AUDIO_USER_DELAY":
                        if (errorCode == 3)
                            mySetup.Audio_UserDelay = (int)ParamValue.ERROR;
                        else
                            mySetup.Audio_UserDelay = Convert.ToInt32(coord[3]);
                        break;
                    case "AUDIO_USB":
                        if (errorCode == 3)
                            mySetup.Audio_USB = (int)ParamValue.ERROR;
                        else
                            mySetup.Audio_USB = Convert.ToInt32(coord[3]);
                        break;
                    case "AUDIO_HDMI1":
                        // HDMI audio replies are accepted under the plain names only without
                        // is730, and under the _730 names only with it. Both write the same two
                        // fields.
                        if (!is730)
                        {
                            if (errorCode == 3)
                                mySetup.Audio_HDMI1 = (int)ParamValue.ERROR;
                            else
                                mySetup.Audio_HDMI1 = Convert.ToInt32(coord[3]);
                        }
                        break;
                    case "AUDIO_HDMI2":
                        if (!is730)
                        {
                            if (errorCode == 3)
                                mySetup.Audio_HDMI2 = (int)ParamValue.ERROR;
                            else
                                mySetup.Audio_HDMI2 = Convert.ToInt32(coord[3]);
                        }
                        break;
                    case "AUDIO_HDMI1_730":
                        if(is730){
                            if (errorCode == 3)
                                mySetup.Audio_HDMI1 = (int)ParamValue.ERROR;
                            else
                                mySetup.Audio_HDMI1 = Convert.ToInt32(coord[3]);
                        }
                        break;
                    case "AUDIO_HDMI2_730":
                        if (is730)
                        {
                            if (errorCode == 3)
                                mySetup.Audio_HDMI2 = (int)ParamValue.ERROR;
                            else
                                mySetup.Audio_HDMI2 = Convert.ToInt32(coord[3]);
                        }
                        break;
                    case "BRIGHTNESS":
                        // Image settings use the code-3 rule and raise no flag.
                        if (errorCode == 3)
                            mySetup.Image_Brightness = (int)ParamValue.ERROR;
                        else
                            mySetup.Image_Brightness = Convert.ToInt32(coord[3]);
                        break;
                    case "CONTRAST":
                        if (errorCode == 3)
                            mySetup.Image_Contrast = (int)ParamValue.ERROR;
                        else
                            mySetup.Image_Contrast = Convert.ToInt32(coord[3]);
                        break;
                    case "COLOR":
                        if(errorCode == 3)
                            mySetup.Image_Color= (int)ParamValue.ERROR;
                        else
                            mySetup.Image_Color = Convert.ToInt32(coord[3]);
                        break;
                    case "HUE":
                        if (errorCode == 3)
                            mySetup.Image_Hue= (int)ParamValue.ERROR;
                        else
                            mySetup.Image_Hue = Convert.ToInt32(coord[3]);
                        break;
                    case "SHARPNESS":
                        if (errorCode == 3)
                            mySetup.Image_Sharp = (int)ParamValue.ERROR;
                        else
                            mySetup.Image_Sharp = Convert.ToInt32(coord[3]);
                        break;
                    case "NR_MOSQUITO":
                        if (errorCode == 3)
                            mySetup.Image_NR_Mosquito = (int)ParamValue.ERROR;
                        else
                            mySetup.Image_NR_Mosquito = Convert.ToInt32(coord[3]);
                        break;
                    case "NR_TEMPORAL":
                        if (errorCode == 3)
                            mySetup.Image_NR_Temporal = (int)ParamValue.ERROR;
                        else
                            mySetup.Image_NR_Temporal = Convert.ToInt32(coord[3]);
                        break;
                    case "NR_BLOCK":
                        if (errorCode == 3)
                            mySetup.Image_NR_Block = (int)ParamValue.ERROR;
                        else
                            mySetup.Image_NR_Block = Convert.ToInt32(coord[3]);
                        break;
                    case "FILM_MODE":
                        if (errorCode == 3)
                            mySetup.Image_FilmMode = (int)ParamValue.ERROR;
                        else
                            mySetup.Image_FilmMode = Convert.ToInt32(coord[3]);
                        break;
                    case "GAMMA":
                        if(errorCode == 3)
                            mySetup.Image_Gamma= (int)ParamValue.ERROR;
                        else
                            mySetup.Image_Gamma = Convert.ToInt32(coord[3]);
                        break;
                    case "DETAIL_ENANCE":
                        if (errorCode == 3)
                            mySetup.Image_DetailEnhance = (int)ParamValue.ERROR;
                        else
                            mySetup.Image_DetailEnhance = Convert.ToInt32(coord[3]);
                        break;
                    case "LUMA_TRANS_ENHANCE":
                        if (errorCode == 3)
                            mySetup.Image_LumaEnhance = (int)ParamValue.ERROR;
                        else
                            mySetup.Image_LumaEnhance = Convert.ToInt32(coord[3]);
                        break;
                    case "CHROMA_TRANS_ENHANCE":
                        if (errorCode == 3)
                            mySetup.Image_ChromaEnhance= (int)ParamValue.ERROR;
                        else
                            mySetup.Image_ChromaEnhance= Convert.ToInt32(coord[3]);
                        break;
                    // Source-type replies set two flags, so the next tick raises inputPropsChange
                    // and then pipSourceChange.
                    case "INPUT1_SOURCE_TYPE":
                        if (errorCode == 3)
                            mySetup.Input1_SourceType= (int)ParamValue.ERROR;
                        else
                            mySetup.Input1_SourceType= Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        refreshPIP = true;
                        break;
                    case "INPUT2_SOURCE_TYPE":
                        if (errorCode == 3)
                            mySetup.Input2_SourceType= (int)ParamValue.ERROR;
                        else
                            mySetup.Input2_SourceType= Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        refreshPIP = true;
                        break;
                    case "INPUT3_SOURCE_TYPE":
                        if (errorCode == 3)
                            mySetup.Input3_SourceType= (int)ParamValue.ERROR;
                        else
                            mySetup.Input3_SourceType= Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        refreshPIP = true;
                        break;
                    case "INPUT4_SOURCE_TYPE":
                        if (errorCode == 3)
                            mySetup.Input4_SourceType= (int)ParamValue.ERROR;
                        else
                            mySetup.Input4_SourceType= Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        refreshPIP = true;
                        break;
                    case "PC1_SOURCE_TYPE":
                        if (errorCode == 3)
                            mySetup.PC1_SourceType = (int)ParamValue.ERROR;
                        else
                            mySetup.PC1_SourceType = Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        refreshPIP = true;
                        break;
                    case "PC2_SOURCE_TYPE":
                        if (errorCode == 3)
                            mySetup.PC2_SourceType = (int)ParamValue.ERROR;
                        else
                            mySetup.PC2_SourceType = Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        refreshPIP = true;
                        break;
                    case "PC3_SOURCE_TYPE":
                        if (errorCode == 3)
                            mySetup.PC3_SourceType = (int)ParamValue.ERROR;
                        else
                            mySetup.PC3_SourceType = Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        refreshPIP = true;
                        break;
                    case "PC4_SOURCE_TYPE":
                        if (errorCode == 3)
                            mySetup.PC4_SourceType = (int)ParamValue.ERROR;
                        else
                            mySetup.PC4_SourceType = Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        refreshPIP = true;
                        break;
                    case "INPUT_IMAGE_NAME":
                        // Per-input properties use the code-3 rule and set refreshInputview, so
                        // inputPropsChange fires on the next tick.
                        if (errorCode == 3)
                            mySetup.Input_ImageName= (int)ParamValue.ERROR;
                        else
                            mySetup.Input_ImageName= Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        break;
                    case "INPUT_COLOR_FORMAT":
                        if (errorCode == 3)
                            mySetup.Input_ColorFormat= (int)ParamValue.ERROR;
                        else
                            mySetup.Input_ColorFormat= Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        break;
                    case "INPUT_VIDEO_STANDARD":
                        if (errorCode == 3)
                            mySetup.Input_VideoStandard = (int)ParamValue.ERROR;
                        else
                            mySetup.Input_VideoStandard = Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        break;
                    case "INPUT_H_POSITION":
                        if (errorCode == 3)
                            mySetup.Input_HPosition= (int)ParamValue.ERROR;
                        else
                            mySetup.Input_HPosition = Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        break;
                    case "INPUT_V_POSITION":
                        if (errorCode == 3)
                            mySetup.Input_VPosition = (int)ParamValue.ERROR;
                        else
                            mySetup.Input_VPosition = Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        break;
                    case "INPUT_FREQUENCY":
                        if (errorCode == 3)
                            mySetup.Input_Frequency= (int)ParamValue.ERROR;
                        else
                            mySetup.Input_Frequency= Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        break;
                    case "INPUT_PHASE":
                        if (errorCode == 3)
                            mySetup.Input_Phase= (int)ParamValue.ERROR;
                        else
                            mySetup.Input_Phase= Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        break;
                    case "SLIDE_SHOW":
                        if (errorCode == 3)
                            mySetup.Input_Slideshow= (int)ParamValue.ERROR;
                        else
                            mySetup.Input_Slideshow= Convert.ToInt32(coord[3]);
                        refreshInputview = true;
                        break;
                    case "HDMI1_SWITCH":
                        // Same variant gating as the HDMI audio cases. A reply under the other
                        // variant's name changes nothing and raises no flag.
                        if (!is730) {
                            if (errorCode == 3)
                                mySetup.Input_HDMI1Switch = (int)ParamValue.ERROR;
                            else
                                mySetup.Input_HDMI1Switch = Convert.ToInt32(coord[3]);
                            refreshInputview = true;
                        }
                        break;
                    case "HDMI2_SWITCH":
                        if (!is730) {
                            if (errorCode == 3)
                                mySetup.Input_HDMI2Switch = (int)ParamValue.ERROR;
                            else
                                mySetup.Input_HDMI2Switch = Convert.ToInt32(coord[3]);
                            refreshInputview = true;
                        }
                        break;
                    case "HDMI1_HDCP":
                        if (!is730) {
                            if (errorCode == 3)
                                mySetup.Input_HDMI1_HDCP = (int)ParamValue.ERROR;
                            else
                                mySetup.Input_HDMI1_HDCP = Convert.ToInt32(coord[3]);
                            refreshInputview = true;
                        }
                        break;
                    case "HDMI2_HDCP":
                        if (!is730) {
                            if (errorCode == 3)
                                mySetup.Input_HDMI2_HDCP = (int)ParamValue.ERROR;
                            else
                                mySetup.Input_HDMI2_HDCP = Convert.ToInt32(coord[3]);
                            refreshInputview = true;
                        }
                        break;
                    case "HDMI1_SWITCH_730":
                        if (is730) {
                            if (errorCode == 3)
                                mySetup.Input_HDMI1Switch = (int)ParamValue.ERROR;
                            else
                                mySetup.Input_HDMI1Switch = Convert.ToInt32(coord[3]);
                            refreshInputview = true;
                        }
                        break;
                    case "HDMI2_SWITCH_730":
                        if (is730) {
                            if (errorCode == 3)
                                mySetup.Input_HDMI2Switch = (int)ParamValue.ERROR;
                            else
                                mySetup.Input_HDMI2Switch = Convert.ToInt32(coord[3]);
                            refreshInputview = true;
                        }
                        break;
                    case "HDMI1_HDCP_730":
                        if (is730) {
                            if (errorCode == 3)
                                mySetup.Input_HDMI1_HDCP = (int)ParamValue.ERROR;
                            else
                                mySetup.Input_HDMI1_HDCP = Convert.ToInt32(coord[3]);
                            refreshInputview = true;
                        }
                        break;
                    case "HDMI2_HDCP_730":
                        if (is730) {
                            if (errorCode == 3)
                                mySetup.Input_HDMI2_HDCP = (int)ParamValue.ERROR;
                            else
                                mySetup.Input_HDMI2_HDCP = Convert.ToInt32(coord[3]);
                            refreshInputview = true;
                        }
                        break;
                    case "PROJECTOR_APPLICATION":
                        // Projector, keystone and diagonal settings use the code-3 rule and raise
                        // no flag.
                        if (errorCode == 3)
                            mySetup.Projector_Type= (int)ParamValue.ERROR;
                        else
                            mySetup.Projector_Type= Convert.ToInt32(coord[3]);
                        break;                    
                    case "PROJECTOR_RESET":
                        // Set to true on any reply, whatever the error code, and never cleared in
                        // this class.
                        mySetup.Projector_Reset= true;
                        break;
                    case "PROJECTOR_LOCATION":
                        if (errorCode == 3)
                            mySetup.Projector_Location= (int)ParamValue.ERROR;
                        else
                            mySetup.Projector_Location= Convert.ToInt32(coord[3]);
                        break;
                    case "V_KEYSTONE":
                        if (errorCode == 3)
                            mySetup.Projector_VKeystone = (int)ParamValue.ERROR;
                        else
                            mySetup.Projector_VKeystone = Convert.ToInt32(coord[3]);
                        break;
                    case "H_KEYSTONE":
                        if (errorCode == 3)
                            mySetup.Projector_HKeystone= (int)ParamValue.ERROR;
                        else
                            mySetup.Projector_HKeystone= Convert.ToInt32(coord[3]);
                        break;
                    case "PICUSHION":
                        if (errorCode == 3)
                            mySetup.Projector_Pincushion= (int)ParamValue.ERROR;
                        else
                            mySetup.Projector_Pincushion= Convert.ToInt32(coord[3]);
                        break;
                    case "ROTATION":
                        if (errorCode == 3)
                            mySetup.Projector_Rotation= (int)ParamValue.ERROR;
                        else
                            mySetup.Projector_Rotation= Convert.ToInt32(coord[3]);
                        break;
                    case "DIAGONAL_PROJECTION_TLX":
                        if (errorCode == 3)
                            mySetup.Projector_Diagonal_TLX= (int)ParamValue.ERROR;
                        else
                            mySetup.Projector_Diagonal_TLX= Convert.ToInt32(coord[3]);
                        break;
                    case "DIAGONAL_PROJECTION_TLY":
                        if (errorCode == 3)
                            mySetup.Projector_Diagonal_TLY= (int)ParamValue.ERROR;
                        else
                            mySetup.Projector_Diagonal_TLY= Convert.ToInt32(coord[3]);
                        break;
                    case "DIAGONAL_PROJECTION_TRX":
                        if (errorCode == 3)
                            mySetup.Projector_Diagonal_TRX= (int)ParamValue.ERROR;
                        else
                            mySetup.Projector_Diagonal_TRX= Convert.ToInt32(coord[3]);
                        break;
                    case "DIAGONAL_PROJECTION_TRY":
                        if (errorCode == 3)
                            mySetup.Projector_Diagonal_TRY= (int)ParamValue.ERROR;
                        else
                            mySetup.Projector_Diagonal_TRY= Convert.ToInt32(coord[3]);
                        break;
                    case "DIAGONAL_PROJECTION_BLX":
                        if (errorCode == 3)
                            mySetup.Projector_Diagonal_BLX= (int)ParamValue.ERROR;
                        else
                            mySetup.Projector_Diagonal_BLX= Convert.ToInt32(coord[3]);
                        break;
                    case "DIAGONAL_PROJECTION_BLY":
                        if (errorCode == 3)
                            mySetup.Projector_Diagonal_BLY= (int)ParamValue.ERROR;
                        else
                            mySetup.Projector_Diagonal_BLY= Convert.ToInt32(coord[3]);
                        break;
                    case "DIAGONAL_PROJECTION_BRX":
                        if (errorCode == 3)
                            mySetup.Projector_Diagonal_BRX= (int)ParamValue.ERROR;
                        else
                            mySetup.Projector_Diagonal_BRX= Convert.ToInt32(coord[3]);
                        break;
                    case "DIAGONAL_PROJECTION_BRY":
                        if (errorCode == 3)
                            mySetup.Projector_Diagonal_BRY= (int)ParamValue.ERROR;
                        else
                            mySetup.Projector_Diagonal_BRY= Convert.ToInt32(coord[3]);
                        break;
                    case "BACKGROUND_COLOR":
                        // Colour and logo settings follow the same code-3 rule without flags.
                        if (errorCode == 3)
                            mySetup.BackgroundColor= (int)ParamValue.ERROR;
                        else
                            mySetup.BackgroundColor= Convert.ToInt32(coord[3]);
                        break;
                    case "BLANK_COLOR":
                        if (errorCode == 3)
                            mySetup.BlankColor= (int)ParamValue.ERROR;
                        else
                            mySetup.BlankColor= Convert.ToInt32(coord[3]);
                        break;
                    case "LOGO":
                        if (errorCode == 3)
                            mySetup.Logo= (int)ParamValue.ERROR;
                        else
                            mySetup.Logo= Convert.ToInt32(coord[3]);
                        break;
                    // Reply types not listed here are ignored.
                    default:
                        break;
                }

            }
            catch (Exception)
            { }
        }
    }
    #endregion
}
