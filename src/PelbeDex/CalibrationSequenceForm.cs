using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using RalsaRo;
using PelbeDex.Properties;
using System.Collections.Generic;



namespace PelbeDex
{
    /// <summary>
    /// The CalibrationSequenceForm is a special "form" for running the factory calibration
    /// sequence.  The calibration sequence presents each setup screen that needs to be 
    /// run by a technician when going through the factory calibration sequence.
    /// </summary>
    public class CalibrationSequenceForm : Form
    {
        private UpdateableUserControl Page;
        protected RalsaRo.GenericModbusDevice _device;
        protected Units _units;

        protected PageListItem[] PageList;
        protected int PageIndex;
        protected int MaxPageIndex;

        private System.ComponentModel.IContainer components;
        private BitmapButton SkipButton;
        private BitmapButton ApplyButton;
        private BitmapButton BackButton;

        /// <summary>
        /// Constructor. Initializes components of the form.
        /// </summary>
        public CalibrationSequenceForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the form to the user and initializes all state variables.
        /// </summary>
        /// <param name="device">connection device</param>
        /// <param name="units">unit system to use (used for Emissivity and 4-20mA pages)</param>
        public void ShowForm(GenericModbusDevice device, Units units)
        {
            _device = device;
            _units = units;

            // PageIndex starts at -1 so that the first forward ChangeCalPage call lands on index
            // 0. MaxPageIndex counts the filled PageList entries.
            PageIndex = -1;
            MaxPageIndex = 0;
            // The largest list built below has 7 entries: the serial/FOV page, the address page,
            // the 4-20mA page, three DCC pages and the calibration page. That fits in 10.
            PageList = new PageListItem[10];

            // Hard-code beginning of cal flow to always be Serial No_FOV page
            ChangeCalPage(PageListItem.P_SerialNo_FOV);
            // ChangeCalPage has already written the serial/FOV page into slot 0, so counting it
            // here makes the following pages start at slot 1.
            MaxPageIndex++;
            
            try
            {
                // Each probe asks the device for one parameter. A device without that parameter is
                // expected to throw ArgumentException, which is swallowed and leaves the page out.
                // Probe order sets the page order.
                device.Get("ModbusAddr");
                PageList[MaxPageIndex++] = PageListItem.P_ModbusAddress;
            }
            catch(ArgumentException) { }

            try
            {
                device.Get("TempLo");
                PageList[MaxPageIndex++] = PageListItem.P_4to20mA;
            }
            catch (ArgumentException) { }

            try
            {
                // Up to three P_DCC entries can be added, one per DAC channel (A, B, C).
                // ChangeCalPage works out which channel a DCC page drives by counting the P_DCC
                // entries just before it, so these probes must stay in A, B, C order.
                device.Get("DACA_Lo");
                PageList[MaxPageIndex++] = PageListItem.P_DCC;
            }
            catch (ArgumentException) { }

            try
            {
                device.Get("DACB_Lo");
                PageList[MaxPageIndex++] = PageListItem.P_DCC;
            }
            catch (ArgumentException) { }

            try
            {
                device.Get("DACC_Lo");
                PageList[MaxPageIndex++] = PageListItem.P_DCC;
            }
            catch (ArgumentException) { }

            // Calibration is always the final page, whatever the device supports.
            PageList[MaxPageIndex++] = PageListItem.P_Calibration;

            // Show is called only after the list is complete, so navigation never sees a partly
            // built list.
            Show();
        }
        
        /// <summary>
        /// Forwards event to the current page to update its screen.
        /// </summary>
        public void UpdateData()
        {
            // UpdateData can arrive before ShowForm has created a page. The message takes the
            // place of a null dereference in that case.
            if (Page == null)
            {
                MessageBox.Show("Page not yet updateable",
                        "Calibration Sequence",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);

                return;
            }

            Page.UpdateData();
        }

