/*
 * Hosts the fibre sensor's user interface in a 640×480 panel: it keeps a stack of visited pages
 * and rebuilds the top one as a fresh sub-panel on each ChangePage call. Each sub-panel receives
 * ChangePage as a delegate, so the pages drive navigation themselves. A one-second timer records
 * unfiltered and filtered temperature into two chart series even when the graph page is hidden.
 * The device, units, lock state, logger and series are created once in the constructor and handed
 * to every new page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelbeDex;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;
using System.Threading;
using RalsaRo;
using System.Windows.Forms.DataVisualization.Charting;


namespace PelbeDex
{
	/// <summary>
	/// Summary description for SensorPanel_FibreMini.
	/// </summary>
	public class SensorPanel_FibreMini : MiddleClass
	{
		/// <summary>
		/// With the timer's 1000 ms interval, this cap also bounds how far back the graph history
		/// reaches.
		/// </summary>
		private const int MaxGraphPointCount = 86400;	// Number of points use for graph (86400 = 24h if ts=1s)

		/// <summary>
		/// Shared with the temperature, detailed, unlock and password pages, so an unlock made on
		/// one page holds on the others.
		/// </summary>
		protected LockControl Unlocked;
		protected Units units;

		/// <summary>
		/// The only sub-panel currently in Controls; ChangePage swaps it, and UpdateData and the
		/// timer forward to it.
		/// </summary>
		private UpdateableUserControl Page;
		/// <summary>
		/// data1 gets unfiltered Temperature and data2 FilteredTemp. Panel_Graph is given these
		/// same objects, so it shows points gathered while hidden.
		/// </summary>
		private Series data1, data2;
		protected DataLogging logger;
		
		public GenericModbusDevice _device;

		protected PageListItem[] PageList;
		/// <summary>
		/// Index of the top PageList entry; it is -1 only before the constructor pushes the
		/// temperature page.
		/// </summary>
		protected int PageIndex;

		/// <summary>
		/// Counts points added per series until the cap is reached, then stays pinned at
		/// MaxGraphPointCount.
		/// </summary>
		int pointcount;

		/// <summary>
		/// True only when id equals the FibreMini OEM string, compared case-sensitively.
		/// </summary>
		public override bool  IsType(string id)
		{
			if (string.Compare(id, OEM_Info.OEM.FibreMini) == 0)
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// The logger parameters read _device, so it must be assigned first. The first ChangePage
		/// runs last because that page takes units, logger and Unlocked.
		/// </summary>
		public SensorPanel_FibreMini(GenericModbusDevice device)
		{
			InitializeComponent();

			Unlocked = new LockControl();

			PageIndex = -1;
			PageList = new PageListItem[10];

			_device = device;

			data1 = new Series();
			data2 = new Series();

			units = new Units();

			logger = new DataLogging();
			logger.SetTitle(OEM_Info.OEM.ProgramName + " Sampled Data");
			// RangeMin and RangeMax are read once, so the logged bounds keep the device range as
			// it was at construction.
			logger.AddParameter(new FloatLogParameter("Unfiltered Temperature", "{0:F1}", _device, "Temperature", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
			logger.AddParameter(new FloatLogParameter("Filtered Temperature", "{0:F1}", _device, "FilteredTemp", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
			// The sensor row uses a fixed lower bound of -20 with the device's RangeMax as its
			// upper bound.
			logger.AddParameter(new FloatLogParameter("Sensor Temperature", "{0:F1}", _device, "SensorTemp", -20, (float)_device.Get("RangeMax"), false, units, false));

			ChangePage(PageListItem.P_Temperature);
		}

		/// <summary>
		/// A code of -1001 or below is shifted up by 1000, so -1003 becomes -3. P_Previous,
		/// P_BackTwo and P_BackThree pop 1, 2 or 3 entries only if the stack is deep enough.
		/// P_Previous at the bottom shows an error and keeps the index. Anything else is pushed,
		/// and the top page is then rebuilt.
		/// </summary>
		public void ChangePage(PageListItem newpage)
		{
			//special message from from other panels to up a level x?
			if ((int)newpage <= -1001)
				newpage = (PageListItem)((int)newpage + 1000);
			//Where do we need to go in the pagelist? wind back the pointer either by 1 2 or 3
			//the new page is either the previous level or not
			if (PageIndex > 0 && newpage == PageListItem.P_Previous)
				PageIndex -= 1;
			else if (PageIndex > 1 && newpage == PageListItem.P_BackTwo)
				PageIndex -= 2;
			else if (PageIndex > 2 && newpage == PageListItem.P_BackThree)
				PageIndex -= 3;
			else if (PageIndex <= 0 && newpage == PageListItem.P_Previous)
				MessageBox.Show("Error changing page", OEM_Info.OEM.FibreMini, MessageBoxButtons.OK, MessageBoxIcon.Error);
			else
			{
				// Forward moves push onto a ten-slot array, which limits how deep navigation can
				// nest.
				PageIndex++;
				PageList[PageIndex] = newpage;
			}

			// Every branch removes the old panel before adding a new one at the origin, keeping a
			// single page in Controls.
			if (PageList[PageIndex] == PageListItem.P_Temperature)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_Temperature(_device, new ChangePageDelegate(ChangePage), Unlocked, units, logger);
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_Emissivity)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_Emissivity(_device, new ChangePageDelegate(ChangePage), units);
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_Processing)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_Processing(_device, new ChangePageDelegate(ChangePage));
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_Graph)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_Graph(new ChangePageDelegate(ChangePage), data1, data2, units, logger);
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_Calibration)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_CalibrationParams(_device, new ChangePageDelegate(ChangePage));
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_TempDetailed)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_Detailed(_device, new ChangePageDelegate(ChangePage), Unlocked, units, logger);
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_Settings)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_Settings(_device, new ChangePageDelegate(ChangePage));
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_Unlock)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_Unlock(new ChangePageDelegate(ChangePage), Unlocked);
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_Password)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_Password(new ChangePageDelegate(ChangePage), Unlocked);
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_SerialNo_FOV)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_SerialNo_FOV(_device, new ChangePageDelegate(ChangePage));
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_DataLogging)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_DataLogging(new ChangePageDelegate(ChangePage), logger);
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_CalibrationSettings)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_CalibrationSettings_v2(_device, new ChangePageDelegate(ChangePage));
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_4to20mA)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_4to20mA(_device, new ChangePageDelegate(ChangePage), units);
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_ModbusAddress)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_Modbus(_device, new ChangePageDelegate(ChangePage));
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_DCC)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_DCCParams(_device, new ChangePageDelegate(ChangePage));
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_CalibrationSequence)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_CalibrationSequence(_device, new ChangePageDelegate(ChangePage), units);
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else
			{
				MessageBox.Show("Page not yet implemented", OEM_Info.OEM.ExTemp, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Pops the unmatched entry. The old panel was not removed, so it stays on screen.
				PageIndex--;
			}
		}

		/// <summary>
		/// Refreshes only the page on top. If Page is null, a message replaces the call.
		/// </summary>
		public override void UpdateData()
		{
			if (Page == null)
			{
				MessageBox.Show("Page not yet updateable", OEM_Info.OEM.FibreMini, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			Page.UpdateData();
		}

		/// <summary>
		/// Samples once a second into both series. The cast throws if the device is not a
		/// PelbemexFibreMini.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			PelbemexFibreMini ccalex = (PelbemexFibreMini)_device;

			// update the graph for temperature even if not visible
			DateTime currentTime = new DateTime(DateTime.Now.Ticks - (DateTime.Now.Ticks % 10000000), DateTime.Now.Kind);			
			
			
			// The timestamp is truncated to whole seconds (10,000,000 ticks each), so points from
			// one tick share an X value.
			data1.Points.AddXY(currentTime, ccalex.data.Temperature);
			data2.Points.AddXY(currentTime, ccalex.data.FilteredTemp);
			this.pointcount++;

			// Keep number of points at 86.400 (24 h if ts = 1s)
			if (this.pointcount >= MaxGraphPointCount)
			{
				// Remove first point
				data1.Points.RemoveAt(0);
				data2.Points.RemoveAt(0);
				// From here on, each tick adds one point and drops the oldest, so both series keep
				// a constant length.
				this.pointcount = MaxGraphPointCount;
			}

			// The series keep growing either way; the chart is only refreshed while the graph page
			// is displayed.
			if (Page.IsType("Panel_Graph"))
				(Page as Panel_Graph).UpdateGraph(data1, data2);
		}
		#region Component Designer generated code
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposing the container also disposes timer1 and ends sampling.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		private System.Windows.Forms.Timer timer1;

		/// <summary>
		/// The timer is enabled here, before the constructor sets _device. Its ticks arrive through
		/// the UI message loop, so the first one fires only after construction completes.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// SensorPanel_FibreMini
			// 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Name = "SensorPanel_FibreMini";
			this.Size = new System.Drawing.Size(640, 480);
			this.ResumeLayout(false);
		}
	}
}
