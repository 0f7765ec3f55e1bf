/*
 * Lets the user edit one configuration for importing XML files into a Cold connection, using the
 * object passed to the constructor or to ObjConfig. The Bind methods fill the Cold, CT-e and MDF-e
 * combo boxes from services, and displayValue copies the configuration into the controls. Each
 * edit routes through DoOperation. DoOperation reads the chosen connection's metadata to decide
 * whether the document kind is NF-e, CT-e or MDF-e, enables the matching controls, and runs
 * validate to set the OK button and a status message. Only btnOK_Click writes the control values
 * back into the configuration object.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Controls.General;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.DynamicField;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.General
{
    public class ImportXmlToColdDialog : Form
    {
        /// <summary>
        /// This runs as a field initializer, before either constructor body, so
        /// ConnectorMain.Instance.Factory must already be usable when the dialog is created.
        /// </summary>
        private IOutputConnectionService _outputConnService = (IOutputConnectionService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.OutputConnection);
        /// <summary>
        /// The configuration being edited, changed in place. displayValue replaces it only when it
        /// is null, with a new empty object, and btnOK_Click overwrites its fields.
        /// </summary>
        private JalvaTec.eForms.Services.Business.Config.OutputColdImportConfigXmlVO _objConfig;
        /// <summary>
        /// Each map goes from id to display name for a combo box. displayValue uses it to rebuild
        /// the ListItem it searches for, and a missing id throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, string> _dicCold = new Dictionary<int, string>();
        private Dictionary<int, string> _dicCteFormulary = new Dictionary<int, string>();
        private Dictionary<int, string> _dicMdfeFormulary = new Dictionary<int, string>();
        /// <summary>
        /// Holds the text of the last failed check in validate, which DoOperation shows when no
        /// folder conflict takes precedence.
        /// </summary>
        private string _messageValidate = string.Empty;
        private bool _confirmFormClosing;
        /// <summary>
        /// Defaults to NFe, the enum's first value, until DoOperation reads the metadata of a
        /// selected connection.
        /// </summary>
        private DocumentKindEnum coldConnectionType;
        /// <summary>
        /// Dynamic field id written to the configuration on OK. It is set when loading, by the
        /// selection dialog, or by the clear button.
        /// </summary>
        private int _dynamicFieldID;
        /// <summary>
        /// Other saved configurations, used only to reject a folder another one already uses. While
        /// this is null, no folder check is made.
        /// </summary>
        private List<JalvaTec.eForms.Services.Business.Config.OutputColdImportConfigXmlVO> _config;

        private IContainer components;
        private UltraTextEditor txtFolder;
        private UltraButton btnFindFolder;
        private UltraLabel ultraLabel9;
        private ComboBox cbDanfe2;
        private ComboBox cbDanfe1;
        private UltraNumericEditor txtQtdDanfe2;
        private UltraNumericEditor txtQtdDanfe1;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel1;
        private UltraButton btnCancel;
        private UltraButton btnOK;
        private UltraLabel ultraLabel51;
        private UltraLabel ultraLabel53;
        private ComboBox cbCold;
        private UltraLabel ultraLabel3;
        private FolderBrowserDialog folderBrowserDialog1;
        private UltraButton btnClearDefinition;
        private UltraTextEditor txtDynDefinition;
        private UltraButton btnFindDynamic;
        private UltraLabel ultraLabel26;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private ComboBox cbFormularyCTe;
        private Label label1;
        private ComboBox cbFormularyMDFe;
        private Label label2;
        private GroupBox groupBox3;
        private UltraCheckEditor chkOrginaryDoc;
        private UltraCheckEditor chkConstrastCNPJCPFSerieNumberDoc;

        public JalvaTec.eForms.Services.Business.Config.OutputColdImportConfigXmlVO ObjConfig
        {
            get
            {
                return this._objConfig;
            }
            // Rebinds the Cold list and reloads the controls. The CT-e and MDF-e lists filled by
            // the constructor are kept as they are.
            set
            {
                _objConfig = value;
                BindColdConnections();
                this.displayValue();
            }
        }

        public List<JalvaTec.eForms.Services.Business.Config.OutputColdImportConfigXmlVO> ListConfigs
        {
            set { _config = value; }
        }

        /// <summary>
        /// Used for a new configuration. With _objConfig null, displayValue creates an empty
        /// object. OK is disabled last, after DoOperation may have enabled it. An exception from
        /// any binding or lookup is reported, and the Danfe combo boxes are left disabled.
        /// </summary>
        public ImportXmlToColdDialog()
        {
            InitializeComponent();

            try
            {
                BindColdConnections();
                BindCTeFormularies();
                BindMDFeFormularies();
                this.displayValue();
                btnOK.Enabled = false;
            }
            catch (Exception ex)
            {
                Utility.ShowMessageBox(ex.Message, MessageEnum.Error);
                cbDanfe1.Enabled = false;
                cbDanfe2.Enabled = false;
            }
        }

        /// <summary>
        /// The field is assigned before the bindings so that displayValue loads this configuration.
        /// Unlike the default constructor, this one does not force OK off afterwards.
        /// </summary>
        public ImportXmlToColdDialog(JalvaTec.eForms.Services.Business.Config.OutputColdImportConfigXmlVO config)
        {
            this._objConfig = config;

            InitializeComponent();
            try
            {
                BindColdConnections();
                BindCTeFormularies();
                BindMDFeFormularies();
                this.displayValue();
            }
            catch (Exception e)
            {
                Utility.ShowMessageBox(e.Message, MessageEnum.Error);
                cbDanfe1.Enabled = false;
                cbDanfe2.Enabled = false;
            }
        }

        /// <summary>
        /// Both collections are cleared first so repeated calls, such as from the ObjConfig setter,
        /// do not hit Dictionary.Add's duplicate-key exception. Connections whose SpecialKind is
        /// PDF are left out of the map and the combo box.
        /// </summary>
        private void BindColdConnections()
        {
            this.cbCold.Items.Clear();
            this._dicCold.Clear();

            foreach (JalvaTec.Services.Business.OutputConnection.ColdConnectionVO c in _outputConnService.GetColdConnectionList())
            {
                if (c.SpecialKind != JalvaTec.Services.Business.Cold.SpecialMetadataKind.PDF)
                {
                    this._dicCold.Add(c.id, c.name);
                    this.cbCold.Items.Add(new System.Web.UI.WebControls.ListItem(c.name, c.id.ToString()));
                }
            }
        }

        private void BindCTeFormularies()
        {
            this.cbFormularyCTe.Items.Clear();
            this._dicCteFormulary.Clear();

            IFormularyService service = (IFormularyService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.Formulary);

            // CT-e formularies take their display name from Config.SettingsName, while MDF-e
            // formularies below read SettingsName directly.
            foreach (FormularyCTe formulary in service.GetCTeFormularys())
            {
                this._dicCteFormulary.Add(formulary.Id, formulary.Config.SettingsName);
                this.cbFormularyCTe.Items.Add(new System.Web.UI.WebControls.ListItem(formulary.Config.SettingsName, formulary.Id.ToString()));
            }
        }

        private void BindMDFeFormularies()
        {
            this.cbFormularyMDFe.Items.Clear();
            this._dicMdfeFormulary.Clear();

            IFormularyService service = (IFormularyService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.Formulary);

            foreach (FormularyMDFe formulary in service.GetMDFeFormularys())
            {
                this._dicMdfeFormulary.Add(formulary.Id, formulary.SettingsName);
                this.cbFormularyMDFe.Items.Add(new System.Web.UI.WebControls.ListItem(formulary.SettingsName, formulary.Id.ToString()));
            }
        }

        /// <summary>
        /// Points the Cold service at the given connection, then fills both Danfe combo boxes with
        /// the same list of layout names, stored as plain strings.
        /// </summary>
        private void BindComboBox(JalvaTec.Services.Business.OutputConnection.ColdConnectionVO cold)
        {
            this.cbDanfe1.Items.Clear();
            this.cbDanfe2.Items.Clear();

            IColdService iCold = (IColdService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.Cold);
            iCold.ConnectionData = cold;
            foreach (DocumentLayoutVO item in iCold.RetrieveDocumentLayoutList(false))
            {
                cbDanfe1.Items.Add(item.Name);
                cbDanfe2.Items.Add(item.Name);
            }
        }

        /// <summary>
        /// Copies the configuration into the controls. Setting cbCold.SelectedIndex raises
        /// cbCold_SelectedValueChanged, which rebinds the Danfe lists, so the Danfe selections must
        /// come after it or they would be cleared.
        /// </summary>
        public void displayValue()
        {
            if (this._objConfig != null)
            {
                BindComboBox(this._outputConnService.FindColdByCode(this._objConfig.ColdID));
                // IndexOf finds the item because a ListItem compares equal to another with the
                // same Text and Value. The dictionary lookup throws if ColdID is not among the
                // listed connections, for example a PDF connection, which
                // BindColdConnections skips.
                this.cbCold.SelectedIndex = this.cbCold.Items.IndexOf(new System.Web.UI.WebControls.ListItem(this._dicCold[this._objConfig.ColdID], this._objConfig.ColdID.ToString()));
                // SelectedItem is matched against the string layout names added by BindComboBox.
                this.cbDanfe1.SelectedItem = this._objConfig.FirstPageName;
                this.txtQtdDanfe1.Text = Convert.ToString(this._objConfig.FirstPageTotalItens);
                this.cbDanfe2.SelectedItem = this._objConfig.SecondPageName;
                this.txtQtdDanfe2.Text = Convert.ToString(this._objConfig.SecondPageTotalItens);

                this.txtFolder.Text = this._objConfig.PathFolder;

                this.chkConstrastCNPJCPFSerieNumberDoc.Checked = this._objConfig.ConstrastCNPJCPFSerieNumberDoc;
                this.chkOrginaryDoc.Checked = this._objConfig.PrintOriginaryDoc;

                // An id of zero or less means no formulary, so no lookup is done and the combo box
                // keeps its current selection.
                if (this._objConfig.CteFormularyId > 0)
                {
                    this.cbFormularyCTe.SelectedIndex = this.cbFormularyCTe.Items.IndexOf(new System.Web.UI.WebControls.ListItem(this._dicCteFormulary[this._objConfig.CteFormularyId], this._objConfig.CteFormularyId.ToString()));
                }

                if (this._objConfig.MDFeFormularyId > 0)
                {
                    this.cbFormularyMDFe.SelectedIndex = this.cbFormularyMDFe.Items.IndexOf(new System.Web.UI.WebControls.ListItem(this._dicMdfeFormulary[this._objConfig.MDFeFormularyId], this._objConfig.MDFeFormularyId.ToString()));
                }

                // The dynamic field is loaded from the stored id, and its name is shown in the
                // read-only text box.
                JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields.DynamicFields definition = ((IDynamicFieldService)((AbstractServiceFactory)JalvaTec.Services.Business.ConnectorServiceFactory.Instance).GetService(JalvaTec.Services.Business.ServiceConst.DynamicField)).FindDynamicFieldByCode(this._objConfig.DynamicFieldID);
                this.txtDynDefinition.Text = definition.Name;
                this._dynamicFieldID = definition.ID;

                this.DoOperation();
                // The selection events raised while loading set this flag to true. Resetting it
                // here means only later user edits leave it set.
                _confirmFormClosing = false;
            }
            else
            {
                // A blank object gives btnOK_Click a target to write into when the dialog was
                // opened without a configuration.
                this._objConfig = new JalvaTec.eForms.Services.Business.Config.OutputColdImportConfigXmlVO();
                this.DoOperation();
            }
        }

        /// <summary>
        /// Reloads the Danfe layouts for the newly chosen connection. If the lookup fails, a
        /// message is shown and the error is logged, but DoOperation still runs to refresh enabling
        /// and validation.
        /// </summary>
        private void cbCold_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                this.BindComboBox(this._outputConnService.FindColdByCode(Convert.ToInt32(((System.Web.UI.WebControls.ListItem)this.cbCold.SelectedItem).Value)));
                _confirmFormClosing = true;
            }
            catch (Exception exc)
            {
                MessageBox.Show("Não foi possível se conectar ao banco de dados.");
                uUtil.WriteExceptionOnEventViewer(exc);
            }
            this.DoOperation();
        }

        /// <summary>
        /// Shared handler for the folder box, both quantity editors and both check boxes.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            _confirmFormClosing = true;
            this.DoOperation();
        }

        /// <summary>
        /// Recomputes the document kind from the selected connection, enables only the controls for
        /// that kind, then shows the validation outcome and sets OK. With nothing selected in
        /// cbCold, only the validation part runs.
        /// </summary>
        private void DoOperation()
        {
            if (this.cbCold.SelectedItem != null)
            {
                try
                {
                    int coldConnectionID = Convert.ToInt32(((System.Web.UI.WebControls.ListItem)this.cbCold.SelectedItem).Value);
                    JalvaTec.Services.Business.OutputConnection.ColdConnectionVO _coldConnection = this._outputConnService.FindColdByCode(coldConnectionID);

                    // The metadata is lowercased before the search. For example, text containing
                    // SpecialKind="CTe" becomes specialkind="cte" and gives CTe. CT-e is tested
                    // before MDF-e, and anything else is NFe. If the lookup throws, the previous
                    // kind stays in effect.
                    coldConnectionType = _coldConnection.metadataFile.ToLower().Contains("specialkind=\"cte\"") ? DocumentKindEnum.CTe : _coldConnection.metadataFile.ToLower().Contains("specialkind=\"mdfe\"") ? DocumentKindEnum.MDFe : DocumentKindEnum.NFe;
                }
                catch (Exception)
                {
                }
                // CT-e enables only its formulary. MDF-e enables its formulary and both check
                // boxes. NF-e enables the two Danfe combo boxes and their item counts.
                if (coldConnectionType == DocumentKindEnum.CTe)
                {
                    cbDanfe1.Enabled = false;
                    cbDanfe2.Enabled = false;
                    txtQtdDanfe1.Enabled = false;
                    txtQtdDanfe2.Enabled = false;
                    cbFormularyMDFe.Enabled = false;
                    cbFormularyCTe.Enabled = true;

                    chkOrginaryDoc.Enabled = false;
                    chkConstrastCNPJCPFSerieNumberDoc.Enabled = false;
                }
                else if (coldConnectionType == DocumentKindEnum.MDFe)
                {
                    cbDanfe1.Enabled = false;
                    cbDanfe2.Enabled = false;
                    txtQtdDanfe1.Enabled = false;
                    txtQtdDanfe2.Enabled = false;
                    cbFormularyCTe.Enabled = false;
                    cbFormularyMDFe.Enabled = true;

                    chkOrginaryDoc.Enabled = true;
                    chkConstrastCNPJCPFSerieNumberDoc.Enabled = true;
                }
                else
                {
                    cbDanfe1.Enabled = true;
                    cbDanfe2.Enabled = true;
                    txtQtdDanfe1.Enabled = true;
                    txtQtdDanfe2.Enabled = true;
                    cbFormularyCTe.Enabled = false;
                    cbFormularyMDFe.Enabled = false;

                    chkOrginaryDoc.Enabled = false;
                    chkConstrastCNPJCPFSerieNumberDoc.Enabled = false;
                }
            }

            // A duplicate folder is reported ahead of any field message, because validate returns
            // ValidateFolder's result once its field checks pass. ValidateFolder is called again
            // here so that the duplicate message still wins when a field check fails as well.
            if (this.validate())
            {
                ConnectorMain.Instance.ShowMessage("Já pode ser gravado", MessageEnum.Information);
                btnOK.Enabled = true;
            }
            else if (!ValidateFolder() && _config != null)
            {
                ConnectorMain.Instance.ShowMessage("Diretório já utilizado por outra configuração", MessageEnum.Error);
                btnOK.Enabled = false;
            }
            else
            {
                ConnectorMain.Instance.ShowMessage(_messageValidate, MessageEnum.Error);
                btnOK.Enabled = false;
            }
        }

        private void clean()
        {
            this.txtQtdDanfe1.Text = "";
            this.txtQtdDanfe2.Text = "";
        }

        /// <summary>
        /// The checks run in a fixed order, and the first failure sets _messageValidate. First come
        /// the Cold connection and the folder. The Danfe layouts and counts are checked only for
        /// NF-e, and the formularies only for their own kind. The dynamic field is not checked.
        /// When _config is null, this method also enables OK itself.
        /// </summary>
        private bool validate()
        {
            if (cbCold.SelectedItem == null || string.IsNullOrEmpty(cbCold.Text.ToString().ToString()))
            {
                _messageValidate = "Selecione a conexão cold.";
                return false;
            }
            else if (string.IsNullOrEmpty(this.txtFolder.Text))
            {
                _messageValidate = "Selecione o diretório para importação dos arquivos.";
                return false;
            }
            else if (this.cbDanfe1.SelectedItem == null || string.IsNullOrEmpty(this.cbDanfe1.Text))
            {
                if (coldConnectionType == DocumentKindEnum.NFe)
                {
                    _messageValidate = "Selecione a Danfe 1ª via.";
                    return false;
                }
            }

            // Both operands are evaluated, so an empty count fails only when the kind is NF-e. For
            // CT-e or MDF-e, an empty count passes.
            if (string.IsNullOrWhiteSpace(txtQtdDanfe1.Text) & coldConnectionType == DocumentKindEnum.NFe)
            {
                _messageValidate = "Informe a quantidade de itens para a Danfe 1ª via.";
                return false;
            }
            else if (this.cbDanfe2.SelectedItem == null || string.IsNullOrEmpty(this.cbDanfe2.Text))
            {
                if (coldConnectionType == DocumentKindEnum.NFe)
                {
                    _messageValidate = "Selecione a Danfe 2ª via.";
                    return false;
                }
            }

            if (string.IsNullOrWhiteSpace(this.txtQtdDanfe2.Text) & coldConnectionType == DocumentKindEnum.NFe)
            {
                _messageValidate = "Informe a quantidade de itens para a Danfe 2ª via.";
                return false;
            }
            else if (string.IsNullOrEmpty(cbFormularyCTe.Text) & coldConnectionType == DocumentKindEnum.CTe)
            {
                _messageValidate = "Selecione o formulário CTe.";
                return false;
            }
            else if (string.IsNullOrEmpty(cbFormularyMDFe.Text) & coldConnectionType == DocumentKindEnum.MDFe)
            {
                _messageValidate = "Selecione o formulário MDFe.";
                return false;
            }

            if (_config != null)
            {
                return this.ValidateFolder();
            }
            else
            {
                btnOK.Enabled = true;
                return true;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.clean();
        }

        /// <summary>
        /// Counts the saved configurations whose PathFolder equals the chosen folder. The
        /// comparison is an exact, case-sensitive string match. It returns true only when the count
        /// is zero or there is no list.
        /// </summary>
        private bool ValidateFolder()
        {
            int folderCount = 0;

            if (_config == null)
            {
                return true;
            }

            foreach (var item in _config)
            {
                if (this.txtFolder.Text == item.PathFolder)
                    ++folderCount;
            }

            return folderCount <= 0;
        }

        /// <summary>
        /// Copies the controls into _objConfig only when both validate and ValidateFolder pass.
        /// Otherwise the form's DialogResult becomes Abort and a warning is shown.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (validate())
            {
                if (ValidateFolder())
                {
                    _objConfig.ColdID = Convert.ToInt32(((System.Web.UI.WebControls.ListItem)this.cbCold.SelectedItem).Value);
                    _objConfig.ColdName = ((System.Web.UI.WebControls.ListItem)this.cbCold.SelectedItem).Text;
                    _objConfig.FirstPageName = this.cbDanfe1.Text;
                    // The editors are nullable and masked to three digits with a minimum of 0, so
                    // a value is 0 to 999. An empty editor gives null, which Convert.ToInt32 turns
                    // into 0. This is what is saved for the disabled CT-e and MDF-e counts.
                    _objConfig.FirstPageTotalItens = Convert.ToInt32(txtQtdDanfe1.Value);
                    _objConfig.SecondPageName = this.cbDanfe2.Text;
                    this._objConfig.SecondPageTotalItens = Convert.ToInt32(txtQtdDanfe2.Value);
                    _objConfig.PathFolder = this.txtFolder.Text;
                    _objConfig.DynamicFieldID = this._dynamicFieldID;
                    _objConfig.PrintOriginaryDoc = this.chkOrginaryDoc.Checked;
                    _objConfig.ConstrastCNPJCPFSerieNumberDoc = this.chkConstrastCNPJCPFSerieNumberDoc.Checked;

                    // With no selection, the previously stored formulary id is kept rather than
                    // cleared.
                    if (this.cbFormularyCTe.SelectedItem != null)
                    {
                        _objConfig.CteFormularyId = Convert.ToInt32(((System.Web.UI.WebControls.ListItem)this.cbFormularyCTe.SelectedItem).Value);
                    }

                    if (this.cbFormularyMDFe.SelectedItem != null)
                    {
                        _objConfig.MDFeFormularyId = Convert.ToInt32(((System.Web.UI.WebControls.ListItem)this.cbFormularyMDFe.SelectedItem).Value);
                    }
                }
                else
                {
                    DialogResult = DialogResult.Abort;
                    ConnectorMain.Instance.ShowMessage("Diretório já utilizado por outra configuração", MessageEnum.Warning);
                }
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Abort;
                ConnectorMain.Instance.ShowMessage("Todos os campos são obrigatórios", MessageEnum.Warning);
            }
        }

        /// <summary>
        /// The dialog's return value is not checked. After a cancel, SelectedPath keeps its earlier
        /// value, which is copied back into the folder box.
        /// </summary>
        private void btnFindFolder_Click(object sender, EventArgs e)
        {
            this.folderBrowserDialog1.ShowDialog();
            this.txtFolder.Text = this.folderBrowserDialog1.SelectedPath;
            if (this.ValidateFolder())
            {
                this.DoOperation();
            }
            else
            {
                btnOK.Enabled = false;
                ConnectorMain.Instance.ShowMessage("Diretório já utilizado por outra configuração", MessageEnum.Error);
            }
        }

        private void cbDanfe1_SelectedValueChanged(object sender, EventArgs e)
        {
            _confirmFormClosing = true;
            this.DoOperation();
        }

        private void cbDanfe2_SelectedValueChanged(object sender, EventArgs e)
        {
            _confirmFormClosing = true;
            this.DoOperation();
        }

        /// <summary>
        /// The dynamic field changes only when the selection dialog returns OK. The controls are
        /// refreshed in either case.
        /// </summary>
        private void btnFindDynamic_Click(object sender, System.EventArgs e)
        {
            DynamicFieldDefinitionSelectionDialog dialog = new DynamicFieldDefinitionSelectionDialog();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                DynamicFields definition = dialog.DynamicFieldDefinition;
                this.txtDynDefinition.Text = definition.Name;
                this._dynamicFieldID = definition.ID;
            }
            this.DoOperation();
        }

        private void btnClearDefinition_Click(object sender, EventArgs e)
        {
            this.txtDynDefinition.Text = string.Empty;
            // Resets the stored id to InitField.iNumberOpt, and that value is what OK then saves.
            this._dynamicFieldID = InitField.iNumberOpt;
            this.DoOperation();
        }

        private void cbFormularyCTe_SelectedValueChanged(object sender, EventArgs e)
        {
            _confirmFormClosing = true;
            this.DoOperation();
        }

        private void cbFormularyMDFe_SelectedIndexChanged(object sender, EventArgs e)
        {
            _confirmFormClosing = true;
            this.DoOperation();
        }

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires their events. The Danfe combo boxes, the
        /// item counts and the formulary combo boxes start disabled until DoOperation enables the
        /// set for the current kind. The folder box is read-only, so only the browse button changes
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            this.txtFolder = new UltraTextEditor();
            this.btnFindFolder = new UltraButton();
            this.ultraLabel9 = new UltraLabel();
            this.cbDanfe2 = new ComboBox();
            this.cbDanfe1 = new ComboBox();
            this.txtQtdDanfe2 = new UltraNumericEditor();
            this.txtQtdDanfe1 = new UltraNumericEditor();
            this.ultraLabel2 = new UltraLabel();
            this.ultraLabel1 = new UltraLabel();
            this.btnCancel = new UltraButton();
            this.btnOK = new UltraButton();
            this.ultraLabel51 = new UltraLabel();
            this.ultraLabel53 = new UltraLabel();
            this.cbCold = new ComboBox();
            this.ultraLabel3 = new UltraLabel();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.btnClearDefinition = new UltraButton();
            this.txtDynDefinition = new UltraTextEditor();
            this.btnFindDynamic = new UltraButton();
            this.ultraLabel26 = new UltraLabel();
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.cbFormularyCTe = new ComboBox();
            this.label1 = new Label();
            this.cbFormularyMDFe = new ComboBox();
            this.label2 = new Label();
            this.groupBox3 = new GroupBox();
            this.chkOrginaryDoc = new UltraCheckEditor();
            this.chkConstrastCNPJCPFSerieNumberDoc = new UltraCheckEditor();
            ((ISupportInitialize)(this.txtFolder)).BeginInit();
            ((ISupportInitialize)(this.txtQtdDanfe2)).BeginInit();
            ((ISupportInitialize)(this.txtQtdDanfe1)).BeginInit();
            ((ISupportInitialize)(this.txtDynDefinition)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((ISupportInitialize)(this.chkOrginaryDoc)).BeginInit();
            ((ISupportInitialize)(this.chkConstrastCNPJCPFSerieNumberDoc)).BeginInit();
            this.SuspendLayout();
            // 
            // txtFolder
            // 
            appearance1.BackColor = Color.FromArgb(255, 255, 192);
            this.txtFolder.Appearance = appearance1;
            this.txtFolder.BackColor = Color.FromArgb(255, 255, 192);
            this.txtFolder.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtFolder.Location = new Point(119, 41);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.ReadOnly = true;
            this.txtFolder.Size = new Size(273, 21);
            this.txtFolder.TabIndex = 6;
            this.txtFolder.TabStop = false;
            this.txtFolder.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // btnFindFolder
            // 
            this.btnFindFolder.Location = new Point(400, 40);
            this.btnFindFolder.Name = "btnFindFolder";
            this.btnFindFolder.Size = new Size(41, 24);
            this.btnFindFolder.TabIndex = 7;
            this.btnFindFolder.Text = "...";
            this.btnFindFolder.Click += new EventHandler(this.btnFindFolder_Click);
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new Point(15, 45);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new Size(50, 14);
            this.ultraLabel9.TabIndex = 141;
            this.ultraLabel9.Text = "Diretório:";
            // 
            // cbDanfe2
            // 
            this.cbDanfe2.BackColor = Color.DarkSeaGreen;
            this.cbDanfe2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDanfe2.Enabled = false;
            this.cbDanfe2.ForeColor = SystemColors.Window;
            this.cbDanfe2.FormattingEnabled = true;
            this.cbDanfe2.Location = new Point(104, 71);
            this.cbDanfe2.Name = "cbDanfe2";
            this.cbDanfe2.Size = new Size(319, 21);
            this.cbDanfe2.TabIndex = 4;
            this.cbDanfe2.SelectedValueChanged += new EventHandler(this.cbDanfe2_SelectedValueChanged);
            // 
            // cbDanfe1
            // 
            this.cbDanfe1.BackColor = Color.DarkSeaGreen;
            this.cbDanfe1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbDanfe1.Enabled = false;
            this.cbDanfe1.ForeColor = SystemColors.Window;
            this.cbDanfe1.FormattingEnabled = true;
            this.cbDanfe1.Location = new Point(104, 13);
            this.cbDanfe1.Name = "cbDanfe1";
            this.cbDanfe1.Size = new Size(319, 21);
            this.cbDanfe1.TabIndex = 2;
            this.cbDanfe1.SelectedValueChanged += new EventHandler(this.cbDanfe1_SelectedValueChanged);
            // 
            // txtQtdDanfe2
            // 
            appearance2.BackColor = Color.FromArgb(255, 255, 192);
            this.txtQtdDanfe2.Appearance = appearance2;
            this.txtQtdDanfe2.BackColor = Color.FromArgb(255, 255, 192);
            this.txtQtdDanfe2.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtQtdDanfe2.Enabled = false;
            this.txtQtdDanfe2.Location = new Point(104, 98);
            this.txtQtdDanfe2.MaskInput = "nnn";
            this.txtQtdDanfe2.MinValue = 0;
            this.txtQtdDanfe2.Name = "txtQtdDanfe2";
            this.txtQtdDanfe2.Nullable = true;
            this.txtQtdDanfe2.PromptChar = ' ';
            this.txtQtdDanfe2.Size = new Size(49, 21);
            this.txtQtdDanfe2.TabIndex = 5;
            this.txtQtdDanfe2.Value = null;
            this.txtQtdDanfe2.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // txtQtdDanfe1
            // 
            appearance3.BackColor = Color.FromArgb(255, 255, 192);
            this.txtQtdDanfe1.Appearance = appearance3;
            this.txtQtdDanfe1.BackColor = Color.FromArgb(255, 255, 192);
            this.txtQtdDanfe1.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtQtdDanfe1.Enabled = false;
            this.txtQtdDanfe1.Location = new Point(104, 40);
            this.txtQtdDanfe1.MaskInput = "nnn";
            this.txtQtdDanfe1.MinValue = 0;
            this.txtQtdDanfe1.Name = "txtQtdDanfe1";
            this.txtQtdDanfe1.Nullable = true;
            this.txtQtdDanfe1.PromptChar = ' ';
            this.txtQtdDanfe1.Size = new Size(52, 21);
            this.txtQtdDanfe1.TabIndex = 3;
            this.txtQtdDanfe1.Value = null;
            this.txtQtdDanfe1.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel2
            // 
            appearance4.BackColor = Color.Transparent;
            this.ultraLabel2.Appearance = appearance4;
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new Point(12, 102);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new Size(62, 14);
            this.ultraLabel2.TabIndex = 140;
            this.ultraLabel2.Text = "Nº de itens:";
            // 
            // ultraLabel1
            // 
            appearance5.BackColor = Color.Transparent;
            this.ultraLabel1.Appearance = appearance5;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new Point(12, 44);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new Size(62, 14);
            this.ultraLabel1.TabIndex = 139;
            this.ultraLabel1.Text = "Nº de itens:";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(286, 421);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(367, 421);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(73, 23);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // ultraLabel51
            // 
            appearance6.BackColor = Color.Transparent;
            this.ultraLabel51.Appearance = appearance6;
            this.ultraLabel51.AutoSize = true;
            this.ultraLabel51.Location = new Point(12, 71);
            this.ultraLabel51.Name = "ultraLabel51";
            this.ultraLabel51.Size = new Size(69, 14);
            this.ultraLabel51.TabIndex = 138;
            this.ultraLabel51.Text = "Danfe 2º via:";
            // 
            // ultraLabel53
            // 
            appearance7.BackColor = Color.Transparent;
            this.ultraLabel53.Appearance = appearance7;
            this.ultraLabel53.AutoSize = true;
            this.ultraLabel53.Location = new Point(12, 16);
            this.ultraLabel53.Name = "ultraLabel53";
            this.ultraLabel53.Size = new Size(69, 14);
            this.ultraLabel53.TabIndex = 137;
            this.ultraLabel53.Text = "Danfe 1º via:";
            // 
            // cbCold
            // 
            this.cbCold.BackColor = Color.DarkSeaGreen;
            this.cbCold.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCold.ForeColor = SystemColors.Window;
            this.cbCold.FormattingEnabled = true;
            this.cbCold.Location = new Point(119, 13);
            this.cbCold.Name = "cbCold";
            this.cbCold.Size = new Size(273, 21);
            this.cbCold.TabIndex = 1;
            this.cbCold.SelectedValueChanged += new EventHandler(this.cbCold_SelectedValueChanged);
            // 
            // ultraLabel3
            // 
            appearance8.BackColor = Color.Transparent;
            this.ultraLabel3.Appearance = appearance8;
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new Point(15, 16);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new Size(31, 14);
            this.ultraLabel3.TabIndex = 143;
            this.ultraLabel3.Text = "Cold:";
            // 
            // btnClearDefinition
            // 
            this.btnClearDefinition.Location = new Point(344, 68);
            this.btnClearDefinition.Name = "btnClearDefinition";
            this.btnClearDefinition.Size = new Size(50, 23);
            this.btnClearDefinition.TabIndex = 150;
            this.btnClearDefinition.Text = "Limpar";
            this.btnClearDefinition.Click += new EventHandler(this.btnClearDefinition_Click);
            // 
            // txtDynDefinition
            // 
            appearance9.BackColor = Color.DarkSeaGreen;
            appearance9.BackColor2 = Color.Transparent;
            appearance9.ForeColor = Color.White;
            this.txtDynDefinition.Appearance = appearance9;
            this.txtDynDefinition.BackColor = Color.DarkSeaGreen;
            this.txtDynDefinition.DisplayStyle = EmbeddableElementDisplayStyle.Office2007;
            this.txtDynDefinition.Location = new Point(119, 70);
            this.txtDynDefinition.Name = "txtDynDefinition";
            this.txtDynDefinition.ReadOnly = true;
            this.txtDynDefinition.Size = new Size(217, 21);
            this.txtDynDefinition.TabIndex = 148;
            // 
            // btnFindDynamic
            // 
            this.btnFindDynamic.Location = new Point(400, 69);
            this.btnFindDynamic.Name = "btnFindDynamic";
            this.btnFindDynamic.Size = new Size(41, 23);
            this.btnFindDynamic.TabIndex = 149;
            this.btnFindDynamic.Text = "...";
            this.btnFindDynamic.Click += new EventHandler(this.btnFindDynamic_Click);
            // 
            // ultraLabel26
            // 
            this.ultraLabel26.AutoSize = true;
            this.ultraLabel26.Location = new Point(15, 73);
            this.ultraLabel26.Name = "ultraLabel26";
            this.ultraLabel26.Size = new Size(104, 14);
            this.ultraLabel26.TabIndex = 151;
            this.ultraLabel26.Text = "Campos dinâmicos:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbDanfe2);
            this.groupBox1.Controls.Add(this.ultraLabel53);
            this.groupBox1.Controls.Add(this.cbDanfe1);
            this.groupBox1.Controls.Add(this.txtQtdDanfe2);
            this.groupBox1.Controls.Add(this.ultraLabel51);
            this.groupBox1.Controls.Add(this.txtQtdDanfe1);
            this.groupBox1.Controls.Add(this.ultraLabel2);
            this.groupBox1.Controls.Add(this.ultraLabel1);
            this.groupBox1.Location = new Point(12, 111);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(429, 131);
            this.groupBox1.TabIndex = 152;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "NF-e";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cbFormularyCTe);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new Point(12, 248);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(429, 62);
            this.groupBox2.TabIndex = 153;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "CT-e";
            // 
            // cbFormularyCTe
            // 
            this.cbFormularyCTe.BackColor = Color.DarkSeaGreen;
            this.cbFormularyCTe.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFormularyCTe.Enabled = false;
            this.cbFormularyCTe.ForeColor = SystemColors.Window;
            this.cbFormularyCTe.FormattingEnabled = true;
            this.cbFormularyCTe.Location = new Point(104, 24);
            this.cbFormularyCTe.Name = "cbFormularyCTe";
            this.cbFormularyCTe.Size = new Size(319, 21);
            this.cbFormularyCTe.TabIndex = 2;
            this.cbFormularyCTe.SelectedValueChanged += new EventHandler(this.cbFormularyCTe_SelectedValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(9, 27);
            this.label1.Name = "label1";
            this.label1.Size = new Size(84, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Formulário CT-e:";
            // 
            // cbFormularyMDFe
            // 
            this.cbFormularyMDFe.BackColor = Color.DarkSeaGreen;
            this.cbFormularyMDFe.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFormularyMDFe.Enabled = false;
            this.cbFormularyMDFe.ForeColor = SystemColors.Window;
            this.cbFormularyMDFe.FormattingEnabled = true;
            this.cbFormularyMDFe.Location = new Point(104, 24);
            this.cbFormularyMDFe.Name = "cbFormularyMDFe";
            this.cbFormularyMDFe.Size = new Size(319, 21);
            this.cbFormularyMDFe.TabIndex = 2;
            this.cbFormularyMDFe.SelectedIndexChanged += new EventHandler(this.cbFormularyMDFe_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(9, 27);
            this.label2.Name = "label2";
            this.label2.Size = new Size(93, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Formulário MDF-e:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkConstrastCNPJCPFSerieNumberDoc);
            this.groupBox3.Controls.Add(this.chkOrginaryDoc);
            this.groupBox3.Controls.Add(this.cbFormularyMDFe);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Location = new Point(12, 316);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(429, 99);
            this.groupBox3.TabIndex = 154;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "MDF-e";
            // 
            // chkOrginaryDoc
            // 
            this.chkOrginaryDoc.AutoSize = true;
            this.chkOrginaryDoc.GlyphInfo = UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkOrginaryDoc.Location = new Point(6, 51);
            this.chkOrginaryDoc.Name = "chkOrginaryDoc";
            this.chkOrginaryDoc.Size = new Size(237, 17);
            this.chkOrginaryDoc.TabIndex = 90;
            this.chkOrginaryDoc.Text = "Imprimir chave dos documentos originários";
            this.chkOrginaryDoc.CheckedChanged += new EventHandler(this.ValueChangedControl);
            // 
            // chkConstrastCNPJCPFSerieNumberDoc
            // 
            this.chkConstrastCNPJCPFSerieNumberDoc.AutoSize = true;
            this.chkConstrastCNPJCPFSerieNumberDoc.GlyphInfo = UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkConstrastCNPJCPFSerieNumberDoc.Location = new Point(6, 74);
            this.chkConstrastCNPJCPFSerieNumberDoc.Name = "chkConstrastCNPJCPFSerieNumberDoc";
            this.chkConstrastCNPJCPFSerieNumberDoc.Size = new Size(290, 17);
            this.chkConstrastCNPJCPFSerieNumberDoc.TabIndex = 91;
            this.chkConstrastCNPJCPFSerieNumberDoc.Text = "Imprimir CNPJ, série e nº dos documentos originários";
            this.chkConstrastCNPJCPFSerieNumberDoc.CheckedChanged += new EventHandler(this.ValueChangedControl);
            // 
            // ImportXmlToColdDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(452, 451);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnClearDefinition);
            this.Controls.Add(this.txtDynDefinition);
            this.Controls.Add(this.btnFindDynamic);
            this.Controls.Add(this.ultraLabel26);
            this.Controls.Add(this.cbCold);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.btnFindFolder);
            this.Controls.Add(this.ultraLabel9);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportXmlToColdDialog";
            this.ShowIcon = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Configurar serviço de importação de xml para o Cold";
            ((ISupportInitialize)(this.txtFolder)).EndInit();
            ((ISupportInitialize)(this.txtQtdDanfe2)).EndInit();
            ((ISupportInitialize)(this.txtQtdDanfe1)).EndInit();
            ((ISupportInitialize)(this.txtDynDefinition)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((ISupportInitialize)(this.chkOrginaryDoc)).EndInit();
            ((ISupportInitialize)(this.chkConstrastCNPJCPFSerieNumberDoc)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The document kinds DoOperation can derive from a connection's metadata. NFe, as the
        /// first member, is the default.
        /// </summary>
        public enum DocumentKindEnum
        {
            NFe,
            CTe,
            MDFe
        }
    }
}
