using System.IO;
using System.Windows.Forms;

namespace DeflexionV4
{
    /// <summary>
    /// Lists the saved games; Load answers DialogResult.Yes.
    /// </summary>
    public partial class frmLoadGame : Form
    {
        public frmLoadGame()
        {
            InitializeComponent();
            foreach (string file in Directory.GetFiles("SavedGames", "*.xml"))
            {
                lstGames.Items.Add(Path.GetFileNameWithoutExtension(file));
            }
        }

        /// <summary>
        /// The chosen saved game, "" when none is chosen.
        /// </summary>
        public string loadName
        {
            get { return lstGames.SelectedItem == null ? "" : (string)lstGames.SelectedItem; }
        }
    }
}
