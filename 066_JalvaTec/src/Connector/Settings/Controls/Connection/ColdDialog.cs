namespace JalvaTec.Connector.Settings.Controls.Connection
{
    using log4net;

    using JalvaTec.Connector.Settings.Main;
    using JalvaTec.Connector.Settings.Util;
    using JalvaTec.Core.DAL;
    using JalvaTec.Core.Service;
    using JalvaTec.eForms.Connector.Settings.Controls.General;
    using JalvaTec.eForms.Services.Business.ExportFileFormat;
    using JalvaTec.eForms.VO;
    using JalvaTec.eForms.VO.ExportFileFormat;
    using JalvaTec.Services.Business;
    using JalvaTec.Services.Business.Cold;
    using JalvaTec.Services.Business.Config;
    using JalvaTec.Services.Business.OutputConnection;
    using JalvaTec.Services.Util;
    using JalvaTec.Util.Log;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;

    using Infragistics.Win;
    using Infragistics.Win.UltraWinListView;

    using JalvaTec.Util;

    /// <summary>
    /// Classe que será referenciada em todos os formulários onde há a necessidade de cadastrar os formulários que irão fazer parte da conexão.
    /// </summary>
    public partial class ColdDialog : Form
    {
        #region Constantes

        /// <summary>
        /// Sufixo para o nome da tabela de eventos.
        /// </summary>
        private readonly string EventName = "_EVT";

        /// <summary>
        /// Sufixo para o nome da tabela de inutilizações.
        /// </summary>
        private readonly string InutName = "_INUT";

        /// <summary>
        /// Sufixo para o nome da tabela de comprovante de entrega.
        /// </summary>
        private readonly string DeliveryName = "_COMP";

        #endregion

        /// <summary>
        /// Lista de colunas selecionadas.
        /// </summary>
        private List<ColdFieldVO> _selectedCSVColumns = new List<ColdFieldVO>();

        /// <summary>
        /// Log da classe
        /// </summary>
        private readonly ILog _log = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);

        #region Atributos

        /// <summary>
        /// Indica se a conexão já foi salva.
        /// </summary>
        private bool _saved;

        /// <summary>
        /// Indica se deve ser confirmado o fechamento do formulário.
        /// </summary>
        private bool _confirmFormClosing;

        /// <summary>
        /// Conexão Cold manipulada na janela.
        /// </summary>
        private ColdConnectionVO _cold;

        /// <summary>
        /// Metadados da conexão.
        /// </summary>
        private ColdMetadataVO _coldmetadata;

        /// <summary>
        /// Metadados originais da conexão.
        /// </summary>
        private ColdMetadataVO _coldmetadataoriginal;

        /// <summary>
        /// Metadados alterados da conexão.
        /// </summary>
        private ColdMetadataVO _coldmetadataalterado;

        /// <summary>
        /// Campos dos metadados que devem ser alterados.
        /// </summary>
        private ColdMetadataVO _coldmetadataalterar;

        /// <summary>
        /// Indica se os controles estão sendo preenchidos.
        /// </summary>
        private bool setting;

        /// <summary>
        /// Serviço de conexões de saída.
        /// </summary>
        private IOutputConnectionService service;

        /// <summary>
        /// Serviço do Cold.
        /// </summary>
        private IColdService _coldService;

        /// <summary>
        /// Xml dos metadados.
        /// </summary>
        private string XmlReturned;

        /// <summary>
        /// Nome atual da tabela.
        /// </summary>
        private string NometabelaAtual;

        /// <summary>
        /// String de conexão com o banco de dados.
        /// </summary>
        private string DatabaseConnection;

        /// <summary>
        /// String de conexão com o banco de dados do web service.
        /// </summary>
        private string WSDatabaseConnection;

        /// <summary>
        /// Serviço de configurações.
        /// </summary>
        private IConfigService _configService;

        /// <summary>
        /// Serviço do Cold do conector.
        /// </summary>
        private IColdService _connectorColdService;

        /// <summary>
        /// Serviço de formatos de exportação de arquivos.
        /// </summary>
        private IExportFileFormatService _exportFileFormatService;

        /// <summary>
        /// Lista de formatos de exportação de arquivos.
        /// </summary>
        private List<ExportFileFormatVO> _exportFileFormatList;

        /// <summary>
        /// Provedor do banco de dados.
        /// </summary>
        private DBProviders _provider;

        /// <summary>
        /// Provedor do banco de dados do web service.
        /// </summary>
        private DBProviders _providerWS;

        #endregion

        #region Construtores

        /// <summary>
        /// Default Constructor do Formaulário de Conexão.
        /// </summary>
        public ColdDialog()
        {
            this._exportFileFormatList = new List<ExportFileFormatVO>();
            // Both flags start false. The caller sets them after construction.
            this.NewCold = false;
            this.SaveCompile = false;

            this.InitializeComponent();

            // Empty metadata objects mean the field loops below never see null before metadata is
            // loaded.
            this._coldmetadata = new ColdMetadataVO();
            this._coldmetadataoriginal = new ColdMetadataVO();
            this._coldmetadataalterar = new ColdMetadataVO();

            this.service =
                (IOutputConnectionService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(
                    ServiceConst.OutputConnection);
            this._coldService =
                (IColdService)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory.GetService(
                    ServiceConst.Cold);

            this._exportFileFormatService =
                (IExportFileFormatService)ConnectorMain.Instance.Factory.GetService(
                    ServiceConst.ExportFileFormatService);
            this.LoadExportFileFormatOptions();

            // Gives the Cold service empty connection data until DoOperation supplies _cold.
            this._coldService.ConnectionData = new ColdConnectionVO();

            this._connectorColdService = (IColdService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);
            this._configService = (IConfigService)ConnectorServiceFactory.Instance.GetService(ServiceConst.Config);

            // Evaluated only once, when the dialog is built. A later change to the global
            // configuration does not re-enable the checkbox while the dialog is open.
            this.chkGeneratePdfXml.Enabled = this.EnablePdfXmlDocsConfiguration();
        }

        /// <summary>
        /// Método que adiciona os opções de formatos de exportação de arquivos de autorização na lista exibida ao usuário.
        /// </summary>
        private void LoadExportFileFormatOptions()
        {
            // Row 0 with id 0 and an empty name is the "no format" choice. GetExportFileFormatId
            // maps it back to 0.
            this.dtExportFileFormat.Rows.Clear();
            this.dtExportFileFormat.Rows.Add(new object[] { 0, string.Empty });

            this._exportFileFormatList = this._exportFileFormatService.GetAll();

            foreach (ExportFileFormatVO exportFile in this._exportFileFormatList)
            {
                this.dtExportFileFormat.Rows.Add(new object[] { exportFile.Id, exportFile.Name });
            }
        }

        /// <summary>
        /// Método para verificar se as configurações de geração de arquivos em momento residem na tabela eform_config_cold.
        /// </summary>
        /// <returns>A booleano que indica se as configurações estão na tabela.</returns>
        private bool EnablePdfXmlDocsConfiguration()
        {
            var coldConfig = GeneralSettings.Instance.ColdConfig;
            // PDF/XML generation can be turned on only when the global Cold configuration has a
            // connection string for the file generator.
            return coldConfig != null && !string.IsNullOrWhiteSpace(coldConfig.FileGeneratorDabaseConnection.ConnectionString);
        }
        #endregion

        #region propriedades

        /// <summary>
        /// Conexão que está sendo manipulada na janela.
        /// <para>Tag: Connection</para>
        /// </summary>
        public ColdConnectionVO Cold
        {
            get
            {
                return this._cold;
            }
            set
            {
                this._cold = value;

                // A stored connection shows its values; setting keeps the filling from counting as the user's edits.
                if (value.id > 0)
                {
                    this.setting = true;
                    this.txtId.Text = value.id.ToString();
                    this.txtName.Value = value.name;
                    this.txtWebService.Value = value.webServiceAddress;
                    this.txttablename.Value = value.tablename;
                    this.NometabelaAtual = value.tablename;
                    this.DatabaseConnection = value.databaseConnection;
                    this._provider = value.providerKind;
                    this.txtConnection.Text = this.MaskPassword(value.databaseConnection ?? string.Empty);
                    this.WSDatabaseConnection = value.WSDatabaseConnection;
                    this._providerWS = value.WSProviderKind;
                    this.txtWSConnection.Text = this.MaskPassword(value.WSDatabaseConnection ?? string.Empty);
                    this.XmlReturned = value.metadataFile;
                    this.txtformid.Value = value.formid;
                    this.txtBiInputPath.Value = value.BiDestinationFiles;
                    this.chkStoreNullifyDocs.Checked = value.StoreNullifyDocs;
                    if (value.ExportFileFormat != null)
                    {
                        this.cmbExporFileFormat.Value = value.ExportFileFormat.Id;
                    }

                    var docs = value.coldConfigXml.directoryDocsGeneratorConfig ?? new DirectoryDocsGeneratorConfig();
                    this.chkGeneratePdfXml.Checked = docs.UseDirecotryDocsGenerator;
                    this.txtXmlPdfDirectory.Text = docs.DocsSaveDirectory;
                    this.chkSaveFilesHierarchically.Checked = docs.SaveFilesHierarchically;
                    this.chkSaveDocsInEventFolder.Checked = docs.SaveDocsInEventFolder;
                    this.chkUseDocKeyAsFileName.Checked = docs.UseDocKeyAsFileName;
                    this.chkDanfeDacteDamfdfe.Checked = docs.PdfConfig.DanfeDacteDamdfe;
                    this.chkDocsAssociated.Checked = docs.PdfConfig.DocsAssociated;
                    this.chkSimplifiedNamespace.Checked = docs.XmlConfig.SimplifiedNamespace;
                    this.chkProc.Checked = docs.XmlConfig.Proc;
                    this.chkForbidden.Checked = docs.XmlConfig.Forbidden;
                    this.chkCanc.Checked = docs.XmlConfig.Canc;
                    this.chkEvent.Checked = docs.XmlConfig.Event;
                    this.chkNullify.Checked = docs.XmlConfig.Nullify;
                    this.chkFillEmailRecipientAutomatic.Checked = value.coldConfigXml.OtherConfig.FillEmailRecipientAutomatic;
                    this.chkStoreDeliveryReceiptImage.Checked = value.coldConfigXml.OtherConfig.StoreDeliveryReceiptImage;
                    if (!string.IsNullOrEmpty(value.metadataFile))
                    {
                        this._coldmetadata.LoadFields(value.metadataFile);
                        this.LoadCSVReportConfig();
                    }

                    this.setting = false;
                    this.DoOperation();
                }
            }
        }

        /// <summary>
        /// Propriedade que armazena (True) ou não (False) se é uma nova conexão.
        /// </summary>
        public bool NewCold { get; set; }

        /// <summary>
        /// Propriedade que armazena (True) ou não (False) se é como Salvar e compilar
        /// </summary>
        public bool SaveCompile { get; set; }

        #endregion

        #region Métodos auxiliares

        /// <summary>
        /// Método que carrega as colunas selecionadas e não selecionadas levando em conta visibilidade e ordem no metadados.
        /// </summary>
        private void LoadCSVReportConfig()
        {
            // An empty metadata field list leaves both column lists untouched.
            if (this._coldmetadata.fields.Count > 0)
            {
                int order = 1;

                // Only visible search and data fields become report columns. They are numbered 1,
                // 2, 3 and so on in metadata order, and that order is what SortingLists uses.
                var visibleFields = this._coldmetadata.fields.Where(x => x.visible == true && (x is SearchFieldVO || x is DataFieldVO)).ToList();
                visibleFields.ForEach(x => x.Order = order++);

                // These two fixed columns take orders 98 and 99 so they sort after the metadata
                // fields. This holds only while there are fewer than 98 visible fields.
                visibleFields.Add(new ColdFieldVO { description = "Última Manifestação", Order = 98 });
                visibleFields.Add(new ColdFieldVO { description = "Último Evento", Order = 99 });
                // If no columns were ever saved, every visible column is selected. Otherwise the
                // saved columns are matched by description, so a renamed field drops out of the
                // selection.
                if (this._cold.coldConfigXml.csvReportConfig.VisibleColumns.Count == 0)
                {
                    this._selectedCSVColumns = visibleFields;
                }
                else
                {
                    this._selectedCSVColumns = visibleFields.Where(x => this._cold.coldConfigXml.csvReportConfig.VisibleColumns.Contains(x.description)).ToList();
                }

                this.LoadToSelectColumnList(visibleFields);
                this.LoadSelectedColumnsList();
                // Removes already selected columns from the "available" list so that no column
                // appears in both lists.
                this.SynchronizeColumnsLists();
            }
        }

        /// <summary>
        /// Verifica se é feita alguma operação na janela.
        /// <para>Tag: Connection</para>
        /// </summary>
        private void DoOperation()
        {
            // Filling the controls raises ValueChanged events. This guard keeps those events from
            // copying half-filled controls into _cold and from running the validation.
            if (this.setting)
            {
                return;
            }

            this.VerifyXmlPdfConfigFields();

            // Firebird limits the table name to 12 characters here and every other provider to
            // 255. The limit is set again on every change because the provider can change after a
            // new connection is picked.
            this.txttablename.MaxLength = this._provider == DBProviders.Firebird ? 12 : 255;

            // Every call copies the whole form into _cold, so _cold always reflects the current
            // control state and not only the control that changed.
            this._cold.name = (string)this.txtName.Value;
            this._cold.databaseConnection = this.DatabaseConnection;
            this._cold.metadataFile = this.XmlReturned;
            this._cold.webServiceAddress = (string)this.txtWebService.Value;
            // Text is tested rather than Value, so an empty editor becomes an empty table name
            // instead of a ToString on a null Value.
            this._cold.tablename = string.IsNullOrEmpty(this.txttablename.Text) ? string.Empty : this.txttablename.Value.ToString().Trim();
            this._cold.StoreNullifyDocs = this.chkStoreNullifyDocs.Checked;
            var exportFileFormatId = this.GetExportFileFormatId();

            // Zero means no valid format was chosen. In that case the format reference is cleared
            // instead of being kept with a stale id.
            if (exportFileFormatId > 0)
            {
                if (this._cold.ExportFileFormat == null)
                {
                    this._cold.ExportFileFormat = new ExportFileFormatVO();
                }

                this._cold.ExportFileFormat.Id = exportFileFormatId;
            }
            else
            {
                this._cold.ExportFileFormat = null;
            }

            // Older configurations may have no directory generator section, so one is created
            // before its flags are assigned.
            this._cold.coldConfigXml.directoryDocsGeneratorConfig = this._cold.coldConfigXml.directoryDocsGeneratorConfig ?? new DirectoryDocsGeneratorConfig();
            this._cold.coldConfigXml.directoryDocsGeneratorConfig.UseDirecotryDocsGenerator = this.chkGeneratePdfXml.Checked;
            this._cold.coldConfigXml.directoryDocsGeneratorConfig.DocsSaveDirectory = this.txtXmlPdfDirectory.Text;
            this._cold.coldConfigXml.directoryDocsGeneratorConfig.SaveFilesHierarchically = this.chkSaveFilesHierarchically.Checked;
            this._cold.coldConfigXml.directoryDocsGeneratorConfig.SaveDocsInEventFolder = this.chkSaveDocsInEventFolder.Checked;
            this._cold.coldConfigXml.directoryDocsGeneratorConfig.UseDocKeyAsFileName = this.chkUseDocKeyAsFileName.Checked;
            this._cold.coldConfigXml.directoryDocsGeneratorConfig.PdfConfig.DanfeDacteDamdfe = this.chkDanfeDacteDamfdfe.Checked;
            this._cold.coldConfigXml.directoryDocsGeneratorConfig.PdfConfig.DocsAssociated = this.chkDocsAssociated.Checked;
            this._cold.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.SimplifiedNamespace = this.chkSimplifiedNamespace.Checked;
            this._cold.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Proc = this.chkProc.Checked;
            this._cold.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Forbidden = this.chkForbidden.Checked;
            this._cold.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Canc = this.chkCanc.Checked;
            this._cold.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Event = this.chkEvent.Checked;
            // Nullification XML copies are stored only when nullified documents are stored too.
            // Either checkbox being off turns this off.
            this._cold.coldConfigXml.directoryDocsGeneratorConfig.XmlConfig.Nullify = this.chkNullify.Checked && this.chkStoreNullifyDocs.Checked;
            this._cold.coldConfigXml.OtherConfig.FillEmailRecipientAutomatic = this.chkFillEmailRecipientAutomatic.Checked;
            this._cold.coldConfigXml.OtherConfig.StoreDeliveryReceiptImage = this.chkStoreDeliveryReceiptImage.Checked;

            this._cold.WSDatabaseConnection = this.WSDatabaseConnection;
            this._cold.WSProviderKind = this._providerWS;

            this._cold.BiDestinationFiles = (string)this.txtBiInputPath.Value;

            this._cold.providerKind = this._provider;
            if (this.txtformid.Value != null)
            {
                // int.Parse throws if txtformid holds text that is not an integer. Only a null
                // value is skipped.
                this._cold.formid = int.Parse(this.txtformid.Value.ToString());
            }

            this._coldService.ConnectionData = this._cold;

            try
            {
                // This call throws BusinessException when the connection data is rejected. The
                // catch below then disables both save buttons, so the form cannot save a
                // connection that failed this check.
                this.service.CheckColdConnection(this._cold, this.NometabelaAtual);

                // A compiled connection keeps its table name and database connection locked,
                // because the table already exists under that name.
                if (this._cold.compiled == 1)
                {
                    this.btnSaveCompilar.Enabled = false;
                    this.txttablename.Enabled = false;
                    this.btnSelectConnection.Enabled = false;

                    // If the row count cannot be read, it is treated as zero, so the failure
                    // leaves "Gerenciar" enabled instead of aborting the check.
                    int metaDataCount;
                    try
                    {
                        metaDataCount = this._coldService.CountMetadataRows(this._cold.tablename);
                    }
                    catch
                    {
                        metaDataCount = 0;
                    }


                    // Once the table holds rows, the metadata can no longer be managed here.
                    // Save/compile stays enabled only while there are pending field changes in
                    // _coldmetadataalterar.
                    if (metaDataCount > 0)
                    {
                        this.btnGerenciar.Enabled = false;
                        this.btnSaveCompilar.Enabled = this._coldmetadataalterar.fields.Count != 0;
                    }
                    else
                    {
                        this.btnGerenciar.Enabled = true;
                        this.btnSaveCompilar.Enabled = this._coldmetadataalterar.fields.Count != 0;
                    }
                }
                else
                {
                    this.txttablename.Enabled = true;
                    this.btnGerenciar.Enabled = true;
                    this.btnSelectConnection.Enabled = true;

                    if (this._cold.id > 0)
                    {
                        this.btnSaveCompilar.Enabled = true;
                    }
                }

                ConnectorMain.Instance.ShowMessage("A conexão pode ser salva", MessageEnum.Information);

                this.btnSave.Enabled = true;
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);

                this.btnSave.Enabled = false;
                this.btnSaveCompilar.Enabled = false;
            }
            finally
            {
                // Runs on success and on failure. On failure btnSave is already disabled, so this
                // only turns save/compile back on for a saveable connection that has not been
                // compiled.
                if (this.btnSave.Enabled && this._cold.compiled != 1)
                {
                    this.btnSaveCompilar.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Retorna o ID do formato de exportação de arquivo selecionado no combo.
        /// </summary>
        /// <returns>O Id selecionado no combo.</returns>
        private long GetExportFileFormatId()
        {
            // The typed text must exactly match a loaded format name. Otherwise the combo is
            // cleared and 0 is returned, so free text never becomes an id.
            if (this.cmbExporFileFormat.Text != null && !string.IsNullOrWhiteSpace(this.cmbExporFileFormat.Text) &&
                this._exportFileFormatList.Find(x => x.Name == this.cmbExporFileFormat.Text) != null)
            {
                return Convert.ToInt64(this.cmbExporFileFormat.Value);
            }

            this.cmbExporFileFormat.Text = string.Empty;
            return 0;
        }
        
        /// <summary>
        /// Método que verifica os campos de configuração de geração de PDF e arquivos XML e deixa desabilitados os não utilizados.
        /// </summary>
        private void VerifyXmlPdfConfigFields()
        {
            this.chkDanfeDacteDamfdfe.Enabled = this.chkGeneratePdfXml.Checked;
            this.chkDocsAssociated.Enabled = this.chkGeneratePdfXml.Checked;
            this.chkSimplifiedNamespace.Enabled = this.chkGeneratePdfXml.Checked;
            this.chkProc.Enabled = this.chkGeneratePdfXml.Checked;
            this.chkForbidden.Enabled = this.chkGeneratePdfXml.Checked;
            this.chkCanc.Enabled = this.chkGeneratePdfXml.Checked;
            this.chkEvent.Enabled = this.chkGeneratePdfXml.Checked;
            // The nullify option needs both the PDF/XML generation and the storage of nullified
            // documents to be switched on.
            this.chkNullify.Enabled = this.chkGeneratePdfXml.Checked && this.chkStoreNullifyDocs.Checked;
            this.txtXmlPdfDirectory.Enabled = this.chkGeneratePdfXml.Checked;
            this.btnXmlPdfDirectory.Enabled = this.chkGeneratePdfXml.Checked;
            this.chkSaveFilesHierarchically.Enabled = this.chkGeneratePdfXml.Checked;
            this.chkSaveDocsInEventFolder.Enabled = this.chkGeneratePdfXml.Checked;
            this.chkUseDocKeyAsFileName.Enabled = this.chkGeneratePdfXml.Checked;

            // Switching generation off also clears the target directory, so no directory is saved
            // for a disabled feature.
            if (!this.chkGeneratePdfXml.Checked && !string.IsNullOrEmpty(this.txtXmlPdfDirectory.Text))
            {
                this.txtXmlPdfDirectory.Text = string.Empty;
            }

            // Keeps chkNullify unchecked while nullified documents are not stored. This matches
            // the rule applied to XmlConfig.Nullify in DoOperation.
            if (this.chkGeneratePdfXml.Checked && !this.chkStoreNullifyDocs.Checked)
            {
                this.chkNullify.Checked = false;
            }
        }

        /// <summary>
        /// Método que seta o nome da tabela e o oid da conexão nos metadados.
        /// </summary>
        private string SetTableNameAndOidAttributes(String metadataXml)
        {
            try
            {
                // If the XML cannot be parsed or lacks the tablename or oid attribute, the input
                // is returned unchanged.
                var reader = new System.IO.StringReader(metadataXml);
                XmlDocument metadataDoc = new XmlDocument();

                metadataDoc.Load(reader);
                XmlElement root = metadataDoc.DocumentElement;
                root.Attributes["tablename"].Value = this._cold.tablename;
                root.Attributes["oid"].Value = this._cold.id.ToString();
                return metadataDoc.OuterXml.ToString();
            }
            catch
            {
                return metadataXml;
            }
        }
        #endregion

        #region Eventos do Formulário

        /// <summary>
        /// Evento para a saida do formulário. Pergunta se o usuário tem certeza se quer mesmo sair do formubário.
        /// <para>Tag: Connection</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColdDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Confirmation is asked only for a close that is not OK after the user changed
            // something. Saving resets _confirmFormClosing to false.
            if (this.DialogResult != DialogResult.OK && this._confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
        }

        /// <summary>
        /// Evento disparado quando o valor de um controle é alterado.
        /// <para>Tag: Connection</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            // Changes made while the controls are being filled do not count as user edits for the
            // close confirmation.
            if (!this.setting)
            {
                this._confirmFormClosing = true;
            }

            // Runs even while the controls are being filled. DoOperation returns early in that
            // case.
            this.DoOperation();
        }
      
        /// <summary>
        /// Evento do botão Gerenciar. Gerencia os campos dos metadados.
        /// <para>Tag: Connection</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGerenciar_Click(object sender, EventArgs e)
        {
            try
            {

                this.GerenciaCampos();
                this.LoadCSVReportConfig();
            }
            catch (JalvaTec.Core.CoreException ex)
            {
                JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox(ex.Message, MessageEnum.Error);
            }
        }
        /// <summary>
        /// Método para verificar se a estrutura do metadados foram alteradas
        /// <para>Tag: Connection</para>
        /// </summary>
        private void ComparaMedata()
        {
            // Collects fields of the changed metadata that are not in the original, skipping
            // DocumentFieldVO. Field matching depends on ColdFieldVO equality. Fields are
            // appended, so repeated calls can add the same field twice.
            for (int i = 0; i < this._coldmetadataalterado.fields.Count; i++)
            {
                if (!this._coldmetadataoriginal.fields.Contains(this._coldmetadataalterado.fields[i]) && !(this._coldmetadataalterado.fields[i] is DocumentFieldVO))
                {
                    this._coldmetadataalterar.fields.Add(this._coldmetadataalterado.fields[i]);
                }
            }
        }

        /// <summary>
        /// Evento do botão gravar. Grava a conexão e o Metadata no banco de dados.
        /// <para>Tag: Connection</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Saving does not close the dialog, so the user can keep editing and save again.
            this.save();
        }

        /// <summary>
        /// Método que salva as informações da tela.
        /// </summary>
        private void save()
        {
            this._confirmFormClosing = false;

            // An empty id together with _saved still false means this is a first insert. After one
            // insert, later saves go through EditCold.
            if (String.IsNullOrEmpty(this.txtId.Text) && !this._saved)
            {
                this.AddCold();
                this.btnSave.Enabled = false;
                this._saved = true;
                ConnectorMain.Instance.ShowMessage("Conexão salva com Sucesso.", MessageEnum.Information);
            }
            else
            {
                this.EditCold();
                this._saved = true;
                ConnectorMain.Instance.ShowMessage("Conexão salva com Sucesso.", MessageEnum.Information);
            }
        }

        /// <summary>
        /// Adiciona uma conexão.
        /// <para>Tag: Connection</para>
        /// </summary>
        private void AddCold()
        {
            // The insert runs first so the database id is known. The metadata XML is then
            // rewritten with that id as oid and saved again by the second update.
            int id = this.service.InsertColdConnection(this.Cold);
            this.Cold.id = id;

            //Alterar o atributo oid dos metadados da Cold de acordo com o id da tabela eform_cold
            var reader = new System.IO.StringReader(this.Cold.metadataFile);
            XmlDocument metadataDoc = new XmlDocument();
            metadataDoc.Load(reader);
            XmlElement root = metadataDoc.DocumentElement;
            // Throws if the metadata XML lacks the tablename or oid attribute. Unlike
            // SetTableNameAndOidAttributes, nothing catches the error here.
            root.Attributes["tablename"].Value = this.Cold.tablename;
            root.Attributes["oid"].Value = id.ToString();
            this.Cold.metadataFile = metadataDoc.OuterXml.ToString();
            // The CSV selection is stored as column descriptions. LoadCSVReportConfig matches on
            // those same descriptions when the dialog is reopened.
            this.Cold.coldConfigXml.csvReportConfig.VisibleColumns = this._selectedCSVColumns.Select(x => x.description).ToList();

            this.service.UpdateColdConnection(this.Cold);
        }

        /// <summary>
        /// Edita uma conexão.
        /// <para>Tag: Connection</para>
        /// </summary>
        private void EditCold()
        {
            this.NewCold = false;

            var reader = new System.IO.StringReader(this.Cold.metadataFile);
            XmlDocument metadataDoc = new XmlDocument();
            metadataDoc.Load(reader);
            XmlElement root = metadataDoc.DocumentElement;
            root.Attributes["tablename"].Value = this.Cold.tablename;
            root.Attributes["oid"].Value = this.Cold.id.ToString();
            this.Cold.metadataFile = metadataDoc.OuterXml.ToString();
            this.Cold.coldConfigXml.csvReportConfig.VisibleColumns = this._selectedCSVColumns.Select(x => x.description).ToList();

            // The extra tables are created only for a compiled connection. An uncompiled one only
            // has its settings saved.
            if (this.Cold.StoreNullifyDocs || this.Cold.coldConfigXml.OtherConfig.StoreDeliveryReceiptImage)
            {
                if (this.Cold.compiled == 1)
                {
                    try
                    {
                        if (this.Cold.StoreNullifyDocs)
                        {

                            // A BusinessException from the name check or the creation is
                            // swallowed, so the save goes on without a message.
                            this._coldService.CheckColdTableName(this._cold.tablename + this.InutName);

                            // Cria tabela de inutilização
                            this._coldService.CreateNullifyTable(this._cold.tablename);
                        }
                    }
                    catch (BusinessException)
                    {
                    }
                    catch (Exception ex)
                    {
                        // Erro ao criar a tabela de Nullify
                        this._log.Debug("Erro ao criar a tabela do Cold de inutilização. Detalhes: " + uUtil.FormatExceptionMsg(ex));
                        // Any other failure shows the creation script in a dialog, so the table
                        // can be created by hand. The save still continues.
                        ColdNullifyScriptDialog scriptDialog = new ColdNullifyScriptDialog(this._coldService.CreateNullifyTableScript(this._cold.tablename));
                        scriptDialog.ShowDialog();
                    }

                    try
                    {

                        if (this.Cold.coldConfigXml.OtherConfig.StoreDeliveryReceiptImage)
                        {
                            // The delivery receipt table is handled separately, so a failure on
                            // the nullify table does not stop this attempt.
                            this._coldService.CheckColdTableName(this._cold.tablename + this.DeliveryName);

                            // Cria tabela de Comprovante de entrega
                            this._coldService.CreateDeliveryReceiptTable(this._cold.tablename);
                        }
                    }
                    catch (BusinessException)
                    {
                    }
                    catch (Exception ex)
                    {
                        // Erro ao criar a tabela de Comprovante de entrega
                        this._log.Debug("Erro ao criar a tabela do Cold de comprovante de entrega. Detalhes: " + uUtil.FormatExceptionMsg(ex));
                        ColdDeliveryReceiptScriptDialog scriptDialog = new ColdDeliveryReceiptScriptDialog(this._coldService.CreateDeliveryReceiptTableScript(this._cold.tablename));
                        scriptDialog.ShowDialog();
                    }
                }
            }

            // The connection is updated even when creating an auxiliary table failed.
            this.service.UpdateColdConnection(this.Cold);
        }

        /// <summary>
        /// Retorna a descrição do provedor do banco de dados.
        /// <para>Tag: Cold</para>
        /// </summary>
        /// <param name="name">Nome do banco.</param>
        /// <returns>Retorna a descrição do banco selecionado.</returns>
        private string GetDBProviderDescription(string name)
        {
            // Enum.Parse throws on a name that is not a DBProviders member. Without a
            // DescriptionAttribute the result is an empty string.
            DBProviders providerType = (DBProviders)Enum.Parse(typeof(DBProviders), name);

            // Get the DescriptionAttribute value
            var fi = providerType.GetType().GetField(providerType.ToString());
            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length > 0)
            {
                return attributes[0].Description;
            }

            return string.Empty;
        }        

        /// <summary>
        /// Evento que exibe um dialogo para o usuario escolher a conexão com o banco.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectConnection_Click(object sender, EventArgs e)
        {
            SelectConnectionStringDialog scsdDialog = new SelectConnectionStringDialog();
            if (scsdDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The box shows the display form of the connection string, while
                // DatabaseConnection keeps the full one. Any extra information is appended to both
                // with ";".
                this.txtConnection.Text = scsdDialog.Connection.ConnectionStringForVisualize;
                this.DatabaseConnection = scsdDialog.Connection.ConnectionString;
                this._provider = scsdDialog.Connection.Provider;

                if (scsdDialog.Connection.ExtraInformation != string.Empty)
                {
                    this.txtConnection.Text += ";" + scsdDialog.Connection.ExtraInformation;
                    this.DatabaseConnection += ";" + scsdDialog.Connection.ExtraInformation;
                }

                this.DoOperation();
            }
        }        

        /// <summary>
        /// Método que retorna uma string sem as senhas.
        /// </summary>
        /// <param name="databaseConnection">String de Conexão que contém a senha.</param>
        /// <returns>Retorna uma string sem as senhas.</returns>
        private string MaskPassword(string databaseConnection)
        {
            // Obtém a localização da senha
            int startPassword = 9 + databaseConnection.IndexOf("Password=", StringComparison.OrdinalIgnoreCase);
            // IndexOf returns -1 when "Password=" is absent, so startPassword becomes 8. Example:
            // for "Data Source=x;Password=abc", startPassword is 14+9=23 and endPassword is the
            // length, 26, giving "abc".
            int endPassword = databaseConnection.IndexOf(";", Math.Min(startPassword, databaseConnection.Length));
            if (endPassword < 0)
            {
                endPassword = databaseConnection.Length;
            }

            string hiddenPassowrd = string.Empty;

            // Obtém a senha.
            string realPassword = string.IsNullOrEmpty(databaseConnection) ? string.Empty : databaseConnection.Substring(startPassword, endPassword - startPassword);

            // Cria uma nova string com os asteríscos
            for (int i = 0; i < realPassword.Length; i++)
            {
                hiddenPassowrd += "*";
            }

            // Substitui a senha pelos asteriscos.
            if (!string.IsNullOrEmpty(databaseConnection))
            {
                // Every occurrence of the key as written followed by the password is replaced with
                // the same number of asterisks.
                string key = startPassword < 9 ? "Password=" : databaseConnection.Substring(startPassword - 9, 9);
                return databaseConnection.Replace(key + realPassword, key + hiddenPassowrd);
            }

            return string.Empty;
        }        

        /// <summary>
        /// Evento do botão Salvar e compilar. Compila a conexão.
        /// <para>Tag: Connection</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveCompilar_Click(object sender, EventArgs e)
        {
            this._confirmFormClosing = false;

            // On a first save, the insert is made only while btnSave is enabled, meaning the
            // connection passed validation. _saved is set either way.
            if (String.IsNullOrEmpty(this.txtId.Text) && !this._saved)
            {
                if (this.btnSave.Enabled)
                {
                    this.AddCold();
                }

                this._saved = true;
                ConnectorMain.Instance.ShowMessage("Conexão salva com Sucesso.", MessageEnum.Information);
            }
            else
            {
                this.EditCold();
                this._saved = true;
                ConnectorMain.Instance.ShowMessage("Conexão salva com Sucesso.", MessageEnum.Information);
            }

            // Compilation runs after the save, so it works on the persisted connection and id.
            this.Compila();

            // Revalidates so the button states reflect the compiled flag after compiling.
            this.DoOperation();

            // If there is still no id on screen, plain saving stays disabled after compilation to
            // avoid a second insert.
            if (string.IsNullOrEmpty(this.txtId.Text))
            {
                this.btnSave.Enabled = false;
            }
        }

        /// <summary>
        /// Evento de clique do botão para selecionar conexão com o web service.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreateWSConnection_Click(object sender, EventArgs e)
        {
            SelectConnectionStringDialog scsdDialog = new SelectConnectionStringDialog();
            if (scsdDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtWSConnection.Text = scsdDialog.Connection.ConnectionStringForVisualize;
                this.WSDatabaseConnection = scsdDialog.Connection.ConnectionString;
                this._providerWS = scsdDialog.Connection.Provider;

                if (scsdDialog.Connection.ExtraInformation != string.Empty)
                {
                    this.txtWSConnection.Text += ";" + scsdDialog.Connection.ExtraInformation;
                    this.WSDatabaseConnection += ";" + scsdDialog.Connection.ExtraInformation;
                }

                this.DoOperation();
            }
        }

        /// <summary>
        /// Método que abre o dialog para a escolha do diretório onde os arquivos de BI serão armazenados.
        /// </summary>
        /// <param name="sender">Objeto que invocou método.</param>
        /// <param name="e">Argumentos do objeto.</param>
        private void btnBiInputPath_Click(object sender, EventArgs e)
        {
            if (this.directoryDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Setting Value raises ValueChanged, which runs DoOperation and stores the path.
                this.txtBiInputPath.Value = this.directoryDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Método que exibe a tela de seleção do diretório onde os arquivos PDF/XML serão gravados.
        /// </summary>
        /// <param name="sender">Objeto que invocou o método.</param>
        /// <param name="e">Argumentos do objeto.</param>
        private void btnXmlPdfDirectory_Click(object sender, EventArgs e)
        {
            if (this.xmlPdfDirectoryDialog.ShowDialog(this) == DialogResult.OK)
            {
                // As with the BI path, the ValueChanged handler stores this directory in the
                // configuration.
                this.txtXmlPdfDirectory.Value = this.xmlPdfDirectoryDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Método executado quando o formato de arquivo de autorização no combobox é alterado pelo usuário.   
        /// </summary>
        /// <param name="sender">Origem do evento.</param>
        /// <param name="e">Dados do evento.</param>
        private void cmbExporFileFormat_Leave(object sender, EventArgs e)
        {
            // The format combo is validated on Leave rather than on each keystroke, so partially
            // typed text is not rejected while the user is still typing.
            this.DoOperation();
        }

        /// <summary>
        /// Método que move as colunas para a lista de colunas que serão exibidas no relatório.
        /// </summary>
        /// <param name="sender">Objeto que invocou o método.</param>
        /// <param name="e">Dados da ação.</param>
        private void btnaddColumn_Click(object sender, EventArgs e)
        {
            // Selected items move one at a time into the selected list and into
            // _selectedCSVColumns. The two must stay in step because AddCold and EditCold save
            // from _selectedCSVColumns.
            if (this.lstColumnsToSelect.SelectedItems.Count > 0)
            {
                this._confirmFormClosing = true;

                this.lstSelectedColumns.SelectedItems.Clear();

                foreach (var item in this.lstColumnsToSelect.SelectedItems)
                {
                    if (!this.isSelected(item))
                    {
                        this.lstColumnsToSelect.Items.Remove(item);
                        this.lstSelectedColumns.Items.Add(item);
                        this.lstSelectedColumns.SelectedItems.Add(item);
                        this._selectedCSVColumns.Add((ColdFieldVO)item.Tag);
                        ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
                    }
                    else
                    {
                        ConnectorMain.Instance.ShowMessage("O usuário/grupo possui permissionamento.", MessageEnum.Warning);
                    }
                }

                this.SortingLists();
                this.DoOperation();
            }
        }

        /// <summary>
        /// Método que remove as colunas para a lista de colunas que serão exibidas no relatório.
        /// </summary>
        /// <param name="sender">Objeto que invocou o método.</param>
        /// <param name="e">Dados da ação.</param>
        private void btnRemoveColumn_Click(object sender, EventArgs e)
        {
            // At least one selected column must remain, so the last one cannot be removed.
            if (this.lstSelectedColumns.SelectedItems.Count > 0 && this.lstSelectedColumns.Items.Count > 1)
            {
                this._confirmFormClosing = true;

                foreach (var item in this.lstSelectedColumns.SelectedItems)
                {
                    this.lstSelectedColumns.Items.Remove(item);
                    this.lstColumnsToSelect.Items.Add(item);
                    this.lstColumnsToSelect.SelectedItems.Add(item);
                    this._selectedCSVColumns.Remove((ColdFieldVO)item.Tag);
                }

                this.SortingLists();
                this.DoOperation();
            }

            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
        }

        /// <summary>
        /// Método que carrega a lista de colunas selecionadas.
        /// </summary>
        private void LoadSelectedColumnsList()
        {
            this.lstSelectedColumns.Items.Clear();

            foreach (var selectedColumn in this._selectedCSVColumns)
            {
                UltraListViewItem itemSelecionado = new UltraListViewItem();
                itemSelecionado.Value = selectedColumn.description;
                itemSelecionado.Tag = selectedColumn;
                itemSelecionado.Appearance.Image = this.imageList.Images[0];
                this.lstSelectedColumns.Items.Add(itemSelecionado);
            }

            this.SynchronizeColumnsLists();
        }

        /// <summary>
        /// Método que carrega a lista de colunas que podem ser selecionadas.
        /// </summary>
        /// <param name="visibleFields">Campso que devem ser visíveis no relatório.</param>
        private void LoadToSelectColumnList(List<ColdFieldVO> visibleFields)
        {
            this.lstColumnsToSelect.Items.Clear();

            foreach (var visibleField in visibleFields)
            {
                UltraListViewItem itemToSelecionate = new UltraListViewItem();
                itemToSelecionate.Value = visibleField.description;
                itemToSelecionate.Tag = visibleField;
                itemToSelecionate.Appearance.Image = this.imageList.Images[0];
                this.lstColumnsToSelect.Items.Add(itemToSelecionate);
            }      
        }

        /// <summary>
        /// Método que sincroniza as colunas exibidas nas listas para que as colunas selecionadas não apareçam na lista para escolher.
        /// </summary>
        private void SynchronizeColumnsLists()
        {
            // Matches items by their displayed description, so two fields with the same
            // description count as one.
            foreach (var item in this.lstSelectedColumns.Items)
            {
                var contem = false;
                var index = -1;

                foreach (var item2 in this.lstColumnsToSelect.Items)
                {
                    if (item.Value.Equals(item2.Value))
                    {
                        contem = true;
                        index = item2.Index;
                        break;
                    }
                }

                if (contem)
                {
                    this.lstColumnsToSelect.Items.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Método que reordena as listas de acordo com o campo "order" das colunas.
        /// </summary>
        public void SortingLists()
        {
            // Rebuilds both lists ordered by ColdFieldVO.Order, so moved items return to their
            // metadata position. Item Tags must be ColdFieldVO, or the cast throws.
            var sortedSelectableList = this.lstColumnsToSelect.Items.Cast<UltraListViewItem>().ToList().OrderBy(x => ((ColdFieldVO)x.Tag).Order);
            this.lstColumnsToSelect.Items.Clear();
            sortedSelectableList.ForEach(x =>
            {
                this.lstColumnsToSelect.Items.Add(x);
            });

            var sortedList = this.lstSelectedColumns.Items.Cast<UltraListViewItem>().ToList().OrderBy(x => ((ColdFieldVO)x.Tag).Order);
            this.lstSelectedColumns.Items.Clear();
            sortedList.ForEach(x =>
            {
                this.lstSelectedColumns.Items.Add(x);
            });
        }

        /// <summary>
        /// Método para verificar se o campo já foi selecionado.
        /// </summary>
        /// <param name="verifyItem">Item que deve ser verificado.</param>
        private bool isSelected(UltraListViewItem verifyItem)
        {
            foreach (var item in this._selectedCSVColumns)
            {
                if (verifyItem.Value.Equals(item))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
