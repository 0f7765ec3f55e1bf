/*
 * Edits one entry instance, meaning its name and the executors attached to it, and saves it
 * through the entry instance service, with an option to register it as a service. Setting Instance
 * fills the fields and builds a new EntryInstanceExecutorControl inside controlPanel. It then
 * calls DoOperation, which copies the name back into the instance and lets the service validate it
 * to enable or disable the two save buttons. SaveEntryInstance either adds and then updates a new
 * instance, or only updates an existing one. Registration needs administrator rights; it copies
 * the entry components into a per-instance folder, installs them with an external tool, increments
 * a registry counter and marks the instance registered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.EntryInstance;
using Microsoft.Win32;
using JalvaTec.Services.Business;
using JalvaTec.Connector.Settings.Main;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    public partial class EntryInstanceDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// The instance being edited; FillInstance writes the typed name into it, and every service
        /// call receives this same object.
        /// </summary>
        EntryInstanceVO _instance;
        IEntryInstanceService _service;

        /// <summary>
        /// Rebuilt each time Instance is set and null until then, so the executor buttons depend on
        /// Instance having been assigned first.
        /// </summary>
        EntryInstanceExecutorControl _instanceThreadControl;

        /// <summary>
        /// True only while the Instance setter fills the controls, so ValueChanged events raised by
        /// that filling skip validation.
        /// </summary>
        bool _setting;
        /// <summary>
        /// Executor ids supplied by the caller and handed unchanged to
        /// EntryExecutorSelectionDialog.
        /// </summary>
        List<int> _usedThreadIds;
        /// <summary>
        /// Becomes true after any save in this dialog; it keeps a new instance from being added
        /// twice and lets registration skip its own save.
        /// </summary>
        bool _saved;

        public List<int> UsedThreadIds
        {
            get { return _usedThreadIds; }
            set { _usedThreadIds = value; }
        }

        public EntryInstanceDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // With the MySQL provider the hidden info panel is shown, and controlPanel shrinks so
            // the two do not overlap: 284 - 73 - 1 = 210, so controlPanel ends at 41 + 210 = 251,
            // where panelInfo starts.
            if (RegConfig.Instance.Provider == JalvaTec.Core.DAL.DBProviders.MySql)
            {
                panelInfo.Visible = true;
                this.pictureInfo.Visible = true;
                this.lbInfo.Visible = true;
                controlPanel.Height = controlPanel.Height - panelInfo.Height - 1;
                this.lbInfo.Text = " Recomendações:\n - Para o correto funcionamento da solução com mais de uma instância, deverá ser\n    verificado com o DBA se o valor dos processos nas configurações de banco\n    (System) condiz com o processamento.\n - A não alteração poderá ocasionar erros na execução.";
            }


            // Fetched once and reused for validation, add, update and the flag update after
            // registration.
            _service = (IEntryInstanceService)ConnectorMain.Instance.Factory.GetService( ServiceConst.EntryInstance);
        }

        public EntryInstanceVO Instance
        {
            get { return _instance; }
            set 
            {
                // Raised before the text boxes change, so the txtName ValueChanged handler returns
                // early instead of validating a half-filled instance.
                _setting = true;
                _instance = value; 
                
                // A ControlId of zero or less leaves txtId empty, and SaveEntryInstance uses that
                // empty text to choose add over update.
                if (_instance.ControlId > 0)
                {
                    txtId.Text= _instance.ControlId.ToString(); 
                }
                txtName.Text = _instance.Name;
                // The name is locked only when ServiceName is exactly the base name, with no
                // ControlId appended.
                if (_instance.ServiceName == "JalvaTeceFormsEntryDocumentsService")
                    txtName.ReadOnly = true;

                _instanceThreadControl = new EntryInstanceExecutorControl();
                // Any previous executor control is discarded before the new one is docked to fill
                // the panel.
                this.controlPanel.Controls.Clear();

                _instanceThreadControl.Width = this.controlPanel.Width;
                _instanceThreadControl.Height = this.controlPanel.Height;
                _instanceThreadControl.Dock = System.Windows.Forms.DockStyle.Fill;

                controlPanel.Controls.Add(_instanceThreadControl);
               _instanceThreadControl.Instance= _instance;
                _setting = false;
                // Validation runs once after loading, so the buttons match the loaded instance.
                DoOperation();
            }
        }
        #region Event Handlers
         
        /// <summary>
        /// This is used used to handle the value update of the controls.
        /// </summary>
        void ValueChangedControl(object sender, EventArgs e)
        {
            // Only txtName is wired to this handler.
            DoOperation();
        }

        #endregion

        #region Utility Methods

        /// <summary>
        /// Otherwise the name is copied in and CheckEntryInstance decides the buttons. On success
        /// Save is enabled, and Register is enabled only for an instance not yet registered. On
        /// BusinessException both are disabled and the message is shown; other exception types are
        /// not caught here.
        /// </summary>
        private void DoOperation()
        {
            if (_setting)
                return;

            FillInstance();

            try
            {
                _service.CheckEntryInstance(_instance);
                ConnectorMain.Instance.ShowMessage("A instância já pode ser gravada",MessageEnum.Information);
                this.btnSave.Enabled = true;
                this.btnRegisterSave.Enabled = !_instance.Registered;

            }
            catch (BusinessException ex)
            {                
                ConnectorMain.Instance.ShowMessage(ex.Message,MessageEnum.Error);
                this.btnSave.Enabled = false;
                this.btnRegisterSave.Enabled = false;

            }

        }

        /// <summary>
        /// Only the name moves from the form into the instance here.
        /// </summary>
        private void FillInstance()
        {

            _instance.Name = txtName.Text;

        }


        #endregion

        /// <summary>
        /// On OK, the chosen executor is added unless an executor with the same id is already in
        /// the control's instance list; in that case an error box is shown and nothing is added.
        /// </summary>
        private void btnAddEntryExecutor_Click(object sender, EventArgs e)
        {
            EntryExecutorSelectionDialog dlg = new EntryExecutorSelectionDialog(_usedThreadIds);
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Despite its name, inList is true while the executor has not been found, and it
                // turns false on the first id match.
                bool inList = true;
                foreach (JalvaTec.eForms.VO.EntryExecutor.EntryExecutorVO executor in _instanceThreadControl.Instance.EntryExecutors)
                {
                    if (executor.id == dlg.EntryExecutor.id)
                    {
                        inList = false;
                        JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("Este executor já está ligado a esta instância", MessageEnum.Error);
                        break;
                    }
                }
                if (inList)
                     _instanceThreadControl.AddExecutor(dlg.EntryExecutor);
            }

        }

        private void btnRemoveEntryExecutor_Click(object sender, EventArgs e)
        {
            // With nothing selected, a warning replaces the confirmation question.
            if (_instanceThreadControl.SelectedThread() != null)
            {
                if (JalvaTec.Connector.Settings.Util.Utility.ShowQuestion("Deseja remover este item da lista de executores selecionados para esta instância?") == DialogResult.Yes)
                    this._instanceThreadControl.RemoveExecutor(_instanceThreadControl.SelectedThread());
            }
            else
            {
                JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("Nenhum executor selecionado. Selecionar um executor antes de solicitar a remoção", JalvaTec.Connector.Settings.Main.MessageEnum.Warning);
            }

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveEntryInstance();
        }

        private void SaveEntryInstance()
        {
            // A new instance has an empty txtId and no save yet in this dialog. txtId is only
            // filled by the Instance setter, so after the first add _saved is what sends later
            // saves to the update branch.
            if (String.IsNullOrEmpty(txtId.Text) && !_saved)
            {
                _service.AddEntryInstance(_instance);
                // ControlId is only known after AddEntryInstance, so the service name is built
                // afterwards and saved with a second update. For example, ControlId 3 gives
                // "JalvaTeceFormsEntryDocumentsService3".
                this._instance.ServiceName = "JalvaTeceFormsEntryDocumentsService" + _instance.ControlId.ToString();
                _service.UpdateEntryInstance(_instance);
                // Save stays disabled until a later name change passes validation again.
                btnSave.Enabled = false;
                _saved = true;
                ConnectorMain.Instance.ShowMessage("Instância salva com sucesso.", JalvaTec.Connector.Settings.Main.MessageEnum.Information);
            }
            else
            { 
                _service.UpdateEntryInstance(_instance);
                _saved = true;
                JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.ShowMessage("Instância salva com sucesso.", JalvaTec.Connector.Settings.Main.MessageEnum.Information);
            }
        }

        private void btnRegisterSave_Click(object sender, EventArgs e)
        {

            // Without admin rights, the app offers to restart itself through the runas verb using
            // the entry assembly's CodeBase path, then exits this process. Any exception while
            // starting, such as a declined elevation prompt, is swallowed and the dialog stays
            // open.
            if (!JalvaTec.Connector.Settings.Util.Utility.IsRunAsAdmin())
            { 
                System.Diagnostics.ProcessStartInfo ifNotAdmin = new System.Diagnostics.ProcessStartInfo();
                ifNotAdmin.UseShellExecute = true;
                ifNotAdmin.WorkingDirectory = Environment.CurrentDirectory;
                ifNotAdmin.FileName = System.Reflection.Assembly.GetEntryAssembly().CodeBase;
                ifNotAdmin.Verb = "runas";
                
                try
                {
                    if (JalvaTec.Connector.Settings.Util.Utility.ShowQuestion("Necessário executar Connector Settings como Administrador, deseja reiniciá-lo?") == System.Windows.Forms.DialogResult.Yes)
                    {
                        System.Diagnostics.Process.Start(ifNotAdmin);
                        Environment.Exit(Environment.ExitCode);
                    }
                }
                catch 
                { }
            
            }
            else
            {
                // With admin rights an unsaved instance is saved first; registration then needs at
                // least one executor, otherwise a warning reports the save without registration.
                if (!_saved)
                { 
                    SaveEntryInstance();
                }

                if (this._instance.EntryExecutors.Count > 0)
                { 
                    RegisterEntryInstance();
                }
                else
                {
                    JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("A instância foi gravada com sucesso e não foi possível efetuar o seu registro, adicione ao menos um executor.", JalvaTec.Connector.Settings.Main.MessageEnum.Warning);
                }

            }
        }


        /// <summary>
        /// Copies the components into a folder named eFormsEntry plus ControlId under
        /// EntryDocumentsFolder, for example eFormsEntry3, installs the renamed executable with
        /// ToolSI, and then records the registration.
        /// </summary>
        public  void RegisterEntryInstance()
        {
            //Componentes a serem registrados como serviço
            List<string> componentList = new List<string>();
            // Only top-level files with these four extensions are collected, since no search
            // option is passed.
            componentList.AddRange(Directory.GetFiles(RegConfig.Instance.EntryDocumentsFolder, "*.exe"));
            componentList.AddRange(Directory.GetFiles(RegConfig.Instance.EntryDocumentsFolder, "*.dll"));
            componentList.AddRange(Directory.GetFiles(RegConfig.Instance.EntryDocumentsFolder, "*.xml"));
            componentList.AddRange(Directory.GetFiles(RegConfig.Instance.EntryDocumentsFolder, "*.config"));

            string entryInstanceFolderName ="eFormsEntry" +  _instance.ControlId.ToString();
            string sourcePath = Path.Combine(RegConfig.Instance.EntryDocumentsFolder, entryInstanceFolderName);
            if (!System.IO.Directory.Exists(sourcePath))
            {
                System.IO.Directory.CreateDirectory(sourcePath);
            }

            String fdw = String.Empty;
            foreach (string comp in componentList)
            {
                string name = Path.GetFileName(comp);

                if (name.Contains("JalvaTec.eForms.EntryDocumentsService.exe"))
                { 
                    // Replacing "exe" with "3.exe" turns
                    // "JalvaTec.eForms.EntryDocumentsService.exe" into "...Service.3.exe". A
                    // matching "...Service.exe.config" becomes "...Service.3.exe.config", so the
                    // config still pairs with the renamed executable.
                    name = name.Replace("exe", _instance.ControlId.ToString() + ".exe");
                    // Only the renamed executable ends in exe, so fdw holds its path for the
                    // install arguments; the renamed config is copied but not tracked.
                    if (name.EndsWith("exe"))
                    {
                        fdw= Path.Combine(sourcePath, name);
                    }
   
                }

                // Components the instance folder already holds are overwritten.
                File.Copy(comp, Path.Combine(sourcePath, name), true); 
            }

            // The tool path is built from the install location, and the arguments carry the
            // service name, display text and executable path.
            String pathToolSysInt = System.IO.Path.Combine(RegConfig.Instance.InstallLocation, @"Componentes\ToolSI.exe");
            string cFileInstall = "/s /i /t:2 /name:{0} /display:\"{1}\"  /filepath:\"{2}\"";
          
            // For ControlId 3 the name is the stored ServiceName, the display is "JalvaTec e-Forms
            // Entry Documents 3", and the filepath is the renamed .exe. If no executable matched,
            // fdw stays empty.
            cFileInstall = string.Format(cFileInstall, _instance.ServiceName, "JalvaTec e-Forms Entry Documents " + _instance.ControlId.ToString(), fdw);
            JalvaTec.Connector.Settings.Util.Utility.ExecuteProcess(pathToolSysInt,cFileInstall);

            // REGISTRO INFORMACOES ID DO SERVICO ENTRY UTILIZADO
            RegistryKey hive = Registry.LocalMachine.OpenSubKey(JalvaTec.Util.Manager.DomainManager.Instance().VirtualPath + @"\Entry", true);
            // InstanceTotal defaults to 1 when missing, so it becomes 2 after the increment; it is
            // written back as a string.
            int instanceTotal = int.Parse(hive.GetValue("InstanceTotal", 1).ToString());

            instanceTotal++;

            hive.SetValue("InstanceTotal", instanceTotal.ToString());

            // Registered is stored through the service, so DoOperation keeps Register disabled for
            // this instance afterwards; both buttons are disabled here as well.
            this._instance.Registered = true;
            _service.UpdateEntryInstance(_instance);
            this.btnRegisterSave.Enabled = false;
            this.btnSave.Enabled = false;
            JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.ShowMessage("Instância registrada com sucesso.", JalvaTec.Connector.Settings.Main.MessageEnum.Information);
        }

    }
}
