/*
 * Backs the settings tab for Cold Processor Service instances: it opens the add and edit dialog,
 * deletes instances and resynchronizes the installed Windows services. GetControl creates the
 * ColdInstanceControl that the other methods read the selection and used IDs from, so it must be
 * called first. Removal and synchronization both stop a service with net stop and kill its process
 * by the ControlId-based executable name. Removal then uninstalls the service and deletes its
 * folder, while synchronization copies the shared ColdFolder binaries into the instance's own
 * folder and restarts the service.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.ColdInstance;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ColdInstance;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Manager;
using System.IO;
using System.Collections.Generic;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Acts as the ITabDataManager for the cold instance tab; the default instance named
    /// JalvaTeceFormsColdProcessorService is shielded from removal and left out of synchronization.
    /// </summary>
    public class ColdInstanceDataManager : ITabDataManager
    {
        /// <summary>
        /// The four services are resolved from the connector factory when the manager is
        /// constructed and are cast to their interfaces, so ConnectorMain.Instance must already be
        /// set up by then.
        /// </summary>
        private IColdInstanceService _service = (IColdInstanceService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ColdInstance);
        private IThreadTORRELIOJobService _threadService = (IThreadTORRELIOJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ThreadTORRELIOJob);
        private IEntryExecutorService _entryService = (IEntryExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EntryExecutor);
        private IEventsExecutorService _eventsService = (IEventsExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EventsExecutor);
        /// <summary>
        /// Assigned only by GetControl; until that has run, every method that uses the control
        /// fails on null.
        /// </summary>
        private ColdInstanceControl _control;
        #region ITabDataManager Members
        /// <summary>
        /// The dialog gets a fresh ColdInstanceVO plus the thread and executor IDs already taken,
        /// so it can check that a new instance does not reuse them.
        /// </summary>
        public void AddData()
        {
            ColdInstanceDialog dlg = new ColdInstanceDialog();
            dlg.Instance = new ColdInstanceVO();
            dlg.UsedThreadIds = _control.UsedThreadIds;
            dlg.UsedExecutorIds = _control.UsedExecutorIds;
            // The list is refreshed only when the dialog returns Cancel; any other result leaves
            // the control as it is.
            if (dlg.ShowDialog(_control) == DialogResult.Cancel)
            {
                _control.RefreshAll();
            }
        }

        /// <summary>
        /// Refuses removal when nothing is selected, when the default service is selected, or when
        /// thread jobs or entry executors still point at the instance; only then does it ask the
        /// user to confirm.
        /// </summary>
        public void RemoveData()
        {
            ColdInstanceVO instance = _control.SelectedInstance();
            if (instance == null)
            {
                Utility.ShowMessageBox("Nenhuma instância selecionada. Selecionar uma instância antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }

            if (instance.ServiceName == "JalvaTeceFormsColdProcessorService")
            {
                Utility.ShowMessageBox("Não é possível excluir a instância padrão do Cold Processor Service.", MessageEnum.Warning);
                return;
            }

            // Entry executors are loaded onto the instance here because the check below reads
            // their count. Thread jobs are only tested for existence.
            instance.EntryExecutors = _entryService.FindEntryExecutorsByColdInstanceId(instance.Id);
            if (_threadService.HasThreadTORRELIOJobsByColdInstanceId(instance.Id) || instance.EntryExecutors.Count > 0)
            {
                Utility.ShowMessageBox("Não é possível excluir a instância selecionada pois está vinculada a um ou mais executores.", MessageEnum.Warning);
                return;
            }

            if (Utility.ShowQuestion("Deseja remover a instância selecionada?") == DialogResult.Yes)
            {
                try
                {
                    // Unregistered instances have no Windows service, so for them only the
                    // database record and the list entry are removed.
                    if (instance.Registered)
                    {
                        Utility.ExecuteProcess("net", "stop \"" + instance.ServiceName + "\" /y");
                        // The service's process is killed by the executable name it was given at
                        // sync time, JalvaTec.eForms.ColdService.{ControlId}.exe, which is the name
                        // SyncConnnectorInstances copies the service executable to.
                        Utility.ExecuteProcess(Path.Combine(RegConfig.Instance.InstallLocation, "Componentes\\pskill.exe"), string.Format("JalvaTec.eForms.ColdService.{0}.exe", instance.ControlId.ToString()));
                        // tskill is run from the Windows system directory with the service name
                        // and /A, after pskill has already targeted the process by its executable
                        // name.
                        string tskillPath = Path.Combine(Environment.SystemDirectory, "tskill.exe");
                        string tskillCmd = "\"" + instance.ServiceName + "\" /A";

                        Utility.ExecuteProcess(tskillPath, tskillCmd);
                        string sc = Path.Combine(RegConfig.Instance.InstallLocation, "Componentes\\ToolSI.exe");
                        string cmd = "/s /u /Name:" + instance.ServiceName;

                        // The service is taken down before its folder is deleted, so the
                        // executable is no longer locked during the deletion below.
                        Utility.ExecuteProcess(sc, cmd);

                        // Deletion is tried up to 10 times with a one-second pause between
                        // attempts. After the tenth failure the exception is rethrown, which
                        // leaves the database record in place.
                        string pathdelete = Path.Combine(RegConfig.Instance.ColdFolder, instance.ServiceName);
                        int i = 0;
                        while (i < 10 && Directory.Exists(pathdelete))
                        {
                            try
                            {
                                Directory.Delete(pathdelete, true);
                                break;
                            }
                            catch (Exception error)
                            {
                                i++;
                                if (i == 10)
                                {
                                    throw error;
                                }

                                Thread.Sleep(1000);
                            }
                        }

                        // ColdInstanceTotal is kept as a string under the connector key. When it
                        // is absent, 2 is read, so the value written back is 1.
                        RegistryKey keyServer = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + @"\Connector", true);
                        int result = int.Parse(keyServer.GetValue("ColdInstanceTotal", 2).ToString());
                        result -= 1;
                        keyServer.SetValue("ColdInstanceTotal", result.ToString());
                    }

                    // The database record is removed only after the service teardown succeeds.
                    // Only BusinessException is caught, so IO and registry errors propagate out of
                    // RemoveData.
                    _service.RemoveColdInstance(instance.Id);
                    _control.Delete();
                    _control.RefreshAll();
                }
                catch (BusinessException ex)
                {
                    Utility.ShowError(ex.Message);
                }
            }
        }

        /// <summary>
        /// Before the dialog opens, the selected instance is loaded with its thread jobs, entry
        /// executors and events executors, so the dialog can show and edit them.
        /// </summary>
        public void EditData()
        {
            ColdInstanceVO instance = _control.SelectedInstance();
            if (instance == null)
            {
                Utility.ShowMessageBox("Nenhuma instância selecionada. Selecionar uma instância antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            ColdInstanceDialog dlg = new ColdInstanceDialog();
            // These lookups replace whatever collections the instance already held with fresh
            // copies from the services.
            instance.ThreadTorrelioJobs = _threadService.FindThreadTORRELIOJobsByColdInstanceId(instance.Id);
            instance.EntryExecutors = _entryService.FindEntryExecutorsByColdInstanceId(instance.Id);
            instance.EventsExecutor = _eventsService.FindEventsExecutorsByColdInstanceId(instance.Id);
            dlg.Instance = instance;
            dlg.UsedThreadIds = _control.UsedThreadIds;
            dlg.UsedExecutorIds = _control.UsedExecutorIds;
            if (dlg.ShowDialog(_control) == DialogResult.Cancel)
            {
                _control.RefreshAll();
            }
        }

        /// <summary>
        /// Not supported for this tab; GetActionButtonEnabled turns Duplicate off so the toolbar
        /// does not offer it.
        /// </summary>
        public void DuplicateData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void UpdateFormsData()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region IDataManager Members
        /// <summary>
        /// Both parameters are ignored. Each call replaces _control with a new ColdInstanceControl,
        /// which the data methods then use.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            _control = new ColdInstanceControl();
            return _control;
        }

        public string Description()
        {
            return "Cadastro de instâncias do Cold Processor Service";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            var message = new MainToolTipMessage();
            message.Add = "Criar uma nova instância";
            message.Edit = "Editar a instância selecionada";
            message.Remove = "Remover a instância selecionada";
            message.SyncInstances = "Sincronizar as instâncias do Cold Processor Service";
            return message;
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // Duplicate is disabled for every provider. Edit is never set here, so it keeps the
            // default of ActionButtonEnabled.
            var activeButtons = new ActionButtonEnabled() { Duplicate = false };
            // Add, Remove and Sync are enabled only for the SQL Server, PostgreSQL and MySQL providers.
            bool enabled = RegConfig.Instance.Provider == DBProviders.SQLServer || RegConfig.Instance.Provider == DBProviders.PostgreSQL
                || RegConfig.Instance.Provider == DBProviders.MySql;
            activeButtons.Add = enabled;
            activeButtons.Remove = enabled;
            activeButtons.SyncInstances = enabled;
            return activeButtons;
        }
        #endregion

        /// <summary>
        /// Rebuilds the binaries of every registered non-default instance from the shared
        /// ColdFolder and restarts each service. One failure stops the loop: instances already
        /// handled stay restarted, the failing one may remain stopped, and later ones are not
        /// touched.
        /// </summary>
        public void SyncConnnectorInstances()
        {
            var list = _service.FindAllColdInstances();
            var instancesToUpdate = new List<ColdInstanceVO>();
            foreach (var instance in list)
            {
                // Unregistered instances have no service to stop or restart, and the default
                // service is excluded by name.
                if (instance.Registered && instance.ServiceName != "JalvaTeceFormsColdProcessorService")
                {
                    instancesToUpdate.Add(instance);
                }
            }

            // Returns with a notice before asking anything when no instance qualifies.
            if (instancesToUpdate.Count == 0)
            {
                Utility.ShowInformation("Não há instâncias registradas para sincronizar");
                return;
            }

            if (Utility.ShowQuestion("Para realizar a sincronização todos os serviços do Cold serão parados e reiniciados.\nDeseja prosseguir com a sincronização?") == DialogResult.Yes)
            {
                try
                {
                    foreach (var instance in instancesToUpdate)
                    {
                        Utility.ExecuteProcess("net", "stop \"" + instance.ServiceName + "\" /y");
                        Utility.ExecuteProcess(Path.Combine(RegConfig.Instance.InstallLocation, "Componentes\\pskill.exe"), string.Format("JalvaTec.eForms.ColdService.{0}.exe", instance.ControlId.ToString()));
                        
                        string tskillPath = Path.Combine(Environment.SystemDirectory, "tskill.exe");
                        string tskillCmd = "\"" + instance.ServiceName + "\" /A";
                        Utility.ExecuteProcess(tskillPath, tskillCmd);

                        // Only top-level .exe, .dll, .xml and .config files of ColdFolder are
                        // copied; subfolders are not included. The list is rebuilt for every
                        // instance.
                        var files = new List<string>();
                        files.AddRange(Directory.GetFiles(RegConfig.Instance.ColdFolder, "*.exe"));
                        files.AddRange(Directory.GetFiles(RegConfig.Instance.ColdFolder, "*.dll"));
                        files.AddRange(Directory.GetFiles(RegConfig.Instance.ColdFolder, "*.xml"));
                        files.AddRange(Directory.GetFiles(RegConfig.Instance.ColdFolder, "*.config"));

                        // Each instance runs from its own subfolder named after its service, which
                        // is created on first sync. This is the same folder that RemoveData
                        // deletes.
                        string path = Path.Combine(RegConfig.Instance.ColdFolder, instance.ServiceName);
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }

                        foreach (string file in files)
                        {
                            string name = Path.GetFileName(file);
                            // The service executable and its .exe.config get the ControlId
                            // inserted. With ControlId 3, JalvaTec.eForms.ColdService.exe.config
                            // becomes JalvaTec.eForms.ColdService.3.exe.config. Each instance then
                            // runs under a distinct process name, which RemoveData relies on when
                            // it kills the process.
                            if (name.Contains("JalvaTec.eForms.ColdService.exe"))
                            {
                                name = name.Replace("exe", instance.ControlId.ToString() + ".exe");
                            }

                            // As with folder deletion in RemoveData, a copy that fails because a
                            // file is still locked is retried up to 10 times, one second apart,
                            // before the error is rethrown.
                            int i = 0;
                            while (i < 10)
                            {
                                try
                                {
                                    File.Copy(file, Path.Combine(path, name), true);
                                    break;
                                }
                                catch (Exception error)
                                {
                                    i++;
                                    if (i == 10)
                                    {
                                        throw error;
                                    }

                                    Thread.Sleep(1000);
                                }
                            }
                        }

                        // The service is started only after all of its files have been copied.
                        Utility.StartService(instance.ServiceName);
                    }

                    Utility.ShowInformation("Instâncias sincronizadas com sucesso.");
                }
                catch (Exception ex)
                {
                    // Any error is written to the event log under the Connector Settings source
                    // and also shown to the user; neither step undoes copies or stops that already
                    // ran.
                    uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Connector Settings");
                    Utility.ShowError("Erro ao sincronizar as instâncias: " + ex.Message);
                }
            }
        }

        public void ConvertCTe()
        {
            throw new NotImplementedException();
        }

        public void CreateEmissionPoint()
        {
            throw new NotImplementedException();
        }
    }
}
