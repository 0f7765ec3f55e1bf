namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinTabControl;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    public partial class TORRELIOEntryNFeJobDialog : Form
    {
        private void InitializeComponentPart6()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOEntryNFeJobDialog));
            Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
            UltraGridBand band8 = new UltraGridBand("dtUf", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn column30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn column31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            this.btnEditCNPJBlock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditCNPJBlock.Name = "btnEditCNPJBlock";
            this.btnEditCNPJBlock.Size = new System.Drawing.Size(23, 22);
            this.btnEditCNPJBlock.Text = "Editar CNPJ";
            this.btnEditCNPJBlock.Click += new System.EventHandler(this.btnEditCNPJBlock_Click);
            this.btnRemoveCNPJBlock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveCNPJBlock.Image = (System.Drawing.Image)(resources.GetObject("btnRemoveCNPJBlock.Image"));
            this.btnRemoveCNPJBlock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveCNPJBlock.Name = "btnRemoveCNPJBlock";
            this.btnRemoveCNPJBlock.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveCNPJBlock.Text = "Remover CNPJ";
            this.btnRemoveCNPJBlock.Click += new System.EventHandler(this.btnRemoveCNPJBlock_Click);
            this.panel7.AutoScroll = true;
            this.panel7.Controls.Add(this.ultraGroupBox12);
            this.panel7.Controls.Add(this.gbEventsConnection);
            this.panel7.Controls.Add(this.ultraGroupBox9);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(535, 310);
            this.panel7.TabIndex = 0;
            // 
            // ultraGroupBox12
            // 
            this.ultraGroupBox12.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox12.Controls.Add(this.chkAutomaticKnowledgeForNegatives);
            this.ultraGroupBox12.Controls.Add(this.label2);
            this.ultraGroupBox12.Controls.Add(this.cmbUf);
            this.ultraGroupBox12.Location = new System.Drawing.Point(1, 145);
            this.ultraGroupBox12.Name = "ultraGroupBox12";
            this.ultraGroupBox12.Size = new System.Drawing.Size(514, 67);
            this.ultraGroupBox12.TabIndex = 96;
            // 
            // chkAutomaticKnowledgeForNegatives
            // 
            this.chkAutomaticKnowledgeForNegatives.AutoSize = true;
            this.chkAutomaticKnowledgeForNegatives.Location = new System.Drawing.Point(9, 10);
            this.chkAutomaticKnowledgeForNegatives.Name = "chkAutomaticKnowledgeForNegatives";
            this.chkAutomaticKnowledgeForNegatives.Size = new System.Drawing.Size(349, 17);
            this.chkAutomaticKnowledgeForNegatives.TabIndex = 87;
            this.chkAutomaticKnowledgeForNegatives.Text = "Realizar Ciência automaticamente para Manifestações Negativas";
            this.chkAutomaticKnowledgeForNegatives.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(225, 13);
            this.label2.TabIndex = 96;
            this.label2.Text = "UF para consulta de Documentos Destinados:";
            // 
            // cmbUf
            // 
            this.cmbUf.AllowNull = DefaultableBoolean.True;
            appearance107.BackColor = System.Drawing.Color.White;
            this.cmbUf.Appearance = appearance107;
            this.cmbUf.CheckedListSettings.CheckStateMember = "";
            this.cmbUf.DataMember = "dtUf";
            this.cmbUf.DataSource = this.dataSet1;
            this.cmbUf.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            column30.Header.VisiblePosition = 0;
            column30.Hidden = true;
            column31.Header.VisiblePosition = 1;
            band8.Columns.AddRange(new object[] {
            column30,
            column31});
            this.cmbUf.DisplayLayout.BandsSerializer.Add(band8);
            this.cmbUf.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.cmbUf.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbUf.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.cmbUf.DisplayMember = "name";
            this.cmbUf.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbUf.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbUf.Enabled = false;
            this.cmbUf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cmbUf.LimitToList = true;
            this.cmbUf.Location = new System.Drawing.Point(239, 35);
            this.cmbUf.Name = "cmbUf";
            this.cmbUf.Size = new System.Drawing.Size(248, 22);
            this.cmbUf.TabIndex = 95;
            this.cmbUf.ValueMember = "id";
            this.cmbUf.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // gbEventsConnection
            // 
            this.gbEventsConnection.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.gbEventsConnection.Controls.Add(this.eventsConnGrid);
            this.gbEventsConnection.Controls.Add(this.toolStrip2);
            this.gbEventsConnection.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbEventsConnection.Location = new System.Drawing.Point(0, 212);
            this.gbEventsConnection.Name = "gbEventsConnection";
            this.gbEventsConnection.Size = new System.Drawing.Size(518, 173);
            this.gbEventsConnection.TabIndex = 86;
            this.gbEventsConnection.Text = "Conexões";
            // 
            // eventsConnGrid
            // 
            this.eventsConnGrid.DataMember = "dtEventsConnection";
            this.eventsConnGrid.DataSource = this.dsTorrelioJob;
            appearance21.BackColor = System.Drawing.SystemColors.Window;
            appearance21.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.eventsConnGrid.DisplayLayout.Appearance = appearance21;
            this.eventsConnGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.eventsConnGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance22.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance22.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance22.BorderColor = System.Drawing.SystemColors.Window;
            this.eventsConnGrid.DisplayLayout.GroupByBox.Appearance = appearance22;
            appearance23.ForeColor = System.Drawing.SystemColors.GrayText;
            this.eventsConnGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance23;
            this.eventsConnGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.eventsConnGrid.DisplayLayout.GroupByBox.Hidden = true;
            appearance24.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance24.BackColor2 = System.Drawing.SystemColors.Control;
            appearance24.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance24.ForeColor = System.Drawing.SystemColors.GrayText;
            this.eventsConnGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance24;
            this.eventsConnGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.eventsConnGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance25.BackColor = System.Drawing.SystemColors.Window;
            appearance25.ForeColor = System.Drawing.SystemColors.ControlText;
            this.eventsConnGrid.DisplayLayout.Override.ActiveCellAppearance = appearance25;
            this.eventsConnGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.eventsConnGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.eventsConnGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.eventsConnGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.eventsConnGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.eventsConnGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.eventsConnGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.eventsConnGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.eventsConnGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.eventsConnGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.eventsConnGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.eventsConnGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.eventsConnGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.eventsConnGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.eventsConnGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.eventsConnGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.eventsConnGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.eventsConnGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            this.eventsConnGrid.DisplayLayout.Override.CardAreaAppearance = appearance26;
            appearance27.BorderColor = System.Drawing.Color.Silver;
            appearance27.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.eventsConnGrid.DisplayLayout.Override.CellAppearance = appearance27;
            this.eventsConnGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.eventsConnGrid.DisplayLayout.Override.CellPadding = 0;
            appearance28.BackColor = System.Drawing.SystemColors.Control;
            appearance28.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance28.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance28.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance28.BorderColor = System.Drawing.SystemColors.Window;
            this.eventsConnGrid.DisplayLayout.Override.GroupByRowAppearance = appearance28;
            appearance29.TextHAlignAsString = "Left";
            this.eventsConnGrid.DisplayLayout.Override.HeaderAppearance = appearance29;
            this.eventsConnGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.eventsConnGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance30.BackColor = System.Drawing.SystemColors.Window;
            appearance30.BorderColor = System.Drawing.Color.Silver;
            this.eventsConnGrid.DisplayLayout.Override.RowAppearance = appearance30;
            this.eventsConnGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.eventsConnGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.eventsConnGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.eventsConnGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.eventsConnGrid.DisplayLayout.Override.SelectTypeGroupByRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.eventsConnGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance31.BackColor = System.Drawing.SystemColors.ControlLight;
            this.eventsConnGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance31;
            this.eventsConnGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.eventsConnGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.eventsConnGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.eventsConnGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.eventsConnGrid.Location = new System.Drawing.Point(1, 41);
            this.eventsConnGrid.Name = "eventsConnGrid";
            this.eventsConnGrid.Size = new System.Drawing.Size(516, 131);
            this.eventsConnGrid.TabIndex = 4;
            this.eventsConnGrid.Text = "ultraGrid1";
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddConnection,
            this.btnRemoveConnection});
            this.toolStrip2.Location = new System.Drawing.Point(1, 16);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(516, 25);
            this.toolStrip2.TabIndex = 3;
            this.toolStrip2.Text = "toolStrip1";
            // 
            // btnAddConnection
            // 
            this.btnAddConnection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddConnection.Image = ((System.Drawing.Image)(resources.GetObject("btnAddConnection.Image")));
            this.btnAddConnection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddConnection.Name = "btnAddConnection";
            this.btnAddConnection.Size = new System.Drawing.Size(23, 22);
            this.btnAddConnection.Text = "Adicionar Saída";
            this.btnAddConnection.Click += new System.EventHandler(this.btnAddConnection_Click);
            // 
            // btnRemoveConnection
            // 
            this.btnRemoveConnection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveConnection.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveConnection.Image")));
            this.btnRemoveConnection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveConnection.Name = "btnRemoveConnection";
            this.btnRemoveConnection.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveConnection.Text = "Remover Saída";
            this.btnRemoveConnection.Click += new System.EventHandler(this.btnRemoveConnection_Click);
            // 
            // ultraGroupBox9
            // 
            this.ultraGroupBox9.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Etched;
            this.ultraGroupBox9.Controls.Add(this.chkAutomaticXMLDownload);
            this.ultraGroupBox9.Controls.Add(this.labelAlertConsultDocuments);
            this.ultraGroupBox9.Controls.Add(this.chkDFeConsultIntegrateDocumentsOnly);
            this.ultraGroupBox9.Controls.Add(this.gboxDownloadDFe);
            this.ultraGroupBox9.Controls.Add(this.chkDFeConsultNotReceivedDocuments);
            this.ultraGroupBox9.Location = new System.Drawing.Point(1, 8);
            this.ultraGroupBox9.Name = "ultraGroupBox9";
            this.ultraGroupBox9.Size = new System.Drawing.Size(516, 128);
            this.ultraGroupBox9.TabIndex = 96;
            this.ultraGroupBox9.Text = "WS de distribuição DFe";
            // 
            // chkAutomaticXMLDownload
            // 
            this.chkAutomaticXMLDownload.AutoSize = true;
            this.chkAutomaticXMLDownload.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomaticXMLDownload.Location = new System.Drawing.Point(27, 64);
            this.chkAutomaticXMLDownload.Name = "chkAutomaticXMLDownload";
            this.chkAutomaticXMLDownload.Size = new System.Drawing.Size(431, 17);
            this.chkAutomaticXMLDownload.TabIndex = 105;
            this.chkAutomaticXMLDownload.Text = "Realizar download do XML do documento após a ciência automática da operação";
            this.chkAutomaticXMLDownload.Visible = false;
            // 
            // labelAlertConsultDocuments
            // 
            this.labelAlertConsultDocuments.AutoSize = true;
            this.labelAlertConsultDocuments.ForeColor = System.Drawing.Color.Red;
            this.labelAlertConsultDocuments.Location = new System.Drawing.Point(230, 20);
            this.labelAlertConsultDocuments.Name = "labelAlertConsultDocuments";
            this.labelAlertConsultDocuments.Size = new System.Drawing.Size(257, 13);
            this.labelAlertConsultDocuments.TabIndex = 103;
            this.labelAlertConsultDocuments.Text = "Não é permitido consultar com CNPJ raíz cadastrado";
            // 
            // chkDFeConsultIntegrateDocumentsOnly
            // 
            this.chkDFeConsultIntegrateDocumentsOnly.AutoSize = true;
            this.chkDFeConsultIntegrateDocumentsOnly.Location = new System.Drawing.Point(27, 41);
            this.chkDFeConsultIntegrateDocumentsOnly.Name = "chkDFeConsultIntegrateDocumentsOnly";
            this.chkDFeConsultIntegrateDocumentsOnly.Size = new System.Drawing.Size(473, 17);
            this.chkDFeConsultIntegrateDocumentsOnly.TabIndex = 102;
            this.chkDFeConsultIntegrateDocumentsOnly.Text = "Apenas integrar a lista de documentos destinados (Não realiza a ciência dos documen" +
    "tos)";
            this.chkDFeConsultIntegrateDocumentsOnly.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // gboxDownloadDFe
            // 
            this.gboxDownloadDFe.Controls.Add(this.dateAuth);
            this.gboxDownloadDFe.Controls.Add(this.rdbAuthDate);
            this.gboxDownloadDFe.Controls.Add(this.rdbFirstNSU);
            this.gboxDownloadDFe.Controls.Add(this.rdbLastNSU);
            this.gboxDownloadDFe.Location = new System.Drawing.Point(11, 84);
            this.gboxDownloadDFe.Name = "gboxDownloadDFe";
            this.gboxDownloadDFe.Size = new System.Drawing.Size(478, 51);
            this.gboxDownloadDFe.TabIndex = 101;
            this.gboxDownloadDFe.TabStop = false;
            this.gboxDownloadDFe.Text = "Iniciar download por:";
            // 
            // dateAuth
            // 
            this.dateAuth.DateTime = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.dateAuth.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.dateAuth.FormatProvider = new System.Globalization.CultureInfo("pt-BR");
            this.dateAuth.Location = new System.Drawing.Point(363, 16);
            this.dateAuth.Name = "dateAuth";
            this.dateAuth.Size = new System.Drawing.Size(103, 21);
            this.dateAuth.TabIndex = 105;
            this.dateAuth.Value = new System.DateTime(2009, 10, 26, 0, 0, 0, 0);
            this.dateAuth.Visible = false;
            this.dateAuth.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rdbAuthDate
            // 
            this.rdbAuthDate.AutoSize = true;
            this.rdbAuthDate.Location = new System.Drawing.Point(186, 18);
            this.rdbAuthDate.Name = "rdbAuthDate";
            this.rdbAuthDate.Size = new System.Drawing.Size(178, 17);
            this.rdbAuthDate.TabIndex = 101;
            this.rdbAuthDate.Text = "Data de autorização aproximada";
            this.rdbAuthDate.UseVisualStyleBackColor = true;
            this.rdbAuthDate.Visible = false;
            this.rdbAuthDate.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rdbFirstNSU
            // 
            this.rdbFirstNSU.AutoSize = true;
            this.rdbFirstNSU.Checked = true;
            this.rdbFirstNSU.Location = new System.Drawing.Point(6, 18);
            this.rdbFirstNSU.Name = "rdbFirstNSU";
            this.rdbFirstNSU.Size = new System.Drawing.Size(88, 17);
            this.rdbFirstNSU.TabIndex = 98;
            this.rdbFirstNSU.TabStop = true;
            this.rdbFirstNSU.Text = "Primeiro NSU";
            this.rdbFirstNSU.UseVisualStyleBackColor = true;
            this.rdbFirstNSU.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rdbLastNSU
            // 
            this.rdbLastNSU.AutoSize = true;
            this.rdbLastNSU.Location = new System.Drawing.Point(100, 18);
            this.rdbLastNSU.Name = "rdbLastNSU";
            this.rdbLastNSU.Size = new System.Drawing.Size(80, 17);
            this.rdbLastNSU.TabIndex = 100;
            this.rdbLastNSU.Text = "Último NSU";
            this.rdbLastNSU.UseVisualStyleBackColor = true;
            this.rdbLastNSU.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDFeConsultNotReceivedDocuments
            // 
            this.chkDFeConsultNotReceivedDocuments.AutoSize = true;
            this.chkDFeConsultNotReceivedDocuments.Location = new System.Drawing.Point(12, 19);
            this.chkDFeConsultNotReceivedDocuments.Name = "chkDFeConsultNotReceivedDocuments";
            this.chkDFeConsultNotReceivedDocuments.Size = new System.Drawing.Size(209, 17);
            this.chkDFeConsultNotReceivedDocuments.TabIndex = 97;
            this.chkDFeConsultNotReceivedDocuments.Text = "Consultar documentos não recebidos";
            this.chkDFeConsultNotReceivedDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // TORRELIOEntryNFeJobDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 737);
            this.Controls.Add(this.chxDFeForDocumentsReceivedByEmail);
            this.Controls.Add(this.chkUtilizeManualDfe);
            this.Controls.Add(this.chxBlockDocumentsDuplicate);
            this.Controls.Add(this.chkDontInsertColdTransferDocuments);
            this.Controls.Add(this.btnSelecJobCertificate);
            this.Controls.Add(this.txtCertificateName);
            this.Controls.Add(this.cmbNomenclature);
            this.Controls.Add(this.ultraLabel3);
            this.Controls.Add(this.chkValidateContent);
            this.Controls.Add(this.cmbAmbientKind);
            this.Controls.Add(this.ultraLabel26);
            this.Controls.Add(this.chkIgnoreCstat217);
            this.Controls.Add(this.chkDontValidateDocumentOnSefaz);
            this.Controls.Add(this.chkIgnoreDigestValueValidation);
            this.Controls.Add(this.chkProcessForbiddenDocuments);
            this.Controls.Add(this.chkBlockOperationConfirmEvent);
            this.Controls.Add(this.chkValidateDocuments);
            this.Controls.Add(this.chkProcessEvents);
            this.Controls.Add(this.grpErpReturn);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.chkNoteConfirmationERP);
            this.Controls.Add(this.chkSendImmediatelyToCold);
            this.Controls.Add(this.chkSendImmediatelyToErp);
            this.Controls.Add(this.ultraLabel8);
            this.Controls.Add(this.btnCleanIntegration);
            this.Controls.Add(this.btnCleanDLL);
            this.Controls.Add(this.btnFindIntegration);
            this.Controls.Add(this.txtIntegration);
            this.Controls.Add(this.ultraLabel24);
            this.Controls.Add(this.btnDllFind);
            this.Controls.Add(this.txtDll);
            this.Controls.Add(this.lbDLL);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel1);
            this.Controls.Add(this.ultraLabel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TORRELIOEntryNFeJobDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TORRELIO-EntryNFeJob";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TORRELIOEntryJobDialog_FormClosing);
            this.ultraTabPageControl10.ResumeLayout(false);
            this.ultraTabPageControl13.ResumeLayout(false);
            this.ultraTabPageControl14.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox13)).EndInit();
            this.ultraGroupBox13.ResumeLayout(false);
            this.ultraGroupBox13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grCnpjZona)).EndInit();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nuDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuZonaIncentivo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuInterestadual)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuInternal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuInterval)).EndInit();
            this.ultraTabPageControl18.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupCFOPFinality)).EndInit();
            this.groupCFOPFinality.ResumeLayout(false);
            this.groupCFOPFinality.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cfopGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCFOP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.toolStrip5.ResumeLayout(false);
            this.toolStrip5.PerformLayout();
            this.ultraTabPageControl1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtSVCRSNFeConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSVCANNFeConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeOutputConn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
            this.ultraGroupBox4.ResumeLayout(false);
            this.ultraGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputEventsConn)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInputConn)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.formPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.formSelectEntryDanfes)).EndInit();
            this.formSelectEntryDanfes.ResumeLayout(false);
            this.formSelectEntryDanfes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formInsertEntryDanfes)).EndInit();
            this.formInsertEntryDanfes.ResumeLayout(false);
            this.formInsertEntryDanfes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDanfe2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDanfe1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQtdDanfe4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQtdDanfe3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQtdDanfe2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtQtdDanfe1)).EndInit();
            this.ultraTabPageControl9.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelImpressao)).EndInit();
            this.panelImpressao.ResumeLayout(false);
            this.panelImpressao.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxQuebras)).EndInit();
            this.groupBoxQuebras.ResumeLayout(false);
            this.groupBoxQuebras.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtInfAdicPrintBreakerLandscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtInfAdicPrintBreaker)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDynDefinitionLandscape)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreMedicalTrailData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelLogotipo)).EndInit();
            this.labelLogotipo.ResumeLayout(false);
            this.labelLogotipo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLogoName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkPrintEntryDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelComandosPJL)).EndInit();
            this.labelComandosPJL.ResumeLayout(false);
            this.labelComandosPJL.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPJLFooter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPJLHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFormsConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRawData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDynDefinition)).EndInit();
            this.ultraTabPageControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ultraTabPageControl3.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            this.ultraGroupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2BBodySubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtB2BEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupNotificacao)).EndInit();
            this.groupNotificacao.ResumeLayout(false);
            this.groupNotificacao.PerformLayout();
            this.eventPanel.ResumeLayout(false);
            this.eventPanel.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailRemetente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificatesDests)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobKeyEntry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeCompactType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsTorrelioJob)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbAutomaticFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularyCte)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEventsConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtEncodeCompactType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAmbientKinds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtDocumentType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtNomenclature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtJobKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEncodeType)).EndInit();
            this.ultraTabPageControl7.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontBlockSimultaneousEvent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreAccessKeyChanges)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLotSizeEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTimeoutEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileSizeEvents)).EndInit();
            this.ultraTabPageControl8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtFormularysDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtUf)).EndInit();
            this.ultraTabPageControl6.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReturnNItemOnTxtLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontIntegrateIndIntermed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox8)).EndInit();
            this.ultraGroupBox8.ResumeLayout(false);
            this.ultraGroupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCheckEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontIntegrateNT2015003)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontIntegrateVTotTrib)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontIntegrateNCFI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateEventCanc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).EndInit();
            this.ultraGroupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateOnlyOldCstats)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontIntegrateEventsCstats)).EndInit();
            this.ultraTabPageControl11.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.gbAutidorInformations.ResumeLayout(false);
            this.gbAutidorInformations.PerformLayout();
            this.ultraTabPageControl12.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabNegativeManifestation)).EndInit();
            this.tabNegativeManifestation.ResumeLayout(false);
            this.ultraTabPageControl15.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            this.groupBoxCentralSolucoes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkProcNFeDistDFeLayout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIntegrateManifestResend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkTORRELIOConnectIntegrate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReplaceSemicolon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontIntegrateTransferDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGenerateErrorIntegration)).EndInit();
            this.ultraTabPageControl16.ResumeLayout(false);
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkConciliacaoFinanceira)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAnaliseDeDados)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtClientSecret)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClientId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsCert)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtCertificate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIntegration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendImmediatelyToErp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSendImmediatelyToCold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoteConfirmationERP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtConfirmationErpDirectory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpErpReturn)).EndInit();
            this.grpErpReturn.ResumeLayout(false);
            this.grpErpReturn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkBlockOperationConfirmEvent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProcessForbiddenDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreCstat217)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIgnoreDigestValueValidation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAmbientKind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontValidateDocumentOnSefaz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkValidateContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbNomenclature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCertificateName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDontInsertColdTransferDocuments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chxBlockDocumentsDuplicate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chxDFeForDocumentsReceivedByEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUtilizeManualDfe)).EndInit();
            this.cnpjPanel.ResumeLayout(false);
            this.cnpjPanel.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.cnpjBlockedPanel.ResumeLayout(false);
            this.cnpjBlockedPanel.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox12)).EndInit();
            this.ultraGroupBox12.ResumeLayout(false);
            this.ultraGroupBox12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomaticKnowledgeForNegatives)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbUf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbEventsConnection)).EndInit();
            this.gbEventsConnection.ResumeLayout(false);
            this.gbEventsConnection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eventsConnGrid)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).EndInit();
            this.ultraGroupBox9.ResumeLayout(false);
            this.ultraGroupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutomaticXMLDownload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDFeConsultIntegrateDocumentsOnly)).EndInit();
            this.gboxDownloadDFe.ResumeLayout(false);
            this.gboxDownloadDFe.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateAuth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDFeConsultNotReceivedDocuments)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
