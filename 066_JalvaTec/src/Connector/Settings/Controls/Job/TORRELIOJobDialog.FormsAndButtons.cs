/*
 * Event handlers behind the job dialog's buttons, grids and editors: they edit the
 * output-connection link tree, the job's form list, the automatic-field table, the e-mail,
 * body-subject, dynamic-field, clearable-field, format-field and DLL/integration selections, and
 * they save the job and publish form files to the Datacenter. Every handler works on the shared
 * _job object. The forms list is kept in _formControl, and stored forms removed during the session
 * are queued in _formsToRemove; they are only deleted from storage in btnSave_Click once the
 * dialog result is OK. Most handlers end by calling DoOperation and set _confirmFormClosing when
 * they change something. Publishing runs in a fixed order: FillFormsList gathers the paths,
 * ValidateActiveForms checks that each file exists, and then each file is read and uploaded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Controls.EEIntegration;
using JalvaTec.Connector.Settings.Controls.General;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Connector.Settings.Controls.General;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Interface;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.Connector.Settings.Controls.Job {
    public partial class TORRELIOJobDialog : Form {
        /// <summary>
        /// Works on the first selected node of treeOutputConn. A node with a parent belongs to a
        /// link group, so the parent's DataKey is treated as a TORRELIOLinkGroupVO. A root node is
        /// only removed from the tree.
        /// </summary>
        private void removeButton_Click(object sender, System.EventArgs e) {
            if (Utility.ShowMessageBox("Deseja remover este item da lista de conexões de saída selecionadas para este Job?",
                MessageEnum.Question) == DialogResult.Yes) {
                var link = this.treeOutputConn.SelectedNodes[0].DataKey as TORRELIOLinkComponentVO;
                if (this.treeOutputConn.SelectedNodes[0].Parent != null) {
                    var parentGroup = this.treeOutputConn.SelectedNodes[0].Parent.DataKey as TORRELIOLinkGroupVO;
                    // Also drops the link from the group's TORRELIOLinkComponent list, so the
                    // group data matches the tree once the node is gone.
                    parentGroup.TORRELIOLinkComponent.Remove(link);
                }
                this.treeOutputConn.SelectedNodes[0].Remove();
                DoOperation();
                _confirmFormClosing = true;
            }
        }

        /// <summary>
        /// Opens FormDialog in new-form mode and gives it the current form list. The form is added
        /// and the change flag is set only on OK, but DoOperation runs after both OK and cancel.
        /// </summary>
        private void btnAddForm_Click(object sender, System.EventArgs e) {
            var viewForm = new FormDialog(_job, _typeConnection) {
                NewFormulary = true,
                Formularies = _formControl.Formularies                 
            };
            if (viewForm.ShowDialog(this) == DialogResult.OK) {
                _confirmFormClosing = true;
                _formControl.AddForm(viewForm.Form);
            }
            DoOperation();
        }

        /// <summary>
        /// Removes the form only from _formControl. RemoveFromJob detaches it from the job model
        /// separately.
        /// </summary>
        private void RemoveSelectedForm() {
            _formControl.RemoveForm(_formControl.SelectedForm());
        }

        private void btnEditForm_Click(object sender, System.EventArgs e) {
            EditForm();
        }

        private void AddDoubleClickRow(object sender, DoubleClickRowEventArgs e) {
            EditForm();
        }

        /// <summary>
        /// The dialog edits a clone made by CloneDefault, so cancelling leaves the selected form
        /// untouched. On OK the clone replaces the selected entry by index, and the parent/child
        /// links are repaired first so they point at the edited object.
        /// </summary>
        private void EditForm() {
            if (_formControl.SelectedForm() != null) {
                var viewForm = new FormDialog(_job, _typeConnection) {
                    Form = (FormularyVO)((FormularyDefault)_formControl.SelectedForm()).CloneDefault(),
                    Formularies = _formControl.Formularies
                };
                if (viewForm.ShowDialog(this) == DialogResult.OK) {
                    _confirmFormClosing = true;
                
                    //Atualiza o pai do formulario
                    FormularyVO tmpForm = viewForm.Form;
                    // If the edited copy now has a different parent from the original, the
                    // original is taken out of its old parent's Formularies list so it is not
                    // listed under both parents.
                    if (((FormularyDefault)_formControl.SelectedForm()).ParentFormulary != null &&
                        ((FormularyDefault)tmpForm).ParentFormulary != ((FormularyDefault)_formControl.SelectedForm()).ParentFormulary) {
                        ((FormularyDefault)_formControl.SelectedForm()).ParentFormulary.Formularies.Remove((FormularyDefault)_formControl.SelectedForm());
                    }
                    // Each child's ParentFormulary is set to the edited copy, so the children
                    // refer to the object that now stands in the list.
                    foreach (FormularyDefault formulary in ((FormularyDefault)tmpForm).Formularies)
                        ((FormularyVO)formulary).ParentFormulary = (FormularyDefault)tmpForm;

                    // The header is 49 characters long. A warning is therefore shown only if at
                    // least one of the hint lines below was appended, because the check is
                    // mensagem.Length > 50.
                    string mensagem = "Para o correto funcionamento da impressão duplex:";
                    // Applies only to NFe jobs whose form has a back-side path (PathVerso): if the
                    // job is not Grouped, the grouping hint is added.
                    if (!string.IsNullOrWhiteSpace(((FormularyDefault)tmpForm).PathVerso) && _job is TorrelioNfeJobVO && !((TORRELIOEletronicJobVO)(TorrelioNfeJobVO)_job).Grouped) {
                        mensagem += "\r\n - Marcar a opção 'Agrupar formulário de impressão' na aba impressão";
                    }

                    // Adds the sequential-print hint when more than one copy is printed. For
                    // example, PathVerso set, TotalPrint 2 and SequentialPrint false on an NFe job
                    // adds this line.
                    if (!string.IsNullOrWhiteSpace(((FormularyDefault)tmpForm).PathVerso) && ((FormularyDefault)tmpForm).TotalPrint > 1 && _job is TorrelioNfeJobVO && !((TORRELIOEletronicJobVO)(TorrelioNfeJobVO)_job).SequentialPrint) {
                        mensagem += "\r\n - Marcar a opção 'Impressão sequêncial' na aba impressão (número de cópias maior que 1)";
                    }

                    if (mensagem.Length > 50) {
                        Utility.ShowMessageBox(mensagem, MessageEnum.Warning);
                    }

                    // The selected entry is replaced first. EditForm and RefreshAll then act on
                    // whatever the control reports as selected after that replacement.
                    _formControl.UpdateForm(tmpForm, _formControl.SelectedIndex());
                    _formControl.EditForm(_formControl.SelectedForm());
                    _formControl.RefreshAll();
                }
            } else {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a edição", MessageEnum.Warning);
            }
            // Runs after an edit, a cancel and the no-selection warning alike.
            DoOperation();
        }

        /// <summary>
        /// The form is removed from the control and the job right away. Only forms with Id &gt; 0
        /// are queued for deletion from storage when the job is saved; forms with Id 0 or less are
        /// simply dropped.
        /// </summary>
        private void btnRemoveForm_Click(object sender, System.EventArgs e) {
            FormularyVO form = _formControl.SelectedForm();
            if (form != null) {
                if (Utility.ShowMessageBox("Deseja remover este item da lista de formulários deste Job?",
                    MessageEnum.Question) == DialogResult.Yes) {
                    if (((FormularyDefault)form).Id > 0)
                        _formsToRemove.Add(form);
                    RemoveSelectedForm();
                    RemoveFromJob(form as FormularyVO);
                    _confirmFormClosing = true;
                }
            } else {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a remoção", MessageEnum.Warning);
            }
            DoOperation();
        }

        /// <summary>
        /// A child form is only unlinked from its parent's list. A top-level form first has each
        /// child promoted to the job's top level (parent cleared, appended to _job.Formulary), so
        /// its sub-forms survive. Example: removing top-level A with children B and C leaves B and
        /// C at the end of the job list and A gone.
        /// </summary>
        private void RemoveFromJob(FormularyVO form) {      
            if (((FormularyDefault)form).ParentFormulary != null) {
                ((FormularyVO)(FormularyDefault)((FormularyDefault)form).ParentFormulary).Formularies.Remove((FormularyDefault)form);
            } else {
                if (((FormularyDefault)form).Formularies.Count > 0) {
                    foreach (FormularyVO child in ((FormularyDefault)form).Formularies) {
                        ((FormularyDefault)child).ParentFormulary = null;
                        _job.Formulary.Add(child);
                    }
                }
                _job.Formulary.Remove(form);
            }
        }

        /// <summary>
        /// On cancel the DLL path is unchanged and DoOperation is not called.
        /// </summary>
        private void btnDllFind_Click(object sender, System.EventArgs e) {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK) {
                txtDll.Text = openFileDialog.FileName;
                DoOperation();
            }
        }

        /// <summary>
        /// Rebuilds _job.AutomaticFields from the table, clearing it first so deleted rows
        /// disappear. Convert.ToString turns DBNull into an empty string, so a blank cell counts as
        /// missing. The first incomplete row throws, which leaves the list holding only the rows
        /// before it.
        /// </summary>
        private void FillAutomaticFields() {
            _job.AutomaticFields.Clear();

            foreach (DataRow row in this.tbAutomaticFields.Rows) {
                string name = Convert.ToString(row["name"]);
                string value = Convert.ToString(row["value"]);
                if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(value)) {
                    _job.AutomaticFields.Add(new eForms.DataServices.XmlData.ValueObjects.Fields.AutomaticField(name, value));
                } else
                    throw new BusinessException("Todos os campos automáticos adicionados devem possuir 'Nome' e 'Valor'");
            }
        }

        /// <summary>
        /// A DialogResult of None keeps the modal dialog open. MountHierarquialFormularyStructure
        /// runs even when validation fails, and JobContainsColdConnection can still replace OK with
        /// another result before any saving starts.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e) {
            DialogResult = Validation() ? DialogResult.OK : DialogResult.None;
            _formControl.MountHierarquialFormularyStructure(_job.Formulary);
            if (DialogResult == DialogResult.OK) {
                DialogResult = Utility.JobContainsColdConnection(_job.TORRELIOLinkComponent);
            }
            bool mustSendDFe = false;
            // Document-download settings are sent only for a job that is accepted and has an
            // output link.
            if (DialogResult == DialogResult.OK && _job is TorrelioNfeJobVO && _job.TORRELIOLinkComponent != null) {
                TorrelioNfeJobVO job = (TorrelioNfeJobVO)_job;
                // The NFe output connection is found by the link's connection id, and its uf is
                // cast to short. mustSendDFe becomes true when the certificate name or the UF
                // differs from _oldCertiticate or _oldUf. Example: same certificate with the UF
                // going from 1 to 2 gives true.
                var nfeOut = _outputConnectionService.FindNfeByCode(job.TORRELIOLinkComponent.OutputConnection.id);
                short UF = (short)nfeOut.uf;
                mustSendDFe = !_oldCertiticate.Equals(this.Job.CertName) || !(_oldUf == UF);
                DFeConfigVO dFeConfig = new DFeConfigVO {
                    Certificate = _job.CertName,
                    ConsultKind = DFeConsultKindEnum.FirstNSU,
                    DocumentKind = DFeDocumentKindEnum.NFe,
                    UF = UF
                };
                // The new and previous CNPJ lists are passed together with the config, which
                // always uses FirstNSU and NFe, and with the change flag.
                eForms.Connector.Settings.Util.DFeHelper.UpdateCnpjsDFe(job.DFeCNPJs, this._oldDfeCnpjList, dFeConfig, mustSendDFe);
            }
            // Stored forms removed in this session are deleted only once the job is accepted, so
            // they stay in storage while the dialog remains open or is cancelled.
            if (DialogResult == DialogResult.OK && _formsToRemove.Count > 0) {
                foreach (FormularyVO form in _formsToRemove) {
                    _serviceFormulary.RemoveFormulary(form);
                    // Each queued form is removed and then UpdateParentId is called with its Id.
                    // The queue is cleared afterwards so a second save does not repeat the
                    // deletions.
                    _serviceFormulary.UpdateParentId(((FormularyDefault)form).Id);
                }
                _formsToRemove.Clear();
            }
        }

        /// <summary>
        /// Walks the tree depth-first and sets each descendant's ParentFormulary to the form that
        /// directly contains it.
        /// </summary>
        private void UpdateParentFormulary(FormularyDefault formulary) {
            foreach (FormularyDefault child in formulary.Formularies) {
                child.ParentFormulary = formulary;
                UpdateParentFormulary(child);
            }
        }

        /// <summary>
        /// Adds a row with both cells null. It must be filled in before FillAutomaticFields runs,
        /// because that method throws on an empty name or value.
        /// </summary>
        private void btnAddAutomaticFields_Click(object sender, System.EventArgs e) {
            tbAutomaticFields.Rows.Add(new object[] { null, null });
            DoOperation();
            _confirmFormClosing = true;
        }

        /// <summary>
        /// Focus moves to toolStrip1 before the grid is scanned. Rows are checked in order: the
        /// first Selected row wins, otherwise the first row with an activated cell. The grid row
        /// Index is used directly as the index into tbAutomaticFields.Rows.
        /// </summary>
        private void btnRemoveAutomaticFields_Click(object sender, System.EventArgs e) {
            if (tbAutomaticFields.Rows.Count > 0) {
                this.toolStrip1.Focus();
                int rowToRemove = -1;
                bool isCellActive = false;
                foreach (UltraGridRow row in this.automaticFieldsGrid.Rows) {
                    if (row.Selected) {
                        rowToRemove = row.Index;
                        break;
                    }
                    foreach (UltraGridCell cell in row.Cells) {
                        if (cell.Activated) {
                            rowToRemove = row.Index;
                            isCellActive = true;
                            break;
                        }
                    }
                    if (isCellActive)
                        break;
                }
                if (rowToRemove > -1)
                    tbAutomaticFields.Rows.RemoveAt(rowToRemove);
                else
                    Utility.ShowError("Não há linha selecionada para remoção");
            }
            // The change flag is set and DoOperation is called even when the table was empty or
            // nothing was removed.
            DoOperation();
            _confirmFormClosing = true;
        }

        /// <summary>
        /// Setting RetainFocus to false lets focus leave the timeout editor even when its value is
        /// invalid.
        /// </summary>
        private void txtETimeOut_ValidationError(object sender, Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e) {
            e.RetainFocus = false;
            DoOperation();
        }

        /// <summary>
        /// Only column 0 (the name) is checked. The new text is compared case-sensitively with
        /// every row's name, including the edited row's value from before the update. Each
        /// non-matching row clears the status message; the first match shows the error and cancels
        /// the update.
        /// </summary>
        private void automaticFieldsGrid_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e) {
            // Verifica se o campo existe em outra linha
            if (e.Cell.Column.Index == 0) {
                var currentValue = e.Cell.Text;

                foreach (DataRow row in this.tbAutomaticFields.Rows) {
                    var field = Convert.ToString(row["name"].ToString());
                    if (currentValue.Equals(field)) {
                        ConnectorMain.Instance.ShowMessage("Já existe um campo com este nome.", Main.MessageEnum.Error);
                        e.Cancel = true;
                        break;
                    } else {
                        ConnectorMain.Instance.ShowMessage(string.Empty, Main.MessageEnum.None);
                    }
                }
            }
            DoOperation();
        }

        /// <summary>
        /// Any selected account fills the text box. B2BEmailAccountId is stored only on NFe or CTe
        /// jobs.
        /// </summary>
        private void btnFindEmail_Click(object sender, System.EventArgs e) {
            var dialog = new EmailAccountSelectionDialog(false);

            if (dialog.ShowDialog() == DialogResult.OK) {
                EmailAccountVO emailAccount = dialog.EmailAccount;
                txtB2BEmail.Text = emailAccount.Email;

                // The same id is written through the shared TORRELIOEletronicJobVO base for both
                // job kinds.
                if (_job is TorrelioNfeJobVO) {
                    ((TORRELIOEletronicJobVO)(TorrelioNfeJobVO)_job).B2BEmailAccountId = emailAccount.Id;
                } else if (_job is TorrelioCteJobVO) {
                    ((TORRELIOEletronicJobVO)(TorrelioCteJobVO)_job).B2BEmailAccountId = emailAccount.Id;
                }
            }
            DoOperation();
        }

        /// <summary>
        /// Stores the chosen body/subject id in B2BBodySubjectId, on NFe or CTe jobs only.
        /// </summary>
        private void btnFindBodySubject_Click(object sender, System.EventArgs e) {
            var dialog = new EmailBodySubjectSelectionDialog();

            if (dialog.ShowDialog() == DialogResult.OK) {
                txtB2BBodySubject.Text = dialog.BodySubject.Name;

                if (_job is TorrelioNfeJobVO) {
                    ((TorrelioNfeJobVO)_job).B2BBodySubjectId = dialog.BodySubject.Id;
                } else if (_job is TorrelioCteJobVO) {
                    ((TorrelioCteJobVO)_job).B2BBodySubjectId = dialog.BodySubject.Id;
                }
            }
            DoOperation();
        }

        /// <summary>
        /// Same flow as the body/subject selection, but it fills the cancellation field
        /// B2BCancBodySubjectId.
        /// </summary>
        private void btnFindCancBodySubject_Click(object sender, System.EventArgs e) {
            var dialog = new EmailBodySubjectSelectionDialog();

            if (dialog.ShowDialog() == DialogResult.OK) {
                txtB2BCancBodySubject.Text = dialog.BodySubject.Name;

                if (_job is TorrelioNfeJobVO) {
                    ((TorrelioNfeJobVO)_job).B2BCancBodySubjectId = dialog.BodySubject.Id;
                } else if (_job is TorrelioCteJobVO) {
                    ((TorrelioCteJobVO)_job).B2BCancBodySubjectId = dialog.BodySubject.Id;
                }
            }
            DoOperation();
        }

        /// <summary>
        /// InitField.iNumberOpt is the value written back to mark that no account is chosen.
        /// </summary>
        private void btnClearEmail_Click(object sender, System.EventArgs e) {
            txtB2BEmail.Text = string.Empty;

            if (_job is TorrelioNfeJobVO) {
                ((TORRELIOEletronicJobVO)(TorrelioNfeJobVO)_job).B2BEmailAccountId = InitField.iNumberOpt;
            } else if (_job is TorrelioCteJobVO) {
                ((TORRELIOEletronicJobVO)(TorrelioCteJobVO)_job).B2BEmailAccountId = InitField.iNumberOpt;
            }
            DoOperation();
        }

        private void btnClearBodySubject_Click(object sender, System.EventArgs e) {
            txtB2BBodySubject.Text = string.Empty;

            if (_job is TorrelioNfeJobVO) {
                ((TorrelioNfeJobVO)_job).B2BBodySubjectId = InitField.iNumberOpt;
            } else if (_job is TorrelioCteJobVO) {
                ((TorrelioCteJobVO)_job).B2BBodySubjectId = InitField.iNumberOpt;
            }
        }

        private void btnClearCancBodySubject_Click(object sender, System.EventArgs e) {
            txtB2BCancBodySubject.Text = string.Empty;

            if (_job is TorrelioNfeJobVO) {
                ((TorrelioNfeJobVO)_job).B2BCancBodySubjectId = InitField.iNumberOpt;
            } else if (_job is TorrelioCteJobVO) {
                ((TorrelioCteJobVO)_job).B2BCancBodySubjectId = InitField.iNumberOpt;
            }
        }

        /// <summary>
        /// Cancelling the dialog keeps the current definition; clearing it sets _job.DynamicField
        /// to null.
        /// </summary>
        private void btnFindDefinition_Click(object sender, System.EventArgs e) {
            var dialog = new DynamicFieldDefinitionSelectionDialog();

            if (dialog.ShowDialog() == DialogResult.OK) {
                DynamicFields dynDef = dialog.DynamicFieldDefinition;

                txtDynDefinition.Text = dynDef.Name;
                _job.DynamicField = dynDef;
            }
            DoOperation();
        }

        private void btnClearDefinition_Click(object sender, System.EventArgs e) {
            txtDynDefinition.Text = string.Empty;
            _job.DynamicField = null;
            DoOperation();
        }

        /// <summary>
        /// NFe jobs get the NFe list. Every other job type gets the CTe list and is then cast to
        /// TORRELIOEletronicJobVO.
        /// </summary>
        private void btnFindClearableFields_Click(object sender, System.EventArgs e) {
            var dialog = new ClearableFieldsSelectionDialog(
                _job is TorrelioNfeJobVO ? ClearableFielsTypeEnum.NFe :
                                      ClearableFielsTypeEnum.CTe);

            if (dialog.ShowDialog() == DialogResult.OK) {
                ClearableFields clearable = dialog.ClearableFieldsCollection;

                txtClearableFields.Text = clearable.Name;
                ((TORRELIOEletronicJobVO)_job).ClearableFieldsCollection = clearable;
            }
            DoOperation();
        }

        private void btnClearClearableFields_Click(object sender, System.EventArgs e) {
            txtClearableFields.Text = string.Empty;
            ((TORRELIOEletronicJobVO)_job).ClearableFieldsCollection = null;
            DoOperation();
        }

        /// <summary>
        /// Does nothing when no DLL path is entered. The integration type is guessed from the path
        /// by a case-sensitive substring test, with Default checked first. Example:
        /// "...\\DatabaseIntegration.dll" gives Database, and a path matching none of the names
        /// gives Custom.
        /// </summary>
        private void btnFindIntegration_Click(object sender, System.EventArgs e) {
            string dllName = txtDll.Text;
            if (!string.IsNullOrEmpty(dllName)) {

                IntegrationType type = IntegrationType.Custom;
                if (dllName.Contains("DefaultIntegration") || dllName.Contains("RennefenIntegration"))
                    type = IntegrationType.Default;
                else if (dllName.Contains("DatabaseIntegration"))
                    type = IntegrationType.Database;

                IntegrationSelectionDialog dialog = new IntegrationSelectionDialog(type);
                if (dialog.ShowDialog() == DialogResult.OK) {
                    ((TORRELIOEletronicJobVO)_job).Integration = dialog.Integration;
                    txtIntegration.Text = ((TORRELIOEletronicJobVO)_job).Integration.Name;
                    DoOperation();
                }
            }
        }

        /// <summary>
        /// Only FileIntegration is cleared here; any selected Integration is kept.
        /// </summary>
        private void btnCleanDLL_Click(object sender, System.EventArgs e) {
            txtDll.Text = string.Empty;
            ((TORRELIOEletronicJobVO)_job).FileIntegration = null;
            DoOperation();
        }

        private void btnCleanIntegration_Click(object sender, System.EventArgs e) {
            txtIntegration.Text = string.Empty;
            ((TORRELIOEletronicJobVO)_job).Integration = null;
            btnFindIntegration.Focus();
            DoOperation();
        }

        /// <summary>
        /// Changes made while _setting is true do not set the change flag. The integration box and
        /// its find button are enabled only when a DLL path is present.
        /// </summary>
        private void txtDll_ValueChanged(object sender, System.EventArgs e) {
            if (!_setting)
                _confirmFormClosing = true;
            var enableButtons = !string.IsNullOrEmpty(txtDll.Text);
            txtIntegration.Enabled = enableButtons;
            btnFindIntegration.Enabled = enableButtons;
        }

        /// <summary>
        /// The clear button for the integration is enabled only while an integration name is shown.
        /// </summary>
        private void txtIntegration_ValueChanged(object sender, System.EventArgs e) {
            if (!_setting)
                _confirmFormClosing = true;
            btnCleanIntegration.Enabled = !string.IsNullOrEmpty(txtIntegration.Text);
        }

        /// <summary>
        /// Subscrita no evento ValidationError dos componentes Ultra NumericEditor. Impede que os mesmos recebam foco na validação
        /// </summary>
        private void NumericTxtValidationError(object sender, Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e) {
            e.RetainFocus = false;
            var editor = (Infragistics.Win.UltraWinEditors.UltraNumericEditor)sender;
            // Puts back the last valid value, so an invalid entry is dropped instead of holding
            // focus.
            editor.Value = e.LastValidValue;
        }

        private void txtInputConn_ValueChanged(object sender, System.EventArgs e) {
            if (!_setting)
                _confirmFormClosing = true;
        }

        /// <summary>
        /// Same pattern as the clearable fields: NFe jobs get the NFe type and every other job gets
        /// CTe.
        /// </summary>
        private void btnFindFormatFields_Click(object sender, System.EventArgs e) {
            var dialog = new FormatFieldsSelectionDialog(
                _job is TorrelioNfeJobVO ? FormatFieldsTypeEnum.NFe :
                                      FormatFieldsTypeEnum.CTe);

            if (dialog.ShowDialog() == DialogResult.OK) {
                FormatFields clearable = dialog.FormatFieldsCollection;

                txtFormatFields.Text = clearable.Name;
                ((TORRELIOEletronicJobVO)_job).FormatFieldsCollection = clearable;
            }
            DoOperation();
        }

        private void btnClearFormatFields_Click(object sender, System.EventArgs e) {
            txtFormatFields.Text = string.Empty;
            ((TORRELIOEletronicJobVO)_job).FormatFieldsCollection = null;
            DoOperation();
        }

        /// <summary>
        /// Stops with a warning when no Datacenter connection is configured, and does nothing more
        /// if TestDatacenterConnection returns false.
        /// </summary>
        private void btnPublishForms_Click(object sender, EventArgs e) {
            if (GeneralSettings.Instance.DatacenterConnectionConfig == null) {
                Utility.ShowMessageBox("Não é possível processar esta operação pois não há dados de acesso à "
                    + "base do Datacenter cadastrados nas configurações gerais.\n"
                    + "Realize este cadastro e tente novamente.", MessageEnum.Warning);
                return;
            }

            if (TestDatacenterConnection()) {
                try {
                    // Adiciona na lista de publicação os formulários do CT e outros relacionados
                    var forms = new List<string>();
                    // Gathers the job's form paths; CTe jobs also contribute the paths from
                    // FormularyCTe and ContingencyFormularyCTe. Duplicates are skipped.
                    FillFormsList(forms, _job.Formulary);

                    if (_job is TorrelioCteJobVO) {
                        FillFormsList(forms, ((TorrelioCteJobVO)_job).FormularyCTe);
                        FillFormsList(forms, ((TorrelioCteJobVO)_job).ContingencyFormularyCTe);
                    }

                    this.ValidateActiveForms(forms);
                    // A null JobKey becomes an empty folder name.
                    var folder = _job.JobKey ?? string.Empty;

                    // Files are uploaded one at a time as PDF, under their file name only. A
                    // failure stops the loop, and files already sent stay published.
                    foreach (var localPath in forms) {
                        var formBytes = File.ReadAllBytes(localPath);
                        _datacenterService.PublishDatacenterFile(
                               GeneralSettings.Instance.DatacenterConnectionConfig,
                               Path.GetFileName(localPath), formBytes,
                               DatacenterFileType.PDF, folder, ConnectorMain.Instance.User.Name);
                    }

                    Utility.ShowInformation("Publicação de formulários finalizada com sucesso.");
                } catch (BusinessException ex) {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                } catch (Exception ex) {
                    uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Connector Settings");
                    Utility.ShowError("Erro no processamento: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Throws when there are no paths. Otherwise it collects every missing file before
        /// throwing, so one message lists them all. Example: two missing files give the plural
        /// header followed by each path on its own line.
        /// </summary>
        private void ValidateActiveForms(List<string> forms) {
            if (forms == null || forms.Count == 0) {
                throw new BusinessException("Não foram encontrados formulários configurados");
            }

            var missingForms = new List<string>();

            foreach (var item in forms) {
                if (!File.Exists(item)) {
                    missingForms.Add(item);
                }
            }

            if (missingForms.Count > 0) {
                var msg = missingForms.Count == 1 ?
                    "Não é possível processar a publicação, pois não foi encontrado o seguinte arquivo:" :
                    "Não é possível processar a publicação, pois não foram encontrados os seguintes arquivos:";

                foreach (var missingItem in missingForms) {
                    msg = msg + Environment.NewLine + missingItem;
                }

                throw new BusinessException(msg);
            }
        }

        /// <summary>
        /// Adds each form's Path, then recurses into its child forms, which are copied into a
        /// List&lt;FormularyVO&gt;. A null list is ignored, and paths already present are skipped
        /// by a case-sensitive match. Example: A with path p1 and children B (p1) and C (p2) yields
        /// [p1, p2].
        /// </summary>
        private void FillFormsList(List<string> forms, List<FormularyVO> formularyList) {
            if (formularyList != null) {
                foreach (var form in formularyList) {
                    if (!forms.Contains(((FormularyDefault)form).Path)) {
                        forms.Add(((FormularyDefault)form).Path);
                    }

                    List<FormularyVO> formList = new List<FormularyVO>();
                    if (((FormularyDefault)form).Formularies != null) {
                        ((FormularyDefault)form).Formularies.ForEach(x => formList.Add((FormularyVO)x));
                    }

                    this.FillFormsList(forms, formList);
                }
            }
        }
    }
}
