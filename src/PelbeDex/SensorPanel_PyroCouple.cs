/*
 * Shows one page at a time for a Modbus device and keeps a back-stack of the pages visited. Each
 * ChangePage call builds the chosen panel fresh and passes it the shared lock, units and logger.
 * Every panel also gets ChangePage as a delegate, so its navigation requests come back into this
 * control. A one-second timer samples filtered and sensor temperature into two chart series that
 * outlive page changes, and it pushes them to the graph page when that page is showing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using RalsaRo;
using System.Windows.Forms.DataVisualization.Charting;

namespace PelbeDex
{
 public partial class SensorPanel_PyroCouple : MiddleClass
 {
  /// <summary>
  /// 86,400 samples, which is one day of history at the designer's 1000 ms timer interval.
  /// </summary>
  const int MaxGraphPointCount = 60 * 60 * 24;

  protected LockControl Unlocked;
  protected Units units;
  private UpdateableUserControl Page;
  /// <summary>
  /// data1 holds filtered temperature and data2 holds sensor temperature; both are kept here rather
  /// than in the graph page, so the history survives page switches.
  /// </summary>
  Series data1;
  Series data2;
  protected DataLogging logger;

  public GenericModbusDevice _device;
  /// <summary>
  /// Back-stack of visited pages, with PageIndex pointing at the current entry; there are ten
  /// slots, so a push past index 9 throws IndexOutOfRangeException.
  /// </summary>
  protected PageListItem[] PageList;
  protected int PageIndex;
  private int pointcount;

  public override bool IsType(string id)
  {
   // string.Compare is case-sensitive, so "pyrocouple" does not match.
   if (string.Compare(id, "PyroCouple") == 0)
    return true;

   return false;
  }

  public SensorPanel_PyroCouple(GenericModbusDevice device)
  {
   InitializeComponent();
   Unlocked = new LockControl();
   // Starts at -1 so the first push from ChangePage lands in slot 0.
   PageIndex = -1;
   PageList = new PageListItem[10];
   _device = device;

   data1 = new Series();
   data2 = new Series();

   units = new Units();
   logger = new DataLogging();

   logger.SetTitle(OEM_Info.OEM.ProgramName + " Sampled Data");

   // Each parameter reads a named device value; the first two take their bounds from the device's
   // RangeMin and RangeMax, while sensor temperature uses a fixed lower bound of -20.
   logger.AddParameter(new FloatLogParameter("Unfiltered Temperature", "{0:F1}", _device, "Temperature", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
   logger.AddParameter(new FloatLogParameter("Filtered Temperature", "{0:F1}", _device, "FilteredTemp", (float)_device.Get("RangeMin"), (float)_device.Get("RangeMax"), false, units, false));
   logger.AddParameter(new FloatLogParameter("Sensor Temperature", "{0:F1}", _device, "SensorTemp", -20, (float)_device.Get("RangeMax"), false, units, false));

   ChangePage(PageListItem.P_Temperature);

  }

  public void ChangePage(PageListItem newpage)
  {
   // Values at or below -1001 are shifted up by 1000 before matching, so -1001 becomes -1 and
   // -1005 becomes -5.
   if ((int)newpage <= -1001)
    newpage += 1000;

   // Back requests pop entries only when there is enough history; with PageIndex 3, P_BackTwo
   // leaves PageIndex at 1, and the page stored there is rebuilt.
   if (PageIndex > 0 && newpage == PageListItem.P_Previous)
   {
    //page has changed (go back a page)
    PageIndex--;
   }
   else if (PageIndex > 1 && newpage == PageListItem.P_BackTwo)
   {
    PageIndex -= 2;
   }
   else if (PageIndex > 2 && newpage == PageListItem.P_BackThree)
   {
    PageIndex -= 3;
   }
   else if (PageIndex <= 0 && newpage == PageListItem.P_Previous)
   {
    // PageIndex is left unchanged here, so the code below rebuilds the page already at PageIndex.
    MessageBox.Show("Error changing page", "PyroCouple", MessageBoxButtons.OK, MessageBoxIcon.Error);
   }
   else
   {
    // Any other request is pushed as a new entry, and that includes a back request with too little
    // history.
    PageIndex++;
    PageList[PageIndex] = newpage;
   }

   if ((int)PageList[PageIndex] == (int)PageListItem.P_Temperature)
   {
    // Every branch removes the old panel from Controls and builds a new instance at the origin, so
    // panel state is not kept between visits.
    if (Page != null)
     Controls.Remove(Page);

    // Pages given the same LockControl, Units and DataLogging instances share that state through
    // this control.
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
   else if (PageList[PageIndex] == PageListItem.P_Head)
   {
    if (Page != null)
     Controls.Remove(Page);

    Page = new Panel_Head(_device, new ChangePageDelegate(ChangePage), logger);
    Page.Location = new System.Drawing.Point(0, 0);
    Controls.Add(Page);
   }
   else if (PageList[PageIndex] == PageListItem.P_Graph)
   {
    if (Page != null)
     Controls.Remove(Page);

    // The graph page receives the same series objects that timer1_Tick keeps filling.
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

    Page = new Panel_DCCParams2(_device, new ChangePageDelegate(ChangePage));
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
    // Reached for any page with no panel here, including a back request that the push branch above
    // stored because history was too short.
    MessageBox.Show("Page not yet implemented", "PyroCouple", MessageBoxButtons.OK, MessageBoxIcon.Error);
    PageIndex--;    // the change was not a legal one, back it out.
    return;
   }

  }
    
  public override void UpdateData()
  {
   // Page is first set by the constructor's ChangePage call, so this is hit only if that call
   // built no panel.
   if (Page == null)
   {
    MessageBox.Show("Page not yet updateable", "PyroCouple", MessageBoxButtons.OK, MessageBoxIcon.Error);
    return;
   }

   Page.UpdateData();
  }

  private void timer1_Tick(object sender, EventArgs e)
  {
   // Throws InvalidCastException unless the device is a PelbemexPyroCouple.
   PelbemexPyroCouple cal = (PelbemexPyroCouple)_device;
   // Drops the sub-second part of the ticks, so 12:00:05.734 becomes 12:00:05.000 and each sample
   // lands on a whole second.
   DateTime then = new DateTime(DateTime.Now.Ticks - DateTime.Now.Ticks % TimeSpan.TicksPerSecond, DateTime.Now.Kind);

   data1.Points.AddXY(then, new object[] { cal.data.FilteredTemp });
   data2.Points.AddXY(then, new object[] { cal.data.SensorTemp });

   pointcount++;

   // From the 86,400th sample on, each tick removes the oldest point from both series after adding
   // one, so each series holds 86,399 points between ticks.
   if (pointcount >= MaxGraphPointCount)
   {
    data1.Points.RemoveAt(0);
    data2.Points.RemoveAt(0);
    pointcount = MaxGraphPointCount;
   }

   // Only the graph page gets the series refresh; other pages are refreshed through UpdateData.
   if (Page.IsType("Panel_Graph"))
   {
    (Page as Panel_Graph).UpdateGraph(data1, data2);
   }
  }
 }
}
