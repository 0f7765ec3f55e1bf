/*
 * Drives the Connector Service instances tab: it adds and edits instances through a dialog,
 * removes them, and syncs the installed copies. GetControl has to run before AddData, EditData or
 * RemoveData, because it creates the control they read the selection and used thread ids from.
 * Removal refuses the default service name and any instance still linked to thread jobs or event
 * executors. For a registered instance it then stops and kills the Windows service, uninstalls it,
 * deletes its folder and lowers a registry count before deleting the record. Sync copies the
 * connector folder's binaries and config files into each registered non-default instance's own
 * folder, then restarts that service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.ThreadTORRELIOJob;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Manager;


namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    public class ConnectorInstanceDataManager : ITabDataManager
	{
		#region Fields (4)

		/// <summary>
		/// The three services are fetched from the factory when the manager is built, so
		/// ConnectorMain.Instance must already be set up by then; a service of another type makes
		/// the cast throw InvalidCastException.
		/// </summary>
		private IConnectorInstanceService _service = (IConnectorInstanceService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ConnectorInstance);
		private IThreadTORRELIOJobService _threadService = (IThreadTORRELIOJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ThreadTORRELIOJob);
		private IEventsExecutorService _eventsService = (IEventsExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EventsExecutor);
        /// <summary>
        /// Set only by GetControl and null until then; the add, edit and remove actions all read
        /// from it.
        /// </summary>
        private ConnectorInstanceControl _control;

		#endregion Fields

		#region Methods (10)

		// Public Methods (10) 

		public void AddData()
		{
		    // The dialog gets a blank instance and a new list copied from the control's used
		    // thread ids, so changes to the dialog's list leave the control's own collection
		    // untouched.
		    ConnectorInstanceDialog dialog = new ConnectorInstanceDialog
		    {
		        Instance = new ConnectorInstanceVO(),
		        UsedThreadIds = new List<int>(_control.UsedThreadIds)
		    };
		    // The control is refreshed only when the dialog returns Cancel; any other result
		    // leaves it as it is here.
		    if (dialog.ShowDialog(_control) == System.Windows.Forms.DialogResult.Cancel) {
                _control.RefreshAll();
            }
		}

		public void RemoveData()
		{
			ConnectorInstanceVO instanceVO = _control.SelectedInstance();

			if (instanceVO == null)
			{
				Utility.ShowMessageBox("Nenhuma instância selecionada. Selecionar uma instância antes de solicitar a exclusão", MessageEnum.Warning);
				return;
			}

            // The same hard-coded name is skipped in SyncConnnectorInstances, so the default
            // service is never removed or synced from this tab.
            if (instanceVO.ServiceName == "JalvaTeceFormsConnectorService")
            {
                Utility.ShowMessageBox("Não é possível excluir a instância padrão do Connector Service.", MessageEnum.Warning);
                return;            
            }

			// Executors are loaded onto the instance before the check, so the count reflects the
			// stored links rather than whatever the grid held.
			instanceVO.EventsExecutors = _eventsService.FindEventsExecutorsByInstanceId(instanceVO.Id);

			if (_threadService.HasThreadTORRELIOJobsByInstanceId(instanceVO.Id) || instanceVO.EventsExecutors.Count > 0)
			{
				Utility.ShowMessageBox("Não é possível excluir a instância selecionada pois está vinculada a um ou mais executores.", MessageEnum.Warning);
				return;
			}

			if (Utility.ShowQuestion("Deseja remover a instância selecionada?") == System.Windows.Forms.DialogResult.Yes)
			{
                try
                {
                    // Only registered instances have a Windows service and a folder to tear down;
                    // an unregistered one goes straight to deleting its record.
                    if (instanceVO.Registered)
                    {                        
                        // The service is stopped and its processes killed before uninstalling and
                        // deleting files. pskill targets the per-instance executable name built
                        // from ControlId: ControlId 3 gives
                        // "JalvaTec.eForms.ConnectorService.3.exe", the name sync gives the copied
                        // executable.
                        Utility.ExecuteProcess("net", "stop " + instanceVO.ServiceName + " /y");
                        //Mata processo do windows
                        Utility.ExecuteProcess(Path.Combine(RegConfig.Instance.InstallLocation, "Componentes\\pskill.exe"), "JalvaTec.eForms.ConnectorService." + instanceVO.ControlId.ToString() + ".exe");

                        //Mata processo do windows
                        string process = Path.Combine(Environment.SystemDirectory, "tskill.exe");
                        string args = instanceVO.ServiceName + " /A";
                        Utility.ExecuteProcess(process, args);

                        //Remove a instalação
                        string path = Path.Combine(RegConfig.Instance.InstallLocation, "Componentes\\ToolSI.exe");
                        args = "/s /u /Name:" + instanceVO.ServiceName;
                        Utility.ExecuteProcess(path, args);

                        string pathRemove = Path.Combine(RegConfig.Instance.ConnectorFolder, instanceVO.ServiceName);
                        // Up to 10 delete attempts, one second apart, give killed processes time
                        // to release their files. On the tenth failure the exception is thrown
                        // again. It is not a BusinessException, so it leaves RemoveData without
                        // reaching the message handler below.
                        int ind = 0;
                        while (ind < 10 && Directory.Exists(pathRemove))
                        {
                            try
                            {
                                Directory.Delete(pathRemove, true);
                                break;
                            }
                            catch (Exception ex)
                            {
                                ind++;
                                if (ind == 10)
                                {
                                    throw ex;
                                }
                                System.Threading.Thread.Sleep(1000);
                            }
                        }

                        // Atualiza total de instâncias no registro
                        RegistryKey localMachineKey = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", true);
                        // A missing InstanceTotal value counts as 2. The value is decremented and
                        // written back as a string, so a stored "5" becomes "4".
                        int totalInstancias = int.Parse(localMachineKey.GetValue("InstanceTotal", 2).ToString());
                        totalInstancias--;
                        localMachineKey.SetValue("InstanceTotal", totalInstancias.ToString());
                    }

                    // The database record is removed only after every teardown step has succeeded;
                    // any exception earlier leaves the record and the grid unchanged.
                    _service.RemoveConnectorInstance(instanceVO.Id);
                    _control.Delete();
                    _control.RefreshAll();
                }
                catch (BusinessException ex)
                {
                    Utility.ShowError(ex.Message);
                }
			}
		}

		public void EditData()
		{
			ConnectorInstanceVO instanceVO = _control.SelectedInstance();

			if (instanceVO == null)
			{
				Utility.ShowMessageBox("Nenhuma instância selecionada. Selecionar uma instância antes de solicitar a edição", MessageEnum.Warning);
				return;
			}
			ConnectorInstanceDialog dialog = new ConnectorInstanceDialog();
			// Thread jobs and executors are loaded onto the selected instance before the dialog
			// opens, so the dialog works on this same object with its current links.
			instanceVO.ThreadTorrelioJobs = _threadService.FindThreadTORRELIOJobsByInstanceId(instanceVO.Id);
			instanceVO.EventsExecutors = _eventsService.FindEventsExecutorsByInstanceId(instanceVO.Id);
			dialog.Instance = instanceVO;
		    dialog.UsedThreadIds = new List<int>(_control.UsedThreadIds);
		    if (dialog.ShowDialog(_control) == System.Windows.Forms.DialogResult.Cancel)
		    {
		        _control.RefreshAll();
		    }
		}

		public void DuplicateData()
		{
			// These tab actions are not supported for instances; only Duplicate is switched off in
			// GetActionButtonEnabled.
			throw new Exception("The method or operation is not implemented.");
		}

		public void UpdateFormsData()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void ConvertCTe()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public void CreateEmissionPoint()
		{
			throw new Exception("The method or operation is not implemented.");
		}

        public System.Windows.Forms.UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
		{
            // Each call builds a new control and replaces the field, so the actions always work on
            // the control returned last; both parameters are ignored.
            _control = new ConnectorInstanceControl();
            return _control;
		}
		public string Description()
		{
			return "Cadastro de instâncias do Connector Service";
		}
		public MainToolTipMessage GetToolTipMessage()
		{
			return new MainToolTipMessage()
			{
				Add = "Criar uma nova instância",
				Edit = "Editar a instância selecionada",
				Remove = "Remover a instância selecionada",
                SyncInstances = "Sincronizar as instâncias do Connector Service",				
			};
		}
		public ActionButtonEnabled GetActionButtonEnabled()
		{
			ActionButtonEnabled enabled = new ActionButtonEnabled();
			enabled.Duplicate = false;

			// Add, remove and sync are enabled only for Oracle, SQL Server and MySQL providers.
			bool enabledBase = (RegConfig.Instance.Provider == DBProviders.Oracle ||
								RegConfig.Instance.Provider == DBProviders.SQLServer ||
								RegConfig.Instance.Provider == DBProviders.MySql);

			// Add, Remove and Sync share one provider check, which is true only for Oracle, SQL
			// Server and MySQL; Duplicate is always off, and Edit is left at the object's default.
			enabled.Add = enabledBase;			
			enabled.Remove = enabledBase;
            enabled.SyncInstances = enabledBase;
			return enabled;
		}

        public void SyncConnnectorInstances()
        {
            //Todas as instâncias alem da padrão
            List<ConnectorInstanceVO> instances = _service.FindAllConnectorInstances();           
            // Collects every registered instance except the default service; only these have their
            // own service folder to refresh.
            List<ConnectorInstanceVO> emptyInstances = new List<ConnectorInstanceVO>();

            foreach (ConnectorInstanceVO instance in instances)
            {
                if (instance.Registered && instance.ServiceName != "JalvaTeceFormsConnectorService")
                {
                    emptyInstances.Add(instance);
                }            
            }

            // With nothing to sync, the user is told so before the confirmation question is asked.
            if (emptyInstances.Count == 0)
            {
                Utility.ShowInformation("Não há instâncias registradas para sincronizar");
                return;
            }
            
            if (Utility.ShowQuestion("Para realizar a sincronização todos os serviços do Connector serão parados e reiniciados.\nDeseja prosseguir com a sincronização?") == System.Windows.Forms.DialogResult.Yes)
            {
                try
                {
                    foreach (ConnectorInstanceVO instance in emptyInstances)
                    {
                        // Each instance is stopped and killed with the same sequence as
                        // RemoveData, so its executable and libraries are not locked while being
                        // overwritten.
                        Utility.ExecuteProcess("net", "stop " + instance.ServiceName + " /y");

                        Utility.ExecuteProcess(Path.Combine(RegConfig.Instance.InstallLocation, "Componentes\\pskill.exe"), "JalvaTec.eForms.ConnectorService." + instance.ControlId.ToString() + ".exe");


                        //Mata processo do windows
                        string processTsKill = Path.Combine(Environment.SystemDirectory, "tskill.exe");
                        string argsTsKill = instance.ServiceName + " /A";
                        Utility.ExecuteProcess(processTsKill, argsTsKill);

                        // Directory.GetFiles without a search option reads only the top level of
                        // the connector folder, so files in instance subfolders are never copied.
                        // The list is rebuilt for every instance.
                        List<string> files = new List<string>();
                        files.AddRange(Directory.GetFiles(RegConfig.Instance.ConnectorFolder, "*.exe"));
                        files.AddRange(Directory.GetFiles(RegConfig.Instance.ConnectorFolder, "*.dll"));
                        files.AddRange(Directory.GetFiles(RegConfig.Instance.ConnectorFolder, "*.xml"));
                        files.AddRange(Directory.GetFiles(RegConfig.Instance.ConnectorFolder, "*.config"));

                        string serviceDir = Path.Combine(RegConfig.Instance.ConnectorFolder, instance.ServiceName);
                        if (!Directory.Exists(serviceDir))
                        {
                            Directory.CreateDirectory(serviceDir);
                        }
                        
                        foreach (string file in files)
                        {
                            string destFile = Path.GetFileName(file);
                            // Only the main service executable is renamed per instance; every
                            // other file keeps its name.
                            if (destFile.Contains("JalvaTec.eForms.ConnectorService.exe"))
                            {
                                // Replace swaps every "exe" in the name, so only file names whose
                                // one "exe" is the extension come out as intended:
                                // "JalvaTec.eForms.ConnectorService.exe" with ControlId 3 becomes
                                // "JalvaTec.eForms.ConnectorService.3.exe", the same name the kill
                                // step targets.
                                destFile = destFile.Replace("exe", instance.ControlId.ToString() + ".exe");
                            }
                            
                            // Each copy overwrites the target and is retried up to 10 times, one
                            // second apart. The tenth failure ends the whole sync and goes to the
                            // handler below.
                            int ind = 0;
                            while (ind < 10)
                            {
                                try
                                {
                                    File.Copy(file, Path.Combine(serviceDir, destFile), true);
                                    break;
                                }
                                catch (Exception ex)
                                {
                                    ind++;
                                    if (ind == 10)
                                    {
                                        throw ex;
                                    }
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }                            
                        }
                        // The service is restarted only after all its files are copied. If a copy
                        // fails, this instance stays stopped; the ones already synced have been
                        // restarted, and the ones not yet reached were never stopped.
                        Utility.StartService(instance.ServiceName);
                    }                    
                    Utility.ShowInformation("Instâncias sincronizadas com sucesso.");
                }
                catch (Exception exception)
                {
                    // Any failure is written to the Windows event log under this source name
                    // before the message is shown.
                    uUtil.WriteExceptionOnEventViewer(exception, "JalvaTec Connector Settings");
                    Utility.ShowError("Erro ao sincronizar as instâncias: " + exception.Message);
                }
            }
        }
        #endregion Methods
    }
}
