/*
 * Edits one DFe instance and the CNPJ configurations assigned to it, saves both through services
 * taken from the connector's factory, and can register the instance as a Windows service. The
 * caller passes in a list of configurations and then assigns DFeInstance. The setter fills the
 * controls and the grid from that list, so it must run before any user edit. The toolbar handlers
 * change only that list and keep removed and moved configurations in separate lists.
 * SaveDFeInstance then writes all three through the services. After every change, DoOperation
 * copies the control values back into the instance and revalidates it, which enables or disables
 * the two save buttons.
 */
using Microsoft.Win32;
using TORRELIO.Certificado.Sdk.Certificado;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Services.Business.DFeService;
using JalvaTec.eForms.Services.Business.DFeService.Helper;
using JalvaTec.eForms.Services.Business.EntryDestConsult.DestConsultManager;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.EntryDestConsult.DFeConsult;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.License.SupportComponent.Cryptographer;
using JalvaTec.Security;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using JalvaTec.Util.Manager;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;
using System.Security.Cryptography.X509Certificates;
using JalvaTec.Connector.Settings.Util;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Modal dialog. Nearly every handler ends in DoOperation, so the Gravar button always reflects
    /// the latest validation of the instance.
    /// </summary>
    public class DFeInstanceDialog : Form
    {
        /// <summary>
        /// Service references are resolved once in the constructor. The casts throw if the factory
        /// returns an object of another type.
        /// </summary>
        private IDFeInstanceService _dfeInstanceService;

        private IDFeConfigService _dfeConfigService;

        private IDFeResultService _dFeResultService;

        private IEntryDestConsultService _entryDestConsultationService;

        /// <summary>
        /// The instance being edited, assigned through DFeInstance. FillInstance writes control
        /// values into it and Validation checks it, so it must be set before any ValueChanged event
        /// fires outside the setter.
        /// </summary>
        private DFeInstanceVO _dfeInstance;

        /// <summary>
        /// Holds the configuration found by the most recent edit or remove lookup.
        /// </summary>
        private DFeConfigVO _dfeConfig;

        /// <summary>
        /// Configurations taken out of this instance by the move button, with DFeInstanceId already
        /// changed. InsertDFeConfigMoved writes them on save and then clears the list.
        /// </summary>
        private List<DFeConfigVO> _dfeConfigsMoved;

        /// <summary>
        /// True only while the DFeInstance setter loads controls. The control assignments raise
        /// ValueChanged, and this flag stops those events from marking the form dirty or filling
        /// and validating a half-loaded instance.
        /// </summary>
        private bool _setting;

        /// <summary>
        /// Dirty flag checked by FormClosing. Edits set it, and a successful save or registration
        /// clears it.
        /// </summary>
        private bool _confirmFormClosing;

        /// <summary>
        /// The caller's list, stored by reference, so adds, removals and moves here also change the
        /// caller's list. It holds the configurations shown in the grid.
        /// </summary>
        List<DFeConfigVO> _listDFeConfig;

        /// <summary>
        /// Configurations removed through the remove button. They are deleted through the service
        /// only on save, and the list is then cleared.
        /// </summary>
        List<DFeConfigVO> _listDFeConfigToRemove;

        /// <summary>
        /// Set after the first save. Without it a second save would take the insert path again,
        /// because txtId stays empty for a new instance; it also lets registration skip a repeat
        /// save.
        /// </summary>
        private bool _saved;

        public DFeInstanceDialog(List<DFeConfigVO> listDFeConfig)
        {
            InitializeComponent();

            if (RegConfig.Instance.Provider == DBProviders.Oracle)
            {
                this.panelInfo.Visible = true;
                this.pictureInfo.Visible = true;
                this.lbInfo.Visible = true;
                // Makes room for the Oracle notice panel. With the designer sizes, 327 - 73 - 1
                // gives a job panel height of 253 pixels.
                this.jobPanel.Height = this.jobPanel.Height - this.panelInfo.Height - 1;
                this.lbInfo.Text = " Recomendações:\n - Para o correto funcionamento da solução com mais de uma instância, deverá ser verificado com o DBA\n    se o valor dos processos nas configurações de banco (System) condiz com o processamento.\n - A não alteração poderá ocasionar erros na execução.";
            }

            _dfeInstanceService = (IDFeInstanceService)ConnectorMain.Instance.Factory.GetService(ServiceConst.DFeInstanceService);
            _dfeConfigService = (IDFeConfigService)ConnectorMain.Instance.Factory.GetService(ServiceConst.DFeConfigService);
            _dFeResultService = (IDFeResultService)ConnectorMain.Instance.Factory.GetService(ServiceConst.DFeResultService);
            _entryDestConsultationService = (IEntryDestConsultService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EntryDestConsultService);
            // The two side lists start empty for each dialog, so removals and moves from an
            // earlier dialog never carry over.
            _listDFeConfig = listDFeConfig;
            _listDFeConfigToRemove = new List<DFeConfigVO>();
            _dfeConfigsMoved = new List<DFeConfigVO>();

            // In the central environment the waiting-time editor is hidden, but FillInstance still
            // reads its value, so whatever the setter loaded is kept.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                labelWaitingTime.Visible = false;
                labelMinutes.Visible = false;
                txtDFeWaitingTimeAttempts.Visible = false;
            }

        }

        /// <summary>
        /// The setter requires a non-null value with InstanceConfigXml set. txtId stays empty when
        /// ControlId is 0 or less, and SaveDFeInstance treats that as an instance not yet stored.
        /// </summary>
        public DFeInstanceVO DFeInstance
        {
            get
            {
                return _dfeInstance;
            }

            set
            {
                _setting = true;

                _dfeInstance = value;
                if (_dfeInstance.ControlId > 0)
                {
                    txtId.Text = _dfeInstance.ControlId.ToString();
                }
                txtName.Text = _dfeInstance.Name;
                txtDFeConsultInterval.Value = _dfeInstance.InstanceConfigXml.DFeConsultInterval;
                chkUseRecap.Checked = _dfeInstance.InstanceConfigXml.DFeUseRecap;
                txtDFeWaitingTimeAttempts.Value = _dfeInstance.InstanceConfigXml.DFeWaitingTimeAttempts;

                // The grid is filled from the list given to the constructor, not from the instance
                // itself.
                LoadCNPJs(_listDFeConfig);

                _setting = false;
                // One fill and validation runs after all controls are loaded, since the
                // per-control events were suppressed by _setting.
                DoOperation();
            }
        }

        private void btnAddCNPJ_Click(object sender, EventArgs e)
        {
            // The sub-dialog receives the current list, presumably so it can check the new entry
            // against existing ones. It edits the new config object it is given.
            var addCNPJInstanceDialog = new AddCNPJDFeInstanceDialog(_listDFeConfig, true);

            addCNPJInstanceDialog.DFeConfig = new DFeConfigVO();

            var dialogResult = addCNPJInstanceDialog.ShowDialog();

            if (dialogResult == DialogResult.OK)
            {
                // The new config is only appended in memory. SaveDFeInstance later inserts configs
                // whose Id is 0.
                _listDFeConfig.Add(addCNPJInstanceDialog.DFeConfig);
                this.LoadCNPJs(_listDFeConfig);
                _confirmFormClosing = true;
            }

            // Runs on cancel as well, so validation is refreshed either way.
            this.DoOperation();
        }

        private void btnEditCNPJ_Click(object sender, EventArgs e)
        {
            var selectedCNPJs = gridCNPJs.Selected.Rows;

            if (selectedCNPJs == null || selectedCNPJs.Count == 0)
            {
                Utility.ShowError("Nenhum CNPJ selecionado para edição");
                return;
            }

            // When the DFe tables live in another database, editing is refused entirely. Add,
            // remove and move are not blocked by this setting.
            if (GeneralSettings.Instance.DFeConfig.DFeServiceTablesInOtherDatabase)
            {
                Utility.ShowInformation("Não será possível editar as configurações deste CNPJ, pois o processamento do DF-e encontra-se em outra base de processamento");
                return;
            }

            var editCNPJInstanceDialog = new AddCNPJDFeInstanceDialog(_listDFeConfig, false);

            // Only the first selected row is used. The grid allows single row selection only.
            var selectedCNPJRow = gridCNPJs.Selected.Rows[0];

            var cnpjConfig = selectedCNPJRow.Cells["cnpj"].Value.ToString();
            string type = selectedCNPJRow.Cells["tipoDocumento"].Value.ToString();
            // Parsing the document-kind cell works because LoadCNPJs writes
            // DocumentKind.ToString() into that column.
            var documentKind = (DFeDocumentKindEnum)Enum.Parse(typeof(DFeDocumentKindEnum), type);

            // Rows are matched on CNPJ plus document kind, because one CNPJ can appear once for
            // each kind. The CNPJ cell holds the zero-padded text from LoadCNPJs, so the stored CNPJ
            // is padded the same way before it is compared.
            _dfeConfig = _listDFeConfig.Find(d => d.Cnpj.PadLeft(14, '0') == cnpjConfig && d.DocumentKind.GetHashCode() == documentKind.GetHashCode());
            // NSU and LastConsultation are captured because the sub-dialog edits the found object
            // in place. On cancel only these two fields are put back.
            var nsu = _dfeConfig.NSU;
            var lastConsultation = _dfeConfig.LastConsultation;

            editCNPJInstanceDialog.DFeConfig = _dfeConfig;

            var dialogResult = editCNPJInstanceDialog.ShowDialog();

            if (dialogResult == DialogResult.OK)
            {
                this.LoadCNPJs(_listDFeConfig);
                _confirmFormClosing = true;
            }
            else
            {
                _dfeConfig.NSU = nsu;
                _dfeConfig.LastConsultation = lastConsultation;
            }

            this.DoOperation();
        }

        private void btnRemoveCNPJ_Click(object sender, EventArgs e)
        {
            var selectedCNPJs = gridCNPJs.Selected.Rows;

            if (selectedCNPJs == null || selectedCNPJs.Count == 0)
            {
                Utility.ShowError("Nenhum CNPJ selecionado para exclusão");
                return;
            }

            var selectedCNPJRow = gridCNPJs.Selected.Rows[0];
            var cnpjConfig = selectedCNPJRow.Cells["cnpj"].Value.ToString();
            string type = selectedCNPJRow.Cells["tipoDocumento"].Value.ToString();
            var documentKind = (DFeDocumentKindEnum)Enum.Parse(typeof(DFeDocumentKindEnum), type);

            // Same lookup as in edit: the padded CNPJ plus the document kind taken from the row.
            _dfeConfig = _listDFeConfig.Find(d => d.Cnpj.PadLeft(14, '0') == cnpjConfig && d.DocumentKind.GetHashCode() == documentKind.GetHashCode());

            // The lookup happens before the question. Answering No leaves both lists untouched.
            if (Utility.ShowQuestion("Deseja remover o CNPJ selecionado?") == DialogResult.Yes)
            {
                // The config goes on the removal list so save can call RemoveDFeConfig with its
                // Cnpj, kind and current instance id. Removing it from _listDFeConfig alone would
                // only hide it from the grid.
                _listDFeConfigToRemove.Add(_dfeConfig);
                _listDFeConfig.Remove(_dfeConfig);
                this.LoadCNPJs(_listDFeConfig);
                _confirmFormClosing = true;
            }

            this.DoOperation();
        }

        private void btnMoveCNPJ_Click(object sender, EventArgs e)
        {
            var selectedCNPJs = gridCNPJs.Selected.Rows;

            if (selectedCNPJs == null || selectedCNPJs.Count == 0)
            {
                Utility.ShowError("Nenhum CNPJ selecionado para ser movido");
                return;
            }

            // The move dialog receives the current instance and reports its choice through
            // SelectedInstanceId.
            var moveCNPJInstanceDialog = new MoveCNPJDFeInstanceDialog(_dfeInstance);

            var selectedCNPJRow = gridCNPJs.Selected.Rows[0];
            var cnpjConfig = selectedCNPJRow.Cells["cnpj"].Value.ToString();
            string type = selectedCNPJRow.Cells["tipoDocumento"].Value.ToString();
            var documentKind = (DFeDocumentKindEnum)Enum.Parse(typeof(DFeDocumentKindEnum), type);

            var dialogResult = moveCNPJInstanceDialog.ShowDialog();

            if (dialogResult == DialogResult.OK)
            {
                // The config is looked up only after the user confirms. The row values were read
                // before the dialog opened.
                var dfeConfig = _listDFeConfig.Find(d => d.Cnpj.PadLeft(14, '0') == cnpjConfig && d.DocumentKind.GetHashCode() == documentKind.GetHashCode());

                // A SelectedInstanceId of 0 falls back to this instance's Id. The config still
                // leaves the grid and is written back with this instance's Id on save.
                dfeConfig.DFeInstanceId = moveCNPJInstanceDialog.SelectedInstanceId == 0 ? _dfeInstance.Id : moveCNPJInstanceDialog.SelectedInstanceId;
                _listDFeConfig.Remove(dfeConfig);

                // Held aside until save, where InsertDFeConfigMoved inserts or updates it and
                // refreshes the target instance's configuration list.
                _dfeConfigsMoved.Add(dfeConfig);

                this.LoadCNPJs(_listDFeConfig);
                _confirmFormClosing = true;
            }
            this.DoOperation();
        }

        private void LoadCNPJs(List<DFeConfigVO> dfeConfigs)
        {
            // The table is rebuilt from scratch on every call, so the grid always mirrors the list
            // exactly.
            dtCNPJs.Clear();

            X509Certificate2 certificate = null;
            foreach (DFeConfigVO dfeConfig in dfeConfigs)
            {
                // Pads to 14 characters, for example "12345" becomes "00000000012345". The edit,
                // remove and move lookups pad the stored CNPJ the same way so they can match this
                // cell.
                string cnpj = dfeConfig.Cnpj.PadLeft(14, '0');

                try
                {
                    // Any lookup failure counts as no certificate and leaves the certificate cell
                    // empty. The variable is reassigned on every pass, so a certificate never
                    // carries over from the previous row.
                    certificate = CertificatesManager.Instance.GetCertificateByIdOrNameOrCnpj(dfeConfig.Certificate,false);
                }
                catch (Exception)
                {
                    certificate = null;
                }

                // DateTime.MinValue marks a configuration that was never consulted. It is stored
                // as null, so the date cell shows empty.
                DateTime? lastConsultation = dfeConfig.LastConsultation == DateTime.MinValue ? (DateTime?)null : dfeConfig.LastConsultation;

                var status = dfeConfig.Active == true ? "Habilitada" : "Desabilitada";

                if (certificate != null)
                {
                    // Values follow the table's column order: cnpj, certificado, nsu,
                    // dataUltimaConsulta, tipoDocumento, anteciparConsulta, status. ConsultStatus
                    // therefore fills the anteciparConsulta column.
                    dtCNPJs.Rows.Add(new object[] { cnpj, SecurityHelper.GetCertificateOriginalName(certificate), dfeConfig.NSU, lastConsultation, dfeConfig.DocumentKind.ToString(), dfeConfig.ConsultStatus, status });
                }
                else
                {
                    dtCNPJs.Rows.Add(new object[] { cnpj, string.Empty, dfeConfig.NSU, lastConsultation, dfeConfig.DocumentKind.ToString(), dfeConfig.ConsultStatus, status });
                }
            }

            // Clears the active cell and row appearances set in the designer after the table is
            // reloaded.
            gridCNPJs.DisplayLayout.Override.ActiveCellAppearance.Reset();
            gridCNPJs.DisplayLayout.Override.ActiveRowAppearance.Reset();

            // Exactly one of the last two columns is shown. The central environment shows the
            // enabled or disabled status, and any other environment shows the consult-status
            // column.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                gridCNPJs.DisplayLayout.Bands[0].Columns["anteciparConsulta"].Hidden = true;
            }
            else
            {
                gridCNPJs.DisplayLayout.Bands[0].Columns["status"].Hidden = true;
            }
        }

        /// <summary>
        /// The single entry point for copying control values into the instance and refreshing the
        /// Gravar button. It does nothing while the setter is loading.
        /// </summary>
        private void DoOperation()
        {
            if (_setting)
            {
                return;
            }

            FillInstance();
            btnSave.Enabled = Validation();
        }

        private void FillInstance()
        {
            _dfeInstance.Name = txtName.Text;
            // An empty interval editor is stored as -1 rather than 0. For example, null gives -1
            // and 15 gives 15. The editor itself accepts 0 to 99.
            _dfeInstance.InstanceConfigXml.DFeConsultInterval = string.IsNullOrWhiteSpace(txtDFeConsultInterval.Value?.ToString()) ? -1 : Convert.ToInt32(txtDFeConsultInterval.Value);
            // An empty waiting-time editor, null or DBNull, is stored as null rather than 0.
            _dfeInstance.InstanceConfigXml.DFeWaitingTimeAttempts = txtDFeWaitingTimeAttempts?.Value != null && txtDFeWaitingTimeAttempts?.Value != System.DBNull.Value ? Convert.ToInt32(txtDFeWaitingTimeAttempts?.Value) : (int?)null;
            _dfeInstance.InstanceConfigXml.DFeUseRecap = this.chkUseRecap.Checked;
        }

        /// <summary>
        /// CheckDFeInstance reports rule violations by throwing BusinessException. Its message goes
        /// to the main window's status line. Exceptions of other types are not caught here.
        /// </summary>
        private bool Validation()
        {
            try
            {
                _dfeInstanceService.CheckDFeInstance(_dfeInstance);
                ConnectorMain.Instance.ShowMessage("A instância já pode ser gravada", MessageEnum.Information);
                // The register button is enabled only for a valid instance that is not yet
                // registered.
                btnRegisterSave.Enabled = !_dfeInstance.Registered;
                return true;
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                btnRegisterSave.Enabled = false;
                return false;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveDFeInstance();
            // SaveDFeInstance already clears the flag before closing; this repeats it after the
            // call returns.
            _confirmFormClosing = false;
        }

        private void SaveDFeInstance()
        {
            var cnpjs = new List<string>();
            bool controlUpdate = false;

            // Insert path: the instance has no stored ControlId yet and this dialog has not saved
            // it.
            if (string.IsNullOrEmpty(txtId.Text) && !_saved)
            {
                // AddDFeInstance must run first so that ControlId and Id exist; the service name
                // is built from ControlId and then written by a second update. For ControlId 3 the
                // name is "JalvaTeceFormsDFeService3".
                _dfeInstanceService.AddDFeInstance(_dfeInstance);
                _dfeInstance.ServiceName = "JalvaTeceFormsDFeService" + _dfeInstance.ControlId;
                _dfeInstanceService.UpdateDFeInstance(_dfeInstance);
                this.InsertDFeConfigMoved();
                foreach (DFeConfigVO dfeConfig in _listDFeConfig)
                {
                    // On the insert path every config in the list is inserted under the new Id,
                    // whatever its own Id is.
                    dfeConfig.DFeInstanceId = _dfeInstance.Id;
                    _dfeConfigService.AddDFeConfig(dfeConfig);
                }
            }
            else
            {
                // Update path: the current list is attached to the instance before it is updated,
                // then each config is inserted or updated on its own.
                _dfeInstance.DFeConfigurations = _listDFeConfig;
                _dfeInstanceService.UpdateDFeInstance(_dfeInstance);

                // Moved configs are written before this instance's own configs.
                this.InsertDFeConfigMoved();

                foreach (DFeConfigVO dfeConfig in _listDFeConfig)
                {
                    // An Id of 0 means the config has never been stored, so it is inserted.
                    // Otherwise it is updated.
                    if (this.ValidateInsertDFeConfig(dfeConfig))
                    {
                        dfeConfig.DFeInstanceId = _dfeInstance.Id;
                        _dfeConfigService.AddDFeConfig(dfeConfig);
                    }
                    else
                    {
                        dfeConfig.DFeInstanceId = _dfeInstance.Id;
                        
                        if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        {
                            // In the central environment, an active config last consulted one hour
                            // or more ago is skipped entirely. For example, a consult at 10:00
                            // checked at 11:15 gives 1.25 hours and is skipped, while a consult at
                            // 10:30 gives 0.75 hours and is updated. A never-consulted active
                            // config (MinValue) is always skipped here.
                            if (DateTime.Now.Subtract(dfeConfig.LastConsultation).TotalHours >= 1 && dfeConfig.Active)
                            {
                                cnpjs.Add(dfeConfig.Cnpj);
                                controlUpdate = true;
                                continue;
                            }
                        }

                        // For an existing config the order is: update it, push its NSU into the
                        // destination consultation items, then remove result documents for its
                        // CNPJ and NSU.
                        _dfeConfigService.UpdateDFeConfig(dfeConfig);

                        this.UpdateDestConsultation(dfeConfig);
                        this.RemoveDFeResultDocuments(dfeConfig);
                    }
                }

            }

            // The notice about skipped CNPJs is shown once, after the whole loop.
            ShowControlUpdate(cnpjs, controlUpdate);

            // Removals run on both paths, after all inserts and updates. Each uses the instance id
            // the removed config carried.
            foreach (DFeConfigVO dfeconfig in _listDFeConfigToRemove)
            {
                _dfeConfigService.RemoveDFeConfig(dfeconfig.Cnpj, dfeconfig.DocumentKind, dfeconfig.DFeInstanceId);
            }

            // Cleared so that a later save does not repeat the deletions.
            _listDFeConfigToRemove.Clear();
            _saved = true;
            this.DoOperation();
            ConnectorMain.Instance.ShowMessage("Instância salva com sucesso", MessageEnum.Information);
            _confirmFormClosing = false;
            // Close raises FormClosing, which skips the confirmation because the dirty flag was
            // just cleared.
            Close();
        }

        /// <summary>
        /// Lists the skipped CNPJs padded to 14 characters, or only their count when there are 30
        /// or more. For example, 5 skipped CNPJs give a five-line list, while exactly 30 or 40 give
        /// the count message.
        /// </summary>
        private static void ShowControlUpdate(List<string> cnpjs, bool controlUpdate)
        {
            if (controlUpdate)
            {
                StringBuilder stringBuilder = new StringBuilder();
                var countCnpj = 0;

                foreach (var cnpj in cnpjs)
                {
                    var cnpjFormat = cnpj.PadLeft(14, '0');
                    stringBuilder.AppendLine(cnpjFormat);
                    countCnpj++;
                    if (countCnpj >= 30) break;
                }

                if (countCnpj >= 30)
                {
                    Utility.ShowInformation($"Uma nova consulta DF-e está próxima e {cnpjs.Count} CNPJ(s) não serão alterado(s)");
                    return;
                }

                Utility.ShowInformation("Uma nova consulta DF-e está próxima e os parâmetros não serão alterados para o(s) CNPJ(s):\n"
                  + stringBuilder.ToString());

            }
        }

        private void UpdateDestConsultation(DFeConfigVO dfeConfig)
        {
            // NFe queries use models "1,6", and every other kind uses "9".
            string modelDoc = dfeConfig.DocumentKind == DFeDocumentKindEnum.NFe ? "1,6" : "9";
            // The result is cast to List, so the service must return a List<DFeConsultVO>.
            var itensConsult = (List<DFeConsultVO>)_entryDestConsultationService.GetConsultItemsByCNPJ(dfeConfig.Cnpj.ToString(), modelDoc);

            foreach (var item in itensConsult)
            {
                // Every matching item takes the config's NSU and a last-consultation time of one
                // hour before now.
                item.Nsu = dfeConfig.NSU;
                item.LastConsultation = DateTime.Now.AddHours(-1);
                _entryDestConsultationService.UpdateDestConsultItem(item);
            }
        }

        private void RemoveDFeResultDocuments(DFeConfigVO dfeConfig)
        {
            // The NFe kind maps to the NFe result kinds, and any other kind maps to the MDFe
            // result kinds.
            DFeReturnKindEnum[] dfeReturnKinds = dfeConfig.DocumentKind == DFeDocumentKindEnum.NFe ? DFeHelper.GetNFeReturnKinds() : DFeHelper.GetDFeResultMDFeKinds();
            // Which documents are removed relative to this NSU is decided by the result service.
            _dFeResultService.RemoveDocumentsByCNPJAndReturnKind(dfeConfig.Cnpj, dfeConfig.NSU, dfeReturnKinds);
        }

        /// <summary>
        /// Each moved config is written first. The target instance is then reloaded by the config's
        /// DFeInstanceId and its DFeConfigurations re-read from the service before the update, so
        /// the re-read list includes the config just written.
        /// </summary>
        private void InsertDFeConfigMoved()
        {
            foreach (DFeConfigVO dfeConfig in this._dfeConfigsMoved)
            {
                if (this.ValidateInsertDFeConfig(dfeConfig))
                {
                    _dfeConfigService.AddDFeConfig(dfeConfig);
                }
                else
                {
                    _dfeConfigService.UpdateDFeConfig(dfeConfig);
                }

                var dfeInstace = _dfeInstanceService.FindDFeInstanceById(dfeConfig.DFeInstanceId);
                dfeInstace.DFeConfigurations = _dfeConfigService.GetDFeConfigsFromDFeInstance(dfeConfig.DFeInstanceId, false);
                _dfeInstanceService.UpdateDFeInstance(dfeInstace);

            }

            // Cleared so that a second save, for example save then register, does not write the
            // moves again.
            this._dfeConfigsMoved.Clear();
        }

        /// <summary>
        /// An Id of 0 is the only test for "not yet stored"; the same test drives both
        /// insert-or-update loops.
        /// </summary>
        private bool ValidateInsertDFeConfig(DFeConfigVO dfeConfig)
        {
            return dfeConfig.Id == 0;
        }

        /// <summary>
        /// Shared handler for the name, interval and waiting-time editors and the checkbox. Events
        /// during the setter still reach DoOperation, which returns early.
        /// </summary>
        private void ValueChanged(object sender, EventArgs e)
        {
            if (!_setting)
            {
                _confirmFormClosing = true;
            }
            DoOperation();
        }

        /// <summary>
        /// The close button has DialogResult Cancel, so closing with unsaved edits goes through the
        /// confirmation. Otherwise only the status message is cleared.
        /// </summary>
        private void DFeInstanceDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
        }

        /// <summary>
        /// Needs administrator rights for the registry write. btnRegisterSave_Click checks this
        /// before calling it.
        /// </summary>
        public void RegisterDFeInstance()
        {
            string servicePath = string.Empty;
            string arguments;
            int totalInstance;

            // Instances after the first run from their own folder "eFormsDFe<ControlId>", which
            // holds copies of the exe, dll, xml and config files. Files already in an existing
            // folder are overwritten.
            if (_dfeInstance.ControlId > 1)
            {
                List<string> files = new List<string>();
                // Only files directly in DFeFolder are collected; subfolders are not searched.
                files.AddRange(Directory.GetFiles(RegConfig.Instance.DFeFolder, "*.exe"));
                files.AddRange(Directory.GetFiles(RegConfig.Instance.DFeFolder, "*.dll"));
                files.AddRange(Directory.GetFiles(RegConfig.Instance.DFeFolder, "*.xml"));
                files.AddRange(Directory.GetFiles(RegConfig.Instance.DFeFolder, "*.config"));

                var dfeDir = "eFormsDFe" + _dfeInstance.ControlId;
                var dfeDirectory = Path.Combine(RegConfig.Instance.DFeFolder, dfeDir);

                if (!Directory.Exists(dfeDirectory))
                {
                    Directory.CreateDirectory(dfeDirectory);
                }

                foreach (var file in files)
                {
                    var fileName = Path.GetFileName(file);
                    if (fileName.Contains("JalvaTec.eForms.DFeService.exe"))
                    {
                        // "JalvaTec.eForms.DFeService.exe" becomes
                        // "JalvaTec.eForms.DFeService.3.exe" for ControlId 3. Replace changes every
                        // "exe" in the name, so a related file such as an .exe.config gets the
                        // number in both places.
                        fileName = fileName.Replace("exe", _dfeInstance.ControlId + ".exe");
                        // Only a name ending in exe becomes the service path. If no such file is
                        // found, servicePath stays empty and is passed to the tool as is.
                        if (fileName.EndsWith("exe"))
                        {
                            servicePath = Path.Combine(dfeDirectory, fileName);
                        }
                    }

                    // Every collected file is copied, renamed or not, and an existing copy is
                    // overwritten.
                    System.IO.File.Copy(file, Path.Combine(dfeDirectory, fileName), true);
                }
                
            }
            else
            {
                servicePath = Path.Combine(RegConfig.Instance.DFeFolder, "JalvaTec.eForms.DFeService.exe");
            }

            var toolSIApp = Path.Combine(RegConfig.Instance.InstallLocation, "Componentes\\ToolSI.exe");
            arguments = "/s /i /t:2 /name:{0} /display:\"{1}\"  /filepath:\"{2}\"";
            // For ControlId 3 this passes the instance's ServiceName (for example
            // "JalvaTeceFormsDFeService3"), the display name "JalvaTec e-Forms DFe 3" and the
            // copied executable's path.
            arguments = string.Format(arguments, _dfeInstance.ServiceName, "JalvaTec e-Forms DFe " + _dfeInstance.ControlId, servicePath);
            Utility.ExecuteProcess(toolSIApp, arguments);

            RegistryKey rk = Registry.LocalMachine.OpenSubKey(DomainManager.Instance().VirtualPath + "\\DFe", true);
            // InstanceTotal defaults to 1 when absent and is written back as a string. For
            // example, "2" becomes "3", and a missing value becomes "2". It increases on every
            // registration.
            totalInstance = int.Parse(rk.GetValue("InstanceTotal", 1).ToString());
            totalInstance++;
            rk.SetValue("InstanceTotal", totalInstance.ToString());

            // Persisting Registered keeps the register button disabled the next time this instance
            // is validated.
            _dfeInstance.Registered = true;
            _dfeInstanceService.UpdateDFeInstance(_dfeInstance);

            this.btnRegisterSave.Enabled = false;
            this.btnSave.Enabled = false;

            ConnectorMain.Instance.ShowMessage("Instância registrada com sucesso.", MessageEnum.Information);
            _confirmFormClosing = false;
            Close();
        }

        private void btnRegisterSave_Click(object sender, EventArgs e)
        {
            // Without elevation the app offers to restart itself through the "runas" verb and
            // exits at once on Yes, so unsaved edits in this dialog are lost.
            if (!Utility.IsRunAsAdmin())
            {
                ProcessStartInfo proc = new ProcessStartInfo();
                proc.UseShellExecute = true;
                proc.WorkingDirectory = Environment.CurrentDirectory;
                proc.FileName = Assembly.GetEntryAssembly().CodeBase;
                proc.Verb = "runas";

                try
                {
                    if (Utility.ShowQuestion("Necessário executar Connector Settings como Administrador, deseja reiniciá-lo?") == DialogResult.Yes)
                    {
                        Process.Start(proc);

                        Environment.Exit(Environment.ExitCode);
                    }
                }
                catch
                {
                }
            }
            else
            {
                if (!_saved)
                {
                    // Saving first is what gives a new instance its ControlId and ServiceName,
                    // which registration needs for the folder, file and service names.
                    SaveDFeInstance();
                }
                RegisterDFeInstance();
                _confirmFormClosing = false;
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer's component container only on an explicit dispose; the base class
            // releases the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtCNPJs", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("cnpj");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("certificado");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("nsu");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("dataUltimaConsulta");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("tipoDocumento");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("anteciparConsulta", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DFeInstanceDialog));
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblId = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnRegisterSave = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.jobPanel = new Infragistics.Win.Misc.UltraGroupBox();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.gridCNPJs = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dsCNPJs = new System.Data.DataSet();
            this.dtCNPJs = new System.Data.DataTable();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnAddCNPJ = new System.Windows.Forms.ToolStripButton();
            this.btnEditCNPJ = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveCNPJ = new System.Windows.Forms.ToolStripButton();
            this.btnMoveCNPJ = new System.Windows.Forms.ToolStripButton();
            this.txtDFeConsultInterval = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblSegundos = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelInfo = new System.Windows.Forms.Panel();
            this.pictureInfo = new System.Windows.Forms.PictureBox();
            this.lbInfo = new Infragistics.Win.Misc.UltraLabel();
            this.txtDFeWaitingTimeAttempts = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.labelMinutes = new System.Windows.Forms.Label();
            this.labelWaitingTime = new System.Windows.Forms.Label();
            this.chkUseRecap = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobPanel)).BeginInit();
            this.jobPanel.SuspendLayout();
            this.controlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridCNPJs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCNPJs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCNPJs)).BeginInit();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDFeConsultInterval)).BeginInit();
            this.panelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDFeWaitingTimeAttempts)).BeginInit();
            this.SuspendLayout();
            // 
            // txtName
            // 
            appearance10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance10;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtName.Location = new System.Drawing.Point(52, 41);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(550, 21);
            this.txtName.TabIndex = 25;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // txtId
            // 
            appearance15.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance15.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance15.ForeColorDisabled = System.Drawing.Color.White;
            appearance15.TextHAlignAsString = "Right";
            appearance15.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance15;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(52, 12);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(51, 21);
            this.txtId.TabIndex = 24;
            this.txtId.TabStop = false;
            // 
            // lblId
            // 
            this.lblId.AutoSize = true;
            this.lblId.Location = new System.Drawing.Point(9, 15);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(17, 14);
            this.lblId.TabIndex = 27;
            this.lblId.Text = "Id:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(9, 44);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 26;
            this.ultraLabel2.Text = "Nome:";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(608, 471);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 30;
            this.btnClose.Text = "Fechar";
            // 
            // btnRegisterSave
            // 
            this.btnRegisterSave.Location = new System.Drawing.Point(360, 471);
            this.btnRegisterSave.Name = "btnRegisterSave";
            this.btnRegisterSave.Size = new System.Drawing.Size(139, 23);
            this.btnRegisterSave.TabIndex = 28;
            this.btnRegisterSave.Text = "Gravar/Registrar serviço";
            this.btnRegisterSave.Click += new System.EventHandler(this.btnRegisterSave_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(505, 471);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 23);
            this.btnSave.TabIndex = 29;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // jobPanel
            // 
            this.jobPanel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.jobPanel.Controls.Add(this.controlPanel);
            this.jobPanel.Controls.Add(this.toolStrip);
            this.jobPanel.Location = new System.Drawing.Point(13, 138);
            this.jobPanel.Name = "jobPanel";
            this.jobPanel.Size = new System.Drawing.Size(678, 327);
            this.jobPanel.TabIndex = 31;
            this.jobPanel.Text = "CNPJs";
            // 
            // controlPanel
            // 
            this.controlPanel.Controls.Add(this.gridCNPJs);
            this.controlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlPanel.Location = new System.Drawing.Point(1, 41);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(676, 285);
            this.controlPanel.TabIndex = 4;
            // 
            // gridCNPJs
            // 
            this.gridCNPJs.DataMember = "dtCNPJs";
            this.gridCNPJs.DataSource = this.dsCNPJs;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridCNPJs.DisplayLayout.Appearance = appearance1;
            this.gridCNPJs.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn5.Header.VisiblePosition = 4;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6});
            this.gridCNPJs.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridCNPJs.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridCNPJs.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.gridCNPJs.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance21.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridCNPJs.DisplayLayout.GroupByBox.BandLabelAppearance = appearance21;
            this.gridCNPJs.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance11.BackColor2 = System.Drawing.SystemColors.Control;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance11.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridCNPJs.DisplayLayout.GroupByBox.PromptAppearance = appearance11;
            this.gridCNPJs.DisplayLayout.MaxColScrollRegions = 1;
            this.gridCNPJs.DisplayLayout.MaxRowScrollRegions = 1;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridCNPJs.DisplayLayout.Override.ActiveCellAppearance = appearance8;
            appearance3.BackColor = System.Drawing.SystemColors.Highlight;
            appearance3.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridCNPJs.DisplayLayout.Override.ActiveRowAppearance = appearance3;
            this.gridCNPJs.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridCNPJs.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridCNPJs.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridCNPJs.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridCNPJs.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridCNPJs.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridCNPJs.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridCNPJs.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridCNPJs.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridCNPJs.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridCNPJs.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridCNPJs.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridCNPJs.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridCNPJs.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridCNPJs.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridCNPJs.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridCNPJs.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridCNPJs.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this.gridCNPJs.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance6.BorderColor = System.Drawing.Color.Silver;
            appearance6.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridCNPJs.DisplayLayout.Override.CellAppearance = appearance6;
            this.gridCNPJs.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridCNPJs.DisplayLayout.Override.CellPadding = 0;
            appearance16.BackColor = System.Drawing.SystemColors.Control;
            appearance16.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance16.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance16.BorderColor = System.Drawing.SystemColors.Window;
            this.gridCNPJs.DisplayLayout.Override.GroupByRowAppearance = appearance16;
            appearance17.TextHAlignAsString = "Left";
            this.gridCNPJs.DisplayLayout.Override.HeaderAppearance = appearance17;
            this.gridCNPJs.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridCNPJs.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance18.BackColor = System.Drawing.SystemColors.Window;
            appearance18.BorderColor = System.Drawing.Color.Silver;
            this.gridCNPJs.DisplayLayout.Override.RowAppearance = appearance18;
            this.gridCNPJs.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.gridCNPJs.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridCNPJs.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridCNPJs.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridCNPJs.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridCNPJs.DisplayLayout.Override.TemplateAddRowAppearance = appearance4;
            this.gridCNPJs.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridCNPJs.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridCNPJs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridCNPJs.Location = new System.Drawing.Point(0, 0);
            this.gridCNPJs.Name = "gridCNPJs";
            this.gridCNPJs.Size = new System.Drawing.Size(676, 285);
            this.gridCNPJs.TabIndex = 4;
            this.gridCNPJs.Text = "ultraGrid1";
            // 
            // dsCNPJs
            // 
            this.dsCNPJs.DataSetName = "NewDataSet";
            this.dsCNPJs.Tables.AddRange(new System.Data.DataTable[] {
            this.dtCNPJs});
            // 
            // dtCNPJs
            // 
            this.dtCNPJs.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn8,
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4,
            this.dataColumn5,
            this.dataColumn6});
            this.dtCNPJs.TableName = "dtCNPJs";
            // 
            // dataColumn8
            // 
            this.dataColumn8.Caption = "CNPJ";
            this.dataColumn8.ColumnName = "cnpj";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Certificado";
            this.dataColumn1.ColumnName = "certificado";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "NSU";
            this.dataColumn2.ColumnName = "nsu";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Data da última consulta";
            this.dataColumn3.ColumnName = "dataUltimaConsulta";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Tipo do documento";
            this.dataColumn4.ColumnName = "tipoDocumento";
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "Antecipar Consulta";
            this.dataColumn5.ColumnName = "anteciparConsulta";
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "Situação";
            this.dataColumn6.ColumnName = "status";
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddCNPJ,
            this.btnEditCNPJ,
            this.btnRemoveCNPJ,
            this.btnMoveCNPJ});
            this.toolStrip.Location = new System.Drawing.Point(1, 16);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(676, 25);
            this.toolStrip.TabIndex = 3;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnAddCNPJ
            // 
            this.btnAddCNPJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddCNPJ.Image = ((System.Drawing.Image)(resources.GetObject("btnAddCNPJ.Image")));
            this.btnAddCNPJ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddCNPJ.Name = "btnAddCNPJ";
            this.btnAddCNPJ.Size = new System.Drawing.Size(23, 22);
            this.btnAddCNPJ.Text = "Adicionar CNPJ";
            this.btnAddCNPJ.Click += new System.EventHandler(this.btnAddCNPJ_Click);
            // 
            // btnEditCNPJ
            // 
            this.btnEditCNPJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditCNPJ.Image = ((System.Drawing.Image)(resources.GetObject("btnEditCNPJ.Image")));
            this.btnEditCNPJ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditCNPJ.Name = "btnEditCNPJ";
            this.btnEditCNPJ.Size = new System.Drawing.Size(23, 22);
            this.btnEditCNPJ.Text = "Editar CNPJ";
            this.btnEditCNPJ.Click += new System.EventHandler(this.btnEditCNPJ_Click);
            // 
            // btnRemoveCNPJ
            // 
            this.btnRemoveCNPJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveCNPJ.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveCNPJ.Image")));
            this.btnRemoveCNPJ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveCNPJ.Name = "btnRemoveCNPJ";
            this.btnRemoveCNPJ.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveCNPJ.Text = "Remover CNPJ";
            this.btnRemoveCNPJ.Click += new System.EventHandler(this.btnRemoveCNPJ_Click);
            // 
            // btnMoveCNPJ
            // 
            this.btnMoveCNPJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnMoveCNPJ.Image = ((System.Drawing.Image)(resources.GetObject("btnMoveCNPJ.Image")));
            this.btnMoveCNPJ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMoveCNPJ.Name = "btnMoveCNPJ";
            this.btnMoveCNPJ.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnMoveCNPJ.Size = new System.Drawing.Size(30, 22);
            this.btnMoveCNPJ.ToolTipText = "Mover CNPJ para outra instância";
            this.btnMoveCNPJ.Click += new System.EventHandler(this.btnMoveCNPJ_Click);
            // 
            // txtDFeConsultInterval
            // 
            this.txtDFeConsultInterval.AlwaysInEditMode = true;
            appearance14.BackColor = System.Drawing.Color.White;
            this.txtDFeConsultInterval.Appearance = appearance14;
            this.txtDFeConsultInterval.BackColor = System.Drawing.Color.White;
            this.txtDFeConsultInterval.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtDFeConsultInterval.Location = new System.Drawing.Point(227, 67);
            this.txtDFeConsultInterval.MaskInput = "nn";
            this.txtDFeConsultInterval.MaxValue = 99;
            this.txtDFeConsultInterval.MinValue = 0;
            this.txtDFeConsultInterval.Name = "txtDFeConsultInterval";
            this.txtDFeConsultInterval.Nullable = true;
            this.txtDFeConsultInterval.PromptChar = ' ';
            this.txtDFeConsultInterval.Size = new System.Drawing.Size(27, 21);
            this.txtDFeConsultInterval.TabIndex = 81;
            this.txtDFeConsultInterval.Value = null;
            this.txtDFeConsultInterval.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // lblSegundos
            // 
            this.lblSegundos.AutoSize = true;
            this.lblSegundos.Location = new System.Drawing.Point(260, 71);
            this.lblSegundos.Name = "lblSegundos";
            this.lblSegundos.Size = new System.Drawing.Size(53, 13);
            this.lblSegundos.TabIndex = 80;
            this.lblSegundos.Text = "segundos";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(215, 13);
            this.label1.TabIndex = 79;
            this.label1.Text = "Intervalo entre as chamadas do WS de DFe";
            // 
            // panelInfo
            // 
            this.panelInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.panelInfo.Controls.Add(this.pictureInfo);
            this.panelInfo.Controls.Add(this.lbInfo);
            this.panelInfo.Location = new System.Drawing.Point(14, 392);
            this.panelInfo.Name = "panelInfo";
            this.panelInfo.Size = new System.Drawing.Size(676, 73);
            this.panelInfo.TabIndex = 83;
            this.panelInfo.Visible = false;
            // 
            // pictureInfo
            // 
            this.pictureInfo.Image = ((System.Drawing.Image)(resources.GetObject("pictureInfo.Image")));
            this.pictureInfo.Location = new System.Drawing.Point(13, 20);
            this.pictureInfo.Name = "pictureInfo";
            this.pictureInfo.Size = new System.Drawing.Size(28, 32);
            this.pictureInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureInfo.TabIndex = 3;
            this.pictureInfo.TabStop = false;
            this.pictureInfo.Visible = false;
            // 
            // lbInfo
            // 
            this.lbInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbInfo.Appearance = appearance13;
            appearance13.TextVAlignAsString = "Middle";
            this.lbInfo.Location = new System.Drawing.Point(47, 3);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(716, 67);
            this.lbInfo.TabIndex = 2;
            this.lbInfo.Text = "info";
            this.lbInfo.Visible = false;
            // 
            // txtDFeWaitingTimeAttempts
            // 
            this.txtDFeWaitingTimeAttempts.AlwaysInEditMode = true;
            appearance12.BackColor = System.Drawing.Color.White;
            this.txtDFeWaitingTimeAttempts.Appearance = appearance12;
            this.txtDFeWaitingTimeAttempts.BackColor = System.Drawing.Color.White;
            this.txtDFeWaitingTimeAttempts.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtDFeWaitingTimeAttempts.Location = new System.Drawing.Point(397, 109);
            this.txtDFeWaitingTimeAttempts.MaxValue = 999;
            this.txtDFeWaitingTimeAttempts.MinValue = 0;
            this.txtDFeWaitingTimeAttempts.Name = "txtDFeWaitingTimeAttempts";
            this.txtDFeWaitingTimeAttempts.Nullable = true;
            this.txtDFeWaitingTimeAttempts.PromptChar = ' ';
            this.txtDFeWaitingTimeAttempts.Size = new System.Drawing.Size(68, 21);
            this.txtDFeWaitingTimeAttempts.TabIndex = 95;
            this.txtDFeWaitingTimeAttempts.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // labelMinutes
            // 
            this.labelMinutes.AutoSize = true;
            this.labelMinutes.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelMinutes.Location = new System.Drawing.Point(471, 113);
            this.labelMinutes.Name = "labelMinutes";
            this.labelMinutes.Size = new System.Drawing.Size(43, 13);
            this.labelMinutes.TabIndex = 93;
            this.labelMinutes.Text = "minutos";
            // 
            // labelWaitingTime
            // 
            this.labelWaitingTime.AutoSize = true;
            this.labelWaitingTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelWaitingTime.Location = new System.Drawing.Point(25, 113);
            this.labelWaitingTime.Name = "labelWaitingTime";
            this.labelWaitingTime.Size = new System.Drawing.Size(370, 13);
            this.labelWaitingTime.TabIndex = 92;
            this.labelWaitingTime.Text = "Tempo de Espera para Consulta após a vinculação da Ciência da Operação:";
            // 
            // chkUseRecap
            // 
            this.chkUseRecap.AutoSize = true;
            this.chkUseRecap.Location = new System.Drawing.Point(9, 93);
            this.chkUseRecap.Name = "chkUseRecap";
            this.chkUseRecap.Size = new System.Drawing.Size(258, 17);
            this.chkUseRecap.TabIndex = 90;
            this.chkUseRecap.Text = "Habilitar controle de falha de numeração de NSU";
            this.chkUseRecap.UseVisualStyleBackColor = true;
            this.chkUseRecap.CheckedChanged += new System.EventHandler(this.ValueChanged);
            // 
            // DFeInstanceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(703, 503);
            this.Controls.Add(this.txtDFeWaitingTimeAttempts);
            this.Controls.Add(this.labelMinutes);
            this.Controls.Add(this.labelWaitingTime);
            this.Controls.Add(this.chkUseRecap);
            this.Controls.Add(this.panelInfo);
            this.Controls.Add(this.txtDFeConsultInterval);
            this.Controls.Add(this.lblSegundos);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.jobPanel);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRegisterSave);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.lblId);
            this.Controls.Add(this.ultraLabel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DFeInstanceDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Instância DFe";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DFeInstanceDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.jobPanel)).EndInit();
            this.jobPanel.ResumeLayout(false);
            this.jobPanel.PerformLayout();
            this.controlPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridCNPJs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCNPJs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCNPJs)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDFeConsultInterval)).EndInit();
            this.panelInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDFeWaitingTimeAttempts)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        /// <summary>
        /// Read-only; it is empty for an instance that has never been stored.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraLabel lblId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnRegisterSave;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private Infragistics.Win.Misc.UltraGroupBox jobPanel;
        private System.Windows.Forms.Panel controlPanel;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton btnAddCNPJ;
        private System.Windows.Forms.ToolStripButton btnRemoveCNPJ;
        private System.Windows.Forms.ToolStripButton btnMoveCNPJ;
        private System.Data.DataSet dsCNPJs;
        /// <summary>
        /// Its column order must match the object arrays built in LoadCNPJs.
        /// </summary>
        private System.Data.DataTable dtCNPJs;
        private System.Data.DataColumn dataColumn8;
        /// <summary>
        /// Bound to dtCNPJs, read-only, with one selected row at most.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid gridCNPJs;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Windows.Forms.ToolStripButton btnEditCNPJ;
        private System.Data.DataColumn dataColumn4;
        /// <summary>
        /// Nullable, 0 to 99 seconds. An empty value is stored as -1 by FillInstance.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtDFeConsultInterval;
        private System.Windows.Forms.Label lblSegundos;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panelInfo;
        private System.Windows.Forms.PictureBox pictureInfo;
        private Infragistics.Win.Misc.UltraLabel lbInfo;
        /// <summary>
        /// Nullable, 0 to 999 minutes. An empty value is stored as null by FillInstance.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtDFeWaitingTimeAttempts;
        private System.Windows.Forms.Label labelMinutes;
        private System.Windows.Forms.Label labelWaitingTime;
        private System.Windows.Forms.CheckBox chkUseRecap;
        private System.Data.DataColumn dataColumn5;
        private System.Data.DataColumn dataColumn6;
        #endregion
    }
}
