#pragma warning disable 1591

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    partial class CTeFormularyDialog
    {
        private void InitializeComponentPart9()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTeFormularyDialog));
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab9 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();

            this.btnFormularyMultiModal.Size = new System.Drawing.Size(61, 24);
            this.btnFormularyMultiModal.TabIndex = 1;
            this.btnFormularyMultiModal.Text = "Procurar";
            this.btnFormularyMultiModal.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel134
            // 
            this.ultraLabel134.AutoSize = true;
            this.ultraLabel134.Location = new System.Drawing.Point(11, 27);
            this.ultraLabel134.Name = "ultraLabel134";
            this.ultraLabel134.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel134.TabIndex = 49;
            this.ultraLabel134.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox38
            // 
            this.ultraGroupBox38.Controls.Add(this.txtDocOrigGeneralMultiModalDuplex);
            this.ultraGroupBox38.Controls.Add(this.ultraLabel137);
            this.ultraGroupBox38.Controls.Add(this.txtDocOrigGeneralMultiModal);
            this.ultraGroupBox38.Controls.Add(this.ultraLabel138);
            this.ultraGroupBox38.Controls.Add(this.txtFormularyPatternMultiModal);
            this.ultraGroupBox38.Controls.Add(this.btnFindPatternMultiModal);
            this.ultraGroupBox38.Controls.Add(this.ultraLabel139);
            this.ultraGroupBox38.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGroupBox38.Location = new System.Drawing.Point(6, 108);
            this.ultraGroupBox38.Name = "ultraGroupBox38";
            this.ultraGroupBox38.Size = new System.Drawing.Size(463, 86);
            this.ultraGroupBox38.TabIndex = 1;
            this.ultraGroupBox38.Text = "Segunda via";
            // 
            // txtDocOrigGeneralMultiModalDuplex
            // 
            this.txtDocOrigGeneralMultiModalDuplex.AlwaysInEditMode = true;
            appearance63.BackColor = System.Drawing.Color.White;
            this.txtDocOrigGeneralMultiModalDuplex.Appearance = appearance63;
            this.txtDocOrigGeneralMultiModalDuplex.BackColor = System.Drawing.Color.White;
            this.txtDocOrigGeneralMultiModalDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtDocOrigGeneralMultiModalDuplex.Location = new System.Drawing.Point(375, 51);
            this.txtDocOrigGeneralMultiModalDuplex.MaskInput = "nnn";
            this.txtDocOrigGeneralMultiModalDuplex.MaxValue = 990;
            this.txtDocOrigGeneralMultiModalDuplex.MinValue = 1;
            this.txtDocOrigGeneralMultiModalDuplex.Name = "txtDocOrigGeneralMultiModalDuplex";
            this.txtDocOrigGeneralMultiModalDuplex.Nullable = true;
            this.txtDocOrigGeneralMultiModalDuplex.PromptChar = ' ';
            this.txtDocOrigGeneralMultiModalDuplex.Size = new System.Drawing.Size(77, 21);
            this.txtDocOrigGeneralMultiModalDuplex.TabIndex = 4;
            this.txtDocOrigGeneralMultiModalDuplex.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtDocOrigGeneralMultiModalDuplex.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel137
            // 
            this.ultraLabel137.AutoSize = true;
            this.ultraLabel137.Location = new System.Drawing.Point(189, 55);
            this.ultraLabel137.Name = "ultraLabel137";
            this.ultraLabel137.Size = new System.Drawing.Size(175, 14);
            this.ultraLabel137.TabIndex = 61;
            this.ultraLabel137.Text = "N. doc. originários frente (dúplex):";
            // 
            // txtDocOrigGeneralMultiModal
            // 
            appearance48.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigGeneralMultiModal.Appearance = appearance48;
            this.txtDocOrigGeneralMultiModal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigGeneralMultiModal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtDocOrigGeneralMultiModal.Location = new System.Drawing.Point(115, 51);
            this.txtDocOrigGeneralMultiModal.MaskInput = "nnn";
            this.txtDocOrigGeneralMultiModal.Name = "txtDocOrigGeneralMultiModal";
            this.txtDocOrigGeneralMultiModal.Nullable = true;
            this.txtDocOrigGeneralMultiModal.PromptChar = ' ';
            this.txtDocOrigGeneralMultiModal.Size = new System.Drawing.Size(51, 21);
            this.txtDocOrigGeneralMultiModal.TabIndex = 2;
            this.txtDocOrigGeneralMultiModal.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtDocOrigGeneralMultiModal.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel138
            // 
            this.ultraLabel138.AutoSize = true;
            this.ultraLabel138.Location = new System.Drawing.Point(11, 55);
            this.ultraLabel138.Name = "ultraLabel138";
            this.ultraLabel138.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel138.TabIndex = 56;
            this.ultraLabel138.Text = "N. Doc. Originários:";
            // 
            // txtFormularyPatternMultiModal
            // 
            appearance64.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance64.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtFormularyPatternMultiModal.Appearance = appearance64;
            this.txtFormularyPatternMultiModal.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormularyPatternMultiModal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.txtFormularyPatternMultiModal.Location = new System.Drawing.Point(115, 24);
            this.txtFormularyPatternMultiModal.Name = "txtFormularyPatternMultiModal";
            this.txtFormularyPatternMultiModal.ReadOnly = true;
            this.txtFormularyPatternMultiModal.Size = new System.Drawing.Size(270, 21);
            this.txtFormularyPatternMultiModal.TabIndex = 0;
            this.txtFormularyPatternMultiModal.TabStop = false;
            // 
            // btnFindPatternMultiModal
            // 
            this.btnFindPatternMultiModal.Location = new System.Drawing.Point(391, 22);
            this.btnFindPatternMultiModal.Name = "btnFindPatternMultiModal";
            this.btnFindPatternMultiModal.Size = new System.Drawing.Size(61, 24);
            this.btnFindPatternMultiModal.TabIndex = 1;
            this.btnFindPatternMultiModal.Text = "Procurar";
            this.btnFindPatternMultiModal.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel139
            // 
            this.ultraLabel139.AutoSize = true;
            this.ultraLabel139.Location = new System.Drawing.Point(11, 27);
            this.ultraLabel139.Name = "ultraLabel139";
            this.ultraLabel139.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel139.TabIndex = 49;
            this.ultraLabel139.Text = "Formulário 2ª via:";
            // 
            // ultraExplorerBar10
            // 
            this.ultraExplorerBar10.Dock = System.Windows.Forms.DockStyle.Left;
            ultraExplorerBarItem7.Checked = true;
            ultraExplorerBarItem7.Key = "fractionedBurden.dataentry";
            appearance49.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Icone_Multimodal;
            appearance49.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.TabPageClientArea;
            ultraExplorerBarItem7.Settings.AppearancesLarge.Appearance = appearance49;
            appearance50.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Icone_Multimodal;
            ultraExplorerBarItem7.Settings.AppearancesSmall.Appearance = appearance50;
            ultraExplorerBarItem7.Text = "Multimodal";
            ultraExplorerBarGroup7.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem7});
            ultraExplorerBarGroup7.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup7.Text = "";
            this.ultraExplorerBar10.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup7});
            this.ultraExplorerBar10.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBar10.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ExplorerBarExpandableNoBorders;
            this.ultraExplorerBar10.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.Large;
            this.ultraExplorerBar10.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBar10.Name = "ultraExplorerBar10";
            this.ultraExplorerBar10.Size = new System.Drawing.Size(199, 562);
            this.ultraExplorerBar10.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.ExplorerBar;
            this.ultraExplorerBar10.TabIndex = 1;
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl4);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl9);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl10);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl11);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl12);
            this.ultraTabControl1.Controls.Add(this.tabRodoviario300);
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.ShowButtonSeparators = true;
            this.ultraTabControl1.Size = new System.Drawing.Size(1614, 588);
            this.ultraTabControl1.TabIndex = 0;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Configurações gerais";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Rodoviário 2.00";
            ultraTab3.TabPage = this.tabRodoviario300;
            ultraTab3.Text = "Rodoviário";
            ultraTab4.TabPage = this.ultraTabPageControl3;
            ultraTab4.Text = "Ferroviário";
            ultraTab5.TabPage = this.ultraTabPageControl4;
            ultraTab5.Text = "Dutoviário";
            ultraTab6.TabPage = this.ultraTabPageControl9;
            ultraTab6.Text = "Aéreo";
            ultraTab7.TabPage = this.ultraTabPageControl10;
            ultraTab7.Text = "CTe complementado";
            ultraTab8.TabPage = this.ultraTabPageControl11;
            ultraTab8.Text = "Aquaviário";
            ultraTab9.TabPage = this.ultraTabPageControl12;
            ultraTab9.Text = "Multimodal";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5,
            ultraTab6,
            ultraTab7,
            ultraTab8,
            ultraTab9});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(1610, 562);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(866, 598);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(61, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSave.Location = new System.Drawing.Point(933, 598);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(61, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ultraTabSharedControlsPage2
            // 
            this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(609, 254);
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.panel5);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(609, 254);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.ultraLabel20);
            this.panel5.Controls.Add(this.ultraTextEditor1);
            this.panel5.Controls.Add(this.ultraLabel24);
            this.panel5.Controls.Add(this.ultraTextEditor2);
            this.panel5.Controls.Add(this.ultraGroupBox7);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(609, 254);
            this.panel5.TabIndex = 61;
            // 
            // ultraLabel20
            // 
            this.ultraLabel20.AutoSize = true;
            this.ultraLabel20.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel20.Name = "ultraLabel20";
            this.ultraLabel20.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel20.TabIndex = 65;
            this.ultraLabel20.Text = "Id:";
            // 
            // ultraTextEditor1
            // 
            appearance51.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor1.Appearance = appearance51;
            this.ultraTextEditor1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.ultraTextEditor1.Location = new System.Drawing.Point(65, 9);
            this.ultraTextEditor1.Name = "ultraTextEditor1";
            this.ultraTextEditor1.ReadOnly = true;
            this.ultraTextEditor1.Size = new System.Drawing.Size(75, 21);
            this.ultraTextEditor1.TabIndex = 64;
            // 
            // ultraLabel24
            // 
            this.ultraLabel24.AutoSize = true;
            this.ultraLabel24.Location = new System.Drawing.Point(11, 39);
            this.ultraLabel24.Name = "ultraLabel24";
            this.ultraLabel24.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel24.TabIndex = 63;
            this.ultraLabel24.Text = "Nome:";
            // 
            // ultraTextEditor2
            // 
            appearance52.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraTextEditor2.Appearance = appearance52;
            this.ultraTextEditor2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraTextEditor2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.ultraTextEditor2.Location = new System.Drawing.Point(65, 36);
            this.ultraTextEditor2.Name = "ultraTextEditor2";
            this.ultraTextEditor2.Size = new System.Drawing.Size(272, 21);
            this.ultraTextEditor2.TabIndex = 62;
            // 
            // ultraGroupBox7
            // 
            this.ultraGroupBox7.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Solid;
            this.ultraGroupBox7.Controls.Add(this.toolStrip2);
            this.ultraGroupBox7.Controls.Add(this.ultraGrid1);
            this.ultraGroupBox7.Location = new System.Drawing.Point(9, 63);
            this.ultraGroupBox7.Name = "ultraGroupBox7";
            this.ultraGroupBox7.Size = new System.Drawing.Size(585, 185);
            this.ultraGroupBox7.TabIndex = 61;
            this.ultraGroupBox7.Text = "Campos Automáticos:";
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2});
            this.toolStrip2.Location = new System.Drawing.Point(1, 16);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(583, 25);
            this.toolStrip2.TabIndex = 4;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Adicionar formulário";
            this.toolStripButton1.ToolTipText = "Adicionar";
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "Remover";
            // 
            // ultraGrid1
            // 
            this.ultraGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGrid1.DataMember = "dtAutomaticFields";
            this.ultraGrid1.DataSource = this.dataSet1;
            appearance53.Image = ((object)(resources.GetObject("appearance74.Image")));
            this.ultraGrid1.DisplayLayout.AddNewBox.ButtonAppearance = appearance53;
            this.ultraGrid1.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            this.ultraGrid1.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.HideRowSelector;
            this.ultraGrid1.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.ultraGrid1.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.ultraGrid1.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGrid1.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ultraGrid1.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ultraGrid1.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ultraGrid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ultraGrid1.Location = new System.Drawing.Point(1, 44);
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.Size = new System.Drawing.Size(580, 137);
            this.ultraGrid1.TabIndex = 1;
            this.ultraGrid1.Text = "ultraGrid1";
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.panel6);
            this.ultraTabPageControl6.Controls.Add(this.ultraExplorerBar4);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(609, 254);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.ultraGroupBox9);
            this.panel6.Controls.Add(this.ultraGroupBox12);
            this.panel6.Controls.Add(this.ultraGroupBox16);
            this.panel6.Controls.Add(this.ultraGroupBox18);
            this.panel6.Controls.Add(this.ultraGroupBox20);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(115, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(494, 254);
            this.panel6.TabIndex = 1;
            // 
            // ultraGroupBox9
            // 
            this.ultraGroupBox9.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Solid;
            this.ultraGroupBox9.Controls.Add(this.ultraGroupBox11);
            this.ultraGroupBox9.Controls.Add(this.ultraTextEditor3);
            this.ultraGroupBox9.Controls.Add(this.ultraButton1);
            this.ultraGroupBox9.Controls.Add(this.ultraLabel31);
            this.ultraGroupBox9.Controls.Add(this.ultraTextEditor4);
            this.ultraGroupBox9.Controls.Add(this.ultraButton2);
            this.ultraGroupBox9.Controls.Add(this.ultraLabel32);
            this.ultraGroupBox9.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGroupBox9.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox9.Name = "ultraGroupBox9";
            this.ultraGroupBox9.Size = new System.Drawing.Size(450, 137);
            this.ultraGroupBox9.TabIndex = 2;
            this.ultraGroupBox9.Text = "Carga perigosa";
            // 
            // ultraGroupBox11
            // 
            this.ultraGroupBox11.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Solid;
            this.ultraGroupBox11.Controls.Add(this.ultraLabel29);
            this.ultraGroupBox11.Controls.Add(this.ultraNumericEditor1);
            this.ultraGroupBox11.Controls.Add(this.ultraLabel30);
            this.ultraGroupBox11.Controls.Add(this.ultraNumericEditor2);
            this.ultraGroupBox11.Location = new System.Drawing.Point(6, 84);
            this.ultraGroupBox11.Name = "ultraGroupBox11";
            this.ultraGroupBox11.Size = new System.Drawing.Size(436, 49);
            this.ultraGroupBox11.TabIndex = 5;
            this.ultraGroupBox11.Text = "Número de documentos originários";
            // 
            // ultraLabel29
            // 
            this.ultraLabel29.AutoSize = true;
            this.ultraLabel29.Location = new System.Drawing.Point(166, 28);
            this.ultraLabel29.Name = "ultraLabel29";
            this.ultraLabel29.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel29.TabIndex = 52;
            this.ultraLabel29.Text = "2ª via:";
            // 
            // ultraNumericEditor1
            // 
            appearance54.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor1.Appearance = appearance54;
            this.ultraNumericEditor1.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.ultraNumericEditor1.Location = new System.Drawing.Point(207, 24);
            this.ultraNumericEditor1.MaskInput = "nnn";
            this.ultraNumericEditor1.Name = "ultraNumericEditor1";
            this.ultraNumericEditor1.Nullable = true;
            this.ultraNumericEditor1.PromptChar = ' ';
            this.ultraNumericEditor1.Size = new System.Drawing.Size(129, 21);
            this.ultraNumericEditor1.TabIndex = 2;
            // 
            // ultraLabel30
            // 
            this.ultraLabel30.AutoSize = true;
            this.ultraLabel30.Location = new System.Drawing.Point(6, 28);
            this.ultraLabel30.Name = "ultraLabel30";
            this.ultraLabel30.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel30.TabIndex = 50;
            this.ultraLabel30.Text = "1ª via:";
            // 
            // ultraNumericEditor2
            // 
            appearance55.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor2.Appearance = appearance55;
            this.ultraNumericEditor2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.ultraNumericEditor2.Location = new System.Drawing.Point(47, 24);
            this.ultraNumericEditor2.MaskInput = "nnn";
            this.ultraNumericEditor2.Name = "ultraNumericEditor2";
            this.ultraNumericEditor2.Nullable = true;
            this.ultraNumericEditor2.PromptChar = ' ';
            this.ultraNumericEditor2.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor2.TabIndex = 1;
            // 
            // ultraTextEditor3
            // 
            appearance56.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance56.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor3.Appearance = appearance56;
            this.ultraTextEditor3.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor3.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.ultraTextEditor3.Location = new System.Drawing.Point(100, 53);
            this.ultraTextEditor3.Name = "ultraTextEditor3";
            this.ultraTextEditor3.ReadOnly = true;
            this.ultraTextEditor3.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor3.TabIndex = 3;
            this.ultraTextEditor3.TabStop = false;
            // 
            // ultraButton1
            // 
            this.ultraButton1.Location = new System.Drawing.Point(375, 51);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(67, 24);
            this.ultraButton1.TabIndex = 4;
            this.ultraButton1.Text = "Procurar";
            // 
            // ultraLabel31
            // 
            this.ultraLabel31.AutoSize = true;
            this.ultraLabel31.Location = new System.Drawing.Point(6, 56);
            this.ultraLabel31.Name = "ultraLabel31";
            this.ultraLabel31.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel31.TabIndex = 60;
            this.ultraLabel31.Text = "Formulário 2ª via:";
            // 
            // ultraTextEditor4
            // 
            appearance57.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance57.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor4.Appearance = appearance57;
            this.ultraTextEditor4.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor4.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.ultraTextEditor4.Location = new System.Drawing.Point(100, 24);
            this.ultraTextEditor4.Name = "ultraTextEditor4";
            this.ultraTextEditor4.ReadOnly = true;
            this.ultraTextEditor4.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor4.TabIndex = 1;
            this.ultraTextEditor4.TabStop = false;
            // 
            // ultraButton2
            // 
            this.ultraButton2.Location = new System.Drawing.Point(375, 22);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(67, 24);
            this.ultraButton2.TabIndex = 2;
            this.ultraButton2.Text = "Procurar";
            // 
            // ultraLabel32
            // 
            this.ultraLabel32.AutoSize = true;
            this.ultraLabel32.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel32.Name = "ultraLabel32";
            this.ultraLabel32.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel32.TabIndex = 49;
            this.ultraLabel32.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox12
            // 
            this.ultraGroupBox12.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Solid;
            this.ultraGroupBox12.Controls.Add(this.ultraGroupBox14);
            this.ultraGroupBox12.Controls.Add(this.ultraTextEditor5);
            this.ultraGroupBox12.Controls.Add(this.ultraButton3);
            this.ultraGroupBox12.Controls.Add(this.ultraLabel39);
            this.ultraGroupBox12.Controls.Add(this.ultraTextEditor6);
            this.ultraGroupBox12.Controls.Add(this.ultraButton4);
            this.ultraGroupBox12.Controls.Add(this.ultraLabel40);
            this.ultraGroupBox12.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGroupBox12.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox12.Name = "ultraGroupBox12";
            this.ultraGroupBox12.Size = new System.Drawing.Size(450, 137);
            this.ultraGroupBox12.TabIndex = 67;
            this.ultraGroupBox12.Text = "Carga fracionada";
            // 
            // ultraGroupBox14
            // 
            this.ultraGroupBox14.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Solid;
            this.ultraGroupBox14.Controls.Add(this.ultraLabel33);
            this.ultraGroupBox14.Controls.Add(this.ultraNumericEditor3);
            this.ultraGroupBox14.Controls.Add(this.ultraLabel35);
            this.ultraGroupBox14.Controls.Add(this.ultraNumericEditor4);
            this.ultraGroupBox14.Location = new System.Drawing.Point(6, 84);
            this.ultraGroupBox14.Name = "ultraGroupBox14";
            this.ultraGroupBox14.Size = new System.Drawing.Size(436, 49);
            this.ultraGroupBox14.TabIndex = 63;
            this.ultraGroupBox14.Text = "Número de documentos originários";
            // 
            // ultraLabel33
            // 
            this.ultraLabel33.AutoSize = true;
            this.ultraLabel33.Location = new System.Drawing.Point(166, 28);
            this.ultraLabel33.Name = "ultraLabel33";
            this.ultraLabel33.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel33.TabIndex = 52;
            this.ultraLabel33.Text = "2ª via:";
            // 
            // ultraNumericEditor3
            // 
            appearance58.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor3.Appearance = appearance58;
            this.ultraNumericEditor3.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor3.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.ultraNumericEditor3.Location = new System.Drawing.Point(207, 24);
            this.ultraNumericEditor3.MaskInput = "nnn";
            this.ultraNumericEditor3.Name = "ultraNumericEditor3";
            this.ultraNumericEditor3.Nullable = true;
            this.ultraNumericEditor3.PromptChar = ' ';
            this.ultraNumericEditor3.Size = new System.Drawing.Size(129, 21);
            this.ultraNumericEditor3.TabIndex = 51;
            // 
            // ultraLabel35
            // 
            this.ultraLabel35.AutoSize = true;
            this.ultraLabel35.Location = new System.Drawing.Point(6, 28);
            this.ultraLabel35.Name = "ultraLabel35";
            this.ultraLabel35.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel35.TabIndex = 50;
            this.ultraLabel35.Text = "1ª via:";
            // 
            // ultraNumericEditor4
            // 
            appearance59.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor4.Appearance = appearance59;
            this.ultraNumericEditor4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor4.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.ultraNumericEditor4.Location = new System.Drawing.Point(47, 24);
            this.ultraNumericEditor4.MaskInput = "nnn";
            this.ultraNumericEditor4.Name = "ultraNumericEditor4";
            this.ultraNumericEditor4.Nullable = true;
            this.ultraNumericEditor4.PromptChar = ' ';
            this.ultraNumericEditor4.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor4.TabIndex = 2;
            // 
            // ultraTextEditor5
            // 
            appearance60.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance60.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor5.Appearance = appearance60;
            this.ultraTextEditor5.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor5.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.ultraTextEditor5.Location = new System.Drawing.Point(100, 53);
            this.ultraTextEditor5.Name = "ultraTextEditor5";
            this.ultraTextEditor5.ReadOnly = true;
            this.ultraTextEditor5.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor5.TabIndex = 62;
            this.ultraTextEditor5.TabStop = false;
            // 
            // ultraButton3
            // 
            this.ultraButton3.Location = new System.Drawing.Point(375, 51);
            this.ultraButton3.Name = "ultraButton3";
            this.ultraButton3.Size = new System.Drawing.Size(67, 24);
            this.ultraButton3.TabIndex = 61;
            this.ultraButton3.Text = "Procurar";
            // 
            // ultraLabel39
            // 
            this.ultraLabel39.AutoSize = true;
            this.ultraLabel39.Location = new System.Drawing.Point(6, 56);
            this.ultraLabel39.Name = "ultraLabel39";
            this.ultraLabel39.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel39.TabIndex = 60;
            this.ultraLabel39.Text = "Formulário 2ª via:";
            // 
            // ultraTextEditor6
            // 
            appearance61.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance61.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor6.Appearance = appearance61;
            this.ultraTextEditor6.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor6.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.ultraTextEditor6.Location = new System.Drawing.Point(100, 24);
            this.ultraTextEditor6.Name = "ultraTextEditor6";
            this.ultraTextEditor6.ReadOnly = true;
            this.ultraTextEditor6.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor6.TabIndex = 51;
            this.ultraTextEditor6.TabStop = false;
            // 
            // ultraButton4
            // 
            this.ultraButton4.Location = new System.Drawing.Point(375, 22);
            this.ultraButton4.Name = "ultraButton4";
            this.ultraButton4.Size = new System.Drawing.Size(67, 24);
            this.ultraButton4.TabIndex = 50;
            this.ultraButton4.Text = "Procurar";
            // 
            // ultraLabel40
            // 
            this.ultraLabel40.AutoSize = true;
            this.ultraLabel40.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel40.Name = "ultraLabel40";
            this.ultraLabel40.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel40.TabIndex = 49;
            this.ultraLabel40.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox16
            // 
            this.ultraGroupBox16.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Solid;
            this.ultraGroupBox16.Controls.Add(this.ultraGroupBox17);
            this.ultraGroupBox16.Controls.Add(this.ultraTextEditor7);
            this.ultraGroupBox16.Controls.Add(this.ultraButton5);
            this.ultraGroupBox16.Controls.Add(this.ultraLabel43);
            this.ultraGroupBox16.Controls.Add(this.ultraTextEditor8);
            this.ultraGroupBox16.Controls.Add(this.ultraButton6);
            this.ultraGroupBox16.Controls.Add(this.ultraLabel44);
            this.ultraGroupBox16.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGroupBox16.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox16.Name = "ultraGroupBox16";
            this.ultraGroupBox16.Size = new System.Drawing.Size(450, 137);
            this.ultraGroupBox16.TabIndex = 66;
            this.ultraGroupBox16.Text = "Carga fechada";
            // 
            // ultraGroupBox17
            // 
            this.ultraGroupBox17.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Solid;
            this.ultraGroupBox17.Controls.Add(this.ultraLabel41);
            this.ultraGroupBox17.Controls.Add(this.ultraNumericEditor5);
            this.ultraGroupBox17.Controls.Add(this.ultraLabel42);
            this.ultraGroupBox17.Controls.Add(this.ultraNumericEditor6);
            this.ultraGroupBox17.Location = new System.Drawing.Point(6, 84);
            this.ultraGroupBox17.Name = "ultraGroupBox17";
            this.ultraGroupBox17.Size = new System.Drawing.Size(436, 49);
            this.ultraGroupBox17.TabIndex = 63;
            this.ultraGroupBox17.Text = "Número de documentos originários";
            // 
            // ultraLabel41
            // 
            this.ultraLabel41.AutoSize = true;
            this.ultraLabel41.Location = new System.Drawing.Point(166, 28);
            this.ultraLabel41.Name = "ultraLabel41";
            this.ultraLabel41.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel41.TabIndex = 52;
            this.ultraLabel41.Text = "2ª via:";
            // 
            // ultraNumericEditor5
            // 
            appearance66.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor5.Appearance = appearance66;
            this.ultraNumericEditor5.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor5.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.ultraNumericEditor5.Location = new System.Drawing.Point(207, 24);
            this.ultraNumericEditor5.MaskInput = "nnn";
            this.ultraNumericEditor5.Name = "ultraNumericEditor5";
            this.ultraNumericEditor5.Nullable = true;
            this.ultraNumericEditor5.PromptChar = ' ';
            this.ultraNumericEditor5.Size = new System.Drawing.Size(129, 21);
            this.ultraNumericEditor5.TabIndex = 51;
            // 
            // ultraLabel42
            // 
            this.ultraLabel42.AutoSize = true;
            this.ultraLabel42.Location = new System.Drawing.Point(6, 28);
            this.ultraLabel42.Name = "ultraLabel42";
            this.ultraLabel42.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel42.TabIndex = 50;
            this.ultraLabel42.Text = "1ª via:";
            // 
            // ultraNumericEditor6
            // 
            appearance67.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor6.Appearance = appearance67;
            this.ultraNumericEditor6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor6.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.ultraNumericEditor6.Location = new System.Drawing.Point(47, 24);
            this.ultraNumericEditor6.MaskInput = "nnn";
            this.ultraNumericEditor6.Name = "ultraNumericEditor6";
            this.ultraNumericEditor6.Nullable = true;
            this.ultraNumericEditor6.PromptChar = ' ';
            this.ultraNumericEditor6.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor6.TabIndex = 2;
            // 
            // ultraTextEditor7
            // 
            appearance68.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance68.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor7.Appearance = appearance68;
            this.ultraTextEditor7.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor7.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.ultraTextEditor7.Location = new System.Drawing.Point(100, 53);
            this.ultraTextEditor7.Name = "ultraTextEditor7";
            this.ultraTextEditor7.ReadOnly = true;
            this.ultraTextEditor7.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor7.TabIndex = 62;
            this.ultraTextEditor7.TabStop = false;
            // 
            // ultraButton5
            // 
            this.ultraButton5.Location = new System.Drawing.Point(375, 51);
            this.ultraButton5.Name = "ultraButton5";
            this.ultraButton5.Size = new System.Drawing.Size(67, 24);
            this.ultraButton5.TabIndex = 61;
            this.ultraButton5.Text = "Procurar";
            // 
            // ultraLabel43
            // 
            this.ultraLabel43.AutoSize = true;
            this.ultraLabel43.Location = new System.Drawing.Point(6, 56);
            this.ultraLabel43.Name = "ultraLabel43";
            this.ultraLabel43.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel43.TabIndex = 60;
            this.ultraLabel43.Text = "Formulário 2ª via:";
            // 
            // ultraTextEditor8
            // 
            appearance65.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance65.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor8.Appearance = appearance65;
            this.ultraTextEditor8.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor8.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.ultraTextEditor8.Location = new System.Drawing.Point(100, 24);
            this.ultraTextEditor8.Name = "ultraTextEditor8";
            this.ultraTextEditor8.ReadOnly = true;
            this.ultraTextEditor8.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor8.TabIndex = 51;
            this.ultraTextEditor8.TabStop = false;
            // 
            // ultraButton6
            // 
            this.ultraButton6.Location = new System.Drawing.Point(375, 22);
            this.ultraButton6.Name = "ultraButton6";
            this.ultraButton6.Size = new System.Drawing.Size(67, 24);
        }
    }
}
