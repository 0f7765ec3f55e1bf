/*
 * Implements the Cold File Generator tab of the settings window. It builds the instance grid
 * control and runs add, edit, remove and sync actions against the instance selected in it.
 * GetControl must run before the other actions, since they all work through the control it stores.
 * Removing a registered instance stops and kills its Windows service, runs the uninstall tool,
 * deletes its folder under the install location's Cold directory and lowers a registry count, all
 * before the record itself is deleted. Sync stops each registered instance on this server,
 * recopies the base files into its folder and starts it again.
 */
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Manager;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using JalvaTec.eForms.Connector.Settings;
using JalvaTec.eForms.Connector.Settings.Controls.Cold;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using IOPath = System.IO.Path;

namespace JalvaTec.eForms.Connector.Settings.Controls.Cold
{
    public class ColdFileGeneratorInstanceDataManager : ITabDataManager
    {

        /// <summary>
        /// Set only by GetControl; each later call replaces it with a fresh control.
        /// </summary>
        private ColdFileGeneratorInstanceControl _control;
        /// <summary>
        /// Taken from the shared service factory when the manager is constructed.
        /// </summary>
        private IColdFileGeneratorInstanceService _service = (IColdFileGeneratorInstanceService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ColdFileGeneratorInstance);
        #region "Implements"
        /// <summary>
        /// Adiciona algo
        /// </summary>
        public void AddData()
        {
            // The null test comes first so the later calls never read a missing ColdConfig. A new
            // instance needs a server id plus the generator database name and user.
            if (GeneralSettings.Instance.ColdConfig == null
                || System.String.IsNullOrEmpty(GeneralSettings.Instance.ColdConfig.GetLatestServerId())
                || String.IsNullOrEmpty(GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.Database)
                || String.IsNullOrEmpty(GeneralSettings.Instance.ColdConfig.FileGeneratorDabaseConnection.User)
                )
            {
                Utility.ShowMessageBox("Não é possível adicionar instâncias do Cold File Generator\nsem cadastrar as configurações gerais do Cold", MessageEnum.Warning);
                return;
            }

            var dialog = new ColdFileGeneratorInstanceDialog();
            // A fresh, empty VO tells the dialog it is creating an instance rather than editing
            // one.
            dialog.Instance = new ColdFileGeneratorInstanceVO();
            if (dialog.ShowDialog(this._control) == DialogResult.Cancel)
            {
                this._control.RefreshAll();
            }
        }

