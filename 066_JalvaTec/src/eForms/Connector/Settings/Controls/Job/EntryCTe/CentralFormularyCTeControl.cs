/*
 * Edits the CTe formulary part of an XMLEntryCTeConfigVO for its owning dialog. Radio buttons pick
 * a portrait, landscape or combined layout, two read-only boxes show the chosen DACTE formularies,
 * and one box holds a CC-e PDF path. Set loads a config into the controls under the _setting flag.
 * Get copies the screen state back into the config it is passed, moving ids between the portrait
 * and landscape slots to match the layout. Radio and text changes run ValueChangedControl, which
 * repositions the groups and calls DoOperation to validate. Set and Get share _firstLoad and
 * _formularyType, so a Get before any Set keeps the config's stored layout.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.Connector.Settings.Controls.CTeFormulary;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Core.Util.Logging;
using JalvaTec.eForms.DataServices.Interfaces.Service.Spool;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.DataServices.XmlTransform.BackGround;
using JalvaTec.eForms.DataServices.XmlTransform.LayoutTarget.PDF;
using JalvaTec.eForms.DataServices.XmlTransform.Render;
using JalvaTec.eForms.Services.Business.Formulary.Utils;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.IO;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Context;
using JalvaTec.eForms.VO.FormFields;
using JalvaTec.eForms.VO.Util;
using JalvaTec.eForms.VO.XmlDataObjects;
using JalvaTec.eForms.WinForms.Common;
using JalvaTec.eForms.WinForms.Common.Detail.Job;
using JalvaTec.eForms.WinForms.Common.Detail.Other;
using JalvaTec.eForms.WinForms.Components.XmlCustomFilters;
using JalvaTec.eForms.WinForms.Components.XmlSupport.StringsSupport;
using JalvaTec.eForms.WinForms.Helpers.Entry;
using JalvaTec.eForms.WinForms.Helpers.Restrition;
using JalvaTec.eForms.WinForms.Helpers.TreeOperation;
using JalvaTec.eForms.WinForms.Helpers.Util;
using JalvaTec.eForms.WinForms.Service;
using JalvaTec.eForms.WinForms.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe
{
    public class CentralFormularyCTeControl : UserControl
    {
        /// <summary>
        /// Layout chosen on screen, kept as the short value of FormularyType; Get only writes it
        /// back after Set or after its own first call.
        /// </summary>
        public short _formularyType = 0;

        /// <summary>
        /// True only while Set runs, so the CheckedChanged and ValueChanged events raised by its
        /// assignments reach DoOperation but return before validating a half-loaded screen.
        /// </summary>
        public bool _setting = false;

        /// <summary>
        /// Owning dialog: its Job supplies the fallback portrait formulary in Set and receives the
        /// one picked in BtnDactePath_Click, and its btnSave is disabled when validation fails.
        /// </summary>
        public TORRELIOEntryCTeJobDialog _entryDialog;

        /// <summary>
        /// Formulary shown in txtDactePortraitOrLandscape; Get stores it in the portrait or the
        /// landscape slot of the config according to _formularyType.
        /// </summary>
        public FormularyCTe _formularyCTePortraitOrLandscape;
        /// <summary>
        /// Second formulary, read by Get only in the combined layout; Set assigns it only in its
        /// combined branch, through this., because a local of the same name hides it there.
        /// </summary>
        public FormularyCTe _formularyCTeLandscape;

        private IContainer components = null;
        private RadioButton rbAll;
        private RadioButton rbLandscape;
        private RadioButton rbPortrait;
        private UltraGroupBox groupExtraForms;
        private UltraLabel lblCCe;
        private UltraGroupBox groupForms;
        private UltraLabel lbLandscape;
        private UltraButton btnDactePortraitOrLandscape;
        private UltraLabel lbPortraitOrLandscape;
        public UltraButton btnCCePath;
        public UltraButton btnDacteLandscape;
        public UltraTextEditor txtDactePortraitOrLandscape;
        public UltraTextEditor txtCCePath;
        public UltraTextEditor txtDacteLandscape;

        /// <summary>
        /// Resolved from the connector's global factory when the field initializer runs, before the
        /// constructor body; Set uses it to turn stored ids into FormularyCTe objects.
        /// </summary>
        private readonly JalvaTec.Services.Business.Formulary.IFormularyService _formularyService =
            (JalvaTec.Services.Business.Formulary.IFormularyService)((JalvaTec.Core.Service.AbstractServiceFactory)
                JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory).GetService(
                JalvaTec.Services.Business.ServiceConst.Formulary);

        /// <summary>
        /// A Get call made before any Set takes the layout from the stored config rather than from
        /// the radio buttons.
        /// </summary>
        public bool _firstLoad = true;

        /// <summary>
        /// InitializeComponent runs while _entryDialog is still null; the designer sets
        /// rbPortrait.Checked before wiring CheckedChanged, so no handler reaches DoOperation in
        /// that window.
        /// </summary>
        public CentralFormularyCTeControl(TORRELIOEntryCTeJobDialog dialog)
        {
            InitializeComponent();

            _entryDialog = dialog;
        }

        /// <summary>
        /// Only a positive id is looked up, so 0 means no formulary, and a lookup that yields null
        /// leaves the text box and field as they were. Portrait falls back to the job's current
        /// formulary; landscape has no fallback. Checking a radio here can run ValueChangedControl,
        /// but _setting stops its DoOperation.
        /// </summary>
        public void Set(XMLEntryCTeConfigVO xmlConfig)
        {
            _setting = true;

            if (xmlConfig.FormularyType == (short)FormularyType.PORTRAIT)
            {
                rbPortrait.Checked = true;

                FormularyCTe _formularyCTePortrait = xmlConfig.FormularyCTeID > 0 ? _formularyService.FindCTeFormularyByCode(xmlConfig.FormularyCTeID) : null;


                // Example: with FormularyCTeID 0 in the config and a job formulary of id 5, the
                // lookup uses 5 and the box shows that formulary's settings name.
                if (_formularyCTePortrait == null &&
                    _entryDialog.Job.FormularyCTe != null)
                {
                    _formularyCTePortrait = _formularyService.FindCTeFormularyByCode(_entryDialog.Job.FormularyCTe.Id);
                }

                if (_formularyCTePortrait != null)
                {
                    txtDactePortraitOrLandscape.Text = _formularyCTePortrait.Config.SettingsName;
                    _formularyCTePortraitOrLandscape = _formularyCTePortrait;
                }

            }
            else if (xmlConfig.FormularyType == (short)FormularyType.LANDSCAPE)
            {
                rbLandscape.Checked = true;

                // This local hides the field of the same name, so in the landscape layout the
                // result goes to _formularyCTePortraitOrLandscape and the first text box, not to
                // the second slot.
                FormularyCTe _formularyCTeLandscape = xmlConfig.FormularyCTeLandscapeID > 0 ? _formularyService.FindCTeFormularyByCode(xmlConfig.FormularyCTeLandscapeID) : null;

                if (_formularyCTeLandscape != null)
                {
                    txtDactePortraitOrLandscape.Text = _formularyCTeLandscape.Config.SettingsName;
                    _formularyCTePortraitOrLandscape = _formularyCTeLandscape;
                }

            }
            else
            {
                rbAll.Checked = true;

                FormularyCTe _formularyCTePortrait = xmlConfig.FormularyCTeID > 0 ? _formularyService.FindCTeFormularyByCode(xmlConfig.FormularyCTeID) : null;

                if (_formularyCTePortrait == null &&
                    _entryDialog.Job.FormularyCTe != null)
                {
                    _formularyCTePortrait = _formularyService.FindCTeFormularyByCode(_entryDialog.Job.FormularyCTe.Id);
                }

                if (_formularyCTePortrait != null)
                {
                    txtDactePortraitOrLandscape.Text = _formularyCTePortrait.Config.SettingsName;
                    _formularyCTePortraitOrLandscape = _formularyCTePortrait;
                }

                FormularyCTe _formularyCTeLandscape = xmlConfig.FormularyCTeLandscapeID > 0 ? _formularyService.FindCTeFormularyByCode(xmlConfig.FormularyCTeLandscapeID) : null;

                if (_formularyCTeLandscape != null)
                {
                    txtDacteLandscape.Text = _formularyCTeLandscape.Config.SettingsName;
                    this._formularyCTeLandscape = _formularyCTeLandscape;
                }

            }

            // Copied as is, unlike Get, which writes CCe back only when the box has text.
            txtCCePath.Text = xmlConfig.CCe;

            // Assigned explicitly because checking an already checked radio raises no
            // CheckedChanged, so ValueChangedControl may not have run; a value other than portrait
            // or landscape is kept as is, while the combined layout is shown.
            _formularyType = xmlConfig.FormularyType;
            _firstLoad = false;

            _setting = false;
        }

        /// <summary>
        /// Wired to CheckedChanged on the three radios and to ValueChanged on txtCCePath and
        /// txtDactePortraitOrLandscape. The single layouts shrink groupForms to 53 pixels high,
        /// which hides the second row placed from y 52, and move the extra group up to 80; the
        /// combined layout grows it to 80 and moves the extras to 115.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (rbPortrait.Checked)
            {
                lbPortraitOrLandscape.Text = "Retrato:";
                _formularyType = (short)FormularyType.PORTRAIT;
                groupForms.Size = new Size(516, 53);
                groupExtraForms.Location = new Point(10, 80);
                // Cleared so that switching back to the combined layout shows no landscape choice
                // and Validation asks for one again.
                txtDacteLandscape.Text = string.Empty;
            }
            else if (rbLandscape.Checked)
            {
                lbPortraitOrLandscape.Text = "Paisagem:";
                _formularyType = (short)FormularyType.LANDSCAPE;
                groupForms.Size = new Size(516, 53);
                groupExtraForms.Location = new Point(10, 80);
                txtDacteLandscape.Text = string.Empty;
            }
            else
            {
                lbPortraitOrLandscape.Text = "Retrato:";
                lbLandscape.Text = "Paisagem:";
                _formularyType = (short)FormularyType.ePORTRAITORLANDSCAPE;
                groupForms.Size = new Size(516, 80);
                groupExtraForms.Location = new Point(10, 115);
            }

            DoOperation();
        }

        /// <summary>
        /// Writes into and returns the same xmlConfig. Each layout touches the slots only when the
        /// first box has text, so an empty box leaves the config's ids unchanged; a _formularyType
        /// matching none of the three layouts changes no formulary slot.
        /// </summary>
        internal XMLEntryCTeConfigVO Get(XMLEntryCTeConfigVO xmlConfig)
        {

            // Before any Set the layout field may not match the config yet, because of the
            // designer default.
            if (_firstLoad)
            {
                _formularyType = xmlConfig.FormularyType;
            }

            if (_formularyType == (short)FormularyType.PORTRAIT)
            {
                if (!string.IsNullOrEmpty(txtDactePortraitOrLandscape.Text))
                {
                    if (_formularyCTePortraitOrLandscape != null)
                    {
                        xmlConfig.FormularyCTeID = _formularyCTePortraitOrLandscape.Id;
                        xmlConfig.FormularyCTeName = _formularyCTePortraitOrLandscape.Config.SettingsName;

                        xmlConfig.FormularyCTeLandscapeID = 0;
                        xmlConfig.FormularyCTeLandscapeName = string.Empty;
                    }
                    else if (xmlConfig.FormularyCTeLandscapeID > 0)
                    {
                        xmlConfig.FormularyCTeID = xmlConfig.FormularyCTeLandscapeID;
                        xmlConfig.FormularyCTeName = xmlConfig.FormularyCTeLandscapeName;

                        xmlConfig.FormularyCTeLandscapeID = 0;
                        xmlConfig.FormularyCTeLandscapeName = string.Empty;
                    }
                    else
                    {
                        xmlConfig.FormularyCTeID = xmlConfig.FormularyCTeID;
                        xmlConfig.FormularyCTeName = xmlConfig.FormularyCTeName;
                        xmlConfig.FormularyCTeLandscapeID = 0;
                        xmlConfig.FormularyCTeLandscapeName = string.Empty;
                    }
                }
            }
            else if (_formularyType == (short)FormularyType.LANDSCAPE)
            {
                if (!string.IsNullOrEmpty(txtDactePortraitOrLandscape.Text))
                {
                    if (_formularyCTePortraitOrLandscape != null)
                    {
                        xmlConfig.FormularyCTeLandscapeID = _formularyCTePortraitOrLandscape.Id;
                        xmlConfig.FormularyCTeLandscapeName = _formularyCTePortraitOrLandscape.Config.SettingsName;

                        xmlConfig.FormularyCTeID = 0;
                        xmlConfig.FormularyCTeName = string.Empty;
                    }
                    else if (xmlConfig.FormularyCTeID > 0)
                    {
                        xmlConfig.FormularyCTeLandscapeID = xmlConfig.FormularyCTeID;
                        xmlConfig.FormularyCTeLandscapeName = xmlConfig.FormularyCTeName;

                        xmlConfig.FormularyCTeID = 0;
                        xmlConfig.FormularyCTeName = string.Empty;
                    }
                    else
                    {
                        xmlConfig.FormularyCTeLandscapeID = xmlConfig.FormularyCTeLandscapeID;
                        xmlConfig.FormularyCTeLandscapeName = xmlConfig.FormularyCTeLandscapeName;

                        xmlConfig.FormularyCTeID = 0;
                        xmlConfig.FormularyCTeName = string.Empty;
                    }
                }
            }
            else if (_formularyType == (short)FormularyType.ePORTRAITORLANDSCAPE)
            {
                // The combined layout fills each slot from its own box and never clears the other,
                // so both ids can be set at once.
                if (!string.IsNullOrEmpty(txtDactePortraitOrLandscape.Text))
                {
                    if (_formularyCTePortraitOrLandscape != null)
                    {
                        xmlConfig.FormularyCTeID = _formularyCTePortraitOrLandscape.Id;
                        xmlConfig.FormularyCTeName = _formularyCTePortraitOrLandscape.Config.SettingsName;
                    }
                    else
                    {
                        xmlConfig.FormularyCTeID = xmlConfig.FormularyCTeID;
                        xmlConfig.FormularyCTeName = xmlConfig.FormularyCTeName;
                    }
                }

                if (!string.IsNullOrEmpty(txtDacteLandscape.Text))
                {
                    if (_formularyCTeLandscape != null)
                    {
                        xmlConfig.FormularyCTeLandscapeID = _formularyCTeLandscape.Id;
                        xmlConfig.FormularyCTeLandscapeName = _formularyCTeLandscape.Config.SettingsName;
                    }
                    else
                    {
                        xmlConfig.FormularyCTeLandscapeID = xmlConfig.FormularyCTeLandscapeID;
                        xmlConfig.FormularyCTeLandscapeName = xmlConfig.FormularyCTeLandscapeName;
                    }
                }
            }

            // An empty path leaves the config's existing CCe value in place.
            if (!string.IsNullOrEmpty(txtCCePath.Text))
            {
                xmlConfig.CCe = txtCCePath.Text;
            }

            // Before any Set the type read from the config is kept, so a save does not overwrite
            // it with the control's initial state.
            if (!_firstLoad)
            {
                xmlConfig.FormularyType = _formularyType;
            }

            // After the first Get, later calls take the layout from the screen even if Set never
            // ran.
            _firstLoad = false;

            return xmlConfig;
        }

        /// <summary>
        /// Throws a BusinessException for the first missing choice, checked in the order portrait,
        /// landscape, CC-e; any _formularyType other than portrait or landscape is treated as
        /// combined and needs both boxes filled.
        /// </summary>
        public void Validation()
        {
            if (_formularyType == (short)FormularyType.PORTRAIT)
            {
                if (string.IsNullOrEmpty(txtDactePortraitOrLandscape.Text))
                {
                    throw new BusinessException("É obrigatório selecionar o formulário DACTE retrato");
                }
            }
            else if (_formularyType == (short)FormularyType.LANDSCAPE)
            {
                if (string.IsNullOrEmpty(txtDactePortraitOrLandscape.Text))
                {
                    throw new BusinessException("É obrigatório selecionar o formulário DACTE paisagem");
                }
            }
            else
            {
                if (string.IsNullOrEmpty(txtDactePortraitOrLandscape.Text))
                {
                    throw new BusinessException("É obrigatório selecionar o formulário DACTE retrato");
                }
                if (string.IsNullOrEmpty(txtDacteLandscape.Text))
                {
                    throw new BusinessException("É obrigatório selecionar o formulário DACTE paisagem");
                }
            }

            if (string.IsNullOrEmpty(txtCCePath.Text))
            {
                throw new BusinessException("É obrigatório selecionar o formulário CC-e");
            }
        }

        /// <summary>
        /// Validates and, on success, hands over to the dialog's own DoOperation; a
        /// BusinessException from either call shows its message and disables btnSave. Does nothing
        /// while Set is loading values.
        /// </summary>
        private void DoOperation()
        {
            if (_setting) return;

            try
            {
                this.Validation();

                _entryDialog.DoOperation();
            }
            catch (BusinessException ee)
            {
                ConnectorMain.Instance.ShowMessage(ee.Message, MessageEnum.Error);
                _entryDialog.btnSave.Enabled = false;
            }
        }

        /// <summary>
        /// The picker gets a fresh FormularyCTe. On OK, the chosen one becomes both this control's
        /// first formulary and the job's FormularyCTe, which Set later uses as its portrait
        /// fallback; nothing changes on cancel.
        /// </summary>
        private void BtnDactePath_Click(object sender, EventArgs e)
        {
            SelectCTeFormularyDialog dlg = new SelectCTeFormularyDialog();
            dlg.FormularyCTe = new FormularyCTe();
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                _formularyCTePortraitOrLandscape = dlg.FormularyCTe;
                _entryDialog.Job.FormularyCTe = dlg.FormularyCTe;
                txtDactePortraitOrLandscape.Text = dlg.FormularyCTe.Config.SettingsName;
                this.DoOperation();
            }
        }

        private void BtnDacteLandscapePath_Click(object sender, EventArgs e)
        {
            SelectCTeFormularyDialog dlg = new SelectCTeFormularyDialog();
            dlg.FormularyCTe = new FormularyCTe();
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                _formularyCTeLandscape = dlg.FormularyCTe;
                txtDacteLandscape.Text = dlg.FormularyCTe.Config.SettingsName;
                // txtDacteLandscape has no ValueChanged handler, so this explicit call is the only
                // validation after a landscape pick.
                this.DoOperation();
            }
        }

        private void BtnCCePath_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            // Only PDF files are offered and the full path is stored as chosen; typing into the
            // box also triggers validation through ValueChanged.
            fileDialog.Filter = "Pdf Files|*.pdf";

            if (fileDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtCCePath.Text = fileDialog.FileName;

                this.DoOperation();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// rbPortrait starts checked and groupForms starts 53 pixels high, matching the
        /// single-layout geometry of ValueChangedControl, so before any Set the control looks like
        /// the portrait layout.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.rbAll = new RadioButton();
            this.rbLandscape = new RadioButton();
            this.rbPortrait = new RadioButton();
            this.groupExtraForms = new UltraGroupBox();
            this.btnCCePath = new UltraButton();
            this.txtCCePath = new UltraTextEditor();
            this.lblCCe = new UltraLabel();
            this.groupForms = new UltraGroupBox();
            this.txtDactePortraitOrLandscape = new UltraTextEditor();
            this.btnDacteLandscape = new UltraButton();
            this.txtDacteLandscape = new UltraTextEditor();
            this.lbLandscape = new UltraLabel();
            this.btnDactePortraitOrLandscape = new UltraButton();
            this.lbPortraitOrLandscape = new UltraLabel();
            ((ISupportInitialize)(this.groupExtraForms)).BeginInit();
            this.groupExtraForms.SuspendLayout();
            ((ISupportInitialize)(this.txtCCePath)).BeginInit();
            ((ISupportInitialize)(this.groupForms)).BeginInit();
            this.groupForms.SuspendLayout();
            ((ISupportInitialize)(this.txtDactePortraitOrLandscape)).BeginInit();
            ((ISupportInitialize)(this.txtDacteLandscape)).BeginInit();
            this.SuspendLayout();
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.Location = new Point(149, 7);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new Size(111, 17);
            this.rbAll.TabIndex = 159;
            this.rbAll.Text = "Retrato/Paisagem";
            this.rbAll.UseVisualStyleBackColor = true;
            this.rbAll.CheckedChanged += new EventHandler(this.ValueChangedControl);
            // 
            // rbLandscape
            // 
            this.rbLandscape.AutoSize = true;
            this.rbLandscape.Location = new Point(72, 7);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.Size = new Size(71, 17);
            this.rbLandscape.TabIndex = 158;
            this.rbLandscape.Text = "Paisagem";
            this.rbLandscape.UseVisualStyleBackColor = true;
            this.rbLandscape.CheckedChanged += new EventHandler(this.ValueChangedControl);
            // 
            // rbPortrait
            // 
            this.rbPortrait.AutoSize = true;
            this.rbPortrait.Checked = true;
            this.rbPortrait.Location = new Point(8, 7);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new Size(60, 17);
            this.rbPortrait.TabIndex = 157;
            this.rbPortrait.TabStop = true;
            this.rbPortrait.Text = "Retrato";
            this.rbPortrait.UseVisualStyleBackColor = true;
            this.rbPortrait.CheckedChanged += new EventHandler(this.ValueChangedControl);
            // 
            // groupExtraForms
            // 
            this.groupExtraForms.Controls.Add(this.btnCCePath);
            this.groupExtraForms.Controls.Add(this.txtCCePath);
            this.groupExtraForms.Controls.Add(this.lblCCe);
            this.groupExtraForms.Location = new Point(8, 81);
            this.groupExtraForms.Margin = new Padding(0);
            this.groupExtraForms.Name = "groupExtraForms";
            this.groupExtraForms.Size = new Size(516, 48);
            this.groupExtraForms.TabIndex = 156;
            this.groupExtraForms.Text = "Formulários Adicionais";
            // 
            // btnCCePath
            // 
            this.btnCCePath.AutoSize = true;
            this.btnCCePath.Location = new Point(463, 19);
            this.btnCCePath.Name = "btnCCePath";
            this.btnCCePath.Size = new Size(24, 24);
            this.btnCCePath.TabIndex = 64;
            this.btnCCePath.Text = "...";
            this.btnCCePath.Click += new EventHandler(this.BtnCCePath_Click);
            // 
            // txtCCePath
            // 
            appearance1.BackColor = Color.FromArgb(255, 255, 192);
            this.txtCCePath.Appearance = appearance1;
            this.txtCCePath.BackColor = Color.FromArgb(255, 255, 192);
            this.txtCCePath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCCePath.Location = new Point(115, 20);
            this.txtCCePath.Name = "txtCCePath";
            this.txtCCePath.Size = new Size(342, 21);
            this.txtCCePath.TabIndex = 65;
            this.txtCCePath.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // lblCCe
            // 
            this.lblCCe.AutoSize = true;
            this.lblCCe.Location = new Point(31, 24);
            this.lblCCe.Name = "lblCCe";
            this.lblCCe.Size = new Size(34, 14);
            this.lblCCe.TabIndex = 66;
            this.lblCCe.Text = "CC-e:";
            // 
            // groupForms
            // 
            this.groupForms.Controls.Add(this.txtDactePortraitOrLandscape);
            this.groupForms.Controls.Add(this.btnDacteLandscape);
            this.groupForms.Controls.Add(this.txtDacteLandscape);
            this.groupForms.Controls.Add(this.lbLandscape);
            this.groupForms.Controls.Add(this.btnDactePortraitOrLandscape);
            this.groupForms.Controls.Add(this.lbPortraitOrLandscape);
            this.groupForms.Location = new Point(8, 27);
            this.groupForms.Margin = new Padding(0);
            this.groupForms.Name = "groupForms";
            this.groupForms.Size = new Size(516, 53);
            this.groupForms.TabIndex = 155;
            this.groupForms.Text = "Formulários";
            // 
            // txtDactePortraitOrLandscape
            // 
            appearance2.BackColor = Color.DarkSeaGreen;
            appearance2.BackColorDisabled = Color.DarkSeaGreen;
            appearance2.ForeColorDisabled = Color.White;
            this.txtDactePortraitOrLandscape.Appearance = appearance2;
            this.txtDactePortraitOrLandscape.BackColor = Color.DarkSeaGreen;
            this.txtDactePortraitOrLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDactePortraitOrLandscape.Location = new Point(115, 18);
            this.txtDactePortraitOrLandscape.Name = "txtDactePortraitOrLandscape";
            this.txtDactePortraitOrLandscape.ReadOnly = true;
            this.txtDactePortraitOrLandscape.Size = new Size(342, 21);
            this.txtDactePortraitOrLandscape.TabIndex = 160;
            this.txtDactePortraitOrLandscape.TabStop = false;
            this.txtDactePortraitOrLandscape.ValueChanged += new EventHandler(this.ValueChangedControl);
            // 
            // btnDacteLandscape
            // 
            this.btnDacteLandscape.AutoSize = true;
            this.btnDacteLandscape.Location = new Point(463, 52);
            this.btnDacteLandscape.Name = "btnDacteLandscape";
            this.btnDacteLandscape.Size = new Size(24, 24);
            this.btnDacteLandscape.TabIndex = 166;
            this.btnDacteLandscape.Text = "...";
            this.btnDacteLandscape.Click += new EventHandler(this.BtnDacteLandscapePath_Click);
            // 
            // txtDacteLandscape
            // 
            appearance3.BackColor = Color.DarkSeaGreen;
            this.txtDacteLandscape.Appearance = appearance3;
            this.txtDacteLandscape.BackColor = Color.DarkSeaGreen;
            this.txtDacteLandscape.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDacteLandscape.Location = new Point(115, 55);
            this.txtDacteLandscape.Name = "txtDacteLandscape";
            this.txtDacteLandscape.ReadOnly = true;
            this.txtDacteLandscape.Size = new Size(342, 21);
            this.txtDacteLandscape.TabIndex = 165;
            // 
            // lbLandscape
            // 
            this.lbLandscape.AutoSize = true;
            this.lbLandscape.Location = new Point(30, 52);
            this.lbLandscape.Name = "lbLandscape";
            this.lbLandscape.Size = new Size(58, 14);
            this.lbLandscape.TabIndex = 167;
            this.lbLandscape.Text = "Paisagem:";
            // 
            // btnDactePortraitOrLandscape
            // 
            this.btnDactePortraitOrLandscape.AutoSize = true;
            this.btnDactePortraitOrLandscape.Location = new Point(463, 17);
            this.btnDactePortraitOrLandscape.Name = "btnDactePortraitOrLandscape";
            this.btnDactePortraitOrLandscape.Size = new Size(24, 24);
            this.btnDactePortraitOrLandscape.TabIndex = 156;
            this.btnDactePortraitOrLandscape.Text = "...";
            this.btnDactePortraitOrLandscape.Click += new EventHandler(this.BtnDactePath_Click);
            // 
            // lbPortraitOrLandscape
            // 
            this.lbPortraitOrLandscape.AutoSize = true;
            this.lbPortraitOrLandscape.Location = new Point(30, 22);
            this.lbPortraitOrLandscape.Name = "lbPortraitOrLandscape";
            this.lbPortraitOrLandscape.Size = new Size(44, 14);
            this.lbPortraitOrLandscape.TabIndex = 157;
            this.lbPortraitOrLandscape.Text = "Retrato:";
            // 
            // CentralFormularyCTeControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.rbAll);
            this.Controls.Add(this.rbLandscape);
            this.Controls.Add(this.rbPortrait);
            this.Controls.Add(this.groupExtraForms);
            this.Controls.Add(this.groupForms);
            this.Name = "CentralFormularyCTeControl";
            this.Size = new Size(535, 188);
            ((ISupportInitialize)(this.groupExtraForms)).EndInit();
            this.groupExtraForms.ResumeLayout(false);
            this.groupExtraForms.PerformLayout();
            ((ISupportInitialize)(this.txtCCePath)).EndInit();
            ((ISupportInitialize)(this.groupForms)).EndInit();
            this.groupForms.ResumeLayout(false);
            this.groupForms.PerformLayout();
            ((ISupportInitialize)(this.txtDactePortraitOrLandscape)).EndInit();
            ((ISupportInitialize)(this.txtDacteLandscape)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
