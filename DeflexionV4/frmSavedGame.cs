using System.Windows.Forms;

namespace DeflexionV4
{
    /// <summary>
    /// Asks for the name to save the game under; OK answers DialogResult.OK.
    /// </summary>
    public partial class frmSavedGame : Form
    {
        public frmSavedGame(string name)
        {
            InitializeComponent();
            txtName.Text = name;
        }

        public string SaveName
        {
            get { return txtName.Text; }
        }
    }
}
