/*
 * Lists the detected ports and lets the user pick one to connect. ShowForm fills the list with one
 * item per PortInfo and shows the form without waiting. Apply handles four device types here: it
 * appends a new ConnectedPort to _port_list, attaches one device, and starts the background
 * worker. The worker polls that last port until the device returns valid data or gives up. The
 * completion handler then either passes the device and port list to _add_sensor or disposes the
 * new port. Any other type is passed to the SensorList form instead.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;

using FTD2XX_NET;

namespace PelbeDex
{
    public partial class ConnectionList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created once in the constructor and reused for every selection whose type Apply does not
        /// open itself.
        /// </summary>
        private SensorList _add_sensor_form;
        private AddSensorDelegate _add_sensor;
        /// <summary>
        /// Holds one entry per list item, in the same order, so a selected list index is also an
        /// index into this array.
        /// </summary>
        private RalsaRo.PortInfo[] _port_info;
        /// <summary>
        /// Apply appends a port by growing this array with Array.Resize, which makes a new array.
        /// The array passed to ShowForm is left as it was, and the grown one reaches the caller
        /// through the _add_sensor call.
        /// </summary>
        private RalsaRo.ConnectedPort[] _port_list;

        /// <summary>
        /// Set by Apply, read on the worker thread by DoWork, then either handed to _add_sensor or
        /// cleared when the device does not answer.
        /// </summary>
        private RalsaRo.ConnectedDevice device;

        public ConnectionList()
        {
            InitializeComponent();
            backgroundWorker1.WorkerSupportsCancellation = true;

            _add_sensor_form = new SensorList();
        }

        /// <summary>
        /// Stores the caller's data, rebuilds the list and shows the form. Each item's text is the
        /// COM port name, a newline and a type label. Its image comes from the matched description,
        /// and if none matches, from whether a serial number is present.
        /// </summary>
        public void ShowForm(AddSensorDelegate add_sensor, RalsaRo.PortInfo[] port_info, ref RalsaRo.ConnectedPort[] port_list)
        {
            _port_info = port_info;
            _port_list = port_list;
            _add_sensor = add_sensor;

            // Both image lists point at the same ImageList, so each ImageIndex below shows
            // whatever View the list uses.
            listView1.SmallImageList = imageList1;
            listView1.LargeImageList = imageList1;

            // Resets the size on every call, since the form is hidden and shown again rather than
            // recreated.
            this.ClientSize = new System.Drawing.Size(640, 480);
            double x = this.Size.Width;
            double y = this.Size.Height;

            // Cleared so the items stay lined up one-to-one with _port_info; every branch below
            // adds exactly one item.
            listView1.Items.Clear();
            foreach ( RalsaRo.PortInfo info in _port_info)
            {
                // String.Compare with two strings is culture-sensitive and case-sensitive, and 0
                // means equal. The tests run in order, so a matching description wins over the
                // serial-number test at the end.
                if (String.Compare(info.description, "PyroBus Gateway") == 0)
                {
                    string s = info.comport + "\nPyroBus Gateway";
                    // The "-p" image is used when info.connected_port_list is set and info.index is not
                    // negative. The first four types show the same image either way.
                    if (info.connected_port_list != null && info.index > -1)
                    {
                        listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                        {
                            ImageIndex = 22,
                            Text = s
                        });
                    }
                    else
                    {
                        listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                        {
                            ImageIndex = 22,
                            Text = s
                        });
                    }
                }
                else if (String.Compare(info.description, "PyroMini Gateway") == 0)
                {
                     string s = info.comport + "\nPyroMini Gateway";
                     if (info.connected_port_list != null && info.index > -1)
                     {
                         listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                         {
                             ImageIndex = 21,
                             Text = s
                         });
                     }
                     else
                     {
                         listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                         {
                             ImageIndex = 21,
                             Text = s
                         });
                     }
                 }
                 else if (String.Compare(info.description, "HID Tester") == 0)
                 {
                     string s = info.comport + "\nHID Tester";
                     if (info.connected_port_list != null && info.index > -1)
                     {
                         listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                         {
                             ImageIndex = 20,
                             Text = s
                         });
                     }
                     else
                     {
                         listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                         {
                             ImageIndex = 20,
                             Text = s
                         });
                     }
                 }
                else if (String.Compare(info.description, OEM_Info.OEM.ExTemp) == 0)
                {
                    // This label adds " (LCT)" after the OEM name, unlike the other OEM entries.
                    string s = info.comport + "\n" + OEM_Info.OEM.ExTemp + " (LCT)";
                    if (info.connected_port_list != null && info.index > -1)
                    {
                        listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                        {
                            ImageIndex = 23,
                            Text = s
                        });
                    }
                    else
                    {
                        listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                        {
                            ImageIndex = 23,
                            Text = s
                        });
                    }
                }
                else if (String.Compare(info.description, OEM_Info.OEM.PyroMiniUSB) == 0)
                {
                    // Here the two branches differ: 13 when connected, 12 otherwise. In imageList1
                    // these keys are the names with and without "-p".
                    string s = info.comport + "\n" + OEM_Info.OEM.PyroMiniUSB;
                    if (info.connected_port_list != null && info.index > -1)
                    {
                        listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                        {
                            ImageIndex = 13,
                            Text = s
                        });
                    }
                    else
                    {
                        listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                        {
                            ImageIndex = 12,
                            Text = s
                        });
                    }
                }
                else if (String.Compare(info.description, OEM_Info.OEM.PyroUSB) == 0)
                {
                    string s = info.comport + "\n" + OEM_Info.OEM.PyroUSB;
                    if (info.connected_port_list != null && info.index > -1)
                    {
                        listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                        {
                            ImageIndex = 17,
                            Text = s
                        });
                    }
                    else
                    {
                        listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                        {
                            ImageIndex = 16,
                            Text = s
                        });
                    }
                }
                else if (String.Compare(info.description, "NFC reader") == 0)
                {
                    // NFC readers use 15 when connected and 14 otherwise.
                    string s = info.comport + "\n" + "NFC reader";
                    if (info.connected_port_list != null && info.index > -1)
                    {
                        listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                        {
                            ImageIndex = 15,
                            Text = s
                        });
                    }
                    else
                    {
                        listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                        {
                            ImageIndex = 14,
                            Text = s
                        });
                    }
                }
                else if (!String.Equals(info.serialno, ""))
                {
                    // Reached only when no description matched and the serial number is not empty.
                    // Such ports use image 9 when connected and 4 otherwise.
                    string s = info.comport + "\nFTDI comport";
                    if (info.connected_port_list != null && info.index > -1)
                    {
                        listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                        {
                            ImageIndex = 9,
                            Text = s
                        });
                    }
                    else
                    {
                        listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                        {
                            ImageIndex = 4,
                            Text = s
                        });
                    }
                }
                else
                {
                    // Fallback for ports with no matching description and no serial number. It
                    // shows only the port name, with the same images as the FTDI case.
                    string s = info.comport;
                    if (info.connected_port_list != null && info.index > -1)
                    {
                        listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                        {
                            ImageIndex = 9,
                            Text = s
                        });
                    }
                    else
                    {
                        listView1.Items.Add(new System.Windows.Forms.ListViewItem()
                        {
                            ImageIndex = 4,
                            Text = s
                        });
                    }
                }
            }

            // Re-enabled here because Apply disables it on every accepted selection.
            ApplyButton.Enabled = true;

            // Show is modeless, so this returns at once. The result arrives later through Apply
            // and the worker's completion handler.
            this.Show();
        }

        /// <summary>
        /// Opens and probes ExTemp, PyroMiniUSB, HID Tester and PyroUSB selections here. Any other
        /// selection is forwarded to SensorList along with the port list.
        /// </summary>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            if (listView1.SelectedIndices.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Select a sensor");
                return;
            };

            if (listView1.SelectedIndices.Count > 1)
            {
                System.Windows.Forms.MessageBox.Show("Select ONE sensor");
                return;
            };

            // Disabling blocks a second click while the worker runs.
            // BackgroundWorker.RunWorkerAsync throws InvalidOperationException if the worker is
            // already busy.
            ApplyButton.Enabled = false;

            // Valid as a _port_info index because ShowForm adds items in the same order as
            // _port_info.
            int index = listView1.SelectedIndices[0];

            if (String.Compare( _port_info[index].description, OEM_Info.OEM.ExTemp) == 0)
            {
                // The new port always goes at the end, and DoWork and the completion handler find
                // it at Length - 1. With two ports already open, Length becomes 3 and idx is 2.
                if (_port_list == null)
                {
                    _port_list = new RalsaRo.ConnectedPort[1];
                }
                else
                {
                    Array.Resize(ref _port_list, _port_list.Length + 1);
                }
                int idx = _port_list.Length - 1;

                // ExTemp is opened by COM port name at 1200 baud with odd parity. The other three
                // types are opened by FTDI serial number.
                RalsaRo.Modbus port = new RalsaRo.Modbus(_port_info[index].comport,
                    1200, Parity.Odd, StopBits.One, 8, true, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(port);
                _port_list[idx] = new RalsaRo.ConnectedPort(_port_info[index].description,
                    _port_info[index].comport, port, request_list, false);

                // The same value, 125, goes to both the device object and ConnectedDevice.
                device = new RalsaRo.ConnectedDevice( OEM_Info.OEM.ExTemp,
                    new RalsaRo.PelbemexExTemp(125, request_list, false), 125);
                _port_list[idx].AddDevice(device);

                //
                // Make sure the communications is working
                //
                backgroundWorker1.RunWorkerAsync();

                // Returns with the form still visible; the worker's completion handler hides it.
                return;
            }

            if ( String.Compare(_port_info[index].description, OEM_Info.OEM.PyroMiniUSB) == 0)
            {
                if (_port_list == null)
                {
                    _port_list = new RalsaRo.ConnectedPort[1];
                }
                else
                {
                    Array.Resize(ref _port_list, _port_list.Length + 1);
                }
                int idx = _port_list.Length - 1;

                // Opened by serial number at 9600 baud with no parity, like PyroUSB below.
                RalsaRo.FTDI_Modbus port = new RalsaRo.FTDI_Modbus(_port_info[index].serialno,
                    9600, Parity.None, StopBits.One, 8, false, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(port);
                _port_list[idx] = new RalsaRo.ConnectedPort(_port_info[index].description,
                    _port_info[index].comport, port, request_list, false);

                device = new RalsaRo.ConnectedDevice( OEM_Info.OEM.PyroMiniUSB,
                    new RalsaRo.PelbemexPyroMiniBus((Byte)255, request_list), 255);
                _port_list[idx].AddDevice(device);

                //
                // Make sure the communications is working
                //
                backgroundWorker1.RunWorkerAsync();

                return;
            }

            if ( String.Compare(_port_info[index].description, "HID Tester") == 0)
            {
                if (_port_list == null)
                {
                    _port_list = new RalsaRo.ConnectedPort[1];
                }
                else
                {
                    Array.Resize(ref _port_list, _port_list.Length + 1);
                }
                int idx = _port_list.Length - 1;

                // HID Tester runs at 19200 baud, and its device is registered under a name that
                // differs from the port description.
                RalsaRo.FTDI_Modbus port = new RalsaRo.FTDI_Modbus(_port_info[index].serialno,
                    19200, Parity.None, StopBits.One, 8, false, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(port);
                _port_list[idx] = new RalsaRo.ConnectedPort(_port_info[index].description,
                    _port_info[index].comport, port, request_list, false);

                device = new RalsaRo.ConnectedDevice("HID Sub-Assembly",
                    new RalsaRo.PelbemexHead((Byte)255, request_list), 255);
                _port_list[idx].AddDevice(device);

                //
                // Make sure the communications is working
                //
                backgroundWorker1.RunWorkerAsync();

                return;
            }

            if ( String.Compare(_port_info[index].description, OEM_Info.OEM.PyroUSB) == 0)
            {
                if (_port_list == null)
                {
                    _port_list = new RalsaRo.ConnectedPort[1];
                }
                else
                {
                    Array.Resize(ref _port_list, _port_list.Length + 1);
                }
                int idx = _port_list.Length - 1;

                RalsaRo.FTDI_Modbus port = new RalsaRo.FTDI_Modbus(_port_info[index].serialno,
                    9600, Parity.None, StopBits.One, 8, false, false);
                RalsaRo.InterfaceRequestList request_list = new RalsaRo.InterfaceRequestList(port);
                _port_list[idx] = new RalsaRo.ConnectedPort(_port_info[index].description,
                    _port_info[index].comport, port, request_list, false);

                device = new RalsaRo.ConnectedDevice( OEM_Info.OEM.PyroUSB,
                    new RalsaRo.PelbemexPyroUSB((Byte)255, request_list), 255);
                _port_list[idx].AddDevice(device);

                //
                // Make sure the communications is working
                //
                backgroundWorker1.RunWorkerAsync();

                return;
            }

            // Every other type is passed to SensorList with the same port list, and this form
            // hides. Apply stays disabled until the next ShowForm.
            _add_sensor_form.ShowForm(_add_sensor, _port_info[index], ref _port_list);
            this.Hide();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Only hides the form. _port_list, _port_info and device keep their values until
            // ShowForm or Apply replaces them.
            this.Hide();
        }

        /// <summary>
        /// Runs on the worker thread and polls the request list of the last port, the one Apply
        /// just added. There are at most 6000 rounds with a 10 ms sleep each, so about 60 seconds
        /// of sleep plus the time spent in Process.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            const int REQUEST_LOOP = 6000;
            const int TOO_MUSH = 20;

            // Each round processes pending requests, then checks for failure, then checks for
            // data, and only then sleeps.
            for (int count = 0; count < REQUEST_LOOP; count++)
            {
                _port_list[_port_list.Length - 1].request_list.Process();

                //
                // Was there enough attempts
                //
                if (_port_list[_port_list.Length - 1].request_list.Diagnostics.BadInARowCount > TOO_MUSH)
                {
                    // The limit is "more than" 20, so the 21st consecutive bad response stops the
                    // probe. Setting e.Cancel makes e.Cancelled true in the completion handler.
                    e.Cancel = true;
                    return;
                }

                //
                // Did we receive good data
                //
                if (device.device.DataValid())
                {
                    // Success ends the probe at once, even if some responses failed earlier.
                    e.Cancel = false;
                    return;
                }

                Thread.Sleep(10);
            }
            //
            // Did not find it
            //
            e.Cancel = true;
        }

        /// <summary>
        /// Runs on the UI thread because the worker was started from the Apply click. On success it
        /// calls _add_sensor with the device and the grown port list; on failure it disposes the
        /// new port.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The constructor sets WorkerSupportsCancellation, so this test always passes and
            // e.Cancelled or e.Error decides the outcome.
            if (backgroundWorker1.WorkerSupportsCancellation == true)
            {
                // An exception thrown inside DoWork arrives here as e.Error and is treated the
                // same as a timeout.
                if ( e.Cancelled || e.Error != null)
                {
                    System.Windows.Forms.MessageBox.Show("Device is not responding!", OEM_Info.OEM.ProgramName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                    // ignore this device
                    device = null;
                    // Disposes only the port this Apply added, then drops both arrays. The next
                    // ShowForm call provides new ones.
                    _port_list[_port_list.Length - 1].Dispose();
                    _port_list = null;
                    _port_info = null;
                    this.Hide();
                    return;
                }
            }

            //
            // Got a good response, continue
            //
            this.Invoke(_add_sensor, new object[] { device, _port_list });

            // Hides after the handoff, because Invoke from the UI thread runs _add_sensor before
            // returning.
            this.Hide();
        }
    }
}
