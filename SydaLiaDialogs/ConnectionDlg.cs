using System;
using System.Windows.Forms;
using SydaLia.Protocols;
using SydaLia.Connections;
using SydaLia.Parameters;
using KMain;
using System.Net;
using System.IO.Ports;
using SydaLia.Devices;
using System.Collections.Generic;

namespace SydaLiaDialogs
{
    /// <summary>
    /// Shows a connection dialog. The user can use this dialog in order to connect
    /// to any Telvilor device.
    /// </summary>
    public partial class ConnectionDlg : KMain.KDialog
    {
        /// <summary>
        /// Placeholder item for an empty USB list. The connect handler compares the combo text
        /// against it to refuse connecting, so it must never match a real port name.
        /// </summary>
        private const string _NOUSB = "NO USB DEVICES"; //Default message shown when there are no devices 

        /// <summary>
        /// Specifies what types of devices will be shown on the dialog.
        /// If it is set to true, then only devices which are known to be Telvilor devices will be shown.
        /// If it is set to false, then ALL USB devices will be shown, even non-Telvilor devices.
        /// </summary>
        public bool TelvilorDevicesOnly = true;

        public bool securityActivated = false; //if true, then the device is secured

        /// <summary>
        /// This property indicates if the serial tab will show combo box with
        /// different baud rates for selection.
        /// The default is that the combo box will not appear.
        /// </summary>
        public bool serialShowBaudRateSelection = false;
        public bool SerialShowBaudRateSelection
        {
            get { return serialShowBaudRateSelection; }
            set { serialShowBaudRateSelection = value; }
        }

        /// <summary>
        /// The selected connection. After a connection is chosen, it is saved
        /// in this field to be accessed from the outside.
        /// </summary>
        public Connection connect;

        /// <summary>
        /// A property indicating which protocol to use for the created connection.
        /// </summary>
        public ProtocolName protocol = ProtocolName.P3000;

        /// <summary>
        /// If true, returns all potential errors. The default is to return all errors
        /// </summary>
        public bool ShowErrors = true;

        /// <summary>
        /// TelvilorDevicesOnly is read here, before any caller can change it, so the first USB list
        /// always comes from the Telvilor lookup. A changed value only takes effect on Refresh
        /// Ports.
        /// </summary>
        public ConnectionDlg()
        {
            InitializeComponent();

            rbnEthernet.Checked = true;

            //Get current serial devices and add them to the combo box
            cmbUSBPorts.Items.Clear();

            List<string> list = new List<string>();
            if (TelvilorDevicesOnly)
            {
                list = SerialDevice.GetTelvilorSerialDevices();
            }
            else
            {
                list = SerialDevice.GetGeneralSerialDevices();
            }

            foreach (string port in list)
            {
                cmbUSBPorts.Items.Add(port);
            }

            if (cmbUSBPorts.Items.Count == 0)
            {
                cmbUSBPorts.Items.Add(_NOUSB);
            }
            // Items[0] always exists because the placeholder is added when the list is empty.
            cmbUSBPorts.Text = cmbUSBPorts.Items[0].ToString();

            cmbxSerialPort.Items.Clear();
            foreach (string port in SerialPort.GetPortNames())
            {
                cmbxSerialPort.Items.Add(port);
            }

            tb_udpAddress.EditText = SydaLia.Properties.Settings.Default.udpAddress;
            tb_udpPort.EditText = SydaLia.Properties.Settings.Default.udpPort;
            cmbxSerialPort.Text = SydaLia.Properties.Settings.Default.serialPort;
            cmbxSerialBaudRate.Text = SydaLia.Properties.Settings.Default.serialBaud;
            // The saved USB port replaces the first-item text chosen above.
            cmbUSBPorts.Text = SydaLia.Properties.Settings.Default.usbPort;

            // Each radio gets its own assignment because the three sit in separate panels and are
            // not grouped automatically. If the saved value is none of "UDP", "USB" or "RS232",
            // all three end unchecked and Connect takes the network path.
            string selection = SydaLia.Properties.Settings.Default.connectionSelected;
            rbnEthernet.Checked = selection.Equals("UDP") ? true : false;
            rbnUSB.Checked = selection.Equals("USB") ? true : false;
            rbnSerial.Checked = selection.Equals("RS232") ? true : false;
        }

