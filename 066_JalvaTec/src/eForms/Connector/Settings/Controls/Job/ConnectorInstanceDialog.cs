/*
 * Edits one connector instance in a modal dialog. Setting Instance fills the editors and hosts a
 * thread-job control for it. Each later edit copies the editors back into the same object and asks
 * the service to check it, so the save buttons are enabled only when that check passes. Saving
 * adds the instance, then renames its service with the assigned ControlId. Registering copies the
 * connector folder's files into a per-service subfolder, runs an installer tool, raises a registry
 * instance counter and marks the instance registered. The caller must set UsedThreadIds before
 * executors are added or removed, because both handlers change that list.
 */
using JalvaTec.Connector.Settings.Controls.Job;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.Util.Manager;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    public partial class ConnectorInstanceDialog : Form
    {
        #region Properties

        /// <summary>
        /// The instance being edited. FillInstance writes the editor values into this object, and
        /// it is passed as-is to every service call.
        /// </summary>
        ConnectorInstanceVO _instance;
        ConnectorInstanceThreadJobControl _instanceThreadControl;
        IConnectorInstanceService _service;
        /// <summary>
        /// True only while the Instance setter loads values, so the ValueChanged events fired by
        /// that load neither mark unsaved changes nor run validation.
        /// </summary>
        bool _setting = false;
        /// <summary>
        /// Set by user edits. When it is true and the dialog closes without OK, closing asks for
        /// confirmation. Saving and registering clear it.
        /// </summary>
        bool _confirmFormClosing = false;
        /// <summary>
        /// Set after the first save in this dialog. Later saves then take the update path instead
        /// of adding again, and registering skips its own save.
        /// </summary>
        bool _saved = false;
        /// <summary>
        /// Ids of threads already assigned. The list is handed to the selection dialog and kept in
        /// step with the executors added and removed here, so it must not be null.
        /// </summary>
        public List<int> UsedThreadIds { get; set; }
        #endregion

        #region Constructor
        public ConnectorInstanceDialog()
        {
            InitializeComponent();
            _service = (IConnectorInstanceService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.ConnectorInstance);
            //Disponível para desenv
            chkMonitorWebServices.Visible = ConnectorMain.Instance.User.Name == "devadmin";

        }

        #endregion


        public ConnectorInstanceVO Instance
        {
            get
            {

                return _instance;
            }
            set
            {
                // Raised before any editor is assigned, because each assignment fires
                // ValueChangedControl.
                _setting = true;
                _instance = value;

                // A ControlId of zero or less leaves the Id box empty, and SaveConnectorInstance
                // treats an empty box as an instance not yet added.
                if (_instance.ControlId > 0)
                {
                    txtId.Text = _instance.ControlId.ToString();
                }
                txtName.Text = _instance.Name;
                // The name can't be edited while ServiceName is the base name without a ControlId
                // suffix.
                if (_instance.ServiceName == "JalvaTeceFormsConnectorService")
                {
                    txtName.ReadOnly = true;
                }
                txtPort.Value = _instance.RemotingPort;
                chkMonitorWebServices.Checked = _instance.MonitorWS;
                // A fresh thread-job control replaces the panel's contents, so setting Instance
                // twice does not stack controls.
                _instanceThreadControl = new ConnectorInstanceThreadJobControl();
                controlPanel.Controls.Clear();
                _instanceThreadControl.Width = controlPanel.Width;
                _instanceThreadControl.Height = controlPanel.Height;
                _instanceThreadControl.Dock = DockStyle.Fill;
                controlPanel.Controls.Add(_instanceThreadControl);
                _instanceThreadControl.Instance = _instance;
                // Clearing the flag before DoOperation validates the loaded values once, which
                // sets the save buttons for the initial state.
                _setting = false;
                DoOperation();
            }
        }

        #region Events
        /// <summary>
        /// Shared by the name, port and checkbox editors.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!_setting)
            {
                _confirmFormClosing = true;
            }
            DoOperation();
        }

        /// <summary>
        /// Copies the editors into _instance and validates it. A BusinessException is shown and
        /// disables both save buttons. Success enables Save, and enables Register only when the
        /// instance is not registered yet. Other exceptions are not caught here.
        /// </summary>
        private void DoOperation()
        {
            if (_setting)
            {
                return;
            }
            FillInstance();
            try
            {
                _service.CheckConnectorInstance(_instance);
                ConnectorMain.Instance.ShowMessage("A instância já pode ser gravada", MessageEnum.Information);
                btnSave.Enabled = true;
                btnRegisterSave.Enabled = !_instance.Registered;
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                btnSave.Enabled = false;
                btnRegisterSave.Enabled = false;
            }
        }
        private void FillInstance()
        {
            // VersionDll is reset to "1.0" on every fill. The port cast relies on the editor's
            // range of 0 to 65535.
            _instance.VersionDll = "1.0";
            _instance.Name = txtName.Text;
            _instance.RemotingPort = (int)txtPort.Value;
            _instance.MonitorWS = chkMonitorWebServices.Checked;
        }

        private void btnAddThreadJob_Click(object sender, EventArgs e)
        {
            // The executor is added only on OK, and its id is recorded so the next selection
            // dialog receives it among the used ids.
            var frm = new ThreadTORRELIOJobSelectionDialog(this.UsedThreadIds);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                _instanceThreadControl.AddExecutor(frm.Thread);
                UsedThreadIds.Add(frm.Thread.id);
            }
        }

        private void ConnectorInstanceDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Confirmation is asked only when the result is not OK and user edits are pending. The
            // early return leaves the status message in place; any other close clears it.
            if (this.DialogResult != System.Windows.Forms.DialogResult.OK)
                if (_confirmFormClosing)
                {
                    Utility.ConfirmFormClosing(e);
                    return;
                }
            ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
        }

        private void NumericTxtValidationError(object sender, Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
        {
            // Invalid input reverts to the last valid value and lets focus leave. For example,
            // typing 70000 fits the five-digit mask but exceeds 65535, so the previous port comes
            // back.
            e.RetainFocus = false;
            ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)sender).Value = e.LastValidValue;
        }

        private void btnRemoveThreadJob_Click(object sender, EventArgs e)
        {
            ThreadTORRELIOJobVO selectedThread = _instanceThreadControl.SelectedThread();
            if (selectedThread != null)
            {
                if (Utility.ShowQuestion("Deseja remover este item da lista de executores selecionados para esta instância?") == System.Windows.Forms.DialogResult.Yes)
                {
                    // The id leaves UsedThreadIds together with the executor, so the thread can be
                    // chosen again.
                    UsedThreadIds.Remove(selectedThread.id);
                    _instanceThreadControl.RemoveExecutor(selectedThread);
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum executor selecionado. Selecionar um executor antes de solicitar a remoção", MessageEnum.Warning);
            }
        }

        private void btnVerifyPort_Click(object sender, EventArgs e)
        {
            // The port is first checked against stored instances: another instance with a
            // different Id and the same port gives its own message. Otherwise the message comes
            // from the local TCP listener scan. inuse starts true, becomes false when an active
            // listener has that port, and true leads to the "available" message.
            int port = (int)txtPort.Value;
            var ipGlobalProperties = IPGlobalProperties.GetIPGlobalProperties();
            var tcpConnInfoArray = ipGlobalProperties.GetActiveTcpListeners();
            bool inuse = true;
            ConnectorInstanceVO connectorCheck;
            foreach (IPEndPoint ip in tcpConnInfoArray)
            {
                if (ip.Port == port)
                {
                    inuse = false;
                    break;
                }
            }
            connectorCheck = _service.FindConnectorInstanceByRemotingPort(port);
            if (connectorCheck != null && connectorCheck.Id != _instance.Id)
            {
                Utility.ShowInformation("A instância '" + connectorCheck.Name + "' já está cadastrada com esta porta");
            }
            else
            {
                if (inuse)
                {
                    Utility.ShowInformation("Número de porta disponível");
                }
                else
                {
                    Utility.ShowMessageBox("Esta porta já está sendo utilizado por outra aplicação", MessageEnum.Warning);
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveConnectorInstance();
            // Failure actions are written only for an instance that is already registered.
            if (Instance.Registered)
            {
                ChangeFailureActions();
            }
        }

        private void SaveConnectorInstance()
        {
            _confirmFormClosing = false;
            // The add path runs only when the Id box is empty and nothing has been saved in this
            // dialog. Every other case is an update.
            if (string.IsNullOrEmpty(txtId.Text) && !_saved)
            {
                _service.AddConnectorInstance(_instance);
                //Necessário a rescrita para o nome do serviço que será executado pelo invés
                //de ser o("JalvaTeceFormsConnectorService")
                _instance.ServiceName = "JalvaTeceFormsConnectorService" + _instance.ControlId;
                _service.UpdateConnectorInstance(_instance);
                // Only the add path disables Save. The update path leaves it as DoOperation set
                // it.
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
            // Without admin rights, it offers to restart the entry assembly elevated through the
            // "runas" verb. Yes starts the new process and exits this one. Any exception, such as
            // a refused elevation, is swallowed and leaves the dialog open.
            if (!Utility.IsRunAsAdmin())
            {
                ProcessStartInfo proc = new ProcessStartInfo();
                proc.UseShellExecute = true;
                proc.WorkingDirectory = Environment.CurrentDirectory;
                proc.FileName = Assembly.GetEntryAssembly().CodeBase;
                proc.Verb = "runas";

                try
                {
                    if (Utility.ShowQuestion("Necessário executar Connector Settings como Administrador, deseja reiniciá-lo?") == System.Windows.Forms.DialogResult.Yes)
                    {
                        Process.Start(proc);
                        Environment.Exit(Environment.ExitCode);
                    }
                }
                catch
                {
                }
            }
            else
            {
                if (!_saved)
                {
                    // Saves first only if nothing was saved in this dialog.
                    SaveConnectorInstance();
                }

                // Registration needs at least one thread job or event executor. Without one, the
                // instance is only saved. ChangeFailureActions runs only for a registered instance.
                if (_instance.ThreadTorrelioJobs.Count > 0 || _instance.EventsExecutors.Count > 0)
                {
                    RegisterConnectorInstance();
                }
                else
                {
                    Utility.ShowMessageBox("A instância foi gravada com sucesso e não foi possível efetuar o seu registro, adicione ao menos um executor.", MessageEnum.Warning);
                }
                if (_instance.Registered)
                    ChangeFailureActions();
            }
        }

        /// <summary>
        /// Needs ServiceName and ControlId already final, so it runs after SaveConnectorInstance.
        /// Both are used for the folder, the renamed exe and the tool parameters.
        /// </summary>
        public void RegisterConnectorInstance()
        {
            _confirmFormClosing = false;
            List<string> fileList = new List<string>();
            // Only these four extensions are copied, and only from the top level of the connector
            // folder.
            fileList.AddRange(Directory.GetFiles(RegConfig.Instance.ConnectorFolder, "*.exe"));
            fileList.AddRange(Directory.GetFiles(RegConfig.Instance.ConnectorFolder, "*.dll"));
            fileList.AddRange(Directory.GetFiles(RegConfig.Instance.ConnectorFolder, "*.xml"));
            fileList.AddRange(Directory.GetFiles(RegConfig.Instance.ConnectorFolder, "*.config"));

            // The target subfolder is named after the service, for example
            // "JalvaTeceFormsConnectorService3" inside the connector folder.
            string sourceFile = Path.Combine(RegConfig.Instance.ConnectorFolder, _instance.ServiceName);
            if (!Directory.Exists(sourceFile))
            {
                Directory.CreateDirectory(sourceFile);
            }

            string file = string.Empty;
            foreach (string path in fileList)
            {
                string subPath = Path.GetFileName(path);
                if (subPath.Contains("JalvaTec.eForms.ConnectorService.exe"))
                {
                    // Replace changes every "exe" in the name, not just the extension. For
                    // ControlId 3, "JalvaTec.eForms.ConnectorService.exe" becomes
                    // "JalvaTec.eForms.ConnectorService.3.exe". Only this file sets `file`, which
                    // is passed as /filepath. If it is absent, /filepath stays empty.
                    subPath = subPath.Replace("exe", _instance.ControlId + ".exe");
                    if (subPath.EndsWith("exe"))
                    {
                        file = Path.Combine(sourceFile, subPath);
                    }
                }
                // Each file is tried up to 10 times, one second apart, and the tenth failure is
                // thrown. An existing target file is overwritten.
                int nAttemps = 0;
                while (nAttemps < 10)
                {
                    try
                    {
                        File.Copy(path, Path.Combine(sourceFile, subPath), true);
                        break;
                    }
                    catch (Exception ex)
                    {
                        nAttemps++;
                        if (nAttemps == 10)
                            throw ex;
                        Thread.Sleep(1000);
                    }
                    
                }
                
            }
            // ToolSI is run from the install location with the service name, display name and the
            // renamed exe path as parameters.
            string path2 = Path.Combine(RegConfig.Instance.InstallLocation, @"Componentes\ToolSI.exe");
            string parameters = "/s /i /t:2 /name:{0} /display:\"{1}\"  /filepath:\"{2}\"";
            // The display name ends with ControlId, e.g. "JalvaTec e-Forms Connector 3".
            parameters = string.Format(parameters, _instance.ServiceName, "JalvaTec e-Forms Connector " + _instance.ControlId, file);
            Utility.ExecuteProcess(path2, parameters);

            //Atualiza contador de instâncias no registry     
            RegistryKey key = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + @"\Connector", true);
            // The counter falls back to 1 when the value is absent, so the first registration
            // stores 2. It is kept as a string and parsed back on each read.
            int installedInstances = int.Parse(key.GetValue("InstanceTotal", 1).ToString());
            installedInstances++;
            key.SetValue("InstanceTotal", installedInstances.ToString());

            // Registered is set only after the copy, the tool run and the counter update, then
            // persisted. Both save buttons stay disabled after that.
            _instance.Registered = true;

            _service.UpdateConnectorInstance(_instance);
            btnRegisterSave.Enabled = false;
            btnSave.Enabled = false;
            ConnectorMain.Instance.ShowMessage("Instância registrada com sucesso.", MessageEnum.Information);
        }

        /// <summary>
        /// Runs only while the monitoring checkbox is checked. It writes the binary FailureActions
        /// value under the service's key, using the final ServiceName.
        /// </summary>
        private void ChangeFailureActions()
        {
            if (chkMonitorWebServices.Checked)
            {
                var bytes = new byte[]
                {
                    0x80, 0x51, 0x01, 0x00, // Reset period: 86400 seconds
                    0x00, 0x00, 0x00, 0x00, // Reboot message: none
                    0x00, 0x00, 0x00, 0x00, // Command: none
                    0x03, 0x00, 0x00, 0x00, // NumActions: 3
                    0x53, 0x00, 0x65, 0x00, // Actions pointer

                    0x01, 0x00, 0x00, 0x00, // Failure1: SC_ACTION_RESTART = 0x01
                    0x60, 0xea, 0x00, 0x00, // Delay 1: 60 seconds

                    0x01, 0x00, 0x00, 0x00, // Failure2: SC_ACTION_RESTART = 0x01
                    0x60, 0xea, 0x00, 0x00, // Delay 2: 60 seconds

                    0x01, 0x00, 0x00, 0x00, // Failure3: SC_ACTION_RESTART = 0x01
                    0x60, 0xea, 0x00, 0x00, // Delay 3: 60 seconds
                };
                var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\" + Instance.ServiceName, true);
                key.SetValue("FailureActions", bytes, RegistryValueKind.Binary);
            }

        }
        #endregion
    }
}
