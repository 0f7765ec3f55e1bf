/*
 * Backs the Connector instances tab by turning its add, edit, remove and sync actions into
 * dialogs, service calls, external process runs, folder work and registry updates. GetControl
 * creates the ConnectorInstanceControl that the add, edit and remove actions read their selection
 * and thread ids from and refresh afterwards, so it has to run before them. Removing a registered
 * instance stops and uninstalls its Windows service, deletes its folder and lowers a registry
 * counter before the database record goes. Sync stops each registered instance other than the
 * default one, copies the shared binaries into its folder under a per-instance executable name,
 * and starts it again.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;

using JalvaTec.Util;
using JalvaTec.Util.Manager;
using JalvaTec.eForms.VO;
using JalvaTec.Core.Service;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.eForms.VO.ConnectorInstance;
using Main = JalvaTec.Connector.Settings.Main;

namespace JalvaTec.eForms.Connector.Settings.Controls.JobCte20
{
    public class ConnectorInstanceDataManager: ITabDataManager
    {
        /// <summary>
        /// The three services are resolved from the factory of the ConnectorMain singleton when the
        /// manager is constructed, then cast to their interfaces; a cast throws if the factory
        /// returns another type.
        /// </summary>
        private IConnectorInstanceService _service = (IConnectorInstanceService)Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.ConnectorInstance);
        private JalvaTec.Services.Business.ThreadTORRELIOJob.IThreadTORRELIOJobService _threadService = (JalvaTec.Services.Business.ThreadTORRELIOJob.IThreadTORRELIOJobService)Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.ThreadTORRELIOJob);
        private eForms.Services.Business.EventsExecutor.IEventsExecutorService _eventsService = (eForms.Services.Business.EventsExecutor.IEventsExecutorService)Main.ConnectorMain.Instance.Factory.GetService(ServiceConst.EventsExecutor);

        /// <summary>
        /// Set only by GetControl and read by AddData, RemoveData and EditData; it is null until
        /// GetControl has run.
        /// </summary>
        private ConnectorInstanceControl _control;       

        public void AddData()
        {
            // The dialog gets a copy of the control's used thread ids, so changes it makes to that
            // list do not reach the control. The list is refreshed only when the dialog returns
            // Cancel; any other result skips the refresh here.
            if (new ConnectorInstanceDialog() { Instance = new ConnectorInstanceVO(),
                UsedThreadIds = new List<int>(_control.UsedThreadIds)
            }.ShowDialog(_control) == DialogResult.Cancel)
            {
                _control.RefreshAll();
            }
        }

        public void RemoveData()
        {           
            ConnectorInstanceVO instance = _control.SelectedInstance();

            if (instance == null)
            {
                Utility.ShowMessageBox("Nenhuma instância selecionada. Selecionar uma instância antes de solicitar a exclusão", Main.MessageEnum.Warning);
                return;
            }

            // The default instance is matched by its exact service name, and the same name is left
            // out of SyncConnnectorInstances.
            if(instance.ServiceName == "JalvaTeceFormsConnectorServices")
            {
                Utility.ShowMessageBox("Não é possível excluir a instância padrão do Connector Services.", Main.MessageEnum.Warning);
                return;
            }

            // The executors are loaded onto the instance here because the check below reads their
            // count; either a linked thread job or an events executor blocks removal.
            instance.EventsExecutors = _eventsService.FindEventsExecutorsByInstanceId(instance.Id);

            if (_threadService.HasThreadTORRELIOJobsByInstanceId(instance.Id) || instance.EventsExecutors.Count > 0)
            {
                Utility.ShowMessageBox("Não é possível excluir a instância selecionada pois está vinculada a um ou mais executores.", Main.MessageEnum.Warning);
                return;
            }

            if (Utility.ShowQuestion("Deseja remover a instância selecionada?") == DialogResult.Yes)
            {
                // Unregistered instances have no service or folder, so only the database record
                // and the list entry are removed for them. A BusinessException shows just its
                // message, any other exception is also written to the event log, and either way
                // the steps after the failing one are skipped.
                try
                {
                    //Dados do registro
                    if (instance.Registered)
                    {
                        // Order matters. Stop the service, kill its per-instance process
                        // ("JalvaTec.eForms.Connector.Services.<ControlId>.exe"), kill any leftover
                        // process, and uninstall the service. All of this comes before the folder
                        // delete, because running binaries keep their files locked.
                        Utility.ExecuteProcess("net", "stop \"" + instance.ServiceName + "\" /y");
                        Utility.ExecuteProcess(Path.Combine(JalvaTec.Services.Util.RegConfig.Instance.InstallLocation, @"Componentes\pskill.exe"), "JalvaTec.eForms.Connector.Services." + instance.ControlId.ToString() + ".exe");

                        // tskill with /A ends processes of that name in all sessions, catching any
                        // copy the earlier steps left running.
                        string path = Path.Combine(Environment.SystemDirectory, "tskill.exe");
                        string args = "\"" + instance.ServiceName + "\" /A";
                        Utility.ExecuteProcess(path, args);

                        path = Path.Combine(JalvaTec.Services.Util.RegConfig.Instance.InstallLocation, @"Componentes\ToolSI.exe");
                        args = "/s /u /Name:\"" + instance.ServiceName + "\"";
                        Utility.ExecuteProcess(path, args);

                        // The services root is ConnectorFolder with every "Service" in the path
                        // replaced by "Services", and the instance folder is named after its
                        // service.
                        string sourcePath = Path.Combine(JalvaTec.Services.Util.RegConfig.Instance.ConnectorFolder.Replace("Service", "Services"), instance.ServiceName);
                        int nTentativas = 0;
                        // The loop ends once the folder is gone or after ten failed attempts,
                        // waiting one second between tries, so a locked folder holds the dialog
                        // for about nine seconds before the tenth error is rethrown. If the folder
                        // is already missing, nothing is tried.
                        while (nTentativas < 10 && Directory.Exists(sourcePath))//10 tentativas para evitar que a pasta esteja em uso
                        {
                            try
                            {
                                Directory.Delete(sourcePath, true);
                                break;
                            }
                            catch (Exception ex)
                            {
                                nTentativas++;
                                if (nTentativas == 10)
                                    throw ex;
                                System.Threading.Thread.Sleep(1000);//aguarda 1 segundo antes de tentar novamente
                            }
                        }
                        // The counter is stored as a string and read with a default of 2 when the
                        // value is absent, so a missing value is written back as "1" and a stored
                        // "4" becomes "3". The key is opened writable because SetValue needs it.
                        var keyInstall = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", true);
                        int t = int.Parse(keyInstall.GetValue("InstanceTotal1", 2).ToString());
                        t--;
                        keyInstall.SetValue("InstanceTotal1", t.ToString());
                    }                    

                    // The record is removed only after a registered instance's service and folder
                    // are gone, so a failure in those steps leaves the record in place.
                    _service.RemoveConnectorInstance(instance.Id);
                    _control.Delete();

                    _control.RefreshAll();
                }
                catch (BusinessException enx)
                {
                    Utility.ShowError(enx.Message);
                }
                catch (Exception ex)
                {
                    uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Connector Settings");
                    Utility.ShowError("Erro ao remover a instância: " + ex.Message);
                }
            }
        }

        public void EditData()
        {
            ConnectorInstanceVO instance = _control.SelectedInstance();

            if (instance == null)
            {
                Utility.ShowMessageBox("Nenhuma instância selecionada. Selecionar uma instância antes de solicitar a edição", Main.MessageEnum.Warning);
                return;
            }

            ConnectorInstanceDialog dlg = new ConnectorInstanceDialog();
            // Linked thread jobs and events executors are loaded onto the selected instance before
            // it is handed to the dialog, so the dialog works with the current links.
            instance.ThreadTorrelioJobs = _threadService.FindThreadTORRELIOJobsByInstanceId(instance.Id);
            instance.EventsExecutors = _eventsService.FindEventsExecutorsByInstanceId(instance.Id);

            dlg.Instance = instance;
            dlg.UsedThreadIds = new List<int>(_control.UsedThreadIds);
            // As in AddData, only a Cancel result refreshes the list here.
            if (dlg.ShowDialog(_control) == DialogResult.Cancel)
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

        public System.Windows.Forms.UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection  = false)
        {
            // Each call builds a new control and replaces the one the other actions work on; the
            // type and coldConpiledConnection arguments are not used.
            _control = new ConnectorInstanceControl();

            return _control;
        }

        public string Description()
        {
            return "Cadastro de instâncias do Connector Services";        
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage()
            {
                Add = "Criar uma nova instância",
                Edit = "Editar a instância selecionada",
                Remove = "Remover a instância selecionada",
                SyncInstances = "Sincronizar as instâncias do Connector Service"
            };
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {            
            // Duplicate is never offered. Add, Remove and Sync are enabled only for the SQL Server
            // 2014 and 2016 providers and MySQL. Edit keeps its default.
            ActionButtonEnabled ab = new ActionButtonEnabled() { Duplicate = false };
            //Executa se for SQL Server
            bool isSqlServer = JalvaTec.Services.Util.RegConfig.Instance.Provider == JalvaTec.Core.DAL.DBProviders.SQLServer ||
                JalvaTec.Services.Util.RegConfig.Instance.Provider == JalvaTec.Core.DAL.DBProviders.SQLServer ||
                JalvaTec.Services.Util.RegConfig.Instance.Provider == JalvaTec.Core.DAL.DBProviders.MySql;

            ab.Add = isSqlServer;
            ab.Remove = isSqlServer;
            ab.SyncInstances = isSqlServer;
            return ab;
        }

        /// <summary>
        /// Sincroniza as instâncias do Connector.
        /// </summary>
        public void SyncConnnectorInstances()
        {
            // Only registered instances other than the default service are synced; if none remain,
            // the user is told and no service is stopped.
            List<ConnectorInstanceVO> instances = _service.FindAllConnectorInstances(),
                registredInstances = new List<ConnectorInstanceVO>();

            foreach (ConnectorInstanceVO item in instances)
                if (item.Registered && item.ServiceName != "JalvaTeceFormsConnectorServices")
                    registredInstances.Add(item);

            if (registredInstances.Count == 0)
            {
                Utility.ShowInformation("Não há instâncias registradas para sincronizar");
                return;
            }

            // Each instance is handled in full (stop, copy, start) before the next one. An
            // exception ends the whole loop: instances already done stay running, the failing one
            // stays stopped, and later ones are not touched.
            if (Utility.ShowQuestion("Para realizar a sincronização todos os serviços do Connector serão parados e reiniciados.\nDeseja prosseguir com a sincronização?") == DialogResult.Yes)
            {
                try
                {
                    //Para os serviços antes de copiar as dlls
                    foreach (ConnectorInstanceVO item in registredInstances)
                    {
                        Utility.ExecuteProcess("net", "stop \"" + item.ServiceName + "\" /y");
                        Utility.ExecuteProcess(Path.Combine(JalvaTec.Services.Util.RegConfig.Instance.InstallLocation, @"Componentes\pskill.exe"), "JalvaTec.eForms.Connector.Services." + item.ControlId.ToString() + ".exe");

                        string path = Path.Combine(Environment.SystemDirectory, "tskill.exe");
                        string args = "\"" + item.ServiceName + "\" /A";
                        Utility.ExecuteProcess(path, args);

                        //Copia as dlls da instância
                        List<string> files = new List<string>();
                        // GetFiles searches only the top level of ConnectorFolder, so files inside
                        // the per-instance subfolders created below are not picked up as sources.
                        files.AddRange(System.IO.Directory.GetFiles(JalvaTec.Services.Util.RegConfig.Instance.ConnectorFolder, "*.exe"));
                        files.AddRange(System.IO.Directory.GetFiles(JalvaTec.Services.Util.RegConfig.Instance.ConnectorFolder, "*.dll"));
                        files.AddRange(System.IO.Directory.GetFiles(JalvaTec.Services.Util.RegConfig.Instance.ConnectorFolder, "*.xml"));
                        files.AddRange(System.IO.Directory.GetFiles(JalvaTec.Services.Util.RegConfig.Instance.ConnectorFolder, "*.config"));

                        // Here the instance folder lies directly under ConnectorFolder, which is
                        // also the copy source.
                        string destinyFolder = Path.Combine(JalvaTec.Services.Util.RegConfig.Instance.ConnectorFolder, item.ServiceName);

                        if (!Directory.Exists(destinyFolder))
                            Directory.CreateDirectory(destinyFolder);

                        foreach (string s in files)
                        {
                            string fileName = Path.GetFileName(s);

                            // Each instance needs its own executable name so it can be told apart
                            // from the others. With ControlId 3,
                            // "JalvaTec.eForms.Connector.Services.exe" becomes
                            // "JalvaTec.eForms.Connector.Services.3.exe", the same name that pskill
                            // targets.
                            if (fileName.Contains("JalvaTec.eForms.Connector.Services.exe"))
                                fileName = fileName.Replace("exe", item.ControlId.ToString() + ".exe");

                            int nTentativas = 0;
                            // The same retry rule as the folder delete applies: up to ten attempts
                            // one second apart, each overwriting the target, with the tenth
                            // failure rethrown to the outer handler.
                            while (nTentativas < 10)//10 tentativas para evitar que o arquivo esteja em uso
                            {
                                try
                                {
                                    File.Copy(s, Path.Combine(destinyFolder, fileName), true);
                                    break;
                                }
                                catch (Exception ex)
                                {
                                    nTentativas++;
                                    if (nTentativas == 10)
                                        throw ex;
                                    System.Threading.Thread.Sleep(1000);//aguarda 1 segundo antes de tentar novamente
                                }
                            }
                        }

                        //Inicia os serviços
                        Utility.StartService(item.ServiceName);
                    }

                    Utility.ShowInformation("Instâncias sincronizadas com sucesso.");
                }
                catch (Exception ex)
                {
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
