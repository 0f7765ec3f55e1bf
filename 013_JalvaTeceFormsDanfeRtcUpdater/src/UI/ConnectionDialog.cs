/*
 * Lets the user enter a database connection either as one raw connection string or as
 * provider-specific fields, and keeps the two views in step through
 * SqlConnectionStringBuilderHelper.Parse and Build. Editing the raw text re-parses it into the
 * fields, and editing any field rebuilds the raw text. The _syncing flag breaks the loop in which
 * each update would fire the other side's change handlers. Changing the provider re-lays out the
 * visible fields and re-parses the text under the new provider. Aplicar exposes the chosen
 * Provider and ConnectionString to the caller, and Testar opens a connection off the UI thread to
 * report success or the reason for failure.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using JalvaTec.eForms.DanfeRtcUpdater.Connection;

namespace JalvaTec.eForms.DanfeRtcUpdater.UI
{
    /// <summary>
    /// Holds a provider, a raw connection string and its parsed parts. Each method copies Provider
    /// onto Parts before parsing or building, so the helper always sees the current provider.
    /// </summary>
    public sealed class ConnectionStringFormModel
    {
        public DbProviderKind Provider { get; set; }
        public string FullConnectionString { get; set; }
        public SqlConnectionParts Parts { get; set; }

        public ConnectionStringFormModel()
        {
            Provider = DbProviderKind.SqlServer;
            FullConnectionString = string.Empty;
            Parts = new SqlConnectionParts { Provider = DbProviderKind.SqlServer };
        }

        public static ConnectionStringFormModel From(string connectionString, DbProviderKind provider)
        {
            var model = new ConnectionStringFormModel
            {
                Provider = provider,
                FullConnectionString = connectionString ?? string.Empty
            };
            // Parts is parsed from the original argument, which may be null, while
            // FullConnectionString has null replaced by an empty string.
            model.Parts = SqlConnectionStringBuilderHelper.Parse(connectionString, provider);
            model.Parts.Provider = provider;
            return model;
        }

        public string BuildConnectionString()
        {
            Parts.Provider = Provider;
            var built = SqlConnectionStringBuilderHelper.Build(Parts);
            // When the parts build to blank, the trimmed raw string is returned instead, so a
            // string the fields cannot represent still survives; e.g. a blank build with
            // FullConnectionString "  Dsn=a  " returns "Dsn=a".
            return string.IsNullOrWhiteSpace(built) ? (FullConnectionString ?? string.Empty).Trim() : built;
        }

        public void SyncPartsFromFull()
        {
            // Replaces Parts with the fresh object from Parse rather than merging into the
            // existing one.
            Parts = SqlConnectionStringBuilderHelper.Parse(FullConnectionString, Provider);
            Parts.Provider = Provider;
        }

        public void SyncFullFromParts()
        {
            Parts.Provider = Provider;
            FullConnectionString = SqlConnectionStringBuilderHelper.Build(Parts);
        }
    }

    public sealed class ConnectionDialog : Form
    {
        private readonly TextBox _txtFull;
        private readonly Label _lblFullHint;
        private readonly ComboBox _cmbProvider;
        private readonly Label _lblServer;
        private readonly TextBox _txtServer;
        private readonly Label _lblHost;
        private readonly TextBox _txtHost;
        private readonly Label _lblPort;
        private readonly TextBox _txtPort;
        private readonly Label _lblInformixServer;
        private readonly TextBox _txtInformixServer;
        private readonly Label _lblDatabase;
        private readonly TextBox _txtDatabase;
        private readonly Label _lblSid;
        private readonly TextBox _txtSid;
        private readonly Label _lblUser;
        private readonly TextBox _txtUser;
        private readonly Label _lblPassword;
        private readonly TextBox _txtPassword;
        private readonly Label _lblTimeout;
        private readonly NumericUpDown _numTimeout;
        private readonly CheckBox _chkEncrypt;
        private readonly CheckBox _chkIntegrated;
        private readonly Panel _fieldsPanel;
        /// <summary>
        /// True while code, not the user, is writing into the controls. Every handler that would
        /// propagate an edit checks it and returns, so one edit causes one update instead of a
        /// ping-pong between the raw text and the fields.
        /// </summary>
        private bool _syncing;

        public string ConnectionString { get; private set; }
        public DbProviderKind Provider { get; private set; }

        public ConnectionDialog(string connectionString, DbProviderKind provider)
        {
            Text = "Configurar conexão";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(680, 580);
            BackColor = TorrelioTheme.Surface;
            Font = new Font("Segoe UI", 9F);

            var icon = TorrelioTheme.TryLoadAppIcon();
            if (icon != null)
            {
                Icon = icon;
                ShowIcon = true;
            }

            var lblTitle = new Label
            {
                Text = "Conexão com o banco",
                Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold),
                ForeColor = TorrelioTheme.TextStrong,
                Location = new Point(20, 14),
                AutoSize = true
            };

            var lblProvider = new Label { Text = "Provider", Location = new Point(22, 48), AutoSize = true };
            _cmbProvider = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(24, 68), Size = new Size(240, 23) };
            // Item order matters: CurrentProvider and the constructor map index 0, 1 and 2 to SQL
            // Server, Oracle and Informix.
            _cmbProvider.Items.AddRange(new object[]
            {
                "SQL Server (2)",
                "Oracle (3)",
                "Informix (4)"
            });
            _cmbProvider.SelectedIndexChanged += (s, e) => OnProviderChanged();

            _lblFullHint = new Label { Text = "Connection string completa (ADO.NET)", Location = new Point(22, 104), AutoSize = true };
            _txtFull = new TextBox
            {
                Location = new Point(24, 124),
                Size = new Size(632, 56),
                Multiline = true,
                ScrollBars = ScrollBars.Vertical
            };
            // Typing in the raw box re-parses it into the fields. The flag stops the field
            // handlers from rebuilding the raw text and overwriting what is being typed.
            _txtFull.TextChanged += (s, e) =>
            {
                if (_syncing)
                    return;
                _syncing = true;
                try
                {
                    var parts = SqlConnectionStringBuilderHelper.Parse(_txtFull.Text, CurrentProvider());
                    ApplyParts(parts);
                }
                finally
                {
                    _syncing = false;
                }
            };

            var lblOr = new Label
            {
                Text = "— ou preencha os campos do provider —",
                ForeColor = TorrelioTheme.TextMuted,
                Location = new Point(24, 188),
                AutoSize = true
            };

            _fieldsPanel = new Panel { Location = new Point(16, 210), Size = new Size(648, 280), BackColor = TorrelioTheme.Panel };

            _lblServer = new Label();
            _txtServer = new TextBox();
            _lblHost = new Label();
            _txtHost = new TextBox();
            _lblPort = new Label();
            _txtPort = new TextBox();
            _lblInformixServer = new Label();
            _txtInformixServer = new TextBox();
            _lblDatabase = new Label();
            _txtDatabase = new TextBox();
            _lblSid = new Label();
            _txtSid = new TextBox();
            _lblUser = new Label();
            _txtUser = new TextBox();
            _lblPassword = new Label();
            _txtPassword = new TextBox { UseSystemPasswordChar = true };
            _lblTimeout = new Label { Text = "Timeout (s)" };
            // Starts at 150 seconds, and that value stays in place whenever a parsed timeout falls
            // outside 1 to 600.
            _numTimeout = new NumericUpDown { Minimum = 1, Maximum = 600, Value = 150, Width = 90 };
            _chkEncrypt = new CheckBox { Text = "Encrypt", AutoSize = true };
            _chkIntegrated = new CheckBox { Text = "Integrated Security (Windows)", AutoSize = true };
            // Integrated security disables user and password entry and then rebuilds the raw text.
            _chkIntegrated.CheckedChanged += (s, e) =>
            {
                _txtUser.Enabled = !_chkIntegrated.Checked;
                _txtPassword.Enabled = !_chkIntegrated.Checked;
                RebuildFullFromParts();
            };

            // Any field edit rebuilds the raw string from all fields, unless a sync is already
            // running.
            foreach (var c in new Control[] { _txtServer, _txtHost, _txtPort, _txtInformixServer, _txtDatabase, _txtSid, _txtUser, _txtPassword })
                c.TextChanged += (s, e) => RebuildFullFromParts();
            _numTimeout.ValueChanged += (s, e) => RebuildFullFromParts();
            _chkEncrypt.CheckedChanged += (s, e) => RebuildFullFromParts();

            _fieldsPanel.Controls.AddRange(new Control[]
            {
                _lblServer, _txtServer, _lblHost, _txtHost, _lblPort, _txtPort,
                _lblInformixServer, _txtInformixServer, _lblDatabase, _txtDatabase,
                _lblSid, _txtSid, _lblUser, _txtUser, _lblPassword, _txtPassword,
                _lblTimeout, _numTimeout, _chkEncrypt, _chkIntegrated
            });

            var btnTest = new Button { Text = "Testar", Location = new Point(24, 520), Size = new Size(100, 32) };
            TorrelioTheme.ApplySecondaryButton(btnTest);
            btnTest.Click += async (s, e) => await TestConnectionAsync(btnTest);

            var ok = new Button { Text = "Aplicar", DialogResult = DialogResult.OK, Location = new Point(420, 520), Size = new Size(120, 32) };
            TorrelioTheme.ApplyPrimaryButton(ok);
            // The button's DialogResult closes the form with OK after this handler runs. Resetting
            // it to None keeps the dialog open when nothing usable was entered.
            ok.Click += (s, e) =>
            {
                Provider = CurrentProvider();
                ConnectionString = ResolveConnectionString();
                if (string.IsNullOrWhiteSpace(ConnectionString))
                {
                    MessageBox.Show(this, "Preencha a connection string ou os campos do provider.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    DialogResult = DialogResult.None;
                }
            };

            var cancel = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new Point(556, 520), Size = new Size(100, 32) };
            TorrelioTheme.ApplySecondaryButton(cancel);

            Controls.AddRange(new Control[]
            {
                lblTitle, lblProvider, _cmbProvider, _lblFullHint, _txtFull, lblOr, _fieldsPanel,
                btnTest, ok, cancel
            });
            AcceptButton = ok;
            CancelButton = cancel;

            // Initial population runs with the flag set, so selecting the provider, writing the
            // raw text and filling the fields trigger no rebuilds. The raw box therefore shows
            // exactly what the caller passed.
            _syncing = true;
            try
            {
                if (provider == DbProviderKind.Oracle)
                    _cmbProvider.SelectedIndex = 1;
                else if (provider == DbProviderKind.Informix)
                    _cmbProvider.SelectedIndex = 2;
                else
                    _cmbProvider.SelectedIndex = 0;
                LayoutFieldsForProvider(CurrentProvider());
                _txtFull.Text = connectionString ?? string.Empty;
                // Parse receives the original argument, which may be null, while the text box
                // received an empty string.
                ApplyParts(SqlConnectionStringBuilderHelper.Parse(connectionString, CurrentProvider()));
            }
            finally
            {
                _syncing = false;
            }
        }

        private DbProviderKind CurrentProvider()
        {
            if (_cmbProvider.SelectedIndex == 1)
                return DbProviderKind.Oracle;
            if (_cmbProvider.SelectedIndex == 2)
                return DbProviderKind.Informix;
            return DbProviderKind.SqlServer;
        }

        private void OnProviderChanged()
        {
            // Layout may fill a default port, which fires a field TextChanged; holding the flag
            // during layout stops that from rebuilding early. The previous value is then restored,
            // so a change fired during construction, when the flag is already set, stops after
            // layout.
            var wasSyncing = _syncing;
            _syncing = true;
            try
            {
                LayoutFieldsForProvider(CurrentProvider());
            }
            finally
            {
                _syncing = wasSyncing;
            }
            if (_syncing)
                return;
            _syncing = true;
            try
            {
                // Re-parses the raw text under the new provider, then regenerates the raw box from
                // whatever the fields hold afterwards, including any default port just filled in.
                var parts = SqlConnectionStringBuilderHelper.Parse(_txtFull.Text, CurrentProvider());
                ApplyParts(parts);
                _txtFull.Text = SqlConnectionStringBuilderHelper.Build(CollectParts());
            }
            finally
            {
                _syncing = false;
            }
        }

        private void LayoutFieldsForProvider(DbProviderKind provider)
        {
            // Every panel control is hidden first and only the current provider's fields are
            // placed. Hidden fields keep their text, and CollectParts still reads them.
            foreach (Control c in _fieldsPanel.Controls)
                c.Visible = false;

            // Rows are 58 pixels apart: a caption at y and its box 20 pixels below it.
            int y = 16;
            if (provider == DbProviderKind.SqlServer)
            {
                Place(_lblServer, _txtServer, "Servidor / Data Source", 16, y, 280);
                Place(_lblDatabase, _txtDatabase, "Banco / Initial Catalog", 330, y, 280);
                y += 58;
                Place(_lblUser, _txtUser, "Usuário", 16, y, 280);
                Place(_lblPassword, _txtPassword, "Senha", 330, y, 280);
                y += 58;
                _lblTimeout.Visible = true;
                _lblTimeout.Location = new Point(16, y);
                _numTimeout.Visible = true;
                _numTimeout.Location = new Point(16, y + 20);
                _chkEncrypt.Visible = true;
                _chkEncrypt.Location = new Point(140, y + 22);
                _chkIntegrated.Visible = true;
                _chkIntegrated.Location = new Point(230, y + 22);
                _lblFullHint.Text = "Connection string SQL Server (ADO.NET)";
            }
            else if (provider == DbProviderKind.Oracle)
            {
                Place(_lblHost, _txtHost, "Host", 16, y, 280);
                Place(_lblPort, _txtPort, "Porta", 330, y, 120);
                // A blank port becomes 1521 for Oracle. An existing value is kept, even one left
                // over from another provider.
                if (string.IsNullOrWhiteSpace(_txtPort.Text))
                    _txtPort.Text = "1521";
                y += 58;
                Place(_lblSid, _txtSid, "Database (SID / Service Name)", 16, y, 280);
                Place(_lblUser, _txtUser, "Usuário", 330, y, 280);
                y += 58;
                Place(_lblPassword, _txtPassword, "Senha", 16, y, 280);
                _lblFullHint.Text = "Oracle — compile em Any CPU (64-bit). EZCONNECT ou TNS DESCRIPTION=(HOST=...)(SID=...)";
            }
            else
            {
                Place(_lblHost, _txtHost, "Host", 16, y, 280);
                Place(_lblPort, _txtPort, "Porta (Service)", 330, y, 120);
                // A blank port becomes 9090 for Informix, with the same keep-existing rule as
                // Oracle.
                if (string.IsNullOrWhiteSpace(_txtPort.Text))
                    _txtPort.Text = "9090";
                y += 58;
                Place(_lblInformixServer, _txtInformixServer, "Server (INFORMIXSERVER)", 16, y, 280);
                Place(_lblDatabase, _txtDatabase, "Database / Schema", 330, y, 280);
                y += 58;
                Place(_lblUser, _txtUser, "Usuário", 16, y, 280);
                Place(_lblPassword, _txtPassword, "Senha", 330, y, 280);
                _lblFullHint.Text = "Informix — compile em x86 (32-bit). Host/Service/Server/Database/UID/Password";
            }
        }

        /// <summary>
        /// Shows a caption above its text box, 20 pixels lower, and gives the box the requested
        /// width.
        /// </summary>
        private static void Place(Label label, TextBox box, string caption, int x, int y, int width)
        {
            label.Text = caption;
            label.AutoSize = true;
            label.Visible = true;
            label.Location = new Point(x, y);
            box.Visible = true;
            box.Location = new Point(x, y + 20);
            box.Size = new Size(width, 23);
        }

        /// <summary>
        /// Skipped while another sync runs, so fields written by ApplyParts or by layout do not
        /// regenerate the raw text mid-update.
        /// </summary>
        private void RebuildFullFromParts()
        {
            if (_syncing)
                return;
            _syncing = true;
            try
            {
                _txtFull.Text = SqlConnectionStringBuilderHelper.Build(CollectParts());
            }
            finally
            {
                _syncing = false;
            }
        }

        /// <summary>
        /// Trims every text field except the password, which is taken exactly as typed.
        /// </summary>
        private SqlConnectionParts CollectParts()
        {
            return new SqlConnectionParts
            {
                Provider = CurrentProvider(),
                Server = _txtServer.Text.Trim(),
                Host = _txtHost.Text.Trim(),
                Port = _txtPort.Text.Trim(),
                InformixServer = _txtInformixServer.Text.Trim(),
                Database = _txtDatabase.Text.Trim(),
                SidOrService = _txtSid.Text.Trim(),
                UserId = _txtUser.Text.Trim(),
                Password = _txtPassword.Text,
                Timeout = (int)_numTimeout.Value,
                Encrypt = _chkEncrypt.Checked,
                IntegratedSecurity = _chkIntegrated.Checked
            };
        }

        /// <summary>
        /// Writing each control fires its change handler, so callers set _syncing first. Setting
        /// Checked fires the integrated handler only when the value actually changes, so the
        /// Enabled states are set again here directly.
        /// </summary>
        private void ApplyParts(SqlConnectionParts parts)
        {
            _txtServer.Text = parts.Server ?? string.Empty;
            _txtHost.Text = parts.Host ?? string.Empty;
            // A blank parsed port falls back to the provider default: 1521 for Oracle, 9090 for
            // Informix, and empty for SQL Server.
            _txtPort.Text = string.IsNullOrWhiteSpace(parts.Port)
                ? (CurrentProvider() == DbProviderKind.Oracle ? "1521" : CurrentProvider() == DbProviderKind.Informix ? "9090" : "")
                : parts.Port;
            _txtInformixServer.Text = parts.InformixServer ?? string.Empty;
            _txtDatabase.Text = parts.Database ?? string.Empty;
            _txtSid.Text = parts.SidOrService ?? string.Empty;
            _txtUser.Text = parts.UserId ?? string.Empty;
            _txtPassword.Text = parts.Password ?? string.Empty;
            // Out-of-range timeouts, such as 0 when the string has none or 900, leave the current
            // value. Assigning them would throw, because NumericUpDown rejects values outside 1 to
            // 600.
            if (parts.Timeout > 0 && parts.Timeout <= (int)_numTimeout.Maximum)
                _numTimeout.Value = parts.Timeout;
            _chkEncrypt.Checked = parts.Encrypt;
            _chkIntegrated.Checked = parts.IntegratedSecurity;
            _txtUser.Enabled = !_chkIntegrated.Checked;
            _txtPassword.Enabled = !_chkIntegrated.Checked;
        }

        private string ResolveConnectionString()
        {
            var provider = CurrentProvider();
            var full = (_txtFull.Text ?? string.Empty).Trim();
            // For Oracle and Informix, raw text with an '=' after its first character is returned
            // as typed, so forms the fields cannot express pass through unchanged. SQL Server
            // always goes through the fields.
            if ((provider == DbProviderKind.Informix || provider == DbProviderKind.Oracle)
                && full.IndexOf('=') > 0)
                return full;

            // Otherwise the fields are built into a string, falling back to the trimmed raw text
            // when they build to blank.
            var model = new ConnectionStringFormModel { Provider = provider, FullConnectionString = full, Parts = CollectParts() };
            return model.BuildConnectionString();
        }

        private static string FormatConnectionTestError(Exception ex, DbProviderKind provider)
        {
            if (ex == null)
                return "Falha ao testar.";

            // Recognises a 32/64-bit mismatch from the exception itself, its inner exception or
            // its message text. This covers the case where the mismatch arrives wrapped or is only
            // named in the message.
            var bad = ex as BadImageFormatException ?? ex.InnerException as BadImageFormatException;
            if (bad != null || (ex.Message != null && ex.Message.IndexOf("BadImageFormatException", StringComparison.OrdinalIgnoreCase) >= 0))
            {
                // Reports the bitness of the running process together with a platform hint for the
                // selected provider.
                var bits = Environment.Is64BitProcess ? "64 bits" : "32 bits";
                string hint;
                switch (provider)
                {
                    case DbProviderKind.Informix:
                        hint = "Para Informix, no Visual Studio escolha a plataforma x86 (Debug|x86 ou Release|x86) e reinicie.";
                        break;
                    case DbProviderKind.Oracle:
                        hint = "Para Oracle, use Any CPU (64-bit), alinhado ao Connector Settings e ao oci.dll 64-bit.";
                        break;
                    default:
                        hint = "Confira se a plataforma da solução (Any CPU / x86) combina com o cliente nativo.";
                        break;
                }

                return "Falha ao testar (" + provider + "): cliente nativo incompatível com o processo (" + bits + ")."
                    + Environment.NewLine + Environment.NewLine + hint
                    + Environment.NewLine + Environment.NewLine + "Detalhe: " + ex.Message;
            }

            return "Falha ao testar (" + provider + "): " + ex.Message;
        }

        private async Task TestConnectionAsync(Button btnTest)
        {
            // Tests the same string that Aplicar would return.
            var cs = ResolveConnectionString();
            if (string.IsNullOrWhiteSpace(cs))
            {
                MessageBox.Show(this, "Preencha a connection string ou os campos do provider.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The provider is read here on the UI thread and captured, so the worker never touches
            // the combo box.
            var provider = CurrentProvider();
            // Disabled during the test to block a second concurrent attempt; finally re-enables it
            // even after a failure.
            btnTest.Enabled = false;
            try
            {
                // Opening runs on the thread pool so a slow server does not freeze the dialog. The
                // connection is disposed right after it opens, and any exception resurfaces at the
                // await.
                await Task.Run(() =>
                {
                    using (var conn = DbConnectionFactory.Create(provider, cs))
                        conn.Open();
                });
                MessageBox.Show(this, "Conexão OK (" + provider + ").", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                var msg = FormatConnectionTestError(ex, provider);
                MessageBox.Show(this, msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                btnTest.Enabled = true;
            }
        }
    }
}