        /// <summary>
        /// Changes the current page to the given page index.
        /// 
        /// The all pages use this method to change the current page,
        /// 
        /// The current page pointer will be set to the page object
        /// found to correspond to the given page index.
        /// </summary>
        /// <param name="newpage">new page to present to the user</param>
        public void ChangeCalPage(PageListItem newpage)
        {
            //
            // Navigation using Apply, Skip, and Back with Page List
            //

            if ((int)newpage <= -1001)
            {
                // Adjust as a backwards skip
                newpage = (PageListItem)( (int)newpage + 1000 );

                // If hiding on last page's index --> hide and quit
                if (PageIndex + -(int)newpage >= MaxPageIndex)
                {
                    // Close form when we hit the end of the list
                    Hide();
                    // Skipping past the last entry ends the sequence. The form is hidden, not
                    // disposed, so it can be reused by calling ShowForm again.
                    return;
                }

                // Backwards skip
                PageIndex += -(int)newpage;
            }
            else if ( ( PageIndex + ((int)newpage) >= 0 ) && ( (int)newpage < 0 ) )
            {
                // Back
                PageIndex += (int)newpage;
            }
            else if ( ( PageIndex + ((int)newpage) < 0) && ( (int)newpage < 0 ) )
            {
                // Back to an unexisting page hides whole form (maybe not intuitive?)
                Hide();
                // Going back past index 0 also ends the sequence by hiding the form.
                return;
            }
            else 
            {
                // A non-negative value means "advance one page". The requested page overwrites
                // whatever the list held at that slot. A page can therefore send the flow
                // somewhere other than the probed order.
                PageIndex++;
                PageList[PageIndex] = newpage;
            }

            //
            // Change Controls
            //

            // Calibration, 100% custom feel, just another button
            if (PageList[PageIndex] == PageListItem.P_Calibration)
            {
                // Replace page controls
                if (Page != null)
                {
                    Controls.Remove(Page);
                }

                // Change to calibration page
                Page = new Panel_CalibrationParams(_device, this.ChangeCalPage);
                // Every page is placed at the origin and replaces the previous page control. Only
                // one page is in Controls at a time, alongside the three buttons.
                Page.Location = new Point(0, 0);

                // Finalize change (add the new page to the form)
                this.Controls.Add(Page);

                // Start the calibration step of the new page
                (Page as Panel_CalibrationParams).CalibrateButton_Click(null, null);

                // Skip standard update of buttons, below
                return;
            }

            // Emissivity, 100% custom feel
            if (PageList[PageIndex] == PageListItem.P_Emissivity)
            {
                // Replace page controls
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }

                // Change to emissivity page
                Page = new Panel_Emissivity(_device, this.ChangeCalPage, _units);
                Page.Location = new Point(0, 0);

                // Finalize change (add the new page to the form)
                this.Controls.Add(Page);

                // Skip standard update of buttons, below
                return;
            }
            
            // Serial Number and FOV go on the same page, same fonts
            if (PageList[PageIndex] == PageListItem.P_SerialNo_FOV)
            {
                // Replace page controls
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }

                // Change to serial number / FOV page
                Page = new Panel_SerialNo_FOV(_device, this.ChangeCalPage);
                Page.Location = new Point(0, 0);

                // Finalize change (add the new page to the form)
                this.Controls.Add(Page);

                // Skip standard update of buttons, below
                return;
            }
            
            if (PageList[PageIndex] == PageListItem.P_ModbusAddress)
            {
                // Replace page controls
                if (Page != null)
                {
                    this.Controls.Remove(Page);
                }

                // Change to the next page 
                Page = new Panel_Modbus(_device, this.ChangeCalPage);
                Page.Location = new Point(0, 0);

                // Finalize change (add the new page to the form)
                Controls.Add(Page);

                // Skip standard update of buttons, below
                return;
            }

            //
            // DCC, Custom Params
            //

