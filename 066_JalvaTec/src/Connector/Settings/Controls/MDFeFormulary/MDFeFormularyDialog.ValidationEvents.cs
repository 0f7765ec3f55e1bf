/*
 * Validates edits in the dialog's automatic-fields grid and numeric editors. A duplicate name
 * typed in the grid's first column cancels the edit, and an invalid number reverts to the last
 * valid value.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using JalvaTec.Connector.Settings.Main;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Constants;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Util;
using Infragistics.Win.UltraWinListView;

namespace JalvaTec.Connector.Settings.Controls.MDFeFormulary
{
    public partial class MDFeFormularyDialog : Form
    {
        private void automaticFieldsGrid_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            // Only the first column, the field name, is checked for duplicates.
            if (e.Cell.Column.Index == 0)
            {
                var newTagName = e.Cell.Text;
                foreach (DataRow item in dtAutomaticFields.Rows)
                {
                    // The match is exact and case-sensitive, so "Total" and "total" differ; a
                    // match shows an error, cancels the update and ends the scan.
                    if (newTagName.Equals(Convert.ToString(item["name"].ToString())))
                    {
                        ConnectorMain.Instance.ShowMessage("Já existe um campo com este nome.", MessageEnum.Error);
                        e.Cancel = true;
                        return;
                    }
                    else
                        ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
                }
            }
        }

        private void NumericTxtValidationError(object sender, ValidationErrorEventArgs e)
        {
            // Focus may leave instead of being held, since the editor is reset to its last valid
            // value.
            e.RetainFocus = false;
            ((UltraNumericEditor)sender).Value = e.LastValidValue;
        }

        /// <summary>
        /// Designer components are disposed only when disposing explicitly.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
