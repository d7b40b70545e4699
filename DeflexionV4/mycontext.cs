using System.Windows.Forms;

namespace DeflexionV4
{
    /// <summary>
    /// The message loop's context: its main form is the game window, and closing that window ends
    /// the program.
    /// </summary>
    class mycontext : ApplicationContext
    {
        public mycontext()
        {
            MainForm = new frmMain();
        }
    }
}
