/*
 * Hosts the settings shell: an explorer bar on the left selects a data manager by item key, and
 * the manager's user control fills the right panel while the toolbar buttons forward add, edit,
 * remove and other actions to it. The status bar panels, in designer order (0 logo, 1 error, 2
 * warning, 3 information, 4 progress, 5 version), show messages and open the update check on
 * demand. Startup runs in a fixed order: the constructor sets item visibility from registry flags,
 * then Shown keeps the login dialog open until a login succeeds. Only after that does it run the
 * schema and output checks, open the warnings item and start the background update check. Closing
 * the form ends the whole process.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinStatusBar;
using JalvaTec.Connector.Settings.Controls;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Controls.Job;
using JalvaTec.Connector.Settings.Controls.PrinterDriver;
using JalvaTec.Connector.Settings.Controls.Redir;
using JalvaTec.Connector.Settings.Controls.User;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Connector.Settings.Controls;
using JalvaTec.eForms.Connector.Settings.Controls.Additionals;
using JalvaTec.eForms.Connector.Settings.Controls.Autentication;
using JalvaTec.eForms.Connector.Settings.Controls.Connection;
using JalvaTec.eForms.Connector.Settings.Controls.DynamicField;
using JalvaTec.eForms.Connector.Settings.Controls.EEIntegration;
using JalvaTec.eForms.Connector.Settings.Controls.Itf;
using JalvaTec.eForms.Connector.Settings.Controls.Job;
using JalvaTec.eForms.Connector.Settings.Controls.LoadingBar;
using JalvaTec.eForms.Connector.Settings.Controls.License;
using JalvaTec.eForms.Connector.Settings.Controls.Mapper;
using JalvaTec.eForms.Connector.Settings.Controls.Monitor;
using JalvaTec.eForms.Connector.Settings.Controls.Monitor.Cold;
using JalvaTec.eForms.Connector.Settings.Controls.Notification;
using JalvaTec.eForms.Connector.Settings.Controls.Printer;
using JalvaTec.eForms.Connector.Settings.Controls.SchemaForm;
using JalvaTec.eForms.Connector.Settings.Controls.SchemaForm.ProofOfDelivery;
using JalvaTec.eForms.Connector.Settings.Controls.Sign;
using JalvaTec.eForms.Connector.Settings.Controls.Tools;
using JalvaTec.eForms.Connector.Settings.Controls.Tools.Certificates;
using JalvaTec.eForms.Connector.Settings.Controls.Visualize;
using JalvaTec.eForms.Connector.Settings.Properties;
using JalvaTec.eForms.Connector.Settings.Util;
using JalvaTec.eForms.Connector.Settings.Update;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Security;
using JalvaTec.eForms.Services.Business.Authentication;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.NFe.Services.Business.ColdFeature;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Entry;
using JalvaTec.Services.Business.NfeEmitter;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using JalvaTec.Util.Manager;

namespace JalvaTec.Connector.Settings
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Manager of the explorer item now shown. It stays null until the first click that
        /// resolves to a manager, and the toolbar stays disabled until then.
        /// </summary>
        private ITabDataManager dataManager;
        /// <summary>
        /// The current manager's control, hosted in panControl; it is disposed when another manager
        /// replaces it.
        /// </summary>
        private UserControl control;
        /// <summary>
        /// Set to true only at the end of a successful CheckUserPassword. It gates the post-login
        /// steps in MainForm_Shown and the exit confirmation in MainForm_FormClosing.
        /// </summary>
        private bool isThis;
        private log4net.ILog _log;
        private eForms.Connector.Settings.Controls.LoadingBar.LoadingBarDialog loadingBarDialog;
        /// <summary>
        /// Set just before an accepted update closes the form, so that FormClosing skips its
        /// confirmation prompt.
        /// </summary>
        private bool _closingForUpdate = false;
        /// <summary>
        /// Stops a second footer click from starting another update query while one is still
        /// running or its dialog is open.
        /// </summary>
        private bool _updateDialogBusy = false;

        /// <summary>
        /// Database provider read from the registry in the constructor; it decides whether the
        /// database maintenance tool stays visible.
        /// </summary>
        public DBProviders Provider { get; set; }

        public MainForm()
        {
            InitializeComponent();

            // Registers this form with the shared singleton; other code reaches the status bar
            // through ConnectorMain.Instance, for example its ShowMessage call.
            ConnectorMain.Instance.MainForm = this;

            LogFactory.CurrentService = CurrentService.ConnectorSettings;

            // Replaces the designer's fixed version text with the registry version and patch, and
            // makes the panel look clickable.
            SetVersion();
            WireVersionPanelClick();

            _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

            // This read sits outside any try block, so a missing key or value throws out of the
            // constructor. The optional flags below are each wrapped separately.
            var currentVersion = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", false).GetValue("Version").ToString();
            _log.Debug("Versão da Solução e-Forms: " + currentVersion);

            // Each optional registry flag has its own empty catch, so a missing key or an
            // unparsable value leaves that item at its designer default. For example,
            // ShowValidateColdTool = "True" shows the tool, but "1" makes Boolean.Parse throw and
            // the tool stays hidden.
            try
            {
                var showValidadeCold = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", false).GetValue("ShowValidateColdTool");
                if (showValidadeCold != null && Boolean.Parse(showValidadeCold.ToString()))
                {
                    // Groups[5] is the tools group, in the order the designer adds the groups.
                    mainExplorer.Groups[5].Items["validatecold.manager.dataentry"].Visible = true;
                }
            }
            catch
            {
            }

            try
            {
                var useNewCold = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Cold", false).GetValue("UseNewColdService");
                // Only the integer 1 turns the item on; any other number keeps the Cold instance
                // item hidden.
                if (useNewCold != null && Int32.Parse(useNewCold.ToString()) == 1)
                {
                    mainExplorer.Groups[3].Items["coldinstance.dataentry"].Visible = true;
                }
            }
            catch
            {
            }

            try
            {
                // Any InstanceTotal above zero shows both the entry instance item and the entry
                // executor item in the processing group (Groups[3]).
                var instanceTotal = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Entry", false).GetValue("InstanceTotal");
                if (instanceTotal != null && Int32.Parse(instanceTotal.ToString()) > 0)
                {
                    mainExplorer.Groups[3].Items["entryinstances.dataentry"].Visible = true;
                    mainExplorer.Groups[3].Items["entryexecutors.dataentry"].Visible = true;
                }
            }
            catch
            {
            }

            try
            {
                var registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\Connector", false);
                Provider = (DBProviders)Convert.ToInt32(registryKey.GetValue("Provider").ToString());

                // The maintenance item is visible by default and is hidden only when the provider
                // parses to something other than Oracle or OLEDB. If reading the provider fails,
                // the item stays visible.
                if (Provider != DBProviders.Oracle && Provider != DBProviders.OLEDB)
                {
                    this.mainExplorer.Groups[5].Items["index.compare"].Visible = false;
                }
            }
            catch
            {
            }

            _log.Debug("Inicializando gerenciador de certificados...");

            // Settings must be loaded before the certificate manager reads its web API address and
            // cache expiry from them. They are loaded again after login.
            var generalSettings = GeneralSettings.Instance;
            generalSettings.Load();
            CertificatesManager.Instance.LoadConfiguration(_log, new CertificatesConfigVO(generalSettings.CertificatesConfig.UrlWebApi,
                                                                                            generalSettings.CertificatesConfig.ObjectExpirationTimeInMinutes));
        }

        /// <summary>
        /// Reuses the click handler with a null sender, which the handler never reads, so an
        /// outside caller can switch the panel to the maintenance tool.
        /// </summary>
        public void RedirectToIndexCompare()
        {
            mainExplorer_ItemClick(null, new ItemEventArgs(mainExplorer.Groups[5].Items["index.compare"]));
        }

        public void RedirectToLicense()
        {
            mainExplorer_ItemClick(null, new ItemEventArgs(mainExplorer.Groups[2].Items["license.dataentry"]));
        }

        /// <summary>
        /// Switches the right panel to the manager that TabDataManager.GetManager returns for the
        /// clicked key. Keys without a manager, such as the help item, change nothing in the panel.
        /// </summary>
        private void mainExplorer_ItemClick(object sender, ItemEventArgs e)
        {
            try
            {
                if (e.Item.Key == "help.guide")
                {
                    // Opens the manual in the default browser. Execution then falls through to the
                    // manager lookup below.
                    System.Diagnostics.Process.Start("http://manuais.example/e-Forms/");
                }

                ITabDataManager newManager = TabDataManager.GetManager(e.Item.Key);
                // The managers are compared by reference, so clicking the item already shown keeps
                // its control and any unsaved state in it, as long as GetManager returns the same
                // instance.
                if ((newManager != null) && (dataManager != newManager))
                {
                    if (control != null)
                    {
                        // The old control is disposed and the panel cleared before the new control
                        // is added, so only one control is ever docked in panControl.
                        control.Dispose();
                        panControl.Controls.Clear();
                    }

                    dataManager = newManager;
                    control = dataManager.GetControl(OutputConnectionEnum.None, false);
                    control.Width = panControl.Width;
                    control.Height = panControl.Height;
                    control.Dock = DockStyle.Fill;
                    panControl.Controls.Add(control);

                    grpOperation.Items["toolLabel"].Text = dataManager.Description();

                    // When the manager returns null tooltips or null button states, the toolbar
                    // keeps whatever the previous manager set.
                    MainToolTipMessage toolTipMessage = dataManager.GetToolTipMessage();
                    if (toolTipMessage != null)
                    {
                        addButton.ToolTipText = toolTipMessage.Add;
                        removeButton.ToolTipText = toolTipMessage.Remove;
                        editButton.ToolTipText = toolTipMessage.Edit;
                        duplicateButton.ToolTipText = toolTipMessage.Duplicate;
                        updateFormsButton.ToolTipText = toolTipMessage.UpdateForms;
                        syncInstancesButton.ToolTipText = toolTipMessage.SyncInstances;
                        btnCreateEmissionPoint.ToolTipText = toolTipMessage.CreateEmissionPoint;
                    }

                    ActionButtonEnabled actionButtonEnabled = dataManager.GetActionButtonEnabled();
                    if (actionButtonEnabled != null)
                    {
                        addButton.Enabled = actionButtonEnabled.Add;
                        removeButton.Enabled = actionButtonEnabled.Remove;
                        editButton.Enabled = actionButtonEnabled.Edit;
                        duplicateButton.Enabled = actionButtonEnabled.Duplicate;
                        // Duplicate is both enabled and shown by the same flag, while sync
                        // instances only has its visibility switched.
                        duplicateButton.Visible = actionButtonEnabled.Duplicate;
                        updateFormsButton.Enabled = actionButtonEnabled.UpdateForms;
                        syncInstancesButton.Visible = actionButtonEnabled.SyncInstances;
                        // The emission point button also needs a data center installation, not
                        // only the manager's flag.
                        btnCreateEmissionPoint.Enabled = actionButtonEnabled.CreateEmissionPoint && RegConfig.Instance.IsDataCenter;
                        btnCreateEmissionPoint.Visible = actionButtonEnabled.CreateEmissionPoint && RegConfig.Instance.IsDataCenter;
                    }
                }

                // The toolbar starts disabled in the designer and becomes enabled once any manager
                // has been loaded.
                grpOperation.Enabled = (dataManager != null);

                // These three tools keep their status bar message when selected; every other
                // click, including ones with no manager, clears it.
                if (!(newManager is ExportDatabaseConfigDataManager) &&
                    !(newManager is PendencyQueryDataManager) &&
                    !(newManager is ExportFileColdDataManager))
                    ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
            }
            catch (CoreException coreExp)
            {
                Utility.ShowMessageBox(coreExp.Message, MessageEnum.Error);
            }

        }


        public void SetConvertButtonVisibility(bool visible)
        {
        }

        private string GetServiceName(ITabDataManager dataManager)
        {
            if (dataManager is ConnectorInstanceDataManager)
            {
                return "Connector Service";
            }
            else if (dataManager is EntryInstanceDataManager)
            {
                return "Entry Documents Service";
            }
            else if (dataManager is ColdInstanceDataManager)
            {
                return "Cold Processor Service";
            }
            else if (dataManager is DFeInstanceDataManager)
            {
                return "DFe Service";
            }

            return "Service";
        }

        /// <summary>
        /// The toolbar is enabled only after dataManager has been set, so the button handlers can
        /// use it directly. Only CoreException is caught: add failures are shown as errors, while
        /// edit and remove failures are shown as warnings.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            try
            {
                dataManager.AddData();
            }
            catch (CoreException coreExp)
            {
                Utility.ShowMessageBox(coreExp.Message, MessageEnum.Error);
            }
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            try
            {
                dataManager.EditData();
            }
            catch (CoreException coreExp)
            {
                Utility.ShowMessageBox(coreExp.Message, MessageEnum.Warning);
            }
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            try
            {
                dataManager.RemoveData();
            }
            catch (CoreException coreExp)
            {
                Utility.ShowMessageBox(coreExp.Message, MessageEnum.Warning);
            }
        }

        #region Métodos para controle visual
        /// <summary>
        /// Atualiza os erros
        /// </summary>
        internal void ShowMessageError(string message)
        {
            // Panel 1 is the error panel. It stays visible with this text until ClearMessage hides
            // it.
            mainStatusBar.Panels[1].Visible = true;
            mainStatusBar.Panels[1].Text = message;
        }

        internal void ClearMessage()
        {
            // Hides the error, warning and information panels without clearing their text.
            mainStatusBar.Panels[1].Visible = false;
            mainStatusBar.Panels[2].Visible = false;
            mainStatusBar.Panels[3].Visible = false;
        }

        internal void ShowMessageInformation(string message)
        {
            mainStatusBar.Panels[3].Visible = true;
            mainStatusBar.Panels[3].Text = message;
        }

        internal void ShowMessageWarning(string message)
        {
            mainStatusBar.Panels[2].Visible = true;
            mainStatusBar.Panels[2].Text = message;
        }

        internal void SetVersion()
        {
            var versionPanel = GetVersionStatusPanel();
            if (versionPanel == null)
            {
                return;
            }

            // Example: version "2.2" with patch "3" shows "Versão 2.2 - Patch 3 " in the
            // right-aligned spring panel.
            versionPanel.Text = "Versão " + RegConfig.Instance.SystemVersion + " - Patch " + RegConfig.Instance.SystemPatchVersion + " ";
            versionPanel.Appearance.Cursor = Cursors.Hand;
            versionPanel.ToolTipText = "Clique para ver versões pendentes de atualização";
        }

        private UltraStatusPanel GetVersionStatusPanel()
        {
            // The version panel is the sixth panel, so fewer than six panels means there is none
            // to use.
            if (mainStatusBar == null || mainStatusBar.Panels.Count <= 5)
            {
                return null;
            }

            return mainStatusBar.Panels[5];
        }

        private void WireVersionPanelClick()
        {
            var versionPanel = GetVersionStatusPanel();
            if (versionPanel != null)
            {
                versionPanel.Appearance.Cursor = Cursors.Hand;
                versionPanel.ToolTipText = "Clique para ver versões pendentes de atualização";
            }

            // The click handler is attached even when the panel is missing, because the handler
            // checks again which panel was clicked.
            mainStatusBar.PanelClick += mainStatusBar_PanelClick;
        }

        private void mainStatusBar_PanelClick(object sender, PanelClickEventArgs e)
        {
            var versionPanel = GetVersionStatusPanel();
            // Clicks on any panel other than the version panel are ignored.
            if (versionPanel == null || e.Panel != versionPanel)
            {
                return;
            }

            ShowUpdatesOnDemand();
        }

        private void ShowUpdatesOnDemand()
        {
            // Runs on the UI thread, so the busy flag is set before the work is queued and a
            // second click returns at once.
            if (_updateDialogBusy || IsDisposed)
            {
                return;
            }

            _updateDialogBusy = true;
            UseWaitCursor = true;

            // The registry and update queries run on a thread pool thread. Results come back to
            // the UI thread through BeginInvoke, because the controls and dialogs must be touched
            // only there.
            System.Threading.ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    var service = new UpdateService();
                    var updates = service.GetAvailableUpdates();
                    var installedPatch = service.GetInstalledPatchVersion();

                    BeginInvoke(new Action(() =>
                    {
                        UseWaitCursor = false;
                        try
                        {
                            // The form may have been disposed while the query ran; the finally
                            // block still clears the busy flag.
                            if (IsDisposed)
                            {
                                return;
                            }

                            if (updates == null || updates.Count == 0)
                            {
                                Utility.ShowInformation("Não há versões pendentes para atualizar.");
                                return;
                            }

                            // The update dialog is modal, so the busy flag stays set until it is
                            // closed.
                            ShowUpdateDialog(updates, installedPatch);
                        }
                        finally
                        {
                            _updateDialogBusy = false;
                        }
                    }));
                }
                catch (Exception ex)
                {
                    if (_log != null)
                    {
                        _log.Debug("Falha ao consultar atualizacoes pelo rodape: " + ex.Message);
                    }

                    // The failure path must reset the cursor and the busy flag itself, because the
                    // finally block above runs only on success.
                    BeginInvoke(new Action(() =>
                    {
                        UseWaitCursor = false;
                        _updateDialogBusy = false;
                        if (!IsDisposed)
                        {
                            Utility.ShowError("Não foi possível consultar as atualizações: " + ex.Message);
                        }
                    }));
                }
            });
        }

        #endregion

        /// <summary>
        /// Unlike add, edit and remove, these handlers catch no CoreException, so exceptions from
        /// the manager are not turned into a message box here.
        /// </summary>
        private void duplicateButton_Click(object sender, EventArgs e)
        {
            dataManager.DuplicateData();
        }

        private void ConvertButton_Click(object sender, EventArgs e)
        {
            dataManager.ConvertCTe();
        }

        private void updateFormsButton_Click(object sender, EventArgs e)
        {
            dataManager.UpdateFormsData();
        }


        /// <summary>
        /// Repeats the login until it succeeds, the user cancels, or the user declines a retry
        /// after a database or business error. Declining disposes the form; choosing to retry also
        /// puts the error in the status bar.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            var showMain = true;

            while (showMain)
            {
                showMain = false;
                try
                {
                    // The dialog calls CheckUserPassword to validate the credentials, and that
                    // method sets isThis when login succeeds.
                    var authenticationDialog = new AutenticationDialog { CheckUserDelegate = CheckUserPassword };

                    if (authenticationDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        // A cancelled login closes the form while isThis is still false, so
                        // FormClosing asks nothing and FormClosed ends the process.
                        Close();
                    }
                }
                catch (DataBaseConnectionCoreException exp)
                {
                    var ret = MessageBox.Show("Tentar Novamente?",
                                                exp.Message,
                                                MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Warning,
                                                MessageBoxDefaultButton.Button2);

                    if (ret.ToString().ToUpper() == "YES")
                    {
                        showMain = true;
                        ShowMessageError(exp.Message);
                    }
                    else
                    {
                        Dispose();
                    }
                }
                catch (DataBaseException exp)
                {
                    var ret = MessageBox.Show("Tentar Novamente?",
                                                exp.Message,
                                                MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Warning,
                                                MessageBoxDefaultButton.Button2);

                    if (ret.ToString().ToUpper() == "YES")
                    {
                        showMain = true;
                        ShowMessageError(exp.Message);
                    }
                    else
                    {
                        Dispose();
                    }
                }
                catch (BusinessException exp)
                {
                    var ret = MessageBox.Show("Tentar Novamente?",
                                                exp.Message,
                                                MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Warning,
                                                MessageBoxDefaultButton.Button2);

                    if (ret.ToString().ToUpper() == "YES")
                    {
                        showMain = true;
                        ShowMessageError(exp.Message);
                    }
                    else
                    {
                        Dispose();
                    }
                }

                if (showMain)
                {
                    continue;
                }

                // This point is reached only after a login attempt that did not ask for a retry;
                // it continues only if the login succeeded and the form still exists.
                if (!isThis || IsDisposed)
                {
                    return;
                }

                // The QR code columns are checked before the output connections, once per
                // successful login.
                CheckQrCodeColumns();
                CheckOutputSVRS();
            }

            // After login the warnings item of the settings group (Groups[2]) is opened as the
            // first page.
            mainExplorer_ItemClick(null, new ItemEventArgs(mainExplorer.Groups[2].Items["warnings"]));

            if (isThis && !IsDisposed)
            {
                // BeginInvoke defers the update check until Shown has returned and the first page
                // has been drawn.
                BeginInvoke(new MethodInvoker(CheckForUpdates));
            }
        }

        /// <summary>
        /// Runs on a thread pool thread and does nothing unless automatic updates are enabled. Only
        /// packages for which IsPackageSigned returns true are offered; if none remain, no dialog
        /// appears. Any failure is logged at debug level and is never shown to the user.
        /// </summary>
        private void CheckForUpdates()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    var service = new UpdateService();
                    if (!service.IsAutomaticUpdateEnabled())
                    {
                        return;
                    }
                    var updates = service.GetAvailableUpdates();
                    if (updates == null || updates.Count == 0)
                    {
                        return;
                    }
                    updates = updates.Where(item => service.IsPackageSigned(item)).ToList();
                    if (updates.Count == 0)
                    {
                        return;
                    }
                    var installedPatch = service.GetInstalledPatchVersion();
                    BeginInvoke(new Action(() => ShowUpdateDialog(updates, installedPatch)));
                }
                catch (Exception exp)
                {
                    if (_log != null)
                    {
                        _log.Debug("Falha ao verificar atualizacoes: " + exp.Message);
                    }
                }
            });
        }

        /// <summary>
        /// Confirming with OK sets _closingForUpdate first, so the following Close skips the exit
        /// prompt, and FormClosed then ends the process.
        /// </summary>
        private void ShowUpdateDialog(System.Collections.Generic.IList<UpdateInfo> updates, string installedPatch)
        {
            if (IsDisposed)
            {
                return;
            }
            using (var dialog = new UpdateAvailableDialog(updates, installedPatch))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _closingForUpdate = true;
                    Close();
                }
            }
        }

        private void CheckOutputSVRS()
        {
            // Checks two output connections, identified by the values passed to ExistOutput, and
            // creates each one that is missing. Any exception puts a single message in the error
            // panel, and startup continues.
            var outputConnectionService = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
            try
            {
                if(!outputConnectionService.ExistOutput("92", "1"))
                {
                    ShowMessageError("1");
                    outputConnectionService.CreateOutputNFe("1");
                    ShowMessageError("2");
                }

                if (!outputConnectionService.ExistOutput("92", "2"))
                {   
                    ShowMessageError("3");
                    outputConnectionService.CreateOutputNFe("2");
                    ShowMessageError("4");
                }
            }
            catch
            {
                ShowMessageError("Erro ao criar novas saida para os eventos no SVRS, criação deverá ser manualmente via settings");
            }
        }
        private void CheckQrCodeColumns()
        {
            // The CTe and MDFe tables are handled separately. When a QR code column is missing, it
            // is created first and then filled by the matching Update call.
            var outputConnectionService = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
            try
            {
                if (!outputConnectionService.ExistColumn("TBCTECONNECTION", "CTEQRCODE"))
                {
                    outputConnectionService.CreateQrCodeColumnsCTe();
                    outputConnectionService.UpdateQrcodeColumnsCTe();
                }

                if (!outputConnectionService.ExistColumn("TBMDFECONNECTION", "MDFEQRCODE"))
                {
                    outputConnectionService.CreateQrCodeColumnsMDFe();
                    outputConnectionService.UpdateQrcodeColumnsMDFe();
                }
            }
            catch
            {
                // Show, not ShowDialog, is used, so the error dialog does not block the rest of
                // startup.
                QrCodeOutputCreateErrorDialog emailPasswordSetupDialog = new QrCodeOutputCreateErrorDialog();
                emailPasswordSetupDialog.Show();
            }
        }

        /// <summary>
        /// The login callback. A positive authenticationId selects directory login against the
        /// configured domain, where the database lookup is by name only. Zero or a negative value
        /// checks the name and password against the user table.
        /// </summary>
        private bool CheckUserPassword(string name, string pwd, long authenticationId)
        {
            var userService = (IUserService)ConnectorMain.Instance.Factory.GetService(ServiceConst.User);
            var authenticationService = (IAuthenticationService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Authentication);

            try
            {
                var proced = false;

                if (authenticationId > 0)
                {
                    loadingBarDialog = new LoadingBarDialog();
                    loadingBarDialog.StartLoading();
                    var authenticationVO = authenticationService.FindAuthenticationById(authenticationId);

                    // On failure the loading bar is closed before returning false, so the dialog
                    // can ask again.
                    if (!ActiveDirectoryHelper.ValidateAD(name, pwd, authenticationVO.AdDomain))
                    {
                        ShowMessageError("Usuário não foi encontrado ou não possui permissões configuradas no Active Directory para acessar a aplicação");
                        loadingBarDialog.CloseLoading();

                        return false;
                    }

                    loadingBarDialog.CloseLoading();
                    proced = true;
                }

                EndUserVO endUserVO = null;
                if (authenticationId > 0)
                {
                    endUserVO = (EndUserVO)userService.FindByName(name);
                }
                else
                {
                    endUserVO = userService.CheckUserPassword(name, pwd);
                }

                ClearMessage();

                // A directory user with no matching database record gets an in-memory user that
                // holds only the name. This branch skips ValidateUser.
                if (proced && endUserVO == null)
                {
                    var newUser = new EndUserVO
                    {
                        Name = name
                    };

                    ConnectorMain.Instance.User = newUser;
                }
                else
                {
                    // A null user or a user who is neither master nor admin throws
                    // BusinessException, which the catch below turns into an error message and a
                    // false result.
                    ValidateUser(endUserVO);
                    ConnectorMain.Instance.User = endUserVO;

                    // When a password change is required, the new password is saved only if the
                    // dialog returns OK; any other result requests Close.
                    if (endUserVO.ChangePwd)
                    {
                        var pwdDialog = new ChangePwdDialog(endUserVO.Password, endUserVO.Name);
                        var ret = pwdDialog.ShowDialog(this);

                        if (ret == DialogResult.OK)
                        {
                            endUserVO.Password = pwdDialog.UserPwd;
                            userService.UpdateUserPwd(endUserVO);
                        }
                        else
                        {
                            Close();
                        }
                    }
                }

                isThis = true;

                // Settings and proxy configuration are loaded again now that a user is logged in.
                var generalSettings = GeneralSettings.Instance;
                generalSettings.Load();

                ProxyManager.LoadProxySettings();

                return true;
            }
            catch (DataBaseConnectionCoreException exp)
            {
                ShowMessageError(exp.Message);

                return false;
            }
            catch (DataBaseException exp)
            {
                ShowMessageError(exp.Message);

                return false;
            }
            catch (BusinessException exp)
            {
                ShowMessageError(exp.Message);

                return false;
            }
        }

        private void ValidateUser(EndUserVO user)
        {
            if (user == null)
            {
                throw new BusinessException("Usuário ou senha inválido");
            }

            if (!user.IsMaster && !user.IsAdmin)
            {
                throw new BusinessException("Usuário não é administrador");
            }
        }

        /// <summary>
        /// The confirmation is asked only after a successful login and not during an update close.
        /// Only an explicit No cancels the close.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (isThis)
            {
                if (_closingForUpdate)
                {
                    return;
                }

                var res = MessageBox.Show("O programa será finalizado deseja continuar?",
                                            "Connector Settings",
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question);

                if (res == System.Windows.Forms.DialogResult.Yes)
                {
                }
                else if (res == System.Windows.Forms.DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        private void syncInstancesButton_Click(object sender, EventArgs e)
        {
            dataManager.SyncConnnectorInstances();
        }

        public void EnableMainExplorer(Boolean enable)
        {
            mainExplorer.Enabled = enable;
        }

        private void toolStripLabel1_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://vendor.example/");
        }

        /// <summary>
        /// Environment.Exit ends the process itself, including thread pool work and any non-modal
        /// windows still open, not only this form.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // força o encerramento do Settings (*_*)
            try
            {
                Environment.Exit(Environment.ExitCode);
            }
            catch
            {
                //ignora a exceção
                _log.Debug("Falha ao forçar o encerramento do Settings");
            }
        }

        private void btnCreateEmissionPoint_Click(object sender, EventArgs e)
        {
            dataManager.CreateEmissionPoint();
        }
    }
}
