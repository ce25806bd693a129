/*
 * Shows a row of draggable panels over a shared image, each with a slanted window shape and a
 * letter, and lets the user reorder them by dragging. addPanel places each panel at a fixed home
 * slot and records it in panelsOrder, which maps a slot to the window index shown there.
 * setPanelWindow scales a source-frame rectangle into a per-window rectangle, which painting turns
 * into a parallelogram. Mouse handlers drag a panel sideways; on release they pick a new position,
 * snap the panel home and rotate panelsOrder. TransparentImage must be set before panels are added
 * or painted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace WindowsManager
{
    public partial class LayerManager : UserControl
    {
        #region Fields

        private Size windowSize;
        /// <summary>
        /// Panels by creation slot. A panel's Tag holds its slot, and null entries past panelCount
        /// are skipped when painting.
        /// </summary>
        private TransparentPanel[] panels;
        /// <summary>
        /// Position-to-window map: entry i is the window index shown on slot i. It starts as the
        /// identity, and drag reorders rotate it.
        /// </summary>
        private List<int> panelsOrder;
        /// <summary>
        /// One rectangle per window, holding the size and location from setPanelWindow. It is
        /// zero-sized until then.
        /// </summary>
        private TransparentPanel[] panelsWindow;
        private int panelCount;
        /// <summary>
        /// Home location of each slot. A dragged panel returns here on release, and drop positions
        /// are compared against these X values.
        /// </summary>
        private Point[] panelsPermLocation;
        /// <summary>
        /// Point inside the panel where the left button went down, used as the drag offset.
        /// </summary>
        private Point PanelMouseDownLocation;
        private Image transparentImage;
        private int maxNumOfPanels = 10;
        private Color windowColor = Color.FromArgb(255, 22, 92, 53);
        /// <summary>
        /// Vertical shift per horizontal pixel that slants window rectangles into parallelograms; 0
        /// keeps them rectangular.
        /// </summary>
        private float tangent;
        /// <summary>
        /// Off-screen image the control is painted into, recreated when the client size changes.
        /// </summary>
        private Bitmap _backBuffer;

        #endregion

        #region Properties

        [System.ComponentModel.Description("Set the maximum number of windows for this control"), System.ComponentModel.Category("Layer Manager")]
        public int MaxNumOfPanels
        {
            get { return maxNumOfPanels; }
            set
            {
                // The arrays only grow. A smaller value keeps their length but makes addPanel
                // refuse new panels once panelCount reaches it.
                maxNumOfPanels = value;
                if (maxNumOfPanels > panels.Length)
                {
                    Array.Resize(ref panels, maxNumOfPanels);
                    Array.Resize(ref panelsWindow, maxNumOfPanels);
                    Array.Resize(ref panelsPermLocation, maxNumOfPanels);
                }
            }
        }

        [System.ComponentModel.Category("Layer Manager"), System.ComponentModel.Description("Set the transparent image for this control")]
        public Image TransparentImage
        {
            get { return transparentImage; }
            set { transparentImage = value; }
        }

        [System.ComponentModel.Description("Set the color of the window for this control"), System.ComponentModel.Category("Layer Manager")]
        public Color WindowColor
        {
            get { return windowColor; }
            set { windowColor = value; }
        }

        [System.ComponentModel.Description("Set the tangent of the panels"), System.ComponentModel.Category("Layer Manager")]
        public float Tangent
        {
            get { return tangent; }
            set { tangent = value; }
        }

        #endregion

        #region Events

        [System.ComponentModel.Description("Fires when user changes channel order."), System.ComponentModel.Category("Layer Manager")]
        public event OrderChangedHandler OrderChanged;
        public delegate void OrderChangedHandler();

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public LayerManager()
        {
            this.DoubleBuffered = true;
            InitializeComponent();
            // Arrays are sized from the default capacity of 10. A later MaxNumOfPanels assignment,
            // like the one the form designer makes, enlarges them if it is larger.
            panels = new TransparentPanel[maxNumOfPanels];
            panelsOrder = new List<int>(maxNumOfPanels);
            panelsWindow = new TransparentPanel[maxNumOfPanels];
            panelsPermLocation = new Point[maxNumOfPanels];
            windowSize = new Size(this.Width, this.Height);
        }

        /// <summary>
        /// Adds more windows
        /// </summary>
        /// <param name="num">the total number of windows</param>
        public void addPanels(int num)
        {
            int totalWidth = this.Width;
            // Spreads num panels over the width minus 50: at width 388 and num 4 the step is 338/4
            // = 84, giving X = 25, 109, 193, 277. A num of 0 throws DivideByZeroException.
            int distance = (totalWidth - 50) / num;
            // Every panel takes the size of TransparentImage, so it must be set first; panels
            // beyond the remaining capacity are skipped by addPanel.
            Size size = this.transparentImage.Size;
            Point point = new Point(25, 5);

            for (int i = 0; i < num; i++)
            {
                addPanel(size, point);
                point.X += distance;
            }
        }

        /// <summary>
        /// Adds a new window in a required location
        /// </summary>
        /// <param name="size">the window size</param>
        /// <param name="location">the window location</param>
        public void addPanel(Size size, Point location)
        {
            // Panels past capacity are ignored without an error.
            if (panelCount < maxNumOfPanels)
            {
                TransparentPanel panel = new TransparentPanel();
                panel.Size = size;
                panel.Location = location;
                panel.BackColor = Color.Transparent;
                panel.Name = "CH " + (panelCount + 1);
                panel.MouseDown += new MouseEventHandler(panel_MouseDown);
                panel.MouseMove += new MouseEventHandler(panel_MouseMove);
                panel.MouseUp += new MouseEventHandler(panel_MouseUp);
                panel.Paint += new PaintEventHandler(panel_Paint);
                panel.TabIndexChanged += new EventHandler(panel_Order);
                panels[panelCount] = panel;
                panelsPermLocation[panelCount] = location;
                // A new slot starts by showing the window with the same index.
                panelsOrder.Add(panelCount);
                panelsWindow[panelCount] = new TransparentPanel();
                // A zero size means nothing visible is drawn for this window until setPanelWindow
                // runs.
                panelsWindow[panelCount].Size = new Size(0, 0);
                this.Controls.Add(panel);
                // Tag records the slot so the mouse and paint handlers can find this panel's
                // entries in the parallel arrays.
                panel.Tag = panelCount;
                panelCount++;
            }
        }

        /// <summary>
        /// Updates all windows for painting
        /// </summary>
        public void OrderPanels()
        {
            this.Invalidate();
        }

        /// <summary>
        /// Gets the current layers order
        /// </summary>
        public List<int> GetLayersOrder()
        {
            // Returns the live list, not a copy, so changes made by the caller alter the order
            // used for painting and dragging.
            return panelsOrder;
        }

        /// <summary>
        /// Sets the current layers order
        /// </summary>
        /// <param name="porder">the layers order</param>
        public void SetLayersOrder(List<int> porder)
        {
            // Replaces the entries without checking their count or values and without repainting;
            // OrderPanels shows the change.
            panelsOrder.Clear();
            panelsOrder.AddRange(porder);
        }

        /// <summary>
        /// Gets the seeking window layer
        /// </summary>
        /// <param name="index">the seeking window</param>
        /// <returns>the layer of the seeking window</returns>
        public int GetWindowLayer(int index)
        {
            // Inverts panelsOrder: with order [2, 0, 1], window 0 is found at slot 1. Returns -1
            // when no slot shows the window.
            for (int i = 0; i < panelCount; i++)
            {
                if (panelsOrder[i] == index)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Gets the window layer
        /// </summary>
        /// <param name="index">the window layer</param>
        /// <returns>the window</returns>
        public int GetLayerWindow(int index)
        {
            return panelsOrder[index];
        }

        /// <summary>
        /// Sets a window location and size
        /// </summary>
        /// <param name="panelIndex">the window</param>
        /// <param name="originalFrameSize">the original input frame size</param>
        /// <param name="originalWindowSize">the original window size</param>
        /// <param name="originalWindowLocation">the original window location</param>
        /// <returns>false when the window cannot be placed in that panel</returns>
        public bool setPanelWindow(int panelIndex, Size originalFrameSize, Size originalWindowSize, Point originalWindowLocation)
        {
            try
            {
                // panelIndex selects both the panel whose size is used and the window rectangle
                // that is set. The usable height drops by the slant over the full width: an 80x100
                // panel with tangent 0.25 keeps 100 - 20 = 80.
                Size panelSize = new Size(panels[panelIndex].Width, panels[panelIndex].Height);
                panelSize.Height -= (int)(panelSize.Width * tangent);

                // Frame-to-panel scale per axis. A 640x480 frame on that 80x80 area gives ratioX =
                // 8 and ratioY = 6.
                decimal ratioX = (decimal)originalFrameSize.Width / (decimal)panelSize.Width;
                decimal ratioY = (decimal)originalFrameSize.Height / (decimal)panelSize.Height;
                // A 320x240 window at (160, 120) becomes 40x40 at (20, 20). Decimal Math.Round
                // rounds halves to even.
                int newW = (int)Math.Round((originalWindowSize.Width / ratioX), 0);
                int newH = (int)Math.Round((originalWindowSize.Height / ratioY), 0);
                panelsWindow[panelIndex].Size = new Size(newW, newH);
                int x = (int)Math.Round((originalWindowLocation.X / ratioX), 0);
                int y = (int)Math.Round((originalWindowLocation.Y / ratioY), 0);
                // Shifts the rectangle down by the full-width slant, which the polygon code
                // subtracts again per corner; the example ends at (20, 40).
                y += (int)(panelSize.Width * tangent);
                panelsWindow[panelIndex].Location = new Point(x, y);
                return true;
            }
            catch (Exception)
            {
                // Any exception returns false. Examples are a missing panel, or a zero frame or
                // panel dimension that makes a ratio division fail.
                return false;
            }
        }

        /// <summary>
        /// Gets the polygon coordinates for a required window
        /// </summary>
        /// <param name="panelIndex">the window</param>
        /// <param name="actualPanel">the panel</param>
        /// <returns>the polygon coordinates</returns>
        private PointF[] getPanelPolygonLS(int panelIndex, Panel actualPanel)
        {
            // Finds the window shown on slot panelIndex and offsets it by the panel's X and a
            // fixed 5-pixel top, which matches the Y of 5 used by addPanels.
            Panel pan = panelsWindow[panelsOrder[panelIndex]];
            int aX = actualPanel.Location.X + pan.Location.X;
            int aY = pan.Location.Y + 5;
            // Each corner is raised by tangent times its X inside the panel. With tangent 0.25, a
            // 40x40 window at (20, 40) on a panel at X 25 gives A (46, 40), B (85, 30), C (85, 70)
            // and D (46, 80).
            PointF A = new PointF(aX + 1, aY - tangent * (pan.Location.X));
            PointF B = new PointF(aX + pan.Width, aY - tangent * (pan.Location.X + pan.Width));
            PointF C = new PointF(aX + pan.Width, aY + pan.Height - tangent * (pan.Location.X + pan.Width));
            PointF D = new PointF(aX + 1, aY + pan.Height - tangent * (pan.Location.X));
            return new PointF[] { A, B, C, D };
        }

        /// <summary>
        /// Gets the polygon coordinates for a required window
        /// </summary>
        /// <param name="panelIndex">the window/panel</param>
        /// <returns>the polygon coordinates</returns>
        private PointF[] getPanelPolygon(int panelIndex)
        {
            // Builds the same parallelogram as getPanelPolygonLS, but in the window's own
            // coordinates, without the panel offset or the 5-pixel top.
            Panel pan = panelsWindow[panelsOrder[panelIndex]];
            PointF A = new PointF(pan.Location.X + 1, pan.Location.Y - tangent * (pan.Location.X));
            PointF B = new PointF(pan.Location.X + pan.Width, pan.Location.Y - tangent * (pan.Location.X + pan.Width));
            PointF C = new PointF(pan.Location.X + pan.Width, pan.Location.Y + pan.Height - tangent * (pan.Location.X + pan.Width));
            PointF D = new PointF(pan.Location.X + 1, pan.Location.Y + pan.Height - tangent * (pan.Location.X));
            return new PointF[] { A, B, C, D };
        }

        private void panel_Order(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        #region MouseEvents

        /// <summary>
        /// The left button mouse down reference
        /// </summary>
        /// <param name="sender">the panel</param>
        /// <param name="e">the mouse coordinates</param>
        private void panel_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button sets the grab point; other buttons keep the previous one.
            if (e.Button == MouseButtons.Left)
            {
                PanelMouseDownLocation = e.Location;
            }
        }

        /// <summary>
        /// The Mouse move reference
        /// </summary>
        /// <param name="sender">the panel</param>
        /// <param name="e">the mouse coordinates</param>
        private void panel_MouseMove(object sender, MouseEventArgs e)
        {
            Panel panel = (Panel)sender;
            panel.Cursor = Cursors.SizeAll;

            if (e.Button == MouseButtons.Left)
            {
                int oldX = panel.Left;
                panel.Cursor = Cursors.SizeAll;
                // Keeps the grab point under the cursor: a panel at left 100, grabbed at X 10 with
                // the mouse now at X 30, moves to 120.
                int newLeft = panel.Left + e.X - PanelMouseDownLocation.X;
                // The right edge is clamped to the control's width, then the left edge to 0.
                if (newLeft + panel.Width > this.Width)
                {
                    newLeft = (this.Width - panel.Width);
                }
                // A panel already left of 0 is put at 0 instead of following the mouse.
                if (panel.Left < 0)
                {
                    panel.Left = Math.Max(oldX, 0);
                }
                else
                {
                    panel.Left = Math.Max(newLeft, 0);
                }
            }
        }

        private void panel_MouseUp(object sender, MouseEventArgs e)
        {
            Panel sourcePanel = (Panel)sender;
            // The Tag slot serves as both the panel's home index and its position in panelsOrder.
            int draggedPanel = (int)sourcePanel.Tag;
            int newLeft = sourcePanel.Location.X;
            int newIndex = 0;
            // Any button release runs this. The last slot whose home X lies left of the drop
            // decides the index, plus one for slots before the dragged one, so the panel lands
            // just after that slot. With homes 25, 109, 193, 277, slot 0 dropped at 200 gets 2,
            // and slot 3 dropped at 50 gets 1. A drop at its own home keeps its index.
            for (int i = 0; i < panelCount; i++)
            {
                if (panelsPermLocation[i].X < newLeft)
                {
                    if (i<draggedPanel)
                    {
                        newIndex = i+1;
                    }
                    else
                    {
                        newIndex = i;
                    }
                }
            }
            movePanelToIndex(draggedPanel, newIndex);
            // Repaints at once, so the panel shows at home with its new letter.
            this.Refresh();
        }

        /// <summary>
        /// The display order management
        /// </summary>
        /// <param name="movedPanel">the panel</param>
        /// <param name="newIndex">the new panel location</param>
        public void movePanelToIndex(int movedPanel, int newIndex)
        {
            // The panel always goes back home. Only panelsOrder changes, so each slot may then
            // show a different window.
            panels[movedPanel].Location = panelsPermLocation[movedPanel];
            if (newIndex != movedPanel)
            {
                // Moves the entry at movedPanel to newIndex and shifts those in between: order [0,
                // 1, 2, 3] with 0 moved to 2 becomes [1, 2, 0, 3].
                int rangeCopy = panelsOrder[movedPanel];
                panelsOrder.RemoveAt(movedPanel);
                panelsOrder.Insert(newIndex, rangeCopy);
                OrderPanels();
                this.Invalidate();
                // Subscribers are told only when the position actually changes.
                if (OrderChanged != null)
                    OrderChanged();
            }
        }

        #endregion

        #region Paints

        /// <summary>
        /// The window paint function
        /// </summary>
        /// <param name="sender">the sender item</param>
        /// <param name="e">the graphic elements</param>
        private void panel_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// The LayerManager paint function
        /// </summary>
        /// <param name="sender">the sender item</param>
        /// <param name="e">the graphic elements</param>
        private void LayerManager_Paint(object sender, PaintEventArgs e)
        {
            // Keeps the back buffer until the client size changes, and disposes of the old buffer
            // first.
            if (this._backBuffer == null || this._backBuffer.Size != this.ClientSize)
            {
                this._backBuffer?.Dispose();
                this._backBuffer = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            }
            Graphics g = Graphics.FromImage(this._backBuffer);
            g.Clear(Color.Transparent);
            // Walks the whole array and skips empty slots, since capacity can exceed panelCount.
            for (int i = 0; i < panels.Length; i++)
            {
                Panel panel = panels[i];
                if (panel != null)
                {
                    int panelId = (int)panel.Tag;
                    // The image is drawn at the panel's current location. A null TransparentImage
                    // throws here once panels exist.
                    g.DrawImage(transparentImage, panel.Location);
                    using (SolidBrush brush = new SolidBrush(windowColor))
                        g.FillPolygon(brush, getPanelPolygonLS(panelId, panel));
                    // The label is the letter of the window shown on the slot: window 0 is 'A',
                    // window 1 is 'B'. Its Y comes from the panel's height, not from its Y
                    // position.
                    using (Font font = new Font("Tahoma", 9, FontStyle.Bold))
                        g.DrawString(Char.ConvertFromUtf32(65 + panelsOrder[panelId]).ToString(), font, Brushes.Black, new PointF(panel.Location.X + 5, (panel.Height - 20)));
                }
            }
            // Releases the buffer's Graphics before the buffer is copied to the control.
            g.Dispose();

            // Use e.Graphics to draw the backbuffer with a single draw call.
            e.Graphics.DrawImageUnscaled(this._backBuffer, 0, 0);
        }

        #endregion
    }
}
