// Stand-in for the chart control (System.Windows.Forms.DataVisualization.Charting): Mono's copy of
// that assembly is a shell whose Chart throws NotImplementedException, and no package served here
// holds the control. It keeps only the members that TargetsGraph and FFTSpectrum use. It paints
// each series as a line through its points, scaled to its chart area's axes, with the axis titles;
// a mouse drag on an axis whose cursor allows selection zooms that axis and raises
// SelectionRangeChanged. What only styles the chart is plain storage.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum ChartColorPalette { None, Chocolate }
    public enum SeriesChartType { FastLine, Area }
    public enum DateTimeIntervalType { Number, Seconds, Minutes }
    public enum ChartDashStyle { NotSet, Dash }
    public enum Docking { Left }
    public enum ChartValueType { DateTime }
    public enum AxisType { Primary, Secondary }

    public class Chart : Control, ISupportInitialize
    {
        private Point dragStart;
        private bool dragging;

        public Chart()
        {
            ChartAreas = new Collection<ChartArea>();
            Legends = new Collection<Legend>();
            Series = new Collection<Series>();
            DoubleBuffered = true;
        }

        public Collection<ChartArea> ChartAreas { get; private set; }
        public Collection<Legend> Legends { get; private set; }
        public Collection<Series> Series { get; private set; }
        public ChartColorPalette Palette { get; set; }
        public Color[] PaletteCustomColors { get; set; }

        public event EventHandler<CursorEventArgs> SelectionRangeChanged;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private Rectangle PlotRectangle()
        {
            return new Rectangle(40, 10, Math.Max(1, Width - 80), Math.Max(1, Height - 40));
        }

        // Sets each axis's shown range: its limits where set, else the range of the area's points.
        private void LayoutAxes(ChartArea area)
        {
            double[] x = { double.MaxValue, double.MinValue };
            double[] y = { double.MaxValue, double.MinValue };
            foreach (Series s in Series)
            {
                if (s.ChartArea != area.Name)
                    continue;
                foreach (DataPoint p in s.Points)
                {
                    x[0] = Math.Min(x[0], p.XValue);
                    x[1] = Math.Max(x[1], p.XValue);
                    y[0] = Math.Min(y[0], p.YValues[0]);
                    y[1] = Math.Max(y[1], p.YValues[0]);
                }
            }
            // In this stub the auto range is the bare minimum to maximum of the points, and AxisY2
            // gets the same range as AxisY from every series in the area, whatever axis the series
            // uses. The library's Chart adds margins, rounds to intervals, starts from zero where
            // IsStartedFromZero is set, and ranges the secondary axis only from the series plotted
            // on it.
            area.AxisX.Layout(x);
            area.AxisY.Layout(y);
            area.AxisY2.Layout(y);
        }

        /// <summary>
        /// This stub draws only lines and axis titles. ChartType is ignored, so an Area series is
        /// drawn as a line too, and legends, grids, tick marks, axis labels, interlacing and
        /// Palette are not drawn. The library's Chart draws each of these.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            Rectangle plot = PlotRectangle();
            foreach (ChartArea area in ChartAreas)
            {
                LayoutAxes(area);
                g.SetClip(plot);
                foreach (Series s in Series)
                {
                    if (s.ChartArea != area.Name)
                        continue;
                    Axis yAxis = s.YAxisType == AxisType.Secondary ? area.AxisY2 : area.AxisY;
                    PointF last = PointF.Empty;
                    using (Pen pen = new Pen(s.Color, s.BorderWidth))
                    {
                        for (int i = 0; i < s.Points.Count; i++)
                        {
                            DataPoint p = s.Points[i];
                            PointF next = new PointF(area.AxisX.ToPixel(p.XValue, plot.Left, plot.Right),
                                yAxis.ToPixel(p.YValues[0], plot.Bottom, plot.Top));
                            pen.Color = p.Color.IsEmpty ? s.Color : p.Color;
                            if (i > 0)
                                g.DrawLine(pen, last, next);
                            last = next;
                        }
                    }
                }
                g.ResetClip();
                DrawTitle(g, area.AxisX, plot.Left + plot.Width / 2, plot.Bottom + 5, 0);
                DrawTitle(g, area.AxisY, 25, plot.Top + plot.Height / 2, 90);
                DrawTitle(g, area.AxisY2, plot.Right + 35, plot.Top + plot.Height / 2, 90);
            }
        }

        private void DrawTitle(Graphics g, Axis axis, float x, float y, float angle)
        {
            if (string.IsNullOrEmpty(axis.Title))
                return;
            g.TranslateTransform(x, y);
            g.RotateTransform(angle);
            g.DrawString(axis.Title, axis.TitleFont ?? Font, Brushes.Black, 0, 0);
            g.ResetTransform();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            dragStart = e.Location;
            dragging = e.Button == MouseButtons.Left;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!dragging || ChartAreas.Count == 0)
                return;
            dragging = false;
            // A drag always acts on the first chart area, wherever the mouse is; the library's
            // Chart uses the area under the cursor.
            ChartArea area = ChartAreas[0];
            Rectangle plot = PlotRectangle();
            LayoutAxes(area);
            if (area.CursorX.IsUserSelectionEnabled)
                Select(area.AxisX, area.AxisX.FromPixel(dragStart.X, plot.Left, plot.Right),
                    area.AxisX.FromPixel(e.X, plot.Left, plot.Right));
            if (area.CursorY.IsUserSelectionEnabled)
                Select(area.AxisY, area.AxisY.FromPixel(dragStart.Y, plot.Bottom, plot.Top),
                    area.AxisY.FromPixel(e.Y, plot.Bottom, plot.Top));
            Invalidate();
        }

        private void Select(Axis axis, double start, double end)
        {
            if (axis.ScaleView.Zoomable)
                axis.ScaleView.Zoom(Math.Min(start, end), Math.Max(start, end));
            if (SelectionRangeChanged != null)
                SelectionRangeChanged(this, new CursorEventArgs(axis));
        }
    }

    public class ChartArea
    {
        public ChartArea()
        {
            AxisX = new Axis();
            AxisY = new Axis();
            AxisY2 = new Axis();
            CursorX = new Cursor();
            CursorY = new Cursor();
        }

        public string Name { get; set; }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisY2 { get; private set; }
        public Cursor CursorX { get; private set; }
        public Cursor CursorY { get; private set; }
    }

    public class Axis
    {
        internal double shownMinimum = 0, shownMaximum = 1;

        public Axis()
        {
            Minimum = double.NaN;
            Maximum = double.NaN;
            LabelStyle = new LabelStyle();
            MajorGrid = new Grid();
            MinorGrid = new Grid();
            MajorTickMark = new TickMark();
            MinorTickMark = new TickMark();
            ScaleView = new AxisScaleView(this);
            ScrollBar = new AxisScrollBar();
        }

        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double Interval { get; set; }
        public string Title { get; set; }
        public Font TitleFont { get; set; }
        public bool IsInterlaced { get; set; }
        public Color InterlacedColor { get; set; }
        public bool IsStartedFromZero { get; set; }
        public LabelStyle LabelStyle { get; private set; }
        public Grid MajorGrid { get; private set; }
        public Grid MinorGrid { get; private set; }
        public TickMark MajorTickMark { get; set; }
        public TickMark MinorTickMark { get; set; }
        public AxisScaleView ScaleView { get; private set; }
        public AxisScrollBar ScrollBar { get; private set; }

        internal void Layout(double[] pointsRange)
        {
            bool hasPoints = pointsRange[0] <= pointsRange[1];
            shownMinimum = !double.IsNaN(Minimum) ? Minimum : hasPoints ? pointsRange[0] : 0;
            shownMaximum = !double.IsNaN(Maximum) ? Maximum : hasPoints ? pointsRange[1] : shownMinimum + 1;
        }

        // The drawn range: the zoomed view where it has a width, else the shown range.
        private double[] Drawn()
        {
            if (ScaleView.IsZoomed && ScaleView.ViewMaximum > ScaleView.ViewMinimum)
                return new[] { ScaleView.ViewMinimum, ScaleView.ViewMaximum };
            return new[] { shownMinimum, shownMaximum };
        }

        internal float ToPixel(double value, int from, int to)
        {
            double[] range = Drawn();
            double span = range[1] > range[0] ? range[1] - range[0] : 1;
            return (float)(from + (value - range[0]) / span * (to - from));
        }

        internal double FromPixel(int pixel, int from, int to)
        {
            double[] range = Drawn();
            return range[0] + (double)(pixel - from) / (to - from) * (range[1] - range[0]);
        }
    }

    public class AxisScaleView
    {
        private readonly Axis axis;
        private double viewMinimum, viewMaximum;

        internal AxisScaleView(Axis axis)
        {
            this.axis = axis;
            Zoomable = true;
        }

        public bool Zoomable { get; set; }
        public bool IsZoomed { get; private set; }
        public double ViewMinimum { get { return IsZoomed ? viewMinimum : axis.shownMinimum; } }
        public double ViewMaximum { get { return IsZoomed ? viewMaximum : axis.shownMaximum; } }

        /// <summary>
        /// Sets the view directly and keeps no history, unlike the library's AxisScaleView, which
        /// saves each zoom so ZoomReset can step back through them.
        /// </summary>
        public void Zoom(double viewStart, double viewEnd)
        {
            viewMinimum = viewStart;
            viewMaximum = viewEnd;
            IsZoomed = true;
        }

        public void ZoomReset()
        {
            IsZoomed = false;
        }

        /// <summary>
        /// numberOfViews is ignored here, so any call clears the zoom entirely; the library undoes
        /// only that many saved zooms.
        /// </summary>
        public void ZoomReset(int numberOfViews)
        {
            IsZoomed = false;
        }
    }

    public class AxisScrollBar
    {
        public bool IsPositionedInside { get; set; }
    }

    public class LabelStyle
    {
        public LabelStyle()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }
        public string Format { get; set; }
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
    }

    public class Grid
    {
        public bool Enabled { get; set; }
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public Color LineColor { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
    }

    public class TickMark : Grid
    {
    }

    public class Cursor
    {
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public Color SelectionColor { get; set; }
    }

    public class Legend
    {
        public string Name { get; set; }
        public string DockedToChartArea { get; set; }
        public Docking Docking { get; set; }
    }

    public class Series
    {
        public Series()
        {
            Points = new Collection<DataPoint>();
            EmptyPointStyle = new DataPointCustomProperties();
            BorderWidth = 1;
        }

        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; }
        public Color Color { get; set; }
        public Color ShadowColor { get; set; }
        public int BorderWidth { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public DataPointCustomProperties EmptyPointStyle { get; private set; }
        public ChartValueType XValueType { get; set; }
        public AxisType YAxisType { get; set; }
        public int YValuesPerPoint { get; set; }
        public Collection<DataPoint> Points { get; private set; }
    }

    public class DataPointCustomProperties
    {
        public ChartDashStyle BorderDashStyle { get; set; }
    }

    public class DataPoint
    {
        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new[] { yValue };
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; }
        public Color Color { get; set; }
    }

    public class CursorEventArgs : EventArgs
    {
        public CursorEventArgs(Axis axis)
        {
            Axis = axis;
        }

        public Axis Axis { get; private set; }
    }
}