        /// <summary>
        /// Remove algo
        /// </summary>
        public void RemoveData()
        {
            // SelectedInstance reloads the record from the service, so the checks below see stored
            // values rather than grid text.
            ColdFileGeneratorInstanceVO instance = this._control.SelectedInstance();
            if (instance == null)
            {
                Utility.ShowMessageBox("Nenhuma instância selecionada. Selecionar uma instância antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }

            // Unregistered instances skip this check. A registered one may be removed only on the
            // server whose latest id matches its ServerName.
            if (instance.Registered
                && instance.ServerName != GeneralSettings.Instance.ColdConfig.GetLatestServerId())
            {
                Utility.ShowMessageBox("Não é possível excluir uma instância de outro servidor Cold", MessageEnum.Warning);
                return;
            }


            if (Utility.ShowQuestion("Deseja remover a instância selecionada?") == DialogResult.Yes)
            {
                try
                {
                    // Only registered instances go through the service, process, folder and
                    // registry teardown. An unregistered one goes straight to the record delete.
                    if (instance.Registered)
                    {
                        // Stopping the service comes before the forced kills and the folder
                        // delete; /y answers net's prompt about stopping dependent services.
                        Utility.ExecuteProcess("net", "stop " + instance.ServiceName + " /y");

                        // The executable name carries the ControlId, matching the per-instance
                        // copy made by sync. For example, ControlId 7 gives
                        // JalvaTec.eForms.ColdFileGenerator.Service.7.exe.
                        Utility.ExecuteProcess(IOPath.Combine(JalvaTec.Services.Util.RegConfig.Instance.InstallLocation, @"Componentes\pskill.exe"), "JalvaTec.eForms.ColdFileGenerator.Service." + instance.ControlId.ToString() + ".exe");

                        string path = IOPath.Combine(Environment.SystemDirectory, "tskill.exe");
                        string args = instance.ServiceName + " /A";
                        Utility.ExecuteProcess(path, args);

                        path = IOPath.Combine(JalvaTec.Services.Util.RegConfig.Instance.InstallLocation, "Componentes\\ToolSI.exe");
                        args = "/s /u /Name:" + instance.ServiceName;
                        Utility.ExecuteProcess(path, args);

                        // This is the same folder that sync fills:
                        // InstallLocation\Cold\<ServiceName>.
                        string dir = IOPath.Combine(IOPath.Combine(JalvaTec.Services.Util.RegConfig.Instance.InstallLocation, "Cold"), instance.ServiceName);

                        // Up to 10 attempts, 1 second apart, retrying on UnauthorizedAccessException
                        // and IOException. A missing directory ends the loop at once. After the
                        // tenth failure the loop ends and
                        // removal goes on with the directory left in place. Other exceptions leave
                        // the method, because only BusinessException is caught below.
                        int tries = 0;
                        while (tries < 10)
                        {
                            tries += 1;
                            try
                            {
                                Directory.Delete(dir, true);
                                break;
                            }
                            catch (UnauthorizedAccessException)
                            {
                                Thread.Sleep(1000);
                            }
                            catch (DirectoryNotFoundException)
                            {
                                break;
                            }
                            catch (IOException)
                            {
                                Thread.Sleep(1000);
                            }
                        }

                        // The counter lives in HKLM under the domain's virtual path and is opened
                        // writable.
                        RegistryKey rkConnector = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", true);
                        // The value is read as text. When it is absent the default of 1 applies,
                        // so 0 is written back; a stored 3 becomes 2.
                        int instances = int.Parse(rkConnector.GetValue("ColdFileGeneratorInstanceTotal", 1).ToString());
                        instances--;
                        rkConnector.SetValue("ColdFileGeneratorInstanceTotal", instances.ToString());
                    }

                    // The record is deleted only after the local teardown. A BusinessException
                    // from the service skips the grid update and is shown to the user.
                    this._service.RemoveColdFileGeneratorInstance(instance.Id);
                    // Delete moves the selection to a neighbouring row, and RefreshAll then
                    // rebuilds the table from the service.
                    this._control.Delete();
                    this._control.RefreshAll();
                }
                catch (BusinessException exception)
                {
                    Utility.ShowError(exception.Message);
                }
            }
        }

        /// <summary>
        /// Edita algo
        /// </summary>
        public void EditData()
        {
            // Applies the same selection and ownership checks as RemoveData and the grid's
            // double-click.
            ColdFileGeneratorInstanceVO instance = this._control.SelectedInstance();
            if (instance == null)
            {
                Utility.ShowMessageBox("Nenhuma instância selecionada. Selecionar uma instância antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            if (instance.Registered
                && instance.ServerName != GeneralSettings.Instance.ColdConfig.GetLatestServerId())
            {
                Utility.ShowMessageBox("Não é possível editar uma instância de outro servidor Cold", MessageEnum.Warning);
                return;
            }

            var dialog = new ColdFileGeneratorInstanceDialog();
            dialog.Instance = instance;
            // The VO from SelectedInstance goes to the dialog unchanged, and the grid is reloaded
            // only on Cancel.
            if (dialog.ShowDialog(this._control) == DialogResult.Cancel)
            {
                this._control.RefreshAll();
            }
        }

        public void DuplicateData()
        {

        }

        public void UpdateFormsData()
        {

        }

        public void ConvertCTe()
        {
        }

        public void CreateEmissionPoint()
        {
        }

        /// <summary>
        /// Restarts the service of every registered instance whose ServerName matches this server's
        /// latest id, refreshing its files in between.
        /// </summary>
        public void SyncConnnectorInstances()
        {
            // Only this server's instances are queried, and the loop below keeps the registered
            // ones, so unregistered records are never touched.
            List<ColdFileGeneratorInstanceVO> instancias = this._service.FindColdFileGeneratorInstancesByServerName(GeneralSettings.Instance.ColdConfig.GetLatestServerId());
            List<ColdFileGeneratorInstanceVO> instanciasRegistradas = new List<ColdFileGeneratorInstanceVO>();
            foreach (ColdFileGeneratorInstanceVO inst in instancias)
            {
                if (inst.Registered)
                {
                    instanciasRegistradas.Add(inst);
                }
            }

            if (instanciasRegistradas.Count == 0)
            {
                Utility.ShowInformation("Não há instâncias registradas neste servidor para sincronizar");
                return;
            }

            if (Utility.ShowQuestion("Para realizar a sincronização todos os serviços do Cold File Generator deste servidor serão parados e reiniciados.\nDeseja prosseguir com a sincronização?") == DialogResult.Yes)
            {
                // A failure on any instance jumps to the catch below. Instances after it are then
                // neither refreshed nor restarted, and the success message is not shown.
                try
                {
                    foreach (ColdFileGeneratorInstanceVO inst in instanciasRegistradas)
                    {
                        // Same stop-and-kill sequence as RemoveData, so that no running copy holds
                        // the files about to be overwritten.
                        Utility.ExecuteProcess("net", "stop " + inst.ServiceName + " /y");

                        Utility.ExecuteProcess(IOPath.Combine(JalvaTec.Services.Util.RegConfig.Instance.InstallLocation, @"Componentes\pskill.exe"), "JalvaTec.eForms.ColdFileGenerator.Service." + inst.ControlId.ToString() + ".exe");

                        string path = IOPath.Combine(Environment.SystemDirectory, "tskill.exe");
                        string args = inst.ServiceName + " /A";
                        Utility.ExecuteProcess(path, args);

                        #region "copyDirAfcPlus"

                        // Base files come from a folder beside the running assembly, and only
                        // .exe, .dll, .xml and .config files are taken. A missing folder makes
                        // GetFiles throw into the outer catch.
                        string path1 = IOPath.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "Cold File Generator (arquivos base)");
                        List<string> files = new List<string>();
                        files.AddRange(Directory.GetFiles(path1, "*.exe"));
                        files.AddRange(Directory.GetFiles(path1, "*.dll"));
                        files.AddRange(Directory.GetFiles(path1, "*.xml"));
                        files.AddRange(Directory.GetFiles(path1, "*.config"));

                        // Both the Cold folder and the per-service subfolder are created when
                        // absent.
                        string destDir = IOPath.Combine(JalvaTec.Services.Util.RegConfig.Instance.InstallLocation, "Cold");
                        if (!Directory.Exists(destDir))
                        {
                            Directory.CreateDirectory(destDir);
                        }

                        destDir = IOPath.Combine(destDir, inst.ServiceName);
                        if (!Directory.Exists(destDir))
                        {
                            Directory.CreateDirectory(destDir);
                        }

                        foreach (var file in files)
                        {
                            var fileName = IOPath.GetFileName(file);

                            // Contains also matches longer names that start with the service
                            // executable's name, such as its .exe.config file.
                            if (fileName.Contains("JalvaTec.eForms.ColdFileGenerator.Service.exe"))
                            {
                                // Replace changes every "exe" in the name. For ControlId 7,
                                // JalvaTec.eForms.ColdFileGenerator.Service.exe becomes
                                // JalvaTec.eForms.ColdFileGenerator.Service.7.exe, and its
                                // .exe.config becomes .7.exe.config.
                                fileName = fileName.Replace("exe", inst.ControlId.ToString() + ".exe");
                            }

                            var tries = 0;
                            // Each copy overwrites the target and gets up to 10 attempts, 1 second
                            // apart; the tenth failure rethrows to the outer catch.
                            while (tries < 10)
                            {
                                try
                                {
                                    File.Copy(file, IOPath.Combine(destDir, fileName), true);
                                    break;
                                }
                                catch (Exception exception)
                                {
                                    tries += 1;
                                    if (tries == 10)
                                    {
                                        throw exception;
                                    }

                                    Thread.Sleep(1000);
                                }
                            }
                        }
                        #endregion

                        // test starts at 1, and each pass adds exactly one, either in the continue
                        // branch or on the bottom line. So the service gets at most 9 start
                        // attempts, with no wait between them.
                        var test = 1;
                        while (test < 10)
                        {
                            // A new controller on each pass reads the service status afresh.
                            var serviceController = new ServiceController(inst.ServiceName);
                            try
                            {
                                // Start is skipped when the service is already running, so an
                                // instance that is already up counts as success on the first pass.
                                if (serviceController.Status != ServiceControllerStatus.Running)
                                {
                                    serviceController.Start();
                                }

                                if (serviceController.Status != ServiceControllerStatus.Running)
                                {
                                    test += 1;
                                    continue;
                                }
                                else
                                {
                                    //service started
                                    break;
                                }
                            }
                            catch (Exception exception)
                            {
                                JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(exception, "JalvaTec Connector Settings");
                                // An InvalidOperationException whose inner message contains
                                // desativado or disabled ends the attempts for this instance, and
                                // sync moves on to the next one. Other errors are logged and the
                                // loop tries again.
                                if (exception is InvalidOperationException && exception.InnerException != null)
                                {
                                    if (exception.InnerException.Message.Contains("desativado") || exception.InnerException.Message.Contains("disabled"))
                                    {
                                        break;
                                    }
                                }
                            }

                            test += 1;
                        }
                    }

                    // Shown even when a service never reached Running, because the start loop ends
                    // silently after its attempts.
                    Utility.ShowInformation("Instâncias sincronizadas com sucesso.");
                }
                catch (Exception ex)
                {
                    // Written to the event log under the Connector Settings source before the
                    // error box appears.
                    JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Connector Settings");
                    Utility.ShowError("Erro ao sincronizar as instâncias: " + ex.Message);
                }
            }

        }

        /// <summary>
        /// Each call builds a new control, which loads its grid in its own constructor and becomes
        /// the target of every other action here.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            this._control = new ColdFileGeneratorInstanceControl();
            return this._control;
        }

        public string Description()
        {
            return "Cadastro de instâncias do Cold File Generator Service";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage()
            {
                Add = "Criar uma nova instância",
                Edit = "Editar a instância selecionada",
                Remove = "Remover a instância selecionada",
                SyncInstances = "Sincronizar as instâncias do Cold File Generator Service"
            };
        }

        /// <summary>
        /// Duplicate is turned off and sync turned on; other buttons keep whatever defaults
        /// ActionButtonEnabled sets.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled()
            {
                Duplicate = false,
                SyncInstances = true
            };
        }

        #endregion
    }
}
