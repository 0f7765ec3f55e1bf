/*
 * Event handlers for the general settings screen, split across six areas: contingency series
 * maintenance, stopping and starting the connector's Windows services, publishing forms and job
 * configurations to the datacenter database, certificate export and e-mail templates, COLD
 * file-generator tables, and the list of error messages used for e-mail alerts. Editing or
 * removing a series first checks that every connector service is stopped. Both publish actions
 * test the datacenter connection on the UI thread, then run on a background thread. That thread
 * reports through the shared fields _actualValue, _lastValue and _totalRegisters and marshals
 * every control update back with Invoke. Changes to the certificate and error-message settings are
 * written to the shared _certificatesConfig and _lstErrorMessages, and each handler then calls
 * DoOperation.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Connector.Settings.Controls.General;
using JalvaTec.eForms.DataServices.XmlData.Parameters;
using JalvaTec.eForms.Mapper;
using JalvaTec.eForms.Services.Business.ContingencySeries;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.eForms.Services.Business.EventReasons;
using JalvaTec.eForms.Services.JobServices;
using JalvaTec.eForms.Services.NotBusiness.EntryDirectory;
using JalvaTec.eForms.Services.NotBusiness.ExitDirectory;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class GeneralSettingsControl : UserControl, IProgressBarObserver
    {

        #region Event Handlers

        #region Series de contingencia
        /// <summary>
        /// Opens the series dialog on a fresh ContingencySerieVO so the dialog has an object to
        /// fill in. Only when the user confirms is the series saved through the service; the grid
        /// is then reloaded so it shows the stored row.
        /// </summary>
        private void btnAddSerie_Click(object sender, EventArgs e)
        {
            ContingencySerieDialog dialog = new ContingencySerieDialog();
            dialog.ContingencySerie = new ContingencySerieVO();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                _contingencySeriesService.AddContingencySerie(dialog.ContingencySerie);
                LoadContingencySeries();
            }
        }

        /// <summary>
        /// Reads the ID cell of the first selected grid row and fetches that series again from the
        /// service, so callers get the stored state rather than the grid's copy. Returns null when
        /// no row is selected. With several rows selected, only the first one counts.
        /// </summary>
        public ContingencySerieVO GetSelectedContingencySerie()
        {
            ArrayList lstRows = Util.Utility.RowsSelecteds(gridContingencySeries);
            if (lstRows == null || lstRows.Count == 0)
                return null;

            // The cell value is converted to Int32 and then widened to long; an ID outside the int
            // range makes Convert.ToInt32 throw OverflowException.
            long id = Convert.ToInt32(((UltraGridRow)lstRows[0]).Cells["ID"].Value);
            return _contingencySeriesService.FindContingencySerieById(id);
        }

        /// <summary>
        /// Unlike GetSelectedContingencySerie, this searches the in-memory _reasons list instead of
        /// calling a service. List.Find returns null when no reason has the selected ID.
        /// </summary>
        public EventReasonsVO GetSelectedEventReason()
        {
            ArrayList lstRows = Util.Utility.RowsSelecteds(gridEventReasons);
            if (lstRows == null || lstRows.Count == 0)
                return null;

            UltraGridRow row = (UltraGridRow)lstRows[0];
            long id = Convert.ToInt32(row.Cells["ID"].Value);

            return _reasons.Find(delegate (EventReasonsVO x) { return x.Id == id; });
        }

        /// <summary>
        /// Editing is allowed only for an active series whose CurrentNumber is still at most 1 (a
        /// higher number is treated as "in use"). All connector services must also be stopped. The
        /// checks run in that order, so the service check is skipped when an earlier rule already
        /// rejects the edit.
        /// </summary>
        private void btnEditSerie_Click(object sender, EventArgs e)
        {
            ContingencySerieVO contingencySerieVO = GetSelectedContingencySerie();
            if (contingencySerieVO != null)
            {
                if (!contingencySerieVO.Active)
                {
                    Util.Utility.ShowError("Não é possível editar uma série de contingência desativada");
                    return;
                }
                else if (contingencySerieVO.CurrentNumber > 1)
                {
                    Util.Utility.ShowError("Não é possível editar uma série de contingência que está sendo utilizada");
                    return;
                }
                else
                {
                    List<string> servicesRunning = VerifyServicesRunning();
                    if (servicesRunning.Count == 0)
                    {
                        ContingencySerieDialog dialog = new ContingencySerieDialog();
                        // The dialog receives the same VO instance that was fetched, so its
                        // changes are made on that object before UpdateContingencySerie stores it.
                        dialog.ContingencySerie = contingencySerieVO;

                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            _contingencySeriesService.UpdateContingencySerie(dialog.ContingencySerie);
                            LoadContingencySeries();
                        }

                    }
                    else
                    {
                        // Builds one warning that lists the display name of each running service
                        // on its own line, followed by the instruction to stop them.
                        string message = "Não é possível editar a série, pois o(s) seguinte(s) serviço(s) está(ão) em execução:";
                        foreach (string displayName in servicesRunning)
                        {
                            message += "\n" + displayName;
                        }
                        message += "\n\nPare o(s) serviço(s) e tente novamente.";
                        Util.Utility.ShowMessageBox(message, Main.MessageEnum.Warning);
                        return;
                    }
                }

            }
            else
            {
                Util.Utility.ShowError("Nenhum item selecionado. Selecionar um item antes de solicitar a edição");
            }
        }

        /// <summary>
        /// Returns the display names of the connector services whose status is anything other than
        /// Stopped. StartPending, StopPending and Paused therefore also count as running. An empty
        /// list means editing or removal may go ahead.
        /// </summary>
        private List<string> VerifyServicesRunning()
        {
            List<string> servicesRunning = new List<string>();
            foreach (string serviceName in _connectorServices)
            {
                try
                {

                    // A new ServiceController per name; reading Status on a service that is not
                    // installed throws InvalidOperationException, which the catch below sorts out.
                    ServiceController scValidate = new ServiceController(serviceName);
                    if (scValidate.Status != ServiceControllerStatus.Stopped)
                    {
                        servicesRunning.Add(scValidate.DisplayName);
                    }
                }
                catch (Exception ex)
                {
                    // The && binds tighter than ||, so an exception is ignored only when it is an
                    // InvalidOperationException whose message carries the English or Portuguese
                    // "not found" text. Every other exception is logged to the event viewer and
                    // rethrown to the click handler.
                    if (!(ex is InvalidOperationException) || !ex.Message.Contains("was not found on computer") && !ex.Message.Contains("não foi encontrado no computador"))
                    {
                        uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Connector Settings");
                        throw ex;
                    }
                    else
                    {
                        //Ignora esse erro, pois existem configurações em que o serviço não foi instalado, sendo assim não irá existir no computador.
                    }
                }
            }
            return servicesRunning;
        }

        /// <summary>
        /// Applies the same three guards as editing (active, CurrentNumber at most 1, services
        /// stopped), then asks for confirmation before removing the series by its ID.
        /// </summary>
        private void btnRemoveSerie_Click(object sender, EventArgs e)
        {
            ContingencySerieVO contingencySerieVO = GetSelectedContingencySerie();
            if (contingencySerieVO != null)
            {

                if (!contingencySerieVO.Active)
                {
                    Util.Utility.ShowError("Não é possível excluir uma série de contingência desativada");
                    return;
                }
                else if (contingencySerieVO.CurrentNumber > 1)
                {
                    Util.Utility.ShowError("Não é possível excluir uma série de contingência que está sendo utilizada");
                    return;
                }
                else
                {
                    List<string> servicesRunning = VerifyServicesRunning();
                    if (servicesRunning.Count == 0)
                    {
                        if (Util.Utility.ShowQuestion("Deseja remover a série de contingência ID: " + contingencySerieVO.Id.ToString() + "?") == DialogResult.Yes)
                        {
                            try
                            {
                                // A BusinessException from the service is shown to the user.
                                // LoadContingencySeries is then not reached, so the grid keeps its
                                // current rows.
                                _contingencySeriesService.RemoveContingencySerie(contingencySerieVO.Id);
                                LoadContingencySeries();
                            }
                            catch (BusinessException ex)
                            {
                                Util.Utility.ShowError(ex.Message);
                            }
                        }
                    }
                    else
                    {
                        string message = "Não é possível excluir a série, pois o(s) seguinte(s) serviço(s) está(ão) em execução:";
                        foreach (string displayName in servicesRunning)
                        {
                            message += "\n" + displayName;
                        }
                        message += "\n\nPare o(s) serviço(s) e tente novamente.";
                        Util.Utility.ShowMessageBox(message, Main.MessageEnum.Warning);
                        return;
                    }
                }
            }
            else
            {
                Util.Utility.ShowError("Nenhum item selecionado. Selecionar um item antes de solicitar a exclusão");
            }
        }

        /// <summary>
        /// Double-clicking a row behaves like the Edit button. Passing null arguments works because
        /// btnEditSerie_Click reads neither sender nor e.
        /// </summary>
        private void gridContingencySeries_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btnEditSerie_Click(null, null);
        }
        #endregion

        #region Servico do connector
        /// <summary>
        /// Stops each connector service in list order. For each one it polls up to 11 times with a
        /// one-second pause between tries, about ten seconds in total. Exceptions are counted the
        /// same way as a service that has not stopped yet.
        /// </summary>
        private void btnStopService_Click(object sender, EventArgs e)
        {
            foreach (string serviceName in _connectorServices)
            {
                int count = 0;
                while (true)
                {
                    // A new controller on each pass means the first Status read of the pass
                    // queries the service again instead of reusing an earlier reading.
                    ServiceController sc = new ServiceController(serviceName);
                    try
                    {
                        if (sc.Status != ServiceControllerStatus.Stopped)
                        {
                            sc.Stop();
                        }
                        if (sc.Status != ServiceControllerStatus.Stopped)
                        {
                            // count starts at 0 and grows by one after each one-second sleep, so
                            // the give-up message appears on the eleventh check. The loop then
                            // moves on to the next service.
                            if (count == 10)
                            {
                                Util.Utility.ShowInformation("Não foi possível parar o serviço " + serviceName + ". Excedido o limite de 10 tentativas.");
                                break;
                            }
                            else
                            {
                                System.Threading.Thread.Sleep(1000);
                                count++;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (count == 10)
                        {
                            Util.Utility.ShowInformation("Não foi possível parar o serviço " + serviceName + ". Excedido o limite de 10 tentativas. Exceção: " + ex.Message);
                            break;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(1000);
                            count++;
                        }
                    }
                }
            }

            // This closing message is shown after the loop ends, whether or not every service
            // reached Stopped.
            Util.Utility.ShowInformation("Os serviços do Connector foram parados.");
        }

        /// <summary>
        /// Starts each connector service with the same 10-retry, one-second pacing used for
        /// stopping. Once the main connector service is running, it also starts the ERP print
        /// service when that service is installed on the machine.
        /// </summary>
        private void btnStartService_Click(object sender, EventArgs e)
        {
            bool ERPprintServiceExists = false;

            ServiceController[] scServices;
            // Scans all installed services once, up front, so the print-service start below is
            // tried only where that service exists. This avoids the not-found exception a direct
            // ServiceController on it would raise.
            scServices = ServiceController.GetServices();
            foreach (ServiceController scTemp in scServices)
            {
                if (scTemp.ServiceName == "JalvaTeceFormsERPPrintService")
                {
                    ERPprintServiceExists = true;
                }
            }

            foreach (string serviceName in _connectorServices)
            {
                int count = 0;
                while (true)
                {
                    ServiceController sc = new ServiceController(serviceName);
                    try
                    {
                        // While the service is not Running, Start is called and the loop sleeps
                        // before checking again. Only a pass that sees Running reaches the else
                        // branch and leaves the loop.
                        if (sc.Status != ServiceControllerStatus.Running)
                        {
                            sc.Start();
                            if (count == 10)
                            {
                                Util.Utility.ShowInformation("Não foi possível iniciar o serviço " + serviceName + ". Excedido o limite de 10 tentativas.");
                                break;
                            }
                            else
                            {
                                System.Threading.Thread.Sleep(1000);
                                count++;
                            }
                        }
                        else
                        {
                            // The print service is handled inside the Running branch of the
                            // connector service. It is therefore started only after the connector
                            // service has been confirmed as running, never before.
                            if (serviceName == "JalvaTeceFormsConnectorService" && ERPprintServiceExists)
                            {
                                int printServiceAttempts = 0;
                                while (true)
                                {
                                    ServiceController scERPprintService = new ServiceController("JalvaTeceFormsERPPrintService");
                                    try
                                    {
                                        if (scERPprintService.Status != ServiceControllerStatus.Running)
                                        {
                                            scERPprintService.Start();
                                        }
                                        // If the print service is still not Running and no
                                        // exception occurred, this loop neither sleeps nor
                                        // increments printServiceAttempts, so it re-polls immediately until the
                                        // status changes.
                                        if (scERPprintService.Status != ServiceControllerStatus.Running)
                                        {
                                            if (printServiceAttempts == 10)
                                            {
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    catch
                                    {
                                        // Only failed calls are counted here: after ten
                                        // exceptions, each followed by a one-second sleep, the
                                        // print-service attempt is dropped without any message.
                                        if (printServiceAttempts == 10)
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            System.Threading.Thread.Sleep(1000);
                                            printServiceAttempts++;
                                        }
                                    }
                                }
                            }
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        if (count == 10)
                        {
                            Util.Utility.ShowInformation("Não foi possível iniciar o serviço " + serviceName + ". Excedido o limite de 10 tentativas. Exceção: " + ex.Message);
                            break;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep(1000);
                            count++;
                        }
                    }
                }
            }

            // The closing text is singular or plural depending on how many services are
            // configured, not on how many actually started.
            Util.Utility.ShowInformation((_connectorServices.Count > 1) ? "Os serviços do Connector foram iniciados" : "O serviço do Connector foi iniciado");
        }
        #endregion

        #region Publicacao de formulários e configurações (DC)
        private void btnTestDCConnection_Click(object sender, EventArgs e)
        {
            TestDatacenterConnection(true);
        }

        /// <summary>
        /// Returns true only if the connection test succeeds and the TBPUBLISHING table exists in
        /// that database. Errors are always shown to the user, while showMessage controls only the
        /// success message. Any exception, including one from TableExists, is reported as an
        /// invalid connection string.
        /// </summary>
        private bool TestDatacenterConnection(bool showMessage)
        {
            try
            {
                _outputConnectionService.TestDatabaseConnection(_databaseConnectionDC);
                // TableName is set on the shared _databaseConnectionDC object itself, so it stays
                // set to TBPUBLISHING after this check.
                _databaseConnectionDC.TableName = "TBPUBLISHING";
                if (!_coldService.TableExists(_databaseConnectionDC))
                {
                    Util.Utility.ShowError("A tabela TBPUBLISHING não existe no banco de dados indicado");
                    return false;
                }
                if (showMessage)
                    Util.Utility.ShowInformation("Conexão efetuada com sucesso");
                return true;
            }
            catch (Exception)
            {
                Util.Utility.ShowError("String de conexão inválida! Verifique os parâmetros e tente novamente.");
                return false;
            }
        }

        private void btnTestDCConnectionConfig_Click(object sender, EventArgs e)
        {
            TestDatacenterConnectionConfig(true);
        }

        /// <summary>
        /// Same check as TestDatacenterConnection, but against the configuration connection and its
        /// TBENTERPRISE table.
        /// </summary>
        private bool TestDatacenterConnectionConfig(bool showMessage)
        {
            try
            {
                _outputConnectionService.TestDatabaseConnection(_databaseConnectionConfigDC);
                _databaseConnectionConfigDC.TableName = "TBENTERPRISE";
                if (!_coldService.TableExists(_databaseConnectionConfigDC))
                {
                    Util.Utility.ShowError("A tabela TBENTERPRISE não existe no banco de dados indicado");
                    return false;
                }
                if (showMessage)
                    Util.Utility.ShowInformation("Conexão efetuada com sucesso");
                return true;
            }
            catch (Exception)
            {
                Util.Utility.ShowError("String de conexão inválida! Verifique os parâmetros e tente novamente.");
                return false;
            }
        }

        /// <summary>
        /// The connection is tested silently first. On success the progress counters and bar are
        /// reset and the screen is locked before the worker thread starts. The thread is marked as
        /// a background thread, so it does not keep the process alive if the application closes
        /// during publishing.
        /// </summary>
        private void btnPublishFormsDC_Click(object sender, EventArgs e)
        {
            if (TestDatacenterConnection(false))
            {
                _actualValue = 0;
                _lastValue = 0;
                prgBarDC.Value = 0;
                SetComponentsEnable(false);
                System.Threading.Thread threadPublish = new System.Threading.Thread(new System.Threading.ThreadStart(PublishForms));
                threadPublish.IsBackground = true;
                threadPublish.Start();
            }
        }

        /// <summary>
        /// Runs on the worker thread started by btnPublishFormsDC_Click. Every change to controls
        /// or the main form goes through Invoke. Whether it succeeds or fails, the bar is reset to
        /// 0 and the controls are enabled again at the end.
        /// </summary>
        private void PublishForms()
        {
            try
            {
                List<DatacenterFormularyVO> forms = _datacenterService.FindAllActiveForms();
                // Validation runs before _totalRegisters is set, so by the time
                // IncrementProgressBarValue divides by it, the count is at least 1.
                ValidateActiveForms(forms);
                _totalRegisters = forms.Count;

                foreach (DatacenterFormularyVO form in forms)
                {
                    byte[] file = File.ReadAllBytes(form.Path);
                    // Each form's PDF is sent with only its file name (the directory is dropped),
                    // its job key and the logged-in user's name. It goes to the same connection
                    // that was just tested.
                    _datacenterService.PublishDatacenterFile(_databaseConnectionDC, Path.GetFileName(form.Path), file, DatacenterFileType.PDF, form.JobKey, ConnectorMain.Instance.User.Name);
                    IncrementProgressBarValue();
                }
                // IncrementProgressBarValue stops at 99, so the bar reaches 100 only here, after
                // every form has been published.
                prgBarDC.Invoke(new DelSetProgressBarValue(SetProgressBarValue), 100);
                ConnectorMain.Instance.MainForm.Invoke(new DelMainFormRefresh(RefreshMainForm));
                Util.Utility.ShowInformation("Publicação de formulários finalizada com sucesso.");
            }
            catch (BusinessException bEx)
            {
                // BusinessException carries messages meant for the user, such as the validation
                // errors, so it is shown as a warning without logging. Any other failure is logged
                // to the event viewer and shown as a processing error.
                Util.Utility.ShowMessageBox(bEx.Message, MessageEnum.Warning);
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Connector Settings");
                Util.Utility.ShowError("Erro no processamento: " + ex.Message);
            }
            prgBarDC.Invoke(new DelSetProgressBarValue(SetProgressBarValue), 0);
            groupDC.Invoke(new DelSetComponentsEnable(SetComponentsEnable), true);
            ConnectorMain.Instance.MainForm.Invoke(new DelMainFormRefresh(RefreshMainForm));
        }

        /// <summary>
        /// Throws a BusinessException when the list is null or empty. It also throws when any
        /// form's file is missing on disk; all missing paths are collected first, so the message
        /// lists every one of them and not only the first.
        /// </summary>
        private void ValidateActiveForms(List<DatacenterFormularyVO> forms)
        {
            if (forms == null || forms.Count == 0)
            {
                throw new BusinessException("Não foram encontrados formulários ativos nas configurações");
            }
            //Verificando existência dos arquivos
            List<string> lstNotExists = new List<string>();
            foreach (DatacenterFormularyVO form in forms)
            {
                if (!File.Exists(form.Path))
                {
                    lstNotExists.Add(form.Path);
                }
            }
            if (lstNotExists.Count > 0)
            {
                // The heading switches between singular and plural wording depending on whether
                // exactly one file is missing.
                string message = (lstNotExists.Count == 1) ? "Não é possível processar a publicação, pois não foi encontrado o seguinte arquivo:" : "Não é possível processar a publicação, pois não foram encontrados os seguintes arquivos:";
                foreach (string notExist in lstNotExists)
                {
                    message += Environment.NewLine + notExist;
                }
                throw new BusinessException(message);
            }
        }

        /// <summary>
        /// Computes the percentage of records processed so far and pushes it to the bar only when
        /// the whole-number value changes. With 1000 records, the bar is updated about 99 times
        /// rather than 1000. With 3 records, the steps are 33, 66 and then 100 capped to 99.
        /// </summary>
        public void IncrementProgressBarValue()
        {
            _actualValue++;
            // The cast to double keeps the division from truncating to zero. Casting the result to
            // int drops the fraction, so 2 of 3 gives 66.
            int value = (int)((_actualValue / (double)_totalRegisters) * 100);
            if (value >= 100)
            {
                value = 99;
            }
            if (value != _lastValue)
            {
                _lastValue = value;
                // Invoke blocks the worker until the UI thread has set the value and refreshed the
                // main form.
                prgBarDC.Invoke(new DelSetProgressBarValue(SetProgressBarValue), value);
                ConnectorMain.Instance.MainForm.Invoke(new DelMainFormRefresh(RefreshMainForm));
            }
        }

        private void SetProgressBarValue(int value)
        {
            prgBarDC.Value = value;
        }

        private void RefreshMainForm()
        {
            ConnectorMain.Instance.MainForm.Refresh();
        }

        /// <summary>
        /// Turns the tab control, the Save and Remove buttons and the main explorer on or off
        /// together. While a publish thread is running, the user cannot change settings or move to
        /// another screen.
        /// </summary>
        private void SetComponentsEnable(bool enable)
        {
            tabControl.Enabled = enable;
            btnSave.Enabled = enable;
            btnRemove.Enabled = enable;
            ConnectorMain.Instance.MainForm.EnableMainExplorer(enable);
        }

        /// <summary>
        /// Follows the same sequence as publishing forms: test the TBPUBLISHING connection, reset
        /// the progress fields, lock the screen, then run PublishConfigs on a background thread.
        /// </summary>
        private void btnPublishConfigsDC_Click(object sender, EventArgs e)
        {
            if (TestDatacenterConnection(false))
            {
                _actualValue = 0;
                _lastValue = 0;
                prgBarDC.Value = 0;
                SetComponentsEnable(false);
                System.Threading.Thread threadPublish = new System.Threading.Thread(new System.Threading.ThreadStart(PublishConfigs));
                threadPublish.IsBackground = true;
                threadPublish.Start();
            }
        }

        /// <summary>
        /// Turns each active job into its XML print configuration and publishes it as UTF-8 bytes
        /// of type XMLConfigPrint to the datacenter connection. Progress, error reporting and the
        /// final unlock work as in PublishForms.
        /// </summary>
        private void PublishConfigs()
        {
            try
            {
                List<TORRELIOEletronicJobVO> jobs = _datacenterService.FindAllActiveJobs();
                if (jobs == null || jobs.Count == 0)
                {
                    throw new BusinessException("Não foram encontrados jobs ativos nas configurações");
                }
                _totalRegisters = jobs.Count;

                foreach (TORRELIOEletronicJobVO job in jobs)
                {
                    string xml = null;
                    // The NFe, CTe and MDFe job types each get their own parameter class and Fill
                    // method. VerifyNotPrintFormulary is set to true on all three before
                    // serializing.
                    if (job is TorrelioNfeJobVO)
                    {
                        NFeXmlDataParameters parameter = new NFeXmlDataParameters();
                        XMLDataUtil.FillConvertNFeXmlDataVO(parameter, (TorrelioNfeJobVO)job);
                        parameter.VerifyNotPrintFormulary = true;
                        parameter.FormatFields.FormatFieldsCollection = parameter.FormatFields.FormatFieldsCollection;
                        xml = XMLDataUtil.SerializeXmlData(parameter);
                    }
                    else if (job is TorrelioCteJobVO)
                    {
                        CTeXmlDataParameters parameter = new CTeXmlDataParameters();
                        XMLDataUtil.FillConvertCTeXmlDataVO(parameter, (TorrelioCteJobVO)job);
                        parameter.VerifyNotPrintFormulary = true;
                        parameter.FormatFields.FormatFieldsCollection = parameter.FormatFields.FormatFieldsCollection;
                        xml = XMLDataUtil.SerializeXmlData(parameter);
                    }
                    else if (job is TorrelioMDFeJobVO)
                    {
                        MDFeXmlDataParameters parameter = new MDFeXmlDataParameters();
                        XMLDataUtil.FillConvertMDFeXmlDataVO(parameter, (TorrelioMDFeJobVO)job);
                        parameter.VerifyNotPrintFormulary = true;
                        // For MDFe jobs, FormatFields may be null after filling. An empty
                        // FormatFields is then created, so the serialized XML always contains that
                        // element.
                        if (parameter.FormatFields != null)
                        {
                            parameter.FormatFields.FormatFieldsCollection = parameter.FormatFields.FormatFieldsCollection;
                        }
                        else
                        {
                            parameter.FormatFields = new eForms.DataServices.XmlData.ValueObjects.Fields.FormatFields();
                        }
                        xml = XMLDataUtil.SerializeXmlData(parameter);
                    }

                    // A job of any other type leaves xml null. Encoding.GetBytes then throws
                    // ArgumentNullException, which the general catch logs and reports, ending the
                    // run.
                    byte[] file = System.Text.Encoding.UTF8.GetBytes(xml);
                    // No file name is passed for configurations; the job key and the
                    // XMLConfigPrint type identify the published item.
                    _datacenterService.PublishDatacenterFile(_databaseConnectionDC, null, file, DatacenterFileType.XMLConfigPrint, job.JobKey, ConnectorMain.Instance.User.Name);
                    IncrementProgressBarValue();
                }
                prgBarDC.Invoke(new DelSetProgressBarValue(SetProgressBarValue), 100);
                ConnectorMain.Instance.MainForm.Invoke(new DelMainFormRefresh(RefreshMainForm));
                Util.Utility.ShowInformation("Publicação de configurações finalizada com sucesso.");
            }
            catch (BusinessException bEx)
            {
                Util.Utility.ShowMessageBox(bEx.Message, MessageEnum.Warning);
            }
            catch (Exception ex)
            {
                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Connector Settings");
                Util.Utility.ShowError("Erro no processamento: " + ex.Message);
            }
            prgBarDC.Invoke(new DelSetProgressBarValue(SetProgressBarValue), 0);
            groupDC.Invoke(new DelSetComponentsEnable(SetComponentsEnable), true);
            ConnectorMain.Instance.MainForm.Invoke(new DelMainFormRefresh(RefreshMainForm));
        }
        #endregion

        #region DirEntrada
        /// <summary>
        /// Copies the chosen folder into the invalid-entry-directory text box only when the browser
        /// dialog is confirmed.
        /// </summary>
        private void btnFindInvalidEntryDirectory_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog2.ShowDialog() == DialogResult.OK)
            {
                this.txtInvalidEntryDirectory.Text = folderBrowserDialog2.SelectedPath;
            }
        }
        #endregion

        #region Certificados
        /// <summary>
        /// Writes the certificate table to the chosen file as CSV. The first line is a header
        /// (name, CNPJ, expiry date), followed by one line per row, taken from the row's first
        /// three columns.
        /// </summary>
        private void btnExportCertificates_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Radio index 0 selects a semicolon, and any other index selects a comma. The same
                // separator is used for the header and every data line.
                string separator = ((rbSeparator.CheckedIndex == 0) ? ";" : ",");
                StringBuilder sbCsv = new StringBuilder(string.Format("Nome{0}CNPJ{0}Data expiração", separator));
                foreach (DataRow dr in dtCertificates.Rows)
                {
                    // The third column is converted to DateTime and written as day/month/year with
                    // a 24-hour time, for example 05/03/… 14:07:09.
                    sbCsv.Append(Environment.NewLine + string.Format("{0}{1}{2}{1}{3}", dr[0].ToString(), separator, dr[1].ToString(), Convert.ToDateTime(dr[2]).ToString("dd/MM/yyyy HH:mm:ss")));
                }
                // ISO-8859-1 stores each accented Portuguese letter, as in the header's
                // "expiração", as a single byte.
                File.WriteAllText(saveFileDialog.FileName, sbCsv.ToString(), Encoding.GetEncoding("iso-8859-1"));
                Util.Utility.ShowInformation("Arquivo de certificados gerado com sucesso.");
            }
        }

        /// <summary>
        /// On confirmation, the chosen account's e-mail goes into the text box for display and its
        /// Id into _certificatesConfig. DoOperation runs whether or not a choice was made.
        /// </summary>
        private void btnFindCertificatesEmail_Click(object sender, EventArgs e)
        {
            EmailAccountSelectionDialog dialog = new EmailAccountSelectionDialog(false);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtCertificatesEmail.Text = dialog.EmailAccount.Email;
                _certificatesConfig.EmailAccountId = dialog.EmailAccount.Id;
            }
            DoOperation();
        }

        /// <summary>
        /// The 30-, 20- and 10-day handlers follow the same pattern. Each stores the chosen
        /// template's name for display and its Id in the matching _certificatesConfig field.
        /// </summary>
        private void btnFindBodySubject30Days_Click(object sender, EventArgs e)
        {
            EmailBodySubjectSelectionDialog dialog = new EmailBodySubjectSelectionDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtCertificatesBodySubject30Days.Text = dialog.BodySubject.Name;
                _certificatesConfig.BodySubjectId30Days = dialog.BodySubject.Id;
            }
            DoOperation();
        }

        private void btnFindBodySubject20Days_Click(object sender, EventArgs e)
        {
            EmailBodySubjectSelectionDialog dialog = new EmailBodySubjectSelectionDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtCertificatesBodySubject20Days.Text = dialog.BodySubject.Name;
                _certificatesConfig.BodySubjectId20Days = dialog.BodySubject.Id;
            }
            DoOperation();
        }

        private void btnFindBodySubject10Days_Click(object sender, EventArgs e)
        {
            EmailBodySubjectSelectionDialog dialog = new EmailBodySubjectSelectionDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                txtCertificatesBodySubject10Days.Text = dialog.BodySubject.Name;
                _certificatesConfig.BodySubjectId10Days = dialog.BodySubject.Id;
            }
            DoOperation();
        }
        #endregion

        #region Arquivos COLD
        /// <summary>
        /// After a successful connection test, TBREQUESTDOCUMENT is used as the marker table. If it
        /// is missing, the file-generator tables are treated as absent.
        /// </summary>
        private void btnTestColdConnection_Click(object sender, EventArgs e)
        {
            if (TestColdFileGeneratorConnection())
            {
                _coldConfig.FileGeneratorDabaseConnection.TableName = "TBREQUESTDOCUMENT";
                if (!_coldService.TableExists(_coldConfig.FileGeneratorDabaseConnection))
                {
                    Util.Utility.ShowError("Não existem as tabelas necessárias para geração de arquivos no banco de dados indicado");
                    return;
                }
                Util.Utility.ShowInformation("Conexão efetuada com sucesso");
            }
        }

        /// <summary>
        /// Returns false and shows the exception's own message if the file-generator connection
        /// cannot be opened. Otherwise it returns true without showing anything.
        /// </summary>
        private bool TestColdFileGeneratorConnection()
        {
            try
            {
                _outputConnectionService.TestDatabaseConnection(_coldConfig.FileGeneratorDabaseConnection);
                return true;
            }
            catch (Exception ex)
            {
                Util.Utility.ShowError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Creates the file-generator tables only when the connection works and the
        /// TBREQUESTDOCUMENT marker table is not there yet. If the marker exists, the user is told
        /// and nothing is created.
        /// </summary>
        private void btnGenerateColdFileGenTables_Click(object sender, EventArgs e)
        {
            if (TestColdFileGeneratorConnection())
            {
                _coldConfig.FileGeneratorDabaseConnection.TableName = "TBREQUESTDOCUMENT";
                if (_coldService.TableExists(_coldConfig.FileGeneratorDabaseConnection))
                {
                    Util.Utility.ShowInformation("Já existem as tabelas necessárias para geração de arquivos no banco de dados indicado");
                    return;
                }
                try
                {
                    _coldService.CreateFileGeneratorTables(_coldConfig.FileGeneratorDabaseConnection);
                    Util.Utility.ShowInformation("Tabelas geradas com sucesso");
                }
                catch (Exception ex)
                {
                    Util.Utility.ShowError("Erro ao tentar gerar as tabelas: " + ex.Message);
                    return;
                }
            }
        }
        #endregion

        #region Email de erros
        /// <summary>
        /// Adds the entered message only when it is not empty and marks _b2bChanged. The grid is
        /// rebuilt and DoOperation is called even when the dialog is cancelled.
        /// </summary>
        private void btnAddError_Click(object sender, EventArgs e)
        {
            EmailErrorsDialog dialog = new EmailErrorsDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (!string.IsNullOrEmpty(dialog.Message))
                {
                    _lstErrorMessages.Add(dialog.Message);
                    _b2bChanged = true;
                }
            }
            EmaiErrorGridRefresh();
            DoOperation();
        }

        /// <summary>
        /// Clears dtEmailErrors and rebuilds it from _lstErrorMessages before binding the grid. The
        /// list therefore holds the real data, and the table is only a copy for display.
        /// </summary>
        private void EmaiErrorGridRefresh()
        {
            dsGeneralSettings.Tables["dtEmailErrors"].Rows.Clear();
            foreach (string message in _lstErrorMessages)
            {
                DataRow dr = dsGeneralSettings.Tables["dtEmailErrors"].NewRow();
                dr["ErrorMessage"] = message;
                dsGeneralSettings.Tables["dtEmailErrors"].Rows.Add(dr);
            }
            EmailErrorsGrid.DataBind();
        }

        private void btnRemoveError_Click(object sender, EventArgs e)
        {
            if (EmailErrorsGrid.Selected.Rows != null && EmailErrorsGrid.Selected.Rows.Count > 0)
            {
                if (Util.Utility.ShowQuestion("Tem certeza que deseja remover o item selecionado?") == DialogResult.Yes)
                {
                    //Busca dentro da lista o indice do elemento com atributos iguais ao da row selecionada.
                    int elementIndex = 0;
                    // Walks the list until an entry equals the selected row's text. When the same
                    // message appears more than once, the first entry in the list is the one
                    // removed.
                    foreach (string message in _lstErrorMessages)
                    {
                        if (message == EmailErrorsGrid.Selected.Rows[0].Cells["ErrorMessage"].Text)
                        {
                            break;
                        }
                        else
                        {
                            elementIndex++;
                        }
                    }
                    // After removal, _b2bChanged is set and the grid is rebuilt from the list, so
                    // the table and the list stay in step.
                    _lstErrorMessages.RemoveAt(elementIndex);
                    _b2bChanged = true;
                    EmaiErrorGridRefresh();
                    DoOperation();
                }
            }
            else
            {
                // With no row selected, only a warning is shown and the list is left unchanged.
                Util.Utility.ShowMessageBox("Nenhum item selecionado. Selecionar um item antes de solicitar a edição", MessageEnum.Warning);
            }
            DoOperation();
        }
        #endregion
        #endregion
    }
}
