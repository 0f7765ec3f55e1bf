/*
 * Shows the script passed to the constructor in a read-only text box, in a dialog that closes with
 * Cancel.
 */
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    public partial class ColdNullifyScriptDialog : Form
    {
         public ColdNullifyScriptDialog(string script)
        {
            InitializeComponent();
            this.txtScript.Text = script;
        
        }
    }
}
