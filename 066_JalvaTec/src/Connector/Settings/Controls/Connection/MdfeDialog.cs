/*
 * Edits an MdfeConnectionVO in a modal dialog. The Mdfe setter copies the VO into the editors
 * while the setting flag is up, then lowers it and runs DoOperation. Each editor's change event
 * goes through ValueChangedEvent, which marks the dialog as edited and reruns DoOperation.
 * DoOperation enables or disables dependent fields and the add-tag button, writes every control
 * back into the same VO with FillMdfeVO, and lets the output-connection service check it, so Save
 * is enabled only while that check throws no BusinessException. Tag paths are kept in
 * tbRemoveTags, shown by removeTagsGrid, and checked by ValidateTagPath both on add and on cell
 * edit.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
	/// <summary>
	/// Descrição resumida de MdfeDialog.
	/// </summary>
	public partial class MDFeDialog : Form
	{
		/// <summary>
		/// The VO being edited. FillMdfeVO writes into this same instance, so the getter returns
		/// the caller's object with the dialog's edits applied.
		/// </summary>
		private MdfeConnectionVO mdfe;
		/// <summary>
		/// While true, DoOperation returns at once and ValueChangedEvent does not mark the dialog
		/// as edited. LoadCombo leaves it true, so nothing is checked until the Mdfe setter clears
		/// it.
		/// </summary>
		private bool setting;
		private IOutputConnectionService service;
		/// <summary>
		/// Becomes true on the first change made while setting is false; FormClosing then asks
		/// before discarding.
		/// </summary>
		private bool _confirmFormClosing = false;
		private Infragistics.Win.Misc.UltraButton btnClose;
		private Infragistics.Win.Misc.UltraButton btnSave;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private OpenFileDialog dllFileDialog;
		private DataSet dataSet1;
		private Infragistics.Win.UltraWinGrid.UltraCombo cmbTypeAmb;
		private Infragistics.Win.Misc.UltraLabel ultraLabel14;
		private Infragistics.Win.UltraWinGrid.UltraCombo cmbUf;
		private Infragistics.Win.Misc.UltraLabel ultraLabel15;
		private DataTable dtTypeAmb;
		private DataColumn dataColumn2;
		private DataColumn dataColumn3;
		private DataTable dtUf;
		private DataColumn dataColumn4;
		private DataColumn dataColumn5;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtLotsToOffline;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolTipManager;
		private DataTable tbRemoveTags;
		private DataColumn tagPathColumn;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTagPath;
		private Infragistics.Win.Misc.UltraButton btnRemoveTag;
		private Infragistics.Win.Misc.UltraButton btnAddTag;
		private Infragistics.Win.Misc.UltraLabel ultraLabel12;
		private Infragistics.Win.UltraWinGrid.UltraGrid removeTagsGrid;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabQrCode;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtQRcode;
		private Infragistics.Win.Misc.UltraLabel ultraLabel18;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabVersionConsultDFe;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtConsultDFe;
		private Infragistics.Win.Misc.UltraLabel ultraLabel8;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtConnectionOfflineTime;
		private Infragistics.Win.Misc.UltraLabel ultraLabel23;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabConsultNotClosed;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtConsultNotClosed;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.Misc.UltraLabel ultraLabel20;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtOfflineMsg;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtTimeZone;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet rbCurrentStatus;
		private Infragistics.Win.Misc.UltraLabel ultraLabel17;
		private Infragistics.Win.Misc.UltraLabel lbTimeZone;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabEvent;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEvent;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor txtTimeLimitCanc;
		private Infragistics.Win.Misc.UltraLabel ultraLabel13;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabStatus;
		private Infragistics.Win.Misc.UltraLabel lbTimeLimitCanc;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabConsultation;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkControlCancTime;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtStatus;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtConsultation;
		private Infragistics.Win.Misc.UltraLabel ultraLabel11;
		private Infragistics.Win.Misc.UltraLabel ultraLabel10;
		private Infragistics.Win.Misc.UltraLabel ultraLabel9;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCabSynchronous;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSynchronous;
		private Infragistics.Win.Misc.UltraLabel ultraLabel19;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDontUseSOAPHeader;
	
		public MDFeDialog()
		{
			//
			// Necessário para suporte ao Windows Forms Designer
			//
			InitializeComponent();
			
			// The service is fetched once here and used by every DoOperation call to check the
			// connection.
			service = (IOutputConnectionService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.OutputConnection);
			
			// Runs after InitializeComponent because it fills dtUf and dtTypeAmb, which that
			// method creates.
			LoadCombo();
		}

		private void LoadCombo()
		{
			// states and UF are parallel arrays of 27 entries each: row i pairs UF[i] with
			// states[i], so index 0 gives the row (11, first name).
			string[] states = { "Rondônia", "Acre", "Amazonas", "Roraima", "Pará", "Amapá", "Tocantins", "Maranhão", "Piauí", "Ceará", "Rio Grande do Norte", "Paraíba", "Pernambuco", "Alagoas", "Sergipe", "Bahia", "Minas Gerais", "Espírito Santo", "Rio de Janeiro", "São Paulo", "Paraná", "Santa Catarina", "Rio Grande do Sul", "Mato Grosso do Sul", "Mato Grosso", "Goiás", "Distrito Federal" };

			int[] UF = { 11, 12, 13, 14, 15, 16, 17, 21, 22, 23, 24, 25, 26, 27, 28, 29, 31, 32, 33, 35, 41, 42, 43, 50, 51, 52, 53 };

			// The loop is bounded by UF.Length, so both arrays must keep the same length and
			// order.
			for (int count = 0; count < UF.Length; count++)
			{
				dtUf.Rows.Add(new object[] { UF[count], states[count] });
			}
			setting = true;

			// Each environment value, 1 or 2, is paired with the name at the same index;
			// cmbTypeAmb stores the id and shows the name.
			string[] tipoAmb = { "Produção", "Homologação" };

			int[] typeAmb = { 1, 2 };

			for (int count = 0; count < typeAmb.Length; count++)
			{
				dtTypeAmb.Rows.Add(new object[] { typeAmb[count], tipoAmb[count] });
			}
			setting = true;
		}

		public MdfeConnectionVO Mdfe
		{
			get { return mdfe; }

			set
			{
				// Raised before the assignments below so each editor's ValueChanged neither marks
				// the dialog as edited nor runs a check per field.
				setting = true;
				this.mdfe = value;
				// An id of -1 is shown as an empty box.
				txtId.Value = (this.mdfe.id == -1 ? String.Empty : this.mdfe.id.ToString());
				txtName.Value = this.mdfe.name;
				txtSynchronous.Value = this.mdfe.MdfeSynchronous;
				txtCabSynchronous.Value = this.mdfe.CabSynchronous;
				txtConsultation.Value = this.mdfe.MdfeConsultation;
				txtCabConsultation.Value = this.mdfe.CabConsultation;
				txtStatus.Value = this.mdfe.MdfeStatus;
				txtCabStatus.Value = this.mdfe.CabStatus;
				txtQRcode.Value = this.mdfe.MdfeQrcode;
				txtCabQrCode.Value = this.mdfe.CabQrcode;
				txtEvent.Value = this.mdfe.MdfeEvent;
				txtCabEvent.Value = this.mdfe.CabEvents;
				txtConsultNotClosed.Value = this.mdfe.MdfeConsultNotClosed;
				txtCabConsultNotClosed.Value = this.mdfe.CabConsultNotClosed;
				txtConsultDFe.Value = this.mdfe.MdfeConsultDFe;
				txtCabVersionConsultDFe.Value = this.mdfe.CabConsultDFe;

				// Zero or negative values leave the combos with no selection, which AllowNull
				// permits.
				cmbTypeAmb.Value = (this.mdfe.AmbientType > 0 ? (object) this.mdfe.AmbientType : null);
				cmbUf.Value = (this.mdfe.Uf > 0 ? (object) this.mdfe.Uf : null);

				// Only positive counts are shown; otherwise the editor keeps its current value,
				// which is null from the designer.
				if (this.mdfe.NumberLotsToOffline > 0) {
					this.txtLotsToOffline.Value = this.mdfe.NumberLotsToOffline;
				}
				
				if (this.mdfe.ConnectionOfflineTime > 0) {
					this.txtConnectionOfflineTime.Value = this.mdfe.ConnectionOfflineTime;
				}

				// For an enum, GetHashCode returns its underlying value, which is used as the
				// option index (0 is Off-line, 1 is On-line). FillMdfeVO casts the index back.
				this.rbCurrentStatus.CheckedIndex = this.mdfe.CurrentStatus.GetHashCode();
				this.txtTimeZone.Value = this.mdfe.TimeZone;
				this.txtTimeLimitCanc.Value = this.mdfe.TimeLimitCanc;
				this.chkControlCancTime.Checked = this.mdfe.ControlCancelTime;
				this.txtOfflineMsg.Text = this.mdfe.OfflineMsg;

				// Each tag becomes a row of the bound table, which the grid shows and
				// GetTagsToRemove reads back.
				foreach(string tag in this.mdfe.TagsToRemove) {
					tbRemoveTags.Rows.Add(new object[] { tag });
				}

				chkDontUseSOAPHeader.Checked = this.mdfe.DontUseSoapHeader;

				// The flag is cleared before DoOperation, which would otherwise return early, so
				// the loaded values are checked once.
				setting = false;
				DoOperation();
			}
		}

		private void DoOperation()
		{
			if (setting) {
				return;
			}

			// This method only ever enables the QR code header box, which starts disabled in the
			// designer.
			if (!String.IsNullOrEmpty(this.txtQRcode.Text)) {
				this.txtCabQrCode.Enabled = true;
			}

			// With no webservice entered, the header box is emptied and disabled so no header
			// value is stored without one.
			if (String.IsNullOrEmpty(this.txtConsultNotClosed.Text)) {
				this.txtCabConsultNotClosed.Enabled = false;
				this.txtCabConsultNotClosed.Text = "";
			} else {
				this.txtCabConsultNotClosed.Enabled = true;
			}

			if (String.IsNullOrEmpty(this.txtConsultDFe.Text)) {
				this.txtCabVersionConsultDFe.Enabled = false;
				this.txtCabVersionConsultDFe.Text = "";
			} else {
				this.txtCabVersionConsultDFe.Enabled = true;
			}

			// The add button follows the current path text, so it is off for malformed or already
			// listed paths.
			if (ValidateTagPath(this.txtTagPath.Text)) {
				btnAddTag.Enabled = true;
			} else {
				btnAddTag.Enabled = false;
			}

			// The VO is filled first so the service checks what the editors show now.
			FillMdfeVO();
			try {
				// Invalid input surfaces as a BusinessException. Its message is shown and Save is
				// disabled until a later change passes the check.
				this.service.CheckMdfeConnection(mdfe);
				ConnectorMain.Instance.ShowMessage("A Conexão MDF-e já pode ser gravada", MessageEnum.Information);
				this.btnSave.Enabled = true;
			} catch (BusinessException e) {
				ConnectorMain.Instance.ShowMessage(e.Message, MessageEnum.Error);
				this.btnSave.Enabled = false;
			}
		}

		/// <summary>
		/// Method for validating tag path string.
		/// This method returns true if specified path is valid and not yet included
		/// This method returns false if specified path is invalid or already included
		/// </summary>
		/// <param name="tagPath">String input for validation</param>
		/// <returns>bool</returns>
		private bool ValidateTagPath(string tagPath) {
			// The first and last characters may not be '/', '^' or a space, and at least two
			// non-space characters are needed on each side of a '/'. For example, "ab/cd" and
			// "ab/cd/ef" match, while "a/bcd" and "ab/c/" do not.
			if (Regex.IsMatch(tagPath, @"^[^\/^ ][\S]{1,}\/[\S]{1,}[^\/^ ]$")) {
				//VERIFICA SE ESSA TAG JA FOI INCLUIDA
				bool found = false;
				foreach(Infragistics.Win.UltraWinGrid.UltraGridRow row in removeTagsGrid.Rows) {
					// A path equal to any listed row is rejected, so the same path cannot be added
					// twice.
					if (row.GetCellValue("Caminho da Tag").Equals(tagPath)) {
						return false;
					}
				}

				if (found) {
					return false;
				} else {
					return true;
				}
			} else {
				return false;
			}
		}

		private void FillMdfeVO()
		{
			this.mdfe.name = (string)txtName.Value;
			this.mdfe.MdfeSynchronous = (string)txtSynchronous.Value;
			this.mdfe.CabSynchronous = (string)txtCabSynchronous.Value;
			this.mdfe.MdfeConsultation = (string)txtConsultation.Value;
			this.mdfe.CabConsultation = (string)txtCabConsultation.Value;
			this.mdfe.MdfeStatus = (string)txtStatus.Value;
			this.mdfe.CabStatus = (string)txtCabStatus.Value;
			this.mdfe.MdfeEvent = (string)txtEvent.Value;
			this.mdfe.MdfeQrcode = (string)txtQRcode.Value;
			this.mdfe.CabQrcode = (string)txtCabQrCode.Value;
			this.mdfe.CabEvents = (string)txtCabEvent.Value;
			this.mdfe.MdfeConsultNotClosed = (string)txtConsultNotClosed.Value;
			this.mdfe.CabConsultNotClosed = (string)txtCabConsultNotClosed.Value;
			this.mdfe.MdfeConsultDFe = (string)txtConsultDFe.Value;
			this.mdfe.CabConsultDFe = (string)txtCabVersionConsultDFe.Value;
			// Convert.ToInt16 turns a null selection into 0, which falls to InitField.iNumberOpt.
			this.mdfe.AmbientType = (Convert.ToInt16(cmbTypeAmb.Value) > 0 ? Convert.ToInt16(cmbTypeAmb.Value) : InitField.iNumberOpt);
			this.mdfe.Uf = (Convert.ToInt16(cmbUf.Value) > 0 ? Convert.ToInt16(cmbUf.Value) : InitField.iNumberOpt);
			// A null or blank editor is stored as InitField.iNumberOpt rather than 0.
			if (this.txtLotsToOffline.Value != null && !String.IsNullOrEmpty(this.txtLotsToOffline.Value.ToString().Trim())) {
				this.mdfe.NumberLotsToOffline = (int)txtLotsToOffline.Value;
			} else {
				this.mdfe.NumberLotsToOffline = InitField.iNumberOpt;
			}

			if (txtConnectionOfflineTime.Value != null && !String.IsNullOrEmpty(txtConnectionOfflineTime.Value.ToString().Trim())) {
				mdfe.ConnectionOfflineTime = (int) txtConnectionOfflineTime.Value;
			} else {
				// A blank offline time is stored as -1; the setter shows only positive values, so
				// -1 comes back as an empty box.
				mdfe.ConnectionOfflineTime = -1;
			}
			// This cast mirrors the CheckedIndex assignment in the setter.
			mdfe.CurrentStatus = (ConnectionStatus)this.rbCurrentStatus.CheckedIndex;
			mdfe.TimeZone = (int)this.txtTimeZone.Value;
			mdfe.TimeLimitCanc = (int)this.txtTimeLimitCanc.Value;
			mdfe.ControlCancelTime = this.chkControlCancTime.Checked;
			mdfe.OfflineMsg = this.txtOfflineMsg.Text;
			mdfe.TagsToRemove = GetTagsToRemove();
			mdfe.DontUseSoapHeader = this.chkDontUseSOAPHeader.Checked;
		}

		/// <summary>
		/// Builds a new list on each call from the grid rows in display order, one string per row.
		/// </summary>
		private List<String> GetTagsToRemove() {
			List<String> tags = new List<String>();
			foreach(Infragistics.Win.UltraWinGrid.UltraGridRow row in removeTagsGrid.Rows) {
				tags.Add(row.GetCellValue("Caminho da Tag").ToString());
			}
			return tags;
		}

		/// <summary>
		/// The check runs on every change, but DoOperation itself returns early while setting is
		/// true.
		/// </summary>
		private void ValueChangedEvent(object sender, EventArgs e)
		{
			if (!setting) {
				this._confirmFormClosing = true;
			}
			DoOperation();
		}

		private void MDFeDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Confirmation is asked only when the dialog closes without OK after a user edit;
			// otherwise the status message is cleared.
			if (this.DialogResult != DialogResult.OK && this._confirmFormClosing) {
				Utility.ConfirmFormClosing(e);
			} else {
				ConnectorMain.Instance.ShowMessage("", MessageEnum.None);
			}
		}

		private void NumericTxtValidationError(object sender, Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
		{
			// Lets focus leave the editor and restores the last accepted value instead of the
			// rejected one.
			e.RetainFocus = false;
			((Infragistics.Win.UltraWinEditors.UltraNumericEditor) sender).Value = e.LastValidValue;
		}

		private void btnRemoveTag_Click(object sender, EventArgs e)
		{
			
		}

		private void btnAddTag_Click(object sender, EventArgs e)
		{
		
		}

		/// <summary>
		/// The button is enabled only when DoOperation found the text valid. The DoOperation call
		/// that follows disables it again, because the path is now listed.
		/// </summary>
		private void btnAddTag_Click_1(object sender, EventArgs e)
		{
			//INSERIR NOVA TAG COMO STRING
			tbRemoveTags.Rows.Add(new Object[] {this.txtTagPath.Text});
			this.DoOperation();
		}

		private void btnRemoveTag_Click_1(object sender, EventArgs e) {
			// With no rows there is nothing to remove, so control goes straight to DoOperation.
			if (tbRemoveTags.Rows.Count > 0) {
				int selectedRow = -1;
				bool isRow = false;
				//VERIFICAR SE A COLUNA SELECIONADA É A PRIMEIRA E É UMA ROW
				foreach(Infragistics.Win.UltraWinGrid.UltraGridRow row in removeTagsGrid.Rows) {
					if (row.Selected) {
						selectedRow = row.Index;
						break;
					}
					foreach(Infragistics.Win.UltraWinGrid.UltraGridCell cell in row.Cells) {
						if (cell.Activated) {
							selectedRow = row.Index;
							isRow = true;
							break;
						}
					}
					if (isRow) {
						break;
					}
				}

				if (selectedRow > -1) {
					// row.Index is used directly as the position in tbRemoveTags.
					tbRemoveTags.Rows.RemoveAt(selectedRow);
				} else {
					Utility.ShowError("Não há linha selecionada para remoção");
				}
			}
			this.DoOperation();
		}

		private void removeTagsGrid_BeforeCellUpdate(object sender, Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventArgs e)
		{
			// An edit that fails ValidateTagPath is cancelled. This includes a value already
			// present in any row, including the row being edited.
			if (!ValidateTagPath(e.NewValue.ToString())) {
				e.Cancel = true;
			}
		}

		private void removeTagsGrid_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
		{
			// Re-checks the connection so the edited tag list is copied into the VO.
			DoOperation();
		}
	}
}
