/*
 * Hosts one sensor's user interface in a 640×480 panel: it keeps a stack of visited pages and
 * rebuilds the top one as a fresh sub-panel on each ChangePage call. Every sub-panel gets
 * ChangePage as a delegate, so pages navigate by calling back into this class. A one-second timer
 * samples unfiltered and filtered temperature into two chart series, whether or not the graph page
 * is showing. The device, units, lock state, logger and series are created once and handed to each
 * new page, so that state outlives any single page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelbeDex;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;
using RalsaRo;
using System.Windows.Forms.DataVisualization.Charting;

namespace PelbeDex
{
	/// <summary>Summary description for SensorPanel_ExTempMini.</summary>
	public class SensorPanel_ExTempMini : MiddleClass 
	{
		/// <summary>
		/// With the timer's 1000 ms interval, this cap also bounds how far back the graph history
		/// reaches.
		/// </summary>
		private const int MaxGraphPointCount = 86400;	// Number of points use for graph (86400 = 24h if ts=1s)
		
		/// <summary>
		/// Passed to the temperature, detailed, unlock and password pages, so a lock state changed
		/// on one page is seen by the others.
		/// </summary>
		protected LockControl Unlocked;
		protected Units units;

		/// <summary>
		/// The one sub-panel currently in Controls; ChangePage replaces it and UpdateData and the
		/// timer forward to it.
		/// </summary>
		private UpdateableUserControl Page;
		/// <summary>
		/// data1 takes the unfiltered Temperature and data2 the FilteredTemp. Panel_Graph receives
		/// these same Series objects, so it shows history gathered while it was hidden.
		/// </summary>
		private Series data1, data2;
		/// <summary>
		/// Shared by the temperature, detailed, graph and data-logging pages, so they all work on
		/// one parameter list.
		/// </summary>
		protected DataLogging logger;
				
		public GenericModbusDevice _device;

		// page history stack so we can travel back
		protected PageListItem[] PageList;
		/// <summary>
		/// Index of the top entry in PageList. It is -1 only until the constructor's first
		/// ChangePage pushes the temperature page.
		/// </summary>
		protected int PageIndex;

		/// <summary>
		/// Counts points added to each series until it reaches MaxGraphPointCount; after that it
		/// stays pinned at that value.
		/// </summary>
		int pointcount;

		/// <summary>
		/// Returns true only when id equals the ExTempMini OEM string, using string.Compare's
		/// default case-sensitive comparison.
		/// </summary>
		public override bool  IsType(string id)
		{
			if (string.Compare(id, OEM_Info.OEM.ExTempMini) == 0)
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// _device must be set before the logger parameters, which read it. ChangePage comes last
		/// because the first page takes units, logger and Unlocked.
		/// </summary>
		public SensorPanel_ExTempMini(GenericModbusDevice device)
		{
			// 
			// Required for Windows Form Designer support
			//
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
			// RangeMin and RangeMax are read once here, so these bounds keep the values the device
			// had at construction.
			logger.AddParameter(new FloatLogParameter("Unfiltered Temperature", "{0:F1}", _device, "Temperature", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
			logger.AddParameter(new FloatLogParameter("Filtered Temperature", "{0:F1}", _device, "FilteredTemp", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
			// The sensor and PCB rows use fixed bounds instead of the device range.
			logger.AddParameter(new FloatLogParameter("Sensor Temperature", "{0:F1}", _device, "SensorTemp", -30, 190, false, units, false));
			logger.AddParameter(new FloatLogParameter("PCB Temperature", "{0:F1}", _device, "PCBTemp", -30, 80, false, units, false));

			ChangePage(PageListItem.P_Temperature);
		}

		/// <summary>
		/// Codes of -1001 or below have 1000 added first, so -1002 becomes -2. P_Previous,
		/// P_BackTwo and P_BackThree pop 1, 2 or 3 entries only when the stack is deep enough.
		/// P_Previous at the bottom shows an error and leaves the index unchanged. Any other value,
		/// including a back code that is too deep, is pushed as a new page. The page left on top is
		/// then rebuilt.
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
				MessageBox.Show("Error changing page", OEM_Info.OEM.ExTempMini, MessageBoxButtons.OK, MessageBoxIcon.Error);
			else
			{
				// Pushes a forward move. PageList has ten slots, so forward navigation can only
				// nest that deep.
				PageIndex++;
				PageList[PageIndex] = newpage;
			}

			// Each branch removes the old panel before adding the new one at the origin, so only
			// one page is ever in Controls.
			if (PageList[PageIndex] == PageListItem.P_Temperature)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_Temperature(_device, new ChangePageDelegate(ChangePage), Unlocked, units, logger);
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_ModbusAddress)
			{
				try
				{
					// Acts as a probe: if the device cannot return ModbusAddr, the catch pops the
					// entry. The current panel stays, because it has not yet been removed.
					_device.Get("ModbusAddr");
					if (Page != null)
						Controls.Remove(Page);
					Page = new Panel_Modbus(_device, new ChangePageDelegate(ChangePage));
					Page.Location = new System.Drawing.Point(0, 0);
					Controls.Add(Page);
				}
				catch
				{
					MessageBox.Show("Page not yet implemented", OEM_Info.OEM.ExTempMini, MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Undoes the push, so PageIndex points back at the page still on screen.
					PageIndex--;
				}
			}
			else if (PageList[PageIndex] == PageListItem.P_Emissivity)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_Emissivity(_device, new ChangePageDelegate(ChangePage), units);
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
			else if (PageList[PageIndex] == PageListItem.P_DCC)
			{
				if (Page != null)
					Controls.Remove(Page);
				// The cast throws InvalidCastException if the device is not a PelbemexExTempMini,
				// so this page needs that device type.
				PelbemexExTempMini exTempMini = (PelbemexExTempMini)_device;
				Page = new Panel_DCCParams(_device, new ChangePageDelegate(ChangePage));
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
			else if (PageList[PageIndex] == PageListItem.P_ResistanceCalibration)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_ResistanceCalibration(_device, new ChangePageDelegate(ChangePage));
				Page.Location = new System.Drawing.Point(0, 0);
				Controls.Add(Page);
			}
			else if (PageList[PageIndex] == PageListItem.P_PCBSerialNo)
			{
				if (Page != null)
					Controls.Remove(Page);
				Page = new Panel_PCBSerialNo(_device, new ChangePageDelegate(ChangePage));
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
				MessageBox.Show("Page not yet implemented", OEM_Info.OEM.ExTempMini, MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Pops the unmatched entry. Page was not removed, so the previous panel stays
				// visible and in place.
				PageIndex--;
			}
		}

		/// <summary>
		/// Forwards the refresh to whichever page is on top. A null Page shows a message instead of
		/// throwing.
		/// </summary>
		public override void UpdateData()
		{
			if (Page == null)
			{
				MessageBox.Show("Page not yet updateable", OEM_Info.OEM.ExTempMini, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			Page.UpdateData();
		}

		/// <summary>
		/// Runs every second. The cast throws InvalidCastException if _device is not a
		/// PelbemexExTempMini.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			PelbemexExTempMini ccalex = (PelbemexExTempMini)_device;

			// update the graph for temperature even if not visible
			DateTime currentTime = new DateTime(DateTime.Now.Ticks - (DateTime.Now.Ticks % 10000000), DateTime.Now.Kind);

			// currentTime drops the fraction of a second, because 10,000,000 ticks of 100 ns make
			// one second. For example, 5.734 s past the minute becomes 5.000 s.
			data1.Points.AddXY(currentTime, ccalex.data.Temperature);
			data2.Points.AddXY(currentTime, ccalex.data.FilteredTemp);
			// Both series get one point per tick, so one counter serves both.
			this.pointcount++;

			// Keep number of points at 86.400 (24 h if ts = 1s)
			if (this.pointcount >= MaxGraphPointCount)
			{
				// Remove first point
				data1.Points.RemoveAt(0);
				data2.Points.RemoveAt(0);
				// Once the limit is reached, every tick adds one point and removes the oldest. The
				// series length stays constant and the counter stays at the limit.
				this.pointcount = MaxGraphPointCount;
			}

			// The series grow on every tick, but the chart is only pushed new data while the graph
			// page is the one showing.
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
			// Disposing components also disposes timer1, which was created inside that container,
			// and so stops sampling.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		private System.Windows.Forms.Timer timer1;

		/// <summary>
		/// The timer starts enabled here, before the constructor sets _device. The Windows Forms
		/// timer raises Tick through the UI message loop, so the first tick comes after
		/// construction finishes.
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
			// SensorPanel_ExTempMini
			// 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SensorPanel_ExTempMini";
			this.Size = new System.Drawing.Size(640, 480);
			this.ResumeLayout(false);
		}

	}
}
