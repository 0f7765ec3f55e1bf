/*
 * Edits a CT-e OS formulary in place: its settings name, a table of automatic name/value fields
 * and the road modal's first- and second-page PDF paths, item counts and duplex item counts.
 * Assigning Formulary fills the controls while the setting flag holds DoOperation back, then runs
 * DoOperation once. DoOperation copies the control values into the same FormularyCTeOS instance
 * and enables Save from Validation, which asks the formulary service to check the object. The
 * grid's automatic fields are copied into the object only by the Save click, after validation
 * passes. ValueChangedEvent marks the dialog as edited so that closing without saving can ask for
 * confirmation.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Formulary;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeOSFormularyDialog : Form
    {
        /// <summary>
        /// Taken from the connector's service factory in the constructor and used only by
        /// Validation, through CheckFormCTeOS.
        /// </summary>
        private IFormularyService service;
        private FormularyCTeOS formulary;
        /// <summary>
        /// True only while the Formulary setter copies values into the controls. DoOperation
        /// returns at once while it is set, and ValueChangedEvent does not mark the dialog as
        /// edited.
        /// </summary>
        private bool setting;
        /// <summary>
        /// Set by ValueChangedEvent on a user edit and read when the form closes to decide whether
        /// to ask for confirmation.
        /// </summary>
        private bool _confirmFormClosing;

        private System.ComponentModel.IContainer components;
        private UltraTabControl ultraTabControl1;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private DataSet dataSet1;
        private DataTable dtAutomaticFields;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private UltraButton btnClose;
        private UltraButton btnSave;
        private Panel panel1;
        private UltraLabel ultraLabel26;
        private UltraTextEditor txtId;
        private UltraLabel ultraLabel25;
        private UltraTextEditor txtName;
        private UltraGroupBox ultraGroupBox2;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAddAutomaticFields;
        private ToolStripButton btnRemoveAutomaticFields;
        private UltraGrid automaticFieldsGrid;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private UltraTabPageControl ultraTabPageControl5;
        private Panel panel5;
        private UltraLabel ultraLabel20;
        private UltraTextEditor ultraTextEditor1;
        private UltraLabel ultraLabel24;
        private UltraTextEditor ultraTextEditor2;
        private UltraGroupBox ultraGroupBox7;
        private ToolStrip toolStrip2;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private UltraGrid ultraGrid1;
        private UltraTabPageControl ultraTabPageControl6;
        private Panel panel6;
        private UltraGroupBox ultraGroupBox9;
        private UltraGroupBox ultraGroupBox11;
        private UltraLabel ultraLabel29;
        private UltraNumericEditor ultraNumericEditor1;
        private UltraLabel ultraLabel30;
        private UltraNumericEditor ultraNumericEditor2;
        private UltraTextEditor ultraTextEditor3;
        private UltraButton ultraButton1;
        private UltraLabel ultraLabel31;
        private UltraTextEditor ultraTextEditor4;
        private UltraButton ultraButton2;
        private UltraLabel ultraLabel32;
        private UltraGroupBox ultraGroupBox12;
        private UltraGroupBox ultraGroupBox14;
        private UltraLabel ultraLabel33;
        private UltraNumericEditor ultraNumericEditor3;
        private UltraLabel ultraLabel35;
        private UltraNumericEditor ultraNumericEditor4;
        private UltraTextEditor ultraTextEditor5;
        private UltraButton ultraButton3;
        private UltraLabel ultraLabel39;
        private UltraTextEditor ultraTextEditor6;
        private UltraButton ultraButton4;
        private UltraLabel ultraLabel40;
        private UltraGroupBox ultraGroupBox16;
        private UltraGroupBox ultraGroupBox17;
        private UltraLabel ultraLabel41;
        private UltraNumericEditor ultraNumericEditor5;
        private UltraLabel ultraLabel42;
        private UltraNumericEditor ultraNumericEditor6;
        private UltraTextEditor ultraTextEditor7;
        private UltraButton ultraButton5;
        private UltraLabel ultraLabel43;
        private UltraTextEditor ultraTextEditor8;
        private UltraButton ultraButton6;
        private UltraLabel ultraLabel44;
        private UltraGroupBox ultraGroupBox18;
        private UltraGroupBox ultraGroupBox19;
        private UltraLabel ultraLabel45;
        private UltraNumericEditor ultraNumericEditor7;
        private UltraLabel ultraLabel46;
        private UltraNumericEditor ultraNumericEditor8;
        private UltraTextEditor ultraTextEditor9;
        private UltraButton ultraButton7;
        private UltraLabel ultraLabel47;
        private UltraTextEditor ultraTextEditor10;
        private UltraButton ultraButton8;
        private UltraLabel ultraLabel48;
        private UltraGroupBox ultraGroupBox20;
        private UltraNumericEditor ultraNumericEditor9;
        private UltraLabel ultraLabel49;
        private UltraTextEditor ultraTextEditor11;
        private UltraButton ultraButton9;
        private UltraLabel ultraLabel50;
        private UltraExplorerBar ultraExplorerBar4;
        private UltraTabPageControl ultraTabPageControl7;
        private Panel panel7;
        private UltraGroupBox ultraGroupBox21;
        private UltraLabel ultraLabel51;
        private UltraNumericEditor ultraNumericEditor10;
        private UltraTextEditor ultraTextEditor12;
        private UltraLabel ultraLabel52;
        private UltraNumericEditor ultraNumericEditor11;
        private UltraButton ultraButton10;
        private UltraLabel ultraLabel53;
        private UltraGroupBox ultraGroupBox22;
        private UltraLabel ultraLabel54;
        private UltraNumericEditor ultraNumericEditor12;
        private UltraNumericEditor ultraNumericEditor13;
        private UltraLabel ultraLabel55;
        private UltraTextEditor ultraTextEditor13;
        private UltraButton ultraButton11;
        private UltraLabel ultraLabel56;
        private UltraExplorerBar ultraExplorerBar5;
        private UltraTabPageControl ultraTabPageControl8;
        private Panel panel8;
        private UltraGroupBox ultraGroupBox23;
        private UltraLabel ultraLabel57;
        private UltraNumericEditor ultraNumericEditor14;
        private UltraTextEditor ultraTextEditor14;
        private UltraButton ultraButton12;
        private UltraLabel ultraLabel58;
        private UltraGroupBox ultraGroupBox24;
        private UltraNumericEditor ultraNumericEditor15;
        private UltraLabel ultraLabel59;
        private UltraTextEditor ultraTextEditor15;
        private UltraButton ultraButton13;
        private UltraLabel ultraLabel60;
        private UltraExplorerBar ultraExplorerBar6;
        private UltraTabPageControl tabRodoviario300;
        private Panel panel13;
        private UltraGroupBox gbBurden300;
        private UltraGroupBox ultraGroupBox52;
        private UltraNumericEditor txtDocOrigRodoOSDuplex_2;
        private UltraNumericEditor txtDocOrigRodoOSDuplex;
        private UltraLabel ultraLabel177;
        private UltraLabel ultraLabel178;
        private UltraLabel ultraLabel179;
        private UltraLabel ultraLabel180;
        private UltraNumericEditor txtDocOrigRodoOS;
        private UltraTextEditor txtRoadOS_2;
        private UltraButton btnRodoOSSearch_2;
        private UltraLabel ultraLabel181;
        private UltraTextEditor txtRoadOS;
        private UltraButton btnRodoOSSearch;
        private UltraLabel ultraLabel182;
        private UltraNumericEditor txtDocOrigRodoOS_2;
        private UltraExplorerBar ultraExplorerBarRodoviario300;

        public CTeOSFormularyDialog()
        {
            // Must run first, because the controls used below and in every handler are created
            // here.
            InitializeComponent();
            // The factory result is cast to AbstractServiceFactory and the service to
            // IFormularyService, so a different type throws InvalidCastException here.
            service = (IFormularyService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.Formulary);

            // Set after InitializeComponent, so this size replaces whatever size the designer
            // applied.
            this.Size = new Size(720, 470);
        }

        public FormularyCTeOS Formulary
        {
            get
            {
                // Returns the same instance that was assigned. DoOperation and the Save click
                // write into it directly, so the caller sees the edits on that object.
                return formulary;
            }
            set
            {
                //Evento de alteração de texto fica bloqueado até que 
                //todos os valores que vieram do objeto de valor tenham sido 
                //colocados nos seus respectivos campos.
                setting = true;
                // The value must not be null, because the next line reads formulary.Id.
                formulary = value;

                // An Id of -1 is shown as an empty box. Any other Id is shown as its number, so Id
                // 12 shows "12".
                txtId.Text = formulary.Id == -1 ? "" : formulary.Id.ToString();
                txtName.Text = formulary.Config.SettingsName;

                // Clears the rows first so that assigning a second formulary does not append to
                // the rows of the first.
                dtAutomaticFields.Rows.Clear();

                //Campos automáticos
                foreach (AutomaticField a in formulary.Config.AutomaticFields)
                {
                    // Fills the columns in the order name, value, which Validation and the Save
                    // click later read back by the column names "name" and "value".
                    dtAutomaticFields.Rows.Add(new object[] { a.Name, a.Value });
                }

                //Modal rodoviário
                ModalConfigBase roadModal = formulary.RoadModal;

                // When the road modal is missing, the paths show as empty and both page counts
                // show 0.
                txtRoadOS.Text = roadModal != null ? roadModal.FileNameFirstPage : string.Empty;
                txtRoadOS_2.Text = roadModal != null ? roadModal.FileNameSecondPage : string.Empty;
                txtDocOrigRodoOS.Value = roadModal != null ? roadModal.DocOriginNumberItemsFirstPage : 0;
                txtDocOrigRodoOS_2.Value = roadModal != null ? roadModal.DocOriginNumberItemsSecondPage : 0;
                // A duplex count of 0 or less is shown as an empty box rather than "0". For
                // example, 3 shows "3" and 0 shows "".
                txtDocOrigRodoOSDuplex.Text = formulary.RoadModal != null && formulary.RoadModal.DocOriginNumberItemsFirstPageDuplex > 0
                    ? formulary.RoadModal.DocOriginNumberItemsFirstPageDuplex.ToString()
                    : string.Empty;
                txtDocOrigRodoOSDuplex_2.Text = formulary.RoadModal != null && formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex > 0
                    ? formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex.ToString()
                    : string.Empty;

                // Cleared before DoOperation so that it actually runs. If RoadModal was null, that
                // call creates one, so RoadModal is set from then on.
                setting = false;

                DoOperation();
            }
        }

        /// <summary>
        /// Identifica se algo foi editado e altera, caso não seja um valor válido, desabilita o botão de operação.
        /// </summary>
        private void DoOperation()
        {
            // While the setter is still filling the controls, some of them hold stale values that
            // would otherwise be written back over the object.
            if (setting)
            {
                return;
            }

            formulary.Config.SettingsName = txtName.Text;

            ModalConfigBase roadModal = formulary.RoadModal;

            if (roadModal == null)
            {
                // The new modal is also stored on the formulary, because the duplex steps below go
                // through formulary.RoadModal rather than the local variable.
                roadModal = formulary.RoadModal = new ModalConfigDuplex();
            }

            roadModal.FileNameFirstPage = txtRoadOS.Text;
            roadModal.FileNameSecondPage = txtRoadOS_2.Text;

            try
            {
                // Convert.ToInt32 turns a null Value into 0. If the conversion or the MaxValue
                // assignment throws, the catch sets the count to 0.
                roadModal.DocOriginNumberItemsFirstPage = Convert.ToInt32(txtDocOrigRodoOS.Value);
                // Caps the duplex editor below the page count. For example, 5 items on the first
                // page allow a first-page duplex count of at most 4.
                txtDocOrigRodoOSDuplex.MaxValue = roadModal.DocOriginNumberItemsFirstPage - 1;
            }
            catch
            {
                roadModal.DocOriginNumberItemsFirstPage = 0;
            }

            try
            {
                roadModal.DocOriginNumberItemsSecondPage = Convert.ToInt32(txtDocOrigRodoOS_2.Value);
                // Gives the second-page duplex editor the same cap, the second-page count minus
                // one.
                txtDocOrigRodoOSDuplex_2.MaxValue = roadModal.DocOriginNumberItemsSecondPage - 1;
            }
            catch
            {
                roadModal.DocOriginNumberItemsSecondPage = 0;
            }

            try
            {
                // Passes the stored duplex value, not the editor's new one. For example, a stored
                // 4 against a MaxValue of 2 (first page lowered to 3) resets the value to 0 and
                // clears the editor. Anything thrown on the way becomes 0.
                formulary.RoadModal.DocOriginNumberItemsFirstPageDuplex = ValidateNumericEditor(formulary.RoadModal.DocOriginNumberItemsFirstPageDuplex, txtDocOrigRodoOSDuplex);
            }
            catch
            {
                formulary.RoadModal.DocOriginNumberItemsFirstPageDuplex = 0;
            }

            try
            {
                formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex = ValidateNumericEditor(formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex, txtDocOrigRodoOSDuplex_2);
            }
            catch
            {
                formulary.RoadModal.DocOriginNumberItemsSecondPageDuplex = 0;
            }

            // Validation runs on every DoOperation, so each edit also shows either the success
            // message or the error message.
            btnSave.Enabled = Validation();
        }

        private int ValidateNumericEditor(int duplex, UltraNumericEditor numericEditor)
        {
            // MaxValue is unboxed as int, which matches the int assigned in DoOperation. A value
            // of another type throws, and the calling catch turns that into 0.
            if (duplex > (int)numericEditor.MaxValue)
            {
                duplex = 0;
                numericEditor.Text = string.Empty;
            }
            else
            {
                // Within the cap, the editor's current value becomes the stored duplex count.
                duplex = Convert.ToInt32(numericEditor.Value);
            }

            return duplex;
        }

        private bool Validation()
        {
            try
            {
                // A BusinessException from the service or from the row check below becomes an
                // error message and a false result. Exceptions of other types are not caught here.
                service.CheckFormCTeOS(formulary);

                //Campos automáticos
                foreach (DataRow dr in dtAutomaticFields.Rows)
                {
                    // A cell of a row added blank holds DBNull, whose ToString is empty, so such a
                    // row fails the check below. A name made only of spaces passes.
                    string name = Convert.ToString(dr["name"].ToString());
                    string value = Convert.ToString(dr["value"].ToString());

                    if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(value))
                        throw new BusinessException("Todos os campos automáticos adicionados devem possuir 'Nome' e 'Valor'");
                }

                // Reached only when the service check and every row check pass.
                ConnectorMain.Instance.ShowMessage("O formulário já pode ser adicionado", MessageEnum.Information);

                return true;
            }
            catch (BusinessException b)
            {
                ConnectorMain.Instance.ShowMessage(b.Message, MessageEnum.Error);

                return false;
            }
        }

        /// <summary>
        /// Evento padrão que aciona a alteração da operação.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ValueChangedEvent(object sender, EventArgs e)
        {
            // Edits made while the setter loads values do not count as user edits. DoOperation
            // still runs, but it returns at once during loading.
            if (!setting)
            {
                _confirmFormClosing = true;
            }

            DoOperation();
        }

        private void CTeFormularyDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Confirmation is passed to Utility.ConfirmFormClosing with the closing event only
            // when the dialog is leaving without OK after a user edit. In every other case the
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

        #region AUTOMATICFIELDS FUNCTIONS
        private void btnAddAutomaticFields_Click(object sender, EventArgs e)
        {
            // Adds a row whose name and value are both null, so Validation fails until both cells
            // are filled.
            dtAutomaticFields.Rows.Add(new object[2]);
        }

        private void btnRemoveAutomaticFields_Click(object sender, EventArgs e)
        {
            if (dtAutomaticFields.Rows.Count > 0)
            {
                //Ação necessário para que ele não desmarque os itens quando remover o item com check.
                toolStrip1.Focus();

                //Verifica se existe uma linha selecionada pelo usuário
                //principalmente nos checkbox do grid.
                int selectedLine = -1;
                bool hasBreak = false;
                // A selected row wins. Otherwise the first row, in grid order, that has an
                // activated cell is taken.
                foreach (UltraGridRow ultraGridRow in automaticFieldsGrid.Rows)
                {
                    if (ultraGridRow.Selected)
                    {
                        selectedLine = ultraGridRow.Index;
                        break;
                    }

                    foreach (UltraGridCell cell in ultraGridRow.Cells)
                    {
                        if (cell.Activated)
                        {
                            selectedLine = ultraGridRow.Index;
                            hasBreak = true;
                            break;
                        }
                    }

                    if (hasBreak)
                        break;
                }

                if (selectedLine > -1)
                {
                    // The grid row index is used as the DataTable index, so this relies on the
                    // grid showing the rows in table order.
                    dtAutomaticFields.Rows.RemoveAt(selectedLine);
                }
                else
                {
                    Utility.ShowError("Não há linha selecionada para remoção");
                }
            }
        }
        #endregion

        #region BUTTONS CLICK
        private void btnSave_Click(object sender, EventArgs e)
        {
            //Campos automáticos
            formulary.Config.AutomaticFields.Clear();

            if (Validation())
            {
                foreach (DataRow dr in dtAutomaticFields.Rows)
                {
                    string name = Convert.ToString(dr["name"].ToString());
                    string value = Convert.ToString(dr["value"].ToString());

                    formulary.Config.AutomaticFields.Add(new AutomaticField(name, value));
                }

                // Setting OK closes the dialog, and the closing handler then skips the
                // confirmation and clears the status message.
                DialogResult = DialogResult.OK;
            }
        }
        #endregion

        #region FORMULARY SEARCH (ROAD)
        private void btnFindFileClick(object sender, EventArgs e)
        {
            // Both search buttons share this handler and are told apart by control name, so
            // renaming either button in the designer makes its click do nothing.
            switch (((UltraButton)sender).Name)
            {
                case "btnRodoOSSearch":
                    FindPathFile(ref txtRoadOS);
                    break;
                case "btnRodoOSSearch_2":
                    FindPathFile(ref txtRoadOS_2);
                    break;
            }
        }

        private void FindPathFile(ref UltraTextEditor textEditor)
        {
            OpenFileDialog d = new OpenFileDialog();

            // Only PDF files are offered, and RestoreDirectory puts the working directory back
            // after the dialog closes.
            d.Filter = "Formulários CT-e (*.pdf)|*.pdf";
            d.FilterIndex = 1;
            d.RestoreDirectory = true;

            if (d.ShowDialog(this) == DialogResult.OK)
            {
                textEditor.Text = d.FileName;

                // Called directly, so the chosen path reaches RoadModal and Save is re-evaluated
                // as soon as a file is picked.
                DoOperation();
            }
        }
        #endregion

        #region AUTOMATIC FIELD
        private void automaticFieldsGrid_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            // Only the first column, the name, is checked for duplicates.
            if (e.Cell.Column.Index == 0)
            {
                string value = e.Cell.Text;

                foreach (DataRow dr in dtAutomaticFields.Rows)
                {
                    // The check is case-sensitive and includes the row being edited, so "a" and
                    // "A" can both exist, but typing a row's current name into its own cell again
                    // is rejected.
                    if (value.Equals(System.Convert.ToString(dr["name"].ToString())))
                    {
                        ConnectorMain.Instance.ShowMessage("Já existe um campo com este nome.", MessageEnum.Error);
                        e.Cancel = true;
                        break;
                    }
                    else
                    {
                        // The message is cleared for each row that does not match. The break on a
                        // match keeps the error message showing.
                        ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        ///  Usado para restaurar o último valor válido caso a validação esteja errada
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericTxtValidationError(object sender, Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
        {
            // Lets focus leave the editor instead of trapping it on the invalid entry.
            e.RetainFocus = false;
            ((UltraNumericEditor)sender).Value = e.LastValidValue;
        }

        private void ultraExplorerBarRodoviario300_ItemCheckStateChanging(object sender, Infragistics.Win.UltraWinExplorerBar.CancelableItemEventArgs e)
        {
            // Acts on any check-state change of the item, not on its new state. Only the
            // "roadOS.dataentry" item shows the group box, placed at (11, 10), and any other key
            // hides it.
            switch (e.Item.Key)
            {
                case "roadOS.dataentry":
                    gbBurden300.Visible = true;
                    gbBurden300.Location = new Point(11, 10);
                    break;
                default:
                    gbBurden300.Visible = false;
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container before the base form releases its own
            // resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
