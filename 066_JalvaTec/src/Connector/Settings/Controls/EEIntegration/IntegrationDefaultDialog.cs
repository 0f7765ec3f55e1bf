/*
 * Edits a default integration configuration in place and checks it as the user types. Assigning
 * Integration loads the object into the controls while _setting is raised, so the control events
 * fired by that load neither mark the form dirty nor write back. After that, every change runs
 * DoOperation. It copies all controls into _default, rebuilds the specification dictionary and the
 * repository list from their DataTables, and asks the integration service to check the result,
 * which enables or disables Save. Integration must be assigned before the user can edit, because
 * DoOperation reads _default without a null check.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Integration;
using Infragistics.Win.UltraWinGrid;
using System.Collections.Generic;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business.Config;
using System.Data;
using JalvaTec.eForms.VO;
using JalvaTec.Connector.Settings.Main;

namespace JalvaTec.Connector.Settings.Controls.EEIntegration {
	public partial class IntegrationDefaultDialog : System.Windows.Forms.Form {

		#region Campos

        /// <summary>
        /// The object handed in by the caller; _default is the same instance, cast to the default
        /// subtype.
        /// </summary>
        private AbstractIntegrationVO _integration;
		/// <summary>
		/// Every DoOperation call writes the controls into this object, so edits reach the caller's
		/// object as they happen, not only when Save is pressed.
		/// </summary>
		private DefaultIntegrationVO _default;
		private IIntegrationService _integrationService;
		/// <summary>
		/// A copy built from the cells of the selected specification row by
		/// SelectEspecificationDestFile, not the instance stored in the dictionary; null when no
		/// row is selected.
		/// </summary>
		private EspecificationDestFileVO _edfVO;
        /// <summary>
        /// Path in the selected row of the repositories grid, or null when no row is selected; the
        /// edit and delete actions refuse to run while it is blank.
        /// </summary>
        private string _selectedRepository;
		/// <summary>
		/// Dirty flag checked on closing; set by control changes and grid selection changes made
		/// outside a load, and no code here clears it again.
		/// </summary>
		private bool _confirmFormClosing;
        private bool _enableCancCutField;
	    /// <summary>
	    /// True only while the Integration setter fills the controls; it stops DoOperation and
	    /// keeps load-time events from setting the dirty flag.
	    /// </summary>
	    private bool _setting;

		#endregion

		#region Propriedades

		public AbstractIntegrationVO Integration {
			get { return _integration; }
			set {
                _integration = value;
				// The cast throws InvalidCastException if any other AbstractIntegrationVO subtype
				// is assigned.
				_default = (DefaultIntegrationVO)_integration;
                _setting = true;

                // A new configuration (Id 0 or lower) leaves the read-only Id box empty instead of
                // showing "0".
                if (((AbstractIntegrationVO)_default).Id > 0)
                {
                    this.txtId.Text = ((AbstractIntegrationVO)_default).Id.ToString();
                }

                this.txtName.Text = ((AbstractIntegrationVO)_default).Name;
                this.txtRepositoryDefaultIntegration.Text = _default.FilePath;
                // The combo's ValueMember is "type", so this must be one of the values "txt" or
                // "xml" added by DataBindComboBox.
                this.cmbTypeFile.Value = _default.FileType;
                this.chkDefaultIntegration.Checked = _default.HaveHierarchy;
                this.chkHaveDigVal.Checked = _default.HaveDigVal;
                this.chkHyphenSeparator.Checked = _default.HyphenSeparator;
                this.txtFileNameFormatedEnv.Text = _default.PatternFileNameEnv;
                this.txtFileNameFormatedCanc.Text = _default.PatternFileNameCanc;
                this.txtFileNameFormatedInut.Text = _default.PatternFileNameInut;
                this.txtFileNameFormatedPrint.Text = _default.PatternFileNamePrint;
                this.txtFileNameFormatedDPEC.Text = _default.PatternFileNameDPEC;
                this.txtFileNameFormatedEPEC.Text = _default.PatternFileNameEPEC;
                this.txtFileNameFormatedError.Text = _default.PatternFileNameError;
                this.txtFileNameFormatedRelated.Text = _default.PatternFileNameRelated;
                this.txtFileNameFormatedCancCut.Text = _default.PatternFileNameCanc2;
                this.txtFileNameFormattedEvent.Text = _default.PatternFileNameEvent;
                this.txtFileNameFormattedProcEvent.Text = _default.PatternFileNameProcEvent;
                this.txtFileNameFormattedADe.Text = _default.PatternFileNameADe;
                this.txtFileNameFormatedConsDest.Text = _default.PatternFileNameDestConsult;
                this.txtFileNameFormatedAuditorNFe.Text = _default.PatternFileNameAuditorNFe;
                this.txtFileNameFormatedDFe.Text = _default.PatternFileNameDFe;
                this.txtFileNameFormatedConsNaoEnc.Text = _default.PatternFileNameConsNaoEnc;
                this.txtFileNameFormattedBol.Text = _default.PatternFileNameBol;
                this.txtFileNameFormattedRecopi.Text = _default.PatternFileNameRecopi;
                this.txtFileNameFormattedPix.Text = _default.PatternFileNamePix;
                // The combo's ValueMember is "id", filled with 1, 2 and 3, so the enum value is
                // matched against those ids.
                this.cmbFormatType.Value = (int)_default.Encode;
                this.chkRemoveTimeZone.Checked = _default.RemoveTimeZone;
                this.chkReturnSend.Checked = _default.IntegrateReturnSend;
                this.chkReturnNullify.Checked = _default.IntegrateReturnNullify;
                this.chkReturnDPEC.Checked = _default.IntegrateReturnDPEC;
                this.chkReturnError.Checked = _default.IntegrateReturnError;
                this.chkReturnProcEvent.Checked = _default.IntegrateReturnProcEvent;
                this.chkReturnCancCut.Checked = _default.IntegrateReturnCancCut;
                this.chkReturnConsDest.Checked = _default.IntegrateReturnConsDest;
                this.chkReturnCanc.Checked = _default.IntegrateReturnCancel;
                this.chkReturnPrint.Checked = _default.IntegrateReturnPrint;
                this.chkReturnRelated.Checked = _default.IntegrateReturnRelated;
                this.chkReturnEvent.Checked = _default.IntegrateReturnEvent;
                this.chkReturnADe.Checked = _default.IntegrateReturnADe;
                this.chkReturnEPEC.Checked = _default.IntegrateReturnEPEC;
                this.chkReturnAuditorNFe.Checked = _default.IntegrateReturnAuditorNFe;
                this.chkReturnDFe.Checked = _default.IntegrateReturnDFe;
                this.chkReturnConsNaoEnc.Checked = _default.IntegrateReturnConsNaoEnc;
                this.chkReturnBol.Checked = _default.IntegrateReturnBol;
                this.chkReturnRecopi.Checked = _default.IntegrateReturnRecopi;
                this.chkReturnPix.Checked = _default.IntegrateReturnPix;            

                // Any value other than Xml, including Text, selects the text radio button.
                if (_default.SchemaErrorIntegrationType == SchemaErrorIntegrationType.Xml)
                {
                    this.rbIntegrationTypeSchemaErrorsXml.Checked = true;
                }
                else
                {
                    this.rbIntegrationTypeSchemaErrorsText.Checked = true;
                }

                // The grids are rebuilt from _default before _setting is lowered, so the rows they
                // hold agree with the object when DoOperation reads them back.
                DataBindGridEspecification();
                DataBindGridRepositories();
                _setting = false;
                // Runs once after loading, so the initial state is checked and Save is enabled or
                // disabled before the user changes anything.
                DoOperation();
            }
		}

		#endregion

		#region Construtors

		public IntegrationDefaultDialog() {
			InitializeComponent();
			// The service is fetched once; DoOperation uses it on every change to check the
			// configuration.
			_integrationService = (IIntegrationService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Integration);
            // The reduced-cancellation label and text box stay visible only when the registry key
            // tested below exists; the pattern value is still loaded and saved when they are
            // hidden.
            _enableCancCutField = CheckTorrelioEntryInstall();
            lblCancCut.Visible = _enableCancCutField;
            txtFileNameFormatedCancCut.Visible = _enableCancCutField;
		    // Fills the lookup tables behind both combos; it must run before Integration is
		    // assigned, or setting the combo values there finds no matching rows.
		    DataBindComboBox();
		}

        #endregion

        #region Methods

        private bool CheckTorrelioEntryInstall()
        {
            // OpenSubKey returns null when the key is missing, so the result is just whether the
            // key exists under LocalMachine.
            var entry = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\JalvaTec\eForms\Entry");
            return (entry != null);
        }
        
        /// <summary>
        /// Shared handler for every editor, check box and radio button on the form. Changes made
        /// during a load are not counted as user edits, but DoOperation is still called and returns
        /// early in that case.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e) {
		    if (!_setting)
		    {
		        _confirmFormClosing = true;
		    }

            DoOperation();
        }

        /// <summary>
        /// Column order (cnpj, get, repository, break) must match the columns of
        /// dtEspecificationDestFile, because rows are added by position.
        /// </summary>
        private void DataBindGridEspecification() {
			dtEspecificationDestFile.Rows.Clear();
			if (_default.ListEspecification != null) {
				// Rows come from the dictionary's Values, so the grid shows them in whatever order
				// the dictionary enumerates.
				foreach (EspecificationDestFileVO edf in _default.ListEspecification.Values) {
					dtEspecificationDestFile.Rows.Add(new object[] { edf.Cnpj, edf.Search, edf.RepositoryPath, edf.BreakForSerie });
				}
			}
		}

        private void DataBindGridRepositories()
        {
            dtAdditionalRepositories.Rows.Clear();
            if (_default.AdditionalRepositories != null)
            {
                foreach (string repo in _default.AdditionalRepositories)
                {
                    dtAdditionalRepositories.Rows.Add(new object[] { repo });
                }
            }
        }

		/// <summary>
		/// Rebuilds the specification dictionary from the grid's table, keyed by CNPJ.
		/// Convert.ToString turns a DBNull cell into an empty string.
		/// </summary>
		private IDictionary<string, EspecificationDestFileVO> GetListEspecification() {
			IDictionary<string, EspecificationDestFileVO> dict = new Dictionary<string, EspecificationDestFileVO>();
			foreach (DataRow row in dtEspecificationDestFile.Rows) {
				string cnpj = Convert.ToString(row["cnpj"]);
				string get = Convert.ToString(row["get"]);
				string repository = Convert.ToString(row["repository"]);
				bool breakFiles = Convert.ToBoolean(row["break"]);
                
				try {
					// A second row with a CNPJ already in the dictionary makes Add throw; the
					// empty catch drops it. With two rows for the same CNPJ, only the first
					// reaches _default.
					dict.Add(cnpj, new EspecificationDestFileVO(cnpj, get, repository, breakFiles));
				}
				catch { }
			}
			return dict;
		}

        /// <summary>
        /// Keeps the table's row order and its duplicates; the capacity is preset to the row count.
        /// </summary>
        private List<string> GetListAdditionalRepositories()
        {
            List<string> list = new List<string>(this.dtAdditionalRepositories.Rows.Count);
            foreach (DataRow row in dtAdditionalRepositories.Rows)
            {
                string repo = Convert.ToString(row["repository"]);

                try {
                    list.Add(repo);
                }
                catch { }
            }
            return list;
        }

        /// <summary>
        /// Central sync-and-check step, called after every change. It copies all controls into
        /// _default, replaces ListEspecification and AdditionalRepositories with fresh collections
        /// built from the tables, and runs the service check.
        /// </summary>
        private void DoOperation() {
            if (this._setting)
            {
                return;
            }

            // The hyphen-separator option only applies with the folder hierarchy enabled, so it is
            // greyed out otherwise; its checked state is still saved.
            this.chkHyphenSeparator.Enabled = this.chkDefaultIntegration.Checked;
            
			_default.Name = txtName.Text;
            _default.Type = IntegrationType.Default;
            _default.FilePath = txtRepositoryDefaultIntegration.Text;
            // Casting a null combo value to string gives null when no file type is selected.
            _default.FileType = (string)cmbTypeFile.Value;
            _default.HaveHierarchy = this.chkDefaultIntegration.Checked;
            _default.HaveDigVal = this.chkHaveDigVal.Checked;
            _default.HyphenSeparator = chkHyphenSeparator.Checked;
            _default.PatternFileNameEnv = this.txtFileNameFormatedEnv.Text;
            _default.PatternFileNameCanc = this.txtFileNameFormatedCanc.Text;
            _default.PatternFileNameInut = this.txtFileNameFormatedInut.Text;
            _default.PatternFileNamePrint = this.txtFileNameFormatedPrint.Text;
            _default.PatternFileNameDPEC = this.txtFileNameFormatedDPEC.Text;
            _default.PatternFileNameEPEC = this.txtFileNameFormatedEPEC.Text;
            _default.PatternFileNameError = this.txtFileNameFormatedError.Text;
            _default.PatternFileNameRelated = this.txtFileNameFormatedRelated.Text;
            _default.PatternFileNameCanc2 = this.txtFileNameFormatedCancCut.Text;
            _default.PatternFileNameEvent = this.txtFileNameFormattedEvent.Text;
            _default.PatternFileNameProcEvent = this.txtFileNameFormattedProcEvent.Text;
            _default.PatternFileNameADe = this.txtFileNameFormattedADe.Text;
            _default.PatternFileNameDestConsult = this.txtFileNameFormatedConsDest.Text;
            _default.PatternFileNameAuditorNFe = this.txtFileNameFormatedAuditorNFe.Text;
            _default.PatternFileNameDFe = this.txtFileNameFormatedDFe.Text;
            _default.PatternFileNameConsNaoEnc = this.txtFileNameFormatedConsNaoEnc.Text;
            _default.PatternFileNameBol = this.txtFileNameFormattedBol.Text;
            _default.PatternFileNameRecopi = this.txtFileNameFormattedRecopi.Text;
            _default.PatternFileNamePix = this.txtFileNameFormattedPix.Text;
            _default.ListEspecification = this.GetListEspecification();
            _default.AdditionalRepositories = this.GetListAdditionalRepositories();
            _default.RemoveTimeZone = chkRemoveTimeZone.Checked;
            _default.IntegrateReturnSend = this.chkReturnSend.Checked;
            _default.IntegrateReturnNullify = this.chkReturnNullify.Checked;
            _default.IntegrateReturnDPEC = this.chkReturnDPEC.Checked;
            _default.IntegrateReturnError = this.chkReturnError.Checked;
            _default.IntegrateReturnProcEvent = this.chkReturnProcEvent.Checked;
            _default.IntegrateReturnCancCut = chkReturnCancCut.Checked;
            _default.IntegrateReturnConsDest = this.chkReturnConsDest.Checked;
            _default.IntegrateReturnCancel = this.chkReturnCanc.Checked;
            _default.IntegrateReturnPrint = this.chkReturnPrint.Checked;
            _default.IntegrateReturnRelated = this.chkReturnRelated.Checked;
            _default.IntegrateReturnEvent = this.chkReturnEvent.Checked;
            _default.IntegrateReturnADe = this.chkReturnADe.Checked;
            _default.IntegrateReturnEPEC = this.chkReturnEPEC.Checked;
            _default.IntegrateReturnAuditorNFe = this.chkReturnAuditorNFe.Checked;
            _default.IntegrateReturnDFe = this.chkReturnDFe.Checked;
            _default.IntegrateReturnConsNaoEnc = this.chkReturnConsNaoEnc.Checked;
            _default.IntegrateReturnBol = this.chkReturnBol.Checked;
            _default.IntegrateReturnRecopi = this.chkReturnRecopi.Checked;
            _default.IntegrateReturnPix = this.chkReturnPix.Checked;
            _default.SchemaErrorIntegrationType = rbIntegrationTypeSchemaErrorsXml.Checked ? SchemaErrorIntegrationType.Xml : SchemaErrorIntegrationType.Text;

            // The encoding is mapped by row position, not by the row's id. Rows 0, 1 and 2 become
            // UTF8, ANSI and ASCII, so the table order from DataBindComboBox must not
            // change. If no row is selected, Encode keeps its previous value.
            if (this.cmbFormatType.SelectedRow != null)
            {
                if (this.cmbFormatType.SelectedRow.Index == 0)
                {
                    this._default.Encode = Format.UTF8;
                }

                if (this.cmbFormatType.SelectedRow.Index == 1)
                {
                    this._default.Encode = Format.ANSI;
                }

                if (this.cmbFormatType.SelectedRow.Index == 2)
                {
                    this._default.Encode = Format.ASCII;
                }
            }

            // Save is enabled only when CheckIntegration passes. A BusinessException shows its
            // message and disables Save; any other exception type is not caught here.
            try
            {
                this._integrationService.CheckIntegration(this._default);
                ConnectorMain.Instance.ShowMessage("A integração já pode ser gravada", MessageEnum.Information);
                this.btnSave.Enabled = true;
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                this.btnSave.Enabled = false;
            }
		}

		/// <summary>
		/// Opens the specification dialog on a blank VO, giving it _default for context. A row is
		/// added only on OK with a non-null result; DoOperation runs either way and rebuilds the
		/// dictionary from the table.
		/// </summary>
		private void btnAddAutomaticFields_Click(object sender, EventArgs e) {
			General.EspecificationDestFileDialog dialog = new General.EspecificationDestFileDialog(_default);
			dialog.Especification = new EspecificationDestFileVO();
			if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK) {
				if (dialog.Especification != null) {
					dtEspecificationDestFile.Rows.Add(new object[] { dialog.Especification.Cnpj, dialog.Especification.Search, dialog.Especification.RepositoryPath, dialog.Especification.BreakForSerie });
				}
			}
			DoOperation();
		}

		private void btnEditForm_Click(object sender, EventArgs e) {
            EditForm();
		}

        /// <summary>
        /// Shared by the toolbar Edit button and a row double-click.
        /// </summary>
        private void EditForm()
        {
            if (_edfVO == null)
            {
                Utility.ShowInformation("Nenhuma especificação selecionada. Selecionar uma especificação antes de solicitar a edição");
                return;
            }
            // Removes the edited entry from the dictionary passed to the dialog. If the dialog is
            // cancelled, the DoOperation call at the end rebuilds the dictionary from the
            // unchanged table, which restores the entry.
            _default.ListEspecification.Remove(_edfVO.Cnpj);

            General.EspecificationDestFileDialog dialog = new General.EspecificationDestFileDialog(_default);
            dialog.Especification = _edfVO;
            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                if (dialog.Especification != null)
                {
                    // The edited values are added as a new row first, then the still-selected old
                    // row is deleted without a prompt (false), so the edited entry ends up as the
                    // last row.
                    dtEspecificationDestFile.Rows.Add(new object[] { dialog.Especification.Cnpj, dialog.Especification.Search, dialog.Especification.RepositoryPath, dialog.Especification.BreakForSerie });
                    especificationGrid.DeleteSelectedRows(false);
                }
            }
            DoOperation();
        }

		/// <summary>
		/// Only the first selected row is used; the grid allows a single selected row.
		/// </summary>
		private EspecificationDestFileVO SelectEspecificationDestFile() {
			ArrayList rows = Utility.RowsSelecteds(especificationGrid);
			if (rows.Count == 0) {
				return null;
			}

			UltraGridRow row = (UltraGridRow)rows[0];
            EspecificationDestFileVO edf = new EspecificationDestFileVO();
		    edf.Cnpj = Convert.ToString(row.Cells["cnpj"].Value);
		    edf.Search = Convert.ToString(row.Cells["get"].Value);
		    edf.RepositoryPath = Convert.ToString(row.Cells["repository"].Value);
            edf.BreakForSerie = Convert.ToBoolean(row.Cells["break"].Value);
			return edf;
		}

		/// <summary>
		/// Deletes the selected rows without a prompt, then DoOperation rebuilds the dictionary
		/// without them.
		/// </summary>
		private void btnRemoveAutomaticFields_Click(object sender, EventArgs e) {
			especificationGrid.DeleteSelectedRows(false);
			DoOperation();
		}

        /// <summary>
        /// A selection change made outside a load counts as a change for the close prompt, and it
        /// refreshes _edfVO for EditForm.
        /// </summary>
        private void especificationGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            if (!this._setting)
            {
                _confirmFormClosing = true;
            }

            _edfVO = SelectEspecificationDestFile();
        }

		/// <summary>
		/// Setting the text box on OK fires its ValueChanged event, which runs DoOperation; a
		/// cancelled browse changes nothing.
		/// </summary>
		private void ultraButton2_Click(object sender, EventArgs e) {
			string retorno = string.Empty;
			if (folderBrowserDialog1.ShowDialog(this) == DialogResult.OK) {
				retorno = folderBrowserDialog1.SelectedPath;
				txtRepositoryDefaultIntegration.Text = retorno;
			}
		}

        private void DataBindComboBox()
        {
            // The txt and xml codes pair with the two descriptions by index, so both arrays must
            // stay the same length and order.
            string[] arrTypeFile = new string[] { "txt", "xml"};
            //Descrição Arquivo a ser integrado
            string[] arrDesTypeFile = new string[] { "Arquivo de texto", "Arquivo estruturado"};
            for (int i = 0; i < arrTypeFile.Length; i++)
            {
                this.dtTypeFile.Rows.Add(new Object[] { arrTypeFile[i], arrDesTypeFile[i] });
            }

            // The ids 1, 2 and 3 are shown with the first three names from Enum.GetNames, which
            // lists names in order of their underlying values. Format needs at least three names,
            // or the index goes out of range.
            int[] arrFormatType = new int[] { 1, 2, 3 };
            string[] arrFormatTypeName = Enum.GetNames(typeof(Format));
            for (int i = 0; i < arrFormatType.Length; i++)
            {
                this.dtFormatType.Rows.Add(new object[] { arrFormatType[i], arrFormatTypeName[i] });
            }
        }

	    /// <summary>
	    /// Closing with any result other than OK after a user change lets the confirmation helper
	    /// decide through e. Otherwise the status message set by DoOperation is cleared.
	    /// </summary>
	    private void IntegrationDefaultDialog_FormClosing(object sender, FormClosingEventArgs e)
	    {
			if (this.DialogResult != DialogResult.OK && _confirmFormClosing)
		    {
                Utility.ConfirmFormClosing(e);
		    }
            else
            {
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
	    }

	    private void especificationGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
	    {
	        EditForm();
	    }

	    /// <summary>
	    /// DialogResult is set to OK before Close, so the closing handler skips the unsaved-changes
	    /// prompt.
	    /// </summary>
	    private void btnSave_Click(object sender, EventArgs e) {
			if (ValidateFields()) {
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Reads the patterns already copied into _default by DoOperation, not the text boxes.
		/// Every blank pattern adds one line to the warning, and the user can still save anyway;
		/// returns false only when the user answers No.
		/// </summary>
		private bool ValidateFields() {
			var sbMessage = new System.Text.StringBuilder();

			if (string.IsNullOrEmpty(_default.PatternFileNameCanc))
			{
				sbMessage.Append("\r\n - Retorno do cancelamento");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameCanc2))
			{
				sbMessage.Append("\r\n - Cancelamento Reduzido");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameDPEC))
			{
				sbMessage.Append("\n - Retorno de DPEC");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameEPEC))
			{
				sbMessage.Append("\n - Retorno de EPEC");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameEnv))
			{
				sbMessage.Append("\n - Retorno do envio");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameError))
			{
				sbMessage.Append("\n - Retorno de erros");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameEvent))
			{
				sbMessage.Append("\n - Retorno de evento");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameInut))
			{
				sbMessage.Append("\n - Retorno da inutilização");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNamePrint))
			{
				sbMessage.Append("\n - Retorno da impressão");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameRelated))
			{
				sbMessage.Append("\n - Retorno de relacionamento");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameProcEvent))
			{
				sbMessage.Append("\n - Retorno do procEvento");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameAuditorNFe))
			{
				sbMessage.Append("\n - Retorno auditora NF-e");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameConsNaoEnc))
			{
				sbMessage.Append("\n - Retorno da consulta de doc não encerrados");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameBol))
			{
				sbMessage.Append("\n - Retorno de boletos");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameRecopi))
			{
				sbMessage.Append("\n - Retorno do RECOPI");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameDestConsult))
			{
				sbMessage.Append("\n - Retorno da consulta de destinatário");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameADe))
			{
				sbMessage.Append("\n - Retorno AD-e");
			}

			if (string.IsNullOrEmpty(_default.PatternFileNameDFe))
			{
				sbMessage.Append("\n - Retorno da distribuição DFe");
			}
            
			if (string.IsNullOrEmpty(_default.PatternFileNamePix))
			{
				sbMessage.Append("\n - Retorno do pix");
			}
            
            var message = sbMessage.ToString();
            // An empty builder means every pattern is filled, and the save goes ahead with no
            // prompt.
            if (!string.IsNullOrEmpty(message))
			{
                message = "Arquivos de integração dos seguintes tipos não serão gerados para esta configuração, pois suas definições de nomeclatura estão em branco:" + message;
                message += "\n\n Deseja realmente gravar a configuração com estas opções?";

                if (MessageBox.Show(message, "Aviso", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					return false;
				}
			}

			return true;
		}

	    /// <summary>
	    /// Validates _default.FilePath, which mirrors the repository text box after DoOperation. A
	    /// missing folder can be created on request; a failed creation shows an error, and a
	    /// successful one shows no message.
	    /// </summary>
	    private void btnValidateRepository_Click(object sender, EventArgs e)
	    {
	        if (string.IsNullOrEmpty(_default.FilePath))
	        {
	            Utility.ShowError("Preencha o repositório padrão para fazer a validação");
	            return;    
	        }

	        if (!System.IO.Directory.Exists(_default.FilePath))
	        {
                if (Utility.ShowQuestion("O respositório padrão não existe, deseja cria-lo?") == DialogResult.Yes)
	            {
                    try
                    {
                        System.IO.Directory.CreateDirectory(_default.FilePath);
                    }
                    catch
                    {
                        Utility.ShowError("Repositório padrão inválido ou inacessível");
                    }
	            }
	        }
            else
            {
                Utility.ShowInformation("Repositório padrão válido");
            }
	    }

        /// <summary>
        /// Each chosen folder is appended as a new row, with no check for a path already in the
        /// table; DoOperation then copies the list into _default.
        /// </summary>
        private void btnAddRepository_Click(object sender, EventArgs e)
        {
            var dlg = new System.Windows.Forms.FolderBrowserDialog();
            dlg.Description = "Selecione o destino";
            dlg.ShowNewFolderButton = true;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                dtAdditionalRepositories.Rows.Add(new object[] { dlg.SelectedPath});
                DoOperation();
            }
        }

        private void btnEditRepository_Click(object sender, EventArgs e)
        {
            this.EditRepository();
        }

        /// <summary>
        /// Requires a row selected through gridRepositories_AfterSelectChange, then deletes it
        /// without a prompt and resyncs _default.
        /// </summary>
        private void btnDeleteRepository_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(_selectedRepository))
            {
                Utility.ShowInformation("Nenhum repositório selecionado. Selecione um repositório antes de solicitar a exclusão");
                return;
            }
            gridRepositories.DeleteSelectedRows(false);
            DoOperation();
        }

        /// <summary>
        /// Tracks the path of the first selected repository row for edit and delete, and counts a
        /// selection change outside a load as a change for the close prompt.
        /// </summary>
        private void gridRepositories_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            if (!this._setting)
            {
                _confirmFormClosing = true;
            }

            var rows = Utility.RowsSelecteds(gridRepositories);
            if (rows.Count == 0)
            {
                _selectedRepository = null;
                return;
            }

            UltraGridRow row = (UltraGridRow)rows[0];
            _selectedRepository = Convert.ToString(row.Cells["repository"].Value);
        }

        private void gridRepositories_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            this.EditRepository();
        }

        /// <summary>
        /// An edit is a delete followed by an add, so the changed path moves to the end of the
        /// list. Nothing changes if the folder dialog is cancelled.
        /// </summary>
        private void EditRepository()
        {
            if (string.IsNullOrWhiteSpace(_selectedRepository))
            {
                Utility.ShowInformation("Nenhum repositório selecionado. Selecione um repositório antes de solicitar a edição");
                return;
            }

            var dlg = new System.Windows.Forms.FolderBrowserDialog();
            dlg.Description = "Selecione o destino";
            dlg.ShowNewFolderButton = true;
            
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.gridRepositories.DeleteSelectedRows(false);
                dtAdditionalRepositories.Rows.Add(new object[] { dlg.SelectedPath });
                DoOperation();
            }
        }

        #endregion

	}
}
