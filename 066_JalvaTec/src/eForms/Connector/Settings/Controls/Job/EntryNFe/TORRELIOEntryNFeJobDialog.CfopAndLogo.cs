/*
 * Handles the CNPJ-block, logo, CFOP-combination and landscape dynamic-field parts of the job
 * dialog. Each handler opens a picker or edit dialog, writes the chosen value into a form control
 * and into _job or _cfopCombinations, sets _confirmFormClosing when something changed, and most
 * then call DoOperation. CFOP combinations are kept as CFOP/finality-code pairs in
 * _cfopCombinations. ReloadCFOPGrid rebuilds the grid from that list after each add or remove, so
 * the list, not the grid, holds the data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using log4net;
using JalvaTec.Connector.Settings.Controls.General;
using JalvaTec.Connector.Settings.Controls.Logos;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.Services.Business.TorrelioJob;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public partial class TORRELIOEntryNFeJobDialog : Form
    {
        private void EditBlockCNPJ()
        {
            // An empty or null selection goes to the warning branch, and DoOperation still runs
            // after either branch.
            string selectedCNPJ = _cnpjBlockedControl.SelectedCnpj();

            if (!string.IsNullOrEmpty(selectedCNPJ))
            {
                // The dialog gets every CNPJ already in the control and is preset with the
                // selected one. On OK, UpdateCnpj replaces selectedCNPJ with the edited value.
                CnpjDialog cnpjDialog = new CnpjDialog(_cnpjBlockedControl.GetAllCnpj());
                cnpjDialog.Cnpj = selectedCNPJ;
                if (cnpjDialog.ShowDialog(this) == DialogResult.OK)
                {
                    _confirmFormClosing = true;
                    _cnpjBlockedControl.UpdateCnpj(cnpjDialog.Cnpj, selectedCNPJ);
                }
            }
            else JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a edição", MessageEnum.Warning);

            DoOperation();
           
        }

        private void btnSelectLogo_Click(object sender, EventArgs e)
        {
            LogoSelectDialog logoSelect = new LogoSelectDialog();
            // Cancelling leaves the text box and _job.Logo unchanged and skips DoOperation.
            if (logoSelect.ShowDialog() == DialogResult.OK)
            {
                // The text box shows only the logo's name, while _job keeps the whole logo object.
                txtLogoName.Text = logoSelect.Logo.Name;
                _job.Logo = logoSelect.Logo;
                _confirmFormClosing = true;
                DoOperation();
            }
        }

        private void btnClearLogo_Click(object sender, EventArgs e)
        {
            // Clearing always sets _confirmFormClosing, even when no logo was set before.
            txtLogoName.Text = string.Empty;
            _job.Logo = null;
            _confirmFormClosing = true;
            DoOperation();
        }

        /// <summary>
        /// Returns true when either CNPJ control has its _setting flag set, and _cnpjControl is
        /// checked first.
        /// </summary>
        private bool VerifyCnpjCheckBoxChanged()
        {
            if (_cnpjControl._setting)
                return _cnpjControl._setting;

            return _cnpjBlockedControl._setting && _cnpjBlockedControl._setting;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // This handler only ever sets _confirmFormClosing to true and never resets it.
            if(VerifyCnpjCheckBoxChanged())
                _confirmFormClosing = true;
        }

        #region Tratamento de CFOPs

        private void btnAddCFOP_Click(object sender, EventArgs e)
        {
            // The dialog receives the current combinations. On OK the new CFOP/finality pair is
            // appended and the grid is reloaded, and DoOperation runs even after a cancel.
            CFOPFinalityDialog dialog = new CFOPFinalityDialog(_cfopCombinations);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                _cfopCombinations.Add(new KeyValuePair<string, string>(dialog.CFOP, dialog.Finality));
                _confirmFormClosing = true;
                ReloadCFOPGrid();
            }
            DoOperation();
        }

        private void btnRemoveCFOP_Click(object sender, EventArgs e)
        {
            // Only the first selected row is removed, even when several are selected.
            ArrayList list = JalvaTec.Connector.Settings.Util.Utility.RowsSelecteds(cfopGrid);
            if (list.Count == 0)
            {
                JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("Nenhuma combinação de CFOP selecionada. Selecionar uma combinação antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }
            else if (JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("Deseja remover a combinação selecionada?", MessageEnum.Question) == DialogResult.Yes)
            {
                UltraGridRow toRemove = (UltraGridRow)list[0];
                string cfop = toRemove.Cells["CFOP"].Value.ToString();
                string finalidade = toRemove.Cells["FinalityCode"].Value.ToString();
                // The pair is matched on both the CFOP cell and the raw finality code column, not
                // the display label. For example, CFOP "5102" with code "1" matches the pair
                // ("5102", "1").
                KeyValuePair<string, string> value = _cfopCombinations.FirstOrDefault(x => x.Key == cfop && x.Value == finalidade);
                _cfopCombinations.Remove(value);
                // Removing a combination sets UpdateDocumentsForNegativeManifestation on the job,
                // which adding one does not.
                _job.UpdateDocumentsForNegativeManifestation = true;
                _confirmFormClosing = true;
                ReloadCFOPGrid();
                DoOperation();
            }
        }

        private void ReloadCFOPGrid()
        {
            // The table is cleared first so repeated reloads do not duplicate rows.
            dsCFOP.Tables[0].Rows.Clear();
            // Rows are sorted by CFOP and then by finality code, both compared as strings. Each
            // row holds the CFOP, the display label and the raw code, in that order.
            foreach (KeyValuePair<string, string> cfop in _cfopCombinations.OrderBy(x => x.Key).ThenBy(x => x.Value))
                dsCFOP.Tables[0].Rows.Add(new object[] { cfop.Key, GetFinalityLabel(cfop.Value), cfop.Value });
        }

        private string GetFinalityLabel(string value)
        {
            // Codes "1" to "4" map to their labels, and any other value, including null, gives an
            // empty label.
            switch (value)
            {
                case "1":
                    return "1 - NF-e Normal";
                case "2":
                    return "2 - NF-e Complementar";
                case "3":
                    return "3 – NF-e de Ajuste";
                case "4":
                    return "4 - Devolução/Retorno";
                default:
                    return "";
            }
        }

        #endregion

        private void cbDoNotGenerateNegativeManifestationForRefundDocument_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling this box marks documents for the negative-manifestation update before the
            // shared change handling in ValueChangedControl runs.
            _job.UpdateDocumentsForNegativeManifestation = true;
            ValueChangedControl(sender, e);
        }

        private void chxBlockDocumentsDuplicate_CheckedChanged(object sender, EventArgs e)
        {
            DoOperation();
        }

        private void btnFindDefinitionLandscape_Click(object sender, EventArgs e)
        {
            DynamicFieldDefinitionSelectionDialog dialog = new DynamicFieldDefinitionSelectionDialog();
            // On OK the job keeps both the selected definition and its ID, and DoOperation runs
            // whether or not one was chosen.
            if(dialog.ShowDialog() == DialogResult.OK)
            {
                DynamicFields selectedDef = dialog.DynamicFieldDefinition;
                txtDynDefinitionLandscape.Text = selectedDef.Name;
                _job.DynamicFieldLandscape = selectedDef;
                _job.DynamicFieldLandscapeId = selectedDef.ID;
            }
            DoOperation();
        }

        private void btnClearDefinitionLandscape_Click(object sender, EventArgs e)
        {
            txtDynDefinitionLandscape.Text = string.Empty;
            _job.DynamicFieldLandscape = null;
            // Zero is stored as the ID when no definition is set.
            _job.DynamicFieldLandscapeId = 0;
            DoOperation();
        }

        #region componentes

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit dispose, and then the base Form releases
            // its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }

}
