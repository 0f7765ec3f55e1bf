/*
 * Edits the list of CNPJs attached to an NFe or CTe entry job and the document-filtering options
 * tied to it, keeping the job's XMLConfig in step with what is shown. SetJob loads the job's list
 * and flags into the control, then RefreshAll rebuilds the grid from the in-memory list and writes
 * the list and flags back into the job. AddCnpj, UpdateCnpj and RemoveCnpj change the list and
 * call RefreshAll again, while each checkbox handler writes its own flag into the job straight
 * away. The job's kind decides the cast: NFe is checked explicitly and any other kind is treated
 * as CTe.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Connector.Settings.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
    public partial class CnpjControl : UserControl
    {
        /// <summary>
        /// Holds one table, "cnpjtable", with a single string column "cnpj"; it is refilled from
        /// _cnpjs on every refresh and bound to the grid.
        /// </summary>
        private DataSet _cnpjDataSet;
        /// <summary>
        /// The working list that the grid and the job's CnpjList are rebuilt from; duplicates are
        /// allowed.
        /// </summary>
        private List<String> _cnpjs = new List<String>();
        /// <summary>
        /// Null until SetJob runs; RefreshAll checks for this, but the checkbox handlers
        /// dereference it directly.
        /// </summary>
        private TorrelioEntryJobVO _job;

        public CnpjControl()
        {
            InitializeComponent();

            // Only builds the empty table; the grid is filled later by RefreshAll.
            CreateCnpjDataset();
        }

        internal void SetJob(TorrelioEntryJobVO job)
        {
            // Assigned before any checkbox is set, because setting Checked raises CheckedChanged
            // and those handlers read _job.
            this._job = job;

            if (job.kind == TorrelioJobType.NFe.GetHashCode())
            {
                TorrelioEntryNFeJobVO job2 = (TorrelioEntryNFeJobVO)job;
                // Appends to whatever is already in _cnpjs rather than replacing it.
                _cnpjs.AddRange(job2.XMLConfig.CnpjList);
                // The NFe branch leaves chkProcessOnlyIfCnpjIsTaker untouched, and the CTe branch
                // below leaves the transporter and outsource boxes untouched.
                this.chkFilterDocumentsByCNPJ.Checked = job2.XMLConfig.FilterDocumentsByCnpj;
                this.chkValidateEmitCNPJ.Checked = job2.XMLConfig.ValidateByEmitCNPJ;
                this.chkNotProcessDocumentsTransference.Checked = job2.XMLConfig.NotProcessDocumentsTransference;
                this.chkValidateTransporter.Checked = job2.XMLConfig.ValidateCnpjTransporter;
                this.chkValidateOutsource.Checked = job2.XMLConfig.ValidateCnpjOutsource;
            }
            else
            {
                TorrelioEntryCTeJobVO job2 = (TorrelioEntryCTeJobVO)job;
                _cnpjs.AddRange(job2.XMLConfig.CnpjList);
                this.chkFilterDocumentsByCNPJ.Checked = job2.XMLConfig.FilterDocumentsByCnpj;
                this.chkProcessOnlyIfCnpjIsTaker.Checked = job2.XMLConfig.ProcessOnlyIfCnpjIsTaker;
                this.chkValidateEmitCNPJ.Checked = job2.XMLConfig.ValidateByEmitCNPJ;
                this.chkNotProcessDocumentsTransference.Checked = job2.XMLConfig.NotProcessDocumentsTransference;
            }

            // Also writes the loaded values back into the job, and clears and disables every
            // option if the loaded list is empty.
            RefreshAll();
        }



        internal void AddDoubleClickRowEvent(DoubleClickRowEventHandler handler)
        {
            // Each call adds one more subscription, so calling it twice runs the handler twice per
            // double-click.
            cnpjGrid.DoubleClickRow += new DoubleClickRowEventHandler(handler);
        }

        internal List<string> GetAllCnpj()
        {
            // Returns the live list, not a copy, so a caller's changes bypass RefreshAll and the
            // job until the next refresh.
            return _cnpjs;
        }

        internal bool FilterDocumentsByCNPJ()
        {
            return chkFilterDocumentsByCNPJ.Checked;
        }

        internal void AddCnpj(string cnpj)
        {
            // No duplicate or format check is made before adding.
            _cnpjs.Add(cnpj);
            RefreshAll();
        }

        #region Datasets

        private void CreateCnpjDataset()
        {
            _cnpjDataSet = new DataSet();

            // The table name "cnpjtable" and column name "cnpj" must match the lookups in
            // RefreshAll and SelectedCnpj.
            DataTable cnpjTable = _cnpjDataSet.Tables.Add("cnpjtable");

            DataColumn cnpjColumn = new DataColumn("cnpj");
            cnpjColumn.ColumnName = "cnpj";
            cnpjColumn.Caption = "CNPJ";
            cnpjColumn.DataType = System.Type.GetType("System.String");

            cnpjTable.Columns.Add(cnpjColumn);
        }
        #endregion

        #region Refresh

        internal void RefreshAll()
        {
            DataTable cnpjTable = _cnpjDataSet.Tables["cnpjtable"];
            // The table is rebuilt in full each time, so the grid always mirrors _cnpjs in the
            // same order.
            cnpjTable.Rows.Clear();

            foreach (var cnpj in _cnpjs)
            {
                cnpjTable.Rows.Add(new object[] { cnpj });
            }

            cnpjGrid.DataSource = _cnpjDataSet;
            cnpjGrid.DataBind();

            LayoutGrid();

            // Leaves no row selected after a rebind, so SelectedCnpj returns null until the user
            // picks a row.
            cnpjGrid.Selected.Rows.Clear();

            if (cnpjGrid.Rows.Count > 0)
            {
                this.chkFilterDocumentsByCNPJ.Enabled = true;
                this.chkProcessOnlyIfCnpjIsTaker.Enabled = true;
                // Emitter validation is only offered while filtering by CNPJ is on, matching the
                // rule in chkFilterDocumentsByCNPJ_CheckedChanged.
                this.chkValidateEmitCNPJ.Enabled = this.chkFilterDocumentsByCNPJ.Checked;
                this.chkNotProcessDocumentsTransference.Enabled = true;
                this.chkValidateTransporter.Enabled = true;
                this.chkValidateOutsource.Enabled = true;
            }
            else
            {
                // With no CNPJs the options are unchecked before being disabled; each change from
                // checked to unchecked raises its handler and updates the job.
                this.chkFilterDocumentsByCNPJ.Checked = false;
                this.chkFilterDocumentsByCNPJ.Enabled = false;
                this.chkProcessOnlyIfCnpjIsTaker.Checked = false;
                this.chkProcessOnlyIfCnpjIsTaker.Enabled = false;
                this.chkValidateEmitCNPJ.Checked = false;
                this.chkValidateEmitCNPJ.Enabled = false;
                this.chkNotProcessDocumentsTransference.Checked = false;
                this.chkNotProcessDocumentsTransference.Enabled = false;
                this.chkValidateTransporter.Checked = false;
                this.chkValidateTransporter.Enabled = false;
                this.chkValidateOutsource.Checked = false;
                this.chkValidateOutsource.Enabled = false;
            }

            // Skipped when called before SetJob, for example from AddCnpj.
            if (this._job != null)
            {
                if (this._job.kind == TorrelioJobType.NFe.GetHashCode())
                {
                    TorrelioEntryNFeJobVO job = (TorrelioEntryNFeJobVO)_job;
                    // Clear then AddRange replaces the job's list with the current contents of
                    // _cnpjs; ValidateByEmitCNPJ is not written here and relies on its own
                    // handler.
                    job.XMLConfig.CnpjList.Clear();
                    job.XMLConfig.CnpjList.AddRange(_cnpjs);
                    job.XMLConfig.FilterDocumentsByCnpj = this.chkFilterDocumentsByCNPJ.Checked;
                    job.XMLConfig.NotProcessDocumentsTransference = this.chkNotProcessDocumentsTransference.Checked;
                    job.XMLConfig.ValidateCnpjTransporter = this.chkValidateTransporter.Checked;
                    job.XMLConfig.ValidateCnpjOutsource = this.chkValidateOutsource.Checked;
                }
                else
                {
                    TorrelioEntryCTeJobVO job = (TorrelioEntryCTeJobVO)_job;
                    job.XMLConfig.CnpjList.Clear();
                    job.XMLConfig.CnpjList.AddRange(_cnpjs);
                    job.XMLConfig.FilterDocumentsByCnpj = this.chkFilterDocumentsByCNPJ.Checked;
                    job.XMLConfig.ProcessOnlyIfCnpjIsTaker = this.chkProcessOnlyIfCnpjIsTaker.Checked;
                    job.XMLConfig.NotProcessDocumentsTransference = this.chkNotProcessDocumentsTransference.Checked;
                }
            }
        }

        private void LayoutGrid()
        {
            // The designer defines one band with a single column, so this loop normally touches
            // only the CNPJ column.
            foreach (UltraGridColumn coluna in this.cnpjGrid.DisplayLayout.Bands[0].Columns)
            {
                coluna.CellClickAction = CellClickAction.RowSelect;
                coluna.Band.ColHeadersVisible = false;
                coluna.Band.HeaderVisible = false;
                coluna.Header.Band.ColHeadersVisible = false;
                coluna.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
                // Fills the grid less a small margin; with the designer width of 522 the column
                // becomes 517.
                coluna.Width = this.cnpjGrid.Width - 5;

                coluna.Header.Appearance.TextHAlign = HAlign.Center;
            }
        }

        internal string SelectedCnpj()
        {
            // Only the first row returned by the helper is used, even if several are selected.
            ArrayList rowsSelected = JalvaTec.Connector.Settings.Util.Utility.RowsSelecteds(cnpjGrid);

            if (rowsSelected.Count == 0)
                return null;

            var rowGrid = (UltraGridRow)rowsSelected[0];

            // Guards against a row that has no "cnpj" cell, returning null as when nothing is
            // selected.
            if (!rowGrid.Cells.Exists("cnpj"))
                return null;

            return rowGrid.Cells["cnpj"].Value.ToString();
        }

        internal void UpdateCnpj(string newCnpj, string oldCnpj)
        {
            // IndexOf finds only the first match; with [A, B, A], updating A to C gives [C, B, A].
            var found = _cnpjs.IndexOf(oldCnpj);
            if (found > -1)
            {
                _cnpjs[found] = newCnpj;
            }

            // Refreshes even when oldCnpj was not found and nothing changed.
            RefreshAll();
        }

        internal void RemoveCnpj(string cnpj)
        {
            // List.Remove drops only the first equal entry and does nothing if there is none.
            _cnpjs.Remove(cnpj);

            RefreshAll();
        }
        #endregion

        #region Eventos

        private void chkFilterDocumentsByCNPJ_CheckedChanged(object sender, EventArgs e)
        {
            // Written immediately so the job reflects the box without waiting for RefreshAll.
            if (this._job.kind == TorrelioJobType.NFe.GetHashCode())
            {
                TorrelioEntryNFeJobVO job = (TorrelioEntryNFeJobVO)_job;
                job.XMLConfig.FilterDocumentsByCnpj = this.chkFilterDocumentsByCNPJ.Checked;
            }
            else
            {
                TorrelioEntryCTeJobVO job = (TorrelioEntryCTeJobVO)_job;
                job.XMLConfig.FilterDocumentsByCnpj = this.chkFilterDocumentsByCNPJ.Checked;
            }

            // Turning filtering off also clears emitter validation, which raises that box's
            // handler and clears ValidateByEmitCNPJ in the job.
            this.chkValidateEmitCNPJ.Enabled = this.chkFilterDocumentsByCNPJ.Checked;
            if (!this.chkFilterDocumentsByCNPJ.Checked)
            {
                this.chkValidateEmitCNPJ.Checked = false;
            }
        }

        private void chkProcessOnlyIfCnpjIsTaker_CheckedChanged(object sender, EventArgs e)
        {
            // Only CTe jobs have this flag, so for any other kind the change is not stored.
            if (this._job.kind == TorrelioJobType.CTe.GetHashCode())
            {
                TorrelioEntryCTeJobVO job = (TorrelioEntryCTeJobVO)_job;
                job.XMLConfig.ProcessOnlyIfCnpjIsTaker = this.chkProcessOnlyIfCnpjIsTaker.Checked;
            }
        }

        private void chkValidateEmitCNPJ_CheckedChanged(object sender, EventArgs e)
        {
            if (this._job.kind == TorrelioJobType.NFe.GetHashCode())
            {
                TorrelioEntryNFeJobVO job = (TorrelioEntryNFeJobVO)_job;
                job.XMLConfig.ValidateByEmitCNPJ = this.chkValidateEmitCNPJ.Checked;
            }
            else
            {
                TorrelioEntryCTeJobVO job = (TorrelioEntryCTeJobVO)_job;
                job.XMLConfig.ValidateByEmitCNPJ = this.chkValidateEmitCNPJ.Checked;
            }
        }

        private void chkNotProcessDocumentsTransference_CheckedChanged(object sender, EventArgs e)
        {
            if (this._job.kind == TorrelioJobType.NFe.GetHashCode())
            {
                TorrelioEntryNFeJobVO job = (TorrelioEntryNFeJobVO)_job;
                job.XMLConfig.NotProcessDocumentsTransference = this.chkNotProcessDocumentsTransference.Checked;
            }
            else
            {
                TorrelioEntryCTeJobVO job = (TorrelioEntryCTeJobVO)_job;
                job.XMLConfig.NotProcessDocumentsTransference = this.chkNotProcessDocumentsTransference.Checked;
            }
        }

        /// <summary>
        /// Writes the flag into the NFe configuration of the current job.
        /// </summary>
        private void chkValidateTransporter_CheckedChanged(object sender, EventArgs e)
        {
            ((TorrelioEntryNFeJobVO)this._job).XMLConfig.ValidateCnpjTransporter = this.chkValidateTransporter.Checked;
        }

        /// <summary>
        /// Writes the flag into the NFe configuration of the current job, like the transporter
        /// option above.
        /// </summary>
        private void chkValidateOutsource_CheckedChanged(object sender, EventArgs e)
        {
            ((TorrelioEntryNFeJobVO)this._job).XMLConfig.ValidateCnpjOutsource = this.chkValidateOutsource.Checked;
        }
        #endregion
    }
}
