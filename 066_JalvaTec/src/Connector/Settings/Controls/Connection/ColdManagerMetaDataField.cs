/*
 * Edits one field definition for a field list in a dialog and rebuilds it as a ColdFieldVO each
 * time a control changes. A caller either builds the form with a field name and adds a new entry,
 * or sets Fields and then FieldIndex to edit an existing entry. Every change goes through
 * DoOperation, which updates which controls are enabled, fills the shared template objects, builds
 * _coldfield and asks the cold service to check it. Save stays disabled until a check passes. The
 * _setting flag mutes DoOperation while controls are being loaded.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Connector.Settings.Util;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    public partial class ColdManagerMetaDataField : Form
    {
        /// <summary>
        /// Shown in the read-only Campo box and used as the default database name by LoadForm; it
        /// stays null when the parameterless constructor is used.
        /// </summary>
        private string _sNameField;
        /// <summary>
        /// Read from rbdatasearch by Setatela: true for Consulta, where a search template is built,
        /// and false for Dado, which produces a plain DataFieldVO.
        /// </summary>
        private bool _bflTypeSearch; //SE O CAMPO FOR DE PESQUISA OU CONSULTA
        /// <summary>
        /// -1 means a new field that save appends to the list; any other value is the position in
        /// _fields that save overwrites.
        /// </summary>
        private int fieldIndex = -1;
        /// <summary>
        /// These template instances live as long as the form and are refilled on every DoOperation
        /// call, so _coldfield always points at the same objects.
        /// </summary>
        private StringTemplateVO objstringtemplate = new StringTemplateVO();
        private SearchFieldVO objsearchfield = new SearchFieldVO();
        private RangeTemplateVO objrangetemplate = new RangeTemplateVO();
        /// <summary>
        /// Rebuilt from scratch by ComboCheck on each DoOperation pass that has the Seleção type.
        /// </summary>
        private ComboTemplateVO _combotemplate;
        /// <summary>
        /// The field rebuilt by the last DoOperation; save writes this reference into _fields.
        /// </summary>
        private ColdFieldVO _coldfield;
        private IColdService _servicecold;
        /// <summary>
        /// Only its type is used, so LoadComboType can list the FieldType names.
        /// </summary>
        private FieldType _fieldtype;
        private IList<ColdFieldVO> _fields;
        /// <summary>
        /// True while FieldIndex loads a field, so control events neither run DoOperation nor mark
        /// the form as changed.
        /// </summary>
        private bool _setting;
        /// <summary>
        /// Set by any user change outside loading; FormClosing uses it to decide whether to ask
        /// before discarding edits.
        /// </summary>
        private bool _confirmFormClosing;

        /// <summary>
        /// Used without a field name, so the name boxes start empty.
        /// </summary>
        public ColdManagerMetaDataField()
        {
            InitializeComponent();
            this._servicecold = (IColdService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);
        }

        /// <summary>
        /// Must be set before FieldIndex, because the FieldIndex setter indexes this list right
        /// away, and before save, which writes into it.
        /// </summary>
        public IList<ColdFieldVO> Fields
        {
            set
            {
                this._fields = value;
            }
        }

        public int FieldIndex
        {
            get
            {
                return fieldIndex;
            }

            // Loads the field with events muted, then runs DoOperation once so the enabled states
            // and Save match the loaded values; the index must be valid for _fields.
            set
            {
                _setting = true;
                fieldIndex = value;
                LoadDanfeField(_fields[fieldIndex]);
                _setting = false;
                DoOperation();
            }
        }

        /// <summary>
        /// Fills the controls from an existing field. Type, size, decimal and required are locked,
        /// so an existing field's structure cannot be edited here. Only the search-type combo can
        /// be re-enabled, and only for string-template search fields.
        /// </summary>
        private void LoadDanfeField(ColdFieldVO field)
        {
            rbrequired.Enabled = false;
            cbtype.Enabled = false;
            txtsize.Enabled = false;
            txtdecimal.Enabled = false;
            cbSearchType.Enabled = false;
            cbSearchType.SelectedIndex = 0;

            // Runs first because Setatela and LoadForm reset controls (the database name among
            // them); the field's own values are written after it.
            LoadForm();

            if (field is SearchFieldVO)
            {
                SearchFieldVO search = field as SearchFieldVO;

                // Switches the form to Consulta mode before the template values are written into
                // the visible template group.
                rbdatasearch.CheckedIndex = 0;
                txtvisualtemplateprimarylabel.Value = ((SearchFieldVO)search).template.primaryLabel;
                txtvisualtemplatesize.Value = ((SearchFieldVO)search).template.size;

                if (((SearchFieldVO)search).template is RangeTemplateVO)
                {
                    rbtipocampo.CheckedIndex = 1;
                    RangeTemplateVO rangeTemplate = ((SearchFieldVO)search).template as RangeTemplateVO;
                    txtRangeTemplatemiddlelabel.Value = rangeTemplate.middleLabel;

                    if (rangeTemplate.operationField == false)
                    {
                        rbRangeTemplateoperationfield.CheckedIndex = 1;
                    }
                }
                else if (((SearchFieldVO)search).template is ComboTemplateVO)
                {
                    rbtipocampo.CheckedIndex = 2;
                    ComboTemplateVO _combotemplate = ((SearchFieldVO)search).template as ComboTemplateVO;
                    foreach (ComboItemVO item in _combotemplate.items)
                    {
                        lbcombonomes.Items.Add(item.value);
                    }

                    // An out-of-range defaultSelected is ignored and leaves the list with no
                    // selection, so no default is checked.
                    if (_combotemplate.defaultSelected >= 0 && _combotemplate.defaultSelected < lbcombonomes.Items.Count)
                    {
                        lbcombonomes.SelectedIndex = _combotemplate.defaultSelected;
                    }

                    rbreadonly.Value = _combotemplate.readOnly;
                    rbsorted.Value = _combotemplate.sorted;
                }
                else
                {
                    // Only plain string templates on STRING fields keep a search type; range and
                    // combo templates keep index 0.
                    if (((ColdFieldVO)search).type == FieldType.STRING)
                    {
                        if (((SearchFieldVO)search).template is StringTemplateVO)
                        {
                            // The enum value is used as the combo position, and DoOperation casts
                            // the position back, so Exata, Iniciando com and Contém map to 0, 1
                            // and 2 in both directions.
                            cbSearchType.SelectedIndex = field.SearchType.GetHashCode();
                            cbSearchType.Enabled = true;
                        }
                    }
                }
            }

            txtdescription.Value = field.description;
            txtdatabaseName.Value = field.databaseName;
            //combobox type
            cbtype.SelectedItem = field.type.ToString().ToUpper();

            // Only NUMERIC and STRING have a stored size, and only NUMERIC has decimals; other
            // types leave both editors as the designer set them.
            switch (field.type)
            {
                case FieldType.NUMERIC:
                    txtsize.Value = field.size;
                    txtdecimal.Value = field.Decimal;
                    break;
                case FieldType.STRING:
                    txtsize.Value = field.size;
                    break;
            }

            txtInputFormat.Text = field.InputFormat;
            txtDBFormat.Text = field.DatabaseFormat;

            // These checks only move away from the designer defaults (required and visible Sim,
            // identifier and restrict Não), so they depend on a freshly built form.
            if (field.required == false)
            {
                rbrequired.CheckedIndex = 1;
            }

            if (field.visible == false)
            {
                rbvisible.CheckedIndex = 1;
            }

            if (field.IsIdentifier == true)
            {
                rbIdentifier.CheckedIndex = 0;
            }

            if (field.Allowable == true)
            {
                rbRestrict.CheckedIndex = 0;
            }

            txtRegex.Text = field.SubstrRegex;
            // A field that is not required cannot be marked as an identifier, the same rule
            // ValueChangedControl applies when rbrequired changes.
            rbIdentifier.Enabled = field.required;
        }

        /// <summary>
        /// The name given here fills the Campo box and the initial database name.
        /// </summary>
        public ColdManagerMetaDataField(string sNameField)
        {
            InitializeComponent();
            this._sNameField = sNameField;
            this._servicecold = (IColdService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);
        }

        /// <summary>
        /// Cria uma instancia de ComboTemplateVO com as combos adicioandas
        /// </summary>
        private void ComboCheck()
        {
            _combotemplate = new ComboTemplateVO();

            for (int i = 0; i < lbcombonomes.Items.Count; i++)
            {
                ComboItemVO item = new ComboItemVO();
                item.value = lbcombonomes.Items[i].ToString();

                //GARANTIR QUE APENAS O ULTIMO ITEM SELECIONADO A LISTA SERÁ USADO
                if (lbcombonomes.GetSelected(i))
                {
                    // The list allows only one selection, so at most one item matches here and
                    // defaultSelected ends up as its index. Example: with items A, B, C and B
                    // selected, it becomes 1.
                    _combotemplate.defaultSelected = int.Parse(lbcombonomes.SelectedIndex.ToString());
                }

                _combotemplate.items.Add(item);
            }            
        }

        /// <summary>
        /// Método para operações do campo, ao salvar.
        /// </summary>
        public void DoOperation()
        {
            // Avoids validating half-loaded controls while FieldIndex is filling them.
            if (_setting)
            {
                return;
            }

            // Passed to CheckColdField: false for BLOB, BOOLEAN, DATETIME and HOUR, whose size
            // editor is locked, and true for any other type or when no type is picked.
            bool flLoad = true;

            if (cbtype.SelectedItem != null)
            {
                rbRestrict.Enabled = true;

                // Decimals apply only to NUMERIC; for any other type they are reset to 0 so the
                // built field carries 0.
                if (cbtype.SelectedItem.ToString() == FieldType.NUMERIC.ToString())
                {
                    txtdecimal.Enabled = true;
                }
                else
                {
                    txtdecimal.Value = 0;
                    txtdecimal.Enabled = false;
                }

                // A search type is offered only for a Consulta field of type STRING; every other
                // case resets it to Exata (index 0).
                if (_bflTypeSearch)
                {
                    if (cbtype.SelectedItem.ToString() == FieldType.STRING.ToString())
                    {
                        cbSearchType.Enabled = true;
                    }
                    else
                    {
                        cbSearchType.Enabled = false;
                        cbSearchType.SelectedIndex = 0;
                    }
                }
                else
                {
                    cbSearchType.Enabled = false;
                    cbSearchType.SelectedIndex = 0;
                }

                // These four types have no editable size or decimals; BLOB and BOOLEAN also cannot
                // be identifiers or restrictive.
                if (cbtype.SelectedItem.ToString() == FieldType.BLOB.ToString() ||
                    cbtype.SelectedItem.ToString() == FieldType.BOOLEAN.ToString() ||
                    cbtype.SelectedItem.ToString() == FieldType.DATETIME.ToString() ||
                    cbtype.SelectedItem.ToString() == FieldType.HOUR.ToString())
                {
                    if (cbtype.SelectedItem.ToString() == FieldType.BLOB.ToString() ||
                        cbtype.SelectedItem.ToString() == FieldType.BOOLEAN.ToString())
                    {
                        rbIdentifier.Enabled = false;
                        rbRestrict.Enabled = false;
                        rbIdentifier.CheckedIndex = 1;
                        rbRestrict.CheckedIndex = 1;
                    }
                    
                    // Of the four, only HOUR takes input and database formats; BLOB, BOOLEAN and
                    // DATETIME have both formats cleared and disabled.
                    txtInputFormat.Enabled = (cbtype.SelectedItem.ToString() == FieldType.HOUR.ToString());
                    txtDBFormat.Enabled = txtInputFormat.Enabled;
                    if (!txtInputFormat.Enabled)
                    {
                        txtInputFormat.Text = string.Empty;
                    }
                    if (!txtDBFormat.Enabled)
                    {
                        txtDBFormat.Text = string.Empty;
                    }

                    txtsize.Enabled = false;
                    txtdecimal.Enabled = false;

                    flLoad = false;
                }
                else
                {
                    txtsize.Enabled = true;

                    flLoad = true;
                }
            }

            // A restrictive field is forced visible, and a hidden field is forced non-restrictive,
            // so the two are never Sim and Não at once in the restrictive-hidden direction.
            if (rbRestrict.CheckedIndex == 0)
            {
                rbvisible.CheckedIndex = 0;
                rbvisible.Enabled = false;
            }
            else
            {
                rbvisible.Enabled = true;
            }

            // This block runs last, so the rbRestrict enabled state it sets replaces the one set
            // earlier in this method, including the BLOB and BOOLEAN case.
            if (rbvisible.CheckedIndex == 1)
            {
                rbRestrict.CheckedIndex = 1;
                rbRestrict.Enabled = false;
            }
            else
            {
                rbRestrict.Enabled = true;
            }

            if (_bflTypeSearch)
            {
                // The template size editor must hold an integer. An empty value disables Save
                // and shows a message.
                int templateSize;
                if (txtvisualtemplatesize.Value == null || !int.TryParse(txtvisualtemplatesize.Value.ToString(), out templateSize))
                {
                    btnSave.Enabled = false;
                    ConnectorMain.Instance.ShowMessage("Informe o tamanho do template", MessageEnum.Error);
                    // Leaving here skips building and checking the field, so _coldfield keeps
                    // whatever the previous successful pass built.
                    return;
                }

                // Exactly one of the three template branches matches, chosen by the DataValue of
                // rbtipocampo: string, range or combo.
                if (rbtipocampo.CheckedItem.DataValue.ToString() == "string")
                {
                    objstringtemplate.primaryLabel = txtvisualtemplateprimarylabel.Text;
                    objstringtemplate.size = templateSize;
                    objsearchfield.template = objstringtemplate;

                    if (cbtype.SelectedItem != null)
                    {
                        if (cbtype.SelectedItem.ToString() == FieldType.STRING.ToString())
                        {
                            cbSearchType.Enabled = true;
                        }
                        else
                        {
                            cbSearchType.Enabled = false;
                        }
                    }
                    else
                    {
                        cbSearchType.Enabled = false;
                    }
                }

                // Range templates take a middle label and an operation flag parsed from the
                // Sim/Não option (true or false), and never a search type.
                if (rbtipocampo.CheckedItem.DataValue.ToString() == "range")
                {
                    objrangetemplate.primaryLabel = txtvisualtemplateprimarylabel.Text;
                    objrangetemplate.size = templateSize;
                    objrangetemplate.middleLabel = txtRangeTemplatemiddlelabel.Text;
                    objrangetemplate.operationField = bool.Parse(rbRangeTemplateoperationfield.CheckedItem.DataValue.ToString());
                    objsearchfield.template = objrangetemplate;
                    cbSearchType.SelectedIndex = 0;
                    cbSearchType.Enabled = false;
                }

                // ComboCheck runs first because it replaces _combotemplate, and the label, size
                // and flags are written onto the new instance.
                if (rbtipocampo.CheckedItem.DataValue.ToString() == "combo")
                {
                    ComboCheck();
                    cbSearchType.SelectedIndex = 0;
                    cbSearchType.Enabled = false;
                    _combotemplate.primaryLabel = txtvisualtemplateprimarylabel.Text;
                    _combotemplate.size = templateSize;
                    _combotemplate.readOnly = bool.Parse(rbreadonly.CheckedItem.DataValue.ToString());
                    _combotemplate.sorted = bool.Parse(rbsorted.CheckedItem.DataValue.ToString());
                    // The last checked index overrides the value ComboCheck set;
                    // ValidaCheckedlistBox keeps only the selected item checked, so both normally
                    // give the same index.
                    if (lbcombonomes.CheckedIndices.Count > 0)
                    {
                        foreach (int index in lbcombonomes.CheckedIndices)
                        {
                            _combotemplate.defaultSelected = index;
                        }
                    }
                    objsearchfield.template = _combotemplate;
                }

                // The same SearchFieldVO instance is returned on every pass, with only its
                // template swapped.
                _coldfield = objsearchfield;
            }
            else
            {
                // Data fields get a fresh object on each pass, so nothing from an earlier template
                // carries over.
                DataFieldVO objdatafield = new DataFieldVO();
                _coldfield = objdatafield;
            }

            // Common properties are copied for both kinds of field. Size and decimal are parsed
            // from the numeric editors' text, for example a value of 10 becomes size 10.
            _coldfield.databaseName = txtdatabaseName.Text;
            _coldfield.Decimal = int.Parse(txtdecimal.Value.ToString());
            _coldfield.description = txtdescription.Text;
            _coldfield.name = txtfield.Text;
            _coldfield.required = bool.Parse(rbrequired.CheckedItem.DataValue.ToString());
            _coldfield.size = int.Parse(txtsize.Value.ToString());
            _coldfield.InputFormat = txtInputFormat.Text;
            _coldfield.DatabaseFormat = txtDBFormat.Text;
            // Stores the combo position as the enum value, the reverse of the mapping used when
            // loading.
            _coldfield.SearchType = (FieldSearchType)cbSearchType.SelectedIndex;

            // With no type selected, for example after a mode switch removed the chosen type from
            // the list, the field is stored as UNKNOWN.
            if (cbtype.SelectedItem != null)
            {
                _coldfield.type = (FieldType)Enum.Parse(typeof(FieldType), cbtype.SelectedItem.ToString());
            }
            else
            {
                _coldfield.type = FieldType.UNKNOWN;
            }

            _coldfield.visible = bool.Parse(rbvisible.CheckedItem.DataValue.ToString());
            _coldfield.IsIdentifier = bool.Parse(rbIdentifier.CheckedItem.DataValue.ToString());
            _coldfield.Allowable = bool.Parse(rbRestrict.CheckedItem.DataValue.ToString());
            _coldfield.SubstrRegex = txtRegex.Text;

            // The template is checked first and the whole field second; the first
            // BusinessException stops the chain and keeps Save disabled.
            try
            {
                if (_bflTypeSearch)
                {
                    if (rbtipocampo.CheckedItem.DataValue.ToString() == "string")
                    {
                        this._servicecold.CheckColdFieldStringTemplate(objstringtemplate);
                    }

                    if (rbtipocampo.CheckedItem.DataValue.ToString() == "range")
                    {
                        this._servicecold.CheckColdFieldRangeTemplate(objrangetemplate);
                    }

                    if (rbtipocampo.CheckedItem.DataValue.ToString() == "combo")
                    {
                        this._servicecold.CheckColdFieldComboTemplate(_combotemplate);
                    }
                }

                if (_coldfield != null)
                {
                    this._servicecold.CheckColdField(_coldfield, flLoad);
                }

                ConnectorMain.Instance.ShowMessage("O ColdField já pode ser gravado", MessageEnum.Information);

                btnSave.Enabled = true;
            }
            catch (JalvaTec.eForms.VO.BusinessException ex)
            {
                // The service's message is shown as-is, so the user sees why the field cannot be
                // saved yet.
                btnSave.Enabled = false;
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
            }
        }

        /// <summary>
        /// Appends the field built by the last DoOperation, for a new field (fieldIndex -1).
        /// </summary>
        private void AdicionaObjeto()
        {
            this._fields.Add(_coldfield);
        }

        /// <summary>
        /// Replaces the edited entry in place, so the list keeps its order.
        /// </summary>
        private void SetFieldObject()
        {
            this._fields[fieldIndex] = _coldfield;
        }

        /// <summary>
        /// Shared handler for most editors. It marks the form as changed unless a load is in
        /// progress, applies the required/identifier rule, then revalidates.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!_setting)
            {
                this._confirmFormClosing = true;
            }

            try
            {
                // For senders that are not UltraOptionSet (text editors, combo boxes, the checked
                // list), the cast throws and the empty catch skips straight to DoOperation.
                if (((Infragistics.Win.UltraWinEditors.UltraOptionSet)sender).Name.Equals("rbrequired"))
                {
                    // Any change to required resets identifier to Não. Identifier can be chosen
                    // again only while required is Sim.
                    if (rbrequired.CheckedIndex == 1)
                    {
                        rbIdentifier.CheckedIndex = 1;
                        rbIdentifier.Enabled = false;
                    }
                    else
                    {
                        rbIdentifier.CheckedIndex = 1;
                        rbIdentifier.Enabled = true;
                    }
                }
            }
            catch { }

            DoOperation();
        }

        /// <summary>
        /// INICIAR O FORM
        /// </summary>
        public void LoadForm()
        {
            // LoadComboType runs before Setatela reads rbdatasearch, so it filters by the previous
            // mode; rbdatasearch_ValueChanged rebuilds the list after the mode is read.
            LoadComboType();
            Setatela();

            // The field name fills both the read-only Campo box and the database name, which the
            // user or a loaded field can then change.
            txtfield.Text = this._sNameField;
            txtdatabaseName.Text = this._sNameField;
        }

        /// <summary>
        /// SETAR A TELA, CONFORME TIPO DE CAMPO
        /// </summary>
        private void Setatela()
        {
            // Sizes the dialog for the mode: 457 pixels tall with the buttons at top 393 for Dado,
            // or 657 tall with the buttons at 594 for Consulta, where the template group is shown.
            _bflTypeSearch = bool.Parse(rbdatasearch.CheckedItem.DataValue.ToString());

            if (!_bflTypeSearch)
            {
                gbtipocampo.Visible = false;
                this.Height = 457;
                this.Width = 437;
                btnClose.Left = 263;
                btnClose.Top = 393;
                btnSave.Left = 344;
                btnSave.Top = 393;
                // In Dado mode, required can only be edited for a new field.
                rbrequired.Enabled = (fieldIndex == -1);
            }
            else
            {
                gbtipocampo.Visible = true;
                this.Height = 657;
                this.Width = 437;
                btnClose.Left = 263;
                btnClose.Top = 594;
                btnSave.Left = 344;
                btnSave.Top = 594;

                // A new search field starts as required, with the option left editable.
                if (fieldIndex == -1)
                {
                    rbrequired.CheckedIndex = 0;
                    rbrequired.Enabled = true;
                }
            }

            CenterToScreen();
        }

        private void LoadComboType()
        {
            cbtype.Items.Clear();

            // Lists every FieldType name as plain strings, so DoOperation compares and parses the
            // selection by name.
            var cbStrings = Enum.GetNames(_fieldtype.GetType());

            for (int i = 0; i < cbStrings.Length; i++)
            {
                // Search fields cannot be BLOB or BOOLEAN; neither mode offers UNKNOWN, which is
                // only set when nothing is selected.
                if (_bflTypeSearch)
                {
                    if (cbStrings[i].ToString() != FieldType.BLOB.ToString() &&
                        cbStrings[i].ToString() != FieldType.BOOLEAN.ToString() &&
                        cbStrings[i].ToString() != FieldType.UNKNOWN.ToString())
                    {
                        cbtype.Items.Add(cbStrings[i].ToString());
                    }
                }
                else
                {
                    if (cbStrings[i].ToString() != FieldType.UNKNOWN.ToString())
                    {
                        cbtype.Items.Add(cbStrings[i].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// An existing field was already loaded through the FieldIndex setter, so only a new field
        /// is initialized here.
        /// </summary>
        private void ColdManagerMetaDataField_Load(object sender, EventArgs e)
        {
            if (fieldIndex == -1)
            {
                LoadForm();
            }
        }

        /// <summary>
        /// Keeps the checked state equal to the selection: every item is unchecked, then only the
        /// selected one is checked, so at most one default is checked at a time.
        /// </summary>
        private void ValidaCheckedlistBox()
        {
            foreach (int index in lbcombonomes.CheckedIndices)
            {
                lbcombonomes.SetItemChecked(index, false);
            }

            //this is because a selected item is not automatically checked
            //especially when you select with the keyboard or the right mouse button.
            if (lbcombonomes.SelectedIndex != -1)
            {
                lbcombonomes.SetItemCheckState(lbcombonomes.SelectedIndex, CheckState.Checked);
            }
        }

        /// <summary>
        /// Revalidates first, then shows the options group only for Seleção (position 2) and the
        /// range group only for Faixa valores (position 1).
        /// </summary>
        private void rbtipocampo_ValueChanged(object sender, EventArgs e)
        {
            DoOperation();

            gbopcoes.Visible = (int.Parse(rbtipocampo.Items.ValueList.SelectedIndex.ToString()) == 2);

            gbRange.Visible = (int.Parse(rbtipocampo.Items.ValueList.SelectedIndex.ToString()) == 1);
        }

        private void btnadd_Click(object sender, EventArgs e)
        {
            // Empty names are ignored; duplicates are added as they are.
            if (txtnome.Text.Length > 0)
            {
                lbcombonomes.Items.Add(txtnome.Text);
            }

            DoOperation();
        }

        private void btndel_Click(object sender, EventArgs e)
        {
            // Does nothing when no item is selected (index -1), but still revalidates.
            if (int.Parse(lbcombonomes.SelectedIndex.ToString()) > -1)
            {
                lbcombonomes.Items.RemoveAt(int.Parse(lbcombonomes.SelectedIndex.ToString()));
            }

            DoOperation();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            this.save();
        }

        /// <summary>
        /// Clears the changed flag, rebuilds the field once more from the current controls, then
        /// writes it into _fields. The button's OK result then closes the dialog.
        /// </summary>
        private void save()
        {
            this._confirmFormClosing = false;

            DoOperation();

            if (fieldIndex > -1)
            {
                SetFieldObject();
            }
            else
            {
                AdicionaObjeto();
            }
        }

        /// <summary>
        /// After a mode switch the previous type name is reselected if the new list still has it.
        /// BLOB, for example, disappears when switching to Consulta, which leaves the combo empty
        /// and the type UNKNOWN.
        /// </summary>
        private void rbdatasearch_ValueChanged(object sender, EventArgs e)
        {
            Setatela();
            string selectedValue = null;
            if (cbtype.SelectedItem != null)
            {
                selectedValue = cbtype.SelectedItem.ToString();
            }
            LoadComboType();
            if (selectedValue != null)
            {
                cbtype.SelectedItem = selectedValue;
            }
            DoOperation();
        }

        private void lbcombonomes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidaCheckedlistBox();
        }

        /// <summary>
        /// The user is asked only when closing without OK after a real edit; otherwise the status
        /// message is cleared.
        /// </summary>
        private void ColdManagerMetaDataField_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK && this._confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
            }
        }

        private void btnRegexHelper_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The regex box is read-only and is edited only through the helper dialog, which opens on
        /// entry, gets the current field type (UNKNOWN when none is picked) and writes the accepted
        /// pattern back, which revalidates through ValueChangedControl.
        /// </summary>
        private void txtRegex_Enter(object sender, EventArgs e)
        {
            FieldType fieldType = FieldType.UNKNOWN;
            if (cbtype.SelectedItem != null)
            {
                Enum.TryParse<FieldType>(cbtype.SelectedItem.ToString(), out fieldType);
            }
            using (ColdManagerMetaDataFieldRegex helper = new ColdManagerMetaDataFieldRegex(this.PointToScreen(txtRegex.Location), fieldType))
            {
                if (helper.ShowDialog() == DialogResult.OK)
                {
                    this.txtRegex.Text = helper.RegexPattern;
                }
            }

            // Moving focus away lets the next visit to the box raise Enter again.
            btnClearRegex.Focus();
        }

        /// <summary>
        /// Because the regex box is read-only, this is the way to remove a pattern; the text change
        /// revalidates the field.
        /// </summary>
        private void btnClearRegex_Click(object sender, EventArgs e)
        {
            this.txtRegex.Text = string.Empty;
        }
    }
}
