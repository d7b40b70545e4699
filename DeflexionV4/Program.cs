using System;
using System.Windows.Forms;

namespace DeflexionV4
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The message loop runs a mycontext instance rather than a single form.
            Application.Run(new mycontext());
        }
    }
}
