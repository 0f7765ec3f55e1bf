/*
 * Backs a settings tab that manages Entry Documents Service instances, each a Windows service that
 * runs its own renamed copy of the program files. GetControl creates the EntryInstanceControl that
 * every other method reads selections from and refreshes, so the tab must call it before anything
 * else. Adding and editing go through EntryInstanceDialog. Removal refuses the default service and
 * any instance with linked executors, then tears down a registered instance's service, folder and
 * registry count before deleting the record. Synchronization stops each registered non-default
 * instance, recopies the shared program files into its folder and restarts it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Connector.Settings.Util;
using System.IO;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.EntryInstance;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.Connector.Settings.Controls.Connection;
using System.Windows.Forms;
using Microsoft.Win32;
using JalvaTec.Util;
using JalvaTec.Util.Manager;
using System.Threading;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.Connector.Settings.Controls.Job;
using JalvaTec.Connector.Settings.Main;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    public class EntryInstanceDataManager : ITabDataManager
    {
        /// <summary>
        /// Assigned only in GetControl; AddData, RemoveData and EditData dereference it, so calling
        /// them before GetControl throws a NullReferenceException.
        /// </summary>
        private EntryInstanceControl _control;
        /// <summary>
        /// Both services are resolved from the ConnectorMain factory once, when the manager is
        /// constructed, and are reused by every call.
        /// </summary>
        private IEntryInstanceService _service = (IEntryInstanceService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.EntryInstance);
        private IEntryExecutorService _executorService = (IEntryExecutorService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.EntryExecutor);

        public void AddData()
        {
            EntryInstanceDialog dialog = new EntryInstanceDialog();
            dialog.Instance = new EntryInstanceVO();
            // The dialog receives the control's UsedThreadIds alongside a fresh, empty
            // EntryInstanceVO.
            dialog.UsedThreadIds = _control.UsedThreadIds;

            if (dialog.ShowDialog(_control) == DialogResult.Cancel)
            {
                _control.RefreshAll();
            }
        }

        public void RemoveData()
        {
            EntryInstanceVO instance = _control.SelectedInstance();

            if (instance == null)
            {
                Utility.ShowMessageBox("Nenhuma instância selecionada. Selecionar uma instância antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }

            // The instance whose ServiceName is the fixed default service name cannot be removed;
            // SyncConnnectorInstances skips the same name.
            if (instance.ServiceName == "JalvaTeceFormsEntryDocumentsService")
            {
                Utility.ShowMessageBox("Não é possível excluir a instância padrão do Entry Documents Service.", MessageEnum.Warning);
                return;
            }

            // Executors are reloaded from the executor service rather than trusted from the grid
            // row, and any linked executor at all blocks deletion.
            instance.EntryExecutors = _executorService.FindExecutorsByInstanceId(instance.Id);

            if (instance.EntryExecutors.Count > 0)
            {
                Utility.ShowMessageBox("Não é possível excluir a instância selecionada pois está vinculada a um ou mais executores.", MessageEnum.Warning);
                return;
            }

            if (Utility.ShowQuestion("Deseja remover a instância selecionada?") == DialogResult.Yes)
            {
                try
                {
                    // Unregistered instances skip the whole teardown and only have their stored
                    // record removed at the service call below.
                    if (instance.Registered)
                    {
                        // The process must be stopped before its folder is deleted, because
                        // Windows keeps a running executable's files in use. The order is net
                        // stop, pskill on the per-instance executable name, and then tskill on the
                        // service name.
                        Utility.ExecuteProcess("net", "stop " + instance.ServiceName + " /y");
                        // The process name is the renamed executable that SyncConnnectorInstances
                        // writes into the instance folder. For ControlId 3 it is
                        // JalvaTec.eForms.EntryDocumentsService.3.exe.
                        Utility.ExecuteProcess(Path.Combine(RegConfig.Instance.InstallLocation, @"Componentes\pskill.exe"), "JalvaTec.eForms.EntryDocumentsService." + instance.ControlId.ToString() + ".exe");
                        string strExeFilePath = Path.Combine(System.Environment.SystemDirectory, "tskill.exe");
                        string strProcessName = instance.ServiceName + " /A";
                        Utility.ExecuteProcess(strExeFilePath, strProcessName);

                        // ToolSI.exe is run from the install's Componentes folder with the service
                        // name, after the service's processes have been stopped.
                        string toolSIFilePath = Path.Combine(RegConfig.Instance.InstallLocation, "Componentes\\", "ToolSI.exe");
                        strProcessName = "/s /u /Name:" + instance.ServiceName;
                        Utility.ExecuteProcess(toolSIFilePath, strProcessName);

                        string path = "eFormsEntry" + instance.ControlId.ToString();
                        // The instance folder is eFormsEntry followed by the ControlId under
                        // EntryDocumentsFolder. For ControlId 3 this is
                        // EntryDocumentsFolder\eFormsEntry3, the same folder that synchronization
                        // fills.
                        string completePathNewEntry = Path.Combine(RegConfig.Instance.EntryDocumentsFolder, path);

                        //se a pasta existir, irá excluir
                        int tries = 0;
                        // Deletion is attempted up to 10 times, one second apart, while the folder
                        // still exists. The tenth failure rethrows. That exception is not a
                        // BusinessException, so it escapes RemoveData and the record is not
                        // removed.
                        while (tries < 10 && Directory.Exists(completePathNewEntry))
                        {
                            try
                            {
                                Directory.Delete(completePathNewEntry, true);
                                break;
                            }
                            catch (Exception ex)
                            {
                                tries++;
                                if (tries == 10)
                                {
                                    throw ex;
                                }

                                Thread.Sleep(1000);
                            }
                        }

                        RegistryKey oDest = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + @"\Entry", true);
                        // A missing InstanceTotal value reads as 2. The count is stored back as a
                        // string, so a missing value becomes "1" after the decrement.
                        int instanceTotal = int.Parse(oDest.GetValue("InstanceTotal", 2).ToString());
                        instanceTotal--;
                        oDest.SetValue("InstanceTotal", instanceTotal.ToString());
                    }

                    // The stored record is deleted last, after the service teardown and the
                    // registry update, and only then is the grid row removed and the list
                    // reloaded.
                    _service.RemoveEntryInstance(instance.Id);
                    _control.Delete();
                    _control.RefreshAll();
                }
                catch (JalvaTec.eForms.VO.BusinessException ex)
                {
                    Utility.ShowError(ex.Message);
                }
            }
        }

        public void EditData()
        {
            EntryInstanceVO instance = _control.SelectedInstance();

            if (instance == null)
            {
                Utility.ShowMessageBox("Nenhuma instância selecionada. Selecionar uma instância antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            EntryInstanceDialog dialog = new EntryInstanceDialog();
            // Linked executors are loaded onto the selected instance before the dialog sees it, so
            // the dialog edits the same VO object taken from the control.
            instance.EntryExecutors = _executorService.FindExecutorsByInstanceId(instance.Id);
            dialog.Instance = instance;
            dialog.UsedThreadIds = _control.UsedThreadIds;

            if (dialog.ShowDialog(_control) == DialogResult.Cancel)
            {
                _control.RefreshAll();
            }
        }

        public void DuplicateData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void UpdateFormsData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Both parameters are ignored. Each call builds a new control and replaces the reference
        /// that the other methods use.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            _control = new EntryInstanceControl();
            return _control;
        }

        public string Description()
        {
            return "Cadastro de instâncias do Entry Documents Service";
        }

        /// <summary>
        /// Besides the standard add, edit and remove texts, the tooltip includes SyncInstances,
        /// which corresponds to SyncConnnectorInstances.
        /// </summary>
        public MainToolTipMessage GetToolTipMessage()
        {
            MainToolTipMessage message = new MainToolTipMessage();
            message.Add = "Criar uma nova instância";
            message.Edit = "Editar a instância selecionada";
            message.Remove = "Remover a instância selecionada";
            message.SyncInstances = "Sincronizar as instâncias do Entry Documents Service";

            return message;
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // Only Duplicate is switched off; every other button keeps the default that
            // ActionButtonEnabled gives it.
            ActionButtonEnabled actionButtonEnabled = new ActionButtonEnabled();
            actionButtonEnabled.Duplicate = false;

            return actionButtonEnabled;
        }

        public void SyncConnnectorInstances()
        {
            // Only registered instances other than the default service are synchronized. If none
            // qualify, the user is told and nothing is stopped.
            List<EntryInstanceVO> all = _service.FindAllEntryInstances();
            List<EntryInstanceVO> instances = new List<EntryInstanceVO>();

            foreach (EntryInstanceVO instance in all)
            {
                if (instance.Registered && instance.ServiceName != "JalvaTeceFormsEntryDocumentsService")
                {
                    instances.Add(instance);
                }
            }

            if (instances.Count == 0)
            {
                Utility.ShowInformation("Não há instâncias registradas para sincronizar");
                return;
            }

            if (Utility.ShowQuestion("Para realizar a sincronização todos os serviços do Entry Documents serão parados e reiniciados.\nDeseja prosseguir com a sincronização?") == DialogResult.Yes)
            {
                try
                {
                    // Instances are handled one at a time. An exception aborts the rest: instances
                    // already processed stay restarted, and the failing one stays wherever the
                    // exception stopped it.
                    foreach (EntryInstanceVO instance in instances)
                    {
                        Utility.ExecuteProcess("net", "stop " + instance.ServiceName + " /y");
                        Utility.ExecuteProcess(Path.Combine(RegConfig.Instance.InstallLocation, @"Componentes\pskill.exe"), "JalvaTec.eForms.EntryDocumentsService." + instance.ControlId.ToString() + ".exe");
                        string strExeFilePath = Path.Combine(System.Environment.SystemDirectory, "tskill.exe");
                        string strProcessName = instance.ServiceName + " /A";
                        Utility.ExecuteProcess(strExeFilePath, strProcessName);

                        // The file list is rebuilt for every instance. GetFiles reads only the top
                        // level of EntryDocumentsFolder, so subfolders, including the eFormsEntry
                        // folders, are not copied.
                        List<string> files = new List<string>();
                        files.AddRange(Directory.GetFiles(RegConfig.Instance.EntryDocumentsFolder, "*.exe"));
                        files.AddRange(Directory.GetFiles(RegConfig.Instance.EntryDocumentsFolder, "*.dll"));
                        files.AddRange(Directory.GetFiles(RegConfig.Instance.EntryDocumentsFolder, "*.xml"));
                        files.AddRange(Directory.GetFiles(RegConfig.Instance.EntryDocumentsFolder, "*.config"));

                        string path = "eFormsEntry" + instance.ControlId.ToString();
                        string completePathNewEntry = Path.Combine(RegConfig.Instance.EntryDocumentsFolder, path);

                        //se a pasta não existir, irá cria-la
                        if (!Directory.Exists(completePathNewEntry))
                        {
                            Directory.CreateDirectory(completePathNewEntry);
                        }

                        foreach (string file in files)
                        {
                            string fileName = Path.GetFileName(file);

                            if (fileName.Contains("JalvaTec.eForms.EntryDocumentsService.exe"))
                            {
                                // Renames the main executable per copy, and also its matching
                                // config file, since that name contains the same text. For
                                // ControlId 3, "JalvaTec.eForms.EntryDocumentsService.exe" becomes
                                // "JalvaTec.eForms.EntryDocumentsService.3.exe" and
                                // "JalvaTec.eForms.EntryDocumentsService.exe.config" becomes
                                // "JalvaTec.eForms.EntryDocumentsService.3.exe.config". This
                                // matches the process name that pskill targets.
                                fileName = fileName.Replace("exe", instance.ControlId.ToString() + ".exe");
                            }

                            // Each copy overwrites its target and is retried up to 10 times, one
                            // second apart, while files are still held after the stop. The tenth
                            // failure rethrows to the outer catch.
                            int tries = 0;
                            while (tries < 10)
                            {
                                try
                                {
                                    File.Copy(file, Path.Combine(completePathNewEntry, fileName), true);
                                    break;
                                }
                                catch (Exception ex)
                                {
                                    tries++;
                                    if (tries == 10)
                                    {
                                        throw ex;
                                    }

                                    Thread.Sleep(1000);
                                }
                            }
                        }

                        // The service is restarted only after all of its files have been copied
                        // into its folder.
                        Utility.StartService(instance.ServiceName);
                    }

                    Utility.ShowInformation("Instâncias sincronizadas com sucesso.");
                }
                catch (Exception ex)
                {
                    // Every failure is written to the event log under the settings source and also
                    // shown to the user.
                    uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Entry Documents Settings");
                    Utility.ShowError("Erro ao sincronizar as instâncias: " + ex.Message);
                }
            }
        }

        public void ConvertCTe()
        {
            throw new NotSupportedException();
        }

        public void CreateEmissionPoint()
        {
            throw new NotSupportedException();
        }
    }
}
