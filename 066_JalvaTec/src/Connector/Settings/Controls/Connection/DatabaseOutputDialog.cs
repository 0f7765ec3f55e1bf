/*
 * A WinForms dialog for editing a database output connection value object. Assigning
 * OutputConnection fills the controls while the setting flag is raised, then runs DoOperation
 * once. DoOperation copies the controls, the unmasked connection string and the provider back into
 * the object and asks the output connection service to check it. Save is enabled only when that
 * check raises no BusinessException. User edits run the same check through ValueChangedControl and
 * mark the form dirty, so closing without OK asks for confirmation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.eForms.Connector.Settings.Controls.General;
using JalvaTec.eForms.VO;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Core.DAL;

namespace JalvaTec.Connector.Settings.Controls.Connection
{	
	public class DatabaseOutputDialog : System.Windows.Forms.Form
	{
		#region Components
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtJobKey;
		private Infragistics.Win.Misc.UltraButton btnPathValidation;
		private Infragistics.Win.Misc.UltraButton btnClose;
		private Infragistics.Win.Misc.UltraButton btnSave;
		private Infragistics.Win.Misc.UltraButton btnSelectConnection;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txttablename;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtConnection;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private ToolTip toolTip1;
        private JalvaTec.Services.Business.OutputConnection.DataBaseOutputConnectionVO _OutputConnection;
        /// <summary>
        /// True while the OutputConnection setter writes to the controls, so the ValueChanged
        /// handlers neither mark the form dirty nor run the check on half-loaded data.
        /// </summary>
        private bool setting;
        private IOutputConnectionService service;
        /// <summary>
        /// Holds the real connection string. txtConnection only shows a masked or visual form of
        /// it, and the checks and tests always read this field.
        /// </summary>
        private string DatabaseConnection;
        /// <summary>
        /// Set only by edits made outside the setter; it drives the confirmation prompt on close.
        /// </summary>
        private bool _confirmFormClosing;

        private JalvaTec.Core.DAL.DBProviders _provider;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
		#endregion

		public DatabaseOutputDialog() 
		{				
            InitializeComponent();			
            _OutputConnection = new DataBaseOutputConnectionVO();
			// The cast throws InvalidCastException if the factory returns a service of another
			// type.
			service = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
		}

        public DataBaseOutputConnectionVO OutputConnection
        {
            get
            {
                return _OutputConnection;
            }
            // The value is dereferenced at once, so it must not be null. An id of -1 leaves txtId
            // as it was.
            set
            {
                setting = true;
                _OutputConnection = value;
                if (_OutputConnection.id != -1)
                {
                    txtId.Value = _OutputConnection.id;
                }
                txtName.Value = _OutputConnection.name;
                DatabaseConnection = _OutputConnection.ConnectionString;
                txtJobKey.Text = _OutputConnection.JobKey;
                txttablename.Text = _OutputConnection.TableName;
                _provider = _OutputConnection.DataBaseProvider;
                txtConnection.Text = MaskPassword(_OutputConnection.ConnectionString, _OutputConnection.DataBaseProvider);
                setting = false;
                // Runs after setting is cleared, so one check covers the whole loaded object
                // instead of one per control.
                DoOperation();
            }
        }
        
        private void btnSelectConnection_Click(object sender, System.EventArgs e)
        {
            SelectConnectionStringDialog dialog = new SelectConnectionStringDialog();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                txtConnection.Text = dialog.Connection.ConnectionStringForVisualize;
                DatabaseConnection = dialog.Connection.ConnectionString;
                _provider = dialog.Connection.Provider;
                // Extra information is appended to both the shown text and the stored string,
                // which keeps the two in step.
                if (dialog.Connection.ExtraInformation != string.Empty)
                {
                    txtConnection.Text += ";" + dialog.Connection.ExtraInformation;
                    DatabaseConnection += ";" + dialog.Connection.ExtraInformation;
                }

                DoOperation();
            }
        }

        /// <summary>
        /// Masks the value after a "Password" key, matched without regard to case, with one '*' per
        /// character. For "Server=x;Password=abc;User=y": position 9, p1 18, p2 21, password "abc",
        /// result "Server=x;Password=***;User=y".
        /// </summary>
        private string MaskPassword(string databaseConnection, DBProviders type)
        {
            // Length of the eight-letter key plus one character for '='.
            const int seek = 9;
            if (string.IsNullOrEmpty(databaseConnection))
            {
                return "";
            }
            var position = databaseConnection.IndexOf("Password", StringComparison.OrdinalIgnoreCase);
            if (position < 0)
            {
                return databaseConnection;
            }
            var p1 = seek + position;
            // Math.Min keeps the start index within range when the key ends the string.
            var p2 = databaseConnection.IndexOf(";", Math.Min(p1, databaseConnection.Length));
            if (p2 < 0)
            {
                p2 = databaseConnection.Length;
            }
            var mask = string.Empty;
            // When the key is the last thing in the string, p2 is not past p1, so the password is
            // empty and nothing is replaced.
            var password = p2 > p1 ? databaseConnection.Substring(p1, p2 - p1) : "";

            for (var i = 0; i < password.Length; i++)
            {
                mask += "*";
            }

            // The replacement needs the key as written followed by "=" and the value. A space
            // before '=' leaves the string unmasked, and every copy of that pair in the string is
            // masked.
            var key = databaseConnection.Substring(position, 8) + "=";
            return databaseConnection.Replace(key + password, key + mask);
        }

        /// <summary>
        /// Does nothing while the setter runs. Otherwise the object always ends with UseJobEncoding
        /// set to true.
        /// </summary>
        private void DoOperation()
        {
            if (setting)
            {
                return;
            }

            _OutputConnection.name = txtName.Text;
            _OutputConnection.DataBaseProvider = _provider;
            _OutputConnection.ConnectionString = DatabaseConnection;
            _OutputConnection.TableName = txttablename.Text;
            _OutputConnection.JobKey = txtJobKey.Text;
            _OutputConnection.UseJobEncoding = true;

            try
            {
                // Only BusinessException is caught; any other exception from the check leaves this
                // method.
                service.CheckDatabaseOutputConnection(_OutputConnection);
                ConnectorMain.Instance.ShowMessage("A conexão pode ser salva", MessageEnum.Information);
                btnSave.Enabled = true;
            }
            catch (BusinessException e)
            {
                ConnectorMain.Instance.ShowMessage(e.Message, MessageEnum.Error);
                btnSave.Enabled = false;
            }
        }
        
        /// <summary>
        /// Bound to the name, table, job key and connection editors, so programmatic changes to
        /// txtConnection also trigger a check.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!setting)
            {
                _confirmFormClosing = true;
            }

            DoOperation();            
        }

        private void DatabaseOutputDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing with any result other than OK after a user edit is handed to
            // Utility.ConfirmFormClosing with the event args. This path returns before the status
            // message is cleared.
            if (DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
                return;
            }

            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
        }

        /// <summary>
        /// Builds an input-side database service on the spot and tests the unmasked string and
        /// provider against the table name typed in. The output service is not used here. On
        /// failure the connection box gets focus.
        /// </summary>
        private void btnPathValidation_Click(object sender, EventArgs e)
        {

            DataBaseInputServiceImpl service = new DataBaseInputServiceImpl();
            DataBaseInputConnectionVO valueObject = new DataBaseInputConnectionVO();
            valueObject.ConnectionString = DatabaseConnection;
            valueObject.DataBaseProvider = _provider;
            service.ConnectionData = valueObject;

            if (!service.TestConnection(txttablename.Text))
            {                
                Utility.ShowError("String de conexão inválida! Verifique os parâmetros corretamente");
                txtConnection.Focus();
            }
            else
            {
                Utility.ShowInformation("String de conexão válida!");
            }
            
        }


		#region Dispose
		/// <summary>
		/// Disposes the designer container before the base form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseOutputDialog));
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.txtJobKey = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnPathValidation = new Infragistics.Win.Misc.UltraButton();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.btnSelectConnection = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.txttablename = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtConnection = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.txtJobKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txttablename)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(11, 122);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(77, 14);
            this.ultraLabel4.TabIndex = 43;
            this.ultraLabel4.Text = "Chave do Job:";
            // 
            // txtJobKey
            // 
            appearance43.BackColor = System.Drawing.Color.White;
            this.txtJobKey.Appearance = appearance43;
            this.txtJobKey.BackColor = System.Drawing.Color.White;
            this.txtJobKey.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatThemed;
            this.txtJobKey.Location = new System.Drawing.Point(126, 119);
            this.txtJobKey.MaxLength = 60;
            this.txtJobKey.Name = "txtJobKey";
            this.txtJobKey.Size = new System.Drawing.Size(275, 21);
            this.txtJobKey.TabIndex = 5;
            this.txtJobKey.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnPathValidation
            // 
            this.btnPathValidation.Location = new System.Drawing.Point(178, 164);
            this.btnPathValidation.Name = "btnPathValidation";
            this.btnPathValidation.Size = new System.Drawing.Size(109, 23);
            this.btnPathValidation.TabIndex = 6;
            this.btnPathValidation.Text = "Validar Conexão";
            this.btnPathValidation.Click += new System.EventHandler(this.btnPathValidation_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(293, 164);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(374, 164);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "Gravar";
            // 
            // btnSelectConnection
            // 
            appearance6.Image = ((object)(resources.GetObject("appearance6.Image")));
            this.btnSelectConnection.Appearance = appearance6;
            this.btnSelectConnection.Location = new System.Drawing.Point(407, 63);
            this.btnSelectConnection.Name = "btnCreate";
            this.btnSelectConnection.Size = new System.Drawing.Size(44, 23);
            this.btnSelectConnection.TabIndex = 3;
            this.btnSelectConnection.Text = "...";
            this.toolTip1.SetToolTip(this.btnSelectConnection, "Selecionar conexão");
            this.btnSelectConnection.Click += new System.EventHandler(this.btnSelectConnection_Click);
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(11, 95);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(71, 14);
            this.ultraLabel7.TabIndex = 37;
            this.ultraLabel7.Text = "Nome tabela:";
            // 
            // txttablename
            // 
            appearance9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txttablename.Appearance = appearance9;
            this.txttablename.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txttablename.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatThemed;
            this.txttablename.Location = new System.Drawing.Point(126, 92);
            this.txttablename.MaxLength = 60;
            this.txttablename.Name = "txttablename";
            this.txttablename.Size = new System.Drawing.Size(275, 21);
            this.txttablename.TabIndex = 4;
            this.txttablename.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtConnection
            // 
            appearance12.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance12.ForeColor = System.Drawing.Color.White;
            this.txtConnection.Appearance = appearance12;
            this.txtConnection.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtConnection.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatThemed;
            this.txtConnection.Location = new System.Drawing.Point(126, 65);
            this.txtConnection.Name = "txtConnection";
            this.txtConnection.ReadOnly = true;
            this.txtConnection.Size = new System.Drawing.Size(275, 21);
            this.txtConnection.TabIndex = 2;
            this.txtConnection.TabStop = false;
            this.txtConnection.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(11, 68);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(98, 14);
            this.ultraLabel3.TabIndex = 32;
            this.ultraLabel3.Text = "Conexão c/ banco:";
            // 
            // txtName
            // 
            appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance17;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatThemed;
            this.txtName.Location = new System.Drawing.Point(126, 37);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(325, 21);
            this.txtName.TabIndex = 0;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtId
            // 
            appearance44.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance44.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance44.ForeColorDisabled = System.Drawing.Color.White;
            appearance44.TextHAlignAsString = "Right";
            this.txtId.Appearance = appearance44;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatThemed;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(126, 10);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(57, 21);
            this.txtId.TabIndex = 30;
            this.txtId.TabStop = false;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(11, 40);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 29;
            this.ultraLabel2.Text = "Nome:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(10, 13);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 28;
            this.ultraLabel1.Text = "Id:";
            // 
            // DatabaseOutputDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 197);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.txtJobKey);
            this.Controls.Add(this.btnPathValidation);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnSelectConnection);
            this.Controls.Add(this.ultraLabel7);
            this.Controls.Add(this.txttablename);
            this.Controls.Add(this.txtConnection);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DatabaseOutputDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Conexão de saída baseada em banco de dados";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DatabaseOutputDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtJobKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txttablename)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
        #endregion
    }
}
