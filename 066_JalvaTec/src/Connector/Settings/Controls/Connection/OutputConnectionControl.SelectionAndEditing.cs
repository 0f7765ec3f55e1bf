/*
 * Part of a WinForms user control that lists output connections in ten grids, one per connection
 * kind, each inside a group of the expOutput explorer bar. Each Selected* method turns the first
 * selected grid row into a connection object by reading its "id" cell. NFe and MDFe are loaded
 * through _service, and the other kinds come from OutputConnectionManager.Instance.
 * Double-clicking a grid while the control sits on MainForm runs the matching Edit* method. That
 * method opens a modal dialog on the selected connection, saves and refreshes when the dialog
 * returns its accept result, and otherwise calls CloseEditingOutputConnection. Changing the active
 * group clears the selection in every grid, so the Selected* methods only see rows picked in the
 * group now shown.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
namespace JalvaTec.Connector.Settings.Controls.Connection
{
    public partial class OutputConnectionControl : UserControl
    {
        #region :: Methods ::
        /// <summary>
        /// Returns null when the NFe grid has no selected row or when the first selected row has no
        /// cells. Otherwise it reads the row's "id" cell as an int and loads the connection through
        /// _service.FindNfeByCode, not through the OutputConnectionManager lookup that most other
        /// selectors use.
        /// </summary>
        internal NfeConnectionVO SelectedNfeConnection()
        {
            ArrayList rows = Utility.RowsSelecteds(nfeGrid);
            if (rows.Count == 0)
                return null;
            // Only index 0 is used, so when several rows are selected the others are ignored;
            // which row counts as first is decided by Utility.RowsSelecteds.
            UltraGridRow selecteds = (UltraGridRow)rows[0];
            if (selecteds.Cells == null)
                return null;
            // Convert.ToInt32 throws InvalidCastException for a DBNull cell and FormatException
            // for text that is not an integer, so the "id" column must hold a numeric value.
            int codigo = Convert.ToInt32(selecteds.Cells["id"].Value);
            return _service.FindNfeByCode(codigo);
        }
        /// <summary>
        /// Uses the same guards as the NFe selector, but reads the id as a long and resolves it
        /// through OutputConnectionManager. The 'as' cast returns null when that id belongs to a
        /// connection that is not a FileOutputConnectionVO.
        /// </summary>
        internal FileOutputConnectionVO SelectedFileConnection()
        {
            ArrayList rows = Utility.RowsSelecteds(fileGrid);
            if (rows.Count == 0)
                return null;
            UltraGridRow selecteds = (UltraGridRow)rows[0];
            if (selecteds.Cells == null)
                return null;
            long codigo = Convert.ToInt64(selecteds.Cells["id"].Value);
            return OutputConnectionManager.Instance.GetOutputConnection(codigo) as FileOutputConnectionVO;
        }
        /// <summary>
        /// Follows the file pattern against databaseGrid; a non-database connection under the same
        /// id also yields null.
        /// </summary>
        internal DataBaseOutputConnectionVO SelectedDatabaseConnection()
        {
            ArrayList rows = Utility.RowsSelecteds(databaseGrid);
            if (rows.Count == 0)
                return null;
            UltraGridRow selecteds = (UltraGridRow)rows[0];
            if (selecteds.Cells == null)
                return null;
            long codigo = Convert.ToInt64(selecteds.Cells["id"].Value);
            return OutputConnectionManager.Instance.GetOutputConnection(codigo) as DataBaseOutputConnectionVO;
        }
        /// <summary>
        /// Follows the file pattern against cteGrid, with a long id and the manager lookup, even
        /// though the NFe selector it otherwise mirrors goes through _service.
        /// </summary>
        internal CteConnectionVO SelectedCteConnection()
        {
            ArrayList rows = Utility.RowsSelecteds(cteGrid);
            if (rows.Count == 0)
                return null;
            UltraGridRow selecteds = (UltraGridRow)rows[0];
            if (selecteds.Cells == null)
                return null;
            long codigo = Convert.ToInt64(selecteds.Cells["id"].Value);
            return OutputConnectionManager.Instance.GetOutputConnection(codigo) as CteConnectionVO;
        }
        /// <summary>
        /// Mirrors the NFe selector: the id is read as an int and resolved through
        /// _service.FindMDFeByCode rather than the manager.
        /// </summary>
        internal JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO SelectedMdfeConnection()
        {
            ArrayList rows = Utility.RowsSelecteds(mdfeGrid);
            if (rows.Count == 0)
                return null;
            UltraGridRow selecteds = (UltraGridRow)rows[0];
            if (selecteds.Cells == null)
                return null;
            int codigo = Convert.ToInt32(selecteds.Cells["id"].Value);
            return _service.FindMDFeByCode(codigo);
        }
        /// <summary>
        /// Follows the file pattern against dpsGrid; the FPS, forms and cold selectors below repeat
        /// the same steps on their own grids.
        /// </summary>
        internal DPSConnectionVO SelectedDPSConnection()
        {
            ArrayList rows = Utility.RowsSelecteds(dpsGrid);
            if (rows.Count == 0)
                return null;
            UltraGridRow selecteds = (UltraGridRow)rows[0];
            if (selecteds.Cells == null)
                return null;
            long codigo = Convert.ToInt64(selecteds.Cells["id"].Value);
            return OutputConnectionManager.Instance.GetOutputConnection(codigo) as DPSConnectionVO;
        }
        internal FPSConnectionVO SelectedFPSConnection()
        {
            ArrayList rows = Utility.RowsSelecteds(fpsGrid);
            if (rows.Count == 0)
                return null;
            UltraGridRow selecteds = (UltraGridRow)rows[0];
            if (selecteds.Cells == null)
                return null;
            long codigo = Convert.ToInt64(selecteds.Cells["id"].Value);
            return OutputConnectionManager.Instance.GetOutputConnection(codigo) as FPSConnectionVO;
        }
        internal FormConnectionVO SelectedFormsConnection()
        {
            ArrayList rows = Utility.RowsSelecteds(formsGrid);
            if (rows.Count == 0)
                return null;
            UltraGridRow selecteds = (UltraGridRow)rows[0];
            if (selecteds.Cells == null)
                return null;
            long codigo = Convert.ToInt64(selecteds.Cells["id"].Value);
            return OutputConnectionManager.Instance.GetOutputConnection(codigo) as FormConnectionVO;
        }
        internal ColdConnectionVO SelectedColdConnection()
        {
            ArrayList rows = Utility.RowsSelecteds(coldGrid);
            if (rows.Count == 0)
                return null;
            UltraGridRow selecteds = (UltraGridRow)rows[0];
            if (selecteds.Cells == null)
                return null;
            long codigo = Convert.ToInt64(selecteds.Cells["id"].Value);
            return OutputConnectionManager.Instance.GetOutputConnection(codigo) as ColdConnectionVO;
        }
        /// <summary>
        /// Unlike the other selectors, this one walks every selected row, resolves each non-group
        /// row through the manager, and returns the first result. Example: a selection of [group
        /// row, row id 7, row id 9] builds a list of the connections for 7 and 9 and returns the
        /// one for 7. A list element can itself be null when the 'as' cast fails, so the result may
        /// be null even when rows were selected.
        /// </summary>
        internal WayConnectionVO SelectedWayConnection()
        {
            ArrayList rows = Utility.RowsSelecteds(wayGrid);
            List<WayConnectionVO> ret = new List<WayConnectionVO>();
            foreach (object item in rows)
            {
                // Group-by header rows are skipped instead of being read for an "id" cell; this
                // selector has no separate check for rows whose Cells is null.
                if (!(item is UltraGridGroupByRow))
                {
                    long codigo = Convert.ToInt64(((UltraGridRow)item).Cells["id"].Value);
                    ret.Add(OutputConnectionManager.Instance.GetOutputConnection(codigo) as WayConnectionVO);
                }
            }
            if (ret.Count == 0)
                return null;
            return ret[0];
        }
        /// <summary>
        /// Deletes the NFe connection's rows from the "webservices" table first and then from the
        /// "forms" table of nfeDataset. The EndInit calls sit in finally, so both tables leave the
        /// BeginInit state even if a delete throws.
        /// </summary>
        internal void RemoveNfeConnection(NfeConnectionVO nfe)
        {
            DataTable output = this.nfeDataset.Tables["forms"];
            DataTable webservice = this.nfeDataset.Tables["webservices"];
            output.BeginInit();
            webservice.BeginInit();
            try
            {
                DeleteTableRow(nfe, webservice);
                DeleteTableRow(nfe, output);
            }
            finally
            {
                output.EndInit();
                webservice.EndInit();
            }
            // AcceptChanges commits the deletions, so the rows are dropped rather than kept in the
            // Deleted state. It runs only when both deletes succeed; after an exception the
            // pending changes stay uncommitted.
            output.AcceptChanges();
            webservice.AcceptChanges();
        }
        /// <summary>
        /// CTe counterpart of RemoveNfeConnection on cteDataset, using the same two table names and
        /// the same delete order.
        /// </summary>
        internal void RemoveCteConnection(CteConnectionVO cte)
        {
            DataTable output = this.cteDataset.Tables["forms"];
            DataTable webservice = this.cteDataset.Tables["webservices"];
            output.BeginInit();
            webservice.BeginInit();
            try
            {
                DeleteTableRow(cte, webservice);
                DeleteTableRow(cte, output);
            }
            finally
            {
                output.EndInit();
                webservice.EndInit();
            }
            output.AcceptChanges();
            webservice.AcceptChanges();
        }
        /// <summary>
        /// The selected group's Tag must render as an integer string, or int.Parse throws
        /// FormatException. The cast to OutputConnectionEnum does not check the range, so a Tag of
        /// 99 yields an enum value with no name.
        /// </summary>
        internal OutputConnectionEnum ConnectionSelected()
        {
            return (OutputConnectionEnum)(int.Parse((expOutput.SelectedGroup.Tag).ToString()));
        }
        /// <summary>
        /// Attaches one handler to all ten grids so a caller can react to a selection in any group.
        /// Calling this twice with the same handler subscribes it twice, and it then runs twice for
        /// each change.
        /// </summary>
        internal void AddSelectionEvent(AfterSelectChangeEventHandler handler)
        {
            nfeGrid.AfterSelectChange += handler;
            formsGrid.AfterSelectChange += handler;
            coldGrid.AfterSelectChange += handler;
            dpsGrid.AfterSelectChange += handler;
            fpsGrid.AfterSelectChange += handler;
            cteGrid.AfterSelectChange += handler;
            mdfeGrid.AfterSelectChange += handler;
            wayGrid.AfterSelectChange += handler;
            fileGrid.AfterSelectChange += handler;
            databaseGrid.AfterSelectChange += handler;
        }

        /// <summary>
        /// These subscriptions run in addition to the private *_MouseDoubleClick handlers below and
        /// are not limited by their MainForm check.
        /// </summary>
        internal void AddMouseDoubleClickEvent(MouseEventHandler handler)
        {
            nfeGrid.MouseDoubleClick += handler;
            formsGrid.MouseDoubleClick += handler;
            coldGrid.MouseDoubleClick += handler;
            dpsGrid.MouseDoubleClick += handler;
            fpsGrid.MouseDoubleClick += handler;
            cteGrid.MouseDoubleClick += handler;
            mdfeGrid.MouseDoubleClick += handler;
            wayGrid.MouseDoubleClick += handler;
            fileGrid.MouseDoubleClick += handler;
            databaseGrid.MouseDoubleClick += handler;
        }
        /// <summary>
        /// If the dialog returns OK, the edited connection is saved through _service, the file grid
        /// is refreshed, and the manager receives the edited object through
        /// RefreshOutputConnection. Any other result, such as closing the dialog, goes to
        /// CloseEditingOutputConnection with the connection's id.
        /// </summary>
        private void EditFileConnection()
        {
            FileOutputConnectionVO toedit = SelectedFileConnection();
            if (toedit != null)
            {
                FileOutputDialog dlgEditor = new FileOutputDialog();
                dlgEditor.OutputConnection = toedit;
                if (dlgEditor.ShowDialog(this) == DialogResult.OK)
                {
                    this._service.UpdateFileOutputConnection(dlgEditor.OutputConnection);
                    RefreshFileConnection(false);
                    // This is the only editor that passes the single edited connection to the
                    // manager; the others call ClearConnections instead.
                    OutputConnectionManager.Instance.RefreshOutputConnection(dlgEditor.OutputConnection);
                }
                else OutputConnectionManager.Instance.CloseEditingOutputConnection(dlgEditor.OutputConnection.id);
            }
        }

        /// <summary>
        /// On OK the connection is saved through _service.UpdateDatabaseOutputConnection, then the
        /// steps run in this order: Select on the original object,
        /// RefreshDatabaseConnection(false), and ClearConnections on the manager.
        /// </summary>
        private void EditDatabaseConnection()
        {
            DataBaseOutputConnectionVO toedit = SelectedDatabaseConnection();
            if (toedit != null)
            {
                DatabaseOutputDialog dlgEditor = new DatabaseOutputDialog();
                dlgEditor.OutputConnection = toedit;
                if (dlgEditor.ShowDialog(this) == DialogResult.OK)
                {
                    this._service.UpdateDatabaseOutputConnection(dlgEditor.OutputConnection);
                    Select(toedit);
                    RefreshDatabaseConnection(false);
                    OutputConnectionManager.Instance.ClearConnections();
                }
                else OutputConnectionManager.Instance.CloseEditingOutputConnection(dlgEditor.OutputConnection.id);
            }
        }
        /// <summary>
        /// This editor branches on DialogResult.Cancel rather than OK. A Cancel result calls Select
        /// on the dialog's Cold object and on the original, refreshes the cold grid with true, and
        /// clears the manager's connections. Every other result calls CloseEditingOutputConnection.
        /// No _service update call is made here.
        /// </summary>
        private void EditColdConnection()
        {
            ColdConnectionVO toedit = SelectedColdConnection();
            if (toedit != null)
            {
                ColdDialog dlgEditor = new ColdDialog();
                dlgEditor.Cold = toedit;
                if (dlgEditor.ShowDialog(this) == DialogResult.Cancel)
                {
                    Select(dlgEditor.Cold);
                    Select(toedit);
                    RefreshColdConnection(true);
                    OutputConnectionManager.Instance.ClearConnections();
                }
                else OutputConnectionManager.Instance.CloseEditingOutputConnection(dlgEditor.Cold.id);
            }
        }
        /// <summary>
        /// Follows the database editor's sequence using FormsDialog.FormConn,
        /// _service.UpdateFormsConnection and RefreshFormsConnection(false).
        /// </summary>
        private void EditFormsConnection()
        {
            FormConnectionVO toedit = SelectedFormsConnection();
            if (toedit != null)
            {
                FormsDialog dlgEditor = new FormsDialog();
                dlgEditor.FormConn = toedit;
                if (dlgEditor.ShowDialog(this) == DialogResult.OK)
                {
                    this._service.UpdateFormsConnection(dlgEditor.FormConn);
                    Select(toedit);
                    RefreshFormsConnection(false);
                    OutputConnectionManager.Instance.ClearConnections();
                }
                else OutputConnectionManager.Instance.CloseEditingOutputConnection(dlgEditor.FormConn.id);
            }
        }
        /// <summary>
        /// Same sequence for DPS connections, using DpsDialog.DpsConn, UpdateDPSConnection and
        /// RefreshDPSConnection(false).
        /// </summary>
        private void EditDPSConnection()
        {
            DPSConnectionVO toedit = SelectedDPSConnection();
            if (toedit != null)
            {
                DpsDialog dlgEditor = new DpsDialog();
                dlgEditor.DpsConn = toedit;
                if (dlgEditor.ShowDialog(this) == DialogResult.OK)
                {
                    this._service.UpdateDPSConnection(dlgEditor.DpsConn);
                    Select(toedit);
                    RefreshDPSConnection(false);
                    OutputConnectionManager.Instance.ClearConnections();
                }
                else OutputConnectionManager.Instance.CloseEditingOutputConnection(dlgEditor.DpsConn.id);
            }
        }
        /// <summary>
        /// Same sequence for FPS connections, using FpsDialog.FpsConn, UpdateFPSConnection and
        /// RefreshFPSConnection(false).
        /// </summary>
        private void EditFPSConnection()
        {
            FPSConnectionVO toedit = SelectedFPSConnection();
            if (toedit != null)
            {
                FpsDialog dlgEditor = new FpsDialog();
                dlgEditor.FpsConn = toedit;
                if(dlgEditor.ShowDialog(this) == DialogResult.OK)
                {
                    this._service.UpdateFPSConnection(dlgEditor.FpsConn);
                    Select(toedit);
                    RefreshFPSConnection(false);
                    OutputConnectionManager.Instance.ClearConnections();
                }
                else OutputConnectionManager.Instance.CloseEditingOutputConnection(dlgEditor.FpsConn.id);
            }
        }
        /// <summary>
        /// On OK the NFe connection is saved, the grid is refreshed with the edited object and
        /// true, and the connection status may be reapplied before the manager's connections are
        /// cleared.
        /// </summary>
        private void EditNfeConnection()
        {
            NfeConnectionVO toedit = SelectedNfeConnection();
            if (toedit != null)
            {
                NfeDialog dlgEditor = new NfeDialog();
                dlgEditor.Nfe = toedit;
                if (dlgEditor.ShowDialog(this) == DialogResult.OK)
                {
                    this._service.UpdateNfeConnection(dlgEditor.Nfe);
                    Select(toedit);
                    RefreshNfeConnection(dlgEditor.Nfe, true);
                    NfeConnectionVO connection = dlgEditor.Nfe;
                    // SetCurrentConnectionStatus runs when the offline flag is off, or when it is
                    // on but the current time falls outside the configured window. Example: with
                    // the flag on and a 10:00–12:00 window, an edit at 11:00 skips the call and an
                    // edit at 13:00 makes it.
                    if (!connection.ChangeStatusToOffline || 
                        !DateTime.Now.Between(connection.ChangeStatusToOfflineStart, connection.ChangeStatusToOfflineEnd))
                    {
                        Utility.SetCurrentConnectionStatus(connection);
                    }
                    OutputConnectionManager.Instance.ClearConnections();
                }
                else OutputConnectionManager.Instance.CloseEditingOutputConnection(dlgEditor.Nfe.id);
            }
        }

        /// <summary>
        /// CTe counterpart of EditNfeConnection, with the same offline-window condition around
        /// SetCurrentConnectionStatus.
        /// </summary>
        private void EditCteConnection()
        {
            CteConnectionVO toedit = SelectedCteConnection();
            if (toedit != null)
            {
                CTeDialog dlgEditor = new CTeDialog();
                dlgEditor.Cte = toedit;
                if (dlgEditor.ShowDialog(this) == DialogResult.OK)
                {
                    this._service.UpdateCteConnection(dlgEditor.Cte);
                    Select(toedit);
                    RefreshCteConnection(dlgEditor.Cte, true);
                    CteConnectionVO connection = dlgEditor.Cte;
                    if (!connection.ChangeStatusToOffline ||
                        !DateTime.Now.Between(connection.ChangeStatusToOfflineStart, connection.ChangeStatusToOfflineEnd))
                    {
                        Utility.SetCurrentConnectionStatus(connection);
                    }
                    OutputConnectionManager.Instance.ClearConnections();
                }
                else OutputConnectionManager.Instance.CloseEditingOutputConnection(dlgEditor.Cte.id);
            }
        }

        /// <summary>
        /// Uses SelectedWayConnection, which tolerates group-by rows, and builds WayDialog with the
        /// argument false. On OK it follows the database editor's sequence with
        /// UpdateWayConnection.
        /// </summary>
        private void EditWayConnection()
        {
            WayConnectionVO toedit = SelectedWayConnection();
            if (toedit != null)
            {
                WayDialog dlgEditor = new WayDialog(false);
                dlgEditor.WayConnection = toedit;
                if (dlgEditor.ShowDialog(this) == DialogResult.OK)
                {
                    this._service.UpdateWayConnection(dlgEditor.WayConnection);
                    Select(toedit);
                    RefreshWayConnection(false);
                    OutputConnectionManager.Instance.ClearConnections();
                }
                else OutputConnectionManager.Instance.CloseEditingOutputConnection(dlgEditor.WayConnection.id);
            }
        }
        /// <summary>
        /// Unlike the NFe and CTe editors, this one has no offline-window check: after an OK
        /// result, SetCurrentConnectionStatus always runs for the edited MDFe connection.
        /// </summary>
        private void EditMdfeConnection()
        {
            JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO toedit = SelectedMdfeConnection();
            if (toedit != null)
            {
                MDFeDialog dlgEditor = new MDFeDialog();
                dlgEditor.Mdfe = toedit;
                if (dlgEditor.ShowDialog(this) == DialogResult.OK)
                {
                    this._service.UpdateMdfeConnection(dlgEditor.Mdfe);
                    Select(toedit);
                    RefreshMdfeConnection(dlgEditor.Mdfe, true);
                    Utility.SetCurrentConnectionStatus(dlgEditor.Mdfe);
                    OutputConnectionManager.Instance.ClearConnections();
                }
                else OutputConnectionManager.Instance.CloseEditingOutputConnection(dlgEditor.Mdfe.id);
            }
        }

        /// <summary>
        /// Maps _type to the explorer group that should be shown. All four NFe variants open "nfe",
        /// both CTe and both MDFe values open their own groups, and the remaining kinds each map to
        /// one group key. Values with no case leave the current group unchanged. Each key used here
        /// must exist in expOutput.Groups.
        /// </summary>
        internal void OutputConnectionControl_VisibleChanged(object sender, EventArgs e)
        {
            switch (_type)
            {
                case OutputConnectionEnum.NFe:
                case OutputConnectionEnum.OnlyNFe:

                case OutputConnectionEnum.OnlyNFeWithEventsWS:
                case OutputConnectionEnum.OnlyNFeWithSupportedEvents:
                    expOutput.SelectedGroup = expOutput.Groups["nfe"];
                    break;
                case OutputConnectionEnum.CTe:
                case OutputConnectionEnum.OnlyCTe:
                    expOutput.SelectedGroup = expOutput.Groups["cte"];
                    break;
                case OutputConnectionEnum.MDFe:
                case OutputConnectionEnum.OnlyMDFe:
                    expOutput.SelectedGroup = expOutput.Groups["mdfe"];
                    break;
                case OutputConnectionEnum.Cold:
                    expOutput.SelectedGroup = expOutput.Groups["cold"];
                    break;
                case OutputConnectionEnum.Database:
                    expOutput.SelectedGroup = expOutput.Groups["database"];
                    break;
                case OutputConnectionEnum.DPS:
                    expOutput.SelectedGroup = expOutput.Groups["dps"];
                    break;
                case OutputConnectionEnum.File:
                    expOutput.SelectedGroup = expOutput.Groups["file"];
                    break;
                case OutputConnectionEnum.Form:
                    expOutput.SelectedGroup = expOutput.Groups["forms"];
                    break;
                case OutputConnectionEnum.FPS:
                    expOutput.SelectedGroup = expOutput.Groups["fps"];
                    break;
                case OutputConnectionEnum.Way:
                    expOutput.SelectedGroup = expOutput.Groups["waycontrol"];
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Editing on double-click happens only when the control is hosted by MainForm; in any
        /// other parent this handler does nothing. The edit acts on the current selection, not on
        /// the point that was clicked.
        /// </summary>
        private void nfeGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm)
                EditNfeConnection();
        }
        private void cteGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm)
                EditCteConnection();
        }
        private void formsGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm)
                EditFormsConnection();
        }
        private void dpsGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm)
                EditDPSConnection();
        }
        private void fpsGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm)
                EditFPSConnection();
        }
        private void coldGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm)
                EditColdConnection();
        }
        private void wayGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm)
                EditWayConnection();
        }
        private void fileGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm)
                EditFileConnection();
        }
        private void databaseGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm)
                EditDatabaseConnection();
        }
        private void mdfeGrid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (this.ParentForm is MainForm)
                EditMdfeConnection();
        }
        /// <summary>
        /// Each change of the NFe filter text rebuilds nfeDataset from that text and the
        /// _OnlyNFeWithEventsConnection flag, then rebinds the grid, refreshes it and applies
        /// LayoutNfeGrid, in that order.
        /// </summary>
        private void txtFilterRegistersNFe_ValueChanged(object sender, EventArgs e)
        {
            CreateNfeDataset(txtFilterRegistersNFe.Text, _OnlyNFeWithEventsConnection);
            nfeGrid.DataSource = this.nfeDataset;
            nfeGrid.DataBind();
            nfeGrid.Refresh();

            LayoutNfeGrid();
        }

        /// <summary>
        /// CTe filter: runs the same rebuild, rebind, refresh and layout steps on cteDataset,
        /// without an events flag.
        /// </summary>
        private void txtFilterRegistersCTe_ValueChanged(object sender, EventArgs e)
        {
            CreateCteDataset(txtFilterRegistersCTe.Text);
            cteGrid.DataSource = this.cteDataset;
            cteGrid.DataBind();
            cteGrid.Refresh();

            LayoutCteGrid();
        }

        /// <summary>
        /// The forms and cold filters do not pass their text here; they call the grid's Refresh
        /// method with false.
        /// </summary>
        private void txtFilterRegistersForms_ValueChanged(object sender, EventArgs e)
        {
            RefreshFormsConnection(false);
        }

        private void txtFilterRegistersCold_ValueChanged(object sender, EventArgs e)
        {
            RefreshColdConnection(false);
        }

        /// <summary>
        /// MDFe filter: runs the same rebuild, rebind, refresh and layout steps as the CTe filter,
        /// on mdfeDataset.
        /// </summary>
        private void txtFilterRegistersMDFe_ValueChanged(object sender, EventArgs e)
        {
            CreateMdfeDataset(txtFilterRegistersMDFe.Text);
            mdfeGrid.DataSource = this.mdfeDataset;
            mdfeGrid.DataBind();
            mdfeGrid.Refresh();

            LayoutMdfeGrid();
        }

        #endregion
        /// <summary>
        /// Clears the selected rows in all ten grids whenever the active group changes. Without
        /// this, a row left selected in a hidden group would still be returned by its Selected*
        /// method.
        /// </summary>
        private void expOutput_ActiveGroupChanged(object sender, Infragistics.Win.UltraWinExplorerBar.GroupEventArgs e)
        {
            nfeGrid.Selected.Rows.Clear();
            formsGrid.Selected.Rows.Clear();
            coldGrid.Selected.Rows.Clear();
            dpsGrid.Selected.Rows.Clear();
            fpsGrid.Selected.Rows.Clear();
            cteGrid.Selected.Rows.Clear();
            mdfeGrid.Selected.Rows.Clear();
            wayGrid.Selected.Rows.Clear();
            fileGrid.Selected.Rows.Clear();
            databaseGrid.Selected.Rows.Clear();
        }

        /// <summary>
        /// The designer's components container is disposed only on an explicit Dispose call, when
        /// disposing is true; base.Dispose runs in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
