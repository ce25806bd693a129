/*
 * Lets a user control the device from a WinForms window through a DeviceController. Load creates
 * the controller around the preview, input list, freeze and blank controls, so every other handler
 * needs Load to have run first. Connecting goes through ConnectionDlg. Only a live connection
 * replaces the current one; it then has its protocol's dataReceived routed to the controller and
 * enables the property-dialog buttons. Layout, input, freeze, blank and resolution choices go to
 * the controller, while the scale, image, audio and projector dialogs each get the current
 * connection and the controller's setup. Save and Load move that setup through XML files, showing
 * any result other than "OK" in an ErrorDialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using KMain;
using SydaLia.Connections;
using SydaLia.Protocols;
using SydaLiaDialogs;

namespace Teltavex
{
    public partial class MainForm : Form
    {
        private DeviceController controller;
        /// <summary>
        /// Null until the connect dialog yields a live connection; it is disconnected when replaced
        /// or when the form closes.
        /// </summary>
        private Connection connect;
        /// <summary>
        /// True only while cmbResolution_DropDown refills the list, so SelectedIndexChanged can
        /// tell the code's own changes from the user's.
        /// </summary>
        private bool fillingResolutions;

        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            controller = new DeviceController(null, ref preview, ref inputList, ref btnFreeze, ref btnBlank);
            controller.Init();
            // Called by hand so the list shows the setup's current resolution before the user
            // first opens it; the handler ignores sender and args.
            cmbResolution_DropDown(null, null);
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (connect != null)
                connect.Disconnect();
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            ConnectionDlg dlg = new ConnectionDlg();
            dlg.protocol = ProtocolName.PTeltavex728;
            dlg.ShowDialog(this);
            dlg.Dispose(); // the connection it made stays open
            // A cancelled or failed attempt returns here and leaves the current connection and its
            // subscription as they were.
            if (dlg.connect == null || !dlg.connect.isConnected())
                return;
            if (connect != null)
                connect.Disconnect();
            connect = dlg.connect;
            ((PTeltavexNative)connect.protocol).dataReceived += controller.pTeltavex_dataReceived;
            controller.SetConnection(connect);
            controller.RefreshView();
            // These buttons pass connect to their dialogs, so they stay disabled until a
            // connection exists.
            btnScale.Enabled = btnImage.Enabled = btnAudio.Enabled = btnProjector.Enabled = true;
        }

        private void inputList_InputClicked(int index)
        {
            // With window 1 active the clicked input becomes the PIP_SOURCE property; otherwise it
            // becomes the input of window 0.
            if (controller.GetSetup().ActiveWindow == 1)
                controller.UpdatePropertyChange("PIP_SOURCE", index);
            else
                controller.UpdateInputChange(0, index);
        }

        private void btnFull_Click(object sender, EventArgs e)
        {
            controller.fullWindow();
        }

        private void btnPip_Click(object sender, EventArgs e)
        {
            controller.PictureInPicture();
        }

        private void btnPbp_Click(object sender, EventArgs e)
        {
            controller.PicturePlusPicture();
        }

        private void btnSplit_Click(object sender, EventArgs e)
        {
            controller.SplitEqually();
        }

        private void btnFreeze_Click(object sender, EventArgs e)
        {
            // checked freeze button = live picture
            controller.freezeWindow(!btnFreeze.Checked);
        }

        private void btnBlank_Click(object sender, EventArgs e)
        {
            // Unlike freeze, the checked state is passed as is: checked means blank.
            controller.blankWindow(btnBlank.Checked);
        }

        private void cmbResolution_DropDown(object sender, EventArgs e)
        {
            List<string> lines = new List<string>();
            // The list and the line-for-index lookup below must come from the same table, chosen
            // by is730, or the selected line would not match the device's index.
            if (controller.GetSetup().is730)
                ResolutionDictionary_730.GetListOfResolutions(ref lines);
            else
                ResolutionDictionary.GetListOfResolutions(ref lines);
            // the device's own line, shown without sending it back
            int index = controller.GetSetup().OutputResolutionIndex;
            // Clearing the items and setting SelectedIndex raise SelectedIndexChanged; the flag
            // keeps those events from sending the resolution back to the device.
            fillingResolutions = true;
            cmbResolution.Items.Clear();
            cmbResolution.Items.AddRange(lines.ToArray());
            cmbResolution.SelectedIndex = controller.GetSetup().is730 ? ResolutionDictionary_730.GetLineFromIndex(index) : ResolutionDictionary.GetLineFromIndex(index);
            fillingResolutions = false;
        }

        private void cmbResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            int line = cmbResolution.SelectedIndex;
            // SelectedIndex is -1 while the list is empty or nothing is selected, and events
            // raised during the refill are not user choices.
            if (line < 0 || fillingResolutions)
                return;
            // GetIndexFromLine turns the list line back into the device's index, the reverse of
            // the lookup in cmbResolution_DropDown.
            if (controller.GetSetup().is730)
                controller.setOutputResolution(ResolutionDictionary_730.GetIndexFromLine(line));
            else
                controller.setOutputResolution(ResolutionDictionary.GetIndexFromLine(line));
        }

        private void btnScale_Click(object sender, EventArgs e)
        {
            ScalePropsDlg dlg = new ScalePropsDlg();
            dlg.SetConnection(connect);
            dlg.SetSetup(controller.GetSetup());
            dlg.ShowDialog(this);
        }

        private void btnImage_Click(object sender, EventArgs e)
        {
            ImagePropsDlg dlg = new ImagePropsDlg();
            dlg.SetConnection(connect);
            dlg.SetSetup(controller.GetSetup());
            dlg.ShowDialog(this);
        }

        private void btnAudio_Click(object sender, EventArgs e)
        {
            AudioPropsDlg dlg = new AudioPropsDlg();
            dlg.SetConnection(connect);
            dlg.SetSetup(controller.GetSetup());
            dlg.ShowDialog(this);
        }

        private void btnProjector_Click(object sender, EventArgs e)
        {
            projectorAnywhereDlg dlg = new projectorAnywhereDlg();
            dlg.SetConnection(connect);
            dlg.SetSetup(controller.GetSetup());
            dlg.ShowDialog(this);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
                return;
            // CreateXml returns "OK" on success and otherwise a message, which is shown as is.
            string result = DeviceSetup.CreateXml(saveFileDialog.FileName, controller.GetSetup());
            if (result != "OK")
                new ErrorDialog(result, true).ShowDialog(this);
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                return;
            DeviceSetup setup = controller.GetSetup();
            // ReadXml starts from the controller's current setup, passed by ref, and the
            // controller gets it back only if the read succeeded.
            string result = DeviceSetup.ReadXml(openFileDialog.FileName, ref setup);
            if (result != "OK")
            {
                new ErrorDialog(result, true).ShowDialog(this);
                return;
            }
            controller.SetSetup(setup);
            // LoadSetup runs after SetSetup and reports its own result with the same
            // "OK"-or-message convention.
            result = controller.LoadSetup();
            if (result != "OK")
                new ErrorDialog(result, true).ShowDialog(this);
        }
    }
}
