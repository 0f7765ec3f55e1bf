/*
 * Backs a settings tab for DFe service instances. GetControl creates the grid control that every
 * other action reads from, so it has to run before AddData, EditData, RemoveData or
 * SyncConnnectorInstances. Adding opens a dialog only after three checks on the general DFe
 * settings pass, and editing opens the same dialog for the selected instance. Removing a
 * registered instance stops and uninstalls its Windows service, deletes its folder and lowers a
 * registry instance count before its database rows go. Synchronising stops each registered
 * non-default instance, copies the shared service files into its own folder again and restarts it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Holds the grid control and the two service objects shared by all actions; the only other
    /// state kept between calls is the config list handed to the last dialog.
    /// </summary>
    public class DFeInstanceDataManager : JalvaTec.Connector.Settings.Util.ITabDataManager
    {
        /// <summary>
        /// Set only by GetControl; every action dereferences it, so calling one before GetControl
        /// fails on null.
        /// </summary>
        private DFeInstancesControl _control;

        /// <summary>
        /// Replaced on each AddData or EditData call and passed to the dialog: empty for a new
        /// instance, or the instance's stored configs when editing.
        /// </summary>
        private List<JalvaTec.eForms.VO.DFeService.DFeConfigVO> _listDFeConfig;

        public void AddData()
        {
            // The three checks run in this order because the last two read DFeConfig, which the
            // first makes sure is not null.
            if (!ValidationConfigDFe())
            {
                MessageBox.Show("Cadastro não permitido. Verifique se foi realizada a configuração na aba DFe das configurações gerais");
                return;
            }

            if (!ValidationLocalDatabase())
            {
                MessageBox.Show("Cadastro não permitido. Não é possível criar novas instâncias em um banco DF-e que não é local");
                return;
            }

            // ValidationConfigInstance returns true when the UseDFeServiceToConsultDFe option is
            // off, so a true result here blocks the add.
            if (ValidationConfigInstance())
            {
                MessageBox.Show("Cadastro não permitido. Verifique se foi habilitado na configuração a opção para usar o JalvaTec e-Forms DFe Service.");
                return;
            }

            _listDFeConfig = new List<JalvaTec.eForms.VO.DFeService.DFeConfigVO>();

            // The dialog gets a fresh, empty DFeInstanceVO; this method itself writes nothing to
            // the database.
            var form = new DFeInstanceDialog(_listDFeConfig)
            {
                DFeInstance = new JalvaTec.eForms.VO.DFeService.DFeInstanceVO()
            };

            // The grid is refreshed only when the dialog returns Cancel; any other result leaves
            // it as it was.
            if (form.ShowDialog(_control) == DialogResult.Cancel)
            {
                _control.RefreshAll();
            }
        }

        public void RemoveData()
        {
            var instance = _control.SelectedInstance();

            if (instance == null)
            {
                JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("Nenhuma instância selecionada. Selecionar uma instância antes de solicitar a exclusão", JalvaTec.Connector.Settings.Main.MessageEnum.Warning);
                return;
            }

            // ControlId 1 is the default instance: it can never be removed here, and
            // SyncConnnectorInstances skips it too.
            if (instance.ControlId == 1)
            {
                JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("Não é possível excluir a instância padrão do DFe Service", JalvaTec.Connector.Settings.Main.MessageEnum.Warning);
                return;
            }

            if (JalvaTec.Connector.Settings.Util.Utility.ShowQuestion("Deseja remover a instância selecionada?") == DialogResult.Yes)
            {
                try
                {
                    // Only registered instances have a service, process and folder to tear down;
                    // an unregistered one goes straight to the database removal below.
                    if (instance.Registered)
                    {
                        // The service is stopped, its process is killed by the per-instance
                        // executable name (ending in .3.exe for ControlId 3) and by service name,
                        // and then it is uninstalled, so nothing holds files in the folder deleted
                        // next.
                        JalvaTec.Connector.Settings.Util.Utility.ExecuteProcess("net", "stop " + instance.ServiceName + " /y");
                        JalvaTec.Connector.Settings.Util.Utility.ExecuteProcess(System.IO.Path.Combine(JalvaTec.Services.Util.RegConfig.Instance.InstallLocation, "Componentes\\pskill.exe"), "JalvaTec.eForms.DFeService." + instance.ControlId + ".exe");
                        JalvaTec.Connector.Settings.Util.Utility.ExecuteProcess(System.IO.Path.Combine(Environment.SystemDirectory, "tskill.exe"), instance.ServiceName + " /A");
                        JalvaTec.Connector.Settings.Util.Utility.ExecuteProcess(System.IO.Path.Combine(JalvaTec.Services.Util.RegConfig.Instance.InstallLocation, "Componentes\\ToolSI.exe"), "/s /u /Name:" + instance.ServiceName);

                        var instanceFolder = "eFormsDFe" + instance.ControlId;
                        var instancePath = System.IO.Path.Combine(JalvaTec.Services.Util.RegConfig.Instance.DFeFolder, instanceFolder);
                        var countAccess = 0;

                        // Makes up to 10 delete attempts one second apart, since files can stay
                        // locked for a short time after the kill; the loop also ends once the
                        // folder is gone. If the tenth attempt fails, its exception is rethrown.
                        while (countAccess < 10 && System.IO.Directory.Exists(instancePath))
                        {
                            try
                            {
                                System.IO.Directory.Delete(instancePath, true);
                                break;
                            }
                            catch (Exception e)
                            {
                                countAccess++;

                                if (countAccess == 10)
                                {
                                    throw e;
                                }
                                System.Threading.Thread.Sleep(1000);
                            }
                        }

                        var dFeKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(JalvaTec.Util.Manager.DomainManager.Instance().VirtualPath + "\\DFe", true);

                        // The count is stored as a string. A missing value reads as 2 and is
                        // written back as "1"; a stored "4" is written back as "3".
                        var qtdInstances = Int32.Parse(dFeKey.GetValue("InstanceTotal", 2).ToString());
                        qtdInstances--;

                        dFeKey.SetValue("InstanceTotal", qtdInstances.ToString());
                    }

                    // Configs tied to the instance are removed before the instance row; then the
                    // grid row is dropped and the grid reloaded.
                    _dfeConfigService.RemoveDFeConfigsFromDFeInstance(instance.Id);

                    _dfeInstanceService.RemoveDFeInstance(instance.Id);
                    _control.Delete();
                    _control.RefreshAll();
                }
                catch (JalvaTec.eForms.VO.BusinessException se)
                {
                    // Only BusinessException is shown here; any other failure, such as the
                    // rethrown folder-delete error, leaves this method uncaught.
                    JalvaTec.Connector.Settings.Util.Utility.ShowError(se.Message);
                }
            }
        }

        public void EditData()
        {
            var instance = _control.SelectedInstance();

            if (instance == null)
            {
                JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox("Nenhuma instância selecionada. Selecionar uma instância antes de solicitar a edição", JalvaTec.Connector.Settings.Main.MessageEnum.Warning);
                return;
            }

            // The dialog gets the selected instance object itself rather than a copy, together
            // with its configs loaded with true as the second argument.
            _listDFeConfig = _dfeConfigService.GetDFeConfigsFromDFeInstance(instance.Id, true);

            var form = new DFeInstanceDialog(_listDFeConfig)
            {
                DFeInstance = instance
            };

            if (form.ShowDialog(_control) == DialogResult.Cancel)
            {
                _control.RefreshAll();
            }
        }

        /// <summary>
        /// Left empty; GetActionButtonEnabled switches Duplicate off.
        /// </summary>
        public void DuplicateData()
        {
        }

        /// <summary>
        /// This member and the next two do nothing for this tab.
        /// </summary>
        public void UpdateFormsData()
        {
        }

        public void ConvertCTe()
        {
        }

        public void CreateEmissionPoint()
        {
        }

        public void SyncConnnectorInstances()
        {
            // Only registered instances other than the default one (ControlId 1) are synchronised;
            // if none are left, the user is told and nothing is stopped.
            var listInstance = _dfeInstanceService.FindAllDFeInstances();
            var listValidInstances = new List<JalvaTec.eForms.VO.DFeService.DFeInstanceVO>();

            foreach (var instance in listInstance)
            {
                if (instance.Registered && instance.ControlId != 1)
                {
                    listValidInstances.Add(instance);
                }
            }

            if (listValidInstances.Count == 0)
            {
                JalvaTec.Connector.Settings.Util.Utility.ShowInformation("Não há instâncias registradas para sincronizar");
                return;
            }

            if (JalvaTec.Connector.Settings.Util.Utility.ShowQuestion("Para realizar a sincronização todos os serviços do DFe serão parados e reiniciados.\nDeseja prosseguir com a sincronização?") == DialogResult.Yes)
            {
                try
                {
                    // Instances are handled one at a time: stop and kill, copy, start. A failure
                    // ends the loop, so earlier instances stay synced and restarted while later
                    // ones are left untouched, and the error is written to the event log and
                    // shown.
                    foreach (var instance in listValidInstances)
                    {
                        JalvaTec.Connector.Settings.Util.Utility.ExecuteProcess("net", "stop " + instance.ServiceName + " /y");
                        JalvaTec.Connector.Settings.Util.Utility.ExecuteProcess(System.IO.Path.Combine(JalvaTec.Services.Util.RegConfig.Instance.InstallLocation, "Componentes\\pskill.exe"), "JalvaTec.eForms.DFeService." + instance.ControlId + ".exe");
                        JalvaTec.Connector.Settings.Util.Utility.ExecuteProcess(System.IO.Path.Combine(Environment.SystemDirectory, "tskill.exe"), instance.ServiceName + " /A");

                        // The file list is gathered again for each instance, from the top level of
                        // the DFe folder only, covering .exe, .dll, .xml and .config files.
                        var listFilePath = new List<string>();
                        listFilePath.AddRange(System.IO.Directory.GetFiles(JalvaTec.Services.Util.RegConfig.Instance.DFeFolder, "*.exe"));
                        listFilePath.AddRange(System.IO.Directory.GetFiles(JalvaTec.Services.Util.RegConfig.Instance.DFeFolder, "*.dll"));
                        listFilePath.AddRange(System.IO.Directory.GetFiles(JalvaTec.Services.Util.RegConfig.Instance.DFeFolder, "*.xml"));
                        listFilePath.AddRange(System.IO.Directory.GetFiles(JalvaTec.Services.Util.RegConfig.Instance.DFeFolder, "*.config"));

                        var instanceFolder = "eFormsDFe" + instance.ControlId;
                        var instancePath = System.IO.Path.Combine(JalvaTec.Services.Util.RegConfig.Instance.DFeFolder, instanceFolder);

                        if (!System.IO.Directory.Exists(instancePath))
                        {
                            System.IO.Directory.CreateDirectory(instancePath);
                        }

                        foreach (var filePath in listFilePath)
                        {
                            var filename = System.IO.Path.GetFileName(filePath);

                            // Contains also matches the executable's config file:
                            // JalvaTec.eForms.DFeService.exe.config with ControlId 3 becomes
                            // JalvaTec.eForms.DFeService.3.exe.config, which keeps it paired with
                            // the renamed executable.
                            if (filename.Contains("JalvaTec.eForms.DFeService.exe"))
                            {
                                // Gives each copy of the service executable its own name, matching
                                // the process name killed above. With ControlId 3,
                                // "JalvaTec.eForms.DFeService.exe" becomes
                                // "JalvaTec.eForms.DFeService.3.exe".
                                filename = filename.Replace("exe", instance.ControlId + ".exe");
                            }

                            var countAccess = 0;

                            // Uses the same retry rule as the folder delete: 10 tries one second
                            // apart, each overwriting any existing copy, and the tenth failure is
                            // rethrown to the outer handler.
                            while (countAccess < 10)
                            {
                                try
                                {
                                    System.IO.File.Copy(filePath, System.IO.Path.Combine(instancePath, filename), true);
                                    break;
                                }
                                catch (Exception e)
                                {
                                    countAccess++;

                                    if (countAccess == 10)
                                    {
                                        throw e;
                                    }
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }
                        }

                        // The service is restarted only after all of its files have been copied.
                        JalvaTec.Connector.Settings.Util.Utility.StartService(instance.ServiceName);
                    }

                    JalvaTec.Connector.Settings.Util.Utility.ShowInformation("Instâncias sincronizadas com sucesso");
                }
                catch (Exception se)
                {
                    JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(se, "JalvaTec DFe Settings");
                    JalvaTec.Connector.Settings.Util.Utility.ShowError("Erro ao sincronizar as instâncias: " + se.Message);
                }
            }
        }

        public System.Windows.Forms.UserControl GetControl(JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum type = JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum.None, bool coldConpiledConnection = false)
        {
            // A new control is created on each call and replaces the one the actions use.
            _control = new DFeInstancesControl();
            return _control;
        }

        public string Description()
        {
            return "Cadastro de instâncias do DFe Service";
        }

        /// <summary>
        /// Both services are fetched from the factory when the manager is constructed, so the
        /// factory has to be ready before this class is created.
        /// </summary>
        private JalvaTec.eForms.Services.Business.DFeService.IDFeInstanceService _dfeInstanceService = (JalvaTec.eForms.Services.Business.DFeService.IDFeInstanceService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.DFeInstanceService);
        private JalvaTec.eForms.Services.Business.DFeService.IDFeConfigService _dfeConfigService = (JalvaTec.eForms.Services.Business.DFeService.IDFeConfigService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.DFeConfigService);

        public JalvaTec.Connector.Settings.Util.MainToolTipMessage GetToolTipMessage()
        {
            return new JalvaTec.Connector.Settings.Util.MainToolTipMessage()
            {
                Add = "Criar uma nova instância",
                Edit = "Editar a instância selecionada",
                Remove = "Remover a instância selecionada",
                SyncInstances = "Sincronizar as instâncias do DFe Service"
            };
        }

        public JalvaTec.Connector.Settings.Util.ActionButtonEnabled GetActionButtonEnabled()
        {
            // Only Duplicate is set here, in line with the empty DuplicateData.
            return new JalvaTec.Connector.Settings.Util.ActionButtonEnabled()
            {
                Duplicate = false
            };
        }

        private bool ValidationConfigDFe()
        {
            return JalvaTec.Services.Util.GeneralSettings.Instance.DFeConfig != null;
        }

        private bool ValidationLocalDatabase()
        {
            // Reads DFeConfig without a null check; AddData calls this only after
            // ValidationConfigDFe has passed.
            return !JalvaTec.Services.Util.GeneralSettings.Instance.DFeConfig.DFeServiceTablesInOtherDatabase;
        }

        private bool ValidationConfigInstance()
        {
            return !JalvaTec.Services.Util.GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe;
        }
    }
}
