/*
 * Edits one connector service instance in a modal form. The Instance setter loads the instance's
 * values into the controls and hosts a thread-job control for its executors. Each later edit
 * copies the controls back into the instance and asks the connector instance service to check it,
 * and the save buttons are enabled only when that check passes. Saving adds or updates the
 * instance through the service. Registering copies the services binaries into a per-instance
 * folder, installs a service through an external tool, raises an instance counter in the registry
 * and marks the instance registered. The caller must set Instance and UsedThreadIds before the
 * user acts, since the handlers dereference both.
 */
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.Services.Util;
using JalvaTec.Core.Common.Context;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Business;
using JalvaTec.Core.Service;
using JalvaTec.Util.Manager;
using Microsoft.Win32;
using System.Reflection;
using Infragistics.Win.Misc;
namespace JalvaTec.eForms.Connector.Settings.Controls.JobCte20 {
    public class ConnectorInstanceDialog : Form
    {
        private ConnectorInstanceVO _instance;
        private ConnectorInstanceThreadJobControl _instanceThreadControl;
        private IConnectorInstanceService _service;
        /// <summary>
        /// True only while the Instance setter fills the controls, so the ValueChanged events that
        /// filling raises neither mark the form as edited nor validate an instance that is only
        /// half loaded.
        /// </summary>
        private bool _setting;
        /// <summary>
        /// Set by any user edit and cleared by save or register. While it is set, a close without
        /// DialogResult.OK goes through the confirmation path.
        /// </summary>
        bool _confirmFormClosing;
        /// <summary>
        /// Thread ids already taken by executors. The setter stores the caller's list reference, so
        /// the add and remove handlers change the caller's list in place.
        /// </summary>
        List<int> _usedThreadIds;
        public List<int> UsedThreadIds
        {
            get { return _usedThreadIds; }
            set { _usedThreadIds = value; }
        }
        /// <summary>
        /// Becomes true after the first save in this dialog. It keeps the add path from running
        /// twice and lets register skip a second save.
        /// </summary>
        bool _saved;
        public ConnectorInstanceDialog()
        {
            InitializeComponent();
            // The service is looked up once per dialog, and every check, save, port lookup and
            // register goes through it.
            _service = (IConnectorInstanceService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ConnectorInstance);
            // The check box is shown to only one user name. For everyone else it stays hidden, but
            // its Checked state is still loaded, filled and saved.
            chkMonitorWebServices.Visible = ConnectorMain.Instance.User.Name == "nddmaster" ? true : false;
        }

        public ConnectorInstanceVO Instance
        {
            get {
                return _instance;
            }
            set
            {
                _setting = true;
                _instance = value;
                // A ControlId of 0 or less leaves txtId empty, which SaveConnectorInstance reads
                // as the sign to add the instance instead of updating it.
                if (_instance.ControlId > 0)
                {
                    txtId.Text = _instance.ControlId.ToString();
                }
                txtName.Text = _instance.Name;
               // Only an exact match on the service name without a numeric suffix makes the name
               // read-only. Suffixed names such as "...Services3" stay editable.
               if (_instance.ServiceName == "JalvaTeceFormsConnectorServices")
                {
                    txtName.ReadOnly = true;
                }
                txtPort.Value = _instance.RemotingPort;
                chkMonitorWebServices.Checked = _instance.MonitorWS;

                // A new thread control replaces any earlier one each time Instance is set, so the
                // panel shows only this instance's executors.
                _instanceThreadControl = new ConnectorInstanceThreadJobControl();

                controlPanel.Controls.Clear();

                _instanceThreadControl.Width = controlPanel.Width;
                _instanceThreadControl.Height = controlPanel.Height;
                _instanceThreadControl.Dock = DockStyle.Fill;
                controlPanel.Controls.Add(_instanceThreadControl);

                _instanceThreadControl.Instance = _instance;
                // _setting is cleared before DoOperation; otherwise DoOperation would return at
                // once and the buttons would keep their designer state.
                _setting = false;
                DoOperation();
            }
        }

        /// <summary>
        /// Shared by the name, port and check box events. During loading it still calls
        /// DoOperation, which returns early.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (! _setting)
            {
                _confirmFormClosing = true;
            }
            DoOperation();
        }

