/*
 * Plots two live speed series in a docked window that scrolls and zooms on its own. UpdateChart
 * consumes the incoming lists, spreads each batch's samples over time, and updates running minimum
 * and maximum values. A 20 ms timer slides the two-minute X window to the present while the
 * horizontal scrollbar sits at its end, and copies the secondary Y axis onto the primary. Vertical
 * zoom comes from either the vertical scrollbar or a Y cursor selection, and change_selected
 * decides which of the two wins. ClearChart resets the data, the flags and both scrollbars
 * together.
 */
namespace NorreRen
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    public partial class TargetsGraph : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        /// <summary>
        /// Running minimum and maximum of the scaled values added to series 1; the minimum starts
        /// high so the first parsed value lowers it.
        /// </summary>
        double ave_vec_min = 1900000;
        double ave_vec_max = 0;
        /// <summary>
        /// Running minimum and maximum of the scaled values added to series 0, kept the same way as
        /// the series 1 pair.
        /// </summary>
        double vec_min = 1900000;
        double vec_max = 0;
        /// <summary>
        /// X value where the next series 0 batch starts (last) and the Time of the first sample in
        /// the current batch (incoming).
        /// </summary>
        double last = 0;
        double incoming = 0;
        /// <summary>
        /// Same bookkeeping as last and incoming, but for series 1.
        /// </summary>
        double last2 = 0;
        double incoming2 = 0;
        /// <summary>
        /// True until the first batch of each series arrives; while both are true, zoom updates are
        /// skipped and the vertical scrollbar is pinned.
        /// </summary>
        bool start = true;
        bool start2 = true;
        /// <summary>
        /// Set after a Y cursor selection so that automatic zoom does not overwrite it; cleared by
        /// the next user scroll of the vertical bar.
        /// </summary>
        bool change_selected = false;

        public TargetsGraph()
        {
            // The timer ticks every 20 ms on the UI thread, and its handler moves the X window and
            // repaints; it is disposed together with the form.
            this.InitializeComponent();
            System.Windows.Forms.Timer chartTimer = new System.Windows.Forms.Timer();
            chartTimer.Interval = 20;
            chartTimer.Tick += new EventHandler(this.chartTimer_Tick);
            chartTimer.Enabled = true;
            chartTimer.Start();
            this.Disposed += (sender, e) => chartTimer.Dispose();
        }

        public Chart Chart()
        {
            return chart_liveTargets;
        }

        public HScrollBar HScrollBar()
        {
            return hScrollBar_vehiclesGraph;
        }

        /// <summary>
        /// bConnected enables or disables both the chart and the horizontal scrollbar; Maximum 1
        /// with Value 0 counts as "at end" for the timer.
        /// </summary>
        public void ClearChart(bool bConnected)
        {
            chart_liveTargets.Enabled = bConnected;
            hScrollBar_vehiclesGraph.Enabled = bConnected;
            hScrollBar_vehiclesGraph.Maximum = 1;
            hScrollBar_vehiclesGraph.Value = 0;
            // Before clearing, fixes the Y range at 0 to 110% of the larger last value, cut to an
            // int: last values 8.3 and 12 give 13.2, so 0..13.
            if (chart_liveTargets.Series[1].Points.Count > 0 && chart_liveTargets.Series[0].Points.Count > 0)
            {
                DataPoint dataPoint1 = chart_liveTargets.Series[1].Points.Last();
                DataPoint dataPoint0 = chart_liveTargets.Series[0].Points.Last();

                double yValue1 = dataPoint1.YValues[0];
                double yValue0 = dataPoint0.YValues[0];

                if (yValue1 > yValue0)
                {
                    yValue0 = yValue1;
                }

                chart_liveTargets.ChartAreas[0].AxisY.Minimum = 0;
                chart_liveTargets.ChartAreas[0].AxisY2.Minimum = 0;

                chart_liveTargets.ChartAreas[0].AxisY.Maximum =
                    (int)(yValue0 + 0.1 * yValue0);
                chart_liveTargets.ChartAreas[0].AxisY2.Maximum =
                (int)(yValue0 + 0.1 * yValue0);
            }

            chart_liveTargets.Series[0].Points.Clear();
            chart_liveTargets.Series[1].Points.Clear();

            ave_vec_min = 1900000;
            ave_vec_max = 0;
            vec_min = 1900000;
            vec_max = 0;
            change_selected = false;
            start = true;
            start2 = true;

            // Setting Value raises ValueChanged, and because start and start2 were just reset,
            // that handler pins the bar at its highest reachable value.
            vScrollBar_vehiclesGraph.Value = vScrollBar_vehiclesGraph.Maximum;
        }
        /// <summary>
        /// Each scrollbar step moves the two-minute X window by 3 seconds, counted from the
        /// earliest of the data's first point and two minutes before the present.
        /// </summary>
        public void hScrollBar_vehiclesGraph_Scroll(object sender, ScrollEventArgs e)
        {
            DateTime time = DateTime.Now;
            // Rounds up to the next 3-second mark, then strips milliseconds: 10:00:07.4 becomes
            // 10:00:09, and two minutes earlier is 09:58:09.
            time = time.AddSeconds(3 - (time.Second % 3));
            time = time.AddMilliseconds(-time.Millisecond);
            time = time.AddMinutes(-2);
            double startAxisX = time.ToOADate();
            for (int i = 0; i < 2; ++i)
            {
                if (0 < chart_liveTargets.Series[i].Points.Count && chart_liveTargets.Series[i].Points[0].XValue < startAxisX)
                {
                    startAxisX = chart_liveTargets.Series[i].Points[0].XValue;
                }
            }
            DateTime startTime = DateTime.FromOADate(startAxisX);
            startTime = startTime.AddMilliseconds(-startTime.Millisecond);
            startTime = startTime.AddSeconds(3 * hScrollBar_vehiclesGraph.Value);
            chart_liveTargets.ChartAreas[0].AxisX.Minimum = startTime.ToOADate();
            startTime = startTime.AddMinutes(2);
            chart_liveTargets.ChartAreas[0].AxisX.Maximum = startTime.ToOADate();
        }

        /// <summary>
        /// Consumes both of rdi's lists: each processed entry is removed, so the caller's lists are
        /// left empty.
        /// </summary>
        public void UpdateChart(RadarDeviceInfo rdi, float divider)
        {
            RemoveOldTargets();

            if (rdi.velocity == null)
            {
                return;
            }

            if (rdi.velocity.Count > 0)
            {
                int val;

                incoming = rdi.velocity[0].Time;
                // Spreads the batch evenly from last toward the first sample's Time: last 100,
                // incoming 104 and 4 samples give X values 100, 101, 102, 103. last is set from
                // DateTime.Now.ToOADate, so this spacing only makes sense when Time uses that same
                // scale.
                double proportion = (incoming - last) / rdi.velocity.Count;
                // On the first batch there is no earlier position, so every sample gets the same
                // X, equal to the first Time.
                if (start)
                {
                    last = rdi.velocity[0].Time;
                    proportion = 0;
                    start = false;
                }
                int i = 0;
                if (rdi.velocity != null)
                {
                    while (rdi.velocity.Count > 0)
                    {
                        // Entries whose Data is not an integer are dropped but still advance i, so
                        // the samples after them keep their spacing.
                        if (int.TryParse(rdi.velocity[0].Data, out val))
                        {
                            double val_doub = val / divider;
                            if (vec_min > val_doub)
                            {
                                vec_min = val_doub;
                            }
                            if (vec_max < val_doub)
                            {
                                vec_max = val_doub;
                            }
                            DataPoint dataPoint = new DataPoint(last + proportion * i, val / divider);
                            chart_liveTargets.Series[0].Points.Add(dataPoint);
                        }
                        if (rdi.velocity.Count <= 0)
                        {
                            break;
                        }

                        rdi.velocity.RemoveAt(0);
                        i++;
                    }
                }
                // The next batch is placed starting from the moment this one was processed.
                last = DateTime.Now.ToOADate();
            }
            // Repeats the series 0 steps for the average list, writing to series 1 with its own
            // last2, start2 and min/max fields.
            if (rdi.averageVelocity.Count > 0)
            {
                int val;
                incoming2 = rdi.averageVelocity[0].Time;
                double proportion = (incoming2 - last2) / rdi.averageVelocity.Count;
                if (start2)
                {
                    last2 = rdi.averageVelocity[0].Time;
                    proportion = 0;
                    start2 = false;
                }
                int i = 0;
                if (rdi.averageVelocity != null)
                {
                    while (rdi.averageVelocity.Count > 0)
                    {
                        if (int.TryParse(rdi.averageVelocity[0].Data, out val))
                        {
                            double val_doub = val / divider;
                            if (ave_vec_min > val_doub)
                            {
                                ave_vec_min = val_doub;
                            }
                            if (ave_vec_max < val_doub)
                            {
                                ave_vec_max = val_doub;
                            }
                            DataPoint dataPoint = new DataPoint(last2 + proportion * i, val / divider);
                            chart_liveTargets.Series[1].Points.Add(dataPoint);
                        }
                        if (rdi.averageVelocity.Count <= 0)
                        {
                            break;
                        }

                        rdi.averageVelocity.RemoveAt(0);
                        i++;
                    }
                }
                last2 = DateTime.Now.ToOADate();
            }
        }
        /// <summary>
        /// A drag with the Y cursor zooms both Y axes to the selection, with values cut to three
        /// decimals (2.34567 becomes 2.345).
        /// </summary>
        public void chart_liveTargets_SelectionRangeChanged(object sender, CursorEventArgs e)
        {
            try
            {
                double range = e.Axis.ScaleView.ViewMaximum - e.Axis.ScaleView.ViewMinimum;
                chart_liveTargets.ChartAreas[0].AxisY.Minimum = Math.Truncate(e.Axis.ScaleView.ViewMinimum * 1000) / 1000;
                chart_liveTargets.ChartAreas[0].AxisY2.Minimum = Math.Truncate(e.Axis.ScaleView.ViewMinimum * 1000) / 1000;
                chart_liveTargets.ChartAreas[0].AxisY.Maximum = Math.Truncate(e.Axis.ScaleView.ViewMaximum * 1000) / 1000;
                chart_liveTargets.ChartAreas[0].AxisY2.Maximum = Math.Truncate(e.Axis.ScaleView.ViewMaximum * 1000) / 1000;

                // A near-zero range means a click without a drag, so the axes go back to full
                // scale, from 0 to the larger running maximum.
                if (range < 0.0001)
                {
                    double max = ave_vec_max;
                    if (ave_vec_max < vec_max)
                    {
                        max = vec_max;
                    }

                    chart_liveTargets.ChartAreas[0].AxisY.Minimum = 0;
                    chart_liveTargets.ChartAreas[0].AxisY2.Minimum = 0;
                    chart_liveTargets.ChartAreas[0].AxisY.Maximum = Math.Truncate(max * 1000) / 1000;
                    chart_liveTargets.ChartAreas[0].AxisY2.Maximum = Math.Truncate(max * 1000) / 1000;
                    // ZoomReset removes the chart's own scale view, so the explicit Minimum and
                    // Maximum set above take effect instead.
                    e.Axis.ScaleView.ZoomReset();
                    change_selected = true;
                    return;
                }

                e.Axis.ScaleView.ZoomReset();
                double max1 = 0;
                if (ave_vec_max > vec_max)
                {
                    max1 = ave_vec_max;
                }
                else
                {
                    max1 = vec_max;
                }

                // Turns the selection height into a scrollbar position: range 5 with maximum 20 on
                // a 500 bar gives 125, which is then clamped to the bar's limits.
                int val = (int)(range / max1 * vScrollBar_vehiclesGraph.Maximum);
                if (val < vScrollBar_vehiclesGraph.Minimum)
                {
                    val = vScrollBar_vehiclesGraph.Minimum;
                }

                if (val > vScrollBar_vehiclesGraph.Maximum)
                {
                    val = vScrollBar_vehiclesGraph.Maximum;
                }

                // Setting Value from code raises ValueChanged but not Scroll, so
                // update_values_charts_zoom is not called here.
                vScrollBar_vehiclesGraph.Value = val;
                change_selected = true;
            }
            catch
            {
                // Any failure while applying the selection falls back to full scale and still
                // blocks automatic zoom.
                double max = ave_vec_max;
                if (ave_vec_max < vec_max)
                {
                    max = vec_max;
                }
                chart_liveTargets.ChartAreas[0].AxisY.Minimum = 0;
                chart_liveTargets.ChartAreas[0].AxisY2.Minimum = 0;
                chart_liveTargets.ChartAreas[0].AxisY.Maximum = Math.Truncate(max * 1000) / 1000;
                chart_liveTargets.ChartAreas[0].AxisY2.Maximum = Math.Truncate(max * 1000) / 1000;
                change_selected = true;
            }
        }

        public void vScrollBar_vehiclesGraph_ValueChanged(object sender, EventArgs e)
        {
            // Before any data has arrived, the zoom stays pinned at full scale: the highest value
            // the scrollbar keeps when it is resized, so that pinning it does not fire again.
            if (start && start2)
            {
                vScrollBar_vehiclesGraph.Value = vScrollBar_vehiclesGraph.Maximum - vScrollBar_vehiclesGraph.LargeChange + 1;
                return;
            }
        }
        /// <summary>
        /// Sets the Y range from the vertical scrollbar: its fraction of Maximum scales the overall
        /// maximum, and 5% of that maximum is added as headroom.
        /// </summary>
        public void update_values_charts_zoom()
        {
            if ((start && start2))
            {
                return;
            }
            if (change_selected)
            {
                return;
            }
            double max = 0; 
            double min; 
            if (ave_vec_min < vec_min)
            {
                min = ave_vec_min;
            }
            else
            {
                min = vec_min;
            }
            if (ave_vec_max > vec_max)
            {
                max = ave_vec_max;
            }
            else
            {
                max = vec_max;
            }

            double divider = (double)vScrollBar_vehiclesGraph.Value / vScrollBar_vehiclesGraph.Maximum;
            // Above 96.1% of the bar the zoom snaps to full scale.
            if (vScrollBar_vehiclesGraph.Value > vScrollBar_vehiclesGraph.Maximum * 0.961)
            {
                divider = 1;
            }
            // Example: max 20 with the bar at 250 of 500 gives 0.5 × 20 + 1 = 11.
            double range = divider * max + max * 0.05;
            if (range == 0)
            {
                return;
            }
            if (chart_liveTargets.Series[1].Points.Count == 0 || chart_liveTargets.Series[0].Points.Count == 0)
            {
                return;
            }
            DataPoint last1 = chart_liveTargets.Series[1].Points.Last();
            double val1 = last1.YValues[0];
            // A value near the bottom, an average maximum larger than the velocity maximum, or
            // full scale anchors the window at zero. Otherwise the window is centred on the last
            // average: 15 with range 11 gives 9.5..20.5, while 4 is below 4.5 and gives 0..11.
            if (val1 < ((range / 2) - 1) || ave_vec_max > vec_max || divider == 1)
            {
                chart_liveTargets.ChartAreas[0].AxisY.Minimum = 0;
                chart_liveTargets.ChartAreas[0].AxisY2.Minimum = 0;
                chart_liveTargets.ChartAreas[0].AxisY.Maximum = Math.Truncate(range * 1000) / 1000;
                chart_liveTargets.ChartAreas[0].AxisY2.Maximum = Math.Truncate(range * 1000) / 1000;
            }
            else
            {
                chart_liveTargets.ChartAreas[0].AxisY.Minimum =
                    Math.Truncate((val1 - range / 2) * 1000) / 1000;
                chart_liveTargets.ChartAreas[0].AxisY2.Minimum =
                    Math.Truncate((val1 - range / 2) * 1000) / 1000;
                chart_liveTargets.ChartAreas[0].AxisY.Maximum =
                    Math.Truncate((val1 + range / 2) * 1000) / 1000;
                chart_liveTargets.ChartAreas[0].AxisY2.Maximum =
                    Math.Truncate((val1 + range / 2) * 1000) / 1000;

            }
        }

        /// <summary>
        /// A user scroll drops any earlier Y selection so that the scrollbar controls the zoom
        /// again.
        /// </summary>
        public void vScrollBar_vehiclesGraph_Scroll(object sender, ScrollEventArgs e)
        {
            if (change_selected)
            {
                change_selected = false;
            }
            update_values_charts_zoom();
        }

        private void button_chart_clear_MouseClick(object sender, MouseEventArgs e)
        {
            ClearChart(true);
        }
        public void chartTimer_Tick(object sender, EventArgs e)
        {
            // With LargeChange 2, the highest value the user can scroll to is Maximum - 1, so this
            // test means the view is following the present.
            bool bScrollbarAtEnd = hScrollBar_vehiclesGraph.Maximum == hScrollBar_vehiclesGraph.Value + 1;
            DateTime time = DateTime.Now;
            // While at the end, the X window covers the two minutes up to 20 ms ahead of now; when
            // scrolled back, the window is left as it is.
            time = time.AddMilliseconds(20);
            if (bScrollbarAtEnd)
            {
                chart_liveTargets.ChartAreas[0].AxisX.Maximum = time.ToOADate();
            }
            time = time.AddMinutes(-2);
            if (bScrollbarAtEnd)
            {
                chart_liveTargets.ChartAreas[0].AxisX.Minimum = time.ToOADate();
            }
            double firstPoint = time.ToOADate();
            for (int i = 0; i < 2; ++i)
            {
                if (0 < chart_liveTargets.Series[i].Points.Count && chart_liveTargets.Series[i].Points[0].XValue < firstPoint)
                {
                    firstPoint = chart_liveTargets.Series[i].Points[0].XValue;
                }
            }
            if (firstPoint < time.ToOADate())
            {
                hScrollBar_vehiclesGraph.Minimum = 0;
                double historyDays = time.ToOADate() - firstPoint;

                // Converts OLE days of history older than the window into 3-second steps (20 per
                // minute): 5 minutes gives 100, so Maximum becomes 101.
                hScrollBar_vehiclesGraph.Maximum = (int)(historyDays * 24 * 60 * 20 + 1);
                if (bScrollbarAtEnd)
                {
                    hScrollBar_vehiclesGraph.Value = hScrollBar_vehiclesGraph.Maximum - 1;
                }
            }

            // The series are plotted on the secondary axis, and the zoom code sets both axes, but
            // this keeps the primary axis limits and ticks matching AxisY2 on every tick.
            chart_liveTargets.ChartAreas[0].AxisY.Minimum = chart_liveTargets.ChartAreas[0].AxisY2.Minimum;
            chart_liveTargets.ChartAreas[0].AxisY.Maximum = chart_liveTargets.ChartAreas[0].AxisY2.Maximum;
            chart_liveTargets.ChartAreas[0].AxisY.Interval = chart_liveTargets.ChartAreas[0].AxisY2.Interval;
            chart_liveTargets.ChartAreas[0].AxisY.MinorTickMark = chart_liveTargets.ChartAreas[0].AxisY2.MinorTickMark;
            chart_liveTargets.ChartAreas[0].AxisY.MajorTickMark = chart_liveTargets.ChartAreas[0].AxisY2.MajorTickMark;

            // Update repaints at once instead of waiting for the message queue.
            chart_liveTargets.Invalidate();
            chart_liveTargets.Update();

        }
        /// <summary>
        /// Drops points older than 20 minutes from the front of each series, stopping at the first
        /// newer point, so it relies on points being in time order.
        /// </summary>
        void RemoveOldTargets()
        {
            for (int i = 0; i < 2; ++i)
            {
                while (chart_liveTargets.Series[i].Points.Count > 0)
                {
                    DateTime pointTime = DateTime.FromOADate(chart_liveTargets.Series[i].Points[0].XValue);
                    if ((DateTime.Now - pointTime).TotalMinutes > 20)
                    {
                        chart_liveTargets.Series[i].Points.RemoveAt(0);
                    }
                    else
                        break;
                }
            }
        }   
    }
}