            if (PageList[PageIndex] == PageListItem.P_DCC)
            {
                // Replace page controls
                if (Page != null)
                {
                    Controls.Remove(Page);
                }

                // Next page: DCC, custom params
                Page = new Panel_DCCParams(_device, this.ChangeCalPage);
                Page.Location = new Point(0, 0);

                // Finalize change (add the new page to the form)
                Controls.Add(Page);

                // Select the DAC channel this page handles
                try
                {
                    // The channel choice depends on how many DAC channels the device reports. With
                    // DACC present, two preceding DCC pages mean C and one means B. Without DACC,
                    // the DACB probe below is used. With neither, the page is always A.
                    _device.Get("DACC_Lo");

                    if ( PageIndex - 2 > 0 &&
                         PageList[PageIndex - 2] == PageListItem.P_DCC && 
                         PageList[PageIndex - 1] == PageListItem.P_DCC)
                    {
                        (Page as Panel_DCCParams).SetToDACC();
                    }
                    else if ( PageIndex - 1 > 0 &&
                              PageList[PageIndex - 1] == PageListItem.P_DCC)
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
                        _device.Get("DACB_Lo");
                        
                        if ( PageIndex - 1 > 0 &&
                             PageList[PageIndex - 1] == PageListItem.P_DCC)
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

                // Manually call cal button clicked
                (Page as Panel_DCCParams).CalibrateButton_Click(null, null);

                //
                // Skip standard update of buttons, below
                //

                return;
            }


            //
            // 4-20mA, Custom Params
            //

            if (PageList[PageIndex] == PageListItem.P_4to20mA)
            {
                // Replace page controls
                if (Page != null)
                {
                    Controls.Remove(Page);
                }

                // Change to next page: 4-20mA, custom params
                Page = new Panel_4to20mA(_device, this.ChangeCalPage, _units);
                Page.Location = new Point(0, 0);

                // Finalize change (add the new page to the form)
                Controls.Add(Page);

                // Skip standard update of buttons, below
                return;
            }


            // Reached for page values that no branch above handles.
            MessageBox.Show("Page not yet implemented",
                OEM_Info.OEM.ExTemp,
                MessageBoxButtons.OK,
                MessageBoxIcon.Hand);

                                
            // Avoid moving on and getting stuck on the page that lead to this one
            PageIndex--;    

        }
                

        /// <summary>
        /// Event handler for apply button click
        /// </summary>
        /// <param name="sender">ignored</param>
        /// <param name="e">ignored</param>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Event handler for skip button click
        /// </summary>
        /// <param name="sender">ignored</param>
        /// <param name="e">ignored</param>
        private void SkipButton_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Event handler for back button click
        /// </summary>
        /// <param name="sender">ignored</param>
        /// <param name="e">ignored</param>
        private void BackButton_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is created only when the designer adds components that need
            // it, so it may be null.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SkipButton = new BitmapButton();
            this.ApplyButton = new BitmapButton();
            this.BackButton = new BitmapButton();
            this.SuspendLayout();
            // 
            // SkipButton
            // 
            this.SkipButton.Image_ButtonDisabled = null;
            this.SkipButton.Image_ButtonDown = Resources.b152_skip_p;
            this.SkipButton.Image_ButtonUp = Resources.b152_skip;
            this.SkipButton.Location = new Point(462, 400);
            this.SkipButton.Name = "SkipButton";
            this.SkipButton.Size = new Size(76, 76);
            this.SkipButton.TabIndex = 7;
            this.SkipButton.Click += new EventHandler(this.SkipButton_Click);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Image_ButtonDisabled = Resources.b_apply_g;
            this.ApplyButton.Image_ButtonDown = Resources.b152_apply_p;
            this.ApplyButton.Image_ButtonUp = Resources.b152_apply;
            this.ApplyButton.Location = new Point(552, 400);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new Size(76, 76);
            this.ApplyButton.TabIndex = 9;
            this.ApplyButton.Click += new EventHandler(this.ApplyButton_Click);
            // 
            // BackButton
            // 
            this.BackButton.Image_ButtonDisabled = null;
            this.BackButton.Image_ButtonDown = Resources.b152_exit_p;
            this.BackButton.Image_ButtonUp = Resources.b152_exit;
            this.BackButton.Location = new Point(372, 400);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new Size(76, 76);
            this.BackButton.TabIndex = 8;
            this.BackButton.Click += new EventHandler(this.BackButton_Click);
            // 
            // CalibrationSequenceForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.ClientSize = new Size(640, 480);
            this.Controls.Add(this.SkipButton);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.BackButton);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CalibrationSequenceForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "...";
            this.ResumeLayout(false);
        }
    }
}
