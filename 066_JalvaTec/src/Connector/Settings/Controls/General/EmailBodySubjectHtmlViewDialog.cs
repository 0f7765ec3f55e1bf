/*
 * Shows the HTML string passed to the constructor in a docked embedded browser control.
 */
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class EmailBodySubjectHtmlViewDialog : Form
    {
        public EmailBodySubjectHtmlViewDialog(string content)
        {
            InitializeComponent();
            webBrowser.DocumentText = content;
        }
    }
}
