using System;
using System.Windows.Forms;

namespace SOLDARIA
{
    static class Program
    {
        /// <summary>
        /// Starts the editor; the first argument names a workspace folder to open.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ScanApplication(args.Length > 0 ? args[0] : null));
        }
    }
}
