/*
 * Lets the user pick a sensor model and slave address for a port, opens a transport to that port
 * and checks that the device answers before handing it to the caller. ShowForm fills the list from
 * the port description, the OEM support flags and a recent-use order of 24 codes kept in
 * application settings as Base64. ApplyButton_Click checks the address, appends a new
 * ConnectedPort holding one ConnectedDevice to the form's port array, moves the chosen code to the
 * front of the order and starts backgroundWorker1. The worker polls the newest port until the
 * device reports valid data, requests keep failing, the user cancels or about a minute passes. The
 * completion handler then either passes the device and the grown array to the caller's delegate or
 * disposes the new port, and in both cases hides the form.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Threading;
using System.Globalization;               // for CultureInfo
using Microsoft.Win32;

using FTD2XX_NET;                     

using RalsaRo;

namespace PelbeDex
{
    /// <summary>
    /// The form is hidden, not closed, on exit and after each connect attempt, so one instance is
    /// shown again through ShowForm. Fields set by one Apply stay in place until the worker
    /// completes, and ShowForm must run before Apply because it supplies the port and the array
    /// that Apply extends.
    /// </summary>
    public class Form_SensorList : System.Windows.Forms.Form
    {
    /// <summary>
    /// Receives the device and the port array after a successful connect. It is replaced on each
    /// ShowForm, even during a connect, so a finishing worker delivers to the newest delegate.
    /// </summary>
    private AddSensorDelegate _add_sensor_callback;

    /// <summary>
    /// Port chosen by the caller. Apply reads comport, serialno and description from it. A failed
    /// connect sets it to null, so ShowForm must set it again before the next Apply.
    /// </summary>
    private PortInfo _port_info = null;
    /// <summary>
    /// Working copy of the caller's port array. Apply replaces it with a new array that is one
    /// element longer, so the caller's own variable is not changed. The grown array reaches the
    /// caller only through the delegate.
    /// </summary>
    private ConnectedPort[] _connected_port_list = null;
    /// <summary>
    /// Device built by the latest Apply. DoWork polls its DataValid, and the completion handler
    /// either passes it on or clears it.
    /// </summary>
    private ConnectedDevice device = null;
    /// <summary>
    /// One dialog instance for the form's lifetime. The connects that test port_settings_changed
    /// read Baud, Parity and StopBits from it. ShowForm loads default values into it on every show.
    /// </summary>
    private Dialog_UARTparams port_settings;
    /// <summary>
    /// Set when the port dialog is confirmed with OK and never cleared in this form. Until then,
    /// the LCT485 and PyroMiniBus connects use 9600 8N1, and PyroCube 9600 8N2.
    /// </summary>
    private bool port_settings_changed = false;

    /// <summary>
    /// Number of sensor codes, 0 to 23. Both the list loop and the stored order depend on it. A
    /// stored order of any other length falls back to the default order, so changing this count
    /// discards the saved order.
    /// </summary>
    const int sensor_count = 24;
    /// <summary>
    /// Sensor codes ordered by recent use, with position 0 holding the code of the last connect
    /// started. ShowForm lists models in this order, and Apply rewrites it and saves it.
    /// </summary>
    private byte[] sensor_order;

    /// <summary>
    /// Owns designer components such as imageList1, so that Dispose releases them.
    /// </summary>
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.ListView listView1;
    private BitmapButton ExitButton;
    private BitmapButton ApplyButton;
    private System.Windows.Forms.ImageList imageList1;
    private System.Windows.Forms.TextBox SlaveAddressText;
    private BorderWindow SlaveAddressWindow;
    private System.Windows.Forms.Label SlaveAddressLabel;
    /// <summary>
    /// Runs the connect poll off the UI thread so the form stays responsive while a device is
    /// tried.
    /// </summary>
    private System.ComponentModel.BackgroundWorker backgroundWorker1;
    private BitmapButton PortButton;
    /// <summary>
    /// Visible only between a started connect and the worker's completion.
    /// </summary>
    private System.Windows.Forms.Label ConnectingLabel;

    // =============================================================
    public Form_SensorList()
    {
        // This call must come first, because the lines below use backgroundWorker1, PortButton and
        // ConnectingLabel, which it creates.
        InitializeComponent();
        // Loads the stored order once at construction. ShowForm loads it again on each show.
        SetupSensorOrder();

        // Needed so that ExitButton_Click can call CancelAsync. BackgroundWorker throws
        // InvalidOperationException from CancelAsync when cancellation is not supported.
        backgroundWorker1.WorkerSupportsCancellation = true;

        // The port button appears only when the selection handler picks a model that uses the port
        // dialog.
        PortButton.Hide();
        // Created once, so that settings confirmed in the dialog remain available to later
        // connects from this form.
        port_settings = new Dialog_UARTparams();

        ConnectingLabel.Hide();
    }

    // ========================================================
    private void SetupSensorOrder()
    {
        // Only a default. Both paths below replace this array.
        sensor_order = new byte[sensor_count];

        // The setting holds the byte array as a Base64 string, because application settings store
        // it as text.
        string s = Properties.Settings.Default.SensorOrder;
        try
        {
            // A string that is not valid Base64 throws FormatException, which the catch turns into
            // an empty array.
            sensor_order = Convert.FromBase64String(s);
        }
        catch
        {
            // An empty array fails the length check below and so gets the default order.
            sensor_order = new byte[0];
        }


        // check validity
        if (sensor_order.Length != sensor_count)
        {
            // Any decoded length other than 24 is replaced by the identity order 0, 1, …, 23, so
            // models are then listed by code. Only the length is checked; the byte values are used
            // as stored.
            sensor_order = new byte[sensor_count];
            for (int i = 0; i < sensor_count; i++)
            {
                sensor_order[i] = (byte)i;
            }
        }
    }

    // ========================================================
    public void ShowForm(AddSensorDelegate add_sensor, PortInfo port_info_list, ref ConnectedPort[] connected_port_list)
    {
        // Without a delegate nothing could receive a connected device, so the form is not shown at
        // all.
        if (add_sensor == null)
            return;

        _add_sensor_callback = add_sensor;
        // While a connect is still running, its port info and array stay untouched, because the
        // worker and the completion handler still use them. The list is still rebuilt, and Apply
        // stays disabled below.
        if (!backgroundWorker1.IsBusy)
        {
            _port_info = port_info_list;
            _connected_port_list = connected_port_list;
        }

        // The ImageIndex values below refer to imageList1 in the order InitializeComponent loads
        // it, e.g. 3 for the PyroMini picture and 5 for the LCT485 picture.
        listView1.SmallImageList = imageList1;
        listView1.LargeImageList = imageList1;

        // Loads 9600 baud, no parity and one stop bit into the dialog on every show.
        // port_settings_changed is not touched here.
        port_settings.Setup(9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, -1);


        // Fixes the client area at 640 by 480, matching the size the designer sets.
        this.ClientSize = new System.Drawing.Size(640, 480);

        int x = this.Size.Width;
        int y = this.Size.Height;

        // The list is rebuilt from scratch on each show, so entries follow the current order and
        // the current support flags.
        listView1.Items.Clear();

        // When true, every model is listed, including codes 5 to 19. When false, those codes never
        // appear and the OEM flags decide the rest.
        bool all_sensors = false;             // for test only

        // Reloaded from settings on each show. Apply saves the reordered array there as soon as a
        // connect starts.
        SetupSensorOrder();

        // PyroNFC
        if (port_info_list.description.Contains("NFC reader"))
        {
            // A port whose description contains "NFC reader" offers only the PyroNFC model. The
            // address controls are hidden, since the NFC connect always uses device address 1.
            if (OEM_Info.OEM.PyroNFC_Supported || all_sensors)
                listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.PyroNFC, ImageIndex = 0 });

            SlaveAddressLabel.Visible = false;
            SlaveAddressText.Visible = false;
            SlaveAddressWindow.Visible = false;
        }

        // ExTemp
        else if (string.Equals(port_info_list.description, OEM_Info.OEM.ExTemp))
        {
            // A port described exactly as the ExTemp model lists ExTemp and ExTempMini, and both
            // depend on ExTemp_Supported. Neither entry uses the typed address, because both
            // connect at the fixed address 125.
            if (OEM_Info.OEM.ExTemp_Supported || all_sensors)
                listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.ExTemp, ImageIndex = 1 });
            if (OEM_Info.OEM.ExTemp_Supported || all_sensors)
                listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.ExTempMini, ImageIndex = 2 });


            SlaveAddressLabel.Visible = false;
            SlaveAddressText.Visible = false;
            SlaveAddressWindow.Visible = false;

            // This branch offers no entry that uses the port dialog, so the button is hidden.
            PortButton.Visible = false;
        }

        // Others
        else
        {
            // Walks the stored order by position. For each position it adds the model whose code
            // equals sensor_order[i], so the list follows recent use. Example: with the order [2,
            // 0, 1, 3, …] and all flags on, ExTemp comes first, then PyroMini, then FibreMini,
            // then ExTemp (LCT485).
            for (int i = 0; i < sensor_count; i++)
            {
                // Codes 0, 1, 4, 20, 21 and 22 each depend on their own OEM support flag.
                if (OEM_Info.OEM.PyroMini_Supported || all_sensors)
                    if (sensor_order[i] == 0)
                        listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.PyroMini, ImageIndex = 3 });

                if (OEM_Info.OEM.FibreMini_Supported || all_sensors)
                    if (sensor_order[i] == 1)
                        listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.FibreMini, ImageIndex = 4 });

                if (OEM_Info.OEM.ExTemp_Supported || all_sensors)
                    if (sensor_order[i] == 2)
                        listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.ExTemp, ImageIndex = 1 });

                // Code 3 appends " (LCT485)", with a space, to the ExTemp name. Apply matches this
                // exact text, so the two strings must change together.
                if (OEM_Info.OEM.ExTemp_Supported || all_sensors)
                    if (sensor_order[i] == 3)
                        listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.ExTemp + " (LCT485)", ImageIndex = 5 });

                if (OEM_Info.OEM.PyroMiniBus_Supported || all_sensors)
                    if (sensor_order[i] == 4)
                        listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.PyroMiniBus, ImageIndex = 7 });

                // Codes 5 to 19 depend only on all_sensors, so they appear only when that local is
                // true.
                if (all_sensors)
                    if (sensor_order[i] == 5)
                        listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.PyroMiniUSB, ImageIndex = 8 });

                if (all_sensors)
                    if (sensor_order[i] == 6)
                        listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.PyroUSB, ImageIndex = 9 });

                if (all_sensors)
                    if (sensor_order[i] == 7)
                        listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.CI5344_Digi, ImageIndex = 10 });
                if (all_sensors)
                    if (sensor_order[i] == 8)
                        listView1.Items.Add(new ListViewItem() { Text = "PyroMini-OEM-C", ImageIndex = 10 });
                if (all_sensors)
                    if (sensor_order[i] == 9)
                        listView1.Items.Add(new ListViewItem() { Text = "PyroMini-OEM-V", ImageIndex = 10 });
                // Several labels carry their serial settings in brackets. Apply compares each
                // label literally, so a change to a label here must be repeated in the matching
                // Apply branch.
                if (all_sensors)
                    if (sensor_order[i] == 10)
                        listView1.Items.Add(new ListViewItem() { Text = "CI5403 (19200,8N1)", ImageIndex = 7 });
                if (all_sensors)
                    if (sensor_order[i] == 11)
                        listView1.Items.Add(new ListViewItem() { Text = "RS Pro", ImageIndex = 12 });
                if (all_sensors)
                    if (sensor_order[i] == 12)
                        listView1.Items.Add(new ListViewItem() { Text = "CI5413 (HAMM)", ImageIndex = 11 });
                if (all_sensors)
                    if (sensor_order[i] == 13)
                        listView1.Items.Add(new ListViewItem() { Text = "CI5433 (9600,8N2)", ImageIndex = 7 });
                if (all_sensors)
                    if (sensor_order[i] == 14)
                        listView1.Items.Add(new ListViewItem() { Text = "CI5441 (57600,8N1)", ImageIndex = 7 });
                if (all_sensors)
                    if (sensor_order[i] == 15)
                        listView1.Items.Add(new ListViewItem() { Text = "CI5448 (57600,8E1)", ImageIndex = 7 });
                if (all_sensors)
                    if (sensor_order[i] == 16)
                        listView1.Items.Add(new ListViewItem() { Text = "PyroCouple", ImageIndex = 6 });
                if (all_sensors)
                    if (sensor_order[i] == 17)
                        listView1.Items.Add(new ListViewItem() { Text = "HID Sub-Assembly", ImageIndex = 13 });
                if (all_sensors)
                    if (sensor_order[i] == 18)
                        listView1.Items.Add(new ListViewItem() { Text = "PM180 + PMB", ImageIndex = 15 });
                if (all_sensors)
                    if (sensor_order[i] == 19)
                        listView1.Items.Add(new ListViewItem() { Text = "CI5456 (9600,8E1)", ImageIndex = 7 });

                if (OEM_Info.OEM.PyroBus_Supported || all_sensors)
                    if (sensor_order[i] == 20)
                        listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.PyroBus, ImageIndex = 6 });

                if (OEM_Info.OEM.PyroCube_Supported || all_sensors)
                    if (sensor_order[i] == 21)
                        listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.PyroCube, ImageIndex = 14 });

                if (OEM_Info.OEM.ExTempMini_Supported || all_sensors)
                    if (sensor_order[i] == 22)
                        listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.ExTempMini, ImageIndex = 2 });
                // No space appears before "(LCT485)" here, unlike code 3. Apply compares with the
                // same spacing.
                if (OEM_Info.OEM.ExTemp_Supported || all_sensors)
                    if (sensor_order[i] == 23)
                        listView1.Items.Add(new ListViewItem() { Text = OEM_Info.OEM.ExTempMini + "(LCT485)", ImageIndex = 5 });
            }


            // The address starts at 1 on each show for this branch. The selection handler may
            // overwrite it when the first item is selected below.
            SlaveAddressText.Text = "1";

            // The controls are made visible again because an earlier show for an NFC or ExTemp
            // port may have hidden them.
            SlaveAddressLabel.Visible = true;
            SlaveAddressText.Visible = true;
            SlaveAddressWindow.Visible = true;
        }

        // Apply stays disabled while a previous connect still runs. Otherwise it is re-enabled
        // here, which is the only place that turns it back on after Apply disables it.
        ApplyButton.Enabled = !backgroundWorker1.IsBusy;                     // assume good answer

        listView1.Focus();
        // Selecting item 0 raises SelectedIndexChanged, which sets the address box and the port
        // button for the first model. The list must hold at least one item at this point.
        listView1.Items[0].Selected = true;

        // The form is shown without blocking. ShowForm returns at once, and the result arrives
        // later through the delegate.
        this.Show();
    }


    // =============================================================
    private void KeyPressed(object sender, KeyPressEventArgs e)
    {
        // Enter starts a connect only while Apply is enabled. Apply disables itself once
        // validation passes, so a repeated Enter cannot call RunWorkerAsync again on a busy
        // worker.
        if (ApplyButton.Enabled && e.KeyChar == '\r')
        {
            ApplyButton_Click(sender, null);
        }
        else if (e.KeyChar == (char)27)
        {
            // Escape (char 27) acts like the Exit button and cancels any connect that is running.
            ExitButton_Click(sender, null);
        }
    }

    // =============================================================
    private void ApplyButton_Click(object sender, System.EventArgs e)
    {
        int SlaveAddress;

        try
        {
            // Convert.ToInt32 throws FormatException for text that is not a number and
            // OverflowException for values beyond Int32. Both are reported as an invalid address.
            // The range is checked separately below.
            SlaveAddress = Convert.ToInt32(SlaveAddressText.Text);
        }
        catch
        {
            MessageBox.Show("Enter a valid address in the range 1 - 255", "Sensor List", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        if (listView1.SelectedIndices.Count == 0)
        {
            MessageBox.Show("Select a sensor", "Sensor List", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }
        // The designer turns MultiSelect off, so this case is not expected from the mouse. The
        // check still stops a connect with an unclear choice.
        if (listView1.SelectedIndices.Count > 1)
        {
            MessageBox.Show("Select ONE sensor", "Sensor List", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // The range 1 to 255 keeps the byte casts below exact; for example, "300" parses but is
        // rejected here. The text is checked even for models that ignore it, such as ExTemp (fixed
        // at 125) and PyroNFC (fixed at 1).
        if (SlaveAddress < 1 || SlaveAddress > 255)
        {
            MessageBox.Show("Enter an address in the range 1 - 255", "Sensor List", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // Disabled before the connect starts. Only a later ShowForm enables it again, so each show
        // of the form starts at most one connect.
        ApplyButton.Enabled = false;                    // good start

        // The code saved to the front of sensor_order below. It stays 0 if no branch matches the
        // selected text.
        int sensor_no = 0;
        // Branches are chosen by the item's text, not by its index, so the order of the list does
        // not matter here.
        int sensor_index = listView1.SelectedIndices[0];
        bool had_sensor;

        // Each branch follows the same steps: grow the port array by one, build a transport and
        // its InterfaceRequestList, wrap them in a ConnectedPort at the last index, attach one
        // ConnectedDevice, and start the worker.
        if (string.Equals(listView1.Items[sensor_index].Text, OEM_Info.OEM.PyroMini))
        {
            sensor_no = 0;

            // A null array starts with a single slot. Otherwise Array.Resize copies into a new
            // array one element longer; e.g. 2 ports become 3, and the new port goes at index 2.
            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            // The new port is always the last element. DoWork and the failure path in
            // RunWorkerCompleted both rely on this.
            int i = _connected_port_list.Length - 1;

            // Plain Modbus on the COM port at 9600 baud, 8N1, with DTR and RTS off.
            Modbus MB1 = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);            // port, baud, parity, stopbits, byte size, dtr, rts
            // The request list carries the device traffic over MB1. DoWork drives it by calling
            // Process.
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            // The address check above keeps the value within a byte for the driver.
            // ConnectedDevice also keeps the int value.
            device = new ConnectedDevice(OEM_Info.OEM.PyroMini, new PelbemexPyroMini((byte)SlaveAddress, IRL), SlaveAddress);
            _connected_port_list[i].AddDevice(device);

            // Returns at once. The worker polls on another thread while the rest of this method
            // runs on the UI thread.
            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, OEM_Info.OEM.FibreMini))
        {
            sensor_no = 1;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;

            Modbus MB1 = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);            // port, baud, parity, stopbits, byte size, dtr, rts
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice(OEM_Info.OEM.FibreMini, new PelbemexFibreMini((byte)SlaveAddress, IRL), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, OEM_Info.OEM.ExTemp))
        {
            sensor_no = 2;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;

            // ExTemp runs at 1200 baud with odd parity and DTR on. It ignores the typed address,
            // because the driver and ConnectedDevice both get 125, the value the selection handler
            // shows in the locked box.
            Modbus MB1 = new Modbus(_port_info.comport, 1200, System.IO.Ports.Parity.Odd, System.IO.Ports.StopBits.One, 8, true, false);
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice(OEM_Info.OEM.ExTemp, new PelbemexExTemp(125, IRL, false), 125);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, OEM_Info.OEM.ExTemp + " (LCT485)"))
        {
            sensor_no = 3;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;


            // Modbus2 rather than Modbus. It uses the port dialog's values once that dialog has
            // been confirmed, and otherwise 9600 8N1. The selection handler offers the port button
            // for this entry.
            Modbus2 MB1;
            if (port_settings_changed)
                MB1 = new Modbus2(_port_info.comport, port_settings.Baud, port_settings.Parity, port_settings.StopBits, 8, false, false);                   // port, baud, parity, stopbits, byte size, dtr, rts
            else
                MB1 = new Modbus2(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);                 // port, baud, parity, stopbits, byte size, dtr, rts
            
            // SetDelay is applied to the transport before the request list wraps it, as in the
            // ExTempMini LCT485 branch.
            MB1.SetDelay(1);
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);               

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            // Unlike the plain ExTemp branch, this one passes the typed address and true to the
            // driver.
            device = new ConnectedDevice(OEM_Info.OEM.ExTemp, new PelbemexExTemp((byte)SlaveAddress, IRL, true), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, OEM_Info.OEM.PyroMiniBus))
        {
            sensor_no = 4;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;


            // The selection handler never shows the port button for PyroMiniBus, but a setting
            // confirmed for another entry on this form still applies here, because the flag is
            // never cleared.
            Modbus2 MB1;
            if (port_settings_changed)
                MB1 = new Modbus2(_port_info.comport, port_settings.Baud, port_settings.Parity, port_settings.StopBits, 8, false, false);                // port, baud, parity, stopbits, byte size, dtr, rts
            else
                MB1 = new Modbus2(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);                 // port, baud, parity, stopbits, byte size, dtr, rts

            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new PelbemexPyroMiniBus((byte)SlaveAddress, IRL), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    //sensor_no

            backgroundWorker1.RunWorkerAsync();
        }

        // PMUSB
        else if (string.Equals(listView1.Items[sensor_index].Text, OEM_Info.OEM.PyroMiniUSB))
        {
            sensor_no = 5;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;


            // FTDI_Modbus opens the adapter by the serial number in the port info instead of by
            // COM port name. The ConnectedPort still records the COM port.
            FTDI_Modbus MB1 = new FTDI_Modbus(_port_info.serialno, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);                // port, baud, parity, stopbits, byte size, dtr, rts
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            // This entry is registered under the PyroMiniBus name with the PyroMiniBus driver, not
            // under the PyroMiniUSB name.
            device = new ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new PelbemexPyroMiniBus((byte)SlaveAddress, IRL), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    //sensor_no

            backgroundWorker1.RunWorkerAsync();
        }

        // PU
        else if (string.Equals(listView1.Items[sensor_index].Text, OEM_Info.OEM.PyroUSB))
        {
            sensor_no = 6;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;

            // Plain Modbus at 9600 8N1 on the COM port. The selection handler locks the address at
            // 1 for this model.
            Modbus MB1 = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);            // port, baud, parity, stopbits, byte size, dtr, rts
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice(OEM_Info.OEM.PyroUSB, new PelbemexPyroUSB((byte)SlaveAddress, IRL), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }

        // CI5344
        else if (string.Equals(listView1.Items[sensor_index].Text, OEM_Info.OEM.CI5344_Digi))
        {
            sensor_no = 7;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;
            // Over FTDI at 19200 baud, 8N1.
            FTDI_Modbus MB1 = new FTDI_Modbus(_port_info.serialno, 19200, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);            // port, baud, parity, stopbits, byte size, dtr, rts
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice(OEM_Info.OEM.CI5344_Digi, new PelbemexCI5344_Digi((byte)SlaveAddress, IRL), SlaveAddress);

            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, "PyroMini-OEM-C"))
        {
            sensor_no = 8;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;
            // Connects at 19200 over FTDI and is registered as PyroCouple with the PyroCouple
            // driver.
            FTDI_Modbus MB1 = new FTDI_Modbus(_port_info.serialno, 19200, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);            // port, baud, parity, stopbits, byte size, dtr, rts

            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);

            device = new ConnectedDevice("PyroCouple", new PelbemexPyroCouple((byte)SlaveAddress, IRL), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, "PyroMini-OEM-V"))
        {
            sensor_no = 9;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;
            FTDI_Modbus MB1 = new FTDI_Modbus(_port_info.serialno, 19200, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);            // port, baud, parity, stopbits, byte size, dtr, rts

            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);

            // Same transport as OEM-C, but registered under the CI5344_Digi name with that driver.
            device = new ConnectedDevice(OEM_Info.OEM.CI5344_Digi, new PelbemexCI5344_Digi((byte)SlaveAddress, IRL), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, "CI5403 (19200,8N1)"))
        {
            sensor_no = 10;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;
            // 19200 8N1 on the COM port, as the label states. The device is registered under the
            // PyroMiniBus name and driver.
            Modbus MB1 = new Modbus(_port_info.comport, 19200, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);            //port, baud, parity, stopbits, byte size, dtr, rts
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new PelbemexPyroMiniBus((byte)SlaveAddress, IRL), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, "RS Pro"))
        {
            sensor_no = 11;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;
            // Plain Modbus at 9600 8N1 with the RS Pro driver.
            Modbus MB1 = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);            // port, baud, parity, stopbits, byte size, dtr, rts
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice("RS Pro", new PelbemexRSPro((byte)SlaveAddress, IRL), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }


        else if (string.Equals(listView1.Items[sensor_index].Text, "CI5413 (HAMM)"))
        {
            sensor_no = 12;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;

            // Over FTDI at 9600 baud with no parity, two stop bits and RTS on.
            FTDI_Modbus MB1 = new FTDI_Modbus(_port_info.serialno, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.Two, 8, false, true);                //port, baud, parity, stopbits, byte size, dtr, rts
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);

            // The CI5413 driver is registered under the PyroUSB name.
            device = new ConnectedDevice(OEM_Info.OEM.PyroUSB, new PelbemexCI5413((byte)SlaveAddress, IRL), SlaveAddress);      // PYROUSB Address
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, "CI5433 (9600,8N2)"))
        {
            sensor_no = 13;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;
            // Two stop bits, matching the 8N2 in the label. The device is registered as
            // PyroMiniBus.
            Modbus MB1 = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.Two, 8, false, false);            //port, baud, parity, stopbits, byte size, dtr, rts
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new PelbemexPyroMiniBus((byte)SlaveAddress, IRL), SlaveAddress);       // PYROMINIBUS Address
            _connected_port_list[i].AddDevice(device);    //sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, "CI5441 (57600,8N1)"))
        {
            sensor_no = 14;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;
            // 57600 baud 8N1 on the COM port, with the PyroMiniBus driver.
            Modbus MB1 = new Modbus(_port_info.comport, 57600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);            //port, baud, parity, stopbits, byte size, dtr, rts
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new PelbemexPyroMiniBus((byte)SlaveAddress, IRL), SlaveAddress);     // PyroMiniBus Address
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, "CI5448 (57600,8E1)"))
        {
            sensor_no = 15;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;

            // Modbus2 at 57600 baud with even parity, matching the 8E1 in the label.
            Modbus2 MB1 = new Modbus2(_port_info.comport, 57600, System.IO.Ports.Parity.Even, System.IO.Ports.StopBits.One, 8, false, false);                    //port, baud, parity, stopbits, byte size, dtr, rts
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new PelbemexPyroMiniBus((byte)SlaveAddress, IRL), SlaveAddress);        // PyroMiniBus Addresss
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, "PyroCouple"))
        {
            sensor_no = 16;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;

            // Over FTDI at 2400 baud with RTS on.
            FTDI_Modbus MB1 = new FTDI_Modbus(_port_info.serialno, 2400, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, true);            //port, baud, parity, stopbits, byte size, dtr, rts
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice("PyroCouple", new PelbemexPyroCouple((byte)SlaveAddress, IRL), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, "HID Sub-Assembly"))
        {
            sensor_no = 17;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;
            // Over FTDI at 19200 8N1 with the head driver, registered under its list label.
            FTDI_Modbus MB1 = new FTDI_Modbus(_port_info.serialno, 19200, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);            // port, baud, parity, stopbits, byte size, dtr, rts

            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);

            device = new ConnectedDevice("HID Sub-Assembly", new PelbemexHead((byte)SlaveAddress, IRL), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, "PM180 + PMB"))
        {
            sensor_no = 18;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;
            Modbus MB1 = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);            // port, baud, parity, stopbits, byte size, dtr, rts

            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);

            // Same as a PyroMiniBus connect at 9600 8N1, except that the driver gets the extra
            // argument 0x1000.
            device = new ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new PelbemexPyroMiniBus((byte)SlaveAddress, IRL, 0x1000), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }

        else if (string.Equals(listView1.Items[sensor_index].Text, "CI5456 (9600,8E1)"))
        {
            sensor_no = 19;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;

            // Plain Modbus at 9600 baud with even parity, matching the 8E1 in the label.
            Modbus MB1 = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.Even, System.IO.Ports.StopBits.One, 8, false, false);                    //port, baud, parity, stopbits, byte size, dtr, rts
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice(OEM_Info.OEM.PyroMiniBus, new PelbemexPyroMiniBus((byte)SlaveAddress, IRL), SlaveAddress);        // PyroMiniBus Addresss
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }

        else if (string.Equals(listView1.Items[sensor_index].Text, OEM_Info.OEM.PyroBus))
        {
            sensor_no = 20;

            // PyroBus
            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;

            // Plain Modbus at 9600 8N1 with the PyroBus driver.
            Modbus MB1 = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);            // port, baud, parity, stopbits, byte size, dtr, rts
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice(OEM_Info.OEM.PyroBus, new PelbemexPyroBus((byte)SlaveAddress, IRL), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, OEM_Info.OEM.PyroCube))
        {
            sensor_no = 21;

            // PyroCube
            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;

            // The port dialog's settings once it was confirmed, otherwise 9600 8N2. The selection
            // handler forces the address to 1 for this model.
            Modbus MB1;
            if (port_settings_changed)
                MB1 = new Modbus(_port_info.comport, port_settings.Baud, port_settings.Parity, port_settings.StopBits, 8, false, false);            // port, baud, parity, stopbits, byte size, dtr, rts
            else
                MB1 = new Modbus(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.Two, 8, false, false);            // port, baud, parity, stopbits, byte size, dtr, rts
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice(OEM_Info.OEM.PyroCube, new PelbemexPyroCube((byte)SlaveAddress, IRL), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, OEM_Info.OEM.ExTempMini))
        {
            sensor_no = 22;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;

            // Same serial settings and fixed address 125 as the plain ExTemp branch, but on
            // Modbus2 with the ExTempMini driver.
            Modbus2 MB1 = new Modbus2(_port_info.comport, 1200, System.IO.Ports.Parity.Odd, System.IO.Ports.StopBits.One, 8, true, false);
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice(OEM_Info.OEM.ExTempMini, new PelbemexExTempMini(125, IRL, false), 125);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();

        }
        else if (string.Equals(listView1.Items[sensor_index].Text, OEM_Info.OEM.ExTempMini + "(LCT485)"))
        {
            sensor_no = 23;

            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }

            int i = _connected_port_list.Length - 1;


            // Uses the dialog's values once the dialog has been confirmed, even though the
            // selection handler shows the port button only for ExTemp (LCT485) and PyroCube.
            Modbus2 MB1;
            if (port_settings_changed)
                MB1 = new Modbus2(_port_info.comport, port_settings.Baud, port_settings.Parity, port_settings.StopBits, 8, false, false);               // port, baud, parity, stopbits, byte size, dtr, rts
            else
                MB1 = new Modbus2(_port_info.comport, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);                 // port, baud, parity, stopbits, byte size, dtr, rts

            MB1.SetDelay(1);
            InterfaceRequestList IRL = new InterfaceRequestList(MB1);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, MB1, IRL, true);


            device = new ConnectedDevice(OEM_Info.OEM.ExTempMini, new PelbemexExTempMini((byte)SlaveAddress, IRL, true), SlaveAddress);
            _connected_port_list[i].AddDevice(device);    // sensor_no

            backgroundWorker1.RunWorkerAsync();
        }
        else if (string.Equals(listView1.Items[sensor_index].Text, OEM_Info.OEM.PyroNFC))
        {
            // An NFC_Interface on the COM port takes the place of the Modbus transport, and the
            // device address is fixed at 1.
            if (_connected_port_list == null)
            {
                _connected_port_list = new ConnectedPort[1];
            }
            else
            {
                Array.Resize(ref _connected_port_list, _connected_port_list.Length + 1);
            }


            int i = _connected_port_list.Length - 1;
            NFC_Interface NFC_PyroMini = new NFC_Interface(_port_info.comport);
            InterfaceRequestList IRL = new InterfaceRequestList(NFC_PyroMini);

            _connected_port_list[i] = new ConnectedPort(_port_info.description, _port_info.comport, NFC_PyroMini, IRL, true);

            device = new ConnectedDevice(OEM_Info.OEM.PyroNFC, new PelbemexPyroNFC(IRL), 1);
            _connected_port_list[i].AddDevice(device);       // other sensor_ids are different for backwards compatability, for NFC its 1

            backgroundWorker1.RunWorkerAsync();

            // Returns before the order update and before ConnectingLabel is shown, because PyroNFC
            // has no code among the 24. The worker still runs and completes as it does for the
            // other models.
            return;          // no port settings used here
        }

        // make list of available sensors
        had_sensor = false;
        // Moves the chosen code to the front. Walking down from index 23, once the code is found,
        // each slot from there down to index 1 takes the value of the slot before it. Example: [0,
        // 1, 2, 3, …] with code 2 gives slot 2 = 1, slot 1 = 0, and then [2, 0, 1, 3, …] after the
        // next line.
        for (int i = (sensor_count - 1); i > 0; i--)
        {
            if (sensor_order[i] == sensor_no)
                had_sensor = true;

            if (had_sensor)
                sensor_order[i] = sensor_order[i - 1];
        }
        // If the code was already first, the loop moved nothing and this writes the same value
        // again.
        sensor_order[0] = (byte)sensor_no;
        // Saved when the connect starts, not when it succeeds, so a failed attempt still moves the
        // model to the top.
        Properties.Settings.Default.SensorOrder = Convert.ToBase64String(sensor_order);
        Properties.Settings.Default.Save();


        // Stays visible until RunWorkerCompleted hides it.
        ConnectingLabel.Show();
    }


    // =============================================================
    private void ExitButton_Click(System.Object sender, System.EventArgs e)
    {
        if (backgroundWorker1.IsBusy)
        {
            // DoWork sees the request within one poll step. The completion handler then reports
            // that the device is not responding and disposes the new port.
            backgroundWorker1.CancelAsync();
        }

        // Hidden, not closed, so ShowForm can show this instance again. A cancelled connect still
        // completes after the form is hidden.
        this.Hide();
    }

    // =============================================================
    private void listView1_SelectedIndexChanged(object sender, EventArgs e)
    {

        // PyroCube always uses address 1, so the text is set and locked, and the port button is
        // offered for its serial settings.
        if (listView1.SelectedIndices.Count > 0)
            if (string.Equals(listView1.Items[listView1.SelectedIndices[0]].Text, OEM_Info.OEM.PyroCube))
            {
                SlaveAddressText.Text = "1";
                SlaveAddressText.Enabled = false;

                PortButton.Show();
                return;
            }

        // Unlocked first, so switching away from a locked model leaves the box editable. The text
        // keeps its last value, e.g. 125 after ExTemp was selected.
        SlaveAddressText.Enabled = true;          // normal case

        
        if (listView1.SelectedIndices.Count > 0 && string.Equals(listView1.Items[listView1.SelectedIndices[0]].Text, OEM_Info.OEM.ExTemp))         
        {
            // Matches the fixed address 125 that the ExTemp connect uses.
            SlaveAddressText.Text = "125";
            SlaveAddressText.Enabled = false;
        }
        else if (listView1.SelectedIndices.Count > 0 && string.Equals(listView1.Items[listView1.SelectedIndices[0]].Text, OEM_Info.OEM.PyroUSB))         // Always address 1.
        {
            SlaveAddressText.Text = "1";
            SlaveAddressText.Enabled = false;
        }
        else if (listView1.SelectedIndices.Count > 0 && string.Equals(listView1.Items[listView1.SelectedIndices[0]].Text, OEM_Info.OEM.PyroMiniUSB))         // Always address 1.
        {
            SlaveAddressText.Text = "1";
            SlaveAddressText.Enabled = false;
        }
        else
        {
            // ExTemp (LCT485) keeps an editable address and offers the port button. The early
            // return skips the Hide below.
            if (listView1.SelectedIndices.Count > 0 && string.Equals(listView1.Items[listView1.SelectedIndices[0]].Text, OEM_Info.OEM.ExTemp + " (LCT485)"))
            {
                PortButton.Show();
                return;
            }

            SlaveAddressText.Enabled = true;                  // normal case
        }

        // Every other selection, and no selection, hides the port button.
        PortButton.Hide();
    }

    // =============================================================
    private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
        // Polls up to 6000 times with a 10 ms sleep each time, so a silent device is given about
        // 60 seconds plus the time Process takes. This runs on a pool thread and reads the fields
        // Apply set before calling RunWorkerAsync.
        for (int count = 0; count < 6000; count++)
        {
            // Abort the operation if the user has canceled.
            if (backgroundWorker1.CancellationPending)
            {
                // Setting e.Cancel makes RunWorkerCompleted see Cancelled, which it treats as a
                // failure.
                e.Cancel = true;
                return;
            }

            // Process advances the request list of the newest port, the one Apply has just
            // appended.
            _connected_port_list[_connected_port_list.Length - 1].request_list.Process();       // always last item in list
            // More than 20 failed requests in a row (21 or more) ends the attempt at once, without
            // waiting for the timeout.
            if (_connected_port_list[_connected_port_list.Length - 1].request_list.Diagnostics.BadInARowCount > 20)
            {

                e.Cancel = true;
                return;
            }

            // The first valid reading ends the poll. With Cancel false, the completion handler
            // takes the success branch.
            if (device.device.DataValid())
            {
                e.Cancel = false;
                return;
            }

            // Paces the loop. When all 6000 passes run out, the attempt ends as cancelled, meaning
            // no response.
            System.Threading.Thread.Sleep(10);
        }
        // no response
        e.Cancel = true;
    }

    // =============================================================
    private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // no response or cancelled
        if (e.Error != null || (backgroundWorker1.WorkerSupportsCancellation && e.Cancelled))
        {
            // Runs on the UI thread. An exception in DoWork, a user cancel, too many failures and
            // the timeout all reach this message. The constructor always sets
            // WorkerSupportsCancellation, so the test reduces to Error or Cancelled.
            MessageBox.Show("Device is not responding!", OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);


            device = null;
            // Only the port this attempt added is disposed. The whole array is then dropped, so
            // the next ShowForm takes the array from its caller again.
            _connected_port_list[_connected_port_list.Length-1].Dispose();
            _connected_port_list = null;
            // Cleared together with the array, so the next Apply needs a ShowForm first.
            _port_info = null;

        }
        else 
        {
            // Invoke runs the delegate on the UI thread, where this handler already runs. It
            // passes the device and the array that now includes the device's port.
            Invoke(_add_sensor_callback, device, _connected_port_list);
        }

        ConnectingLabel.Hide();

        // Hidden in both outcomes. ApplyButton stays disabled until the next ShowForm.
        this.Hide();
    }

    private void PortButton_Click(object sender, EventArgs e)
    {

        // ShowDialog blocks until the dialog closes. Only OK marks the settings for use, so Cancel
        // leaves any earlier choice in effect.
        if (port_settings.ShowDialog(this) == DialogResult.OK)
        {

            port_settings_changed = true;
        }
    }

    private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        _port_info = null;
    }

    // =============================================================
    protected override void Dispose(bool disposing)
    {
        // Releases designer components such as imageList1 before the base form disposes its
        // controls.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    // =============================================================
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_SensorList));
        this.label6 = new System.Windows.Forms.Label();
        this.listView1 = new System.Windows.Forms.ListView();
        this.imageList1 = new System.Windows.Forms.ImageList(this.components);
        this.SlaveAddressText = new System.Windows.Forms.TextBox();
        this.SlaveAddressLabel = new System.Windows.Forms.Label();
        this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
        this.pictureBox1 = new System.Windows.Forms.PictureBox();
        this.ConnectingLabel = new System.Windows.Forms.Label();
        this.PortButton = new BitmapButton();
        this.SlaveAddressWindow = new BorderWindow();
        this.ExitButton = new BitmapButton();
        this.ApplyButton = new BitmapButton();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
        this.SuspendLayout();
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label6.ForeColor = System.Drawing.Color.White;
        this.label6.Location = new System.Drawing.Point(110, 10);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(117, 24);
        this.label6.TabIndex = 41;
        this.label6.Text = "Sensor List";
        // 
        // listView1
        // 
        this.listView1.Alignment = System.Windows.Forms.ListViewAlignment.Left;
        this.listView1.BackColor = System.Drawing.Color.Black;
        this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.listView1.ForeColor = System.Drawing.Color.White;
        this.listView1.Location = new System.Drawing.Point(12, 116);
        this.listView1.MultiSelect = false;
        this.listView1.Name = "listView1";
        this.listView1.Size = new System.Drawing.Size(616, 255);
        this.listView1.TabIndex = 0;
        this.listView1.UseCompatibleStateImageBehavior = false;
        this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
        this.listView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPressed);
        // 
        // imageList1
        // 
        this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
        this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
        this.imageList1.Images.SetKeyName(0, "b152-nfc_reader.png");
        this.imageList1.Images.SetKeyName(1, "b_extemp_152px.png");
        this.imageList1.Images.SetKeyName(2, "b_extempmini_152px.png");
        this.imageList1.Images.SetKeyName(3, "b152-pyromini_a.png");
        this.imageList1.Images.SetKeyName(4, "fibremini_152px.png");
        this.imageList1.Images.SetKeyName(5, "lct485_152px.png");
        this.imageList1.Images.SetKeyName(6, "b152-pyrobus.png");
        this.imageList1.Images.SetKeyName(7, "b152-pyrominibus.png");
        this.imageList1.Images.SetKeyName(8, "b152-pyrominiusb.png");
        this.imageList1.Images.SetKeyName(9, "b152-pyrousb-compact.png");
        this.imageList1.Images.SetKeyName(10, "b152-ci5401.png");
        this.imageList1.Images.SetKeyName(11, "b152-ci5413.png");
        this.imageList1.Images.SetKeyName(12, "b152-rspro.png");
        this.imageList1.Images.SetKeyName(13, "b152-head.png");
        this.imageList1.Images.SetKeyName(14, "pyrocube_152px.png");
        this.imageList1.Images.SetKeyName(15, "b152-pm180-pmb.png");
        // 
        // SlaveAddressText
        // 
        this.SlaveAddressText.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.SlaveAddressText.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.SlaveAddressText.Location = new System.Drawing.Point(265, 412);
        this.SlaveAddressText.Name = "SlaveAddressText";
        this.SlaveAddressText.Size = new System.Drawing.Size(69, 37);
        this.SlaveAddressText.TabIndex = 1;
        this.SlaveAddressText.Text = "255";
        this.SlaveAddressText.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        // 
        // SlaveAddressLabel
        // 
        this.SlaveAddressLabel.AutoSize = true;
        this.SlaveAddressLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.SlaveAddressLabel.ForeColor = System.Drawing.Color.White;
        this.SlaveAddressLabel.Location = new System.Drawing.Point(12, 412);
        this.SlaveAddressLabel.Name = "SlaveAddressLabel";
        this.SlaveAddressLabel.Size = new System.Drawing.Size(247, 37);
        this.SlaveAddressLabel.TabIndex = 51;
        this.SlaveAddressLabel.Text = "Slave Address:";
        // 
        // backgroundWorker1
        // 
        this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
        this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
        this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
        // 
        // pictureBox1
        // 
        this.pictureBox1.Image = Properties.Resources.b152_search;
        this.pictureBox1.Location = new System.Drawing.Point(10, 10);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new System.Drawing.Size(76, 76);
        this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pictureBox1.TabIndex = 40;
        this.pictureBox1.TabStop = false;
        // 
        // ConnectingLabel
        // 
        this.ConnectingLabel.AutoSize = true;
        this.ConnectingLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ConnectingLabel.ForeColor = System.Drawing.Color.White;
        this.ConnectingLabel.Location = new System.Drawing.Point(247, 89);
        this.ConnectingLabel.Name = "ConnectingLabel";
        this.ConnectingLabel.Size = new System.Drawing.Size(139, 24);
        this.ConnectingLabel.TabIndex = 53;
        this.ConnectingLabel.Text = "Connecting....";
        // 
        // PortButton
        // 
        this.PortButton.Image_ButtonDisabled = null;
        this.PortButton.Image_ButtonDown = Properties.Resources.b152_comport_p;
        this.PortButton.Image_ButtonUp = Properties.Resources.b152_comport;
        this.PortButton.Location = new System.Drawing.Point(372, 400);
        this.PortButton.Name = "PortButton";
        this.PortButton.Size = new System.Drawing.Size(76, 76);
        this.PortButton.TabIndex = 2;
        this.PortButton.TabStop = false;
        this.PortButton.Click += new System.EventHandler(this.PortButton_Click);
        // 
        // SlaveAddressWindow
        // 
        this.SlaveAddressWindow.BackColor = System.Drawing.Color.Transparent;
        this.SlaveAddressWindow.BottomLeft = false;
        this.SlaveAddressWindow.BottomRight = true;
        this.SlaveAddressWindow.ForeColor = System.Drawing.Color.White;
        this.SlaveAddressWindow.Location = new System.Drawing.Point(265, 402);
        this.SlaveAddressWindow.Name = "SlaveAddressWindow";
        this.SlaveAddressWindow.Radius = ((uint)(10u));
        this.SlaveAddressWindow.Size = new System.Drawing.Size(85, 50);
        this.SlaveAddressWindow.TabIndex = 49;
        this.SlaveAddressWindow.TabStop = false;
        this.SlaveAddressWindow.TopLeft = true;
        this.SlaveAddressWindow.TopRight = false;
        // 
        // ExitButton
        // 
        this.ExitButton.Image_ButtonDisabled = null;
        this.ExitButton.Image_ButtonDown = Properties.Resources.b152_exit_p;
        this.ExitButton.Image_ButtonUp = Properties.Resources.b152_exit;
        this.ExitButton.Location = new System.Drawing.Point(462, 400);
        this.ExitButton.Name = "ExitButton";
        this.ExitButton.Size = new System.Drawing.Size(76, 76);
        this.ExitButton.TabIndex = 3;
        this.ExitButton.TabStop = false;
        this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
        // 
        // ApplyButton
        // 
        this.ApplyButton.Image_ButtonDisabled = Properties.Resources.b152_apply_d;
        this.ApplyButton.Image_ButtonDown = Properties.Resources.b152_apply_p;
        this.ApplyButton.Image_ButtonUp = Properties.Resources.b152_apply;
        this.ApplyButton.Location = new System.Drawing.Point(552, 400);
        this.ApplyButton.Name = "ApplyButton";
        this.ApplyButton.Size = new System.Drawing.Size(76, 76);
        this.ApplyButton.TabIndex = 4;
        this.ApplyButton.TabStop = false;
        this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
        // 
        // Form_SensorList
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.Color.Black;
        this.ClientSize = new System.Drawing.Size(640, 480);
        this.ControlBox = false;
        this.Controls.Add(this.ConnectingLabel);
        this.Controls.Add(this.PortButton);
        this.Controls.Add(this.SlaveAddressLabel);
        this.Controls.Add(this.SlaveAddressText);
        this.Controls.Add(this.SlaveAddressWindow);
        this.Controls.Add(this.ExitButton);
        this.Controls.Add(this.ApplyButton);
        this.Controls.Add(this.listView1);
        this.Controls.Add(this.label6);
        this.Controls.Add(this.pictureBox1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.KeyPreview = true;
        this.Name = "Form_SensorList";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "..";
        this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPressed);
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
}
