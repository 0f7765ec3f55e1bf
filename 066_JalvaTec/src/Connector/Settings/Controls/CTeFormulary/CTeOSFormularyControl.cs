/*
 * Shows the stored CT-e OS formularies in a grid whose rows are rebuilt from the formulary service
 * into the designer's `dtFormulary` table, with `id` and `name` columns. The row set is narrowed
 * by a case-insensitive name filter. Callers read the selection through `SelectedFormularyCTeOS`,
 * which reloads the record from the service by id. After a save or removal, callers adjust the
 * grid in place with `Select` or `Delete`. A double-click on a row opens the edit dialog only when
 * the control is hosted in a `MainForm`.
 */
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeOSFormularyControl : UserControl
    {
        private IFormularyService _service;
        /// <summary>
        /// Resolved when the instance is created, before the constructor body runs, so the
        /// connector's service factory must already be available.
        /// </summary>
        private ITorrelioJobService _jobService = (ITorrelioJobService)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory).GetService(ServiceConst.TorrelioJob);

        public CTeOSFormularyControl()
        {
            this.InitializeComponent();
            // Assigned before `RefreshAll`, which reads from this service.
            this._service = (IFormularyService)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory).GetService(ServiceConst.Formulary);

            // refresh data
            this.RefreshAll();

            cteFormularyGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        internal void RefreshAll()
        {
            // Clearing first makes every refresh a full rebuild, so calling it repeatedly never
            // duplicates rows.
            this.dtFormulary.Rows.Clear();

            List<FormularyCTeOS> formulararisCTeOS = this._service.GetCTeOSFormularys();
            foreach (var ctes in formulararisCTeOS)
            {
                // An empty filter keeps every formulary; otherwise the name must contain the
                // filter text ignoring case, so "sp" keeps "Filial SP".
                if (String.IsNullOrEmpty(this.txtFilterRegisters.Text) || ctes.Config.SettingsName.ToLower().Contains(this.txtFilterRegisters.Text.ToLower()))
                {
                    this.dtFormulary.Rows.Add(
                        new Object[] { 
                        ctes.Id,
                        ctes.Config.SettingsName
                        });
                }
            }

            // Reapplied after each rebuild, not just once at construction.
            Settings.Util.Utility.SetGlobalGridProperties(cteFormularyGrid);
        }

        internal FormularyCTeOS SelectedFormularyCTeOS()
        {
            // Only the first selected row is used, even if several are selected.
            ArrayList rows = Settings.Util.Utility.RowsSelecteds(cteFormularyGrid);
            if (rows.Count == 0)
                return null;

            UltraGridRow row = (UltraGridRow)rows[0];
            if (row.Cells == null)
                return null;

            // The `id` column is typed as `short`, so the cell is converted to that type and the
            // full formulary is fetched again from the service, not built from the grid row.
            short id = Convert.ToInt16(row.Cells["id"].Value);
            return this._service.FindCTeOSFormularyByCode(id);
        }

        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            this.cteFormularyGrid.AfterSelectChange += handler;
        }

        internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            this.cteFormularyGrid.MouseDoubleClick += handler;
        }

        /// <summary>
        /// Writes the formulary's name into the first selected row's `name` cell; a row must be
        /// selected or the index lookup throws.
        /// </summary>
        internal void Select(FormularyCTeOS cte)
        {
            // `EndUpdate` sits in `finally` so the grid resumes painting even if the assignment
            // fails.
            this.cteFormularyGrid.BeginUpdate();
            try
            {
                this.cteFormularyGrid.Selected.Rows[0].Cells["name"].Value = cte.Config.SettingsName;
            }
            finally
            {
                this.cteFormularyGrid.EndUpdate();
            }
        }

        internal void Delete()
        {
            this.cteFormularyGrid.BeginUpdate();
            try
            {
                UltraGridRow row = this.cteFormularyGrid.Selected.Rows[0];
                // The neighbour is taken before the deletion: the next row, or the previous one
                // when deleting the last row. Deleting the only row leaves nothing selected.
                UltraGridRow nextRow = row.GetSibling(SiblingRow.Next) ?? row.GetSibling(SiblingRow.Previous);

                // Passing false skips the grid's own prompt; the caller is expected to have asked
                // for confirmation already.
                row.Delete(false);

                if (nextRow != null)
                {
                    this.cteFormularyGrid.ActiveRow = nextRow;
                    this.cteFormularyGrid.ActiveRow.Selected = true;
                }
            }
            finally
            {
                this.cteFormularyGrid.EndUpdate();
            }
        }

        private void cteFormularyGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ParentForm is MainForm)
            {
                FormularyCTeOS cteos = this.SelectedFormularyCTeOS();
                if (cteos != null)
                {
                    CTeOSFormularyDialog dialog = new CTeOSFormularyDialog();
                    dialog.Formulary = cteos;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // The record is saved first, the row name is patched, and then a full
                        // refresh reapplies the current filter.
                        _service.SetCTeOSFormulary(dialog.Formulary);
                        this.Select(cteos);
                        this.RefreshAll();
                        // With remote printing on, each job linked to this formulary id has its
                        // formulary documents updated.
                        if (GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint)
                            _jobService.FindTorrelioJobByCTeFormularyId(dialog.Formulary.Id).ForEach((x) => { _jobService.UpdateFormulariesDocs(x); });
                    }
                }
            }
        }

        /// <summary>
        /// Each change to the filter text rebuilds the whole list from the service.
        /// </summary>
        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            this.RefreshAll();
        }
    }
}
