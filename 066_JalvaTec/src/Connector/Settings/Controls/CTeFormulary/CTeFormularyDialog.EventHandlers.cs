/*
 * Handles the events of the CT-e formulary settings dialog: field validation, the editable grid of
 * automatic name/value fields, choosing PDF files for the many path boxes, showing one data-entry
 * group box per explorer-bar item, and the close confirmation. Edits flow through DoOperation,
 * which runs after any value change and after each file is picked. ValueChangedEvent sets
 * _confirmFormClosing unless the setting flag is on, and FormClosing reads that flag. Saving first
 * empties the formulary's automatic fields. If Validation passes, it refills them from
 * dtAutomaticFields and sets DialogResult to OK, so the close confirmation is skipped.
 */
using Infragistics.Win;


using Infragistics.Win.Misc;

using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business.Formulary;
using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeFormularyDialog : Form
    {
        /// <summary>
        /// Only the passed duplex is compared against the editor's MaxValue. For example, with
        /// MaxValue 5 and duplex 7, the result is 0 and the editor text is cleared. With duplex 3,
        /// the result is the editor's own Value converted to int, not the passed number.
        /// </summary>
        private int ValidateNumericEditor(int duplex, Infragistics.Win.UltraWinEditors.UltraNumericEditor numericEditor)
        {
            if (duplex > (int)numericEditor.MaxValue)
            {
                duplex = 0;
                numericEditor.Text = string.Empty;
            }
            else
            {
                duplex = Convert.ToInt32(numericEditor.Value);
            }

            return duplex;
        }

        /// <summary>
        /// Returns true only when the service check and the row checks all pass. A
        /// BusinessException from either is shown as an error and gives false. Any other exception
        /// type is not caught here and reaches the caller.
        /// </summary>
        private bool Validation()
        {

            try
            {
                this.txtDocOrigDangerousBurden.ToString();
                this.service.CheckFormCTe(formulary);

                // Every row in the automatic-field table needs a non-empty name and value. A row
                // just added by btnAddAutomaticFields_Click holds empty cells, so it fails here
                // until both are filled in.
                foreach (DataRow dr in dtAutomaticFields.Rows)
                {
                    string name = Convert.ToString(dr["name"].ToString());
                    string value = Convert.ToString(dr["value"].ToString());

                    if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(value))
                    {
                        throw new BusinessException("Todos os campos automáticos adicionados devem possuir 'Nome' e 'Valor'");
                    }
                }

                ConnectorMain.Instance.ShowMessage("O formulário já pode ser adicionado", MessageEnum.Information);
                return true;
            }
            catch (BusinessException be)
            {
                ConnectorMain.Instance.ShowMessage(be.Message, MessageEnum.Error);
                return false;
            }
        }

        /// <summary>
        /// While the setting flag is true, changes do not arm the close confirmation.
        /// _formularioDefaultEditado is set on every change either way.
        /// </summary>
        private void ValueChangedEvent(object sender, EventArgs e)
        {
            if (!setting)
            {
                _confirmFormClosing = true;
            }
            _formularioDefaultEditado = true;

            DoOperation();
        }

        private void CTeFormularyDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The confirmation is only asked for when the dialog is closing without an OK result
            // after a user edit. A successful save sets DialogResult to OK first, so it closes
            // without asking.
            if (this.DialogResult != DialogResult.OK && this._confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                // In every other case the status message is reset to empty.
                ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
            }
        }

        private void btnAddAutomaticFields_Click(object sender, EventArgs e)
        {
            // Adds a row of two empty cells, one each for name and value, for the user to fill in
            // the grid.
            this.dtAutomaticFields.Rows.Add(new object[2]);
        }

        private void btnRemoveAutomaticFields_Click(object sender, EventArgs e)
        {
            // When the table is empty, nothing happens and no message is shown.
            if (this.dtAutomaticFields.Rows.Count > 0)
            {
                // Focus is moved to the tool strip before the grid rows are read.
                toolStrip1.Focus();
                int line = -1;

                bool existLineActived = false;
                // The first grid row that is either selected or holds the activated cell decides
                // which row is removed. A selected row ends the search at once; an activated cell
                // ends it through existLineActived.
                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in automaticFieldsGrid.Rows)
                {
                    if (row.Selected)
                    {
                        line = row.Index;
                        break;
                    }

                    foreach (Infragistics.Win.UltraWinGrid.UltraGridCell cell in row.Cells)
                    {
                        if (cell.Activated)
                        {
                            line = row.Index;
                            existLineActived = true;
                            break;
                        }
                    }

                    if (existLineActived)
                    {
                        break;
                    }
                }

                if (line > -1)
                {
                    // The grid row index is used directly as the index into dtAutomaticFields.
                    this.dtAutomaticFields.Rows.RemoveAt(line);
                }
                else
                {
                    Utility.ShowError("Não há linha selecionada para remoção");
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The list is cleared before validation runs. If validation fails, the formulary is
            // left with no automatic fields until a later save succeeds.
            this.formulary.Config.AutomaticFields.Clear();
            if (this.Validation())
            {
                foreach (DataRow row in this.dtAutomaticFields.Rows)
                {
                    string name = Convert.ToString(row["name"].ToString());
                    string value = Convert.ToString(row["value"].ToString());

                    this.formulary.Config.AutomaticFields.Add(new AutomaticField(name, value));
                }

                // Setting DialogResult to OK on this form is what closes it on a successful save.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void ultraExplorerBar1_ItemCheckStateChanging(object sender, Infragistics.Win.UltraWinExplorerBar.CancelableItemEventArgs e)
        {
            // Each if assigns Visible from the key comparison and then tests that value. The
            // matching group box is shown at (6, 111) and the other five are hidden. A key that
            // matches none of them hides all six.
            if (this.gbFractionedBurden.Visible = e.Item.Key == "fractionedBurden.dataentry")
            {
                this.gbFractionedBurden.Location = new Point(6, 111);
            }

            if (this.gbClosedBurden.Visible = e.Item.Key == "closedBurden.dataentry")
            {
                this.gbClosedBurden.Location = new Point(6, 111);
            }

            if (this.gbDangerousBurden.Visible = e.Item.Key == "dangerousBurden.dataentry")
            {
                this.gbDangerousBurden.Location = new Point(6, 111);
            }

            if (this.gbFractionedDangerousBurden.Visible = e.Item.Key == "fractionedDangerousBurden.dataentry")
            {
                this.gbFractionedDangerousBurden.Location = new Point(6, 111);
            }

            if (this.gbNewVehiclesClosedBurden.Visible = e.Item.Key == "newVehiclesClosedBurden.dataentry")
            {
                this.gbNewVehiclesClosedBurden.Location = new Point(6, 111);
            }

            if (this.gbNewVehiclesFractionedBurden.Visible = e.Item.Key == "newVehiclesFractionedBurden.dataentry")
            {
                this.gbNewVehiclesFractionedBurden.Location = new Point(6, 111);
            }
        }

        /// <summary>
        /// Picks the target text box from the Name of the clicked UltraButton. A name not listed
        /// does nothing, and a sender that is not an UltraButton makes the cast throw.
        /// </summary>
        private void btnFindFileClick(object sender, EventArgs e)
        {
            UltraButton ultraFind = (UltraButton)sender;
            switch (ultraFind.Name)
            {
                case "btnFindPattern":
                    FindPathFile(ref this.txtFormularyPatternGeneral);
                    break;
                #region Botões Rodoviário CT-e
                case "btnFindFrac1":
                    FindPathFile(ref this.txtFractionedBurden);
                    break;
                case "btnFindFrac2":
                    FindPathFile(ref this.txtFractionedBurden2);
                    break;
                case "btnVeic1":
                    FindPathFile(ref this.txtNewVehiclesClosed);
                    break;
                case "btnVeic2":
                    FindPathFile(ref this.txtNewVehiclesClosed2);
                    break;
                case "btnNewVeicFrac1":
                    FindPathFile(ref this.txtNewVehiclesFractioned);
                    break;
                case "btnNewVeicFrac2":
                    FindPathFile(ref this.txtNewVehiclesFractioned2);
                    break;
                case "btnDanger1":
                    FindPathFile(ref this.txtDangerousBurden);
                    break;
                case "btnDanger2":
                    FindPathFile(ref this.txtDangerousBurden2);
                    break;
                case "btnFractionedDanger1":
                    FindPathFile(ref this.txtFractionedDangerousBurden);
                    break;
                case "btnFractionedDanger2":
                    FindPathFile(ref this.txtFractionedDangerousBurden2);
                    break;
                case "btnClosed1":
                    FindPathFile(ref this.txtClosedBurden);
                    break;
                case "btnClosed2":
                    FindPathFile(ref this.txtClosedBurden2);
                    break;
                #endregion Botões Rodoviário CT-e
                #region Botões Ferroviário CT-e
                case "btnFindPatternRailRoad":
                    FindPathFile(ref this.txtFormularyPatternGeneralRailRoad);
                    break;
                case "btnDangerRailRoad":
                    FindPathFile(ref this.txtDangerousBurdenRailRoad);
                    break;
                #endregion Botões Ferroviário CT-e
                #region Botões 300
                case "btnFindPatternWaySewerModal":
                    FindPathFile(ref this.txtFormularyPatternWaySewerModal);
                    break;
                case "btnFormularyWaySewerModal":
                    FindPathFile(ref this.txtFormularyWaySewerModal);
                    break;
                case "btnFindPatternPlaneRoadModal":
                    FindPathFile(ref this.txtFormularyPatternPlaneRoadModal);
                    break;
                case "btnFormularyPlaneRoadModal":
                    FindPathFile(ref this.txtFormularyPlaneRoadModal);
                    break;
                case "btnFindPatternSupplemented":
                    FindPathFile(ref this.txtFormularyPatternSupplemented);
                    break;
                case "btnFormularySupplemented":
                    FindPathFile(ref this.txtFormularySupplemented);
                    break;
                case "btnFindPatternWayWaterModal":
                    FindPathFile(ref this.txtFormularyPatternWayWaterModal);
                    break;
                case "btnFormularyWayWaterModal":
                    FindPathFile(ref this.txtFormularyWayWaterModal);
                    break;
                case "btnFormularyMultiModal":
                    FindPathFile(ref this.txtFormularyMultiModal);
                    break;

                case "btnFindPatternMultiModal":
                    FindPathFile(ref this.txtFormularyPatternMultiModal);
                    break;
                #endregion Botões 300


                #region Botões Rodoviário 300
                case "btnBurdenSearch":
                    this.FindPathFile(ref this.txtBurden300);
                    break;
                case "btnBurdenSearch_2":
                    this.FindPathFile(ref this.txtBurden300_2);
                    break;
                case "btnNewVehiclesSearch":
                    this.FindPathFile(ref this.txtNewVehicles300);
                    break;
                case "btnNewVehiclesSearch_2":
                    this.FindPathFile(ref this.txtNewVehicles300_2);
                    break;
                #endregion Botões Rodoviário 300

                #region Botões Aereo

                case "tbtSearchDangerousPlaneFormulary":
                    FindPathFile(ref this.txtDangerousPlaneFormulary);
                    break;
                case "btnSearchDangerousPlaneFormulary_2":
                    FindPathFile(ref this.txtDangerousPlaneFormulary2);
                    break;
                    #endregion

            }
        }

        /// <summary>
        /// Only PDF files are offered. RestoreDirectory puts the current directory back after the
        /// dialog closes. If the user cancels, the text box keeps its old path and DoOperation is
        /// not called.
        /// </summary>
        private void FindPathFile(ref Infragistics.Win.UltraWinEditors.UltraTextEditor textEditor)
        {
            OpenFileDialog openFileDialogFind = new OpenFileDialog();
            openFileDialogFind.Filter = "Formulários CT-e (*.pdf)|*.pdf";
            openFileDialogFind.FilterIndex = 1;
            openFileDialogFind.RestoreDirectory = true;
            if (openFileDialogFind.ShowDialog(this) == DialogResult.OK)
            {
                textEditor.Text = openFileDialogFind.FileName;
                this.DoOperation();
            }
        }

        private void automaticFieldsGrid_BeforeCellUpdate(object sender, Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventArgs e)
        {
            // The text of a first-column cell is compared with the name in every table row. A
            // match cancels the update and shows an error. Each row that does not match clears the
            // status message.
            if (e.Cell.Column.Index == 0)
            {
                string value = e.Cell.Text;
                foreach (DataRow dr in this.dtAutomaticFields.Rows)
                {
                    if (value.Equals(Convert.ToString(dr["name"].ToString())))
                    {
                        ConnectorMain.Instance.ShowMessage("Já existe um campo com este nome.", MessageEnum.Error);
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
                    }
                }
            }

            if (e.Cell.Column.Key == "name")
            {
                // A null new value becomes an empty string, which the pattern rejects. The name
                // must be one or more letters, digits or dots; for example "cod.1" passes, while
                // "cod 1" and "" are refused silently.
                string nameAutomaticField = e.NewValue == null ? String.Empty : e.NewValue.ToString();

                bool isValid = Regex.IsMatch(nameAutomaticField, @"^[a-zA-Z0-9.]+$");

                if (!isValid)
                    e.Cancel = true;
            }

            if (e.Cell.Column.Key == "value")
            {
                // A DBNull name cell turns into an empty string through ToString, so it is treated
                // the same as a null name.
                string nameAutomaticField = e.Cell.Row.Cells["name"].Value == null ? String.Empty : e.Cell.Row.Cells["name"].Value.ToString();
                string valueAutomaticField = e.NewValue == null ? String.Empty : e.NewValue.ToString();

                // A value cannot be entered in a row that has no name yet. The value must also
                // match the same letters, digits and dots pattern, and either failure cancels the
                // edit.
                if (nameAutomaticField == String.Empty)
                    e.Cancel = true;

                bool isValid = Regex.IsMatch(valueAutomaticField, @"^[a-zA-Z0-9.]+$");

                if (!isValid)
                    e.Cancel = true;
            }
        }

        private void NumericTxtValidationError(object sender, Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
        {
            // Instead of keeping focus on the invalid input, focus is allowed to leave the editor
            // and its last valid value is put back.
            e.RetainFocus = false;
            var ultraNumeric = (Infragistics.Win.UltraWinEditors.UltraNumericEditor)sender;
            ultraNumeric.Value = e.LastValidValue;
        }

        private void ultraExplorerBarRodoviario300_ItemCheckStateChanging(object sender, Infragistics.Win.UltraWinExplorerBar.CancelableItemEventArgs e)
        {
            // Uses the same assign-and-test pattern as the other explorer bars, here for two group
            // boxes placed at (11, 10). Any other key hides both of them.
            if (this.gbBurden300.Visible = (e.Item.Key == "burden300.dataentry"))
            {
                this.gbBurden300.Location = new Point(11, 10);
            }

            if (this.gbNewVehiclesBurden300.Visible = (e.Item.Key == "newVehiclesBurden300.dataentry"))
            {
                this.gbNewVehiclesBurden300.Location = new Point(11, 10);
            }
        }

        private void ultraExplorerBarAereo_ItemCheckStateChanging(object sender, Infragistics.Win.UltraWinExplorerBar.CancelableItemEventArgs e)
        {
            // The plane item shows both gbPlane1 and gbPlane2. Neither is moved, unlike the
            // dangerous-cargo box, which is placed at (11, 10) when its item is chosen.
            this.gbPlane1.Visible = (e.Item.Key == "plane.dataentry");
            this.gbPlane2.Visible = (e.Item.Key == "plane.dataentry");

            if (this.gbPlaneDangerousBurden.Visible = (e.Item.Key == "planeDangerous.dataentry"))
            {
                this.gbPlaneDangerousBurden.Location = new Point(11, 10);
            }
        }

        /// <summary>
        /// The designer's components container is disposed only on an explicit dispose, and only
        /// when it exists. The base Form disposal always runs afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
