/*
 * Shows job executors in a two-level grid: each executor row read from the service gets child rows
 * for its jobs. RefreshAll rebuilds the whole DataSet in three cases: on construction, on every
 * change of the filter text, and after a successful edit in the dialog. Each rebuild also refills
 * UsedJobIds with the ids of every job seen. SelectedThread and Select act on the first selected
 * grid row, climbing from a job row to its executor row. A double-click opens the edit dialog,
 * saves the result and reloads the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.EntryExecutor;
using JalvaTec.eForms.VO.EntryExecutor;
using JalvaTec.Services.Business;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job
{
	/// <summary>
	/// Controle do tipo grid para visualizar as threads do sistema.
	/// </summary>
	public partial class EntryExecutorControl : UserControl
	{
		#region Prop e Fields
		/// <summary>
		/// Fetched from the connector factory on the first RefreshAll; SelectedThread and the
		/// double-click handler rely on the constructor having already done that.
		/// </summary>
		private IEntryExecutorService _service;

	    /// <summary>
	    /// Lista de Ids de Thread que estão sendo usados.
	    /// </summary>
	    private List<int> _usedThreadIds;

	    /// <summary>
	    /// Filled with the jobs of every executor that is not excluded, including executors hidden
	    /// by the text filter, so the dialog sees all jobs already assigned.
	    /// </summary>
	    private List<int> _usedJobIds = new List<int>();

        /// <summary>
        /// Ids dos jobs já utilizados. 
        /// </summary>
	    public List<int> UsedJobIds { get { return _usedJobIds; } }
        #endregion

        #region Constructor
        public EntryExecutorControl() : this(null)
        {
		}

        /// <summary>
        /// usedThreadIds may be null, as with the parameterless constructor; executors whose ids
        /// are in it are left out of the grid. RefreshAll must run after InitializeComponent
        /// because it reads txtFilterRegisters and binds threadGrid.
        /// </summary>
        public EntryExecutorControl(List<int> usedThreadIds)
        {
            _usedThreadIds = usedThreadIds;
			InitializeComponent();

			RefreshAll();
			this.threadGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }
	    #endregion

		#region Public and Internal Methods
		/// <summary>
		/// Define as colunas a serem exibidas e suas propriedades.
		/// </summary>
		private void LayoutGrid() {
			// Band 0 holds the executor rows. Only the id, name, priority and job-count columns
			// stay visible; any other column is hidden and removed from the column chooser.
			foreach(UltraGridColumn col in this.threadGrid.DisplayLayout.Bands[0].Columns) {
				col.CellClickAction = CellClickAction.RowSelect;
				col.CellActivation = Activation.NoEdit;

			    string caption = col.Key.ToLower();
				switch(caption) {
					case "id":
						caption = "Id"; break;
					case "name":
						caption = "Nome";
						col.Width = 210;
					    break;
                    case "priority" :
                        caption = "Prioridade";
					    break;
					case "total de jobs":
						caption = "Total de jobs"; break;
					default:
						if (caption == "total de jobs") break;
						col.Hidden = true;
						col.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
						break;
				}

				col.Header.Caption = caption;
				col.CellClickAction = CellClickAction.RowSelect;
				col.CellActivation = Activation.NoEdit;
			}
			// Band 1 holds the job rows; its id column only links each job to its executor, so it
			// is hidden.
			foreach(UltraGridColumn col in this.threadGrid.DisplayLayout.Bands[1].Columns) {
				string caption = col.Key.ToLower();
				switch (caption) {
					case "id":
						col.Hidden = true;
						caption = "Id";
						break;
					case "jobid" :
						caption = "Id do Job";
						break;
					case "name":
						caption = "Nome do Job";
					col.Width = 210;
						break;
					case "type" :
						caption = "Tipo";
						break;
				}
				col.Header.Caption = caption;
				col.CellClickAction = CellClickAction.RowSelect;
				col.CellActivation = Activation.NoEdit;
			}
		}
		#endregion

		#region Display management
		/// <summary>
		/// Recarrega a grid com informações do banco de dados.
		/// <para>Esse método põe as Threads em um lugar no DataSet que é usado como fonte.</para>
		/// </summary>
		internal void RefreshAll() {
		    // Cleared first so that ids from the previous load do not pile up across refreshes.
		    _usedJobIds.Clear();

            if (_service == null) _service = (IEntryExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EntryExecutor);

		    var list = _service.FindAllEntryExecutors();
            // Added to the service's table before Clone, so the cloned schema carries the column
            // too and the ItemArray copy below lines up.
            list.Tables[0].Columns.Add("Total de jobs", typeof(int));

			// Clone copies the schema without any rows; only executors that pass the filter are
			// copied in below.
			var set = list.Clone();

			var dt = set.Tables.Add("jobs");
			dt.Columns.Add("id", set.Tables[0].Columns["id"].DataType);
			dt.Columns.Add("jobid", typeof(long));
			dt.Columns.Add("name", typeof(string));
			dt.Columns.Add("type", typeof(string));

            // With constraints off, job rows need no unique key on the parent table.
            DataRelation rel = new DataRelation("threadjobrelation", set.Tables[0].Columns["id"], dt.Columns["id"], false);
            set.Relations.Add(rel);
		
            // Builds the list for an IN filter, e.g. ids 3 and 7 give "3,7,", then "3,7" once the
            // trailing comma is removed. Select returns an array, so removing rows inside the loop
            // is allowed.
            if (_usedThreadIds != null && _usedThreadIds.Count > 0) {
                string ids = "";
                foreach (var i in _usedThreadIds)
                    ids += i + ",";
                ids = ids.Remove(ids.Length - 1);
                foreach (var dataRow in list.Tables[0].Select("ID in (" + ids + ")")) {
                    list.Tables[0].Rows.Remove(dataRow);
                }
            }

            foreach (DataRow thr in list.Tables[0].Rows) {
				var thrid = Convert.ToInt32(thr["id"]);
                var ableToAdd = true;

                //Filter
                if (!string.IsNullOrEmpty(txtFilterRegisters.Text) && !thr["name"].ToString().ToLower().Contains(txtFilterRegisters.Text.ToLower()))
                    ableToAdd = false;

				// Jobs are loaded even for executors the filter hides, so that UsedJobIds stays
				// complete.
				var jobs = _service.FindTORRELIOJobsFromExecutor(thrid);

			    if (ableToAdd) {
			        var row = set.Tables[0].NewRow();
			        // Works because both tables share the same column order, the job-count column
			        // included.
			        row.ItemArray = thr.ItemArray;
                    row["Total de jobs"] = jobs.Tables[0].Rows.Count;
			        set.Tables[0].Rows.Add(row);
			    }

				foreach (DataRow job in jobs.Tables[0].Rows) {
					// Converted to int here, while the child column is typed long; the DataTable
					// widens the value when the row is added.
					var jobid = Convert.ToInt32(job["id"]);
                    if (ableToAdd) {
                        var name = Convert.ToString(job["jobname"]);
                        var type = "Entry";
                        dt.Rows.Add(new object[] { thrid, jobid, name, type});
                    }
				    this._usedJobIds.Add(jobid);
				}
			}

			// Bands exist only after binding, so the grid-wide settings and LayoutGrid must come
			// after DataBind.
			this.threadGrid.DataSource = set;
			this.threadGrid.DataBind();

			Utility.SetGlobalGridProperties(threadGrid);
			LayoutGrid();
		}
		#endregion

	    #region Método para os botões
	    /// <summary>
	    /// Returns null when nothing is selected; otherwise re-reads the executor from the service
	    /// by id, so the object returned holds stored values, not the grid's.
	    /// </summary>
	    internal EntryExecutorVO SelectedThread() {
	        if (this.threadGrid.Selected.Rows.Count == 0)
	            return null;

	        var row = this.threadGrid.Selected.Rows[0];
	        if (row.ParentRow != null) row = row.ParentRow;
	        int id = Convert.ToInt32(row.Cells["id"].Value);

			return this._service.FindExecutorById(id);
	    }

	    internal void AddSelectionEvent(AfterSelectChangeEventHandler handler) {
	        this.threadGrid.AfterSelectChange += handler;
	    }

        internal void AddMouseDoubleClickEvent(System.Windows.Forms.MouseEventHandler handler) {
            this.threadGrid.MouseDoubleClick += handler;
        }
		#endregion

		#region Manipulação de dados
		/// <summary>
		/// Copies the edited name and priority into the selected executor row. With no row
		/// selected, Rows[0] throws; the finally block still ends the update.
		/// </summary>
		internal void Select(EntryExecutorVO thr) {
			this.threadGrid.BeginUpdate();
			try {
				var row = this.threadGrid.Selected.Rows[0];
				if (row.ParentRow != null) row = row.ParentRow;
				row.Cells["NAME"].Value = thr.name;
				row.Cells["PRIORITY"].Value = thr.jobPriority;
			}
			finally {
				this.threadGrid.EndUpdate();
			}
		}

		/// <summary>
		/// Remove a linha selecionada da grid e seleciona uma linha vizinha.
		/// </summary>
		internal void Delete() {
			// Picks the previous sibling first, then the next one, so the selection stays nearby
			// after the row is gone. Delete(false) removes the row without a confirmation prompt.
			this.threadGrid.BeginUpdate();
			try {
				var row = this.threadGrid.Selected.Rows[0];
				var nextActiveRow =
					row.GetSibling(SiblingRow.Previous) ?? row.GetSibling(SiblingRow.Next);

				row.Delete(false);

				if (nextActiveRow != null)
				{
					this.threadGrid.ActiveRow = nextActiveRow;
					this.threadGrid.ActiveRow.Selected = true;
				}
			}
			finally {
				this.threadGrid.EndUpdate();
			}
		}
		#endregion

		/// <summary>
		/// Acts only when the control is hosted in MainForm. The dialog receives a copy of the used
		/// job ids, so edits made in it cannot change this control's list.
		/// </summary>
		private void threadGrid_MouseDoubleClick(object sender, MouseEventArgs e) {
            if (this.ParentForm is MainForm)
                {
                var thr = SelectedThread();
                if (thr != null)
                {
                    var dialog = new EntryExecutorDialog();
                    thr.TorrelioJobs = this._service.GetTorrelioEntryJobList(thr.id);

                    dialog.EntryExecutor = thr;
                    dialog.UsedJobIds = new List<int>(this._usedJobIds);
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        this._service.UpdateEntryExecutor(dialog.EntryExecutor);
                        Select(thr);

                        // Reloads from the service, so job counts and child rows reflect the saved
                        // executor.
                        RefreshAll();
                    }
                }
            }
		}

        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            // Each change of the filter text re-queries the service for every executor and its
            // jobs.
            this.RefreshAll();
        }
    }
}
