/*
 * Tests the preview controls on their own, without the main form. The WindowManager tests cover
 * layouts, scaling between preview and output pixels, panel limits, zoom level, z-order, colours
 * and painting. The rest cover LayerManager's slot order and dragging, ZoomManager's wheel zoom
 * and ShowSize's labels. Preview hosts a WindowManager in a shown form at half the output size, so
 * each expected rectangle in output pixels is twice the one on screen. Painting is checked by
 * invoking the protected paint handlers into bitmaps through Raise and reading pixels back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using WindowsManager;
using Xunit;

namespace VP728.Tests
{
    public class PreviewControlTests
    {
        /// <summary>
        /// The method is looked up on Control, but Invoke dispatches virtually, so a subclass's
        /// override of OnPaint or OnMouseUp is the one that runs.
        /// </summary>
        static void Raise(Control control, string method, System.EventArgs e) =>
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });

        // A 640x360 preview of a 1280x720 output: every preview pixel is two output pixels.
        static WindowsManager.WindowManager Preview(Form form, int panels)
        {
            var wm = new WindowsManager.WindowManager();
            form.ClientSize = new Size(700, 400);
            form.Controls.Add(wm);
            // Showing the form first gives the control a window handle before its size and output
            // size are set.
            form.Show();
            wm.Size = new Size(640, 360);
            // Output 1280 x 720 over a 640 x 360 control gives a scale of two in both directions.
            wm.setOutputSize(1280, 720);
            // Panels are added after the output size is set; tests that pass 0 add their own.
            for (int i = 0; i < panels; i++)
                wm.addPanel();
            return wm;
        }

        /// <summary>
        /// Compares a window's position and size as the manager reports them, in output pixels.
        /// </summary>
        static void At(WindowsManager.WindowManager wm, int i, int x, int y, int w, int h) =>
            Assert.Equal(new Rectangle(x, y, w, h), new Rectangle(wm.getWindowsLocation(i), wm.getWindowsSize(i)));

        /// <summary>
        /// Windows are named from CH 1, so window i is the control CH i+1.
        /// </summary>
        static bool Shown(WindowsManager.WindowManager wm, int i) => wm.Controls["CH " + (i + 1)].Visible;

        [Fact]
        public void WindowManager_LayoutsPlaceWindowsInOutputPixelsAndReportEachWindow()
        {
            using (var form = new Form())
            {
                // Six panels let each layout show whether it hides the windows it does not use.
                var wm = Preview(form, 6);
                var reported = "";
                int channelChanges = 0;
                wm.SettingsChanged += () => reported += wm.getPanelIndex();
                wm.ChannelChanged += () => channelChanges++;

                wm.split();
                // This split puts window 1 in the bottom-right quarter over a full-size window 0
                // and hides window 2.
                At(wm, 0, 0, 0, 1280, 720); At(wm, 1, 640, 360, 640, 360);
                Assert.True(Shown(wm, 1)); Assert.False(Shown(wm, 2));

                wm.quad();
                At(wm, 0, 0, 0, 640, 360); At(wm, 1, 640, 0, 640, 360);
                At(wm, 2, 0, 360, 640, 360); At(wm, 3, 640, 360, 640, 360);
                Assert.True(Shown(wm, 3)); Assert.False(Shown(wm, 4));

                wm.six();
                // 426 is 2 × 213, a third of the 640 preview width rounded down, so the big window
                // is 852 wide and the right column ends at 1278, two output pixels short of the
                // edge.
                At(wm, 0, 0, 0, 852, 480); At(wm, 1, 852, 0, 426, 240); At(wm, 2, 852, 240, 426, 240);
                At(wm, 3, 0, 480, 426, 240); At(wm, 4, 426, 480, 426, 240); At(wm, 5, 852, 480, 426, 240);
                Assert.True(Shown(wm, 5));

                wm.picturePlusPicture();
                // Window 1 is a quarter of each side and centred on the right: (720 − 180) / 2 =
                // 270.
                At(wm, 0, 0, 0, 960, 720); At(wm, 1, 960, 270, 320, 180);
                Assert.False(Shown(wm, 2));

                wm.splitEqually();
                At(wm, 0, 0, 0, 640, 720); At(wm, 1, 640, 0, 640, 720);

                // full() fills the output with the current panel, here 2, and hides every other
                // window.
                wm.setPanelIndex(2);
                wm.full();
                At(wm, 2, 0, 0, 1280, 720);
                Assert.True(Shown(wm, 2)); Assert.False(Shown(wm, 0)); Assert.False(Shown(wm, 1));

                // Each layout raises SettingsChanged once for each window it places, and
                // getPanelIndex returns that window during the event, so the string lists the
                // windows per layout: two, four, six, two, two, then the single full window.
                Assert.Equal("01" + "0123" + "012345" + "01" + "01" + "2", reported);
                Assert.Equal(5, channelChanges);
                // The reporting leaves the selected panel where setPanelIndex put it.
                Assert.Equal(2, wm.getPanelIndex());
            }
        }

        [Fact]
        public void WindowManager_ResizingThePreviewKeepsOutputGeometry()
        {
            using (var form = new Form())
            {
                var wm = Preview(form, 2);
                wm.split();
                // Halving the preview rescales the panels on screen, while the reported output
                // geometry stays as before.
                wm.Size = new Size(320, 180);

                // Window 1 now covers the bottom-right quarter of a 320 x 180 preview.
                Assert.Equal(new Rectangle(160, 90, 160, 90), wm.Controls["CH 2"].Bounds);
                At(wm, 0, 0, 0, 1280, 720);
                At(wm, 1, 640, 360, 640, 360);
                // Only two panels exist, so asking for window 2 gives an empty size rather than an
                // exception.
                Assert.Equal(Size.Empty, wm.getWindowsSize(2));
            }
        }

        [Fact]
        public void MaxNumOfPanelsAboveTen_TheWindowAndLayerManagersTakeThatManyWindows()
        {
            using (var form = new Form())
            {
                var wm = Preview(form, 0);
                // The limit is raised before any panel is added, so twelve windows can be added.
                wm.MaxNumOfPanels = 12;
                for (int i = 0; i < 12; i++)
                    wm.addPanel();
                Assert.NotNull(wm.Controls["CH 12"]);
                Assert.Equal(new Size(100, 100), wm.getWindowsSize(11)); // its 50x50 preview in output pixels
            }

            var layers = new LayerManager { TransparentImage = new Bitmap(20, 40), Size = new Size(388, 150), MaxNumOfPanels = 12 };
            // The layer manager takes the same limit, and its layer order lists all twelve
            // windows.
            layers.addPanels(12);
            Assert.Equal(12, layers.GetLayersOrder().Count);
        }

        [Fact]
        public void WindowManager_SetZoomLevel_TakesLevelsUpToTheMaximum()
        {
            using (var form = new Form())
            {
                var wm = Preview(form, 1);
                wm.MaxWindowZoomLevel = 3;
                // Level 3 equals the maximum and is stored; level 4 is above it and leaves 3 in
                // place.
                wm.SetZoomLevel(0, 3);
                wm.SetZoomLevel(0, 4);
                Assert.Equal(3, Ui.Get<int[]>(wm, "zoomLevel")[0]);
            }
        }

        [Fact]
        public void WindowManager_FullyOrdered_SelectingAWindowKeepsTheLoadingAndZoomPanels()
        {
            using (var form = new Form())
            {
                var wm = Preview(form, 0);
                // The zoom panel is added before FullyOrdered is set and before any window.
                wm.addZoomPanel();
                wm.FullyOrdered = true;
                for (int i = 0; i < 3; i++)
                    wm.addPanel();
                wm.OrderPanels(0);
                // Reordering must keep the loading panel and both zoom panels among the manager's
                // children.
                foreach (string overlay in new[] { "pn_loading", "zoomPanel", "enlargedZoomPanel" })
                    Assert.Contains(Ui.Get<Control>(wm, overlay), wm.Controls.Cast<Control>());
                // A lower child index is nearer the front in Windows Forms z-order, so after
                // OrderPanels(0) CH 1 sits in front of CH 3.
                Assert.True(wm.Controls.GetChildIndex(wm.Controls["CH 1"]) < wm.Controls.GetChildIndex(wm.Controls["CH 3"]));
            }
        }

        [Fact]
        public void WindowManager_WindowsPastTheFourthTakeTheWindowColorsInTurn()
        {
            using (var form = new Form())
            {
                var wm = Preview(form, 0);
                for (int i = 0; i < 5; i++)
                    wm.addPanelChangingColor();
                Color first = wm.Controls["CH 1"].BackColor;
                Assert.Equal(first, wm.Controls["CH 5"].BackColor);

                wm.Ordered = true;
                // Freezing and then unfreezing window 4 (CH 5) in ordered mode must give back its
                // turn colour.
                wm.freezeWindow(4, true);
                wm.freezeWindow(4, false);
                Assert.Equal(first, wm.Controls["CH 5"].BackColor);
            }
        }

        [Fact]
        public void WindowManager_SizeThatCannotBeApplied_IsReportedAndNotAnnounced()
        {
            using (var form = new Form())
            {
                var wm = Preview(form, 1);
                int announced = 0;
                wm.SettingsChanged += () => announced++;
                // Only window 0 exists, so setting window 3's size returns false.
                Assert.False(wm.setWindowSize(3, 640, 360));
                // Half the output size is accepted for the existing window.
                Assert.True(wm.setWindowSize(0, 640, 360));

                // A zero-size preview cannot take the full layout; because announced stays 0,
                // neither that call nor the accepted setWindowSize raised SettingsChanged.
                wm.Size = Size.Empty;
                wm.full();
                Assert.Equal(0, announced);
            }
        }

        [Fact]
        public void WindowManager_UnfrozenWindowWithAnImage_ShowsTheImage()
        {
            using (var form = new Form())
            {
                var wm = Preview(form, 2);
                wm.split();
                Painted(wm.Controls["CH 1"]);
                var red = new Bitmap(8, 8);
                using (Graphics g = Graphics.FromImage(red))
                    g.Clear(Color.Red);
                // Window index 1 is CH 2.
                wm.setImage(1, red);
                // Freezing and then unfreezing must leave the window showing its image again.
                wm.freeze(true, "");
                wm.freeze(false, "");

                Control second = wm.Controls["CH 2"];
                var shot = new Bitmap(second.Width, second.Height);
                using (Graphics g = Graphics.FromImage(shot))
                {
                    var e = new PaintEventArgs(g, new Rectangle(Point.Empty, second.Size));
                    // Background first, then foreground, into a bitmap the size of the window.
                    Raise(second, "OnPaintBackground", e);
                    Raise(second, "OnPaint", e);
                }
                // The centre pixel must be the image's red.
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(second.Width / 2, second.Height / 2).ToArgb());
            }
        }

        // Paints a control into a bitmap of its size, as the screen would.
        static Bitmap Painted(Control control)
        {
            // Only OnPaint is raised, not OnPaintBackground; the caller owns the returned bitmap.
            var shot = new Bitmap(control.Width, control.Height);
            using (Graphics g = Graphics.FromImage(shot))
                Raise(control, "OnPaint", new PaintEventArgs(g, new Rectangle(Point.Empty, control.Size)));
            return shot;
        }

        [Fact]
        public void ZoomViews_ResizedLargerAfterAPaint_PaintTheirNewArea()
        {
            var zoom = new ZoomManager { Size = new Size(100, 80) };
            // The view is painted once at 100 x 80 and then grown to 300 x 240; (200, 20) lies
            // outside the first area, so it must still be painted dark green.
            Painted(zoom);
            zoom.Size = new Size(300, 240);
            Assert.Equal(Color.DarkGreen.ToArgb(), Painted(zoom).GetPixel(200, 20).ToArgb());

            using (var form = new Form())
            {
                var wm = Preview(form, 4);
                // The preview is shrunk before the zoom panel is added, then grown after the
                // panel's first paint.
                wm.Size = new Size(100, 80);
                wm.addZoomPanel();
                var enlarged = Ui.Get<Panel>(wm, "enlargedZoomPanel");
                Painted(enlarged);
                wm.Size = new Size(300, 240);
                Assert.Equal(Color.White.ToArgb(), Painted(enlarged).GetPixel(2, 200).ToArgb()); // its frame's left edge
            }
        }

        [Fact]
        public void WindowManager_EnlargedZoomPaintsWithFewerThanFourWindows()
        {
            using (var form = new Form())
            {
                var wm = Preview(form, 2);
                wm.addZoomPanel();
                // Passes if painting the enlarged zoom panel with only two windows returns without
                // throwing.
                Painted(Ui.Get<Panel>(wm, "enlargedZoomPanel"));
            }
        }

        [Fact]
        public void ShowSize_WidthRunsAlongTheTopEdge_HeightAlongTheSide()
        {
            // The width has one digit and the height ten, so the longer text shows which edge
            // carries the height.
            var show = new ShowSize { Size = new Size(400, 300), WidthText = 1, HeightText = 1234567890 };
            Bitmap shot = Painted(show);
            // how far white text reaches along the top band and down the side band
            int top = Enumerable.Range(0, 400).Count(x => Enumerable.Range(0, 16).Any(y => shot.GetPixel(x, y).R > 200));
            // top counts columns with bright pixels in the top 16 rows, and side counts rows with
            // bright pixels in the left 16 columns; the ten-digit height makes side larger only if
            // it runs down the side.
            int side = Enumerable.Range(0, 300).Count(y => Enumerable.Range(0, 16).Any(x => shot.GetPixel(x, y).R > 200));
            Assert.True(top < side, "top " + top + ", side " + side);
        }

        static LayerManager Layers(List<int> changes)
        {
            // Three panels in a 388-wide control, their slots 112 pixels apart.
            var layers = new LayerManager { TransparentImage = new Bitmap(60, 40), Size = new Size(388, 150) };
            layers.addPanels(3); // slots at x = 25, 137, 249
            // Each OrderChanged records the window that is now on layer 0.
            layers.OrderChanged += () => changes.Add(layers.GetLayerWindow(0));
            return layers;
        }

        [Fact]
        public void LayerManager_MovePanelToIndexReordersLayersAndReportsChanges()
        {
            var changes = new List<int>();
            var layers = Layers(changes);

            // Window 2 goes to layer 0 and the others shift back one.
            layers.movePanelToIndex(2, 0);
            Assert.Equal(new[] { 2, 0, 1 }, layers.GetLayersOrder());
            Assert.Equal(0, layers.GetWindowLayer(2));
            // A window that does not exist has layer -1.
            Assert.Equal(-1, layers.GetWindowLayer(7));

            var panel = layers.Controls["CH 2"];
            panel.Left = 300;
            // A move that leaves the order as it was still snaps CH 2 back from x 300 to x 137 and
            // raises no OrderChanged, so changes holds only the first move's 2.
            layers.movePanelToIndex(1, 1);
            Assert.Equal(137, panel.Left);
            Assert.Equal(new[] { 2, 0, 1 }, layers.GetLayersOrder());
            Assert.Equal(new[] { 2 }, changes);
        }

        [Fact]
        public void LayerManager_DroppingAPanelMovesItPastTheSlotsItWasDraggedOver()
        {
            var changes = new List<int>();
            var layers = Layers(changes);
            var drop = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);

            var last = layers.Controls["CH 3"];
            last.Left = 100; // leftwards, between slots 0 and 1
            // Releasing the mouse is the drop: the panel's position decides the new order, and the
            // panel is snapped back to a slot's x.
            Raise(last, "OnMouseUp", drop);
            Assert.Equal(new[] { 0, 2, 1 }, layers.GetLayersOrder());
            Assert.Equal(249, last.Left);

            var first = layers.Controls["CH 1"];
            first.Left = 200; // rightwards, between slots 1 and 2
            Raise(first, "OnMouseUp", drop);
            Assert.Equal(new[] { 2, 0, 1 }, layers.GetLayersOrder());

            // Five pixels from its slot at x 25 is not enough to change the order, and no
            // OrderChanged is raised.
            first.Left = 30; // barely moved
            Raise(first, "OnMouseUp", drop);
            Assert.Equal(new[] { 2, 0, 1 }, layers.GetLayersOrder());
            // One entry for each drop that changed the order: window 0, then window 2 on layer 0.
            Assert.Equal(new[] { 0, 2 }, changes);
        }

        [Fact]
        public void LayerManager_EnlargedAfterAPaint_PaintsItsNewArea()
        {
            var image = new Bitmap(20, 40);
            using (Graphics g = Graphics.FromImage(image))
                g.Clear(Color.Red);
            var layers = new LayerManager { TransparentImage = image, Size = new Size(100, 150) };
            Painted(layers);
            layers.Size = new Size(388, 150);
            layers.addPanel(new Size(20, 40), new Point(300, 5));
            // (310, 10) falls inside the 20 x 40 panel at (300, 5) and past the first 100-pixel
            // width, so red there means the newly added area is painted.
            Assert.Equal(Color.Red.ToArgb(), Painted(layers).GetPixel(310, 10).ToArgb());
        }

        [Fact]
        public void LayerManager_SetPanelWindow_ReportsAWindowItCannotPlace()
        {
            var layers = Layers(new List<int>());
            // A 640 x 360 window of a 1280 x 720 output is placed for panel 0; index 7 has no
            // panel, and a zero-width CH 2 leaves panel 1 unplaceable.
            Assert.True(layers.setPanelWindow(0, new Size(1280, 720), new Size(640, 360), Point.Empty));
            Assert.False(layers.setPanelWindow(7, new Size(1280, 720), new Size(640, 360), Point.Empty));
            layers.Controls["CH 2"].Width = 0;
            Assert.False(layers.setPanelWindow(1, new Size(1280, 720), new Size(640, 360), Point.Empty));
        }

        [Fact]
        public void ZoomManager_WheelZoomsInTenthsBetweenOneAndSixteen()
        {
            var zoom = new ZoomManager();
            // Each 120 delta is one notch; Raise reaches the protected OnMouseWheel.
            void Wheel(int delta, int times)
            {
                for (int i = 0; i < times; i++)
                    Raise(zoom, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta));
            }

            // After one step down the zoom reads 1.0, its lowest value, and three steps up add
            // three tenths.
            Wheel(-120, 1);
            Assert.Equal("1.0", zoom.getZoomStr());
            Wheel(120, 3);
            Assert.Equal("1.3", zoom.getZoomStr());
            // Five steps down from 1.3 would give 0.8, so it stops at 1.0.
            Wheel(-120, 5);
            Assert.Equal("1.0", zoom.getZoomStr());
            // 200 steps up would give 21.0; the zoom stops at 16.0, and one step down from there
            // gives 15.9.
            Wheel(120, 200);
            Assert.Equal("16.0", zoom.getZoomStr());
            Wheel(-120, 1);
            Assert.Equal("15.9", zoom.getZoomStr());
        }
    }
}
