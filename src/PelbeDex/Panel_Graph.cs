/*
 * Draws the sensor page's two trend series on one time-axis chart, shows the latest value of each,
 * and shows the data logger's state with an icon. The owner passes the same Series objects to each
 * UpdateGraph call. The page rebuilds the chart's series list only when a reference changes;
 * otherwise it refreshes the readouts and invalidates the chart. UpdateData refreshes the clock
 * and the logging icons on its own, and the exit button hands control back through the page-change
 * delegate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace PelbeDex
{
    /// <summary>
    /// Live trend of the two series that the sensor panel's timer fills once a second. The page
    /// charts the panel's own Series objects, so it shows the whole history kept so far, and each
    /// UpdateGraph only redraws. Values are charted and shown as the panel stored them (°C for
    /// temperatures, volts on the HID panel), since the page cannot tell which series is which.
    /// </summary>
    public class Panel_Graph : MiddleClass
    {
        protected ChangePageDelegate _changepage;
        protected Units _units;
        protected DataLogging _logger;
        protected Series _data1;
        protected Series _data2;

        private IContainer components;
        private PictureBox PageLogo;
        private Label PageLabel1;
        private Label PageLabel2;
        private Label DateTimeLabel;
        private Chart GraphChart;
        private PictureBox GraphKey;
        private BitmapBoolButton Trace1Checkbox;
        private BitmapBoolButton Trace2Checkbox;
        private Label Trace1Label;
        private Label Trace2Label;
        private PictureBox LoggingIcon;
        private PictureBox ScheduledLoggingIcon;
        private BitmapButton ExitButton;

        public override bool IsType(string id)
        {
            if (String.Compare(id, "Panel_Graph") == 0)
                return true;
            return false;
        }

        public Panel_Graph(ChangePageDelegate ChangePage, Series data1, Series data2, Units units, DataLogging logger)
        {
            // This must run first, because the chart and tick boxes it creates are used below.
            InitializeComponent();
            _changepage = ChangePage;
            _units = units;
            _logger = logger;

            ChartArea area = new ChartArea();
            area.BackColor = Color.Black;
            area.AxisX.LabelStyle.Format = "HH:mm:ss";
            GraphChart.ChartAreas.Add(area);
            // _data1 and _data2 are still null here, so any non-null series passed in counts as
            // new and is set up. If both are null, nothing is set up and both tick boxes stay
            // visible.
            UpdateGraph(data1, data2);
        }

        /// <summary>
        /// Called by the sensor panel after each new pair of points. The series are charted as
        /// they are; a series seen for the first time is set up as a time line.
        /// </summary>
        public void UpdateGraph(Series data1, Series data2)
        {
            // This compares references, not contents. A swapped or replaced series clears the
            // chart and sets up both series again, while the same objects with new points go
            // straight to the readouts and redraw.
            if ((data1 != _data1) || (data2 != _data2))
            {
                GraphChart.Series.Clear();
                _data1 = data1;
                _data2 = data2;
                SetUp(_data1, Color.Red, Trace1Checkbox);
                SetUp(_data2, Color.Yellow, Trace2Checkbox);
            }
            ShowLatest(_data1, Trace1Label, "1");
            ShowLatest(_data2, Trace2Label, "2");
            GraphChart.Invalidate();
        }

        private void SetUp(Series data, Color colour, BitmapBoolButton tick)
        {
            // CI5413 and PyroUSB leave their second series null.
            if (data == null)
            {
                tick.Visible = false;
                return;
            }
            data.ChartType = SeriesChartType.FastLine;
            data.XValueType = ChartValueType.DateTime;
            data.Color = colour;
            data.BorderWidth = 2;
            // Enabled follows the tick box, so a trace the user hid stays hidden when its series
            // is replaced.
            data.Enabled = tick.Checked;
            GraphChart.Series.Add(data);
        }

        private void ShowLatest(Series data, Label label, string trace)
        {
            if ((data == null) || (data.Points.Count == 0))
            {
                label.Text = "";
                return;
            }
            // Reads the first Y value of the newest point, so 23.46 shows as "1: 23.5". An empty
            // or absent series blanks the label.
            double y = data.Points[data.Points.Count - 1].YValues[0];
            label.Text = String.Format("{0}: {1:F1}", trace, y);
        }

        public override void UpdateData()
        {
            DateTimeLabel.Text = DateTime.Now.ToString();

            // Active logging takes precedence over a primed schedule. Both icons sit at the same
            // spot, and each branch shows at most one of them.
            if (_logger.IsLogging())
            {
                LoggingIcon.Show();
                ScheduledLoggingIcon.Hide();
            }
            else if (_logger._daPrimed)
            {
                LoggingIcon.Hide();
                ScheduledLoggingIcon.Show();
            }
            else
            {
                LoggingIcon.Hide();
                ScheduledLoggingIcon.Hide();
            }
        }

        /// <summary>
        /// Each tick box shows or hides its trace; the points keep being collected either way.
        /// </summary>
        private void TraceCheckbox_Click(object sender, EventArgs e)
        {
            BitmapBoolButton tick = (BitmapBoolButton)sender;
            // The handler flips the state itself, and any sender other than Trace1Checkbox is
            // treated as trace 2.
            tick.Checked = !tick.Checked;
            Series data = (tick == Trace1Checkbox) ? _data1 : _data2;
            if (data != null)
                data.Enabled = tick.Checked;
            GraphChart.Invalidate();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Control.Invoke runs the delegate on this control's UI thread and waits for it to
            // return.
            Invoke(_changepage, PageListItem.P_Previous);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.PageLogo = new System.Windows.Forms.PictureBox();
            this.PageLabel1 = new System.Windows.Forms.Label();
            this.PageLabel2 = new System.Windows.Forms.Label();
            this.DateTimeLabel = new System.Windows.Forms.Label();
            this.GraphChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.GraphKey = new System.Windows.Forms.PictureBox();
            this.Trace1Checkbox = new PelbeDex.BitmapBoolButton();
            this.Trace2Checkbox = new PelbeDex.BitmapBoolButton();
            this.Trace1Label = new System.Windows.Forms.Label();
            this.Trace2Label = new System.Windows.Forms.Label();
            this.LoggingIcon = new System.Windows.Forms.PictureBox();
            this.ScheduledLoggingIcon = new System.Windows.Forms.PictureBox();
            this.ExitButton = new PelbeDex.BitmapButton();
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GraphKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LoggingIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScheduledLoggingIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // PageLogo
            // 
            this.PageLogo.Image = global::PelbeDex.Properties.Resources.b152_graph;
            this.PageLogo.Location = new System.Drawing.Point(10, 10);
            this.PageLogo.Name = "PageLogo";
            this.PageLogo.Size = new System.Drawing.Size(76, 76);
            this.PageLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PageLogo.TabIndex = 0;
            this.PageLogo.TabStop = false;
            // 
            // PageLabel1
            // 
            this.PageLabel1.AutoSize = true;
            this.PageLabel1.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel1.ForeColor = System.Drawing.Color.White;
            this.PageLabel1.Location = new System.Drawing.Point(110, 10);
            this.PageLabel1.Name = "PageLabel1";
            this.PageLabel1.Size = new System.Drawing.Size(60, 24);
            this.PageLabel1.TabIndex = 1;
            this.PageLabel1.Text = "Trend";
            // 
            // PageLabel2
            // 
            this.PageLabel2.AutoSize = true;
            this.PageLabel2.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PageLabel2.ForeColor = System.Drawing.Color.White;
            this.PageLabel2.Location = new System.Drawing.Point(110, 34);
            this.PageLabel2.Name = "PageLabel2";
            this.PageLabel2.Size = new System.Drawing.Size(64, 24);
            this.PageLabel2.TabIndex = 2;
            this.PageLabel2.Text = "Graph";
            // 
            // DateTimeLabel
            // 
            this.DateTimeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.DateTimeLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DateTimeLabel.ForeColor = System.Drawing.Color.White;
            this.DateTimeLabel.Location = new System.Drawing.Point(260, 10);
            this.DateTimeLabel.Name = "DateTimeLabel";
            this.DateTimeLabel.Size = new System.Drawing.Size(369, 24);
            this.DateTimeLabel.TabIndex = 3;
            this.DateTimeLabel.Text = "..";
            this.DateTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // GraphChart
            // 
            this.GraphChart.BackColor = System.Drawing.Color.Black;
            this.GraphChart.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GraphChart.ForeColor = System.Drawing.Color.White;
            this.GraphChart.Location = new System.Drawing.Point(10, 92);
            this.GraphChart.Name = "GraphChart";
            this.GraphChart.Size = new System.Drawing.Size(620, 300);
            this.GraphChart.TabIndex = 4;
            // 
            // GraphKey
            // 
            this.GraphKey.Image = global::PelbeDex.Properties.Resources.graphkey_160x80;
            this.GraphKey.Location = new System.Drawing.Point(10, 400);
            this.GraphKey.Name = "GraphKey";
            this.GraphKey.Size = new System.Drawing.Size(160, 76);
            this.GraphKey.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.GraphKey.TabIndex = 5;
            this.GraphKey.TabStop = false;
            // 
            // Trace1Checkbox
            // 
            this.Trace1Checkbox.Checked = true;
            this.Trace1Checkbox.Image_ButtonFalse = global::PelbeDex.Properties.Resources.tickbox0;
            this.Trace1Checkbox.Image_ButtonFalseDisabled = null;
            this.Trace1Checkbox.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.tickbox0;
            this.Trace1Checkbox.Image_ButtonTrue = global::PelbeDex.Properties.Resources.tickbox1;
            this.Trace1Checkbox.Image_ButtonTrueDisabled = null;
            this.Trace1Checkbox.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.tickbox1;
            this.Trace1Checkbox.Location = new System.Drawing.Point(180, 402);
            this.Trace1Checkbox.Name = "Trace1Checkbox";
            this.Trace1Checkbox.Size = new System.Drawing.Size(34, 34);
            this.Trace1Checkbox.TabIndex = 6;
            this.Trace1Checkbox.Click += new System.EventHandler(this.TraceCheckbox_Click);
            // 
            // Trace2Checkbox
            // 
            this.Trace2Checkbox.Checked = true;
            this.Trace2Checkbox.Image_ButtonFalse = global::PelbeDex.Properties.Resources.tickbox0;
            this.Trace2Checkbox.Image_ButtonFalseDisabled = null;
            this.Trace2Checkbox.Image_ButtonFalsePressed = global::PelbeDex.Properties.Resources.tickbox0;
            this.Trace2Checkbox.Image_ButtonTrue = global::PelbeDex.Properties.Resources.tickbox1;
            this.Trace2Checkbox.Image_ButtonTrueDisabled = null;
            this.Trace2Checkbox.Image_ButtonTruePressed = global::PelbeDex.Properties.Resources.tickbox1;
            this.Trace2Checkbox.Location = new System.Drawing.Point(180, 440);
            this.Trace2Checkbox.Name = "Trace2Checkbox";
            this.Trace2Checkbox.Size = new System.Drawing.Size(34, 34);
            this.Trace2Checkbox.TabIndex = 7;
            this.Trace2Checkbox.Click += new System.EventHandler(this.TraceCheckbox_Click);
            // 
            // Trace1Label
            // 
            this.Trace1Label.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Trace1Label.ForeColor = System.Drawing.Color.Red;
            this.Trace1Label.Location = new System.Drawing.Point(220, 407);
            this.Trace1Label.Name = "Trace1Label";
            this.Trace1Label.Size = new System.Drawing.Size(230, 24);
            this.Trace1Label.TabIndex = 8;
            // 
            // Trace2Label
            // 
            this.Trace2Label.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Trace2Label.ForeColor = System.Drawing.Color.Yellow;
            this.Trace2Label.Location = new System.Drawing.Point(220, 445);
            this.Trace2Label.Name = "Trace2Label";
            this.Trace2Label.Size = new System.Drawing.Size(230, 24);
            this.Trace2Label.TabIndex = 9;
            // 
            // LoggingIcon
            // 
            this.LoggingIcon.Image = global::PelbeDex.Properties.Resources.i_logging;
            this.LoggingIcon.Location = new System.Drawing.Point(500, 420);
            this.LoggingIcon.Name = "LoggingIcon";
            this.LoggingIcon.Size = new System.Drawing.Size(32, 24);
            this.LoggingIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.LoggingIcon.TabIndex = 10;
            this.LoggingIcon.TabStop = false;
            this.LoggingIcon.Visible = false;
            // 
            // ScheduledLoggingIcon
            // 
            this.ScheduledLoggingIcon.Image = global::PelbeDex.Properties.Resources.i_scheduled;
            this.ScheduledLoggingIcon.Location = new System.Drawing.Point(500, 420);
            this.ScheduledLoggingIcon.Name = "ScheduledLoggingIcon";
            this.ScheduledLoggingIcon.Size = new System.Drawing.Size(32, 24);
            this.ScheduledLoggingIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ScheduledLoggingIcon.TabIndex = 11;
            this.ScheduledLoggingIcon.TabStop = false;
            this.ScheduledLoggingIcon.Visible = false;
            // 
            // ExitButton
            // 
            this.ExitButton.Image_ButtonDisabled = null;
            this.ExitButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_exit_p;
            this.ExitButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_exit;
            this.ExitButton.Location = new System.Drawing.Point(552, 400);
            this.ExitButton.Margin = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(76, 76);
            this.ExitButton.TabIndex = 12;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // Panel_Graph
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.ScheduledLoggingIcon);
            this.Controls.Add(this.LoggingIcon);
            this.Controls.Add(this.Trace2Label);
            this.Controls.Add(this.Trace1Label);
            this.Controls.Add(this.Trace2Checkbox);
            this.Controls.Add(this.Trace1Checkbox);
            this.Controls.Add(this.GraphKey);
            this.Controls.Add(this.GraphChart);
            this.Controls.Add(this.DateTimeLabel);
            this.Controls.Add(this.PageLabel2);
            this.Controls.Add(this.PageLabel1);
            this.Controls.Add(this.PageLogo);
            this.Name = "Panel_Graph";
            this.Size = new System.Drawing.Size(640, 480);
            ((System.ComponentModel.ISupportInitialize)(this.PageLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GraphKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LoggingIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ScheduledLoggingIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
