/*
 * A Windows Forms screen for loading jobs from a configured database, filtering and selecting them
 * in a grid, and handing the selection to UpdateOrchestrator for a manual form update or a
 * rollback. The connection is read from the registry at startup or entered through
 * ConnectionDialog, and kept in two fields that BuildConnection turns into a ConnectionInfo for
 * each operation. Loaded rows go into _allRows, ApplyFilters copies the matching ones into
 * _viewRows, and the grid shows only _viewRows. Long operations run on the thread pool through
 * UiBusyGuard, which calls SetBusy and writes status text while they run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;
using JalvaTec.eForms.DanfeRtcUpdater.Core;
using JalvaTec.eForms.DanfeRtcUpdater.Logging;
using JalvaTec.eForms.DanfeRtcUpdater.Models;
using JalvaTec.eForms.DanfeRtcUpdater.Services;

namespace JalvaTec.eForms.DanfeRtcUpdater.UI
{
    public class MainForm : Form
    {
        /// <summary>
        /// Used in the constructor to detect the connector and in RefreshDataCenterUi to read the
        /// data-center flag.
        /// </summary>
        private readonly RegistryConnectionReader _registry = new RegistryConnectionReader();
        private readonly FileProcessLogger _logger;
        /// <summary>
        /// Every job returned by the last load; the grid never binds to this list directly.
        /// </summary>
        private readonly BindingList<JobGridRow> _allRows = new BindingList<JobGridRow>();
        /// <summary>
        /// The filtered subset bound to the grid; header check-all, selection counts and execution
        /// read only these rows, so rows hidden by a filter are never executed.
        /// </summary>
        private readonly BindingList<JobGridRow> _viewRows = new BindingList<JobGridRow>();
        private string _connectionString = string.Empty;
        private DbProviderKind _providerKind = DbProviderKind.SqlServer;
        private CheckBox _headerCheckBox;
        /// <summary>
        /// Set while SyncHeaderCheckBox changes the header state in code, so
        /// HeaderCheckBoxCheckedChanged does not treat that change as a user click and overwrite
        /// every row.
        /// </summary>
        private bool _syncingHeaderCheck;
        /// <summary>
        /// Cached by RefreshDataCenterUi and ANDed with the publish checkbox at execution, so a
        /// hidden checkbox cannot turn publishing on.
        /// </summary>
        private bool _isDataCenter;
        private LogViewerForm _logWindow;
        /// <summary>
        /// Wraps every async operation so the buttons are disabled and the status label is updated
        /// while it runs.
        /// </summary>
        private UiBusyGuard _busyGuard;
        private ToolTip _toolTips;
        private Panel _header;
        private Label _title;
        private Label _subtitle;
        private Panel _connectionGroup;
        private Button _btnConfigureConnection;
        private Label _lblConnectionSummary;
        private Label _lblConnectionCaption;
        private Button _btnLogs;
        private Label _lblIsDc;
        private Panel _filterGroup;
        private Label _lblFilters;
        private Button _btnLoadJobs;
        private TextBox _txtJobName;
        private Label _lblJobName;
        private ComboBox _cmbFormFilter;
        private Label _lblFormFilter;
        private ComboBox _cmbJobFilter;
        private Label _lblJobFilter;
        private Panel _optionsGroup;
        private Label _lblOptions;
        private Label _helpForce;
        private Label _helpDryRun;
        private Button _btnBrowsePg2;
        private TextBox _txtFormPg2;
        private Label _lblFormPg2;
        private Button _btnBrowsePg1;
        private TextBox _txtFormPg1;
        private Label _lblFormPg1;
        private CheckBox _chkPublishDc;
        private CheckBox _chkForce;
        private CheckBox _chkDryRun;
        private NumericUpDown _numPg2;
        private NumericUpDown _numPg1;
        private Label _lblPg2Items;
        private Label _lblPg1Items;
        private Button _btnRollback;
        private Button _btnExecuteSelected;
        private DataGridView _grid;
        private Label _status;
        private IContainer components = null;

        public MainForm(FileProcessLogger logger)
        {
            _logger = logger;
            InitializeComponent();
            // Built after InitializeComponent because the status lambda and SetBusy touch controls
            // that must already exist.
            _busyGuard = new UiBusyGuard(this, _logger, SetBusy, status => _status.Text = status);
            ApplyModernChrome();
            SetupHelpToolTips();
            // SelectedIndexChanged is already wired to FilterChanged, so these two lines run
            // ApplyFilters on the still-empty _allRows; the header checkbox does not exist yet, so
            // SyncHeaderCheckBox returns early, and the status label ends up reading "0 job(s) no
            // filtro atual.".
            _cmbJobFilter.SelectedIndex = 0;
            _cmbFormFilter.SelectedIndex = 0;
            ConfigureGrid();
            RefreshDataCenterUi();
            // A detected connector fills both connection fields; otherwise the form starts with an
            // empty string, and BuildConnection will refuse to run until the dialog supplies one.
            var detected = _registry.TryReadConnector();
            if (detected != null)
            {
                _connectionString = detected.ConnectionString;
                _providerKind = detected.Provider;
                _logger.Info("Conexão carregada do registro Windows (senha oculta na tela).");
            }
            else
            {
                _connectionString = string.Empty;
                _providerKind = DbProviderKind.SqlServer;
                _logger.Info("Connector não detectado — configure a conexão pelo botão.");
            }

            RefreshConnectionSummary();
            var config = UpdaterConfig.Load(AppDomain.CurrentDomain.BaseDirectory);
            // Config values replace the designer defaults of 3 and 15; the controls allow 0 to
            // 999, and NumericUpDown throws if a value outside that range is assigned.
            _numPg1.Value = (decimal)config.PortraitPage1Items;
            _numPg2.Value = (decimal)config.PortraitPage2Items;
        }

        private void ApplyModernChrome()
        {
            var icon = TorrelioTheme.TryLoadAppIcon();
            if (icon != null)
            {
                Icon = icon;
                ShowIcon = true;
            }

            TorrelioTheme.ApplyPrimaryButton(_btnConfigureConnection);
            TorrelioTheme.ApplyPrimaryButton(_btnLoadJobs);
            TorrelioTheme.ApplyPrimaryButton(_btnExecuteSelected);
            TorrelioTheme.ApplySecondaryButton(_btnLogs);
            TorrelioTheme.ApplySecondaryButton(_btnRollback);
            TorrelioTheme.ApplySecondaryButton(_btnBrowsePg1);
            TorrelioTheme.ApplySecondaryButton(_btnBrowsePg2);

            // The three section panels get the same one-pixel padding and panel color, replacing
            // the white BackColor set in the designer.
            var panelGroups = new[] { _connectionGroup, _filterGroup, _optionsGroup };
            foreach (var group in panelGroups)
            {
                group.Padding = new Padding(1);
                group.BackColor = TorrelioTheme.Panel;
            }

            // Visual header styles must be off, or the header colors and font set below are
            // ignored.
            _grid.EnableHeadersVisualStyles = false;
            _grid.ColumnHeadersDefaultCellStyle.BackColor = TorrelioTheme.Header;
            _grid.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            _grid.ColumnHeadersDefaultCellStyle.Font = new Font("Segoe UI Semibold", 9F, FontStyle.Bold);
            _grid.DefaultCellStyle.SelectionBackColor = TorrelioTheme.GridSelection;
            _grid.DefaultCellStyle.SelectionForeColor = TorrelioTheme.TextStrong;
            _grid.AlternatingRowsDefaultCellStyle.BackColor = TorrelioTheme.GridAlt;
            _grid.BackgroundColor = TorrelioTheme.Panel;
        }

        private void SetupHelpToolTips()
        {
            _toolTips.IsBalloon = true;
            _toolTips.ToolTipTitle = "Ajuda";
            _toolTips.AutoPopDelay = 20000;
            _toolTips.InitialDelay = 200;
            _toolTips.ReshowDelay = 100;
            _toolTips.ShowAlways = true;

            // The same text is attached to both the "?" label and its checkbox, so hovering either
            // one shows the help.
            _toolTips.SetToolTip(_helpDryRun,
                "Dry-run (simulação): percorre o fluxo e registra no log o que seria feito, " +
                "sem gravar no banco, sem copiar PDFs de forma definitiva e sem gerar snapshot de rollback.");
            _toolTips.SetToolTip(_chkDryRun,
                "Dry-run (simulação): percorre o fluxo e registra no log o que seria feito, " +
                "sem gravar no banco, sem copiar PDFs de forma definitiva e sem gerar snapshot de rollback.");

            _toolTips.SetToolTip(_helpForce,
                "Atualizar manual: permite atualizar os formulários novamente mesmo se a NT já tiver sido executada " +
                "(TBPARAMETERS TYPE 36 = Completed). Sem esta opção marcada, a execução manual é bloqueada quando o status já estiver Completed.");
            _toolTips.SetToolTip(_chkForce,
                "Atualizar manual: permite atualizar os formulários novamente mesmo se a NT já tiver sido executada " +
                "(TBPARAMETERS TYPE 36 = Completed). Sem esta opção marcada, a execução manual é bloqueada quando o status já estiver Completed.");

            _toolTips.SetToolTip(_btnConfigureConnection,
                "Abre a janela de conexão (provider, campos/string e teste). A senha não aparece nesta tela.");
        }

        /// <summary>
        /// Shows only the masked form of the connection string; if masking yields blank text, the
        /// label reads "(não configurada)", otherwise the provider name followed by the masked
        /// text.
        /// </summary>
        private void RefreshConnectionSummary()
        {
            var masked = SqlConnectionStringBuilderHelper.MaskForDisplay(_connectionString, _providerKind);
            _lblConnectionSummary.Text = string.IsNullOrWhiteSpace(masked)
                ? "(não configurada)"
                : _providerKind + " — " + masked;
        }

        private void BtnConfigureConnectionClick(object sender, EventArgs e)
        {
            using (var dlg = new ConnectionDialog(_connectionString, _providerKind))
            {
                // Cancelling keeps the previous connection string and provider unchanged.
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                _connectionString = dlg.ConnectionString;
                _providerKind = dlg.Provider;
                RefreshConnectionSummary();
                // Logs the masked summary from the label, not the raw connection string.
                _logger.Info("Conexão atualizada via diálogo (resumo: " + _lblConnectionSummary.Text + ").");
            }
        }

        /// <summary>
        /// Rebuilds every grid column in code and binds the grid to _viewRows; the selection
        /// checkbox column must stay at index 0, because PositionHeaderCheckBox and the
        /// CellValueChanged handler address it by that index.
        /// </summary>
        private void ConfigureGrid()
        {
            _grid.AutoGenerateColumns = false;
            _grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            _grid.ScrollBars = ScrollBars.Both;
            _grid.DataSource = _viewRows;
            _grid.Columns.Clear();

            // The only editable column; all the text columns and the dynamic-field column are
            // read-only.
            _grid.Columns.Add(new DataGridViewCheckBoxColumn
            {
                Name = "colSelected",
                DataPropertyName = "Selected",
                HeaderText = "",
                Width = 40,
                MinimumWidth = 36,
                FillWeight = 1,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None
            });

            _grid.Columns.Add(CreateFixedColumn("Id", "Id", 55));
            _grid.Columns.Add(CreateFillColumn("JobName", "Job", 140, 50));
            _grid.Columns.Add(CreateFixedColumn("JobType", "Tipo Job", 80));
            _grid.Columns.Add(CreateFillColumn("PrintType", "Tipo impressão (tpImp)", 110, 70));
            _grid.Columns.Add(CreateFixedColumn("FormLayout", "Formulário", 90));
            _grid.Columns.Add(CreateFixedColumn("ItemsPg1", "Itens PG1", 70));
            _grid.Columns.Add(CreateFixedColumn("ItemsPg2", "Itens PG2", 70));
            // Fill columns split the leftover width by weight: 140+110+160+200+200 = 810, so each
            // path column gets 200/810, about 25%, of the space not used by the fixed columns.
            _grid.Columns.Add(CreateFillColumn("PlannedAction", "Ação prevista", 160, 80));
            _grid.Columns.Add(CreateFillColumn("PathPg1", "Path PG1", 200, 60));
            _grid.Columns.Add(CreateFillColumn("PathPg2", "Path PG2", 200, 60));
            _grid.Columns.Add(new DataGridViewCheckBoxColumn
            {
                DataPropertyName = "HasDynamicField",
                HeaderText = "Dinâmico",
                Width = 70,
                MinimumWidth = 50,
                FillWeight = 1,
                ReadOnly = true,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None
            });

            // A real CheckBox is laid over the header cell of column 0 to act as check-all;
            // ThreeState allows Indeterminate to show a partial selection.
            _headerCheckBox = new CheckBox
            {
                Size = new Size(15, 15),
                ThreeState = true,
                CheckAlign = ContentAlignment.MiddleCenter,
                BackColor = Color.Transparent
            };
            _headerCheckBox.CheckedChanged += HeaderCheckBoxCheckedChanged;
            _grid.Controls.Add(_headerCheckBox);

            // The overlay is not part of the grid layout, so it has to be moved whenever column
            // widths, grid size or scrolling change.
            _grid.ColumnWidthChanged += (s, e) => PositionHeaderCheckBox();
            _grid.SizeChanged += (s, e) => PositionHeaderCheckBox();
            _grid.Scroll += (s, e) => PositionHeaderCheckBox();
            // Runs after each rebinding, for example after ApplyFilters refills _viewRows, so the
            // header state matches the new rows.
            _grid.DataBindingComplete += (s, e) =>
            {
                PositionHeaderCheckBox();
                SyncHeaderCheckBox();
            };
            // A checkbox cell stays dirty until focus leaves it; committing right away pushes the
            // click into the bound row and raises CellValueChanged, so the header updates on each
            // click.
            _grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (_grid.IsCurrentCellDirty && _grid.CurrentCell is DataGridViewCheckBoxCell)
                    _grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            _grid.CellValueChanged += (s, e) =>
            {
                // Column 0 is the selection column; RowIndex -1 is the header row and is ignored.
                if (e.ColumnIndex == 0 && e.RowIndex >= 0)
                    SyncHeaderCheckBox();
            };
            PositionHeaderCheckBox();
        }

        /// <summary>
        /// Non-filling, read-only text column; with the widths used here (55 to 90), Math.Min
        /// always gives a minimum width of 40.
        /// </summary>
        private static DataGridViewTextBoxColumn CreateFixedColumn(string property, string header, int width)
        {
            return new DataGridViewTextBoxColumn
            {
                DataPropertyName = property,
                HeaderText = header,
                Width = width,
                MinimumWidth = Math.Min(width, 40),
                FillWeight = 1,
                ReadOnly = true,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                Resizable = DataGridViewTriState.True
            };
        }

        private static DataGridViewTextBoxColumn CreateFillColumn(string property, string header, int fillWeight, int minimumWidth)
        {
            return new DataGridViewTextBoxColumn
            {
                DataPropertyName = property,
                HeaderText = header,
                MinimumWidth = minimumWidth,
                FillWeight = fillWeight,
                ReadOnly = true,
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                Resizable = DataGridViewTriState.True
            };
        }

        /// <summary>
        /// Centers the overlay in the header cell of column 0, or hides it when that cell has no
        /// visible area, for example when scrolled out of view.
        /// </summary>
        private void PositionHeaderCheckBox()
        {
            if (_headerCheckBox == null || _grid.Columns.Count == 0) return;
            var rect = _grid.GetCellDisplayRectangle(0, -1, true);
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                _headerCheckBox.Visible = false;
                return;
            }

            _headerCheckBox.Visible = true;
            // Example: a 40×24 header cell at (0,0) and a 15×15 box give (40-15)/2 = 12 and
            // (24-15)/2 = 4, so the box is placed at (12,4) by integer division.
            _headerCheckBox.Location = new Point(
                rect.X + (rect.Width - _headerCheckBox.Width) / 2,
                rect.Y + (rect.Height - _headerCheckBox.Height) / 2);
        }

        /// <summary>
        /// Applies a user click on the header to every visible row; rows filtered out of _viewRows
        /// keep their state.
        /// </summary>
        private void HeaderCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            if (_syncingHeaderCheck) return;
            // Checked is also true in the Indeterminate state, so Indeterminate is skipped here
            // rather than being treated as "select all".
            if (_headerCheckBox.CheckState == CheckState.Indeterminate) return;

            var value = _headerCheckBox.Checked;
            foreach (var row in _viewRows)
                row.Selected = value;
            // The rows are changed directly rather than through the grid, so the grid is redrawn
            // to show the new checkbox values.
            _grid.Refresh();
            _status.Text = _viewRows.Count(r => r.Selected) + " job(s) selecionado(s) no filtro atual.";
        }

        /// <summary>
        /// Recomputes the header state from the visible rows: none selected gives Unchecked, all
        /// selected gives Checked, and anything in between gives Indeterminate; for example, 2 of 5
        /// selected shows Indeterminate.
        /// </summary>
        private void SyncHeaderCheckBox()
        {
            if (_headerCheckBox == null) return;
            _syncingHeaderCheck = true;
            try
            {
                // An empty view counts as unchecked; without this check, 0 selected out of 0 rows
                // would reach the "all selected" branch.
                if (_viewRows.Count == 0)
                {
                    _headerCheckBox.CheckState = CheckState.Unchecked;
                    return;
                }

                var selected = _viewRows.Count(r => r.Selected);
                if (selected == 0) _headerCheckBox.CheckState = CheckState.Unchecked;
                else if (selected == _viewRows.Count) _headerCheckBox.CheckState = CheckState.Checked;
                else _headerCheckBox.CheckState = CheckState.Indeterminate;
            }
            finally
            {
                // Reset in finally so an early return or an exception cannot leave user clicks
                // ignored for good.
                _syncingHeaderCheck = false;
            }
        }

        private void RefreshDataCenterUi()
        {
            _isDataCenter = _registry.IsDataCenter();
            _lblIsDc.Text = "IsDataCenter: " + (_isDataCenter ? "True" : "False");
            _chkPublishDc.Visible = _isDataCenter;
            // The publish checkbox is visible and checked on data-center machines, and hidden and
            // unchecked elsewhere.
            _chkPublishDc.Checked = _isDataCenter;
        }

        /// <summary>
        /// Reuses the open log window and brings it forward; a closed window is disposed, so a new
        /// one is created.
        /// </summary>
        private void BtnLogsClick(object sender, EventArgs e)
        {
            if (_logWindow == null || _logWindow.IsDisposed)
            {
                _logWindow = new LogViewerForm(_logger);
                _logWindow.Show(this);
            }
            else
            {
                _logWindow.BringToFront();
            }
        }

        private async void BtnLoadJobsClick(object sender, EventArgs e)
        {
            await RunAsync(async () =>
            {
                // Built on the UI thread before Task.Run, so a missing connection throws before
                // any background work starts.
                var connection = BuildConnection();
                // The catalog query runs on the thread pool; the code after await resumes on the
                // UI thread, where the binding lists can be changed.
                var rows = await Task.Run(() => new JobCatalogService(connection, _logger).Load());
                _allRows.Clear();
                foreach (var r in rows) _allRows.Add(r);
                // Reapplies the current filters to the new data, which also resyncs the header
                // checkbox.
                ApplyFilters();
                _status.Text = rows.Count + " job(s) carregado(s). Use o checkbox do cabeçalho para selecionar os visíveis.";
            });
        }

        private void FilterChanged(object sender, EventArgs e)
        {
            ApplyFilters();
        }

        private void ApplyFilters()
        {
            var jobFilter = _cmbJobFilter.SelectedItem as string ?? "Todos";
            var formFilter = _cmbFormFilter.SelectedItem as string ?? "Todos";
            var nameFilter = (_txtJobName.Text ?? string.Empty).Trim();

            // Clearing and re-adding raises binding list events that rebind the grid and
            // reposition the header overlay.
            _viewRows.Clear();
            foreach (var row in JobGridFilter.Apply(_allRows, jobFilter, formFilter, nameFilter))
                _viewRows.Add(row);
            SyncHeaderCheckBox();
            _status.Text = _viewRows.Count + " job(s) no filtro atual.";
        }

        private void BtnBrowsePg1Click(object sender, EventArgs e)
        {
            BrowseFormFile(_txtFormPg1, "Selecione o formulário novo da Página 1");
        }

        private void BtnBrowsePg2Click(object sender, EventArgs e)
        {
            BrowseFormFile(_txtFormPg2, "Selecione o formulário novo da Página 2");
        }

        /// <summary>
        /// The start folder is the folder of the current path, but only if that file still exists;
        /// the chosen file replaces the text box contents only when the user clicks OK.
        /// </summary>
        private static void BrowseFormFile(TextBox target, string title)
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.Title = title;
                dlg.Filter = "Formulários PDF (*.pdf)|*.pdf|Todos os arquivos (*.*)|*.*";
                dlg.CheckFileExists = true;
                if (!string.IsNullOrWhiteSpace(target.Text) && File.Exists(target.Text))
                    dlg.InitialDirectory = Path.GetDirectoryName(target.Text);
                if (dlg.ShowDialog() == DialogResult.OK)
                    target.Text = dlg.FileName;
            }
        }

        private async void BtnExecuteSelectedClick(object sender, EventArgs e)
        {
            // Commits any checkbox edit still pending, so the selection read on the next line
            // includes the last click.
            _grid.EndEdit();
            var selected = _viewRows.Where(r => r.Selected).ToList();
            if (selected.Count == 0)
            {
                MessageBox.Show("Selecione ao menos um job no grid.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Both page forms are required for a manual run; checking for blank text first gives
            // the user a clearer message than a missing-file error.
            if (string.IsNullOrWhiteSpace(_txtFormPg1.Text) || string.IsNullOrWhiteSpace(_txtFormPg2.Text))
            {
                MessageBox.Show(
                    "Na execução manual é obrigatório selecionar o formulário novo da Página 1 e da Página 2.",
                    Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return;
            }

            if (!File.Exists(_txtFormPg1.Text) || !File.Exists(_txtFormPg2.Text))
            {
                MessageBox.Show(
                    "Arquivo PG1 ou PG2 não encontrado.",
                    Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            // Opens the log window before the run so the orchestrator's log output can be watched
            // as it happens.
            EnsureLogWindow();
            var sources = new ManualFormSources
            {
                Page1Path = _txtFormPg1.Text.Trim(),
                Page2Path = _txtFormPg2.Text.Trim()
            };

            // Inputs are checked above and outside RunAsync, so a failed check returns without
            // putting the form in the busy state.
            await RunAsync(async () =>
            {
                var orch = CreateOrchestrator();
                // The orchestrator is created on the UI thread, which runs BuildConnection there;
                // ExecuteManualJobs itself runs on the thread pool.
                var result = await Task.Run(() =>
                    orch.ExecuteManualJobs(
                        selected,
                        (int)_numPg1.Value,
                        (int)_numPg2.Value,
                        _chkDryRun.Checked,
                        _isDataCenter && _chkPublishDc.Checked,
                        sources,
                        _chkForce.Checked));
                _status.Text = result.Message;
                // A failed result is shown both on the status line and in a warning box; a
                // successful one only on the status line.
                if (!result.Success)
                    MessageBox.Show(result.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            });
        }

        private async void BtnRollbackClick(object sender, EventArgs e)
        {
            // Null means the dialog was cancelled, so nothing happens.
            var snapshotPath = PromptRollbackSnapshotPath();
            if (string.IsNullOrWhiteSpace(snapshotPath)) return;

            // TrimEnd removes a trailing separator before GetFileName, so a folder path "C:\b\x\"
            // gives "x" and not an empty label.
            var label = Directory.Exists(snapshotPath)
                ? Path.GetFileName(snapshotPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))
                : Path.GetFileName(snapshotPath);

            // Nothing is restored unless the user answers Yes.
            if (MessageBox.Show(
                    "Confirma rollback manual a partir de:\n\n" + snapshotPath + "\n\n(" + label + ")",
                    Text,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            EnsureLogWindow();
            await RunAsync(async () =>
            {
                // A separate local holds the path that the background rollback lambda uses.
                var path = snapshotPath;
                var result = await Task.Run(() => CreateOrchestrator().Rollback(RollbackKind.Manual, path));
                _status.Text = result.Message;
                if (!result.Success)
                    MessageBox.Show(result.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            });
        }

        /// <summary>
        /// Lets the user pick a rollback manifest or config snapshot and returns its path, or null
        /// on cancel.
        /// </summary>
        private string PromptRollbackSnapshotPath()
        {
            var exeDir = AppDomain.CurrentDomain.BaseDirectory;
            var config = UpdaterConfig.Load(exeDir);
            var primaryRoot = config.ResolveBackupRoot();
            // Fallback start folder: the Config folder under the executable directory.
            var secondaryRoot = Path.Combine(exeDir, "Config");

            using (var dlg = new OpenFileDialog())
            {
                dlg.Title = "Selecione o backup para rollback";
                dlg.Filter =
                    "Backup RTC (manifest.json)|manifest.json|" +
                    "Snapshots Config (*.config)|*.config|" +
                    "Todos os arquivos (*.*)|*.*";
                dlg.CheckFileExists = true;
                dlg.Multiselect = false;

                // The start folder is chosen in this order: the newest folder that holds
                // manifest.json (with that file preselected), then the configured backup root,
                // then Config, then the executable directory.
                var latestManifestFolder = RollbackManifest.FindLatestManifestFolder(primaryRoot, exeDir);
                if (!string.IsNullOrWhiteSpace(latestManifestFolder) && File.Exists(Path.Combine(latestManifestFolder, "manifest.json")))
                {
                    dlg.InitialDirectory = latestManifestFolder;
                    dlg.FileName = "manifest.json";
                }
                else if (Directory.Exists(primaryRoot))
                {
                    dlg.InitialDirectory = primaryRoot;
                }
                else if (Directory.Exists(secondaryRoot))
                {
                    dlg.InitialDirectory = secondaryRoot;
                }
                else
                {
                    dlg.InitialDirectory = exeDir;
                }

                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return null;

                return dlg.FileName;
            }
        }

        /// <summary>
        /// Like BtnLogsClick, but an already open log window is left where it is and not brought to
        /// the front.
        /// </summary>
        private void EnsureLogWindow()
        {
            if (_logWindow == null || _logWindow.IsDisposed)
            {
                _logWindow = new LogViewerForm(_logger);
                _logWindow.Show(this);
            }
        }

        /// <summary>
        /// A new orchestrator is built for each operation, so it always uses the connection
        /// settings current at that moment.
        /// </summary>
        private UpdateOrchestrator CreateOrchestrator()
        {
            return new UpdateOrchestrator(
                BuildConnection(),
                _logger,
                AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// Turns the form's connection fields into a ConnectionInfo; a blank string throws, with
        /// the message pointing to the configuration button.
        /// </summary>
        private ConnectionInfo BuildConnection()
        {
            if (string.IsNullOrWhiteSpace(_connectionString))
                throw new InvalidOperationException("Configure a conexão pelo botão \"Configurar conexão…\".");

            return new ConnectionInfo
            {
                ConnectionString = _connectionString.Trim(),
                Provider = _providerKind,
                Source = "UI",
                HasConnector = true
            };
        }

        /// <summary>
        /// All async work goes through the busy guard; what happens to an exception thrown inside
        /// the action is up to UiBusyGuard.
        /// </summary>
        private Task RunAsync(Func<Task> action)
        {
            return _busyGuard.RunAsync(action);
        }

        /// <summary>
        /// Locks only Executar, Carregar Jobs, Rollback, the connection button and the header
        /// checkbox; filters, browse buttons and logs stay usable while busy.
        /// </summary>
        private void SetBusy(bool busy)
        {
            _btnExecuteSelected.Enabled = !busy;
            _btnLoadJobs.Enabled = !busy;
            _btnRollback.Enabled = !busy;
            _btnConfigureConnection.Enabled = !busy;
            if (_headerCheckBox != null)
                _headerCheckBox.Enabled = !busy;
            Cursor = busy ? Cursors.WaitCursor : Cursors.Default;
        }

        /// <summary>
        /// components owns the tooltip; child controls are disposed by the base Form through its
        /// Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and wires the click and filter handlers; the grid
        /// columns are not defined here but added in ConfigureGrid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._toolTips = new System.Windows.Forms.ToolTip(this.components);
            this._header = new System.Windows.Forms.Panel();
            this._subtitle = new System.Windows.Forms.Label();
            this._title = new System.Windows.Forms.Label();
            this._connectionGroup = new System.Windows.Forms.Panel();
            this._btnConfigureConnection = new System.Windows.Forms.Button();
            this._lblConnectionSummary = new System.Windows.Forms.Label();
            this._lblConnectionCaption = new System.Windows.Forms.Label();
            this._btnLogs = new System.Windows.Forms.Button();
            this._lblIsDc = new System.Windows.Forms.Label();
            this._filterGroup = new System.Windows.Forms.Panel();
            this._lblFilters = new System.Windows.Forms.Label();
            this._btnLoadJobs = new System.Windows.Forms.Button();
            this._txtJobName = new System.Windows.Forms.TextBox();
            this._lblJobName = new System.Windows.Forms.Label();
            this._cmbFormFilter = new System.Windows.Forms.ComboBox();
            this._lblFormFilter = new System.Windows.Forms.Label();
            this._cmbJobFilter = new System.Windows.Forms.ComboBox();
            this._lblJobFilter = new System.Windows.Forms.Label();
            this._optionsGroup = new System.Windows.Forms.Panel();
            this._lblOptions = new System.Windows.Forms.Label();
            this._helpForce = new System.Windows.Forms.Label();
            this._helpDryRun = new System.Windows.Forms.Label();
            this._btnBrowsePg2 = new System.Windows.Forms.Button();
            this._txtFormPg2 = new System.Windows.Forms.TextBox();
            this._lblFormPg2 = new System.Windows.Forms.Label();
            this._btnBrowsePg1 = new System.Windows.Forms.Button();
            this._txtFormPg1 = new System.Windows.Forms.TextBox();
            this._lblFormPg1 = new System.Windows.Forms.Label();
            this._chkPublishDc = new System.Windows.Forms.CheckBox();
            this._chkForce = new System.Windows.Forms.CheckBox();
            this._chkDryRun = new System.Windows.Forms.CheckBox();
            this._numPg2 = new System.Windows.Forms.NumericUpDown();
            this._numPg1 = new System.Windows.Forms.NumericUpDown();
            this._lblPg2Items = new System.Windows.Forms.Label();
            this._lblPg1Items = new System.Windows.Forms.Label();
            this._btnRollback = new System.Windows.Forms.Button();
            this._btnExecuteSelected = new System.Windows.Forms.Button();
            this._grid = new System.Windows.Forms.DataGridView();
            this._status = new System.Windows.Forms.Label();
            this._header.SuspendLayout();
            this._connectionGroup.SuspendLayout();
            this._filterGroup.SuspendLayout();
            this._optionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this._numPg2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this._numPg1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this._grid).BeginInit();
            this.SuspendLayout();
            //
            // _header
            //
            this._header.BackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this._header.Controls.Add(this._subtitle);
            this._header.Controls.Add(this._title);
            this._header.Dock = System.Windows.Forms.DockStyle.Top;
            this._header.Location = new System.Drawing.Point(0, 0);
            this._header.Name = "_header";
            this._header.Size = new System.Drawing.Size(1184, 72);
            this._header.TabIndex = 5;
            //
            // _subtitle
            //
            this._subtitle.AutoSize = true;
            this._subtitle.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._subtitle.ForeColor = System.Drawing.Color.FromArgb(210, 225, 245);
            this._subtitle.Location = new System.Drawing.Point(20, 42);
            this._subtitle.Name = "_subtitle";
            this._subtitle.Size = new System.Drawing.Size(99, 15);
            this._subtitle.TabIndex = 0;
            this._subtitle.Text = "Execução manual";
            //
            // _title
            //
            this._title.AutoSize = true;
            this._title.Font = new System.Drawing.Font("Segoe UI Semibold", 15F, System.Drawing.FontStyle.Bold);
            this._title.ForeColor = System.Drawing.Color.White;
            this._title.Location = new System.Drawing.Point(18, 12);
            this._title.Name = "_title";
            this._title.Size = new System.Drawing.Size(193, 28);
            this._title.TabIndex = 1;
            this._title.Text = "DANFE RTC Updater";
            //
            // _connectionGroup
            //
            this._connectionGroup.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this._connectionGroup.BackColor = System.Drawing.Color.White;
            this._connectionGroup.Controls.Add(this._btnConfigureConnection);
            this._connectionGroup.Controls.Add(this._lblConnectionSummary);
            this._connectionGroup.Controls.Add(this._lblConnectionCaption);
            this._connectionGroup.Controls.Add(this._btnLogs);
            this._connectionGroup.Controls.Add(this._lblIsDc);
            this._connectionGroup.Location = new System.Drawing.Point(16, 84);
            this._connectionGroup.Name = "_connectionGroup";
            this._connectionGroup.Size = new System.Drawing.Size(1152, 78);
            this._connectionGroup.TabIndex = 4;
            //
            // _btnConfigureConnection
            //
            this._btnConfigureConnection.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._btnConfigureConnection.BackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this._btnConfigureConnection.FlatAppearance.BorderSize = 0;
            this._btnConfigureConnection.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnConfigureConnection.ForeColor = System.Drawing.Color.White;
            this._btnConfigureConnection.Location = new System.Drawing.Point(830, 28);
            this._btnConfigureConnection.Name = "_btnConfigureConnection";
            this._btnConfigureConnection.Size = new System.Drawing.Size(150, 30);
            this._btnConfigureConnection.TabIndex = 0;
            this._btnConfigureConnection.Text = "Configurar conexão…";
            this._btnConfigureConnection.UseVisualStyleBackColor = false;
            this._btnConfigureConnection.Click += new System.EventHandler(this.BtnConfigureConnectionClick);
            //
            // _lblConnectionSummary
            //
            this._lblConnectionSummary.AutoSize = true;
            this._lblConnectionSummary.ForeColor = System.Drawing.Color.FromArgb(100, 116, 139);
            this._lblConnectionSummary.Location = new System.Drawing.Point(14, 36);
            this._lblConnectionSummary.Name = "_lblConnectionSummary";
            this._lblConnectionSummary.Size = new System.Drawing.Size(102, 15);
            this._lblConnectionSummary.TabIndex = 1;
            this._lblConnectionSummary.Text = "(não configurada)";
            //
            // _lblConnectionCaption
            //
            this._lblConnectionCaption.AutoSize = true;
            this._lblConnectionCaption.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold);
            this._lblConnectionCaption.ForeColor = System.Drawing.Color.FromArgb(30, 41, 59);
            this._lblConnectionCaption.Location = new System.Drawing.Point(14, 12);
            this._lblConnectionCaption.Name = "_lblConnectionCaption";
            this._lblConnectionCaption.Size = new System.Drawing.Size(53, 15);
            this._lblConnectionCaption.TabIndex = 2;
            this._lblConnectionCaption.Text = "Conexão";
            //
            // _btnLogs
            //
            this._btnLogs.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._btnLogs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnLogs.Location = new System.Drawing.Point(1000, 28);
            this._btnLogs.Name = "_btnLogs";
            this._btnLogs.Size = new System.Drawing.Size(136, 30);
            this._btnLogs.TabIndex = 3;
            this._btnLogs.Text = "Abrir logs";
            this._btnLogs.Click += new System.EventHandler(this.BtnLogsClick);
            //
            // _lblIsDc
            //
            this._lblIsDc.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._lblIsDc.AutoSize = true;
            this._lblIsDc.ForeColor = System.Drawing.Color.FromArgb(100, 116, 139);
            this._lblIsDc.Location = new System.Drawing.Point(700, 36);
            this._lblIsDc.Name = "_lblIsDc";
            this._lblIsDc.Size = new System.Drawing.Size(92, 15);
            this._lblIsDc.TabIndex = 4;
            this._lblIsDc.Text = "IsDataCenter: —";
            //
            // _filterGroup
            //
            this._filterGroup.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this._filterGroup.BackColor = System.Drawing.Color.White;
            this._filterGroup.Controls.Add(this._lblFilters);
            this._filterGroup.Controls.Add(this._btnLoadJobs);
            this._filterGroup.Controls.Add(this._txtJobName);
            this._filterGroup.Controls.Add(this._lblJobName);
            this._filterGroup.Controls.Add(this._cmbFormFilter);
            this._filterGroup.Controls.Add(this._lblFormFilter);
            this._filterGroup.Controls.Add(this._cmbJobFilter);
            this._filterGroup.Controls.Add(this._lblJobFilter);
            this._filterGroup.Location = new System.Drawing.Point(16, 174);
            this._filterGroup.Name = "_filterGroup";
            this._filterGroup.Size = new System.Drawing.Size(1152, 64);
            this._filterGroup.TabIndex = 3;
            //
            // _lblFilters
            //
            this._lblFilters.AutoSize = true;
            this._lblFilters.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold);
            this._lblFilters.ForeColor = System.Drawing.Color.FromArgb(30, 41, 59);
            this._lblFilters.Location = new System.Drawing.Point(14, 8);
            this._lblFilters.Name = "_lblFilters";
            this._lblFilters.Size = new System.Drawing.Size(39, 15);
            this._lblFilters.TabIndex = 0;
            this._lblFilters.Text = "Filtros";
            //
            // _btnLoadJobs
            //
            this._btnLoadJobs.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._btnLoadJobs.BackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this._btnLoadJobs.FlatAppearance.BorderSize = 0;
            this._btnLoadJobs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnLoadJobs.ForeColor = System.Drawing.Color.White;
            this._btnLoadJobs.Location = new System.Drawing.Point(1006, 28);
            this._btnLoadJobs.Name = "_btnLoadJobs";
            this._btnLoadJobs.Size = new System.Drawing.Size(130, 30);
            this._btnLoadJobs.TabIndex = 1;
            this._btnLoadJobs.Text = "Carregar Jobs";
            this._btnLoadJobs.UseVisualStyleBackColor = false;
            this._btnLoadJobs.Click += new System.EventHandler(this.BtnLoadJobsClick);
            //
            // _txtJobName
            //
            this._txtJobName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this._txtJobName.Location = new System.Drawing.Point(495, 32);
            this._txtJobName.Name = "_txtJobName";
            this._txtJobName.Size = new System.Drawing.Size(495, 23);
            this._txtJobName.TabIndex = 2;
            this._txtJobName.TextChanged += new System.EventHandler(this.FilterChanged);
            //
            // _lblJobName
            //
            this._lblJobName.AutoSize = true;
            this._lblJobName.Location = new System.Drawing.Point(425, 36);
            this._lblJobName.Name = "_lblJobName";
            this._lblJobName.Size = new System.Drawing.Size(61, 15);
            this._lblJobName.TabIndex = 3;
            this._lblJobName.Text = "Nome Job";
            //
            // _cmbFormFilter
            //
            this._cmbFormFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbFormFilter.Items.AddRange(new object[] {
            "Todos",
            "Retrato",
            "Paisagem",
            "Simplificado",
            "Sem DANFE"});
            this._cmbFormFilter.Location = new System.Drawing.Point(275, 32);
            this._cmbFormFilter.Name = "_cmbFormFilter";
            this._cmbFormFilter.Size = new System.Drawing.Size(130, 23);
            this._cmbFormFilter.TabIndex = 4;
            this._cmbFormFilter.SelectedIndexChanged += new System.EventHandler(this.FilterChanged);
            //
            // _lblFormFilter
            //
            this._lblFormFilter.AutoSize = true;
            this._lblFormFilter.Location = new System.Drawing.Point(210, 36);
            this._lblFormFilter.Name = "_lblFormFilter";
            this._lblFormFilter.Size = new System.Drawing.Size(65, 15);
            this._lblFormFilter.TabIndex = 5;
            this._lblFormFilter.Text = "Formulário";
            //
            // _cmbJobFilter
            //
            this._cmbJobFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbJobFilter.Items.AddRange(new object[] {
            "Todos",
            "Emissão",
            "Recepção"});
            this._cmbJobFilter.Location = new System.Drawing.Point(70, 32);
            this._cmbJobFilter.Name = "_cmbJobFilter";
            this._cmbJobFilter.Size = new System.Drawing.Size(120, 23);
            this._cmbJobFilter.TabIndex = 6;
            this._cmbJobFilter.SelectedIndexChanged += new System.EventHandler(this.FilterChanged);
            //
            // _lblJobFilter
            //
            this._lblJobFilter.AutoSize = true;
            this._lblJobFilter.Location = new System.Drawing.Point(14, 36);
            this._lblJobFilter.Name = "_lblJobFilter";
            this._lblJobFilter.Size = new System.Drawing.Size(52, 15);
            this._lblJobFilter.TabIndex = 7;
            this._lblJobFilter.Text = "Tipo Job";
            //
            // _optionsGroup
            //
            this._optionsGroup.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this._optionsGroup.BackColor = System.Drawing.Color.White;
            this._optionsGroup.Controls.Add(this._lblOptions);
            this._optionsGroup.Controls.Add(this._helpForce);
            this._optionsGroup.Controls.Add(this._helpDryRun);
            this._optionsGroup.Controls.Add(this._btnBrowsePg2);
            this._optionsGroup.Controls.Add(this._txtFormPg2);
            this._optionsGroup.Controls.Add(this._lblFormPg2);
            this._optionsGroup.Controls.Add(this._btnBrowsePg1);
            this._optionsGroup.Controls.Add(this._txtFormPg1);
            this._optionsGroup.Controls.Add(this._lblFormPg1);
            this._optionsGroup.Controls.Add(this._chkPublishDc);
            this._optionsGroup.Controls.Add(this._chkForce);
            this._optionsGroup.Controls.Add(this._chkDryRun);
            this._optionsGroup.Controls.Add(this._numPg2);
            this._optionsGroup.Controls.Add(this._numPg1);
            this._optionsGroup.Controls.Add(this._lblPg2Items);
            this._optionsGroup.Controls.Add(this._lblPg1Items);
            this._optionsGroup.Controls.Add(this._btnRollback);
            this._optionsGroup.Controls.Add(this._btnExecuteSelected);
            this._optionsGroup.Location = new System.Drawing.Point(16, 250);
            this._optionsGroup.Name = "_optionsGroup";
            this._optionsGroup.Size = new System.Drawing.Size(1152, 121);
            this._optionsGroup.TabIndex = 2;
            //
            // _lblOptions
            //
            this._lblOptions.AutoSize = true;
            this._lblOptions.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold);
            this._lblOptions.ForeColor = System.Drawing.Color.FromArgb(30, 41, 59);
            this._lblOptions.Location = new System.Drawing.Point(14, 8);
            this._lblOptions.Name = "_lblOptions";
            this._lblOptions.Size = new System.Drawing.Size(218, 15);
            this._lblOptions.TabIndex = 0;
            this._lblOptions.Text = "Formulários novos (manual) e execução";
            //
            // _helpForce
            //
            this._helpForce.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._helpForce.AutoSize = true;
            this._helpForce.Cursor = System.Windows.Forms.Cursors.Help;
            this._helpForce.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold);
            this._helpForce.ForeColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this._helpForce.Location = new System.Drawing.Point(1002, 54);
            this._helpForce.Name = "_helpForce";
            this._helpForce.Size = new System.Drawing.Size(12, 15);
            this._helpForce.TabIndex = 1;
            this._helpForce.Text = "?";
            //
            // _helpDryRun
            //
            this._helpDryRun.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._helpDryRun.AutoSize = true;
            this._helpDryRun.Cursor = System.Windows.Forms.Cursors.Help;
            this._helpDryRun.Font = new System.Drawing.Font("Segoe UI Semibold", 9F, System.Drawing.FontStyle.Bold);
            this._helpDryRun.ForeColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this._helpDryRun.Location = new System.Drawing.Point(954, 32);
            this._helpDryRun.Name = "_helpDryRun";
            this._helpDryRun.Size = new System.Drawing.Size(12, 15);
            this._helpDryRun.TabIndex = 2;
            this._helpDryRun.Text = "?";
            //
            // _btnBrowsePg2
            //
            this._btnBrowsePg2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._btnBrowsePg2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnBrowsePg2.Location = new System.Drawing.Point(640, 64);
            this._btnBrowsePg2.Name = "_btnBrowsePg2";
            this._btnBrowsePg2.Size = new System.Drawing.Size(110, 28);
            this._btnBrowsePg2.TabIndex = 3;
            this._btnBrowsePg2.Text = "Selecionar…";
            this._btnBrowsePg2.Click += new System.EventHandler(this.BtnBrowsePg2Click);
            //
            // _txtFormPg2
            //
            this._txtFormPg2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this._txtFormPg2.Location = new System.Drawing.Point(110, 66);
            this._txtFormPg2.Name = "_txtFormPg2";
            this._txtFormPg2.Size = new System.Drawing.Size(520, 23);
            this._txtFormPg2.TabIndex = 4;
            //
            // _lblFormPg2
            //
            this._lblFormPg2.AutoSize = true;
            this._lblFormPg2.Location = new System.Drawing.Point(14, 70);
            this._lblFormPg2.Name = "_lblFormPg2";
            this._lblFormPg2.Size = new System.Drawing.Size(89, 15);
            this._lblFormPg2.TabIndex = 5;
            this._lblFormPg2.Text = "Formulário PG2";
            //
            // _btnBrowsePg1
            //
            this._btnBrowsePg1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._btnBrowsePg1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnBrowsePg1.Location = new System.Drawing.Point(640, 30);
            this._btnBrowsePg1.Name = "_btnBrowsePg1";
            this._btnBrowsePg1.Size = new System.Drawing.Size(110, 28);
            this._btnBrowsePg1.TabIndex = 6;
            this._btnBrowsePg1.Text = "Selecionar…";
            this._btnBrowsePg1.Click += new System.EventHandler(this.BtnBrowsePg1Click);
            //
            // _txtFormPg1
            //
            this._txtFormPg1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this._txtFormPg1.Location = new System.Drawing.Point(110, 32);
            this._txtFormPg1.Name = "_txtFormPg1";
            this._txtFormPg1.Size = new System.Drawing.Size(520, 23);
            this._txtFormPg1.TabIndex = 7;
            //
            // _lblFormPg1
            //
            this._lblFormPg1.AutoSize = true;
            this._lblFormPg1.Location = new System.Drawing.Point(14, 36);
            this._lblFormPg1.Name = "_lblFormPg1";
            this._lblFormPg1.Size = new System.Drawing.Size(89, 15);
            this._lblFormPg1.TabIndex = 8;
            this._lblFormPg1.Text = "Formulário PG1";
            //
            // _chkPublishDc
            //
            this._chkPublishDc.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._chkPublishDc.AutoSize = true;
            this._chkPublishDc.Location = new System.Drawing.Point(881, 79);
            this._chkPublishDc.Name = "_chkPublishDc";
            this._chkPublishDc.Size = new System.Drawing.Size(96, 19);
            this._chkPublishDc.TabIndex = 9;
            this._chkPublishDc.Text = "Publicar (DC)";
            //
            // _chkForce
            //
            this._chkForce.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._chkForce.AutoSize = true;
            this._chkForce.Location = new System.Drawing.Point(881, 54);
            this._chkForce.Name = "_chkForce";
            this._chkForce.Size = new System.Drawing.Size(115, 19);
            this._chkForce.TabIndex = 10;
            this._chkForce.Text = "Atualizar manual";
            //
            // _chkDryRun
            //
            this._chkDryRun.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._chkDryRun.AutoSize = true;
            this._chkDryRun.Location = new System.Drawing.Point(881, 29);
            this._chkDryRun.Name = "_chkDryRun";
            this._chkDryRun.Size = new System.Drawing.Size(67, 19);
            this._chkDryRun.TabIndex = 11;
            this._chkDryRun.Text = "Dry-run";
            //
            // _numPg2
            //
            this._numPg2.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._numPg2.Location = new System.Drawing.Point(805, 66);
            this._numPg2.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this._numPg2.Name = "_numPg2";
            this._numPg2.Size = new System.Drawing.Size(70, 23);
            this._numPg2.TabIndex = 12;
            this._numPg2.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            //
            // _numPg1
            //
            this._numPg1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._numPg1.Location = new System.Drawing.Point(805, 32);
            this._numPg1.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this._numPg1.Name = "_numPg1";
            this._numPg1.Size = new System.Drawing.Size(70, 23);
            this._numPg1.TabIndex = 13;
            this._numPg1.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            //
            // _lblPg2Items
            //
            this._lblPg2Items.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._lblPg2Items.AutoSize = true;
            this._lblPg2Items.Location = new System.Drawing.Point(770, 70);
            this._lblPg2Items.Name = "_lblPg2Items";
            this._lblPg2Items.Size = new System.Drawing.Size(32, 15);
            this._lblPg2Items.TabIndex = 14;
            this._lblPg2Items.Text = "Itens";
            //
            // _lblPg1Items
            //
            this._lblPg1Items.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._lblPg1Items.AutoSize = true;
            this._lblPg1Items.Location = new System.Drawing.Point(770, 36);
            this._lblPg1Items.Name = "_lblPg1Items";
            this._lblPg1Items.Size = new System.Drawing.Size(32, 15);
            this._lblPg1Items.TabIndex = 15;
            this._lblPg1Items.Text = "Itens";
            //
            // _btnRollback
            //
            this._btnRollback.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._btnRollback.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnRollback.Location = new System.Drawing.Point(1029, 29);
            this._btnRollback.Name = "_btnRollback";
            this._btnRollback.Size = new System.Drawing.Size(101, 28);
            this._btnRollback.TabIndex = 16;
            this._btnRollback.Text = "Rollback";
            this._btnRollback.Click += new System.EventHandler(this.BtnRollbackClick);
            //
            // _btnExecuteSelected
            //
            this._btnExecuteSelected.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this._btnExecuteSelected.BackColor = System.Drawing.Color.FromArgb(21, 101, 192);
            this._btnExecuteSelected.FlatAppearance.BorderSize = 0;
            this._btnExecuteSelected.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnExecuteSelected.ForeColor = System.Drawing.Color.White;
            this._btnExecuteSelected.Location = new System.Drawing.Point(1029, 64);
            this._btnExecuteSelected.Name = "_btnExecuteSelected";
            this._btnExecuteSelected.Size = new System.Drawing.Size(101, 30);
            this._btnExecuteSelected.TabIndex = 17;
            this._btnExecuteSelected.Text = "Executar";
            this._btnExecuteSelected.UseVisualStyleBackColor = false;
            this._btnExecuteSelected.Click += new System.EventHandler(this.BtnExecuteSelectedClick);
            //
            // _grid
            //
            this._grid.AllowUserToAddRows = false;
            this._grid.AllowUserToDeleteRows = false;
            this._grid.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this._grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._grid.BackgroundColor = System.Drawing.Color.White;
            this._grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._grid.Location = new System.Drawing.Point(16, 377);
            this._grid.MultiSelect = false;
            this._grid.Name = "_grid";
            this._grid.RowHeadersVisible = false;
            this._grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._grid.Size = new System.Drawing.Size(1152, 253);
            this._grid.TabIndex = 1;
            //
            // _status
            //
            this._status.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this._status.ForeColor = System.Drawing.Color.FromArgb(100, 116, 139);
            this._status.Location = new System.Drawing.Point(16, 640);
            this._status.Name = "_status";
            this._status.Size = new System.Drawing.Size(1152, 20);
            this._status.TabIndex = 0;
            this._status.Text = "Configure a conexão e carregue os jobs para iniciar.";
            //
            // MainForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(246, 248, 252);
            this.ClientSize = new System.Drawing.Size(1184, 670);
            this.Controls.Add(this._status);
            this.Controls.Add(this._grid);
            this.Controls.Add(this._optionsGroup);
            this.Controls.Add(this._filterGroup);
            this.Controls.Add(this._connectionGroup);
            this.Controls.Add(this._header);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.MinimumSize = new System.Drawing.Size(1100, 680);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "JalvaTec eForms — DANFE RTC Updater";
            this._header.ResumeLayout(false);
            this._header.PerformLayout();
            this._connectionGroup.ResumeLayout(false);
            this._connectionGroup.PerformLayout();
            this._filterGroup.ResumeLayout(false);
            this._filterGroup.PerformLayout();
            this._optionsGroup.ResumeLayout(false);
            this._optionsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this._numPg2).EndInit();
            ((System.ComponentModel.ISupportInitialize)this._numPg1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this._grid).EndInit();
            this.ResumeLayout(false);
        }
    }
}
