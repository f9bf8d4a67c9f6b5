/*
 * Main window for detecting and showing attached sensors. It first shows a splash panel whose
 * search action runs device detection. RefreshConnectionList builds port_info from FTDI devices,
 * from other serial ports that can be opened, and optionally from smart-card readers. That list
 * goes to the ConnectionList form along with AddSensorPanel as the callback, which swaps in a
 * device-specific panel and stores the connected ports. A timer then processes each port's request
 * list and refreshes the panel, until disconnect or form closing puts the splash back and disposes
 * the ports.
 */
using System;
using RalsaRo;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;
using FTD2XX_NET;
using OEM_Info;

namespace PelbeDex
{
	public class SplashScreen : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ToolStripMenuItem connectionToolStripMenuItem;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem oEMToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pelbemexToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem omegaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem zensaliaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem miteZaToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dalsatecToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem sensorPartnersToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem millerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem processSensorsToolStripMenuItem;

		/// <summary>
		/// sensor_list is the chooser form for detected ports; port_list holds the ports the timer
		/// processes; port_info holds the latest scan results; sensor_panel is the single panel
		/// hosted below the menu.
		/// </summary>
		private ConnectionList                 sensor_list;
		private RalsaRo.ConnectedPort[] port_list;
		private RalsaRo.PortInfo[]      port_info;
		private UpdateableUserControl               sensor_panel;

#region FormFunctions

		public SplashScreen()
		{
			InitializeComponent();
			// The menu is hidden at startup, so every later MainMenuStrip.Visible check gives a
			// menu height of 0 and panels sit at the top of the client area.
			MainMenuStrip.Hide();
			Text = OEM.ProgramName;
			sensor_list = new ConnectionList();

			int main_menu_height = 0;
            ClientSize = new Size(640, 480 + main_menu_height);
            int w = Size.Width;
			int h = Size.Height;
			// The splash panel gets the autodetect handler as its search action, so detection
			// starts from the panel rather than from the menu.
			sensor_panel = new Panel_Splash(new SearchClick(autodetectDeviceToolStripMenuItem_Click));
			sensor_panel.Location = new Point(0, main_menu_height);
			Controls.Add(sensor_panel);
		}
#endregion

#region ExternalFunctions

