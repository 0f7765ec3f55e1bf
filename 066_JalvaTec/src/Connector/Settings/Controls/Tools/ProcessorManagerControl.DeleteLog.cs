using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Util;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl : UserControl
    {
        /// <summary>
        /// Deletes the logs ticked in the found documents' "Select" column, each with its family of
        /// related documents, as btnNotSync_Click marks them; the search then runs again.
        /// </summary>
        private void btnDeleteLog_Click(object sender, EventArgs e)
        {
            var rows = Utility.RowsSelecteds(gridDocuments, "Select");

            if (rows.Count == 0)
            {
                Utility.ShowError("Nenhum Log selecionado");

                return;
            }

            if (Utility.ShowQuestion("Deseja realmente excluir " + (rows.Count > 1 ? "os Logs selecionados" : "o Log selecionado") + "?", MessageBoxIcon.Warning) == DialogResult.No)
            {
                return;
            }

            foreach (UltraGridRow row in rows)
            {
                _service.RemoveLogDocument(Convert.ToInt64(row.Cells["LOGDOCID"].Value), null);
            }

            btnSearchDocsAdvanced_Click(null, null);
        }
    }
}
