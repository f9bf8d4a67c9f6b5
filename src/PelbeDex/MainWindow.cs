/*
 * Shows one panel at a time in the main form: a splash panel until a device is chosen, then a
 * panel picked by the connected device's type. A search builds port_info_list from FTDI devices,
 * openable serial ports and, when the OEM supports it, smart-card readers, then hands it to the
 * connection list form. That form reports the chosen device through AddSensor_Callback, which
 * swaps in the matching panel and stores the updated port list. A timer services every connected
 * port's request list and then refreshes the panel, while disconnecting or closing the form
 * restores the splash panel and disposes all connected ports. The OEM menu items only change the
 * global OEM selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.Management;

namespace PelbeDex
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// The one panel shown under the menu; it is swapped on connect and disconnect and read on
        /// every timer tick, which skips it while it is null.
        /// </summary>
        UpdateableUserControl panel;
        /// <summary>
        /// Ports currently open; set by AddSensor_Callback, passed by ref to the connection form,
        /// serviced each tick and disposed on disconnect, with null meaning none.
        /// </summary>
        RalsaRo.ConnectedPort[] connected_port_list;
        /// <summary>
        /// Candidate ports, rebuilt from scratch by every RefreshConnectionList call and passed to
        /// the connection form.
        /// </summary>
        RalsaRo.PortInfo[] port_info_list;
        /// <summary>
        /// Created once here and re-created by the search handler if it is ever null.
        /// </summary>
        Form_ConnectionList connection_list;

        public MainWindow()
        {
            // InitializeComponent wires the timer, menu and FormClosing handlers and sets a
            // 640x505 client size, which the lines below override.
            InitializeComponent();

            MainMenuStrip.Hide();

            // The window title follows the current OEM selection.
            this.Text = OEM_Info.OEM.ProgramName;

            connection_list = new Form_ConnectionList();

            // Zero because the menu strip was just hidden, so the panel starts at the top edge.
            int top_pos = 0;

            ClientSize = new Size(640, 480 + top_pos);

            // The splash panel gets the search handler, so it can start a device search itself.
            panel = new Panel_Splash(autodetectDeviceToolStripMenuItem_Click);
            panel.Location = new Point(0, top_pos);
            Controls.Add(panel);

            disconnectToolStripMenuItem.Enabled = false;
            searchToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Swaps in the panel for the newly connected device, offset below the menu when the menu
        /// is visible; the first IsType test that matches picks the panel class, and
        /// connected_port_list is only updated inside a matching branch.
        /// </summary>
        private void AddSensor_Callback(RalsaRo.ConnectedDevice connected_device, RalsaRo.ConnectedPort[] updated_port_list)
        {
            int top_pos = 0;

            if (MainMenuStrip.Visible)
            {
                top_pos = MainMenuStrip.Height;
            }

            // The previous panel is removed and disposed before the new one is built, so only one
            // panel is ever in Controls.
            if (panel != null)
            {
                Controls.Remove(panel);
                panel.Dispose();
                panel = null;
            }

            if (connected_device.device.IsType(OEM_Info.OEM.PyroBus))
            {
                panel = new SensorPanel_PyroBus(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }
            else if (connected_device.device.IsType(OEM_Info.OEM.PyroMini))
            {
                panel = new SensorPanel_PyroMini(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }
            else if (connected_device.device.IsType(OEM_Info.OEM.PyroMiniBus))
            {
                panel = new SensorPanel_PyroMiniBus(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }
            else if (connected_device.device.IsType(OEM_Info.OEM.PyroMiniUSB))
            {
                // PyroMiniUSB devices share the PyroMiniBus panel class.
                panel = new SensorPanel_PyroMiniBus(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }
            else if (connected_device.device.IsType(OEM_Info.OEM.PyroUSB))
            {
                panel = new SensorPanel_PyroUSB(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }
            else if (connected_device.device.IsType("RS Pro"))
            {
                panel = new SensorPanel_RSPro(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }
            else if (connected_device.device.IsType(OEM_Info.OEM.FibreMini))
            {
                panel = new SensorPanel_FibreMini(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }
            else if (connected_device.device.IsType(OEM_Info.OEM.ExTemp))
            {
                panel = new SensorPanel_ExTemp(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }
            else if (connected_device.device.IsType(OEM_Info.OEM.CI5344_Digi))
            {
                panel = new SensorPanel_CI5344_Digi(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }
            else if (connected_device.device.IsType("PyroCouple"))
            {
                panel = new SensorPanel_PyroCouple(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }
            else if (connected_device.device.IsType(OEM_Info.OEM.PyroNFC))
            {
                panel = new SensorPanel_PyroNFC(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }
            else if (connected_device.device.IsType("HID"))
            {
                panel = new SensorPanel_Head(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }
            else if (connected_device.device.IsType(OEM_Info.OEM.PyroUSB))
            {
                panel = new SensorPanel_PyroUSB(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }
            else if (connected_device.device.IsType("CI5413"))
            {
                panel = new SensorPanel_CI5413(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }
			else if (connected_device.device.IsType(OEM_Info.OEM.PyroCube))
			{
				panel = new SensorPanel_PyroCube(connected_device.device);
				Controls.Add(panel);

				connected_port_list = updated_port_list;
			}
            else if (connected_device.device.IsType(OEM_Info.OEM.ExTempMini))
            {
                panel = new SensorPanel_ExTempMini(connected_device.device);
                Controls.Add(panel);

                connected_port_list = updated_port_list;
            }

            // The client height grows by the menu offset so the panel keeps a 480 pixel area; with
            // a 24 pixel menu, the panel sits at y=24 and the client size becomes 640x504.
            panel.Location = new Point(0, top_pos);

            ClientSize = new Size(640, 480 + top_pos);
            // After a connection both Disconnect and Search stay enabled, so a new search can
            // replace the current device.
            disconnectToolStripMenuItem.Enabled = true;
            searchToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Runs at the default WinForms timer interval, since none is set; every port's request
        /// queue is processed first, then the panel pulls its data, so one tick covers one round of
        /// device traffic.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (connected_port_list != null)
            {
                for (int i = 0; i < connected_port_list.Length; i++)
                {
                    connected_port_list[i].request_list.Process();
                }
            }

            if (panel != null)
            {
                panel.UpdateData();
            }
        }

        /// <summary>
        /// Search handler for the menu item and the splash panel; it rescans ports and opens the
        /// connection form only when at least one candidate exists.
        /// </summary>
        private void autodetectDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RefreshConnectionList();

            if (port_info_list != null && port_info_list.Length > 0)
            {
                if (connection_list == null)
                {
                    connection_list = new Form_ConnectionList();
                }
                // connected_port_list is passed by ref so the connection form can replace the
                // array this window holds.
                connection_list.ShowForm(AddSensor_Callback, port_info_list, ref connected_port_list);
            }
            else
            {
                // With nothing found, a call that passes a null sender returns silently, and only
                // a call with a sender shows the error box.
                if (sender != null)
                {
                    MessageBox.Show("No Devices Found", OEM_Info.OEM.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Rebuilds port_info_list in stages: a WMI check for a device ID containing VID_0403 gates
        /// the FTDI driver scan, then openable serial ports not already claimed by an FTDI entry
        /// are added, then PC/SC reader names if the OEM supports NFC. copyto_index tracks the next
        /// free slot across the first two stages.
        /// </summary>
        private void RefreshConnectionList()
        {
            ManagementObjectCollection pnpDevices;
            using (var query = new ManagementObjectSearcher("Select * From Win32_PnPEntity"))
            {
                pnpDevices = query.Get();
            }

            // Any exception while walking the WMI results is swallowed, and found_1 keeps whatever
            // value it had reached.
            bool found_1;
            found_1 = false;
            try
            {
                foreach (ManagementBaseObject device in pnpDevices)
                {
                    var pnpDeviceId = (string)device.GetPropertyValue("DeviceID");

                    if (pnpDeviceId.Contains("VID_0403"))
                    {
                        found_1 = true;
                        break;
                    }
                }
            }
            catch { }

            // Starts at zero so the list is empty when the FTDI stage is skipped; after that stage
            // it holds the number of FTDI entries actually added.
            uint num_ftdi_devs = 0;
            int i;
            port_info_list = new RalsaRo.PortInfo[num_ftdi_devs];
            int copyto_index = 0;

            if (found_1)
            {
                try
                {
                    FTD2XX_NET.FTDI ftdi_dev = new FTD2XX_NET.FTDI();

                    if (ftdi_dev.GetNumberOfDevices(ref num_ftdi_devs) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                    {
                        // The throw lands in the empty catch below, which ends the FTDI stage
                        // while the serial port stage still runs.
                        throw new System.Exception("FTDI Error");
                    }

                    port_info_list = new RalsaRo.PortInfo[num_ftdi_devs];

                    if (num_ftdi_devs > 0)
                    {
                        FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[] ftdiDeviceList = new FTD2XX_NET.FTDI.FT_DEVICE_INFO_NODE[num_ftdi_devs];

                        if (ftdi_dev.GetDeviceList(ftdiDeviceList) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                        {
                            // This return, like the others in the FTDI loop, leaves the whole
                            // method, so the serial and NFC stages are skipped.
                            return;
                        }

                        for (i = 0; i < num_ftdi_devs; i++)
                        {
                            // A device that fails to open, for example because it is already in
                            // use, is skipped without advancing copyto_index, so the filled
                            // entries stay contiguous.
                            if (ftdi_dev.OpenBySerialNumber(ftdiDeviceList[i].SerialNumber) == FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                            {
                                string com_port;
                                if (ftdi_dev.GetCOMPort(out com_port) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                                {
                                    ftdi_dev.Close();
                                    return;
                                }

                                string serialNumber;
                                if (ftdi_dev.GetSerialNumber(out serialNumber) != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                                {
                                    ftdi_dev.Close();
                                    return;
                                }

                                string comment;
                                // Maps the FTDI description string to the label stored in the
                                // entry; string.Compare here is an exact, case-sensitive match,
                                // and any other description gets an empty label.
                                if (string.Compare(ftdiDeviceList[i].Description, "Loop Configuration Tool") == 0)
                                {
                                    comment = OEM_Info.OEM.ExTemp;
                                }
                                else if (string.Compare(ftdiDeviceList[i].Description, "LCT485") == 0)
                                {
                                    comment = OEM_Info.OEM.ExTemp + " (LCT485)";
                                }
                                else if (string.Compare(ftdiDeviceList[i].Description, "Pelbemex Calibration Dongle - FT232") == 0)
                                {
                                    comment = "PyroBus Gateway";
                                }
                                else if (string.Compare(ftdiDeviceList[i].Description, "PM Calibration Dongle - FT232") == 0)
                                {
                                    comment = "PyroMini Gateway";
                                }
                                else if (string.Compare(ftdiDeviceList[i].Description, OEM_Info.OEM.PyroMiniUSB_USBName) == 0)
                                {
                                    comment = OEM_Info.OEM.PyroMiniUSB;
                                }
                                else if (string.Compare(ftdiDeviceList[i].Description, OEM_Info.OEM.PyroUSB_USBName) == 0)
                                {
                                    comment = OEM_Info.OEM.PyroUSB;
                                }
                                else if (string.Compare(ftdiDeviceList[i].Description, "HID Tester") == 0)
                                {
                                    comment = "HID Tester";
                                }
                                else
                                {
                                    comment = "";
                                }

                                if (ftdi_dev.Close() != FTD2XX_NET.FTDI.FT_STATUS.FT_OK)
                                {
                                    return;
                                }

                                // Each entry gets the current connected_port_list along with the
                                // label, COM port name and serial number.
                                port_info_list[copyto_index] = new RalsaRo.PortInfo(comment, com_port, serialNumber, connected_port_list);
                                copyto_index++;
                            }
                        }

                        // Counts only the opened devices; for example, 3 devices with one failing
                        // to open gives 2, with slots 0 and 1 filled and slot 2 still null.
                        num_ftdi_devs = (uint)copyto_index;
                    }
                }
                catch (Exception) { }
            }

            // The counting loop below yields the same value as port_names.Length.
            string[] port_names = SerialPort.GetPortNames();

            int serial_count = 0;
            foreach (string s in port_names)
            {
                serial_count++;
            }

            int num_serial_ports = serial_count;

            // Grows the array to an upper bound; 2 FTDI entries plus 4 serial ports give 6 slots,
            // and unused slots are trimmed at the end of this stage.
            Array.Resize(ref port_info_list, (int)num_ftdi_devs + num_serial_ports);
            for (i = 0; i < num_serial_ports; i++)
            {
                // With no FTDI entries every port is probed; otherwise a port whose name equals an
                // FTDI entry's comport is skipped, so a device is not listed twice.
                if (num_ftdi_devs == 0)
                {
                    bool no_access = false;
                    try
                    {
                        // A trial open and close; any exception, such as the port being busy or
                        // access being denied, leaves the port out of the list.
                        SerialPort sp = new SerialPort(port_names[i]);
                        sp.Open();
                        sp.Close();
                    }
                    catch (Exception)
                    {
                        no_access = true;
                    }

                    if (no_access == false)
                    {
                        port_info_list[copyto_index] = new RalsaRo.PortInfo("", port_names[i], "", connected_port_list);
                        copyto_index++;
                    }
                }
                else
                {
                    bool found_2 = false;
                    for (int j = 0; j < num_ftdi_devs; j++)
                    {
                        if (string.Compare(port_info_list[j].comport, port_names[i]) == 0)
                        {
                            found_2 = true;
                        }
                    }

                    if (!found_2)
                    {
                        bool no_access = false;
                        try
                        {
                            SerialPort sp = new SerialPort(port_names[i]);
                            sp.Open();
                            sp.Close();
                        }
                        catch (Exception)
                        {
                            no_access = true;
                        }

                        if (no_access == false)
                        {
                            port_info_list[copyto_index] = new RalsaRo.PortInfo("", port_names[i], "", connected_port_list);
                            copyto_index++;
                        }
                    }
                }
            }

            // Trims the array to the entries actually filled by the FTDI and serial stages.
            Array.Resize(ref port_info_list, copyto_index);

            bool nfc_found = false;

            // The smart-card stage runs only when the current OEM supports PyroNFC.
            if (OEM_Info.OEM.PyroNFC_Supported)
            {
                nfc_found = true;
            }

            if (nfc_found)
            {
                List<string> nfcdev_list = new List<string>();

                int status;
                int cardcontext = 0;

                // A failure to establish the PC/SC context returns early and keeps the FTDI and
                // serial entries already built.
                status = (int)RalsaRo.ModWinsCard.SCardEstablishContext((int)RalsaRo.ModWinsCard.SCARD_SCOPE.USER, 0, 0, ref cardcontext);
                if (status != (int)RalsaRo.ModWinsCard.SCARD_RETURN_CODE.SUCCESS)
                {
                    return;
                }

                int expectedlength = 0;
                // The first call passes a null buffer to learn the required length in bytes, and
                // the second call fills a buffer of that size.
                status = (int)RalsaRo.ModWinsCard.SCardListReaders(cardcontext, null, null, ref expectedlength);
                if (status != (int)RalsaRo.ModWinsCard.SCARD_RETURN_CODE.SUCCESS)
                {
                    return;
                }

                byte[] readerlist = new byte[expectedlength];
                status = (int)RalsaRo.ModWinsCard.SCardListReaders(cardcontext, null, readerlist, ref expectedlength);

                string line_s = "";
                int counter = 0;
                // The buffer holds reader names, each ended by a zero byte, with an extra zero
                // after the last name; for "A\0B\0\0" the loop adds "A" and "B". Bytes are cast
                // straight to char.
                while (readerlist[counter] != 0)
                {
                    while (readerlist[counter] != 0)
                    {
                        line_s += ((char)readerlist[counter]).ToString();
                        counter++;
                    }

                    nfcdev_list.Add(line_s);
                    line_s = "";
                    counter++;
                }

                // Readers are appended after the serial entries with the label "NFC reader" and
                // the reader name in the port-name slot.
                Array.Resize(ref port_info_list, port_info_list.Length + nfcdev_list.Count);
                for (i = 0; i < nfcdev_list.Count; i++)
                {
                    port_info_list[i + copyto_index] = new RalsaRo.PortInfo("NFC reader", nfcdev_list[i], "", connected_port_list);
                }
            }
        }

        private void SplashScreen_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the window runs the disconnect path, so all open ports are disposed on exit.
            disconnectToolStripMenuItem_Click_1(sender, e);
        }

        /// <summary>
        /// Returns to the idle state: the splash panel with the search callback replaces the
        /// current panel, each connected port is disposed and the list cleared, and only Search
        /// stays enabled.
        /// </summary>
        private void disconnectToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            if (panel != null)
            {
                Controls.Remove(panel);
                panel = null;
            }

            int top_pos = 0;

            // The same menu offset as in AddSensor_Callback, so the splash panel lines up with
            // sensor panels.
            if (MainMenuStrip.Visible)
            {
                top_pos = MainMenuStrip.Height;
            }

            panel = new Panel_Splash(autodetectDeviceToolStripMenuItem_Click);
            panel.Location = new Point(0, top_pos);
            Controls.Add(panel);

            if (connected_port_list != null)
            {
                for (int i = 0; i < connected_port_list.Length; i++)
                {
                    connected_port_list[i].Dispose();
                }
            }
            connected_port_list = null;

            disconnectToolStripMenuItem.Enabled = false;
            searchToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// One handler serves every OEM menu item, and the sender's identity picks the OEM. Any
        /// sender not matched here, the Pelbemex item included, selects Pelbemex.
        /// </summary>
        private void oemToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (sender == omegaToolStripMenuItem)
            {
                OEM_Info.OEM.Set(OEM_Info.OEM_Name.OEM_Omega);
            }
            
            else if (sender == zensaliaToolStripMenuItem)
            {
                OEM_Info.OEM.Set(OEM_Info.OEM_Name.OEM_Zensalia);
            }

            else if (sender == miteZaToolStripMenuItem)
            {
                OEM_Info.OEM.Set(OEM_Info.OEM_Name.OEM_MITEZA);
            }

            else if (sender == sensorPartnersToolStripMenuItem)
            {
                OEM_Info.OEM.Set(OEM_Info.OEM_Name.OEM_SensorPartners);
            }

            else if (sender == dalsatecToolStripMenuItem)
            {
                OEM_Info.OEM.Set(OEM_Info.OEM_Name.OEM_Dalsatec);
            }

            else if (sender == millerToolStripMenuItem)
            {
                OEM_Info.OEM.Set(OEM_Info.OEM_Name.OEM_Miller);
            }

			else if (sender == processSensorsToolStripMenuItem)
			{
				OEM_Info.OEM.Set(OEM_Info.OEM_Name.OEM_ProcessSensors);
			}

            else
            {
                // Reached by the Pelbemex item and by any sender not listed above.
                OEM_Info.OEM.Set(OEM_Info.OEM_Name.OEM_Pelbemex);
            }
        }
    }
}
