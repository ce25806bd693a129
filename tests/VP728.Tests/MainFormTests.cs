/*
 * Ui gives the tests reflection access to private fields and non-public methods of the forms. It
 * also provides a polling wait that keeps the Windows Forms message loop running, and a way to
 * drive a modal dialog from inside its own loop. MainFormTests uses these on a main form with no
 * device connected. It checks the preview's starting panels and inputs, the geometry each layout
 * button gives windows A and B, how LoadSetup places a PIP and rejects a setup it cannot show, the
 * scale dialog's Load event and the freeze and blank buttons.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using KMain.KControls;
using Teltavex;
using Xunit;

namespace VP728.Tests
{
    // Reaching the forms' private parts and pumping their timers.
    static class Ui
    {
        /// <summary>
        /// Instance members of any visibility; static members are not searched.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Looks the field up on the object's runtime type; a misspelt name makes GetField return
        /// null and the call throw NullReferenceException, and the cast throws if the value is not
        /// a T.
        /// </summary>
        public static T Get<T>(object o, string field) => (T)o.GetType().GetField(field, Any).GetValue(o);

        /// <summary>
        /// Used to raise protected handlers such as OnMouseDown or OnClick the way the form would;
        /// an exception thrown by the invoked method arrives wrapped in TargetInvocationException.
        /// </summary>
        public static void Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, Any).Invoke(o, args);

        /// <summary>
        /// The condition is checked before the deadline, so one that already holds returns true
        /// without pumping; otherwise pending messages are processed and 20 ms slept between
        /// checks, so a one-second wait makes at most about fifty checks.
        /// </summary>
        public static bool Pump(Func<bool> until, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!until())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        // Runs open (which shows a T modally), drives the open T (the first that is which) from a timer, then closes it.
        public static T Modal<T>(Action open, Action<T> drive, Func<T, bool> which = null) where T : Form
        {
            T shown = null;
            Exception failed = null;
            // A Windows Forms timer ticks on the UI thread, so it still fires while open() sits
            // inside the modal dialog's message loop.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Until the dialog is open the tick finds nothing and waits for the next tick, 100
                // ms later.
                shown = Application.OpenForms.OfType<T>().FirstOrDefault(which ?? (f => true));
                if (shown == null)
                    return;
                // Stopped before drive runs, since drive may pump messages itself and a further
                // tick would otherwise drive the same dialog again.
                timer.Stop();
                // A failure inside drive is kept rather than thrown from the tick, so the dialog
                // is still closed and open() can return.
                try { drive(shown); }
                catch (Exception e) { failed = e; }
                // Closing ends the modal loop, which is what lets open() below return.
                shown.Close();
            };
            timer.Start();
            open();
            timer.Dispose();
            // Rethrows the failure with its original stack trace on the test's own call path,
            // after the dialog is gone.
            if (failed != null)
                ExceptionDispatchInfo.Capture(failed).Throw();
            // Fails when open() returned without ever showing a T.
            Assert.NotNull(shown);
            return shown;
        }
    }

    public class MainFormTests : IDisposable
    {
        /// <summary>
        /// A fresh form per test with no connection made, so every check here runs offline.
        /// </summary>
        readonly MainForm form = new MainForm();
        readonly WindowsManager.WindowManager preview;

        public MainFormTests()
        {
            form.Show();
            // Lets the shown form handle its pending messages before the tests read its preview
            // and panels.
            Application.DoEvents();
            preview = Ui.Get<WindowsManager.WindowManager>(form, "preview");
        }

        public void Dispose() => form.Dispose();

        DeviceSetup Setup => Ui.Get<DeviceController>(form, "controller").GetSetup();

        Panel[] Panels => Ui.Get<Panel[]>(preview, "panels");

        void Click(string button) => Ui.Get<ToolStripButton>(form, button).PerformClick();

        [Fact]
        public void Init_GivesPanelsAAndBAndNineInputs()
        {
            // A preview starts with two panels named A and B, and the input list holds nine
            // entries.
            Assert.Equal(2, Ui.Get<int>(preview, "panelCount"));
            Assert.Equal(new[] { "A", "B" }, Panels.Take(2).Select(p => p.Name));
            Assert.Equal(9, Ui.Get<KPushLabelList>(form, "inputList").Controls.Count);
        }

        [Fact]
        public void LayoutButtons_ShapeThePreviewOffline()
        {
            // Sizes are read once, and each layout is checked against these preview pixels.
            int w = preview.Width, h = preview.Height;
            Panel a = Panels[0], b = Panels[1];

            Click("btnFull");
            Assert.False(b.Visible);
            Assert.Equal(new Rectangle(0, 0, w, h), a.Bounds);

            Click("btnPip");
            Assert.True(b.Visible);
            Assert.Equal(new Rectangle(0, 0, w, h), a.Bounds);
            // PIP puts B in the bottom-right quarter over a full-size A.
            Assert.Equal(new Rectangle(w / 2, h / 2, w / 2, h / 2), b.Bounds);

            Click("btnPbp");
            // With w = 400 and h = 300, PBP gives A 300 x 300 and B 100 x 75 at (300, 112), since
            // 300 * 3 / 8 = 112 in integer division, which centres B vertically.
            Assert.Equal(new Rectangle(0, 0, w * 3 / 4, h), a.Bounds);
            Assert.Equal(new Rectangle(w * 3 / 4, h * 3 / 8, w / 4, h / 4), b.Bounds);

            Click("btnSplit");
            Assert.Equal(new Rectangle(0, 0, w / 2, h), a.Bounds);
            Assert.Equal(new Rectangle(w / 2, 0, w / 2, h), b.Bounds);
        }

        [Fact]
        public void LoadSetup_PlacesThePipByItsNewSize_AndReportsASetupItCannotShow()
        {
            var controller = Ui.Get<DeviceController>(form, "controller");
            var setup = new DeviceSetup(2, 9);
            setup.OutputResolution = new Size(800, 600);
            setup.PipType = PIPType.PicInPic;
            setup.PipSize = new Size(0, 0);            // the smallest PIP, 160x120
            setup.PipPosition = new Point(128, 128);   // at the bottom right corner
            controller.SetSetup(setup);
            Assert.Equal("OK", controller.LoadSetup());
            Assert.Equal(new Size(160, 120), setup.Windows[1].Size);
            // The far-corner position puts B's bottom-right corner on the output's: 800 − 160 =
            // 640 and 600 − 120 = 480.
            Assert.Equal(new Point(640, 480), setup.Windows[1].Position);

            controller.SetSetup(new DeviceSetup(2, 4)); // a setup file with four inputs
            // LoadSetup reports the failure as a string other than OK rather than by throwing.
            Assert.NotEqual("OK", controller.LoadSetup());
        }

        [Fact]
        public void ScaleDialog_RaisesItsLoadEvent()
        {
            using (var dlg = new ScalePropsDlg())
            {
                bool loaded = false;
                // The handler is attached before Show, which raises Load the first time the form
                // is shown.
                dlg.Load += delegate { loaded = true; };
                dlg.SetSetup(Setup);
                dlg.Show();
                Assert.True(loaded);
            }
        }

        [Fact]
        public void FreezeAndBlank_SetBothWindowsInTheSetup()
        {
            Click("btnFreeze"); // checked = live picture, so the first click freezes
            Click("btnBlank");
            // One click of each button sets the flag on both windows A and B.
            Assert.All(Setup.Windows.Take(2), w => Assert.True(w.Freeze && w.Blank));
        }
    }
}
