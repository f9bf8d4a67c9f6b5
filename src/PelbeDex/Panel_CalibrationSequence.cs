/*
 * Runs a device calibration as a sequence of child panels, choosing at construction which pages to
 * include by probing the device for parameters and commands. The constructor fills PageList with
 * page kinds in a fixed order, ending with the save-settings page, and then shows the first one.
 * Each child panel receives ChangeCalPage as its callback and calls it to go to the next page,
 * skip ahead, step back or name the next page. ChangeCalPage moves PageIndex, swaps the displayed
 * control and, on calibration pages, picks the DAC channel or output and starts calibrating.
 * Leaving either end of the list passes P_Previous to the outer page-change delegate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
		public partial class Panel_CalibrationSequence : MiddleClass
		{
				/// <summary>
				/// The child panel currently shown; it stays null until ChangeCalPage first shows a
				/// page.
				/// </summary>
				private UpdateableUserControl Page = null;

				protected RalsaRo.GenericModbusDevice _device;
				protected ChangePageDelegate _changepage;
				protected Units _units;

				/// <summary>
				/// PageList is the planned page order, PageIndex is the entry now shown (-1 before
				/// the first page), and MaxPageIndex counts the filled entries, so it is the end
				/// bound for navigation.
				/// </summary>
				protected PageListItem[] PageList;
				protected int PageIndex;
				protected int MaxPageIndex;

				public override bool IsType(string id)
				{
						// Returns true only when id compares equal to the class's own name.
						if (string.Compare(id, "Panel_CalibrationSequence") == 0)
						{
								return true;
						}
						return false;
				}

				public Panel_CalibrationSequence(RalsaRo.GenericModbusDevice device, ChangePageDelegate ChangePage, Units units)
				{
						InitializeComponent();
						_device = device;
						_changepage = ChangePage;
						_units = units;
						PageIndex = -1;
						// Starts with ten entries, enough for every page outside the DAC
						// calibration pages. The array is grown before those pages are added.
						PageList = new PageListItem[10];
						// The head page is added only if the detector-type command succeeds; any
						// exception from it just leaves the page out.
						try
						{
								_device.Command("GetDetectorTypes");
								PageList[MaxPageIndex++] = PageListItem.P_Head;
						}
						catch { }

						//SerialNo_FOV page
						PageList[MaxPageIndex++] = PageListItem.P_SerialNo_FOV;

						//Don't bother seeing whether unit has PCB SerialNo, just try to do it
						try
						{
								// Each probe reads a parameter only to test that it exists. An
								// ArgumentException leaves the page out, while other exception
								// types propagate out of the constructor.
								_device.Get("PCB_SerialNo");
								PageList[MaxPageIndex++] = PageListItem.P_PCBSerialNo;
						}
						catch (ArgumentException)
						{
						}

						//Modbus address page
						try
						{
								_device.Get("ModbusAddr");
								PageList[MaxPageIndex++] = PageListItem.P_ModbusAddress;
						}
						catch (ArgumentException)
						{
						}

						//Processing Params
						try
						{
								_device.Get("AveragePeriod");
								PageList[MaxPageIndex++] = PageListItem.P_Processing;
						}
						catch (ArgumentException)
						{
						}

						//Emissivity
						try
						{
								_device.Get("Emissivity");
								PageList[MaxPageIndex++] = PageListItem.P_Emissivity;
						}
						catch (ArgumentException)
						{
						}

						//4 to 20mA params
						try
						{
								_device.Get("T_Low");
								PageList[MaxPageIndex++] = PageListItem.P_4to20mA;
						}
						catch (ArgumentException)
						{
						}

						//Relay test
						try
						{
								// Unlike the other probes, any exception here drops the relay
								// page.
								_device.Get("RelayStatus");
								PageList[MaxPageIndex++] = PageListItem.P_RelayTest;
						}
						catch { }

						//Target0Params
						PageList[MaxPageIndex++] = PageListItem.P_Calibration;

						//DAC2 Calibration
						bool DACCal_disabled = false; //If this is true, skip DAC Cal modes and skip saving the settings.
						try {
							// Only an ArgumentException is absorbed, and it leaves the flag false,
							// so the DAC pages are still included.
							DACCal_disabled = (bool)_device.Get("DAC_Cal_Disabled");
						}
						catch (ArgumentException)
						{
						}

						if (!DACCal_disabled)
						{
						
						try
						{
								// With N calibration modes, the array grows by N and N-1 DAC2
								// pages are added. For example, 4 modes add 3 pages, and
								// ChangeCalPage maps them to modes 1 to 3.
								RalsaRo.PelbemexOutput[] DACmodes = (RalsaRo.PelbemexOutput[])_device.Command("GetCalModes");
								Array.Resize(ref PageList, PageList.Length + DACmodes.Length);
								//Include 1 less page since the 'Calibration' page handles one of them
								for (int i = 1; i < DACmodes.Length; i++)
								{
										PageList[MaxPageIndex++] = PageListItem.P_DAC2;
								}
						}
						catch (ArgumentException)
						{
								// If the device rejects GetCalModes, room is made for up to three
								// single-channel pages, one for each of DAC A, B and C that the
								// device reports.
								Array.Resize(ref PageList, PageList.Length + 3);
								//DAC A Calibration
								try
								{
										_device.Get("DACA_Lo");
										PageList[MaxPageIndex++] = PageListItem.P_DCC;
								}
								catch (ArgumentException)
								{
								}
								//DAC B Calibration
								try
								{
										_device.Get("DACB_Lo");
										PageList[MaxPageIndex++] = PageListItem.P_DCC;
								}
								catch (ArgumentException)
								{
								}
								//DAC C Calibration
								try
								{
										_device.Get("DACC_Lo");
										PageList[MaxPageIndex++] = PageListItem.P_DCC;
								}
								catch (ArgumentException)
								{
								}
						}
						}

						//Save settings
						PageList[MaxPageIndex++] = PageListItem.P_SaveSettings;
						// With PageIndex at -1, a page value that is not a navigation code takes
						// the last branch of ChangeCalPage and becomes entry 0.
						ChangeCalPage(PageList[0]);
				}

				public override void UpdateData()
				{
						// Nothing is forwarded before a child page exists; the user gets an error
						// box instead.
						if (Page == null)
						{
								MessageBox.Show("Page not yet updateable", "Calibration Sequence", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
						}
						Page.UpdateData();
				}

				//The calibration sequence is different from the normal 'GotoPage'
				//since different pages will be displayed depending on certain criteria,
				//and this is determined at runtime.
				public void ChangeCalPage(PageListItem newpage)
				{
						// Moves one entry forward. Moving past the last planned page ends the
						// sequence through the outer delegate.
						if (newpage == PageListItem.P_SkipToNext)
						{
								if (PageIndex + 1 >= MaxPageIndex)
								{
										this.Invoke(_changepage, PageListItem.P_Previous);
										return;
								}
								PageIndex++;
						}
						else if ((int)newpage <= -1001)
						{
								// Values of -1001 and below mean skip forward: adding 1000 gives
								// the negated step. For example, -1003 becomes -3, so PageIndex
								// grows by 3.
								newpage = (PageListItem)((int)newpage + 1000);
								if (PageIndex + -(int)newpage >= MaxPageIndex)
								{
										this.Invoke(_changepage, PageListItem.P_Previous);
										return;
								}
								PageIndex += -(int)newpage;
						}
						else if ((PageIndex + (int)newpage >= 0) && ((int)newpage < 0))
						{
								// Values from -1 down to -1000 step back that many entries, as
								// long as the result stays at 0 or above.
								PageIndex += (int)newpage;
						}
						else if ((PageIndex + (int)newpage < 0) && ((int)newpage < 0))
						{
								// A step back past the first entry leaves the sequence.
								this.Invoke(_changepage, PageListItem.P_Previous);
								return;
						}
						else
						{
								// Any other value is a page kind. It overwrites the next entry of
								// the plan, so a child page can choose what follows it.
								PageIndex++;
								PageList[PageIndex] = newpage;
						}

						// Every branch detaches the current child, builds the new panel with
						// ChangeCalPage as its callback and places it at the top-left corner. Most
						// branches also show the panel's skip button.
						if (PageList[PageIndex] == PageListItem.P_Calibration)
						{
								if (Page != null)
								{
										this.Controls.Remove(Page);
								}
								// The calibration page starts calibrating as soon as it is shown,
								// by calling its button handler directly.
								Page = new Panel_CalibrationParams(_device, ChangeCalPage);
								Page.Location = new Point(0, 0);
								this.Controls.Add(Page);
								(Page as Panel_CalibrationParams).ShowSkipButton();
								(Page as Panel_CalibrationParams).CalibrateButton_Click(null, null);
						}
						else if (PageList[PageIndex] == PageListItem.P_Head)
						{
								if (Page != null)
								{
										this.Controls.Remove(Page);
								}
								Page = new Panel_Head(_device, ChangeCalPage, null);
								Page.Location = new Point(0, 0);
								this.Controls.Add(Page);
								(Page as Panel_Head).ShowSkipButton();
						}
						else if (PageList[PageIndex] == PageListItem.P_SaveSettings)
						{
								if (Page != null)
								{
										this.Controls.Remove(Page);
								}
								Page = new Panel_SaveSettings(_device, ChangeCalPage);
								Page.Location = new Point(0, 0);
								this.Controls.Add(Page);
						}
						else if (PageList[PageIndex] == PageListItem.P_Emissivity)
						{
								if (Page != null)
								{
										this.Controls.Remove(Page);
								}
								Page = new Panel_Emissivity(_device, ChangeCalPage, _units);
								Page.Location = new Point(0, 0);
								this.Controls.Add(Page);
								(Page as Panel_Emissivity).ShowSkipButton();
						}
						else if (PageList[PageIndex] == PageListItem.P_RelayTest)
						{
								if (Page != null)
								{
										this.Controls.Remove(Page);
								}
								Page = new Panel_RelayTest(_device, ChangeCalPage);
								Page.Location = new Point(0, 0);
								this.Controls.Add(Page);
								(Page as Panel_RelayTest).ShowSkipButton();
						}
						else if (PageList[PageIndex] == PageListItem.P_Processing)
						{
								if (Page != null)
								{
										this.Controls.Remove(Page);
								}
								Page = new Panel_Processing(_device, ChangeCalPage);
								Page.Location = new Point(0, 0);
								this.Controls.Add(Page);
								(Page as Panel_Processing).ShowSkipButton();
						}
						else if (PageList[PageIndex] == PageListItem.P_SerialNo_FOV)
						{
								if (Page != null)
								{
										this.Controls.Remove(Page);
								}
								Page = new Panel_SerialNo_FOV(_device, ChangeCalPage);
								Page.Location = new Point(0, 0);
								this.Controls.Add(Page);
								(Page as Panel_SerialNo_FOV).ShowSkipButton();
						}
						else if (PageList[PageIndex] == PageListItem.P_ModbusAddress)
						{
								if (Page != null)
								{
										this.Controls.Remove(Page);
								}
								Page = new Panel_Modbus(_device, ChangeCalPage);
								Page.Location = new Point(0, 0);
								this.Controls.Add(Page);
								(Page as Panel_Modbus).ShowSkipButton();
						}
						else if (PageList[PageIndex] == PageListItem.P_DCC)
						{
								if (Page != null)
								{
										this.Controls.Remove(Page);
								}
								Page = new Panel_DCCParams(_device, ChangeCalPage);
								Page.Location = new Point(0, 0);
								this.Controls.Add(Page);
								(Page as Panel_DCCParams).ShowSkipButton();

								//Check what the last DAC calibration was
								try
								{
										_device.Get("DACC_Lo");
										// The channel is chosen by counting the DCC entries just
										// before this one. For example, with DCC pages at entries
										// 5, 6 and 7, entry 7 sees two before it and gets DAC C,
										// entry 6 gets B and entry 5 gets A.
										if (((PageIndex - 2 > 0) && (PageList[PageIndex - 2] == PageListItem.P_DCC)) && (PageList[PageIndex - 1] == PageListItem.P_DCC))
										{
												(Page as Panel_DCCParams).SetToDACC();
										}
										else if ((PageIndex - 1 > 0) && (PageList[PageIndex - 1] == PageListItem.P_DCC))
										{
												(Page as Panel_DCCParams).SetToDACB();
										}
										else
										{
												(Page as Panel_DCCParams).SetToDACA();
										}

								}
								catch (ArgumentException)
								{
										try
										{
												// When the device has no DACC_Lo, only A and B are
												// told apart, by one preceding DCC entry.
												_device.Get("DACB_Lo");
												if ((PageIndex - 1 > 0) && (PageList[PageIndex - 1] == PageListItem.P_DCC))
												{
														(Page as Panel_DCCParams).SetToDACB();
												}
												else
												{
														(Page as Panel_DCCParams).SetToDACA();
												}
										}
										catch (ArgumentException)
										{
												(Page as Panel_DCCParams).SetToDACA();
										}
								}
								//If this is the second DCC page, we know we should automatically go ahead and start the second calibration
								(Page as Panel_DCCParams).CalibrateButton_Click(null, null);
						}
						else if (PageList[PageIndex] == PageListItem.P_DAC2)
						{
								if (Page != null)
								{
										this.Controls.Remove(Page);
								}
								Page = new Panel_DCCParams2(_device, ChangeCalPage);
								Page.Location = new Point(0, 0);
								this.Controls.Add(Page);
								(Page as Panel_DCCParams2).ShowSkipButton();
								// Reads the calibration modes from the device again, because the
								// mode list from the constructor is not kept.
								RalsaRo.PelbemexOutput[] DACmodes = (RalsaRo.PelbemexOutput[])_device.Command("GetCalModes");
								int count = 0;
								// Counts the consecutive DAC2 entries ending at this one, the
								// current entry included. The first DAC2 page gets count 1, so it
								// uses mode 1, since mode 0 belongs to the calibration page.
								for (int i = PageIndex; i >= 0; i--)
								{
										if (PageList[i] != PageListItem.P_DAC2) break;
										count++;
								}
								(Page as Panel_DCCParams2).SetToCalMode((ushort)DACmodes[count].OutputID);
								//If this is the second DAC2 calibration page, we know we should automatically go ahead and start another calibration
								(Page as Panel_DCCParams2).CalibrateButton_Click(null, null);
						}
						else if (PageList[PageIndex] == PageListItem.P_4to20mA)
						{
								if (Page != null)
								{
										this.Controls.Remove(Page);
								}
								Page = new Panel_4to20mA(_device, ChangeCalPage, _units);
								Page.Location = new Point(0, 0);
								this.Controls.Add(Page);
								(Page as Panel_4to20mA).ShowSkipButton();
						}
						else if (PageList[PageIndex] == PageListItem.P_PCBSerialNo)
						{
								if (Page != null)
								{
										this.Controls.Remove(Page);
								}
								Page = new Panel_PCBSerialNo(_device, ChangeCalPage);
								Page.Location = new Point(0, 0);
								this.Controls.Add(Page);
								(Page as Panel_PCBSerialNo).ShowSkipButton();
						}
						else
						{
								// An unhandled page kind shows an error and steps PageIndex back.
								// The previous child stays on screen.
								MessageBox.Show("Page not yet implemented", "Calibration", MessageBoxButtons.OK, MessageBoxIcon.Error);
								PageIndex--;
						}
				}
		}
}
