/*
 * Lists MDF-e formularies from the formulary service in a filterable, read-only grid and lets a
 * host pick, edit or remove rows. RefreshAll rebuilds the dtFormulary table that the grid is bound
 * to, so each refresh replaces every row; typing in the filter box and saving an edited formulary
 * both trigger it. Hosts read the current choice through SelectedFormularyMDFe and attach their
 * own handlers to grid events through the Add...Event methods. Double-click editing only runs when
 * the control sits on MainForm.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Controls.MDFeFormulary;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using System;
using System.Collections;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.MDFeFormulary
{
    public partial class MDFeFormularyControl : UserControl
    {
        private IFormularyService _service;
        /// <summary>
        /// Resolved in the field initializer, so it exists before the constructor body runs; it is
        /// only used for the remote print update after an edit.
        /// </summary>
        private ITorrelioJobService _jobService = ((ITorrelioJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob));

        public MDFeFormularyControl()
        {
            this.InitializeComponent();
            _service = (IFormularyService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Formulary);
            // RefreshAll needs both the designer-created table and _service, so it must come after
            // both are set.
            this.RefreshAll();
            this.mdfeFormularyGrid.DisplayLayout.MaxRowScrollRegions = 1;
        }

        internal void RefreshAll()
        {
            dtFormulary.Rows.Clear();

            foreach (FormularyMDFe item in _service.GetMDFeFormularys())
            {
                // Case-insensitive substring match, and an empty filter keeps every item; for
                // example, the filter "mdf" keeps a name "Padrão MDF" because both sides are
                // lowercased.
                if (string.IsNullOrEmpty(txtFilterRegisters.Text) || item.SettingsName.ToLower().Contains(txtFilterRegisters.Text.ToLower()))
                    dtFormulary.Rows.Add(item.Id, item.SettingsName);
            }

            Utility.SetGlobalGridProperties(mdfeFormularyGrid);
        }

        internal FormularyMDFe SelectedFormularyMDFe()
        {
            ArrayList l_rows = Utility.RowsSelecteds(mdfeFormularyGrid);
            if (l_rows.Count == 0)
            {
                return null;
            }
            // Only the first selected row is used. Its id cell is converted to short and looked up
            // again in the service, so the object returned comes from the service, not from the
            // grid.
            UltraGridRow l_Ultragridrow = (UltraGridRow)l_rows[0];
            if (l_Ultragridrow.Cells == null)
            {
                return null;
            }
            int id = Convert.ToInt16(l_Ultragridrow.Cells["id"].Value);
            return _service.FindMDFeFormularyByCode(id);
        }
        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            this.mdfeFormularyGrid.AfterSelectChange += handler;
        }

        internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            this.mdfeFormularyGrid.MouseDoubleClick += handler;
        }
        internal void Select(FormularyMDFe mdfe)
        {
            this.mdfeFormularyGrid.BeginUpdate();
            try
            {
                // Assumes at least one row is selected. Only the displayed name changes, not the
                // id or the stored formulary.
                this.mdfeFormularyGrid.Selected.Rows[0].Cells["name"].Value = mdfe.SettingsName;
            }
            finally
            {
                this.mdfeFormularyGrid.EndUpdate();
            }
        }

        internal void Delete()
        {
            this.mdfeFormularyGrid.BeginUpdate();
            try
            {
                UltraGridRow row = this.mdfeFormularyGrid.Selected.Rows[0];
                // The neighbour is chosen before deleting, with the next row preferred, so the
                // selection moves on instead of being lost; if only one row exists, nothing is
                // selected afterwards. Only the grid row is removed here.
                UltraGridRow newRow = row.GetSibling(SiblingRow.Next) ?? row.GetSibling(SiblingRow.Previous);
                row.Delete(false);
                if (newRow != null)
                {
                    this.mdfeFormularyGrid.ActiveRow = newRow;
                    this.mdfeFormularyGrid.ActiveRow.Selected = true;
                }
            }
            finally
            {
                this.mdfeFormularyGrid.EndUpdate();
            }
        }

        private void mdfeFormularyGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Any other parent form, such as SelectMDFeFormularyDialog, gets no editor here and
            // handles double-click through its own handler.
            if (this.ParentForm is MainForm)
            {
                FormularyMDFe mdfe = this.SelectedFormularyMDFe();
                if (mdfe == null)
                {
                    return;
                }
                MDFeFormularyDialog dialog = new MDFeFormularyDialog();
                dialog.Formulary = mdfe;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The formulary is saved first. The selected row's name is then updated, and
                    // the list is rebuilt so the grid matches the stored data.
                    _service.SetMDFeFormulary(dialog.Formulary);
                    Select(mdfe);
                    RefreshAll();

                    if (GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint)
                    {
                        // When remote printing is on, each job found for the edited formulary's id
                        // has its formulary documents updated.
                        _jobService.FindTorrelioJobByMdfeFormularyId(dialog.Formulary.Id).ForEach(x =>
                        {
                            _jobService.UpdateFormulariesDocs(x);
                        });
                    }
                }
            }
        }

        private void txtFilterRegisters_ValueChanged(object sender, EventArgs e)
        {
            RefreshAll();
        }
    }
}
