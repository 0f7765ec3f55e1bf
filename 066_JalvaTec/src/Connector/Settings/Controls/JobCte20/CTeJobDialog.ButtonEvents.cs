/*
 * Event handlers for the CT-e job dialog. They edit and remove entries in the job's formulary
 * tree, pick the DLL, integration, printers, e-mail settings, field collections and SVC
 * connection, maintain the automatic-field and additional-data grids, save the job and build the
 * remote print package. Nearly every handler ends with DoOperation, and most handlers that change
 * user data set _confirmFormClosing; the ValueChanged handlers skip that while _setting is true.
 * Removing a stored form only queues it in _formsToRemove, and btnSave_Click sends the queue to
 * _serviceFormulary after the job is accepted. FillAutomaticFields and FillDadosAdic copy the grid
 * tables into _job and throw BusinessException on incomplete rows.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Connector.Settings.Controls.Job;
using JalvaTec.Connector.Settings.Controls.Printer;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Email;
using System.Collections.Generic;
using JalvaTec.Connector.Settings.Controls.General;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.General;
using JalvaTec.Services.Business.Certificate;
using JalvaTec.Services.Business.Integration;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Connector.Settings.Controls.EEIntegration;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.VO.Warning;
using JalvaTec.eForms.Connector.Settings.Controls.EEStatus;
using System.Security.Cryptography.X509Certificates;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Category;
using JalvaTec.eForms.VO.Job;
using System.Linq;
using JalvaTec.Connector.Settings.Controls.CTeFormulary;
using JalvaTec.eForms.Connector.Settings.Controls.General;
using JalvaTec.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.Notification;
using JalvaTec.License.SupportComponent;
using JalvaTec.eForms.Connector.Settings.Controls.Job;

namespace JalvaTec.Connector.Settings.Controls.JobCte20
{
    public partial class CTeJobDialog : Form
    {
        #region Form Methods

        /// <summary>
        /// Double-clicking a row in the forms grid opens the same editor as the edit action.
        /// </summary>
        private void AddDoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            EditForm();
        }

        /// <summary>
        /// Opens FormDialog for the selected form. On OK it fixes parent and child links, writes
        /// the edited form back at the selected index and refreshes the control. With no selection
        /// it only warns. DoOperation runs in every case.
        /// </summary>
        private void EditForm()
        {
            if (_formControl.SelectedForm() != null)
            {
                // The dialog is built with the current job and connection type before its
                // properties are set.
                FormDialog frmEdit = new FormDialog(_job, _typeConnection);

                // The dialog gets the result of CloneDefault on the selected form, not the
                // selected object itself. The selected entry changes only through UpdateForm,
                // after OK.
                frmEdit.Form = (FormularyVO)((FormularyDefault)_formControl.SelectedForm()).CloneDefault();

                // The dialog also receives the control's full formulary list, alongside the form
                // being edited.
                frmEdit.Formularies = _formControl.Formularies;

                if (frmEdit.ShowDialog(this) == DialogResult.OK)
                {
                    // Accepting the editor counts as a change, even if no value was altered.
                    _confirmFormClosing = true;

                    JalvaTec.eForms.VO.Formulary.FormularyVO form = frmEdit.Form;

                    // The previously selected form had a parent, and the edited form now names a
                    // different one. The old instance is taken out of its former parent's children
                    // so it is not listed under both parents.
                    if (((FormularyDefault)_formControl.SelectedForm()).ParentFormulary != null && ((FormularyDefault)form).ParentFormulary != ((FormularyDefault)_formControl.SelectedForm()).ParentFormulary)
                    {
                        ((FormularyDefault)_formControl.SelectedForm()).ParentFormulary.Formularies.Remove((FormularyDefault)_formControl.SelectedForm());
                    }

                    // Each child of the edited form is pointed back at the edited object that is
                    // about to be stored, rather than the instance that was selected.
                    foreach (var child in ((FormularyDefault)form).Formularies)
                    {
                        ((FormularyDefault)child).ParentFormulary = (FormularyDefault)form;
                    }

                    // The edited form replaces the entry at the currently selected index.
                    // RefreshAll runs only after that, so the index is read before the grid is
                    // rebuilt.
                    _formControl.UpdateForm(form, _formControl.SelectedIndex());

                    _formControl.RefreshAll();
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a edição", MessageEnum.Warning);
            }

            DoOperation();
        }

        /// <summary>
        /// Asks for confirmation, then removes the selected form from the grid and from the job
        /// tree. A form that already has a stored record is only queued for deletion at save time.
        /// Without a selection it warns instead.
        /// </summary>
        private void btnRemoveForm_Click(object sender, EventArgs e)
        {
            FormularyVO form = _formControl.SelectedForm();

            if (form != null)
            {
                if (Utility.ShowMessageBox("Deseja remover este item da lista de formulários deste Job?", MessageEnum.Question) == DialogResult.Yes)
                {
                    // Only forms with a positive Id are queued for the service call on save. Forms
                    // with Id zero or below exist only in memory and are just dropped from the
                    // lists.
                    if (((FormularyDefault)form).Id > 0)
                    {
                        _formsToRemove.Add((FormularyDefault)form);
                    }

                    // The form leaves the control's list first; RemoveFromJob then detaches it
                    // from the job's own hierarchy.
                    RemoveSelectedForm();

                    this.RemoveFromJob(form);

                    _confirmFormClosing = true;
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a remoção", MessageEnum.Warning);
            }

            DoOperation();
        }

        /// <summary>
        /// Detaches a form from the job tree. A child form is removed from its parent's list. A
        /// root form's children are promoted to root level with a null parent before the root
        /// itself is removed. For example, root A with children B and C leaves B and C appended to
        /// _job.Formulary and A gone.
        /// </summary>
        private void RemoveFromJob(eForms.VO.Formulary.FormularyVO form)
        {
            if (((FormularyDefault)form).ParentFormulary != null)
            {
                ((FormularyDefault)form).ParentFormulary.Formularies.Remove((FormularyDefault)form);
            }
            else
            {
                // Transfers all children to root level
                if (((FormularyDefault)form).Formularies.Count > 0)
                {
                    // The loop reads the removed form's child list while appending to
                    // _job.Formulary, which is a different collection, so the enumeration is not
                    // disturbed.
                    foreach (FormularyVO childForm in ((FormularyDefault)form).Formularies)
                    {
                        ((FormularyDefault)childForm).ParentFormulary = null;
                        _job.Formulary.Add(childForm);
                    }
                }

                // The root is removed only after its children have been moved, so the children are
                // never left out of the job.
                _job.Formulary.Remove(form);
            }
        }

        #endregion

        #region Operação no campo DLL / Ingração

        /// <summary>
        /// Puts the chosen file path into txtDll. DoOperation runs only when the user confirms a
        /// file; cancelling changes nothing.
        /// </summary>
        private void btnDllFind_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtDll.Text = openFileDialog.FileName;

                DoOperation();
            }
        }

        #endregion Operação no campo DLL / Ingração

        #region Preenche campos automáticos para salvar

        /// <summary>
        /// Rebuilds _job.AutomaticFields from the grid table. The list is cleared first so repeated
        /// saves do not duplicate entries. The first row with an empty name or value throws, and
        /// rows before it stay in the list. For example, rows (a,1) then (b, blank) leave a in the
        /// list and then throw.
        /// </summary>
        private void FillAutomaticFields()
        {
            _job.AutomaticFields.Clear();

            foreach (DataRow item in tbAutomaticFields.Rows)
            {
                // Convert.ToString turns null and DBNull into an empty string. The blank rows
                // added by btnAddAutomaticFields_Click therefore fail the check below until both
                // cells are filled.
                string name = Convert.ToString(item["name"]);
                string value = Convert.ToString(item["value"]);

                if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(value))
                {
                    _job.AutomaticFields.Add(new AutomaticField(name, value));
                }
                else
                {
                    throw new BusinessException("Todos os campos automáticos adicionados devem possuir 'Nome' e 'Valor'");
                }
            }
        }

        /// <summary>
        /// Rebuilds _job.DadosAdicionais in two passes. Every row is checked for a name and a
        /// value, then the list is checked for exact duplicates, and only then is the job filled.
        /// Because the job list is cleared first, a throw in either pass leaves it empty.
        /// </summary>
        private void FillDadosAdic()
        {
            _job.DadosAdicionais.Clear();

            List<KeyValuePair<string, string>> dadosAdic = new List<KeyValuePair<string, string>>();

            foreach (DataRow item in tbDadosAdic.Rows)
            {
                string name = Convert.ToString(item["name"]);
                string value = Convert.ToString(item["value"]);

                if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(value))
                {
                    throw new BusinessException("Todos os dados adicionais adicionados devem possuir 'Nome' e 'Valor'");
                }

                dadosAdic.Add(new KeyValuePair<string, string>(name, value));
            }

            foreach (var item in dadosAdic)
            {
                // Only identical name and value pairs count as repeats. Rows (x,1),(x,1) give a
                // count of 2 and throw; rows (x,1),(x,2) are accepted.
                if (dadosAdic.Count(x => x.Key == item.Key && x.Value == item.Value) > 1)
                {
                    throw new BusinessException("A lista de dados adicionais não pode conter registros com valores repetidos.");
                }
            }

            // Reached only when every row passed both checks, so the job receives the whole list
            // or nothing.
            dadosAdic.ForEach(x => _job.DadosAdicionais.Add(new DadosAdicionaisVO(x.Key, x.Value)));
        }

        #endregion Preenche campos automáticos para salvar

        #region Click padrão

        /// <summary>
        /// Pending removals are written to the service only once the job is accepted, so they stay
        /// in storage while the dialog remains open or is cancelled. The list is then cleared so a
        /// second click does not remove the same forms again.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // A failed Validation sets DialogResult.None, which keeps the modal dialog open
            // instead of closing it.
            DialogResult = Validation() ? DialogResult.OK : DialogResult.None;

            // The hierarchy is rebuilt into _job.Formulary whatever the validation outcome, and
            // before the cold-connection check.
            _formControl.MountHierarquialFormularyStructure(_job.Formulary);

            if (DialogResult == DialogResult.OK)
            {
                // The DialogResult returned by JobContainsColdConnection replaces OK. Queued
                // removals below run only if it is still OK.
                DialogResult = Utility.JobContainsColdConnection(_job.TORRELIOLinkComponent);
            }

            if (DialogResult == DialogResult.OK && _formsToRemove.Count > 0)
            {
                foreach (FormularyVO form in _formsToRemove)
                {
                    // Each queued form is removed through the service, and then UpdateParentId is
                    // called with that form's Id, in this order for every entry.
                    _serviceFormulary.RemoveFormulary(form);

                    _serviceFormulary.UpdateParentId(((FormularyDefault)form).Id);
                }

                _formsToRemove.Clear();
            }
        }

        /// <summary>
        /// Appends an empty two-column row. Until both cells are filled, FillAutomaticFields
        /// rejects it on save.
        /// </summary>
        private void btnAddAutomaticFields_Click(object sender, EventArgs e)
        {
            this.tbAutomaticFields.Rows.Add(new Object[2]);

            _confirmFormClosing = true;

            DoOperation();
        }

        /// <summary>
        /// Removes one row from the automatic-fields table. The grid is scanned in order, and the
        /// first row that is either selected or has an activated cell is taken. An empty table only
        /// runs DoOperation.
        /// </summary>
        private void btnRemoveAutomaticFields_Click(object sender, EventArgs e)
        {
            if (tbAutomaticFields.Rows.Count > 0)
            {
                // Focus moves off the grid to the tool strip before the rows are scanned.
                toolStrip1.Focus();

                int index = -1;

                bool found = false;

                foreach (UltraGridRow item in automaticFieldsGrid.Rows)
                {
                    // A selected row wins at once. Otherwise the inner loop looks for an activated
                    // cell and sets found, so the outer loop can also stop.
                    if (item.Selected == true)
                    {
                        index = item.Index;

                        break;
                    }
                    else
                    {
                        foreach (UltraGridCell cell in item.Cells)
                        {
                            if (cell.Activated == true)
                            {
                                index = item.Index;

                                found = true;

                                break;
                            }
                        }
                    }

                    if (found)
                    {
                        break;
                    }
                }

                // The grid row's Index is used directly as the position in tbAutomaticFields.
                if (index > -1)
                {
                    tbAutomaticFields.Rows.RemoveAt(index);

                    _confirmFormClosing = true;
                }
                else
                {
                    // Rows exist, but none is selected or has an active cell.
                    Utility.ShowError("Não há linha selecionada para remoção");
                }
            }

            DoOperation();
        }

        /// <summary>
        /// Chooses the main CT-e formulary. The selection dialog starts from a new FormularyCTe,
        /// and on OK its SettingsName is shown and the object is stored on the job.
        /// </summary>
        private void ultraButton1_Click(object sender, EventArgs e)
        {
            SelectCTeFormularyDialog frmSelection = new SelectCTeFormularyDialog();

            frmSelection.FormularyCTe = new FormularyCTe();

            if (frmSelection.ShowDialog(this) == DialogResult.OK)
            {
                txtFormularyCTe.Text = frmSelection.FormularyCTe.Config.SettingsName;

                ((TorrelioCteJobVO)_job).FormularyCTe = frmSelection.FormularyCTe;
            }

            DoOperation();
        }

        /// <summary>
        /// Same selection as the main formulary button, but stored as the job's contingency
        /// formulary and shown in its own text box.
        /// </summary>
        private void ultraButton2_Click(object sender, EventArgs e)
        {
            SelectCTeFormularyDialog frmSelection = new SelectCTeFormularyDialog();

            frmSelection.FormularyCTe = new FormularyCTe();

            if (frmSelection.ShowDialog(this) == DialogResult.OK)
            {
                txtContingencyFormularyCTe.Text = frmSelection.FormularyCTe.Config.SettingsName;

                ((TorrelioCteJobVO)_job).ContingencyFormularyCTe = frmSelection.FormularyCTe;
            }

            DoOperation();
        }

        /// <summary>
        /// Stores the chosen printer on the job and shows its name. DoOperation runs only when a
        /// printer was confirmed.
        /// </summary>
        private void btnFindPrinter_Click(object sender, EventArgs e)
        {
            PrinterSelectionDialog printerDialog = new PrinterSelectionDialog();

            if (printerDialog.ShowDialog(this) == DialogResult.OK)
            {
                ((TorrelioCteJobVO)_job).Printer = printerDialog.Printer;

                txtPrinter.Text = ((TorrelioCteJobVO)_job).Printer.name;

                DoOperation();
            }
        }

        /// <summary>
        /// Counterpart of btnFindPrinter_Click for the contingency printer.
        /// </summary>
        private void btnFindPrinterContingencia_Click(object sender, EventArgs e)
        {
            PrinterSelectionDialog printerDialog = new PrinterSelectionDialog();

            if (printerDialog.ShowDialog(this) == DialogResult.OK)
            {
                ((TorrelioCteJobVO)_job).PrinterContingency = printerDialog.Printer;

                txtPrinterContingency.Text = ((TorrelioCteJobVO)_job).PrinterContingency.name;

                DoOperation();
            }
        }

        private void txtETimeOut_ValidationError(object sender, Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
        {
            // Lets the user leave the timeout field even though its content failed validation.
            e.RetainFocus = false;

            DoOperation();
        }

        #endregion Click padrão

        #region Automatic Fields

        /// <summary>
        /// Blocks a name edit in the first column when another table row already has that text. For
        /// each non-matching row scanned before a match, the status message is cleared. A match
        /// shows an error and cancels the edit. An empty table leaves the message unchanged.
        /// </summary>
        private void automaticFieldsGrid_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (e.Cell.Column.Index == 0)
            {
                string editedName = e.Cell.Text;

                foreach (DataRow item in tbAutomaticFields.Rows)
                {
                    // e.Cell.Text is the text being committed, compared with each stored name, so
                    // the comparison is case-sensitive.
                    if (editedName.Equals(Convert.ToString(item["name"].ToString())))
                    {
                        ConnectorMain.Instance.ShowMessage("Já existe um campo com este nome.", MessageEnum.Error);

                        e.Cancel = true;

                        break;
                    }
                    else
                    {
                        ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
                    }
                }
            }

            DoOperation();
        }

        #endregion Automatic Fields

        /// <summary>
        /// Selects the B2B e-mail account. The address is shown in the text box, and only the
        /// account Id is kept on the job.
        /// </summary>
        private void btnFindEmail_Click(object sender, EventArgs e)
        {
            EmailAccountSelectionDialog selection = new EmailAccountSelectionDialog(false);

            if (selection.ShowDialog() == DialogResult.OK)
            {
                var email = selection.EmailAccount;

                txtB2BEmail.Text = email.Email;

                ((TORRELIOEletronicJobVO)((TorrelioCteJobVO)_job)).B2BEmailAccountId = email.Id;
            }

            DoOperation();
        }

        private void btnFindBodySubject_Click(object sender, EventArgs e)
        {
            EmailBodySubjectSelectionDialog selection = new EmailBodySubjectSelectionDialog();

            if (selection.ShowDialog() == DialogResult.OK)
            {
                txtB2BBodySubject.Text = selection.BodySubject.Name;

                ((TorrelioCteJobVO)_job).B2BBodySubjectId = selection.BodySubject.Id;
            }

            DoOperation();
        }

        private void btnFindCancBodySubject_Click(object sender, EventArgs e)
        {
            EmailBodySubjectSelectionDialog selection = new EmailBodySubjectSelectionDialog();

            if (selection.ShowDialog() == DialogResult.OK)
            {
                txtB2BCancBodySubject.Text = selection.BodySubject.Name;

                ((TorrelioCteJobVO)_job).B2BCancBodySubjectId = selection.BodySubject.Id;
            }

            DoOperation();
        }

        /// <summary>
        /// Clearing sets the Id back to InitField.iNumberOpt, the same value the other clear
        /// handlers in this dialog use for the body and subject Ids.
        /// </summary>
        private void btnClearEmail_Click(object sender, EventArgs e)
        {
            txtB2BEmail.Text = String.Empty;

            ((TORRELIOEletronicJobVO)((TorrelioCteJobVO)_job)).B2BEmailAccountId = InitField.iNumberOpt;

            DoOperation();
        }

        /// <summary>
        /// Clears the B2B body and subject. Unlike btnClearEmail_Click, this handler and
        /// btnClearCancBodySubject_Click do not call DoOperation.
        /// </summary>
        private void btnClearBodySubject_Click(object sender, EventArgs e)
        {
            txtB2BBodySubject.Text = String.Empty;

            ((TorrelioCteJobVO)_job).B2BBodySubjectId = InitField.iNumberOpt;
        }

        private void btnClearCancBodySubject_Click(object sender, EventArgs e)
        {
            txtB2BCancBodySubject.Text = String.Empty;

            ((TorrelioCteJobVO)_job).B2BCancBodySubjectId = InitField.iNumberOpt;
        }

        /// <summary>
        /// Selects the CT-e clearable-fields collection. On OK the whole collection object is
        /// stored on the job and its name is displayed.
        /// </summary>
        private void btnFindClearableFields_Click(object sender, EventArgs e)
        {
            ClearableFieldsSelectionDialog selection = new ClearableFieldsSelectionDialog(ClearableFielsTypeEnum.CTe);

            if (selection.ShowDialog() == DialogResult.OK)
            {
                var clearableFields = selection.ClearableFieldsCollection;

                txtClearableFields.Text = clearableFields.Name;

                ((TORRELIOEletronicJobVO)((TorrelioCteJobVO)_job)).ClearableFieldsCollection = clearableFields;
            }

            DoOperation();
        }

        private void btnClearClearableFields_Click(object sender, EventArgs e)
        {
            // Clearing the text and setting the collection to null together leave no collection on
            // the job.
            txtClearableFields.Text = String.Empty;

            ((TORRELIOEletronicJobVO)((TorrelioCteJobVO)_job)).ClearableFieldsCollection = null;

            DoOperation();
        }

        /// <summary>
        /// Opens the integration picker only when a DLL path is set. The dialog type is chosen from
        /// the path text. A path that passes the two-name Contains check gets Default. Otherwise,
        /// one containing DatabaseIntegration gets Database. Anything else stays Custom.
        /// </summary>
        private void btnFindIntegration_Click(object sender, EventArgs e)
        {
            string integrationInfo = txtDll.Text;

            if (!string.IsNullOrEmpty(integrationInfo))
            {
                var intType = IntegrationType.Custom;

                // This Contains takes a string array, so it is an extension method, not
                // string.Contains.
                if (integrationInfo.Contains(new string[] { "DefaultIntegration", "RennefenIntegration" }))
                {
                    intType = IntegrationType.Default;
                }
                else if (integrationInfo.Contains("DatabaseIntegration"))
                {
                    intType = IntegrationType.Database;
                }

                IntegrationSelectionDialog selection = new IntegrationSelectionDialog(intType);

                if (selection.ShowDialog() == DialogResult.OK)
                {
                    ((TORRELIOEletronicJobVO)_job).Integration = selection.Integration;

                    txtIntegration.Text = ((TORRELIOEletronicJobVO)_job).Integration.Name;

                    DoOperation();
                }
            }
        }

        #region Click padrão

        /// <summary>
        /// Clears the DLL path and FileIntegration. The selected Integration is kept on the job,
        /// while txtDll_ValueChanged disables the integration controls.
        /// </summary>
        private void btnCleanDLL_Click(object sender, EventArgs e)
        {
            txtDll.Text = string.Empty;

            ((TORRELIOEletronicJobVO)_job).FileIntegration = null;

            DoOperation();
        }

        private void btnCleanIntegration_Click(object sender, EventArgs e)
        {
            txtIntegration.Text = string.Empty;

            ((TORRELIOEletronicJobVO)_job).Integration = null;

            // Focus goes back to the find button once the integration field is emptied.
            this.btnFindIntegration.Focus();

            DoOperation();
        }

        #endregion Click padrão

        #region Texto alterado

        /// <summary>
        /// Programmatic loads run with _setting true, so they do not mark the dialog as changed.
        /// The integration text box and its find button are enabled only while a DLL path is
        /// present.
        /// </summary>
        private void txtDll_ValueChanged(object sender, EventArgs e)
        {

            if (!_setting) this._confirmFormClosing = true;

            bool enableComboIntegration = !string.IsNullOrEmpty(this.txtDll.Text);

            this.txtIntegration.Enabled = enableComboIntegration;

            this.btnFindIntegration.Enabled = enableComboIntegration;
        }

        private void txtIntegration_ValueChanged(object sender, EventArgs e)
        {
            if (!_setting) this._confirmFormClosing = true;

            // The integration clear button is enabled only while an integration name is shown.
            this.btnCleanIntegration.Enabled = !string.IsNullOrEmpty(this.txtIntegration.Text);
        }

        /// <summary>
        /// Shared numeric-editor handler. It lets focus leave, and it puts the last valid value
        /// back into the editor that raised the event, discarding the invalid entry.
        /// </summary>
        private void NumericTxtValidationError(object sender, Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
        {
            e.RetainFocus = false;

            ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)sender).Value = e.LastValidValue;
        }

        private void txtInputConn_ValueChanged(object sender, EventArgs e)
        {
            if (!_setting) this._confirmFormClosing = true;
        }

        #endregion Texto alterado

        /// <summary>
        /// Selects the CT-e format-fields collection, displays its name and stores it on the job.
        /// </summary>
        private void btnFindFormatFields_Click(object sender, EventArgs e)
        {
            FormatFieldsSelectionDialog selection = new FormatFieldsSelectionDialog(FormatFieldsTypeEnum.CTe);

            if (selection.ShowDialog() == DialogResult.OK)
            {
                var formatFields = selection.FormatFieldsCollection;

                txtFormatFields.Text = formatFields.Name;

                ((TORRELIOEletronicJobVO)((TorrelioCteJobVO)_job)).FormatFieldsCollection = formatFields;
            }

            DoOperation();
        }

        private void btnClearFormatFields_Click(object sender, EventArgs e)
        {
            txtFormatFields.Text = String.Empty;

            ((TORRELIOEletronicJobVO)((TorrelioCteJobVO)_job)).FormatFieldsCollection = null;

            DoOperation();
        }

        /// <summary>
        /// Picks an output connection restricted to CT-e. The result is cast to CteConnectionVO and
        /// stored as the job's SVC connection. A null result leaves the field empty instead of
        /// failing on .name.
        /// </summary>
        private void btnSVC_Click(object sender, EventArgs e)
        {
            SelectOutputConnectionDialog frmSelection = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyCTe, false, false, false, null);

            if (frmSelection.ShowDialog(this) == DialogResult.OK)
            {
                ((TorrelioCteJobVO)_job).SVCConnection = (CteConnectionVO)frmSelection.Connection;

                txtSVC.Value = ((TorrelioCteJobVO)_job).SVCConnection == null ? String.Empty : ((TorrelioCteJobVO)_job).SVCConnection.name;

                DoOperation();
            }
        }

        private void btnCleanSVC_Click(object sender, EventArgs e)
        {
            txtSVC.Text = string.Empty;

            ((TorrelioCteJobVO)_job).SVCConnection = null;

            DoOperation();
        }

        #region Additional Data

        /// <summary>
        /// Any committed automatic-field cell edit re-runs DoOperation.
        /// </summary>
        private void automaticFieldsGrid_AfterCellUpdate(object sender, CellEventArgs e)
        {
            DoOperation();
        }

        /// <summary>
        /// Appends an empty two-column row. FillDadosAdic rejects it on save until both cells are
        /// filled.
        /// </summary>
        private void btnAddAdditionalData_Click(object sender, EventArgs e)
        {
            this.tbDadosAdic.Rows.Add(new Object[2]);

            _confirmFormClosing = true;

            DoOperation();
        }

        /// <summary>
        /// Same row search as btnRemoveAutomaticFields_Click, but on gridDadosAdic and tbDadosAdic,
        /// with focus moved to toolStrip2.
        /// </summary>
        private void btnRemoveAdditionalData_Click(object sender, EventArgs e)
        {
            if (tbDadosAdic.Rows.Count > 0)
            {
                toolStrip2.Focus();

                int index = -1;

                bool found = false;

                foreach (UltraGridRow item in gridDadosAdic.Rows)
                {
                    if (item.Selected == true)
                    {
                        index = item.Index;

                        break;
                    }
                    else
                    {
                        foreach (UltraGridCell cell in item.Cells)
                        {
                            if (cell.Activated == true)
                            {
                                index = item.Index;

                                found = true;

                                break;
                            }
                        }
                    }

                    if (found)
                    {
                        break;
                    }
                }

                if (index > -1)
                {
                    tbDadosAdic.Rows.RemoveAt(index);

                    _confirmFormClosing = true;
                }
                else
                {
                    Utility.ShowError("Não há linha selecionada para remoção");
                }
            }

            DoOperation();
        }

        /// <summary>
        /// Duplicate-name check for additional data. B2BDirectory, B2BPDFDirectory and B2B are
        /// exempt and may repeat. FillDadosAdic still rejects rows where both name and value are
        /// identical, so two B2B rows with the same value pass here but fail on save.
        /// </summary>
        private void dadosAdicGrid_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (e.Cell.Column.Index == 0)
            {
                string editedName = e.Cell.Text;

                foreach (DataRow item in tbDadosAdic.Rows)
                {
                    if (editedName.Equals(Convert.ToString(item["name"].ToString())) && !editedName.Equals("B2BDirectory") && !editedName.Equals("B2BPDFDirectory") && !editedName.Equals("B2B"))
                    {
                        ConnectorMain.Instance.ShowMessage("Já existe um campo com este nome.", MessageEnum.Error);

                        e.Cancel = true;

                        break;
                    }
                    else
                    {
                        ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
                    }
                }
            }

            DoOperation();
        }

        private void gridDadosAdic_AfterCellUpdate(object sender, CellEventArgs e)
        {
            DoOperation();
        }

        #endregion

        /// <summary>
        /// Turning on both resend options warns the user, then unchecks and disables the reprint
        /// option. During loading (_setting) no warning or change is made. ValueChangedControl runs
        /// after DoOperation.
        /// </summary>
        private void chkHandleResentDocumentAsIntegration_CheckedChanged(object sender, EventArgs e)
        {
            if (!_setting && chkHandleResentDocumentAsReprint.Checked && chkHandleResentDocumentAsIntegration.Checked)
            {
                Utility.ShowMessageBox("As opções 'Gerar integrações de status final para reenvios' e 'Tratar documento reenviado como reimpressão'  estão ativas e com isto a opção 'Tratar documento reenviado como reimpressão'  perde a sua validade", MessageEnum.Warning);

                chkHandleResentDocumentAsReprint.Enabled = false;

                chkHandleResentDocumentAsReprint.Checked = false;
            }

            DoOperation();

            ValueChangedControl(sender, e);
        }

        /// <summary>
        /// Builds the remote print package. If the link has no Forms output connection, one is
        /// created, stored, linked and then used. Otherwise the Forms connection selected in the
        /// tree is used. An earlier package triggers a confirmation first.
        /// </summary>
        private void btnRemotePrint_Click(object sender, EventArgs e)
        {
            if (this.ValidateBasicJobInfoToRemtoPrint())
            {
                // Answering No when a package already exists stops here without any change.
                if (((TORRELIOEletronicJobVO)_job).RemotePrintPackageGenerated)
                {
                    if (MessageBox.Show("Pacote do Remote Print já gerado para o Job, deseja gerar novo pacote?", "Remote Print", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                }

                if (!Utility.LinkContainsFormsOutputConnections(_job.TORRELIOLinkComponent))
                {
                    var workingPath = GeneralSettings.Instance.RemotePrintConfig.WorkingPath;

                    // New Forms connection with printing on and localhost as destination. Its
                    // folder is the working path plus the JobKey for database input, or the job
                    // name for other inputs. For example, a non-database job named X gets
                    // WorkingPath\X.
                    var outConn = new JalvaTec.Services.Business.OutputConnection.FormConnectionVO
                    {
                        Print = true,
                        destAddress = "localhost",
                        LocalDirectory = workingPath + "\\" + (_job.InputConnection.kind == InputConnectionType.DataBaseInput.GetHashCode() ? _job.JobKey : this.Job.jobName)

                    };

                    JalvaTec.Connector.Settings.Controls.Connection.FormsDialog frmSelection = new JalvaTec.Connector.Settings.Controls.Connection.FormsDialog();

                    frmSelection.FormConn = outConn;

                    if (frmSelection.ShowDialog() == DialogResult.OK)
                    {
                        // The dialog may change the directory, so the returned connection replaces
                        // the one built above.
                        outConn = frmSelection.FormConn;

                        // The folder is created before the connection is saved, so the chosen
                        // LocalDirectory exists on disk.
                        if (!Directory.Exists(outConn.LocalDirectory))
                        {
                            Directory.CreateDirectory(outConn.LocalDirectory);
                        }

                        //Salva o forms connection na base de dados.
                        _outputConnectionService.InsertFormsConnection(outConn);

                        //Add no componente logico a saída de forms criada.
                        var link = new TORRELIOLinkComponentVO
                        {
                            OutputConnection = outConn
                        };

                        // The new connection is linked to the job before DoOperation and the
                        // document update run, and before the package is generated.
                        AddOutputConnection(link);

                        this.DoOperation();

                        _service.UpdateFormulariesDocs(_job);

                        //Gera o pacote do remote print.
                        RunOldPrintServiceAction();
                    }
                }
                else
                {
                    // Only the first selected tree node is used. Non-Forms connections and an
                    // empty selection both show the same message.
                    if (treeOutputConn.SelectedNodes.Count > 0)
                    {
                        TORRELIOLinkComponentVO torrelioLinkComponent = (TORRELIOLinkComponentVO)treeOutputConn.SelectedNodes[0].DataKey;

                        if (torrelioLinkComponent.OutputConnection is FormConnectionVO)
                        {
                            string outputPath = ((FormConnectionVO)torrelioLinkComponent.OutputConnection).LocalDirectory;

                            // A Forms connection with a LocalDirectory uses the new package flow.
                            // A blank directory falls back to the older print service action.
                            if (!string.IsNullOrWhiteSpace(outputPath))
                            {
                                //Gera o pacote do remote print.
                                this.RunNewRemotePrintAction(outputPath);
                            }
                            else
                            {
                                RunOldPrintServiceAction();
                            }
                        }
                        else
                        {
                            MessageBox.Show("Selecione uma saída do tipo Forms configurada no job", "Remote Print");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Selecione uma saída do tipo Forms configurada no job", "Remote Print");
                    }
                }
            }
        }

        /// <summary>
        /// Runs the remote print dialog, using the last folder name of localDir as printer name for
        /// both arguments. For example, a directory ending in Fila gives Fila. Only a completed
        /// task updates the documents, marks the package as generated and flags the dialog as
        /// changed.
        /// </summary>
        private void RunNewRemotePrintAction(string localDir)
        {
            string printerName = new DirectoryInfo(localDir).Name;
            JalvaTec.eForms.Connector.Settings.Controls.Job.RemotePrintDialog _frm = new JalvaTec.eForms.Connector.Settings.Controls.Job.RemotePrintDialog(printerName, printerName);
            _frm.ShowDialog();

            if (_frm != null && _frm.TaskSucessfulyCompleted)
            {
                _service.UpdateFormulariesDocs(_job);
                ((TORRELIOEletronicJobVO)_job).RemotePrintPackageGenerated = true;
                _confirmFormClosing = true;
            }
        }
    }
}
