/*
 * A dialog that edits one Cold File Generator instance record and can install it as a Windows
 * service. Assigning Instance pushes the record into the controls with change handling muted, then
 * validates once. After that, each edit copies the controls back into the record through
 * FillInstance and asks the service to check it, which enables or disables the save buttons.
 * Saving adds a new record or updates an existing one. Registering also copies the base binaries
 * into a folder for the instance, installs the service, bumps a registry counter and marks the
 * record registered. Instance must be set before the dialog is shown, because the handlers read
 * and write _instance.
 */
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.Util;
using JalvaTec.Util.Manager;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.Services.Business;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Cold
{
    public partial class ColdFileGeneratorInstanceDialog : Form
    {
        /// <summary>
        /// The record being edited. FillInstance overwrites it from the controls on every validated
        /// change, so it always reflects the screen.
        /// </summary>
        private ColdFileGeneratorInstanceVO _instance;
        private IColdFileGeneratorInstanceService _service;
        /// <summary>
        /// True only while the Instance setter loads values, so the control events it triggers
        /// neither mark the form dirty nor run validation.
        /// </summary>
        private bool _setting;
        /// <summary>
        /// Dirty flag: set by user edits and cleared by saving or registering. FormClosing reads it
        /// to decide whether to ask before discarding.
        /// </summary>
        private bool _confirmFormClosing;
        /// <summary>
        /// Set after a successful save in this dialog. Later saves then take the update path even
        /// though txtId stays empty, and registering skips the extra save.
        /// </summary>
        private bool _saved = false;

        public ColdFileGeneratorInstanceDialog()
        {
            InitializeComponent();
            _service = (IColdFileGeneratorInstanceService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ColdFileGeneratorInstance);
        }

        public ColdFileGeneratorInstanceVO Instance
        {
            get { return _instance; }
            set
            {
                _setting = true;
                _instance = value;

                // New records have no positive ControlId and leave txtId empty. SaveInstance
                // relies on that empty text to choose between adding and updating.
                if (_instance.ControlId > 0)
                { txtId.Text = _instance.ControlId.ToString(); }

                txtName.Text = _instance.Name;

                // The report option is offered only for a SQLServer provider. It is the last item,
                // so removing it leaves the other options' indexes unchanged.
                if (JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Provider.ToString() != "SQLServer")
                {
                    var itemToRemove = rbFileType.ValueList.FindByDataValue("Relatorio");

                    if (itemToRemove != null)
                        rbFileType.ValueList.ValueListItems.Remove(itemToRemove);
                }

                // Setting CheckedIndex fires RadioButtonChanged, which resets the thread count to
                // 1. That is why the saved ThreadCount is assigned only after the option is
                // chosen.
                if (_instance.Kind.IsEqualsAny(ColdFileGeneratorFileType.XMLSmallRequests))
                {
                    rbFileType.CheckedIndex = 0;
                    chkSmallRequests.Checked = true;
                }
                else if (_instance.Kind.IsEqualsAny(ColdFileGeneratorFileType.PDFSmallRequests))
                {
                    rbFileType.CheckedIndex = 1;
                    chkSmallRequests.Checked = true;
                }
                else if (_instance.Kind.IsEqualsAny(ColdFileGeneratorFileType.ReportByAccessKeySmall))
                {
                    // A small report maps to option 3 with the checkbox ticked; FillInstance
                    // reverses this by turning index 3 plus the tick into ReportByAccessKeySmall.
                    rbFileType.CheckedIndex = 3;
                    chkSmallRequests.Checked = true;
                }
                else if (_instance.Kind.IsEqualsAny(ColdFileGeneratorFileType.Report))
                {
                    rbFileType.CheckedIndex = 3;
                }
                else
                {
                    // Fallback that relies on the enum's hash code matching the option index. The
                    // Small kinds are handled above because they have no option of their own and
                    // must map back to a base type plus the checkbox; the report kind is handled
                    // above because its value is not its option's index.
                    rbFileType.CheckedIndex = _instance.Kind.GetHashCode();
                }

                txtNThreads.Value = _instance.ThreadCount;

                // For a registered instance, a cold service is pointed at the file generator
                // database. If any requests already reference this instance's Id, the file type is
                // locked.
                if (_instance.Registered)
                {
                    var coldService = (JalvaTec.Services.Business.Cold.IColdService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);

                    coldService.ConnectionData = new JalvaTec.Services.Business.OutputConnection.ColdConnectionVO();
                    coldService.ConnectionData.databaseConnection = JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.ConnectionString;
                    coldService.ConnectionData.providerKind = JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Provider;

                    if (coldService.ExistsRequestInstanceRegisters(_instance.Id))
                    {
                        rbFileType.Enabled = false;
                        Utility.ShowInformation("Não será possível editar o tipo de arquivo desta instância,\npois já há requisições registradas para ela");
                    }
                }
                _setting = false;
                // Runs once after loading, so the button states and the status message match the
                // loaded record.
                DoOperation();
            }
        }

        /// <summary>
        /// Shared handler for name, thread count and checkbox edits. Validation runs on every call,
        /// but the form is marked dirty only outside loading.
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
        /// Sets thread limits per file type: PDF allows up to 50, Outros and Relatorio up to 5, and
        /// any other option (XML) disables the field at 1. Every branch resets the value to 1. The
        /// small-request checkbox is enabled only for PDF and XML.
        /// </summary>
        private void RadioButtonChanged(object sender, EventArgs e)
        {
            if (rbFileType.CheckedItem.DataValue == "PDF")
            {
                txtNThreads.Enabled = true;
                txtNThreads.MaxValue = 50;
                txtNThreads.Value = 1;
                chkSmallRequests.Enabled = true;
            }
            else if (rbFileType.CheckedItem.DataValue == "Outros")
            {
                txtNThreads.Enabled = true;
                txtNThreads.MaxValue = 5;
                txtNThreads.Value = 1;
                chkSmallRequests.Enabled = false;
            }
            else if (rbFileType.CheckedItem.DataValue == "Relatorio")
            {
                txtNThreads.Enabled = true;
                txtNThreads.MaxValue = 5;
                txtNThreads.Value = 1;
                chkSmallRequests.Enabled = false;
            }
            else
            {
                txtNThreads.Enabled = false;
                txtNThreads.Value = 1;
                chkSmallRequests.Enabled = true;
            }

            // Passes through the shared handler so a type change also counts as an edit and is
            // revalidated.
            ValueChangedControl(sender, e);
        }

        private void NumericTxtValidationError(object sender, Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
        {
            // Lets focus leave and puts back the last valid value instead of keeping the user
            // stuck in an out-of-range entry.
            e.RetainFocus = false;
            ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)sender).Value = e.LastValidValue;
        }

        /// <summary>
        /// Skipped during loading. Otherwise it copies the controls into the record and lets
        /// CheckColdFileGeneratorInstance decide. A BusinessException shows its message and
        /// disables both buttons. On success, saving is enabled, and registering is enabled only if
        /// the instance is not registered yet. Other exception types are not caught here.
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
				_service.CheckColdFileGeneratorInstance(_instance);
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
            _instance.Name = txtName.Text;
            // The option index is cast straight to the enum, so the ValueList order (XML, PDF,
            // Outros) must match the enum values; Relatorio, index 3, casts to XMLSmallRequests
            // and is turned into the report kind below. Removing "Relatorio" is harmless only
            // because it is the last item.
            _instance.Kind = (ColdFileGeneratorFileType)rbFileType.CheckedIndex;
            _instance.ThreadCount = (int)txtNThreads.Value;

            // Folds the checkbox into the kind. Only XML, PDF and the report become Small
            // variants, and the flag is ignored for Outros.
            if (chkSmallRequests.Checked && _instance.Kind == ColdFileGeneratorFileType.XML)
            {
                _instance.Kind = ColdFileGeneratorFileType.XMLSmallRequests;
            }
            else if (chkSmallRequests.Checked && _instance.Kind == ColdFileGeneratorFileType.PDF)
            {
                _instance.Kind = ColdFileGeneratorFileType.PDFSmallRequests;
            }
            else if (_instance.Kind == ColdFileGeneratorFileType.XMLSmallRequests)
            { 
                _instance.Kind = chkSmallRequests.Checked ? ColdFileGeneratorFileType.ReportByAccessKeySmall : ColdFileGeneratorFileType.Report;
            }

            // Recomputed on every fill, so the record always carries the latest server id from the
            // cold configuration.
            _instance.ServerName = JalvaTec.Services.Util.GeneralSettings.Instance.ColdConfig.GetLatestServerId();
        }

        private void ColdFileGeneratorInstanceDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks for confirmation only when there are unsaved edits and the dialog is not
            // closing with OK; btnClose returns Cancel, so it prompts when the form is dirty.
            // Otherwise the status message is cleared.
            if ((this.DialogResult != DialogResult.OK) && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveInstance();
        }

        private void SaveInstance()
        {
            _confirmFormClosing = false;

            // New records are added first; the service name is then built from ControlId as it
            // stands after the add and stored with a second update. For example, id 7 gives
            // "JalvaTeceFormsColdFileGeneratorService7".
            if (string.IsNullOrEmpty(txtId.Text) && !_saved)
            {
                _service.AddColdFileGeneratorInstance(_instance);
                _instance.ServiceName = "JalvaTeceFormsColdFileGeneratorService"+ _instance.ControlId;
                _service.UpdateColdFileGeneratorInstance(_instance);
                btnSave.Enabled = false;
                _saved = true;
                ConnectorMain.Instance.ShowMessage("Instância salva com sucesso.", MessageEnum.Information);
            }
            else
            {
                _service.UpdateColdFileGeneratorInstance(_instance);
                // A registered instance is stopped and started again through net, under its stored
                // service name, after the update.
                if(_instance.Registered)
                {
                    Utility.ExecuteProcess("net", "stop " + _instance.ServiceName);
                    Utility.ExecuteProcess("net", "start " + _instance.ServiceName);
                }
                _saved = true;

                ConnectorMain.Instance.ShowMessage("Instância salva com sucesso.", MessageEnum.Information);
            }
        }

        private void btnRegisterSave_Click(object sender, EventArgs e)
        {
            // Registering needs administrator rights. Without them, the user may relaunch the
            // entry assembly elevated with the runas verb, and the current process then exits. Any
            // failure to start it is swallowed and the dialog stays open.
            if (!Utility.IsRunAsAdmin())
            {
                var processInfo = new ProcessStartInfo();
                processInfo.UseShellExecute = true;
                processInfo.WorkingDirectory = Environment.CurrentDirectory;
                processInfo.FileName = Assembly.GetEntryAssembly().CodeBase;
                processInfo.Verb = "runas";

                try
                {
                    if (Utility.ShowQuestion("Necessário executar Connector Settings como Administrador, deseja reiniciá-lo?") == DialogResult.Yes)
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
                // Saving first ensures the record has a ControlId and ServiceName, which name the
                // folder, the executable and the service.
                if (!_saved)
                {
                    SaveInstance();
                }

                RegisterInstance();
            }

        }

        private void RegisterInstance()
        {
            _confirmFormClosing = false;

            // Source folder of the base files, next to the executing assembly. Only its exe, dll,
            // xml and config files are copied, and a missing folder makes GetFiles throw.
            var from = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Cold File Generator (arquivos base)");
            var files = new List<string>();
            files.AddRange(Directory.GetFiles(from, "*.exe"));
            files.AddRange(Directory.GetFiles(from, "*.dll"));
            files.AddRange(Directory.GetFiles(from, "*.xml"));
            files.AddRange(Directory.GetFiles(from, "*.config"));

            var folder = Path.Combine(JalvaTec.Services.Util.RegConfig.Instance.InstallLocation, "Cold");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // Each instance gets its own folder under the install location's Cold directory, named
            // after its service name.
            folder = Path.Combine(folder, _instance.ServiceName);

            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            string exePath = String.Empty;

            foreach (var file in files)
            {
                string fileName = Path.GetFileName(file);

                if (fileName.Contains("JalvaTec.eForms.ColdFileGenerator.Service.exe"))
                {
                    // Replace acts on every "exe" in the name, so the control id lands before each
                    // one. A single occurrence with id 7 yields
                    // "JalvaTec.eForms.ColdFileGenerator.Service.7.exe", and the service is
                    // installed from that path.
                    fileName = fileName.Replace("exe", _instance.ControlId+".exe");

                    // Files such as the .exe.config also contain the executable name. After the
                    // replace, "Service.exe.config" becomes "Service.7.exe.config", which does not
                    // end in exe, so only the real executable sets exePath.
                    if (fileName.EndsWith("exe"))
                    {
                        exePath = Path.Combine(folder, fileName);
                    }
                }

                // Files the instance folder already holds are overwritten.
                File.Copy(file, Path.Combine(folder, fileName), true);
            }

            //Copia o GS
            var fromGS = Path.Combine(@from, "GS");
            var filesGS = new List<string>();
            filesGS.AddRange(Directory.GetFiles(fromGS, "*.exe"));
            filesGS.AddRange(Directory.GetFiles(fromGS, "*.dll"));

            string folderGS = Path.Combine(folder, "GS");

            if (!Directory.Exists(folderGS))
            {
                Directory.CreateDirectory(folderGS);
            }

            foreach (var file in filesGS)
            {
                string fileName = Path.GetFileName(file);
                // Unlike the main files, a failed GS copy is only logged to the event viewer as a
                // warning, and registration continues.
                try
                {
                    File.Copy(file, Path.Combine(folderGS, fileName), true);
                }
                catch (Exception ex)
                {
                    uUtil.WriteWarningOnEventViewer(ex.Message, "JalvaTec Connector Settings");
                }
            }

            var serviceTool = Path.Combine(JalvaTec.Services.Util.RegConfig.Instance.InstallLocation, @"Componentes\ToolSI.exe");
            var serviceParams = "/s /i /t:2 /name:{0} /display:\"{1}\"  /filepath:\"{2}\"";
            // The service is installed under the stored service name, with a display name ending
            // in the control id, pointing at the renamed executable copied above.
            serviceParams = String.Format(serviceParams, _instance.ServiceName, "JalvaTec e-Forms Cold File Generator Service " + _instance.ControlId, exePath);
            Utility.ExecuteProcess(serviceTool, serviceParams);

            var mainKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\" + "Connector", true);
            // The counter is stored as a string and read as 0 when absent. A stored "2" becomes
            // "3". The key is opened writable, so it must already exist.
            var serviceAmount = int.Parse(mainKey.GetValue("ColdFileGeneratorInstanceTotal", 0).ToString());
            serviceAmount++;
            mainKey.SetValue("ColdFileGeneratorInstanceTotal", serviceAmount.ToString());

            // Persisting Registered locks out a second registration: both buttons are disabled
            // here, and DoOperation keeps the register button off from now on.
            _instance.Registered = true;
            _service.UpdateColdFileGeneratorInstance(_instance);
            btnRegisterSave.Enabled = false;
            btnSave.Enabled = false;
            ConnectorMain.Instance.ShowMessage("Instância registrada com sucesso.", MessageEnum.Information);
        }

    }
}
