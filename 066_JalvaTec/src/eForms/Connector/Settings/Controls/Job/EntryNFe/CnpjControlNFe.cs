/*
 * Edits the CNPJ list and the related validation flags held in a TorrelioEntryNFeJobVO's
 * XMLConfig. The private _cnpjs list is the source of truth: each change to it (AddCnpj,
 * UpdateCnpj, RemoveCnpj) is followed by RefreshAll, which rebuilds a one-column table, rebinds
 * the grid, enables or clears the checkboxes, and copies the list and flags back into the job.
 * Each checkbox's CheckedChanged handler also writes its flag straight into _job.XMLConfig, so
 * SetJob has to run before any checkbox changes state.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public partial class CnpjControlNFe : UserControl
    {
        /// <summary>
        /// Holds the single table "cnpjtable" that is rebound to the grid on every RefreshAll.
        /// </summary>
        private DataSet _cnpjDataSet;
        private List<string> _cnpjs = new List<string>();
        private TorrelioEntryNFeJobVO _job;

        /// <summary>
        /// Set to false by the constructor and to true by any mouse click on a checkbox; assigning
        /// Checked in code raises no MouseClick, so it stays false until the user clicks one.
        /// </summary>
        public bool _setting { get; set; }

        public CnpjControlNFe()
        {
            InitializeComponent();

            CreateCnpjDataset();

            _setting = false;
        }

        internal void SetJob(TorrelioEntryNFeJobVO job)
        {
            // _job is assigned first because the Checked assignments below raise CheckedChanged,
            // and those handlers write into _job.XMLConfig.
            _job = job;
            // Appends the job's CNPJs to the existing local list rather than replacing it.
            _cnpjs.AddRange(_job.XMLConfig.CnpjList);
            
            this.chkFilterDocumentsByCNPJ.Checked = _job.XMLConfig.FilterDocumentsByCnpj;
            this.chkValidateEmitCNPJ.Checked = _job.XMLConfig.ValidateByEmitCNPJ;
            this.chkNotProcessDocumentsTransference.Checked = _job.XMLConfig.NotProcessDocumentsTransference;
            this.chkValidateTransporter.Checked = _job.XMLConfig.ValidateCnpjTransporter;
            this.chkValidateOutsource.Checked = _job.XMLConfig.ValidateCnpjOutsource;
            
            // If the job has no CNPJs, RefreshAll unchecks and disables the boxes just set, and
            // that false value is written back to the job.
            RefreshAll();
        }

        internal void AddDoubleClickRowEvent(DoubleClickRowEventHandler handler)
        {
            cnpjGrid.DoubleClickRow += handler;
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes a caller makes show in the grid only after
        /// the next RefreshAll.
        /// </summary>
        internal List<string> GetAllCnpj()
        {
            return _cnpjs;
        }

        internal bool FilterDocumentsByCNPJ()
        {
            return chkFilterDocumentsByCNPJ.Checked;
        }

        internal void AddCnpj(string cnpj)
        {
            _cnpjs.Add(cnpj);
            RefreshAll();
        }

        private void CreateCnpjDataset()
        {
            _cnpjDataSet = new DataSet();

            // The table name "cnpjtable" and column name "cnpj" must match the lookups in
            // RefreshAll and SelectedCnpj.
            DataTable cnpjTable = _cnpjDataSet.Tables.Add("cnpjtable");

            DataColumn colCnpj = new DataColumn("cnpj");
            colCnpj.ColumnName = "cnpj";
            colCnpj.Caption = "CNPJ";
            colCnpj.DataType = System.Type.GetType("System.String");
            cnpjTable.Columns.Add(colCnpj);
        }

        internal void RefreshAll()
        {
            DataTable cnpjTable = _cnpjDataSet.Tables["cnpjtable"];
            // The table is cleared and refilled from _cnpjs on every call, so rows never drift
            // from the list.
            cnpjTable.Rows.Clear();

            foreach (string cnpj in _cnpjs)
            {
                cnpjTable.Rows.Add(cnpj);
            }

            cnpjGrid.DataSource = _cnpjDataSet;
            cnpjGrid.DataBind();

            LayoutGrid();

            cnpjGrid.Selected.Rows.Clear();

            // The options only make sense with at least one CNPJ; with an empty list each box is
            // unchecked and disabled.
            if (cnpjGrid.Rows.Count > 0)
            {
                chkFilterDocumentsByCNPJ.Enabled = true;
                chkValidateEmitCNPJ.Enabled = true;
                chkNotProcessDocumentsTransference.Enabled = true;
                chkValidateTransporter.Enabled = true;
                chkValidateOutsource.Enabled = true;
            }
            else
            {
                chkFilterDocumentsByCNPJ.Checked = false;
                chkFilterDocumentsByCNPJ.Enabled = false;

                chkValidateEmitCNPJ.Checked = false;
                chkValidateEmitCNPJ.Enabled = false;

                this.chkNotProcessDocumentsTransference.Checked = false;
                this.chkNotProcessDocumentsTransference.Enabled = false;
                
                this.chkValidateTransporter.Checked = false;
                this.chkValidateTransporter.Enabled = false;
                
                this.chkValidateOutsource.Checked = false;
                this.chkValidateOutsource.Enabled = false;
            }

            // _job is null until SetJob runs, so refreshes before then touch only the grid.
            if (_job != null)
            {
                _job.XMLConfig.CnpjList.Clear();
                _job.XMLConfig.CnpjList.AddRange(_cnpjs);
                _job.XMLConfig.FilterDocumentsByCnpj = chkFilterDocumentsByCNPJ.Checked;
                _job.XMLConfig.NotProcessDocumentsTransference = chkNotProcessDocumentsTransference.Checked;
                _job.XMLConfig.ValidateCnpjTransporter = this.chkValidateTransporter.Checked;
                _job.XMLConfig.ValidateCnpjOutsource = this.chkValidateOutsource.Checked;
            }
        }

        private void LayoutGrid()
        {
            ColumnEnumerator enumerator = cnpjGrid.DisplayLayout.Bands[0].Columns.GetEnumerator();

            while (enumerator.MoveNext())
            {
                UltraGridColumn column = enumerator.Current;
                // Disabled cells plus RowSelect mean a click selects the whole row and the value
                // cannot be edited in place.
                column.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                
                column.Band.ColHeadersVisible = false;
                column.Band.HeaderVisible = false;
                column.Header.Band.ColHeadersVisible = false;
                column.CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                // Fills the grid width minus a small margin: with the designer width of 522 the
                // column is 517 wide.
                column.Width = cnpjGrid.Width - 5;
                column.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            }
        }

        internal string SelectedCnpj()
        {
            // Only the first selected row is used; null means nothing is selected or the row has
            // no "cnpj" cell.
            ArrayList selectRows = Utility.RowsSelecteds(cnpjGrid);

            if (selectRows.Count == 0)
            {
                return null;
            }

            UltraGridRow gridRow = (UltraGridRow)selectRows[0];

            if (!gridRow.Cells.Exists("cnpj"))
            {
                return null;
            }

            return gridRow.Cells["cnpj"].Value.ToString();
        }

        internal void UpdateCnpj(string newCnpj, string oldCnpj)
        {            
            // IndexOf finds the first match, e.g. ["A","B"] with old "B" and new "C" gives
            // ["A","C"]; if the old value is absent nothing changes but the grid still refreshes.
            int i = _cnpjs.IndexOf(oldCnpj);
            if (i > -1)
            {
                _cnpjs[i] = newCnpj;
            }

            RefreshAll();
        }

        internal void RemoveCnpj(string cnpj)
        {
            // List.Remove drops only the first matching entry and does nothing when the value is
            // absent.
            _cnpjs.Remove(cnpj);

            RefreshAll();
        }

        private void chkFilterDocumentsByCNPJ_CheckedChanged(object sender, EventArgs e)
        {
            _job.XMLConfig.FilterDocumentsByCnpj = chkFilterDocumentsByCNPJ.Checked;
        }

        private void chkValidateEmitCNPJ_CheckedChanged(object sender, EventArgs e)
        {
            _job.XMLConfig.ValidateByEmitCNPJ = chkValidateEmitCNPJ.Checked;
        }

        private void chkNotProcessDocumentsTransference_CheckedChanged(object sender, EventArgs e)
        {
            _job.XMLConfig.NotProcessDocumentsTransference = chkNotProcessDocumentsTransference.Checked;
        }

        private void chkValidateTransporter_CheckedChanged(object sender, EventArgs e)
        {
            _job.XMLConfig.ValidateCnpjTransporter = chkValidateTransporter.Checked;
        }

        private void chkValidateOutsource_CheckedChanged(object sender, EventArgs e)
        {
            _job.XMLConfig.ValidateCnpjOutsource = chkValidateOutsource.Checked;
        }

        private void ClickEventCheckBox(object sender, MouseEventArgs e)
        {
            this._setting = true;
        }
    }
}