        /// <summary>
        /// Stacks the visible panels from y=50 with a 10px gap and puts the buttons below them.
        /// Example with eth and serial but no baud selection: eth at 50, height 100 gives 160.
        /// Serial at 160, height 40 gives 210. Buttons at 210, form height 250.
        /// </summary>
        public void enableConnectionType(bool eth, bool serial, bool usb)
        {
            //looping the possible connections. Setting the location for each connection type depands on choices.
            int top_location = 50;

            pnl_ethernet.Visible = false;
            pnl_serial.Visible = false;
            pnl_usb.Visible = false;

            if (eth)
            {
                pnl_ethernet.Visible = true;
                pnl_ethernet.Location = new System.Drawing.Point(3, top_location);
                top_location += (pnl_ethernet.Height + 10);
            }
            if (serial)
            {
                pnl_serial.Visible = true;
                pnl_serial.Location = new System.Drawing.Point(3, top_location);
                // Read at call time, so set SerialShowBaudRateSelection before calling this. At
                // height 40 the baud row (y about 40) is clipped out of view.
                if (this.serialShowBaudRateSelection) 
                {
                    pnl_serial.Height = 74;
                }
                else
                {
                    pnl_serial.Height = 40;
                }
                top_location += (pnl_serial.Height + 10);
            }
            if (usb)
            {
                pnl_usb.Visible = true;
                pnl_usb.Location = new System.Drawing.Point(3, top_location);
                top_location += (pnl_usb.Height + 10);
            }

            // The extra 40 leaves room for the 23px button row.
            this.Height = top_location + 40;

            btn_connect.Location = new System.Drawing.Point(143, top_location);
            btn_cancel.Location = new System.Drawing.Point(226, top_location);
        }

        /// <summary>
        /// Define the list of supported baud rates for the serial port
        /// </summary>
        /// <param name="list"></param>
        public void setBaudRatesList(string[] list)
        {
            this.cmbxSerialBaudRate.Items.Clear();
            cmbxSerialBaudRate.Items.AddRange(list);
        }

        /// <summary>
        /// Default port may be set on the connection by the users choice.
        /// Use this property to set a default ethernet port on the connection page
        /// </summary>
        public string DefaultPort
        {
            get { return defaultPort; }
            set 
            { 
                defaultPort = value;
                this.tb_udpPort.EditText = this.defaultPort;
            }
        }

        /// <summary>
        /// A value indicating if the user chose ethernet or serial connection.
        /// </summary>
        public bool IsUDP = true;

        public string defaultPort = "";

