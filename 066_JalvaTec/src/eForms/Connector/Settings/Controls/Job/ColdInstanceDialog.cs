/*
 * Edits one cold processor service instance in a fixed dialog. The Instance setter loads the value
 * object into the text fields and an embedded executor list control. Each field edit copies the
 * fields back and asks the service to validate; the result enables or disables the save buttons.
 * Saving adds a new instance and then updates it with a service name built from its ControlId, or
 * updates an existing one. Registering needs an elevated process: it copies files into a
 * per-service folder, runs an installer tool, bumps a registry counter and marks the instance
 * registered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using JalvaTec.Util.Manager;
using JalvaTec.eForms.VO.Util;
using Microsoft.Win32;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
	public class ColdInstanceDialog : Form
	{
		/// <summary>
		/// The value object being edited; FillInstance writes the field contents into it on every
		/// validation pass, and save and register send it to the service.
		/// </summary>
		private ColdInstanceVO _instance;
		private ColdInstanceThreadJobControl _instanceThreadControl;
        private IColdInstanceService _service;
		/// <summary>
		/// True only while the Instance setter fills the controls, so the ValueChanged events
		/// raised by those assignments neither mark the form dirty nor run validation on a
		/// half-filled instance.
		/// </summary>
		private bool _setting;
        /// <summary>
        /// Set by any user edit. When true and the dialog closes without OK, FormClosing asks for
        /// confirmation; saving and registering clear it.
        /// </summary>
        private bool _confirmFormClosing;
        /// <summary>
        /// Passed unchanged to the executor selection dialog. Nothing in this class fills it, so it
        /// holds whatever was assigned through the property, or null if never set.
        /// </summary>
        private List<int> _usedThreadIds;
        private List<int> _usedExecutorIds;
		/// <summary>
		/// Becomes true after the first save. With txtId empty, it is what sends a second save down
		/// the update path instead of adding the instance again.
		/// </summary>
		private bool _saved;

		public List<int> UsedThreadIds
        {
            get
            {
                return _usedThreadIds;
            }
            set
            {
                _usedThreadIds = value;
            }
        }

        public List<int> UsedExecutorIds
        {
            get { return _usedExecutorIds; }
            set { _usedExecutorIds = value; }
        }

        /// <summary>
        /// Resolves the cold instance service from the connector's shared factory. Instance must be
        /// assigned before any handler that reads _instance runs.
        /// </summary>
        public ColdInstanceDialog()
		{
            InitializeComponent();
            this._service = (IColdInstanceService) ((AbstractServiceFactory) ConnectorMain.Instance.Factory).GetService(ServiceConst.ColdInstance);
        }

		public ColdInstanceVO Instance
		{
			get { return _instance; }
			set
			{
				// Raised before the text assignments because each one fires ValueChanged. It is
				// lowered at the end so that the single DoOperation call validates the fully
				// loaded instance once.
				_setting = true;
				_instance = value;
                // A ControlId of 0 or less leaves txtId empty, which SaveColdInstance reads as an
                // instance that has not been added yet.
                if ( _instance.ControlId > 0 )
                    this.txtId.Text = _instance.ControlId.ToString();
                this.txtName.Text = _instance.Name;

                // Locks the name only when ServiceName is exactly the bare prefix. Names built by
                // SaveColdInstance carry the ControlId as a suffix and do not match.
                if (_instance.ServiceName == "JalvaTeceFormsColdProcessorService")
                    this.txtName.ReadOnly = true;

			    this.txtWorkpath.Text = _instance.WorkPath;
                this.txtCommitBlock.Text = _instance.ConfigXmlObject.CommitBlock;
                this.txtTimeCommitBlock.Text = _instance.ConfigXmlObject.TimeCommitBlock;
                // Each assignment replaces the executor control with a new one docked to fill the
                // panel. It is bound to the same instance object, so its executor lists are the
                // ones the add, remove and registration checks read.
                _instanceThreadControl = new ColdInstanceThreadJobControl();
                controlPanel.Controls.Clear();
                _instanceThreadControl.Width = controlPanel.Width;
                _instanceThreadControl.Height = controlPanel.Height;
                _instanceThreadControl.Dock = DockStyle.Fill;
                controlPanel.Controls.Add(_instanceThreadControl);
                _instanceThreadControl.Instance = _instance;
                _setting = false;
                DoOperation(); 
			}
		}

	    /// <summary>
	    /// Shared ValueChanged handler for the name, work path and both commit-block editors.
	    /// </summary>
	    private void ValueChangedControl(object sender, EventArgs e)
	    {
            if( !this._setting)
                this._confirmFormClosing = true;

            this.DoOperation();
	    }

		/// <summary>
		/// Copies the fields into the instance and asks the service to check it. On a
		/// BusinessException its message goes to the status area and both save buttons are
		/// disabled. On success, Register stays disabled if the instance is already registered.
		/// Other exception types are not caught here.
		/// </summary>
		private void DoOperation()
		{
			if(_setting) 
                return;

			FillInstance();
			try
			{
                _service.CheckColdInstance(this._instance);
                ConnectorMain.Instance.ShowMessage("A instância já pode ser gravada", MessageEnum.Information);
				this.btnSave.Enabled = true;
				this.btnRegisterSave.Enabled = !this._instance.Registered;
			}
			catch (BusinessException ex)
			{
				ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
				this.btnSave.Enabled = false;
				this.btnRegisterSave.Enabled = false;
			}
		}

		private void FillInstance()
		{
            this._instance.Name = this.txtName.Text;
            this._instance.WorkPath = this.txtWorkpath.Text;
            // Both commit-block values are stored as raw text; any numeric meaning is left to the
            // service check.
            this._instance.ConfigXmlObject.CommitBlock = this.txtCommitBlock.Text;
            this._instance.ConfigXmlObject.TimeCommitBlock = this.txtTimeCommitBlock.Text;
        }

        /// <summary>
        /// Opens the selection dialog and rejects the chosen executor if its id already appears in
        /// the list for its type. That list is events executors, entry executors, or otherwise
        /// thread jobs. For example, an entry executor with id 5 is refused only when
        /// EntryExecutors holds id 5, even if an events executor with id 5 is present.
        /// </summary>
        private void btnAddThreadJob_Click(object sender, EventArgs e)
        {
            ThreadTORRELIOJobSelectionDialog tm = new ThreadTORRELIOJobSelectionDialog(_usedThreadIds, _usedExecutorIds, InitField.iTextOpt);
            
            if (tm.ShowDialog() == DialogResult.OK)
            {
                bool adicionar = true;
                if (tm.Thread is EventsExecutorVO)
                {
                    foreach (var et in _instanceThreadControl.Instance.EventsExecutor)
                    {
                        if (et.id == tm.Thread.id)
                        {
                            adicionar = false;
                            Utility.ShowMessageBox("Este executor já está ligado a esta instância", MessageEnum.Error);
                            break;
                        }
                    }
                }
                else if (tm.Thread is EntryExecutorVO)
                {
                    foreach (var en in _instanceThreadControl.Instance.EntryExecutors)
                    {
                        if (en.id == tm.Thread.id)
                        {
                            adicionar = false;
                            Utility.ShowMessageBox("Este executor já está ligado a esta instância", MessageEnum.Error);
                            break;
                        }
                    }
                }
                else if (tm.Thread != null)
                {
                    foreach (var ex in _instanceThreadControl.Instance.ThreadTorrelioJobs)
                    {
                        if (ex.id == tm.Thread.id)
                        {
                            adicionar = false;
                            Utility.ShowMessageBox("Este executor já está ligado a esta instância", MessageEnum.Error);
                            break;
                        }
                    }
                }
                
                if (adicionar)
                    _instanceThreadControl.AddExecutor(tm.Thread);
            }            
        }

        private void ColdInstanceDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // btnClose carries DialogResult Cancel, so closing with it after an edit prompts for
            // confirmation. Otherwise the status message is cleared.
            if (this.DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
        }

        private void btnRemoveThreadJob_Click(object sender, EventArgs e)
        {
            // Removal needs a selected executor and a Yes answer.
            if (_instanceThreadControl.SelectedThread() != null)
            {
                DialogResult dr = Utility.ShowQuestion("Deseja remover este item da lista de executores selecionados para esta instância?");
                if (dr == DialogResult.Yes)
                {
                    _instanceThreadControl.RemoveExecutor(_instanceThreadControl.SelectedThread());
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum executor selecionado. Selecionar um executor antes de solicitar a remoção", MessageEnum.Warning);
            }            
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveColdInstance();
        }

        private void SaveColdInstance()
        {
            // Cleared first, so the form is no longer treated as dirty once a save is attempted.
            _confirmFormClosing = false;
            // txtId is not refreshed after AddColdInstance, so _saved alone keeps a second click
            // from adding the instance twice. Save is also disabled after the add, until a later
            // edit re-enables it through DoOperation.
            if (string.IsNullOrEmpty(this.txtId.Text) && !_saved)
            {
				_service.AddColdInstance(_instance);
				// The service name is built only after AddColdInstance, from whatever ControlId
				// holds at that point. For example, ControlId 7 gives
				// "JalvaTeceFormsColdProcessorService7". The second call stores that name.
				_instance.ServiceName = "JalvaTeceFormsColdProcessorService" + _instance.ControlId.ToString();
                _service.UpdateColdInstance(_instance);
                btnSave.Enabled = false;
				_saved = true;
                ConnectorMain.Instance.ShowMessage("Instância salva com sucesso.", MessageEnum.Information);
            }
            else
            {
                // Taken for instances loaded with a ControlId and for any save after the first in
                // this dialog.
                _service.UpdateColdInstance(_instance);
                _saved = true;
                ConnectorMain.Instance.ShowMessage("Instância salva com sucesso.", MessageEnum.Information);
            }
        }

		private void btnRegisterSave_Click(object sender, EventArgs e)
		{
			// Without admin rights, offers to restart the entry assembly through the "runas" verb
			// and then exits this process. Any exception from the prompt or the start is ignored,
			// and the dialog stays open.
			if(Utility.IsRunAsAdmin() == false)
			{
				var processInfo = new ProcessStartInfo();
				processInfo.UseShellExecute = true;
				processInfo.WorkingDirectory = Environment.CurrentDirectory;
				processInfo.FileName = Assembly.GetEntryAssembly().CodeBase;
				processInfo.Verb = "runas";

				try
				{
					DialogResult d = Utility.ShowQuestion("Necessário executar Connector Settings como Administrador, deseja reiniciá-lo?");

					if( d == DialogResult.Yes )
					{
						Process.Start(processInfo);
						Environment.Exit(Environment.ExitCode);
					}
				}
				catch
				{
				}
			}
			else
			{
				// Saves first if nothing was saved in this session, then requires at least one
				// executor of any kind. For example, 0 thread jobs, 1 entry executor and 0 events
				// executors is enough to register.
				if (_saved == false)
					this.SaveColdInstance();

				if (_instance.ThreadTorrelioJobs.Count > 0 || _instance.EntryExecutors.Count > 0 || _instance.EventsExecutor.Count > 0)
                {
                    this.RegisterColdInstance();
                }
                else
                {
                    Utility.ShowMessageBox("A instância foi gravada com sucesso e não foi possível efetuar o seu registro, adicione ao menos um executor.", MessageEnum.Warning);
                }
			}            
		}


        /// <summary>
        /// On an invalid numeric entry, lets focus leave and puts back the last valid value.
        /// </summary>
        private void NumericTxtValidationError(object sender, ValidationErrorEventArgs e)
        {
            e.RetainFocus = false;
            var txt = (UltraNumericEditor) sender;
            txt.Value = e.LastValidValue;
        }

        /// <summary>
        /// Copies every exe, dll, xml and config file from the cold folder into a subfolder named
        /// after ServiceName, overwriting earlier copies. It then runs the installer tool on the
        /// renamed executable and records the registration.
        /// </summary>
        public void RegisterColdInstance()
        {
            this._confirmFormClosing = false;
            List<string> listFiles = new List<string>();
		    listFiles.AddRange(Directory.GetFiles(RegConfig.Instance.ColdFolder, "*.exe"));
            listFiles.AddRange(Directory.GetFiles(RegConfig.Instance.ColdFolder, "*.dll"));
            listFiles.AddRange(Directory.GetFiles(RegConfig.Instance.ColdFolder, "*.xml"));
            listFiles.AddRange(Directory.GetFiles(RegConfig.Instance.ColdFolder, "*.config"));
            string folderService = Path.Combine(RegConfig.Instance.ColdFolder, _instance.ServiceName);

            if (!Directory.Exists(folderService))
            {
                Directory.CreateDirectory(folderService);
            }

			// Stays empty if no copied file name both contains the service executable name and
			// ends in "exe".
			string pathService = string.Empty;

			//copiar arquivos para diretório da instância do serviço
            foreach (string file in listFiles)
            {
                string fileName = Path.GetFileName(file);
			    if (fileName.Contains("JalvaTec.eForms.ColdService.exe"))
			    {
				    // Replace swaps every "exe" in the name, not only the extension. With
				    // ControlId 7, "JalvaTec.eForms.ColdService.exe" becomes
				    // "JalvaTec.eForms.ColdService.7.exe", and
				    // "JalvaTec.eForms.ColdService.exe.config" becomes
				    // "JalvaTec.eForms.ColdService.7.exe.config". This keeps each config file named
				    // after its renamed executable.
				    fileName = fileName.Replace("exe", _instance.ControlId + ".exe");

				    if (fileName.EndsWith("exe"))
				    {
					    pathService = Path.Combine(folderService, fileName);
				    }
			    }
                File.Copy(file, Path.Combine(folderService, fileName), true);
            }


            string setupUtil = Path.Combine(RegConfig.Instance.InstallLocation, @"Componentes\ToolSI.exe");            
			string parameters;

            // The display name ends with the ControlId, so with ControlId 7 each instance gets a
            // name ending in " 7".
            parameters = "/s /i /t:2 /name:{0} /display:\"{1}\"  /filepath:\"{2}\"";
            parameters = string.Format(parameters, _instance.ServiceName, 
                                                   "JalvaTec e-Forms Cold Processor Service " + _instance.ControlId, pathService);

			Utility.ExecuteProcess(setupUtil, parameters);

			RegistryKey chaveProduto = default(RegistryKey);
            int quant;

            // Opens the connector key under LocalMachine for writing. The counter is stored as a
            // string and read back through ToString and int.Parse, with 1 used when absent, so a
            // missing value is written back as "2".
            chaveProduto = Registry.LocalMachine.OpenSubKey((DomainManager.Instance().VirtualPath + "\\Connector"), true);

            quant = int.Parse(chaveProduto.GetValue("ColdInstanceTotal", 1).ToString());
            quant++;

            chaveProduto.SetValue("ColdInstanceTotal", quant.ToString());

            // Registration is persisted with one more update. Both buttons are then disabled; a
            // later edit re-enables Save through DoOperation, but Register stays off because
            // Registered is now true.
            _instance.Registered = true;

            _service.UpdateColdInstance(_instance);

            this.btnRegisterSave.Enabled = false;
            this.btnSave.Enabled = false;

            ConnectorMain.Instance.ShowMessage("Instância registrada com sucesso.", MessageEnum.Information);

        }

        /// <summary>
        /// txtWorkpath is read-only, so the folder browser is the only way to change it. Setting
        /// Text fires ValueChanged and therefore validation.
        /// </summary>
        private void btnFindDir_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                this.txtWorkpath.Text = folderBrowserDialog1.SelectedPath;
        }

        private IContainer components = null;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.Misc.UltraGroupBox jobPanel;
        private Panel controlPanel;
        private ToolStrip toolStrip;
        private ToolStripButton btnAddThreadJob;
        private ToolStripButton btnRemoveThreadJob;
        private UltraTextEditor txtName;
        private UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraButton btnRegisterSave;
        private Button btnFindDir;
        private FolderBrowserDialog folderBrowserDialog1;
        private UltraTextEditor txtWorkpath;
        private Label label1;
        private UltraTextEditor txtCommitBlock;
        private UltraTextEditor txtTimeCommitBlock;
        private Label label2;

        /// <summary>
        /// Releases the designer component container along with the form's own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the handlers: ValueChanged of the name, work path and
        /// commit-block editors goes to ValueChangedControl. txtId is disabled and read-only, so it
        /// only displays the ControlId. btnClose has no Click handler and closes the form through
        /// its DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColdInstanceDialog));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.jobPanel = new Infragistics.Win.Misc.UltraGroupBox();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnAddThreadJob = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveThreadJob = new System.Windows.Forms.ToolStripButton();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.btnRegisterSave = new Infragistics.Win.Misc.UltraButton();
            this.btnFindDir = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.txtWorkpath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label1 = new System.Windows.Forms.Label();
            this.txtCommitBlock = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtTimeCommitBlock = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.jobPanel)).BeginInit();
            this.jobPanel.SuspendLayout();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWorkpath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCommitBlock)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeCommitBlock)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(424, 442);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(321, 442);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 23);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // jobPanel
            // 
            this.jobPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
            this.jobPanel.Controls.Add(this.controlPanel);
            this.jobPanel.Controls.Add(this.toolStrip);
            this.jobPanel.Location = new System.Drawing.Point(12, 154);
            this.jobPanel.Name = "jobPanel";
            this.jobPanel.Size = new System.Drawing.Size(493, 282);
            this.jobPanel.TabIndex = 4;
            this.jobPanel.Text = "Executores";
            // 
            // controlPanel
            // 
            this.controlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlPanel.Location = new System.Drawing.Point(1, 41);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(491, 240);
            this.controlPanel.TabIndex = 4;
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddThreadJob,
            this.btnRemoveThreadJob});
            this.toolStrip.Location = new System.Drawing.Point(1, 16);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(491, 25);
            this.toolStrip.TabIndex = 3;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnAddThreadJob
            // 
            this.btnAddThreadJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddThreadJob.Image = ((System.Drawing.Image)(resources.GetObject("btnAddThreadJob.Image")));
            this.btnAddThreadJob.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddThreadJob.Name = "btnAddThreadJob";
            this.btnAddThreadJob.Size = new System.Drawing.Size(23, 22);
            this.btnAddThreadJob.Text = "Adicionar executor";
            this.btnAddThreadJob.Click += new System.EventHandler(this.btnAddThreadJob_Click);
            // 
            // btnRemoveThreadJob
            // 
            this.btnRemoveThreadJob.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveThreadJob.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveThreadJob.Image")));
            this.btnRemoveThreadJob.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveThreadJob.Name = "btnRemoveThreadJob";
            this.btnRemoveThreadJob.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveThreadJob.Text = "Remover executor";
            this.btnRemoveThreadJob.Click += new System.EventHandler(this.btnRemoveThreadJob_Click);
            // 
            // txtName
            // 
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance3;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderSingleStrokeFocusBeforeMouseOver;
            this.txtName.Location = new System.Drawing.Point(128, 36);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(291, 21);
            this.txtName.TabIndex = 1;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtId
            // 
            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance1.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance1.ForeColorDisabled = System.Drawing.Color.White;
            appearance1.TextHAlignAsString = "Right";
            appearance1.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance1;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderSingleStrokeFocusBeforeMouseOver;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(128, 8);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(51, 21);
            this.txtId.TabIndex = 0;
            this.txtId.TabStop = false;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 19;
            this.ultraLabel1.Text = "Id:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(12, 40);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 18;
            this.ultraLabel2.Text = "Nome:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel3.Location = new System.Drawing.Point(12, 68);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(110, 14);
            this.ultraLabel3.TabIndex = 47;
            this.ultraLabel3.Text = "Diretório de trabalho:";
            // 
            // btnRegisterSave
            // 
            this.btnRegisterSave.Location = new System.Drawing.Point(176, 442);
            this.btnRegisterSave.Name = "btnRegisterSave";
            this.btnRegisterSave.Size = new System.Drawing.Size(139, 23);
            this.btnRegisterSave.TabIndex = 5;
            this.btnRegisterSave.Text = "Gravar/Registrar serviço";
            this.btnRegisterSave.Click += new System.EventHandler(this.btnRegisterSave_Click);
            // 
            // btnFindDir
            // 
            this.btnFindDir.Location = new System.Drawing.Point(425, 63);
            this.btnFindDir.Name = "btnFindDir";
            this.btnFindDir.Size = new System.Drawing.Size(28, 23);
            this.btnFindDir.TabIndex = 49;
            this.btnFindDir.Text = "...";
            this.btnFindDir.UseVisualStyleBackColor = true;
            this.btnFindDir.Click += new System.EventHandler(this.btnFindDir_Click);
            // 
            // txtWorkpath
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtWorkpath.Appearance = appearance2;
            this.txtWorkpath.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtWorkpath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderSingleStrokeFocusBeforeMouseOver;
            this.txtWorkpath.Location = new System.Drawing.Point(128, 65);
            this.txtWorkpath.Name = "txtWorkpath";
            this.txtWorkpath.ReadOnly = true;
            this.txtWorkpath.Size = new System.Drawing.Size(291, 21);
            this.txtWorkpath.TabIndex = 50;
            this.txtWorkpath.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 96);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(207, 13);
            this.label1.TabIndex = 51;
            this.label1.Text = "Documentos por bloco de processamento:";
            // 
            // txtCommitBlock
            // 
            appearance4.BackColor = System.Drawing.Color.White;
            this.txtCommitBlock.Appearance = appearance4;
            this.txtCommitBlock.BackColor = System.Drawing.Color.White;
            this.txtCommitBlock.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderSingleStrokeFocusBeforeMouseOver;
            this.txtCommitBlock.Location = new System.Drawing.Point(250, 92);
            this.txtCommitBlock.MaxLength = 50;
            this.txtCommitBlock.Name = "txtCommitBlock";
            this.txtCommitBlock.Size = new System.Drawing.Size(93, 21);
            this.txtCommitBlock.TabIndex = 52;
            this.txtCommitBlock.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtTimeCommitBlock
            // 
            appearance5.BackColor = System.Drawing.Color.White;
            this.txtTimeCommitBlock.Appearance = appearance5;
            this.txtTimeCommitBlock.BackColor = System.Drawing.Color.White;
            this.txtTimeCommitBlock.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderSingleStrokeFocusBeforeMouseOver;
            this.txtTimeCommitBlock.Location = new System.Drawing.Point(250, 119);
            this.txtTimeCommitBlock.MaxLength = 50;
            this.txtTimeCommitBlock.Name = "txtTimeCommitBlock";
            this.txtTimeCommitBlock.Size = new System.Drawing.Size(93, 21);
            this.txtTimeCommitBlock.TabIndex = 54;
            this.txtTimeCommitBlock.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 124);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(235, 13);
            this.label2.TabIndex = 53;
            this.label2.Text = "Tempo por bloco de processamento (segundos):";
            // 
            // ColdInstanceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(517, 474);
            this.Controls.Add(this.txtTimeCommitBlock);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtCommitBlock);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtWorkpath);
            this.Controls.Add(this.btnFindDir);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRegisterSave);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.jobPanel);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.ultraLabel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColdInstanceDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Instância do Cold Processor Service";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ColdInstanceDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.jobPanel)).EndInit();
            this.jobPanel.ResumeLayout(false);
            this.jobPanel.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWorkpath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCommitBlock)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeCommitBlock)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
