/*
 * Holds the general settings screen's handlers for editing e-mail error messages, choosing
 * contingency and DFe output connections, picking remote print folders, and setting up DFe service
 * instances and configs. The selection handlers follow one pattern: open a dialog and, only on OK,
 * copy the chosen connection's id into a config object and its name into a text box, then call
 * DoOperation. The DFe methods share the ConnectionData property of the instance, config and
 * result services. Each method sets it before its calls, to null (which the code's own comments
 * treat as the local base) or to the DFe database connection, and leaves it as last set. While the
 * setting field is true, the checkbox handlers skip raising their changed flags.
 */
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Connector.Settings.Controls.General;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.eForms.VO.EntryDestConsult;
using DFeConsult = JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class GeneralSettingsControl : UserControl, IProgressBarObserver
    {
        private void btnEditError_Click(object sender, EventArgs e)
        {
            // Only the first selected row is used; with no selection a warning is shown instead.
            if (EmailErrorsGrid.Selected.Rows != null && EmailErrorsGrid.Selected.Rows.Count > 0)
            {
                // i ends up as the index of the first stored message equal to the selected row's
                // text, so the edit writes back to that slot. With messages "A","B","C" and "B"
                // selected, i is 1.
                int i = 0;
                string Message = string.Empty;
                foreach (string errorMessage in _lstErrorMessages)
                {
                    if (errorMessage == EmailErrorsGrid.Selected.Rows[0].Cells["ErrorMessage"].Text)
                    {
                        Message = errorMessage;
                        break;
                    }
                    i++;
                }

                // The dialog is pre-filled with the matched text. Cancelling leaves the list and
                // _b2bChanged untouched, but the grid is still refreshed below.
                var dialogError = new EmailErrorsDialog();
                dialogError.Message = Message;

                if (dialogError.ShowDialog(this) == DialogResult.OK)
                {
                    // Replaces the message in place, so the list keeps its order and length.
                    _lstErrorMessages[i] = dialogError.Message;

                    _b2bChanged = true;
                }

                EmaiErrorGridRefresh();
                DoOperation();
            }
            else
                Utility.ShowMessageBox("Nenhum item selecionado. Selecionar um item antes de solicitar a edição", MessageEnum.Warning);
            DoOperation();
        }

        private void btnFindSVCRSCTeOutputConnection_Click(object sender, EventArgs e)
        {
            // Only BusinessException is caught and shown. Any other exception from the dialog
            // leaves the handler. The config is changed only when the dialog returns OK. The next
            // three handlers repeat this pattern for other contingency slots, with NFe or CTe
            // filters.
            var dialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyCTe, false, false, false, null);
            try
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The id goes to the config and the name only to the text box, so the two are
                    // kept in step here and nowhere else in this handler.
                    this._contingencyConfig.SVCRSConnectionID = dialog.Connection.id;
                    this.txtSVCRSCTeOutputConnection.Text = dialog.Connection.name;
                    DoOperation();
                }
            }
            catch (BusinessException ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        private void btnFindSVCSPCTeOutputConnection_Click(object sender, EventArgs e)
        {
            var dialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyCTe, false, false, false, null);
            try
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this._contingencyConfig.SVCSPConnectionID = dialog.Connection.id;
                    this.txtSVCSPCTeOutputConnection.Text = dialog.Connection.name;
                    DoOperation();
                }
            }
            catch (BusinessException ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        private void btnFindSVCANNFeOutputConnection_Click(object sender, EventArgs e)
        {
            var dialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyNFe, false, false, false, null);
            try
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this._contingencyConfig.SVCANNFeConnectionID = dialog.Connection.id;
                    this.txtSVCANNFeOutputConnection.Text = dialog.Connection.name;
                    DoOperation();
                }
            }
            catch (BusinessException ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        private void btnFindSVCRSNFeOutputConnection_Click(object sender, EventArgs e)
        {
            var dialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyNFe, false, false, false, null);
            try
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this._contingencyConfig.SVCRSNFeConnectionID = dialog.Connection.id;
                    this.txtSVCRSNFeOutputConnection.Text = dialog.Connection.name;
                    DoOperation();
                }
            }
            catch (BusinessException ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        private void ultraButton7_Click(object sender, EventArgs e)
        {
            // All three folder buttons share folderBrowserDialog2, so its last SelectedPath
            // carries over as the starting point for the next pick. Cancel keeps the current text.
            if (folderBrowserDialog2.ShowDialog() == DialogResult.OK)
                txtWorkingPath.Text = folderBrowserDialog2.SelectedPath;
        }

        private void ultraButton6_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog2.ShowDialog() == DialogResult.OK)
                txtPackageBasePath.Text = folderBrowserDialog2.SelectedPath;
        }

        private void ultraButton5_Click_1(object sender, EventArgs e)
        {
            if (folderBrowserDialog2.ShowDialog() == DialogResult.OK)
                txtPackageGenPath.Text = folderBrowserDialog2.SelectedPath;
        }

        private void chkUseRemotePrint_CheckedChanged(object sender, EventArgs e)
        {
            // The changed flag is raised only for user edits; when setting is true the controls
            // and the config are still updated.
            if (!setting) _remotePrintChanged = true;

            // All eight remote print inputs follow the checkbox, so unchecking it disables both
            // the paths and their browse buttons.
            txtRemotePrintServerUrl.Enabled = chkUseRemotePrint.Checked;
            txtRemotePrintServerSecondUrl.Enabled = chkUseRemotePrint.Checked;
            txtWorkingPath.Enabled = chkUseRemotePrint.Checked;
            txtPackageBasePath.Enabled = chkUseRemotePrint.Checked;
            txtPackageGenPath.Enabled = chkUseRemotePrint.Checked;
            btnWorkingPath.Enabled = chkUseRemotePrint.Checked;
            btnPackageBasePath.Enabled = chkUseRemotePrint.Checked;
            btnPackageGenPath.Enabled = chkUseRemotePrint.Checked;

            _remotePrintConfig.UseRemotePrint = chkUseRemotePrint.Checked;

            DoOperation();
        }

        private void chkOnlyDefaultInstance_CheckedValueChanged(object sender, EventArgs e)
        {
            // Same setting guard as the remote print checkbox: the config value always follows the
            // checkbox, but the changed flag is raised only when not setting.
            if (!setting) _coldImportChanged = true;
            _coldImportXml.UseOnlyDefaultInstance = chkColdImportOnlyDefaultInst.Checked;
            DoOperation();
        }

        #region Metodos Responsáveis pelo DFe Service

        private void btnTestDFeConnection_Click(object sender, EventArgs e)
        {
            try
            {
                // The connection string is built from the current connection fields before
                // testing, so edits not yet saved are what get tested. Any exception, not just
                // BusinessException, is reported as the error text.
                this._configDFe.DFeDabaseConnection.MountConnectionString();

                this._outputConnectionService.TestDatabaseConnection(this._configDFe.DFeDabaseConnection);

                Utility.ShowInformation("Conexão efetuada com sucesso");
            }
            catch (Exception ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        private void btnSelectDFeNFeOutputConnection_Click(object sender, EventArgs e)
        {
            // When the DFe tables live in another database, that database must answer first.
            // Otherwise the dialog is never opened.
            if (this.cbDFeServiceTablesInOtherDatabase.Checked && !CheckDFeDatabaseConnection())
            {
                Utility.ShowError("Não foi possível estabelecer a comunicação com a base configurada");
                return;
            }

            SelectOutputConnectionDialog dialog = null;

            // With tables in the other database, the DFe database connection is passed to the
            // dialog. Otherwise null is passed. Unlike the MDFe handler, the fourth constructor
            // argument is true here.
            if (!this.cbDFeServiceTablesInOtherDatabase.Checked)
            {
                dialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyNFe, false, false, true, null);
            }
            else
            {
                dialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyNFe, false, false, true, this._configDFe.DFeDabaseConnection);
            }

            try
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this._configDFe.NFeOutputConnectionID = dialog.Connection.id;
                    this.txtDFeNFeOutputConnectionName.Text = dialog.Connection.name;
                    // Recolouring runs after the text box is filled, because
                    // SetColorOutputConnectionDFe reads the three name boxes.
                    SetColorOutputConnectionDFe();
                    DoOperation();
                }
            }
            catch (BusinessException ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        private void btnSelectDFeMDFeOutputConnection_Click(object sender, EventArgs e)
        {
            if (this.cbDFeServiceTablesInOtherDatabase.Checked && !CheckDFeDatabaseConnection())
            {
                Utility.ShowError("Não foi possível estabelecer a comunicação com a base configurada");
                return;
            }

            SelectOutputConnectionDialog dialog = null;

            if (!this.cbDFeServiceTablesInOtherDatabase.Checked)
            {
                dialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyMDFe, false, false, false, null);
            }
            else
            {
                dialog = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyMDFe, false, false, false, this._configDFe.DFeDabaseConnection);
            }

            try
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this._configDFe.MDFeOutputConnectionID = dialog.Connection.id;
                    this.txtDFeMDFeOutputConnectionName.Text = dialog.Connection.name;
                    SetColorOutputConnectionDFe();
                    DoOperation();
                }
            }
            catch (BusinessException ex)
            {
                Utility.ShowError(ex.Message);
            }
        }

        private void SetColorOutputConnectionDFe()
        {
            // Colours depend only on which of the three name boxes hold non-blank text. If all
            // three are set, all get the light yellow. If exactly one is set, that box gets the
            // yellow and the other two DarkSeaGreen. With exactly two set, or none, no branch
            // matches and the previous colours stay.
            if (!String.IsNullOrWhiteSpace(txtDFeNFeOutputConnectionName.Text) && !String.IsNullOrWhiteSpace(txtDFeMDFeOutputConnectionName.Text) && !String.IsNullOrWhiteSpace(txtDFeCTeOutputConnectionName.Text))
            {
                this.txtDFeNFeOutputConnectionName.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
                this.txtDFeMDFeOutputConnectionName.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
                this.txtDFeCTeOutputConnectionName.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            }
            else if (!String.IsNullOrWhiteSpace(txtDFeNFeOutputConnectionName.Text) && String.IsNullOrWhiteSpace(txtDFeMDFeOutputConnectionName.Text) && String.IsNullOrWhiteSpace(txtDFeCTeOutputConnectionName.Text))
            {
                this.txtDFeNFeOutputConnectionName.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
                this.txtDFeMDFeOutputConnectionName.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
                this.txtDFeCTeOutputConnectionName.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
            }
            else if (String.IsNullOrWhiteSpace(txtDFeNFeOutputConnectionName.Text) && !String.IsNullOrWhiteSpace(txtDFeMDFeOutputConnectionName.Text) && String.IsNullOrWhiteSpace(txtDFeCTeOutputConnectionName.Text))
            {
                this.txtDFeNFeOutputConnectionName.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
                this.txtDFeMDFeOutputConnectionName.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
                this.txtDFeCTeOutputConnectionName.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
            }
            else if (String.IsNullOrWhiteSpace(txtDFeNFeOutputConnectionName.Text) && String.IsNullOrWhiteSpace(txtDFeMDFeOutputConnectionName.Text) && !String.IsNullOrWhiteSpace(txtDFeCTeOutputConnectionName.Text))
            {
                this.txtDFeNFeOutputConnectionName.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
                this.txtDFeMDFeOutputConnectionName.Appearance.BackColor = System.Drawing.Color.DarkSeaGreen;
                this.txtDFeCTeOutputConnectionName.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            }
        }

        private void cbDFeServiceTablesInOtherDatabase_CheckedChanged(object sender, EventArgs e)
        {
            // Programmatic changes while setting is true do nothing here, so loading saved values
            // does not clear the chosen connections.
            if (!this.setting)
            {
                this._dfeChanged = true;

                // _dfeLocalChanged is toggled, not set, so checking and then unchecking returns it
                // to false. CheckAndUpdateDFeInstances migrates only when it is true and the
                // option is on. On a first-time config the flag is not touched.
                if (!this._configDFe.FirstTimeConfig)
                {
                    this._dfeLocalChanged = !this._dfeLocalChanged;
                }

                this.txtDFeNFeOutputConnectionName.Text = string.Empty;
                this.txtDFeMDFeOutputConnectionName.Text = string.Empty;
                this.txtDFeCTeOutputConnectionName.Text = string.Empty;

                // Switching databases invalidates all three chosen connections, so their names are
                // cleared and their ids reset to -1, since the ids came from the other database.
                this._configDFe.NFeOutputConnectionID = -1;
                this._configDFe.MDFeOutputConnectionID = -1;
                this._configDFe.CTeOutputConnectionID = -1;
                DoOperation();
            }
        }

        /// <summary>
        /// Returns false on any exception, with no message. On success it also points
        /// _remoteOutputConnectionService at the DFe database connection, a side effect that a true
        /// result always carries.
        /// </summary>
        private bool CheckDFeDatabaseConnection()
        {
            try
            {
                this._configDFe.DFeDabaseConnection.MountConnectionString();

                this._outputConnectionService.TestDatabaseConnection(this._configDFe.DFeDabaseConnection);
                this._remoteOutputConnectionService.ConnectionData = this._configDFe.DFeDabaseConnection;

                return true;
            }
            catch
            {
                return false;
            }
        }

        private DFeInstanceVO CreateNewDfeInstance(string name, int count = 1)
        {
            // Each new instance starts unregistered; the service name is "JalvaTeceFormsDFeService"
            // plus count, so count 1 gives "JalvaTeceFormsDFeService1". Callers that pass no count
            // all get suffix 1.
            var dFeInstance = new DFeInstanceVO();
            dFeInstance.Name = name;
            dFeInstance.Registered = false;
            dFeInstance.ServiceName = $"JalvaTeceFormsDFeService{count}";

            // The instance is saved through _dfeInstanceService with whatever ConnectionData that
            // service holds at call time, so callers set ConnectionData first.
            this._dfeInstanceService.AddDFeInstance(dFeInstance);

            return dFeInstance;
        }

        private void CheckAndUpdateDFeInstances()
        {
            // Does nothing unless the DFe service option is on. On a first-time config it builds
            // instances from the existing entry jobs. Otherwise it may migrate local tables to the
            // DFe database.
            if (this._configDFe.UseDFeServiceToConsultDFe)
            {
                if (this._configDFe.FirstTimeConfig)
                {
                    List<TorrelioJobVO> lstJobs = new List<TorrelioJobVO>();

                    // The empty list created just above is replaced by this call, so only the job
                    // service's result is used.
                    lstJobs = this._jobService.GetAllTorrelioEntryJobsForDFeSettings();

                    if (lstJobs.Any())
                    {
                        this.CreateInitialDFeConfig(lstJobs);
                    }
                    else
                    {
                        //nenhum job entry que utiliza o consult dfe, se nenhuma instância de DfeService houver na base, criar uma padrão
                        if (this._dfeInstanceService.GetTotalDFeInstances() == 0)
                        {
                            // The default instance is created with ConnectionData null, even if
                            // the tables are set to live in another database.
                            this._dfeInstanceService.ConnectionData = null;

                            CreateNewDfeInstance("Instância DFe Service padrão");
                        }
                    }
                }
                else
                {
                    // caso a opção de usar tabelas em outro database tenha sido alterada para true,
                    // copia todas as instâncias, configs e resultados da base local para a base do dfe service
                    if (this._dfeLocalChanged && this._configDFe.DFeServiceTablesInOtherDatabase)
                    {
                        // Runs only after the user changed the database option an odd number of
                        // times and left it on. The checkbox is disabled afterwards whether or not
                        // anything was migrated.
                        this.DuplicateDFeTablesToRemoteServer();
                        // desativa a opção de usar tabelas em outro database
                        this.cbDFeServiceTablesInOtherDatabase.Enabled = false;
                    }
                }
            }
        }

        private void CreateInitialDFeConfig(List<TorrelioJobVO> jobs)
        {
            // Despite the name, jobs are grouped by the Id of their entry executor's
            // EntryInstance. Each group later becomes one DFe instance.
            var dictJobsByEnterpriseID = new Dictionary<long, List<TorrelioJobVO>>();

            // inicialmente, separar em dicionário todos os jobs
            for (int i = 0; i < jobs.Count; i++)
            {
                EntryInstanceVO entryInstance = null;

                // Only NFe, CTe and MDFe entry jobs whose consult-not-received flag is on are
                // grouped. The MDFe flag is read from XMLConfig. Jobs with no executor or entry
                // instance are dropped.
                if (jobs[i] is TorrelioEntryNFeJobVO && (jobs[i] as TorrelioEntryNFeJobVO).DFeConsultNotReceivedDocuments)
                {
                    var nfeJob = jobs[i] as TorrelioEntryNFeJobVO;
                    if (nfeJob.EntryExecutor != null && nfeJob.EntryExecutor.EntryInstance != null)
                    {
                        entryInstance = nfeJob.EntryExecutor.EntryInstance;
                    }
                }
                else if (jobs[i] is TorrelioEntryCTeJobVO && (jobs[i] as TorrelioEntryCTeJobVO).DFeConsultNotReceivedDocuments)
                {
                    var cteJob = jobs[i] as TorrelioEntryCTeJobVO;
                    if (cteJob.EntryExecutor != null && cteJob.EntryExecutor.EntryInstance != null)
                    {
                        entryInstance = cteJob.EntryExecutor.EntryInstance;
                    }
                }
                else if (jobs[i] is TorrelioEntryMDFeJobVO && (jobs[i] as TorrelioEntryMDFeJobVO).XMLConfig.DFeConsultNotReceivedDocuments)
                {
                    var mdfeJob = jobs[i] as TorrelioEntryMDFeJobVO;
                    if (mdfeJob.EntryExecutor != null && mdfeJob.EntryExecutor.EntryInstance != null)
                    {
                        entryInstance = mdfeJob.EntryExecutor.EntryInstance;
                    }
                }

                if (entryInstance != null)
                {
                    // Example: jobs on entry instances 7, 7 and 9 give two keys, 7 with two jobs
                    // and 9 with one, and so two DFe instances.
                    if (dictJobsByEnterpriseID.ContainsKey(entryInstance.Id))
                    {
                        dictJobsByEnterpriseID[entryInstance.Id].Add(jobs[i]);
                    }
                    else
                    {
                        dictJobsByEnterpriseID[entryInstance.Id] = new List<TorrelioJobVO>() { jobs[i] };
                    }
                }
            }

            int instanceCount = 0;

            // cria uma instância de acordo com cada key do dicionário e cria as configurações dentro desta instância
            if (this._configDFe.DFeServiceTablesInOtherDatabase)
            {
                // Both services must point at the target database before any instance or config is
                // written. Instance and config rows then land in the same database.
                this._dfeInstanceService.ConnectionData = this._configDFe.DFeDabaseConnection;
                this._dfeConfigService.ConnectionData = this._configDFe.DFeDabaseConnection; ;
            }
            else
            {
                this._dfeInstanceService.ConnectionData = null;
                this._dfeConfigService.ConnectionData = null;
            }
            
            if (dictJobsByEnterpriseID.Keys.Count > 0)
            {
                foreach (long entID in dictJobsByEnterpriseID.Keys)
                {
                    // Numbering starts at 1 and follows the dictionary's key enumeration order.
                    instanceCount++;

                    // instanceCount gives both the display name and the service name suffix, so
                    // the second group becomes "Instância DFe Service 2" with service
                    // "JalvaTeceFormsDFeService2".
                    var dFeInstance = CreateNewDfeInstance($"Instância DFe Service {instanceCount}", instanceCount);

                    // cria as configurações para cada instancia criada
                    CreateDfeConfig(dictJobsByEnterpriseID[entID], dFeInstance);
                }

                // instanceCount is at least 1 inside this branch, so the message always appears
                // once instances were created.
                if (instanceCount > 0)
                {
                    Utility.ShowInformation("Criadas as configurações iniciais na base local. Recomenda-se alterar o nome das novas instâncias criadas.");
                }
            }
            else
            {
                // With no qualifying jobs and the tables in another database, nothing is created
                // and no message is shown.
                if (!this._configDFe.DFeServiceTablesInOtherDatabase)
                {
                    if (this._dfeInstanceService.GetTotalDFeInstances() == 0)
                    {
                        CreateNewDfeInstance("Instância DFe Service padrão");

                        Utility.ShowInformation("Criada a Instância DFe Service padrão pois não foram encontrados jobs entry que utilizam o DFe.");
                    }
                }
            }
        }

        /// <summary>
        /// Método para migrar as configurações do DFe da base local para a base configurada do DFe Service
        /// </summary>
        private void DuplicateDFeTablesToRemoteServer()
        {
            // pesquisar na base local e remover connection data
            this._dfeInstanceService.ConnectionData = null;
            // All instances are read before ConnectionData is switched, so the read comes from the
            // local base.
            var dfeInstances = this._dfeInstanceService.FindAllDFeInstances();

            // seta no serviço de instâncias a conexão da configuração
            this._dfeInstanceService.ConnectionData = this._configDFe.DFeDabaseConnection;

            foreach (var instance in dfeInstances)
            {
                // pesquisa na base local
                this._dfeConfigService.ConnectionData = null;
                // Each instance's configs are read locally before the instance is written
                // remotely. Reading after the switch would query the remote database.
                var configs = this._dfeConfigService.GetDFeConfigsFromDFeInstance(instance.Id, false);

                // seta no serviço de DfeConfigs a conexão da configuração
                this._dfeConfigService.ConnectionData = this._configDFe.DFeDabaseConnection;

                // salva instância anteriormente
                this._dfeInstanceService.AddDFeInstance(instance);

                // salva cada configuração
                foreach (var config in configs)
                {
                    // altera o valor do ID para o novo valor criado para a instância
                    config.DFeInstanceId = instance.Id;

                    // A config is skipped when the remote side already has one with the same Cnpj
                    // and DocumentKind. Instances and results are written with no such check.
                    if (!this._dfeConfigService.DFeConfigExists(config.Cnpj, config.DocumentKind))
                    {
                        this._dfeConfigService.AddDFeConfig(config);
                    }
                }
            }

            // agora faz a pesquisa de todos os resultados na base local
            this._dfeResultService.ConnectionData = null;
            // Results are migrated after all instances and configs, with the same
            // read-local-then-switch order.
            var resultados = this._dfeResultService.FindAllResults();

            this._dfeResultService.ConnectionData = this._configDFe.DFeDabaseConnection;

            foreach (var resultado in resultados)
            {
                // salva cada resultado na nova tabela de resultados
                this._dfeResultService.AddDFeResult(resultado);
            }

            // The checkbox is disabled here only when something was copied. On return all three
            // services stay pointed at the DFe database.
            if (dfeInstances.Count > 0 || resultados.Count > 0)
            {
                Utility.ShowInformation("As configurações do DFe Service encontradas foram migradas para a base remota. Recomenda-se alterar o nome das novas instâncias no destino");

                // desativa a opção de usar tabelas em outro database
                this.cbDFeServiceTablesInOtherDatabase.Enabled = false;
            }
        }

        private void CreateDfeConfig(List<TorrelioJobVO> jobs, DFeInstanceVO instance)
        {
            var dfeList = new List<DFeConfigVO>();

            foreach (var job in jobs)
            {
                var cnpjs = new List<string>();
                DFeConsult.DFeConsultKindEnum consultKind;
                DFeDocumentKindEnum docKind;
                DateTime authDate;
                int UF;

                // Any job that is neither NFe nor CTe is cast as MDFe. Jobs reaching here come
                // from CreateInitialDFeConfig's groups, which hold only those three types.
                if (job is TorrelioEntryNFeJobVO)
                {
                    cnpjs = (job as TorrelioEntryNFeJobVO).XMLConfig.CnpjList;
                    consultKind = (job as TorrelioEntryNFeJobVO).DFeConsultKind;
                    authDate = (job as TorrelioEntryNFeJobVO).AuthDateDFeConsult;
                    UF = (job as TorrelioEntryNFeJobVO).UFDestConsult;
                    docKind = DFeDocumentKindEnum.NFe;
                }
                else if (job is TorrelioEntryCTeJobVO)
                {
                    cnpjs = (job as TorrelioEntryCTeJobVO).XMLConfig.CnpjList;
                    consultKind = (job as TorrelioEntryCTeJobVO).DFeConsultKind;
                    authDate = (job as TorrelioEntryCTeJobVO).AuthDateDFeConsult;
                    // For CTe and MDFe the UF comes from looking up the job's DFe output
                    // connection by id, cast to int. NFe reads UFDestConsult directly.
                    UF = this._outputConnectionService.FindCteByCode((int)(job as TorrelioEntryCTeJobVO).XMLConfig.CTeConnectionDFeID).uf;
                    docKind = DFeDocumentKindEnum.CTe;
                }
                else
                {
                    cnpjs = (job as TorrelioEntryMDFeJobVO).XMLConfig.CnpjList;
                    consultKind = (job as TorrelioEntryMDFeJobVO).XMLConfig.DFeConsultKind;
                    authDate = (job as TorrelioEntryMDFeJobVO).XMLConfig.AuthDateDFeConsult;
                    UF = this._outputConnectionService.FindMDFeByCode((int)(job as TorrelioEntryMDFeJobVO).XMLConfig.MDFeConnectionDFeID).Uf;
                    docKind = DFeDocumentKindEnum.MDFe;
                }

                // Only CNPJ entries of exactly 14 characters become configs. A list with one
                // 14-character entry and one 11-character entry yields one config.
                var lstCnpj = from c in cnpjs where c.Length == 14 select c;

                foreach (var cnpjEnt in lstCnpj)
                {
                    var dfe = new DFeConfigVO();

                    dfe.Cnpj = cnpjEnt;
                    dfe.Certificate = job.CertName;
                    dfe.ConsultKind = consultKind;
                    dfe.DocumentKind = docKind;
                    // The starting NSU is taken per job and CNPJ from the entry consult service,
                    // so each config resumes from that job's last NSU.
                    dfe.NSU = this._entryDestConsultService.GetLastNSU(job, cnpjEnt);
                    dfe.DFeInstanceId = instance.Id;
                    dfe.UF = UF;

                    // se definido data específica, especifica na config
                    if (consultKind == DFeConsult.DFeConsultKindEnum.ConsultByAuthDate)
                    {
                        dfe.StartConsultDate = authDate;
                    }

                    dfeList.Add(dfe);
                }
            }

            // salvar todas as configs na base local
            foreach (var dfe in dfeList)
            {
                // Configs are saved one at a time, each checked by Cnpj and DocumentKind. A pair
                // that already exists, including one shared by two jobs, is saved once if
                // DFeConfigExists sees rows added earlier in this loop.
                if (!this._dfeConfigService.DFeConfigExists(dfe.Cnpj, dfe.DocumentKind))
                {
                    this._dfeConfigService.AddDFeConfig(dfe);
                }
            }
        }

        #endregion Metodos Responsáveis pelo DFe Service

        private void cbUseDFeServiceToConsultDFe_CheckedChanged(object sender, EventArgs e)
        {
            // Visibility is refreshed before ValueChangedControl runs, so it reflects the new
            // checkbox state.
            if (!setting) _dfeChanged = true;

            this.CheckDFeFieldsVisibility();

            ValueChangedControl(sender, e);
        }
    }
}
