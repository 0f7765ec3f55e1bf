using System;
using Infragistics.Win;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Each "Selecionado" check box of the Forms connections grid counts the connection in or out of the
    /// selection DoOperation requires before an update can be sent.
    /// </summary>
    public partial class UpdateFormDialog
    {
        private void ValueChangeCheck(object sender, EventArgs e)
        {
            selecteds = Math.Max(0, selecteds + (Convert.ToBoolean(((EmbeddableEditorBase)sender).Value) ? 1 : -1));
            DoOperation();
        }
    }
}
