/*
 * Shows a radar device's FFT spectrum in a dockable window as an area chart. UpdateChart plots
 * bins from RadarDeviceInfo, colours the bins near three indices, and stores each value in
 * copy_spectar_array so the Save button can write the last plot to CSV. The constructor must run
 * first because it sizes that list and turns on X-axis selection and zoom, which a double-click
 * resets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using WeifenLuo.WinFormsUI.Docking;

namespace NorreRen
{
    public partial class FFTSpectrum : DockContent
    {
        public FFTSpectrum()
        {
            InitializeComponent();

            // UpdateChart and SaveCsv assign by index, so the list needs its slots up front;
            // saving before any update writes zeros.
            copy_spectar_array = new List<int>();
            for (int i = 0; i < 4096; i++)
                copy_spectar_array.Add(0);


            chart_fft.ChartAreas[0].CursorX.IsUserEnabled = true;
            chart_fft.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;

            chart_fft.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            chart_fft.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;
        }

        public void ChangeTitle(string str)
        {
            this.Text = str;
        }

        public void UpdateChart(RadarDeviceInfo rdi)
        {
            if(rdi.specFFT == null)
                return;

            this.chart_fft.Series[0].Points.Clear();

            // Only indices 0..4094 are read, so specFFT must hold at least 4095 values; each bin
            // is plotted at x = i + 1.
            for (int i = 0; i < 4095; i++)
            {
                DataPoint point = new DataPoint(i + 1, rdi.specFFT[i]);

                // Each marker covers five bins, i within ±2 of the index; for example, index 100
                // colours bins 98 to 102.
                if ( (i > rdi.AmpIndexFromDI - 3 && i < rdi.AmpIndexFromDI + 3) ||
                     (i > rdi.AmpIndexToDI - 3 && i < rdi.AmpIndexToDI + 3) )
                {
                    point.Color = System.Drawing.Color.Red;
                }



                // Green is set after red, so it wins where a detect window overlaps a from/to
                // window.
                if ( i > rdi.AmpIndexDetectDI - 3 && i < rdi.AmpIndexDetectDI + 3)
                {
                    point.Color = System.Drawing.Color.Green;
                }

                this.chart_fft.Series[0].Points.Add(point);
                copy_spectar_array[i] = rdi.specFFT[i];
            }
        }


        public void ClearChart()
        {
            // When the window is hidden, the old points stay in the chart.
            if (!Visible)
                return;

            this.chart_fft.Series[0].Points.Clear();
        }


        public void FFTSpectrum_DockStateChanged(object sender, EventArgs e)
        {

        }

        private void chart_fft_SelectionRangeChanged(object sender, CursorEventArgs e)
        {

        }

        private void chart_fft_DoubleClick(object sender, EventArgs e)
        {
            // Passing 0 to ZoomReset undoes every stored zoom level, not just the last one.
            chart_fft.ChartAreas[0].AxisX.ScaleView.ZoomReset(0);
            chart_fft.ChartAreas[0].AxisY.ScaleView.ZoomReset(0);
        }

        private void button_save_csv_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "CSV files (*.csv)|*.csv";
            if (dialog.ShowDialog() == DialogResult.OK)
                SaveCsv(dialog.FileName);
        }

        /// <summary>
        /// Writes the plotted bins one a line as "bin,value", numbered from 1 as the chart plots
        /// them.
        /// </summary>
        public void SaveCsv(string fileName)
        {
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter(fileName))
                for (int i = 0; i < 4095; i++)
                    writer.WriteLine((i + 1) + "," + copy_spectar_array[i]);
        }
    }
}
