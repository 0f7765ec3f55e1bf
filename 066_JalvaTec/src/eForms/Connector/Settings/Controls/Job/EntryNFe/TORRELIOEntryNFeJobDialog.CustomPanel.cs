/*
 * Declares a parameterless callback delegate on the NFe dialog, plus a panel that focus changes
 * never scroll, because ScrollToControl returns the current AutoScrollPosition.
 */
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public partial class TORRELIOEntryNFeJobDialog : Form
    {
        public delegate void MyCallBack();
    }

    internal class CustomPanel : Panel
    {
        protected override Point ScrollToControl(Control activeControl)
        {
            return AutoScrollPosition;
        }
    }
}
