/*
 * Edits one NFe output connection in a modal dialog. The Nfe setter loads an NfeConnectionVO into
 * the controls, and every later edit reaches DoOperation through ValueChangedEvent, the tag
 * buttons or the grid events. DoOperation enables, disables and clears fields according to the
 * chosen state code and ambient type, then copies the whole form back into the VO with FillNfeVO.
 * It then asks the output connection service to check the VO, and enables Gravar only when no
 * BusinessException is thrown. The _setting flag is shared by all these steps: while it is true,
 * programmatic value changes neither mark the form as edited nor run DoOperation. LoadCombo leaves
 * _setting true and only the end of the Nfe setter clears it, so nothing is validated until a
 * connection has been assigned.
 */
using Infragistics.Win;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using System.Text.RegularExpressions;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
    public partial class NfeDialog : Form
    {
        #region Campos
        /// <summary>
        /// Output connection service, taken from the connector's service factory in the
        /// constructor; DoOperation passes the VO to its CheckNfeConnection after every change.
        /// </summary>
        private IOutputConnectionService _service;
        /// <summary>
        /// The connection being edited; assigned by the Nfe setter and overwritten field by field
        /// by FillNfeVO on each DoOperation pass.
        /// </summary>
        private NfeConnectionVO _nfe;
        /// <summary>
        /// Guard held while code writes to controls: ValueChangedEvent then leaves
        /// _confirmFormClosing alone and DoOperation returns at once, so programmatic updates do
        /// not re-enter the validation pass.
        /// </summary>
        private Boolean _setting = false;
        /// <summary>
        /// Set by the first user-driven value change; makes NfeDialog_FormClosing ask before
        /// closing a dialog that was not saved.
        /// </summary>
        private Boolean _confirmFormClosing;
        /// <summary>
        /// Set from the selected state code through IsEqualsAny with 90 and 91 (91 is "Ambiente
        /// Nacional" in LoadCombo); switches DoOperation to the national-environment layout and is
        /// passed to the service check.
        /// </summary>
        private Boolean _isNationalAmbientConfig = false;
        /// <summary>
        /// Set from the selected state code through IsEqualsAny with 92 ("SVRS Eventos" in
        /// LoadCombo); when true it takes priority over the national flag in DoOperation.
        /// </summary>
        private Boolean _isSVRSConfig = false;
        #endregion

        #region Propriedades

        /// <summary>
        /// Returns the VO as last written by FillNfeVO, so after OK it holds the form's current
        /// values.
        /// </summary>
        public NfeConnectionVO Nfe
        {
            get
            {
                return _nfe;
            }

            set
            {
                // Holding _setting true while filling controls keeps each ValueChanged handler
                // from marking the form edited or running DoOperation. The handler still refreshes
                // the national and SVRS flags when cmbUf changes, so they match the loaded state
                // before the final DoOperation below.
                _setting = true;

                _nfe = value;

                // An id of -1 is shown as an empty box instead of the number.
                txtId.Value = _nfe.id == -1 ? string.Empty : _nfe.id.ToString();
                txtName.Value = _nfe.name;
                txtReceipt.Value = _nfe.nfeReceipt;
                txtCabReceipt.Value = _nfe.CabReceipt;
                txtRegress.Value = _nfe.nfeRegress;
                txtCabRegress.Value = _nfe.CabRegress;
                txtConsultation.Value = _nfe.nfeConsultation;
                txtCabConsultation.Value = _nfe.CabConsultation;
                txtNullify.Value = _nfe.nfeNullify;
                txtCabNullify.Value = _nfe.CabNullify;
                txtStatus.Value = _nfe.nfeStatus;
                txtCabStatus.Value = _nfe.CabStatus;
                txtEvent.Value = _nfe.NFeEvents;
                txtCabEvent.Value = _nfe.CabEvents;
                txtRegisterConsult.Value = _nfe.NfeRegisterConsult;
                txtCabRegisterConsult.Value = _nfe.CabRegisterConsult;
                txtDFeConsultation.Value = _nfe.NFeDFeConsultation;
                txtCabDFeConsultation.Value = _nfe.CabDFeConsultation;
                txtRecopi.Value = _nfe.NfeRecopi;
                txtCabCancelCheckOut.Value = _nfe.CabCancelCheckout;
                txtCabCheckOut.Value = _nfe.CabCheckout;
                txtCheckOut.Value = _nfe.NFeCheckout;
                txtCancelCheckOut.Value = _nfe.NFeCancelCheckout;
                // Zero or negative codes leave the combo empty instead of selecting a value that
                // is not in the list.
                if (_nfe.ambientType > 0)
                {
                    cmbTypeAmb.Value = _nfe.ambientType;
                }
                else
                {
                    cmbTypeAmb.Value = null;
                }

                if (_nfe.uf > 0)
                {
                    cmbUf.Value = _nfe.uf;
                }
                else
                {
                    cmbUf.Value = null;
                }

                // The four numeric editors are only written for positive values; otherwise they
                // keep what they held, which after construction is the designer's null.
                if (_nfe.NumberLotsToOffline > 0)
                {
                    txtLotsToOffline.Value = _nfe.NumberLotsToOffline;
                }

                if (_nfe.NumberCstatTolerated > 0)
                {
                    txtCstatTolerated.Value = _nfe.NumberCstatTolerated;
                }

                if (_nfe.ConnectionOfflineTime > 0)
                {
                    txtConnectionOfflineTime.Value = _nfe.ConnectionOfflineTime;
                }

                if (_nfe.ConnectionOfflineDelay > 0)
                {
                    txtConnectionOfflineDelayTime.Value = _nfe.ConnectionOfflineDelay;
                }

                chkControlCancTime.Checked = _nfe.ControlCancelTime;
                txtTimeLimitCanc.Value = _nfe.TimeLimitCanc;
                txtTimeZone.Value = _nfe.TimeZone;
                chkUseOnlyDefaultNamespace.Checked = _nfe.UseOnlyDefaultNamespace;
                // The status's hash code is used as the option index (0 Off-line, 1 On-line in the
                // designer); FillNfeVO casts the index back to ConnectionStatus.
                rbCurrentStatus.CheckedIndex = _nfe.CurrentStatus.GetHashCode();
                chkFillDestFieldsNT.Checked = _nfe.FillDestFieldsNT;
                chkCompactedSending.Checked = _nfe.CompactedSending;
                chkDontUseSOAPHeader.Checked = _nfe.DontUseSOAPHeader;
                this.txtOfflineMsg.Text = _nfe.OfflineMsg;
                this.chkUseEPECAuthorizationDate.Checked = _nfe.UseEPECAuthorizationDate;
                this.chkChangeToOffline.Checked = _nfe.ChangeStatusToOffline;
                this.dtChangeToOfflineStart.Value = _nfe.ChangeStatusToOfflineStart;
                this.dtChangeToOfflineEnd.Value = _nfe.ChangeStatusToOfflineEnd;
                chkDisableSendSyncOnlyOneDoc.Checked = _nfe.DisableSendSyncOnlyOneDoc;
                this.chkActiveDsvrs.Checked = _nfe.IsSVRSEnabled;

                // Each stored tag path becomes one row of tbRemoveTags and is appended to whatever
                // rows the table already holds; removeTagsGrid is bound to that table.
                foreach (var tagPath in _nfe.TagsToRemove)
                {
                    this.tbRemoveTags.Rows.Add(tagPath);
                }

                _setting = false;

                // First real validation pass: it applies the field rules for the loaded state,
                // fills the VO back and shows whether the connection can be saved.
                DoOperation();
            }
        }

        #endregion

        #region Construtores
        public NfeDialog()
        {
            this.InitializeComponent();

            // The service must exist before any DoOperation call, because every pass ends in
            // CheckNfeConnection.
            this._service = ((IOutputConnectionService)(ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection)));

            // Runs after InitializeComponent, because the combos are bound to dataSet1 tables
            // created there.
            this.LoadCombo();
        }
        #endregion

        #region Métodos privados
        /// <summary>
        /// Fills dtUf with 29 state rows and dtTypeAmb with two ambient types; ids and names are
        /// paired by position, so each pair of arrays must keep the same length and order.
        /// </summary>
        private void LoadCombo()
        {
            var nameUf = new string[] { "Rondônia", "Acre", "Amazonas", "Roraima", "Pará", "Amapá", "Tocantins", "Maranhão", "Piauí", "Ceará", "Rio Grande do Norte", "Paraíba", "Pernambuco", "Alagoas", "Sergipe", "Bahia", "Minas Gerais", "Espírito Santo", "Rio de Janeiro", "São Paulo", "Paraná", "Santa Catarina", "Rio Grande do Sul", "Mato Grosso do Sul", "Mato Grosso", "Goiás", "Distrito Federal", "Ambiente Nacional", "SVRS Eventos" };
            var idUf = new int[] { 11, 12, 13, 14, 15, 16, 17, 21, 22, 23, 24, 25, 26, 27, 28, 29, 31, 32, 33, 35, 41, 42, 43, 50, 51, 52, 53, 91, 92 };
            for (var i = 0; i < idUf.Length; i++)
            {
                // idUf drives the loop, so a code added without a name at the same index would
                // make nameUf[i] go out of range.
                this.dtUf.Rows.Add(idUf[i], nameUf[i]);
            }

            // _setting is still true when this method returns; only the end of the Nfe setter sets
            // it back to false, so until a connection is assigned every DoOperation call returns
            // at once.
            this._setting = true;

            var nameAmb = new string[] { "Produção", "Homologação" };
            var idAmb = new int[] { 1, 2 };
            for (var i = 0; i < nameAmb.Length; i++)
            {
                // Ids 1 and 2 are the values saved as ambientType; DoOperation enables
                // chkFillDestFieldsNT only for 2.
                this.dtTypeAmb.Rows.Add(idAmb[i], nameAmb[i]);
            }

            this._setting = true;
        }

        /// <summary>
        /// Enables the four check-out fields only for state code 31 ("Minas Gerais" in LoadCombo)
        /// and clears them otherwise, so FillNfeVO saves empty strings for every other state.
        /// </summary>
        private void ValidateCheckOut(bool isMG)
        {

            this.txtCabCancelCheckOut.Enabled = isMG;
            this.txtCabCheckOut.Enabled = isMG;
            this.txtCheckOut.Enabled = isMG;
            this.txtCancelCheckOut.Enabled = isMG;

            if (!isMG)
            {
                this.txtCabCancelCheckOut.Text = string.Empty;
                this.txtCabCheckOut.Text = string.Empty;
                this.txtCheckOut.Text = string.Empty;
                this.txtCancelCheckOut.Text = string.Empty;
            }

        }

        private void DoOperation()
        {
            // Returns during programmatic updates, and also before the Nfe setter has finished
            // (see LoadCombo).
            if (this._setting)
            {
                return;
            }

            // Convert.ToInt16 turns a null combo value into 0, so an empty selection falls back to
            // InitField.iNumberOpt; e.g. choosing Homologação gives emiss = 2.
            var emiss = Convert.ToInt16(this.cmbTypeAmb.Value) > 0 ? Convert.ToInt16(this.cmbTypeAmb.Value) : InitField.iNumberOpt;
            var state = Convert.ToInt16(this.cmbUf.Value) > 0 ? Convert.ToInt16(this.cmbUf.Value) : InitField.iNumberOpt;
            this.ValidateCheckOut(state == 31);

            // For the check-out header fields these lines are the final rule: a header version box
            // is usable only once its service address has text. The register and DF-e header rules
            // are applied again below, after the layout methods have changed them.
            this.txtCabRegisterConsult.Enabled = !string.IsNullOrEmpty(this.txtRegisterConsult.Text);

            this.txtCabDFeConsultation.Enabled = !string.IsNullOrEmpty(this.txtDFeConsultation.Text);

            this.txtCabCheckOut.Enabled = !string.IsNullOrEmpty(this.txtCheckOut.Text);
            this.txtCabCancelCheckOut.Enabled = !string.IsNullOrEmpty(this.txtCancelCheckOut.Text);

            // SVRS wins over national; NacionalAmbientConfig runs with false for every other state
            // to restore the standard layout.
            if (!this._isSVRSConfig)
            {
                this.NacionalAmbientConfig(this._isNationalAmbientConfig);
            }
            else
            {
                this.SVRSConfig(this._isSVRSConfig);
            }

            // The NT 2011_004 option is offered only for Homologação (id 2) outside the national
            // environment, and is unchecked whenever unavailable so FillNfeVO never saves it as
            // true while it is disabled.
            this.chkFillDestFieldsNT.Enabled = (emiss == 2 && !this._isNationalAmbientConfig);

            if (!this.chkFillDestFieldsNT.Enabled)
            {
                this.chkFillDestFieldsNT.Checked = false;
            }

            // Re-derived after the layout methods, which set txtCabRegisterConsult.Enabled to true
            // unconditionally; a blank address also clears the header version so it is not saved
            // on its own.
            if (!string.IsNullOrWhiteSpace(this.txtRegisterConsult.Text))
            {
                this.txtCabRegisterConsult.Enabled = true;
            }
            else
            {
                this.txtCabRegisterConsult.Enabled = false;
                this.txtCabRegisterConsult.Text = string.Empty;
            }

            // Same pairing for check-out: a header version without its address is dropped.
            if (string.IsNullOrWhiteSpace(this.txtCheckOut.Text))
            {
                this.txtCabCheckOut.Text = string.Empty;
            }

            if (string.IsNullOrWhiteSpace(this.txtCancelCheckOut.Text))
            {
                this.txtCabCancelCheckOut.Text = string.Empty;
            }

            if (!string.IsNullOrWhiteSpace(this.txtDFeConsultation.Text))
            {
                this.txtCabDFeConsultation.Enabled = true;
            }
            else
            {
                this.txtCabDFeConsultation.Enabled = false;
                this.txtCabDFeConsultation.Text = string.Empty;
            }

            // With the offline window unchecked, the pickers are reset to one minute before now
            // and now; _setting is raised around the assignments so their ValueChanged handlers
            // neither mark the form edited nor rerun this method.
            if (this.chkChangeToOffline.Checked)
            {
                this.dtChangeToOfflineStart.Enabled = true;
                this.dtChangeToOfflineEnd.Enabled = true;
            }
            else
            {
                this.dtChangeToOfflineStart.Enabled = false;
                this.dtChangeToOfflineEnd.Enabled = false;
                this._setting = true;
                this.dtChangeToOfflineStart.Value = DateTime.Now.AddMinutes(-1);
                this.dtChangeToOfflineEnd.Value = DateTime.Now;
                this._setting = false;
            }

            // Re-checked on every pass, so once the grid shows a newly added row the same text
            // counts as a duplicate and the button turns off.
            this.btnAddTag.Enabled = this.ValidateTagPath(this.txtTagPath.Text);

            // The VO is filled even when the check then fails, so Nfe always reflects the form.
            this.FillNfeVO();

            try
            {
                // A BusinessException is shown as the error message and disables Gravar; other
                // exception types are not caught here.
                this._service.CheckNfeConnection(this._nfe, this._isNationalAmbientConfig, this._isSVRSConfig);
                ConnectorMain.Instance.ShowMessage("Conexão NFe já pode ser gravada", MessageEnum.Information);
                this.btnSave.Enabled = true;
            }
            catch (BusinessException ex)
            {
                ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
                this.btnSave.Enabled = false;
            }
        }

        /// <summary>
        /// Accepts a path of at least five characters with a '/' inside, no whitespace among its
        /// inner characters, a first and last character that is not '/', '^' or space, and no equal
        /// path already in the grid; e.g. "ab/cd" passes, "a/b" is too short and "/ab/cd" starts
        /// with a slash.
        /// </summary>
        private bool ValidateTagPath(string tagPath)
        {
            var regex = @"^[^\/^ ][\S]{1,}\/[\S]{1,}[^\/^ ]$";

            if (Regex.IsMatch(tagPath, regex))
            {
                var alreadyExists = false;

                foreach (UltraGridRow row in this.removeTagsGrid.Rows)
                {
                    // Exact, case-sensitive comparison, so "ab/cd" and "AB/cd" are both accepted
                    // as separate paths.
                    if (row.GetCellValue("Caminho da Tag").Equals(tagPath))
                    {
                        return false;
                    }
                }

                return !alreadyExists;
            }

            return false;
        }

        /// <summary>
        /// Switches between the national-environment layout (enabled true) and the standard one;
        /// fields with no role in that layout are blanked and disabled, and the event and DF-e
        /// fields get the pale yellow the designer gives the name and combo fields.
        /// </summary>
        private void NacionalAmbientConfig(Boolean enabled)
        {
            if (enabled)
            {
                // Blanking under _setting keeps the resulting ValueChanged events from marking the
                // form edited or re-entering DoOperation mid-change.
                this._setting = true;

                this.txtReceipt.Text = string.Empty;
                this.txtCabReceipt.Text = string.Empty;
                this.txtRegress.Text = string.Empty;
                this.txtCabRegress.Text = string.Empty;
                this.txtNullify.Text = string.Empty;
                this.txtCabNullify.Text = string.Empty;
                this.txtStatus.Text = string.Empty;
                this.txtCabStatus.Text = string.Empty;
                this.txtLotsToOffline.Text = string.Empty;
                this.txtCstatTolerated.Text = string.Empty;
                this.txtTimeLimitCanc.Text = string.Empty;
                this.txtTimeZone.Text = string.Empty;
                this.txtRecopi.Text = string.Empty;
                this.chkFillDestFieldsNT.Checked = false;

                this.txtEvent.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
                this.txtDFeConsultation.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
                this.txtCabEvent.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
                this.txtCabDFeConsultation.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);

                this._setting = false;

                this.txtDFeConsultation.Enabled = true;
                this.txtCabDFeConsultation.Enabled = true;
                // From here, the regular consultation service and the offline timing settings are
                // cleared and locked, while DF-e consultation stays editable.
                this.txtConsultation.Appearance.BackColor = System.Drawing.Color.White;
                this.txtCabConsultation.Appearance.BackColor = System.Drawing.Color.White;
                this.txtConsultation.Text = string.Empty;
                this.txtCabConsultation.Text = string.Empty;
                this.txtConsultation.Enabled = false;
                this.txtCabConsultation.Enabled = false;

                this.txtConnectionOfflineTime.Value = null;
                this.txtConnectionOfflineTime.Enabled = false;

                this.txtConnectionOfflineDelayTime.Value = null;
                this.txtConnectionOfflineDelayTime.Enabled = false;

                this.chkCompactedSending.Checked = false;
                this.chkCompactedSending.Enabled = false;

                this.chkChangeToOffline.Enabled = false;
                this.chkChangeToOffline.Checked = false;
            }
            else
            {
                // Standard layout: DF-e consultation is cleared and locked, and the regular
                // consultation service becomes editable again with the pale yellow background.
                this.txtDFeConsultation.Appearance.BackColor = System.Drawing.Color.White;
                this.txtRecopi.Appearance.BackColor = System.Drawing.Color.White;
                this.txtCabDFeConsultation.Appearance.BackColor = System.Drawing.Color.White;

                this.txtDFeConsultation.Text = string.Empty;
                this.txtCabDFeConsultation.Text = string.Empty;
                this.txtDFeConsultation.Enabled = false;
                this.txtCabDFeConsultation.Enabled = false;
                this.txtConsultation.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
                this.txtCabConsultation.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
                this.txtConsultation.Enabled = true;
                this.txtCabConsultation.Enabled = true;

                this.txtConnectionOfflineTime.Enabled = true;
                this.txtConnectionOfflineDelayTime.Enabled = true;

                this.chkCompactedSending.Enabled = true;

                this.chkChangeToOffline.Enabled = true;
            }

            // Shared tail for both layouts; DoOperation re-derives txtCabRegisterConsult from the
            // register address afterwards.
            this.txtCabRegisterConsult.Enabled = true;
            this.txtLotsToOffline.Enabled = !enabled;
            this.txtCstatTolerated.Enabled = !enabled;
            this.txtReceipt.Enabled = !enabled;
            this.txtReceipt.Enabled = !enabled;
            this.txtCabReceipt.Enabled = !enabled;
            this.txtRegress.Enabled = !enabled;
            this.txtCabRegress.Enabled = !enabled;
            this.txtNullify.Enabled = !enabled;
            this.txtCabNullify.Enabled = !enabled;
            this.txtStatus.Enabled = !enabled;
            this.txtCabStatus.Enabled = !enabled;
            this.chkControlCancTime.Enabled = !enabled;
            this.txtTimeLimitCanc.Enabled = !enabled;
            this.chkFillDestFieldsNT.Enabled = !enabled;
            this.rbCurrentStatus.Enabled = !enabled;
            this.txtTimeZone.Enabled = !enabled;
            this.txtRecopi.Enabled = !enabled;
        }

        /// <summary>
        /// SVRS layout: clears and locks the same services as the national layout and also locks
        /// DF-e and register consultation. DoOperation only calls it with true, so every !enabled
        /// assignment below disables its field.
        /// </summary>
        private void SVRSConfig(Boolean enabled)
        {
            this._setting = true;

            this.txtReceipt.Text = string.Empty;
            this.txtCabReceipt.Text = string.Empty;
            this.txtRegress.Text = string.Empty;
            this.txtCabRegress.Text = string.Empty;
            this.txtNullify.Text = string.Empty;
            this.txtCabNullify.Text = string.Empty;
            this.txtStatus.Text = string.Empty;
            this.txtCabStatus.Text = string.Empty;
            this.txtLotsToOffline.Text = string.Empty;
            this.txtCstatTolerated.Text = string.Empty;
            this.txtTimeLimitCanc.Text = string.Empty;
            this.txtTimeZone.Text = string.Empty;
            this.txtRecopi.Text = string.Empty;
            this.chkFillDestFieldsNT.Checked = false;

            this.txtEvent.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtCabEvent.Appearance.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);

            this._setting = false;

            this.txtDFeConsultation.Enabled = false;
            this.txtCabDFeConsultation.Enabled = false;

            this.txtRegisterConsult.Enabled = false;
            this.txtCabRegisterConsult.Enabled = false;

            this.txtConsultation.Appearance.BackColor = System.Drawing.Color.White;
            this.txtCabConsultation.Appearance.BackColor = System.Drawing.Color.White;
            this.txtConsultation.Text = string.Empty;
            this.txtCabConsultation.Text = string.Empty;
            this.txtConsultation.Enabled = false;
            this.txtCabConsultation.Enabled = false;

            this.txtConnectionOfflineTime.Value = null;
            this.txtConnectionOfflineTime.Enabled = false;

            this.txtConnectionOfflineDelayTime.Value = null;
            this.txtConnectionOfflineDelayTime.Enabled = false;

            this.chkCompactedSending.Checked = false;
            this.chkCompactedSending.Enabled = false;

            this.chkChangeToOffline.Enabled = false;
            this.chkChangeToOffline.Checked = false;

            // Re-enabled right after being disabled above; DoOperation then disables it and clears
            // it again when the register address is blank.
            this.txtCabRegisterConsult.Enabled = true;
            this.txtLotsToOffline.Enabled = !enabled;
            this.txtCstatTolerated.Enabled = !enabled;
            this.txtReceipt.Enabled = !enabled;
            this.txtReceipt.Enabled = !enabled;
            this.txtCabReceipt.Enabled = !enabled;
            this.txtRegress.Enabled = !enabled;
            this.txtCabRegress.Enabled = !enabled;
            this.txtNullify.Enabled = !enabled;
            this.txtCabNullify.Enabled = !enabled;
            this.txtStatus.Enabled = !enabled;
            this.txtCabStatus.Enabled = !enabled;
            this.chkControlCancTime.Enabled = !enabled;
            this.txtTimeLimitCanc.Enabled = !enabled;
            this.chkFillDestFieldsNT.Enabled = !enabled;
            this.rbCurrentStatus.Enabled = !enabled;
            this.txtTimeZone.Enabled = !enabled;
            this.txtRecopi.Enabled = !enabled;
        }

        /// <summary>
        /// Copies every control into _nfe. Blank numeric editors map to fallback values instead of
        /// null: the lot limit to InitField.iNumberOpt, the cStat attempts to 3, and both offline
        /// times to -1.
        /// </summary>
        private void FillNfeVO()
        {
            this._nfe.name = this.txtName.Text;
            this._nfe.nfeReceipt = this.txtReceipt.Text;
            this._nfe.CabReceipt = this.txtCabReceipt.Text;
            this._nfe.nfeRegress = this.txtRegress.Text;
            this._nfe.CabRegress = this.txtCabRegress.Text;
            this._nfe.nfeConsultation = this.txtConsultation.Text;
            this._nfe.CabConsultation = this.txtCabConsultation.Text;
            this._nfe.nfeNullify = this.txtNullify.Text;
            this._nfe.CabNullify = this.txtCabNullify.Text;
            this._nfe.nfeStatus = this.txtStatus.Text;
            this._nfe.CabStatus = this.txtCabStatus.Text;
            this._nfe.NFeEvents = this.txtEvent.Text;
            this._nfe.CabEvents = this.txtCabEvent.Text;
            this._nfe.NfeRegisterConsult = this.txtRegisterConsult.Text;
            this._nfe.CabRegisterConsult = this.txtCabRegisterConsult.Text;
            this._nfe.NFeDFeConsultation = this.txtDFeConsultation.Text;
            this._nfe.CabDFeConsultation = this.txtCabDFeConsultation.Text;
            this._nfe.NfeRecopi = this.txtRecopi.Text;
            // Same empty-combo fallback as DoOperation: null becomes 0 and then
            // InitField.iNumberOpt.
            this._nfe.ambientType = Convert.ToInt16(this.cmbTypeAmb.Value) > 0 ? Convert.ToInt16(this.cmbTypeAmb.Value) : InitField.iNumberOpt;
            this._nfe.uf = Convert.ToInt16(this.cmbUf.Value) > 0 ? Convert.ToInt16(this.cmbUf.Value) : InitField.iNumberOpt;
            this._nfe.CabCheckout = this.txtCabCheckOut.Text;
            this._nfe.CabCancelCheckout = this.txtCabCancelCheckOut.Text;
            this._nfe.NFeCancelCheckout = this.txtCancelCheckOut.Text;
            this._nfe.NFeCheckout = this.txtCheckOut.Text;

            // A null or blank value falls back to the default below; otherwise the editor's value
            // is cast to int.
            if (this.txtLotsToOffline.Value != null && !String.IsNullOrEmpty(this.txtLotsToOffline.Value.ToString().Trim()))
            {
                this._nfe.NumberLotsToOffline = ((int)this.txtLotsToOffline.Value);
            }
            else
            {
                this._nfe.NumberLotsToOffline = InitField.iNumberOpt;
            }

            if (this.txtCstatTolerated.Value != null && !String.IsNullOrEmpty(this.txtCstatTolerated.Value.ToString().Trim()))
            {
                this._nfe.NumberCstatTolerated = ((int)this.txtCstatTolerated.Value);
            }
            else
            {
                // Blank cStat attempts are saved as 3, not as the general InitField.iNumberOpt.
                this._nfe.NumberCstatTolerated = 3;
            }

            if (this.txtConnectionOfflineTime.Value != null && !String.IsNullOrEmpty(this.txtConnectionOfflineTime.Value.ToString().Trim()))
            {
                this._nfe.ConnectionOfflineTime = ((int)this.txtConnectionOfflineTime.Value);
            }
            else
            {
                this._nfe.ConnectionOfflineTime = -1;
            }

            if (this.txtConnectionOfflineDelayTime.Value != null && !String.IsNullOrEmpty(this.txtConnectionOfflineDelayTime.Value.ToString().Trim()))
            {
                this._nfe.ConnectionOfflineDelay = ((int)this.txtConnectionOfflineDelayTime.Value);
            }
            else
            {
                this._nfe.ConnectionOfflineDelay = -1;
            }


            this._nfe.ControlCancelTime = this.chkControlCancTime.Checked;
            // These two casts expect a number in the editor; txtTimeLimitCanc starts at 1440 from
            // the designer.
            this._nfe.TimeLimitCanc = (int)this.txtTimeLimitCanc.Value;
            this._nfe.TimeZone = (int)this.txtTimeZone.Value;
            this._nfe.UseOnlyDefaultNamespace = this.chkUseOnlyDefaultNamespace.Checked;
            // Option index 0 (Off-line) or 1 (On-line) is cast straight to ConnectionStatus.
            this._nfe.CurrentStatus = (ConnectionStatus)this.rbCurrentStatus.CheckedIndex;
            this._nfe.FillDestFieldsNT = this.chkFillDestFieldsNT.Checked;
            this._nfe.CompactedSending = this.chkCompactedSending.Checked;
            this._nfe.DontUseSOAPHeader = this.chkDontUseSOAPHeader.Checked;
            this._nfe.OfflineMsg = this.txtOfflineMsg.Text;
            this._nfe.UseEPECAuthorizationDate = this.chkUseEPECAuthorizationDate.Checked;
            this._nfe.DisableSendSyncOnlyOneDoc = this.chkDisableSendSyncOnlyOneDoc.Checked;
            this._nfe.IsSVRSEnabled = this.chkActiveDsvrs.Checked;
            this._nfe.ChangeStatusToOffline = this.chkChangeToOffline.Checked;
            // Seconds and smaller parts are dropped: a picker at 14:37:52 is stored as 14:37:00.
            this._nfe.ChangeStatusToOfflineStart = new DateTime(this.dtChangeToOfflineStart.Value.Year, this.dtChangeToOfflineStart.Value.Month, this.dtChangeToOfflineStart.Value.Day, this.dtChangeToOfflineStart.Value.Hour, this.dtChangeToOfflineStart.Value.Minute, 0);
            this._nfe.ChangeStatusToOfflineEnd = new DateTime(this.dtChangeToOfflineEnd.Value.Year, this.dtChangeToOfflineEnd.Value.Month, this.dtChangeToOfflineEnd.Value.Day, this.dtChangeToOfflineEnd.Value.Hour, this.dtChangeToOfflineEnd.Value.Minute, 0);
            this._nfe.TagsToRemove = this.GetTagsToRemove();
        }

        /// <summary>
        /// Reads tag paths from the bound grid rows in display order, one string per row; an empty
        /// grid yields an empty list.
        /// </summary>
        private List<string> GetTagsToRemove()
        {
            var tagsPath = new List<string>();

            foreach (UltraGridRow row in removeTagsGrid.Rows)
            {
                tagsPath.Add(row.GetCellValue("Caminho da Tag").ToString());
            }

            return tagsPath;
        }
        #endregion

        #region Eventos
        /// <summary>
        /// Shared ValueChanged/CheckedChanged handler for the dialog's editors, check boxes, combos
        /// and date pickers.
        /// </summary>
        private void ValueChangedEvent(object sender, EventArgs e)
        {
            // Only user edits mark the dialog as changed; changes made under _setting are ignored
            // here.
            if (!this._setting)
            {
                this._confirmFormClosing = true;
            }

            // The flags are recomputed even under _setting, so loading a connection sets them from
            // its state before the Nfe setter's own DoOperation call.
            var state = Convert.ToInt16(this.cmbUf.Value) > 0 ? Convert.ToInt16(this.cmbUf.Value) : InitField.iNumberOpt;

            this._isNationalAmbientConfig = state.IsEqualsAny(90, 91);
            this._isSVRSConfig = state.IsEqualsAny(92);

            this.DoOperation();
        }

        /// <summary>
        /// A close that is not OK (e.g. Fechar, whose DialogResult is Cancel) after a user edit is
        /// passed to Utility.ConfirmFormClosing with the close event args, and returns before
        /// clearing the message; Gravar sets OK and skips the prompt.
        /// </summary>
        private void NfeDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                if (this._confirmFormClosing)
                {
                    Utility.ConfirmFormClosing(e);

                    return;
                }
            }

            // Clears the message last shown through ShowMessage by DoOperation's check.
            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
        }

        /// <summary>
        /// Wired to txtLotsToOffline: instead of keeping focus on an out-of-range entry (the range
        /// is 0 to 50), it restores the last valid value and lets focus move on.
        /// </summary>
        private void NumericTxtValidationError(object sender, Infragistics.Win.UltraWinEditors.ValidationErrorEventArgs e)
        {
            e.RetainFocus = false;
            ((Infragistics.Win.UltraWinEditors.UltraNumericEditor)sender).Value = e.LastValidValue;
        }

        /// <summary>
        /// Reachable only when ValidateTagPath accepted the text, because DoOperation keeps
        /// btnAddTag disabled otherwise; the text box is not cleared after adding.
        /// </summary>
        private void btnAddTag_Click(object sender, EventArgs e)
        {
            this.tbRemoveTags.Rows.Add(this.txtTagPath.Text);

            this.DoOperation();
        }

        private void btnRemoveTag_Click(object sender, EventArgs e)
        {
            // Looks for the first selected grid row, or else the first row holding the active
            // cell, and removes the table row at the same index; this relies on the grid showing
            // tbRemoveTags rows in table order.
            if (this.tbRemoveTags.Rows.Count > 0)
            {
                var selectedRow = -1;
                var activeCell = false;
                foreach (UltraGridRow row in this.removeTagsGrid.Rows)
                {
                    if (row.Selected)
                    {
                        selectedRow = row.Index;
                        break;
                    }
                    else
                    {
                        foreach (UltraGridCell cell in row.Cells)
                        {
                            if (cell.Activated)
                            {
                                selectedRow = row.Index;
                                activeCell = true;
                                break;
                            }
                        }
                        if (activeCell)
                        {
                            break;
                        }
                    }
                }

                if (selectedRow > -1)
                {
                    this.tbRemoveTags.Rows.RemoveAt(selectedRow);
                }
                else
                {
                    // An empty table skips the search silently; only a non-empty table with
                    // nothing selected or active shows this error.
                    Utility.ShowError("Não há linha selecionada para remoção");
                }
            }

            // Runs in every case, so the VO's tag list and the save check follow the removal.
            this.DoOperation();
        }

        /// <summary>
        /// An edited path must pass the same rules as a new one. Because the duplicate check
        /// includes the row being edited, re-entering a row's current value is also rejected.
        /// </summary>
        private void removeTagsGrid_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (!this.ValidateTagPath(e.NewValue.ToString()))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Reruns the validation pass so TagsToRemove picks up the edited path.
        /// </summary>
        private void removeTagsGrid_AfterCellUpdate(object sender, CellEventArgs e)
        {
            this.DoOperation();
        }
        #endregion
    }
}
