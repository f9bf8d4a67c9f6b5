/*
 * Hosts one sub-page at a time for a temperature device and keeps a history of visited pages so a
 * page can step back one, two or three entries. The constructor sets up the unit setting, a data
 * logger with three temperature parameters and two chart series, then opens the temperature page.
 * Every page is built with ChangePage as its callback, so all navigation runs through that one
 * method. The Units, LockControl and logger objects are handed to several pages as the same
 * instances. A one-second timer appends the device's raw and filtered temperature to the series
 * and pushes them to the graph page while it is shown.
 */
namespace PelbeDex
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class SensorPanel_ExTemp : MiddleClass
	{
		/// <summary>
		/// Cap on pointcount; once it is reached, each new point pushes the oldest one out of both
		/// series.
		/// </summary>
		const int MaxGraphPointCount = 86400; // 1 second updates is 86400 points/day.
		protected LockControl Unlocked = new LockControl();
		protected Units units;
		private UpdateableUserControl Page;
		private System.Windows.Forms.DataVisualization.Charting.Series data1;
		private System.Windows.Forms.DataVisualization.Charting.Series data2;
		protected DataLogging logger;
		public RalsaRo.GenericModbusDevice _device;

		/// <summary>
		/// History of visited pages, ten slots; PageIndex is the current entry and is -1 until the
		/// constructor opens the first page.
		/// </summary>
		protected PageListItem[] PageList = new PageListItem[10];
		protected int PageIndex = -1;
		/// <summary>
		/// Counts points added to the series, held at MaxGraphPointCount once the cap is reached.
		/// </summary>
		private int pointcount = 0;

		public override bool IsType(string id)
		{
			// string.Compare here is case-sensitive, so only an exact match of the OEM ExTemp
			// identifier returns true.
			if(string.Compare(id,OEM_Info.OEM.ExTemp) == 0)
			{
				return(true);
			}
			return(false);
		}

		public SensorPanel_ExTemp(RalsaRo.GenericModbusDevice device)
		{
			InitializeComponent();
			
			_device = device;
			data1 = new System.Windows.Forms.DataVisualization.Charting.Series();
			data2 = new System.Windows.Forms.DataVisualization.Charting.Series();

			units = new Units();
			logger = new DataLogging();

			//Create the logging parameters
			logger.SetTitle(OEM_Info.OEM.ProgramName + " Sampled Data");

			// The range bounds are read from the device once, at construction; the sensor
			// temperature parameter uses a fixed lower bound of -20 instead of RangeMin.
			logger.AddParameter(new FloatLogParameter("Unfiltered Temperature","{0:F1}",
													_device,"Temperature",(float)_device.Get("RangeMin"),(float)_device.Get("RangeMax"),
													false,units,false));

			logger.AddParameter(new FloatLogParameter("Filtered Temperature","{0:F1}",
													_device,"FilteredTemp",(float)_device.Get("RangeMin"),(float)_device.Get("RangeMax"),
													false,units,false));

			logger.AddParameter(new FloatLogParameter("Sensor Temperature","{0:F1}",
													_device,"SensorTemp",-20.0F,(float)_device.Get("RangeMax"),
													false,units,false));


			// With PageIndex at -1 this goes through the forward branch, so the temperature page
			// lands in PageList[0].
			ChangePage(PageListItem.P_Temperature);
		}

		public void ChangePage(PageListItem newpage)
		{	
			// Values at or below -1001 are shifted up by 1000, e.g. -1002 becomes -2, before being
			// compared with the navigation values.
			if((int)newpage <= -1001)
				newpage += 1000;

			// Back moves only rewind PageIndex and store nothing; the page found at the new index
			// is rebuilt below. A back move with too little history falls through to the forward
			// branch and is pushed like a page value.
			if(PageIndex > 0 && newpage == PageListItem.P_Previous)
			{
				PageIndex--;
			}
			else if(PageIndex > 1 && newpage == PageListItem.P_BackTwo)
			{
				PageIndex-=2;
			}
			else if(PageIndex > 2 && newpage == PageListItem.P_BackThree)
			{
				PageIndex-=3;
			}
			else if(PageIndex <= 0 && newpage == PageListItem.P_Previous)//going previous at start
			{
				// PageIndex stays put, so the current page is rebuilt after the message.
				MessageBox.Show("Error changing page",OEM_Info.OEM.ExTemp,MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			else
			{
				// Forward move: the new page is pushed on top of the history.
				PageIndex++;
				PageList[PageIndex] = (PageListItem)newpage;
			}

			// Each branch removes the shown page from Controls, builds a fresh one at the origin
			// and adds it, so page state does not survive navigation except through the shared
			// objects.
			if(PageList[PageIndex] == PageListItem.P_Temperature)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				Page = new Panel_Temperature(_device,new ChangePageDelegate(ChangePage),Unlocked,units,logger);
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else if(PageList[PageIndex] == PageListItem.P_ModbusAddress)
			{
				try
				{
					// Probe only: if the device has no ModbusAddr the call throws, the catch shows
					// a message and pops the entry, and the old page stays in place.
					_device.Get("ModbusAddr");
					if(Page != null)
						this.Controls.Remove(Page); //delete old one;
					Page = new Panel_Modbus(_device,new ChangePageDelegate(ChangePage));
					Page.Location = new System.Drawing.Point(0, 0);
					this.Controls.Add(Page); //add new one
				}
				catch
				{
					MessageBox.Show("Page not yet implemented",OEM_Info.OEM.ExTemp,MessageBoxButtons.OK,MessageBoxIcon.Error);
					PageIndex--;
				}
			}
			else if(PageList[PageIndex] == PageListItem.P_Emissivity)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				Page = new Panel_Emissivity(_device,new ChangePageDelegate(ChangePage),units);
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else if(PageList[PageIndex] == PageListItem.P_4to20mA)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				Page = new Panel_4to20mA(_device,new ChangePageDelegate(ChangePage),units);
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else if(PageList[PageIndex] == PageListItem.P_Processing)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				Page = new Panel_Processing(_device,new ChangePageDelegate(ChangePage));
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else if(PageList[PageIndex] == PageListItem.P_Graph)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				// The graph page gets the series, not the device, so it shows the history the
				// timer has built up regardless of which pages were open meanwhile.
				Page = new Panel_Graph(new ChangePageDelegate(ChangePage),data1,data2,units,logger);
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else if(PageList[PageIndex] == PageListItem.P_DCC)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				RalsaRo.PelbemexExTemp _exT = (RalsaRo.PelbemexExTemp)_device;
				Page = new Panel_DCCParams(_device,new ChangePageDelegate(ChangePage));
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else if(PageList[PageIndex] == PageListItem.P_Calibration)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				Page = new Panel_CalibrationParams(_device,new ChangePageDelegate(ChangePage));
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else if(PageList[PageIndex] == PageListItem.P_TempDetailed)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				Page = new Panel_Detailed(_device,new ChangePageDelegate(ChangePage),Unlocked,units,logger);
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else if(PageList[PageIndex] == PageListItem.P_Settings)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				Page = new Panel_Settings(_device,new ChangePageDelegate(ChangePage));
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else if(PageList[PageIndex] == PageListItem.P_Unlock)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				Page = new Panel_Unlock(new ChangePageDelegate(ChangePage),Unlocked);
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else if(PageList[PageIndex] == PageListItem.P_Password)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				Page = new Panel_Password(new ChangePageDelegate(ChangePage),Unlocked);
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else if(PageList[PageIndex] == PageListItem.P_SerialNo_FOV)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				Page = new Panel_SerialNo_FOV(_device,new ChangePageDelegate(ChangePage));
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else if(PageList[PageIndex] == PageListItem.P_DataLogging)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				Page = new Panel_DataLogging(new ChangePageDelegate(ChangePage),logger);
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else if(PageList[PageIndex] == PageListItem.P_CalibrationSettings)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				Page = new Panel_CalibrationSettings_v2(_device,new ChangePageDelegate(ChangePage));
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else if(PageList[PageIndex] == PageListItem.P_CalibrationSequence)
			{
				if(Page != null)
					this.Controls.Remove(Page); //delete old one;
				Page = new Panel_CalibrationSequence(_device,new ChangePageDelegate(ChangePage),units);
				Page.Location = new System.Drawing.Point(0, 0);
				this.Controls.Add(Page); //add new one
			}
			else //unknown id
			{
				// The old page was not removed in this branch, so it stays shown and the entry
				// just pushed is popped.
				MessageBox.Show("Page not yet implemented",OEM_Info.OEM.ExTemp,MessageBoxButtons.OK,MessageBoxIcon.Error);
				PageIndex--;
			}
		}

		// update the current page
		public override void UpdateData()
		{
			// Page is set by the constructor, so this guard only matters if UpdateData runs before
			// construction finishes.
			if(Page == null)
			{
				MessageBox.Show("Page not yet updateable",OEM_Info.OEM.ExTemp,MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}

			Page.UpdateData();
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			RalsaRo.PelbemexExTemp rtc = (RalsaRo.PelbemexExTemp)_device;
			// Truncates the current time to a whole second, e.g. 12:00:05.734 becomes
			// 12:00:05.000, so points line up on second boundaries.
			System.DateTime tm = new DateTime(DateTime.Now.Ticks - DateTime.Now.Ticks % TimeSpan.TicksPerSecond,DateTime.Now.Kind);
			data1.Points.AddXY(tm,rtc.data.Temperature);
			data2.Points.AddXY(tm,rtc.data.FilteredTemp);
			pointcount++;

			// pointcount counts adds, so after the tick that adds point 86400 one point is
			// removed, leaving 86399 in each series; from then on every tick adds one and removes
			// one.
			if(pointcount >= MaxGraphPointCount)
			{
				data1.Points.RemoveAt(0);
				data2.Points.RemoveAt(0);
				pointcount = MaxGraphPointCount;
			}

			// Only the graph page is pushed live data; the series keep growing while other pages
			// are shown.
			if(Page.IsType("Panel_Graph"))
			{
				(Page as Panel_Graph).UpdateGraph(data1,data2);
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer1;

        /// <summary>
        /// The timer is enabled at a 1000 ms interval, so sampling starts once the control's
        /// message loop runs.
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
            // SensorPanel_ExTemp
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "SensorPanel_ExTemp";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Disposing components also disposes timer1, which stops the sampling ticks.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
