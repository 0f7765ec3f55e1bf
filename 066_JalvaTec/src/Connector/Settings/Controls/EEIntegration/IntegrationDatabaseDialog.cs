/*
 * Edits one database integration setting in a modal dialog. The Integration setter copies a
 * DatabaseIntegrationVO into the controls with _setting raised, so the change events those
 * assignments fire do nothing. DoOperation then copies every control back into the same object and
 * asks the integration service to check it; Save is enabled only when that check passes. Each
 * change event wired in the designer goes through ValueChangedControl, which also marks the form
 * as edited for the close confirmation. The real connection string stays in DatabaseConnection
 * while the text box shows a masked copy. Integration must be assigned before the user touches any
 * control, because DoOperation writes into _database.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Core.DAL;
using JalvaTec.eForms.Connector.Settings.Controls.General;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using System.IO;
using JalvaTec.Services.Util;
using System.Linq;
using System.Security.Cryptography;

namespace JalvaTec.Connector.Settings.Controls.EEIntegration
{
    public partial class IntegrationDatabaseDialog : Form
    {
        #region Variables
        private AbstractIntegrationVO _integration;
        /// <summary>
        /// Takes and returns the object by reference, so edits made later by DoOperation are
        /// visible to the caller through the same instance.
        /// </summary>
        public AbstractIntegrationVO Integration
        {
            get { return _integration; }
            set
            {
                _integration = value;
                // A direct cast, so an integration that is not a DatabaseIntegrationVO throws
                // InvalidCastException here.
                _database = (DatabaseIntegrationVO)_integration;
                // Raised for the whole load so that each control assignment below neither marks
                // the form as edited nor runs the check half-filled.
                _setting = true;
                if (_database.Id > 0)
                    txtId.Text = _database.Id.ToString();
                txtName.Text = _database.Name;
                _provider = _database.DataBaseProvider;
                if (!string.IsNullOrEmpty(_database.ConnectionString))
                {
                    // The box shows the masked string, while DatabaseConnection keeps the full one
                    // for saving and testing.
                    txtConnection.Text = MaskPassword(_database.ConnectionString);
                    DatabaseConnection = _database.ConnectionString;
                }
                else
                {
                    txtConnection.Text = string.Empty;
                    DatabaseConnection = string.Empty;
                }
                txttablename.Text = _database.TableName;
                txtDIRepository.Text = _database.FilePath;
                // Only the exact value "txt" selects text; null, empty or any other value (for
                // example "csv") shows as "xml".
                cmbTypeFile2.Value = !string.IsNullOrEmpty(_database.TypeFile) && _database.TypeFile.Equals("txt") ? "txt" : "xml";
                cmbEncoding.Value = _database.Encoding;
                
                chkRemoveTimeZone.Checked = _database.RemoveTimeZone;
                
                chkReturnSend.Checked = _database.IntegrateReturnSend;  
                chkReturnNullify.Checked = _database.IntegrateReturnNullify;
                chkReturnDPEC.Checked = _database.IntegrateReturnDPEC;
                chkReturnError.Checked = _database.IntegrateReturnError;
                chkReturnProcEvent.Checked = _database.IntegrateReturnProcEvent;
                chkReturnCancCut.Checked = _database.IntegrateReturnCancCut;
                chkReturnConsDest.Checked = _database.IntegrateReturnConsDest;
                chkReturnCanc.Checked = _database.IntegrateReturnCancel;
                chkReturnPrint.Checked = _database.IntegrateReturnPrint;
                chkReturnRelated.Checked = _database.IntegrateReturnRelated;
                chkReturnEvent.Checked = _database.IntegrateReturnEvent;
                chkReturnADe.Checked = _database.IntegrateReturnADe;
                chkReturnEPEC.Checked = _database.IntegrateReturnEPEC;
                chkReturnAuditor.Checked = _database.IntegrateReturnAuditorNFe;
                chkReturnDFe.Checked = _database.IntegrateReturnDFe;
                chkReturnConsNaoEnc.Checked = _database.IntegrateReturnConsNaoEnc;
                chkReturnBol.Checked = _database.IntegrateReturnBol;
                chkReturnRecopi.Checked = _database.IntegrateReturnRecopi;
                chkReturnPix.Checked = _database.IntegrateReturnPix;

                // Runs while _setting is still true, so writing the token text does not write back
                // to _database.
                ValidadeToken();

                if (_database.SchemaErrorIntegrationType == SchemaErrorIntegrationType.Xml)
                    rbIntegrationTypeSchemaErrorsXml.Checked = true;
                else
                    rbIntegrationTypeSchemaErrorsText.Checked = true;

                _setting = false;

                // One write-back and check after loading, which sets Save's enabled state for the
                // loaded values.
                DoOperation();
            }
        }
      
        /// <summary>
        /// An unset token is stored as 0 and shown as an empty box. Generation is offered only when
        /// no token exists and the configured provider is not SQLite.
        /// </summary>
        private void ValidadeToken()
        {
            lblToken.Text = _database.Token.ToString() != "0" ? _database.Token.ToString() : "";

            if (lblToken.Text.Any() || RegConfig.Instance.Provider == DBProviders.SQLite )
                btnToken.Enabled = false;
            else
                btnToken.Enabled = true;
        }
        //VARIAVEIS
        IIntegrationService _service;
        /// <summary>
        /// The unmasked connection string; txtConnection can hold a masked or display-only form, so
        /// only this value reaches _database and the connection test.
        /// </summary>
        private string DatabaseConnection;
        /// <summary>
        /// Set only by user edits; FormClosing asks for confirmation when it is true.
        /// </summary>
        private bool _confirmFormClosing;
        private DatabaseIntegrationVO _database;
        /// <summary>
        /// Suppresses write-back while the Integration setter fills the controls.
        /// </summary>
        private bool _setting;
        private DBProviders _provider;
        #endregion

        #region Main Functions
        public IntegrationDatabaseDialog()
        {
            InitializeComponent();
            _service = ((IIntegrationService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Integration));
            // The ids are strings, so a combo's Value comes back as "txt", "xml" or "0".."3" and
            // is converted in DoOperation.
            DataBindComboBox();
        }

        private void DataBindComboBox()
        {
            var sources = new[] { "0", "1", "2", "3", "4" };
            var captions = new[] { "Sql Server", "Oracle", "DB2", "Informix", "MySql" };
            for (var i = 0; i < sources.Length; i++)
                dtDatabase2.Rows.Add(new object[] { sources[i], captions[i] });

            var sources2 = new[] { "txt", "xml" };
            var captions2 = new[] { "Arquivo de texto (*.txt)", "Arquivo estruturado (*.xml)" };
            for (var i = 0; i < sources2.Length; i++)
                dtFormatType2.Rows.Add(new object[] { sources2[i], captions2[i] });

            var sources3 = new[] { "0", "1", "2", "3" };
            var captions3 = new[] { "Vazio", "UTF-8", "ANSI", "ASCII" };
            for (var i = 0; i < sources3.Length; i++)
                dtEncoding.Rows.Add(new object[] { sources3[i], captions3[i] });
        }

    /// <summary>
    /// Replaces the password with the same number of asterisks. For "Server=a;Password=abc;User=u",
    /// pass is "abc" and the result ends "Password=***;User=u". Without a password key, p is -1 and
    /// the string comes back unchanged. An empty input returns string.Empty.
    /// </summary>
    private string MaskPassword(string databaseConnection)
        {
            // Offset 9 is the length of "Password=", so x points at the first password character.
            // y is the first ';' after the password, or the end of the string when none follows.
            int p = databaseConnection.IndexOf("Password", StringComparison.OrdinalIgnoreCase);
            int x = Math.Min(9 + p, databaseConnection.Length);
            int y = databaseConnection.IndexOf(";", x);
            if (y < 0)
                y = databaseConnection.Length;
            string star = string.Empty;
            string pass = string.IsNullOrEmpty(databaseConnection) || p < 0 ? string.Empty : databaseConnection.Substring(x, y - x);
            for (int i = 0; i < pass.Length; i++)
            {
                star += "*";
            }
            // The key is rebuilt from the original text, so a lower-case "password" still matches
            // in the case-sensitive Replace. Every occurrence of key plus password is replaced.
            string key = p < 0 ? "Password=" : databaseConnection.Substring(p, 8) + "=";
            if (!string.IsNullOrEmpty(databaseConnection))
                return databaseConnection.Replace(key + pass, key + star);
            return string.Empty;
        }

        /// <summary>
        /// Shared handler for every editable control, so any change re-validates immediately.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!_setting)
                _confirmFormClosing = true;

            DoOperation();
        }

        /// <summary>
        /// Copies the controls into _database, then runs the service check. The status line and
        /// Save follow the result: a BusinessException disables Save and shows its message. Other
        /// exception types are not caught here.
        /// </summary>
        private void DoOperation()
        {
            if (_setting)
                return;

            //é uma instancia de referencia, então não é necessário atualizar Integration
            _database.Name = txtName.Text;
            _database.DataBaseProvider = _provider;
            _database.ConnectionString = DatabaseConnection;
            _database.TableName = txttablename.Text;
            _database.FilePath = txtDIRepository.Text;
            _database.TypeFile = cmbTypeFile2.Value != null ? cmbTypeFile2.Value.ToString() : string.Empty;
            _database.Type = IntegrationType.Database;
            // A null selection stores 0; "2" (the ANSI row) stores 2.
            _database.Encoding = Convert.ToInt16(cmbEncoding.Value == null ? 0 : Convert.ToInt16(cmbEncoding.Value.ToString()));
            _database.RemoveTimeZone = chkRemoveTimeZone.Checked;

            _database.IntegrateReturnSend = chkReturnSend.Checked;
            _database.IntegrateReturnNullify = chkReturnNullify.Checked;
            _database.IntegrateReturnDPEC = chkReturnDPEC.Checked;
            _database.IntegrateReturnError = chkReturnError.Checked;
            _database.IntegrateReturnProcEvent = chkReturnProcEvent.Checked;
            _database.IntegrateReturnCancCut = chkReturnCancCut.Checked;
            _database.IntegrateReturnConsDest = chkReturnConsDest.Checked;
            _database.IntegrateReturnCancel = chkReturnCanc.Checked;
            _database.IntegrateReturnPrint = chkReturnPrint.Checked;
            _database.IntegrateReturnRelated = chkReturnRelated.Checked;
            _database.IntegrateReturnEvent = chkReturnEvent.Checked;
            _database.IntegrateReturnADe = chkReturnADe.Checked;
            _database.IntegrateReturnEPEC = chkReturnEPEC.Checked;
            _database.IntegrateReturnAuditorNFe = chkReturnAuditor.Checked;
            _database.IntegrateReturnDFe = chkReturnDFe.Checked;
            _database.IntegrateReturnConsNaoEnc = chkReturnConsNaoEnc.Checked;
            _database.IntegrateReturnBol = chkReturnBol.Checked;
            _database.IntegrateReturnRecopi = chkReturnRecopi.Checked;
            _database.IntegrateReturnPix = chkReturnPix.Checked;

            // An empty box stores 0, the same value ValidadeToken shows as empty.
            _database.Token = lblToken.Text == "" ? 0 : long.Parse(lblToken.Text);
            _database.SchemaErrorIntegrationType = (rbIntegrationTypeSchemaErrorsXml.Checked) ? SchemaErrorIntegrationType.Xml : SchemaErrorIntegrationType.Text;

            try
            {
                _service.CheckIntegration(_database);
                ConnectorMain.Instance.ShowMessage("Já pode ser gravado", MessageEnum.None);
                btnSave.Enabled = true;
            }
            catch (BusinessException err)
            {
                ConnectorMain.Instance.ShowMessage(err.Message, MessageEnum.Error);
                btnSave.Enabled = false;
            }
        }

        #endregion

        #region Events
        private void btnFindDirectory_Click(object sender, EventArgs e)
        {
            if (directoryDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Setting Value fires the editor's ValueChanged, so the new path reaches _database
                // through DoOperation.
                txtDIRepository.Value = directoryDialog.SelectedPath;
            }
        }

        private void btnSelectConnection_Click(object sender, EventArgs e)
        {
            SelectConnectionStringDialog form = new SelectConnectionStringDialog();
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                // Text is assigned before DatabaseConnection and _provider, so any check started
                // by this text change still sees the old connection. The explicit DoOperation at
                // the end writes the new one.
                txtConnection.Text = form.Connection.ConnectionStringForVisualize;
                DatabaseConnection = form.Connection.ConnectionString;
                _provider = form.Connection.Provider;
                //acrescentado ao final do _text, a string de conexão
                if (form.Connection.ExtraInformation != string.Empty)
                {
                    // Extra information is appended to both the shown and the stored string,
                    // keeping the two in step.
                    txtConnection.Text += ";" + form.Connection.ExtraInformation;
                    DatabaseConnection += ";" + form.Connection.ExtraInformation;
                }
                DoOperation();
            }
        }

        /// <summary>
        /// Confirmation is asked only when the dialog is not closing with OK (Save carries
        /// DialogResult.OK) and the user changed something. Otherwise the status message is
        /// cleared.
        /// </summary>
        private void IntegrationDatabaseDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK && _confirmFormClosing)
                Utility.ConfirmFormClosing(e);
            else
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
        }

        private void btnValidateConnection_Click(object sender, EventArgs e)
        {
            DataBaseInputServiceImpl impl = new DataBaseInputServiceImpl();
            DataBaseInputConnectionVO connectionVo = new DataBaseInputConnectionVO();

            // Tests the unmasked string and chosen provider, not the box text; the table name is
            // passed as well.
            connectionVo.ConnectionString = DatabaseConnection;
            connectionVo.DataBaseProvider = _provider;

            impl.ConnectionData = connectionVo;

            if (!impl.TestConnection(txttablename.Text))
            {
                Utility.ShowError("String de conexão inválida! Verifique os parâmetros corretamente");
                txtConnection.Focus();
                return;
            }

            Utility.ShowInformation("String de conexão válida!");
        }

        /// <summary>
        /// Reads _database.FilePath, which DoOperation keeps in step with the repository box.
        /// </summary>
        private void btnValidateRepository_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(_database.FilePath))
            {
                Utility.ShowError("Preencha o repositório base para fazer a validação");
                return;
            }
            if (!Directory.Exists(_database.FilePath))
            {
                // If the user declines, nothing further happens. After a successful creation no
                // confirmation message is shown.
                if (Utility.ShowQuestion("O respositório base não existe, deseja cria-lo?") == DialogResult.Yes)
                {
                    try
                    {
                        Directory.CreateDirectory(_database.FilePath);
                    }
                    catch
                    {
                        Utility.ShowError("Repositório base inválido ou inacessível");
                        return;
                    }
                }
            } 
            else
            {
                Utility.ShowInformation("Repositório base válido");
            }
        }


        #endregion

        private void btnToken_Click(object sender, EventArgs e)
        {
            // Shuffles the digits of the current tick count; the token text is later parsed as a
            // long by DoOperation.
            var valor = ScrambleWord(DateTime.Now.Ticks.ToString());
            lblToken.Text = valor;
            // A tick count has many digits, so the shuffled text is not "0" and the button turns
            // off after one token.
            btnToken.Enabled = (lblToken.Text == "0") ? true : false;
        }
        /// <summary>
        /// Draws random indexes from a cryptographic generator and builds the result by removing
        /// one character from word at each step. The modulus is length minus one, with a floor of
        /// 1. For "123" the first pick is index 0 or 1, and the final remaining character is always
        /// taken last.
        /// </summary>
        public string ScrambleWord(string word)
        {
            char[] scrambled_word = new char[word.Length];
            var buffer = new byte[4];
            int index = 0;

            using (var rand = RandomNumberGenerator.Create())
            {
                while (word.Length > 0)
                {
                    rand.GetBytes(buffer);
                    int nextLetter = (int)(BitConverter.ToUInt32(buffer, 0) % (uint)Math.Max(word.Length - 1, 1));
                    scrambled_word[index] = word[nextLetter];
                    // Removing the picked character shrinks word, which ends the loop after
                    // exactly the original length steps.
                    word = word.Substring(0, nextLetter) + word.Substring(nextLetter + 1);
                    index += 1;
                }
            }
            return new string(scrambled_word);
        }
    }
}
