// Stand-in for System.Windows.Forms.DataVisualization (the chart control), whose Mono build is an
// empty shell: Series.Points is null and ChartAreas.Add throws. Only the members PelbeDex calls
// are here; the Chart control draws its series as lines on one pair of axes.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Line,
        FastLine
    }

    public enum ChartValueType
    {
        Auto,
        Double,
        DateTime
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; }
    }

    /// <summary>
    /// The points of one series, in the order they were added. A DateTime X is kept as an OLE
    /// Automation date, as the framework does.
    /// </summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        public int AddXY(object xValue, params object[] yValue)
        {
            double x = xValue is DateTime ? ((DateTime)xValue).ToOADate() : Convert.ToDouble(xValue);
            double y = yValue == null || yValue[0] == null ? double.NaN : Convert.ToDouble(yValue[0]);
            Add(new DataPoint { XValue = x, YValues = new[] { y } });
            return Count - 1;
        }
    }

    public class Series
    {
        public string Name { get; set; } = "";
        /// <summary>
        /// This stub defaults to Line and draws every series as a line whatever its ChartType,
        /// unlike the framework, whose Series defaults to Column and draws each chart type in its
        /// own way.
        /// </summary>
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        public ChartValueType XValueType { get; set; } = ChartValueType.Auto;
        public Color Color { get; set; } = Color.Empty;
        public int BorderWidth { get; set; } = 1;
        public bool Enabled { get; set; } = true;
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class LabelStyle
    {
        public string Format { get; set; } = "";
    }

    /// <summary>
    /// NaN limits mean the axis follows the data.
    /// </summary>
    public class Axis
    {
        public double Minimum { get; set; } = double.NaN;
        public double Maximum { get; set; } = double.NaN;
        public string Title { get; set; } = "";
        public LabelStyle LabelStyle { get; } = new LabelStyle();
    }

    public class ChartArea
    {
        public string Name { get; set; } = "";
        public Color BackColor { get; set; } = Color.Empty;
        public Axis AxisX { get; } = new Axis();
        public Axis AxisY { get; } = new Axis();
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
    }

    public class SeriesCollection : Collection<Series>
    {
    }

    /// <summary>
    /// Draws every enabled series as a line on the first chart area's axes, with about five
    /// labelled grid lines on each axis.
    /// </summary>
    public class Chart : Control
    {
        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // Only the first chart area is drawn and every series is plotted on it, unlike the
            // framework, which lays out each chart area and draws each series on the area it
            // names.
            ChartArea area = ChartAreas.Count > 0 ? ChartAreas[0] : new ChartArea();
            if (area.BackColor != Color.Empty)
            {
                using (Brush b = new SolidBrush(area.BackColor))
                    g.FillRectangle(b, ClientRectangle);
            }

            // The data's extent, over every enabled series and every finite point.
            double xmin = double.MaxValue, xmax = double.MinValue, ymin = double.MaxValue, ymax = double.MinValue;
            bool dates = false;
            foreach (Series s in Series)
            {
                if (!s.Enabled) continue;
                dates |= s.XValueType == ChartValueType.DateTime;
                foreach (DataPoint p in s.Points)
                {
                    double y = p.YValues[0];
                    if (double.IsNaN(y) || double.IsInfinity(y)) continue;
                    xmin = Math.Min(xmin, p.XValue); xmax = Math.Max(xmax, p.XValue);
                    ymin = Math.Min(ymin, y); ymax = Math.Max(ymax, y);
                }
            }
            if (xmin > xmax) { xmin = 0; xmax = 1; ymin = 0; ymax = 1; }
            if (!double.IsNaN(area.AxisX.Minimum)) xmin = area.AxisX.Minimum;
            if (!double.IsNaN(area.AxisX.Maximum)) xmax = area.AxisX.Maximum;
            if (!double.IsNaN(area.AxisY.Minimum)) ymin = area.AxisY.Minimum;
            if (!double.IsNaN(area.AxisY.Maximum)) ymax = area.AxisY.Maximum;
            if (xmax <= xmin) xmax = xmin + (dates ? 1.0 / 1440 : 1);
            if (ymax <= ymin) { ymin -= 1; ymax += 1; }
            double ystep = NiceStep(ymax - ymin);
            if (double.IsNaN(area.AxisY.Minimum)) ymin = Math.Floor(ymin / ystep) * ystep;
            if (double.IsNaN(area.AxisY.Maximum)) ymax = Math.Ceiling(ymax / ystep) * ystep;

            Font font = Font;
            string yformat = string.IsNullOrEmpty(area.AxisY.LabelStyle.Format) ? "G5" : area.AxisY.LabelStyle.Format;
            string xformat = string.IsNullOrEmpty(area.AxisX.LabelStyle.Format) ? (dates ? "HH:mm:ss" : "G5") : area.AxisX.LabelStyle.Format;
            int left = 8 + (int)Math.Max(g.MeasureString(ymin.ToString(yformat), font).Width, g.MeasureString(ymax.ToString(yformat), font).Width);
            if (area.AxisY.Title.Length > 0) left += font.Height + 2;
            Rectangle plot = new Rectangle(left, font.Height / 2 + 4, Math.Max(1, Width - left - 40), Math.Max(1, Height - 2 * font.Height - 16));

            using (Pen grid = new Pen(Color.FromArgb(64, ForeColor)))
            using (Pen axis = new Pen(ForeColor))
            using (Brush text = new SolidBrush(ForeColor))
            {
                for (double v = ymin; v <= ymax + ystep / 2; v += ystep)
                {
                    float y = (float)(plot.Bottom - (v - ymin) / (ymax - ymin) * plot.Height);
                    g.DrawLine(grid, plot.Left, y, plot.Right, y);
                    string label = v.ToString(yformat);
                    SizeF size = g.MeasureString(label, font);
                    g.DrawString(label, font, text, plot.Left - size.Width - 3, y - size.Height / 2);
                }
                for (int i = 0; i <= 4; i++)
                {
                    double v = xmin + (xmax - xmin) * i / 4;
                    float x = plot.Left + plot.Width * i / 4f;
                    g.DrawLine(grid, x, plot.Top, x, plot.Bottom);
                    string label = dates ? DateTime.FromOADate(v).ToString(xformat) : v.ToString(xformat);
                    SizeF size = g.MeasureString(label, font);
                    g.DrawString(label, font, text, x - size.Width / 2, plot.Bottom + 4);
                }
                g.DrawRectangle(axis, plot);
                if (area.AxisY.Title.Length > 0)
                {
                    g.TranslateTransform(2, plot.Top + plot.Height / 2);
                    g.RotateTransform(-90);
                    SizeF size = g.MeasureString(area.AxisY.Title, font);
                    g.DrawString(area.AxisY.Title, font, text, -size.Width / 2, 0);
                    g.ResetTransform();
                }
                if (area.AxisX.Title.Length > 0)
                {
                    SizeF size = g.MeasureString(area.AxisX.Title, font);
                    g.DrawString(area.AxisX.Title, font, text, plot.Left + (plot.Width - size.Width) / 2, plot.Bottom + font.Height + 6);
                }
            }

            g.SetClip(plot);
            int colour = 0;
            // A series with no colour of its own takes one of these four in turn, counted by its
            // position with disabled series included, unlike the framework, which picks colours
            // from its BrightPastel palette by default.
            Color[] palette = { Color.RoyalBlue, Color.Orange, Color.LimeGreen, Color.Red };
            foreach (Series s in Series)
            {
                Color c = s.Color != Color.Empty ? s.Color : palette[colour % palette.Length];
                colour++;
                if (!s.Enabled) continue;
                List<PointF> line = new List<PointF>();
                using (Pen pen = new Pen(c, s.BorderWidth))
                {
                    foreach (DataPoint p in s.Points)
                    {
                        double y = p.YValues[0];
                        // A missing value breaks the line.
                        if (double.IsNaN(y) || double.IsInfinity(y))
                        {
                            DrawLine(g, pen, line);
                            line.Clear();
                            continue;
                        }
                        PointF pt = new PointF((float)(plot.Left + (p.XValue - xmin) / (xmax - xmin) * plot.Width),
                                               (float)(plot.Bottom - (y - ymin) / (ymax - ymin) * plot.Height));
                        // Points closer than a pixel apart add nothing but time to the drawing.
                        if (line.Count > 1 && Math.Abs(pt.X - line[line.Count - 1].X) < 0.5f && Math.Abs(pt.Y - line[line.Count - 1].Y) < 0.5f)
                            continue;
                        line.Add(pt);
                    }
                    DrawLine(g, pen, line);
                }
            }
            g.ResetClip();
        }

        private static void DrawLine(Graphics g, Pen pen, List<PointF> line)
        {
            if (line.Count > 1)
                g.DrawLines(pen, line.ToArray());
            else if (line.Count == 1)
                g.FillRectangle(pen.Brush, line[0].X - 1, line[0].Y - 1, 2, 2);
        }

        /// <summary>
        /// A grid step of 1, 2 or 5 times a power of ten that cuts the span into about five parts.
        /// </summary>
        private static double NiceStep(double span)
        {
            double raw = span / 5;
            double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double m = raw / power;
            return (m < 1.5 ? 1 : m < 3.5 ? 2 : m < 7.5 ? 5 : 10) * power;
        }
    }
}
