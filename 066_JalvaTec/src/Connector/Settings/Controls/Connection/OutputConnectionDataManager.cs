/*
 * Runs the add, remove, edit and duplicate actions of the output-connection settings tab for ten
 * connection kinds: NFe, Form, Cold, DPS, FPS, CTe, MDFe, Way, File and Database. Each public
 * action asks the shared control which kind is selected and hands off to a private method for that
 * kind. Most of those methods open a modal dialog on a connection VO and, on confirmation, persist
 * it through IOutputConnectionService. They then refresh or reselect the item in the control and
 * report the change to the OutputConnectionManager singleton. GetControl must run before any
 * action, because it creates the control that every action reads.
 */
using System;
using System.Data;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.OutputConnection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.ExportConfig;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.ExportConfig;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Business.OutputConnection;

using JalvaTec.Util;


namespace JalvaTec.Connector.Settings.Controls.Connection
{
    /// <summary>
    /// Implements ITabDataManager for output connections. Every action method depends on two
    /// fields: the control built by GetControl and the service resolved in the constructor.
    /// </summary>
    public class OutputConnectionDataManager : ITabDataManager
    {
        /// <summary>
        /// Null until GetControl runs, and replaced on each later call, so actions always work on
        /// the most recently created control. Any action called before GetControl dereferences null
        /// and throws NullReferenceException.
        /// </summary>
        private OutputConnectionControl control;
        /// <summary>
        /// Resolved once per manager instance and shared by every insert, update and remove below.
        /// </summary>
        private IOutputConnectionService service;

        public OutputConnectionDataManager()
        {
            // The direct cast throws InvalidCastException if the factory is not an
            // AbstractServiceFactory. The "as" conversion yields null instead of throwing if the
            // returned service does not implement IOutputConnectionService, and the first service
            // call would then throw.
            service = ((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.OutputConnection) 
                as IOutputConnectionService;
        }

        #region ITabDataManager Members

        /// <summary>
        /// Chooses the add routine from the kind selected in the control. A value with no case
        /// here, such as OutputConnectionEnum.None, matches nothing, so the call returns without
        /// effect.
        /// </summary>
        public void AddData()
        {
            switch (control.ConnectionSelected())
            {
                case OutputConnectionEnum.NFe: 
                    AddNfeConnection(); 
                    break;

                case OutputConnectionEnum.Form: 
                    AddFormsConnection();
                    break;

                case OutputConnectionEnum.Cold: 
                    AddColdConnection();
                    break;

                case OutputConnectionEnum.DPS: 
                    AddDPSConnection();
                    break;

                case OutputConnectionEnum.FPS: 
                    AddFPSConnection();
                    break;

                case OutputConnectionEnum.CTe: 
                    AddCteConnection();
                    break;

                case OutputConnectionEnum.MDFe: 
                    AddMdfeConnection();
                    break;

                case OutputConnectionEnum.Way: 
                    AddWayConnection();
                    break;

                case OutputConnectionEnum.File: 
                    AddFileConnection();
                    break;

                case OutputConnectionEnum.Database: 
                    AddDatabaseConnection();
                    break;
            }
        }

        #region Add

        /// <summary>
        /// Opens the file dialog on a fresh, empty VO. Only an OK result stores anything. Any other
        /// result drops the VO, and neither the list nor the manager changes.
        /// </summary>
        private void AddFileConnection()
        {
            FileOutputDialog dialog = new FileOutputDialog();
            dialog.OutputConnection = new FileOutputConnectionVO();

            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                // The steps run in order: persist, refresh the control list, notify the manager.
                // If the insert throws, nothing here catches it, so the refresh and notification
                // are skipped and the exception leaves AddData.
                this.service.InsertFileOutputConnection(dialog.OutputConnection);
                control.RefreshFileConnection(true);
                OutputConnectionManager.Instance.RefreshOutputConnection(dialog.OutputConnection);
            }
        }

        private void AddDatabaseConnection()
        {
            // Same flow as the file add, using the database dialog and the database insert and
            // refresh calls.
            DatabaseOutputDialog dialog = new DatabaseOutputDialog();
            dialog.OutputConnection = new DataBaseOutputConnectionVO();

            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                this.service.InsertDatabaseOutputConnection(dialog.OutputConnection);
                control.RefreshDatabaseConnection(true);
                OutputConnectionManager.Instance.RefreshOutputConnection(dialog.OutputConnection);
            }
        }

