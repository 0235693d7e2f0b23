namespace NorreRen
{
    partial class FFTSpectrum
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
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.chart_fft = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.button_save_csv = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.chart_fft)).BeginInit();
            this.SuspendLayout();
            // 
            // chart_fft
            // 
            this.chart_fft.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            chartArea1.Name = "ChartArea1";
            this.chart_fft.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chart_fft.Legends.Add(legend1);
            this.chart_fft.Location = new System.Drawing.Point(12, 12);
            this.chart_fft.Name = "chart_fft";
            this.chart_fft.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Chocolate;
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Area;
            series1.Color = System.Drawing.Color.Navy;
            series1.Legend = "Legend1";
            series1.Name = "Spectrum";
            series1.ShadowColor = System.Drawing.Color.Gray;
            this.chart_fft.Series.Add(series1);
            this.chart_fft.Size = new System.Drawing.Size(1495, 889);
            this.chart_fft.TabIndex = 0;
            this.chart_fft.Text = "chart1";
            this.chart_fft.SelectionRangeChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CursorEventArgs>(this.chart_fft_SelectionRangeChanged);
            this.chart_fft.DoubleClick += new System.EventHandler(this.chart_fft_DoubleClick);
            // 
            // button_save_csv
            // 
            this.button_save_csv.Location = new System.Drawing.Point(12, 12);
            this.button_save_csv.Name = "button_save_csv";
            this.button_save_csv.Size = new System.Drawing.Size(91, 46);
            this.button_save_csv.TabIndex = 1;
            this.button_save_csv.Text = "Save";
            this.button_save_csv.UseVisualStyleBackColor = true;
            this.button_save_csv.Click += new System.EventHandler(this.button_save_csv_Click);
            // 
            // FFTSpectrum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1513, 909);
            this.Controls.Add(this.button_save_csv);
            this.Controls.Add(this.chart_fft);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HideOnClose = true;
            this.Name = "FFTSpectrum";
            this.Text = "FFTSpectrum";
            this.DockStateChanged += new System.EventHandler(this.FFTSpectrum_DockStateChanged);
            ((System.ComponentModel.ISupportInitialize)(this.chart_fft)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataVisualization.Charting.Chart chart_fft;
        private System.Windows.Forms.Button button_save_csv;
        private System.Collections.Generic.List<int> copy_spectar_array;

    }
}
