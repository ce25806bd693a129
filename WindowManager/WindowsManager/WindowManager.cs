/*
 * Hosts a set of child Panels, each standing for one window on an output canvas whose size
 * defaults to 1280x720, and lets the user select, drag, resize, restack and maximize them with the
 * mouse. Per-window state lives in parallel arrays indexed by the window's slot number, which each
 * Panel also carries in its Tag. Mouse handlers update the shared actualPanel/actualPanelIndex and
 * the resize flags, then raise ChannelChanged or SettingsChanged so the host can read sizes and
 * locations converted into output coordinates by the ratio of outputSize to the control's size.
 * Layout methods place the windows through splitWindows and raise SettingsChanged once per shown
 * window. A movable zoom rectangle and a full-size enlarged view, which addZoomPanel must create
 * before the zoom methods are used, draw the windows under the rectangle at twice their size;
 * freeze shows a status strip whose text a timer changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsManager
{
    /// <summary>
    /// Every panel-taking method expects an index below panelCount, because only those slots of
    /// panels hold a Panel; the other slots are null.
    /// </summary>
    public class WindowManager : UserControl
    {
        /// <summary>
        /// The three event delegates take no arguments, so handlers learn which window changed by
        /// calling getPanelIndex and the size and location getters.
        /// </summary>
        public delegate void SettingsChangedHandler();

        public delegate void ChannelChangedHandler();

        public delegate void ZoomChangedHandler();

        /// <summary>
        /// Each member indexes colorList, so the order here must match the order of the array
        /// entries. PANEL_1 to PANEL_4 must stay next to each other, because code picks one of them
        /// as PANEL_1 + n % 4.
        /// </summary>
        private enum colorListIndex
        {
            PANEL = 0,
            SELECTED_PANEL,
            PANEL_1,
            PANEL_2,
            PANEL_3,
            PANEL_4,
            PANEL_FRAME,
            SELECTED_PANEL_FRAME,
            PANEL_NAME,
            SELECTED_PANEL_NAME,
            FREEZE_BACKGROUND,
            FREEZE_FRAME,
            FREEZE_NAME,
            ACTIVE_WINDOW_FRAME,
            BLANK_BACKGROUND
        }

        /// <summary>
        /// Coordinate space reported to and taken from the host. Every conversion scales by
        /// outputSize divided by the control's current size; with a 640x360 control the factor is 2
        /// on both axes.
        /// </summary>
        private System.Drawing.Size outputSize = new System.Drawing.Size(1280, 720);
        /// <summary>
        /// Control size before the latest resize. WindowManager_SizeChanged divides the new size by
        /// it to get the factors that rescale every window.
        /// </summary>
        private Size windowSize;
        /// <summary>
        /// Slots are filled in order by addPanel, so indices 0 to panelCount-1 hold panels and the
        /// rest stay null.
        /// </summary>
        private System.Windows.Forms.Panel[] panels;
        /// <summary>
        /// Stacking order as a list of window indices, with the last entry the topmost. OrderPanels
        /// moves an index to the end and rearrangePanelsInOrder rebuilds the Controls collection
        /// from it.
        /// </summary>
        private System.Collections.Generic.List<int> panelsOrder;
        /// <summary>
        /// Highlighted window, kept apart from actualPanelIndex. Only setActivePanelIndex changes
        /// it; setPanelBlank reads it when restoring a color; -1 means none.
        /// </summary>
        private int activePanelIndex = -1;
        /// <summary>
        /// Fifteen colors, one for each colorListIndex member. SetSelectedPanelColor replaces an
        /// entry on this instance only.
        /// </summary>
        private System.Drawing.Color[] colorList = new System.Drawing.Color[] {
            System.Drawing.Color.FromArgb(255, 234, 234, 234),
			System.Drawing.Color.FromArgb(255, 22, 92, 53),
			System.Drawing.Color.FromArgb(255, 22, 92, 53),
			System.Drawing.Color.FromArgb(255, 68, 124, 93),
			System.Drawing.Color.FromArgb(255, 115, 157, 133),
			System.Drawing.Color.FromArgb(255, 161, 189, 174),
			System.Drawing.Color.White,
			System.Drawing.Color.FromArgb(255, 168, 168, 168),
			System.Drawing.Color.White,
			System.Drawing.Color.FromArgb(255, 168, 168, 168),
			System.Drawing.Color.FromArgb(255, 148, 149, 153),
			System.Drawing.Color.FromArgb(255, 153, 153, 153),
			System.Drawing.Color.FromArgb(255, 153, 153, 153),
			System.Drawing.Color.Black,
			System.Drawing.Color.Black
        };
        /// <summary>
        /// Half-size rectangle marking the region that the enlarged view magnifies. It stays null
        /// until addZoomPanel runs.
        /// </summary>
        private TransparentPanel zoomPanel;
        /// <summary>
        /// Covers the whole control and draws the windows under zoomPanel at twice their size.
        /// </summary>
        private System.Windows.Forms.Panel enlargedZoomPanel;
        /// <summary>
        /// Per-window freeze flag set by freezeWindow. panel_Paint draws it as a hatch unless
        /// ordered is set without fullyOrdered; in that case freezeWindow shows it as a background
        /// color instead.
        /// </summary>
        private bool[] isFreezed;
        /// <summary>
        /// When true, getWindowsSize recomputes realSize from the panel's pixel size. Every size
        /// change sets it, and nothing in this class sets it back to false.
        /// </summary>
        private bool[] sizeChanged;
        /// <summary>
        /// Gates dragging in panel_MouseMove, and whether hovering shows the move cursor.
        /// </summary>
        private bool[] movable;
        /// <summary>
        /// Allows the bottom-edge grip, which changes only the height; the corner grip needs this
        /// and resizableW both set.
        /// </summary>
        private bool[] resizableH;
        /// <summary>
        /// Fraction of the control's width that setMaxResizableH turns into the panel's MaximumSize
        /// width.
        /// </summary>
        private float[] resizableHMaxSize;
        /// <summary>
        /// Fraction applied by setMinResizable to both the control's width and its height to build
        /// the panel's MinimumSize.
        /// </summary>
        private float[] resizableMinSize;
        /// <summary>
        /// Allows the right-edge grip, which changes only the width.
        /// </summary>
        private bool[] resizableW;
        /// <summary>
        /// Tells getWindowsLocation to recompute realLocation from the panel's pixel location.
        /// </summary>
        private bool[] locationChanged;
        /// <summary>
        /// Last size converted into output coordinates, returned by getWindowsSize.
        /// </summary>
        private Size[] realSize;
        /// <summary>
        /// Last location converted into output coordinates, returned by getWindowsLocation.
        /// </summary>
        private Point[] realLocation;
        /// <summary>
        /// Zoom level per window, 1 meaning no grid. SetZoomLevel only accepts values from 1 to
        /// maxWindowZoomLevel.
        /// </summary>
        private int[] zoomLevel;
        private Point[] zoomPosition;
        /// <summary>
        /// When an entry is non-null, panel_Paint draws nothing over the panel, and freeze(false)
        /// shows the image as the panel's stretched background.
        /// </summary>
        private Image[] image;
        /// <summary>
        /// Number of windows added so far, which is also the next free slot in panels.
        /// </summary>
        private int panelCount;
        /// <summary>
        /// Control most recently handled by a mouse or paint handler. Paint handlers for the zoom
        /// views also assign it, so it may point at a zoom panel instead of a window.
        /// </summary>
        private Panel actualPanel;
        /// <summary>
        /// Selected window index used by the handlers and layout methods. It starts at -1, and the
        /// layout methods change it for a moment while they raise events.
        /// </summary>
        private int actualPanelIndex;
        /// <summary>
        /// resize selects the corner grip (both dimensions), resizeW the right edge, and resizeH
        /// the bottom edge. panel_MouseDown sets them, panel_MouseMove reads and refreshes them,
        /// and panel_MouseUp clears them.
        /// </summary>
        private bool resize = false;
        private bool resizeW = false;
        private bool resizeH = false;
        /// <summary>
        /// Mouse position inside the panel when the left button went down. Drag handlers subtract
        /// it from later positions to get the offset.
        /// </summary>
        private System.Drawing.Point PanelMouseDownLocation;
        private System.Drawing.Point PanelLocationAtMouseDown;
        /// <summary>
        /// Set by freeze. While it is true, the panel mouse handlers ignore input and show a wait
        /// cursor.
        /// </summary>
        private bool freezed = false;
        /// <summary>
        /// Timer ticks counter: 0 means the next tick shows TimeOutFirstText, and any other value
        /// means it shows TimeOutLastText. freeze sets it back to 0.
        /// </summary>
        private int timeOutTimes = 0;
        #region public properties
        /// <summary>
        /// Raising the value grows every per-window array through growPanelArrays. Lowering it
        /// leaves the arrays as they are, and addPanel then refuses new windows once panelCount
        /// reaches the new value.
        /// </summary>
        [System.ComponentModel.Description("Set the maximum number of windows for this control")]
        [System.ComponentModel.Category("Window Manager")]
        public int MaxNumOfPanels { get=>maxNumOfPanels; set { maxNumOfPanels = value; growPanelArrays(); } }
        /// <summary>
        /// Also the array size the constructor allocates, before any change through the property.
        /// </summary>
        private int maxNumOfPanels = 10;
        /// <summary>
        /// Writing 0 makes the next timer tick show the first message again.
        /// </summary>
        [System.ComponentModel.Category("Window Manager")]
        [System.ComponentModel.Description("Set the number of times that execute the time out function")]
        public int TimeOutTimes { get=>timeOutTimes; set => timeOutTimes = value; }
        [System.ComponentModel.Description("Set the text for the first time out")]
        [System.ComponentModel.Category("Window Manager")]
        public string TimeOutFirstText { get=>timeOutFirstText; set => timeOutFirstText = value; }
        private string timeOutFirstText = "Device is not respondig...";
        [System.ComponentModel.Category("Window Manager")]
        [System.ComponentModel.Description("Set the text for time out")]
        public string TimeOutLastText { get=>timeOutLastText; set => timeOutLastText = value; }
        private string timeOutLastText = "Please check the connection";
        [System.ComponentModel.Description("set background color")]
        [System.ComponentModel.Category("Window Manager")]
        public System.Drawing.Color BackgroundColor { get=>BackColor; set=> BackColor=value; }
        [System.ComponentModel.Category("Window Manager")]
        [System.ComponentModel.Description("Enable or disable the Resize capability")]
        public bool Resizable { get=>resizable; set => resizable = value;}
        private bool resizable = true;
        /// <summary>
        /// panel_MouseDoubleClick returns at once unless this is true.
        /// </summary>
        private bool maximizable = false;
        [System.ComponentModel.Category("Window Manager")]
        [System.ComponentModel.Description("Enable or disable the Maximize capability")]
        public bool Maximizable { get=>maximizable; set => maximizable = value; }
        /// <summary>
        /// When set, a click on a window or setPanelIndex moves that window to the top through
        /// OrderPanels. freezeWindow then also shows freezing through the background color.
        /// </summary>
        private bool ordered = false;
        [System.ComponentModel.Category("Window Manager")]
        [System.ComponentModel.Description("Enable or disable the Panels Order")]
        public bool Ordered { get=>ordered; set => ordered = value; }
        /// <summary>
        /// When set, OrderPanels rebuilds the whole Controls order, panel_Paint uses the selected
        /// frame and name colors for every window, and a double-click always maximizes.
        /// </summary>
        private bool fullyOrdered = false;
        [System.ComponentModel.Description("Enable or disable the Panels Order")]
        [System.ComponentModel.Category("Window Manager")]
        public bool FullyOrdered { get => fullyOrdered; set => fullyOrdered = value; }
        /// <summary>
        /// While true, panel_Paint draws nothing and the panel mouse handlers ignore input;
        /// ShowZoomPanel sets and clears it.
        /// </summary>
        private bool zoomMode = false;
        [System.ComponentModel.Category("Window Manager")]
        [System.ComponentModel.Description("Enable or disable the Zoom Mode")]
        public bool ZoomMode { get=>zoomMode; set => zoomMode = value; }
        /// <summary>
        /// Lets panel_Paint draw the zoom grid for windows whose zoom level is above 1.
        /// </summary>
        private bool singleWindowZoomMode = false;
        [System.ComponentModel.Category("Window Manager")]
        [System.ComponentModel.Description("Enable or disable the single WindowZoom Mode")]
        public bool SingleWindowZoomMode { get=>singleWindowZoomMode; set => singleWindowZoomMode = value; }

        /// <summary>
        /// With the default of 1, SetZoomLevel accepts only level 1, so no grid appears until this
        /// is raised.
        /// </summary>
        private int maxWindowZoomLevel = 1;
        [System.ComponentModel.Description("Set/Get Zoom Level")]
        [System.ComponentModel.Category("Window Manager")]
        public int MaxWindowZoomLevel { get=> maxWindowZoomLevel; set=> maxWindowZoomLevel = value; }

        #endregion
        #region events and functions
        /// <summary>
        /// Raised on every mouse release over a window, once per shown window by the layout
        /// methods, and by full().
        /// </summary>
        [System.ComponentModel.Category("WindowManager")]
        [System.ComponentModel.Description("Fires when some settings was changed.")]
        public event SettingsChangedHandler SettingsChanged;

        /// <summary>
        /// Raised when a click or double-click selects a different window, and once at the end of
        /// each layout method.
        /// </summary>
        [System.ComponentModel.Category("WindowManager")]
        [System.ComponentModel.Description("Fires when user select another channel.")]
        public event ChannelChangedHandler ChannelChanged;

        /// <summary>
        /// Raised when the enlarged view opens or closes and after a drag inside it ends.
        /// </summary>
        [System.ComponentModel.Category("WindowManager")]
        [System.ComponentModel.Description("Fires when user zooms.")]
        public event ZoomChangedHandler ZoomChanged;
        /// <summary>
        /// InitializeComponent runs first so that Width and Height already hold the designer size,
        /// 470x450, when windowSize is captured below.
        /// </summary>
        public WindowManager()
        {
            InitializeComponent();
            this.panels = new Panel[maxNumOfPanels];
            this.sizeChanged = new bool[maxNumOfPanels];
            this.movable = new bool[maxNumOfPanels];
            this.resizableH = new bool[maxNumOfPanels];
            this.resizableHMaxSize = new float[maxNumOfPanels];
            this.resizableMinSize = new float[maxNumOfPanels];
            this.resizableW = new bool[maxNumOfPanels];
            this.isFreezed = new bool[maxNumOfPanels];
            this.zoomLevel = new int[maxNumOfPanels];
            this.zoomPosition = new Point[maxNumOfPanels];
            this.locationChanged = new bool[maxNumOfPanels];
            this.realSize = new Size[maxNumOfPanels];
            this.realLocation = new Point[maxNumOfPanels];
            this.image = new Image[maxNumOfPanels];
            // Baseline for the first resize; later resizes replace it in
            // WindowManager_SizeChanged.
            windowSize = new Size(this.Width, this.Height);
            this.panelsOrder = new List<int>(maxNumOfPanels);
            // These defaults match what addPanel gives a new Panel, 50x50 at (10,10), so the first
            // size and location queries agree with the screen.
            for (int i = 0; i < maxNumOfPanels; i++)
            {
                this.isFreezed[i] = false;
                this.zoomLevel[i] = 1;
                this.sizeChanged[i] = true;
                this.locationChanged[i] = true;
                this.movable[i] = true;
                this.resizableH[i] = true;
                this.resizableHMaxSize[i] = 1.0f;
                this.resizableMinSize[i] = 0.0f;
                this.resizableW[i] = true;
                this.realSize[i] = new Size(50, 50);
                this.zoomPosition[i] = new Point(0, 0);
                this.realLocation[i] = new Point(10, 10);
            }
        }

        /// <summary>
        /// Grow the per-window arrays to MaxNumOfPanels, new windows getting the constructor's defaults
        /// </summary>
        private void growPanelArrays()
        {
            // Arrays only grow; a smaller or equal MaxNumOfPanels returns here and leaves all data
            // in place.
            int oldSize = panels.Length;
            if (maxNumOfPanels <= oldSize)
                return;
            // Array.Resize keeps the existing entries and fills the new ones with default values.
            // Those defaults already match the constructor for isFreezed, resizableMinSize and
            // zoomPosition, so the loop below sets only the remaining fields.
            Array.Resize(ref panels, maxNumOfPanels);
            Array.Resize(ref sizeChanged, maxNumOfPanels);
            Array.Resize(ref movable, maxNumOfPanels);
            Array.Resize(ref resizableH, maxNumOfPanels);
            Array.Resize(ref resizableHMaxSize, maxNumOfPanels);
            Array.Resize(ref resizableMinSize, maxNumOfPanels);
            Array.Resize(ref resizableW, maxNumOfPanels);
            Array.Resize(ref isFreezed, maxNumOfPanels);
            Array.Resize(ref zoomLevel, maxNumOfPanels);
            Array.Resize(ref zoomPosition, maxNumOfPanels);
            Array.Resize(ref locationChanged, maxNumOfPanels);
            Array.Resize(ref realSize, maxNumOfPanels);
            Array.Resize(ref realLocation, maxNumOfPanels);
            Array.Resize(ref image, maxNumOfPanels);
            for (int i = oldSize; i < maxNumOfPanels; i++)
            {
                this.zoomLevel[i] = 1;
                this.sizeChanged[i] = true;
                this.locationChanged[i] = true;
                this.movable[i] = true;
                this.resizableH[i] = true;
                this.resizableHMaxSize[i] = 1.0f;
                this.resizableW[i] = true;
                this.realSize[i] = new Size(50, 50);
                this.realLocation[i] = new Point(10, 10);
            }
        }

        // Control functions
        /// <summary>
        /// Set selected panel color
        /// </summary>
        public void SetSelectedPanelColor(Color color)
        {
            // Only setActivePanelIndex and setPanelBlank read this color, and they read it when
            // they run, so windows already highlighted keep the old color until one of them is
            // called again.
            colorList[(int)colorListIndex.SELECTED_PANEL] = color;
        }

        /// <summary>
        /// Set zoom level of the selected panel
        /// </summary>
        public void SetZoomLevel(int panel, int level)
        {
            // Levels outside 1..maxWindowZoomLevel are ignored without notice. Invalidate makes
            // panel_Paint redraw the grid for the new level.
            if (level > 0 && level <= maxWindowZoomLevel)
            {
                zoomLevel[panel] = level;
                panels[panel].Invalidate();
            }
        }
        /// <summary>
        /// Set zoom position of the selected panel
        /// </summary>
        public void SetZoomPosition(int panel, Point pos)
        {
            // Stored only; no method here reads the value back.
            zoomPosition[panel] = pos;
        }

        /// <summary>
        /// Enable/Disable dragging of the panel
        /// </summary>
        public void SetMovable(int panel, bool move)
        {
            // Read by panel_MouseMove both to allow dragging and to choose the hover cursor.
            movable[panel] = move;
        }

        /// <summary>
        /// Enable/Disable vertical resize dragging of the panel
        /// </summary>
        public void SetResizableH(int panel, bool resize)
        {
            resizableH[panel] = resize;
        }

        /// <summary>
        /// Enable/Disable horizontal resize dragging of the panel
        /// </summary>
        public void SetResizableW(int panel, bool resize)
        {
            resizableW[panel] = resize;
        }

        //  Show or hide panels
        public void showWindows(int index, bool show)
        {
            // Only toggles visibility; size, position and selection are not touched.
            if (show) {
                this.panels[index].Show();
            } else {
                this.panels[index].Hide();
            }
        }
        /// <summary>
        /// Shows or hides the 'Freeze' window.
        /// </summary>
        public void freezeWindow(int index, bool freeze)
        {
            // The flag is set even when no recoloring follows, because panel_Paint reads it to
            // draw the hatch.
            this.isFreezed[index] = freeze;
            // In ordered-only mode freezing is shown by the background. Unfreezing restores the
            // palette color for the slot, e.g. index 5 gives PANEL_1 + 1, which is PANEL_2.
            if (ordered && !fullyOrdered)
                if (freeze)
                    panels[index].BackColor = colorList[(int)colorListIndex.FREEZE_BACKGROUND];
                else
                    panels[index].BackColor = colorList[(int)colorListIndex.PANEL_1 + index % 4];
            // Needed in every mode so the hatch appears or disappears at once.
            panels[index].Invalidate();
        }

        /**
         * Add new window in control with a color.
         */
        public void addPanel()
        {
            // Every window added this way gets the same PANEL color.
            this.addPanel(colorList[(int)colorListIndex.PANEL]);
        }
        /**
        * Add new window in control with next colors in sequence.
        */
        public void addPanelChangingColor()
        {
            // Cycles through the four palette colors by slot: windows 0 to 3 get PANEL_1 to
            // PANEL_4, and window 4 starts again at PANEL_1.
            this.addPanel(colorList[(int)colorListIndex.PANEL_1 + panelCount % 4]);
        }
        public void addPanel(Color color)
        {
            // Once the array is full the call does nothing, and no error reaches the caller.
            if (this.panelCount < this.maxNumOfPanels)
            {
                Panel panel = new System.Windows.Forms.Panel();
                panel.Size = new System.Drawing.Size(50, 50);
                panel.Location = new System.Drawing.Point(10, 10);
                panel.BackColor = color;
                // The name doubles as the label panel_Paint draws, numbered from 1, so slot 0
                // shows "CH 1".
                panel.Name = "CH " + (this.panelCount + 1);

                panel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDown);
                panel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel_MouseMove);
                panel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel_MouseUp);
                panel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.panel_MouseDoubleClick);
                panel.Paint += new System.Windows.Forms.PaintEventHandler(panel_Paint);
                // The slot, panelsOrder, the Controls collection and the Tag all use the same
                // index, so the new window starts out topmost in both panelsOrder and the z-order.
                this.panels[this.panelCount] = panel;
                panelsOrder.Add(this.panelCount);
                this.Controls.Add(panel);
                panel.BringToFront();
                // panel_Paint and panel_MouseMove cast the Tag back to int to find the window's
                // per-window state.
                panel.Tag = this.panelCount;
                this.panelCount++;

            }
        }


        /// <summary>
        /// Reuses the double-click handler, which reads neither argument, so passing null arguments
        /// is harmless.
        /// </summary>
        public void ShowEnlargedZoomPanel()
        {
            zoomPanel_MouseDoubleClick(zoomPanel, null);
        }
        /// <summary>
        /// Needs addZoomPanel to have run, since zoomPanel and enlargedZoomPanel are used directly.
        /// </summary>
        public void ShowZoomPanel(bool show)
        {
            if (show)
            {
                // Setting ZoomMode also stops window painting and window mouse input until the
                // zoom is closed.
                ZoomMode = true;
                zoomPanel.BringToFront();
                zoomPanel.Show();
            }
            else
            {
                // Closing also hides the enlarged view, but unlike enlargedZoomPanel_MouseClick it
                // raises no ZoomChanged.
                ZoomMode = false;
                zoomPanel.Hide();
                enlargedZoomPanel.Hide();
            }
        }

        /// <summary>
        /// Create transparent panel and enlarged panel for zooming
        /// </summary>
        public void addZoomPanel()
        {
            // Create Transparent Panel for zooming
            zoomPanel = new TransparentPanel();
            // Half the control's size, centred: on the 470x450 designer size this gives 235x225 at
            // (117,112). SizeChanged later resizes it but does not move it.
            zoomPanel.Size = new Size(this.Width / 2, this.Height / 2);
            zoomPanel.Location = new Point(this.Width / 4, this.Height / 4);
            zoomPanel.MouseDoubleClick +=new MouseEventHandler(zoomPanel_MouseDoubleClick);
            zoomPanel.MouseClick += new MouseEventHandler(zoomPanel_MouseClick);
            zoomPanel.MouseDown += new MouseEventHandler(zoomPanel_MouseDown);
            zoomPanel.MouseMove += new MouseEventHandler(zoomPanel_MouseMove);
            zoomPanel.MouseUp += new MouseEventHandler(zoomPanel_MouseUp);
            zoomPanel.Paint += new PaintEventHandler(zoomPanel_Paint);
            this.Controls.Add(zoomPanel);
            zoomPanel.Hide();

            // Create Enlarged Panel
            enlargedZoomPanel = new Panel();
            // Covers the whole control so the twice-size drawing of a half-size region fills it.
            enlargedZoomPanel.Size = new System.Drawing.Size(this.Width, this.Height);
            enlargedZoomPanel.Location = new Point(0, 0);
            enlargedZoomPanel.MouseDoubleClick += new MouseEventHandler(enlargedZoomPanel_MouseDoubleClick);
            enlargedZoomPanel.Paint += new PaintEventHandler(enlargedZoomPanel_Paint);
            enlargedZoomPanel.MouseClick += new MouseEventHandler(enlargedZoomPanel_MouseClick);
            enlargedZoomPanel.MouseDown += new MouseEventHandler(enlargedZoomPanel_MouseDown);
            enlargedZoomPanel.MouseUp += new MouseEventHandler(enlargedZoomPanel_MouseUp);
            enlargedZoomPanel.MouseMove += new MouseEventHandler(enlargedZoomPanel_MouseMove);
            this.Controls.Add(enlargedZoomPanel);
            enlargedZoomPanel.Hide();
        }
        
        /**
         * Set the name of some window.
         */
        public void setPanelName(int index, String name)
        {
            // No repaint is requested, so the new label appears at the window's next paint.
            this.panels[index].Name = name;
        }
        /**
         * Change the background color of a window.
         */
        public void backColor(int index, Color color)
        {
            // Sets the color directly, bypassing the palette; freeze, setActivePanelIndex or
            // setPanelBlank may overwrite it later.
            panels[index].BackColor = color;
        }
        private void enlargedZoomPanel_Paint(object sender, PaintEventArgs e)
        {
            // Created lazily at the control's client size and thrown away by
            // WindowManager_SizeChanged, so it always fits the full-size view.
            if (_enlargedZoomBackBuffer == null)
            {
                _enlargedZoomBackBuffer = new Bitmap(ClientSize.Width, ClientSize.Height);
            }

            Graphics g = Graphics.FromImage(_enlargedZoomBackBuffer);
            // Overwrites the shared actualPanel with the enlarged view, which is why panel
            // handlers reassign it from their sender before use.
            actualPanel = (Panel)sender;
            g.Clear(actualPanel.BackColor);
            // i from 0 to 4 gives panelIndex 3, 2, 1, 0, then -1, which becomes actualPanelIndex.
            // Windows 0 to 3 are drawn back to front and the selected window is drawn last, so it
            // lands on top; windows past panelCount are skipped.
            for(int i=0;i<5;i++)
            {
                int panelIndex = 3-i;
                if(panelIndex != actualPanelIndex && panelIndex < panelCount)
                {
                    if (panelIndex < 0)
                        panelIndex = actualPanelIndex;
                    // Only the part of each window inside the zoom rectangle is drawn.
                    Rectangle rect= Rectangle.Intersect(panels[panelIndex].Bounds, zoomPanel.Bounds);
                    if (!rect.IsEmpty)
                    {
                        // Shift to the zoom rectangle's origin, then double. Example: zoom at
                        // (100,100) sized 235x225 and a window at (150,120) sized 200x100 overlap
                        // in (150,120,185,100); shifting gives (50,20,185,100) and doubling gives
                        // (100,40,370,200).
                        rect.X = rect.X - zoomPanel.Location.X; rect.Y = rect.Y - zoomPanel.Location.Y;
                        rect.X = rect.X * 2; rect.Y = rect.Y * 2; rect.Width = rect.Width * 2; rect.Height = rect.Height * 2;
                    }
                    SolidBrush background = new SolidBrush(panels[panelIndex].BackColor);
                    g.FillRectangle(background, rect);
                    background.Dispose();
                }
            }
            // White frame with a cross in the bottom-right 20x20 corner; a click in the last 30
            // pixels of both axes, checked in enlargedZoomPanel_MouseClick, closes the view.
            Pen pen = new Pen(Color.White, 3);
            g.DrawRectangle(pen, 2, 2, actualPanel.Size.Width-5, actualPanel.Size.Height-5);
            
            Point startPoint = new Point(actualPanel.Size.Width-10, actualPanel.Size.Height - 30);
            Point endPoint= new Point(actualPanel.Size.Width - 30, actualPanel.Size.Height - 10);
            Point[] pts = new Point[2] { startPoint, endPoint };
            // With only two points, DrawPolygon draws a single straight line, so the two calls
            // make the two strokes of the cross.
            g.DrawPolygon(pen, pts);

            startPoint = new Point(actualPanel.Size.Width - 30, actualPanel.Size.Height - 30);
            endPoint = new Point(actualPanel.Size.Width - 10, actualPanel.Size.Height - 10);
            Point[] pts1 = new Point[2] { startPoint, endPoint };
            g.DrawPolygon(pen, pts1);
            pen.Dispose();

            g.Dispose();
            // Drawing into a bitmap first and copying it in one call avoids flicker while the view
            // is dragged or repainted.
            e.Graphics.DrawImageUnscaled(_enlargedZoomBackBuffer, 0, 0);
        }
        private void zoomPanel_Paint(object sender, PaintEventArgs e)
        {
            // Separate from the other buffers so the zoom rectangle's marks do not mix with window
            // drawing.
            if (_zoomBackBuffer == null)
            {
                _zoomBackBuffer = new Bitmap(ClientSize.Width, ClientSize.Height);
            }
            
            // Only the frame and the corner cross are drawn here; the other buffer pixels are left
            // as they are.
            Graphics g = Graphics.FromImage(_zoomBackBuffer);
            actualPanel = (Panel)sender;
            Pen pen = new Pen(Color.White, 3);
            g.DrawRectangle(pen, 2, 2, actualPanel.Size.Width - 5, actualPanel.Size.Height - 5);

            // The cross marks the 30-pixel corner that zoomPanel_MouseClick treats as the close
            // button.
            Point startPoint = new Point(actualPanel.Size.Width - 10, actualPanel.Size.Height - 30);
            Point endPoint = new Point(actualPanel.Size.Width - 30, actualPanel.Size.Height - 10);
            Point[] pts = new Point[2] { startPoint, endPoint };
            g.DrawPolygon(pen, pts);

            startPoint = new Point(actualPanel.Size.Width - 30, actualPanel.Size.Height - 30);
            endPoint = new Point(actualPanel.Size.Width - 10, actualPanel.Size.Height - 10);
            Point[] pts1 = new Point[2] { startPoint, endPoint };
            g.DrawPolygon(pen, pts1);
            pen.Dispose();
            
            g.Dispose();
            e.Graphics.DrawImageUnscaled(_zoomBackBuffer, 0, 0);
        }
        /// <summary>
        /// One buffer is shared by every window; each paint clears it before drawing, so nothing
        /// carries over from the previous window.
        /// </summary>
        private void panel_Paint(object sender, PaintEventArgs e)
        {
            // In zoom mode the windows get no overlay at all.
            if (ZoomMode)
                return;
            if (_backBuffer == null)
            {
                _backBuffer = new Bitmap(ClientSize.Width, ClientSize.Height);
            }
            Graphics g = Graphics.FromImage(_backBuffer);
            actualPanel = (Panel)sender;
            // Tag holds the slot index set in addPanel.
            int index=(int)actualPanel.Tag;

            // For windows with an image nothing is drawn: the buffer is cleared to transparent, so
            // the background image set by freeze(false) shows through.
            if (image[index] == null)
            {
                Color color = colorList[(int)colorListIndex.PANEL_FRAME];
                Color pannelNameColor = colorList[(int)colorListIndex.PANEL_NAME];
                // In fully ordered mode every window uses the selected frame and name colors, not
                // only the top one.
                if (fullyOrdered)
                {
                    color = colorList[(int)colorListIndex.SELECTED_PANEL_FRAME];
                    pannelNameColor = colorList[(int)colorListIndex.SELECTED_PANEL_NAME];
                }
                SolidBrush nameBrush = new SolidBrush(pannelNameColor);
                g.Clear(actualPanel.BackColor);

                // The hatch is used when freezeWindow has not already recolored the background,
                // that is, in every mode except ordered-without-fullyOrdered.
                if (isFreezed[index] && (fullyOrdered || !ordered))
                {
                    using (var brush = new System.Drawing.Drawing2D.HatchBrush(
                    System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal,
                    colorList[(int)colorListIndex.PANEL_FRAME],
                    actualPanel.BackColor))
                    {
                        g.FillRectangle(brush, rect: new Rectangle(1, 1, actualPanel.Size.Width-2, actualPanel.Size.Height-2));
                    }
                }
                // The grid is drawn only for windows zoomed past level 1 and only in single-window
                // zoom mode.
                if (SingleWindowZoomMode && zoomLevel[index] > 1)
                {
                    List<PointF[]> lines = new List<PointF[]>();
                    // GetZoomGridCoordinates replaces the list through the ref parameter; if it
                    // returns false the empty list here draws nothing.
                    GetZoomGridCoordinates(actualPanel.Size, zoomLevel[index], ref lines);
                    for (int i = 0; i < lines.Count; i++)
                    {
                        g.DrawLine(System.Drawing.Pens.Silver, lines[i][0], lines[i][1]);
                    }
                }
                using (Font font = new Font("Tahoma", 15, FontStyle.Bold))
                    g.DrawString(actualPanel.Name, font, nameBrush, new PointF(5f, 5f));
                nameBrush.Dispose();

                // One-pixel frame inset by one pixel, drawn as a closed path back to the first
                // corner.
                Pen pen = new Pen(color, 1f);
                System.Drawing.PointF[] drawPoints = new System.Drawing.PointF[]{
                new System.Drawing.PointF(1f, 1f),
                new System.Drawing.PointF(actualPanel.Size.Width -2 , 1f),
                new System.Drawing.PointF(actualPanel.Size.Width -2 , actualPanel.Size.Height -2),
                new System.Drawing.PointF(1f, actualPanel.Size.Height -2),
                new System.Drawing.PointF(1f, 1f)                
                };
                g.DrawLines(pen, drawPoints);
                pen.Dispose();
                // Each grip icon appears only where panel_MouseDown also accepts a grip: the
                // corner, the middle of the right edge and the middle of the bottom edge. Inside
                // this block the local named image hides the image field, and each picture is
                // disposed right after it is drawn.
                if (resizable)
                {
                    Image image = global::WindowManager.Properties.Resources.reziseIcon;
                    if (resizableH[index] && resizableW[index])
                        g.DrawImage(image, actualPanel.Size.Width - image.Width - 5, actualPanel.Size.Height - image.Height - 5, image.Width, image.Height);
                    image.Dispose();
                    image = global::WindowManager.Properties.Resources.reziseIconH;
                    if (resizableW[index])
                        g.DrawImage(image, actualPanel.Size.Width - image.Width - 3, actualPanel.Size.Height / 2 - image.Height / 2, image.Width, image.Height);
                    image.Dispose();
                    image = global::WindowManager.Properties.Resources.reziseIconV;
                    if (resizableH[index])
                        g.DrawImage(image, actualPanel.Size.Width / 2 - image.Width / 2, actualPanel.Size.Height - image.Height - 3, image.Width, image.Height);
                    image.Dispose();
                }
            }
            else
                g.Clear(Color.Transparent);
            g.Dispose();
            e.Graphics.DrawImageUnscaled(_backBuffer, 0, 0);
        }
        /**
         * Show 4 windows in uad mode.
         */
        public void quad()
        {
            // splitWindows shows every window again, so windows past the fourth are hidden
            // afterwards.
            this.showAllPanels();
            this.splitWindows(4);
            for (int index = 4; index < panelCount; index++)
            {
                panels[index].Visible = false;
            }

            // SettingsChanged is raised once for each of the four windows, with actualPanelIndex
            // briefly set to that window, so a handler reading getPanelIndex sees 0, 1, 2, 3 in
            // turn. The earlier selection is then restored before ChannelChanged is raised.
            int oldIndex = actualPanelIndex;
            for (int i = 0; i < 4; i++)
            {
                actualPanelIndex = i;
                // Call settings Changed
                SettingsChanged?.Invoke();
            }
            actualPanelIndex = oldIndex;
            // Call Channel Changed
			ChannelChanged?.Invoke();
        }

        /// <summary>
        /// Layout 2 fills the control with window 0 and lays window 1, at quarter size, over its
        /// bottom-right quarter. Needs at least two windows.
        /// </summary>
        public void split()
        {
            this.showAllPanels();
            this.splitWindows(2);
            for (int index = 2; index < panelCount; index++)
            {
                panels[index].Visible = false;
            }

            int oldIndex = actualPanelIndex;
            for (int i = 0; i < 2; i++)
            {
                actualPanelIndex = i;
                // Call settings Changed
                SettingsChanged?.Invoke();
            }
            actualPanelIndex = oldIndex;
            // Call Channel Changed
            ChannelChanged?.Invoke();
        }
        /// <summary>
        /// Layout 8 puts windows 0 and 1 side by side, each half the width at full height; all
        /// others are hidden.
        /// </summary>
        public void splitEqually()
        {
            this.showAllPanels();
            this.splitWindows(8);
            for (int index = 2; index < panelCount; index++)
            {
                panels[index].Visible = false;
            }

            int oldIndex = actualPanelIndex;
            for (int i = 0; i < 2; i++)
            {
                actualPanelIndex = i;
                // Call settings Changed
                SettingsChanged?.Invoke();
            }
            actualPanelIndex = oldIndex;
            // Call Channel Changed
            ChannelChanged?.Invoke();
        }

        /**
        * Show 2 windows.
        */
        public void picturePlusPicture()
        {

            this.showAllPanels();
            this.splitWindows(7);
            for (int index = 2; index < panelCount; index++)
            {
                panels[index].Visible = false;
            }
            int oldIndex = actualPanelIndex;
            for (int i = 0; i < 2; i++)
            {
                actualPanelIndex = i;
                // Call settings Changed
                SettingsChanged?.Invoke();
            }
            actualPanelIndex = oldIndex;
            // Call Channel Changed
            ChannelChanged?.Invoke();
        }

        /**
        * Show 6 windows.
        */
        public void six()
        {
            this.showAllPanels();
            this.splitWindows(6);
            int oldIndex = actualPanelIndex;
            for (int i = 0; i < 6; i++)
            {
                actualPanelIndex = i;
                // Call settings Changed
                SettingsChanged?.Invoke();
            }
            actualPanelIndex = oldIndex;
            // Call Channel Changed
            ChannelChanged?.Invoke();
        }

        /**
         * Show 1 windows in full mode.
         */
        public void full()
        {
            this.showPanel(true, this.actualPanelIndex);
            setWindowLocation(actualPanelIndex, 0, 0);
            // setWindowSize returns false when the conversion throws, for example on a zero-size
            // control; no event is raised then.
            if (!setWindowSize(actualPanelIndex, this.outputSize.Width, outputSize.Height))
                return;
            // Call settings Changed
            SettingsChanged?.Invoke();
        }

        /// <summary>
        /// A double-click toggles between a maximized window and the quad layout.
        /// </summary>
        private void panel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (!maximizable)
                return;
            if (!this.freezed && !this.ZoomMode)
            {
                this.actualPanel = (Panel)sender;
                if (this.getActualPanel() != this.actualPanelIndex)
                {
                    this.actualPanelIndex = this.getActualPanel();
                    // Call Channel Changed
                    if (this.ChannelChanged != null)
                    {
                        this.ChannelChanged();
                    }
                }
                // The window counts as maximized only when its converted size equals outputSize
                // exactly, e.g. a 640x360 window in a 640x360 control with a 1280x720 output. In
                // fully ordered mode the code always maximizes.
                if (!fullyOrdered && this.outputSize.Equals(this.getWindowsSize(actualPanelIndex)))
                {
                    //Show 4 windows if the actualPanel size is equal to system size
                    quad();
                }
                else
                {
                    //Show entire window 
                    full();
                }
            }
        }

        /// <summary>
        /// Closes the zoom only when the click falls in the bottom-right 30x30 corner, where
        /// zoomPanel_Paint draws the cross.
        /// </summary>
        private void zoomPanel_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            actualPanel = (Panel)sender;
            if (e.Location.X > actualPanel.Width - 30)
            {
                if (e.Location.Y > actualPanel.Height - 30)
                {
                    ShowZoomPanel(false);
                }
            }
        }
        /// <summary>
        /// Same corner test as the zoom rectangle, but this also hides the enlarged view first and
        /// raises ZoomChanged.
        /// </summary>
        private void enlargedZoomPanel_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            actualPanel = (Panel)sender;
            if (e.Location.X > actualPanel.Width - 30)
            {
                if (e.Location.Y > actualPanel.Height - 30)
                {
                    enlargedZoomPanel.Hide();
                    ShowZoomPanel(false);
                    ZoomChanged?.Invoke();
                }
            }
        }
        /// <summary>
        /// Reports the enlarged view, not the zoom rectangle, so it is false while only the
        /// rectangle is shown. Needs addZoomPanel to have run.
        /// </summary>
        public bool IsZoomed()
        {
            return enlargedZoomPanel.Visible;
        }
        /// <summary>
        /// Converts the zoom rectangle's pixel position into output coordinates. Example: control
        /// 640x360, output 1280x720, rectangle at (160,90) gives (320,180).
        /// </summary>
        public Point GetZoomLocation()
        {
            try
            {
                System.Drawing.Size size = new System.Drawing.Size(this.Width, this.Height);
                System.Drawing.Point position = this.zoomPanel.Location;
                // Define scale    
                decimal widthscale = this.outputSize.Width / (decimal)size.Width;
                decimal heightscale = this.outputSize.Height / (decimal)size.Height;
                // Round values, and apply common scale
                return new Point((int)System.Math.Round(position.X * widthscale), (int)System.Math.Round(position.Y * heightscale));
            }
            catch(Exception exception)
            {
                // Also reached when the control has zero width or height, since decimal division
                // by zero throws, or when addZoomPanel has not run.
                return new Point(0,0);
            }
        }
        /// <summary>
        /// Inverse of GetZoomLocation: with the same sizes, (320,180) puts the rectangle at
        /// (160,90). The result is not clamped to the control.
        /// </summary>
        public void SetZoomLocation(int X, int Y)
        {
            try
            {
                System.Drawing.Size size = new System.Drawing.Size(this.Width, this.Height);
                // Define scale
                decimal widthscale = this.outputSize.Width / (decimal)size.Width;
                decimal heightscale = this.outputSize.Height / (decimal)size.Height;
                int widthValue = (int)System.Math.Round(X / widthscale, 0);
                int heightValue = (int)System.Math.Round(Y / heightscale, 0);
                // Apply new size and location
                zoomPanel.Location = new Point(widthValue, heightValue);
            }
            catch (Exception exception)
            {
                return;
            }
        }
        /// <summary>
        /// Closes only the enlarged view; the zoom rectangle and ZoomMode remain.
        /// </summary>
        private void enlargedZoomPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            enlargedZoomPanel.Hide();
            ZoomChanged?.Invoke();
        }
        /// <summary>
        /// sender is the zoom rectangle here, or the value given by ShowEnlargedZoomPanel.
        /// Invalidate makes enlargedZoomPanel_Paint redraw from the current window and rectangle
        /// positions.
        /// </summary>
        private void zoomPanel_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            actualPanel = (Panel)sender;
            enlargedZoomPanel.BringToFront();
            enlargedZoomPanel.Show();
            enlargedZoomPanel.Invalidate();
            ZoomChanged?.Invoke();
        }
        private void zoomPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Anchor for zoomPanel_MouseMove, which moves the rectangle by the offset from
                // this point.
                this.PanelMouseDownLocation = e.Location;
                this.PanelLocationAtMouseDown = actualPanel.Location;
            }
        }
        private void enlargedZoomPanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Anchor for enlargedZoomPanel_MouseUp, which pans the zoom rectangle by the drag
                // distance.
                this.PanelMouseDownLocation = e.Location;
                this.PanelLocationAtMouseDown = actualPanel.Location;
            }
        }

        /// <summary>
        /// Selects the clicked window, decides whether the press starts a resize or a move, and
        /// records the drag anchor.
        /// </summary>
        private void panel_MouseDown(object sender, MouseEventArgs e)
        {
            if (!this.freezed && !this.ZoomMode)
            {
                this.actualPanel = (Panel)sender;
                if (this.getActualPanel() != this.actualPanelIndex )
                {
                    // Before the first selection actualPanelIndex is -1, so it is moved to 0
                    // first; that keeps the Invalidate of the previous window below in range.
                    if (actualPanelIndex < 0 || actualPanelIndex >= panelCount)
                        actualPanelIndex = 0;

                    int oldPanel = actualPanelIndex;
                    this.actualPanelIndex = this.getActualPanel();
                    //repaint the selected window
                    panels[oldPanel].Invalidate();
                    // Call Channel Changed
                    if (this.ChannelChanged != null)
                    {
                        this.ChannelChanged();
                    }
                }
                if (e.Button == MouseButtons.Left)
                {
                    if (resizable)
                    {
                        // The corner zone is the bottom-right 20x20 area and is tested first,
                        // because on small windows it overlaps both edge zones. Example for a
                        // 200x100 window: (190,95) is the corner, (190,60) the right edge (between
                        // 30 and 70), and (100,95) the bottom edge (between 80 and 120).
                        if (e.Location.X > actualPanel.Width - 20 && e.Location.Y > actualPanel.Height - 20 && resizableW[actualPanelIndex] && resizableH[actualPanelIndex])
                        {
                            resize = true;
                            resizeW = false;
                            resizeH = false;
                        }
                        else if (e.Location.X > actualPanel.Width - 20 && e.Location.Y > actualPanel.Height / 2 - 20 && e.Location.Y < actualPanel.Height / 2 + 20 && resizableW[actualPanelIndex])
                        {
                            resizeW = true;
                            resize = false;
                            resizeH = false;
                        }
                        else if (e.Location.X > actualPanel.Width / 2 - 20 && e.Location.X < actualPanel.Width / 2 + 20 && e.Location.Y > actualPanel.Height - 20 && resizableH[actualPanelIndex])
                        {
                            resizeH = true;
                            resize = false;
                            resizeW = false;
                        }
                        else
                        {
                            resize = false;
                            resizeW = false;
                            resizeH = false;
                        }
                    }
                    // Raising the window now means it is already topmost when the drag starts.
                    if (ordered)
                    {
                        OrderPanels(actualPanelIndex);
                    }
                    // Anchor in panel coordinates; panel_MouseMove compares later positions with
                    // it to move the window.
                    PanelMouseDownLocation = e.Location;
                    PanelLocationAtMouseDown = actualPanel.Location;
                }
            }
        }
        private void zoomPanel_MouseMove(object sender, MouseEventArgs e)
        {
            // Sets the move cursor on every move, so it shows as soon as the pointer enters the
            // rectangle.
            actualPanel = (Panel)sender;
            actualPanel.Cursor = Cursors.SizeAll;
            if (e.Button == MouseButtons.Left)
            {
                int postLeft = actualPanel.Left;
                int postTop = actualPanel.Top;
                actualPanel.Cursor = Cursors.SizeAll;
                // e is relative to the rectangle, which moves with the mouse, so adding the offset
                // from the anchor keeps the grab point under the pointer.
                int x = actualPanel.Left + (e.X - PanelMouseDownLocation.X);
                int y = actualPanel.Top + (e.Y - PanelMouseDownLocation.Y);
                // Clamp against the right edge first, then against the left with Math.Max.
                // Example: control width 470, rectangle width 235, Left 200, anchor x 10, e.X 60
                // gives x 250; 250+235 exceeds 470, so x becomes 235.
                if (x + actualPanel.Width > this.Width)
                    x = this.Width - actualPanel.Width;
                // If the rectangle already sits left of the control, it is only pulled back to 0
                // and not moved.
                if (actualPanel.Left < 0)
                    actualPanel.Left = Math.Max(postLeft, 0);
                else
                    actualPanel.Left = Math.Max(x, 0);

                // Same clamping vertically against the control's height and top.
                if (y + actualPanel.Height > this.Height)
                    y = this.Height - actualPanel.Height;
                if (actualPanel.Top < 0)
                    actualPanel.Top = Math.Max(postTop, 0);
                else
                    actualPanel.Top = Math.Max(y, 0);

                locationChanged[actualPanelIndex] = true;
            }
           
        }
        private void enlargedZoomPanel_MouseMove(object sender, MouseEventArgs e)
        {
            actualPanel = (Panel)sender;
            actualPanel.Cursor = Cursors.SizeAll;
        }
        private void panel_MouseMove(object sender, MouseEventArgs e)
        {
            // index comes from the Tag of the window under the pointer, while the change flags
            // below use actualPanelIndex, the window selected on mouse-down.
            actualPanel = (Panel)sender;
            int index = (int)actualPanel.Tag;
            if (!this.freezed && !this.ZoomMode)
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (resize || resizeH || resizeW)
                    {
                        int width = actualPanel.Width;
                        int height = actualPanel.Height;
                        // The new edge is set 10 pixels past the pointer, so the pointer stays
                        // inside the 20-pixel grip zone and the hover test below keeps choosing
                        // the same grip. The edge grips keep the other dimension unchanged.
                        int x = e.X + 10;
                        if (this.resizeH)
                            x = width;

                        int y = e.Y + 10;
                        if (this.resizeW)
                            y = height;

                        // The window cannot grow past the control's right or bottom edge. Example:
                        // Left 300 in a 470-wide control with e.X 200 gives x 210, and 510 exceeds
                        // 470, so the width becomes 170. The panel's MinimumSize and MaximumSize,
                        // set through setMinResizable and setMaxResizableH, also bound the result.
                        if (actualPanel.Left + x > this.Width)
                            actualPanel.Width = this.Width - actualPanel.Left;
                        else
                            actualPanel.Width = x;

                        if (actualPanel.Top + y > this.Height)
                            actualPanel.Height = this.Height - actualPanel.Top;
                        else
                            actualPanel.Height = y;

                        actualPanel.Cursor = Cursors.SizeNWSE;
                        if (this.resizeH)
                            actualPanel.Cursor = Cursors.SizeNS;
                        if (this.resizeW)
                            actualPanel.Cursor = Cursors.SizeWE;
                        // Marks the cached output size stale so the next getWindowsSize recomputes
                        // it.
                        sizeChanged[actualPanelIndex] = true;
                    }
                    else //is moving the panel
                    {
                        //moving
                        if (movable[index])
                        {
                            int postLeft = actualPanel.Left;
                            int postTop = actualPanel.Top;
                            actualPanel.Cursor = Cursors.SizeAll;
                            // Same anchor-offset move and clamping as the zoom rectangle, applied
                            // only to windows that allow moving.
                            int x = actualPanel.Left + (e.X - PanelMouseDownLocation.X);
                            int y = actualPanel.Top + (e.Y - PanelMouseDownLocation.Y);
                            if (x + actualPanel.Width > this.Width)
                                x = this.Width - actualPanel.Width;
                            if (actualPanel.Left < 0)
                                actualPanel.Left = Math.Max(postLeft, 0);
                            else
                                actualPanel.Left = Math.Max(x, 0);

                            if (y + actualPanel.Height > this.Height)
                                y = this.Height - actualPanel.Height;
                            if (actualPanel.Top < 0)
                                actualPanel.Top = Math.Max(postTop, 0);
                            else
                                actualPanel.Top = Math.Max(y, 0);

                            // Marks the cached output location stale for getWindowsLocation.
                            locationChanged[actualPanelIndex] = true;
                        }
                    }

                }
                // Runs on every move, with or without a button, so the cursor shape shows which
                // grip a press would pick. The same zones as in panel_MouseDown are tested, in the
                // same order.
                if (resizable)
                {
                    if (e.Location.X > actualPanel.Width - 20 && e.Location.Y > actualPanel.Height - 20 && resizableH[index] && resizableW[index])
                    {
                        actualPanel.Cursor = Cursors.SizeNWSE;
                        resize = true;
                    }
                    else if (e.Location.X > actualPanel.Width - 20 && e.Location.Y > actualPanel.Height / 2 - 20 && e.Location.Y < actualPanel.Height / 2 + 20 && resizableW[index])
                    {
                        actualPanel.Cursor = Cursors.SizeWE;
                        resize = false;
                        resizeH = false;
                        resizeW = true;
                    }
                    else if (e.Location.X > actualPanel.Width / 2 - 20 && e.Location.X < actualPanel.Width / 2 + 20 && e.Location.Y > actualPanel.Height - 20 && resizableH[index])
                    {
                        actualPanel.Cursor = Cursors.SizeNS;
                        resize = false;
                        resizeH = true;
                        resizeW = false;
                    }
                    else if (movable[index])
                    {
                        actualPanel.Cursor = Cursors.SizeAll;
                        resize = false;
                        resizeH = false;
                        resizeW = false;
                    }
                }
                else if (movable[index])
                {

                    actualPanel.Cursor = Cursors.SizeAll;
                    resize = false;
                    resizeH = false;
                    resizeW = false;
                }
                // Update forces the repaint now rather than later, so the grip icons follow the
                // edges during a drag.
                actualPanel.Invalidate();
                actualPanel.Update();
            }
            else
            {
                // Frozen or zoom mode: the wait cursor signals that windows cannot be changed.
                actualPanel.Cursor = Cursors.WaitCursor;
            }
        }
        private void zoomPanel_MouseUp(object sender, MouseEventArgs e)
        {
           
        }
        private void enlargedZoomPanel_MouseUp(object sender, MouseEventArgs e)
        {
            // The view shows the region at twice its size, so the zoom rectangle moves by half the
            // drag distance, against the drag direction. Example: down at (400,300) and up at
            // (300,260) moves the rectangle 50 right and 20 down. Integer division drops odd
            // remainders, and the new position is not clamped.
            if (e.Button == MouseButtons.Left)
            {
                int x = (PanelMouseDownLocation.X - e.X) / 2;
                int y = (PanelMouseDownLocation.Y - e.Y) / 2;
                zoomPanel.Left = zoomPanel.Left+x;
                zoomPanel.Top = zoomPanel.Top + y;
            }
            // Raised on every button release in the view, even when nothing moved.
            if(ZoomChanged != null)
            {
                ZoomChanged();
            }
        }

        private void panel_MouseUp(object sender, MouseEventArgs e)
        {
			
			// Clearing the grip flags ends any resize, even one that began while input was
			// blocked.
			resizeW = false;
			resizeH = false;
			resize = false;
			// Raised after every release over a window, including plain clicks, so the host can
			// read the new size and location.
			if (!this.freezed && !this.ZoomMode){
				if(SettingsChanged != null)
				{
					SettingsChanged();
				}
			}
        }

        /**
         * Get the index of the actual window or panel ( the selected or touched )
        */
        public int getPanelIndex()
        {
            // Returns -1 until a window has been selected.
            return this.actualPanelIndex;
        }
        /**
         * Set the actual panel ( the selected or touched )
        */
        public void setPanelIndex(int index)
        {
            // Invalid indices are ignored. A valid change raises no ChannelChanged and requests no
            // repaint.
            if (index < 0 || index >= this.panelCount)
                return;
            actualPanelIndex = index;
            if (ordered)
            {
                OrderPanels(actualPanelIndex);
            }

        }

        public void setActivePanelIndex(int index)
        {
            // The previous window goes back to PANEL, not to any color it had before, and the new
            // one gets SELECTED_PANEL. An out-of-range index such as -1 is still stored, which
            // removes the highlight.
            int oldOne = this.activePanelIndex;
            activePanelIndex = index;
            if (oldOne >= 0 && oldOne < panelCount)
            {
                panels[oldOne].BackColor = this.colorList[(int)colorListIndex.PANEL];
                panels[oldOne].Invalidate();
            }
            if (activePanelIndex >= 0 && activePanelIndex < panelCount)
            {
                panels[activePanelIndex].BackColor = this.colorList[(int)colorListIndex.SELECTED_PANEL];
                panels[activePanelIndex].Invalidate();
            }
        }
        public int getActivePanelIndex()
        {
            return activePanelIndex;
        }
        private int getActualPanel()
        {
            // Linear search by reference. When actualPanel is not a window, for example after a
            // zoom view painted, the result is panelCount, which matches no real window.
            int i = 0;
            for (i = 0; i < this.panelCount; i++)
            {
                if (actualPanel == this.panels[i])
                    break;
            }
            return i;
        }
        /**
         * Show label text with default colors.
         */
        public void setTitle(String title)
        {
            // An empty or null title hides the status strip; any other text shows it above the
            // other controls.
            if (string.IsNullOrEmpty(title))
            {
                pn_loading.Hide();
            }
            else
            {
                this.label1.Text = title;
                pn_loading.Show();
                pn_loading.BringToFront();
            }
        }
        /**
         * Freeze or unfreeze the control.
         */
        public void freeze(bool f, String title)
        {
            // The label text is set and the strip raised even when there are no windows, but the
            // timer and strip visibility only change inside the loop, so with zero windows they
            // stay as they were.
            this.freezed = f;
            this.pn_loading.BringToFront();
            this.label1.Text = title;
            // Resetting the counter makes the first timer tick show TimeOutFirstText.
            this.timeOutTimes = 0;
            for (int i = 0; i < this.panelCount; i++){
                if (f)
                {
                    // The timer's 20000 ms interval means the first message appears 20 seconds
                    // after freezing; Start is repeated for each window, which is harmless for a
                    // running timer.
                    this.timeOutTimer.Start();
                    this.pn_loading.Show();
                    this.panels[i].BackColor = this.colorList[(int)colorListIndex.FREEZE_BACKGROUND];
                }
                else
                {
                    timeOutTimer.Stop();
                    this.pn_loading.Hide();
                    // Unfreezing gives every window either its image as a stretched background or
                    // the plain PANEL color; colors given at addPanel or by setActivePanelIndex
                    // are not restored.
                    if (image[i] != null)
                    {
                        this.panels[i].BackColor = Color.White;
                        this.panels[i].BackgroundImage = image[i];
                        this.panels[i].BackgroundImageLayout = ImageLayout.Stretch;
                    }
                    else
                        this.panels[i].BackColor = this.colorList[(int)colorListIndex.PANEL];
                }
            }
        }
        /**
         * Set the general size of the canvas: X(width) and Y(height).
         */
        public void setOutputSize(int width, int height)
        {
            // Changes the scale used by every later conversion; windows keep their pixel geometry.
            this.outputSize = new System.Drawing.Size(width, height);
        }

        public void setMaxResizableH(int index ,float max)
        {
            // The limit is fixed when the call is made: 0.5 on a 470-wide control allows up to 235
            // pixels of width, at most the control's height, and a later control resize does not
            // update it.
            resizableHMaxSize[index] = max;
            // Set new area of current panel
            this.panels[index].MaximumSize = new Size((int)(this.Width * resizableHMaxSize[index]), this.Height);
        }

        public void setMinResizable(int index ,float min)
        {
            // Example: 0.1 on a 470x450 control sets a minimum of 47x45 pixels.
            resizableMinSize[index] = min;
            // Set new area of current panel
            this.panels[index].MinimumSize = new Size((int)(this.Width * resizableMinSize[index]), (int)(this.Height * resizableMinSize[index]));
        }

        /**
         * Return the general size of the canvas.
         */
        public System.Drawing.Size getOutputSize()
        {
            return outputSize;
        }
        /**
         * Sets or change the size of window; false when it cannot be applied.
         */
        public bool setWindowSize(int index, int width, int height)
        {
            try
            {
                System.Drawing.Size size = new System.Drawing.Size(this.Width, this.Height);
                // Define scale
                decimal widthscale = this.outputSize.Width / (decimal)size.Width;
                decimal heightscale = this.outputSize.Height / (decimal)size.Height;
                // Round values, and apply common scale
                int widthValue = (int)System.Math.Round(width / widthscale, 0);
                int heightValue = (int)System.Math.Round(height / heightscale, 0);
                // Apply new size
                this.panels[index].Size = new System.Drawing.Size(widthValue, heightValue);
                sizeChanged[index] = true;
                if (actualPanel != null)
                {
                    // Only the ordered modes repaint at once, and they repaint actualPanel, which
                    // need not be the resized window.
                    if (this.fullyOrdered || this.ordered)
                    {
                        actualPanel.Invalidate();
                        actualPanel.Update();
                    }
                }
                return true;
            }
            catch(Exception exception)
            {
                return false;
            }
        }

        /**
         * Sets or change the size of window.
         */
        public void resizeWindowSize(int index, decimal width_enlarge, decimal height_enlarge)
        {
            int widthValue = 10, heightValue = 10;
            int X = 10, Y = 10;
            // Get size and location
            System.Drawing.Size size = this.panels[index].Size;
            System.Drawing.Point location = this.panels[index].Location;
            // Offset
            widthValue = (int)System.Math.Round(size.Width * width_enlarge, 0);
            heightValue = (int)System.Math.Round((this.panels[index].Size.Height) * height_enlarge, 0);
            X = (int)System.Math.Round(location.X * width_enlarge, 0);
            Y = (int)System.Math.Round((this.panels[index].Location.Y) * height_enlarge, 0);
            // Apply location
            this.panels[index].Location = new System.Drawing.Point(X, Y);
            // Apply new size
            this.panels[index].Size = new System.Drawing.Size(widthValue, heightValue);

            // Only actualPanel is repainted at once; the other windows repaint through the normal
            // resize path.
            if (actualPanel != null)
            {
                actualPanel.Invalidate();
                actualPanel.Update();
            }
        }
        /**
         * Reorders the panels so that the selected one is on the top
         */
        public void OrderPanels(int topPanelIndex)
        {
            // Out-of-range indices leave the order and the selection unchanged.
            if (topPanelIndex < 0 || topPanelIndex >= panelCount)
            {
                return;
            }
            // Removing then adding moves the index to the end of the list, the topmost place,
            // without duplicating it.
            panelsOrder.Remove(topPanelIndex);
            panelsOrder.Add(topPanelIndex);
            if (fullyOrdered)
                this.rearrangePanelsInOrder();
            else
            {
                //Just change the topmost z order, no need to rearrange all panels
                for (int i = panelCount - 1; i >= 0; i--)
                {
                    panels[i].BringToFront();
                }
                panels[topPanelIndex].BringToFront();
            }
            // The raised window also becomes the selection.
            actualPanelIndex = topPanelIndex;
        }
        public void OrderPanels(List<int> orderedPanelIndex)
        {
            // The list must hold at least panelCount valid window indices, since
            // rearrangePanelsInOrder reads entries 0 to panelCount-1; the last entry becomes
            // topmost and selected.
            panelsOrder.Clear();
            panelsOrder.AddRange(orderedPanelIndex);
            this.rearrangePanelsInOrder();
        }
        /**
         * Rearrange all controls according to this.panelsOrder list
         */
        private void rearrangePanelsInOrder()
        {
            // The Controls changes are wrapped between SuspendDrawing calls with true and then
            // false.
            KMain.KControls.GraphicsUtils.SuspendDrawing(this, true);
            for (int i = 0; i < panelCount; i++)
                this.Controls.Remove(panels[i]);
            // Controls.Add appends, and a later entry in the Controls collection sits further
            // back, so adding from the last list entry down leaves the list's last index frontmost
            // among windows. Controls added earlier, such as the status strip and zoom views, stay
            // in front of all windows here.
            for (int i = (panelCount - 1); i >= 0; i--)
            {
                this.Controls.Add(panels[panelsOrder[i]]);
            }
            // The topmost entry becomes the selection; an out-of-range value falls back to window
            // 0.
            actualPanelIndex = panelsOrder[panelCount - 1];
			if(actualPanelIndex<0 || actualPanelIndex>=panelCount)
				actualPanelIndex=0;
            // "Repaint" all panels, then the rearange is visually noticeable
            this.Invalidate();
            KMain.KControls.GraphicsUtils.SuspendDrawing(this, false);
        }
        /**
         * Insert images for backgrounds.
         */
        public void setImage(int index, Image image)
        {
            // Takes effect on the next freeze(false) and on the next paint, where a non-null image
            // stops the name, frame and grips from being drawn; passing null brings them back.
            this.image[index] = image;
        }
        /**
         * Shows or hides a window.
         */
        public void setPanelVisible(int index, bool visible)
        {
            // Only the upper bound is checked, so the index must not be negative.
            if (index < this.panelCount)
            {
                panels[index].Visible = visible;
            }
        }
        /**
         * Sets or clears the blank state of a window.
         */
        public void setPanelBlank(int index, bool blank)
        {
            if (index < this.panelCount)
            {
				// Blanking uses BLANK_BACKGROUND; clearing restores SELECTED_PANEL for the
				// highlighted window and PANEL for the others.
				if(blank)
					panels[index].BackColor = this.colorList[(int)colorListIndex.BLANK_BACKGROUND];
                else if (activePanelIndex == index)
                    panels[index].BackColor = this.colorList[(int)colorListIndex.SELECTED_PANEL];
                else
                    panels[index].BackColor = this.colorList[(int)colorListIndex.PANEL];
                panels[index].Invalidate();
            }
        }
        /**
         * Returns the current size of the window.
         */
        public System.Drawing.Size getWindowsSize(int index)
        {
            // Returns the window's size in output coordinates. Example: control 640x360, output
            // 1280x720 and a 320x180 window give 640x360. Slots beyond panelCount, and any
            // exception such as a zero-size control, give 0x0.
            try
            {
                if (index < this.panelCount)
                {
                    if (sizeChanged[index])
                    {
                        System.Drawing.Size size = new System.Drawing.Size(this.Width, this.Height);
                        System.Drawing.Size pSize = new System.Drawing.Size(panels[index].Width, panels[index].Height);
                        // Define scale    
                        decimal widthscale = this.outputSize.Width / (decimal)size.Width;
                        decimal heightscale = this.outputSize.Height / (decimal)size.Height;
                        // Round values, and apply common scale
                        realSize[index] = new System.Drawing.Size((int)System.Math.Round(pSize.Width * widthscale), (int)System.Math.Round(pSize.Height * heightscale));
                    }
                    return realSize[index];
                }
                else
                {
                    return new System.Drawing.Size(0, 0);
                }
            }
            catch (Exception exception)
            {
                return new System.Drawing.Size(0, 0);
            }
        }
        /**
         * Returns the current size of the window.
         */
        public System.Drawing.Size getWindowsSize(Panel panel)
        {
            try
            {
                System.Drawing.Size size = new System.Drawing.Size(this.Width, this.Height);
                System.Drawing.Size pSize = new System.Drawing.Size(panel.Width, panel.Height);
                // Define scale    
                decimal widthscale = this.outputSize.Width / (decimal)size.Width;
                decimal heightscale = this.outputSize.Height / (decimal)size.Height;
                // Round values, and apply common scale
                return new System.Drawing.Size((int)System.Math.Round(pSize.Width * widthscale), (int)System.Math.Round(pSize.Height * heightscale));
            }
            catch (Exception exception)
            {
                return new System.Drawing.Size(0, 0);
            }
        }
        /**
         * Sets or chage the location of the selected window.
         */
        public void setWindowLocation(int index, int X, int Y)
        {
            try
            {
                System.Drawing.Size size = new System.Drawing.Size(this.Width, this.Height);
                // Define scale
                decimal widthscale = this.outputSize.Width / (decimal)size.Width;
                decimal heightscale = this.outputSize.Height / (decimal)size.Height;
                int widthValue = (int)System.Math.Round(X / widthscale, 0);
                int heightValue = (int)System.Math.Round(Y / heightscale, 0);
                // Apply new size and location
                this.panels[index].Location = new System.Drawing.Point(widthValue, heightValue);
                locationChanged[index] = true;
            }
            catch (Exception exception)
            {
                return;
            }
        }
        /**
         * Return the location of one window.
         */
        public System.Drawing.Point getWindowsLocation(int index)
        {
            try
            {
                // Same test as index < panelCount; a negative index throws when the flag array is
                // read, and the catch turns that into (0,0).
                if ((index + 1) <= this.panelCount)
                {
                    // Recalculate point if necesary
                    if (locationChanged[index])
                    {
                        System.Drawing.Size size = new System.Drawing.Size(this.Width, this.Height);
                        System.Drawing.Point pPoint = new System.Drawing.Point(panels[index].Location.X, panels[index].Location.Y);
                        // Define scale    
                        decimal widthscale = this.outputSize.Width / (decimal)size.Width;
                        decimal heightscale = this.outputSize.Height / (decimal)size.Height;
                        // Round values, and apply common scale
                        System.Drawing.Point newPoint = new System.Drawing.Point((int)System.Math.Round(pPoint.X * widthscale), (int)System.Math.Round(pPoint.Y * heightscale));

                        // Set new point
                        realLocation[index] = newPoint;
                    }
                    return realLocation[index];
                }
                else
                {
                    return new System.Drawing.Point(0, 0);
                }
            }
            catch (Exception exception)
            {
                return new System.Drawing.Point(0, 0);
            }
        }
        /**
         * Show the windows selected
         */
        public void showPanel(bool hideOthers, int panelIndex)
        {

            // With hideOthers every other window is hidden; the chosen index is not range-checked.
            if (hideOthers)
            {
                for (int i = 0; i < this.panelCount; i++)
                {
                    if (i != panelIndex)
                    {
                        this.panels[i].Hide();
                    }
                }
            }
            this.panels[panelIndex].Show();
        }
        /**
         * Show all windows
         */
        public void showAllPanels()
        {
            for (int i = 0; i < this.panelCount; i++)
            {
                this.panels[i].Show();
            }
        }
        /**
         * Split the windows according to the issues.
         */
        public void splitWindows(int layout)
        {
            for (int i = 1; i < panelCount; i++)
            {
                if (layout == 1)
                    panels[i].Hide();
                else
                    panels[i].Show();
            }
            // Each case writes to fixed slots, so it needs that many added windows, otherwise the
            // null slot throws.
            switch (layout)
            {
                case 1://Full
                    panels[0].Size = new System.Drawing.Size(this.Width, this.Height);
                    panels[0].Location = new System.Drawing.Point(0, 0);
                    break;
                case 2://Split
                    panels[0].Size = new System.Drawing.Size(this.Width, this.Height);
                    panels[0].Location = new System.Drawing.Point(0, 0);
                    panels[1].Size = new System.Drawing.Size(this.Width / 2, this.Height / 2);
                    panels[1].Location = new System.Drawing.Point(this.Width / 2, this.Height / 2);
                    break;
                case 3:// Picture+2
                    panels[0].Size = new System.Drawing.Size(this.Width / 2, this.Height);
                    panels[0].Location = new System.Drawing.Point(0, 0);
                    panels[1].Size = new System.Drawing.Size(this.Width / 2, this.Height / 2);
                    panels[1].Location = new System.Drawing.Point(this.Width / 2, 0);
                    panels[2].Size = new System.Drawing.Size(this.Width / 2, this.Height / 2);
                    panels[2].Location = new System.Drawing.Point(this.Width / 2, this.Height / 2);
                    break;
                case 4://Quad
                    panels[0].Size = new System.Drawing.Size(this.Width / 2, this.Height / 2);
                    panels[0].Location = new System.Drawing.Point(0, 0);
                    panels[1].Size = new System.Drawing.Size(this.Width / 2, this.Height / 2);
                    panels[1].Location = new System.Drawing.Point(this.Width / 2, 0);
                    panels[2].Size = new System.Drawing.Size(this.Width / 2, this.Height / 2);
                    panels[2].Location = new System.Drawing.Point(0, this.Height / 2);
                    panels[3].Size = new System.Drawing.Size(this.Width / 2, this.Height / 2);
                    panels[3].Location = new System.Drawing.Point(this.Width / 2, this.Height / 2);
                    break;
                case 6://Picture+5
                    // Integer division makes the pieces differ slightly. On 470x450 the main
                    // window is 313x300 and the small ones are 156x150 at (313,0), (313,150),
                    // (0,300), (156,300) and (312,300), since the last uses 2*(W/3).
                    panels[0].Size = new System.Drawing.Size(this.Width * 2 / 3, this.Height * 2 / 3);
                    panels[0].Location = new System.Drawing.Point(0, 0);
                    panels[1].Size = new System.Drawing.Size(this.Width / 3, this.Height / 3);
                    panels[1].Location = new System.Drawing.Point(this.Width * 2 / 3, 0);
                    panels[2].Size = new System.Drawing.Size(this.Width / 3, this.Height / 3);
                    panels[2].Location = new System.Drawing.Point(this.Width * 2 / 3, this.Height / 3);
                    panels[3].Size = new System.Drawing.Size(this.Width / 3, this.Height / 3);
                    panels[3].Location = new System.Drawing.Point(0, this.Height * 2 / 3);
                    panels[4].Size = new System.Drawing.Size(this.Width / 3, this.Height / 3);
                    panels[4].Location = new System.Drawing.Point(this.Width / 3, this.Height * 2 / 3);
                    panels[5].Size = new System.Drawing.Size(this.Width / 3, this.Height / 3);
                    panels[5].Location = new System.Drawing.Point(2 * (this.Width / 3), 2 * (this.Height / 3));
                    break;
                case 7://BPP PIP
                    panels[0].Size = new System.Drawing.Size(this.Width * 3 / 4, this.Height);
                    panels[0].Location = new System.Drawing.Point(0, 0);
                    panels[1].Size = new System.Drawing.Size(this.Width / 4, this.Height / 4);
                    panels[1].Location = new System.Drawing.Point(this.Width * 3 / 4, this.Height * 3 / 8);
                    break;
                case 8://split equally 2
                    panels[0].Size = new System.Drawing.Size(this.Width / 2, this.Height);
                    panels[0].Location = new System.Drawing.Point(0, 0);
                    panels[1].Size = new System.Drawing.Size(this.Width / 2, this.Height);
                    panels[1].Location = new System.Drawing.Point(this.Width / 2, 0);
                    break;
            }
        }
        /// <summary>
        /// First tick after freezing shows the first text and bumps the counter; every later tick
        /// shows the last text until freeze(false) stops the timer.
        /// </summary>
        private void timeOutTimer_Tick(object sender, EventArgs e)
        {
            if (timeOutTimes == 0)
            {
                this.label1.Text = timeOutFirstText;
                timeOutTimes++;
            }
            else
            {
                this.label1.Text = timeOutLastText;
            }
        }

        private void WindowManager_SizeChanged(object sender, EventArgs e)
        {
            // The back buffers are sized to the old client size, so they are disposed and nulled;
            // the paint handlers then create new ones at the new size.
            _backBuffer?.Dispose();
            _zoomBackBuffer?.Dispose();
            _enlargedZoomBackBuffer?.Dispose();
            _backBuffer = null;
            _zoomBackBuffer = null;
            _enlargedZoomBackBuffer = null;
            // Get new size
            System.Drawing.Size size = new System.Drawing.Size(this.Width, this.Height);
            try
            {
                // Factors are new size over old, e.g. growing from 470 to 940 wide gives 2, and
                // resizeWindowSize applies them to every window. A zero old size makes the decimal
                // division throw, and the catch then skips scaling for that change.
                decimal widthscale = size.Width / (decimal)windowSize.Width;
                decimal heightscale = size.Height / (decimal)windowSize.Height;
                for (int i = 0; i < this.panelCount; i++)
                {
                    resizeWindowSize(i, widthscale, heightscale);
                }
                // The zoom views are resized to match the control but not moved, so the rectangle
                // keeps its pixel position.
                if(zoomPanel!=null){
                    zoomPanel.Size = new Size(this.Width/2, this.Height/2);
                    enlargedZoomPanel.Size = new Size(this.Width, this.Height);
                }
            }
            catch (Exception exception)
            {

            }
            // Set new size as old size
            windowSize = new System.Drawing.Size(this.Width, this.Height);
        }

        /// <summary>
        /// Generate zoom grid points
        /// </summary>
        private bool GetZoomGridCoordinates(Size panelSize, int zoomLevel, ref List<PointF[]> lines)
        {
            // Returns false and leaves the list unchanged when the level is 1 or lower or above
            // maxWindowZoomLevel.
            if (zoomLevel <= 1 || zoomLevel > maxWindowZoomLevel)
                return false;

            // Higher levels mean fewer divisions and so larger cells; at the top level the shorter
            // side is split in two.
            int division = maxWindowZoomLevel - zoomLevel + 2;
            // Get minimum length for grid division
            float cell = (float)Math.Min(panelSize.Width, panelSize.Height) / division;
            // Get max division number
            int grid = (int)(Math.Max(panelSize.Width, panelSize.Height) / cell);
            // In production environment we can't have big difference between vertical resolution and horizontal resolution
            int divCol = division, divRow = division;
            // The shorter side gets division cells, and the longer side gets as many of the same
            // cells as fit. Example: max 4, level 2, window 200x100 gives division 4, cell 25 and
            // grid 8, so 4 horizontal lines at y 5, 30, 55, 80 and 8 vertical lines at x 5 to 180.
            if (panelSize.Width > panelSize.Height)
                divCol = grid;
            else
                divRow = grid;
            // Generate grid
            lines = new List<PointF[]>();
            for (int i = 0; i < divRow; i++)
            {
                PointF[] points = new PointF[2];
                // Every line is offset 5 pixels from the top or left edge, and each line spans the
                // full window in the other direction.
                points[0] = new PointF(0, 5 + cell * i);
                points[1] = new PointF(panelSize.Width, 5 + cell * i);
                lines.Add(points);
            }
            for (int i = 0; i < divCol; i++)
            {
                PointF[] points = new PointF[2];
                points[0] = new PointF(5 + cell * i, 0);
                points[1] = new PointF(5 + cell * i, panelSize.Height);
                lines.Add(points);
            }
            return true;
        }

		#endregion

		#region Form
		/// <summary>
		/// Back buffers, one per kind of paint handler, created on first paint at the control's
		/// client size and released on resize.
		/// </summary>
		private System.Drawing.Bitmap _enlargedZoomBackBuffer;
        private System.Drawing.Bitmap _zoomBackBuffer;
        private System.Drawing.Bitmap _backBuffer;
        /// <summary>
        /// Container that owns the timeout timer, so disposing it also disposes the timer.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Status strip holding label1; setTitle and freeze show, hide and raise it.
        /// </summary>
        private System.Windows.Forms.Panel pn_loading;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Started by freeze(true) and stopped by freeze(false); its ticks change label1's text.
        /// </summary>
        private System.Windows.Forms.Timer timeOutTimer;
        /// <summary>
        /// Only disposing calls release the components container; base.Dispose then releases the
        /// control and its child controls.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.pn_loading = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.timeOutTimer = new System.Windows.Forms.Timer(this.components);
            this.pn_loading.SuspendLayout();
            this.SuspendLayout();
            // 
            // pn_loading
            // 
            this.pn_loading.BackColor = System.Drawing.Color.Silver;
            this.pn_loading.Controls.Add(this.label1);
            this.pn_loading.Location = new System.Drawing.Point(3, 3);
            this.pn_loading.Name = "pn_loading";
            this.pn_loading.Size = new System.Drawing.Size(257, 34);
            this.pn_loading.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(7, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Loading . . .";
            // 
            // timeOutTimer
            // 
            this.timeOutTimer.Interval = 20000;
            this.timeOutTimer.Tick += new System.EventHandler(this.timeOutTimer_Tick);
            // 
            // WindowManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(22)))), ((int)(((byte)(22)))));
            this.Controls.Add(this.pn_loading);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "WindowManager";
            this.Size = new System.Drawing.Size(470, 450);
            this.SizeChanged += new System.EventHandler(this.WindowManager_SizeChanged);
            this.pn_loading.ResumeLayout(false);
            this.pn_loading.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
		#endregion
    }
}
