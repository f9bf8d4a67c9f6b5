/*
 * Lets the user pick one sensor model for a port, builds the matching communication link and
 * device object, and tests in the background that the device answers before handing it to the
 * caller. ShowForm fills the list from a saved ranking of 21 type codes, filtered by OEM_Info.OEM
 * flags. ApplyButton_Click checks the selection and slave address, appends a new ConnectedPort to
 * a grown copy of the port array, moves the chosen type to the front of the ranking and starts
 * backgroundWorker1. DoWork polls the new port until the device reports valid data, too many bad
 * replies arrive, or the tries run out. RunWorkerCompleted then either passes the device and array
 * to the _add_sensor delegate or disposes the new port. The fields device and _port_list are
 * shared between the UI thread and the worker, and the Apply button stays disabled until ShowForm
 * runs again, so only one test runs at a time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Diagnostics;

namespace PelbeDex
{
    public partial class SensorList : Form
    {
        /// <summary>
        /// Callback set by ShowForm; RunWorkerCompleted calls it through Invoke with the tested
        /// device and the grown port array, and only when the test succeeded.
        /// </summary>
        private AddSensorDelegate _add_sensor;
        /// <summary>
        /// Port chosen by the caller; its description picks the list contents, and its comport or
        /// serialno is what each Apply branch opens the new link with.
        /// </summary>
        private RalsaRo.PortInfo _port_info;
        /// <summary>
        /// Working copy of the caller's port array. Apply replaces it with a larger array that
        /// holds the new port in its last slot, and the worker always reads that last slot.
        /// </summary>
        private RalsaRo.ConnectedPort[] _port_list;
        /// <summary>
        /// Device built by the latest Apply. It is set on the UI thread before the worker starts,
        /// polled by DoWork, then either handed to _add_sensor or cleared to null on failure.
        /// </summary>
        private RalsaRo.ConnectedDevice device;

        /// <summary>
        /// UART settings dialog, reset by ShowForm each time and opened by PortButton; only the
        /// type 3 branch of Apply reads its values.
        /// </summary>
        private Dialog_UARTparams port_settings;
        /// <summary>
        /// Set when the settings dialog returns OK; the type 3 branch then uses the dialog's baud,
        /// parity and stop bits instead of 9600, no parity, one stop bit. Nothing in this class
        /// clears it again.
        /// </summary>
        bool port_settings_changed;

        /// <summary>
        /// Number of sensor type codes, 0 to 20; these are the same values Apply stores in its
        /// local type and the values ShowForm matches against sensor_order.
        /// </summary>
        private const int sensor_count = 21;
        /// <summary>
        /// Saved ranking of type codes: slot 0 is the most recently applied type, and ShowForm
        /// lists entries in slot order.
        /// </summary>
        private byte[] sensor_order;

        /// <summary>
        /// Builds the controls, loads the ranking and prepares the worker and settings dialog; the
        /// list stays empty until ShowForm fills it.
        /// </summary>
        public SensorList()
        {
            // Creates every control and wires the event handlers, so the calls below that touch
            // backgroundWorker1, PortButton and ConnectingLabel must come after it.
            InitializeComponent();
            SetupSensorOrder();

            // RunWorkerCompleted treats a cancelled run as a failure only while this is true, so
            // DoWork's e.Cancel results depend on it being set.
            backgroundWorker1.WorkerSupportsCancellation = true;

            // Shown again by the selection handler only for the type 20 and type 3 entries.
            PortButton.Hide();

            port_settings = new Dialog_UARTparams();
            // Stays hidden until Apply starts a test, and RunWorkerCompleted hides it again.
            ConnectingLabel.Hide();
        }

        /// <summary>
        /// Loads sensor_order from the SensorOrder setting, stored as Base64. If the string can't
        /// be decoded or decodes to anything but 21 bytes, it falls back to the identity order 0,
        /// 1, 2, …, 20.
        /// </summary>
        private void SetupSensorOrder()
        {
            sensor_order = new byte[sensor_count];
            string sensor_order_str = global::PelbeDex.Properties.Settings.Default.SensorOrder;

            try
            {
                // Convert.FromBase64String throws on a null or malformed string; the catch turns
                // both cases into an empty array so the length check below rebuilds the default.
                sensor_order = Convert.FromBase64String(sensor_order_str);
            }
            catch
            {
                sensor_order = new byte[0];
            }

            // Length is the only check made on the saved bytes; their values are used as type
            // codes as they are.
            if (sensor_order.Length != sensor_count)  
            {
                sensor_order = new byte[sensor_count];
                
                // Identity order: slot i holds code i, so entries appear in type-code order.
                for (int i = 0; i < sensor_count; i++)
                    sensor_order[i] = (byte)i;
            }
        }

        /// <summary>
        /// Fills and shows the sensor list for one port. It returns without showing anything when
        /// add_sensor is null, because a successful test could not be reported. The ref parameter
        /// is only read here: _port_list takes its value, and the grown array reaches the caller
        /// through _add_sensor, not through this parameter.
        /// </summary>
        public void ShowForm(AddSensorDelegate add_sensor, RalsaRo.PortInfo port_info, ref RalsaRo.ConnectedPort[] port_list)
        {
            if (add_sensor == null)
                return;

            _add_sensor = add_sensor;
            _port_info = port_info;
            _port_list = port_list;

            // The list shows images from imageList1; each item's ImageIndex below is a position in
            // that list.
            listView1.SmallImageList = imageList1;
            listView1.LargeImageList = imageList1;

            // Resets the settings dialog every time the form is shown, before PortButton can open
            // it.
            port_settings.Setup(9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, -1);
  
            ClientSize = new Size(640, 480);

            int w = this.Size.Width;
            int h = this.Size.Height;

            // Clears entries from an earlier showing, so items never accumulate across calls.
            listView1.Items.Clear();

            bool ShowAll = false;

            // Reloads the ranking so an order saved by a previous Apply is reflected now.
            SetupSensorOrder();

            // A port whose description contains "NFC reader" gets a single entry and no slave
            // address controls, since the NFC branch of Apply uses a fixed address of 1.
            if (port_info.description.Contains("NFC reader"))
            {
                if (OEM_Info.OEM.PyroNFC_Supported || ShowAll) listView1.Items.Add(new ListViewItem { Text = OEM_Info.OEM.PyroNFC, ImageIndex = 6 });
                SlaveAddressLabel.Visible = false;
                SlaveAddressText.Visible = false;
                SlaveAddressWindow.Visible = false;
            }
            else
            {
                // Walks the ranking by position; at slot i, at most one of the rows below matches
                // sensor_order[i], so items are added in ranking order. Example: with a ranking
                // starting 2, 0, 1, the type 2 entry is listed first, then type 0, then type 1,
                // each only if its flag allows it.
                for (int i = 0; i < sensor_count; i++)
                {
                  // Each row pairs one type code with its item text and image; the text must match
                  // the string Apply compares against, or selecting the item will not reach its
                  // branch.
                  if (OEM_Info.OEM.PyroMini_Supported || ShowAll) if (sensor_order[i] == 0)  listView1.Items.Add(new ListViewItem { Text = OEM_Info.OEM.PyroMini, ImageIndex = 1 });
                  if (OEM_Info.OEM.FibreMini_Supported || ShowAll) if (sensor_order[i] == 1)  listView1.Items.Add(new ListViewItem { Text = OEM_Info.OEM.FibreMini, ImageIndex = 16 });
                  if (OEM_Info.OEM.ExTemp_Supported || ShowAll) if (sensor_order[i] == 2)  listView1.Items.Add(new ListViewItem { Text = OEM_Info.OEM.ExTemp, ImageIndex = 3 });
                  if (OEM_Info.OEM.ExTemp_Supported || ShowAll) if (sensor_order[i] == 3)  listView1.Items.Add(new ListViewItem { Text = OEM_Info.OEM.ExTemp + " (LCT485)", ImageIndex = 15 });
                  if (OEM_Info.OEM.PyroMiniBus_Supported || ShowAll) if (sensor_order[i] == 4)  listView1.Items.Add(new ListViewItem { Text = OEM_Info.OEM.PyroMiniBus, ImageIndex = 4 });
                  if (ShowAll) if (sensor_order[i] == 5)  listView1.Items.Add(new ListViewItem { Text = OEM_Info.OEM.PyroMiniUSB, ImageIndex = 8});
                  if (ShowAll) if (sensor_order[i] == 6)  listView1.Items.Add(new ListViewItem { Text = OEM_Info.OEM.PyroUSB, ImageIndex = 7});
                  if (ShowAll) if (sensor_order[i] == 7)  listView1.Items.Add(new ListViewItem { Text = OEM_Info.OEM.CI5344_Digi, ImageIndex = 12});
                  if (ShowAll) if (sensor_order[i] == 8)  listView1.Items.Add(new ListViewItem { Text = "CI5403 (19200,8N1)", ImageIndex = 5});
                  if (ShowAll) if (sensor_order[i] == 9)  listView1.Items.Add(new ListViewItem { Text = "RS Pro", ImageIndex = 9 });
                  if (ShowAll) if (sensor_order[i] == 10) listView1.Items.Add(new ListViewItem { Text = "CI5413 (HAMM)", ImageIndex = 13 });
                  if (ShowAll) if (sensor_order[i] == 11) listView1.Items.Add(new ListViewItem { Text = "CI5433 (9600,8N2)", ImageIndex = 5});
                  if (ShowAll) if (sensor_order[i] == 12) listView1.Items.Add(new ListViewItem { Text = "CI5441 (57600,8N1)", ImageIndex = 5});
                  if (ShowAll) if (sensor_order[i] == 13) listView1.Items.Add(new ListViewItem { Text = "CI5448 (57600,8E1)", ImageIndex = 5});
                  if (ShowAll) if (sensor_order[i] == 14) listView1.Items.Add(new ListViewItem { Text = "PyroCouple", ImageIndex = 0});
                  if (ShowAll) if (sensor_order[i] == 15) listView1.Items.Add(new ListViewItem { Text = "HID Sub-Assembly", ImageIndex = 11});
                  if (ShowAll) if (sensor_order[i] == 16) listView1.Items.Add(new ListViewItem { Text = "PM180 + PMB", ImageIndex = 10});
                  if (ShowAll) if (sensor_order[i] == 17) listView1.Items.Add(new ListViewItem { Text = "CI5456 (9600,8E1)", ImageIndex = 5});
                  if (ShowAll) if (sensor_order[i] == 18) listView1.Items.Add(new ListViewItem { Text = "PyroMini-OEM", ImageIndex = 12});
                  if (OEM_Info.OEM.PyroBus_Supported || ShowAll) if (sensor_order[i] == 19)  listView1.Items.Add(new ListViewItem { Text = OEM_Info.OEM.PyroBus, ImageIndex = 0});
                  if (OEM_Info.OEM.PyroCube_Supported || ShowAll) if (sensor_order[i] == 20) listView1.Items.Add(new ListViewItem { Text = OEM_Info.OEM.PyroCube, ImageIndex = 17 });
                }
                // Default slave address for the bus entries; the selection handler may overwrite
                // or lock it.
                SlaveAddressText.Text = "1";
                SlaveAddressLabel.Visible = true;
                SlaveAddressText.Visible = true;
                SlaveAddressWindow.Visible = true;
            }
            // Re-enables Apply, which the previous Apply call disabled while its test ran.
            ApplyButton.Enabled = true;
            this.Show();
        }

        /// <summary>
        /// Validates the selection and address, builds a new link and device for the chosen entry,
        /// starts the background test, and moves the chosen type to the front of the saved ranking.
        /// The branch is chosen by comparing the item text with the texts ShowForm used.
        /// </summary>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            int slaveAddress;
            // Text that is not an integer becomes 0, which the range check below rejects; "abc"
            // and "300" both end in the range error.
            if (!int.TryParse(SlaveAddressText.Text, out slaveAddress))
                slaveAddress = 0;
            byte type = 0;

            // With MultiSelect off, at most one item can be selected; the two checks still make
            // sure exactly one is before it is read.
            if (listView1.SelectedIndices.Count == 0)
            {
                MessageBox.Show("Select a sensor", "Add sensor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (listView1.SelectedIndices.Count > 1)
            {
                MessageBox.Show("Select ONE sensor", "Add sensor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The address must fit a byte and be non-zero, which makes the (byte)slaveAddress
            // casts in the branches lossless.
            if ((slaveAddress < 1) || (slaveAddress > 255))
            {
                MessageBox.Show("Enter an address in the range 1 - 255", "Add sensor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Disabled before starting the worker so a second click cannot call RunWorkerAsync
            // while the test is running, which BackgroundWorker rejects when busy; ShowForm
            // enables it again.
            ApplyButton.Enabled = false;

            // Safe because the checks above guarantee exactly one selected index.
            int index = listView1.SelectedIndices[0];

            // string.Compare returning 0 means the texts are equal (case-sensitive); each branch
            // sets type to the same code ShowForm matched for that text.
            if (string.Compare(listView1.Items[index].Text, OEM_Info.OEM.PyroMini) == 0)
            {
                // create the new ports list, and add this port
                type = 0;
                // Every branch follows the same pattern: grow the array by one, build a link, wrap
                // it in an InterfaceRequestList and a ConnectedPort in the new last slot, attach
                // one device with the slave address, then start the worker. Array.Resize allocates
                // a new array and copies the old entries, so the caller's array is left as it was.
                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                // Index of the new last slot. Example: a null list becomes length 1, giving slot
                // 0; a list of 2 is resized to 3, giving slot 2.
                int port_count = _port_list.Length - 1;

                // Link on the port's comport at 9600 baud, no parity, one stop bit, 8 data bits.
                RalsaRo.Modbus modbus = new RalsaRo.Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                // The ConnectedDevice gets the int address for display while the driver gets it as
                // a byte.
                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.PyroMini, new RalsaRo.PelbemexPyroMini((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                // DoWork will now poll this port's request list in _port_list's last slot.
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, OEM_Info.OEM.FibreMini) == 0)
            {

                // create the new ports list, and add this port
                type = 1;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // Same link settings as type 0; only the device driver differs.
                RalsaRo.Modbus modbus = new RalsaRo.Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.FibreMini, new RalsaRo.PelbemexFibreMini((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, OEM_Info.OEM.ExTemp) == 0)
            {
                // create the new ports list, and add this port
                type = 2;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // This type always uses address 125, ignoring the text box; the selection handler
                // shows 125 and locks the box to match.
                byte slave_addr = 125;

                // Test speciale port settings
                RalsaRo.Modbus modbus = new RalsaRo.Modbus(_port_info.comport, 1200, System.IO.Ports.Parity.Odd, System.IO.Ports.StopBits.One, 8, true);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);
 
                // The driver gets false as its third argument here, while the type 3 branch passes
                // true with the same driver class.
                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.ExTemp, new RalsaRo.PelbemexExTemp(slave_addr, request_list, false), slave_addr);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, OEM_Info.OEM.ExTemp + " (LCT485)") == 0)
            {
                // create the new ports list, and add this port
                type = 3;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // Type 3 uses Modbus2 and is the only branch whose link settings come from the
                // settings dialog.
                RalsaRo.Modbus2 modbus;
                RalsaRo.InterfaceRequestList request_list;
                if (port_settings_changed)
                {
                    // Used only after the dialog returned OK at least once since this form was
                    // created.
                    modbus = new RalsaRo.Modbus2(_port_info.comport, port_settings.Baud, port_settings.Parity, port_settings.StopBits, 8, false);

                }
                else
                {
                    modbus = new RalsaRo.Modbus2(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false);
                }
                // Applied to either link before the request list is built on it.
                modbus.SetDelay(1.0f);
                request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.ExTemp, new RalsaRo.PelbemexExTemp((byte)slaveAddress, request_list, true), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, OEM_Info.OEM.PyroMiniBus) == 0)
            {
                // create the new ports list, and add this port
                type = 4;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                RalsaRo.Modbus modbus = new RalsaRo.Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new RalsaRo.PelbemexPyroMiniBus((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, OEM_Info.OEM.PyroMiniUSB) == 0)
            {
                // create the new ports list, and add this port
                type = 5;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // FTDI_Modbus links are opened by _port_info.serialno rather than by the comport
                // name, unlike the Modbus links.
                RalsaRo.FTDI_Modbus modbus = new RalsaRo.FTDI_Modbus(_port_info.serialno, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                // The ConnectedPort still records comport and description, whichever link type was
                // opened.
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new RalsaRo.PelbemexPyroMiniBus((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, OEM_Info.OEM.PyroUSB) == 0)
            {
                // create the new ports list, and add this port
                type = 6;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                RalsaRo.Modbus modbus = new RalsaRo.Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.PyroUSB, new RalsaRo.PelbemexPyroUSB((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, "CI5344 Digi") == 0)
            {
                // create the new ports list, and add this port
                type = 7;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // The device name given here is a literal string, not the OEM_Info.OEM value
                // ShowForm uses for this entry's text.
                RalsaRo.FTDI_Modbus modbus = new RalsaRo.FTDI_Modbus(_port_info.serialno, 19200, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice("CI5344 Digi", new RalsaRo.PelbemexCI5344_Digi((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, "CI5403 (19200,8N1)") == 0)
            {

                // create the new ports list, and add this port
                type = 8;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // Same driver as type 4 but on a 19200 baud link.
                RalsaRo.Modbus modbus = new RalsaRo.Modbus(_port_info.comport, 19200, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new RalsaRo.PelbemexPyroMiniBus((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, "RS Pro") == 0)
            {

                // create the new ports list, and add this port
                type = 9;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                RalsaRo.Modbus modbus = new RalsaRo.Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice("RS Pro", new RalsaRo.PelbemexRSPro((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, "CI5413 (HAMM)") == 0)
            {

                // create the new ports list, and add this port
                type = 10;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // This link takes an extra trailing true argument and two stop bits.
                RalsaRo.FTDI_Modbus modbus = new RalsaRo.FTDI_Modbus(_port_info.serialno, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.Two, 8, false,true);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.PyroUSB, new RalsaRo.PelbemexCI5413((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, "CI5433 (9600,8N2)") == 0)
            {
                // create the new ports list, and add this port
                type = 11;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // Two stop bits at 9600 baud, no parity.
                RalsaRo.Modbus modbus = new RalsaRo.Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.Two, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new RalsaRo.PelbemexPyroMiniBus((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread
            }

            else if (string.Compare(listView1.Items[index].Text, "CI5441 (57600,8N1)") == 0)
            {
                // create the new ports list, and add this port
                type = 12;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;
                                     
                 // 57600 baud, no parity, one stop bit, on a plain Modbus link.
                 RalsaRo.Modbus modbus = new RalsaRo.Modbus(_port_info.comport, 57600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new RalsaRo.PelbemexPyroMiniBus((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread
            }

            else if (string.Compare(listView1.Items[index].Text, "CI5448 (57600,8E1)") == 0)
            {
                // create the new ports list, and add this port
                type = 13;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // 57600 baud with even parity, on a Modbus2 link.
                RalsaRo.Modbus2 modbus = new RalsaRo.Modbus2(_port_info.comport, 57600, System.IO.Ports.Parity.Even, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new RalsaRo.PelbemexPyroMiniBus((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread
            }

            else if (string.Compare(listView1.Items[index].Text, "PyroCouple") == 0)
            {

                // create the new ports list, and add this port
                type = 14;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // 2400 baud with the extra trailing true argument to FTDI_Modbus.
                RalsaRo.FTDI_Modbus modbus = new RalsaRo.FTDI_Modbus(_port_info.serialno, 2400, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, true);   // baudrate changed from 19200 to 2400 v1.0.3
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice("PyroCouple", new RalsaRo.PelbemexPyroCouple((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, "HID Sub-Assembly") == 0)
            {

                // create the new ports list, and add this port
                type = 15;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // 19200 baud link opened by serial number.
                RalsaRo.FTDI_Modbus modbus = new RalsaRo.FTDI_Modbus(_port_info.serialno, 19200, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice("HID Sub-Assembly", new RalsaRo.PelbemexHead((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, "PM180 + PMB") == 0)
            {

                // create the new ports list, and add this port
                type = 16;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                RalsaRo.Modbus modbus = new RalsaRo.Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                // The only branch that passes a third argument, 4096, to this driver.
                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new RalsaRo.PelbemexPyroMiniBus((byte)slaveAddress, request_list, 4096), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, "CI5456 (9600,8E1)") == 0)
            {
                // create the new ports list, and add this port
                type = 17;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // 9600 baud with even parity.
                RalsaRo.Modbus modbus = new RalsaRo.Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.Even, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new RalsaRo.PelbemexPyroMiniBus((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread
            }

            else if (string.Compare(listView1.Items[index].Text, "PyroMini-OEM") == 0)
            {

                // create the new ports list, and add this port
                type = 18;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // Same link and driver as type 14 but at 19200 baud.
                RalsaRo.FTDI_Modbus modbus = new RalsaRo.FTDI_Modbus(_port_info.serialno, 19200, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice("PyroCouple", new RalsaRo.PelbemexPyroCouple((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, OEM_Info.OEM.PyroBus) == 0)
            {

                // create the new ports list, and add this port
                type = 19;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // 9600 baud, no parity, one stop bit.
                RalsaRo.Modbus modbus = new RalsaRo.Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.PyroBus, new RalsaRo.PelbemexPyroBus((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, OEM_Info.OEM.PyroCube) == 0)
            {

                // create the new ports list, and add this port
                type = 20;

                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);

                int port_count = _port_list.Length - 1;

                // Two stop bits; the selection handler locks the address at 1 for this entry.
                RalsaRo.Modbus modbus = new RalsaRo.Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.Two, 8, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(modbus);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, modbus, request_list, true);

                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.PyroCube, new RalsaRo.PelbemexPyroCube((byte)slaveAddress, request_list), slaveAddress);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread

            }

            else if (string.Compare(listView1.Items[index].Text, OEM_Info.OEM.PyroNFC) == 0)
            {

                // create the new ports list, and add this port
                if (_port_list == null)
                    _port_list = new RalsaRo.ConnectedPort[1];
                else
                    Array.Resize(ref _port_list, _port_list.Length + 1);


                int port_count = _port_list.Length - 1;

                // NFC link opened on the comport, with no baud or parity given here.
                RalsaRo.NFC_Interface NFC = new RalsaRo.NFC_Interface(_port_info.comport);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(NFC);
                _port_list[port_count] = new RalsaRo.ConnectedPort(_port_info.description, _port_info.comport, NFC, request_list, true);

                // Fixed address 1, and the driver takes no slave address.
                device = new RalsaRo.ConnectedDevice(OEM_Info.OEM.PyroNFC, new RalsaRo.PelbemexPyroNFC(request_list), 1);
                _port_list[port_count].AddDevice(device);
                backgroundWorker1.RunWorkerAsync();                                           // Start test thread
                // Returning here skips the ranking update and the ConnectingLabel, so choosing the
                // NFC entry leaves the saved order unchanged.
                return;

            }

            // Moves type to slot 0 and shifts the entries that were ahead of it down by one.
            // Walking from the end, once the slot holding type is found, each slot from there up
            // takes the value of the slot before it. Example: order 0, 1, 2, 3, … with type 2:
            // slot 2 takes 1, slot 1 takes 0, then slot 0 becomes 2, giving 2, 0, 1, 3, …
            bool found = false;
            for (int i = sensor_count-1; i > 0; i--)
            {
                // If type is already in slot 0, the loop never finds it, nothing shifts, and slot
                // 0 is written with the same value.
                if (sensor_order[i] == type)
                    found = true;
                if (found)
                    sensor_order[i] = sensor_order[i-1];
            }

            sensor_order[ 0] = type;

            // Saved immediately, before the test result is known, so the next ShowForm lists this
            // type first even if the device did not answer.
            global::PelbeDex.Properties.Settings.Default.SensorOrder = Convert.ToBase64String(sensor_order);
            global::PelbeDex.Properties.Settings.Default.Save();

            // Stays visible until RunWorkerCompleted hides it.
            ConnectingLabel.Show();
        }

        /// <summary>
        /// Hides rather than closes, so the same instance can be shown again by ShowForm.
        /// </summary>
        private void ExitButton_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Adjusts the address box and PortButton for the selected entry. Type 20 forces address 1
        /// and shows PortButton; type 2 forces 125; the PyroUSB and PyroMiniUSB entries force 1;
        /// these are locked against editing. Type 3 keeps the box editable and shows PortButton.
        /// Every other selection, or no selection, unlocks the box and hides PortButton.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when the selection is cleared, so each test checks
            // the count before reading index 0.
            if (listView1.SelectedIndices.Count > 0 && (string.Equals(listView1.Items[listView1.SelectedIndices[0]].Text, OEM_Info.OEM.PyroCube)))
            {
                SlaveAddressText.Text = "1";
                SlaveAddressText.Enabled = false;
                PortButton.Show();
            }
            else
            {
                SlaveAddressText.Enabled = true;
                if (listView1.SelectedIndices.Count > 0 && (string.Equals(listView1.Items[listView1.SelectedIndices[0]].Text, OEM_Info.OEM.ExTemp)))
                {
                    SlaveAddressText.Text = "125";
                    SlaveAddressText.Enabled = false;
                }
                else if (listView1.SelectedIndices.Count > 0 && (string.Equals(listView1.Items[listView1.SelectedIndices[0]].Text, OEM_Info.OEM.PyroUSB)))
                {
                    SlaveAddressText.Text = "1";
                    SlaveAddressText.Enabled = false;
                }
                else if (listView1.SelectedIndices.Count > 0 && (string.Equals(listView1.Items[listView1.SelectedIndices[0]].Text, OEM_Info.OEM.PyroMiniUSB)))
                {
                    SlaveAddressText.Text = "1";
                    SlaveAddressText.Enabled = false;
                }
                else
                {
                    // Returns before the PortButton.Hide below so the settings button stays
                    // available for this entry.
                    if (listView1.SelectedIndices.Count > 0 && (string.Equals(listView1.Items[listView1.SelectedIndices[0]].Text, OEM_Info.OEM.ExTemp + " (LCT485)")))
                    {
                        PortButton.Show();
                        return;
                    }
                    SlaveAddressText.Enabled = true;
                }
                PortButton.Hide();
            }
        }


        /// <summary>
        /// Runs on a worker thread and polls the newly added port until the device has valid data
        /// (success, e.Cancel false), more than 20 bad replies in a row arrive, or all tries are
        /// used (both reported as e.Cancel true). It reads _port_list and device, which the UI
        /// thread set just before starting it.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // 6000 tries with a 10 ms sleep each gives at least about 60 seconds before the
            // timeout, plus the time spent in Process.
            int max_tries = 30 * 200;

            for (int i = 0; i < max_tries; i++)
            {
                // Drives the request list of the port Apply just added, which is always the last
                // array slot.
                _port_list[_port_list.Length - 1].request_list.Process();

                // Gives up early once more than 20 consecutive requests have failed instead of
                // waiting out the full timeout.
                if ((_port_list[_port_list.Length - 1].request_list.Diagnostics.BadInARowCount) > 20)
                {
                    e.Cancel = true;
                    return;
                }

                // Success as soon as the driver reports valid data; the remaining tries are
                // skipped.
                if (device.device.DataValid())
                {
                    e.Cancel = false;
                    return;
                }

                System.Threading.Thread.Sleep(10);
            }

            // Reached only when every try finished without valid data and without 21 bad replies
            // in a row.
            e.Cancel = true;          // Cancel
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

            // Runs on the UI thread after DoWork. A cancelled or failed run drops the new port and device.
            // Otherwise the device and the grown port list are handed to _add_sensor.
            if ((e.Error != null) || ((backgroundWorker1.WorkerSupportsCancellation == true) && (e.Cancelled == true)))
            {
                // Both an exception in DoWork and a cancel reported by DoWork end up here.
                MessageBox.Show("Device is not responding!", OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Cleared so the failed device is not passed on or reused.
                device = null;

                // Disposes only the link this Apply created; earlier entries in the array are not
                // touched.
                _port_list[_port_list.Length - 1].Dispose();       // This should not be disconnected, if it was opened by the main module

                // Drops this form's copy of the array; the caller still has its own array, which
                // Array.Resize never changed.
                _port_list = null;
                _port_info = null;
            }
            else
                this.Invoke(_add_sensor, device, _port_list);
            // Runs on both the success and failure paths, so the form always closes after a test.
            ConnectingLabel.Hide();
            this.Hide();
        }

        /// <summary>
        /// Opens the settings dialog modally; only an OK result marks the settings as changed, and
        /// only the type 3 branch of Apply reads them.
        /// </summary>
        private void PortButton_Click(object sender, EventArgs e)
        {
            if (port_settings.ShowDialog(this) == DialogResult.OK)
            {
                port_settings_changed = true;
            }
        }

    }
}
