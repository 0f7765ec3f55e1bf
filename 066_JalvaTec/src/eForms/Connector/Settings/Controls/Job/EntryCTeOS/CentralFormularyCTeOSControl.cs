/*
 * Edits the DACTE formulary choice, the layout type and the CC-e PDF path of a CTe-OS entry job
 * configuration. Set loads an XMLEntryCTeOSConfigVO into the radio buttons, text boxes and the two
 * selected-formulary fields. User edits go through ValueChangedControl and the browse handlers
 * into DoOperation, which validates and either notifies the owning dialog or disables its Save
 * button. Get copies the current choice back into the config, moving IDs between the portrait and
 * landscape slots to match the type. _formularyType, _firstLoad and _setting are shared by all of
 * these, so Set is expected to run before the user edits anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.CTeFormulary;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Utils;
using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Formulary;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTeOS
{
    public partial class CentralFormularyCTeOSControl : UserControl
    {
        /// <summary>
        /// 1 means portrait only, 2 landscape only, 0 both; Get only writes it to FormularyType
        /// after Set or after its own first call.
        /// </summary>
        public short _formularyType = 0;
        /// <summary>
        /// While true, Get takes the type from the saved config instead of the radio buttons, and
        /// it is cleared by Set and at the end of the first Get.
        /// </summary>
        public bool _firstLoad = true;
        /// <summary>
        /// Resolved from ConnectorMain's factory when the control is built; Set uses it to turn
        /// saved IDs into FormularyCTeOS objects.
        /// </summary>
        private readonly IFormularyService _formularyService = (IFormularyService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Formulary);
        /// <summary>
        /// True only while Set runs, so change events raised by Set's own assignments still reach
        /// ValueChangedControl, but DoOperation returns before validating.
        /// </summary>
        public bool _setting = false;
        /// <summary>
        /// Owning dialog: Set reads its Job, the upper browse button writes Job.FormularyCTeOS, and
        /// DoOperation calls its DoOperation or disables its btnSave.
        /// </summary>
        public TORRELIOEntryCTeOSJobDialog _entryDialog;
        /// <summary>
        /// Formulary shown in the upper row: portrait when the type is 1 or 0, landscape when it is
        /// 2; Get stores its Id in the config slot that the type selects.
        /// </summary>
        public FormularyCTeOS _formularyCTeOSPortraitOrLandscape;
        /// <summary>
        /// Formulary shown in the lower row; Get reads it only when the type is 0.
        /// </summary>
        public FormularyCTeOS _formularyCTeOSLandscape;
        public CentralFormularyCTeOSControl(TORRELIOEntryCTeOSJobDialog dialog)
        {
            InitializeComponent();
            _entryDialog = dialog;
        }

        /// <summary>
        /// Checking a radio button raises CheckedChanged, so ValueChangedControl sets the layout
        /// and _formularyType, and _setting keeps DoOperation quiet until the end.
        /// </summary>
        public void Set(XMLEntryCTeOSConfigVO xmlConfig)
        {
            this._setting = true;
            if (xmlConfig.FormularyType == 1)
            {
                this.rbPortrait.Checked = true;
                // An ID of 0 or less skips the lookup, and if nothing is found the job's current
                // formulary is looked up again as a fallback.
                FormularyCTeOS formularyPortrait = xmlConfig.FormularyCTeOSID > 0 ? _formularyService.FindCTeOSFormularyByCode(xmlConfig.FormularyCTeOSID) : null;
                if (formularyPortrait == null && _entryDialog.Job.FormularyCTeOS != null)
                {
                    formularyPortrait = _formularyService.FindCTeOSFormularyByCode(this._entryDialog.Job.FormularyCTeOS.Id);
                }

                if (formularyPortrait != null)
                {
                    this.txtDactePortraitOrLandscape.Text = formularyPortrait.Config.SettingsName;
                    this._formularyCTeOSPortraitOrLandscape = formularyPortrait;
                }
            }
            else if (xmlConfig.FormularyType == 2)
            {
                this.rbLandscape.Checked = true;
                // Landscape-only configs read just the landscape ID and have no fallback to the
                // job's formulary.
                FormularyCTeOS formularyLandscape = xmlConfig.FormularyCTeOSLandscapeID > 0 ? _formularyService.FindCTeOSFormularyByCode(xmlConfig.FormularyCTeOSLandscapeID) : null;
                if (formularyLandscape != null)
                {
                    this.txtDactePortraitOrLandscape.Text = formularyLandscape.Config.SettingsName;
                    this._formularyCTeOSPortraitOrLandscape = formularyLandscape;
                }
            }
            else
            {
                rbAll.Checked = true;
                // Type 0, or any value other than 1 and 2, looks up both IDs without the
                // greater-than-zero check and fills both rows.
                var dacteRetrato = _formularyService.FindCTeOSFormularyByCode(xmlConfig.FormularyCTeOSID);
                if (dacteRetrato != null)
                {
                    this.txtDactePortraitOrLandscape.Text = dacteRetrato.Config.SettingsName;
                    this._formularyCTeOSPortraitOrLandscape = dacteRetrato;
                }
                var dacteLandscape = _formularyService.FindCTeOSFormularyByCode(xmlConfig.FormularyCTeOSLandscapeID);
                if (dacteLandscape != null)
                {
                    this.txtDacteLandscape.Text = dacteLandscape.Config.SettingsName;
                    this._formularyCTeOSLandscape = dacteLandscape;
                }
            }
            this.txtCCePath.Text = xmlConfig.CCe;
            // Taking the type from the config, and not only from the radio handler, keeps it right
            // even when the matching button was already checked and raised no event.
            this._formularyType = xmlConfig.FormularyType;
            this._firstLoad = false;
            this._setting = false;
        }

        /// <summary>
        /// Runs for the radio buttons and for the upper path and CC-e text boxes; switching radios
        /// fires it for both the unchecked and the checked button.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (rbPortrait.Checked)
            {
                lbPortraitOrLandscape.Text = "Retrato:";
                this._formularyType = 1;
                // A group 53 high hides the lower landscape row, which sits at y 54, and its text
                // is cleared so that Get and Validation see no landscape choice.
                this.groupForms.Size = new Size(516, 53);
                this.groupExtraForms.Location = new Point(10, 80);
                this.txtDacteLandscape.Text = string.Empty;
            }
            else if (rbLandscape.Checked)
            {
                this.lbPortraitOrLandscape.Text = "Paisagem:";
                this._formularyType = 2;
                this.groupForms.Size = new Size(516, 53);
                this.groupExtraForms.Location = new Point(10, 80);
                this.txtDacteLandscape.Text = string.Empty;
            }
            else
            {
                lbPortraitOrLandscape.Text = "Retrato:";
                this.lblLandscape.Text = "Paisagem:";
                this._formularyType = 0;
                // Height 80 reveals the lower row: it starts at y 54 and is 21 high, ending at 75,
                // and the extra-forms group moves down to 115 to stay below it.
                this.groupForms.Size = new Size(516, 80);
                this.groupExtraForms.Location = new Point(10, 115);
            }
            DoOperation();
        }

        /// <summary>
        /// Fills the formulary fields from the current selection; if the upper text box is empty
        /// for types 1 and 2, those fields are left as they were.
        /// </summary>
        internal XMLEntryCTeOSConfigVO Get(XMLEntryCTeOSConfigVO xmlConfig)
        {
            // Before any Set the radio buttons may not show the saved type yet, so the saved
            // type decides which branch runs.
            if (this._firstLoad)
            {
                this._formularyType = xmlConfig.FormularyType;
            }
            if (this._formularyType == 1)
            {
                if (!String.IsNullOrEmpty(this.txtDactePortraitOrLandscape.Text))
                {
                    if (_formularyCTeOSPortraitOrLandscape != null)
                    {
                        xmlConfig.FormularyCTeOSID = _formularyCTeOSPortraitOrLandscape.Id;
                        xmlConfig.FormularyCTeOSName = _formularyCTeOSPortraitOrLandscape.Config.SettingsName;
                        xmlConfig.FormularyCTeOSLandscapeID = 0;
                        xmlConfig.FormularyCTeOSLandscapeName = string.Empty;
                    }
                    else if (xmlConfig.FormularyCTeOSLandscapeID > 0)
                    {
                        xmlConfig.FormularyCTeOSID = xmlConfig.FormularyCTeOSLandscapeID;
                        xmlConfig.FormularyCTeOSName = xmlConfig.FormularyCTeOSLandscapeName;
                        xmlConfig.FormularyCTeOSLandscapeID = 0;
                        xmlConfig.FormularyCTeOSLandscapeName = string.Empty;
                    }
                    else
                    {
                        xmlConfig.FormularyCTeOSID = xmlConfig.FormularyCTeOSID;
                        xmlConfig.FormularyCTeOSName = xmlConfig.FormularyCTeOSName;
                        xmlConfig.FormularyCTeOSLandscapeID = 0;
                        xmlConfig.FormularyCTeOSLandscapeName = string.Empty;
                    }
                }
            }
            else if (this._formularyType == 2)
            {
                if (!String.IsNullOrEmpty(this.txtDactePortraitOrLandscape.Text))
                {
                    if (_formularyCTeOSPortraitOrLandscape != null)
                    {
                        xmlConfig.FormularyCTeOSLandscapeID = _formularyCTeOSPortraitOrLandscape.Id;
                        xmlConfig.FormularyCTeOSLandscapeName = _formularyCTeOSPortraitOrLandscape.Config.SettingsName;
                        xmlConfig.FormularyCTeOSID = 0;
                        xmlConfig.FormularyCTeOSName = string.Empty;
                    }
                    else if (xmlConfig.FormularyCTeOSID > 0)
                    {
                        xmlConfig.FormularyCTeOSLandscapeID = xmlConfig.FormularyCTeOSID;
                        xmlConfig.FormularyCTeOSLandscapeName = xmlConfig.FormularyCTeOSName;
                        xmlConfig.FormularyCTeOSID = 0;
                        xmlConfig.FormularyCTeOSName = string.Empty;
                    }
                    else
                    {
                        xmlConfig.FormularyCTeOSLandscapeID = xmlConfig.FormularyCTeOSLandscapeID;
                        xmlConfig.FormularyCTeOSLandscapeName = xmlConfig.FormularyCTeOSLandscapeName;
                        xmlConfig.FormularyCTeOSID = 0;
                        xmlConfig.FormularyCTeOSName = string.Empty;
                    }
                }
            }
            else if (this._formularyType == 0)
            {
                // For type 0, each row is handled on its own, and neither slot is cleared.
                if (!String.IsNullOrEmpty(this.txtDactePortraitOrLandscape.Text))
                {
                    if (_formularyCTeOSPortraitOrLandscape != null)
                    {
                        xmlConfig.FormularyCTeOSID = _formularyCTeOSPortraitOrLandscape.Id;
                        xmlConfig.FormularyCTeOSName = _formularyCTeOSPortraitOrLandscape.Config.SettingsName;
                    }
                    else
                    {
                        xmlConfig.FormularyCTeOSID = xmlConfig.FormularyCTeOSID;
                        xmlConfig.FormularyCTeOSName = xmlConfig.FormularyCTeOSName;
                    }
                }

                if (!String.IsNullOrEmpty(this.txtDacteLandscape.Text))
                {
                    if (_formularyCTeOSLandscape != null)
                    {
                        xmlConfig.FormularyCTeOSLandscapeID = _formularyCTeOSLandscape.Id;
                        xmlConfig.FormularyCTeOSLandscapeName = _formularyCTeOSLandscape.Config.SettingsName;
                    }
                    else
                    {
                        xmlConfig.FormularyCTeOSLandscapeID = xmlConfig.FormularyCTeOSLandscapeID;
                        xmlConfig.FormularyCTeOSLandscapeName = xmlConfig.FormularyCTeOSLandscapeName;
                    }
                }
            }

            // An empty CC-e box keeps the path already in the config.
            if (!String.IsNullOrEmpty(this.txtCCePath.Text))
            {
                xmlConfig.CCe = this.txtCCePath.Text;
            }

            // On a first Get before any Set, _firstLoad is still true, so the saved type is kept;
            // later calls write the type shown on screen.
            if (!this._firstLoad)
            {
                xmlConfig.FormularyType = this._formularyType;
            }
            this._firstLoad = false;
            return xmlConfig;
        }

        /// <summary>
        /// Throws a BusinessException for the first missing required field: the upper row always,
        /// the lower row only for type 0, and the CC-e path for every type.
        /// </summary>
        public void Validation()
        {
            if (this._formularyType == 1)
            {
                if (String.IsNullOrEmpty(this.txtDactePortraitOrLandscape.Text))
                {
                    throw new BusinessException("É obrigatório selecionar o formulário DACTE retrato");
                }
            }
            else if (this._formularyType == 2)
            {
                if (String.IsNullOrEmpty(this.txtDactePortraitOrLandscape.Text))
                {
                    throw new BusinessException("É obrigatório selecionar o formulário DACTE paisagem");
                }
            }
            else
            {
                if (String.IsNullOrEmpty(this.txtDactePortraitOrLandscape.Text))
                {
                    throw new BusinessException("É obrigatório selecionar o formulário DACTE retrato");
                }

                if (String.IsNullOrEmpty(this.txtDacteLandscape.Text))
                {
                    throw new BusinessException("É obrigatório selecionar o formulário DACTE paisagem");
                }
            }

            if (String.IsNullOrEmpty(this.txtCCePath.Text))
            {
                throw new BusinessException("É obrigatório selecionar o formulário CC-e");
            }
        }

        /// <summary>
        /// The dialog's DoOperation is called only when Validation passes; a failure shows its
        /// message and turns Save off.
        /// </summary>
        private void DoOperation()
        {
            if (this._setting)
            {
                return;
            }
            try
            {
                Validation();
                this._entryDialog.DoOperation();
            }
            catch (BusinessException e)
            {
                ConnectorMain.Instance.ShowMessage(e.Message, MessageEnum.Error);
                this._entryDialog.btnSave.Enabled = false;
            }
        }

        /// <summary>
        /// The lower text box has no ValueChanged handler, so this explicit call is what
        /// revalidates after a landscape pick.
        /// </summary>
        private void BtnDacteLandscapePath_Click(object sender, EventArgs e)
        {
            var dialog = new SelectCTeOSFormularyDialog();
            dialog.FormularyCTeOS = new FormularyCTeOS();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                this._formularyCTeOSLandscape = dialog.FormularyCTeOS;
                txtDacteLandscape.Text = dialog.FormularyCTeOS.Config.SettingsName;
                this.DoOperation();
            }
        }

        private void BtnDactePortraitOrLandscape_Click(object sender, EventArgs e)
        {
            var dialog = new SelectCTeOSFormularyDialog();
            dialog.FormularyCTeOS = new FormularyCTeOS();
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                this._formularyCTeOSPortraitOrLandscape = dialog.FormularyCTeOS;
                // Storing the pick on the job also makes it the fallback that Set uses for
                // portrait configs with no saved ID.
                this._entryDialog.Job.FormularyCTeOS = dialog.FormularyCTeOS;
                txtDactePortraitOrLandscape.Text = dialog.FormularyCTeOS.Config.SettingsName;
                this.DoOperation();
            }
        }

        private void BtnCCePath_Click(object sender, EventArgs e)
        {
            // Only the chosen file name is stored; the file itself is not opened here.
            var dialog = new OpenFileDialog();
            dialog.Filter = "Pdf Files|*.pdf";
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                txtCCePath.Text = dialog.FileName;
                this.DoOperation();
            }
        }
    }
}
