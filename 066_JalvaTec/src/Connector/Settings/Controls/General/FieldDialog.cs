/*
 * Edits one field definition in a modal dialog, where the field is a dynamic, replicate or break
 * field. The Field setter copies an existing field into the controls, and DoOperation copies the
 * control values back into _field, then validates it through the dynamic field service. Every
 * editor's change event, and a change of type in the combo, runs DoOperation again, so the OK
 * button is enabled only while the current field passes validation. The _setting flag stops that
 * loop while the setter fills the controls, and the closing handler asks for confirmation only
 * when the user has edited something.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.DynamicField;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public partial class FieldDialog : Form
    {
        /// <summary>
        /// True while the Field setter pushes values into the controls, so their change events
        /// neither mark the form dirty nor run DoOperation halfway through.
        /// </summary>
        private bool _setting;
        private readonly IDynamicFieldService _service = (IDynamicFieldService)ConnectorMain.Instance.Factory.GetService(ServiceConst.DynamicField);
        /// <summary>
        /// Starts as a plain FieldBase, so until a type is chosen DoOperation takes its final else
        /// branch and disables the name and line-break controls.
        /// </summary>
        private FieldBase _field = new FieldBase();
        /// <summary>
        /// Set only by user edits in Control_ValueChanged; picking a type in the combo does not set
        /// it.
        /// </summary>
        private bool _confirmFormClosing;

        public FieldDialog()
        {
            InitializeComponent();
            LoadFieldTypeList();
            // Runs a first validation pass; if no type row is selected yet, this shows the error
            // message and disables OK.
            DoOperation();
        }

        /// <summary>
        ///  Carrega os tipos de campos.
        /// </summary>
        private void LoadFieldTypeList()
        {
            // Row order matters: SelectFieldType and cbFieldType_RowSelected read index 0 as
            // dynamic, 1 as replicate and 2 as break.
            dsFieldTypes.Tables[0].Rows.Add(new object[] { "Dinâmico" });
            dsFieldTypes.Tables[0].Rows.Add(new object[] { "Repetição" });
            dsFieldTypes.Tables[0].Rows.Add(new object[] { "Quebra" });
        }

        /// <summary>
        /// Campo a ser editado
        /// </summary>
        public FieldBase Field
        {
            get { return _field; }
            set
            {
                _field = value;
                _setting = true;
                // If RowSelected fires here, _setting makes the handler return before it replaces
                // the field being assigned.
                SelectFieldType(_field.GetType());
                if (_field is DynamicField)
                {
                    DynamicField crt = (DynamicField) _field;
                    txtName.Text = crt.FieldName;
                    chkBeginLine.Enabled = true;
                    chkBeginLine.Checked = crt.BeginInLine;
                    if (crt.MultipleLines)
                    {
                        // Line size and break characters are loaded only for multi-line dynamic
                        // fields, and a zero amount leaves the editor unchanged.
                        if (crt.CharacterAmount > 0)
                        {
                            txtLineSize.Value = crt.CharacterAmount;
                        }
                        if (!string.IsNullOrWhiteSpace(crt.BreakCharacters))
                        {
                            txtBreakCharacters.Text = crt.BreakCharacters;
                        }
                    }
                    chkMultipleLines.Enabled = true;
                    // Set after the values above, because while _setting is true its
                    // CheckedChanged event does nothing.
                    chkMultipleLines.Checked = crt.MultipleLines;
                }
                else if (_field is BreakField)
                {                    
                    BreakField crt = (BreakField)_field;
                    if (crt.CharacterAmount > 0)
                    {
                        txtLineSize.Value = crt.CharacterAmount;
                    }
                    if (!string.IsNullOrWhiteSpace(crt.BreakCharacters))
                    {
                        txtBreakCharacters.Text = crt.BreakCharacters;
                    }
                    chkBeginLine.Enabled = false;
                    chkMultipleLines.Enabled = false;
                    chkMultipleLines.Checked = true;
                }
                else
                {
                    // Reached for replicate fields, which have no name or line-break settings to
                    // show.
                    chkBeginLine.Enabled = false;
                    gbLineBreak.Enabled = false;
                }
                txtPDFField.Text = _field.FieldPDF;
                _setting = false;
                // The deferred pass now writes the loaded values back and validates the assigned
                // field.
                DoOperation();
            }
        }

        private void DoOperation()
        {
            if (_setting) return;

            if (cbFieldType.SelectedRow == null)
            {
                ConnectorMain.Instance.ShowMessage(@"O tipo deve ser selecionado", MessageEnum.Error);
                btnSave.Enabled = false;
                return;
            }

            // Copies the control values into the existing _field object, which is the instance
            // that the Field getter returns.
            _field.FieldPDF = txtPDFField.Text;

            gbLineBreak.Enabled = true;

            // Strips spaces, so "a ;" becomes "a;". If the text changes, its ValueChanged event
            // can run this method again on the stripped text.
            txtBreakCharacters.Text = txtBreakCharacters.Text.Replace(" ", "");

            if (_field is DynamicField)
            {
                DynamicField crt = (DynamicField)_field;
                crt.FieldName = txtName.Text;
                txtName.Enabled = true;
                chkBeginLine.Enabled = true;
                crt.BeginInLine = chkBeginLine.Checked;

                // With the box unchecked, the previous CharacterAmount and BreakCharacters stay on
                // the object untouched.
                if (chkMultipleLines.Checked)
                {
                    try
                    {
                        crt.CharacterAmount = Convert.ToInt32(txtLineSize.Value);
                    }
                    catch
                    {
                        // An empty or unconvertible editor value is stored as 0.
                        crt.CharacterAmount = 0;
                    }
                    crt.BreakCharacters = txtBreakCharacters.Text;
                }
                crt.MultipleLines = chkMultipleLines.Checked;               
            }
            else if (_field is BreakField)
            {
                BreakField crt = (BreakField)_field;
                txtName.Enabled = false;
                chkBeginLine.Enabled = false;

                try
                {
                    crt.CharacterAmount = Convert.ToInt32(txtLineSize.Value);
                }
                catch
                {
                    crt.CharacterAmount = 0;
                }
                crt.BreakCharacters = txtBreakCharacters.Text;
            
            }
            else
            {
                gbLineBreak.Enabled = false;
                txtName.Enabled = false;
                chkBeginLine.Enabled = false;
            }

            // The line-size and break-character editors are usable only while multi-line is
            // checked, and break fields always have it checked.
            if (chkMultipleLines.Checked)
            {
                lblMaxChars.Enabled = true;
                txtLineSize.Enabled = true;
                lblBreakLineChars.Enabled = true;
                txtBreakCharacters.Enabled = true;                                
            }
            else
            {
                lblMaxChars.Enabled = false;
                txtLineSize.Enabled = false;
                lblBreakLineChars.Enabled = false;
                txtBreakCharacters.Enabled = false;
            }

            try
            {
                // Validation failure arrives as a BusinessException, whose message is shown while
                // OK stays disabled.
                _service.CheckFieldItem(_field);
                ConnectorMain.Instance.ShowMessage(@"O campo já pode ser salvo", MessageEnum.Information);
                btnSave.Enabled = true;
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                btnSave.Enabled = false;
            }
        }

        private void SelectFieldType(Type objType)
        {
            if (objType == typeof(DynamicField))
            {
                cbFieldType.SelectedRow = cbFieldType.Rows[0];
            }
            else if (objType == typeof(ReplicateField))
            {
                cbFieldType.SelectedRow = cbFieldType.Rows[1];
            }
            else
            {
                // Any type other than DynamicField or ReplicateField, including BreakField and
                // plain FieldBase, selects the break row.
                cbFieldType.SelectedRow = cbFieldType.Rows[2];
            }
        }

        /// <summary>
        /// Evento para validar quando uma informação foi alterada.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Control_ValueChanged(object sender, EventArgs e)
        {
            if (!_setting)
            {
                // Changes made by the Field setter are not user edits and leave the dirty flag
                // alone.
                _confirmFormClosing = true;
            }
            DoOperation();
        }

        /// <summary>
        /// Evento que trata a mudança de tipo de um campo novo. Dinâmico, repetição ou quebra.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbFieldType_RowSelected(object sender, Infragistics.Win.UltraWinGrid.RowSelectedEventArgs e)
        {
            // Index follows the row order set in LoadFieldTypeList.
            int index = cbFieldType.SelectedRow.Index;

            // Torna o nome editavel somente quando o campo dinâmico ou quebra de linha, pois os outros são camposfixos
            bool enabled = index == 0 || index == 2;
            txtName.Enabled = enabled;
                        
            // Torna a edição habilidada 
            chkMultipleLines.Enabled = enabled;
            txtLineSize.Enabled = enabled;
            txtLineSize.Enabled = enabled || index == 2;
            
            // When the type comes from the Field setter, the assigned field object is kept and
            // only the enablement above is applied.
            if (_setting)
            {
                return;
            }

            if (index == 0)
            {
                // A new object replaces the old one, but the controls keep their text, and
                // DoOperation copies it into the new field.
                _field = new DynamicField();
                chkMultipleLines.Enabled = true;                
            }
            else if (index == 1)
            {
                _field = new ReplicateField();
                chkMultipleLines.Enabled = false;
            }
            else if (index == 2)
            {
                _field = new BreakField();
                // Checking the box raises CheckedChanged, which runs DoOperation on the new
                // BreakField before the call below.
                chkMultipleLines.Checked = true;
                chkMultipleLines.Enabled = false;
            }

            DoOperation();
        }

        /// <summary>
        /// Validação antes de fechar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FieldDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a dirty dialog that was not closed with OK goes through the closing
            // confirmation helper, which receives the event args.
            if (DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                // Clears the status message when the dialog closes without confirmation.
                ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
            }
        }
    }
}