        private void AddWayConnection()
        {
            // The add and duplicate paths construct WayDialog with true, and the edit path with
            // false. The flag is the only difference in how the dialog is created for new and
            // existing Way connections.
            WayDialog dialog = new WayDialog(true);
            dialog.WayConnection = new WayConnectionVO();

            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                this.service.InsertWayConnection(dialog.WayConnection);
                control.RefreshWayConnection(true);
                OutputConnectionManager.Instance.RefreshOutputConnection(dialog.WayConnection);
            }
        }

        private void AddColdConnection()
        {
            ColdDialog dialog = new ColdDialog();
            dialog.Cold = new ColdConnectionVO();

            if (dialog.ShowDialog(control) == DialogResult.Cancel)
            {
                control.RefreshColdConnection(true);
                OutputConnectionManager.Instance.RefreshOutputConnection(dialog.Cold);
            }
        }

        private void AddFormsConnection()
        {
            // Forms add follows the file pattern: empty VO, then insert, list refresh and manager
            // refresh, all only after OK.
            FormsDialog dialog = new FormsDialog();
            dialog.FormConn = new FormConnectionVO();

            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                this.service.InsertFormsConnection(dialog.FormConn);
                control.RefreshFormsConnection(true);
                OutputConnectionManager.Instance.RefreshOutputConnection(dialog.FormConn);
            }
        }

        private void AddDPSConnection()
        {
            // DPS add uses the same OK-gated insert, refresh and notify sequence as the other
            // simple kinds.
            DpsDialog dialog = new DpsDialog();
            dialog.DpsConn = new DPSConnectionVO();

            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                this.service.InsertDPSConnection(dialog.DpsConn);
                control.RefreshDPSConnection(true);
                OutputConnectionManager.Instance.RefreshOutputConnection(dialog.DpsConn);
            }
        }

        private void AddFPSConnection()
        {
            // FPS add uses the same OK-gated insert, refresh and notify sequence as the other
            // simple kinds.
            FpsDialog dialog = new FpsDialog();
            dialog.FpsConn = new FPSConnectionVO();

            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                this.service.InsertFPSConnection(dialog.FpsConn);
                control.RefreshFPSConnection(true);
                OutputConnectionManager.Instance.RefreshOutputConnection(dialog.FpsConn);
            }
        }

        /// <summary>
        /// NFe add differs from the simple kinds in two ways. The saved VO itself is passed to
        /// RefreshNfeConnection with false, and the connection status is set before the manager is
        /// notified, so the manager receives the VO after the status update.
        /// </summary>
        private void AddNfeConnection()
        {
            NfeDialog dialog = new NfeDialog();
            dialog.Nfe = new NfeConnectionVO();

            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                this.service.InsertNfeConnection(dialog.Nfe);
                control.RefreshNfeConnection(dialog.Nfe, false);
                // Runs only after the insert and control refresh succeed. The status is therefore
                // set on a connection that has already been stored.
                Utility.SetCurrentConnectionStatus(dialog.Nfe);
                OutputConnectionManager.Instance.RefreshOutputConnection(dialog.Nfe);
            }
        }

        private void AddMdfeConnection()
        {
            // Same sequence as the NFe add, using the MDFe dialog, insert and refresh calls.
            MDFeDialog dialog = new MDFeDialog();
            dialog.Mdfe = new MdfeConnectionVO();

            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                this.service.InsertMdfeConnection(dialog.Mdfe);
                control.RefreshMdfeConnection(dialog.Mdfe, false);
                Utility.SetCurrentConnectionStatus(dialog.Mdfe);
                OutputConnectionManager.Instance.RefreshOutputConnection(dialog.Mdfe);
            }
        }

        private void AddCteConnection()
        {
            // Same sequence as the NFe add, using the CTe dialog, insert and refresh calls.
            CTeDialog dialog = new CTeDialog();
            dialog.Cte = new CteConnectionVO();

            if (dialog.ShowDialog(control) == DialogResult.OK)
            {
                this.service.InsertCteConnection(dialog.Cte);
                control.RefreshCteConnection(dialog.Cte, false);
                Utility.SetCurrentConnectionStatus(dialog.Cte);
                OutputConnectionManager.Instance.RefreshOutputConnection(dialog.Cte);
            }
        }

        #endregion

        /// <summary>
        /// Chooses the delete routine from the selected kind. As in AddData, an unmatched value
        /// does nothing.
        /// </summary>
        public void RemoveData()
        {
            switch (control.ConnectionSelected())
            {
                case OutputConnectionEnum.NFe: 
                    DeleteNfeConnection();
                    break;

                case OutputConnectionEnum.Form: 
                    DeleteFormsConnection();
                    break;

                case OutputConnectionEnum.Cold: 
                    DeleteColdConnection();
                    break;

                case OutputConnectionEnum.DPS: 
                    DeleteDPSConnection();
                    break;

                case OutputConnectionEnum.FPS: 
                    DeleteFPSConnection();
                    break;

                case OutputConnectionEnum.CTe: 
                    DeleteCTeConnection();
                    break;

                case OutputConnectionEnum.MDFe: 
                    DeleteMdfeConnection();
                    break;

                case OutputConnectionEnum.Way: 
                    DeleteWayConnection();
                    break;

                case OutputConnectionEnum.File: 
                    DeleteFileConnection();
                    break;

                case OutputConnectionEnum.Database: 
                    DeleteDatabaseConnection();
                    break;

            }
        }

        #region Delete

        /// <summary>
        /// Every delete method follows the same guard chain. With no selection, it shows a warning
        /// and stops. Otherwise it asks for confirmation, and only a Yes answer continues. Inside
        /// the try, a BusinessException becomes a warning box; any other exception type propagates
        /// out of RemoveData.
        /// </summary>
        private void DeleteFileConnection()
        {
            FileOutputConnectionVO connect = control.SelectedFileConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão de saída baseada em arquivo antes de solicitar a remoção",
                MessageEnum.Warning);
            }
            else if (Utility.ShowMessageBox(
                "Deseja excluir a conexão de saída selecionada?", MessageEnum.Question) ==
                DialogResult.Yes)
            {
                try
                {
                    // The service removal runs first. If it throws BusinessException, the control
                    // row and the manager entry are left in place, which matches the stored data.
                    this.service.RemoveFileOutputConnection(connect.id);
                    control.Delete(OutputConnectionType.File);
                    // The manager is keyed by a long, so the id is converted here before the
                    // connection is dropped from it.
                    OutputConnectionManager.Instance.RemoveOutputConnection(Convert.ToInt64(connect.id));

                }
                catch (BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }
            }
        }

        private void DeleteDatabaseConnection()
        {
            // Database deletion follows the same confirm, remove, delete-row, notify order as the
            // file deletion.
            DataBaseOutputConnectionVO connect = control.SelectedDatabaseConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão de saída baseada em banco de dados antes de solicitar a remoção",
                MessageEnum.Warning);
            }
            else if (Utility.ShowMessageBox(
                "Deseja excluir a conexão de saída selecionada?", MessageEnum.Question) ==
                DialogResult.Yes)
            {
                try
                {
                    this.service.RemoveDatabaseOutputConnection(connect.id);
                    control.Delete(OutputConnectionType.DataBase);
                    OutputConnectionManager.Instance.RemoveOutputConnection(Convert.ToInt64(connect.id));

                }
                catch (BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }
            }
        }

        private void DeleteColdConnection()
        {
            // Cold deletion is the only delete that runs a separate service check before removing.
            ColdConnectionVO connect = control.SelectedColdConnection();
            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão Cold antes de solicitar a remoção",
                MessageEnum.Warning);
            }
            else if (Utility.ShowMessageBox(
                "Deseja excluir a conexão Cold selecionada?", MessageEnum.Question) ==
                DialogResult.Yes)
            {
                try
                {
                    // If this check throws BusinessException, the remove call and the UI updates
                    // below are skipped, and the catch shows the message.
                    this.service.CheckConnectionForDelete(connect.id);
                    this.service.RemoveColdConnections(connect.id);

                    control.Delete(OutputConnectionType.Cold);
                    OutputConnectionManager.Instance.RemoveOutputConnection(Convert.ToInt64(connect.id));
                }
                catch (BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }
            }
        }

        private void DeleteFormsConnection()
        {
            // Forms deletion uses the shared pattern with no pre-check.
            FormConnectionVO connect = control.SelectedFormsConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão Forms antes de solicitar a remoção",
                MessageEnum.Warning);
            }
            else if (Utility.ShowMessageBox(
                "Deseja excluir a conexão Forms selecionada?", MessageEnum.Question) ==
                DialogResult.Yes)
            {
                try
                {
                    this.service.RemoveFormsConnections(connect.id);
                    control.Delete(OutputConnectionType.Form);
                    OutputConnectionManager.Instance.RemoveOutputConnection(Convert.ToInt64(connect.id));

                }
                catch (BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }

            }
        }

        private void DeleteDPSConnection()
        {
            // DPS deletion uses the shared pattern with no pre-check.
            DPSConnectionVO connect = control.SelectedDPSConnection();
            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão DPS antes de solicitar a remoção",
                MessageEnum.Warning);
            }
            else if (Utility.ShowMessageBox(
                "Deseja excluir a conexão DPS selecionada?", MessageEnum.Question) ==
                DialogResult.Yes)
            {
                try
                {
                    this.service.RemoveDPSConnections(connect.id);
                    control.Delete(OutputConnectionType.DPS);
                    OutputConnectionManager.Instance.RemoveOutputConnection(Convert.ToInt64(connect.id));

                }
                catch (BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }
            }
        }

        private void DeleteFPSConnection()
        {
            // FPS deletion uses the shared pattern with no pre-check.
            FPSConnectionVO connect = control.SelectedFPSConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão FPS antes de solicitar a remoção",
                MessageEnum.Warning);
            }
            else if (Utility.ShowMessageBox(
                "Deseja excluir a conexão FPS selecionada?", MessageEnum.Question) ==
                DialogResult.Yes)
            {
                try
                {
                    this.service.RemoveFPSConnections(connect.id);
                    control.Delete(OutputConnectionType.FPS);
                    OutputConnectionManager.Instance.RemoveOutputConnection(Convert.ToInt64(connect.id));

                }
                catch (BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }
            }
        }

        private void DeleteNfeConnection()
        {
            // NFe deletion adds a local guard against removing a connection referenced by the DFe
            // settings.
            var connect = control.SelectedNfeConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão NFe antes de solicitar a remoção",
                MessageEnum.Warning);
            }
            else if (Utility.ShowMessageBox(
                "Deseja excluir a conexão NFe selecionada?", MessageEnum.Question) ==
                DialogResult.Yes)
            {
                try
                {
                    // Deletion is blocked only when all three conditions hold. Example: DFeConfig
                    // exists, DFeServiceTablesInOtherDatabase is false, NFeOutputConnectionID is 5
                    // and the selected id is 5, so the delete is blocked. If that flag were true,
                    // or the ids differed, deletion would proceed.
                    if (GeneralSettings.Instance.DFeConfig != null && 
                        !GeneralSettings.Instance.DFeConfig.DFeServiceTablesInOtherDatabase &&
                        GeneralSettings.Instance.DFeConfig.NFeOutputConnectionID == connect.id)
                    {
                        // Throwing inside the try sends this refusal through the same catch as
                        // service rejections. The user sees one kind of warning either way, and
                        // nothing has been removed.
                        throw new BusinessException("A Conexão não pode ser excluída pois está vinculada às configurações gerais do DFe Service.");
                    }

                    this.service.RemoveNfeConnections(connect.id);
                    control.Delete(OutputConnectionType.NFe);
                    OutputConnectionManager.Instance.RemoveOutputConnection(Convert.ToInt64(connect.id));

                }
                catch (BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }

            }
        }

        private void DeleteCTeConnection()
        {
            CteConnectionVO connect = control.SelectedCteConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão CTe antes de solicitar a remoção",
                MessageEnum.Warning);
            }
            else if (Utility.ShowMessageBox(
                "Deseja excluir a conexão CTe selecionada?", MessageEnum.Question) ==
                DialogResult.Yes)
            {
                try
                {
                    // Same three-part guard as NFe, but it compares against CTeOutputConnectionID.
                    if (GeneralSettings.Instance.DFeConfig != null && 
                        !GeneralSettings.Instance.DFeConfig.DFeServiceTablesInOtherDatabase &&
                        GeneralSettings.Instance.DFeConfig.CTeOutputConnectionID == connect.id)
                    {
                        throw new BusinessException("A Conexão não pode ser excluída pois está vinculada às configurações gerais do DFe Service.");
                    }

                    this.service.RemoveCteConnections(connect.id);
                    control.Delete(OutputConnectionType.CTe);
                    OutputConnectionManager.Instance.RemoveOutputConnection(Convert.ToInt64(connect.id));

                }
                catch (BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }

            }
        }

        private void DeleteMdfeConnection()
        {
            MdfeConnectionVO connect = control.SelectedMdfeConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão MDFe antes de solicitar a remoção",
                MessageEnum.Warning);
            }
            else if (Utility.ShowMessageBox(
                "Deseja excluir a conexão MDFe selecionada?", MessageEnum.Question) ==
                DialogResult.Yes)
            {
                try
                {
                    // Same three-part guard as NFe, but it compares against
                    // MDFeOutputConnectionID.
                    if (GeneralSettings.Instance.DFeConfig != null && 
                        !GeneralSettings.Instance.DFeConfig.DFeServiceTablesInOtherDatabase &&
                        GeneralSettings.Instance.DFeConfig.MDFeOutputConnectionID == connect.id)
                    {
                        throw new BusinessException("A Conexão não pode ser excluída pois está vinculada às configurações gerais do DFe Service.");
                    }

                    this.service.RemoveMdfeConnections(connect.id);
                    control.Delete(OutputConnectionType.MDFe);
                    OutputConnectionManager.Instance.RemoveOutputConnection(Convert.ToInt64(connect.id));
                }
                catch (BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }
            }
        }

        private void DeleteWayConnection()
        {
            // Way deletion uses the shared pattern.
            WayConnectionVO connect = control.SelectedWayConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão de Impressão Controlada antes de solicitar a remoção",
                MessageEnum.Warning);
            }
            else if (Utility.ShowMessageBox(
                "Deseja excluir a conexão de Impressão Controlada selecionada?", MessageEnum.Question) ==
                DialogResult.Yes)
            {
                try
                {
                    // Unlike the other kinds, the whole VO is handed to the service rather than
                    // only its id.
                    this.service.RemoveWayConnections(connect);
                    control.Delete(OutputConnectionType.Way);
                    OutputConnectionManager.Instance.RemoveOutputConnection(Convert.ToInt64(connect.id));

                }
                catch (BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }
            }
        }

        #endregion

        /// <summary>
        /// Chooses the edit routine from the selected kind, then always clears the manager's
        /// connections afterwards.
        /// </summary>
        public void EditData()
        {
            switch (control.ConnectionSelected())
            {
                case OutputConnectionEnum.NFe: 
                    EditNfeConnection(); 
                    break;

                case OutputConnectionEnum.Form: 
                    EditFormsConnection();
                    break;

                case OutputConnectionEnum.Cold: 
                    EditColdConnection();
                    break;

                case OutputConnectionEnum.DPS: 
                    EditDPSConnection();
                    break;

                case OutputConnectionEnum.FPS: 
                    EditFPSConnection();
                    break;

                case OutputConnectionEnum.CTe: 
                    EditCteConnection();
                    break;

                case OutputConnectionEnum.MDFe: 
                    EditMdfeConnection();
                    break;

                case OutputConnectionEnum.Way: 
                    EditWayConnection();
                    break;

                case OutputConnectionEnum.File: 
                    EditFileConnection();
                    break;

                case OutputConnectionEnum.Database: 
                    EditDatabaseConnection();
                    break;
            }

            // Runs after every branch, including no selection, a cancelled dialog and an unmatched
            // kind. This happens after any RefreshOutputConnection or CloseEditingOutputConnection
            // call made by the branch.
            OutputConnectionManager.Instance.ClearConnections();
        }

        #region Edit

        /// <summary>
        /// Every edit method follows the same shape. With no selection, it warns and stops.
        /// Otherwise it opens the kind's dialog on the selected VO. On OK it updates through the
        /// service and refreshes or reselects in the control. On any other result it tells the
        /// manager that editing of that id ended, and nothing is saved.
        /// </summary>
        private void EditFileConnection()
        {
            FileOutputConnectionVO connect = control.SelectedFileConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão de saída antes de solicitar a edição",
                MessageEnum.Warning);
            }
            else
            {
                FileOutputDialog dialog = new FileOutputDialog();
                // The dialog receives the VO returned by the control rather than a new instance,
                // so the update sends what the dialog holds after closing.
                dialog.OutputConnection = connect;

                if (dialog.ShowDialog(control) == DialogResult.OK)
                {
                    this.service.UpdateFileOutputConnection(dialog.OutputConnection);
                    control.RefreshFileConnection(false);
                    OutputConnectionManager.Instance.RefreshOutputConnection(dialog.OutputConnection);
                }
                else
                {
                    // Reached on Cancel or any other non-OK result. The id is read from the
                    // dialog's VO, which is the selected connection passed in above.
                    OutputConnectionManager.Instance.CloseEditingOutputConnection(dialog.OutputConnection.id);
                }
            }
        }

        private void EditDatabaseConnection()
        {
            // Database edit follows the file edit pattern, except that true is passed to
            // RefreshDatabaseConnection.
            DataBaseOutputConnectionVO connect = control.SelectedDatabaseConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão de saída antes de solicitar a edição",
                    MessageEnum.Warning);
            }
            else
            {
                DatabaseOutputDialog dialog = new DatabaseOutputDialog();
                dialog.OutputConnection = connect;

                if (dialog.ShowDialog(control) == DialogResult.OK)
                {
                    this.service.UpdateDatabaseOutputConnection(dialog.OutputConnection);
                    control.RefreshDatabaseConnection(true);
                    OutputConnectionManager.Instance.RefreshOutputConnection(dialog.OutputConnection);
                }
                else
                {
                    OutputConnectionManager.Instance.CloseEditingOutputConnection(dialog.OutputConnection.id);
                }
            }
        }

        private void EditColdConnection()
        {
            ColdConnectionVO connect = control.SelectedColdConnection();
            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão Cold antes de solicitar a edição",
                MessageEnum.Warning);
            }
            else
            {
                ColdDialog dialog = new ColdDialog();
                dialog.Cold = connect;

                if (dialog.ShowDialog(control) == DialogResult.Cancel)
                {
                    control.Select(dialog.Cold);
                    OutputConnectionManager.Instance.RefreshOutputConnection(dialog.Cold);
                }
                else
                {
                    OutputConnectionManager.Instance.CloseEditingOutputConnection(dialog.Cold.id);
                }
            }
        }

        private void EditFormsConnection()
        {
            // Forms edit reselects the edited item in the control instead of reloading the list.
            FormConnectionVO connect = control.SelectedFormsConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão Forms antes de solicitar a edição",
                MessageEnum.Warning);
            }
            else
            {
                FormsDialog dialog = new FormsDialog();
                dialog.FormConn = connect;

                if (dialog.ShowDialog(control) == DialogResult.OK)
                {
                    this.service.UpdateFormsConnection(dialog.FormConn);
                    // The VO selected before the dialog opened is passed to Select, which puts the
                    // selection back on the edited item.
                    control.Select(connect);
                    OutputConnectionManager.Instance.RefreshOutputConnection(dialog.FormConn);
                }
                else
                {
                    OutputConnectionManager.Instance.CloseEditingOutputConnection(dialog.FormConn.id);
                }
            }
        }

        private void EditDPSConnection()
        {
            // DPS edit uses the reselect pattern shown for Forms.
            DPSConnectionVO connect = control.SelectedDPSConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão DPS antes de solicitar a edição",
                MessageEnum.Warning);
            }
            else
            {
                DpsDialog dialog = new DpsDialog();
                dialog.DpsConn = connect;

                if (dialog.ShowDialog(control) == DialogResult.OK)
                {
                    this.service.UpdateDPSConnection(dialog.DpsConn);
                    control.Select(connect);
                    OutputConnectionManager.Instance.RefreshOutputConnection(dialog.DpsConn);
                }
                else
                {
                    OutputConnectionManager.Instance.CloseEditingOutputConnection(dialog.DpsConn.id);
                }
            }
        }

        private void EditFPSConnection()
        {
            // FPS edit uses the reselect pattern shown for Forms.
            FPSConnectionVO connect = control.SelectedFPSConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão FPS antes de solicitar a edição",
                MessageEnum.Warning);
            }
            else
            {
                FpsDialog dialog = new FpsDialog();
                dialog.FpsConn = connect;

                if (dialog.ShowDialog(control) == DialogResult.OK)
                {
                    this.service.UpdateFPSConnection(dialog.FpsConn);
                    control.Select(connect);
                    OutputConnectionManager.Instance.RefreshOutputConnection(dialog.FpsConn);
                }
                else
                {
                    OutputConnectionManager.Instance.CloseEditingOutputConnection(dialog.FpsConn.id);
                }
            }
        }

        private void EditNfeConnection()
        {
            // NFe edit refreshes the control with true, whereas the add path passes false. It
            // recomputes the connection status only when no offline window is active.
            NfeConnectionVO connect = control.SelectedNfeConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão NFe antes de solicitar a edição",
                MessageEnum.Warning);
            }
            else
            {
                NfeDialog dialog = new NfeDialog();
                dialog.Nfe = connect;

                if (dialog.ShowDialog(control) == DialogResult.OK)
                {
                    this.service.UpdateNfeConnection(dialog.Nfe);
                    control.RefreshNfeConnection(dialog.Nfe, true);
                    NfeConnectionVO conn = dialog.Nfe;

                    // Status is reset unless both conditions hold: the offline flag is set and the
                    // current time falls between the window start and end. Example: with the flag
                    // set and a 08:00–12:00 window, saving at 10:00 skips the reset and leaves the
                    // status as it is; saving at 13:00 runs it.
                    if (!(conn.ChangeStatusToOffline && DateTime.Now.Between(conn.ChangeStatusToOfflineStart, conn.ChangeStatusToOfflineEnd)))
                        Utility.SetCurrentConnectionStatus(conn);

                    OutputConnectionManager.Instance.RefreshOutputConnection(conn);
                }
                else
                {
                    OutputConnectionManager.Instance.CloseEditingOutputConnection(dialog.Nfe.id);
                }
            }
        }

        private void EditCteConnection()
        {
            // CTe edit mirrors NFe edit, including the same offline-window check before the status
            // is reset.
            CteConnectionVO connect = control.SelectedCteConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão CTe antes de solicitar a edição",
                MessageEnum.Warning);
            }
            else
            {
                CTeDialog dialog = new CTeDialog();
                dialog.Cte = connect;

                if (dialog.ShowDialog(control) == DialogResult.OK)
                {
                    this.service.UpdateCteConnection(dialog.Cte);
                    control.RefreshCteConnection(dialog.Cte, true);
                    CteConnectionVO conn = dialog.Cte;

                    // The same window test as NFe, applied to the CTe VO's own offline flag and
                    // start and end times.
                    if (!(conn.ChangeStatusToOffline && DateTime.Now.Between(conn.ChangeStatusToOfflineStart, conn.ChangeStatusToOfflineEnd)))
                        Utility.SetCurrentConnectionStatus(conn);

                    OutputConnectionManager.Instance.RefreshOutputConnection(conn);
                }
                else
                {
                    OutputConnectionManager.Instance.CloseEditingOutputConnection(dialog.Cte.id);
                }
            }
        }

        private void EditMdfeConnection()
        {
            // MDFe edit refreshes with true like NFe and CTe, but has no offline-window check.
            MdfeConnectionVO connect = control.SelectedMdfeConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão MDFe antes de solicitar a edição",
                MessageEnum.Warning);
            }
            else
            {
                MDFeDialog dialog = new MDFeDialog();
                dialog.Mdfe = connect;

                if (dialog.ShowDialog(control) == DialogResult.OK)
                {
                    this.service.UpdateMdfeConnection(dialog.Mdfe);
                    control.RefreshMdfeConnection(dialog.Mdfe, true);
                    // Runs on every confirmed MDFe edit, whatever the VO's offline settings are.
                    Utility.SetCurrentConnectionStatus(dialog.Mdfe);
                    OutputConnectionManager.Instance.RefreshOutputConnection(dialog.Mdfe);
                }
                else
                {
                    OutputConnectionManager.Instance.CloseEditingOutputConnection(dialog.Mdfe.id);
                }
            }
        }

        private void EditWayConnection()
        {
            // Way edit uses the reselect pattern.
            WayConnectionVO connect = control.SelectedWayConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão de Impressão Controlada antes de solicitar a edição",
                MessageEnum.Warning);
            }
            else
            {
                // False marks this dialog as editing an existing Way connection. The add and
                // duplicate paths pass true.
                WayDialog dialog = new WayDialog(false);
                dialog.WayConnection = connect;

                if (dialog.ShowDialog(control) == DialogResult.OK)
                {
                    this.service.UpdateWayConnection(dialog.WayConnection);
                    control.Select(connect);
                    OutputConnectionManager.Instance.RefreshOutputConnection(dialog.WayConnection);
                }
                else
                {
                    OutputConnectionManager.Instance.CloseEditingOutputConnection(dialog.WayConnection.id);
                }
            }

        }

        #endregion

        /// <summary>
        /// Only Forms and Way connections can be duplicated. Every other selected kind, None
        /// included, reaches the default branch, which shows an information message.
        /// </summary>
        public void DuplicateData()
        {
            switch (control.ConnectionSelected())
            {
                case OutputConnectionEnum.Form:
                    DuplicateFormsConnection();
                    break;

                case OutputConnectionEnum.Way: 
                    DuplicateWayConnection();
                    break;

                default:
                    Utility.ShowInformation("Tipo de conexão não possui duplicação implementada");
                    break;

            }
        }

        #region Duplicate

        private void DuplicateFormsConnection()
        {
            // Builds a new Forms VO from the selected one and opens the dialog on the copy. On OK
            // the copy is inserted and the list is reloaded, and the original is not touched.
            FormConnectionVO connect = control.SelectedFormsConnection();
            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão Forms antes de solicitar a duplicação",
                MessageEnum.Warning);
            }
            else
            {
                // Only the listed settings are carried over. The id is not copied, so the insert
                // receives a VO that has never been stored.
                FormConnectionVO vo = new FormConnectionVO()
                {
                    ConnectionType = connect.ConnectionType,
                    LocalDirectory = connect.LocalDirectory,
                    LotTimeout = connect.LotTimeout,
                    MaxDocumentsOnLot = connect.MaxDocumentsOnLot,
                    Print = connect.Print,
                    SortDocuments = connect.SortDocuments,
                    destAddress = connect.destAddress
                };

                FormsDialog dialog = new FormsDialog() { FormConn = vo };

                if (dialog.ShowDialog(control) == DialogResult.OK)
                {
                    this.service.InsertFormsConnection(dialog.FormConn);
                    control.RefreshFormsConnection(true);
                }
            }
        }

        private void DuplicateWayConnection()
        {
            // Duplicates a Way connection the same way as Forms: copy, dialog on the copy, and an
            // insert only after OK.
            WayConnectionVO connect = control.SelectedWayConnection();

            if (connect == null)
            {
                Utility.ShowMessageBox("Nenhuma conexão selecionada. Selecionar uma conexão Impressão controlada antes de solicitar a duplicação",
                MessageEnum.Warning);
            }
            else
            {
                // Carries over the table names, SQL texts, WayFields and XmlData, but always sets
                // Compiled to false. The copy therefore starts uncompiled, whatever state the
                // source was in.
                WayConnectionVO vo = new WayConnectionVO()
                {
                    ChildTableName = connect.ChildTableName,
                    Compiled = false,
                    ConnectionType = connect.ConnectionType,
                    InsertChildSQLData = connect.InsertChildSQLData,
                    InsertMasterSQLData = connect.InsertMasterSQLData,
                    MasterTableName = connect.MasterTableName,
                    SqlFindWayByHashCode = connect.SqlFindWayByHashCode,
                    SqlUpdateMasterTableTotalDocuments = connect.SqlUpdateMasterTableTotalDocuments,
                    UpdateChildSQLData = connect.UpdateChildSQLData,
                    WayFields = connect.WayFields,
                    XmlData = connect.XmlData
                };

                // True selects the new-connection mode of the dialog, matching the add path,
                // because the copy will be inserted rather than updated.
                WayDialog dialog = new WayDialog(true) { WayConnection = vo };

                if (dialog.ShowDialog(control) == DialogResult.OK)
                {
                    this.service.InsertWayConnection(dialog.WayConnection);
                    control.RefreshWayConnection(true);
                }
            }

        }

        #endregion

        /// <summary>
        /// Builds the control that all actions use and stores it in the field. None uses the
        /// constructor that takes two flags. Every other kind uses the constructor that takes the
        /// kind and the cold flag.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            if (type == OutputConnectionEnum.None)
            {
                control = new OutputConnectionControl(false, false);
            }
            else
            {
                control = new OutputConnectionControl(type, coldConpiledConnection);
            }

            // The property value is copied when the control is created. Changing
            // HideNationalAmbient later has no effect on a control that already exists, only on
            // the next one GetControl builds.
            control.HideNationalAmbient = HideNationalAmbient;

            return control;
        }

        /// <summary>
        /// Returns a fixed Portuguese label for this tab, roughly "output connections registry".
        /// </summary>
        public string Description()
        {
            return "Cadastro de conexões de saída";
        }

        /// <summary>
        /// Supplies the Portuguese tooltip texts for the add, duplicate, edit and remove buttons.
        /// The four texts match the four action methods above.
        /// </summary>
        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage()
            {
                Add = "Adicionar uma nova conexão de saída",
                Duplicate = "Duplicar uma conexão de saída selecionada",
                Edit = "Editar uma conexão de saída selecionada",
                Remove = "Remover uma conexão de saída selecionada"
            };
        }

        /// <summary>
        /// Returns a new ActionButtonEnabled with its default values, so the button states are
        /// whatever that type defaults to.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled();
        }

        public void UpdateFormsData()
        {
        }

        public void ConvertCTe()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void CreateEmissionPoint()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        /// <summary>
        /// Read only by GetControl, so it must be set before GetControl is called for it to reach
        /// the control.
        /// </summary>
        public bool HideNationalAmbient { get; set; }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
