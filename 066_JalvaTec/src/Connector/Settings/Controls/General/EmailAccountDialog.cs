/*
 * Edits one email account record in a modal form. The EmailAccount setter copies the record into
 * the text boxes. After that, every edit, lookup or authentication goes through DoOperation, which
 * writes the boxes back to the record, asks the email service to check it, and enables Save only
 * when that check passes. The server's protocol decides which credential panel shows, and the
 * fields of the other protocols are cleared. Changing the email or Gmail credentials away from
 * their loaded values marks Gmail OAuth invalid, and btnAutenticar authorizes again on a worker
 * task.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Service;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Email;
using System;
using System.ComponentModel;
using System.Windows.Forms;

using CustomPanel = JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe.CustomPanel;
namespace JalvaTec.Connector.Settings.Controls.General
{
    using System.Threading.Tasks;
    using JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe;
    using JalvaTec.eForms.GoogleMail;

    public class EmailAccountDialog : Form
    {
        #region Constructors

        public EmailAccountDialog()
        {
            InitializeComponent();
            // Both explicit casts throw InvalidCastException if the factory or the returned
            // service has another type.
            _service = (IEmailService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.Email);
            _torrelioGmailService = new TorrelioGmailService();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// This must be set before any field changes, because every handler reads _emailAccount and
        /// ConfigXml without a null check.
        /// </summary>
        public EmailAccountVO EmailAccount
        {
            get
            {
                return _emailAccount;
            }
            set
            {
                // While _setting is true, the ValueChanged events raised by filling each box skip
                // DoOperation and do not count as user edits.
                _setting = true;
                _emailAccount = value;
                // The base values are captured before the boxes are filled, so ValidateGmailOAuth
                // calls raised by filling compare against the loaded values.
                _emailBase = _emailAccount.Email;
                _gmailCredentialsBase = _emailAccount.GmailCredentials;
                txtEmail.Text = _emailAccount.Email;
                txtUser.Text = _emailAccount.User;
                txtDomain.Text = _emailAccount.Domain;
                txtDisplayName.Text = _emailAccount.DisplayName;
                txtPassword.Text = _emailAccount.Password;
                txtIntervalBetweenEmailConsult.Text = _emailAccount.ConfigXml.IntervalBetweenEmailConsult.ToString();
                txtTenantID.Text = _emailAccount.TenantID;
                txtClientID.Text = _emailAccount.ClientID;
                txtClientSecret.Text = _emailAccount.ClientSecret;
                txtGmailCredentials.Text = _emailAccount.GmailCredentials;
                if (_emailAccount.Server != null)
                {
                    txtServer.Text = _emailAccount.Server.Name;
                }
                if (_emailAccount.BodySubject != null)
                {
                    txtBodySubject.Text = _emailAccount.BodySubject.Name;
                }
                // An Id of zero or less marks an unsaved record and leaves txtId blank.
                if (_emailAccount.Id > 0)
                {
                    txtId.Text = _emailAccount.Id.ToString();
                }
                // The panel choice runs while _setting is still true. DoOperation then copies the
                // boxes back, so fields cleared for the inactive protocol are also cleared on the
                // record.
                ChangePanelBasedOnProtocol();
                _setting = false;
                DoOperation();
            }
        }

        #endregion

        #region Private Members

        private EmailAccountVO _emailAccount;
        private IEmailService _service;
        private bool _setting = false;
        /// <summary>
        /// This is set only by edits made after loading, so opening and closing the dialog
        /// untouched never asks for confirmation.
        /// </summary>
        private bool _confirmFormClosing = false;
        private TorrelioGmailService _torrelioGmailService;

        #endregion

        #region Operation

        private string _emailBase
        {
            get;
            set;
        }

        private string _gmailCredentialsBase
        {
            get;
            set;
        }

        /// <summary>
        /// This is the single sync point: boxes go to the record, then validation sets btnSave. It
        /// returns at once while the setter is filling boxes.
        /// </summary>
        private void DoOperation()
        {
            if (_setting)
            {
                return;
            }

            short intervalBetweenEmailConsult;
            // If the filtered text is empty or outside short's range, TryParse leaves 0, and 0 is
            // what gets stored. The box's MaxLength of 3 keeps typed values within range.
            short.TryParse(txtIntervalBetweenEmailConsult.Text.OnlyNumerics(), out intervalBetweenEmailConsult);

            _emailAccount.Email = txtEmail.Text;
            _emailAccount.User = txtUser.Text;
            _emailAccount.Domain = txtDomain.Text;
            _emailAccount.ConfigXml.IntervalBetweenEmailConsult = intervalBetweenEmailConsult;
            _emailAccount.DisplayName = txtDisplayName.Text;
            _emailAccount.Password = txtPassword.Text;
            _emailAccount.TenantID = txtTenantID.Text;
            _emailAccount.ClientID = txtClientID.Text;
            _emailAccount.ClientSecret = txtClientSecret.Text;
            _emailAccount.GmailCredentials = txtGmailCredentials.Text;

            // Authentication needs both an address and the JSON credentials. For example, an email
            // with empty credentials leaves btnAutenticar disabled.
            if (string.IsNullOrEmpty(txtGmailCredentials.Text) || string.IsNullOrEmpty(txtEmail.Text))
            {
                btnAutenticar.Enabled = false;
            }
            else
            {
                btnAutenticar.Enabled = true;
            }

            try
            {
                // The service reports an invalid account by throwing BusinessException. Its
                // message is shown and Save is disabled. Any other exception type is not caught
                // here.
                _service.CheckEmailAccount(_emailAccount);
                ConnectorMain.Instance.ShowMessage("A conta de e-mail já pode ser gravada", MessageEnum.Information);
                btnSave.Enabled = true;
            }
            catch (eForms.VO.BusinessException e)
            {
                ConnectorMain.Instance.ShowMessage(e.Message, MessageEnum.Error);
                btnSave.Enabled = false;
            }

            // The four boxes are re-enabled on every pass, so nothing in this form leaves them
            // disabled.
            this.enableFieldsEmail();
        }

        private void enableFieldsEmail()
        {
            txtBodySubject.Enabled = true;
            txtDomain.Enabled = true;
            txtPassword.Enabled = true;
            txtDisplayName.Enabled = true;
        }

        #endregion

        #region Event Handler
        /// <summary>
        /// This handler is shared by most text boxes. It marks a user edit, then resynchronises.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (_setting == false)
            {
                _confirmFormClosing = true;
            }

            DoOperation();
        }

        private void EmailAccountDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Confirmation is asked only when the user edited something and the form is closing
            // without OK. The OK result comes from btnSave's DialogResult. Otherwise the status
            // message is cleared.
            if (DialogResult != DialogResult.OK && _confirmFormClosing == true)
            {
                Settings.Util.Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
        }

        #endregion

        #region Action
        private void btnFindBodySubject_Click(object sender, EventArgs e)
        {
            EmailBodySubjectSelectionDialog dialog = new EmailBodySubjectSelectionDialog();
            // Cancelling the picker keeps the previous body/subject, but DoOperation still runs.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                _emailAccount.BodySubject = dialog.BodySubject;
                txtBodySubject.Text = _emailAccount.BodySubject.Name;
            }

            DoOperation();
        }

        private void btnFindServer_Click(object sender, EventArgs e)
        {
            EmailServerSelectionDialog dialog = new EmailServerSelectionDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                _emailAccount.Server = dialog.EmailServer;
                txtServer.Text = _emailAccount.Server.Name;
            }
    
            // The panel is recomputed even when the picker is cancelled, so fields of the inactive
            // protocol are cleared again.
            ChangePanelBasedOnProtocol();
            DoOperation();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// GraphApi and GmailOAuth each show their own panel and clear user, domain and password.
        /// Any other case hides both panels and clears the tenant, client, secret and Gmail
        /// credential boxes. Outside loading, each cleared box raises ValueChanged and so triggers
        /// DoOperation.
        /// </summary>
        private void ChangePanelBasedOnProtocol()
        {
            if (_emailAccount.Server?.Protocol != null)
            {
                switch (_emailAccount.Server.Protocol)
                {
                    case Protocol.GraphApi:
                        panelGmailOAuth.Visible = false;
                        panelGraphApi.Visible = true;
                        txtUser.Text = string.Empty;
                        txtDomain.Text = string.Empty;
                        txtPassword.Text = string.Empty;

                        return;
                    case Protocol.GmailOAuth:
                        panelGraphApi.Visible = false;
                        panelGmailOAuth.Visible = true;
                        txtUser.Text = string.Empty;
                        txtDomain.Text = string.Empty;
                        txtPassword.Text = string.Empty;
                        return;
                }
            }

            // This is reached when there is no server, no protocol, or a protocol other than the
            // two handled above.
            panelGraphApi.Visible = false;
            panelGmailOAuth.Visible = false;
            txtTenantID.Text = string.Empty;
            txtClientID.Text = string.Empty;
            txtClientSecret.Text = string.Empty;
            txtGmailCredentials.Text = string.Empty;
        }

        /// <summary>
        /// This is an async void handler. An exception thrown by Authorize or by the service call
        /// is not caught here.
        /// </summary>
        private async void btnAutenticar_Click(object sender, EventArgs e)
        {
            string token = null;
            if (_emailAccount.Id > 0)
            {
                // Only a saved record (Id > 0) can have a stored token to reuse. A new record
                // starts authorization with a null token.
                token = _service.GetGmailToken((long)_emailAccount.Id);
            }

            GmailAccount gmailAccount = new GmailAccount
            {
                Email = txtEmail.Text,
                Credentials = txtGmailCredentials.Text,
                Token = token
            };

            // Authorization runs off the UI thread. The await resumes on the WinForms context, so
            // the control access that follows stays on the UI thread.
            var result = await Task.Run(() => _torrelioGmailService.Authorize(gmailAccount));

            if (result.Status == AuthorizationReturnEnum.Success)
            {

                // An empty returned token keeps the previously stored GmailToken.
                if (!string.IsNullOrEmpty(result.Token))
                {
                    _emailAccount.GmailToken = result.Token;
                }

                _emailAccount.GmailOAuthValid = true;

                DoOperation();

                ConnectorMain.Instance.ShowMessage("Autenticação realizada com sucesso!", MessageEnum.Information);
            }
            else
            {
                // On failure the record is marked invalid and revalidated, but this handler shows
                // no message of its own.
                _emailAccount.GmailOAuthValid = false;
                DoOperation();
            }
        }

        /// <summary>
        /// GmailOAuthValid becomes false as soon as the email or the credentials differ from the
        /// loaded values. Typing them back to exactly the loaded values sets it true again without
        /// a new authorization.
        /// </summary>
        private void ValidateGmailOAuth()
        {
            if (_emailBase != txtEmail.Text ||
                _gmailCredentialsBase != txtGmailCredentials.Text)
            {
                _emailAccount.GmailOAuthValid = false;
            }
            else
            {
                _emailAccount.GmailOAuthValid = true;
            }

            if (_setting == false)
            {
                _confirmFormClosing = true;
            }

            DoOperation();

        }
        #endregion

        private void txtGmailCredentials_ValueChanged(object sender, EventArgs e)
        {
            this.ValidateGmailOAuth();
        }


        /// <summary>
        /// For Gmail OAuth accounts, the email is routed through ValidateGmailOAuth. That method
        /// already sets the edit flag and calls DoOperation, so the return avoids a second pass.
        /// </summary>
        private void txtEmail_ValueChanged(object sender, EventArgs e)
        {
            if (_emailAccount.Server?.Protocol == Protocol.GmailOAuth)
            {
                this.ValidateGmailOAuth();
                return;
            }

            if (_setting == false)
            {
                _confirmFormClosing = true;
            }

            DoOperation();
        }

        #region Windows Form Designer generated code

        private IContainer components = null;
        private UltraButton btnClose;
        private UltraButton btnSave;
        private UltraTextEditor txtEmail;
        private UltraTextEditor txtId;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel1;
        private UltraLabel ultraLabel9;
        private UltraLabel ultraLabel10;
        private UltraLabel ultraLabel12;
        private UltraLabel ultraLabel13;
        private UltraTextEditor txtDisplayName;
        private UltraTextEditor txtPassword;
        private UltraTextEditor txtUser;
        private UltraTextEditor txtDomain;
        private UltraGroupBox ultraGroupBox2;
        private UltraTextEditor txtBodySubject;
        private UltraLabel ultraLabel6;
        private UltraButton btnFindBodySubject;
        private UltraTextEditor txtServer;
        private UltraLabel ultraLabel3;
        private UltraButton btnFindServer;
        private FolderBrowserDialog folderBrowserDialog1;
        private UltraGroupBox ultraGroupBox1;
        private UltraLabel ultraLabel4;
        private UltraTextEditor txtIntervalBetweenEmailConsult;
        private CustomPanel panelGraphApi;
        private UltraTextEditor txtClientSecret;
        private UltraTextEditor txtClientID;
        private UltraTextEditor txtTenantID;
        private UltraLabel lblObjeto;
        private UltraLabel lblCliente;
        private UltraLabel lblChaveCliente;
        private CustomPanel panelGmailOAuth;
        private UltraLabel ultraLabel8;
        private UltraTextEditor txtGmailCredentials;
        private Button btnAutenticar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btnSave and btnClose carry the OK and Cancel dialog results that FormClosing inspects.
        /// Both credential panels sit at the same location and start hidden, and
        /// ChangePanelBasedOnProtocol shows at most one of them.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            this.btnClose = new UltraButton();
            this.btnSave = new UltraButton();
            this.txtEmail = new UltraTextEditor();
            this.txtId = new UltraTextEditor();
            this.ultraLabel2 = new UltraLabel();
            this.ultraLabel1 = new UltraLabel();
            this.ultraLabel9 = new UltraLabel();
            this.ultraLabel10 = new UltraLabel();
            this.ultraLabel12 = new UltraLabel();
            this.ultraLabel13 = new UltraLabel();
            this.txtDisplayName = new UltraTextEditor();
            this.txtPassword = new UltraTextEditor();
            this.txtUser = new UltraTextEditor();
            this.txtDomain = new UltraTextEditor();
            this.ultraGroupBox2 = new UltraGroupBox();
            this.txtBodySubject = new UltraTextEditor();
            this.ultraLabel6 = new UltraLabel();
            this.btnFindBodySubject = new UltraButton();
            this.txtServer = new UltraTextEditor();
            this.ultraLabel3 = new UltraLabel();
            this.btnFindServer = new UltraButton();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.ultraGroupBox1 = new UltraGroupBox();
            this.txtIntervalBetweenEmailConsult = new UltraTextEditor();
            this.ultraLabel4 = new UltraLabel();
            this.panelGmailOAuth = new CustomPanel();
            this.btnAutenticar = new Button();
            this.txtGmailCredentials = new UltraTextEditor();
            this.ultraLabel8 = new UltraLabel();
            this.panelGraphApi = new CustomPanel();
            this.txtClientSecret = new UltraTextEditor();
            this.txtClientID = new UltraTextEditor();
            this.txtTenantID = new UltraTextEditor();
            this.lblObjeto = new UltraLabel();
            this.lblCliente = new UltraLabel();
            this.lblChaveCliente = new UltraLabel();
            ((ISupportInitialize)(this.txtEmail)).BeginInit();
            ((ISupportInitialize)(this.txtId)).BeginInit();
            ((ISupportInitialize)(this.txtDisplayName)).BeginInit();
            ((ISupportInitialize)(this.txtPassword)).BeginInit();
            ((ISupportInitialize)(this.txtUser)).BeginInit();
            ((ISupportInitialize)(this.txtDomain)).BeginInit();
            ((ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((ISupportInitialize)(this.txtBodySubject)).BeginInit();
            ((ISupportInitialize)(this.txtServer)).BeginInit();
            ((ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((ISupportInitialize)(this.txtIntervalBetweenEmailConsult)).BeginInit();
            this.panelGmailOAuth.SuspendLayout();
            ((ISupportInitialize)(this.txtGmailCredentials)).BeginInit();
            this.panelGraphApi.SuspendLayout();
            ((ISupportInitialize)(this.txtClientSecret)).BeginInit();
            ((ISupportInitialize)(this.txtClientID)).BeginInit();
            ((ISupportInitialize)(this.txtTenantID)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(250, 329);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(331, 329);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "Gravar";
            // 
            // txtEmail
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtEmail.Appearance = appearance1;
            this.txtEmail.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtEmail.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtEmail.Location = new System.Drawing.Point(99, 66);
            this.txtEmail.MaxLength = 100;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(264, 21);
            this.txtEmail.TabIndex = 1;
            this.txtEmail.ValueChanged += new EventHandler(this.txtEmail_ValueChanged);
            // 
            // txtId
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance2.ForeColorDisabled = System.Drawing.Color.White;
            appearance2.TextHAlignAsString = "Right";
            appearance2.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance2;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(99, 12);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(55, 21);
            this.txtId.TabIndex = 0;
            this.txtId.TabStop = false;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(12, 73);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(40, 14);
            this.ultraLabel2.TabIndex = 21;
            this.ultraLabel2.Text = "E-mail:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(12, 15);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 20;
            this.ultraLabel1.Text = "Id:";
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(12, 126);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(49, 14);
            this.ultraLabel9.TabIndex = 34;
            this.ultraLabel9.Text = "Domínio:";
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(11, 153);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(46, 14);
            this.ultraLabel10.TabIndex = 38;
            this.ultraLabel10.Text = "Usuário:";
            // 
            // ultraLabel12
            // 
            this.ultraLabel12.AutoSize = true;
            this.ultraLabel12.Location = new System.Drawing.Point(11, 181);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(40, 14);
            this.ultraLabel12.TabIndex = 37;
            this.ultraLabel12.Text = "Senha:";
            // 
            // ultraLabel13
            // 
            this.ultraLabel13.AutoSize = true;
            this.ultraLabel13.Location = new System.Drawing.Point(11, 99);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(82, 14);
            this.ultraLabel13.TabIndex = 36;
            this.ultraLabel13.Text = "Nome exibição:";
            // 
            // txtDisplayName
            // 
            appearance3.BackColor = System.Drawing.Color.White;
            this.txtDisplayName.Appearance = appearance3;
            this.txtDisplayName.BackColor = System.Drawing.Color.White;
            this.txtDisplayName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDisplayName.Location = new System.Drawing.Point(99, 92);
            this.txtDisplayName.MaxLength = 50;
            this.txtDisplayName.Name = "txtDisplayName";
            this.txtDisplayName.Size = new System.Drawing.Size(264, 21);
            this.txtDisplayName.TabIndex = 6;
            this.txtDisplayName.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // txtPassword
            // 
            appearance4.BackColor = System.Drawing.Color.White;
            this.txtPassword.Appearance = appearance4;
            this.txtPassword.BackColor = System.Drawing.Color.White;
            this.txtPassword.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtPassword.Location = new System.Drawing.Point(99, 174);
            this.txtPassword.MaxLength = 150;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(264, 21);
            this.txtPassword.TabIndex = 7;
            this.txtPassword.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // txtUser
            // 
            appearance5.BackColor = System.Drawing.Color.White;
            this.txtUser.Appearance = appearance5;
            this.txtUser.BackColor = System.Drawing.Color.White;
            this.txtUser.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtUser.Location = new System.Drawing.Point(99, 146);
            this.txtUser.MaxLength = 100;
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(264, 21);
            this.txtUser.TabIndex = 2;
            this.txtUser.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // txtDomain
            // 
            appearance6.BackColor = System.Drawing.Color.White;
            this.txtDomain.Appearance = appearance6;
            this.txtDomain.BackColor = System.Drawing.Color.White;
            this.txtDomain.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDomain.Location = new System.Drawing.Point(99, 119);
            this.txtDomain.MaxLength = 50;
            this.txtDomain.Name = "txtDomain";
            this.txtDomain.Size = new System.Drawing.Size(264, 21);
            this.txtDomain.TabIndex = 5;
            this.txtDomain.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ultraGroupBox2.BorderStyle = (GroupBoxBorderStyle)1;
            this.ultraGroupBox2.Controls.Add(this.txtBodySubject);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox2.Controls.Add(this.btnFindBodySubject);
            this.ultraGroupBox2.Location = new System.Drawing.Point(11, 270);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(404, 58);
            this.ultraGroupBox2.TabIndex = 9;
            this.ultraGroupBox2.Text = "Assunto e corpo de e-mail";
            // 
            // txtBodySubject
            // 
            appearance7.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance7.BackColor2 = System.Drawing.Color.Transparent;
            appearance7.ForeColor = System.Drawing.Color.White;
            this.txtBodySubject.Appearance = appearance7;
            this.txtBodySubject.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtBodySubject.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtBodySubject.Location = new System.Drawing.Point(88, 19);
            this.txtBodySubject.Name = "txtBodySubject";
            this.txtBodySubject.ReadOnly = true;
            this.txtBodySubject.Size = new System.Drawing.Size(264, 21);
            this.txtBodySubject.TabIndex = 0;
            this.txtBodySubject.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(1, 22);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(82, 14);
            this.ultraLabel6.TabIndex = 27;
            this.ultraLabel6.Text = "Assunto/Corpo:";
            // 
            // btnFindBodySubject
            // 
            this.btnFindBodySubject.Location = new System.Drawing.Point(358, 17);
            this.btnFindBodySubject.Name = "btnFindBodySubject";
            this.btnFindBodySubject.Size = new System.Drawing.Size(37, 23);
            this.btnFindBodySubject.TabIndex = 1;
            this.btnFindBodySubject.Text = "...";
            this.btnFindBodySubject.Click += new EventHandler(this.btnFindBodySubject_Click);
            // 
            // txtServer
            // 
            appearance8.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance8.BackColor2 = System.Drawing.Color.Transparent;
            appearance8.ForeColor = System.Drawing.Color.White;
            this.txtServer.Appearance = appearance8;
            this.txtServer.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtServer.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtServer.Location = new System.Drawing.Point(99, 39);
            this.txtServer.Name = "txtServer";
            this.txtServer.ReadOnly = true;
            this.txtServer.Size = new System.Drawing.Size(264, 21);
            this.txtServer.TabIndex = 3;
            this.txtServer.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(12, 42);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(50, 14);
            this.ultraLabel3.TabIndex = 48;
            this.ultraLabel3.Text = "Servidor:";
            // 
            // btnFindServer
            // 
            this.btnFindServer.Location = new System.Drawing.Point(369, 37);
            this.btnFindServer.Name = "btnFindServer";
            this.btnFindServer.Size = new System.Drawing.Size(37, 23);
            this.btnFindServer.TabIndex = 4;
            this.btnFindServer.Text = "...";
            this.btnFindServer.Click += new EventHandler(this.btnFindServer_Click);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.ultraGroupBox1.BorderStyle = (GroupBoxBorderStyle)1;
            this.ultraGroupBox1.Controls.Add(this.txtIntervalBetweenEmailConsult);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox1.Location = new System.Drawing.Point(11, 207);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(404, 58);
            this.ultraGroupBox1.TabIndex = 8;
            this.ultraGroupBox1.Text = "Documentos de entrada";
            // 
            // txtIntervalBetweenEmailConsult
            // 
            appearance9.BackColor = System.Drawing.Color.White;
            this.txtIntervalBetweenEmailConsult.Appearance = appearance9;
            this.txtIntervalBetweenEmailConsult.BackColor = System.Drawing.Color.White;
            this.txtIntervalBetweenEmailConsult.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtIntervalBetweenEmailConsult.Location = new System.Drawing.Point(287, 18);
            this.txtIntervalBetweenEmailConsult.MaxLength = 3;
            this.txtIntervalBetweenEmailConsult.Name = "txtIntervalBetweenEmailConsult";
            this.txtIntervalBetweenEmailConsult.Size = new System.Drawing.Size(65, 21);
            this.txtIntervalBetweenEmailConsult.TabIndex = 0;
            this.txtIntervalBetweenEmailConsult.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(1, 25);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(280, 14);
            this.ultraLabel4.TabIndex = 27;
            this.ultraLabel4.Text = "Intervalo mínimo entre as leituras de e-mail (segundos)";
            // 
            // panelGmailOAuth
            // 
            this.panelGmailOAuth.Controls.Add(this.btnAutenticar);
            this.panelGmailOAuth.Controls.Add(this.txtGmailCredentials);
            this.panelGmailOAuth.Controls.Add(this.ultraLabel8);
            this.panelGmailOAuth.Location = new System.Drawing.Point(4, 119);
            this.panelGmailOAuth.Name = "panelGmailOAuth";
            this.panelGmailOAuth.Size = new System.Drawing.Size(411, 83);
            this.panelGmailOAuth.TabIndex = 51;
            this.panelGmailOAuth.Visible = false;
            // 
            // btnAutenticar
            // 
            this.btnAutenticar.Location = new System.Drawing.Point(284, 36);
            this.btnAutenticar.Name = "btnAutenticar";
            this.btnAutenticar.Size = new System.Drawing.Size(75, 23);
            this.btnAutenticar.TabIndex = 51;
            this.btnAutenticar.Text = "Autenticar";
            this.btnAutenticar.UseVisualStyleBackColor = true;
            this.btnAutenticar.Click += new EventHandler(this.btnAutenticar_Click);
            // 
            // txtGmailCredentials
            // 
            appearance10.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtGmailCredentials.Appearance = appearance10;
            this.txtGmailCredentials.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtGmailCredentials.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtGmailCredentials.Location = new System.Drawing.Point(95, 8);
            this.txtGmailCredentials.MaxLength = 5000;
            this.txtGmailCredentials.Name = "txtGmailCredentials";
            this.txtGmailCredentials.Size = new System.Drawing.Size(264, 21);
            this.txtGmailCredentials.TabIndex = 50;
            this.txtGmailCredentials.ValueChanged += new EventHandler(this.txtGmailCredentials_ValueChanged);
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.Location = new System.Drawing.Point(7, 8);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(81, 42);
            this.ultraLabel8.TabIndex = 49;
            this.ultraLabel8.Text = "Credenciais JSON:";
            // 
            // panelGraphApi
            // 
            this.panelGraphApi.Controls.Add(this.txtClientSecret);
            this.panelGraphApi.Controls.Add(this.txtClientID);
            this.panelGraphApi.Controls.Add(this.txtTenantID);
            this.panelGraphApi.Controls.Add(this.lblObjeto);
            this.panelGraphApi.Controls.Add(this.lblCliente);
            this.panelGraphApi.Controls.Add(this.lblChaveCliente);
            this.panelGraphApi.Location = new System.Drawing.Point(4, 119);
            this.panelGraphApi.Name = "panelGraphApi";
            this.panelGraphApi.Size = new System.Drawing.Size(402, 83);
            this.panelGraphApi.TabIndex = 50;
            this.panelGraphApi.Visible = false;
            // 
            // txtClientSecret
            // 
            appearance11.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtClientSecret.Appearance = appearance11;
            this.txtClientSecret.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtClientSecret.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtClientSecret.Location = new System.Drawing.Point(94, 57);
            this.txtClientSecret.MaxLength = 300;
            this.txtClientSecret.Name = "txtClientSecret";
            this.txtClientSecret.PasswordChar = '*';
            this.txtClientSecret.Size = new System.Drawing.Size(264, 21);
            this.txtClientSecret.TabIndex = 58;
            this.txtClientSecret.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // txtClientID
            // 
            appearance12.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtClientID.Appearance = appearance12;
            this.txtClientID.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtClientID.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtClientID.Location = new System.Drawing.Point(94, 28);
            this.txtClientID.MaxLength = 36;
            this.txtClientID.Name = "txtClientID";
            this.txtClientID.Size = new System.Drawing.Size(264, 21);
            this.txtClientID.TabIndex = 57;
            this.txtClientID.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // txtTenantID
            // 
            appearance13.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtTenantID.Appearance = appearance13;
            this.txtTenantID.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtTenantID.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtTenantID.Location = new System.Drawing.Point(94, 1);
            this.txtTenantID.MaxLength = 36;
            this.txtTenantID.Name = "txtTenantID";
            this.txtTenantID.Size = new System.Drawing.Size(264, 21);
            this.txtTenantID.TabIndex = 56;
            this.txtTenantID.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // lblObjeto
            // 
            this.lblObjeto.AutoSize = true;
            this.lblObjeto.Location = new System.Drawing.Point(7, 64);
            this.lblObjeto.Name = "lblObjeto";
            this.lblObjeto.Size = new System.Drawing.Size(72, 14);
            this.lblObjeto.TabIndex = 53;
            this.lblObjeto.Text = "Client Secret:";
            // 
            // lblCliente
            // 
            this.lblCliente.AutoSize = true;
            this.lblCliente.Location = new System.Drawing.Point(6, 35);
            this.lblCliente.Name = "lblCliente";
            this.lblCliente.Size = new System.Drawing.Size(51, 14);
            this.lblCliente.TabIndex = 51;
            this.lblCliente.Text = "Client ID:";
            // 
            // lblChaveCliente
            // 
            this.lblChaveCliente.AutoSize = true;
            this.lblChaveCliente.Location = new System.Drawing.Point(7, 8);
            this.lblChaveCliente.Name = "lblChaveCliente";
            this.lblChaveCliente.Size = new System.Drawing.Size(57, 14);
            this.lblChaveCliente.TabIndex = 49;
            this.lblChaveCliente.Text = "Tenant ID:";
            // 
            // EmailAccountDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(426, 373);
            this.Controls.Add(this.panelGmailOAuth);
            this.Controls.Add(this.panelGraphApi);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.ultraLabel10);
            this.Controls.Add(this.ultraLabel9);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.btnFindServer);
            this.Controls.Add(this.txtDomain);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtDisplayName);
            this.Controls.Add(this.ultraLabel12);
            this.Controls.Add(this.ultraLabel13);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EmailAccountDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Conta de E-mail";
            this.FormClosing += new FormClosingEventHandler(this.EmailAccountDialog_FormClosing);
            ((ISupportInitialize)(this.txtEmail)).EndInit();
            ((ISupportInitialize)(this.txtId)).EndInit();
            ((ISupportInitialize)(this.txtDisplayName)).EndInit();
            ((ISupportInitialize)(this.txtPassword)).EndInit();
            ((ISupportInitialize)(this.txtUser)).EndInit();
            ((ISupportInitialize)(this.txtDomain)).EndInit();
            ((ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((ISupportInitialize)(this.txtBodySubject)).EndInit();
            ((ISupportInitialize)(this.txtServer)).EndInit();
            ((ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((ISupportInitialize)(this.txtIntervalBetweenEmailConsult)).EndInit();
            this.panelGmailOAuth.ResumeLayout(false);
            this.panelGmailOAuth.PerformLayout();
            ((ISupportInitialize)(this.txtGmailCredentials)).EndInit();
            this.panelGraphApi.ResumeLayout(false);
            this.panelGraphApi.PerformLayout();
            ((ISupportInitialize)(this.txtClientSecret)).EndInit();
            ((ISupportInitialize)(this.txtClientID)).EndInit();
            ((ISupportInitialize)(this.txtTenantID)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
