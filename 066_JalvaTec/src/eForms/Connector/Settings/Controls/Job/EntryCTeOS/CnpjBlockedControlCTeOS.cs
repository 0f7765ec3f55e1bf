/*
 * Keeps a list of CNPJ strings in memory and shows it in a read-only, single-column grid. Every
 * change (load, add, update, remove) edits the list first and then calls RefreshAll, which
 * rebuilds the grid's table from the list and writes the list and the checkbox state back into the
 * job's XML config. The emitter-CNPJ blocking checkbox is enabled only while the grid has rows.
 * SetJob must run before the checkbox is toggled, because the change handler writes to the job.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTeOS
{
    public partial class CnpjBlockedControlCTeOS : UserControl
    {
        /// <summary>
        /// Holds one table, "cnpjtable", with one string column "cnpj". It is rebuilt from _cnpjs
        /// on every refresh.
        /// </summary>
        private DataSet _cnpjDataSet;

        private TorrelioEntryCTeOSJobVO _job;

        /// <summary>
        /// The list that the grid and the job config are rebuilt from. Duplicates are allowed.
        /// </summary>
        private List<string> _cnpjs = new List<string>();

        /// <summary>
        /// Starts false and becomes true only when the user clicks the checkbox with the mouse.
        /// Setting Checked from code leaves it unchanged.
        /// </summary>
        public bool _setting { get; set; }

        public CnpjBlockedControlCTeOS()
        {
            InitializeComponent();

            CreateCnpjDataset();

            this._setting = false;
        }

        internal void SetJob(TorrelioEntryCTeOSJobVO job)
        {
            // _job is assigned before Checked is set, so the CheckedChanged handler can find the
            // job.
            this._job = job;

            // AddRange appends to whatever the list already holds.
            this._cnpjs.AddRange(this._job.XMLConfig.CnpjBlockList);

            this.chkBlockEmitCNPJ.Checked = this._job.XMLConfig.BlockByEmitCNPJ;

            RefreshAll();
        }

        internal void AddDoubleClickRowEvent(DoubleClickRowEventHandler handler)
        {
            this.cnpjBlockGrid.DoubleClickRow += handler;
        }

        internal List<string> GetAllCnpj()
        {
            // Returns the live list rather than a copy. Changes made through it skip RefreshAll
            // until the next refresh.
            return this._cnpjs;
        }

        internal bool FilterDocumentsByCNPJ()
        {
            return this.chkBlockEmitCNPJ.Checked;
        }

        internal void AddCnpj(string cnpj)
        {
            this._cnpjs.Add(cnpj);

            RefreshAll();
        }

        private void CreateCnpjDataset()
        {
            _cnpjDataSet = new DataSet();

            // Preenchendo as colunas
            DataTable t = _cnpjDataSet.Tables.Add("cnpjtable");
            DataColumn c = new DataColumn("cnpj");

            c.ColumnName = "cnpj";
            c.Caption = "CNPJ";
            c.DataType = System.Type.GetType("System.String");

            t.Columns.Add(c);
        }

        internal void RefreshAll()
        {
            DataTable t = _cnpjDataSet.Tables["cnpjtable"];

            t.Rows.Clear();


            foreach (string p in this._cnpjs)
            {
                t.Rows.Add(new object[]
                {
                    p
                });
            }

            cnpjBlockGrid.DataSource = _cnpjDataSet;
            cnpjBlockGrid.DataBind();

            LayoutGrid();

            cnpjBlockGrid.Selected.Rows.Clear();

            if (cnpjBlockGrid.Rows.Count > 0)
            {
                this.chkBlockEmitCNPJ.Enabled = true;
            }
            else
            {
                // With an empty list, blocking by emitter CNPJ is forced off. Unchecking also
                // raises CheckedChanged, which writes false to the job.
                this.chkBlockEmitCNPJ.Checked = false;
                this.chkBlockEmitCNPJ.Enabled = false;
            }

            // Before SetJob runs, only the grid and checkbox are refreshed.
            if (this._job != null)
            {
                this._job.XMLConfig.CnpjBlockList.Clear();
                this._job.XMLConfig.CnpjBlockList.AddRange(this._cnpjs);

                this._job.XMLConfig.BlockByEmitCNPJ = this.chkBlockEmitCNPJ.Checked;
            }
        }

        private void LayoutGrid()
        {
            foreach (UltraGridColumn column in this.cnpjBlockGrid.DisplayLayout.Bands[0].Columns)
            {
                column.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                column.Band.ColHeadersVisible = false;
                column.Band.HeaderVisible = false;
                column.Header.Band.ColHeadersVisible = false;
                column.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
                // Fits the single column to the grid. For example, a 522-pixel grid gives a
                // 517-pixel column.
                column.Width = cnpjBlockGrid.Width - 5;
                column.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            }
        }

        internal string SelectedCnpj()
        {
            // Only the first selected row is read. Returns null when no row is selected or the row
            // has no "cnpj" cell.
            System.Collections.ArrayList gridSelectedRows = Utility.RowsSelecteds(cnpjBlockGrid);

            if (gridSelectedRows.Count == 0)
            {
                return null;
            }

            UltraGridRow selectedRow = (UltraGridRow)gridSelectedRows[0];

            if (selectedRow.Cells.Exists("cnpj"))
            {
                return selectedRow.Cells["cnpj"].Value.ToString();
            }

            return null;
        }

        internal void UpdateCnpj(string newCnpj, string oldCnpj)
        {
            // Only the first match is replaced. For example, with ["A","B","A"] and old "A", the
            // result is ["N","B","A"]. If there is no match, the list is unchanged but still
            // refreshed.
            var index = this._cnpjs.IndexOf(oldCnpj);
            if (index > -1)
            {
                this._cnpjs[index] = newCnpj;
            }

            RefreshAll();
        }

        internal void RemoveCnpj(string cnpj)
        {
            // List.Remove drops only the first matching entry.
            this._cnpjs.Remove(cnpj);

            RefreshAll();
        }

        private void chkBlockEmitCNPJ_CheckedChanged(object sender, System.EventArgs e)
        {
            this._job.XMLConfig.BlockByEmitCNPJ = this.chkBlockEmitCNPJ.Checked;
        }

        private void ClickEventCheckBox(object sender, MouseEventArgs e)
        {
            this._setting = true;
        }
    }
}
