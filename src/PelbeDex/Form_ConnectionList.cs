/*
 * Lets the user pick a serial port or USB device from a list. For three device types, it checks
 * that the device answers before handing it on. ShowForm fills the list view with one item per
 * PortInfo, in order, so a selected row index is also an index into the port info array. Apply
 * either opens an FTDI Modbus interface, appends a ConnectedPort and polls the device on a
 * BackgroundWorker, or passes the chosen port to the sensor list form. The worker's completion
 * handler reports failure or calls the add-sensor callback, and MessagePending holds one queued
 * message box request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using RalsaRo;

namespace PelbeDex
{
	public class Form_ConnectionList : Form
	{
		public Form_ConnectionList()
		{
			InitializeComponent();

			backgroundWorker1.WorkerSupportsCancellation = true;
			// The sensor list form is created once here and reused by every Apply that takes the
			// generic-port path.
			this.sensor_list = new Form_SensorList();
		}

		/// <summary>
		/// Stores the port data and callback, rebuilds the list and shows the form without
		/// blocking. Each PortInfo yields exactly one item, matched by exact description in the
		/// order below. The first match wins and chooses the icon index into imageList1.
		/// </summary>
		public void ShowForm(AddSensorDelegate add_sensor, PortInfo[] port_info_list, ref ConnectedPort[] connected_port_list)
		{
			_port_info_list = port_info_list;
			_connected_port_list = connected_port_list;
			_add_sensor_callback = add_sensor;

			this.listView1.SmallImageList = this.imageList1;
			this.listView1.LargeImageList = this.imageList1;

			ClientSize = new System.Drawing.Size(640, 480);

			this.listView1.Items.Clear();
			foreach (PortInfo info in this._port_info_list)
			{
				if (string.Compare(info.description, "PyroBus Gateway") == 0)
				{
					string gateway = info.comport + "\n" + "PyroBus Gateway";

					// A port counts as connected when it has a connected port list and a
					// non-negative index; that picks the pressed icon variant (9 rather than 8).
					if ((info.connected_port_list != null) && (info.index > -1))
					{
						ListViewItem item1 = new ListViewItem { ImageIndex = 9, Text = gateway }; // Connected FTDI RS232 converter
						this.listView1.Items.Add(item1);
					}
					else
					{
						ListViewItem item1 = new ListViewItem { ImageIndex = 8, Text = gateway }; // Not Connected FTDI RS232 converter
						this.listView1.Items.Add(item1);
					}
				}
				else if (string.Compare(info.description, "PyroMini Gateway") == 0)
				{
					string gateway = info.comport + "\n" + "PyroMini Gateway";
					ListViewItem item1 = new ListViewItem { ImageIndex = 7, Text = gateway };
					this.listView1.Items.Add(item1);
				}
				else if (string.Compare(info.description, "HID Tester") == 0)
				{
					string gateway = info.comport + "\n" + "HID Tester";
					ListViewItem item1 = new ListViewItem { ImageIndex = 6, Text = gateway }; // Head PCB
					this.listView1.Items.Add(item1);
				}
				else if (string.Compare(info.description, OEM_Info.OEM.ExTemp) == 0)
				{
					string gateway = info.comport + "\n" + OEM_Info.OEM.ExTemp + " (LCT)";
					ListViewItem item1 = new ListViewItem { ImageIndex = 5, Text = gateway }; // ExTemp USB icon
					this.listView1.Items.Add(item1);
				}
				else if (string.Compare(info.description, OEM_Info.OEM.PyroMiniUSB) == 0)
				{
					string gateway = info.comport + "\n" + OEM_Info.OEM.PyroMiniUSB;
					ListViewItem item1 = new ListViewItem { ImageIndex = 4, Text = gateway };
					this.listView1.Items.Add(item1);
				}
				else if (string.Compare(info.description, OEM_Info.OEM.PyroUSB) == 0)
				{
					string gateway = info.comport + "\n" + OEM_Info.OEM.PyroUSB;
					ListViewItem item1 = new ListViewItem { ImageIndex = 3, Text = gateway }; // USB
					this.listView1.Items.Add(item1);
				}
				else if (string.Compare(info.description, "NFC reader") == 0)
				{
					string gateway = info.comport + "\n" + "NFC reader";
					ListViewItem item1 = new ListViewItem { ImageIndex = 2, Text = gateway };
					this.listView1.Items.Add(item1);
				}
				else if (!string.Equals(info.serialno, ""))
				{
					string comport1 = info.comport + "\n" + "FTDI comport";
					if ((info.connected_port_list != null) && (info.index > -1))
					{
						ListViewItem item1 = new ListViewItem { ImageIndex = 1, Text = comport1 };
						this.listView1.Items.Add(item1);
					}
					else
					{
						ListViewItem item1 = new ListViewItem { ImageIndex = 0, Text = comport1 };
						this.listView1.Items.Add(item1);
					}
				}
				else // FTDI serial number is empty. Not a viable FTDI USB adapter 
				{
					string comport1 = info.comport;
					if ((info.connected_port_list != null) && (info.index > -1))
					{
						ListViewItem item1 = new ListViewItem { ImageIndex = 1, Text = comport1 };
						this.listView1.Items.Add(item1);
					}
					else
					{
						ListViewItem item1 = new ListViewItem { ImageIndex = 0, Text = comport1 };
						this.listView1.Items.Add(item1);
					}
				}
			}

			// If a previous check is still polling, Apply stays disabled so the worker cannot be
			// started twice.
			this.ApplyButton.Enabled = !this.backgroundWorker1.IsBusy;
			this.listView1.Focus();
			if (this.listView1.Items.Count > 0)
				this.listView1.Items[0].Selected = true; // highlight first list item

			Show();
		}

		/// <summary>
		/// KeyPreview is set, so the form sees Enter and Escape before the list view. Escape (27)
		/// always maps to Exit, even while Apply is disabled.
		/// </summary>
		void KeyPressed(object sender, KeyPressEventArgs e)
		{
			if ((this.ApplyButton.Enabled == true) && (e.KeyChar == '\r')) // run apply button: not "skip" button
				this.ApplyButton_Click(sender, null);
			else
				if (e.KeyChar == (char)27) this.ExitButton_Click(sender, null);
		}

		private void ApplyButton_Click(object sender, EventArgs e)
		{
			if (this.listView1.SelectedIndices.Count == 0)
			{
				System.Windows.Forms.MessageBox.Show("Select a sensor or port", "Connection List",
									 System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
			}
			else if (this.listView1.SelectedIndices.Count > 1)
			{
				System.Windows.Forms.MessageBox.Show("Select ONE sensor or port", "Connection List",
								 System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
				return;
			}

			// Stays disabled until ShowForm runs again or an abandoned check ends, so a second
			// Apply cannot start the busy worker again.
			this.ApplyButton.Enabled = false;
			// Valid because the list items were added one per PortInfo in the same order.
			// MultiSelect is off, so the count checks above mainly guard an empty selection.
			int index = this.listView1.SelectedIndices[0];

			if (string.Compare(this._port_info_list[index].description, OEM_Info.OEM.PyroMiniUSB) == 0)
			{
				// Grows the connected list by one slot for the new port: from null it becomes
				// length 1 (port_index 0); from length 2 it becomes length 3 (port_index 2).
				if (this._connected_port_list == null)
					this._connected_port_list = new ConnectedPort[1];
				else
					Array.Resize(ref this._connected_port_list, this._connected_port_list.Length + 1);

				int port_index = this._connected_port_list.Length - 1;

				// Opens at 9600 baud, no parity, one stop bit and 8 data bits. The HID Tester
				// branch below differs in baud (19200), the device class and its name.
				FTDI_Modbus iface = new FTDI_Modbus(this._port_info_list[index].serialno, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);
				InterfaceRequestList request_list = new InterfaceRequestList(iface);
				this._connected_port_list[port_index] = new ConnectedPort(this._port_info_list[index].description, this._port_info_list[index].comport, iface, request_list, false);

				// The device is polled at address 255 through the same request list the port owns;
				// DoWork watches this.device for valid data.
				this.device = new ConnectedDevice(OEM_Info.OEM.PyroMiniUSB, new PelbemexPyroMiniBus(255, request_list), 255);
				this._connected_port_list[port_index].AddDevice(this.device);

				// DoWork reads _checking_port and device from the worker thread, so both must be
				// set before RunWorkerAsync.
				this._checking_port = this._connected_port_list[port_index];
				this.backgroundWorker1.RunWorkerAsync();
			}
			else if (string.Equals(this._port_info_list[index].description, "HID Tester"))
			{
				if (this._connected_port_list == null)
					this._connected_port_list = new ConnectedPort[1];
				else
					Array.Resize(ref this._connected_port_list, this._connected_port_list.Length + 1);

				int port_index = this._connected_port_list.Length - 1;

				FTDI_Modbus iface = new FTDI_Modbus(this._port_info_list[index].serialno, 19200, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);
				InterfaceRequestList request_list = new InterfaceRequestList(iface);
				this._connected_port_list[port_index] = new ConnectedPort(this._port_info_list[index].description, this._port_info_list[index].comport, iface, request_list, false);

				this.device = new ConnectedDevice("HID Sub-Assembly", new PelbemexHead(255, request_list), 255);
				this._connected_port_list[port_index].AddDevice(this.device);

				this._checking_port = this._connected_port_list[port_index];
				this.backgroundWorker1.RunWorkerAsync();
			}
			else if (string.Equals(this._port_info_list[index].description, OEM_Info.OEM.PyroUSB))
			{
				if (this._connected_port_list == null)
					this._connected_port_list = new ConnectedPort[1];
				else
					Array.Resize(ref this._connected_port_list, this._connected_port_list.Length + 1);

				int port_index = this._connected_port_list.Length - 1;

				FTDI_Modbus iface = new FTDI_Modbus(this._port_info_list[index].serialno, 9600, System.IO.Ports.Parity.None, System.IO.Ports.StopBits.One, 8, false, false);
				InterfaceRequestList request_list = new InterfaceRequestList(iface);
				this._connected_port_list[port_index] = new ConnectedPort(this._port_info_list[index].description, this._port_info_list[index].comport, iface, request_list, false);

				this.device = new ConnectedDevice(OEM_Info.OEM.PyroUSB, new PelbemexPyroUSB(255, request_list), 255);
				this._connected_port_list[port_index].AddDevice(this.device);

				this._checking_port = this._connected_port_list[port_index];
				this.backgroundWorker1.RunWorkerAsync();
			}
			else
			{
				// Any other port type goes to the sensor list form with its PortInfo and the
				// connected list; Apply stays disabled and this form hides.
				this.sensor_list.ShowForm(this._add_sensor_callback, this._port_info_list[index], ref this._connected_port_list);
				this.Hide();
			}
		}

		private void ExitButton_Click(object sender, EventArgs e)
		{
			// Only requests cancellation; the completion handler sees CancellationPending and
			// disposes the port being checked.
			if (this.backgroundWorker1.IsBusy)
				this.backgroundWorker1.CancelAsync();

			this.Hide();
		}

		/// <summary>
		/// Polls the checked port until its device reports valid data, for at most 6000 rounds with
		/// a 10 ms sleep each, so roughly 60 s plus processing time. Setting e.Cancel to true marks
		/// failure: Exit pressed, more than 20 bad responses in a row, or timeout. Returning with
		/// e.Cancel false on valid data means success.
		/// </summary>
		private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			for (int ii = 0; ii < 6000; ii++)
			{
				if (this.backgroundWorker1.CancellationPending)
				{
					e.Cancel = true;
					return;
				}

				this._checking_port.request_list.Process();

				if (this._checking_port.request_list.Diagnostics.BadInARowCount > 20)
				{
					e.Cancel = true;
					return;
				}

				if (this.device.device.DataValid())
				{
					e.Cancel = false;
					return;
				}

				Thread.Sleep(10);
			}

			e.Cancel = true;
		}

		/// <summary>
		/// Runs after DoWork ends and decides the outcome from the cancellation flags, in the order
		/// below.
		/// </summary>
		private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// Exit was pressed during the check; the form may already show a new port list.
			if (this.backgroundWorker1.CancellationPending)
			{
				this._checking_port.Dispose();
				this.device = null;
				this.ApplyButton.Enabled = true;
				return;
			}

			// WorkerSupportsCancellation is set in the constructor, so this reduces to an
			// exception or e.Cancelled. e.Cancelled carries the e.Cancel value DoWork set for
			// timeout or bad responses.
			if (e.Error != null || (this.backgroundWorker1.WorkerSupportsCancellation && e.Cancelled))
			{
				MessageBox.Show("Device is not responding!", OEM_Info.OEM.ProgramName,
				                 MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.device = null;
				// Disposes the port appended for this check, which is the last slot, then drops
				// the form's reference to the connected list.
				this._connected_port_list[this._connected_port_list.Length - 1].Dispose();
				this._connected_port_list = null;
			}
			else
			{
				// Hands the checked device and the whole connected list to the callback; Invoke
				// waits until the callback returns before the form hides.
				this.Invoke(this._add_sensor_callback, new object[] { this.device, this._connected_port_list }); // run on GUI thread
			}

			this.Hide();
		}

		protected override void Dispose(bool disposing)
		{
			// components owns imageList1, while base.Dispose handles the controls.
			if (disposing && (this.components != null))
				this.components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_ConnectionList));
			this.listView1 = new System.Windows.Forms.ListView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.label6 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
			this.ExitButton = new BitmapButton();
			this.ApplyButton = new BitmapButton();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			this.listView1.Alignment = System.Windows.Forms.ListViewAlignment.Left;
			this.listView1.AllowDrop = true;
			this.listView1.BackColor = System.Drawing.Color.Black;
			this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listView1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listView1.ForeColor = System.Drawing.Color.White;
			this.listView1.Location = new System.Drawing.Point(12, 116);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(616, 255);
			this.listView1.TabIndex = 1;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "b152-comport.png");
			this.imageList1.Images.SetKeyName(1, "b152-comport-p.png");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "b152-pyrousb-compact.png");
			this.imageList1.Images.SetKeyName(4, "b152-pyrominiusb.png");
			this.imageList1.Images.SetKeyName(5, "lct_152px.png");
			this.imageList1.Images.SetKeyName(6, "b152-head.png");
			this.imageList1.Images.SetKeyName(7, "b152-ftdi-ttl.png");
			this.imageList1.Images.SetKeyName(8, "b152-ftdi-rs232.png");
			this.imageList1.Images.SetKeyName(9, "b152-ftdi-rs232_p.png");
			this.label6.AutoSize = true;
			this.label6.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label6.ForeColor = System.Drawing.Color.White;
			this.label6.Location = new System.Drawing.Point(110, 10);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(156, 24);
			this.label6.TabIndex = 40;
			this.label6.Text = "Connection List";
			this.pictureBox1.Image = global::PelbeDex.Properties.Resources.b152_search;
			this.pictureBox1.Location = new System.Drawing.Point(10, 10);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(76, 76);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 39;
			this.pictureBox1.TabStop = false;
			this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
			this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
			this.ExitButton.Image_ButtonDisabled = null;
			this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
			this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
			this.ExitButton.Location = new System.Drawing.Point(462, 400);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(76, 76);
			this.ExitButton.TabIndex = 38;
			this.ExitButton.TabStop = false;
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			this.ApplyButton.Image_ButtonDisabled = global::PelbeDex.Properties.Resources.b152_apply_d;
			this.ApplyButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_apply_p;
			this.ApplyButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_apply;
			this.ApplyButton.Location = new System.Drawing.Point(552, 400);
			this.ApplyButton.Name = "ApplyButton";
			this.ApplyButton.Size = new System.Drawing.Size(76, 76);
			this.ApplyButton.TabIndex = 37;
			this.ApplyButton.TabStop = false;
			this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.ControlBox = false;
			this.Controls.Add(this.label6);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.ExitButton);
			this.Controls.Add(this.ApplyButton);
			this.Controls.Add(this.listView1);
			this.KeyPreview = true;
			this.Name = "Form_ConnectionList";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "..";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.KeyPressed);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private AddSensorDelegate _add_sensor_callback;
		private PortInfo[] _port_info_list;
		/// <summary>
		/// Replaced by a new array whenever Apply appends a port, and set to null after a failed
		/// check.
		/// </summary>
		private ConnectedPort[] _connected_port_list;
		/// <summary>
		/// The device under check: set by Apply, read by DoWork, and cleared on failure or cancel.
		/// </summary>
		private ConnectedDevice device;
		/// <summary>
		/// The port whose request list DoWork processes; it is the last slot of
		/// _connected_port_list when a check starts.
		/// </summary>
		private ConnectedPort _checking_port;

		private Form_SensorList sensor_list;

		private System.ComponentModel.IContainer components;
		private ListView listView1;
		private System.Windows.Forms.ImageList imageList1;
		private BitmapButton ExitButton;
		private BitmapButton ApplyButton;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label6;
		private BackgroundWorker backgroundWorker1;
}

	/// <summary>
	/// Holds at most one pending message box request: text, buttons and icon plus a pending flag.
	/// </summary>
	public class MessagePending
	{
		public MessagePending()
		{
			this.Clear();
		}

		/// <summary>
		/// Overwrites any earlier request and marks it pending.
		/// </summary>
		public void SetMessage(string message, System.Windows.Forms.MessageBoxButtons buttons, System.Windows.Forms.MessageBoxIcon icon)
		{
			this._Message = message;
			this._Buttons = buttons;
			this._Icon = icon;
			this._Status = true;
		}

		/// <summary>
		/// Resets to no text, the OK button and the Hand icon, and clears the pending flag. The
		/// constructor calls it, so a new instance is not pending.
		/// </summary>
		public void Clear()
		{
			this._Message = null;
			this._Buttons = System.Windows.Forms.MessageBoxButtons.OK;
			this._Icon = System.Windows.Forms.MessageBoxIcon.Hand;
			this._Status = false;
		}

		/// <summary>
		/// Copies the stored values out without clearing the pending flag, so a reader calls Clear
		/// to consume the request.
		/// </summary>
		public void GetMessage(ref string message, ref System.Windows.Forms.MessageBoxButtons buttons, ref System.Windows.Forms.MessageBoxIcon icon)
		{
			message = this._Message;
			buttons = this._Buttons;
			icon = this._Icon;
		}

		public bool Pending()
		{
			return this._Status;
		}

		protected string _Message;
		protected System.Windows.Forms.MessageBoxButtons _Buttons;
		protected System.Windows.Forms.MessageBoxIcon _Icon;
		protected bool _Status;
	}
}
