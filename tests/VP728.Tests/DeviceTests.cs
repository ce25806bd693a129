/*
 * Drives the main form end to end against a StandIn device listening on a loopback port. Each test
 * connects through the real connection dialog, then clicks buttons, inputs and preview windows. It
 * then checks either the DeviceSetup the controller filled from the device's answers or the
 * requests the device recorded. Seeds fixes what the device answers, so every expected value in
 * the asserts traces back to one of its --set or --error entries. ExpectSet and Refreshed wait
 * through Ui.Pump, which keeps the form's message loop running, and dialogs are driven from inside
 * their own modal loop by Ui.Modal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using KMain.KControls;
using SydaLia.Connections;
using SydaLiaDialogs;
using Teltavex;
using Xunit;

namespace VP728.Tests
{
    // Each test: the device stand-in on a free loopback port, and the main form connected to it as a user does.
    public class DeviceTests : IDisposable
    {
        // 3 output resolution, 21 window A source, 24 PIP on, 76 H pan, 81 brightness, 104 bass, 107 loudness, 125 H keystone;
        // IS_730 (2) answers ERR 2 (a VP-728), OUTPUT_VOLUME (102) and ZOOM (72) answer ERR 3 (not supported).
        const string Seeds = "--set 3=7 --set 21=7 --set 24=1 --set 76=3 --set 81=42 --set 104=12 --set 107=1 --set 125=7 --error 2=2 --error 102=3 --error 72=3";

        /// <summary>
        /// xUnit builds a new DeviceTests for every test, so each test gets its own device and
        /// form, and Dispose tears both down after it.
        /// </summary>
        readonly StandIn device = new StandIn(Seeds);
        readonly MainForm form = new MainForm();

        public DeviceTests()
        {
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            device.Dispose();
        }

        /// <summary>
        /// Polls for up to Pump's default ten seconds until the device reports having seen this
        /// request text; the failure message names the request that never arrived.
        /// </summary>
        void ExpectSet(string request) => Assert.True(Ui.Pump(() => device.Saw(request)), "the device never got " + request);

        DeviceController Controller => Ui.Get<DeviceController>(form, "controller");

        WindowsManager.WindowManager Preview => Ui.Get<WindowsManager.WindowManager>(form, "preview");

        // RefreshView's last answer is in and the preview has the device's output size.
        bool Refreshed() => Ui.Pump(() => Controller.GetSetup().Audio_OutputVolume == -600 && Preview.getOutputSize() == new Size(1024, 768), 20);

        // A user's click on preview window 0 (A) or 1 (B), away from its resize corner.
        void ClickWindow(int index)
        {
            Panel panel = Ui.Get<Panel[]>(Preview, "panels")[index];
            // Both events carry the same point (5, 5) near the panel's top left, so the press and
            // the release make a click with no drag between them.
            Ui.Call(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Ui.Call(panel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        }

        // Connect as the main form does: its Connect button opens the dialog, Ethernet to 127.0.0.1:port.
        ConnectionDlg Connect(int toPort) => Ui.Modal<ConnectionDlg>(() => Ui.Call(form, "btnConnect_Click", null, EventArgs.Empty), dlg =>
        {
            // Ethernet is chosen through the dialog's own click handler, as a radio button click
            // would do, before the address and port boxes are filled.
            Ui.Call(dlg, "selectionChange_Click", dlg.rbnEthernet, EventArgs.Empty);
            dlg.tb_udpAddress.EditText = "127.0.0.1";
            dlg.tb_udpPort.EditText = toPort.ToString();
            dlg.ShowErrors = false;
            // This connects from inside the modal loop; Ui.Modal then closes the dialog and
            // returns it, so callers can still read its connect field afterwards.
            Ui.Call(dlg, "btn_connect_Click", null, EventArgs.Empty);
        });

        [Fact]
        public void Connect_HandsTheLinkToTheController_AndRefreshViewFillsTheSetup()
        {
            ConnectionDlg dlg = Connect(device.Port);
            Assert.True(dlg.IsDisposed);
            // The form keeps the dialog's own connection object, and a live link enables the scale
            // button; the failing-connect test checks the opposite of each.
            Assert.True(dlg.connect.isConnected());
            Assert.Same(dlg.connect, Ui.Get<Connection>(form, "connect"));
            Assert.True(Ui.Get<ToolStripButton>(form, "btnScale").Enabled);

            DeviceSetup setup = Controller.GetSetup();
            Assert.True(Refreshed(), "the preview never took the device's output size");
            // Each value traces to Seeds: IS_730 answers ERR 2, so is730 is false; 3=7 gives
            // resolution index 7, 21=7 gives window A input 7, and 24=1 gives a picture-in-picture
            // PIP.
            Assert.False(setup.is730);
            Assert.Equal(7, setup.OutputResolutionIndex);
            Assert.Equal(7, setup.Windows[0].Input);
            Assert.Equal(PIPType.PicInPic, setup.PipType);

            // opening the resolution drop-down shows the device's line and sends nothing back
            var resolutions = Ui.Get<ToolStripComboBox>(form, "cmbResolution");
            Ui.Call(resolutions, "OnDropDown", EventArgs.Empty);
            // Seeded index 7 must show as 1024x768@60, the same output size that Refreshed waits
            // for in the preview.
            Assert.Equal("1024x768@60", resolutions.SelectedItem);
            // Pump returns false after its one second when no resolution set arrived; the trailing
            // space keeps requests for functions such as 31 or 32 out of the count.
            Assert.False(Ui.Pump(() => device.Count("Y 0 3 ") > 0, 1));
        }

        [Fact]
        public void PipOn_AClickOnBMakesItTheInputTarget_AClickOnAMovesNothing()
        {
            Connect(device.Port);
            Assert.True(Refreshed(), "the preview never took the device's output size");

            ClickWindow(1);
            Ui.Call(Ui.Get<KPushLabelList>(form, "inputList").Controls[4], "OnClick", EventArgs.Empty);
            // With B selected, input 4 goes out as function 25, while in the input test, where no
            // window is clicked first, input 6 goes out as function 21.
            ExpectSet("Y 0 25 4");

            Func<int> moves = () => device.Count("Y 0 31 ") + device.Count("Y 0 32 ");
            // Moves already caused by selecting B are counted first, so only a move sent after the
            // click on A fails the check.
            int movedByB = moves();
            ClickWindow(0);
            Assert.False(Ui.Pump(() => moves() > movedByB, 1), "a click on A moved window B");
        }

        [Fact]
        public void LayoutButton_SendsTheLayout_AndReadsThePipBack()
        {
            Connect(device.Port);
            Assert.True(Refreshed(), "the preview never took the device's output size");

            // Reads already made during the refresh are counted first, so only a read sent after
            // the button click satisfies the last check.
            int readBack = device.Count("Y 1 28");
            Ui.Get<ToolStripButton>(form, "btnPbp").PerformClick();
            ExpectSet("Y 0 24 1");
            ExpectSet("Y 0 26 1");
            Assert.True(Ui.Pump(() => device.Count("Y 1 28") > readBack), "the PIP was never read back");
        }

        [Fact]
        public void Connect_WithNothingListening_FailsAndHandsNothingOn()
        {
            // Loopback.FreePort gives a port with nothing listening on it, so the connect attempt
            // made inside the dialog fails.
            ConnectionDlg failed = Connect(Loopback.FreePort());
            Assert.False(failed.connect.isConnected());
            Assert.Null(Ui.Get<Connection>(form, "connect"));
            Assert.False(Ui.Get<ToolStripButton>(form, "btnScale").Enabled);
            failed.connect.Disconnect(); // the form leaves a failed link's local port open
        }

        [Fact]
        public void InputLayoutFreezeBlankAndResolution_EachSetReachesTheDevice()
        {
            Connect(device.Port);
            // There is no Refreshed wait here: the five actions run back to back, and each
            // ExpectSet below looks only for its own request, so their order of arrival is not
            // checked.
            Ui.Call(Ui.Get<KPushLabelList>(form, "inputList").Controls[6], "OnClick", EventArgs.Empty);
            Ui.Get<ToolStripButton>(form, "btnFull").PerformClick();
            Ui.Get<ToolStripButton>(form, "btnFreeze").PerformClick();
            Ui.Get<ToolStripButton>(form, "btnBlank").PerformClick();
            // Setting SelectedIndex in code raises the same change handling as a user's pick,
            // which must send Y 0 3 11.
            Ui.Get<ToolStripComboBox>(form, "cmbResolution").SelectedIndex = 11;

            ExpectSet("Y 0 21 6");
            ExpectSet("Y 0 24 0");
            ExpectSet("Y 0 22 1");
            ExpectSet("Y 0 23 1");
            ExpectSet("Y 0 3 11");
        }

        // Opens a dialog through its main form button, waits for the seeded value, changes it.
        void Dialog<T>(string button, string slider, int seeded, int changed, string request, Func<T, bool> alsoShown = null) where T : Form
        {
            Connect(device.Port);
            // The whole check runs inside the dialog's modal loop; Ui.Modal holds an assertion
            // failure from there until the dialog is closed and then rethrows it.
            Ui.Modal<T>(() => Ui.Get<ToolStripButton>(form, button).PerformClick(), dlg =>
            {
                var k = Ui.Get<KSlider>(dlg, slider);
                // Polls up to ten seconds for the seeded level and, when given, the extra
                // condition, instead of checking once.
                Assert.True(Ui.Pump(() => k.Level == seeded && (alsoShown == null || alsoShown(dlg))), "the dialog never showed the device's values");
                // Moving the slider in code must produce a set request that carries the new level.
                k.setLevel(changed);
                ExpectSet(request);
            });
        }

        [Fact]
        public void ScaleDialog_ShowsTheDeviceValue_GreysWhatItDoesNotSupport_SendsAChange()
        {
            // H pan is seeded 3 (76=3); ZOOM answers ERR 3, so its combo must come up disabled.
            Dialog<ScalePropsDlg>("btnScale", "kSliderHPan", 3, 5, "Y 0 76 5",
                dlg => !Ui.Get<KCombo>(dlg, "kComboZoom").IsEnabled);
        }

        [Fact]
        public void ImageDialog_ShowsTheDeviceValue_SendsAChange()
        {
            // Brightness is seeded 42 (81=42).
            Dialog<ImagePropsDlg>("btnImage", "kSliderBrightness", 42, 60, "Y 0 81 60");
        }

        [Fact]
        public void AudioDialog_ShowsTheDeviceValue_SendsAChange()
        {
            // Bass is seeded 12 (104=12) and loudness 1 (107=1), which shows as combo index 1; the
            // new level -6 checks that a negative value goes out with its sign.
            Dialog<AudioPropsDlg>("btnAudio", "kSliderBass", 12, -6, "Y 0 104 -6",
                dlg => Ui.Get<KCombo>(dlg, "kComboLoudness").SelectedIndex == 1);
        }

        [Fact]
        public void ProjectorDialog_ShowsTheDeviceValue_SendsAChange()
        {
            // H keystone is seeded 7 (125=7) and changed to a negative level.
            Dialog<projectorAnywhereDlg>("btnProjector", "kSliderHKeystone", 7, -3, "Y 0 125 -3");
        }
    }
}
