/*
 * Edits the metadata definition of a cold connection in a modal dialog and produces its XML in
 * XmlReturn. Fields come from two sources. One is a form's XML, which ReadXml loads into ds. Its
 * attribute names then move from lbFields to lbFieldsSelected and are configured one by one in
 * ColdManagerMetaDataField. The other is a predefined template chosen through chkSpecialKind and
 * cbSpecialKind, which is loaded into a fresh ColdMetadataVO and pushed through the Cold setter.
 * Almost every control change ends in DoOperation, which copies the controls into _coldmetadata
 * and _documentfield, validates a clone through IColdService and enables or disables btnSave. The
 * setting flag suppresses this while the code fills controls itself, and save() assembles the
 * final field list and XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.Form;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Connector.Settings.Util;
using JalvaTec.eForms.VO;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    public partial class ColdManagerMetaData : Form
    {
        /// <summary>
        /// Form service, replaced with a fresh instance from the factory each time LoadFormData or
        /// ReadXml runs.
        /// </summary>
        private IFormService _serviceform;
        /// <summary>
        /// Cold service bound to the connection passed to the constructor; used for validation and
        /// to pick DB2 template variants.
        /// </summary>
        private IColdService _servicecold;
        /// <summary>
        /// Result of GetForms(-1); its first table is the data source of cbformdata.
        /// </summary>
        private DataSet _formdataDataset;
        /// <summary>
        /// Never assigned; only its type is used, with Enum.GetNames, to list the DocumentType
        /// names.
        /// </summary>
        private DocumentType _documenttype;
        /// <summary>
        /// Working copy of the metadata. The Cold setter stores a clone of the value it receives,
        /// and DoOperation and save() write the edited values into it.
        /// </summary>
        private ColdMetadataVO _coldmetadata;
        private ColdFieldVO _coldfield;
        /// <summary>
        /// Holds the single document (blob) field. It is kept outside the grid and merged into
        /// _fields only by save().
        /// </summary>
        private DocumentFieldVO _documentfield;
        /// <summary>
        /// Id of the form whose XML supplies the source fields; set through ColdFormId or by
        /// ReadXml when the id is non-negative.
        /// </summary>
        private int _coldformid;
        /// <summary>
        /// Form XML parsed by ReadXml; GeraItensListBoxOrigem reads its "register" table.
        /// </summary>
        public DataSet ds;
        /// <summary>
        /// True while the code itself is filling controls. DoOperation,
        /// cbOrderByField_SelectedIndexChanged and the special-kind handlers check it, so events
        /// raised by programmatic changes do not validate or rebuild state halfway through.
        /// </summary>
        private bool setting;
        /// <summary>
        /// Configured fields. The same list instance is handed to ColdManagerMetaDataField, so
        /// edits made in that dialog show up here without copying.
        /// </summary>
        private List<ColdFieldVO> _fields;
        /// <summary>
        /// Set by ValueChangedControl on user edits and cleared by save(); FormClosing asks for
        /// confirmation only while it is true.
        /// </summary>
        private bool _confirmFormClosing;

        /// <summary>
        /// Assigned from the "clientfield" column in GeraItensListBoxOrigem; no other use appears
        /// in this class.
        /// </summary>
        private string _keyFieldName = "";

        //eForms Specific:
        private NameValueCollection _additionalAttributes = new NameValueCollection();


        /// <summary>
        /// Builds the dialog for one cold connection. setting stays true until the end, so the
        /// SelectedIndexChanged events raised while the combos are filled do not reach DoOperation.
        /// </summary>
        public ColdManagerMetaData(ColdConnectionVO coldConnection)
        {
            // Modified turns true only in save(), so callers can tell whether the dialog committed
            // anything.
            Modified = false;
            setting = true;
            InitializeComponent();
            _fields = new List<ColdFieldVO>();
            _coldmetadata = new ColdMetadataVO();
            _documentfield = new DocumentFieldVO();
            // The service gets the connection before any template is loaded, because the template
            // handlers read ConnectionData.providerKind to choose DB2 variants.
            _servicecold = (IColdService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);
            _servicecold.ConnectionData = coldConnection;

            // Sets cbSpecialKind.SelectedIndex to 0, so a kind is already selected when
            // chkSpecialKind is first ticked.
            LoadSpecialKindList();

            // Runs before the Load event, which runs LoadFormData again; _coldformid is still 0
            // here unless set otherwise.
            LoadFormData();
            // cbFiedlType is filled with every DocumentType name except PDF, in enum order.
            // DoOperation later converts the selected index straight back into the enum.
            string[] documentTypes = Enum.GetNames(_documenttype.GetType());

            for (int i = 0; i < documentTypes.Length; i++)
            {

                //Tirar o PDF dos Documentos que são gerados para o Metadata
                if (documentTypes[i].ToString() != DocumentType.PDF.ToString())
                {
                    cbFiedlType.Items.Add(documentTypes[i].ToString());
                }
            }

            // Template choice stays disabled until chkSpecialKind is ticked; cbNFe_CheckedChanged
            // enables it.
            cbSpecialKind.Enabled = false;

            //Não permitir alterar configuração de metadados de OFC.
            if (coldConnection.compiled == 1)
            {
                // Disabling the checkbox blocks any switch into or out of template mode, because
                // cbNFe_CheckedChanged only runs on its CheckedChanged.
                chkSpecialKind.Enabled = false;
            }

            // From here on, control events run DoOperation.
            setting = false;
        }

        /// <summary>
        /// Fills cbSpecialKind with four template kinds in a fixed order and selects the first.
        /// CTeEntrada is not offered here, although the handlers below have branches for it.
        /// </summary>
        private void LoadSpecialKindList()
        {
            cbSpecialKind.Items.Clear();
            KindComboBoxItem itemDanfe = new KindComboBoxItem(SpecialMetadataKind.NFe, "Nota Fiscal Eletrônica (NF-e)");
            KindComboBoxItem itemDacte = new KindComboBoxItem(SpecialMetadataKind.CTe, "Conhecimento de Transporte Eletrônico (CT-e)");
            KindComboBoxItem itemDacteOS = new KindComboBoxItem(SpecialMetadataKind.CTeOS, "Conhecimento de Transporte Eletrônico Outros Serviços (CT-e OS)");
            KindComboBoxItem itemDamdfe = new KindComboBoxItem(SpecialMetadataKind.MDFe, "Manifesto Eletrônico de Documento Fiscal (MDF-e)");

            cbSpecialKind.Items.Add(itemDanfe);
            cbSpecialKind.Items.Add(itemDacte);
            cbSpecialKind.Items.Add(itemDacteOS);
            cbSpecialKind.Items.Add(itemDamdfe);
            // Raises cbSpecialKind_SelectedIndexChanged; it does nothing in the constructor
            // because setting is still true.
            cbSpecialKind.SelectedIndex = 0;
        }

        /// <summary>
        /// XML produced by GeraXmlMedataData when the user saves; null until then.
        /// </summary>
        public string XmlReturn { get; private set; }

        public bool Modified { get; private set; }

        /// <summary>
        /// Setting this loads the XML of the given form through ReadXml with setting raised, so the
        /// list fills without triggering validation.
        /// </summary>
        public int ColdFormId
        {
            get
            {
                return _coldformid;
            }
            set
            {
                setting = true;
                _coldformid = value;
                ReadXml(_coldformid);
                setting = false;
            }
        }

        /// <summary>
        /// Loads a whole metadata definition into the dialog. The setter clones the value, rebuilds
        /// cbFiedlType, copies the fields into _fields, fills the document-field and template
        /// controls, rebuilds the grid and the order-by combo, restores the order-by choice from
        /// the additional attributes, and then validates once with DoOperation. The template
        /// handlers also call it to replace the current definition.
        /// </summary>
        public ColdMetadataVO Cold
        {
            get
            {
                return _coldmetadata;
            }
            set
            {
                setting = true;

                // The type list is cleared and filled again, so its indexes match DocumentType
                // order again before SelectedItem is set below.
                string[] documentTypes = Enum.GetNames(_documenttype.GetType());

                cbFiedlType.Items.Clear();
                for (int i = 0; i < documentTypes.Length; i++)
                {
                    //Tirar o PDF dos Documentos que são gerados para o Metadata
                    if (documentTypes[i].ToString() != DocumentType.PDF.ToString())
                    {
                        cbFiedlType.Items.Add(documentTypes[i].ToString());
                    }
                }


                // A clone is stored, so edits in the dialog do not touch the caller's object until
                // save().
                _coldmetadata = (ColdMetadataVO)value.Clone();
                if (_coldmetadata.name != string.Empty)
                {
                    txtcoldmetadataname.Text = _coldmetadata.name;
                }

                _fields.Clear();
                // Every field, including the document field, goes into _fields. If more than one
                // DocumentFieldVO is present, the last clone becomes _documentfield.
                for (int i = 0; i < _coldmetadata.fields.Count; i++)
                {
                    if (_coldmetadata.fields[i] is DocumentFieldVO)
                    {
                        DocumentFieldVO doc = ((DocumentFieldVO)_coldmetadata.fields[i]);
                        _documentfield = (DocumentFieldVO)doc.Clone();
                    }
                    _fields.Add(_coldmetadata.fields[i]);

                }

                // Keeps the same collection instance and replaces its contents, since DoOperation
                // and the order-by handler read it through this field.
                _additionalAttributes.Clear();
                _additionalAttributes.Add(_coldmetadata.AdditionalAttributes);

                cbDocumentFieldCompact.Checked = _documentfield.compact;

                // For CTeEntrada, the document-field inputs are cleared and locked. This reads
                // chkSpecialKind as it is before the assignment at 708 below.
                if (_coldmetadata.SpecialKind == SpecialMetadataKind.CTeEntrada && chkSpecialKind.Checked)
                {
                    cbFiedlType.SelectedIndex = 0;
                    cbFiedlType.Enabled = false;
                    txtdatabasename.Text = String.Empty;
                    txtdatabasename.Enabled = false;
                }
                else
                {
                    txtdatabasename.Enabled = true;
                    cbFiedlType.Enabled = true;
                    cbFiedlType.SelectedItem = _documentfield.typedoc.ToString();
                    // The cast reads databaseName through the ColdFieldVO view of the document
                    // field.
                    txtdatabasename.Text = ((ColdFieldVO)_documentfield).databaseName;
                }

                chkSpecialKind.Checked = _coldmetadata.SpecialKind != SpecialMetadataKind.None;
                if (chkSpecialKind.Checked)
                {
                    // This assigns a bare SpecialMetadataKind. It can select an item because
                    // KindComboBoxItem.Equals compares its Kind with the value.
                    cbSpecialKind.SelectedItem = (object)_coldmetadata.SpecialKind;
                }

                // Copies the checkbox's Enabled state, not its Checked state, so the template
                // combo stays usable whenever template mode can be switched.
                cbSpecialKind.Enabled = chkSpecialKind.Enabled;

                cbMultiplePages.Checked = _coldmetadata.AllowMultiplePages;

                GenerateDataGrid();
                LoadOrderByComboBox();

                // Takes already configured field names out of lbFields, then rebuilds the grid and
                // the order-by combo once more.
                RemoveCamposListBoxOrigemEdicao();

                // The stored order-by value has the form "<database name> ASC|DESC". For example,
                // "COL DESC" splits into "COL" and "DESC", selects the field whose database name
                // is COL, and sets cbOrderType to index 1. The value needs both parts, since index
                // 1 is read directly.
                if (!String.IsNullOrEmpty(_additionalAttributes[ColdMetadataVO.OrderByAttributeName]))
                {
                    chkOrderBy.Checked = true;
                    string[] additionalField = _additionalAttributes[ColdMetadataVO.OrderByAttributeName].Split(' ');

                    cbOrderByField.SelectedItem = _coldmetadata.FindFieldByDatabaseName(additionalField[0]);
                    cbOrderType.SelectedIndex = additionalField[1] == "ASC" ? 0 : 1;
                }

                // setting is lowered before DoOperation, because DoOperation returns at once while
                // it is true.
                setting = false;
                DoOperation();
            }
        }

        /// <summary>
        /// Binds cbformdata to every form (GetForms(-1)), showing the NAME column and using ID as
        /// the value, then tries to select _coldformid.
        /// </summary>
        public void LoadFormData() 
        {
            _serviceform = (IFormService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Form);
            _formdataDataset = _serviceform.GetForms(-1);
           
            var dt = _formdataDataset.Tables[0];
            cbformdata.DataSource = dt;
            cbformdata.DisplayMember = dt.Columns["NAME"].ToString(); 
            cbformdata.ValueMember = dt.Columns["ID"].ToString(); 
            cbformdata.SelectedValue = _coldformid;
        }

        /// <summary>
        /// Runs the form query again when the dialog is shown, with setting raised so the
        /// SelectedIndexChanged from the rebinding does not validate.
        /// </summary>
        private void ColdManagerMetaData_Load(object sender, EventArgs e)
        {
            setting = true;
            LoadFormData();
            setting = false;
        }

        /// <summary>
        /// Central sync and validation step. It copies the controls into _coldmetadata and
        /// _documentfield, validates a clone that carries the current _fields and additional
        /// attributes, checks the document field, and sets btnSave and the status message from the
        /// outcome. Any BusinessException disables saving. It does nothing while setting is true.
        /// </summary>
        private void DoOperation()
        {
            if (setting) { return; }
            _coldmetadata.name = txtcoldmetadataname.Text;

            _documentfield.compact = cbDocumentFieldCompact.Checked;
            _coldmetadata.SpecialKind = chkSpecialKind.Checked ? ((KindComboBoxItem)cbSpecialKind.SelectedItem).Kind : SpecialMetadataKind.None;
            _coldmetadata.AllowMultiplePages = cbMultiplePages.Checked;

            // The selected index is used as the numeric DocumentType value. With no selection the
            // type falls back to PDF.
            _documentfield.typedoc = cbFiedlType.SelectedItem != null ? (DocumentType)(Enum.ToObject(typeof(DocumentType), int.Parse(cbFiedlType.SelectedIndex.ToString()))) : DocumentType.PDF;

            ((ColdFieldVO)_documentfield).databaseName = (string.IsNullOrEmpty(txtdatabasename.Text) ? string.Empty : txtdatabasename.Text.Trim());
            // A template definition does not use a source form, so the form selection is cleared.
            if (_coldmetadata.SpecialKind != SpecialMetadataKind.None)
            {
                cbformdata.SelectedItem = null;
            }

            try
            {
                // Validation runs on a clone, so the field list and attributes assigned to it do
                // not replace those of _coldmetadata before save().
                ColdMetadataVO newColdMetadata = (ColdMetadataVO)_coldmetadata.Clone();
                newColdMetadata.fields = _fields;
                newColdMetadata.AdditionalAttributes = _additionalAttributes;

                _servicecold.CheckColdMetaData(newColdMetadata);

                // CTeEntrada has no document field, so the duplicate check and CheckDocumentField
                // are skipped for it.
                if (newColdMetadata.SpecialKind != SpecialMetadataKind.CTeEntrada)
                {
                    // Verifica se o campo existe no banco
                    if (!String.IsNullOrEmpty(txtdatabasename.Text))
                    {
                        // The document field's database name must not match the name column of any
                        // grid row. For example, a database name "VALOR" next to a grid field
                        // named "VALOR" disables save and returns without the checks below.
                        foreach (UltraGridRow row in dgManagerMetaData.Rows)
                        {
                            string strname = row.GetCellTextValue("name");
                            // Verifica se o campo esta duplicado no banco de dados
                            if (txtdatabasename.Text == strname)
                            {
                                btnSave.Enabled = false;
                                ConnectorMain.Instance.ShowMessage($"O campo {txtdatabasename.Text} está duplicado.", MessageEnum.Error);
                                return;
                            }
                        }
                    }
                    _servicecold.CheckDocumentField(_documentfield);

                }

                // In template mode the delete button stays as cbNFe_CheckedChanged left it.
                if (!chkSpecialKind.Checked)
                { 
                    btnApagarCampos.Enabled = true;
                }
                txtcoldmetadataname.Enabled = true;
                cbDocumentFieldCompact.Enabled = true;
                if (newColdMetadata.SpecialKind == SpecialMetadataKind.CTeEntrada && chkSpecialKind.Checked)
                {
                    txtdatabasename.Enabled = false;
                    cbFiedlType.Enabled = false;
                }
                else
                {
                    txtdatabasename.Enabled = true;
                    cbFiedlType.Enabled = true;
                }
                ConnectorMain.Instance.ShowMessage("O ColdMetaData já pode ser gravado", MessageEnum.Information);
                // Save is enabled here. The two checks below can still throw, and the catch then
                // disables it again, so it stays enabled only when no selected field is left
                // unconfigured and the grid has at least one row.
                btnSave.Enabled = true;
                if (_coldfield != null)
                    _fields.Add(_coldfield);

                if (lbFieldsSelected.Items.Count > 0)
                    throw new BusinessException("Existem campos a serem configurados");

                if (dgManagerMetaData.Rows.Count <= 0)
                    throw new BusinessException("É necessário configurar pelo menos um campo");
            }
            catch (BusinessException ex)
            {
                btnSave.Enabled = false;
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
            }
        }

        /// <summary>
        /// Fills cbOrderByField with every field except the document field and tries to keep the
        /// previous selection. With no previous selection, it clears the field and resets the
        /// direction to ascending. Because the combo's Items are filled directly, its DisplayMember
        /// and ValueMember settings do not control what it shows.
        /// </summary>
        private void LoadOrderByComboBox()
        {
            var originalSelectedItem = cbOrderByField.SelectedItem;

            cbOrderByField.Items.Clear();
            foreach (var field in _fields)
            {
                if (!(field is DocumentFieldVO))
                {
                    cbOrderByField.Items.Add(field);
                }
            }

            if (originalSelectedItem != null)
            {
                cbOrderByField.SelectedItem = originalSelectedItem;
            }
            else
            {
                cbOrderByField.SelectedIndex = -1;
                cbOrderType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Rebuilds the grid from _fields. Only DataFieldVO rows ("Dado") and SearchFieldVO rows
        /// ("Consulta") are added; the document field never shows. Names that now have a configured
        /// field are also removed from lbFieldsSelected, so items waiting for configuration drop
        /// out once ColdManagerMetaDataField has added them.
        /// </summary>
        private void GenerateDataGrid()
        {
            // SetGlobalGridProperties is applied to the grid before each rebind.
            dgManagerMetaData.SetGlobalGridProperties();


            DataTable dt = new DataTable(); ;

            // The column keys match the band columns declared for the grid, so the captions and
            // widths set there apply to this table.
            dt.Columns.Add("name");
            dt.Columns.Add("type");
            dt.Columns.Add("visible", typeof(bool));
            dt.Columns.Add("description");

            for (int i = 0; i < _fields.Count; i++)
            {
                DataRow dr = dt.NewRow();
                dr["name"] = _fields[i].name;
                dr["visible"] = _fields[i].visible;
                dr["description"] = _fields[i].description;

                if (_fields[i] is DataFieldVO)
                {
                    dr["type"] = "Dado";
                    dt.Rows.Add(dr);
                }
                if (_fields[i] is SearchFieldVO)
                {
                    dr["type"] = "Consulta";
                    dt.Rows.Add(dr);
                }
                for (var j = 0; j < lbFieldsSelected.Items.Count; j++)
                {
                    if (lbFieldsSelected.Items[j].ToString() == _fields[i].name)
                    {
                        lbFieldsSelected.Items.RemoveAt(j);
                    }
                }
            }
            dgManagerMetaData.DataSource = dt;
        }

        /// <summary>
        /// Adds the "attribute" value of each row of the "register" table in ds to lbFields. The
        /// last row whose "clientfield" parses as true sets _keyFieldName. The method needs ds to
        /// be loaded and to contain that table.
        /// </summary>
        private void GeraItensListBoxOrigem()
        {
            
            foreach (DataRow dr in ds.Tables["register"].Rows)
            {
                lbFields.Items.Add(dr["attribute"].ToString());
                if (Convert.ToBoolean(dr["clientfield"].ToString()))
                {
                    _keyFieldName = dr["attribute"].ToString();
                }
            }
        }

        /// <summary>
        /// lbFields is Sorted, so the returned name lands in alphabetical order, not at the end.
        /// </summary>
        private void AdicionaItensListBoxOrigem(string Item)
        {
            lbFields.Items.Add(Item);
        }

        /// <summary>
        /// Moves the checked source fields to the selected list. Copying comes first and removal
        /// after, and the while loop always takes CheckedItems[0], because removing an item changes
        /// the checked collection.
        /// </summary>
        private void AdicionaCamposListBoxDestino()
        {
            for (var i = 0; i < lbFields.Items.Count; i++)
            {
                if (lbFields.GetItemChecked(i))
                {
                    lbFieldsSelected.Items.Add(lbFields.Items[i].ToString());
                }
            }
            while (lbFields.CheckedItems.Count > 0)
            {
                lbFields.Items.Remove(lbFields.CheckedItems[0]);
            }
        }

        /// <summary>
        /// Reverse of the move above, for the items selected in lbFieldsSelected, with the same
        /// copy-then-remove order.
        /// </summary>
        private void RemoveCampoListBoxDestino()
        {
            for (var i = 0; i < lbFieldsSelected.Items.Count; i++)
            {
                if (lbFieldsSelected.GetSelected(i))
                {
                    lbFields.Items.Add(lbFieldsSelected.Items[i].ToString());
                }
            }
            while (lbFieldsSelected.SelectedItems.Count > 0)
            {
                lbFieldsSelected.Items.Remove(lbFieldsSelected.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Opens the field editor for the name selected in lbFieldsSelected, passing the shared
        /// _fields list. It then rebuilds the grid, which drops that name from the pending list if
        /// a field was added, and validates again. Nothing happens when no item is selected.
        /// </summary>
        private void ConfiguraCampo()
        {
            if (lbFieldsSelected.SelectedIndex != -1)
            {
                var field = new ColdManagerMetaDataField(lbFieldsSelected.SelectedItem.ToString());
                field.Fields = _fields;
                field.ShowDialog();

                GenerateDataGrid();
                LoadOrderByComboBox();
                DoOperation();
            }
        }

        /// <summary>
        /// Removes from lbFields every name that already has a field, so a loaded definition does
        /// not offer its fields again, then refreshes the grid and the order-by combo.
        /// </summary>
        private void RemoveCamposListBoxOrigemEdicao()
        {
            for (int i = 0; i < _fields.Count; i++)
            {
                string strname = _fields[i].name.ToString();
                for (int j = 0; j < lbFields.Items.Count; j++)
                {
                    if (strname == lbFields.Items[j].ToString())
                    {
                        lbFields.Items.RemoveAt(j);
                    }
                }
            }

            GenerateDataGrid();
            LoadOrderByComboBox();
        }

        /// <summary>
        /// For each selected grid row, removes the field with the same name from _fields and
        /// returns the name to lbFields, then refreshes the grid and the order-by combo.
        /// </summary>
        private void RemoveCampoDatagridObjeto()
        {
            var rows = dgManagerMetaData.RowsSelecteds();
            for (int i = 0; i < rows.Count; i++)
            {
                string strname = ((UltraGridRow)rows[i]).Cells["name"].Value.ToString();
                for (int j = 0; j < _fields.Count; j++)
                {

                    if (strname == _fields[j].name)
                    {
                        AdicionaItensListBoxOrigem(_fields[j].name);
                        _fields.RemoveAt(j);
                    }
                }
            }

            GenerateDataGrid();
            LoadOrderByComboBox();
        }

        /// <summary>
        /// Copies the grid's visible checkboxes back into _fields by matching names. A cell counts
        /// as visible only when its text is exactly "True". It runs when the grid is validated,
        /// that is, when focus leaves it.
        /// </summary>
        private void SetaVisibilidadeCampo()
        {

            Hashtable ht = new Hashtable();
            for (int j = 0; j < dgManagerMetaData.Rows.Count; j++)
            {
                var row = dgManagerMetaData.Rows[j];
                for (int i = 0; i < _fields.Count; i++)
                {
                    if (_fields[i].name.ToString() == row.GetCellTextValue("name"))
                    {
                        _fields[i].visible = row.GetCellTextValue("visible") == "True";
                    }
                }
            }

            var resultado = new ArrayList(ht.Values);
        }

        /// <summary>
        /// Loads the XML of form id into ds. With a non-negative id, it also fills lbFields and
        /// locks form selection, so the source form cannot change once fields are listed. A parse
        /// error shows a message and leaves the lists as they were. An id that returns no rows does
        /// nothing.
        /// </summary>
        private void ReadXml(int id)
        {
            _serviceform = (IFormService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Form);
            DataSet dsForm = _serviceform.GetForms(id);
            if (dsForm.Tables[0].Rows.Count > 0)
            {
                StringReader sr =
                    new StringReader(dsForm.Tables[0].Rows[0]["formdata"].ToString());
                ds = new DataSet();
                try
                {
                    ds.ReadXml(sr);

                    if (id > -1)
                    {
                        GeraItensListBoxOrigem();
                        cbformdata.Enabled = false;
                        btnSelecionar.Enabled = false;
                        _coldformid = id;
                    }
                }
                catch
                {   
                     // ds has already been replaced with an empty DataSet here, so later reads of
                     // ds see no tables.
                     ConnectorMain.Instance.ShowMessage(" XML Inconsistente", MessageEnum.Error);
                }
            }
        }

        /// <summary>
        /// Serializes the metadata into XmlReturn. The root "metadata" element carries the name,
        /// special kind and multiple-pages flag. Under "fields" it writes one "search", "common" or
        /// "document" element per field, in list order. An "additionalparameters" element follows
        /// only for template definitions. Any exception is caught and leaves XmlReturn unchanged.
        /// </summary>
        private void GeraXmlMedataData()
        {
            
            try
            {
                XmlDocument myXmlDocument = new XmlDocument();
                XmlDeclaration xmlDecl = myXmlDocument.CreateXmlDeclaration("1.0",
                    "utf-8", null);
                XmlElement metadata = myXmlDocument.CreateElement("metadata");
                metadata.SetAttribute("xmlns", "http://tempuri.org/XMLSchema.xsd");
                metadata.SetAttribute("name", _coldmetadata.name);
                metadata.SetAttribute("tablename", "");
                metadata.SetAttribute("version", "1");
                metadata.SetAttribute("oid", "");
                metadata.SetAttribute("specialkind", _coldmetadata.SpecialKind.ToString());
                metadata.SetAttribute("allowmultiplepages", _coldmetadata.AllowMultiplePages.ToString());
                myXmlDocument.InsertBefore(xmlDecl, myXmlDocument.DocumentElement);
                myXmlDocument.AppendChild(metadata);

                XmlElement fields = myXmlDocument.CreateElement("fields");
                myXmlDocument.DocumentElement.AppendChild(fields);

                for (int i = 0; i < _fields.Count; i++)
                {
                    #region SearchFirld

                    // A search field also gets a child element for its template: "string",
                    // "range", or "combo" with one "items" child per combo entry.
                    if (_fields[i] is SearchFieldVO)
                    {
                        SearchFieldVO search = (SearchFieldVO)_fields[i];
                        XmlElement searchelemet = myXmlDocument.CreateElement("search");
                        searchelemet.SetAttribute("name", _fields[i].name.ToString());
                        searchelemet.SetAttribute("databasename", _fields[i].databaseName.ToString());
                        searchelemet.SetAttribute("isidentifier", _fields[i].IsIdentifier.ToString());
                        searchelemet.SetAttribute("allowable", _fields[i].Allowable.ToString());
                        searchelemet.SetAttribute("description", _fields[i].description.ToString());
                        searchelemet.SetAttribute("fieldkind", _fields[i].type.ToString().ToLowerInvariant());
                        searchelemet.SetAttribute("required", _fields[i].required.ToString().ToLowerInvariant());
                        searchelemet.SetAttribute("size", _fields[i].size.ToString());
                        searchelemet.SetAttribute("inputformat", _fields[i].InputFormat);
                        searchelemet.SetAttribute("databaseformat", _fields[i].DatabaseFormat);
                        searchelemet.SetAttribute("decimal", _fields[i].Decimal.ToString());
                        searchelemet.SetAttribute("visible", _fields[i].visible.ToString().ToLowerInvariant());
                        // The search type is written through GetHashCode, which for an enum value
                        // gives its underlying integer.
                        searchelemet.SetAttribute("searchtype", _fields[i].SearchType.GetHashCode().ToString());
                        searchelemet.SetAttribute("substrregex", _fields[i].SubstrRegex);
                        fields.AppendChild(searchelemet);

                        if (search.template is StringTemplateVO)
                        {
                            XmlElement stringelemet = myXmlDocument.CreateElement("string");
                            stringelemet.SetAttribute("primarylabel", search.template.primaryLabel.ToString());
                            stringelemet.SetAttribute("size", search.template.size.ToString());
                            searchelemet.AppendChild(stringelemet);
                        }

                        if (search.template is RangeTemplateVO)
                        {
                            RangeTemplateVO range = (RangeTemplateVO)search.template;
                            XmlElement rangeelemet = myXmlDocument.CreateElement("range");
                            rangeelemet.SetAttribute("primarylabel", range.primaryLabel.ToString());
                            rangeelemet.SetAttribute("size", range.size.ToString());
                            rangeelemet.SetAttribute("middlelabel", range.middleLabel.ToString());
                            rangeelemet.SetAttribute("operationfield", range.operationField.ToString().ToLowerInvariant());
                            searchelemet.AppendChild(rangeelemet);
                        }

                        if (search.template is ComboTemplateVO)
                        {
                            ComboTemplateVO combo = (ComboTemplateVO)search.template;
                            XmlElement comboelemet = myXmlDocument.CreateElement("combo");
                            comboelemet.SetAttribute("primarylabel", combo.primaryLabel.ToString());
                            comboelemet.SetAttribute("size", combo.size.ToString());
                            comboelemet.SetAttribute("sorted", combo.sorted.ToString().ToLowerInvariant());
                            comboelemet.SetAttribute("readonly", combo.readOnly.ToString().ToLowerInvariant());
                            comboelemet.SetAttribute("defaultSelected", combo.defaultSelected.ToString());
                            searchelemet.AppendChild(comboelemet);

                            for (int j = 0; j < combo.items.Count; j++)
                            {
                                XmlElement itemselemet = myXmlDocument.CreateElement("items");
                                itemselemet.SetAttribute("id", combo.items[j].id.ToString());
                                itemselemet.SetAttribute("item", combo.items[j].value.ToString());
                                comboelemet.AppendChild(itemselemet);
                            }

                        }
                    }

                    #endregion


                    #region DataField

                    if (_fields[i] is DataFieldVO)
                    {
                        XmlElement xmlNode = myXmlDocument.CreateElement("common");
                        xmlNode.SetAttribute("name", _fields[i].name.ToString());
                        xmlNode.SetAttribute("databasename", _fields[i].databaseName.ToString());
                        xmlNode.SetAttribute("isidentifier", _fields[i].IsIdentifier.ToString());
                        xmlNode.SetAttribute("allowable", _fields[i].Allowable.ToString());
                        xmlNode.SetAttribute("description", _fields[i].description.ToString());
                        xmlNode.SetAttribute("fieldkind", _fields[i].type.ToString().ToLowerInvariant());
                        xmlNode.SetAttribute("required", _fields[i].required.ToString().ToLowerInvariant());
                        xmlNode.SetAttribute("size", _fields[i].size.ToString());
                        xmlNode.SetAttribute("inputformat", _fields[i].InputFormat);
                        xmlNode.SetAttribute("databaseformat", _fields[i].DatabaseFormat);
                        xmlNode.SetAttribute("decimal", _fields[i].Decimal.ToString());
                        xmlNode.SetAttribute("visible", _fields[i].visible.ToString().ToLowerInvariant());
                        xmlNode.SetAttribute("substrregex", _fields[i].SubstrRegex);
                        fields.AppendChild(xmlNode);
                    }

                    #endregion

                    #region DocumentField

                    // The document element uses a fixed name, description, kind "blob", required
                    // "true" and size "80"; only kind, compact flag, database name, identifier,
                    // allowable and regex come from the field.
                    if (_fields[i] is DocumentFieldVO)
                    {
                        DocumentFieldVO document = (DocumentFieldVO)_fields[i];
                        XmlElement nodeDocument = myXmlDocument.CreateElement("document");
                        nodeDocument.SetAttribute("documentkind", document.typedoc.ToString());
                        nodeDocument.SetAttribute("compact", document.compact.ToString().ToLowerInvariant());
                        nodeDocument.SetAttribute("databasename", ((ColdFieldVO)document).databaseName.ToString());
                        nodeDocument.SetAttribute("isidentifier", _fields[i].IsIdentifier.ToString());
                        nodeDocument.SetAttribute("allowable", _fields[i].Allowable.ToString());
                        nodeDocument.SetAttribute("name", "documentfield");
                        nodeDocument.SetAttribute("description", "Document Field");
                        nodeDocument.SetAttribute("fieldkind", "blob");
                        nodeDocument.SetAttribute("required", "true");
                        nodeDocument.SetAttribute("size", "80");
                        nodeDocument.SetAttribute("substrregex", _fields[i].SubstrRegex);
                        fields.AppendChild(nodeDocument);
                    }

                    #endregion

                }

                #region additionalparameters: eForms Specific

                // Additional attributes, including the order-by entry, are written only for
                // template definitions; the order-by group box is also enabled only in template
                // mode.
                if (_coldmetadata.SpecialKind != SpecialMetadataKind.None)
                {
                    var additionalParametersNode = myXmlDocument.CreateElement("additionalparameters");
                    myXmlDocument.DocumentElement.AppendChild(additionalParametersNode);

                    foreach (var key in _additionalAttributes.Keys)
                    {
                        var itemNode = myXmlDocument.CreateElement("item");
                        itemNode.SetAttribute("name", key.ToString());
                        itemNode.SetAttribute("value", _additionalAttributes[key.ToString()]);

                        additionalParametersNode.AppendChild(itemNode);
                    }
                }

                #endregion

                //STRING
                //COMBO
                //RANGE
                //COMMON
                //DOCUMENT

                XmlReturn = myXmlDocument.OuterXml.ToString();

                
           }
           catch
           {
               
           }
            
        }

        /// <summary>
        /// Reads the form chosen in cbformdata into the source list when its id is non-negative.
        /// Parse errors are swallowed, including the case where nothing is selected and
        /// SelectedValue is null.
        /// </summary>
        private void CarregaDadosFOrms()
        {
            try
            {
                int id = int.Parse(cbformdata.SelectedValue.ToString());
                if (int.Parse(cbformdata.SelectedValue.ToString()) > -1)
                {
                    ReadXml(int.Parse(cbformdata.SelectedValue.ToString()));
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Shared handler for the text, combo and checkbox inputs. Only user changes mark the form
        /// dirty; programmatic changes made while setting is true do not.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!setting)
            {
                _confirmFormClosing = true;
            }
            DoOperation();
        }

        private void ultraButton1_Click(object sender, EventArgs e)
        {
            CarregaDadosFOrms();
        }

        private void btnAddfields_Click(object sender, EventArgs e)
        {
            AdicionaCamposListBoxDestino();
            DoOperation();
        }

        private void btnRemoveFields_Click(object sender, EventArgs e)
        {
            RemoveCampoListBoxDestino();
            DoOperation();
        }

        private void btnConfigurarCampo_Click(object sender, EventArgs e)
        {
            ConfiguraCampo();
        }

        private void btnApagarCampos_Click(object sender, EventArgs e)
        {
            RemoveCampoDatagridObjeto();
            DoOperation();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            save();
        }

        /// <summary>
        /// Commits the edit. It validates once more, takes document fields out of _fields and
        /// appends the current _documentfield (except for CTeEntrada), writes XmlReturn, and stores
        /// the list and attributes in _coldmetadata. btnSave has DialogResult OK, so the dialog
        /// closes after this runs.
        /// </summary>
        private void save()
        {
            _confirmFormClosing = false;
            DoOperation();
            for (var i = 0; i < _fields.Count; i++)
            {
                if (_fields[i] is DocumentFieldVO)
                {
                    _fields.RemoveAt(i);
                }
            }

            if (_coldmetadata.SpecialKind != SpecialMetadataKind.CTeEntrada)
            {
                _fields.Add(_documentfield);
            }

            GeraXmlMedataData();
            _coldmetadata.fields = _fields;
            _coldmetadata.AdditionalAttributes = _additionalAttributes;
            Modified = true;
        }

        private void dgManagerMetaData_Validated(object sender, EventArgs e)
        {
            SetaVisibilidadeCampo();
        }

        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            EditItem();
        }

        /// <summary>
        /// Opens the field editor on the first selected grid row, passing the shared list and the
        /// index of the field with that name. It then rebuilds the grid and validates, and finally
        /// selects and activates the row with the same name again, since rebinding loses the
        /// selection.
        /// </summary>
        private void EditItem()
        {
            if (dgManagerMetaData.Selected.Rows.Count > 0)
            {
                var name = string.Empty;
                if (dgManagerMetaData.Selected.Rows[0].Cells == null)
                {
                    return;
                }

                var field =
                    new ColdManagerMetaDataField(dgManagerMetaData.Selected.Rows[0].Cells["name"].Text);
                field.Fields = _fields;


                //Marcar campo
                for (int i = 0; i < _fields.Count; i++)
                {
                    if (_fields[i].name == dgManagerMetaData.Selected.Rows[0].Cells["name"].Text)
                    {
                        field.FieldIndex = i;
                        name = dgManagerMetaData.Selected.Rows[0].Cells["name"].Text;
                        break;
                    }
                }

                field.ShowDialog();

                GenerateDataGrid();
                LoadOrderByComboBox();

                DoOperation();

                var rowCount = -1;
                foreach (UltraGridRow row in dgManagerMetaData.Rows)
                {
                    rowCount++;
                    string strname = row.GetCellTextValue("name");
                    if (name == strname)
                    {
                        dgManagerMetaData.Rows[rowCount].Selected = true;
                        dgManagerMetaData.Rows[rowCount].Activated = true;
                        dgManagerMetaData.Focus();
                    }
                }

            }
        }

        /// <summary>
        /// Handles chkSpecialKind. On a user tick it loads the predefined template for the selected
        /// kind through the Cold setter and enables the order-by group. On a user untick it clears
        /// the definition and restores manual editing. Either way it then sets which controls are
        /// usable for the resulting mode, and multiple pages can be edited only outside template
        /// mode.
        /// </summary>
        private void cbNFe_CheckedChanged(object sender, EventArgs e)
        {
            if (!setting)
            {
                if (chkSpecialKind.Checked)
                {
                    _coldmetadata.SpecialKind = ((KindComboBoxItem)cbSpecialKind.SelectedItem).Kind;
                    ultraGroupBox2.Enabled = true;
                }
                else
                {
                    _coldmetadata.SpecialKind = SpecialMetadataKind.None;
                    ultraGroupBox2.Enabled = false;
                }
            }
            if (_coldmetadata.SpecialKind != SpecialMetadataKind.None)
            {
                if (!setting)
                {
                    ColdMetadataVO metadata = new ColdMetadataVO();

                    switch (_coldmetadata.SpecialKind)
                    {
                        case SpecialMetadataKind.NFe:
                            metadata.LoadFields(ColdMetadataConstants.DanfeMetadata, false);
                            break;
                        case SpecialMetadataKind.CTe:
                            // CTe, CTe input and CTe OS templates have a separate variant for DB2
                            // connections; NFe and MDFe use a single template.
                            metadata.LoadFields(_servicecold.ConnectionData.providerKind == DBProviders.DB2 ? ColdMetadataConstants.DacteMetadataDB2 : ColdMetadataConstants.DacteMetadata, false);
                            break;
                        case SpecialMetadataKind.CTeEntrada:
                            metadata.LoadFields(_servicecold.ConnectionData.providerKind == DBProviders.DB2 ? ColdMetadataConstants.DacteEntryMetadataDB2 : ColdMetadataConstants.DacteEntryMetadata, false);
                            break;
                        case SpecialMetadataKind.CTeOS:
                            metadata.LoadFields(_servicecold.ConnectionData.providerKind == DBProviders.DB2 ? ColdMetadataConstants.DacteOSMetadataDB2 : ColdMetadataConstants.DacteOSMetadata, false);
                            break;
                        case SpecialMetadataKind.MDFe:
                            metadata.LoadFields(ColdMetadataConstants.DamdfeMetadata, false);
                            break;

                    }

                    // Assigning Cold runs the whole setter, which refills the controls from the
                    // template and runs DoOperation, before the controls below are locked.
                    Cold = metadata;
                    Cold.AllowMultiplePages = cbMultiplePages.Checked;
                }

                // Template mode locks every control used to pick fields from a form. This part
                // also runs while setting is true, when the Cold setter sets
                // chkSpecialKind.Checked.
                cbSpecialKind.Enabled = true;
                btnEdit.Visible = true;
                btnApagarCampos.Enabled = false;
                cbformdata.SelectedItem = null;
                cbformdata.Enabled = false;
                lbFields.Enabled = false;
                lbFields.Items.Clear();
                lbFieldsSelected.Enabled = true;
                lbFieldsSelected.Items.Clear();
                btnAddfields.Enabled = false;
                btnRemoveFields.Enabled = false;
                btnConfigurarCampo.Enabled = false;
                btnSelecionar.Enabled = false;

            }
            else
            {
                // The reset runs only for a user untick; when the Cold setter loads a definition
                // without a template, the controls it filled are kept.
                if (!setting)
                {
                    cbSpecialKind.Enabled = false;
                    btnEdit.Visible = false;
                    btnApagarCampos.Enabled = true;
                    cbformdata.Enabled = true;
                    lbFields.Enabled = true;
                    lbFieldsSelected.Enabled = true;
                    btnAddfields.Enabled = true;
                    btnRemoveFields.Enabled = true;
                    btnConfigurarCampo.Enabled = true;
                    btnSelecionar.Enabled = true;

                    txtcoldmetadataname.Text = "";
                    txtdatabasename.Text = "";
                    txtdatabasename.Enabled = true;
                    cbFiedlType.Enabled = true;
                    cbFiedlType.SelectedIndex = 0;
                    cbDocumentFieldCompact.Checked = false;
                    cbMultiplePages.Checked = false;
                    _fields.Clear();
                    GenerateDataGrid();
                    LoadOrderByComboBox();
                    _additionalAttributes.Clear();
                }

            }

            cbMultiplePages.Enabled = !chkSpecialKind.Checked;

            DoOperation();
        }

        /// <summary>
        /// Switching templates while template mode is on reloads the chosen template through the
        /// Cold setter, which replaces all fields; outside template mode it only revalidates.
        /// </summary>
        private void cbSpecialKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!setting)
            {
                if (chkSpecialKind.Checked)
                {
                    _coldmetadata.SpecialKind = ((KindComboBoxItem)cbSpecialKind.SelectedItem).Kind;
                    ColdMetadataVO metadata = new ColdMetadataVO();

                    switch (_coldmetadata.SpecialKind)
                    {
                        case SpecialMetadataKind.NFe:
                            metadata.LoadFields(ColdMetadataConstants.DanfeMetadata, false);
                            break;
                        case SpecialMetadataKind.CTe:
                            metadata.LoadFields(_servicecold.ConnectionData.providerKind == DBProviders.DB2 ? ColdMetadataConstants.DacteMetadataDB2 : ColdMetadataConstants.DacteMetadata, false);
                            break;
                        case SpecialMetadataKind.CTeEntrada:
                            metadata.LoadFields(_servicecold.ConnectionData.providerKind == DBProviders.DB2 ? ColdMetadataConstants.DacteEntryMetadataDB2 : ColdMetadataConstants.DacteEntryMetadata, false);
                            break;
                        case SpecialMetadataKind.CTeOS:
                            metadata.LoadFields(_servicecold.ConnectionData.providerKind == DBProviders.DB2 ? ColdMetadataConstants.DacteOSMetadataDB2 : ColdMetadataConstants.DacteOSMetadata, false);
                            break;
                        case SpecialMetadataKind.MDFe:
                            metadata.LoadFields(ColdMetadataConstants.DamdfeMetadata, false);
                            break;

                    }

                    Cold = metadata;
                }

                DoOperation();
            }

        }

        /// <summary>
        /// Unticking clears the field and resets the direction. Setting the index to -1 raises
        /// cbOrderByField_SelectedIndexChanged, which removes the stored order-by attribute.
        /// </summary>
        private void chkOrderBy_CheckedChanged(object sender, EventArgs e)
        {
            if (chkOrderBy.Checked)
            {
                cbOrderByField.Enabled = true;
                cbOrderType.Enabled = true;
            }
            else
            {
                cbOrderByField.Enabled = false;
                cbOrderByField.SelectedIndex = -1;
                cbOrderType.Enabled = false;
                cbOrderType.SelectedIndex = 0;
            }
            DoOperation();
        }

        /// <summary>
        /// Shared by the field and direction combos. It rebuilds the order-by attribute as the
        /// field's database name plus " ASC" (direction index 0) or " DESC". For example, database
        /// name COL with index 1 gives "COL DESC". With no field selected the attribute is removed.
        /// It does not call DoOperation.
        /// </summary>
        private void cbOrderByField_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (setting)
            {
                return;
            }

            if (cbOrderByField.SelectedIndex > -1)
            {
                var field = cbOrderByField.SelectedItem as ColdFieldVO;

                var orderByString = field.databaseName;
                if (cbOrderType.SelectedIndex == 0)
                {
                    orderByString += " ASC";
                }
                else
                {
                    orderByString += " DESC";
                }

                _additionalAttributes[ColdMetadataVO.OrderByAttributeName] = orderByString;
            }
            else
            {
                _additionalAttributes.Remove(ColdMetadataVO.OrderByAttributeName);
            }
        }

        private void dgManagerMetaData_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            EditItem();
        }

        private void lbFieldsSelected_DoubleClick(object sender, EventArgs e)
        {
            ConfiguraCampo();
        }

        /// <summary>
        /// Asks for confirmation only when the dialog is not closing through Save and the user
        /// changed something; otherwise it clears the status message.
        /// </summary>
        private void ColdManagerMetaData_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
                return;
            }
            ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
        }

        /// <summary>
        /// Item of cbSpecialKind that pairs a template kind with its display text.
        /// </summary>
        private class KindComboBoxItem
        {
            public SpecialMetadataKind Kind;
            private string Description = string.Empty;

            public KindComboBoxItem(SpecialMetadataKind kind, string description)
            {
                Kind = kind;
                Description = description;
            }

            /// <summary>
            /// The ComboBox shows items through ToString, so the description is the visible text.
            /// </summary>
            public override string ToString()
            {
                return Description;
            }

            /// <summary>
            /// Compares the stored Kind with the argument, so an item equals a bare
            /// SpecialMetadataKind with the same value. This lets the Cold setter select an item by
            /// assigning the kind itself.
            /// </summary>
            public override bool Equals(object obj)
            {
                return Kind.Equals(obj);
            }
        }
    }
}
