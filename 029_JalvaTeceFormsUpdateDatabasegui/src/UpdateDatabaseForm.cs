/*
 * Shows a window that loads versioned SQL update scripts for a chosen database type and source,
 * lists them as a version/patch tree, and lets the user view, export or run them. Changing either
 * combo box calls LoadConfiguration, which replaces the shared _updConfig, and then rebuilds the
 * tree from its ConnectorVersions. Selecting a tree node fills the grid with that entry's
 * commands. The export buttons format commands through GetScriptsFromVersion into a .sql file.
 * Execute runs the selected grid rows over one opened connection, and in certificate mode it runs
 * each row once per entry of _coldUpdConfigList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JalvaTec.eForms.UpdateDatabase.Business.Commands;
using JalvaTec.eForms.UpdateDatabase.Business.Commands.UpdateDatabaseCommands;
using JalvaTec.eForms.UpdateDatabase.Business.Commands.UpdateColdCommands;
using JalvaTec.eForms.UpdateDatabase.Business.Commands.UpdateColdExportCommands;
using JalvaTec.eForms.UpdateDatabase.Business.Core;
using JalvaTec.eForms.UpdateDatabase.Business.Factory;
using JalvaTec.eForms.UpdateDatabase.Business.Utils;
using JalvaTec.Util.Log;
using log4net;
using JalvaTec.eForms.UpdateDatabase.Business.Model.Enums;

namespace JalvaTec.eForms.UpdateDatabase.gui
{
	public class UpdateDatabaseForm : Form
	{
		/// <summary>
		/// This form only reads this list, never adds to it: LoadConfiguration falls back to its
		/// first entry in certificate mode, and btnExecute_Click runs each command once per entry.
		/// </summary>
		public List<UpdateDatabaseConfiguration> _coldUpdConfigList = new List<UpdateDatabaseConfiguration>();
		/// <summary>
		/// Kept from the constructor, passed to the configuration queries, and copied onto
		/// _updConfig just before Execute opens its connection.
		/// </summary>
		public string _connectionString = string.Empty;
		/// <summary>
		/// Replaced on every LoadConfiguration call; the tree, grid and both exports all read
		/// ConnectorVersions from whichever object is current.
		/// </summary>
		public UpdateDatabaseConfiguration _updConfig;

		private ILog _log;

		private IContainer components;
		private Label label1;
		private ComboBox cmbDatabase;
		private Label label2;
		private DataGridView dgvScripts;
		private Button btnExportAll;
		private Button button1;
		private SaveFileDialog saveFileDialog1;
		private ComboBox cmbSource;
		private Label label3;
		private DataGridViewTextBoxColumn Script;
		private Button btnExecute;
		private TreeView treeVersions;

		/// <summary>
		/// Nothing is loaded here; the configuration first loads when the Load handler selects the
		/// first combo items.
		/// </summary>
		public UpdateDatabaseForm(string connstr)
		{
			LogFactory.CurrentService = CurrentService.UpdateDatabase;
			_log = LogFactory.Instance.GetLogger(LogFactory.UpdateDatabase);
			InitializeComponent();
			_connectionString = connstr;
		}

		private void UpdateDatabaseForm_Load(object sender, EventArgs e)
		{
			// Setting each index from -1 to 0 fires its SelectedIndexChanged handler, so the
			// configuration loads twice. The first load comes from cmbSource while cmbDatabase is
			// still -1, which LoadConfiguration treats as the default database type. The second
			// load comes from cmbDatabase.
			cmbSource.SelectedIndex = 0;
			cmbDatabase.SelectedIndex = 0;
		}

		#region Métodos auxiliares
		/// <summary>
		/// Concatenates every ConnectorVersion in list order with no path number, so patch entries
		/// get only version headers. For example, entries (5,0) and (5,1) both appear under "VERSÃO
		/// 5".
		/// </summary>
		private void btnExportAll_Click(object sender, EventArgs e)
		{
			using (var sfd = new SaveFileDialog())
			{
				sfd.Filter = "sql files (*.sql)|*.sql";
				sfd.FilterIndex = 1;

				if (sfd.ShowDialog() == DialogResult.OK)
				{
					string sqlScript = string.Empty;

					foreach (var connVersion in _updConfig.ConnectorVersions)
						sqlScript += GetScriptsFromVersion(connVersion);

					File.WriteAllText(sfd.FileName, sqlScript);
				}
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// Verificar se há algum TreeNode selecionado
			if (treeVersions.SelectedNode == null)
			{
				MessageBox.Show("Selecione o Path de uma versão.");
				return;
			}

			var selectedNode = treeVersions.SelectedNode;

			// Verifica se o TreeNode selecionado é um "Path" (possui um nó pai)
			int versionNumber = (selectedNode.Parent == null) ? int.Parse(selectedNode.Text) : int.Parse(selectedNode.Parent.Text);
			// A version node carries the version's own scripts, patch 0, as the grid shows them.
			int pathNumber = (selectedNode.Parent == null) ? 0 : int.Parse(selectedNode.Text);

			// Encontrar o CommandsVersion correspondente ao PathNumber selecionado
			var selectedVersion = _updConfig.ConnectorVersions.FirstOrDefault(v => v.VersionNumber == versionNumber && v.PatchNumber == pathNumber);

			// Verificar se a versão foi encontrada
			if (selectedVersion == null)
			{
				MessageBox.Show("Versão não encontrada.");
				return;
			}

			// Exportar o script SQL do Path selecionado
			using (var sfd = new SaveFileDialog())
			{
				sfd.Filter = "sql files (*.sql)|*.sql";
				sfd.FilterIndex = 1;

				if (sfd.ShowDialog() == DialogResult.OK)
				{
					string sqlScript = string.Empty;

					sqlScript += GetScriptsFromVersion(selectedVersion, pathNumber: pathNumber);

					// Escreve o script SQL do Path selecionado no arquivo
					File.WriteAllText(sfd.FileName, sqlScript);
				}
			}
		}
		/// <summary>
		/// With pathNumber 2, version 3 and two commands, this yields the "VERSÃO 3 | PATH 2"
		/// header, a blank line, then "SCRIPT 0 (Path 2)", blank, command, blank, and the same for
		/// SCRIPT 1, plus a trailing blank line. Script indexes start at 0. An empty command list
		/// leaves just the header and two blank lines.
		/// </summary>
		private static string GetScriptsFromVersion(CommandsVersion version, Int32? pathNumber = null)
		{
			var sqlScript = new StringBuilder();

			if (pathNumber.HasValue)
				sqlScript.AppendLine($"------------------- VERSÃO {version.VersionNumber} | PATH {pathNumber.Value} ------------------");
			else
				sqlScript.AppendLine($"------------------- VERSÃO {version.VersionNumber} ------------------");

			sqlScript.AppendLine();

			for (int i = 0; i < version.DatabaseCommands.Count; i++)
			{
				if (pathNumber.HasValue)
					sqlScript.AppendLine($"------------- SCRIPT {i} (Path {pathNumber.Value}) -------------");
				else
					sqlScript.AppendLine($"------------- SCRIPT {i} (Versão {version.VersionNumber}) -------------");

				sqlScript.AppendLine();
				sqlScript.AppendLine(version.DatabaseCommands[i]);
				sqlScript.AppendLine();
			}

			sqlScript.AppendLine();
			return sqlScript.ToString();
		}

		private void cmbDatabase_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The grid is cleared below because its rows belong to the configuration being
			// replaced.
			LoadConfiguration();

			// Limpar o TreeView antes de carregar os novos dados
			treeVersions.Nodes.Clear();
			dgvScripts.Rows.Clear();

			// GroupBy keeps keys in order of first appearance. Entries (5,0), (5,1), (5,2), (6,0)
			// give roots 5 and 6, with children 1 and 2 under 5. Patch 0 has no child node,
			// because selecting the root shows it.
			var versionsGroupedByNumber = _updConfig.ConnectorVersions.GroupBy(v => v.VersionNumber);

			foreach (var versionGroup in versionsGroupedByNumber)
			{
				// Adicionar um nó para a versão (Version Number)
				TreeNode versionNode = new(versionGroup.Key.ToString());

				foreach (var connVersion in versionGroup)
				{
					// Adicionar os Paths como filhos dos nós de versão
					if (connVersion.PatchNumber != 0)
					{
						versionNode.Nodes.Add(new TreeNode(connVersion.PatchNumber.ToString()));
					}
				}

				// Adicionar o nó da versão ao TreeView
				treeVersions.Nodes.Add(versionNode);
			}
		}

		private void LoadConfiguration()
		{
			var configFactory = new ConfigurationFactory(_log);
			_log.Debug("Iniciando consulta no banco para obter configuração do cold export com TYPE = 2.");
			int dbType;

			// Indices follow the cmbDatabase item order, which is SQL Server, Oracle, Informix.
			// Index -1, before any selection, falls to the default case.
			switch (cmbDatabase.SelectedIndex)
			{
				case 1:
					dbType = (Int32)DBType.Oracle;
					break;
				case 2:
					dbType = (Int32)DBType.Informix;
					break;
				default:
					dbType = (Int32)DBType.SqlServer;
					break;
			}

			try
			{
				try
				{
					// If the query throws for any reason, a default-constructed configuration for
					// the same database type is used instead, so _updConfig is set whenever dbType
					// matches a case.
					_updConfig = configFactory.GetUpdateConfiguration(dbType: dbType, _connectionString);
				}
				catch
				{
					switch (dbType)
					{
						case (int)DBType.SqlServer:
							_updConfig = new SqlServerDatabaseConfiguration();
							break;
						case (int)DBType.Oracle:
							_updConfig = new OracleDatabaseConfiguration();
							break;
						case (int)DBType.Informix:
							_updConfig = new InformixDatabaseConfiguration();
							break;
					}
				}

				// Indices follow the cmbSource item order: 0 keeps the configuration from the
				// query above, 1 is cold export, and 2 is certificate. btnExecute_Click also casts
				// this same index to UpdateKindEnum.
				switch (cmbSource.SelectedIndex)
				{
					case 1:
						#region Cold Export
						try
						{
							// Cold export starts from the configuration loaded above and falls
							// back to a new per-database cold export configuration if the helper
							// throws.
							_updConfig = DbConnectionHelper.GetUpdatedColdExportConfig(_updConfig);
						}
						catch
						{
							switch (dbType)
							{
								case (int)DBType.SqlServer:
									_updConfig = new SqlServerColdExportConfiguration();
									break;
								case (int)DBType.Oracle:
									_updConfig = new OracleColdExportConfiguration();
									break;
								case (int)DBType.Informix:
									_updConfig = new InformixColdExportConfiguration();
									break;
							}
						}
						#endregion

						break;
					case 2:
						#region Cold
						try
						{
							_updConfig = ConfigurationFactory.GetUpdateConfigurationCertificate(dbType: dbType, _connectionString, dbType, dbType);
						}
						catch
						{
							// The certificate fallback prefers the first preloaded entry over a
							// new empty configuration of the chosen database type.
							if (_coldUpdConfigList != null && _coldUpdConfigList.Count > 0)
								_updConfig = _coldUpdConfigList[0];
							else
							{
								switch (dbType)
								{
									case (int)DBType.SqlServer:
										_updConfig = new SqlServerCertificateConfiguration();
										break;
									case (int)DBType.Oracle:
										_updConfig = new OracleCertificateConfiguration();
										break;
									case (int)DBType.Informix:
										_updConfig = new InformixCertificateConfiguration();
										break;
								}
							}
						}
						#endregion

						break;
				}
			}
			catch (Exception ex)
			{
				// Anything not caught by the inner fallbacks reaches the combo box handler that
				// called this method.
				throw ex;
			}
		}

		/// <summary>
		/// Handles the tree's AfterSelect. If no entry matches the version and patch, the grid
		/// keeps the rows it already shows.
		/// </summary>
		private void lstVersions_SelectedIndexChanged(object sender, TreeViewEventArgs e)
		{
			var selectedNode = e.Node;

			// Verificar se o nó selecionado é uma Version ou Path
			if (selectedNode.Parent != null)
			{
				// É um Path, obter o número da versão e Path
				int versionNumber = int.Parse(selectedNode.Parent.Text);  // Número da versão
				int pathNumber = int.Parse(selectedNode.Text);            // Número do Path

				// Exibir os scripts correspondentes ao Path selecionado
				var selectedVersion = _updConfig.ConnectorVersions
					.FirstOrDefault(v => v.VersionNumber == versionNumber && v.PatchNumber == pathNumber);

				if (selectedVersion != null)
				{
					// Limpar o DataGridView
					dgvScripts.Rows.Clear();

					// Exibir os scripts
					foreach (var command in selectedVersion.DatabaseCommands)
					{
						int rowIndex = dgvScripts.Rows.Add();
						dgvScripts.Rows[rowIndex].Cells[0].Value = command;
					}
				}
			}
			else
			{
				// É uma Version, exibir os scripts da versão com Path 0
				int versionNumber = int.Parse(selectedNode.Text);  // Número da versão

				var selectedVersion = _updConfig.ConnectorVersions
					.FirstOrDefault(v => v.VersionNumber == versionNumber && v.PatchNumber == 0);

				if (selectedVersion != null)
				{
					// Limpar o DataGridView
					dgvScripts.Rows.Clear();

					// Exibir os scripts da versão sem Path
					foreach (var command in selectedVersion.DatabaseCommands)
					{
						int rowIndex = dgvScripts.Rows.Add();
						dgvScripts.Rows[rowIndex].Cells[0].Value = command;
					}
				}
			}
		}

		private void dgvScripts_DoubleClick(object sender, EventArgs e)
		{
			DataGridViewSelectedRowCollection selectedRows = dgvScripts.SelectedRows;

			if (selectedRows.Count > 0)
			{
				// Only the first selected row opens, shown modally, with its command text as the
				// constructor argument.
				FormShowScript showScriptForm = new(selectedRows[0].Cells[0].Value.ToString());
				showScriptForm.ShowDialog();
			}
		}

		private void cmbSource_SelectedIndexChanged(object sender, EventArgs e)
		{
			LoadConfiguration();

			// Limpar o TreeView antes de carregar os novos dados
			treeVersions.Nodes.Clear();

			// Builds the tree the same way as cmbDatabase_SelectedIndexChanged, grouping by
			// version with patch children.
			var versionsGroupedByNumber = _updConfig.ConnectorVersions.GroupBy(v => v.VersionNumber);

			foreach (var versionGroup in versionsGroupedByNumber)
			{
				// Adicionar um nó para a versão (Version Number)
				TreeNode versionNode = new(versionGroup.Key.ToString());

				foreach (var connVersion in versionGroup)
				{
					// Adicionar os Paths como filhos dos nós de versão
					if (connVersion.PatchNumber != 0)
					{
						versionNode.Nodes.Add(new TreeNode(connVersion.PatchNumber.ToString()));
					}
				}

				// Adicionar o nó da versão ao TreeView
				treeVersions.Nodes.Add(versionNode);
			}
		}

		private void btnExecute_Click(object sender, EventArgs e)
		{
			// The confirmation is asked first. The empty-selection check then returns before
			// anything runs, whatever the answer.
			DialogResult result = MessageBox.Show("Tem certeza que deseja executar os comandos selecionados?", "Executar comandos", MessageBoxButtons.YesNo);

			if (dgvScripts.SelectedRows.Count == 0)
			{
				MessageBox.Show("Selecione um comando para ser executado.");
				return;
			}

			if (result == DialogResult.Yes)
			{
				_log.Debug("Iniciando atualização manual do banco.");
				IDbConnection connection = null;
				IDbTransaction transaction = null;
				bool runtimeException = false;
				try
				{
					_updConfig.ConnectionString = _connectionString;
					connection = _updConfig.CreateConnection();
					connection.Open();
					var cmd = connection.CreateCommand();
					// Reverse flips the order of the SelectedRows collection, so commands run in
					// the opposite order to how the collection lists them. The single cmd and
					// connection are reused for every row.
					var rows = dgvScripts.SelectedRows.Cast<DataGridViewRow>().Reverse();

					if (rows.Count() > 0)
					{
						foreach (DataGridViewRow row in rows)
						{
							var idx = cmbSource.SelectedIndex;
							var updateKind = uUtil.GetUpdateKindEnumDescription((UpdateKindEnum)idx);
							var commandText = row.Cells[0].Value.ToString();

							// Index 2 is the certificate source. A failing command there is
							// logged, sets runtimeException, and moves on to the next
							// configuration, so one failure does not stop the rest.
							if (idx == 2)
							{
								foreach (UpdateDatabaseConfiguration coldConfig in _coldUpdConfigList)
								{
									_log.Debug($"{updateKind} - Executando o comando {commandText} com a connectionstring: {MaskConnectionString(coldConfig.ConnectionString)} ");
									try
									{
										CommandsExecutor.ExecuteCommand(cmd, commandText, coldConfig, connection, transaction);
									}
									catch (Exception ex)
									{
										runtimeException = true;
										_log.Debug($"{updateKind} - Erro ao executar o comando:{commandText}. Detalhes: {ex.Message}");
										continue;
									}

									_log.Debug($"{updateKind} - Comando executado com sucesso");
								}
							}
							else
							{
								_log.Debug($"{updateKind} - Executando o comando {commandText}");
								try
								{
									CommandsExecutor.ExecuteCommand(cmd, commandText, _updConfig, connection, transaction);
								}
								catch (Exception ex)
								{
									_log.Debug($"{updateKind} - Erro ao executar o comando:{commandText}. Detalhes: {ex.Message}");
									_log.Error($"{updateKind} - Erro ao executar o comando:{commandText}. Detalhes: {ex.StackTrace}");
									MessageBox.Show("Erro ao executar o comando:" + commandText + ". Detalhes: " + ex.Message);
									// In the other modes the first failure stops the loop; finally
									// still closes and disposes the connection.
									return;
								}

								_log.Debug($"{updateKind} - Comando executado com sucesso");
							}
						}

						_log.Debug("Atualização manual do banco finalizada.");

						// The closing message differs only in certificate mode, because that is
						// the only path that sets runtimeException.
						if (runtimeException)
							MessageBox.Show("Ocorreram erros durante a execução. Verifique o log.");
						else
							MessageBox.Show("Comandos executados com sucesso.");
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show("Erro na execução. Detalhes: " + ex.Message);
				}
				finally
				{
					if (connection != null)
					{
						if (connection.State != ConnectionState.Closed)
							connection.Close();

						connection.Dispose();
					}
					transaction?.Dispose();
				}
			}
		}

		/// <summary>
		/// Keeps passwords out of the log. DbConnectionStringBuilder matches keys without regard to
		/// case, so a Password or Pwd value becomes five asterisks. If the string cannot be parsed,
		/// an empty string is logged instead.
		/// </summary>
		private static string MaskConnectionString(string connectionString)
		{
			try
			{
				var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
				foreach (var key in new[] { "Password", "Pwd" })
				{
					if (builder.ContainsKey(key))
						builder[key] = "*****";
				}
				return builder.ConnectionString;
			}
			catch
			{
				return string.Empty;
			}
		}
		#endregion

		#region Controles
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// components holds designer-created components; the controls themselves are disposed
			// through the base Form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(UpdateDatabaseForm));
			label1 = new Label();
			cmbDatabase = new ComboBox();
			label2 = new Label();
			dgvScripts = new DataGridView();
			Script = new DataGridViewTextBoxColumn();
			btnExportAll = new Button();
			button1 = new Button();
			saveFileDialog1 = new SaveFileDialog();
			cmbSource = new ComboBox();
			label3 = new Label();
			btnExecute = new Button();
			treeVersions = new TreeView();
			((ISupportInitialize)dgvScripts).BeginInit();
			SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(531, 23);
			label1.Margin = new Padding(4, 0, 4, 0);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(112, 16);
			label1.TabIndex = 0;
			label1.Text = "Banco de Dados:";
			// 
			// cmbDatabase
			// 
			cmbDatabase.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbDatabase.FormattingEnabled = true;
			cmbDatabase.Items.AddRange(new object[] { "SQL Server", "Oracle", "Informix" });
			cmbDatabase.Location = new System.Drawing.Point(535, 47);
			cmbDatabase.Margin = new Padding(4);
			cmbDatabase.Name = "cmbDatabase";
			cmbDatabase.Size = new System.Drawing.Size(169, 24);
			cmbDatabase.TabIndex = 1;
			cmbDatabase.SelectedIndexChanged += cmbDatabase_SelectedIndexChanged;
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(17, 23);
			label2.Margin = new Padding(4, 0, 4, 0);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(58, 16);
			label2.TabIndex = 3;
			label2.Text = "Versões";
			// 
			// dgvScripts
			// 
			dgvScripts.AllowUserToAddRows = false;
			dgvScripts.AllowUserToDeleteRows = false;
			dgvScripts.AllowUserToResizeRows = false;
			dgvScripts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			dgvScripts.ColumnHeadersHeight = 29;
			dgvScripts.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dgvScripts.Columns.AddRange(new DataGridViewColumn[] { Script });
			dgvScripts.Location = new System.Drawing.Point(307, 80);
			dgvScripts.Margin = new Padding(4);
			dgvScripts.Name = "dgvScripts";
			dgvScripts.ReadOnly = true;
			dgvScripts.RowHeadersVisible = false;
			dgvScripts.RowHeadersWidth = 51;
			dgvScripts.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgvScripts.Size = new System.Drawing.Size(1057, 657);
			dgvScripts.TabIndex = 4;
			dgvScripts.DoubleClick += dgvScripts_DoubleClick;
			// 
			// Script
			// 
			Script.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			Script.HeaderText = "Script";
			Script.MinimumWidth = 6;
			Script.Name = "Script";
			Script.ReadOnly = true;
			// 
			// btnExportAll
			// 
			btnExportAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnExportAll.Location = new System.Drawing.Point(1059, 15);
			btnExportAll.Margin = new Padding(4);
			btnExportAll.Name = "btnExportAll";
			btnExportAll.Size = new System.Drawing.Size(148, 58);
			btnExportAll.TabIndex = 5;
			btnExportAll.Text = "Exportar Todos os Scripts";
			btnExportAll.UseVisualStyleBackColor = true;
			btnExportAll.Click += btnExportAll_Click;
			// 
			// button1
			// 
			button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			button1.Location = new System.Drawing.Point(1215, 15);
			button1.Margin = new Padding(4);
			button1.Name = "button1";
			button1.Size = new System.Drawing.Size(149, 58);
			button1.TabIndex = 6;
			button1.Text = "Exportar Scripts do Path";
			button1.UseVisualStyleBackColor = true;
			button1.Click += button1_Click;
			// 
			// cmbSource
			// 
			cmbSource.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbSource.FormattingEnabled = true;
			cmbSource.Items.AddRange(new object[] { "Update Connector", "Update Cold Export", "Update Certificate" });
			cmbSource.Location = new System.Drawing.Point(304, 47);
			cmbSource.Margin = new Padding(4);
			cmbSource.Name = "cmbSource";
			cmbSource.Size = new System.Drawing.Size(197, 24);
			cmbSource.TabIndex = 8;
			cmbSource.SelectedIndexChanged += cmbSource_SelectedIndexChanged;
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(303, 23);
			label3.Margin = new Padding(4, 0, 4, 0);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(41, 16);
			label3.TabIndex = 7;
			label3.Text = "Fonte";
			// 
			// btnExecute
			// 
			btnExecute.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnExecute.Location = new System.Drawing.Point(903, 15);
			btnExecute.Margin = new Padding(4);
			btnExecute.Name = "btnExecute";
			btnExecute.Size = new System.Drawing.Size(148, 58);
			btnExecute.TabIndex = 9;
			btnExecute.Text = "Executar";
			btnExecute.UseVisualStyleBackColor = true;
			btnExecute.Click += btnExecute_Click;
			// 
			// treeVersions
			// 
			treeVersions.Location = new System.Drawing.Point(16, 47);
			treeVersions.Margin = new Padding(4);
			treeVersions.Name = "treeVersions";
			treeVersions.Size = new System.Drawing.Size(273, 692);
			treeVersions.TabIndex = 10;
			treeVersions.AfterSelect += lstVersions_SelectedIndexChanged;
			// 
			// UpdateDatabaseForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(1380, 752);
			Controls.Add(treeVersions);
			Controls.Add(btnExecute);
			Controls.Add(cmbSource);
			Controls.Add(label3);
			Controls.Add(button1);
			Controls.Add(btnExportAll);
			Controls.Add(dgvScripts);
			Controls.Add(label2);
			Controls.Add(cmbDatabase);
			Controls.Add(label1);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			Margin = new Padding(4);
			Name = "UpdateDatabaseForm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "UpdateDatabaseForm";
			Load += UpdateDatabaseForm_Load;
			((ISupportInitialize)dgvScripts).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}
