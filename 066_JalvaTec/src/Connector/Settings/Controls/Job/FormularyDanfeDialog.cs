/*
 * A modal dialog for picking one or two DANFE document layouts, each with an item count, plus one
 * shared printer, and for returning them as a list of FormularyVO. Layout names come from every
 * cold connection passed in, and setting Formulary copies an existing list into the controls.
 * Edits set _confirmFormClosing, and some of them run validation again, which switches the OK
 * button on or off. On OK, the list is rebuilt with the second entry made a child of the first,
 * and the caller reads the result back through Formulary.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Printer;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Connector.Settings.Controls.Printer;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class FormularyDanfeDialog : Form
    {
        /// <summary>
        /// Stays null until a caller sets Formulary, and is replaced by the rebuilt list on a valid
        /// OK.
        /// </summary>
        private List<FormularyVO> _formulary = null;
        public List<FormularyVO> Formulary
        {
            get { return _formulary; }
            // The setter pushes values into the controls at once, so it only works after the
            // constructor has filled the combo boxes.
            set
            {
                this._formulary = value;
                displayValue();
            }
        }

        /// <summary>
        /// Either loaded from the first entry or chosen through the printer lookup, then copied
        /// into each entry on OK.
        /// </summary>
        PrinterVO _printer = null;

        public FormularyDanfeDialog(List<ColdConnectionVO> lstCold)
        {
            InitializeComponent();

            try
            {
                // Binding has to come first because setting SelectedItem only selects a name
                // already in Items; here _formulary is still null, so displayValue changes
                // nothing.
                BindComboBox(lstCold);
                displayValue();
                // Changing a layout selection does not run DoOperation, so OK is enabled only
                // after a count edit or a printer pick passes validation.
                this.btnOK.Enabled = false;
            }
            catch (Exception ex)
            {
                Utility.ShowMessageBox(ex.Message, MessageEnum.Error);
                this.cbDanfe1.Enabled = false;
                this.cbDanfe2.Enabled = false;
            }
        }

        private void BindComboBox(List<ColdConnectionVO> lstCold)
        {
            // One service instance is reused: ConnectionData is reassigned before each retrieval,
            // and names repeated across connections are added again.
            IColdService coldService = (IColdService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);
            foreach (var item in lstCold)
            {
                coldService.ConnectionData = item;
                List<DocumentLayoutVO> documentLayoutList = coldService.RetrieveDocumentLayoutList(false);
                foreach (DocumentLayoutVO documentLayout in documentLayoutList)
                {
                    this.cbDanfe1.Items.Add(documentLayout.Name);
                    this.cbDanfe2.Items.Add(documentLayout.Name);
                }
            }
        }

        public void displayValue()
        {
            if (_formulary != null && _formulary.Count > 0)
            {
                // Saved paths are "c:\" plus the layout name, so the prefix and ".pdf" are
                // stripped to match a combo item, for example "c:\Modelo.pdf" becomes "Modelo".
                this.cbDanfe1.SelectedItem = _formulary[0].Path.Replace("c:\\", "").Replace(".pdf", "");
                this.txtQtdDanfe1.Text = Convert.ToString(_formulary[0].NumberItems);
                this.txtPrinter.Text = _formulary[0].Printer.Name;
                _printer = new PrinterVO() { id= _formulary[0].Printer.Id, name = _formulary[0].Printer.Name };

                if (Formulary.Count > 1)
                {
                    this.cbDanfe2.SelectedItem = _formulary[1].Path.Replace("c:\\", "").Replace(".pdf", "");
                    this.txtQtdDanfe2.Text = Convert.ToString(_formulary[1].NumberItems);
                }
                // Setting the controls above fires change handlers that raise the flag, so it is
                // lowered here to treat the loaded values as unedited.
                _confirmFormClosing = false;
            }
        }


        private void ValueChangedControl(object sender, EventArgs e)
        {
            // Wired to both count editors.
            _confirmFormClosing = true;
            DoOperation();
        }

        private void DoOperation()
        {
            if (validate())
            {
                ConnectorMain.Instance.ShowMessage("Já pode ser gravado", MessageEnum.None);
                btnOK.Enabled = true;
            }
            else
            {
                ConnectorMain.Instance.ShowMessage("Faltam campos obrigatórios", MessageEnum.Information);
                btnOK.Enabled = false;
            }
        }

        /// <summary>
        /// The first layout, its count and the printer are required. A second layout must also be
        /// selected, and its count is checked only when the selected name is non-empty.
        /// </summary>
        private bool validate()
        {
            if (cbDanfe1.SelectedItem == null) { return false; }
            if (String.IsNullOrEmpty(cbDanfe1.SelectedItem.ToString() )) { return false; }
            if (String.IsNullOrEmpty(txtQtdDanfe1.Text)) { return false; }
            if (cbDanfe2.SelectedItem == null) { return false; }
            if ((!String.IsNullOrEmpty(cbDanfe2.SelectedItem.ToString())) )
            {
                if (String.IsNullOrEmpty(txtQtdDanfe2.Text)) { return false; }
            }
            if (String.IsNullOrEmpty(txtPrinter.Text)) { return false; }

            return true;
        }

        /// <summary>
        /// The designer gives this button DialogResult.Cancel, so the form closes after the counts
        /// are cleared.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            txtQtdDanfe1.Text = "";
            txtQtdDanfe2.Text = "";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // When validation fails, DialogResult is set to Abort, so the caller does not get OK.
            if (validate())
            {
                List<FormularyVO> formularyList = new List<FormularyVO>();
                FormularyVO formulary1 = new FormularyVO();
                FormularyVO formulary2 = new FormularyVO();
                if (!String.IsNullOrEmpty(cbDanfe1.SelectedItem.ToString()))
                {
                    if (_formulary != null && _formulary.Count > 0)
                    {
                        // Existing entries are updated in place, which means other holders of the
                        // same objects see the new values.
                        formulary1 = _formulary[0];
                        formulary1.ParentFormulary = null;
                    }
                    formulary1.Path = "c:\\" + cbDanfe1.SelectedItem.ToString();
                    // The text is non-empty after validation, and the "nnn" mask keeps it to at
                    // most three digits.
                    formulary1.NumberItems = Convert.ToInt32(txtQtdDanfe1.Text);
                    formulary1.TotalPrint = 1;
                    formulary1.IsDanfe = true;
                    if (_printer != null)
                    {
                        formulary1.Printer = new FormularyPrinter(_printer.id, _printer.name);
                    }
                    formularyList.Add(formulary1);
                   
                }

                if (!String.IsNullOrEmpty(cbDanfe2.SelectedItem.ToString()))
                {
                    if (_formulary != null && _formulary.Count > 1)
                    {
                        formulary2 = _formulary[1];
                        formulary2.ParentFormulary = null;
                    }
                    formulary2.Path = "c:\\" + cbDanfe2.SelectedItem.ToString();
                    formulary2.NumberItems = Convert.ToInt32(txtQtdDanfe2.Text);
                    formulary2.TotalPrint = 1;
                    formulary2.IsDanfe = true;
                    // The link is cleared above and then set here, so only the second entry ends
                    // up with a parent.
                    formulary2.ParentFormulary = formulary1;
                    if (_printer != null)
                    {
                        formulary2.Printer = new FormularyPrinter(_printer.id, _printer.name);
                    }
                    // The second entry sits both in the first entry's children and in the flat
                    // list.
                    formulary1.Formularies.Add(formulary2);
                    formularyList.Add(formulary2);
                   
                }
                _formulary = formularyList;
            }
            else
            {
                this.DialogResult = DialogResult.Abort;
                ConnectorMain.Instance.ShowMessage("Todos os campos são obrigatórios", MessageEnum.Warning);
            }    
        }

        private void txtQtdDanfe1_ValidationError(object sender, ValidationErrorEventArgs e)
        {
            // Puts back the last valid value and lets focus move on instead of holding the user in
            // the editor.
            e.RetainFocus = false;
            this.txtQtdDanfe1.Value = e.LastValidValue;
        }

        private void txtQtdDanfe2_ValidationError(object sender, ValidationErrorEventArgs e)
        {
            e.RetainFocus = false;
            this.txtQtdDanfe2.Value = e.LastValidValue;
        }

        private void btnFindPrinter_Click_1(object sender, EventArgs e)
        {
            var printerSelectionDialog = new PrinterSelectionDialog();
            if (printerSelectionDialog.ShowDialog(this) == DialogResult.OK)
            {
            
                _printer = printerSelectionDialog.Printer;
            
                // The chosen printer goes into entries that are already loaded right away, before
                // OK is pressed.
                foreach (var formulary in _formulary ?? new List<FormularyVO>())
                {
                    if (_printer != null)
                    {
                        formulary.Printer = new FormularyPrinter(_printer.id, _printer.name);
                    }
                }

                // Setting this text fires txtPrinter_ValueChanged, which marks the dialog as
                // edited, and then DoOperation checks the fields again.
                this.txtPrinter.Text = this._printer.name;
                DoOperation();
            }
        }

        /// <summary>
        /// Raised by any edit and lowered by displayValue.
        /// </summary>
        private bool _confirmFormClosing = false;
        private void FormularyDanfeDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks for confirmation only when closing without OK after an edit; otherwise the
            // status message is cleared.
            if (DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
        }

        private void txtPrinter_ValueChanged(object sender, EventArgs e)
        {
            _confirmFormClosing = true;
        }

        private void cbDanfe1_SelectedIndexChanged(object sender, EventArgs e)
        {
            _confirmFormClosing = true;
        }

        private void cbDanfe2_SelectedIndexChanged(object sender, EventArgs e)
        {
            _confirmFormClosing = true;
        }

    }
}
