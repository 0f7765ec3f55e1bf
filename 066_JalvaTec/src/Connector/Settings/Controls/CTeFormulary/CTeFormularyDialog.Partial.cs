/*
 * Lays out the air and supplemented-document form settings: count editors, read-only form paths
 * with search buttons, and a side list bar.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeFormularyDialog : Form
    {
        /// <summary>
        /// Duplex count editors accept only 1 to 990 and send rejected input to
        /// NumericTxtValidationError.
        /// </summary>
        private void InitializeComponentPart7()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTeFormularyDialog));
            Infragistics.Win.Appearance appearanceDocOrigDangerousPlaneDuplex2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceDocOrigDangerousPlaneDuplex = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceDocOrigDangerousPlane2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceDocOrigDangerousPlane = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceDangerousPlaneFormulary2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceDangerousPlaneFormulary = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceDocOrigPlaneRoadModalDuplex = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceDocOrigPlaneRoadModal = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceFormularyPlaneRoadModal = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceDocOrigGeneralPlaneRoadModalDuplex = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceDocOrigGeneralPlaneRoadModal = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceFormularyPatternPlaneRoadModal = new Infragistics.Win.Appearance();
            UltraExplorerBarGroup explorerBarGroupAereo = new UltraExplorerBarGroup();
            UltraExplorerBarItem explorerBarItemPlane = new UltraExplorerBarItem();
            Infragistics.Win.Appearance appearanceItemLarge = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceItemSmall = new Infragistics.Win.Appearance();
            UltraExplorerBarItem explorerBarItemPlaneDangerous = new UltraExplorerBarItem();
            Infragistics.Win.Appearance appearancePrestSupplementedDuplex = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceDocSupplementedDuplex = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearancePrestSupplemented = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceDocSupplemented = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceFormularySupplemented = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearancePrestSupplementedGeneralDuplex = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceDocSupplementedGeneralDuplex = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearancePrestSupplementedGeneral = new Infragistics.Win.Appearance();

            txtDangerousDocDangerousPlane.TabIndex = 2;
            txtDangerousDocDangerousPlane.ValueChanged += new EventHandler(ValueChangedEvent);
            // 
            // ultraGroupBox41
            // 
            ultraGroupBox41.BorderStyle = GroupBoxBorderStyle.Rectangular3D;
            ultraGroupBox41.Controls.Add(txtDocOrigDangerousPlaneDuplex2);
            ultraGroupBox41.Controls.Add(txtDocOrigDangerousPlaneDuplex);
            ultraGroupBox41.Controls.Add(ultraLabel141);
            ultraGroupBox41.Controls.Add(ultraLabel142);
            ultraGroupBox41.Controls.Add(ultraLabel143);
            ultraGroupBox41.Controls.Add(txtDocOrigDangerousPlane2);
            ultraGroupBox41.Controls.Add(ultraLabel144);
            ultraGroupBox41.Controls.Add(txtDocOrigDangerousPlane);
            ultraGroupBox41.Location = new System.Drawing.Point(6, 84);
            ultraGroupBox41.Name = "ultraGroupBox41";
            ultraGroupBox41.Size = new System.Drawing.Size(436, 82);
            ultraGroupBox41.TabIndex = 5;
            ultraGroupBox41.Text = "Número de documentos originários";
            // 
            // txtDocOrigDangerousPlaneDuplex2
            // 
            txtDocOrigDangerousPlaneDuplex2.AlwaysInEditMode = true;
            appearanceDocOrigDangerousPlaneDuplex2.BackColor = System.Drawing.Color.White;
            txtDocOrigDangerousPlaneDuplex2.Appearance = appearanceDocOrigDangerousPlaneDuplex2;
            txtDocOrigDangerousPlaneDuplex2.BackColor = System.Drawing.Color.White;
            txtDocOrigDangerousPlaneDuplex2.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtDocOrigDangerousPlaneDuplex2.Location = new System.Drawing.Point(251, 51);
            txtDocOrigDangerousPlaneDuplex2.MaskInput = "nnn";
            txtDocOrigDangerousPlaneDuplex2.MaxValue = 990;
            txtDocOrigDangerousPlaneDuplex2.MinValue = 1;
            txtDocOrigDangerousPlaneDuplex2.Name = "txtDocOrigDangerousPlaneDuplex2";
            txtDocOrigDangerousPlaneDuplex2.Nullable = true;
            txtDocOrigDangerousPlaneDuplex2.PromptChar = ' ';
            txtDocOrigDangerousPlaneDuplex2.Size = new System.Drawing.Size(77, 21);
            txtDocOrigDangerousPlaneDuplex2.TabIndex = 68;
            txtDocOrigDangerousPlaneDuplex2.ValueChanged += new EventHandler(ValueChangedEvent);
            txtDocOrigDangerousPlaneDuplex2.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // txtDocOrigDangerousPlaneDuplex
            // 
            txtDocOrigDangerousPlaneDuplex.AlwaysInEditMode = true;
            appearanceDocOrigDangerousPlaneDuplex.BackColor = System.Drawing.Color.White;
            txtDocOrigDangerousPlaneDuplex.Appearance = appearanceDocOrigDangerousPlaneDuplex;
            txtDocOrigDangerousPlaneDuplex.BackColor = System.Drawing.Color.White;
            txtDocOrigDangerousPlaneDuplex.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtDocOrigDangerousPlaneDuplex.Location = new System.Drawing.Point(251, 24);
            txtDocOrigDangerousPlaneDuplex.MaskInput = "nnn";
            txtDocOrigDangerousPlaneDuplex.MaxValue = 990;
            txtDocOrigDangerousPlaneDuplex.MinValue = 1;
            txtDocOrigDangerousPlaneDuplex.Name = "txtDocOrigDangerousPlaneDuplex";
            txtDocOrigDangerousPlaneDuplex.Nullable = true;
            txtDocOrigDangerousPlaneDuplex.PromptChar = ' ';
            txtDocOrigDangerousPlaneDuplex.Size = new System.Drawing.Size(77, 21);
            txtDocOrigDangerousPlaneDuplex.TabIndex = 67;
            txtDocOrigDangerousPlaneDuplex.ValueChanged += new EventHandler(ValueChangedEvent);
            txtDocOrigDangerousPlaneDuplex.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // ultraLabel141
            // 
            ultraLabel141.AutoSize = true;
            ultraLabel141.Location = new System.Drawing.Point(134, 55);
            ultraLabel141.Name = "ultraLabel141";
            ultraLabel141.Size = new System.Drawing.Size(111, 14);
            ultraLabel141.TabIndex = 66;
            ultraLabel141.Text = "2ª via frente (dúplex): ";
            // 
            // ultraLabel142
            // 
            ultraLabel142.AutoSize = true;
            ultraLabel142.Location = new System.Drawing.Point(134, 28);
            ultraLabel142.Name = "ultraLabel142";
            ultraLabel142.Size = new System.Drawing.Size(111, 14);
            ultraLabel142.TabIndex = 65;
            ultraLabel142.Text = "1ª via frente (dúplex): ";
            // 
            // ultraLabel143
            // 
            ultraLabel143.AutoSize = true;
            ultraLabel143.Location = new System.Drawing.Point(6, 55);
            ultraLabel143.Name = "ultraLabel143";
            ultraLabel143.Size = new System.Drawing.Size(35, 14);
            ultraLabel143.TabIndex = 52;
            ultraLabel143.Text = "2ª via:";
            // 
            // txtDocOrigDangerousPlane2
            // 
            appearanceDocOrigDangerousPlane2.BackColor = System.Drawing.Color.White;
            txtDocOrigDangerousPlane2.Appearance = appearanceDocOrigDangerousPlane2;
            txtDocOrigDangerousPlane2.BackColor = System.Drawing.Color.White;
            txtDocOrigDangerousPlane2.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtDocOrigDangerousPlane2.Location = new System.Drawing.Point(47, 51);
            txtDocOrigDangerousPlane2.MaskInput = "nnn";
            txtDocOrigDangerousPlane2.Name = "txtDocOrigDangerousPlane2";
            txtDocOrigDangerousPlane2.Nullable = true;
            txtDocOrigDangerousPlane2.PromptChar = ' ';
            txtDocOrigDangerousPlane2.Size = new System.Drawing.Size(61, 21);
            txtDocOrigDangerousPlane2.TabIndex = 2;
            txtDocOrigDangerousPlane2.ValueChanged += new EventHandler(ValueChangedEvent);
            // 
            // ultraLabel144
            // 
            ultraLabel144.AutoSize = true;
            ultraLabel144.Location = new System.Drawing.Point(6, 28);
            ultraLabel144.Name = "ultraLabel144";
            ultraLabel144.Size = new System.Drawing.Size(35, 14);
            ultraLabel144.TabIndex = 50;
            ultraLabel144.Text = "1ª via:";
            // 
            // txtDocOrigDangerousPlane
            // 
            appearanceDocOrigDangerousPlane.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtDocOrigDangerousPlane.Appearance = appearanceDocOrigDangerousPlane;
            txtDocOrigDangerousPlane.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtDocOrigDangerousPlane.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtDocOrigDangerousPlane.Location = new System.Drawing.Point(47, 24);
            txtDocOrigDangerousPlane.MaskInput = "nnn";
            txtDocOrigDangerousPlane.Name = "txtDocOrigDangerousPlane";
            txtDocOrigDangerousPlane.Nullable = true;
            txtDocOrigDangerousPlane.PromptChar = ' ';
            txtDocOrigDangerousPlane.Size = new System.Drawing.Size(61, 21);
            txtDocOrigDangerousPlane.TabIndex = 1;
            txtDocOrigDangerousPlane.ValueChanged += new EventHandler(ValueChangedEvent);
            // 
            // txtDangerousPlaneFormulary2
            // 
            appearanceDangerousPlaneFormulary2.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearanceDangerousPlaneFormulary2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            txtDangerousPlaneFormulary2.Appearance = appearanceDangerousPlaneFormulary2;
            txtDangerousPlaneFormulary2.BackColor = System.Drawing.Color.DarkSeaGreen;
            txtDangerousPlaneFormulary2.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtDangerousPlaneFormulary2.Location = new System.Drawing.Point(115, 53);
            txtDangerousPlaneFormulary2.Name = "txtDangerousPlaneFormulary2";
            txtDangerousPlaneFormulary2.ReadOnly = true;
            txtDangerousPlaneFormulary2.Size = new System.Drawing.Size(269, 21);
            txtDangerousPlaneFormulary2.TabIndex = 3;
            txtDangerousPlaneFormulary2.TabStop = false;
            txtDangerousPlaneFormulary2.ValueChanged += new EventHandler(ValueChangedEvent);
            // 
            // btnSearchDangerousPlaneFormulary_2
            // 
            btnSearchDangerousPlaneFormulary_2.Location = new System.Drawing.Point(391, 51);
            btnSearchDangerousPlaneFormulary_2.Name = "btnSearchDangerousPlaneFormulary_2";
            btnSearchDangerousPlaneFormulary_2.Size = new System.Drawing.Size(61, 24);
            btnSearchDangerousPlaneFormulary_2.TabIndex = 4;
            btnSearchDangerousPlaneFormulary_2.Text = "Procurar";
            btnSearchDangerousPlaneFormulary_2.Click += new EventHandler(btnFindFileClick);
            // 
            // ultraLabel145
            // 
            ultraLabel145.AutoSize = true;
            ultraLabel145.Location = new System.Drawing.Point(11, 56);
            ultraLabel145.Name = "ultraLabel145";
            ultraLabel145.Size = new System.Drawing.Size(93, 14);
            ultraLabel145.TabIndex = 60;
            ultraLabel145.Text = "Formulário 2ª via:";
            // 
            // txtDangerousPlaneFormulary
            // 
            appearanceDangerousPlaneFormulary.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearanceDangerousPlaneFormulary.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            txtDangerousPlaneFormulary.Appearance = appearanceDangerousPlaneFormulary;
            txtDangerousPlaneFormulary.BackColor = System.Drawing.Color.DarkSeaGreen;
            txtDangerousPlaneFormulary.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtDangerousPlaneFormulary.Location = new System.Drawing.Point(115, 24);
            txtDangerousPlaneFormulary.Name = "txtDangerousPlaneFormulary";
            txtDangerousPlaneFormulary.ReadOnly = true;
            txtDangerousPlaneFormulary.Size = new System.Drawing.Size(269, 21);
            txtDangerousPlaneFormulary.TabIndex = 1;
            txtDangerousPlaneFormulary.TabStop = false;
            txtDangerousPlaneFormulary.ValueChanged += new EventHandler(ValueChangedEvent);
            // 
            // tbtSearchDangerousPlaneFormulary
            // 
            tbtSearchDangerousPlaneFormulary.Location = new System.Drawing.Point(391, 22);
            tbtSearchDangerousPlaneFormulary.Name = "tbtSearchDangerousPlaneFormulary";
            tbtSearchDangerousPlaneFormulary.Size = new System.Drawing.Size(61, 24);
            tbtSearchDangerousPlaneFormulary.TabIndex = 2;
            tbtSearchDangerousPlaneFormulary.Text = "Procurar";
            tbtSearchDangerousPlaneFormulary.Click += new EventHandler(btnFindFileClick);
            // 
            // ultraLabel146
            // 
            ultraLabel146.AutoSize = true;
            ultraLabel146.Location = new System.Drawing.Point(11, 27);
            ultraLabel146.Name = "ultraLabel146";
            ultraLabel146.Size = new System.Drawing.Size(93, 14);
            ultraLabel146.TabIndex = 49;
            ultraLabel146.Text = "Formulário 1ª via:";
            // 
            // gbPlane1
            // 
            gbPlane1.Controls.Add(txtDocOrigPlaneRoadModalDuplex);
            gbPlane1.Controls.Add(ultraLabel118);
            gbPlane1.Controls.Add(ultraLabel61);
            gbPlane1.Controls.Add(txtDocOrigPlaneRoadModal);
            gbPlane1.Controls.Add(txtFormularyPlaneRoadModal);
            gbPlane1.Controls.Add(btnFormularyPlaneRoadModal);
            gbPlane1.Controls.Add(ultraLabel62);
            gbPlane1.HeaderBorderStyle = UIElementBorderStyle.None;
            gbPlane1.Location = new System.Drawing.Point(6, 14);
            gbPlane1.Name = "gbPlane1";
            gbPlane1.Size = new System.Drawing.Size(463, 91);
            gbPlane1.TabIndex = 0;
            gbPlane1.Text = "Primeira via";
            // 
            // txtDocOrigPlaneRoadModalDuplex
            // 
            txtDocOrigPlaneRoadModalDuplex.AlwaysInEditMode = true;
            appearanceDocOrigPlaneRoadModalDuplex.BackColor = System.Drawing.Color.White;
            txtDocOrigPlaneRoadModalDuplex.Appearance = appearanceDocOrigPlaneRoadModalDuplex;
            txtDocOrigPlaneRoadModalDuplex.BackColor = System.Drawing.Color.White;
            txtDocOrigPlaneRoadModalDuplex.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtDocOrigPlaneRoadModalDuplex.Location = new System.Drawing.Point(375, 55);
            txtDocOrigPlaneRoadModalDuplex.MaskInput = "nnn";
            txtDocOrigPlaneRoadModalDuplex.MaxValue = 990;
            txtDocOrigPlaneRoadModalDuplex.MinValue = 1;
            txtDocOrigPlaneRoadModalDuplex.Name = "txtDocOrigPlaneRoadModalDuplex";
            txtDocOrigPlaneRoadModalDuplex.Nullable = true;
            txtDocOrigPlaneRoadModalDuplex.PromptChar = ' ';
            txtDocOrigPlaneRoadModalDuplex.Size = new System.Drawing.Size(77, 21);
            txtDocOrigPlaneRoadModalDuplex.TabIndex = 62;
            txtDocOrigPlaneRoadModalDuplex.ValueChanged += new EventHandler(ValueChangedEvent);
            txtDocOrigPlaneRoadModalDuplex.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // ultraLabel118
            // 
            ultraLabel118.AutoSize = true;
            ultraLabel118.Location = new System.Drawing.Point(189, 59);
            ultraLabel118.Name = "ultraLabel118";
            ultraLabel118.Size = new System.Drawing.Size(175, 14);
            ultraLabel118.TabIndex = 61;
            ultraLabel118.Text = "N. doc. originários frente (dúplex):";
            // 
            // ultraLabel61
            // 
            ultraLabel61.AutoSize = true;
            ultraLabel61.Location = new System.Drawing.Point(11, 59);
            ultraLabel61.Name = "ultraLabel61";
            ultraLabel61.Size = new System.Drawing.Size(103, 14);
            ultraLabel61.TabIndex = 50;
            ultraLabel61.Text = "N. Doc. Originários:";
            // 
            // txtDocOrigPlaneRoadModal
            // 
            appearanceDocOrigPlaneRoadModal.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtDocOrigPlaneRoadModal.Appearance = appearanceDocOrigPlaneRoadModal;
            txtDocOrigPlaneRoadModal.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtDocOrigPlaneRoadModal.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtDocOrigPlaneRoadModal.Location = new System.Drawing.Point(115, 55);
            txtDocOrigPlaneRoadModal.MaskInput = "nnn";
            txtDocOrigPlaneRoadModal.Name = "txtDocOrigPlaneRoadModal";
            txtDocOrigPlaneRoadModal.Nullable = true;
            txtDocOrigPlaneRoadModal.PromptChar = ' ';
            txtDocOrigPlaneRoadModal.Size = new System.Drawing.Size(51, 21);
            txtDocOrigPlaneRoadModal.TabIndex = 2;
            txtDocOrigPlaneRoadModal.ValueChanged += new EventHandler(ValueChangedEvent);
            // 
            // txtFormularyPlaneRoadModal
            // 
            appearanceFormularyPlaneRoadModal.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearanceFormularyPlaneRoadModal.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            txtFormularyPlaneRoadModal.Appearance = appearanceFormularyPlaneRoadModal;
            txtFormularyPlaneRoadModal.BackColor = System.Drawing.Color.DarkSeaGreen;
            txtFormularyPlaneRoadModal.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtFormularyPlaneRoadModal.Location = new System.Drawing.Point(115, 24);
            txtFormularyPlaneRoadModal.Name = "txtFormularyPlaneRoadModal";
            txtFormularyPlaneRoadModal.ReadOnly = true;
            txtFormularyPlaneRoadModal.Size = new System.Drawing.Size(270, 21);
            txtFormularyPlaneRoadModal.TabIndex = 0;
            txtFormularyPlaneRoadModal.TabStop = false;
            txtFormularyPlaneRoadModal.ValueChanged += new EventHandler(ValueChangedEvent);
            // 
            // btnFormularyPlaneRoadModal
            // 
            btnFormularyPlaneRoadModal.Location = new System.Drawing.Point(391, 22);
            btnFormularyPlaneRoadModal.Name = "btnFormularyPlaneRoadModal";
            btnFormularyPlaneRoadModal.Size = new System.Drawing.Size(61, 24);
            btnFormularyPlaneRoadModal.TabIndex = 1;
            btnFormularyPlaneRoadModal.Text = "Procurar";
            btnFormularyPlaneRoadModal.Click += new EventHandler(btnFindFileClick);
            // 
            // ultraLabel62
            // 
            ultraLabel62.AutoSize = true;
            ultraLabel62.Location = new System.Drawing.Point(11, 27);
            ultraLabel62.Name = "ultraLabel62";
            ultraLabel62.Size = new System.Drawing.Size(93, 14);
            ultraLabel62.TabIndex = 49;
            ultraLabel62.Text = "Formulário 1ª via:";
            // 
            // gbPlane2
            // 
            gbPlane2.Controls.Add(txtDocOrigGeneralPlaneRoadModalDuplex);
            gbPlane2.Controls.Add(ultraLabel119);
            gbPlane2.Controls.Add(txtDocOrigGeneralPlaneRoadModal);
            gbPlane2.Controls.Add(ultraLabel63);
            gbPlane2.Controls.Add(txtFormularyPatternPlaneRoadModal);
            gbPlane2.Controls.Add(btnFindPatternPlaneRoadModal);
            gbPlane2.Controls.Add(ultraLabel64);
            gbPlane2.HeaderBorderStyle = UIElementBorderStyle.None;
            gbPlane2.Location = new System.Drawing.Point(6, 111);
            gbPlane2.Name = "gbPlane2";
            gbPlane2.Size = new System.Drawing.Size(463, 91);
            gbPlane2.TabIndex = 1;
            gbPlane2.Text = "Segunda via";
            // 
            // txtDocOrigGeneralPlaneRoadModalDuplex
            // 
            txtDocOrigGeneralPlaneRoadModalDuplex.AlwaysInEditMode = true;
            appearanceDocOrigGeneralPlaneRoadModalDuplex.BackColor = System.Drawing.Color.White;
            txtDocOrigGeneralPlaneRoadModalDuplex.Appearance = appearanceDocOrigGeneralPlaneRoadModalDuplex;
            txtDocOrigGeneralPlaneRoadModalDuplex.BackColor = System.Drawing.Color.White;
            txtDocOrigGeneralPlaneRoadModalDuplex.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtDocOrigGeneralPlaneRoadModalDuplex.Location = new System.Drawing.Point(375, 51);
            txtDocOrigGeneralPlaneRoadModalDuplex.MaskInput = "nnn";
            txtDocOrigGeneralPlaneRoadModalDuplex.MaxValue = 990;
            txtDocOrigGeneralPlaneRoadModalDuplex.MinValue = 1;
            txtDocOrigGeneralPlaneRoadModalDuplex.Name = "txtDocOrigGeneralPlaneRoadModalDuplex";
            txtDocOrigGeneralPlaneRoadModalDuplex.Nullable = true;
            txtDocOrigGeneralPlaneRoadModalDuplex.PromptChar = ' ';
            txtDocOrigGeneralPlaneRoadModalDuplex.Size = new System.Drawing.Size(77, 21);
            txtDocOrigGeneralPlaneRoadModalDuplex.TabIndex = 62;
            txtDocOrigGeneralPlaneRoadModalDuplex.ValueChanged += new EventHandler(ValueChangedEvent);
            txtDocOrigGeneralPlaneRoadModalDuplex.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // ultraLabel119
            // 
            ultraLabel119.AutoSize = true;
            ultraLabel119.Location = new System.Drawing.Point(189, 55);
            ultraLabel119.Name = "ultraLabel119";
            ultraLabel119.Size = new System.Drawing.Size(175, 14);
            ultraLabel119.TabIndex = 61;
            ultraLabel119.Text = "N. doc. originários frente (dúplex):";
            // 
            // txtDocOrigGeneralPlaneRoadModal
            // 
            appearanceDocOrigGeneralPlaneRoadModal.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtDocOrigGeneralPlaneRoadModal.Appearance = appearanceDocOrigGeneralPlaneRoadModal;
            txtDocOrigGeneralPlaneRoadModal.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtDocOrigGeneralPlaneRoadModal.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtDocOrigGeneralPlaneRoadModal.Location = new System.Drawing.Point(115, 51);
            txtDocOrigGeneralPlaneRoadModal.MaskInput = "nnn";
            txtDocOrigGeneralPlaneRoadModal.Name = "txtDocOrigGeneralPlaneRoadModal";
            txtDocOrigGeneralPlaneRoadModal.Nullable = true;
            txtDocOrigGeneralPlaneRoadModal.PromptChar = ' ';
            txtDocOrigGeneralPlaneRoadModal.Size = new System.Drawing.Size(51, 21);
            txtDocOrigGeneralPlaneRoadModal.TabIndex = 2;
            txtDocOrigGeneralPlaneRoadModal.ValueChanged += new EventHandler(ValueChangedEvent);
            // 
            // ultraLabel63
            // 
            ultraLabel63.AutoSize = true;
            ultraLabel63.Location = new System.Drawing.Point(11, 55);
            ultraLabel63.Name = "ultraLabel63";
            ultraLabel63.Size = new System.Drawing.Size(103, 14);
            ultraLabel63.TabIndex = 56;
            ultraLabel63.Text = "N. Doc. Originários:";
            // 
            // txtFormularyPatternPlaneRoadModal
            // 
            appearanceFormularyPatternPlaneRoadModal.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearanceFormularyPatternPlaneRoadModal.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            txtFormularyPatternPlaneRoadModal.Appearance = appearanceFormularyPatternPlaneRoadModal;
            txtFormularyPatternPlaneRoadModal.BackColor = System.Drawing.Color.DarkSeaGreen;
            txtFormularyPatternPlaneRoadModal.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtFormularyPatternPlaneRoadModal.Location = new System.Drawing.Point(115, 24);
            txtFormularyPatternPlaneRoadModal.Name = "txtFormularyPatternPlaneRoadModal";
            txtFormularyPatternPlaneRoadModal.ReadOnly = true;
            txtFormularyPatternPlaneRoadModal.Size = new System.Drawing.Size(270, 21);
            txtFormularyPatternPlaneRoadModal.TabIndex = 0;
            txtFormularyPatternPlaneRoadModal.TabStop = false;
            txtFormularyPatternPlaneRoadModal.ValueChanged += new EventHandler(ValueChangedEvent);
            // 
            // btnFindPatternPlaneRoadModal
            // 
            btnFindPatternPlaneRoadModal.Location = new System.Drawing.Point(391, 22);
            btnFindPatternPlaneRoadModal.Name = "btnFindPatternPlaneRoadModal";
            btnFindPatternPlaneRoadModal.Size = new System.Drawing.Size(61, 24);
            btnFindPatternPlaneRoadModal.TabIndex = 1;
            btnFindPatternPlaneRoadModal.Text = "Procurar";
            btnFindPatternPlaneRoadModal.Click += new EventHandler(btnFindFileClick);
            // 
            // ultraLabel64
            // 
            ultraLabel64.AutoSize = true;
            ultraLabel64.Location = new System.Drawing.Point(11, 27);
            ultraLabel64.Name = "ultraLabel64";
            ultraLabel64.Size = new System.Drawing.Size(93, 14);
            ultraLabel64.TabIndex = 49;
            ultraLabel64.Text = "Formulário 2ª via:";
            // 
            // ultraExplorerBarAereo
            // 
            ultraExplorerBarAereo.Dock = DockStyle.Left;
            explorerBarItemPlane.Checked = true;
            explorerBarItemPlane.Key = "plane.dataentry";
            appearanceItemLarge.Image = resources.GetObject("appearance56.Image");
            appearanceItemLarge.ImageBackgroundOrigin = ImageBackgroundOrigin.Form;
            explorerBarItemPlane.Settings.AppearancesLarge.Appearance = appearanceItemLarge;
            appearanceItemSmall.Image = resources.GetObject("appearance57.Image");
            explorerBarItemPlane.Settings.AppearancesSmall.Appearance = appearanceItemSmall;
            explorerBarItemPlane.Text = "Aéreo";
            explorerBarItemPlaneDangerous.Key = "planeDangerous.dataentry";
            explorerBarItemPlaneDangerous.Settings.AppearancesSmall.Appearance = appearanceItemSmall;
            explorerBarItemPlaneDangerous.Text = "Perigoso";
            explorerBarGroupAereo.Items.AddRange(new UltraExplorerBarItem[] { explorerBarItemPlane, explorerBarItemPlaneDangerous });
            explorerBarGroupAereo.Settings.HeaderVisible = DefaultableBoolean.False;
            explorerBarGroupAereo.Text = "";
            ultraExplorerBarAereo.Groups.AddRange(new UltraExplorerBarGroup[] { explorerBarGroupAereo });
            ultraExplorerBarAereo.GroupSettings.ItemAreaOuterMargins.Top = 13;
            ultraExplorerBarAereo.GroupSettings.Style = GroupStyle.LargeImagesWithText;
            ultraExplorerBarAereo.ItemSettings.Style = ItemStyle.StateButton;
            ultraExplorerBarAereo.Location = new System.Drawing.Point(0, 0);
            ultraExplorerBarAereo.Name = "ultraExplorerBarAereo";
            ultraExplorerBarAereo.Size = new System.Drawing.Size(199, 562);
            ultraExplorerBarAereo.Style = UltraExplorerBarStyle.Listbar;
            ultraExplorerBarAereo.TabIndex = 0;
            ultraExplorerBarAereo.ItemCheckStateChanging += new ItemCheckStateChangingEventHandler(ultraExplorerBarAereo_ItemCheckStateChanging);
            // 
            // ultraTabPageControl10
            // 
            ultraTabPageControl10.Controls.Add(panel10);
            ultraTabPageControl10.Controls.Add(ultraExplorerBar8);
            ultraTabPageControl10.Location = new System.Drawing.Point(-10000, -10000);
            ultraTabPageControl10.Name = "ultraTabPageControl10";
            ultraTabPageControl10.Size = new System.Drawing.Size(1610, 562);
            // 
            // panel10
            // 
            panel10.Controls.Add(ultraGroupBox28);
            panel10.Controls.Add(ultraGroupBox29);
            panel10.Dock = DockStyle.Fill;
            panel10.Location = new System.Drawing.Point(199, 0);
            panel10.Name = "panel10";
            panel10.Size = new System.Drawing.Size(1411, 562);
            panel10.TabIndex = 1;
            // 
            // ultraGroupBox28
            // 
            ultraGroupBox28.Controls.Add(txtPrestSupplementedDuplex);
            ultraGroupBox28.Controls.Add(ultraLabel124);
            ultraGroupBox28.Controls.Add(txtDocSupplementedDuplex);
            ultraGroupBox28.Controls.Add(ultraLabel122);
            ultraGroupBox28.Controls.Add(txtPrestSupplemented);
            ultraGroupBox28.Controls.Add(ultraLabel67);
            ultraGroupBox28.Controls.Add(ultraLabel72);
            ultraGroupBox28.Controls.Add(txtDocSupplemented);
            ultraGroupBox28.Controls.Add(txtFormularySupplemented);
            ultraGroupBox28.Controls.Add(btnFormularySupplemented);
            ultraGroupBox28.Controls.Add(ultraLabel68);
            ultraGroupBox28.HeaderBorderStyle = UIElementBorderStyle.None;
            ultraGroupBox28.Location = new System.Drawing.Point(6, 14);
            ultraGroupBox28.Name = "ultraGroupBox28";
            ultraGroupBox28.Size = new System.Drawing.Size(463, 172);
            ultraGroupBox28.TabIndex = 0;
            ultraGroupBox28.Text = "Primeira via";
            // 
            // txtPrestSupplementedDuplex
            // 
            txtPrestSupplementedDuplex.AlwaysInEditMode = true;
            appearancePrestSupplementedDuplex.BackColor = System.Drawing.Color.White;
            txtPrestSupplementedDuplex.Appearance = appearancePrestSupplementedDuplex;
            txtPrestSupplementedDuplex.BackColor = System.Drawing.Color.White;
            txtPrestSupplementedDuplex.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtPrestSupplementedDuplex.Location = new System.Drawing.Point(225, 136);
            txtPrestSupplementedDuplex.MaskInput = "nnn";
            txtPrestSupplementedDuplex.MaxValue = 990;
            txtPrestSupplementedDuplex.MinValue = 1;
            txtPrestSupplementedDuplex.Name = "txtPrestSupplementedDuplex";
            txtPrestSupplementedDuplex.Nullable = true;
            txtPrestSupplementedDuplex.PromptChar = ' ';
            txtPrestSupplementedDuplex.Size = new System.Drawing.Size(51, 21);
            txtPrestSupplementedDuplex.TabIndex = 4;
            txtPrestSupplementedDuplex.ValueChanged += new EventHandler(ValueChangedEvent);
            txtPrestSupplementedDuplex.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // ultraLabel124
            // 
            ultraLabel124.AutoSize = true;
            ultraLabel124.Location = new System.Drawing.Point(11, 140);
            ultraLabel124.Name = "ultraLabel124";
            ultraLabel124.Size = new System.Drawing.Size(191, 14);
            ultraLabel124.TabIndex = 65;
            ultraLabel124.Text = "N. valor da prestação frente (dúplex):";
            // 
            // txtDocSupplementedDuplex
            // 
            txtDocSupplementedDuplex.AlwaysInEditMode = true;
            appearanceDocSupplementedDuplex.BackColor = System.Drawing.Color.White;
            txtDocSupplementedDuplex.Appearance = appearanceDocSupplementedDuplex;
            txtDocSupplementedDuplex.BackColor = System.Drawing.Color.White;
            txtDocSupplementedDuplex.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtDocSupplementedDuplex.Location = new System.Drawing.Point(225, 82);
            txtDocSupplementedDuplex.MaskInput = "nnn";
            txtDocSupplementedDuplex.MaxValue = 990;
            txtDocSupplementedDuplex.MinValue = 1;
            txtDocSupplementedDuplex.Name = "txtDocSupplementedDuplex";
            txtDocSupplementedDuplex.Nullable = true;
            txtDocSupplementedDuplex.PromptChar = ' ';
            txtDocSupplementedDuplex.Size = new System.Drawing.Size(51, 21);
            txtDocSupplementedDuplex.TabIndex = 2;
            txtDocSupplementedDuplex.ValueChanged += new EventHandler(ValueChangedEvent);
            txtDocSupplementedDuplex.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // ultraLabel122
            // 
            ultraLabel122.AutoSize = true;
            ultraLabel122.Location = new System.Drawing.Point(11, 86);
            ultraLabel122.Name = "ultraLabel122";
            ultraLabel122.Size = new System.Drawing.Size(208, 14);
            ultraLabel122.TabIndex = 63;
            ultraLabel122.Text = "N. doc. complementados frente (dúplex):";
            // 
            // txtPrestSupplemented
            // 
            appearancePrestSupplemented.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtPrestSupplemented.Appearance = appearancePrestSupplemented;
            txtPrestSupplemented.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtPrestSupplemented.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtPrestSupplemented.Location = new System.Drawing.Point(225, 109);
            txtPrestSupplemented.MaskInput = "nnn";
            txtPrestSupplemented.Name = "txtPrestSupplemented";
            txtPrestSupplemented.Nullable = true;
            txtPrestSupplemented.PromptChar = ' ';
            txtPrestSupplemented.Size = new System.Drawing.Size(51, 21);
            txtPrestSupplemented.TabIndex = 3;
            txtPrestSupplemented.ValueChanged += new EventHandler(ValueChangedEvent);
            // 
            // ultraLabel67
            // 
            ultraLabel67.AutoSize = true;
            ultraLabel67.Location = new System.Drawing.Point(11, 59);
            ultraLabel67.Name = "ultraLabel67";
            ultraLabel67.Size = new System.Drawing.Size(134, 14);
            ultraLabel67.TabIndex = 50;
            ultraLabel67.Text = "N. Doc. complementados:";
            // 
            // ultraLabel72
            // 
            ultraLabel72.AutoSize = true;
            ultraLabel72.Location = new System.Drawing.Point(11, 113);
            ultraLabel72.Name = "ultraLabel72";
            ultraLabel72.Size = new System.Drawing.Size(201, 14);
            ultraLabel72.TabIndex = 60;
            ultraLabel72.Text = "N. componentes do valor da prestação:";
            // 
            // txtDocSupplemented
            // 
            appearanceDocSupplemented.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtDocSupplemented.Appearance = appearanceDocSupplemented;
            txtDocSupplemented.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtDocSupplemented.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtDocSupplemented.Location = new System.Drawing.Point(225, 55);
            txtDocSupplemented.MaskInput = "nnn";
            txtDocSupplemented.Name = "txtDocSupplemented";
            txtDocSupplemented.Nullable = true;
            txtDocSupplemented.PromptChar = ' ';
            txtDocSupplemented.Size = new System.Drawing.Size(51, 21);
            txtDocSupplemented.TabIndex = 1;
            txtDocSupplemented.ValueChanged += new EventHandler(ValueChangedEvent);
            // 
            // txtFormularySupplemented
            // 
            appearanceFormularySupplemented.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearanceFormularySupplemented.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            txtFormularySupplemented.Appearance = appearanceFormularySupplemented;
            txtFormularySupplemented.BackColor = System.Drawing.Color.DarkSeaGreen;
            txtFormularySupplemented.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtFormularySupplemented.Location = new System.Drawing.Point(115, 24);
            txtFormularySupplemented.Name = "txtFormularySupplemented";
            txtFormularySupplemented.ReadOnly = true;
            txtFormularySupplemented.Size = new System.Drawing.Size(270, 21);
            txtFormularySupplemented.TabIndex = 0;
            txtFormularySupplemented.TabStop = false;
            txtFormularySupplemented.ValueChanged += new EventHandler(ValueChangedEvent);
            // 
            // btnFormularySupplemented
            // 
            btnFormularySupplemented.Location = new System.Drawing.Point(391, 22);
            btnFormularySupplemented.Name = "btnFormularySupplemented";
            btnFormularySupplemented.Size = new System.Drawing.Size(61, 24);
            btnFormularySupplemented.TabIndex = 0;
            btnFormularySupplemented.Text = "Procurar";
            btnFormularySupplemented.Click += new EventHandler(btnFindFileClick);
            // 
            // ultraLabel68
            // 
            ultraLabel68.AutoSize = true;
            ultraLabel68.Location = new System.Drawing.Point(11, 27);
            ultraLabel68.Name = "ultraLabel68";
            ultraLabel68.Size = new System.Drawing.Size(93, 14);
            ultraLabel68.TabIndex = 49;
            ultraLabel68.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox29
            // 
            ultraGroupBox29.Controls.Add(txtPrestSupplementedGeneralDuplex);
            ultraGroupBox29.Controls.Add(ultraLabel125);
            ultraGroupBox29.Controls.Add(txtDocSupplementedGeneralDuplex);
            ultraGroupBox29.Controls.Add(ultraLabel123);
            ultraGroupBox29.Controls.Add(txtPrestSupplementedGeneral);
            ultraGroupBox29.Controls.Add(ultraLabel71);
            ultraGroupBox29.Controls.Add(txtDocSupplementedGeneral);
            ultraGroupBox29.Controls.Add(ultraLabel69);
            ultraGroupBox29.Controls.Add(txtFormularyPatternSupplemented);
            ultraGroupBox29.Controls.Add(btnFindPatternSupplemented);
            ultraGroupBox29.Controls.Add(ultraLabel70);
            ultraGroupBox29.HeaderBorderStyle = UIElementBorderStyle.None;
            ultraGroupBox29.Location = new System.Drawing.Point(6, 192);
            ultraGroupBox29.Name = "ultraGroupBox29";
            ultraGroupBox29.Size = new System.Drawing.Size(463, 172);
            ultraGroupBox29.TabIndex = 1;
            ultraGroupBox29.Text = "Segunda via";
            // 
            // txtPrestSupplementedGeneralDuplex
            // 
            txtPrestSupplementedGeneralDuplex.AlwaysInEditMode = true;
            appearancePrestSupplementedGeneralDuplex.BackColor = System.Drawing.Color.White;
            txtPrestSupplementedGeneralDuplex.Appearance = appearancePrestSupplementedGeneralDuplex;
            txtPrestSupplementedGeneralDuplex.BackColor = System.Drawing.Color.White;
            txtPrestSupplementedGeneralDuplex.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtPrestSupplementedGeneralDuplex.Location = new System.Drawing.Point(225, 138);
            txtPrestSupplementedGeneralDuplex.MaskInput = "nnn";
            txtPrestSupplementedGeneralDuplex.MaxValue = 990;
            txtPrestSupplementedGeneralDuplex.MinValue = 1;
            txtPrestSupplementedGeneralDuplex.Name = "txtPrestSupplementedGeneralDuplex";
            txtPrestSupplementedGeneralDuplex.Nullable = true;
            txtPrestSupplementedGeneralDuplex.PromptChar = ' ';
            txtPrestSupplementedGeneralDuplex.Size = new System.Drawing.Size(51, 21);
            txtPrestSupplementedGeneralDuplex.TabIndex = 9;
            txtPrestSupplementedGeneralDuplex.ValueChanged += new EventHandler(ValueChangedEvent);
            txtPrestSupplementedGeneralDuplex.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // ultraLabel125
            // 
            ultraLabel125.AutoSize = true;
            ultraLabel125.Location = new System.Drawing.Point(11, 142);
            ultraLabel125.Name = "ultraLabel125";
            ultraLabel125.Size = new System.Drawing.Size(191, 14);
            ultraLabel125.TabIndex = 67;
            ultraLabel125.Text = "N. valor da prestação frente (dúplex):";
            // 
            // txtDocSupplementedGeneralDuplex
            // 
            txtDocSupplementedGeneralDuplex.AlwaysInEditMode = true;
            appearanceDocSupplementedGeneralDuplex.BackColor = System.Drawing.Color.White;
            txtDocSupplementedGeneralDuplex.Appearance = appearanceDocSupplementedGeneralDuplex;
            txtDocSupplementedGeneralDuplex.BackColor = System.Drawing.Color.White;
            txtDocSupplementedGeneralDuplex.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtDocSupplementedGeneralDuplex.Location = new System.Drawing.Point(225, 82);
            txtDocSupplementedGeneralDuplex.MaskInput = "nnn";
            txtDocSupplementedGeneralDuplex.MaxValue = 990;
            txtDocSupplementedGeneralDuplex.MinValue = 1;
            txtDocSupplementedGeneralDuplex.Name = "txtDocSupplementedGeneralDuplex";
            txtDocSupplementedGeneralDuplex.Nullable = true;
            txtDocSupplementedGeneralDuplex.PromptChar = ' ';
            txtDocSupplementedGeneralDuplex.Size = new System.Drawing.Size(51, 21);
            txtDocSupplementedGeneralDuplex.TabIndex = 7;
            txtDocSupplementedGeneralDuplex.ValueChanged += new EventHandler(ValueChangedEvent);
            txtDocSupplementedGeneralDuplex.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);
            // 
            // ultraLabel123
            // 
            ultraLabel123.AutoSize = true;
            ultraLabel123.Location = new System.Drawing.Point(11, 86);
            ultraLabel123.Name = "ultraLabel123";
            ultraLabel123.Size = new System.Drawing.Size(206, 14);
            ultraLabel123.TabIndex = 65;
            ultraLabel123.Text = "N. doc. complementador frente (dúplex):";
            // 
            // txtPrestSupplementedGeneral
            // 
            appearancePrestSupplementedGeneral.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtPrestSupplementedGeneral.Appearance = appearancePrestSupplementedGeneral;
            txtPrestSupplementedGeneral.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            txtPrestSupplementedGeneral.DisplayStyle = EmbeddableElementDisplayStyle.VisualStudio2005;
            txtPrestSupplementedGeneral.Location = new System.Drawing.Point(225, 111);
            txtPrestSupplementedGeneral.MaskInput = "nnn";
            txtPrestSupplementedGeneral.Name = "txtPrestSupplementedGeneral";
            txtPrestSupplementedGeneral.Nullable = true;
            txtPrestSupplementedGeneral.PromptChar = ' ';
            txtPrestSupplementedGeneral.Size = new System.Drawing.Size(51, 21);
            txtPrestSupplementedGeneral.TabIndex = 8;
            txtPrestSupplementedGeneral.ValueChanged += new EventHandler(ValueChangedEvent);
            // 
            // ultraLabel71
            // 
            ultraLabel71.AutoSize = true;
            ultraLabel71.Location = new System.Drawing.Point(11, 115);
        }
    }
}
