/*
 * Lets the user edit a named set of field formats in a grid bound to an in-memory table. Assigning
 * FormatFieldsCollection fills the Id and name boxes and adds one row per field, then validates
 * the set through the format-fields service. Validation runs again on every name change, enables
 * or disables the save button and reports the result in the main connector's message area. Rows
 * whose format has no decimals hide their comma and thousands cells. Saving rebuilds the
 * collection's list from the grid rows before the dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.Services.Business.FormatFields;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;

namespace JalvaTec.eForms.Connector.Settings.Controls.General
{
    public partial class FormatFieldsDialog : Form
    {
        private FormatFields _formatFieldsCollection;
        private readonly IFormatFieldsService _service;
        /// <summary>
        /// True only while the setter fills the controls, so DoOperation skips validation and name
        /// changes are not counted as user edits.
        /// </summary>
        private bool _setting;
        /// <summary>
        /// Set by the first user edit of the name; closing without OK then asks for confirmation.
        /// </summary>
        private bool _confirmFormClosing;

        public FormatFieldsDialog()
        {
            InitializeComponent();
            Utility.SetGlobalGridProperties(gridFields);
            _service =
               (IFormatFieldsService)
               ConnectorMain.Instance.Factory.GetService(ServiceConst.FormatFields);

        }

        private void gridFields_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // The existence check keeps the list from being added twice if the layout initializes
            // again.
            if (!e.Layout.ValueLists.Exists("FormatsList"))
            {
                var vsBoolean = e.Layout.ValueLists.Add("FormatsList");
                // Each cell stores the integer key and shows its text: -1 means no formatting, 0
                // to 10 mean that many decimal places.
                vsBoolean.ValueListItems.Add(-1, "Sem formatação");
                vsBoolean.ValueListItems.Add(0, "Sem casas decimais");
                vsBoolean.ValueListItems.Add(1, "1 casa decimal");
                vsBoolean.ValueListItems.Add(2, "2 casas decimais");
                vsBoolean.ValueListItems.Add(3, "3 casas decimais");
                vsBoolean.ValueListItems.Add(4, "4 casas decimais");
                vsBoolean.ValueListItems.Add(5, "5 casas decimais");
                vsBoolean.ValueListItems.Add(6, "6 casas decimais");
                vsBoolean.ValueListItems.Add(7, "7 casas decimais");
                vsBoolean.ValueListItems.Add(8, "8 casas decimais");
                vsBoolean.ValueListItems.Add(9, "9 casas decimais");
                vsBoolean.ValueListItems.Add(10, "10 casas decimais");
            }

            e.Layout.Bands[0].Columns["Formato"].ValueList = e.Layout.ValueLists["FormatsList"];

        }



        public FormatFields FormatFieldsCollection
        {
            get { return _formatFieldsCollection; }
            set
            {
                _formatFieldsCollection = value;
                // Must be raised before txtName.Text is written, because that raises ValueChanged,
                // which would validate a half-loaded set.
                _setting = true;
                // An Id of zero or less leaves txtId unchanged.
                if (_formatFieldsCollection.Id > 0)
                {
                    txtId.Text = _formatFieldsCollection.Id.ToString();
                }
                txtName.Text = _formatFieldsCollection.Name;
                LoadFields();
                _setting = false;
                DoOperation();
            }
        }

        private void LoadFields()
        {
            foreach (FormatField field in _formatFieldsCollection.FormatFieldsCollection.Values)
            {
                dtFields.Rows.Add(new object[]
                                {
                                    field.Name,
                                    field.Description,
                                    field.FormatType,
                                    field.UseComma,
                                    field.UseThousandsSeparator
                                });
            }
            // Applies the hide rule to the rows just loaded; the handler ignores its arguments, so
            // nulls are passed.
            this.gridFields_CellChange(null, null);

        }

        private void DoOperation()
        {
            if (_setting)
            {
                return;
            }

            // The name is copied first so the service checks the current text.
            _formatFieldsCollection.Name = txtName.Text;

            try
            {

                _service.CheckFormatFields(_formatFieldsCollection);
                ConnectorMain.Instance.ShowMessage("A definição de formatação de campos já pode ser salva", MessageEnum.Information);
                btnSave.Enabled = true;
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                btnSave.Enabled = false;

            }
        }

        private void txtName_ValueChanged(object sender, EventArgs e)
        {
            if (!_setting)
            {
                _confirmFormClosing = true;
            }
            DoOperation();
        }

        private void FormatFieldsDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ((this.DialogResult != DialogResult.OK) && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                // On OK, or when nothing was edited, the dialog closes without asking and the
                // status message is cleared.
                ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
            }
        }

        private void gridFields_CellChange(object sender, CellEventArgs e)
        {
            foreach (UltraGridRow dRow in gridFields.Rows)
            {
                var formatText = dRow.Cells[2].Text;
                // Compares display text, not the key: format 0 shows "Sem casas decimais" and
                // hides both cells, while format 2 shows "2 casas decimais" and keeps them
                // visible.
                dRow.Cells[3].Hidden = formatText == "Sem formatação" || formatText == "Sem casas decimais";
                dRow.Cells[4].Hidden = formatText == "Sem formatação" || formatText == "Sem casas decimais";

            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Clears the list and refills it from every grid row. The format key is parsed back to
            // int, and cells 3 and 4 must hold booleans for the casts. btnSave's DialogResult of
            // OK then closes the dialog.
            _formatFieldsCollection.ListFormatField.Clear();
            foreach (UltraGridRow dRow in gridFields.Rows)
            {
                _formatFieldsCollection.ListFormatField.Add(new FormatField(dRow.Cells[0].Value.ToString(), dRow.Cells[1].Value.ToString(), int.Parse(dRow.Cells[2].Value.ToString()), (bool)dRow.Cells[3].Value, (bool)dRow.Cells[4].Value));

            }
        }
    }
}