        private void DoOperation()
        {

            if (_setting)
            {
                return;
            }

            // The current control values are written into _instance before the check, so the
            // service validates the latest edits and a later save stores them.
            FillInstance();

            try
            {
                // An invalid instance is reported by a BusinessException, whose message is shown
                // and which disables both save buttons. Other exception types are not caught here.
                _service.CheckConnectorInstance(_instance);
                ConnectorMain.Instance.ShowMessage("A instância já pode ser gravada", MessageEnum.Information);
                btnSave.Enabled = true;
                // Registering is offered only for an instance not yet registered.
                btnRegisterSave.Enabled = ! _instance.Registered;
            }
            catch (JalvaTec.eForms.VO.BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                btnSave.Enabled = false;
                btnRegisterSave.Enabled = false;
            }
        }

        private void FillInstance()
        {
            _instance.Name = txtName.Text;
            // Value is an object, so it is unboxed to Int32. The editor limits it to 0–65535.
            _instance.RemotingPort = (Int32)txtPort.Value;
            _instance.MonitorWS = chkMonitorWebServices.Checked;
            _instance.VersionDll = "2.0";
        }

        private void btnAddThreadJob_Click(object sender, EventArgs e)
        {
            // The selection dialog receives the ids already in use, so it can tell which threads
            // are taken.
            JalvaTec.Connector.Settings.Controls.JobCte20.Executor.ThreadTORRELIOJobSelectionDialog frm = new JalvaTec.Connector.Settings.Controls.JobCte20.Executor.ThreadTORRELIOJobSelectionDialog(_usedThreadIds);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                _instanceThreadControl.AddExecutor(frm.Thread);
                // The id is recorded so the next selection dialog and any removal see the same
                // list.
                _usedThreadIds.Add(frm.Thread.id);
            }
        }

        private void ConnectorInstanceDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // With unsaved edits and no OK result, the event args go to
            // Utility.ConfirmFormClosing, and the status message is left as it is.
            if (DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
                return;
            }

            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
        }

        private void NumericTxtValidationError(object sender, ValidationErrorEventArgs e)
        {
            // An invalid port entry reverts to the last valid value, and focus is released so the
            // user can leave the field.
            e.RetainFocus = false;
            ((UltraNumericEditor)sender).Value = e.LastValidValue;
        }

        private void btnRemoveThreadJob_Click(object sender, EventArgs e)
        {

            // Returns null when no executor is selected, which leads to the warning below.
            ThreadTORRELIOJobVO threadVO = _instanceThreadControl.SelectedThread();
            if (threadVO != null)
            {
                if (Utility.ShowQuestion("Deseja remover este item da lista de executores selecionados para esta instância?") == DialogResult.Yes)
                {
                    _usedThreadIds.Remove(threadVO.id);
                    _instanceThreadControl.RemoveExecutor(threadVO);
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum executor selecionado. Selecionar um executor antes de solicitar a remoção", MessageEnum.Warning);
            }
        }

        /// <summary>
        /// Makes two checks: the machine's active TCP listeners, then a stored instance on the same
        /// port. A stored instance other than this one takes priority. For example, if another
        /// instance is saved with port 8080, its name is reported even when nothing is listening
        /// there.
        /// </summary>
        private void btnVerifyPort_Click(object sender, EventArgs e)
        {
            int port = (Int32)txtPort.Value;
            IPEndPoint[] activeListeners = IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners();
            bool available = true;

            foreach (IPEndPoint endPoint in activeListeners)
            {
                if (endPoint.Port == port)
                {
                    available = false;
                    break;
                }
            }

            var connectorInstOnPort = _service.FindConnectorInstanceByRemotingPort(port);

            // The id comparison lets this instance's own saved port count as free of a stored
            // conflict.
            if (connectorInstOnPort != null && connectorInstOnPort.Id != _instance.Id)
            {
                Utility.ShowInformation("A instância '" + connectorInstOnPort.Name + "' já está cadastrada com esta porta");
            }
            else if (available)
            {
                Utility.ShowInformation("Número de porta disponível");
            }
            else
            {
                Utility.ShowMessageBox("Esta porta já está sendo utilizado por outra aplicação", MessageEnum.Warning);
            }
        }

        /// <summary>
        /// FailureActions is written only for a registered instance, using its ServiceName to find
        /// the service key.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveConnectorInstance();
            if (Instance.Registered)
            {
                ChangeFailureActions();
            }
        }

        private void SaveConnectorInstance()
        {
            // The edited flag is cleared before the service calls, so a close after saving asks no
            // confirmation.
            _confirmFormClosing = false;

            // A new instance is added once. Add assigns ControlId, and the service name is built
            // from that id and then saved with a second update. For example, ControlId 3 gives
            // "JalvaTeceFormsConnectorServices3". _saved stops a later save from adding the
            // instance again while txtId is still empty.
            if (String.IsNullOrEmpty(txtId.Text) && !_saved)
            {
                _service.AddConnectorInstance(_instance);
                _instance.ServiceName = "JalvaTeceFormsConnectorServices" + _instance.ControlId.ToString();
                _service.UpdateConnectorInstance(_instance);
                // Save is turned off after the add. The next edit re-enables it through
                // DoOperation, and that save then takes the update path.
                btnSave.Enabled = false;
                _saved = true;
                ConnectorMain.Instance.ShowMessage("Instância salva com sucesso.", MessageEnum.Information);
            }
            else
            {
                _service.UpdateConnectorInstance(_instance);
                _saved = true;
                ConnectorMain.Instance.ShowMessage("Instância salva com sucesso.", MessageEnum.Information);
            }
        }

        private void btnRegisterSave_Click(object sender, EventArgs e)
        {

            // Registering needs an elevated process. Otherwise the user may restart the
            // application with the "runas" verb; on Yes the new process starts and this one exits.
            // Any exception from the start, such as a declined elevation, is ignored and the
            // dialog stays open.
            if (! Utility.IsRunAsAdmin())
            {   //reinicia como administrador
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.UseShellExecute = true;
                startInfo.WorkingDirectory = Environment.CurrentDirectory;
                startInfo.FileName = Assembly.GetEntryAssembly().CodeBase;
                startInfo.Verb = "runas";

                try
                {
                    if (Utility.ShowQuestion("Necessário executar Connector Settings como Administrador, deseja reiniciá-lo?") == DialogResult.Yes)
                    {
                        Process.Start(startInfo);
                        Environment.Exit(Environment.ExitCode);
                    }
                }
                catch { }

            }
            else
            {
                // An instance already saved here is not saved again. RegisterConnectorInstance
                // ends with its own update, so fields filled since then are still stored.
                if (! _saved)
                {
                    SaveConnectorInstance();
                }

                // At least one executor of either kind is needed to register. Without one the
                // instance is only saved. ChangeFailureActions runs in both cases.
                if (_instance.ThreadTorrelioJobs.Count > 0 || _instance.EventsExecutors.Count > 0)
                {
                    RegisterConnectorInstance();
                }
                else
                {
                    Utility.ShowMessageBox("A instância foi gravada com sucesso e não foi possível efetuar o seu registro, adicione ao menos um executor.", MessageEnum.Warning);
                }
                ChangeFailureActions();
            }
            
        }

        /// <summary>
        /// The steps run in order: copy binaries, install the service, raise the registry counter,
        /// then persist Registered. An exception at any step leaves Registered false.
        /// </summary>
        public void RegisterConnectorInstance()
        {
            _confirmFormClosing = false;

            //arquivos binários
            List<string> files = new List<string>();
            //obter dlls necessárias para execução da aplicação connector.services
            string origin = RegConfig.Instance.ConnectorFolder.Replace("Service", "Services");
            // Only the top level of the folder is searched. For example, a ConnectorFolder ending
            // in "\Service" becomes one ending in "\Services".
            files.AddRange(Directory.GetFiles(origin, "*.exe"));
            files.AddRange(Directory.GetFiles(origin, "*.dll"));
            files.AddRange(Directory.GetFiles(origin, "*.xml"));
            files.AddRange(Directory.GetFiles(origin, "*.config"));

            // The per-instance folder sits inside the source folder, for example
            // "...\Services\JalvaTeceFormsConnectorServices3". Because GetFiles here lists only
            // top-level files, its contents are not copied back into it.
            string folder = Path.Combine(origin , _instance.ServiceName);

            if (! Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // Stays empty if no copied file name matches the executable, and is passed to the
            // install tool as it is.
            string binaryPath = string.Empty;

            foreach (string fileOrigin in files)
            {
                string file = Path.GetFileName(fileOrigin);
                if (file.Contains("JalvaTec.eForms.Connector.Services.exe"))
                {
                    // Replace changes every "exe" in the name, so the config file keeps its
                    // pairing with the executable. With ControlId 3,
                    // "JalvaTec.eForms.Connector.Services.exe" becomes
                    // "JalvaTec.eForms.Connector.Services.3.exe" and its ".exe.config" becomes
                    // ".3.exe.config". Only the name that ends in "exe" becomes the service
                    // binary.
                    file = file.Replace("exe", _instance.ControlId.ToString()+".exe");
                    if (file.EndsWith("exe"))
                    {
                        binaryPath = Path.Combine(folder, file); 
                    }                    
                }

                // An existing target file is overwritten. A locked file still fails: each copy is
                // tried up to 10 times, one second apart, and the tenth failure is rethrown.
                int t = 0;
                while (t < 10)
                {
                    try
                    {
                        File.Copy(fileOrigin, Path.Combine(folder, file), true);
                        break;
                    }
                    catch (Exception erro)
                    {
                        t++;

                        if (t == 10)
                            throw erro;

                        Thread.Sleep(1000);
                    }
                }
            }

            string application = Path.Combine(RegConfig.Instance.InstallLocation, "Componentes\\ToolSI.exe");
            string parametros = @"/s /i /t:2 /name:{0} /display:""{1}""  /filepath:""{2}""";
            // The tool receives the service name, a display name ending in the ControlId, and the
            // renamed executable path.
            parametros = string.Format(parametros, _instance.ServiceName, "JalvaTec e-Forms Connector Services " + _instance.ControlId.ToString(), binaryPath);
            Utility.ExecuteProcess(application, parametros);

            // The counter is stored as a string and defaults to 1 when absent. For example, a
            // stored "4" is rewritten as "5", and a missing value becomes "2".
            RegistryKey registro = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + @"\Connector", true);
            int total = int.Parse(registro.GetValue("InstanceTotal1", 1).ToString());
            total++;
            registro.SetValue("InstanceTotal1", total.ToString());

            _instance.Registered = true;
            _service.UpdateConnectorInstance(_instance);
            btnRegisterSave.Enabled = false;
            btnSave.Enabled = false;
            ConnectorMain.Instance.ShowMessage("Instância registrada com sucesso.", MessageEnum.Information);
        }

        /// <summary>
        /// Runs only when the monitor check box is checked, and writes the 44-byte table below as
        /// the service's binary FailureActions value.
        /// </summary>
        private void ChangeFailureActions()
        {

            if (chkMonitorWebServices.Checked)
            {
                byte[] bytes = new byte[44];
                bytes[0x00] = 0x80;
                bytes[0x01] = 0x51;
                bytes[0x02] = 0x01;

                bytes[12] = 3; // Num of failure actions

                bytes[16] = 0x53;
                bytes[18] = 0x65;
                bytes[20] = 0x01;

                bytes[24] = 0x60;
                bytes[25] = 0xEA;

                bytes[28] = 0x01;

                bytes[32] = 0x60;
                bytes[33] = 0xEA;

                bytes[36] = 0x01;

                bytes[40] = 0x60;
                bytes[41] = 0xEA;

                RegistryKey registry = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + Instance.ServiceName, true);
                // When the service key does not exist, nothing is written and no error is shown.
                if (registry != null)
                {
                    registry.SetValue("FailureActions", bytes, RegistryValueKind.Binary);
                }
            }
        }

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.Misc.UltraGroupBox jobPanel;
        private System.Windows.Forms.Panel controlPanel;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnAddThreadJob;
        private System.Windows.Forms.ToolStripButton btnRemoveThreadJob;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtPort;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraButton btnRegisterSave;
        private Infragistics.Win.Misc.UltraButton btnVerifyPort;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMonitorWebServices;

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their events. btnClose returns Cancel, so closing with
        /// unsaved edits goes through the confirmation path. txtPort gets its initial 30 before its
        /// ValueChanged handler is attached, so that assignment triggers no validation.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectorInstanceDialog));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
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
            this.txtPort = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.btnRegisterSave = new Infragistics.Win.Misc.UltraButton();
            this.btnVerifyPort = new Infragistics.Win.Misc.UltraButton();
            this.chkMonitorWebServices = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize)(this.jobPanel)).BeginInit();
            this.jobPanel.SuspendLayout();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMonitorWebServices)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(421, 413);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(318, 413);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 23);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // jobPanel
            // 
            this.jobPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
            this.jobPanel.Controls.Add(this.controlPanel);
            this.jobPanel.Controls.Add(this.toolStrip);
            this.jobPanel.Location = new System.Drawing.Point(12, 125);
            this.jobPanel.Name = "jobPanel";
            this.jobPanel.Size = new System.Drawing.Size(489, 282);
            this.jobPanel.TabIndex = 4;
            this.jobPanel.Text = "Executores";
            // 
            // controlPanel
            // 
            this.controlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlPanel.Location = new System.Drawing.Point(1, 41);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(487, 240);
            this.controlPanel.TabIndex = 4;
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddThreadJob,
            this.btnRemoveThreadJob});
            this.toolStrip.Location = new System.Drawing.Point(1, 16);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(487, 25);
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
            appearance1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtName.Appearance = appearance1;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(55, 38);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(331, 21);
            this.txtName.TabIndex = 1;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtId
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance2.ForeColorDisabled = System.Drawing.Color.White;
            appearance2.TextHAlignAsString = "Right";
            appearance2.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance2;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(55, 9);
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
            this.ultraLabel2.Location = new System.Drawing.Point(12, 41);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 18;
            this.ultraLabel2.Text = "Nome:";
            // 
            // txtPort
            // 
            this.txtPort.AlwaysInEditMode = true;
            appearance3.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtPort.Appearance = appearance3;
            this.txtPort.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtPort.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPort.Location = new System.Drawing.Point(55, 68);
            this.txtPort.MaskInput = "nnnnn";
            this.txtPort.MaxValue = 65535;
            this.txtPort.MinValue = 0;
            this.txtPort.Name = "txtPort";
            this.txtPort.PromptChar = ' ';
            this.txtPort.Size = new System.Drawing.Size(63, 21);
            this.txtPort.TabIndex = 2;
            this.txtPort.Value = 30;
            this.txtPort.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtPort.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel3.Location = new System.Drawing.Point(12, 72);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(34, 14);
            this.ultraLabel3.TabIndex = 47;
            this.ultraLabel3.Text = "Porta:";
            // 
            // btnRegisterSave
            // 
            this.btnRegisterSave.Location = new System.Drawing.Point(173, 413);
            this.btnRegisterSave.Name = "btnRegisterSave";
            this.btnRegisterSave.Size = new System.Drawing.Size(139, 23);
            this.btnRegisterSave.TabIndex = 5;
            this.btnRegisterSave.Text = "Gravar/Registrar serviço";
            this.btnRegisterSave.Click += new System.EventHandler(this.btnRegisterSave_Click);
            // 
            // btnVerifyPort
            // 
            this.btnVerifyPort.Location = new System.Drawing.Point(127, 67);
            this.btnVerifyPort.Name = "btnVerifyPort";
            this.btnVerifyPort.Size = new System.Drawing.Size(144, 23);
            this.btnVerifyPort.TabIndex = 3;
            this.btnVerifyPort.Text = "Verificar disponibilidade";
            this.btnVerifyPort.Click += new System.EventHandler(this.btnVerifyPort_Click);
            // 
            // chkMonitorWebServices
            // 
            this.chkMonitorWebServices.Location = new System.Drawing.Point(13, 95);
            this.chkMonitorWebServices.Name = "chkMonitorWebServices";
            this.chkMonitorWebServices.Size = new System.Drawing.Size(276, 20);
            this.chkMonitorWebServices.TabIndex = 48;
            this.chkMonitorWebServices.Text = "Monitorar chamadas de Web Services da SEFAZ ";
            this.chkMonitorWebServices.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ConnectorInstanceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(517, 448);
            this.Controls.Add(this.chkMonitorWebServices);
            this.Controls.Add(this.btnVerifyPort);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRegisterSave);
            this.Controls.Add(this.txtPort);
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
            this.Name = "ConnectorInstanceDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Instância do Connector Services";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConnectorInstanceDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.jobPanel)).EndInit();
            this.jobPanel.ResumeLayout(false);
            this.jobPanel.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkMonitorWebServices)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
                           
    }
}
