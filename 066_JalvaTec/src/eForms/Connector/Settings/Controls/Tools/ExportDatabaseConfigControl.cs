/*
 * Collects a destination database and export options, then runs a configuration export on a worker
 * thread while reporting progress. Every edit to the inputs goes through DoOperation, which copies
 * all fields into the shared _configVO and enables the export and test buttons only when the
 * settings pass validation. btnExport_Click tests the connection, locks the screen and starts
 * ProcessExport. ProcessExport refuses to run while any service in _servicesNames is not stopped,
 * asks for confirmation, and hands _configVO plus this control, as progress observer, to the
 * export service. btnStopServices_Click stops that same set of services and waits for their
 * processes to exit.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinTabControl;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.New.Core.Business.Model;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.ConnectorInstance;
using JalvaTec.eForms.Services.Business.EntryInstance;
using JalvaTec.eForms.Services.Business.ExportDatabaseConfig;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.ServiceProcess;
using JalvaTec.Connector.Settings.Main;
using System.Threading;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Util;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    public partial class ExportDatabaseConfigControl : UserControl, IProgressBarObserver
    {
        /// <summary>
        /// Single settings object rebuilt by DoOperation on every change and read by the test,
        /// export and progress code.
        /// </summary>
        private ExportDatabaseConfigVO _configVO;
        private IExportDatabaseConfigService _service = null;
        private IConfigService _configService = null;
        /// <summary>
        /// Number of IncrementProgressBarValue calls in the current export, reset to 0 before each
        /// run.
        /// </summary>
        private int _actualValue;
        /// <summary>
        /// Denominator for the progress percentage, read from the service before the export starts.
        /// </summary>
        private int _totalRegisters;
        /// <summary>
        /// Last percentage sent to the progress bar, so repeated values cause no Invoke.
        /// </summary>
        private int _lastValue;
        /// <summary>
        /// Maps a Windows service name (the key, passed to ServiceController) to the process name
        /// (the value, passed to Process.GetProcessesByName) used to tell when that service has
        /// fully exited.
        /// </summary>
        private IDictionary<string, string> _servicesNames = new Dictionary<string, string>();

        public ExportDatabaseConfigControl()
        {
            InitializeComponent();
            _service = (IExportDatabaseConfigService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ExportDatabaseConfig);
            _configService = (IConfigService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Config);
            _configVO = new ExportDatabaseConfigVO();
            _configVO.DestDBConnection = new ConfigDatabaseConnectionVO();
            // Only DestProvider is set later from the combo box; Provider stays as read here.
            _configVO.DestDBConnection.Provider = RegConfig.Instance.Provider;

            _servicesNames["JalvaTeceFormsB2BService"] = "JalvaTec.eForms.B2BService";
            _servicesNames["JalvaTeceFormsDPECService"] = "JalvaTec.eForms.DPECService";
            _servicesNames["JalvaTeceFormsConnectorServices"] = "JalvaTec.eForms.Connector.Services";

            // Adds only registered instances. The default service name maps to the base process
            // name, and any other gets ".ControlId" appended, so a ControlId of 2 gives
            // "JalvaTec.eForms.ConnectorService.2".
            var connectorServices = ((IConnectorInstanceService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ConnectorInstance)).FindAllConnectorInstances();
            foreach (ConnectorInstanceVO connectorService in connectorServices)
            {
                if (connectorService.Registered)
                {
                    string serviceName = "JalvaTec.eForms.ConnectorService";
                    if (connectorService.ServiceName != "JalvaTeceFormsConnectorService")
                    {
                        serviceName = serviceName + "." + connectorService.ControlId;
                    }
                    _servicesNames[connectorService.ServiceName] = serviceName;
                }
            }

            // Same naming rule as the connector instances, using the EntryDocumentsService base
            // name.
            var entryServices = ((IEntryInstanceService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EntryInstance)).FindAllEntryInstances();
            foreach (EntryInstanceVO entryService in entryServices)
            {
                if (entryService.Registered)
                {
                    string serviceName = "JalvaTec.eForms.EntryDocumentsService";
                    if (entryService.ServiceName != "JalvaTeceFormsEntryDocumentsService")
                    {
                        serviceName = serviceName + "." + entryService.ControlId;
                    }
                    _servicesNames[entryService.ServiceName] = serviceName;
                }
            }

            lbInfo.Text = "- Ferramenta que copia os dados inseridos na base de processamento do Connector e os insere em outra base" +
                "\n- A base de destino deve ter estrutura idêntica à base do Connector";

            // Runs validation once on the empty inputs so the buttons start in a state that
            // matches them.
            DoOperation();
        }

        private void ValueChangedControl(object sender, EventArgs e)
        {
            // Shared handler for every input and checkbox in the designer, so any edit revalidates
            // the whole form.
            DoOperation();
        }

        /// <summary>
        /// Rebuilds _configVO from all the inputs, then enables or disables the export and test
        /// buttons according to the validation result.
        /// </summary>
        private void DoOperation()
        {
            //Server can be null if destination database is Oracle
            txtServer.Enabled = cbProvider.Text != "Oracle";
            if (cbProvider.Text == "Oracle")
            {
                txtServer.Text = "";
            }
            _configVO.DestDBConnection.Server = txtServer.Text;
            _configVO.DestDBConnection.Database = txtDatabase.Text;
            _configVO.DestDBConnection.User = txtUser.Text;
            _configVO.DestDBConnection.Password = txtPassword.Text;
            _configVO.DestDBConnection.ExtraInfo = txtExtraInfo.Text;
            // Any text other than "SQLServer" maps to Oracle, including the empty text shown
            // before a provider is picked.
            _configVO.DestDBConnection.DestProvider = cbProvider.Text == "SQLServer" ? DBProviders.SQLServer : DBProviders.Oracle;
            _configVO.OldLiteral = txtOldLiteral.Text;
            _configVO.NewLiteral = txtNewLiteral.Text;
            _configVO.ReplaceJobName = cbJobName.Checked;
            _configVO.ReplaceJobKey = cbJobKey.Checked;
            _configVO.ReplaceColdOutput = cbColdOutput.Checked;
            _configVO.ReplaceColdTable = cbColdTable.Checked;
            _configVO.ReplaceColdMetadata = cbColdMetadata.Checked;
            _configVO.ConvertJob = cbConvertJob.Checked;
            _configVO.UncompiledCold = cbUncompiledCold.Checked;
            _configVO.UncompiledInstance = cbUncompiledInstance.Checked;
            // Type is always OnlyConfig from this screen.
            _configVO.Type = ExportType.OnlyConfig;
            try
            {
                // Validation reports a problem by throwing BusinessException. The connection
                // string is built only after the check passes.
                _configService.CheckDestDatabaseConnectionSettings(_configVO.DestDBConnection);
                _configVO.DestDBConnection.MountDestConnectionString();
                ConnectorMain.Instance.ShowMessage("A exportação já pode ser processada", MessageEnum.Information);
                btnExport.Enabled = true;
                btnTestDatabaseConnection.Enabled = true;
            }
            catch (BusinessException ex)
            {
                // Only BusinessException is handled here; any other exception propagates to the
                // caller of DoOperation.
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                btnExport.Enabled = false;
                btnTestDatabaseConnection.Enabled = false;
            }
        }

        /// <summary>
        /// Uses the _configVO built by the last DoOperation call, so it tests exactly what an
        /// export would use.
        /// </summary>
        private void btnTestDatabaseConnection_Click(object sender, EventArgs e)
        {
            try
            {
                _configService.TestDestDatabaseConnection(_configVO.DestDBConnection);
                MessageBox.Show("Conexão efetuada com sucesso", "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Gets a fresh service instance for each export.
            _service = (IExportDatabaseConfigService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ExportDatabaseConfig);
            try
            {
                // The connection is tested before any control is locked, so a failure leaves the
                // screen usable and starts no thread.
                _configService.TestDestDatabaseConnection(_configVO.DestDBConnection);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            _actualValue = 0;
            _lastValue = 0;
            prgBar.Value = 0;
            btnExport.Enabled = false;
            groupDestDB.Enabled = false;
            groupOptions.Enabled = false;
            SetMainExplorerEnable(false);
            // Background thread so a running export does not keep the process alive after the
            // window closes. ProcessExport re-enables the controls when it finishes.
            var thread = new Thread(ProcessExport);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Runs on the worker thread, so every progress bar and main form change goes through
        /// Invoke.
        /// </summary>
        private void ProcessExport()
        {
            try
            {
                // Export runs only when every mapped service reports Stopped. Otherwise the
                // display names are listed in a warning.
                List<String> listServicesRunning = VerifyServicesRunning();
                if (listServicesRunning.Count == 0)
                {
                    _service.RemoveTableToExport(_configVO);
                    // Must be set before ExportConfig, because IncrementProgressBarValue divides
                    // by it on each callback.
                    _totalRegisters = _service.GetTotalRegistersToExport(_configVO);
                    if (MessageBox.Show("Todos os registros da base de destino serão apagados, deseja continuar?", "Atenção", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        // Passes this control as the IProgressBarObserver, so the service drives
                        // IncrementProgressBarValue during the copy.
                        _service.ExportConfig(_configVO, this);
                        // Forces 100 at the end, since IncrementProgressBarValue caps its own
                        // values at 99.
                        prgBar.Invoke(new DelSetProgressBarValue(SetProgressBarValue), new object[] { 100 });
                        ConnectorMain.Instance.MainForm.Invoke(new DelMainFormRefresh(RefreshMainForm));
                        ConnectorMain.Instance.MainForm.Invoke(new DelMainExplorerEnable(SetMainExplorerEnable), new object[] { true });
                        Utility.ShowInformation("Exportação de dados finalizada.");
                    }
                }
                else
                {
                    string stringMessage = "Não é possível executar a ferramenta, pois o(s) seguinte(s) serviço(s) está(ão) em execução:";
                    foreach (string stringService in listServicesRunning)
                    {
                        stringMessage += "\n" + stringService;
                    }
                    stringMessage += "\n\nPare o(s) serviço(s) e tente novamente.";
                    Utility.ShowMessageBox(stringMessage, MessageEnum.Warning);
                }
            }
            catch (Exception ex)
            {
                Utility.ShowError("Erro no processamento: " + ex.Message);
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Connector Settings");
            }
            // Reached on every path, including a declined confirmation, the running-services
            // warning and an error. It resets the bar to 0 and unlocks this control and the main
            // explorer.
            prgBar.Invoke(new DelSetProgressBarValue(SetProgressBarValue), new object[] { 0 });
            btnExport.Invoke(new DelSetComponentsEnable(SetComponentsEnable), new object[] { true });
            ConnectorMain.Instance.MainForm.Invoke(new DelMainFormRefresh(RefreshMainForm));
            ConnectorMain.Instance.MainForm.Invoke(new DelMainExplorerEnable(SetMainExplorerEnable), new object[] { true });
        }

        /// <summary>
        /// Called by the export service from the worker thread once per exported record.
        /// </summary>
        public void IncrementProgressBarValue()
        {
            _actualValue++;
            // With 200 records, the third call gives 3 / 200 * 100 = 1.5, truncated to 1. If
            // _lastValue is already 1, no Invoke happens.
            int value = (int)(((double)_actualValue / (double)_totalRegisters) * 100);
            //_totalRegisters pode ser 0 caso em uma determinada tabela não existam registros para exportar, mas seja calculado o
            //numero de registros para outra tabela, para evitar exception, utilizamos a atribuição do value = 99 caso esse cenário seja identificado
            if (value>=100 || value < 0)
            {
                value = 99;
            }
            // Only percentage changes reach the UI thread, so at most about 100 Invoke calls are
            // made however many records there are.
            if (value != _lastValue)
            {
                _lastValue = value;
                prgBar.Invoke(new DelSetProgressBarValue(SetProgressBarValue), new object[] { value });
                ConnectorMain.Instance.MainForm.Invoke(new DelMainFormRefresh(RefreshMainForm));
            }
        }

        /// <summary>
        /// Delegate types used with Control.Invoke to run these setters on the UI thread from the
        /// export thread.
        /// </summary>
        private delegate void DelSetProgressBarValue(int value);

        private void SetProgressBarValue(int value)
        {
            prgBar.Value = value;
        }

        private delegate void DelMainFormRefresh();

        private void RefreshMainForm()
        {
            ConnectorMain.Instance.MainForm.Refresh();
        }

        private delegate void DelSetComponentsEnable(bool enable);

        /// <summary>
        /// Also called directly on the UI thread by the export button with false, and from the
        /// worker through Invoke with true.
        /// </summary>
        private void SetComponentsEnable(bool enable)
        {
            btnExport.Enabled = enable;
            groupDestDB.Enabled = enable;
            groupOptions.Enabled = enable;
        }

        private delegate void DelMainExplorerEnable(bool enable);

        /// <summary>
        /// Locks or unlocks the main form's explorer so the user cannot leave this screen while an
        /// export is running.
        /// </summary>
        private void SetMainExplorerEnable(bool enable)
        {
            ConnectorMain.Instance.MainForm.EnableMainExplorer(enable);
        }

        /// <summary>
        /// Returns the display names of every mapped service whose status is anything other than
        /// Stopped, including StopPending and Running.
        /// </summary>
        private List<String> VerifyServicesRunning()
        {
            List<String> listServicesRunning = new List<string>();
            ServiceController serviceController = null;
            foreach (var serviceName in _servicesNames.Keys)
            {
                try
                {
                    // A new controller for each name reads that service's current status.
                    serviceController = new ServiceController(serviceName);
                    if (serviceController.Status != ServiceControllerStatus.Stopped)
                    {
                        listServicesRunning.Add(serviceController.DisplayName);
                    }
                }
                catch (Exception exception)
                {
                    // A service that is not installed raises InvalidOperationException with an
                    // English or Portuguese message and is simply skipped. Any other failure is
                    // logged to the event viewer and rethrown, which ends ProcessExport through
                    // its catch block.
                    if (!(exception is InvalidOperationException) ||
                       (!exception.Message.Contains("was not found on computer") && !exception.Message.Contains("não foi encontrado no computador")))
                    {
                        uUtil.WriteExceptionOnEventViewer(exception, "JalvaTec Connector Settings");
                        throw exception;
                    }
                }
            }
            return listServicesRunning;
        }

        /// <summary>
        /// For each mapped service in turn, requests a stop once and then polls every second until
        /// the service reports Stopped and no process with the mapped name remains.
        /// </summary>
        private void btnStopServices_Click(object sender, EventArgs e)
        {
            foreach (var serviceName in _servicesNames.Keys)
            {
                while (true)
                {
                    // Created inside the loop so each poll reads a freshly queried status rather
                    // than a cached one.
                    var serviceController = new ServiceController(serviceName);
                    try
                    {
                        // Skips Stop when a stop is already pending, so the request is not
                        // repeated while the loop waits.
                        if (serviceController.Status != ServiceControllerStatus.Stopped &&
                            serviceController.Status != ServiceControllerStatus.StopPending)
                        {
                            serviceController.Stop();
                        }
                        // Both checks are needed because the service can report Stopped while its
                        // process is still running.
                        if (serviceController.Status == ServiceControllerStatus.Stopped &&
                            Process.GetProcessesByName(_servicesNames[serviceName]).Length == 0)
                        {
                            break;
                        }
                        Thread.Sleep(1000);
                    }
                    catch (Exception exception)
                    {
                        // A missing service ends the wait for that name. Other exceptions are
                        // logged and shown, and the operation ends.
                        if (exception is InvalidOperationException &&
                            (exception.Message.Contains("was not found on computer") || exception.Message.Contains("não foi encontrado no computador")))
                        {
                            break;
                        }
                        // Any other error aborts the remaining services, so the success message is
                        // not shown.
                        uUtil.WriteExceptionOnEventViewer(exception, "JalvaTec Connector Settings");
                        Utility.ShowError("Erro no processamento: " + exception.Message);
                        return;
                    }
                }
            }
            // Reached only after every mapped service is stopped or found missing.
            Utility.ShowInformation("Os serviços foram parados com sucesso");
        }
    }
}
