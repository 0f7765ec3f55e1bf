/*
 * Binds a settings object to the form-file pickers and item counts on this panel, and checks the
 * picks before handing control back to the owning dialog. Set copies a config object into the
 * controls, Get copies the controls back into a config object, and the orientation radio buttons
 * decide which rows are in use. Almost every editor, and all three radio buttons, route their
 * change events to ValueChangedControl, which relabels and resizes the panel and then calls
 * DoOperation. DoOperation validates and, only on success, calls the dialog's DoOperation. The
 * setting flag is the shared state that keeps validation quiet while Set is filling the controls.
 */
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.New.Core.Exceptions;
using BusinessException = JalvaTec.eForms.VO.BusinessException;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using System;
using System.IO;
using System.Windows.Forms;
namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public partial class CentralFormularyControl : UserControl
    {
        /// <summary>
        /// Orientation code written into the config by Get: 1 means portrait only, 2 landscape
        /// only, 0 both. It changes only inside ValueChangedControl, so it stays 0 until some
        /// change event has run.
        /// </summary>
        public int formularyType = 0;
        /// <summary>
        /// Word inserted into the validation messages. It is null until ValueChangedControl first
        /// runs, and concatenating null then adds nothing to the message.
        /// </summary>
        public string formularyDescription;
        /// <summary>
        /// True only while Set is copying values in, so the change events it causes do not validate
        /// or call the dialog.
        /// </summary>
        private bool setting;
        /// <summary>
        /// Owner whose DoOperation runs after this panel passes validation.
        /// </summary>
        public TORRELIOEntryNFeJobDialog entryDialog;
        public CentralFormularyControl(TORRELIOEntryNFeJobDialog dialog)
        {
            InitializeComponent();
            entryDialog = dialog;
        }

        /// <summary>
        /// Loads the config into the controls. The radio button is set before the fields because
        /// its change handler can blank the landscape fields; loading the paths and counts
        /// afterwards lets the config values win.
        /// </summary>
        public void Set(TorrelioEntryNFeJobVO.XMLEntryNFeConfigVO xMLConfig)
        {
            setting = true;

            // FormularyType 1 selects portrait and 2 selects landscape, and any other value, such
            // as 0 or 3, selects both.
            if (xMLConfig.FormularyType == 1)
            {
                this.rbPortrait.Checked = true;
            }
            else if (xMLConfig.FormularyType == 2)
            {
                this.rbLandscape.Checked = true;
            }
            else
            {
                this.rbAll.Checked = true;
            }

            // txtCCePath has no change handler wired, so this assignment triggers no relabeling or
            // validation.
            this.txtCCePath.Text = xMLConfig.CCe;

            this.txtDanfe1Path.Text = xMLConfig.Formulary1;
            // The numeric editors are configured for 0 to 990 with a three-digit mask.
            this.QtyItemsFormulary1.Value = xMLConfig.QtyItemsFormulary1;

            this.txtDanfe2Path.Text = xMLConfig.Formulary2;
            this.QtyItemsFormulary2.Value = xMLConfig.QtyItemsFormulary2;

            this.txtDanfeLandscape1Path.Text = xMLConfig.FormularyLandscape1;
            this.QtyItemsFormularyLandscape1.Value = xMLConfig.QtyItemsFormularyLandscape1;

            this.txtDanfeLandscape2Path.Text = xMLConfig.FormularyLandscape2;
            this.QtyItemsFormularyLandscape2.Value = xMLConfig.QtyItemsFormularyLandscape2;

            this.txtPortraitWithoutDeliveryOrWithdraw1Path.Text = xMLConfig.PortraitWithoutDeliveryOrWithdraw1;
            this.QtyItensPortraitWithoutDeliveryOrWithdraw1.Value = xMLConfig.QtyItemsPortraitWithoutDeliveryOrWithdraw1;

            this.txtPortraitWithoutDeliveryOrWithdraw2Path.Text = xMLConfig.PortraitWithoutDeliveryOrWithdraw2;
            this.QtyItensPortraitWithoutDeliveryOrWithdraw2.Value = xMLConfig.QtyItemsPortraitWithoutDeliveryOrWithdraw2;

            this.txtLandscapeWithoutDeliveryOrWithdraw1Path.Text = xMLConfig.LandscapeWithoutDeliveryOrWithdraw1;
            this.QtyItensLandscapeWithoutWithdraw1.Value = xMLConfig.QtyItemsLandscapeWithoutDeliveryOrWithdraw1;

            this.txtLandscapeWithoutDeliveryOrWithdraw2Path.Text = xMLConfig.LandscapeWithoutDeliveryOrWithdraw2;
            this.QtyItensLandscapeWithoutWithdraw2.Value = xMLConfig.QtyItemsLandscapeWithoutDeliveryOrWithdraw2;

            // Cleared only on the normal path, so events raised after Set returns validate again.
            setting = false;
        }

        /// <summary>
        /// Shared handler for editor value changes and radio CheckedChanged. It reapplies the
        /// layout for whichever radio button is checked, then validates. In both single-orientation
        /// modes the second half of the group box is collapsed to a height of 233 and the landscape
        /// fields are emptied and zeroed. The two top rows are reused for the chosen orientation.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {

            if (this.rbPortrait.Checked)
            {
                this.lbForm1.Text = "Retrato Página 1:";
                this.lbForm2.Text = "Retrato Página 2:";
                this.ultraLabel2.Text = "Retrato s/ entrada/retirada pág. 1:";
                this.ultraLabel7.Text = "Retrato s/ entrada/retirada pág. 2:";

                this.formularyType = 1;
                this.formularyDescription = "retrato";

                this.groupForms.Size = new System.Drawing.Size(481, 233);
                this.groupExtraForms.Location = new System.Drawing.Point(10, 265);

                // These controls feed this same handler, so clearing them can re-enter it. The
                // re-entrant call sees the same radio state and repeats the same work.
                this.txtDanfeLandscape1Path.Text = string.Empty;
                this.QtyItemsFormularyLandscape1.Value = 0;

                this.txtDanfeLandscape2Path.Text = string.Empty;
                this.QtyItemsFormularyLandscape2.Value = 0;

                this.txtLandscapeWithoutDeliveryOrWithdraw1Path.Text = string.Empty;
                this.QtyItensLandscapeWithoutWithdraw1.Value = 0;

                this.txtLandscapeWithoutDeliveryOrWithdraw2Path.Text = string.Empty;
                this.QtyItensLandscapeWithoutWithdraw2.Value = 0;
            }
            else if (this.rbLandscape.Checked)
            {
                this.lbForm1.Text = "Paisagem Página 1:";
                this.lbForm2.Text = "Paisagem Página 2:";
                this.ultraLabel2.Text = "Paisagem s/ entrada/retirada pág. 1:";
                this.ultraLabel7.Text = "Paisagem s/ entrada/retirada pág. 2:";

                // In landscape-only mode the landscape paths live in the rows Get writes to
                // Formulary1 and Formulary2, not in the FormularyLandscape fields.
                this.formularyType = 2;
                this.formularyDescription = "paisagem";

                this.groupForms.Size = new System.Drawing.Size(481, 233);
                this.groupExtraForms.Location = new System.Drawing.Point(10, 265);

                this.txtDanfeLandscape1Path.Text = string.Empty;
                this.QtyItemsFormularyLandscape1.Value = 0;

                this.txtDanfeLandscape2Path.Text = string.Empty;
                this.QtyItemsFormularyLandscape2.Value = 0;

                this.txtLandscapeWithoutDeliveryOrWithdraw1Path.Text = string.Empty;
                this.QtyItensLandscapeWithoutWithdraw1.Value = 0;

                this.txtLandscapeWithoutDeliveryOrWithdraw2Path.Text = string.Empty;
                this.QtyItensLandscapeWithoutWithdraw2.Value = 0;
            }
            else
            {
                this.lbForm1.Text = "Retrato Página 1:";
                this.lbForm2.Text = "Retrato Página 2:";
                this.lbForm3.Text = "Paisagem Página 1:";
                this.lbForm4.Text = "Paisagem Página 2:";
                this.ultraLabel2.Text = "Retrato s/ entrada/retirada pág. 1:";
                this.ultraLabel7.Text = "Retrato s/ entrada/retirada pág. 2:";

                // Both orientations use code 0, the same value Set maps to rbAll. The messages
                // still say "retrato" because validation only checks the portrait rows.
                this.formularyType = 0;
                this.formularyDescription = "retrato";

                // Restores the full height of 451 so the landscape rows, which start at y 234, are
                // visible again.
                this.groupForms.Size = new System.Drawing.Size(481, 451);
                this.groupExtraForms.Location = new System.Drawing.Point(10, 478);
            }

            // Runs on every change, including ones caused by the clearing above, and does nothing
            // while Set is running.
            DoOperation();
        }

        /// <summary>
        /// Writes into the caller's object and returns that same instance. A path is copied only
        /// when its box is non-empty, so an empty box leaves whatever value the object already
        /// held; for example, an empty txtCCePath keeps the old CCe. A count is copied whenever the
        /// editor's Value is non-null.
        /// </summary>
        internal TorrelioEntryNFeJobVO.XMLEntryNFeConfigVO Get(TorrelioEntryNFeJobVO.XMLEntryNFeConfigVO xmlConfig)
        {
            if (!string.IsNullOrEmpty(this.txtDanfe1Path.Text))
            {
                xmlConfig.Formulary1 = this.txtDanfe1Path.Text;
            }
            if (this.QtyItemsFormulary1.Value != null)
            {
                // Convert.ToInt32 turns the editor's boxed value into the int property. The
                // editor's range of 0 to 990 keeps the value well within int.
                xmlConfig.QtyItemsFormulary1 = Convert.ToInt32(this.QtyItemsFormulary1.Value);
            }
            if (!string.IsNullOrEmpty(this.txtDanfe2Path.Text))
            {
                xmlConfig.Formulary2 = this.txtDanfe2Path.Text;
            }
            if (this.QtyItemsFormulary2.Value != null)
            {
                xmlConfig.QtyItemsFormulary2 = Convert.ToInt32(this.QtyItemsFormulary2.Value);
            }
            if (!string.IsNullOrEmpty(this.txtDanfeLandscape1Path.Text))
            {
                xmlConfig.FormularyLandscape1 = this.txtDanfeLandscape1Path.Text;
            }
            if (this.QtyItemsFormularyLandscape1.Value != null)
            {
                xmlConfig.QtyItemsFormularyLandscape1 = Convert.ToInt32(this.QtyItemsFormularyLandscape1.Value);
            }
            if (!string.IsNullOrEmpty(this.txtDanfeLandscape2Path.Text))
            {
                xmlConfig.FormularyLandscape2 = this.txtDanfeLandscape2Path.Text;
            }
            if (this.QtyItemsFormularyLandscape2.Value != null)
            {
                xmlConfig.QtyItemsFormularyLandscape2 = Convert.ToInt32(this.QtyItemsFormularyLandscape2.Value);
            }

            if (!string.IsNullOrEmpty(this.txtPortraitWithoutDeliveryOrWithdraw1Path.Text))
            {
                xmlConfig.PortraitWithoutDeliveryOrWithdraw1 = this.txtPortraitWithoutDeliveryOrWithdraw1Path.Text;
            }
            if (this.QtyItensPortraitWithoutDeliveryOrWithdraw1.Value != null)
            {
                xmlConfig.QtyItemsPortraitWithoutDeliveryOrWithdraw1 = Convert.ToInt32(this.QtyItensPortraitWithoutDeliveryOrWithdraw1.Value);
            }
            if (!string.IsNullOrEmpty(this.txtPortraitWithoutDeliveryOrWithdraw2Path.Text))
            {
                xmlConfig.PortraitWithoutDeliveryOrWithdraw2 = this.txtPortraitWithoutDeliveryOrWithdraw2Path.Text;
            }
            if (this.QtyItensPortraitWithoutDeliveryOrWithdraw2.Value != null)
            {
                xmlConfig.QtyItemsPortraitWithoutDeliveryOrWithdraw2 = Convert.ToInt32(this.QtyItensPortraitWithoutDeliveryOrWithdraw2.Value);
            }
            if (!string.IsNullOrEmpty(this.txtLandscapeWithoutDeliveryOrWithdraw1Path.Text))
            {
                xmlConfig.LandscapeWithoutDeliveryOrWithdraw1 = this.txtLandscapeWithoutDeliveryOrWithdraw1Path.Text;
            }
            if (this.QtyItensLandscapeWithoutWithdraw1.Value != null)
            {
                xmlConfig.QtyItemsLandscapeWithoutDeliveryOrWithdraw1 = Convert.ToInt32(this.QtyItensLandscapeWithoutWithdraw1.Value);
            }
            if (!string.IsNullOrEmpty(this.txtLandscapeWithoutDeliveryOrWithdraw2Path.Text))
            {
                xmlConfig.LandscapeWithoutDeliveryOrWithdraw2 = this.txtLandscapeWithoutDeliveryOrWithdraw2Path.Text;
            }
            if (this.QtyItensLandscapeWithoutWithdraw2.Value != null)
            {
                xmlConfig.QtyItemsLandscapeWithoutDeliveryOrWithdraw2 = Convert.ToInt32(this.QtyItensLandscapeWithoutWithdraw2.Value);
            }

            if (!string.IsNullOrEmpty(this.txtCCePath.Text))
            {
                xmlConfig.CCe = this.txtCCePath.Text;
            }

            // Always written, taken from the last layout applied rather than read from the radio
            // buttons directly.
            xmlConfig.FormularyType = this.formularyType;

            return xmlConfig;
        }

        /// <summary>
        /// Throws a BusinessException at the first missing or bad entry, so the user sees one
        /// problem at a time. It checks the two top form paths, their counts, and the CC-e path, in
        /// that order. The landscape rows and the rows without delivery or withdrawal are never
        /// checked.
        /// </summary>
        private void Validation()
        {
            // When the central setting is on, every check is skipped and any entry passes.
            if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                if (string.IsNullOrEmpty(this.txtDanfe1Path.Text))
                {
                    throw new BusinessException("É obrigatório selecionar o formulário Danfe " + this.formularyDescription + " 1ª via");
                }

                // Convert.ToInt32 on a null Value yields 0, so an empty count fails the same way
                // as an explicit 0.
                if (Convert.ToInt32(this.QtyItemsFormulary1.Value) == 0)
                {
                    throw new BusinessException("É obrigatório informar a quantidade de itens da 1ª via do Danfe " + this.formularyDescription);
                }

                if (string.IsNullOrEmpty(this.txtDanfe2Path.Text))
                {
                    throw new BusinessException("É obrigatório selecionar o formulário Danfe " + this.formularyDescription + " 2ª via");
                }

                if (Convert.ToInt32(this.QtyItemsFormulary2.Value) == 0)
                {
                    throw new BusinessException("É obrigatório informar a quantidade de itens da 2ª via do Danfe " + this.formularyDescription);
                }

                if (string.IsNullOrEmpty(this.txtCCePath.Text))
                {
                    throw new BusinessException("É obrigatório selecionar o formulário CC-e");
                }

                // Existence checks come after every emptiness check. An empty path therefore gets
                // the "select" message, while a path that is filled in but missing gets the
                // "directory" message.
                if (!this.ValidPath(this.txtDanfe1Path.Text))
                {
                    throw new BusinessException("É obrigatório informar o diretório do formulário Danfe " + this.formularyDescription + " 1ª via");
                }

                if (!this.ValidPath(this.txtDanfe2Path.Text))
                {
                    throw new BusinessException("É obrigatório informar o diretório do formulário Danfe " + this.formularyDescription + " 2ª via");
                }


                if (!this.ValidPath(this.txtCCePath.Text))
                {
                    throw new BusinessException("É obrigatório informar o diretório do formulário CC-e");
                }
            }
        }

        /// <summary>
        /// Gate between the controls and the owning dialog. It returns while Set is loading;
        /// otherwise it validates and calls the dialog only if validation passed.
        /// </summary>
        private void DoOperation()
        {
            if (setting)
            {
                return;
            }

            try
            {
                this.Validation();
                this.entryDialog.DoOperation();
            }
            catch (BusinessException bEx)
            {
                // Only BusinessException, the aliased VO type, is caught and shown as an error
                // message. Any other exception propagates to the event that triggered it.
                ConnectorMain.Instance.ShowMessage(bEx.Message, MessageEnum.Error);
            }
        }

        /// <summary>
        /// True only for an absolute path to an existing file. A relative name such as "form.pdf"
        /// fails even if that file is in the working directory. Any exception from malformed input
        /// is turned into false.
        /// </summary>
        private bool ValidPath(string form)
        {
            try
            {
                return Path.IsPathRooted(form) && File.Exists(form);
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Each browse button follows the same pattern. It filters to PDF files and writes the
        /// chosen file into its text box, and does nothing on cancel. Setting the text already
        /// fires the box's change handler, so the explicit DoOperation can run validation a second
        /// time.
        /// </summary>
        private void btnDanfe1Path_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Filter = "Pdf Files|*.pdf";
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtDanfe1Path.Text = fileDialog.FileName;
                DoOperation();
            }
        }
        private void btnDanfe2Path_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Filter = "Pdf Files|*.pdf";
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtDanfe2Path.Text = fileDialog.FileName;
                DoOperation();
            }
        }

        /// <summary>
        /// txtCCePath has no change handler, so this explicit DoOperation is what validates a newly
        /// picked CC-e file. Typing into that box directly triggers nothing.
        /// </summary>
        private void btnCCePath_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Filter = "Pdf Files|*.pdf";
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtCCePath.Text = fileDialog.FileName;
                DoOperation();
            }
        }

        private void btnDanfeLandscape1Path_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Filter = "Pdf Files|*.pdf";
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtDanfeLandscape1Path.Text = fileDialog.FileName;
                DoOperation();
            }
        }

        private void btnDanfeLandscape2Path_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Filter = "Pdf Files|*.pdf";
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtDanfeLandscape2Path.Text = fileDialog.FileName;
                DoOperation();
            }
        }

        /// <summary>
        /// The four buttons that follow fill the rows without delivery or withdrawal: two portrait
        /// rows and two landscape rows.
        /// </summary>
        private void btnWithdraw1_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Filter = "Pdf Files|*.pdf";
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtPortraitWithoutDeliveryOrWithdraw1Path.Text = fileDialog.FileName;
                DoOperation();
            }
        }
        private void btnWithdraw2_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Filter = "Pdf Files|*.pdf";
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtPortraitWithoutDeliveryOrWithdraw2Path.Text = fileDialog.FileName;
                DoOperation();
            }
        }

        private void btnWithdraw3_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Filter = "Pdf Files|*.pdf";
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtLandscapeWithoutDeliveryOrWithdraw1Path.Text = fileDialog.FileName;
                DoOperation();
            }
        }

        private void btnWithdraw4_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Filter = "Pdf Files|*.pdf";
            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                this.txtLandscapeWithoutDeliveryOrWithdraw2Path.Text = fileDialog.FileName;
                DoOperation();
            }
        }

    }
}
