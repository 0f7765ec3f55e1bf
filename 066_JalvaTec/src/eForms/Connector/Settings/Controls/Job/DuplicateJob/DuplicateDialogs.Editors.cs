using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.DuplicateJob
{
    /// <summary>
    /// The duplicate dialogs' grids take in their combo columns (certificate, SEFAZ connection, printers,
    /// executors, e-mail accounts...) only a value of the column's list: each combo editor opens as a drop-down
    /// list.
    /// </summary>
    internal static class DuplicateGridEditors
    {
        internal static void ListOnly(GridViewCellEventArgs e)
        {
            ComboBox combo = e.ActiveEditor as ComboBox;
            if (combo != null)
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
        }
    }

    public partial class TORRELIOJobDuplicateDialog
    {
        private void dtViewJobs_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            DuplicateGridEditors.ListOnly(e);
        }

        private void dtConfigB2B_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            DuplicateGridEditors.ListOnly(e);
        }
    }

    public partial class TORRELIOJobEntryDuplicateDialog
    {
        private void dtViewJobs_CellEditorInitialized(object sender, GridViewCellEventArgs e)
        {
            DuplicateGridEditors.ListOnly(e);
        }
    }
}
