using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.TORRELIOLinkComponent;

namespace JalvaTec.Connector.Settings.Util
{
    /// <summary>
    /// Helpers the console's screens share: message boxes, grid setup and selection, service and
    /// process control, and checks on a job's output links.
    /// </summary>
    public static partial class Utility
    {
        private const string Caption = "Connector Settings";

        public static DialogResult ShowMessageBox(string message, MessageEnum kind)
        {
            switch (kind)
            {
                case MessageEnum.Error:
                    return MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                case MessageEnum.Warning:
                    return MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                case MessageEnum.Question:
                    return MessageBox.Show(message, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                default:
                    return MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public static DialogResult ShowInformation(string message)
        {
            return ShowMessageBox(message, MessageEnum.Information);
        }

        public static DialogResult ShowError(string message)
        {
            return ShowMessageBox(message, MessageEnum.Error);
        }

        public static DialogResult ShowQuestion(string message)
        {
            return ShowMessageBox(message, MessageEnum.Question);
        }

        public static DialogResult ShowQuestion(string message, MessageBoxIcon icon)
        {
            return MessageBox.Show(message, Caption, MessageBoxButtons.YesNo, icon);
        }

        /// <summary>
        /// Asks before a dialog closes without saving; answering no keeps it open.
        /// </summary>
        public static void ConfirmFormClosing(FormClosingEventArgs e)
        {
            if (ShowQuestion("As alterações não salvas serão perdidas. Deseja sair?") != DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The settings every list grid of the console shares: read-only, one whole row selected
        /// at a time, no grouping, filtering or row selectors.
        /// </summary>
        public static void SetGlobalGridProperties(this UltraGrid grid)
        {
            var layout = grid.DisplayLayout;
            layout.Override.AllowAddNew = AllowAddNew.No;
            layout.Override.AllowDelete = DefaultableBoolean.False;
            layout.Override.AllowUpdate = DefaultableBoolean.False;
            layout.Override.AllowGroupBy = DefaultableBoolean.False;
            layout.Override.AllowRowFiltering = DefaultableBoolean.False;
            layout.Override.RowSelectors = DefaultableBoolean.False;
            layout.Override.CellClickAction = CellClickAction.RowSelect;
            layout.Override.SelectTypeRow = SelectType.Single;
            layout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            layout.GroupByBox.Hidden = true;
            layout.CaptionVisible = DefaultableBoolean.False;
            layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
        }

        /// <summary>
        /// The grid's selected rows, as UltraGridRow objects.
        /// </summary>
        public static ArrayList RowsSelecteds(this UltraGrid grid)
        {
            var rows = new ArrayList();
            foreach (UltraGridRow row in grid.Selected.Rows)
            {
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// The rows whose check column is ticked.
        /// </summary>
        public static ArrayList RowsSelecteds(this UltraGrid grid, string checkColumn)
        {
            var rows = new ArrayList();
            foreach (UltraGridRow row in grid.Rows)
            {
                object value = row.Cells[checkColumn].Value;
                if (value != null && value != DBNull.Value && Convert.ToBoolean(value))
                {
                    rows.Add(row);
                }
            }
            return rows;
        }

        public static DataColumn CreateColumn(string name, string typeName)
        {
            return new DataColumn(name, Type.GetType(typeName));
        }

        /// <summary>
        /// Runs a program hidden and waits for it to end.
        /// </summary>
        public static void ExecuteProcess(string fileName, string arguments)
        {
            var startInfo = new ProcessStartInfo(fileName, arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };

            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
            }
        }

        public static bool IsRunAsAdmin()
        {
            var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Starts the service unless it already runs, and waits up to 30 seconds for it.
        /// </summary>
        public static void StartService(string serviceName)
        {
            using (var controller = new ServiceController(serviceName))
            {
                if (controller.Status != ServiceControllerStatus.Running)
                {
                    controller.Start();
                    controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                }
            }
        }

        /// <summary>
        /// Passes the status chosen for an output connection on to its kind's status manager.
        /// </summary>
        public static void SetCurrentConnectionStatus(NfeConnectionVO connection)
        {
            JalvaTec.eForms.Services.Business.OutputConnection.SettingsNFeOutputConnectionStatusManager.Instance.SetCurrentConnectionStatus("*", connection.id, (int)connection.CurrentStatus);
        }

        public static void SetCurrentConnectionStatus(JalvaTec.Services.Business.OutputConnection.CteConnectionVO connection)
        {
            JalvaTec.eForms.Services.Business.OutputConnection.SettingsCTeOutputConnectionStatusManager.Instance.SetCurrentConnectionStatus("*", connection.id, (int)connection.CurrentStatus);
        }

        public static void SetCurrentConnectionStatus(JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO connection)
        {
            JalvaTec.eForms.Services.Business.OutputConnection.MDFeConnectionStatusManager.Instance.SetCurrentConnectionStatus("*", connection.id, (int)connection.CurrentStatus);
        }

        /// <summary>
        /// The connections of a link: the root one and, for a group, each child.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<OutputConnectionVO> Connections(TORRELIOLinkComponentVO link)
        {
            if (link == null)
            {
                yield break;
            }

            if (link.OutputConnection != null)
            {
                yield return link.OutputConnection;
            }

            var group = link as TORRELIOLinkGroupVO;
            if (group != null && group.TORRELIOLinkComponent != null)
            {
                foreach (var child in group.TORRELIOLinkComponent)
                {
                    foreach (var connection in Connections(child))
                    {
                        yield return connection;
                    }
                }
            }
        }

        public static bool LinkContainsFormsOutputConnections(TORRELIOLinkComponentVO link)
        {
            return Connections(link).Any(x => x.ConnectionType == OutputConnectionType.Form);
        }

        /// <summary>
        /// True when the link is a group headed by a SEFAZ (NFe, CTe or MDFe) output connection.
        /// </summary>
        public static bool LinkContainsSefazGroupConnection(TORRELIOLinkComponentVO link)
        {
            var group = link as TORRELIOLinkGroupVO;
            if (group == null || group.OutputConnection == null)
            {
                return false;
            }

            var type = group.OutputConnection.ConnectionType;
            return type == OutputConnectionType.NFe || type == OutputConnectionType.CTe || type == OutputConnectionType.MDFe;
        }

        /// <summary>
        /// A job whose link sends to Cold needs a Cold connection of its own: warns and keeps the
        /// dialog open (None) when the link has one, else closes it with OK.
        /// </summary>
        public static DialogResult JobContainsColdConnection(TORRELIOLinkComponentVO link)
        {
            if (Connections(link).Any(x => x.ConnectionType == OutputConnectionType.Cold))
            {
                ShowMessageBox("O job envia documentos para o Cold: selecione a conexão Cold do job.", MessageEnum.Warning);
                return DialogResult.None;
            }

            return DialogResult.OK;
        }
    }
}