		/// <summary>
		/// The panel type is chosen by the first IsType test that matches, in the order written.
		/// PyroMiniUSB reuses the PyroMiniBus panel. The port list from the chooser is stored only
		/// inside a matching branch.
		/// </summary>
		private void AddSensorPanel(ConnectedDevice device, ConnectedPort[] updated_port_list)
		{
			int main_menu_height = 0;
			if (MainMenuStrip.Visible)
			{
				main_menu_height = MainMenuStrip.Height;
			}
			// The old panel is removed first so that only one sensor panel is ever in Controls.
			if (sensor_panel != null)
			{
				Controls.Remove(sensor_panel);
				sensor_panel = null;
			}
			if (device.device.IsType(OEM.PyroBus))
			{
				sensor_panel = new SensorPanel_PyroBus(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			else if (device.device.IsType(OEM.PyroMini))
			{
				sensor_panel = new SensorPanel_PyroMini(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			else if (device.device.IsType(OEM.PyroMiniBus))
			{
				sensor_panel = new SensorPanel_PyroMiniBus(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			else if (device.device.IsType(OEM.PyroMiniUSB))
			{
				sensor_panel = new SensorPanel_PyroMiniBus(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			else if (device.device.IsType(OEM.PyroUSB))
			{
				sensor_panel = new SensorPanel_PyroUSB(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			else if (device.device.IsType("RS Pro"))
			{
				sensor_panel = new SensorPanel_RSPro(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			else if (device.device.IsType(OEM.FibreMini))
			{
				sensor_panel = new SensorPanel_FibreMini(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			else if (device.device.IsType(OEM.ExTemp))
			{
				sensor_panel = new SensorPanel_ExTemp(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			else if (device.device.IsType(OEM.CI5344_Digi))
			{
				sensor_panel = new SensorPanel_CI5344_Digi(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			else if (device.device.IsType("PyroCouple"))
			{
				sensor_panel = new SensorPanel_PyroCouple(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			else if (device.device.IsType(OEM.PyroNFC))
			{
				sensor_panel = new SensorPanel_PyroNFC(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			else if (device.device.IsType("HID"))
			{
				sensor_panel = new SensorPanel_Head(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			else if (device.device.IsType(OEM.PyroUSB))
			{
				sensor_panel = new SensorPanel_PyroUSB(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			else if (device.device.IsType("CI5413"))
			{
				sensor_panel = new SensorPanel_CI5413(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			else if (device.device.IsType(OEM.PyroCube))
			{
				sensor_panel = new SensorPanel_PyroCube(device.device);
				Controls.Add(sensor_panel);
				port_list = updated_port_list;
			}
			// The panel is placed under the menu, if shown, and the client area becomes 640 by 480
			// plus the menu height.
			sensor_panel.Location = new Point(0, main_menu_height);
			ClientSize = new Size(640, 480 + main_menu_height);
		}

		/// <summary>
		/// The timer is enabled in InitializeComponent with no interval set, so it ticks at the
		/// WinForms default from construction. Each tick drains every port's queued requests before
		/// asking the panel to redraw from the results.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			if (port_list != null)
			{
				for (int i = 0; i < port_list.Length; i++)
				{
					port_list[i].request_list.Process();
				}
			}
			if (sensor_panel != null)
			{
				sensor_panel.UpdateData();
			}
		}

		/// <summary>
		/// The chooser opens only when the scan found at least one port. Otherwise a message is
		/// shown only for a non-null sender, so a caller passing null gets a silent return.
		/// </summary>
		private void autodetectDeviceToolStripMenuItem_Click(object sender, EventArgs e)
		{
			RefreshConnectionList();
			if (port_info != null)
			{
				if (port_info.Length > 0)
				{
					if (sensor_list == null)
					{
						sensor_list = new ConnectionList();
					}
					sensor_list.ShowForm(new AddSensorDelegate(AddSensorPanel), port_info, ref port_list);
					return;
				}
			}
			if (sender != null)
			{
				MessageBox.Show("No Devices Found");
			}
		}

		/// <summary>
		/// Rebuilds port_info in three stages: FTDI devices with their COM port and serial number,
		/// then other serial ports, then smart-card readers when the OEM supports them.
		/// </summary>
		private void RefreshConnectionList()
		{
			uint nDevices = (uint)0;
			FTDI ftdi = new FTDI();
			FTDI.FT_STATUS ft_status = ftdi.GetNumberOfDevices(ref nDevices);
			// On failure to count devices, port_info keeps whatever the previous scan left in it.
			if (ft_status != FTDI.FT_STATUS.FT_OK)
			{
				return;
			}
			// The array is sized for every FTDI device, but n counts only the devices that were
			// opened and read successfully.
			this.port_info = new RalsaRo.PortInfo[nDevices];
			int k = 0;
			int n = 0;
			if (nDevices != 0)
			{
				FTDI.FT_DEVICE_INFO_NODE[] nodeInformationArray = new FTDI.FT_DEVICE_INFO_NODE[nDevices];
				ft_status = ftdi.GetDeviceList(nodeInformationArray);
				if (ft_status != FTDI.FT_STATUS.FT_OK)
				{
					return;
				}
				for (k = 0; (long)k < (long)nDevices; k++)
				{
					// Devices that cannot be opened, for example because they are already in use,
					// are skipped and leave no entry.
					if (ftdi.OpenBySerialNumber(nodeInformationArray[k].SerialNumber) == FTDI.FT_STATUS.FT_OK)
					{
						string port_name;
						ft_status = ftdi.GetCOMPort(out port_name);
						if (ft_status != FTDI.FT_STATUS.FT_OK)
						{
							// Any read failure after opening closes the device and abandons the
							// rest of the scan.
							ftdi.Close();
							return;
						}
						string serial_number;
						ft_status = ftdi.GetSerialNumber(out serial_number);
						if (ft_status != FTDI.FT_STATUS.FT_OK)
						{
							ftdi.Close();
							return;
						}
						string str2;
						// The USB description is mapped to a device label, and any unknown
						// description gets an empty label.
						if (String.Compare(nodeInformationArray[k].Description, "Loop Configuration Tool") == 0)
						{
							str2 = OEM.ExTemp;
						}
						else if (String.Compare(nodeInformationArray[k].Description, "LCT485") == 0)
						{
							str2 = OEM.ExTemp + " (LCT485)";
						}
						else if (String.Compare(nodeInformationArray[k].Description, "Pelbemex Calibration Dongle - FT232") == 0)
						{
							str2 = "PyroBus Gateway";
						}
						else if (String.Compare(nodeInformationArray[k].Description, "PM Calibration Dongle - FT232") == 0)
						{
							str2 = "PyroMini Gateway";
						}
						else if (String.Compare(nodeInformationArray[k].Description, OEM.PyroMiniUSB_USBName) == 0)
						{
							str2 = OEM.PyroMiniUSB;
						}
						else if (String.Compare(nodeInformationArray[k].Description, OEM.PyroUSB_USBName) == 0)
						{
							str2 = OEM.PyroUSB;
						}
						else if (String.Compare(nodeInformationArray[k].Description, "HID Tester") == 0)
						{
							str2 = "HID Tester";
						}
						else
						{
							str2 = "";
						}
						if (ftdi.Close() != FTDI.FT_STATUS.FT_OK)
						{
							return;
						}
						this.port_info[n] = new RalsaRo.PortInfo(str2, port_name, serial_number, this.port_list);
						n++;
					}
				}
				// From here nDevices counts only the filled FTDI slots, so the duplicate check
				// below reads only real entries.
				nDevices = (uint)n;
			}
			string[] names = SerialPort.GetPortNames();
			int num2 = 0;
			for (int i = 0; i < names.Length; i++)
			{
				num2++;
			}
			// The array grows to the worst case, FTDI entries plus every serial port, and is
			// trimmed to n afterwards. Example: FTDI on COM3 and COM4 with ports COM1, COM3 and
			// COM4 gives size 5, only COM1 is probed, and the array is trimmed to 3.
			Array.Resize<RalsaRo.PortInfo>(ref this.port_info, ((int)nDevices) + num2);
			for (k = 0; k < num2; k++)
			{
				// With no FTDI entries every serial port is probed. Otherwise, ports whose name
				// matches an FTDI COM port are skipped so they are not listed twice.
				if (nDevices == 0)
				{
					bool err = false;
					try
					{
						// A port is kept only if it opens and closes without an exception, which
						// drops ports that are busy or unavailable.
						SerialPort temp = new SerialPort(names[k]);
						temp.Open();
						temp.Close();
					}
					catch (Exception)
					{
						err = true;
					}
					if (!err)
					{
						this.port_info[n] = new RalsaRo.PortInfo("", names[k], "", this.port_list);
						n++;
					}
				}
				else
				{
					bool flag = false;
					for (int j = 0; j < nDevices; j++)
					{
						if (String.Compare(this.port_info[j].comport, names[k]) == 0)
						{
							flag = true;
						}
					}
					if (!flag)
					{
						bool err = false;
						try
						{
							SerialPort temp = new SerialPort(names[k]);
							temp.Open();
							temp.Close();
						}
						catch (Exception)
						{
							err = true;
						}
						if (!err)
						{
							this.port_info[n] = new RalsaRo.PortInfo("", names[k], "", this.port_list);
							n++;
						}
					}
				}
			}
			Array.Resize<RalsaRo.PortInfo>(ref this.port_info, n);
			bool flag2 = false;
			if (OEM.PyroNFC_Supported)
			{
				flag2 = true;
			}
			if (flag2)
			{
				List<string> list = new List<string>();
				uint num5 = 0;
				int phContext = 0;
				// The PC/SC calls return 0 on success, and any nonzero result skips adding
				// readers.
				int num7 = ModWinsCard.SCardEstablishContext(0, 0, 0, ref phContext);
				if (num7 == 0)
				{
					int num8 = 0;
					// The first call passes a null buffer to get the required byte length in num8,
					// and the second call fills a buffer of that size.
					num7 = ModWinsCard.SCardListReaders(phContext, null, null, ref num8);
					if (num7 == 0)
					{
						byte[] numArray2 = new byte[num8];
						ModWinsCard.SCardListReaders(phContext, null, numArray2, ref num8);
						string str = "";
						// The buffer is a multi-string: names are separated by one zero byte and
						// the list ends with an extra zero. The outer loop stops when a name would
						// start with zero, and each byte is converted straight to a char.
						for (int m = 0; numArray2[m] != 0; m++)
						{
							while (numArray2[m] != 0)
							{
								str = str + Convert.ToChar(numArray2[m]);
								m++;
							}
							list.Add(str);
							str = "";
							num5 += 1;
						}
						// Readers are appended after the n serial entries. For example, with two
						// readers and n = 3 they land at indices 3 and 4.
						Array.Resize<RalsaRo.PortInfo>(ref this.port_info, this.port_info.Length + list.Count);
						for (k = 0; k < list.Count; k++)
						{
							this.port_info[k + n] = new RalsaRo.PortInfo("NFC reader", list[k], "", this.port_list);
						}
					}
				}
			}
		}



		/// <summary>
		/// The splash panel is restored before the ports are disposed. port_list is then cleared so
		/// the timer stops calling Process on disposed ports.
		/// </summary>
		private void disconnectToolStripMenuItem_Click_1(object sender, EventArgs e)
		{
			if (sensor_panel != null)
			{
                Controls.Remove(sensor_panel);
				sensor_panel = null;
			}

			int main_menu_height = 0;
            if (MainMenuStrip.Visible)
            {
                main_menu_height = MainMenuStrip.Height;
            }

			sensor_panel = new Panel_Splash(new SearchClick(autodetectDeviceToolStripMenuItem_Click));
			sensor_panel.Location = new Point(0, main_menu_height);
			Controls.Add(sensor_panel);

			if (port_list != null)
			{
				for (int i = 0; i < port_list.Length; i++)
				{
					port_list[i].Dispose();
				}
			}
            port_list = null;
		}


		/// <summary>
		/// Closing the form runs the disconnect path so open ports are disposed.
		/// </summary>
		private void SplashScreen_FormClosing(object sender, FormClosingEventArgs e)
		{
			disconnectToolStripMenuItem_Click_1(sender, e);
		}
#endregion

		private void oemToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The Pelbemex item and any other unmatched sender fall through to Pelbemex.
			if (sender == omegaToolStripMenuItem)
			    OEM.Set(OEM_Name.OEM_Omega);
			else if (sender == zensaliaToolStripMenuItem)
				OEM.Set(OEM_Name.OEM_Zensalia);
			else if (sender == miteZaToolStripMenuItem)
				OEM.Set(OEM_Name.OEM_MITEZA);
			else if (sender == sensorPartnersToolStripMenuItem)
				OEM.Set(OEM_Name.OEM_SensorPartners);
			else if (sender == dalsatecToolStripMenuItem)
				OEM.Set(OEM_Name.OEM_Dalsatec);
			else if (sender == millerToolStripMenuItem)
				OEM.Set(OEM_Name.OEM_Miller);
            else if (sender == processSensorsToolStripMenuItem)
                OEM.Set(OEM_Name.OEM_ProcessSensors);
            else
				OEM.Set(OEM_Name.OEM_Pelbemex);
		}

		/// <summary>
		/// Releases the designer's component container, which owns the timer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: the timer starts enabled, and the menu strip is added here even though
		/// the constructor hides it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashScreen));
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.connectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.oEMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pelbemexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.omegaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zensaliaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.miteZaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dalsatecToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sensorPartnersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.millerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.processSensorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// connectionToolStripMenuItem
			// 
			this.connectionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.disconnectToolStripMenuItem});
			this.connectionToolStripMenuItem.Name = "connectionToolStripMenuItem";
			this.connectionToolStripMenuItem.Size = new System.Drawing.Size(81, 20);
			this.connectionToolStripMenuItem.Text = "Connection";
			// 
			// disconnectToolStripMenuItem
			// 
			this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
			this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.disconnectToolStripMenuItem.Text = "Disconnect";
			this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click_1);
			// 
			// menuStrip1
			// 
			this.menuStrip1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectionToolStripMenuItem,
            this.settingsToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(640, 24);
			this.menuStrip1.TabIndex = 2;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// settingsToolStripMenuItem
			// 
			this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.oEMToolStripMenuItem});
			this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
			this.settingsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
			this.settingsToolStripMenuItem.Text = "Settings";
			// 
			// oEMToolStripMenuItem
			// 
			this.oEMToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pelbemexToolStripMenuItem,
            this.omegaToolStripMenuItem,
            this.zensaliaToolStripMenuItem,
            this.miteZaToolStripMenuItem,
            this.dalsatecToolStripMenuItem,
            this.sensorPartnersToolStripMenuItem,
            this.millerToolStripMenuItem,
            this.processSensorsToolStripMenuItem});
			this.oEMToolStripMenuItem.Name = "oEMToolStripMenuItem";
			this.oEMToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
			this.oEMToolStripMenuItem.Text = "OEM";
			// 
			// pelbemexToolStripMenuItem
			// 
			this.pelbemexToolStripMenuItem.Name = "pelbemexToolStripMenuItem";
			this.pelbemexToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
			this.pelbemexToolStripMenuItem.Text = "Pelbemex";
			this.pelbemexToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
			// 
			// omegaToolStripMenuItem
			// 
			this.omegaToolStripMenuItem.Name = "omegaToolStripMenuItem";
			this.omegaToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
			this.omegaToolStripMenuItem.Text = "Omega";
			this.omegaToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
			// 
			// zensaliaToolStripMenuItem
			// 
			this.zensaliaToolStripMenuItem.Name = "zensaliaToolStripMenuItem";
			this.zensaliaToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
			this.zensaliaToolStripMenuItem.Text = "Zensalia";
			this.zensaliaToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
			// 
			// miteZaToolStripMenuItem
			// 
			this.miteZaToolStripMenuItem.Name = "miteZaToolStripMenuItem";
			this.miteZaToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
			this.miteZaToolStripMenuItem.Text = "MITEZA";
			this.miteZaToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
			// 
			// dalsatecToolStripMenuItem
			// 
			this.dalsatecToolStripMenuItem.Name = "dalsatecToolStripMenuItem";
			this.dalsatecToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
			this.dalsatecToolStripMenuItem.Text = "Dalsatec";
			this.dalsatecToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
			// 
			// sensorPartnersToolStripMenuItem
			// 
			this.sensorPartnersToolStripMenuItem.Name = "sensorPartnersToolStripMenuItem";
			this.sensorPartnersToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
			this.sensorPartnersToolStripMenuItem.Text = "Sensor Partners";
			this.sensorPartnersToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
			// 
			// millerToolStripMenuItem
			// 
			this.millerToolStripMenuItem.Name = "millerToolStripMenuItem";
			this.millerToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
			this.millerToolStripMenuItem.Text = "Miller";
			this.millerToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
			// 
			// processSensorsToolStripMenuItem
			// 
			this.processSensorsToolStripMenuItem.Name = "processSensorsToolStripMenuItem";
			this.processSensorsToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
			this.processSensorsToolStripMenuItem.Text = "Process Sensors";
			this.processSensorsToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
			// 
			// SplashScreen
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.ClientSize = new System.Drawing.Size(640, 505);
			this.Controls.Add(this.menuStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "SplashScreen";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PelbeDex";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SplashScreen_FormClosing);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
