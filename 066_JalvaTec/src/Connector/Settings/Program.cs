using System;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // The database providers' DAOs, as every program's start registers them before the first service call.
            JalvaTec.Services.Util.RegisterProviders.RegisterAllProviders();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
