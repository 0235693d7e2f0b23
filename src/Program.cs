using System;
using System.Windows.Forms;

namespace NorreRen
{
    static class Program
    {
        /// <summary>
        /// The first argument is the surface speed, in mm/s, that the radar stand-in measures.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm(new RadarDevice(args.Length > 0 ? int.Parse(args[0]) : 1500)));
        }
    }
}
