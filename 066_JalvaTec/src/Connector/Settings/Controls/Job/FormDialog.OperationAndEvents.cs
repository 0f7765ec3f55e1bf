/*
 * Keeps the job formulary object _form in step with the dialog's controls and checks it before it
 * can be saved. A control change goes through ValueChangedControl, which marks the dialog dirty
 * and, in a central setup, sets the portrait or landscape layout before calling DoOperation; the
 * picker buttons update _form themselves and then call DoOperation. DoOperation copies text,
 * checkbox and numeric values into _form, enables or disables controls by the DANFE,
 * runtime-choice and job-type rules, and runs Validation to decide whether Save is enabled. While
 * _setting is true, both DoOperation and ValueChangedControl return at once, so neither _form nor
 * the dirty flag changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Controls.Printer;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using inPactum.WindowsForms.Controls.DataGrid;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class FormDialog : Form
    {
        #region Private Methods

        /// <summary>
        /// Runs after nearly every edit. The checkbox rules come before the copy into _form, so
        /// values they force, such as the cleared verso fields, are what _form receives.
        /// </summary>
        private void DoOperation()
        {
            if (_setting) return;

            // DANFE forces the COLD insert on and locks it, and rules out runtime choice.
            if (chkDanfe.Checked)
            {
                chkCold.Checked = true;
                chkCold.Enabled = false;

                chkRuntimeChoiced.Checked = false;
                chkRuntimeChoiced.Enabled = false;
            }
            else
            {
                chkCold.Enabled = true;
                chkRuntimeChoiced.Enabled = true;

                // Unchecking DANFE empties the verso fields, so the copy below sets both verso
                // paths on _form to empty and their item counts fall back to -1.
                txtPathVerso.Text ="";
                txtContingencyPathVerso.Text = "";
                txtNItemsVerso.Text = "";
                txtContingencyNItemsVerso.Text = "";
            }
            // The contingency group is usable only for an enabled, checked DANFE; a DANFE box that
            // runtime choice disabled also locks the group.
            groupContingencyForm.Enabled = chkDanfe.Enabled && chkDanfe.Checked;

            _form.Path = txtPath.Text;
            _form.PathLandscape = txtPathLandscape.Text;
            _form.PathVerso = txtPathVerso.Text;
            _form.PathContingency = txtContingencyPath.Text;
            _form.PathContingencyLandscape = txtContingencyPathLandscape.Text;
            _form.PathContingencyVerso = txtContingencyPathVerso.Text;
            _form.PathWithoutDeliveryOrWithdraw = txtPathWithoutDeliveryOrWithdraw.Text;
            _form.PathWithoutDeliveryOrWithdrawLandscape = txtPathWithoutDeliveryOrWithdrawLandscape.Text;
            _form.InitialTag = txtInitialTag.Text;
            _form.FinalTag = txtFinalTag.Text;
            _form.RawData = txtRawData.Text;
            _form.RawDataContingency = txtRawDataContingency.Text;
            
            // _formularyType is set only by ValueChangedControl in a central setup (1 portrait, 2
            // landscape, 0 both).
            _form.FormularyType = _formularyType;

            _form.IsDanfe = chkDanfe.Checked;
            _form.NotPrint = chkNotPrint.Checked;
            _form.InsertInCold = chkCold.Checked;
            _form.RuntimeChoiced = chkRuntimeChoiced.Checked;
            _form.RemoveBlankSpaces = chkRemoveSpacesEmpty.Checked;
            _form.PjlHeaderData = (string)txtPJLHeader.Value;
            _form.PjlFooterData = (string)txtPJLFooter.Value;
            

            // The COLD connection is only changed while its combo is enabled; otherwise _form
            // keeps whatever connection it had.
            if (cmbColdConnection.Enabled)
            {
                // An empty selection clears the connection; otherwise the value is converted to a
                // short code and looked up through serviceOutputConnection.
                if (!string.IsNullOrEmpty(Convert.ToString(cmbColdConnection.Value)))
                {
                    var valor = Convert.ToInt16(cmbColdConnection.Value);
                    _form.ColdConnection = (OutputConnectionVO)serviceOutputConnection.FindColdByCode(valor);
                }
                else
                {
                    _form.ColdConnection = null;
                }
            }

            // Runtime choice and DANFE exclude each other: checking runtime choice unchecks and
            // locks DANFE, and for NFe jobs unchecking it frees DANFE again. These changes take
            // effect on the checkboxes after the values above were copied into _form.
            if (chkRuntimeChoiced.Checked)
            {
                chkDanfe.Enabled = false;
                chkDanfe.Checked = false;
            }
            else if (_form.TorrelioJob is TorrelioNfeJobVO)
                chkDanfe.Enabled = true;


            // Verso controls apply only to NFe jobs with DANFE; the contingency verso ones also
            // need a contingency path, so an empty or whitespace txtContingencyPath keeps them
            // disabled.
            if (_form.TorrelioJob is TorrelioNfeJobVO)
            {
                txtNItemsVerso.Enabled = chkDanfe.Enabled && chkDanfe.Checked;
                txtPathVerso.Enabled = chkDanfe.Enabled && chkDanfe.Checked;
                btnCleanPathVerso.Enabled = chkDanfe.Enabled && chkDanfe.Checked;
                btnPathVerso.Enabled = chkDanfe.Enabled && chkDanfe.Checked;

                txtContingencyNItemsVerso.Enabled = chkDanfe.Enabled && chkDanfe.Checked;
                txtContingencyPathVerso.Enabled = chkDanfe.Enabled && chkDanfe.Checked && !string.IsNullOrWhiteSpace(txtContingencyPath.Text);
                btnFindContingencyPathVerso.Enabled = chkDanfe.Enabled && chkDanfe.Checked && !string.IsNullOrWhiteSpace(txtContingencyPath.Text);
                btnCleanContPathVerso.Enabled = chkDanfe.Enabled && chkDanfe.Checked && !string.IsNullOrWhiteSpace(txtContingencyPath.Text);
                txtContingencyNItemsVerso.Enabled = chkDanfe.Enabled && chkDanfe.Checked && !string.IsNullOrWhiteSpace(txtContingencyPath.Text);
            }

            // Each count is parsed from the control's text; text that Convert.ToInt32 cannot
            // parse, such as "" or "abc", throws and the catch stores a default instead of
            // failing.
            try
            {
                _form.Norder = Convert.ToInt32(txtNOrder.Text);
            }
            catch
            {
                _form.Norder = 1;
            }

            try
            {
                _form.NumberItems = Convert.ToInt32(txtNItems.Text);
            }
            catch
            {
                _form.NumberItems = 1;
            }

            try
            {
                _form.NumberItemsLandscape = Convert.ToInt32(txtNItemsLandscape.Text);
            }
            catch
            {
                _form.NumberItemsLandscape = 1;
            }

            try
            {
                _form.NumberItemsContingency = Convert.ToInt32(txtNItemsContingency.Text);
            }
            catch
            {
                // Contingency and verso counts default to -1 rather than 1, e.g. an empty
                // txtNItemsContingency gives NumberItemsContingency = -1.
                _form.NumberItemsContingency = -1;
            }

            try
            {
                _form.NumberItemsContingencyLandscape = Convert.ToInt32(txtNItemsContingencyLandscape.Text);
            }
            catch
            {
                _form.NumberItemsContingencyLandscape = -1;
            }

            try
            {
                _form.TotalPrint = Convert.ToInt32(txtNPrint.Text);
            }
            catch
            {
                _form.TotalPrint = 1;
            }

            try
            {
                _form.TotalPrintLandscape = Convert.ToInt32(txtNPrintLandscape.Text);
            }
            catch
            {
                _form.TotalPrintLandscape = 1;
            }
            try
            {
                _form.NumberItemsWithoutDeliveryOrWithdraw = Convert.ToInt32(txtItensWithoutDeliveryOrWithdraw.Text);
            }
            catch
            {
                _form.NumberItemsWithoutDeliveryOrWithdraw = 1;
            }
            try
            {
                _form.NumberItemsWithoutDeliveryOrWithdrawLandscape = Convert.ToInt32(txtItensWithoutDeliveryOrWithdrawLandscape.Text);
            }
            catch
            {
                _form.NumberItemsWithoutDeliveryOrWithdrawLandscape = 1;
            }

            try
            {
                _form.NumberItemsVerso = Convert.ToInt32(txtNItemsVerso.Text);
            }
            catch
            {
                _form.NumberItemsVerso = -1;
            }

            try
            {
                _form.NumberItemsContingencyVerso = Convert.ToInt32(txtContingencyNItemsVerso.Text);
            }
            catch
            {
                _form.NumberItemsContingencyVerso = -1;
            }

            // Validation runs on every change and also posts its result to the main status
            // message, so the user sees either the ready notice or the current error.
            btnSave.Enabled = Validation();

            // Item-count fields are editable only for NFe or filter jobs with DANFE checked; the
            // fields without delivery or withdraw also need the central setup and an NFe job.
            txtNItems.Enabled = (_form.TorrelioJob is TorrelioNfeJobVO || _form.TorrelioJob is TorrelioFilterJobVO) && chkDanfe.Checked;
            txtNItemsLandscape.Enabled = (_form.TorrelioJob is TorrelioNfeJobVO || _form.TorrelioJob is TorrelioFilterJobVO) && chkDanfe.Checked;
            txtItensWithoutDeliveryOrWithdraw.Enabled = GeneralSettings.Instance.CentralConfig.IsCentralAmbient && _form.TorrelioJob is TorrelioNfeJobVO && chkDanfe.Checked;
            txtItensWithoutDeliveryOrWithdrawLandscape.Enabled = GeneralSettings.Instance.CentralConfig.IsCentralAmbient && _form.TorrelioJob is TorrelioNfeJobVO && chkDanfe.Checked;
            txtNItemsVerso.Enabled = _form.TorrelioJob is TorrelioNfeJobVO && chkDanfe.Checked;

            // A DANFE formulary takes no mapper and cannot be marked as not printed.
            btnFindMapper.Enabled = !chkDanfe.Checked;
            chkNotPrint.Enabled = !chkDanfe.Checked;

            // In landscape mode the dialog shows one tab, so its values are copied into the
            // landscape properties, replacing the ones just read from the landscape controls; e.g.
            // txtNItems = 3 gives NumberItemsLandscape = 3.
            if (rbLandscape.Checked)
            {
                _form.PathLandscape = txtPath.Text;
                _form.PathContingencyLandscape = txtContingencyPath.Text;
                _form.NumberItemsLandscape = _form.NumberItems;
                _form.NumberItemsContingencyLandscape = _form.NumberItemsContingency;
                _form.TotalPrintLandscape = _form.TotalPrint;
                _form.PathWithoutDeliveryOrWithdrawLandscape = txtPathWithoutDeliveryOrWithdraw.Text;
                _form.NumberItemsWithoutDeliveryOrWithdrawLandscape = _form.NumberItemsWithoutDeliveryOrWithdraw;
            }
        }

        /// <summary>
        /// Returns true only when every check passes; any BusinessException, including one from
        /// FillAutomaticFields or service.CheckForm, is shown as an error and turned into false.
        /// </summary>
        private bool Validation()
        {
            try
            {
                FillAutomaticFields();

                // The order check is skipped for forms jobs. Each top-level formulary and each of
                // its children is compared with _form.
                if (Formularies != null && !_isFormsJob)
                {
                    foreach (FormularyVO f in Formularies)
                    {
                        // Another formulary counts if its Id differs, or if both it and _form
                        // still carry the InitField.iNumberOpt id, _form has a nonzero
                        // OldHashCode, and the hash codes differ; a formulary whose hash equals
                        // OldHashCode is skipped as _form itself.
                        if (f.Id != _form.Id || (f.Id == InitField.iNumberOpt && _form.Id == InitField.iNumberOpt && _form.OldHashCode != 0 &&
                            f.GetHashCode() != _form.OldHashCode))
                        {
                            // Two formularies of the same job may not share the same Norder; the
                            // first clash found stops validation.
                            if (f.Norder == _form.Norder)
                            {
                                throw new BusinessException("Já há um formulário cadastrado com esta ordem neste Job");
                            }
                        }
                        foreach (FormularyVO fs in f.Formularies)
                        {
                            if (fs.Id != _form.Id || (fs.Id == InitField.iNumberOpt && _form.Id == InitField.iNumberOpt && _form.OldHashCode != 0 &&
                                fs.GetHashCode() != _form.OldHashCode))
                            {
                                if (fs.Norder == _form.Norder)
                                {
                                    throw new BusinessException("Já há um formulário cadastrado com esta ordem neste Job");
                                }
                            }
                        }
                    }

                }

                // Runs only after the local checks pass, so its own rules see the rebuilt
                // automatic fields and a unique order.
                service.CheckForm(_form);

                ConnectorMain.Instance.ShowMessage("O formulário já pode ser adicionado", MessageEnum.Information);
                return true;
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                return false;
            }
        }

        /// <summary>
        /// Rebuilds _form.AutomaticFields from the grid table each time. A row with an empty name
        /// or value throws partway through, leaving only the rows before it in the list; e.g. rows
        /// (a,1),(b,empty) leave just a.
        /// </summary>
        private void FillAutomaticFields()
        {
            _form.AutomaticFields.Clear();

            foreach (DataRow dr in tbAutomaticFields.Rows)
            {
                // A fresh row added by btnAddAutomaticFields_Click holds DBNull, which
                // Convert.ToString turns into an empty string, so an unfilled row fails
                // validation.
                var column = System.Convert.ToString(dr["name"]);
                var value = System.Convert.ToString(dr["value"]);

                if (!string.IsNullOrEmpty(column) && !string.IsNullOrEmpty(value))
                {
                    _form.AutomaticFields.Add(new AutomaticField(column, value));
                }
                else
                {
                    throw new BusinessException("Todos os campos automáticos adicionados devem possuir 'Nome' e 'Valor'");
                }
            }
        }

        /// <summary>
        /// Shared change handler: sets the dirty flag used when closing, applies the orientation
        /// layout in a central setup, then refreshes through DoOperation.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (_setting) return;

            if (sender is UltraNumericEditor)
            {
                // Numeric editors mark the dialog dirty only when their value differs from the
                // default listed per case (order 1, items 0, prints 0, contingency prints 2);
                // returning to the default does not clear an earlier flag.
                switch (((UltraNumericEditor)sender).Name)
                {
                    case "txtNOrder":
                        if (((UltraNumericEditor)sender).Value.ToString() != "1")
                            _confirmFormClosing = true;
                        break;
                    case "txtNItems":
                        if (((UltraNumericEditor)sender).Value.ToString() != "0")
                            _confirmFormClosing = true;
                        break;
                    case "txtNPrint":
                        if (((UltraNumericEditor)sender).Value.ToString() != "0")
                            _confirmFormClosing = true;
                        break;
                    case "txtNPrintContingency":
                        if (((UltraNumericEditor)sender).Value.ToString() != "2")
                            _confirmFormClosing = true;
                        break;

                }

            }
            else
            {
                // Any change from another kind of control always counts as an edit.
                _confirmFormClosing = true;
            }

            // Only the central setup offers the orientation choice; portrait (1) and landscape (2)
            // hide the landscape tab and reset its controls, and neither choice (0) shows it
            // again.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                if (rbPortrait.Checked)
                {
                    // Retrato
                    tForms.TabPages.Remove(formularyLandscape);
                    formulary.Text = "Formulário Retrato";
                    _formularyType = 1;
                    txtPathLandscape.Text = "";
                    txtNItemsLandscape.Value = 0;
                    txtNPrintLandscape.Value = 0;
                    txtContingencyPathLandscape.Text = "";
                    txtNItemsContingencyLandscape.Value = 0;
                    txtPathWithoutDeliveryOrWithdrawLandscape.Text = "";
                    txtItensWithoutDeliveryOrWithdrawLandscape.Value = 0;
                }
                else if (rbLandscape.Checked)
                {
                    // Paisagem
                    tForms.TabPages.Remove(formularyLandscape);
                    formulary.Text = "Formulário Paisagem";
                    _formularyType = 2;
                    txtPathLandscape.Text = "";
                    txtNItemsLandscape.Value = 0;
                    txtNPrintLandscape.Value = 0;
                    txtContingencyPathLandscape.Text = "";
                    txtNItemsContingencyLandscape.Value = 0;
                    txtPathWithoutDeliveryOrWithdrawLandscape.Text = "";
                    txtItensWithoutDeliveryOrWithdrawLandscape.Value = 0;

                }
                else
                {
                    // The Contains check keeps the landscape tab from being added twice when this
                    // runs repeatedly.
                    if (!tForms.TabPages.Contains(formularyLandscape))
                        tForms.TabPages.Add(formularyLandscape);
                    formulary.Text = "Formulário Retrato";
                    _formularyType = 0;
                }
            }
            DoOperation();
        }

        /// <summary>
        /// An unsaved, edited dialog hands the closing event to Utility.ConfirmFormClosing and
        /// returns without clearing the status message; an accepted or untouched dialog clears it.
        /// </summary>
        private void FormDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
                return;
            }

            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
        }


        #endregion

        #region Event Methods

        /// <summary>
        /// Lets the user pick a parent formulary and moves _form from its old parent's child list
        /// to the new one's.
        /// </summary>
        private void btnFindParent_Click(object sender, EventArgs e)
        {
            List<FormularyVO> itens = new List<FormularyVO>();

            // Candidates are offered only when _form has no children of its own: top-level
            // formularies with a different path, excluding the one whose hash matches OldHashCode.
            // Otherwise the selection dialog opens with an empty list.
            if (_form.Formularies.Count == 0)
            {
                foreach (FormularyVO f in _formularies)
                {
                    if (f.ParentFormulary == null && f.Path != _form.Path && f.GetHashCode() != _form.OldHashCode)
                    {
                        itens.Add(f);
                    }
                }
            }

            FormSelectionDialog dialog = new FormSelectionDialog(itens);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Reparenting only when the choice changed keeps _form from being added twice to
                // the same parent's list.
                if(_form.ParentFormulary != dialog.Form)
                {
                    if (_form.ParentFormulary != null)
                        _form.ParentFormulary.Formularies.Remove(_form);
                    _form.ParentFormulary = (FormularyDefault)dialog.Form;
                    txtParentPath.Text = _form.ParentFormulary.Path;
                    _form.ParentFormulary.Formularies.Add(_form);
                }

                // The print total follows the parent's, even when the same parent is chosen again.
                txtNPrint.Value = _form.ParentFormulary.TotalPrint;
            }

            DoOperation();
        }

        /// <summary>
        /// Picks the main formulary file and refreshes with it as the path.
        /// </summary>
        private void ultraButton1_Click(object sender, EventArgs e)
        {
            if (formFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                _form.Path = formFileDialog.FileName;
                txtPath.Text = _form.Path;

                DoOperation();
            }
        }

        private void btnFindMapper_Click(object sender, EventArgs e)
        {
            MapperSelectionDialog dialog = new MapperSelectionDialog();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                _form.Mapper = dialog.Mapper;
                txtMapper.Text = _form.Mapper.name;

                DoOperation();
            }
        }

        private void btnFindPrinter_Click(object sender, EventArgs e)
        {
            PrinterSelectionDialog dialog = new PrinterSelectionDialog();

            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // Accepting the dialog without a printer keeps the current one; the text box then
                // shows its name or empty when there is none.
                if (dialog.Printer != null)
                {
                    _form.Printer = new FormularyPrinter(dialog.Printer.id, dialog.Printer.name);
                }

                txtPrinter.Text = _form.Printer?.Name;
                DoOperation();
            }
        }

        private void btnFindPrinterContingencia_Click(object sender, EventArgs e)
        {
            PrinterSelectionDialog dialog = new PrinterSelectionDialog();

            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                if (dialog.Printer != null)
                {
                    _form.PrinterContingency = new FormularyPrinter(dialog.Printer.id, dialog.Printer.name);
                }

                txtPrinterContingency.Text = _form.PrinterContingency?.Name;
                DoOperation();
            }
        }

        /// <summary>
        /// The dirty flag is cleared before validating, so a valid form closes as OK without the
        /// close prompt; an invalid one gets DialogResult.None, which keeps the dialog open with
        /// the error shown.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            _confirmFormClosing = false;
            ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
            DialogResult = Validation() ? DialogResult.OK : DialogResult.None;
        }

        private void btnAddAutomaticFields_Click(object sender, EventArgs e)
        {
            // Adds an empty name/value row, which must be filled before Validation passes.
            tbAutomaticFields.Rows.Add(new object[2]);
        }

        /// <summary>
        /// Removes the first grid row that is selected or holds the active cell; with no rows it
        /// does nothing, and with rows but none chosen it shows an error.
        /// </summary>
        private void btnRemoveAutomaticFields_Click(object sender, EventArgs e)
        {
            if (tbAutomaticFields.Rows.Count > 0)
            {
                // Moving focus to the toolbar takes it off the grid before the selection is read.
                toolStrip1.Focus();

                int i = -1;
                bool foundActiveCell = false;

                foreach (UltraGridRow row in automaticFieldsGrid.Rows)
                {
                    if (row.Selected)
                    {
                        i = row.Index;
                        break;
                    }

                    foreach (UltraGridCell cell in row.Cells)
                    {
                        if (cell.Activated)
                        {
                            i = row.Index;
                            foundActiveCell = true;
                            break;
                        }
                    }

                    if (foundActiveCell)
                        break;
                }

                // The grid row index is used as the table row index, so this depends on the grid
                // listing tbAutomaticFields rows in table order.
                if (i > -1)
                {
                    tbAutomaticFields.Rows.RemoveAt(i);
                    return;
                }


                Utility.ShowError("Não há linha selecionada para remoção");
            }
        }

        /// <summary>
        /// Rejects a name (column 0) that already exists in any table row, using case-sensitive
        /// string.Equals, so "Code" and "code" may both exist.
        /// </summary>
        private void automaticFieldsGrid_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (e.Cell.Column.Index == 0)
            {
                var name = e.Cell.Text;

                foreach (DataRow row in tbAutomaticFields.Rows)
                {
                    // A match cancels the edit and stops; every non-matching row clears the status
                    // message, so the last message left is empty when no duplicate is found.
                    if (name.Equals(Convert.ToString(row["name"].ToString())))
                    {
                        ConnectorMain.Instance.ShowMessage("Já existe um campo com este nome.", MessageEnum.Error);
                        e.Cancel = true;
                        return;
                    }
                    else
                        ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
                }
            }
        }

        #endregion
    }
}
