namespace NorreRen
{
    partial class TargetsGraph
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();

            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(NorreRen.TargetsGraph));

            hScrollBar_vehiclesGraph = new System.Windows.Forms.HScrollBar();
            chart_liveTargets = new System.Windows.Forms.DataVisualization.Charting.Chart();
            vScrollBar_vehiclesGraph = new System.Windows.Forms.VScrollBar();
            button_chart_clear = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(chart_liveTargets)).BeginInit();
            SuspendLayout();
            // 
            // hScrollBar_vehiclesGraph
            // 
            hScrollBar_vehiclesGraph.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            hScrollBar_vehiclesGraph.Enabled = false;
            hScrollBar_vehiclesGraph.LargeChange = 2;
            hScrollBar_vehiclesGraph.Location = new System.Drawing.Point(1, 378);
            hScrollBar_vehiclesGraph.Maximum = 1;
            hScrollBar_vehiclesGraph.Name = "hScrollBar_vehiclesGraph";
            hScrollBar_vehiclesGraph.Size = new System.Drawing.Size(638, 18);
            hScrollBar_vehiclesGraph.TabIndex = 3;
            hScrollBar_vehiclesGraph.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_vehiclesGraph_Scroll);
            // 
            // chart_liveTargets
            // 
            chart_liveTargets.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            chartArea1.AxisX.InterlacedColor = System.Drawing.Color.GhostWhite;
            chartArea1.AxisX.IsInterlaced = true;
            chartArea1.AxisX.IsStartedFromZero = false;
            chartArea1.AxisX.LabelStyle.Format = "hh:mm:ss";
            chartArea1.AxisX.LabelStyle.Interval = 30D;
            chartArea1.AxisX.LabelStyle.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea1.AxisX.MajorGrid.Interval = 15D;
            chartArea1.AxisX.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea1.AxisX.MajorTickMark.Interval = 1D;
            chartArea1.AxisX.MajorTickMark.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Minutes;
            chartArea1.AxisX.Maximum = 1D;
            chartArea1.AxisX.Minimum = 0D;
            chartArea1.AxisX.MinorGrid.Enabled = true;
            chartArea1.AxisX.MinorGrid.Interval = 5D;
            chartArea1.AxisX.MinorGrid.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea1.AxisX.MinorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Seconds;
            chartArea1.AxisX.MinorGrid.LineColor = System.Drawing.Color.LightGray;
            chartArea1.AxisX.MinorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea1.AxisX.MinorTickMark.LineColor = System.Drawing.Color.DimGray;
            chartArea1.AxisX.MinorTickMark.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            chartArea1.AxisY.LabelStyle.Enabled = false;
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
            chartArea1.AxisY.Title = "Signal Strength";
            chartArea1.AxisY2.Title = "Surface Velocity";
            chartArea1.AxisY2.TitleFont = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            chartArea1.CursorY.Interval = 0D;
            chartArea1.CursorY.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
            chartArea1.CursorY.IsUserSelectionEnabled = true;
            chartArea1.CursorY.SelectionColor = System.Drawing.Color.Red;
            chartArea1.Name = "ChartArea1";
            chart_liveTargets.ChartAreas.Add(chartArea1);
            legend1.DockedToChartArea = "ChartArea1";
            legend1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Left;
            legend1.Name = "Legend1";
            chart_liveTargets.Legends.Add(legend1);
            chart_liveTargets.Location = new System.Drawing.Point(1, 1);
            chart_liveTargets.Name = "chart_liveTargets";
            chart_liveTargets.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            chart_liveTargets.PaletteCustomColors = new System.Drawing.Color[] {
            System.Drawing.Color.FromArgb(((int)(((byte)(49)))), ((int)(((byte)(99)))), ((int)(((byte)(149))))),
            System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(115)))), ((int)(((byte)(0))))),
            System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(153)))), ((int)(((byte)(0))))),
            System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(150)))), ((int)(((byte)(24)))))};
            series3.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series3.Color = System.Drawing.Color.Blue;
            series3.EmptyPointStyle.BorderDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dash;
            series3.Legend = "Legend1";
            series3.Name = "Water Flow Speed";
            series3.ShadowColor = System.Drawing.Color.Blue;
            series3.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            series3.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
            series3.YValuesPerPoint = 2;
            series4.BorderWidth = 2;
            series4.ChartArea = "ChartArea1";
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series4.Color = System.Drawing.Color.Blue;
            series4.Legend = "Legend1";
            series4.Name = "Average Flow Speed";
            series4.ShadowColor = System.Drawing.Color.Blue;
            series4.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            series4.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
            chart_liveTargets.Series.Add(series3);
            chart_liveTargets.Series.Add(series4);
            chart_liveTargets.Size = new System.Drawing.Size(614, 377);
            chart_liveTargets.TabIndex = 2;
            chart_liveTargets.Text = "chart1";
            chart_liveTargets.SelectionRangeChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CursorEventArgs>(this.chart_liveTargets_SelectionRangeChanged);
            // 
            // vScrollBar_vehiclesGraph
            // 
            vScrollBar_vehiclesGraph.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            vScrollBar_vehiclesGraph.Location = new System.Drawing.Point(618, 1);
            vScrollBar_vehiclesGraph.Maximum = 500;
            vScrollBar_vehiclesGraph.Minimum = 1;
            vScrollBar_vehiclesGraph.Name = "vScrollBar_vehiclesGraph";
            vScrollBar_vehiclesGraph.Size = new System.Drawing.Size(21, 377);
            vScrollBar_vehiclesGraph.TabIndex = 4;
            vScrollBar_vehiclesGraph.Value = 500;
            vScrollBar_vehiclesGraph.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_vehiclesGraph_Scroll);
            vScrollBar_vehiclesGraph.ValueChanged += new System.EventHandler(this.vScrollBar_vehiclesGraph_ValueChanged);
            // 
            // button_chart_clear
            // 
            button_chart_clear.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            button_chart_clear.Location = new System.Drawing.Point(560, 331);
            button_chart_clear.Name = "button_chart_clear";
            button_chart_clear.Size = new System.Drawing.Size(55, 44);
            button_chart_clear.TabIndex = 5;
            button_chart_clear.Text = "Clear Chart";
            button_chart_clear.UseVisualStyleBackColor = true;
            button_chart_clear.MouseClick += new System.Windows.Forms.MouseEventHandler(this.button_chart_clear_MouseClick);
            // 
            // TargetsGraph
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(641, 397);
            Controls.Add(button_chart_clear);
            Controls.Add(vScrollBar_vehiclesGraph);
            Controls.Add(hScrollBar_vehiclesGraph);
            Controls.Add(chart_liveTargets);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            HideOnClose = true;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "TargetsGraph";
            Text = "Surface Velocity";
            ((System.ComponentModel.ISupportInitialize)(chart_liveTargets)).EndInit();
            ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataVisualization.Charting.Chart chart_liveTargets;
        private System.Windows.Forms.VScrollBar vScrollBar_vehiclesGraph;
        private System.Windows.Forms.Button button_chart_clear;
        private System.Windows.Forms.HScrollBar hScrollBar_vehiclesGraph;
    }
}
