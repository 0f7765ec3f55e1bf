using System;
using System.Windows.Forms;

namespace JalvaTec.eForms.UpdateDatabase.gui
{
    static class Program
    {
        /// <summary>
        /// Opens the UpdateDatabase screen on the connection string given as the first argument.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new UpdateDatabaseForm(args.Length > 0 ? args[0] : string.Empty));
        }
    }
}
