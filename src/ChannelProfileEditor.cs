/*
 * Draws and edits a channel cross-section as a connected chain of straight segments in real units,
 * each with a factor shown as a shaded band, plus a radar icon and its dashed level line. Real
 * coordinates map to pixels through channelWidth and channelHeight, which DrawChannel recomputes
 * on every paint before converting anything, so hit tests and drags use the scale of the last
 * paint. Hovering picks the nearest segment and handle, mouse-down snapshots the segments and
 * starts a drag, and each drag step moves or splits segments or rolls back to the snapshot. A
 * click fixes the editable selection and raises pointSelectionChangeEventHandler,
 * setCoordinatesOfSelectedPoint applies numeric edits to that selection, and double-click merges
 * two segments at a vertex. GetFlowParams and SetFlowParams convert the chain to and from
 * FlowParams in hundredths.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NorreRen
{
    public partial class ChannelProfileEditor : UserControl
    {
        /// <summary>
        /// Radar position in real units; radarY is also the reference level from which
        /// GetFlowParams measures each point's height.
        /// </summary>
        public float radarY = 250, radarX = 5;
        /// <summary>
        /// Pixel thickness of the shaded band that getHatchingPolygonForLine builds along each
        /// segment.
        /// </summary>
        private float hetchRectWidth = 15;
        /// <summary>
        /// Horizontal extent in real units used for scaling; its initial 10 sizes the default
        /// chain, and updateChannelDimensions overwrites it on every paint with the largest segment
        /// x, at least MIN_CHANNEL_WIDTH.
        /// </summary>
        public float channelWidth = 10;
        private readonly float MAX_CHANNEL_WIDTH = 10000;
        /// <summary>
        /// Vertical extent in real units used for scaling; the initial 10 holds only until the
        /// first paint recomputes it.
        /// </summary>
        private float channelHeight = 10;
        private readonly float MAX_CHANNEL_HEIGHT = 10000;
        /// <summary>
        /// Lower bound for edited heights; getMaxLevelPnt also starts its maximum search from it.
        /// </summary>
        private readonly float MIN_CHANNEL_HEIGHT = -10000;
        private readonly float MIN_CHANNEL_WIDTH = 5;
        /// <summary>
        /// Pixel margin on every side of the plot area; drag positions left of it are ignored.
        /// </summary>
        private int OFFSET = 20;
        /// <summary>
        /// Segment under the mouse (within 20 px) or -1; it stays frozen during a drag because
        /// OnMouseMove skips hit testing while dragActive is set.
        /// </summary>
        private int selectedLineID = -1;
        /// <summary>
        /// Hovered handle on that segment: 0 start, 1 middle, 2 end, -1 none.
        /// </summary>
        private int selectedPointIndex = -1;
        /// <summary>
        /// Selection fixed by the last click or mouse-down, drawn in red and targeted by
        /// setCoordinatesOfSelectedPoint; same -1/0/1/2 handle codes.
        /// </summary>
        private int selectedLineIDEditable = -1;
        private int selectedPointIndexEditable = -1;
        /// <summary>
        /// Copies taken at mouse-down or before a numeric edit, restored when an edit makes
        /// segments cross.
        /// </summary>
        private List<LineSegment> linesBeforeMovement;
        private List<float> kFactors, kFactorsBeforeMovement;
        /// <summary>
        /// Set by mouse-down on a segment; cleared by mouse-up or by a rolled-back drag step.
        /// </summary>
        private bool dragActive;
        /// <summary>
        /// Ordered chain in which each segment's start equals the previous segment's end; every
        /// move, split and merge keeps this in step.
        /// </summary>
        private List<LineSegment> lines;
        /// <summary>
        /// Pixel endpoints of the hovered segment, cached by the draw loop for the hover handles.
        /// </summary>
        private Point pa, pb;
        /// <summary>
        /// Pixel quadrilateral along one segment: points[0] and points[1] are the segment ends,
        /// points[2] and points[3] the offset band edge at the end and at the start.
        /// </summary>
        private class HatchSegment
        {
            public HatchSegment(Point[] points, int lineIndex, HatchStyle style)
            {
                this.points = points;
                this.lineIndex = lineIndex;
                this.style = style;
            }
            /// <summary>
            /// Shares the source's points array, since arrays are references, rather than copying
            /// its elements.
            /// </summary>
            public HatchSegment(HatchSegment segment)
            {
                points = segment.points;
                lineIndex = segment.lineIndex;
                style = segment.style;
            }
            public void SetValues(Point[] points, int lineIndex, HatchStyle style)
            {
                this.points = points;
                this.lineIndex = lineIndex;
                this.style = style;
            }
            public Point[] points { get; set; }
            public int lineIndex { get; set; }
            public HatchStyle style;
        }
        /// <summary>
        /// Segment from (x1, y1) to (x2, y2) in real units, with y increasing upward.
        /// </summary>
        private class LineSegment
        {
            public LineSegment(float x1, float x2, float y1, float y2)
            {
                this.x1 = x1;
                this.x2 = x2;
                this.y1 = y1;
                this.y2 = y2;
            }
            /// <summary>
            /// Field-by-field copy, so snapshots stay unchanged when the source is edited later.
            /// </summary>
            public LineSegment(LineSegment line)
            {
                this.x1 = line.x1;
                this.x2 = line.x2;
                this.y1 = line.y1;
                this.y2 = line.y2;
            }
            public void SetValues(float x1, float x2, float y1, float y2)
            {
                this.x1 = x1;
                this.x2 = x2;
                this.y1 = y1;
                this.y2 = y2;
            }
            public float x1 { get; set; }
            public float x2 { get; set; }
            public float y1 { get; set; }
            public float y2 { get; set; }
        }
        public event PointSelectionChangeEventHandler pointSelectionChangeEventHandler;
        public delegate void PointSelectionChangeEventHandler(object source, PointSelectionChangeEventArgs e);
        /// <summary>
        /// x and y locate the selected vertex or segment midpoint; pointSelected is false when only
        /// a segment is picked, and both flags are false with zero values when the click hits
        /// nothing.
        /// </summary>
        public class PointSelectionChangeEventArgs : EventArgs
        {
            public PointSelectionChangeEventArgs(float x, float y, float k, bool pointSelected, bool lineSelected, float channelWidth)
            {
                this.x = x;
                this.y = y;
                this.k = k;
                this.pointSelected = pointSelected;
                this.lineSelected = lineSelected;
                this.channelWidth = channelWidth;
            }
            public float x { get; }
            public float y { get; }
            public float k { get; }
            public bool pointSelected { get; }
            public bool lineSelected { get; }
            public float channelWidth { get; }
        }
        /// <summary>
        /// The default chain is built right after designer setup, so lines and kFactors exist
        /// before the first paint.
        /// </summary>
        public ChannelProfileEditor()
        {
            InitializeComponent();
            InitializeLineSegment();
        }
        public float GetChannelWidth()
        {
            return channelWidth;
        }
        /// <summary>
        /// Scales real values by 100 and truncates: radarX 5 gives radarXOffset 500, and an x of
        /// 3.333 gives 333.
        /// </summary>
        public FlowParams GetFlowParams()
        {
            FlowParams fp = new FlowParams();
            fp.radarXOffset = (int)(radarX * 100);
            fp.radarHeight = (int)(radarY * 100);

            // N segments give N+1 points: each segment contributes its start, and the last
            // segment's end is added after the loop.
            fp.numPoints = lines.Count + 1;
            for (int i = 0; i < lines.Count; i++)
            {
                fp.pointOffset[i] = (UInt16)(lines[i].x1 * 100);
                // Heights are stored as depth below the radar level; radarY 250 and y1 245 give
                // 500.
                fp.pointHeight[i] = (Int16)((radarY - lines[i].y1) * 100);
            }
            fp.pointOffset[fp.numPoints - 1] = (UInt16)(lines[lines.Count - 1].x2 * 100);
            fp.pointHeight[fp.numPoints - 1] = (Int16)((radarY - lines[lines.Count - 1].y2) * 100);

            return fp;
        }
        /// <summary>
        /// Inverse of GetFlowParams: consecutive points become segments, and each depth is turned
        /// back into a level below the radar.
        /// </summary>
        public void SetFlowParams(FlowParams fp)
        {
            if (fp.numPoints > 0) this.channelWidth = (float)fp.pointOffset[fp.numPoints - 1] / 100;

            // setRadarCoordinates only queues a repaint, so the segments rebuilt below are the
            // ones the next paint draws.
            setRadarCoordinates((float)fp.radarXOffset / 100, (float)fp.radarHeight / 100);
            radarX = (float)fp.radarXOffset / 100;
            radarY = (float)fp.radarHeight / 100;

            lines = new System.Collections.Generic.List<LineSegment>();
            kFactors = new System.Collections.Generic.List<float>();
            for (int i = 1; i < fp.numPoints; i++)
            {
                // Example: radarHeight 25000 and pointHeight 500 give y = (25000 - 500) / 100 =
                // 245.
                lines.Add(new LineSegment((float)fp.pointOffset[i - 1] / 100, (float)fp.pointOffset[i] / 100,
                    (float)(fp.radarHeight - fp.pointHeight[i - 1]) / 100, (float)(fp.radarHeight - fp.pointHeight[i]) / 100));
                kFactors.Add(0.6f);
            }
            // These three entries leave kFactors three longer than lines.
            kFactors.Add(0.6f);
            kFactors.Add(0.6f);
            kFactors.Add(0.6f);
        }
        /// <summary>
        /// Moves the right end of the last segment; returns false and puts the old end back when
        /// the width is not strictly between 5 and 10000, when segments would cross, or when any
        /// segment starts beyond the new width.
        /// </summary>
        public bool SetChannelWidth(float channel_width)
        {
            if (channel_width <= MIN_CHANNEL_WIDTH || channel_width >= MAX_CHANNEL_WIDTH)
                return false;

            float x2_0 = lines[lines.Count - 1].x2;
            lines[lines.Count - 1].x2 = channel_width;
            if (checkLinesIntersections() || !setRadarCoordinates(radarX, radarY))
            {
                lines[lines.Count - 1].x2 = x2_0;
                return false;
            }
            for (int i = 0; i < lines.Count; i++)
            {
                if (channel_width < lines[i].x1)
                {
                    lines[lines.Count - 1].x2 = x2_0;
                    return false;
                }
            }

            // The channelWidth field is not written here; the next paint derives it from the moved
            // end.
            Invalidate();
            return true;
        }
        /// <summary>
        /// Stores the radar position and queues a repaint; every path returns true.
        /// </summary>
        public bool setRadarCoordinates(float x, float y)
        {
            int cnt = 0;
            for (int i = 0; i < lines.Count; i++)
            {
                if (lines[i].y1 > y)
                {
                    cnt++;
                }
            }
            radarX = x;
            radarY = y;
            Invalidate();
            return true;
        }
        /// <summary>
        /// Builds the band on one side of segment p1-p2 in pixels. Example: p1 (20,100) and p2
        /// (60,130) give theta = atan(30/40), offsets 15·sin = 9 and 15·cos = 12, so points[2] is
        /// (51,142) and points[3] is (11,112).
        /// </summary>
        private HatchSegment getHatchingPolygonForLine(Point p1, Point p2, int lineIndex)
        {
            Point[] points = new Point[4];
            HatchStyle hatchStyle;
            points[0] = p1;
            points[1] = p2;
            double distX = Math.Abs(p2.X - p1.X);
            double distY = Math.Abs(p2.Y - p1.Y);
            double theta;
            // Screen y grows downward; this case is a segment running right or straight and
            // downward on screen, and the perpendicular offset (-sin, cos) puts the band
            // below-left of it.
            if (p1.X <= p2.X && p1.Y < p2.Y)
            {
                hatchStyle = HatchStyle.BackwardDiagonal;
                // For a vertical segment atan would divide by zero, so the band is shifted
                // straight left instead.
                if (distX <= Double.Epsilon)
                {
                    points[2] = new Point(p2.X - (int)hetchRectWidth, p2.Y);
                    points[3] = new Point(p1.X - (int)hetchRectWidth, p1.Y);
                }
                else
                {
                    theta = Math.Atan(distY / distX);
                    distX = hetchRectWidth * Math.Sin(theta);
                    distY = hetchRectWidth * Math.Cos(theta);
                    points[2] = new Point(p2.X - (int)distX, p2.Y + (int)distY);
                    points[3] = new Point(p1.X - (int)distX, p1.Y + (int)distY);
                }

            }
            else if (p1.X < p2.X && p1.Y >= p2.Y)
            {
                // Rightward and level or rising on screen: the offset (+sin, +cos) puts the band
                // below the segment, and a level segment is shifted straight down.
                hatchStyle = HatchStyle.ForwardDiagonal;
                if (distY <= Double.Epsilon)
                {
                    points[2] = new Point(p2.X, p2.Y + (int)hetchRectWidth);
                    points[3] = new Point(p1.X, p2.Y + (int)hetchRectWidth);
                }
                else
                {
                    theta = Math.Atan(distY / distX);
                    distX = hetchRectWidth * Math.Sin(theta);
                    distY = hetchRectWidth * Math.Cos(theta);
                    points[2] = new Point(p2.X + (int)distX, p2.Y + (int)distY);
                    points[3] = new Point(p1.X + (int)distX, p1.Y + (int)distY);
                }
            }
            else if (p1.X > p2.X && p1.Y <= p2.Y)
            {
                // Leftward and level or falling on screen: the offset (-sin, -cos) puts the band
                // above the segment.
                hatchStyle = HatchStyle.ForwardDiagonal;
                if (distY <= Double.Epsilon)
                {
                    points[2] = new Point(p2.X, p2.Y - (int)hetchRectWidth);
                    points[3] = new Point(p1.X, p2.Y - (int)hetchRectWidth);
                }
                else
                {
                    theta = Math.Atan(distY / distX);
                    distX = hetchRectWidth * Math.Sin(theta);
                    distY = hetchRectWidth * Math.Cos(theta);
                    points[2] = new Point(p2.X - (int)distX, p2.Y - (int)distY);
                    points[3] = new Point(p1.X - (int)distX, p1.Y - (int)distY);
                }
            }
            else
            {
                //p1.X >= p2.X && p1.Y >p2.Y
                hatchStyle = HatchStyle.BackwardDiagonal;
                // Remaining directions, including coincident endpoints, offset the band to the
                // right and upward; a vertical segment is shifted straight right.
                if (distX <= Double.Epsilon)
                {
                    points[2] = new Point(p2.X + (int)hetchRectWidth, p2.Y);
                    points[3] = new Point(p1.X + (int)hetchRectWidth, p1.Y);
                }
                else
                {
                    theta = Math.Atan(distY / distX);
                    distX = hetchRectWidth * Math.Sin(theta);
                    distY = hetchRectWidth * Math.Cos(theta);
                    points[2] = new Point(p2.X + (int)distX, p2.Y - (int)distY);
                    points[3] = new Point(p1.X + (int)distX, p1.Y - (int)distY);
                }
            }
            return new HatchSegment(points, lineIndex, hatchStyle);
        }
        /// <summary>
        /// Applies a numeric edit to the editable selection. For the last segment only its end
        /// handle with x at least MIN_CHANNEL_WIDTH passes; any rejected input falls to the else
        /// branch.
        /// </summary>
        public void setCoordinatesOfSelectedPoint(float x, float y, float k)
        {
            if (selectedLineIDEditable != -1 && x < MAX_CHANNEL_WIDTH
                && y < MAX_CHANNEL_HEIGHT && y >= MIN_CHANNEL_HEIGHT
                && (selectedLineIDEditable != lines.Count - 1 || (selectedPointIndexEditable == 2 && x >= MIN_CHANNEL_WIDTH)))
            {
                // With only a segment selected and no handle, just its factor changes, so no
                // snapshot or crossing check is needed.
                if (selectedPointIndexEditable == -1)
                {
                    kFactors[selectedLineIDEditable] = k;
                    Invalidate();
                    return;
                }

                // Snapshot taken before any change so a crossing can be undone below.
                linesBeforeMovement = new System.Collections.Generic.List<LineSegment>();
                kFactorsBeforeMovement = new System.Collections.Generic.List<float>();
                for (int i = 0; i < lines.Count; i++)
                {
                    linesBeforeMovement.Add(new LineSegment(lines[i]));
                    kFactorsBeforeMovement.Add(kFactors[i]);
                }

                if (selectedPointIndexEditable == 0)
                {
                    // Moving a start also moves the previous segment's end to keep the chain
                    // connected; the first segment has no predecessor.
                    if (selectedLineIDEditable != 0)
                    {
                        lines[selectedLineIDEditable - 1].x2 = x;
                        lines[selectedLineIDEditable - 1].y2 = y;
                    }
                    lines[selectedLineIDEditable].x1 = x;
                    lines[selectedLineIDEditable].y1 = y;
                }
                else if (selectedPointIndexEditable == 2)
                {
                    if (selectedLineIDEditable != lines.Count - 1)
                    {
                        lines[selectedLineIDEditable + 1].x1 = x;
                        lines[selectedLineIDEditable + 1].y1 = y;
                    }
                    lines[selectedLineIDEditable].x2 = x;
                    lines[selectedLineIDEditable].y2 = y;
                }
                else if (selectedPointIndexEditable == 1)
                {
                    // Editing a midpoint inserts a vertex there; the selection becomes the end of
                    // the shortened segment, which is that new vertex, so a later edit moves it
                    // instead of splitting again.
                    SplitLine(selectedLineIDEditable, x, y);
                    selectedPointIndexEditable = 2;
                }

                kFactors[selectedLineIDEditable] = k;

                // On a crossing both lists revert to the snapshot and a warning is shown; the
                // repaint below then shows the restored chain.
                if (checkLinesIntersections())
                {
                    lines = new System.Collections.Generic.List<LineSegment>(linesBeforeMovement);
                    kFactors = new System.Collections.Generic.List<float>(kFactorsBeforeMovement);
                    System.Windows.Forms.MessageBox.Show("Line intersections are not allowed", "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }
                Invalidate();
            }
            else
            {
                // For rejected input the event is raised again with the stored values, so the
                // listener shows what was kept.
                if (selectedLineIDEditable != -1)
                {
                    if (selectedPointIndexEditable == 0)
                    {
                        pointSelectionChangeEventHandler(this, new PointSelectionChangeEventArgs(lines[selectedLineIDEditable].x1, lines[selectedLineIDEditable].y1,
                                kFactors[selectedLineIDEditable], true, true, channelWidth));
                    }
                    else if (selectedPointIndexEditable == 2)
                    {
                        pointSelectionChangeEventHandler(this, new PointSelectionChangeEventArgs(lines[selectedLineIDEditable].x2, lines[selectedLineIDEditable].y2,
                                kFactors[selectedLineIDEditable], true, true, channelWidth));
                    }
                    else if (selectedPointIndexEditable == 1)
                    {
                        pointSelectionChangeEventHandler(this, new PointSelectionChangeEventArgs((lines[selectedLineIDEditable].x2 + lines[selectedLineIDEditable].x1) / 2,
                                (lines[selectedLineIDEditable].y2 + lines[selectedLineIDEditable].y1) / 2, kFactors[selectedLineIDEditable], true, true, channelWidth));
                    }
                }
            }
        }
        /// <summary>
        /// Sets the scaling extents. Example: top level 250 and lowest vertex 240 give max_height
        /// 10 and channelHeight 11.5, and a largest x of 10 gives channelWidth 10.
        /// </summary>
        private void updateChannelDimensions()
        {
            // These starting values act as floors: heights under 10 and widths under
            // MIN_CHANNEL_WIDTH are never used for scaling.
            float max_height = 10;
            float max_width = MIN_CHANNEL_WIDTH;
            float maxPnt = getMaxLevelPnt();
            for (int i = 0; i < lines.Count; i++)
            {
                if (maxPnt - lines[i].y1 > max_height) max_height = maxPnt - lines[i].y1;
                if (maxPnt - lines[i].y2 > max_height) max_height = maxPnt - lines[i].y2;

                if (lines[i].x2 > max_width) max_width = lines[i].x2;
                if (lines[i].x1 > max_width) max_width = lines[i].x1;
            }
            channelWidth = max_width;
            // Adds 15 % headroom to the vertical extent.
            channelHeight = max_height + max_height * 0.15f;
        }
        /// <summary>
        /// Intersects the offset edge of band i (points[3] to points[2]) with that of band i+1 and
        /// moves both inner corners there, so neighbouring bands meet without gap or overlap.
        /// Example: edge (0,10)-(12,10) and the next edge from (20,24) toward (8,12) meet at
        /// (6,10).
        /// </summary>
        private void UpdateHatchSegmentsWithIntersections(ref List<HatchSegment> hatchSegments)
        {
            float x = 0, y = 0;
            for (int i = 0; i < hatchSegments.Count - 1; i++)
            {
                float d1_x = hatchSegments[i].points[2].X - hatchSegments[i].points[3].X;
                float d1_y = hatchSegments[i].points[2].Y - hatchSegments[i].points[3].Y;
                float d2_x = hatchSegments[i + 1].points[3].X - hatchSegments[i + 1].points[2].X;
                float d2_y = hatchSegments[i + 1].points[3].Y - hatchSegments[i + 1].points[2].Y;
                // Edges whose cross product is under 0.0001 are treated as parallel, have no
                // usable intersection, and are left unchanged.
                if (Math.Abs(d1_y * d2_x - d2_y * d1_x) < 0.0001f)
                    continue;
                else
                {
                    // A vertical first edge has no slope, so x comes from that edge and y from the
                    // second edge's line; two vertical edges were already skipped as parallel.
                    if (Math.Abs(d1_x) < 0.000001f)
                    {
                        x = hatchSegments[i].points[2].X;
                        y = x * (d2_y / d2_x) + hatchSegments[i + 1].points[2].Y - d2_y / d2_x * hatchSegments[i + 1].points[2].X;
                    }
                    else
                    {
                        // Solves y = y3 + m1(x - x3) against y = y2 + m2(x - x2), multiplied
                        // through by d1_x·d2_x so a vertical second edge needs no separate case.
                        x = ((hatchSegments[i + 1].points[2].Y - hatchSegments[i].points[3].Y) * d1_x * d2_x + d1_y * d2_x * hatchSegments[i].points[3].X - d2_y * d1_x * hatchSegments[i + 1].points[2].X) / (d1_y * d2_x - d2_y * d1_x);
                        y = hatchSegments[i].points[3].Y + d1_y / d1_x * (x - hatchSegments[i].points[3].X);
                    }

                    // Truncated to int because Point holds integer pixels.
                    hatchSegments[i].points[2].X = (int)x;
                    hatchSegments[i].points[2].Y = (int)y;
                    hatchSegments[i + 1].points[3].X = (int)x;
                    hatchSegments[i + 1].points[3].Y = (int)y;
                }
            }
        }
        /// <summary>
        /// Maps a factor to a band background: 0.6 gives (0,153,153), below 0 gives black, above 1
        /// full cyan.
        /// </summary>
        private Color getColorFromFactor(float k)
        {
            if (k < 0) return Color.FromArgb(0, 0, 0);
            if (k > 1) return Color.FromArgb(0, 255, 255);
            return Color.FromArgb(0, (int)(k * 255), (int)(k * 255));
        }
        /// <summary>
        /// Renders everything into an off-screen bitmap and copies it to graphics in a single call;
        /// the white fill replaces the background that OnPaintBackground leaves unpainted.
        /// </summary>
        private void DrawChannel(Color color, Graphics graphics)
        {
            //Instance of Bitmap class to store all the channel color plotting
            Bitmap channelPlottedImage = new Bitmap(Width, Height);
            // Instance of Graphics class to access Bitmap methods      
            Graphics channelGraphics = Graphics.FromImage(channelPlottedImage);
            Pen pen = new Pen(Color.Black);
            // Starts at 1 and tracks only segment ends, so the zero line is drawn only when some
            // segment end lies below 0.
            float lowest_level = 1;

            //Filling the background with color

            channelGraphics.FillRectangle(Brushes.White, ClientRectangle);
            // Must run before any GetPointFromRealCoordinates call below, because those scale by
            // channelWidth and channelHeight.
            updateChannelDimensions();

            //Filling the below channel
            List<HatchSegment> hatchSegments = new List<HatchSegment>();
            // One slot per segment start, one for the final end, and two for the plot's bottom
            // corners, closing the region under the profile.
            Point[] polyBelow = new Point[lines.Count + 3];
            for (int i = 0; i < lines.Count; i++)
            {
                Point p1 = GetPointFromRealCoordinates(lines[i].x1, lines[i].y1);
                Point p2 = GetPointFromRealCoordinates(lines[i].x2, lines[i].y2);

                hatchSegments.Add(getHatchingPolygonForLine(p1, p2, i));

                polyBelow[i] = p1;
                if (i == lines.Count - 1) polyBelow[i + 1] = p2;

                // Caches the hovered segment's pixel ends for the handle dots drawn after the
                // loop.
                if (selectedLineID == i)
                {
                    pa = p1;
                    pb = p2;
                }
                if (lines[i].y2 < lowest_level) lowest_level = lines[i].y2;
            }
            // Bottom-right then bottom-left corner, so the outline closes without crossing itself.
            polyBelow[lines.Count + 1] = new Point(Width - OFFSET, Height - OFFSET);
            polyBelow[lines.Count + 2] = new Point(OFFSET, Height - OFFSET); 
            // Runs only after all bands exist, since each join needs both neighbours.
            UpdateHatchSegmentsWithIntersections(ref hatchSegments);
            HatchBrush hatch = new HatchBrush(HatchStyle.BackwardDiagonal, color, Color.White);
            channelGraphics.FillPolygon(hatch, polyBelow);

            for (int i = 0; i < hatchSegments.Count; i++)
            {
                pen.Width = 1;
                // Band backgrounds follow each segment's factor, so kFactors needs at least one
                // entry per segment.
                HatchBrush hatchSegmentFactorBrush = new HatchBrush(hatchSegments[i].style, color, getColorFromFactor(kFactors[i]));
                channelGraphics.FillPolygon(hatchSegmentFactorBrush, hatchSegments[i].points);
                hatchSegmentFactorBrush.Dispose();
                // Thickens the segment that shares the hovered vertex: the left neighbour when the
                // start is hovered, the right neighbour when the end is hovered.
                if ((selectedLineID == i + 1 && selectedPointIndex == 0) || (selectedLineID == i - 1 && selectedPointIndex == 2)) pen.Width = 3;
                channelGraphics.DrawLine(pen, hatchSegments[i].points[0], hatchSegments[i].points[1]);
            }

            SolidBrush pointBrush = new SolidBrush(Color.Black);
            // Small dots mark start, middle and end of the hovered segment; a larger dot marks the
            // handle within reach.
            if (selectedLineID != -1)
            {
                channelGraphics.FillEllipse(pointBrush, pa.X - 2.5f, pa.Y - 2.5f, 5, 5);
                channelGraphics.FillEllipse(pointBrush, (pa.X + pb.X) / 2 - 2.5f, (pa.Y + pb.Y) / 2 - 2.5f, 5, 5);
                channelGraphics.FillEllipse(pointBrush, pb.X - 2.5f, pb.Y - 2.5f, 5, 5);
                switch (selectedPointIndex)
                {
                    case 0:
                        channelGraphics.FillEllipse(pointBrush, pa.X - 3.5f, pa.Y - 3.5f, 7, 7);
                        break;
                    case 1:
                        channelGraphics.FillEllipse(pointBrush, (pa.X + pb.X) / 2 - 3.5f, (pa.Y + pb.Y) / 2 - 3.5f, 7, 7);
                        break;
                    case 2:
                        channelGraphics.FillEllipse(pointBrush, pb.X - 3.5f, pb.Y - 3.5f, 7, 7);
                        break;
                    default:
                        break;
                }
            }
            if (selectedLineIDEditable != -1)
            {
                // A merge can leave the index past the end of lines; the selection is cleared here
                // instead of drawn.
                if (selectedLineIDEditable >= lines.Count)
                {
                    selectedLineIDEditable = -1;
                    selectedPointIndexEditable = -1;
                }
                else
                {
                    Point p1 = GetPointFromRealCoordinates(lines[selectedLineIDEditable].x1, lines[selectedLineIDEditable].y1);
                    Point p2 = GetPointFromRealCoordinates(lines[selectedLineIDEditable].x2, lines[selectedLineIDEditable].y2);
                    pointBrush.Color = Color.Red;
                    switch (selectedPointIndexEditable)
                    {
                        case 0:
                            channelGraphics.FillEllipse(pointBrush, p1.X - 3.5f, p1.Y - 3.5f, 7, 7);
                            break;
                        case 1:
                            channelGraphics.FillEllipse(pointBrush, (p1.X + p2.X) / 2 - 3.5f, (p1.Y + p2.Y) / 2 - 3.5f, 7, 7);
                            break;
                        case 2:
                            channelGraphics.FillEllipse(pointBrush, p2.X - 3.5f, p2.Y - 3.5f, 7, 7);
                            break;

                    }
                    pen.Width = 3;
                    pen.Color = Color.Red;
                    channelGraphics.DrawLine(pen, p1, p2);
                }
            }

            pen.Width = 1;
            pen.Color = Color.Black;
            // Drawing the radar and its dotted level line
            int l = 20;
            // The icon's base sits on the radar point and rises 20 px; the dashed level line then
            // spans x 0 to channelWidth at radarY.
            Point pCenter = GetPointFromRealCoordinates(radarX, radarY);
            Point[] radarPoints = new Point[] { new Point(pCenter.X - l / 4, pCenter.Y - l / 2), new Point(pCenter.X - l / 2, pCenter.Y - l / 4),
                    new Point(pCenter.X - l / 2, pCenter.Y),new Point(pCenter.X + l / 2, pCenter.Y), new Point(pCenter.X + l / 2, pCenter.Y - l / 4),
                    new Point(pCenter.X + l / 4, pCenter.Y - l / 2),new Point(pCenter.X - l / 2, pCenter.Y - l / 2), new Point(pCenter.X - l / 2, pCenter.Y - l ),
                    new Point(pCenter.X + l / 2, pCenter.Y - l ),new Point(pCenter.X + l / 2, pCenter.Y - l / 2), new Point(pCenter.X + l / 4, pCenter.Y - l / 2) };
            channelGraphics.DrawPolygon(pen, radarPoints);
            pen.DashStyle = DashStyle.Dash;
            channelGraphics.DrawLine(pen, GetPointFromRealCoordinates(0, radarY), GetPointFromRealCoordinates(channelWidth, radarY));

            pen.Color = Color.Blue;
            pen.DashStyle = DashStyle.Dash;

            if (lowest_level < 0)
            {
                channelGraphics.DrawLine(pen, GetPointFromRealCoordinates(0, 0), GetPointFromRealCoordinates(channelWidth, 0));
            }
            
            // The finished bitmap is copied at once, then the drawing objects are released.
            graphics.DrawImage(channelPlottedImage, 0, 0);
            //Free Memory
            channelGraphics.Dispose();
            channelPlottedImage.Dispose();
            pen.Dispose();
            hatch.Dispose();
            pointBrush.Dispose();

        }
        /// <summary>
        /// Black is the hatch foreground; band backgrounds come from the segment factors.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            DrawChannel(Color.Black, e.Graphics);
        }
        /// <summary>
        /// Left empty because DrawChannel covers the whole area with white on its bitmap.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        /// <summary>
        /// Default profile: three segments across 0..channelWidth (0 to 10) with ends at 245 and a
        /// floor at 240, each factor 0.6.
        /// </summary>
        private void InitializeLineSegment()
        {
            lines = new System.Collections.Generic.List<LineSegment>();
            lines.Add(new LineSegment(0, channelWidth / 3, 245, 240));
            lines.Add(new LineSegment(channelWidth / 3, 2 * channelWidth / 3, 240, 240));
            lines.Add(new LineSegment(2 * channelWidth / 3, channelWidth, 240, 245));

            kFactors = new System.Collections.Generic.List<float>();
            kFactors.Add(0.6f);
            kFactors.Add(0.6f);
            kFactors.Add(0.6f);
        }
        /// <summary>
        /// Top of the drawn range: the highest vertex or radarY, raised so the span above the
        /// lowest vertex is at least 10. Example: vertices 240 to 243 and radarY 245 give max 245,
        /// span 5, so 250 is returned.
        /// </summary>
        private float getMaxLevelPnt()
        {
            float max = MIN_CHANNEL_HEIGHT;
            float min = MAX_CHANNEL_HEIGHT;
            for (int i = 0; i < lines.Count; i++)
            {
                if (max < lines[i].y1) max = lines[i].y1;
                if (min > lines[i].y1) min = lines[i].y1;
                if (max < lines[i].y2) max = lines[i].y2;
                if (min > lines[i].y2) min = lines[i].y2;
            }
            if (max < radarY) max = radarY;
            if (max - min < 10) max += 10 - (max - min);
            return max;

        }
        /// <summary>
        /// Real to pixel: x = OFFSET + realX·w/channelWidth and y = OFFSET + (top -
        /// realY)·h/channelHeight, so higher levels draw higher. Example at 504×303: w is 464, and
        /// realX 5 with channelWidth 10 gives 20 + 232 = 252.
        /// </summary>
        private Point GetPointFromRealCoordinates(float realX, float realY)
        {
            float maxLevelHight = getMaxLevelPnt();
            int w = this.Size.Width - 2 * OFFSET;
            int h = this.Size.Height - 2 * OFFSET;
            float k1 = w / channelWidth;
            float k2 = h / channelHeight;
            int newY = OFFSET + (int)(k2 * (maxLevelHight - realY));
            return new Point(OFFSET + (int)(k1 * (realX)), newY);
        }
        /// <summary>
        /// Inverse of GetPointFromRealCoordinates with the same scale; results keep their
        /// fractions.
        /// </summary>
        private float[] GetRealCoordinatesFromPoint(int x, int y)
        {
            float maxLevelHight = getMaxLevelPnt();
            float[] newCoords = new float[2];
            int w = this.Size.Width - 2 * OFFSET;
            int h = this.Size.Height - 2 * OFFSET;
            float k1 = w / channelWidth;
            float k2 = h / channelHeight;
            newCoords[0] = (x - OFFSET) / k1;
            newCoords[1] = (OFFSET - y + k2 * maxLevelHight) / k2;
            return newCoords;
        }
        /// <summary>
        /// Example: segment (0,240)-(10,240) split at (4,238) becomes (0,240)-(4,238) plus a new
        /// (4,238)-(10,240) inserted right after it.
        /// </summary>
        private void SplitLine(int lineID, float new_x, float new_y)
        {
            float x2_0 = lines[lineID].x2;
            float y2_0 = lines[lineID].y2;

            lines[lineID].SetValues(lines[lineID].x1, new_x, lines[lineID].y1, new_y);
            lines.Insert(lineID + 1, new LineSegment(new_x, x2_0, new_y, y2_0));
            // The new segment inherits its parent's factor, keeping both lists the same length.
            kFactors.Insert(lineID + 1, kFactors[lineID]);
        }
        /// <summary>
        /// A negative left id drops the first segment, a right id past the end drops the last,
        /// adjacent ids join into the left segment, and other ids change nothing.
        /// </summary>
        private void MergeLines(int leftLineID, int rightLineID)
        {
            if (lines.Count > 0)
            {
                if (leftLineID < 0)
                {
                    lines.RemoveAt(0);
                    kFactors.RemoveAt(0);
                }
                else if (rightLineID >= lines.Count)
                {
                    // kFactors is trimmed first because its index reads lines.Count, which would
                    // drop after lines.RemoveAt.
                    kFactors.RemoveAt(lines.Count - 1);
                    lines.RemoveAt(lines.Count - 1);
                }
                else if (rightLineID - leftLineID == 1)
                {
                    lines[leftLineID].SetValues(lines[leftLineID].x1, lines[rightLineID].x2, lines[leftLineID].y1, lines[rightLineID].y2);
                    lines.RemoveAt(leftLineID + 1);
                    kFactors.RemoveAt(leftLineID + 1);
                }
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Previous hover state, compared below to decide whether a repaint is needed.
            int currentSelectedLineId = selectedLineID;
            int currentSelectedPointId = selectedPointIndex;
            if (dragActive)
            {
                this.UpdateChannelOnMouseMove(e);
            }
            else
            {
                selectedLineID = this.GetClosesLine(e.X, e.Y);
                selectedPointIndex = this.GetClosesPointIndex(e.X, e.Y, selectedLineID);
            }
            // Repaints only when hover changes, but on every step while dragging.
            if (selectedLineID != currentSelectedLineId || selectedPointIndex != currentSelectedPointId || dragActive == true)
            {
                Invalidate();
            }
        }
        /// <summary>
        /// One drag step: converts the mouse to real coordinates, moves the handle frozen at hover
        /// time, and rolls back if segments then cross.
        /// </summary>
        private void UpdateChannelOnMouseMove(MouseEventArgs e)
        {
            if (e.X < OFFSET) return;
            float[] coordinates = GetRealCoordinatesFromPoint(e.X, e.Y);
            float x = coordinates[0];
            float y = coordinates[1];

            // The last segment's end may not go below MIN_CHANNEL_WIDTH.
            if (selectedLineIDEditable == lines.Count - 1 && selectedPointIndexEditable == 2 && x < MIN_CHANNEL_WIDTH) return;

            if (y < MIN_CHANNEL_HEIGHT || y > MAX_CHANNEL_HEIGHT || x > MAX_CHANNEL_WIDTH) return;
            if (selectedPointIndex == 0)
            {
                lines[selectedLineID].SetValues(x, lines[selectedLineID].x2, y, lines[selectedLineID].y2);
                if (selectedLineID > 0)
                {
                    lines[selectedLineID - 1].SetValues(lines[selectedLineID - 1].x1, x, lines[selectedLineID - 1].y1, y);
                } else
                {
                    // The first segment's start is pinned to x = 0; only its height follows the
                    // mouse.
                    lines[selectedLineID].SetValues(0, lines[selectedLineID].x2, y, lines[selectedLineID].y2);
                }
            }
            else if (selectedPointIndex == 1)
            {
                // The first step on a midpoint splits the segment; switching to 2 makes later
                // steps move the new vertex.
                SplitLine(selectedLineID, x, y);
                selectedPointIndex = 2;
            }
            else if (selectedPointIndex == 2)
            {
                lines[selectedLineID].SetValues(lines[selectedLineID].x1, x, lines[selectedLineID].y1, y);
                if (selectedLineID < lines.Count - 1)
                {
                    lines[selectedLineID + 1].SetValues(x, lines[selectedLineID + 1].x2, y, lines[selectedLineID + 1].y2);
                }
                else
                {
                    // The last segment's end is pinned at channelWidth from the last paint; only
                    // its height follows the mouse.
                    lines[selectedLineID].SetValues(lines[selectedLineID].x1, channelWidth, lines[selectedLineID].y1, y);
                }
            }
            else return;
            // The restored list holds the snapshot's own segment objects, so the drag ends here
            // and the next mouse-down takes a fresh snapshot before any further edit.
            if (checkLinesIntersections())
            {
                lines = new System.Collections.Generic.List<LineSegment>(linesBeforeMovement);
                kFactors = new System.Collections.Generic.List<float>(kFactorsBeforeMovement);
                dragActive = false;
            }

            // Reports the editable selection's current values on every step so the listener
            // follows the drag.
            if (selectedLineIDEditable != -1)
            {
                if (selectedPointIndexEditable == 0)
                {
                    pointSelectionChangeEventHandler(this, new PointSelectionChangeEventArgs(lines[selectedLineIDEditable].x1, lines[selectedLineIDEditable].y1,
                        kFactors[selectedLineIDEditable], true, true, channelWidth));
                }
                else if (selectedPointIndexEditable == 2)
                {
                    pointSelectionChangeEventHandler(this, new PointSelectionChangeEventArgs(lines[selectedLineIDEditable].x2, lines[selectedLineIDEditable].y2,
                        kFactors[selectedLineIDEditable], true, true, channelWidth));
                }
                else if (selectedPointIndexEditable == 1)
                {
                    pointSelectionChangeEventHandler(this, new PointSelectionChangeEventArgs((lines[selectedLineIDEditable].x2 + lines[selectedLineIDEditable].x1) / 2,
                        (lines[selectedLineIDEditable].y2 + lines[selectedLineIDEditable].y1) / 2, kFactors[selectedLineIDEditable], true, true, channelWidth));
                }
            }
        }
        /// <summary>
        /// Compares squared pixel distances against 100, a 10 px radius; comparisons are strict, so
        /// a tie between start and middle falls through to the end check.
        /// </summary>
        private int GetClosesPointIndex(int x, int y, int selectedLineNow)
        {
            if (selectedLineNow < 0) return -1;
            Point a = GetPointFromRealCoordinates(lines[selectedLineNow].x1, lines[selectedLineNow].y1);
            Point b = GetPointFromRealCoordinates(lines[selectedLineNow].x2, lines[selectedLineNow].y2);
            double distanceA = Math.Pow(a.X - x, 2) + Math.Pow(a.Y - y, 2);
            double distanceC = Math.Pow((a.X + b.X) / 2 - x, 2) + Math.Pow((a.Y + b.Y) / 2 - y, 2);
            double distanceB = Math.Pow(b.X - x, 2) + Math.Pow(b.Y - y, 2);
            if (distanceA < distanceC && distanceA < distanceB && distanceA < 100) return 0;
            else if (distanceC < distanceB && distanceC < distanceA && distanceC < 100) return 1;
            else if (distanceB < 100) return 2;
            return -1;

        }
        /// <summary>
        /// Nearest segment by point-to-segment pixel distance, or -1 when none lies within 20 px;
        /// on equal distances the lower index wins.
        /// </summary>
        private int GetClosesLine(int x, int y)
        {
            double currentPosition = -1;
            double nearestPosition = -1;
            int nearestPositionID = -1;
            Point p3 = new Point(x, y);
            for (int index = 0; index < lines.Count; index++)
            {
                Point p1 = GetPointFromRealCoordinates(lines[index].x1, lines[index].y1);
                Point p2 = GetPointFromRealCoordinates(lines[index].x2, lines[index].y2);
                currentPosition = this.LineToPointDistance2D(p1, p2, p3, true);
                if ((nearestPosition < 0 || currentPosition < nearestPosition))
                {
                    nearestPosition = currentPosition;
                    nearestPositionID = index;
                }
            }
            if (nearestPosition < 20) return nearestPositionID;
            return -1;
        }
        /// <summary>
        /// A press on empty space clears the listener's selection; otherwise the hover becomes the
        /// editable selection, a drag starts, and both lists are snapshotted.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (selectedLineID == -1)
            {
                pointSelectionChangeEventHandler(this, new PointSelectionChangeEventArgs(0, 0, 0, false, false, channelWidth));
                Invalidate();
                return;
            }
            selectedLineIDEditable = selectedLineID;
            selectedPointIndexEditable = selectedPointIndex;
            dragActive = true;

            linesBeforeMovement = new System.Collections.Generic.List<LineSegment>();
            kFactorsBeforeMovement = new System.Collections.Generic.List<float>();
            for (int i = 0; i < lines.Count; i++)
            {
                linesBeforeMovement.Add(new LineSegment(lines[i]));
                kFactorsBeforeMovement.Add(kFactors[i]);
            }

            Invalidate();

        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!dragActive) return;
            dragActive = false;
        }
        /// <summary>
        /// Returns when the editable segment is the first with its start hovered, the last with its
        /// end hovered, or no handle is hovered; otherwise merges the two segments meeting at the
        /// hovered start or end. The middle handle merges nothing.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if ((selectedLineIDEditable == 0 && selectedPointIndex == 0) || (selectedLineIDEditable == lines.Count - 1 && selectedPointIndex == 2)) return;
            if (selectedPointIndex == -1) return;
            if (selectedPointIndex == 0)
            {
                MergeLines(selectedLineID - 1, selectedLineID);
            }
            else if (selectedPointIndex == 2)
            {
                MergeLines(selectedLineID, selectedLineID + 1);
            }

        }
        /// <summary>
        /// Makes the hover the editable selection and reports it, or reports an empty selection.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            selectedLineIDEditable = selectedLineID;
            selectedPointIndexEditable = selectedPointIndex;

            if (selectedLineIDEditable != -1)
            {
                // <= 0 covers both the start handle and a segment picked without a handle; the
                // latter reports the start coordinates with pointSelected false.
                if (selectedPointIndexEditable <= 0)
                {
                    pointSelectionChangeEventHandler(this, new PointSelectionChangeEventArgs(lines[selectedLineIDEditable].x1, lines[selectedLineIDEditable].y1,
                        kFactors[selectedLineIDEditable], selectedPointIndexEditable != -1, true, channelWidth));
                }
                else if (selectedPointIndexEditable == 2)
                {
                    pointSelectionChangeEventHandler(this, new PointSelectionChangeEventArgs(lines[selectedLineIDEditable].x2, lines[selectedLineIDEditable].y2,
                        kFactors[selectedLineIDEditable], true, true, channelWidth));
                }
                else if (selectedPointIndexEditable == 1)
                {
                    pointSelectionChangeEventHandler(this, new PointSelectionChangeEventArgs((lines[selectedLineIDEditable].x2 + lines[selectedLineIDEditable].x1) / 2,
                        (lines[selectedLineIDEditable].y2 + lines[selectedLineIDEditable].y1) / 2, kFactors[selectedLineIDEditable], true, true, channelWidth));
                }
            }
            else
            {
                pointSelectionChangeEventHandler(this, new PointSelectionChangeEventArgs(0, 0, 0, false, false, channelWidth));
            }
            Invalidate();
        }

        /// <summary>
        /// Dot product of AB with BC, the vector from B to C; a positive value means C lies past B
        /// along AB.
        /// </summary>
        private double DotProduct(Point pointA, Point pointB, Point pointC)
        {
            double[] AB = new double[2];
            double[] BC = new double[2];
            AB[0] = pointB.X - pointA.X;
            AB[1] = pointB.Y - pointA.Y;
            BC[0] = pointC.X - pointB.X;
            BC[1] = pointC.Y - pointB.Y;
            double dot = AB[0] * BC[0] + AB[1] * BC[1];

            return dot;
        }
        /// <summary>
        /// z-component of AB × AC, the signed parallelogram area; dividing by |AB| gives the
        /// perpendicular distance.
        /// </summary>
        private double CrossProduct(Point pointA, Point pointB, Point pointC)
        {
            double[] AB = new double[2];
            double[] AC = new double[2];
            AB[0] = pointB.X - pointA.X;
            AB[1] = pointB.Y - pointA.Y;
            AC[0] = pointC.X - pointA.X;
            AC[1] = pointC.Y - pointA.Y;
            double cross = AB[0] * AC[1] - AB[1] * AC[0];
            return cross;
        }
        private double Distance(Point pointA, Point pointB)
        {
            double d1 = pointA.X - pointB.X;
            double d2 = pointA.Y - pointB.Y;

            return Math.Sqrt(d1 * d1 + d2 * d2);
        }
        /// <summary>
        /// Example: A (0,0), B (10,0) and C (15,3) lie past B, so the result is the distance to B,
        /// about 5.83; C (5,3) projects inside, giving |30| / 10 = 3.
        /// </summary>
        private double LineToPointDistance2D(Point pointA, Point pointB, Point pointC, bool isSegment)
        {
            double dist = CrossProduct(pointA, pointB, pointC) / Distance(pointA, pointB);
            if (isSegment)
            {
                double dot1 = DotProduct(pointA, pointB, pointC);
                if (dot1 > 0)
                    return Distance(pointB, pointC);
                double dot2 = DotProduct(pointB, pointA, pointC);
                if (dot2 > 0)
                    return Distance(pointA, pointC);
            }
            return Math.Abs(dist);
        }
        /// <summary>
        /// Only non-adjacent pairs are tested, since neighbours share a vertex and would always
        /// meet; then any segment starting beyond the last end counts as crossing.
        /// </summary>
        private bool checkLinesIntersections()
        {

            for (int i = 0; i < lines.Count - 2; i++)
            {
                for (int j = i + 2; j < lines.Count; j++)
                {
                    if (get_line_segment_intersection(lines[i].x1, lines[i].y1, lines[i].x2, lines[i].y2, lines[j].x1, lines[j].y1, lines[j].x2, lines[j].y2))
                    {
                        return true;
                    }
                }
            }

            float max = lines[lines.Count - 1].x2;
            for (int i = 0; i < lines.Count; i++)
            {
                if (max < lines[i].x1) return true;
            }

            if (!setRadarCoordinates(radarX, radarY)) return true;

            return false;

        }
        /// <summary>
        /// t is the position along the first segment and s along the second; both within [0,1],
        /// ends included, means they cross.
        /// </summary>
        private bool get_line_segment_intersection(float p0_x, float p0_y, float p1_x, float p1_y, float p2_x, float p2_y, float p3_x, float p3_y)
        {
            float s1_x, s1_y, s2_x, s2_y;
            s1_x = p1_x - p0_x; s1_y = p1_y - p0_y;
            s2_x = p3_x - p2_x; s2_y = p3_y - p2_y;

            float s, t;
            // For parallel segments the denominator is zero, s and t become infinite or NaN, the
            // range test fails, and false is returned.
            s = (-s1_y * (p0_x - p2_x) + s1_x * (p0_y - p2_y)) / (-s2_x * s1_y + s1_x * s2_y);
            t = (s2_x * (p0_y - p2_y) - s2_y * (p0_x - p2_x)) / (-s2_x * s1_y + s1_x * s2_y);


            // Collision detected
            if (s >= 0 && s <= 1 && t >= 0 && t <= 1)
                return true;

            return false; // No collision

        }
        /// <summary>
        /// The pixel scale depends on the control size, so a resize needs a full repaint.
        /// </summary>
        private void ChannelProfileEditor_SizeChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

    }
}
