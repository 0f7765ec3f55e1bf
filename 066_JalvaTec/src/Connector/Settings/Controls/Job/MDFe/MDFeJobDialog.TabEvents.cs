/*
 * Event handlers for the MDFe job dialog's output connection, fields and formatting tabs. Most
 * handlers follow one pattern: open a selection dialog, copy the chosen item into a text box and
 * onto _job (cast to TorrelioMDFeJobVO or TORRELIOEletronicJobVO), then call DoOperation. State
 * shared across handlers includes _job, the _setting and _confirmFormClosing flags, and the tables
 * tbAutomaticFields and dtCNPJsCPFs that back the grids. The remote print flow validates the job,
 * may create and link a Forms output connection, and then runs RemotePrintDialog. Form publishing
 * gathers formulary file paths, checks that each exists and uploads each to the datacenter.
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
using JalvaTec.Connector.Settings.Controls.General;
using JalvaTec.Connector.Settings.Controls.General.Certificates;
using JalvaTec.Connector.Settings.Controls.Logos;
using JalvaTec.Connector.Settings.Controls.MDFeFormulary;
using JalvaTec.Connector.Settings.Controls.Printer;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Connector.Settings.Controls.General;
using JalvaTec.eForms.Connector.Settings.Controls.Job;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using JalvaTec.Util;

namespace JalvaTec.Connector.Settings.Controls.Job.MDFe
{
	public partial class MDFeJobDialog : Form
	{

		#region OutputConnections Tab

		/// <summary>
		/// Selecting another output connection node changes no job data; it only calls DoOperation.
		/// </summary>
		private void treeOutputConn_AfterSelect(object sender, SelectEventArgs e)
		{
			DoOperation();
		}

		#endregion OutputConnections Tab

		#region Fields Tab

		/// <summary>
		/// Marks the form as having unsaved changes, except while _setting is true.
		/// </summary>
		private void txtInputConn_ValueChanged(object sender, EventArgs e)
		{
			if (!_setting) _confirmFormClosing = true;
		}

		/// <summary>
		/// A fresh FormularyMDFe is handed to the dialog. On OK, the chosen one becomes the job's
		/// PortraitFormularyMDFe and its SettingsName is shown. On cancel the job is unchanged, but
		/// DoOperation still runs.
		/// </summary>
		private void ultraButton1_Click(object sender, EventArgs e)
		{
			SelectMDFeFormularyDialog dlg = new SelectMDFeFormularyDialog();
			dlg.FormularyMDFe = new FormularyMDFe();
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				txtPortraitFormularyMDFe.Text = dlg.FormularyMDFe.SettingsName;
                ((TorrelioMDFeJobVO)_job).PortraitFormularyMDFe = dlg.FormularyMDFe;
			}
			DoOperation();
		}

		/// <summary>
		/// Same flow as the portrait picker, but stores into PortraitContingencyFormularyMDFe.
		/// </summary>
		private void ultraButton2_Click(object sender, EventArgs e)
		{
			SelectMDFeFormularyDialog dlg = new SelectMDFeFormularyDialog();
			dlg.FormularyMDFe = new FormularyMDFe();
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				txtPortraitContingencyFormularyMDFe.Text = dlg.FormularyMDFe.SettingsName;
                ((TorrelioMDFeJobVO)_job).PortraitContingencyFormularyMDFe = dlg.FormularyMDFe;
			}
			DoOperation();
		}

		/// <summary>
		/// The printer is stored on the job first, and the text box is then filled from the job's
		/// copy. Unlike the formulary pickers, DoOperation runs only when the dialog is confirmed.
		/// </summary>
		private void btnFindPrinter_Click(object sender, EventArgs e)
		{
			PrinterSelectionDialog dlg = new PrinterSelectionDialog();
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				((TorrelioMDFeJobVO)_job).Printer = dlg.Printer;
				txtPrinter.Text = ((TorrelioMDFeJobVO)_job).Printer.name;
				DoOperation();
			}
		}

		/// <summary>
		/// Contingency counterpart of btnFindPrinter_Click, writing PrinterContingency.
		/// </summary>
		private void btnFindPrinterContingencia_Click(object sender, EventArgs e)
		{
			PrinterSelectionDialog dlg = new PrinterSelectionDialog();
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				((TorrelioMDFeJobVO)_job).PrinterContingency = dlg.Printer;
				txtPrinterContingency.Text = ((TorrelioMDFeJobVO)_job).PrinterContingency.name;
				DoOperation();
			}
		}

		/// <summary>
		/// The dialog is limited to MDFe format field collections. The chosen collection is set
		/// through the TORRELIOEletronicJobVO view of the job.
		/// </summary>
		private void btnFindFormatFields_Click(object sender, EventArgs e)
		{
			FormatFieldsSelectionDialog dlg = new FormatFieldsSelectionDialog(FormatFieldsTypeEnum.MDFe);

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				var selected = dlg.FormatFieldsCollection;
				txtFormatFields.Text = selected.Name;
                ((TORRELIOEletronicJobVO)_job).FormatFieldsCollection = selected;
			}

			DoOperation();
		}

		/// <summary>
		/// Clearing sets FormatFieldsCollection to null.
		/// </summary>
		private void btnClearFormatFields_Click(object sender, EventArgs e)
		{
			txtFormatFields.Text = string.Empty;
            ((TORRELIOEletronicJobVO)_job).FormatFieldsCollection = null;

			DoOperation();
		}

		/// <summary>
		/// DynamicField lives on the common job type, so no cast is needed here.
		/// </summary>
		private void btnFindDefinition_Click(object sender, EventArgs e)
		{
			DynamicFieldDefinitionSelectionDialog dlg = new DynamicFieldDefinitionSelectionDialog();

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				var selected = dlg.DynamicFieldDefinition;
				txtDynDefinition.Text = selected.Name;
				_job.DynamicField = selected;
			}

			DoOperation();
		}

		private void btnClearDefinition_Click(object sender, EventArgs e)
		{
			txtDynDefinition.Text = string.Empty;
			_job.DynamicField = null;
			DoOperation();
		}

		/// <summary>
		/// Only column 0 is checked for duplicate names. e.Cell.Text holds the edited text while
		/// the table still holds stored values, so the new name is compared with every stored name,
		/// and a match cancels the edit. Example: with rows "A" and "B", typing "B" into row A
		/// matches row B and is rejected.
		/// </summary>
		private void automaticFieldsGrid_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
		{
			if (e.Cell.Column.Index == 0)
			{
				string newValue = e.Cell.Text;

				foreach (DataRow dr in tbAutomaticFields.Rows)
				{
					if (newValue.Equals(Convert.ToString(dr["name"].ToString())))
					{
						ConnectorMain.Instance.ShowMessage("Já existe um campo com este nome.", MessageEnum.Error);
						e.Cancel = true;
						break;
					}
					else
					{
						// Each non-matching row visited before a match clears the message area.
						// Because the loop stops at the first match, the error message stays
						// visible.
						ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
					}
				}
			}
			DoOperation();
		}

		private void automaticFieldsGrid_AfterCellUpdate(object sender, CellEventArgs e)
		{
			DoOperation();
		}

		/// <summary>
		/// Adds a row with two null values, so the new row starts without a name.
		/// </summary>
		private void btnAddAutomaticFields_Click(object sender, EventArgs e)
		{
			tbAutomaticFields.Rows.Add(new object[2]);
			DoOperation();
			_confirmFormClosing = true;
		}

		/// <summary>
		/// Deletes the first grid row that is selected. If no row is selected, it deletes the first
		/// row that holds the active cell. Focus is moved to toolStrip1 before the rows are
		/// scanned.
		/// </summary>
		private void btnRemoveAutomaticFields_Click(object sender, EventArgs e)
		{
			if (tbAutomaticFields.Rows.Count > 0)
			{
				toolStrip1.Focus();
				int rowToDelete = -1;
				bool isCellSelected = false;

				foreach (UltraGridRow ultraGridRow in automaticFieldsGrid.Rows)
				{
					if (ultraGridRow.Selected)
					{
						// The grid row index is used to delete from tbAutomaticFields, so this
						// depends on grid rows being in the same order as table rows.
						rowToDelete = ultraGridRow.Index;
						break;
					}

					foreach (UltraGridCell cell in ultraGridRow.Cells)
					{
						if (cell.Activated)
						{
							rowToDelete = ultraGridRow.Index;
							isCellSelected = true;
							break;
						}
					}

					// Leaves the outer loop once an active cell was found; a selected row breaks
					// out directly above.
					if (isCellSelected)
					{
						break;
					}
				}
				if (rowToDelete > -1)
				{
					tbAutomaticFields.Rows.RemoveAt(rowToDelete);
				}
				else
				{
					// Shown only when the table has rows but none is selected or active. With an
					// empty table nothing is shown, yet the form is still marked changed.
					Utility.ShowError("Não há linha selecionada para remoção");
				}
			}
			DoOperation();
			_confirmFormClosing = true;
		}

		/// <summary>
		/// When a user change leaves both resend options checked, the reprint option is unchecked
		/// and disabled. The check is skipped while _setting is true, and ValueChangedControl runs
		/// in every case.
		/// </summary>
		private void chkHandleResentDocumentAsIntegration_CheckedChanged(object sender, EventArgs e)
		{
			if (!_setting)
			{
				if (chkHandleResentDocumentAsReprint.Checked && chkHandleResentDocumentAsIntegration.Checked)
				{
					Utility.ShowMessageBox("As opções 'Gerar integrações de status final para reenvios' e 'Tratar documento reenviado como reimpressão'  estão ativas e com isto a opção 'Tratar documento reenviado como reimpressão'  perde a sua validade", MessageEnum.Warning);
					chkHandleResentDocumentAsReprint.Enabled = false;
					chkHandleResentDocumentAsReprint.Checked = false;
				}
			}

			DoOperation();

			ValueChangedControl(sender, e);
		}

		/// <summary>
		/// Only the account's Id is stored on the job; the e-mail address is shown for display.
		/// </summary>
		private void btnFindEmail_Click(object sender, EventArgs e)
		{
			EmailAccountSelectionDialog dlg = new EmailAccountSelectionDialog(false);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				var emailAccount = dlg.EmailAccount;
				txtB2BEmail.Text = emailAccount.Email;
				((TORRELIOEletronicJobVO)(_job as TorrelioMDFeJobVO)).B2BEmailAccountId = emailAccount.Id;
			}
			DoOperation();
		}

		/// <summary>
		/// Resets the account id to InitField.iNumberOpt, the same value the body/subject clear
		/// buttons below use.
		/// </summary>
		private void btnClearEmail_Click(object sender, EventArgs e)
		{
			txtB2BEmail.Text = string.Empty;
			((TORRELIOEletronicJobVO)(_job as TorrelioMDFeJobVO)).B2BEmailAccountId = eForms.VO.Util.InitField.iNumberOpt;

			DoOperation();
		}

		/// <summary>
		/// Stores the chosen body/subject Id for regular B2B mails.
		/// </summary>
		private void btnFindBodySubject_Click(object sender, EventArgs e)
		{
			EmailBodySubjectSelectionDialog dlg = new EmailBodySubjectSelectionDialog();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				txtB2BBodySubject.Text = dlg.BodySubject.Name;
				(_job as TorrelioMDFeJobVO).B2BBodySubjectId = dlg.BodySubject.Id;
			}

			DoOperation();
		}

		/// <summary>
		/// Same as above, but for the cancellation mail.
		/// </summary>
		private void btnFindCancBodySubject_Click(object sender, EventArgs e)
		{
			EmailBodySubjectSelectionDialog dlg = new EmailBodySubjectSelectionDialog();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				txtB2BCancBodySubject.Text = dlg.BodySubject.Name;
				(_job as TorrelioMDFeJobVO).B2BCancBodySubjectId = dlg.BodySubject.Id;
			}

			DoOperation();
		}

		private void btnClearBodySubject_Click(object sender, EventArgs e)
		{
			txtB2BBodySubject.Text = string.Empty;
			(_job as TorrelioMDFeJobVO).B2BBodySubjectId = eForms.VO.Util.InitField.iNumberOpt;

			DoOperation();
		}

		private void btnClearCancBodySubject_Click(object sender, EventArgs e)
		{
			txtB2BCancBodySubject.Text = string.Empty;
			(_job as TorrelioMDFeJobVO).B2BCancBodySubjectId = eForms.VO.Util.InitField.iNumberOpt;

			DoOperation();
		}

		/// <summary>
		/// After validation, the user must confirm if a package was already generated. If the job's
		/// links hold no Forms output connection, a localhost Forms connection is created, saved
		/// and linked, and then the older print flow runs. Otherwise, the Forms connection selected
		/// in the tree decides between the new flow (local directory set) and the older one.
		/// </summary>
		private void btnRemotePrint_Click(object sender, EventArgs e)
		{
			if (ValidateBasicJobInfoToRemtoPrint())
			{
				#region Remote Print Package Generation 

				if (((TORRELIOEletronicJobVO)_job).RemotePrintPackageGenerated)
				{
					if (System.Windows.Forms.MessageBox.Show("Pacote do Remote Print já gerado para o Job, deseja gerar novo pacote?", "Remote Print", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
					{
						return;
					}
				}

				if (!Utility.LinkContainsFormsOutputConnections(_job.TORRELIOLinkComponent))
				{
					// The folder name is the job key for database input and the job name
					// otherwise. GetHashCode on the enum gives its underlying integer, which is
					// compared with kind. Example: working path C:\rp with database input key "K1"
					// gives C:\rp\K1.
					string localdir = GeneralSettings.Instance.RemotePrintConfig.WorkingPath;

					FormConnectionVO conn = new FormConnectionVO
					{
						Print = true,
						destAddress = "localhost",
						LocalDirectory = localdir + "\\" + ((_job.InputConnection.kind == InputConnectionType.DataBaseInput.GetHashCode()) ? _job.JobKey : this.Job.jobName)
					};

					FormsDialog dlg = new FormsDialog { FormConn = conn };
					if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
					{
						conn = dlg.FormConn;
						// The user may change the directory in the dialog, so it is created only
						// after OK, and before the connection is stored.
						if (!Directory.Exists(conn.LocalDirectory))
						{
							Directory.CreateDirectory(conn.LocalDirectory);
						}

						// The connection is inserted before being linked to the job. DoOperation
						// and UpdateFormulariesDocs run before the package dialog opens.
						_outputConnectionService.InsertFormsConnection(conn);
						var newLink = new TORRELIOLinkComponentVO { OutputConnection = conn };
						AddOutputConnection(newLink);

						DoOperation();
						_service.UpdateFormulariesDocs(_job);
						RunOldPrintServiceAction();
					}
				}
				else
				{
					// Only the first selected node is used, and its DataKey is cast to
					// TORRELIOLinkComponentVO.
					if (treeOutputConn.SelectedNodes.Count > 0)
					{
						var link = (TORRELIOLinkComponentVO)treeOutputConn.SelectedNodes[0].DataKey;
						var formConn = link.OutputConnection as FormConnectionVO;
						if (formConn != null)
						{
							string localdir = formConn.LocalDirectory;

							// A blank local directory falls back to the older flow, which is keyed
							// on the job key or job name.
							if (!string.IsNullOrWhiteSpace(localdir))
							{
								RunNewRemotePrintAction(localdir);
							}
							else
							{
								RunOldPrintServiceAction();
							}
						}
						else
						{
							System.Windows.Forms.MessageBox.Show("Selecione uma saída do tipo Forms configurada no job", "Remote Print");
						}

					}
					else
					{
						System.Windows.Forms.MessageBox.Show("Selecione uma saída do tipo Forms configurada no job", "Remote Print");
					}
				}
				#endregion
			}
		}

		/// <summary>
		/// The product name passed twice to the dialog is the last folder of localdir; for example,
		/// C:\rp\K1 gives "K1". Only a dialog reporting success refreshes the formulary docs and
		/// marks the package as generated.
		/// </summary>
		private void RunNewRemotePrintAction(string localdir)
		{
			var product = new DirectoryInfo(localdir).Name;

			RemotePrintDialog dlg = new RemotePrintDialog(product, product);
			dlg.ShowDialog();

			if (dlg != null && dlg.TaskSucessfulyCompleted)
			{
				_service.UpdateFormulariesDocs(_job);
				((TORRELIOEletronicJobVO)_job).RemotePrintPackageGenerated = true;
				_confirmFormClosing = true;
			}
		}

		/// <summary>
		/// The first argument is the job key for database input and the job name otherwise; the
		/// second is always the job name. Success is handled the same way as in the new flow.
		/// </summary>
		private void RunOldPrintServiceAction()
		{
			RemotePrintDialog dlg = new RemotePrintDialog(_job.InputConnection.kind == InputConnectionType.DataBaseInput.GetHashCode() ? _job.JobKey : this.Job.jobName, this.Job.jobName);
			dlg.ShowDialog();
			if (dlg != null && dlg.TaskSucessfulyCompleted)
			{
				_service.UpdateFormulariesDocs(_job);
				((TORRELIOEletronicJobVO)_job).RemotePrintPackageGenerated = true;
				_confirmFormClosing = true;
			}
		}

		/// <summary>
		/// Checks run in order and stop at the first failure with a message. They require a job
		/// name, an input connection, a job key when the input is a database, a SEFAZ output
		/// connection with group enabled, and a portrait formulary with Id of at least 1.
		/// </summary>
		private bool ValidateBasicJobInfoToRemtoPrint()
		{
			if (string.IsNullOrWhiteSpace(_job.jobName))
			{
				System.Windows.Forms.MessageBox.Show("Antes de executar esta ação informe o nome para o job.");
				return false;
			}

			if (_job.InputConnection != null)
			{
				if (_job.InputConnection.kind == InputConnectionType.DataBaseInput.GetHashCode() && string.IsNullOrWhiteSpace(_job.JobKey))
				{
					System.Windows.Forms.MessageBox.Show("Por favor, preencha o campo “chave do job” na aba “Conversão” antes de seguir.");
					return false;
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("Antes de executar esta ação selecione uma conexão de entrada");
				return false;
			}

			if (!Utility.LinkContainsSefazGroupConnection(this.Job.TORRELIOLinkComponent))
			{
				System.Windows.Forms.MessageBox.Show("Antes de executar esta ação adicione uma conexão de saída SEFAZ com a opção “Grupo” habilitada.");
				return false;
			}

			if (((TorrelioMDFeJobVO)_job).PortraitFormularyMDFe.Id < 1)
			{
				System.Windows.Forms.MessageBox.Show("Antes de executar esta ação informe o formulário MDFe");
				return false;
			}

			return true;
		}

		/// <summary>
		/// The dialog receives the job's CNPJ and CPF lists, with null as the entry being edited.
		/// On OK, the grid is rebuilt: the first load clears the table and adds CNPJs, and the
		/// second appends CPFs.
		/// </summary>
		private void btnAddCNPJCPF_Click(object sender, EventArgs e)
		{
			TorrelioMDFeJobVO jobMdfe = (TorrelioMDFeJobVO)_job;

			CnpjCpfDialog dlg = new CnpjCpfDialog(jobMdfe.CNPJs, jobMdfe.CPFs, null);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				LoadCNPJsCPFs(dlg.lstCnpjs, true);
				LoadCNPJsCPFs(dlg.lstCpfs, false);
			}

			DoOperation();
			_confirmFormClosing = true;
		}

		/// <summary>
		/// Only the first selected row is edited. Its CNPJCPF text is passed both to the
		/// constructor and to the CnpjCpf property. Double-clicking a row also lands here.
		/// </summary>
		private void btnEditCNPJCPF_Click(object sender, EventArgs e)
		{
			TorrelioMDFeJobVO jobMdfe = (TorrelioMDFeJobVO)_job;

			var selectedRows = cnpjCPFGrid.Selected.Rows;
			if (selectedRows == null || selectedRows.Count == 0)
			{
				Utility.ShowError("Nenhum CNPJ / CPF selecionado para edição.");
				return;
			}

			string cnpjCpfSelecionado = selectedRows[0].Cells["CNPJCPF"].Value.ToString();

			CnpjCpfDialog dlgEditCnpjCpf = new CnpjCpfDialog(jobMdfe.CNPJs, jobMdfe.CPFs, cnpjCpfSelecionado);
			dlgEditCnpjCpf.CnpjCpf = cnpjCpfSelecionado;

			if (dlgEditCnpjCpf.ShowDialog() == DialogResult.OK)
			{
				LoadCNPJsCPFs(dlgEditCnpjCpf.lstCnpjs, true);
				LoadCNPJsCPFs(dlgEditCnpjCpf.lstCpfs, false);
			}

			DoOperation();
			_confirmFormClosing = true;
		}

		/// <summary>
		/// The value is removed from both lists, since the grid row does not record which list it
		/// came from. List.Remove deletes only the first occurrence and ignores absent values.
		/// Unlike add and edit, DoOperation is not called here.
		/// </summary>
		private void btnRemoveCNPJCPF_Click(object sender, EventArgs e)
		{
			TorrelioMDFeJobVO jobMdfe = (TorrelioMDFeJobVO)_job;

			var selectedRows = cnpjCPFGrid.Selected.Rows;
			if (selectedRows == null || selectedRows.Count == 0)
			{
				Utility.ShowError("Nenhum CNPJ / CPF selecionado para exclusão");
				return;
			}

			if (Utility.ShowQuestion("Confirma remoção do CNPJ / CPF selecionado?") == DialogResult.Yes)
			{
				string cnpjCPFremove = selectedRows[0].Cells["CNPJCPF"].Value.ToString();

				jobMdfe.CNPJs.Remove(cnpjCPFremove);
				jobMdfe.CPFs.Remove(cnpjCPFremove);

				LoadCNPJsCPFs(jobMdfe.CNPJs, true);
				LoadCNPJsCPFs(jobMdfe.CPFs, false);
			}
			_confirmFormClosing = true;
		}

		/// <summary>
		/// clearList must be true for the first list loaded and false for the next, or the second
		/// load would erase the first. Each string becomes one row, and the active cell and row
		/// appearances are reset afterwards.
		/// </summary>
		private void LoadCNPJsCPFs(List<string> cnpjCpf, bool clearList)
		{
			if (clearList)
			{
				dtCNPJsCPFs.Clear();
			}

			foreach (var pessoa in cnpjCpf)
			{
				dtCNPJsCPFs.Rows.Add(pessoa);
			}

			cnpjCPFGrid.DisplayLayout.Override.ActiveCellAppearance.Reset();
			cnpjCPFGrid.DisplayLayout.Override.ActiveRowAppearance.Reset();
		}

		private void cnpjCPFGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			btnEditCNPJCPF_Click(sender, e);
		}

		/// <summary>
		/// Uploads each collected path as a PDF, tagged with the job key (empty when null) and the
		/// current user's name. Validation problems arrive as BusinessException and are shown as
		/// warnings. Other errors are logged and shown. An error partway through stops the loop
		/// after earlier files were already sent.
		/// </summary>
		private void btnPublishForms_Click(object sender, EventArgs e)
		{
			try
			{
				List<string> forms = new List<string>();

				if (_job is TorrelioMDFeJobVO)
				{
					FillFormsList(forms, ((TorrelioMDFeJobVO)_job).PortraitFormularyMDFe);
					FillFormsList(forms, ((TorrelioMDFeJobVO)_job).PortraitContingencyFormularyMDFe);
				}

				ValidateActiveForms(forms);

				string jobKey = _job.JobKey ?? string.Empty;

				foreach (string form in forms)
				{
					var fileData = File.ReadAllBytes(form);

					_datacenterService.PublishDatacenterFile(
						(ConfigDatabaseConnectionVO)GeneralSettings.Instance.DatacenterConnectionConfig,
						Path.GetFileName(form), fileData, DatacenterFileType.PDF, jobKey, ConnectorMain.Instance.User.Name);
				}

				Utility.ShowInformation("Publicação de formulários finalizada com sucesso.");
			}
			catch (BusinessException ex)
			{
				Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
			}
			catch (Exception ex)
			{
				uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Connector Settings");
				Utility.ShowError("Erro no processamento: " + ex.Message);
			}
		}

		/// <summary>
		/// Throws when the list is null or empty. Otherwise it collects every missing path, picks a
		/// singular or plural heading by count, and appends each path on its own line. Example: two
		/// missing files give the plural heading followed by both paths.
		/// </summary>
		private void ValidateActiveForms(List<string> forms)
		{
			if (forms == null || forms.Count == 0)
			{
				throw new BusinessException("Não foram encontrados formulários configurados");
			}
			else
			{
				List<string> notFoundForms = new List<string>();
				foreach (string form in forms)
				{
					if (!File.Exists(form))
					{
						notFoundForms.Add(form);
					}
				}

				if (notFoundForms.Count > 0)
				{
					string msg = notFoundForms.Count == 1 ? "Não é possível processar a publicação, pois não foi encontrado o seguinte arquivo:" : "Não é possível processar a publicação, pois não foram encontrados os seguintes arquivos:";
					foreach (string form in notFoundForms)
					{
						msg += Environment.NewLine + form;
					}

					throw new BusinessException(msg);
				}
			}
		}

		/// <summary>
		/// Reads the first- and second-page files of the rail, road, waterway and air modals. A
		/// null formulary adds nothing.
		/// </summary>
		private void FillFormsList(List<string> forms, FormularyMDFe fm)
		{
			if (fm != null)
			{
				VerifyFormularyToAdd(forms, fm.RailRoadModal.FileNameFirstPage);
				VerifyFormularyToAdd(forms, fm.RailRoadModal.FileNameSecondPage);
				VerifyFormularyToAdd(forms, fm.RoadModal.FileNameFirstPage);
				VerifyFormularyToAdd(forms, fm.RoadModal.FileNameSecondPage);
				VerifyFormularyToAdd(forms, fm.WayWaterModal.FileNameFirstPage);
				VerifyFormularyToAdd(forms, fm.WayWaterModal.FileNameSecondPage);
				VerifyFormularyToAdd(forms, fm.WayAirModal.FileNameFirstPage);
				VerifyFormularyToAdd(forms, fm.WayAirModal.FileNameSecondPage);
			}
		}

		/// <summary>
		/// Skips null or empty names and paths already listed, so a file shared by both formularies
		/// is published once.
		/// </summary>
		private void VerifyFormularyToAdd(List<string> forms, string formToAdd)
		{
			if (!string.IsNullOrEmpty(formToAdd) && !forms.Contains(formToAdd))
			{
				forms.Add(formToAdd);
			}
		}

		/// <summary>
		/// Enabling this option needs database structures. If they are missing and cannot be
		/// created, or the database call throws, the box is unchecked again. In every case,
		/// chkWaitCancOrCloseEvents is enabled only when this box ends checked, and it is always
		/// cleared.
		/// </summary>
		private void chkWaitPendingCancOrCloseEvents_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (chkWaitPendingCancOrCloseEvents.Checked)
				{
					// CreateDatabaseStructure is attempted only when DatabaseStructureExists
					// returns false.
					if (!_mdfeControlService.DatabaseStructureExists() && !_mdfeControlService.CreateDatabaseStructure())
					{
						System.Windows.Forms.MessageBox.Show("A opção não poderá ser habilitada pois o usuário de banco do sistema não possui permissões suficientes para criar novos objetos no banco. Favor entrar em contato com o suporte.", "Falha ao ativar opção", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
						chkWaitPendingCancOrCloseEvents.Checked = false;
					}
				}
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show("A opção não poderá ser habilitada pois ocorreu um erro inesperado ao contactar a base de dados. Favor entrar em contato com o suporte.", "Falha ao ativar opção", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				chkWaitPendingCancOrCloseEvents.Checked = false;
			}

			chkWaitCancOrCloseEvents.Enabled = chkWaitPendingCancOrCloseEvents.Checked;
			chkWaitCancOrCloseEvents.Checked = false;
			DoOperation();
		}

		#endregion Fields Tab

		#region Formatting Tab

		private void cmbNomenclature_ValueChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Text that matches no name in _exportFileFormatList and is not blank resets the value to
		/// 0; blank text is left as is. Example: typing "xyz" resets the value.
		/// </summary>
		private void cmbNomenclature_Leave(object sender, EventArgs e)
		{
					var currentText = cmbNomenclature.Text == null ? String.Empty : cmbNomenclature.Text;

			if (!_exportFileFormatList.Select(x => x.Name).ToList().Contains(currentText))
			{
				if (!string.IsNullOrWhiteSpace(currentText))
				{
					cmbNomenclature.Value = 0;
			}
			}

			DoOperation();
		}

		/// <summary>
		/// The certificate is kept in _certificate rather than on _job, and DoOperation runs only
		/// on OK.
		/// </summary>
		private void btnSelecJobCertificate_Click(object sender, EventArgs e)
		{
			CertificatesSelectDialog dlg = new CertificatesSelectDialog();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				txtCertificateName.Text = dlg.Certificate.Nome;
				_certificate = dlg.Certificate;

				DoOperation();
			}
		}

		/// <summary>
		/// On OK the logo object is stored on the job; the clear button below sets it to null.
		/// </summary>
		private void btnSelectLogo_Click(object sender, EventArgs e)
		{
			LogoSelectDialog dlg = new LogoSelectDialog();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				txtLogoName.Text = dlg.Logo.Name;
				_job.Logo = dlg.Logo;

				DoOperation();
			}
		}

		private void btnClearLogo_Click(object sender, EventArgs e)
		{
			txtLogoName.Text = string.Empty;
			_job.Logo = null;

			DoOperation();
		}

		/// <summary>
		/// ValidateAdReprint warns and unchecks the reprint box whenever it is checked, without
		/// looking at the integration box or _setting. The next line re-enables the box, so it ends
		/// enabled, and unchecked if it had been checked.
		/// </summary>
		private void chkHandleResentDocumentAsIntegration_CheckedChanged_1(object sender, EventArgs e)
		{
			ValidateAdReprint();
			chkHandleResentDocumentAsReprint.Enabled = true;

			DoOperation();
		}

		private void ValidateAdReprint()
		{
			if (chkHandleResentDocumentAsReprint.Checked)
			{
				Utility.ShowMessageBox("As opções 'Gerar integrações de status final para reenvios' e 'Tratar documento reenviado como reimpressão'  estão ativas e com isto a opção 'Tratar documento reenviado como reimpressão'  perde a sua validade", MessageEnum.Warning);
				chkHandleResentDocumentAsReprint.Enabled = false;
				chkHandleResentDocumentAsReprint.Checked = false;
			}
		}

		/// <summary>
		/// Same selection flow as the portrait pickers, but stores LandscapeFormularyMDFe.
		/// </summary>
		private void btnLandscapeFormulary_Click(object sender, EventArgs e)
		{
			SelectMDFeFormularyDialog dlg = new SelectMDFeFormularyDialog();
			dlg.FormularyMDFe = new FormularyMDFe();
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				txtLandscapeFormularyMDFe.Text = dlg.FormularyMDFe.SettingsName;
                ((TorrelioMDFeJobVO)_job).LandscapeFormularyMDFe = dlg.FormularyMDFe;
			}
			DoOperation();
		}

		#endregion Formatting Tab
	}
}
