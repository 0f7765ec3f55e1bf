/*
 * Event handlers for a form that edits a CT-e OS entry job. They pick the Cold output connection,
 * the integration DLL and integration, the input source (file, database or e-mail account), the
 * allowed and blocked CNPJ lists, the SVCRS and SVCSP CT-e connections, the formulary, the
 * certificate and the logo, and they sync DFe CNPJs on save. Edits are written straight onto _job,
 * while _coldConnectionlist is kept in step with treeOutputConn, and each node's DataKey names its
 * dictionary key. The setting flag stops value changes made while it is true from marking the form
 * dirty through _confirmFormClosing. Nearly every handler ends with DoOperation, so that call runs
 * against the state just changed.
 */
namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTeOS
{
	using inPactum.WindowsForms.Controls.DataGrid;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinEditors;
	using Infragistics.Win.UltraWinExplorerBar;
	using Infragistics.Win.UltraWinGrid;
	using Infragistics.Win.UltraWinTabControl;
	using Infragistics.Win.UltraWinTree;
	using JalvaTec.Connector.Settings.Main;
	using JalvaTec.Connector.Settings.Util;
	using JalvaTec.eForms.Connector.Settings.Controls.ERPJob;
	using JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe;
	using JalvaTec.eForms.Connector.Settings.Controls.Job.Generic;
	using JalvaTec.eForms.Connector.Settings.Util;
	using JalvaTec.eForms.DataServices.XmlData.ValueObjects;
	using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
	using JalvaTec.eForms.New.Core.Business;
	using JalvaTec.eForms.New.Core.Contracts.DataAccess;
	using JalvaTec.eForms.Remoting;
	using JalvaTec.eForms.Services;
	using JalvaTec.eForms.Services.Business;
	using JalvaTec.eForms.Services.Business.Broker;
	using JalvaTec.eForms.Services.Business.Certificate;
	using JalvaTec.eForms.Services.Business.CTeFormColdConnection;
	using JalvaTec.eForms.Services.Business.DFeIntegration;
	using JalvaTec.eForms.Services.Business.DotNetExecutor;
	using JalvaTec.eForms.Services.Business.EntryCTe;
	using JalvaTec.eForms.Services.Business.EntryCTeOS;
	using JalvaTec.eForms.Services.Business.ERPType;
	using JalvaTec.eForms.Services.Business.ExportFileFormat;
	using JalvaTec.eForms.Services.Business.FormToDBConnectionCTe;
	using JalvaTec.eForms.Services.Business.Integration;
	using JalvaTec.eForms.Services.Business.Job;
	using JalvaTec.eForms.Services.Business.JobSchedule;
	using JalvaTec.eForms.Services.Business.Kind;
	using JalvaTec.eForms.Services.Business.OutputConnection;
	using JalvaTec.eForms.Services.Business.Warning;
	using JalvaTec.eForms.VO.ColdConnection;
	using JalvaTec.eForms.VO.Connection;
	using JalvaTec.eForms.VO.Connection.Database;
	using JalvaTec.eForms.VO.Connection.InputConnection;
	using JalvaTec.eForms.VO.Connection.OutputConnection;
	using JalvaTec.eForms.VO.ExportFileFormat;
	using JalvaTec.eForms.VO.Job;
	using JalvaTec.eForms.VO.JobSchedule;
	using JalvaTec.eForms.VO.Kind;
	using JalvaTec.eForms.VO.Log;
	using JalvaTec.eForms.VO.Warning;
	using JalvaTec.Services.Business.Integration;
	using JalvaTec.Services.Business.OutputConnection;
	using JalvaTec.Services.Connection;
	using JalvaTec.Services.RecordEnvironment;
	using JalvaTec.Services.Util;
	using JalvaTec.Util;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;

	public partial class TORRELIOEntryCTeOSJobDialog : Form
	{
		/// <summary>
		/// Adds a Cold connection picked by the user to both the tree and _coldConnectionlist, and
		/// refuses any whose lowercased metadata file name contains neither the CTEOS nor the
		/// CTEEntrada marker.
		/// </summary>
		private void AddOutputConnection(ColdConnectionVO con)
		{
			// The node key joins the id and the runtime type name, so id 7 gives "7" followed by
			// the full type name, and the same id from another connection type gets a different
			// key.
			UltraTreeNode node = new UltraTreeNode(con.id.ToString() + con.GetType().ToString(), con.name);

			try
			{
				if (con.metadataFile.ToLower().IndexOf(CTEOS) != -1 || con.metadataFile.ToLower().IndexOf(CTEEntrada) != -1)
				{
					// When both markers appear in the metadata file name, CTEOS wins here.
					string dataKey = (con.metadataFile.ToLower().Contains(CTEOS) ? CTEOS : CTEEntrada);

					// Either key blocks the other, so the dictionary holds at most one Cold
					// connection after an add: with a CTEOS entry stored, adding an entry-type
					// connection is also refused.
					if (_coldConnectionlist.ContainsKey(dataKey) || dataKey == CTEOS && _coldConnectionlist.ContainsKey(CTEEntrada) || dataKey == CTEEntrada && _coldConnectionlist.ContainsKey(CTEOS))
					{
						Utility.ShowMessageBox("Já foi inserida uma conexão Cold deste tipo", MessageEnum.Error);
						return;
					}
					// The event table check may prompt the user; if the user refuses or the check
					// fails, nothing is added to the list or the tree.
					if (!ColdEventTableReady(con))
					{
						return;
					}
					// Stores the entry under dataKey and gives the node the same DataKey, so
					// removeButton_Click and editButton_Click can reach the entry from the
					// selected node.
					_coldConnectionlist.Add(dataKey, con);
					node.DataKey = dataKey;
					treeOutputConn.Nodes.Add(node);
				}
				else
					Utility.ShowMessageBox("São permitidas apenas saídas cold CT-e OS", MessageEnum.Error);
			}
			catch (Exception ex)
			{
				// Any exception in the block is shown in a message box instead of propagating out
				// of the handler.
				Utility.ShowMessageBox("Erro ao adicionar conexão Cold: " + ex.Message, MessageEnum.Error);
			}
		}

		/// <summary>
		/// Removes the selected Cold connection after the user confirms, dropping its dictionary
		/// entry by the node's DataKey before removing the node itself.
		/// </summary>
		private void removeButton_Click(object sender, EventArgs e)
		{
			if (Utility.ShowMessageBox("Deseja remover este item da lista de conexões de saída selecionadas para este Job?", MessageEnum.Question) == DialogResult.Yes)
			{
				// Precondition: a node must be selected, because SelectedNodes[0] is read without
				// a count check.
				string key = treeOutputConn.SelectedNodes[0].DataKey.ToString();

				_coldConnectionlist.Remove(key);

				treeOutputConn.SelectedNodes[0].Remove();
				DoOperation();
				// Outside the central environment, the job's CT-e OS formulary is cleared along
				// with the Cold connection.
				if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
				{
					this._job.FormularyCTeOS = null;
				}
				_confirmFormClosing = true;
			}
		}

		/// <summary>
		/// Opens the Cold selection dialog to replace the selected connection; the current value is
		/// kept in oldOutput so EditConnectionNode can write it back if the replacement fails.
		/// </summary>
		private void editButton_Click(object sender, EventArgs e)
		{
			JalvaTec.Connector.Settings.Controls.Connection.ColdSelectionDialog selection = new JalvaTec.Connector.Settings.Controls.Connection.ColdSelectionDialog();
			// The selected node's DataKey must be a key in _coldConnectionlist, as
			// AddOutputConnection and EditConnectionNode keep it.
			ColdConnectionVO coldConnectionVO = _coldConnectionlist[treeOutputConn.SelectedNodes[0].DataKey.ToString()];
			oldOutput = coldConnectionVO;

			if (selection.ShowDialog(this) == DialogResult.OK)
			{
				EditConnectionNode(oldOutput, selection.Cold);
			}
			setting = true;
			setting = false;
			DoOperation();
			// The form is marked dirty even when the dialog is cancelled.
			_confirmFormClosing = true;
		}

		/// <summary>
		/// A double-click on a CNPJ grid row runs the same edit flow as the edit button.
		/// </summary>
		private void AddDoubleClickCnpjRow(object sender, DoubleClickRowEventArgs e)
		{
			EditCnpj();
		}

		/// <summary>
		/// A double-click on a blocked-CNPJ grid row runs the same edit flow as its edit button.
		/// </summary>
		private void AddDoubleClickCnpjBlockRow(object sender, DoubleClickRowEventArgs e)
		{
			EditBlockCNPJ();
		}

		/// <summary>
		/// Points the Cold service at the connection and makes sure its event table exists, offering to
		/// create it; false, with the reason shown, when the connection can't be attached.
		/// </summary>
		private bool ColdEventTableReady(ColdConnectionVO con)
		{
			// ConnectionData must be set before TableExists and CreateEventTable are called,
			// because both act on this connection.
			_coldService.ConnectionData = con;
			//Se cold incluida não existir ainda, oferece a criação das tabelas necessárias.
			try
			{
				// The event table name is the connection's table name plus "_EVT", so a table
				// named "DOCS" is checked as "DOCS_EVT".
				if (!_coldService.TableExists($"{con.tablename}_EVT"))
				{
					if (Utility.ShowQuestion(string.Format("A conexão Cold '{0}' ID {1} ainda não possui a estrutura para armazenamento de eventos criada.\nDeseja criar esta estrutura agora?", con.name, con.id)) == DialogResult.Yes)
					{
						try
						{
							// CreateEventTable receives the base table name, not the "_EVT" name
							// checked above.
							_coldService.CreateEventTable(con.tablename);
							Utility.ShowInformation(string.Format("Estrutura de eventos criada com sucesso para a conexão Cold '{0}'.", con.name));
						}
						catch (Exception ex)
						{
							// A failed creation is written out through uUtil and blocks attaching
							// the connection to the job.
							Utility.ShowMessageBox(string.Format("A conexão Cold '{0}' não pode ser ligada ao job,\npois não foi possível criar a estrutura de armazenamento de eventos\nno seu banco de dados.", con.name), MessageEnum.Warning);
							uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms Connector Settings");
							return false;
						}
					}
					else
					{
						Utility.ShowMessageBox(string.Format("A conexão Cold '{0}' não pode ser ligada ao job, pois a mesma\nainda não possui a estrutura para armazenamento de eventos criada.", con.name), MessageEnum.Warning);
						return false;
					}
				}
			}
			catch (Exception ex)
			{
				// This outer catch covers errors from TableExists, such as a database that cannot
				// be reached.
				Utility.ShowMessageBox(string.Format("A conexão Cold '{0}' não pode ser ligada ao job, pois não foi possível\nconectar no seu banco de dados para verificar a estrutura de armazenamento de eventos.", con.name), MessageEnum.Warning);
				uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms Connector Settings");
				return false;
			}
			// Reached only when the event table already existed or was just created.
			return true;
		}

		/// <summary>
		/// Replaces the selected node's Cold connection with newValue after the same marker and
		/// event-table checks as AddOutputConnection; when the checks fail, the node and dictionary
		/// keep the old connection.
		/// </summary>
		private void EditConnectionNode(ColdConnectionVO oldValue, ColdConnectionVO newValue)
		{
			if (newValue.metadataFile.ToLower().IndexOf(CTEOS) == -1 && newValue.metadataFile.ToLower().IndexOf(CTEEntrada) == -1)
			{
				Utility.ShowMessageBox("São permitidas apenas saídas cold CT-e OS", MessageEnum.Error);
				return;
			}
			if (!ColdEventTableReady(newValue))
			{
				return;
			}
			try
			{
				// The node key is set first, and any exception from here to the end of the block
				// lands in the catch, which reports it as the connection already being selected.
				treeOutputConn.SelectedNodes[0].Key = newValue.id.ToString() + newValue.GetType().ToString();

				// The old entry is removed under the marker found in its own metadata file, with
				// CTEEntrada checked first.
				if (oldValue.metadataFile.ToLower().IndexOf(CTEEntrada) != -1)
				{
					_coldConnectionlist.Remove(CTEEntrada);
				}
				else if (oldValue.metadataFile.ToLower().IndexOf(CTEOS) != -1)
				{
					_coldConnectionlist.Remove(CTEOS);
				}

				// Unlike AddOutputConnection, this check gives CTEEntrada priority, and any
				// metadata file without the entry marker maps to CTEOS.
				string key = (newValue.metadataFile.ToLower().IndexOf(CTEEntrada) != -1 ? CTEEntrada : CTEOS);

				treeOutputConn.SelectedNodes[0].DataKey = key;
				// Uses indexer assignment rather than Add, so it overwrites whatever is stored
				// under key.
				_coldConnectionlist[key] = newValue;

				treeOutputConn.SelectedNodes[0].Text = newValue.name;
			}
			catch
			{
				Utility.ShowMessageBox("Esta conexão já está selecionada para este Job", MessageEnum.Information);
				ColdConnectionVO entryCTe = oldOutput;
				// Restore trace: the old connection sits under CTEOS and the Key assignment throws
				// before any removal, so CTEEntrada is absent, key becomes CTEOS, and oldOutput is
				// written back under it.
				string key = (this._coldConnectionlist.ContainsKey(CTEEntrada) ? CTEEntrada : CTEOS);
				treeOutputConn.SelectedNodes[0].DataKey = key;
				_coldConnectionlist[key] = entryCTe;

				return;
			}
			// Child nodes are cleared only after a successful replace.
			treeOutputConn.SelectedNodes[0].Nodes.Clear();
		}

		/// <summary>
		/// Rebuilds the Cold connection map from the saved job. The map has at most one entry and
		/// is empty when CTeColdConnectionID is 0 or FindColdByCode returns null.
		/// </summary>
		private Dictionary<string, ColdConnectionVO> GetColdConnections()
		{
			Dictionary<string, ColdConnectionVO> coldconns = new Dictionary<string, ColdConnectionVO>();

			if (this._job.XMLConfig.CTeColdConnectionID != 0)
			{
				var conn = this._outputConnectionService.FindColdByCode(this._job.XMLConfig.CTeColdConnectionID);
				if (conn != null)
				{
					// Keys follow EditConnectionNode's rule, so any connection without the entry
					// marker is filed under CTEOS.
					string key = (conn.metadataFile.ToLower().IndexOf(CTEEntrada) != -1 ? CTEEntrada : CTEOS);
					coldconns.Add(key, conn);
				}
			}

			return coldconns;
		}

		/// <summary>
		/// Opens integration selection with the dialog filtered by a type inferred from the DLL
		/// path; nothing happens when txtDll is empty.
		/// </summary>
		private void btnFindIntegration_Click(object sender, EventArgs e)
		{
			string dllPath = txtDll.Text.ToLower();
			if (!string.IsNullOrEmpty(dllPath))
			{
				IntegrationType integrationType = IntegrationType.Default;

				// The lowercased full path is searched, so "C:\libs\DatabaseIntegration.dll"
				// contains "databaseintegration" and gives Database.
				if (dllPath.Contains("defaultintegration") || dllPath.Contains("incepaintegration"))
					integrationType = IntegrationType.Default;
				else if (dllPath.Contains("databaseintegration"))
					integrationType = IntegrationType.Database;
				else
					integrationType = IntegrationType.Custom;

				JalvaTec.Connector.Settings.Controls.EEIntegration.IntegrationSelectionDialog selection = new JalvaTec.Connector.Settings.Controls.EEIntegration.IntegrationSelectionDialog(integrationType);
				
				if (selection.ShowDialog() == DialogResult.OK)
				{
					// The job's integration is replaced and shown only when the user presses OK.
					_job.Integration = selection.Integration;
					txtIntegration.Text = _job.Integration.Name;
					
					DoOperation();
				}
			}
		}

		private void btnCleanDLL_Click(object sender, EventArgs e)
		{
			txtDll.Text = string.Empty;
			// Clears the job's file integration, while _job.Integration is left as it is in this
			// handler.
			_job.FileIntegration = null;

			DoOperation();
		}

		/// <summary>
		/// Recomputes whether an integration can be chosen for the DLL in txtDll: only Default and
		/// Database DLLs enable the integration box and its find button.
		/// </summary>
		private void txtDll_ValueChanged(object sender, EventArgs e)
		{
			if (!setting)
			{
				_confirmFormClosing = true;
			}
			bool enabled = false;

			if (!string.IsNullOrEmpty(txtDll.Text))
			{
				// FileInfo is used only to take the file name, so "C:\libs\MyCustom.dll" gives
				// "mycustom.dll", which is Custom, which disables both controls and clears the
				// integration text.
				FileInfo dllFile = new FileInfo(txtDll.Text);

				string dllPath = dllFile.Name.ToLower();

				IntegrationType integrationType = IntegrationType.Custom;
				
				if (!string.IsNullOrEmpty(dllPath))
				{
					if (dllPath.Contains("defaultintegration") || dllPath.Contains("incepaintegration"))
						integrationType = IntegrationType.Default;
					else if (dllPath.Contains("databaseintegration"))
						integrationType = IntegrationType.Database;
					else
						integrationType = IntegrationType.Custom;
				}

				enabled = integrationType != IntegrationType.Custom;
				txtIntegration.Enabled = enabled;
				btnFindIntegration.Enabled = enabled;
			}

			// With empty text, enabled stays false, so the integration text is cleared but both
			// controls keep their current Enabled state.
			if (!enabled)
				txtIntegration.Text = string.Empty;
			DoOperation();
		}

		private void txtIntegration_ValueChanged(object sender, EventArgs e)
		{
			if (!setting)
			{
				_confirmFormClosing = true;
			}
			// The clean button is enabled only while an integration name is shown.
			btnCleanIntegration.Enabled = !string.IsNullOrEmpty(txtIntegration.Text);
			DoOperation();
		}

		private void btnCleanIntegration_Click(object sender, EventArgs e)
		{
			// Clears the integration from both the text box and the job, then moves focus to the
			// find button.
			txtIntegration.Text = string.Empty;
			_job.Integration = null;
			btnFindIntegration.Focus();

			DoOperation();
		}

		#region Eventos de seleção de Input Connection (Origem)
		/// <summary>
		/// Opens the picker that matches the checked source radio button. File and database pick an
		/// input connection, and the two e-mail modes pick an account, with the third constructor
		/// argument true for exclusive and false for shared.
		/// </summary>
		private void btnInput_Click(object sender, EventArgs e)
		{
			if (rbFile.Checked)
			{
				JalvaTec.Connector.Settings.Controls.Connection.SelectInputConnectionDialog selection = new JalvaTec.Connector.Settings.Controls.Connection.SelectInputConnectionDialog(JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum.File, true,
					this._job.kind, _currentConnectionId, (JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job, false, true);
				if (selection.ShowDialog(this) == DialogResult.OK)
				{
					_job.InputConnection = selection.Connection;
					// A null connection from the dialog is shown as empty text.
					txtInputConn.Value = _job.InputConnection == null ? string.Empty : _job.InputConnection.name;
				}
			}
			else if (rbEmailExclusive.Checked)
			{
				JalvaTec.Connector.Settings.Controls.General.EmailAccountSelectionDialog email = new JalvaTec.Connector.Settings.Controls.General.EmailAccountSelectionDialog(false, FindExecutorByJobId(_job.id), true, _job.id);
				if (email.ShowDialog() == DialogResult.OK)
				{
					emailExclusive = email.EmailAccount;
					txtInputConn.Text = emailExclusive.Email;
					// An e-mail source replaces any input connection on the job, and the account
					// is held in emailExclusive or emailShared instead.
					_job.InputConnection = null;
				}
			}
			else if (rbEmailShared.Checked)
			{
				JalvaTec.Connector.Settings.Controls.General.EmailAccountSelectionDialog email = new JalvaTec.Connector.Settings.Controls.General.EmailAccountSelectionDialog(false, FindExecutorByJobId(_job.id), false, _job.id);
				if (email.ShowDialog() == DialogResult.OK)
				{
					emailShared = email.EmailAccount;
					txtInputConn.Text = emailShared.Email;
					_job.InputConnection = null;
				}
			}
			else if (rbDatabase.Checked)
			{
				JalvaTec.Connector.Settings.Controls.Connection.SelectInputConnectionDialog selection = new JalvaTec.Connector.Settings.Controls.Connection.SelectInputConnectionDialog(JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum.Database, true,
					this._job.kind, _currentConnectionId, (JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job, false, true);
				if (selection.ShowDialog(this) == DialogResult.OK)
				{
					_confirmFormClosing = true;
					_job.InputConnection = selection.Connection;
					txtInputConn.Value = _job.InputConnection == null ? string.Empty : _job.InputConnection.name;
				}
			}
			// DoOperation runs even when the dialog is cancelled or no radio button is checked.
			DoOperation();
		}
		#endregion
		
		private void btnDllFind_Click(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// Only the path text is set here; the DLL's integration type is worked out by
				// txtDll_ValueChanged.
				txtDll.Text = openFileDialog.FileName;
				DoOperation();
			}
		}
		
		/// <summary>
		/// When the user switches the source kind, every stored source (the text, both e-mail
		/// accounts and the input connection) is discarded so a value of the old kind cannot stay
		/// attached; while setting is true they are kept.
		/// </summary>
		private void rbtInput_ValueChanged(object sender, EventArgs e)
		{
			if (!setting)
			{
				_confirmFormClosing = true;
				//Resetando o valor da origem para evitar bugs ao inserir manualmente no banco de dados
				txtInputConn.Text = string.Empty;
				emailShared = null;
				emailExclusive = null;

				_job.InputConnection = null;
			}

			DoOperation();
		}

		#region CNPJ
		private void btnAddCNPJ_Click(object sender, EventArgs e)
		{
			// The dialog receives the current CNPJ list, and the new CNPJ is added and the form
			// marked dirty only on OK.
			CnpjDialog cnpjDialog = new CnpjDialog(this._cnpjControl.GetAllCnpj());
			if (cnpjDialog.ShowDialog(this) == DialogResult.OK)
			{
				_confirmFormClosing = true;
				this._cnpjControl.AddCnpj(cnpjDialog.Cnpj);
			}
			DoOperation();
		}

		private void btnEditCNPJ_Click(object sender, EventArgs e)
		{
			EditCnpj();
		}

		/// <summary>
		/// Shared by the edit button and the row double-click: the selected CNPJ is preloaded, and
		/// UpdateCnpj receives the new value first and then the old value it replaces.
		/// </summary>
		private void EditCnpj()
		{
			string oldCnpj = this._cnpjControl.SelectedCnpj();
			if (!string.IsNullOrEmpty(oldCnpj))
			{
				CnpjDialog _cnpjDialog = new CnpjDialog(this._cnpjControl.GetAllCnpj());
				_cnpjDialog.Cnpj = oldCnpj;

				if (_cnpjDialog.ShowDialog(this) == DialogResult.OK)
				{
					_confirmFormClosing = true;
					this._cnpjControl.UpdateCnpj(_cnpjDialog.Cnpj, oldCnpj);
				}
			}
			else
			{
				Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a edição", MessageEnum.Warning);
			}
			DoOperation();
		}

		private void btnRemoveCNPJ_Click(object sender, EventArgs e)
		{
			// Removal needs both a selection and a Yes answer, and the form is marked dirty only
			// when a CNPJ is actually removed.
			string cnpj = this._cnpjControl.SelectedCnpj();
			if (!string.IsNullOrEmpty(cnpj))
			{
				if (Utility.ShowMessageBox("Deseja remover este CNPJ?", MessageEnum.Question) == DialogResult.Yes)
				{
					this._cnpjControl.RemoveCnpj(cnpj);
					_confirmFormClosing = true;
				}
			}
			else
			{
				Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a remoção", MessageEnum.Warning);
			}
			DoOperation();
		}
		#endregion

		#region SVCRS CTe
		private void btnFindSVCRSCTe_Click(object sender, EventArgs e)
		{
			// The picker is limited to CT-e connections, which is why its result can be cast to
			// CteConnectionVO.
			JalvaTec.Connector.Settings.Controls.Connection.SelectOutputConnectionDialog selection = new JalvaTec.Connector.Settings.Controls.Connection.SelectOutputConnectionDialog(JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum.OnlyCTe, false, false, false, null);
			if (selection.ShowDialog(this) == DialogResult.OK)
			{
				_job.SVCRSConnection = (CteConnectionVO)selection.Connection;
				txtSVCRSCTeConnection.Value = _job.SVCRSConnection == null ? string.Empty : _job.SVCRSConnection.name;

				DoOperation();
			}
		}

		private void btnCleanSVCRSCTe_Click(object sender, EventArgs e)
		{
			// Clears the SVCRS connection from both the text box and the job.
			txtSVCRSCTeConnection.Text = string.Empty;
			_job.SVCRSConnection = null;

			DoOperation();
		}
		#endregion

		#region SVCSP CTe
		private void btnFindSVCSPCTe_Click(object sender, EventArgs e)
		{
			// Same flow as the SVCRS picker, but for the SVCSP connection.
			JalvaTec.Connector.Settings.Controls.Connection.SelectOutputConnectionDialog selection = new JalvaTec.Connector.Settings.Controls.Connection.SelectOutputConnectionDialog(JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum.OnlyCTe, false, false, false, null);
			if (selection.ShowDialog(this) == DialogResult.OK)
			{
				_job.SVCSPConnection = (CteConnectionVO)selection.Connection;
				txtSVCSPCTeConnection.Value = _job.SVCSPConnection == null ? string.Empty : _job.SVCSPConnection.name;

				DoOperation();
			}
		}

		private void btnCleanSVCSPCTe_Click(object sender, EventArgs e)
		{
			txtSVCSPCTeConnection.Text = string.Empty;
			_job.SVCSPConnection = null;

			DoOperation();
		}
		#endregion

		private void btnInputEvents_Click(object sender, EventArgs e)
		{
            // Picks a separate input connection for ERP files, limited to file or database kinds
            // and seeded with _currentEventConnectionId; its last two flags are the reverse of the
            // main input picker's.
            JalvaTec.Connector.Settings.Controls.Connection.SelectInputConnectionDialog selection = new JalvaTec.Connector.Settings.Controls.Connection.SelectInputConnectionDialog(
                JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum.OnlyFileAndDB, true, _job.kind,
                _currentEventConnectionId, (JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)_job, true, false);
			if (selection.ShowDialog(this) == DialogResult.OK)
			{
				_job.InputConnectionToERPFiles = selection.Connection;
				txtInputEventsConn.Value = _job.InputConnectionToERPFiles == null ? string.Empty : _job.InputConnectionToERPFiles.name;
			}
			DoOperation();
		}

		private void ultraButton2_Click(object sender, EventArgs e)
		{
			JalvaTec.Connector.Settings.Controls.CTeFormulary.SelectCTeOSFormularyDialog _cteDialog = new JalvaTec.Connector.Settings.Controls.CTeFormulary.SelectCTeOSFormularyDialog();

			// The dialog starts from a fresh FormularyCTeOS rather than the job's current one. On
			// OK the job takes the dialog's formulary and the box shows its SettingsName.
			_cteDialog.FormularyCTeOS = new FormularyCTeOS();

			if (_cteDialog.ShowDialog(this) == DialogResult.OK)
			{
				this.txtFormularyCTe.Text = _cteDialog.FormularyCTeOS.Config.SettingsName;
				this._job.FormularyCTeOS = _cteDialog.FormularyCTeOS;
			}

			DoOperation();
		}

		private void ultraButton1_Click(object sender, EventArgs e)
		{
			// Clears the CT-e OS formulary from both the text box and the job.
			this.txtFormularyCTe.Text = string.Empty;
			this._job.FormularyCTeOS = null;
			
			DoOperation();
		}

		private void cbNegativeManifestation_CheckedChanged(object sender, EventArgs e)
		{
			DoOperation();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// The CC-e path is copied only in the central environment and only when it is
			// non-empty, so an empty box keeps the job's previous value.
			if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && !string.IsNullOrEmpty(this._centralFormularyControl.txtCCePath.Text))
			{
				this._job.XMLConfig.CCe = this._centralFormularyControl.txtCCePath.Text;
			}

			if (this.chkDFeConsultNotReceivedDocuments.Checked)
			{
				// The config takes the certificate, consult kind and start date from the job as
				// TorrelioEntryJobVO, fixes the document kind to CT-e, and reads UF from
				// CTeDfeConnection, which must therefore be set whenever the box is checked.
				var config = new JalvaTec.eForms.VO.DFeService.DFeConfigVO()
				{
					Certificate = this._job.CertName,
					ConsultKind = ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)this._job).DFeConsultKind,
					StartConsultDate = ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)this._job).AuthDateDFeConsult,
					DocumentKind = JalvaTec.eForms.VO.DFeService.DFeDocumentKindEnum.CTe,
					UF = this._job.CTeDfeConnection.uf,
				};

				// certChanged compares _oldCertiticate with Job.CertName, so UpdateCnpjsDFe is
				// told whether the certificate differs as well as receiving the old and new CNPJ
				// lists.
				var certChanged = !this._oldCertiticate.Equals(this.Job.CertName);

				JalvaTec.eForms.Connector.Settings.Util.DFeHelper.UpdateCnpjsDFe(
					this._cnpjControl.GetAllCnpj(),
					this._oldDfeCnpjList,
					config,
					certChanged
					);
			}

			// With no Cold connection, DialogResult comes from JobContainsColdConnection on the
			// job's TORRELIOLinkComponent; on a modal form, any value other than None closes it.
			if ((_coldConnectionlist.Count() == 0 || this._coldConnectionlist == null))
			{
				this.DialogResult = Utility.JobContainsColdConnection(this._job.TORRELIOLinkComponent);
				return;
			}
		}

		private void cmbNomenclature_ValueChanged(object sender, EventArgs e)
		{
		}

		private void cmbNomenclature_Leave(object sender, EventArgs e)
		{
			//Caso o cara digite manualmente um valor no combo e este valor não esteja no combo, então zerar combo pois nao eh valido
			var text = @cmbNomenclature.Text != null ? @cmbNomenclature.Text : string.Empty;

			// Text that matches no export file format name resets the value to 0, so typing "ABC"
			// when it is not in _exportFileFormatList clears the choice; blank text is left as it
			// is.
			if (!this._exportFileFormatList.Select(x => x.Name).ToList().Contains(text) && !string.IsNullOrWhiteSpace(text))
				@cmbNomenclature.Value = 0;

			DoOperation();
		}

		#region CNPJ Bloqueados
		/// <summary>
		/// Same add flow as the CNPJ list, applied to the blocked CNPJ control.
		/// </summary>
		private void btnAddCNPJBlock_Click(object sender, EventArgs e)
		{
			CnpjDialog cnpjDialog = new CnpjDialog(this._cnpjBlockedControl.GetAllCnpj());
			if (cnpjDialog.ShowDialog(this) == DialogResult.OK)
			{
				_confirmFormClosing = true;
				this._cnpjBlockedControl.AddCnpj(cnpjDialog.Cnpj);
			}
			DoOperation();
		}

		private void btnEditCNPJBlock_Click(object sender, EventArgs e)
		{
			EditBlockCNPJ();
		}

		/// <summary>
		/// Same removal flow as btnRemoveCNPJ_Click, applied to the blocked list.
		/// </summary>
		private void btnRemoveCNPJBlock_Click(object sender, EventArgs e)
		{
            string cnpj = this._cnpjBlockedControl.SelectedCnpj();
			if (!string.IsNullOrEmpty(cnpj))
			{
                if (Utility.ShowMessageBox("Deseja remover este CNPJ?", MessageEnum.Question) == DialogResult.Yes)
				{
					this._cnpjBlockedControl.RemoveCnpj(cnpj);
					_confirmFormClosing = true;
				}
			}
			else
			{
				Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a remoção", MessageEnum.Warning);
			}
			DoOperation();
		}

		/// <summary>
		/// Same edit flow as EditCnpj, applied to the blocked list.
		/// </summary>
		private void EditBlockCNPJ()
		{
            string oldCnpj = this._cnpjBlockedControl.SelectedCnpj();
			if (!string.IsNullOrEmpty(oldCnpj))
			{
				CnpjDialog _cnpjDialog = new CnpjDialog(this._cnpjBlockedControl.GetAllCnpj());
				_cnpjDialog.Cnpj = oldCnpj;

				if (_cnpjDialog.ShowDialog(this) == DialogResult.OK)
				{
					_confirmFormClosing = true;
					this._cnpjBlockedControl.UpdateCnpj(_cnpjDialog.Cnpj, oldCnpj);
				}
			}
			else
			{
				Utility.ShowMessageBox("Nenhum CNPJ selecionado. Selecionar um CNPJ antes de solicitar a edição", MessageEnum.Warning);
			}
			DoOperation();
		}
		#endregion

		private void btnSelecJobCertificate_Click(object sender, EventArgs e)
		{
			JalvaTec.Connector.Settings.Controls.General.Certificates.CertificatesSelectDialog dialog = new JalvaTec.Connector.Settings.Controls.General.Certificates.CertificatesSelectDialog();
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				// Only the chosen certificate object and its displayed name are stored here;
				// _job.CertName is not set in this handler.
				txtCertificateName.Text = dialog.Certificate.Nome;
				_certificate = dialog.Certificate;
				DoOperation();
			}
		}

		private void btnSelectLogo_Click(object sender, EventArgs e)
		{
			JalvaTec.Connector.Settings.Controls.Logos.LogoSelectDialog logoDialog = new JalvaTec.Connector.Settings.Controls.Logos.LogoSelectDialog();
			if (logoDialog.ShowDialog() == DialogResult.OK)
			{
				txtLogoName.Text = logoDialog.Logo.Name;
				// The chosen logo is stored on the job and shown by name.
				_job.Logo = logoDialog.Logo;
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
		/// Returns true when either CNPJ control reports _setting, checking the allowed list first,
		/// and false only when both are false.
		/// </summary>
		private bool VerifyCnpjCheckBoxChanged()
		{
			if (_cnpjControl._setting)
				return _cnpjControl._setting;
			if (_cnpjBlockedControl._setting)
				return _cnpjBlockedControl._setting;
			return false;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// The form is marked dirty on close when a CNPJ control reports _setting.
			if (VerifyCnpjCheckBoxChanged())
			{
				_confirmFormClosing = true;
			}
		}

		private void chxBlockDocumentsDuplicate_CheckedChanged(object sender, EventArgs e)
		{
			// Toggling this box changes no field in this handler; only DoOperation runs.
			DoOperation();
		}
	}
}