        #region Connection Events
        delegate void protocol_dataReceivedDelegate(String[] data, String type, int kid);
        private void connect_ConnectionError()
        {
            if (ShowErrors)
            {
                ErrorDialog ed = new ErrorDialog("Connection time out", true);
                ed.ShowDialog();
            }
        }
        private void protocol_dataReceived(String[] data, String type, int kid)
        {
            if (!this.IsHandleCreated) //the dialog was closed: the connection's later answers are for its new owner
                return;
            // The protocol can raise this from the connection's receive thread. BeginInvoke posts
            // the call to the UI thread without waiting for it.
            if (this.InvokeRequired)
            {
                protocol_dataReceivedDelegate d = new protocol_dataReceivedDelegate(protocol_dataReceived);
                object[] oParms = new object[3] { data, type, kid };
                BeginInvoke(d, oParms);
            }
            else
            {
                // Assumes data has at least one element.
                Console.WriteLine("DATA " + data[0]);
                if (type == "HANDSHAKE")
                {
                    // Closing raises FormClosed, which saves the settings.
                    this.Close();
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// The previous connection is disconnected before the field is replaced by a new one.
        /// </summary>
        private void btn_connect_Click(object sender, EventArgs e)
        {
            //Turn off the connection and reset all protocol settings
            if (connect != null)
            {
                connect.Disconnect();
            }

            ConnectionParams p;
            if ((rbnSerial.Checked || rbnUSB.Checked))
            {
                ConnectionParamSerial paramterSerial = new ConnectionParamSerial();
                ErrorDialog ed;
                if (rbnUSB.Checked)
                {
                    if (this.cmbUSBPorts.Text == _NOUSB)
                    {
                        ed = new ErrorDialog("No USB devices were found.", true);
                        ed.ShowDialog();
                        return;
                    }

                    paramterSerial.Port = cmbUSBPorts.Text;
                    paramterSerial.connection_type = CONNECTION_TYPE.USB;
                }
                else
                {
                    paramterSerial.Port = this.cmbxSerialPort.Text;
                    // Int32.Parse throws on empty or non-numeric text. This call sits before the
                    // try below.
                    paramterSerial.baud = Int32.Parse(this.cmbxSerialBaudRate.Text);
                    paramterSerial.connection_type = CONNECTION_TYPE.SERIAL;
                }
                p = paramterSerial;

                ConnectionSerial c = new ConnectionSerial();
                c.ConnectionError += new Connection.ConnectionErrorHandler(connect_ConnectionError);
                connect = c;
                c.swithToP3k(paramterSerial.Port);
            }
            else
            {
                // Nothing in this dialog clears IsUDP, so TCP is used only when the caller sets it
                // to false. This branch also runs when no radio is checked.
                if (IsUDP)
                {
                    ConnectionParamsUDP param = new ConnectionParamsUDP();
                    string ip = this.tb_udpAddress.getIpValue();
                    // IPAddress.Parse throws FormatException on text that is not an address.
                    param.ipAddress = IPAddress.Parse(ip);
                    // A non-numeric port falls back to 50000.
                    try { param.port = Int32.Parse(tb_udpPort.EditText); }
                    catch { param.port = 50000; }
                    param.connection_type = CONNECTION_TYPE.UDP;
                    p = param;

                    ConnectionUDP udp = new ConnectionUDP();
                    udp.ConnectionError += new Connection.ConnectionErrorHandler(connect_ConnectionError);
                    connect = udp;
                }
                else
                {
                    ConnectionParamsTCP param = new ConnectionParamsTCP();
                    string ip = this.tb_udpAddress.getIpValue();
                    param.ipAddress = IPAddress.Parse(ip);
                    try { param.port = Int32.Parse(tb_udpPort.EditText); }
                    catch { param.port = 50000; }
                    param.connection_type = CONNECTION_TYPE.TCP;
                    p = param;

                    ConnectionTCP tcp = new ConnectionTCP();
                    tcp.ConnectionError += new Connection.ConnectionErrorHandler(connect_ConnectionError);
                    connect = tcp;
                }
            }

            //set the protocol before activating the connection
            switch (protocol)
            {
                // Only P2000 and the native protocols subscribe to dataReceived. So only they can
                // close the dialog on a HANDSHAKE. A protocol value not listed here leaves
                // connect.protocol unassigned.
                case ProtocolName.P3000:
                    Protocol3000 p3 = new Protocol3000();
                    connect.protocol = p3;
                    break;
                case ProtocolName.PTeltavex:
                    ProtocolLuments luments = new ProtocolLuments();
                    connect.protocol = luments;
                    break;
                case ProtocolName.P2000:
                    Protocol2000 p2 = new Protocol2000();
                    p2.dataReceived += new Protocol2000.dataReceivedHandler(protocol_dataReceived);
                    connect.protocol = p2;
                    break;
                case ProtocolName.PTeltavex747:
                    PTeltavexNative pnative = new PTeltavexNative(ProtocolName.PTeltavex747);
                    pnative.dataReceived += new PTeltavexNative.dataReceivedHandler(protocol_dataReceived);
                    connect.protocol = pnative;

                    //Connection can be with P-Teltavex Native protocol or K3 Native protocol
                    if (this.rbnSerial.Checked) {
                        ((ConnectionSerial)connect).DataEndByte = 62; //default value
                        // The casts hold because Serial being checked means connect and p were
                        // built as the serial types. The baud is forced to 115200 only when the
                        // user had no baud choice.
                        if (!this.serialShowBaudRateSelection)
                        {
                            ((ConnectionParamSerial)p).baud = 115200;
                        }
                    }
                    break;
                case ProtocolName.PTeltavex728:
                    PTeltavexNative native = new PTeltavexNative(ProtocolName.PTeltavex728);
                    native.dataReceived += new PTeltavexNative.dataReceivedHandler(protocol_dataReceived);
                    connect.protocol = native;

                    if (this.rbnSerial.Checked)
                    {
                        ((ConnectionSerial)connect).DataEndByte = 62; //default value
                        ((ConnectionParamSerial)p).baud = 9600;
                    }
                    break;
            }

            //Activate this connection so we will listen to incoming packets
            p.hasReceiveThread = true;

            try
            {
                connect.addConnectionParams(p);

                // The second connection is built from the same params object p. Its serial baud is
                // lowered to 9600 for the motor command and set back to 115200 before the main
                // connection opens.
                if (protocol == ProtocolName.PTeltavex)
                { // this is to take the motor to zero if connected by RS232 or LAN
                    Connection other_conn;
                    if (rbnSerial.Checked)
                    { //on serial port - move motor to zero with 9600 otherwise in 115200 the motor will move too fast and the connection will stay in baud 9600
                        other_conn = new ConnectionSerial();
                        ((ConnectionParamSerial)p).baud = 9600;
                    }
                    else
                    { //on LAN - move motor to zero
                        other_conn = new ConnectionUDP();
                    }
                    other_conn.addConnectionParams(p);

                    other_conn.Connect();
                    if (rbnSerial.Checked)
                        ((ConnectionSerial)other_conn)._isConnected = true;
                    System.Threading.Thread.Sleep(500);
                    other_conn.Send("Y 0 750 0\r");
                    other_conn.Disconnect();
                    if (rbnSerial.Checked)
                    {
                        ((ConnectionParamSerial)p).baud = 115200;
                    }
                }
                connect.Connect();
                // DialogResult is set to OK only when the ping answers and the connection reports
                // connected; setting it closes the modal dialog. If the ping answers but
                // isConnected is false, the connection stays open and the dialog stays up.
                if (connect.ping())
                {
                    if (connect.isConnected())
                    {
                        securityActivated = connect.isSecure();
                        this.DialogResult = DialogResult.OK;
                    }
                }
                else
                    connect.Disconnect(); //no answer: release the port and the receive thread

            }
            catch (Exception ex)
            {
                // Any failure while connecting is shown as a message, and the dialog stays open.
                MessageBox.Show(ex.Message);
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Close also raises FormClosed, so the settings are saved twice on cancel.
            saveProperties();
            this.Close();
        }

        private void btnRefreshPorts_Click(object sender, EventArgs e)
        {
            this.cmbUSBPorts.Items.Clear();

            List<string> list = new List<string>();
            if (TelvilorDevicesOnly)
            {
                list = SerialDevice.GetTelvilorSerialDevices();
            }
            else
            {
                list = SerialDevice.GetGeneralSerialDevices();
            }

            foreach (string port in list)
            {
                cmbUSBPorts.Items.Add(port);
            }

            if (cmbUSBPorts.Items.Count == 0)
            {
                cmbUSBPorts.Items.Add(_NOUSB);
            }
            cmbUSBPorts.Text = cmbUSBPorts.Items[0].ToString();
        }

        private void btnFactoryDefaultAddress_Click(object sender, EventArgs e)
        {
            tb_udpAddress.EditText = "192.168.1.39";

            if (string.IsNullOrEmpty(defaultPort))
                tb_udpPort.EditText = "50000";
            else
                tb_udpPort.EditText = defaultPort;
        }

         /// <summary>
         /// The radios live in different panels, so WinForms does not uncheck the others. This
         /// handler enforces a single choice.
         /// </summary>
         private void selectionChange_Click(object sender, EventArgs e)
        {
            rbnEthernet.Checked = false;
            rbnSerial.Checked = false;
            rbnUSB.Checked = false;
            ((RadioButton)sender).Checked = true;
        }
        private void saveProperties()
        {
            SydaLia.Properties.Settings.Default.udpAddress = tb_udpAddress.getText();
            SydaLia.Properties.Settings.Default.udpPort = tb_udpPort.EditText;
            SydaLia.Properties.Settings.Default.serialPort = cmbxSerialPort.Text;
            SydaLia.Properties.Settings.Default.serialBaud = cmbxSerialBaudRate.Text;
            SydaLia.Properties.Settings.Default.usbPort = cmbUSBPorts.Text;
            // Anything that is neither Ethernet nor USB, including no selection, is saved as
            // "RS232".
            SydaLia.Properties.Settings.Default.connectionSelected = rbnEthernet.Checked ? "UDP" : (rbnUSB.Checked ? "USB" : "RS232");
            SydaLia.Properties.Settings.Default.Save();


        }
        private void ConnectionDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            saveProperties();
        }

        /// <summary>
        /// This runs after the constructor loaded the saved port, so a caller-supplied default port
        /// wins over the saved one.
        /// </summary>
        private void ConnectionDlg_Load(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(defaultPort))
                this.tb_udpPort.EditText = defaultPort;
        }
        #endregion

    }
}
