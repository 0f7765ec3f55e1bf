/*
 * Lets the user pick an output connection for a job and checks it before the dialog can close with
 * OK. The constructor asks an OutputConnectionDataManager for the control that matches the job's
 * output type, sets it up, docks it into panControl and subscribes to its grid selection and
 * double-click events. A selected data row enables Select. btnSelect_Click then reads the
 * connection of whichever kind the control reports, tags its ConnectionType, and refuses
 * unsuitable choices by showing a message and resetting DialogResult to None so the dialog stays
 * open. OldConnection must be set before the dialog is shown for the same-connection check to
 * apply.
 */
using System;
using System.Windows.Forms;

using JalvaTec.eForms.VO.Connection.OutputConnection;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business.OutputConnection;

using JalvaTec.Connector.Settings.Util;

using JalvaTec.eForms.Services.Business.Config;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    public partial class SelectOutputConnectionDialog : Form
    {
        private OutputConnectionControl control;
        /// <summary>
        /// Holds the last connection read in btnSelect_Click, even when that choice was then
        /// refused, so callers should trust it only after an OK result.
        /// </summary>
        private OutputConnectionVO _connection = null;
        /// <summary>
        /// Set through OldConnection. When it is not null, choosing a connection with the same id
        /// is refused.
        /// </summary>
        private OutputConnectionVO _oldConnection = null;
        /// <summary>
        /// Output type of the job the dialog was opened for. The Cold branch uses it to decide
        /// which metadata marker is required.
        /// </summary>
        private OutputConnectionEnum _type;
        /// <summary>
        /// When true, NFe, MDFe, CTe, Form and Cold selections throw a BusinessException instead of
        /// being accepted. The other kinds ignore this flag.
        /// </summary>
        private bool _isDPSConnection = false;
        private ConfigDatabaseConnectionVO _connectionData = null;
        /// <summary>
        /// Copied from hideAN and handed to both the data manager and the created control.
        /// </summary>
        public Boolean _hideNationalAmbient = false;

        public OutputConnectionVO Connection
        {
            get
            {
                return _connection;
            }
        }

        public OutputConnectionVO OldConnection
        {
            set
            {
                this._oldConnection = value;
            }
        }

        /// <summary>
        /// coldCompiledConnection goes to GetControl along with type. onlyAN becomes the control's
        /// OnlyNationalAmbient, and connectionData is handed to SetConnectionData before the
        /// datasets are loaded.
        /// </summary>
        public SelectOutputConnectionDialog(OutputConnectionEnum type, Boolean coldCompiledConnection = false, Boolean hideAN = false, Boolean onlyAN = false, ConfigDatabaseConnectionVO connectionData = null)
        {
            _type = type;

            InitializeComponent();

            _hideNationalAmbient = hideAN;

            // The cast on the next line requires dataManager to stay an
            // OutputConnectionDataManager.
            ITabDataManager dataManager = new OutputConnectionDataManager();

            ((OutputConnectionDataManager)dataManager).HideNationalAmbient = this._hideNationalAmbient;

            if (dataManager != null)
            {
                if (this.control != null)
                {
                    this.control.Dispose();
                    this.panControl.Controls.Clear();
                }

                // The data manager picks the concrete control from type and
                // coldCompiledConnection, and the cast expects that control to be an
                // OutputConnectionControl.
                control = (OutputConnectionControl)dataManager.GetControl(type, coldCompiledConnection);

                control.SetConnectionData(connectionData);
                control.HideNationalAmbient = this._hideNationalAmbient;
                control.OnlyNationalAmbient = onlyAN;
                control.RefreshDatasets(type);

                control.Width = this.panControl.Width;
                control.Height = this.panControl.Height;

                // Fill docking sizes the control to the panel once it is added, overriding the
                // width and height set above.
                control.Dock = DockStyle.Fill;

                this.panControl.Controls.Add(control);

                // Grid selection changes reuse panControl_Click, which casts its sender to
                // UltraGrid.
                control.AddSelectionEvent(new AfterSelectChangeEventHandler(panControl_Click));
                control.AddMouseDoubleClickEvent(new MouseEventHandler(MouseDoubleClicked));
            }
        }

        /// <summary>
        /// Enables Select if any selected row is a data row. Otherwise, including when nothing is
        /// selected, it is disabled.
        /// </summary>
        private void panControl_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in Utility.RowsSelecteds((UltraGrid)sender))
            {

                if (row.IsDataRow)
                {
                    btnSelect.Enabled = true;
                    return;
                }
            }

            btnSelect.Enabled = false;
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // Each case reads the connection from the control's accessor for that kind and tags
            // its ConnectionType. A refused choice still stays in _connection.
            switch (control.ConnectionSelected())
            {
                case OutputConnectionEnum.NFe:
                    // NFe, MDFe, CTe, Form and Cold are refused for a DPS job by throwing. DPS,
                    // FPS, Way, File and Database skip this check.
                    if (!_isDPSConnection)
                    {
                        _connection = control.SelectedNfeConnection();
                        _connection.ConnectionType = OutputConnectionType.NFe;
                    }
                    else
                        throw new BusinessException("Uma conexão de saída NFe é inválida para a configuração deste Job.\nUm DPS Job, aceitará apenas conexões de saída DPS!");
                    break;
                case OutputConnectionEnum.MDFe:
                    if (!_isDPSConnection)
                    {
                        _connection = control.SelectedMdfeConnection();
                        _connection.ConnectionType = OutputConnectionType.MDFe;
                    }
                    else
                        throw new BusinessException("Uma conexão de saída MDFe é inválida para a configuração deste Job.\nUm DPS Job, aceitará apenas conexões de saída DPS!");
                    break;
                case OutputConnectionEnum.CTe:
                    if (!_isDPSConnection)
                    {
                        _connection = control.SelectedCteConnection();
                        _connection.ConnectionType = OutputConnectionType.CTe;
                    }
                    else
                        throw new BusinessException("Uma conexão de saída CTe é inválida para a configuração deste Job.\nUm DPS Job, aceitará apenas conexões de saída DPS!");
                    break;
                case OutputConnectionEnum.Form:
                    if (!_isDPSConnection)
                    {
                        _connection = control.SelectedFormsConnection();
                        _connection.ConnectionType = OutputConnectionType.Form;
                    }
                    else
                        throw new BusinessException("Uma conexão de saída Forms é inválida para a configuração deste Job.\nUm DPS Job, aceitará apenas conexões de saída DPS!");
                    break;
                case OutputConnectionEnum.Cold:
                    if (!_isDPSConnection)
                    {
                        _connection = control.SelectedColdConnection();
                        // The metadata text decides whether this Cold connection fits the job's
                        // type.
                        string mFile = ((ColdConnectionVO)_connection).metadataFile;

                        // The match ignores case because the text is lowercased first. A file
                        // containing SpecialKind="CTe" becomes specialkind="cte" and passes for a
                        // CTe job, while one marked NFe fails here. Job types other than CTe, NFe
                        // and MDFe skip the metadata check.
                        if (_type == OutputConnectionEnum.CTe)
                        {
                            if (mFile.ToLower().IndexOf("specialkind=\"cte\"") < 0)
                            {
                                // A refusal still tags the type, keeps the dialog open and breaks
                                // out of the switch, which skips the compiled check below.
                                Utility.ShowInformation("O metadata desta conexão Cold não pode ser utilizado neste Job.");
                                _connection.ConnectionType = OutputConnectionType.Cold;
                                this.DialogResult = DialogResult.None;
                                break;
                            }
                        }
                        else if (_type == OutputConnectionEnum.NFe)
                        {
                            if (mFile.ToLower().IndexOf("specialkind=\"nfe\"") < 0)
                            {
                                Utility.ShowInformation("O metadata desta conexão Cold não pode ser utilizado neste Job.");
                                _connection.ConnectionType = OutputConnectionType.Cold;
                                this.DialogResult = DialogResult.None;
                                break;
                            }
                        }
                        else if (_type == OutputConnectionEnum.MDFe)
                        {
                            if (mFile.ToLower().IndexOf("specialkind=\"mdfe\"") < 0)
                            {
                                Utility.ShowInformation("O metadata desta conexão Cold não pode ser utilizado neste Job.");
                                _connection.ConnectionType = OutputConnectionType.Cold;
                                this.DialogResult = DialogResult.None;
                                break;
                            }
                        }

                        // A compiled value of 0 also keeps the dialog open, but execution goes on
                        // and the type is still set.
                        if (((ColdConnectionVO)_connection).compiled == 0)
                        {
                            this.DialogResult = DialogResult.None;
                            Utility.ShowInformation("A conexão de saída Cold precisa estar compilada para utilizá-la neste Job.");
                        }

                        _connection.ConnectionType = OutputConnectionType.Cold;
                    }

                    else
                        throw new BusinessException("Uma conexão de saída Cold é inválida para a configuração deste Job.\nUm DPS Job, aceitará apenas conexões de saída DPS!");
                    break;
                // DPS and FPS are accepted without further checks.
                case OutputConnectionEnum.DPS:
                    _connection = control.SelectedDPSConnection();
                    _connection.ConnectionType = OutputConnectionType.DPS;
                    break;
                case OutputConnectionEnum.FPS:
                    _connection = control.SelectedFPSConnection();
                    _connection.ConnectionType = OutputConnectionType.FPS;
                    break;
                case OutputConnectionEnum.Way:
                    _connection = control.SelectedWayConnection();
                    // Way connections, like Cold ones, must be compiled. Otherwise a message is
                    // shown and the dialog stays open.
                    if (!((WayConnectionVO)_connection).Compiled)
                    {
                        this.DialogResult = DialogResult.None;
                        Utility.ShowInformation("A conexão de saída para impressão controlada precisa estar compilada para utilizá-la neste Job.");
                    }
                    _connection.ConnectionType = OutputConnectionType.Way;
                    break;
                case OutputConnectionEnum.File:
                    _connection = control.SelectedFileConnection();
                    _connection.ConnectionType = OutputConnectionType.File;
                    break;
                case OutputConnectionEnum.Database:
                    _connection = control.SelectedDatabaseConnection();
                    _connection.ConnectionType = OutputConnectionType.DataBase;
                    break;
            }

            // Runs after every case. Picking the connection that is being edited, matched by id,
            // is refused even if the checks above passed.
            if (_oldConnection != null && _oldConnection.id == _connection.id)
            {
                Utility.ShowInformation("Esta conexão é a que está sendo alterada");
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Double-clicking a row goes through the same checks as pressing Select.
        /// </summary>
        private void MouseDoubleClicked(object sender, MouseEventArgs e)
        {
            btnSelect.PerformClick();
        }
    }
}
