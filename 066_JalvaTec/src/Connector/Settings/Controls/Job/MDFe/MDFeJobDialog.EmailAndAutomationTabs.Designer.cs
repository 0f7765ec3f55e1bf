#region Abstrações

using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;

#endregion

namespace JalvaTec.Connector.Settings.Controls.Job.MDFe
{
    public partial class MDFeJobDialog
    {
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDFeJobDialog));
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbAutomaticFields", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("value");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtEncodeType", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            this.btnClearFormatFields.Location = new System.Drawing.Point(509, 19);
            this.btnClearFormatFields.Name = "btnClearFormatFields";
            this.btnClearFormatFields.Size = new System.Drawing.Size(50, 23);
            this.btnClearFormatFields.TabIndex = 2;
            this.btnClearFormatFields.Text = "Limpar";
            this.btnClearFormatFields.Click += new System.EventHandler(this.btnClearFormatFields_Click);
            // 
            // txtFormatFields
            // 
            appearance35.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance35.BackColor2 = System.Drawing.Color.Transparent;
            appearance35.ForeColor = System.Drawing.Color.White;
            this.txtFormatFields.Appearance = appearance35;
            this.txtFormatFields.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormatFields.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFormatFields.Location = new System.Drawing.Point(196, 20);
            this.txtFormatFields.Name = "txtFormatFields";
            this.txtFormatFields.ReadOnly = true;
            this.txtFormatFields.Size = new System.Drawing.Size(264, 21);
            this.txtFormatFields.TabIndex = 0;
            this.txtFormatFields.ValueChanged += new System.EventHandler(this.ValueChangedControl1);
            // 
            // btnFindFormatFields
            // 
            this.btnFindFormatFields.Location = new System.Drawing.Point(467, 19);
            this.btnFindFormatFields.Name = "btnFindFormatFields";
            this.btnFindFormatFields.Size = new System.Drawing.Size(36, 23);
            this.btnFindFormatFields.TabIndex = 1;
            this.btnFindFormatFields.Text = "...";
            this.btnFindFormatFields.Click += new System.EventHandler(this.btnFindFormatFields_Click);
            // 
            // ultraLabel22
            // 
            this.ultraLabel22.AutoSize = true;
            this.ultraLabel22.Location = new System.Drawing.Point(12, 20);
            this.ultraLabel22.Name = "ultraLabel22";
            this.ultraLabel22.Size = new System.Drawing.Size(188, 14);
            this.ultraLabel22.TabIndex = 40;
            this.ultraLabel22.Text = "Definição de formatação de campos:";
            // 
            // chkConstrastCNPJCPFSerieNumberDoc
            // 
            this.chkConstrastCNPJCPFSerieNumberDoc.AutoSize = true;
            this.chkConstrastCNPJCPFSerieNumberDoc.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkConstrastCNPJCPFSerieNumberDoc.Location = new System.Drawing.Point(14, 59);
            this.chkConstrastCNPJCPFSerieNumberDoc.Name = "chkConstrastCNPJCPFSerieNumberDoc";
            this.chkConstrastCNPJCPFSerieNumberDoc.Size = new System.Drawing.Size(290, 17);
            this.chkConstrastCNPJCPFSerieNumberDoc.TabIndex = 90;
            this.chkConstrastCNPJCPFSerieNumberDoc.Text = "Imprimir CNPJ, série e nº dos documentos originários";
            this.chkConstrastCNPJCPFSerieNumberDoc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSequentialPrint
            // 
            this.chkSequentialPrint.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSequentialPrint.Location = new System.Drawing.Point(304, 11);
            this.chkSequentialPrint.Name = "chkSequentialPrint";
            this.chkSequentialPrint.Size = new System.Drawing.Size(218, 20);
            this.chkSequentialPrint.TabIndex = 84;
            this.chkSequentialPrint.Text = "Impressão sequencial por documento";
            this.chkSequentialPrint.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkOrginaryDoc
            // 
            this.chkOrginaryDoc.AutoSize = true;
            this.chkOrginaryDoc.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkOrginaryDoc.Location = new System.Drawing.Point(303, 60);
            this.chkOrginaryDoc.Name = "chkOrginaryDoc";
            this.chkOrginaryDoc.Size = new System.Drawing.Size(237, 17);
            this.chkOrginaryDoc.TabIndex = 89;
            this.chkOrginaryDoc.Text = "Imprimir chave dos documentos originários";
            this.chkOrginaryDoc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkHandleResentDocumentAsReprint
            // 
            this.chkHandleResentDocumentAsReprint.AutoSize = true;
            this.chkHandleResentDocumentAsReprint.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkHandleResentDocumentAsReprint.Location = new System.Drawing.Point(14, 36);
            this.chkHandleResentDocumentAsReprint.Name = "chkHandleResentDocumentAsReprint";
            this.chkHandleResentDocumentAsReprint.Size = new System.Drawing.Size(259, 17);
            this.chkHandleResentDocumentAsReprint.TabIndex = 88;
            this.chkHandleResentDocumentAsReprint.Text = "Tratar documento reenviado como reimpressão";
            this.chkHandleResentDocumentAsReprint.CheckedChanged += new System.EventHandler(this.chkHandleResentDocumentAsIntegration_CheckedChanged);
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.toolStrip1);
            this.ultraTabPageControl3.Controls.Add(this.automaticFieldsGrid);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(585, 209);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddAutomaticFields,
            this.btnRemoveAutomaticFields});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(585, 27);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAddAutomaticFields
            // 
            this.btnAddAutomaticFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddAutomaticFields.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAutomaticFields.Image")));
            this.btnAddAutomaticFields.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddAutomaticFields.Name = "btnAddAutomaticFields";
            this.btnAddAutomaticFields.Size = new System.Drawing.Size(24, 24);
            this.btnAddAutomaticFields.Text = "Adicionar formulário";
            this.btnAddAutomaticFields.ToolTipText = "Adicionar";
            this.btnAddAutomaticFields.Click += new System.EventHandler(this.btnAddAutomaticFields_Click);
            // 
            // btnRemoveAutomaticFields
            // 
            this.btnRemoveAutomaticFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveAutomaticFields.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveAutomaticFields.Image")));
            this.btnRemoveAutomaticFields.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveAutomaticFields.Name = "btnRemoveAutomaticFields";
            this.btnRemoveAutomaticFields.Size = new System.Drawing.Size(24, 24);
            this.btnRemoveAutomaticFields.Text = "Remover formulário";
            this.btnRemoveAutomaticFields.ToolTipText = "Remover";
            this.btnRemoveAutomaticFields.Click += new System.EventHandler(this.btnRemoveAutomaticFields_Click);
            // 
            // automaticFieldsGrid
            // 
            this.automaticFieldsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.automaticFieldsGrid.DataMember = "tbAutomaticFields";
            this.automaticFieldsGrid.DataSource = this.dsTorrelioJob;
            this.automaticFieldsGrid.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            this.automaticFieldsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn8.Header.VisiblePosition = 0;
            ultraGridColumn8.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            ultraGridColumn9.Header.VisiblePosition = 1;
            ultraGridColumn9.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            ultraGridBand1.AddButtonCaption = "Campos automáticos";
            ultraGridBand1.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn8,
            ultraGridColumn9});
            this.automaticFieldsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.automaticFieldsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.automaticFieldsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.automaticFieldsGrid.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.automaticFieldsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.automaticFieldsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.automaticFieldsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.automaticFieldsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.automaticFieldsGrid.Location = new System.Drawing.Point(0, 28);
            this.automaticFieldsGrid.Name = "automaticFieldsGrid";
            this.automaticFieldsGrid.Size = new System.Drawing.Size(585, 242);
            this.automaticFieldsGrid.TabIndex = 0;
            this.automaticFieldsGrid.Text = "ultraGrid1";
            this.automaticFieldsGrid.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.automaticFieldsGrid_AfterCellUpdate);
            this.automaticFieldsGrid.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.automaticFieldsGrid_BeforeCellUpdate);
            this.automaticFieldsGrid.TextChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.panel3);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(585, 209);
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.chkUseB2BLegacyDefaultName);
            this.panel3.Controls.Add(this.btnClearCancBodySubject);
            this.panel3.Controls.Add(this.btnFindCancBodySubject);
            this.panel3.Controls.Add(this.txtB2BCancBodySubject);
            this.panel3.Controls.Add(this.ultraLabel25);
            this.panel3.Controls.Add(this.txtB2bCopyDests);
            this.panel3.Controls.Add(this.ultraLabel34);
            this.panel3.Controls.Add(this.txtCertificatesDests);
            this.panel3.Controls.Add(this.ultraLabel61);
            this.panel3.Controls.Add(this.chkSendPdfB2bShortName);
            this.panel3.Controls.Add(this.chkSendB2BOneToOne);
            this.panel3.Controls.Add(this.chkSendPDFWithXML);
            this.panel3.Controls.Add(this.chkSearchAutomaticallyB2BForCancel);
            this.panel3.Controls.Add(this.btnClearBodySubject);
            this.panel3.Controls.Add(this.btnClearEmail);
            this.panel3.Controls.Add(this.txtB2BEmail);
            this.panel3.Controls.Add(this.ultraLabel17);
            this.panel3.Controls.Add(this.btnFindBodySubject);
            this.panel3.Controls.Add(this.btnFindEmail);
            this.panel3.Controls.Add(this.txtB2BBodySubject);
            this.panel3.Controls.Add(this.ultraLabel19);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(585, 209);
            this.panel3.TabIndex = 1;
            // 
            // chkUseB2BLegacyDefaultName
            // 
            this.chkUseB2BLegacyDefaultName.AutoSize = true;
            this.chkUseB2BLegacyDefaultName.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseB2BLegacyDefaultName.Location = new System.Drawing.Point(18, 213);
            this.chkUseB2BLegacyDefaultName.Name = "chkUseB2BLegacyDefaultName";
            this.chkUseB2BLegacyDefaultName.Size = new System.Drawing.Size(345, 17);
            this.chkUseB2BLegacyDefaultName.TabIndex = 126;
            this.chkUseB2BLegacyDefaultName.Text = "Usar nomenclatura padrão antiga (legado) para os arquivos B2B";
            this.chkUseB2BLegacyDefaultName.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnClearCancBodySubject
            // 
            this.btnClearCancBodySubject.Location = new System.Drawing.Point(459, 75);
            this.btnClearCancBodySubject.Name = "btnClearCancBodySubject";
            this.btnClearCancBodySubject.Size = new System.Drawing.Size(50, 23);
            this.btnClearCancBodySubject.TabIndex = 124;
            this.btnClearCancBodySubject.Text = "Limpar";
            this.btnClearCancBodySubject.Click += new System.EventHandler(this.btnClearCancBodySubject_Click);
            // 
            // btnFindCancBodySubject
            // 
            this.btnFindCancBodySubject.Location = new System.Drawing.Point(416, 75);
            this.btnFindCancBodySubject.Name = "btnFindCancBodySubject";
            this.btnFindCancBodySubject.Size = new System.Drawing.Size(37, 23);
            this.btnFindCancBodySubject.TabIndex = 123;
            this.btnFindCancBodySubject.Text = "...";
            this.btnFindCancBodySubject.Click += new System.EventHandler(this.btnFindCancBodySubject_Click);
            // 
            // txtB2BCancBodySubject
            // 
            appearance10.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance10.BackColor2 = System.Drawing.Color.Transparent;
            appearance10.ForeColor = System.Drawing.Color.White;
            this.txtB2BCancBodySubject.Appearance = appearance10;
            this.txtB2BCancBodySubject.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtB2BCancBodySubject.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtB2BCancBodySubject.Location = new System.Drawing.Point(112, 77);
            this.txtB2BCancBodySubject.Name = "txtB2BCancBodySubject";
            this.txtB2BCancBodySubject.ReadOnly = true;
            this.txtB2BCancBodySubject.Size = new System.Drawing.Size(301, 21);
            this.txtB2BCancBodySubject.TabIndex = 122;
            this.txtB2BCancBodySubject.ValueChanged += new System.EventHandler(this.ValueChangedControl1);
            // 
            // ultraLabel25
            // 
            this.ultraLabel25.AutoSize = true;
            this.ultraLabel25.Location = new System.Drawing.Point(18, 80);
            this.ultraLabel25.Name = "ultraLabel25";
            this.ultraLabel25.Size = new System.Drawing.Size(78, 14);
            this.ultraLabel25.TabIndex = 125;
            this.ultraLabel25.Text = "Assunto/Canc:";
            // 
            // txtB2bCopyDests
            // 
            appearance9.BackColor = System.Drawing.Color.White;
            this.txtB2bCopyDests.Appearance = appearance9;
            this.txtB2bCopyDests.BackColor = System.Drawing.Color.White;
            this.txtB2bCopyDests.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtB2bCopyDests.Location = new System.Drawing.Point(18, 318);
            this.txtB2bCopyDests.MaxLength = 1000;
            this.txtB2bCopyDests.Name = "txtB2bCopyDests";
            this.txtB2bCopyDests.Size = new System.Drawing.Size(536, 21);
            this.txtB2bCopyDests.TabIndex = 120;
            this.txtB2bCopyDests.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel34
            // 
            appearance8.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel34.Appearance = appearance8;
            this.ultraLabel34.AutoSize = true;
            this.ultraLabel34.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel34.Location = new System.Drawing.Point(18, 298);
            this.ultraLabel34.Name = "ultraLabel34";
            this.ultraLabel34.Size = new System.Drawing.Size(290, 14);
            this.ultraLabel34.TabIndex = 121;
            this.ultraLabel34.Text = "Destinatários separados por \";\" (cópia do e-mail de B2B):";
            // 
            // txtCertificatesDests
            // 
            appearance7.BackColor = System.Drawing.Color.White;
            this.txtCertificatesDests.Appearance = appearance7;
            this.txtCertificatesDests.BackColor = System.Drawing.Color.White;
            this.txtCertificatesDests.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCertificatesDests.Location = new System.Drawing.Point(18, 264);
            this.txtCertificatesDests.MaxLength = 1000;
            this.txtCertificatesDests.Name = "txtCertificatesDests";
            this.txtCertificatesDests.Size = new System.Drawing.Size(536, 21);
            this.txtCertificatesDests.TabIndex = 118;
            this.txtCertificatesDests.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel61
            // 
            appearance5.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel61.Appearance = appearance5;
            this.ultraLabel61.AutoSize = true;
            this.ultraLabel61.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel61.Location = new System.Drawing.Point(18, 244);
            this.ultraLabel61.Name = "ultraLabel61";
            this.ultraLabel61.Size = new System.Drawing.Size(352, 14);
            this.ultraLabel61.TabIndex = 119;
            this.ultraLabel61.Text = "Destinatários separados por \";\" (alertas de expiração de certificados):";
            // 
            // chkSendPdfB2bShortName
            // 
            this.chkSendPdfB2bShortName.AutoSize = true;
            this.chkSendPdfB2bShortName.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendPdfB2bShortName.Location = new System.Drawing.Point(18, 161);
            this.chkSendPdfB2bShortName.Name = "chkSendPdfB2bShortName";
            this.chkSendPdfB2bShortName.Size = new System.Drawing.Size(347, 17);
            this.chkSendPdfB2bShortName.TabIndex = 117;
            this.chkSendPdfB2bShortName.Text = "Informar apenas a chave do documento no nome do PDF gerado";
            this.chkSendPdfB2bShortName.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSendB2BOneToOne
            // 
            this.chkSendB2BOneToOne.AutoSize = true;
            this.chkSendB2BOneToOne.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendB2BOneToOne.Location = new System.Drawing.Point(18, 135);
            this.chkSendB2BOneToOne.Name = "chkSendB2BOneToOne";
            this.chkSendB2BOneToOne.Size = new System.Drawing.Size(384, 17);
            this.chkSendB2BOneToOne.TabIndex = 116;
            this.chkSendB2BOneToOne.Text = "Enviar uma mensagem de e-mail para cada destinatário separadamente";
            this.chkSendB2BOneToOne.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSendPDFWithXML
            // 
            this.chkSendPDFWithXML.AutoSize = true;
            this.chkSendPDFWithXML.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendPDFWithXML.Location = new System.Drawing.Point(18, 109);
            this.chkSendPDFWithXML.Name = "chkSendPDFWithXML";
            this.chkSendPDFWithXML.Size = new System.Drawing.Size(304, 17);
            this.chkSendPDFWithXML.TabIndex = 115;
            this.chkSendPDFWithXML.Text = "Enviar juntamente com Xml o arquivo DAMDFE em PDF";
            this.chkSendPDFWithXML.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSearchAutomaticallyB2BForCancel
            // 
            this.chkSearchAutomaticallyB2BForCancel.AutoSize = true;
            this.chkSearchAutomaticallyB2BForCancel.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSearchAutomaticallyB2BForCancel.Location = new System.Drawing.Point(18, 187);
            this.chkSearchAutomaticallyB2BForCancel.Name = "chkSearchAutomaticallyB2BForCancel";
            this.chkSearchAutomaticallyB2BForCancel.Size = new System.Drawing.Size(333, 17);
            this.chkSearchAutomaticallyB2BForCancel.TabIndex = 13;
            this.chkSearchAutomaticallyB2BForCancel.Text = "Procurar automaticamente dados de B2B para cancelamentos";
            this.chkSearchAutomaticallyB2BForCancel.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnClearBodySubject
            // 
            this.btnClearBodySubject.Location = new System.Drawing.Point(459, 48);
            this.btnClearBodySubject.Name = "btnClearBodySubject";
            this.btnClearBodySubject.Size = new System.Drawing.Size(50, 23);
            this.btnClearBodySubject.TabIndex = 42;
            this.btnClearBodySubject.Text = "Limpar";
            this.btnClearBodySubject.Click += new System.EventHandler(this.btnClearBodySubject_Click);
            // 
            // btnClearEmail
            // 
            this.btnClearEmail.Location = new System.Drawing.Point(459, 21);
            this.btnClearEmail.Name = "btnClearEmail";
            this.btnClearEmail.Size = new System.Drawing.Size(50, 23);
            this.btnClearEmail.TabIndex = 39;
            this.btnClearEmail.Text = "Limpar";
            this.btnClearEmail.Click += new System.EventHandler(this.btnClearEmail_Click);
            // 
            // txtB2BEmail
            // 
            appearance21.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance21.BackColor2 = System.Drawing.Color.Transparent;
            appearance21.ForeColor = System.Drawing.Color.White;
            this.txtB2BEmail.Appearance = appearance21;
            this.txtB2BEmail.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtB2BEmail.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtB2BEmail.Location = new System.Drawing.Point(112, 23);
            this.txtB2BEmail.Name = "txtB2BEmail";
            this.txtB2BEmail.ReadOnly = true;
            this.txtB2BEmail.Size = new System.Drawing.Size(301, 21);
            this.txtB2BEmail.TabIndex = 37;
            this.txtB2BEmail.ValueChanged += new System.EventHandler(this.ValueChangedControl1);
            // 
            // ultraLabel17
            // 
            this.ultraLabel17.AutoSize = true;
            this.ultraLabel17.Location = new System.Drawing.Point(18, 26);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(88, 14);
            this.ultraLabel17.TabIndex = 43;
            this.ultraLabel17.Text = "Conta de E-mail:";
            // 
            // btnFindBodySubject
            // 
            this.btnFindBodySubject.Location = new System.Drawing.Point(416, 48);
            this.btnFindBodySubject.Name = "btnFindBodySubject";
            this.btnFindBodySubject.Size = new System.Drawing.Size(37, 23);
            this.btnFindBodySubject.TabIndex = 41;
            this.btnFindBodySubject.Text = "...";
            this.btnFindBodySubject.Click += new System.EventHandler(this.btnFindBodySubject_Click);
            // 
            // btnFindEmail
            // 
            this.btnFindEmail.Location = new System.Drawing.Point(416, 21);
            this.btnFindEmail.Name = "btnFindEmail";
            this.btnFindEmail.Size = new System.Drawing.Size(37, 23);
            this.btnFindEmail.TabIndex = 38;
            this.btnFindEmail.Text = "...";
            this.btnFindEmail.Click += new System.EventHandler(this.btnFindEmail_Click);
            // 
            // txtB2BBodySubject
            // 
            appearance33.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance33.BackColor2 = System.Drawing.Color.Transparent;
            appearance33.ForeColor = System.Drawing.Color.White;
            this.txtB2BBodySubject.Appearance = appearance33;
            this.txtB2BBodySubject.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtB2BBodySubject.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtB2BBodySubject.Location = new System.Drawing.Point(112, 50);
            this.txtB2BBodySubject.Name = "txtB2BBodySubject";
            this.txtB2BBodySubject.ReadOnly = true;
            this.txtB2BBodySubject.Size = new System.Drawing.Size(301, 21);
            this.txtB2BBodySubject.TabIndex = 40;
            this.txtB2BBodySubject.ValueChanged += new System.EventHandler(this.ValueChangedControl1);
            // 
            // ultraLabel19
            // 
            this.ultraLabel19.AutoSize = true;
            this.ultraLabel19.Location = new System.Drawing.Point(18, 53);
            this.ultraLabel19.Name = "ultraLabel19";
            this.ultraLabel19.Size = new System.Drawing.Size(82, 14);
            this.ultraLabel19.TabIndex = 44;
            this.ultraLabel19.Text = "Assunto/Corpo:";
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.groupBoxNormal);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(585, 209);
            // 
            // groupBoxNormal
            // 
            this.groupBoxNormal.Controls.Add(this.txtSendTimeout);
            this.groupBoxNormal.Controls.Add(this.ultraLabel27);
            this.groupBoxNormal.Controls.Add(this.chkAutomateContingDocGenSend);
            this.groupBoxNormal.Controls.Add(this.chkReuseSerieNDoc);
            this.groupBoxNormal.Location = new System.Drawing.Point(0, 0);
            this.groupBoxNormal.Name = "groupBoxNormal";
            this.groupBoxNormal.Size = new System.Drawing.Size(585, 346);
            this.groupBoxNormal.TabIndex = 11;
            this.groupBoxNormal.Text = "Configurações de automatização para documentos pendentes de envio com tipo de emi" +
    "ssão Normal";
            // 
            // txtSendTimeout
            // 
            this.txtSendTimeout.AlwaysInEditMode = true;
            appearance13.BackColor = System.Drawing.Color.White;
            this.txtSendTimeout.Appearance = appearance13;
            this.txtSendTimeout.BackColor = System.Drawing.Color.White;
            this.txtSendTimeout.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtSendTimeout.Location = new System.Drawing.Point(212, 29);
            this.txtSendTimeout.MaskInput = "nnnn";
            this.txtSendTimeout.MaxValue = 1440;
            this.txtSendTimeout.MinValue = 1;
            this.txtSendTimeout.Name = "txtSendTimeout";
            this.txtSendTimeout.Nullable = true;
            this.txtSendTimeout.PromptChar = ' ';
            this.txtSendTimeout.Size = new System.Drawing.Size(49, 21);
            this.txtSendTimeout.TabIndex = 0;
            this.txtSendTimeout.Value = null;
            this.txtSendTimeout.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtSendTimeout.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel27
            // 
            this.ultraLabel27.AutoSize = true;
            this.ultraLabel27.Location = new System.Drawing.Point(15, 15);
            this.ultraLabel27.Name = "ultraLabel27";
            this.ultraLabel27.Size = new System.Drawing.Size(198, 14);
            this.ultraLabel27.TabIndex = 4;
            this.ultraLabel27.Text = "Tempo limite para recepção (minutos):";
            // 
            // chkAutomateContingDocGenSend
            // 
            this.chkAutomateContingDocGenSend.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateContingDocGenSend.Location = new System.Drawing.Point(14, 62);
            this.chkAutomateContingDocGenSend.Name = "chkAutomateContingDocGenSend";
            this.chkAutomateContingDocGenSend.Size = new System.Drawing.Size(481, 20);
            this.chkAutomateContingDocGenSend.TabIndex = 2;
            this.chkAutomateContingDocGenSend.Text = "Automatizar a geração de contingência para documentos pendentes de envio abortados";
            this.chkAutomateContingDocGenSend.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkReuseSerieNDoc
            // 
            this.chkReuseSerieNDoc.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkReuseSerieNDoc.Location = new System.Drawing.Point(14, 88);
            this.chkReuseSerieNDoc.Name = "chkReuseSerieNDoc";
            this.chkReuseSerieNDoc.Size = new System.Drawing.Size(433, 20);
            this.chkReuseSerieNDoc.TabIndex = 3;
            this.chkReuseSerieNDoc.Text = "Reutilizar série e número de documentos pendentes de envio abortados (Normal)";
            this.chkReuseSerieNDoc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl9
            // 
            this.ultraTabPageControl9.Controls.Add(this.groupBoxReturn);
            this.ultraTabPageControl9.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl9.Name = "ultraTabPageControl9";
            this.ultraTabPageControl9.Size = new System.Drawing.Size(585, 209);
            // 
            // groupBoxReturn
            // 
            this.groupBoxReturn.Controls.Add(this.chkAutomateContingDocGenReturn);
            this.groupBoxReturn.Controls.Add(this.chkAutomateCanInu);
            this.groupBoxReturn.Controls.Add(this.txtReceiveTimeout);
            this.groupBoxReturn.Controls.Add(this.lblReceiveTimeout);
            this.groupBoxReturn.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxReturn.Location = new System.Drawing.Point(0, 0);
            this.groupBoxReturn.Name = "groupBoxReturn";
            this.groupBoxReturn.Size = new System.Drawing.Size(585, 346);
            this.groupBoxReturn.TabIndex = 0;
            this.groupBoxReturn.Text = "Configurações de automatização para documentos pendentes de retorno com tipo de e" +
    "missão Normal";
            // 
            // chkAutomateContingDocGenReturn
            // 
            this.chkAutomateContingDocGenReturn.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateContingDocGenReturn.Location = new System.Drawing.Point(14, 88);
            this.chkAutomateContingDocGenReturn.Name = "chkAutomateContingDocGenReturn";
            this.chkAutomateContingDocGenReturn.Size = new System.Drawing.Size(481, 20);
            this.chkAutomateContingDocGenReturn.TabIndex = 2;
            this.chkAutomateContingDocGenReturn.Text = "Automatizar a geração de contingência para documentos pendentes de retorno abortad" +
    "os";
            this.chkAutomateContingDocGenReturn.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAutomateCanInu
            // 
            this.chkAutomateCanInu.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateCanInu.Location = new System.Drawing.Point(14, 62);
            this.chkAutomateCanInu.Name = "chkAutomateCanInu";
            this.chkAutomateCanInu.Size = new System.Drawing.Size(485, 20);
            this.chkAutomateCanInu.TabIndex = 1;
            this.chkAutomateCanInu.Text = "Automatizar cancelamento de documentos pendentes de retorno abortados";
            this.chkAutomateCanInu.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtReceiveTimeout
            // 
            this.txtReceiveTimeout.AlwaysInEditMode = true;
            appearance19.BackColor = System.Drawing.Color.White;
            this.txtReceiveTimeout.Appearance = appearance19;
            this.txtReceiveTimeout.BackColor = System.Drawing.Color.White;
            this.txtReceiveTimeout.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtReceiveTimeout.Location = new System.Drawing.Point(261, 29);
            this.txtReceiveTimeout.MaskInput = "nnnn";
            this.txtReceiveTimeout.MaxValue = 1440;
            this.txtReceiveTimeout.MinValue = 1;
            this.txtReceiveTimeout.Name = "txtReceiveTimeout";
            this.txtReceiveTimeout.Nullable = true;
            this.txtReceiveTimeout.PromptChar = ' ';
            this.txtReceiveTimeout.Size = new System.Drawing.Size(49, 21);
            this.txtReceiveTimeout.TabIndex = 0;
            this.txtReceiveTimeout.Value = null;
            this.txtReceiveTimeout.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtReceiveTimeout.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // lblReceiveTimeout
            // 
            this.lblReceiveTimeout.AutoSize = true;
            this.lblReceiveTimeout.Location = new System.Drawing.Point(15, 15);
            this.lblReceiveTimeout.Name = "lblReceiveTimeout";
            this.lblReceiveTimeout.Size = new System.Drawing.Size(252, 14);
            this.lblReceiveTimeout.TabIndex = 7;
            this.lblReceiveTimeout.Text = "Tempo limite para retorno da recepção (minutos):";
            // 
            // ultraTabPageControl10
            // 
            this.ultraTabPageControl10.Controls.Add(this.panel4);
            this.ultraTabPageControl10.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl10.Name = "ultraTabPageControl10";
            this.ultraTabPageControl10.Size = new System.Drawing.Size(585, 209);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.ultraGroupBox5);
            this.panel4.Controls.Add(this.ultraGroupBox6);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(585, 293);
            this.panel4.TabIndex = 2;
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.Controls.Add(this.chkAlwaysWaitReceptionTime);
            this.ultraGroupBox5.Controls.Add(this.txtConnectionOfflineTime);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel36);
            this.ultraGroupBox5.Location = new System.Drawing.Point(3, 70);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(579, 79);
            this.ultraGroupBox5.TabIndex = 15;
            this.ultraGroupBox5.Text = "Configurações relacionadas à conexão off-line";
            // 
            // chkAlwaysWaitReceptionTime
            // 
            this.chkAlwaysWaitReceptionTime.AutoSize = true;
            this.chkAlwaysWaitReceptionTime.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAlwaysWaitReceptionTime.Location = new System.Drawing.Point(12, 47);
            this.chkAlwaysWaitReceptionTime.Name = "chkAlwaysWaitReceptionTime";
            this.chkAlwaysWaitReceptionTime.Size = new System.Drawing.Size(467, 17);
            this.chkAlwaysWaitReceptionTime.TabIndex = 1033;
            this.chkAlwaysWaitReceptionTime.Text = "Sempre esperar o tempo limite para recepção antes de automatizar/abortar o documen" +
    "to";
            this.chkAlwaysWaitReceptionTime.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtConnectionOfflineTime
            // 
            this.txtConnectionOfflineTime.AlwaysInEditMode = true;
            appearance32.BackColor = System.Drawing.Color.White;
            this.txtConnectionOfflineTime.Appearance = appearance32;
            this.txtConnectionOfflineTime.BackColor = System.Drawing.Color.White;
            this.txtConnectionOfflineTime.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtConnectionOfflineTime.Location = new System.Drawing.Point(204, 23);
            this.txtConnectionOfflineTime.MaskInput = "nn";
            this.txtConnectionOfflineTime.MaxValue = 60;
            this.txtConnectionOfflineTime.MinValue = 0;
            this.txtConnectionOfflineTime.Name = "txtConnectionOfflineTime";
            this.txtConnectionOfflineTime.Nullable = true;
            this.txtConnectionOfflineTime.PromptChar = ' ';
            this.txtConnectionOfflineTime.Size = new System.Drawing.Size(36, 21);
            this.txtConnectionOfflineTime.TabIndex = 1028;
            this.txtConnectionOfflineTime.Value = null;
            this.txtConnectionOfflineTime.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtConnectionOfflineTime.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel36
            // 
            this.ultraLabel36.AutoSize = true;
            this.ultraLabel36.Location = new System.Drawing.Point(12, 24);
            this.ultraLabel36.Name = "ultraLabel36";
            this.ultraLabel36.Size = new System.Drawing.Size(183, 14);
            this.ultraLabel36.TabIndex = 1029;
            this.ultraLabel36.Text = "Tempo para conexão off-line (min) : ";
            // 
            // ultraGroupBox6
            // 
            this.ultraGroupBox6.Controls.Add(this.chkCalculateContingencyDate);
            this.ultraGroupBox6.Location = new System.Drawing.Point(3, 3);
            this.ultraGroupBox6.Name = "ultraGroupBox6";
            this.ultraGroupBox6.Size = new System.Drawing.Size(580, 61);
            this.ultraGroupBox6.TabIndex = 1;
            this.ultraGroupBox6.Text = "Configurações relacionadas à geração de novos documentos";
            // 
            // chkCalculateContingencyDate
            // 
            this.chkCalculateContingencyDate.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCalculateContingencyDate.Location = new System.Drawing.Point(12, 28);
            this.chkCalculateContingencyDate.Name = "chkCalculateContingencyDate";
            this.chkCalculateContingencyDate.Size = new System.Drawing.Size(433, 20);
            this.chkCalculateContingencyDate.TabIndex = 13;
            this.chkCalculateContingencyDate.Text = "Calcular data e hora de entrada em contingência com base na data do servidor";
            this.chkCalculateContingencyDate.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl7
            // 
            this.ultraTabPageControl7.Controls.Add(this.panel6);
            this.ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new System.Drawing.Size(585, 209);
            // 
            // panel6
            // 
            this.panel6.AutoScroll = true;
            this.panel6.Controls.Add(this.ultraLabel16);
            this.panel6.Controls.Add(this.chkRemoveSpecialAndAccentedCharacters);
            this.panel6.Controls.Add(this.cmbEncodeType);
            this.panel6.Controls.Add(this.cmbEncodeCompactType);
            this.panel6.Controls.Add(this.ultraLabel23);
            this.panel6.Controls.Add(this.label1);
            this.panel6.Controls.Add(this.chkValidateDocuments);
            this.panel6.Controls.Add(this.txtEventsJobKey);
            this.panel6.Controls.Add(this.txtJobKey);
            this.panel6.Controls.Add(this.lblEventsJobKey);
            this.panel6.Controls.Add(this.lblJobKey);
            this.panel6.Controls.Add(this.txtFileFinalTag);
            this.panel6.Controls.Add(this.chkGenerateErrorIntegration);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(585, 209);
            this.panel6.TabIndex = 95;
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(12, 13);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(183, 14);
            this.ultraLabel16.TabIndex = 55;
            this.ultraLabel16.Text = "Codificação de leitura dos arquivos:";
            // 
            // chkRemoveSpecialAndAccentedCharacters
            // 
            this.chkRemoveSpecialAndAccentedCharacters.AutoSize = true;
            this.chkRemoveSpecialAndAccentedCharacters.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkRemoveSpecialAndAccentedCharacters.Location = new System.Drawing.Point(10, 213);
            this.chkRemoveSpecialAndAccentedCharacters.Name = "chkRemoveSpecialAndAccentedCharacters";
            this.chkRemoveSpecialAndAccentedCharacters.Size = new System.Drawing.Size(244, 17);
            this.chkRemoveSpecialAndAccentedCharacters.TabIndex = 62;
            this.chkRemoveSpecialAndAccentedCharacters.Text = "Remover caracteres especiais e acentuados";
            this.chkRemoveSpecialAndAccentedCharacters.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cmbEncodeType
            // 
            appearance11.BackColor = System.Drawing.Color.White;
            this.cmbEncodeType.Appearance = appearance11;
            this.cmbEncodeType.CheckedListSettings.CheckStateMember = "";
            this.cmbEncodeType.DataMember = "dtEncodeType";
            this.cmbEncodeType.DataSource = this.dsTorrelioJob;
            appearance12.BackColor = System.Drawing.Color.White;
            appearance12.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbEncodeType.DisplayLayout.Appearance = appearance12;
            this.cmbEncodeType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn1.Width = 76;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 258;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.cmbEncodeType.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.cmbEncodeType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbEncodeType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
        }
    }
}
