using System;
using Infragistics.Win;

namespace JalvaTec.Connector.Settings.Controls.Document
{
    /// <summary>
    /// The "Select" check boxes of the four document grids keep the count of chosen rows, as the check-all and
    /// uncheck-all buttons do, and the extraction buttons follow it.
    /// </summary>
    public partial class ExtractDocumentControl
    {
        private static int Step(object editor)
        {
            return Convert.ToBoolean(((EmbeddableEditorBase)editor).Value) ? 1 : -1;
        }

        private void InvalidCheckEditor_ValueChanged(object sender, EventArgs e)
        {
            _invalidSelected = Math.Max(0, _invalidSelected + Step(sender));
            VerifyEnableButtons();
        }

        private void ProcessedCheckEditor_ValueChanged(object sender, EventArgs e)
        {
            _processedSelected = Math.Max(0, _processedSelected + Step(sender));
            VerifyEnableButtons();
        }

        private void EntryCheckEditor_ValueChanged(object sender, EventArgs e)
        {
            _entrySelected = Math.Max(0, _entrySelected + Step(sender));
            VerifyEnableButtons();
        }

        private void InvalidEntryCheckEditor_ValueChanged(object sender, EventArgs e)
        {
            _invalidEntrySelected = Math.Max(0, _invalidEntrySelected + Step(sender));
            VerifyEnableButtons();
        }
    }
}
