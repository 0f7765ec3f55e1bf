/*
 * Lays out email, extra-data grid and automation controls, wiring edits to change handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class TORRELIOJobDialog
    {
        /// <summary>
        /// Timeout editors accept 1–1440 minutes or empty.
        /// </summary>
        private void InitializeComponentPart4()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TORRELIOJobDialog));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbDadosAdic", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("value");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();

            // 
            // txtB2BBoletoBodySubject
            // 

            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance1.BackColor2 = System.Drawing.Color.Transparent;
            appearance1.ForeColor = System.Drawing.Color.White;
            txtB2BBoletoBodySubject.Appearance = appearance1;
            this.txtB2BBoletoBodySubject.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtB2BBoletoBodySubject.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtB2BBoletoBodySubject.Location = new System.Drawing.Point(108, 97);
            this.txtB2BBoletoBodySubject.Name = "txtB2BBoletoBodySubject";
            this.txtB2BBoletoBodySubject.ReadOnly = true;
            this.txtB2BBoletoBodySubject.Size = new System.Drawing.Size(301, 21);
            this.txtB2BBoletoBodySubject.TabIndex = 120;
            this.txtB2BBoletoBodySubject.ValueChanged += new System.EventHandler(this.ValueChangedControl1);
            //
            // ultraLabel38
            // 
            this.ultraLabel38.AutoSize = true;
            this.ultraLabel38.Location = new System.Drawing.Point(14, 100);
            this.ultraLabel38.Name = "ultraLabel38";
            this.ultraLabel38.Size = new System.Drawing.Size(84, 14);
            this.ultraLabel38.TabIndex = 123;
            this.ultraLabel38.Text = "Assunto/Boleto:";
            // 
            // chkUsedEmailDestForSendB2B
            // 
            this.chkUsedEmailDestForSendB2B.AutoSize = true;
            this.chkUsedEmailDestForSendB2B.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUsedEmailDestForSendB2B.Location = new System.Drawing.Point(14, 260);
            this.chkUsedEmailDestForSendB2B.Name = "chkUsedEmailDestForSendB2B";
            this.chkUsedEmailDestForSendB2B.Size = new System.Drawing.Size(263, 17);
            this.chkUsedEmailDestForSendB2B.TabIndex = 119;
            this.chkUsedEmailDestForSendB2B.Text = "Utilizar e-mail do destinatário para envio de B2B";
            this.chkUsedEmailDestForSendB2B.Visible = false;
            this.chkUsedEmailDestForSendB2B.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnClearCancBodySubject
            // 
            this.btnClearCancBodySubject.Location = new System.Drawing.Point(455, 68);
            this.btnClearCancBodySubject.Name = "btnClearCancBodySubject";
            this.btnClearCancBodySubject.Size = new System.Drawing.Size(50, 23);
            this.btnClearCancBodySubject.TabIndex = 117;
            this.btnClearCancBodySubject.Text = "Limpar";
            this.btnClearCancBodySubject.Click += new System.EventHandler(this.btnClearCancBodySubject_Click);
            // 
            // btnFindCancBodySubject
            // 
            this.btnFindCancBodySubject.Location = new System.Drawing.Point(412, 68);
            this.btnFindCancBodySubject.Name = "btnFindCancBodySubject";
            this.btnFindCancBodySubject.Size = new System.Drawing.Size(37, 23);
            this.btnFindCancBodySubject.TabIndex = 116;
            this.btnFindCancBodySubject.Text = "...";
            this.btnFindCancBodySubject.Click += new System.EventHandler(this.btnFindCancBodySubject_Click);
            // 
            // txtB2BCancBodySubject
            // 
            appearance3.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance3.BackColor2 = System.Drawing.Color.Transparent;
            appearance3.ForeColor = System.Drawing.Color.White;
            txtB2BCancBodySubject.Appearance = appearance3;
            this.txtB2BCancBodySubject.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtB2BCancBodySubject.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtB2BCancBodySubject.Location = new System.Drawing.Point(108, 70);
            this.txtB2BCancBodySubject.Name = "txtB2BCancBodySubject";
            this.txtB2BCancBodySubject.ReadOnly = true;
            this.txtB2BCancBodySubject.Size = new System.Drawing.Size(301, 21);
            this.txtB2BCancBodySubject.TabIndex = 115;
            this.txtB2BCancBodySubject.ValueChanged += new System.EventHandler(this.ValueChangedControl1);
            // 
            // ultraLabel37
            // 
            this.ultraLabel37.AutoSize = true;
            this.ultraLabel37.Location = new System.Drawing.Point(14, 73);
            this.ultraLabel37.Name = "ultraLabel37";
            this.ultraLabel37.Size = new System.Drawing.Size(78, 14);
            this.ultraLabel37.TabIndex = 118;
            this.ultraLabel37.Text = "Assunto/Canc:";
            // 
            // chkSearchAutomaticallyB2BForCancel
            // 
            this.chkSearchAutomaticallyB2BForCancel.AutoSize = true;
            this.chkSearchAutomaticallyB2BForCancel.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSearchAutomaticallyB2BForCancel.Location = new System.Drawing.Point(14, 216);
            this.chkSearchAutomaticallyB2BForCancel.Name = "chkSearchAutomaticallyB2BForCancel";
            this.chkSearchAutomaticallyB2BForCancel.Size = new System.Drawing.Size(333, 17);
            this.chkSearchAutomaticallyB2BForCancel.TabIndex = 114;
            this.chkSearchAutomaticallyB2BForCancel.Text = "Procurar automaticamente dados de B2B para cancelamentos";
            this.chkSearchAutomaticallyB2BForCancel.Visible = false;
            this.chkSearchAutomaticallyB2BForCancel.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSendPdfB2bShortName
            // 
            this.chkSendPdfB2bShortName.AutoSize = true;
            this.chkSendPdfB2bShortName.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendPdfB2bShortName.Location = new System.Drawing.Point(14, 194);
            this.chkSendPdfB2bShortName.Name = "chkSendPdfB2bShortName";
            this.chkSendPdfB2bShortName.Size = new System.Drawing.Size(347, 17);
            this.chkSendPdfB2bShortName.TabIndex = 114;
            this.chkSendPdfB2bShortName.Text = "Informar apenas a chave do documento no nome do PDF gerado";
            this.chkSendPdfB2bShortName.Visible = false;
            this.chkSendPdfB2bShortName.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtB2bCopyDests
            // 
            appearance5.BackColor = System.Drawing.Color.White;
            txtB2bCopyDests.Appearance = appearance5;
            this.txtB2bCopyDests.BackColor = System.Drawing.Color.White;
            this.txtB2bCopyDests.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtB2bCopyDests.Location = new System.Drawing.Point(14, 382);
            this.txtB2bCopyDests.MaxLength = 1000;
            this.txtB2bCopyDests.Name = "txtB2bCopyDests";
            this.txtB2bCopyDests.Size = new System.Drawing.Size(552, 21);
            this.txtB2bCopyDests.TabIndex = 112;
            this.txtB2bCopyDests.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel34
            // 
            appearance7.BackColor = System.Drawing.Color.Transparent;
            ultraLabel34.Appearance = appearance7;
            this.ultraLabel34.AutoSize = true;
            this.ultraLabel34.ImeMode = ImeMode.NoControl;
            this.ultraLabel34.Location = new System.Drawing.Point(14, 362);
            this.ultraLabel34.Name = "ultraLabel34";
            this.ultraLabel34.Size = new System.Drawing.Size(290, 14);
            this.ultraLabel34.TabIndex = 113;
            this.ultraLabel34.Text = "Destinatários separados por \";\" (cópia do e-mail de B2B):";
            // 
            // chkSendB2BOneToOne
            // 
            this.chkSendB2BOneToOne.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendB2BOneToOne.Location = new System.Drawing.Point(14, 171);
            this.chkSendB2BOneToOne.Name = "chkSendB2BOneToOne";
            this.chkSendB2BOneToOne.Size = new System.Drawing.Size(395, 20);
            this.chkSendB2BOneToOne.TabIndex = 111;
            this.chkSendB2BOneToOne.Text = "Enviar uma mensagem de e-mail para cada destinatário separadamente";
            this.chkSendB2BOneToOne.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtCertificatesDests
            // 
            appearance4.BackColor = System.Drawing.Color.White;
            txtCertificatesDests.Appearance = appearance4;
            this.txtCertificatesDests.BackColor = System.Drawing.Color.White;
            this.txtCertificatesDests.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCertificatesDests.Location = new System.Drawing.Point(14, 335);
            this.txtCertificatesDests.MaxLength = 1000;
            this.txtCertificatesDests.Name = "txtCertificatesDests";
            this.txtCertificatesDests.Size = new System.Drawing.Size(552, 21);
            this.txtCertificatesDests.TabIndex = 109;
            this.txtCertificatesDests.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel61
            // 
            appearance6.BackColor = System.Drawing.Color.Transparent;
            ultraLabel61.Appearance = appearance6;
            this.ultraLabel61.AutoSize = true;
            this.ultraLabel61.ImeMode = ImeMode.NoControl;
            this.ultraLabel61.Location = new System.Drawing.Point(14, 317);
            this.ultraLabel61.Name = "ultraLabel61";
            this.ultraLabel61.Size = new System.Drawing.Size(352, 14);
            this.ultraLabel61.TabIndex = 110;
            this.ultraLabel61.Text = "Destinatários separados por \";\" (alertas de expiração de certificados):";
            // 
            // chkSendOtherDocumentsWithDanfe
            // 
            this.chkSendOtherDocumentsWithDanfe.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendOtherDocumentsWithDanfe.Location = new System.Drawing.Point(14, 148);
            this.chkSendOtherDocumentsWithDanfe.Name = "chkSendOtherDocumentsWithDanfe";
            this.chkSendOtherDocumentsWithDanfe.Size = new System.Drawing.Size(337, 20);
            this.chkSendOtherDocumentsWithDanfe.TabIndex = 38;
            this.chkSendOtherDocumentsWithDanfe.Text = "Enviar juntamente os documentos associados com o DANFE";
            this.chkSendOtherDocumentsWithDanfe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSendPDFWithXML
            // 
            this.chkSendPDFWithXML.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendPDFWithXML.Location = new System.Drawing.Point(14, 126);
            this.chkSendPDFWithXML.Name = "chkSendPDFWithXML";
            this.chkSendPDFWithXML.Size = new System.Drawing.Size(337, 20);
            this.chkSendPDFWithXML.TabIndex = 37;
            this.chkSendPDFWithXML.Text = "Enviar juntamente com Xml o arquivo DANFE em PDF";
            this.chkSendPDFWithXML.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnClearBodySubject
            // 
            this.btnClearBodySubject.Location = new System.Drawing.Point(455, 41);
            this.btnClearBodySubject.Name = "btnClearBodySubject";
            this.btnClearBodySubject.Size = new System.Drawing.Size(50, 23);
            this.btnClearBodySubject.TabIndex = 5;
            this.btnClearBodySubject.Text = "Limpar";
            this.btnClearBodySubject.Click += new System.EventHandler(this.btnClearBodySubject_Click);
            // 
            // btnClearEmail
            // 
            this.btnClearEmail.Location = new System.Drawing.Point(455, 14);
            this.btnClearEmail.Name = "btnClearEmail";
            this.btnClearEmail.Size = new System.Drawing.Size(50, 23);
            this.btnClearEmail.TabIndex = 2;
            this.btnClearEmail.Text = "Limpar";
            this.btnClearEmail.Click += new System.EventHandler(this.btnClearEmail_Click);
            // 
            // txtB2BEmail
            // 
            appearance8.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance8.BackColor2 = System.Drawing.Color.Transparent;
            appearance8.ForeColor = System.Drawing.Color.White;
            txtB2BEmail.Appearance = appearance8;
            this.txtB2BEmail.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtB2BEmail.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtB2BEmail.Location = new System.Drawing.Point(108, 16);
            this.txtB2BEmail.Name = "txtB2BEmail";
            this.txtB2BEmail.ReadOnly = true;
            this.txtB2BEmail.Size = new System.Drawing.Size(301, 21);
            this.txtB2BEmail.TabIndex = 0;
            this.txtB2BEmail.ValueChanged += new System.EventHandler(this.ValueChangedControl1);
            // 
            // ultraLabel17
            // 
            this.ultraLabel17.AutoSize = true;
            this.ultraLabel17.Location = new System.Drawing.Point(14, 19);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(88, 14);
            this.ultraLabel17.TabIndex = 35;
            this.ultraLabel17.Text = "Conta de E-mail:";
            // 
            // btnFindBodySubject
            // 
            this.btnFindBodySubject.Location = new System.Drawing.Point(412, 41);
            this.btnFindBodySubject.Name = "btnFindBodySubject";
            this.btnFindBodySubject.Size = new System.Drawing.Size(37, 23);
            this.btnFindBodySubject.TabIndex = 4;
            this.btnFindBodySubject.Text = "...";
            this.btnFindBodySubject.Click += new System.EventHandler(this.btnFindBodySubject_Click);
            // 
            // btnFindEmail
            // 
            this.btnFindEmail.Location = new System.Drawing.Point(412, 14);
            this.btnFindEmail.Name = "btnFindEmail";
            this.btnFindEmail.Size = new System.Drawing.Size(37, 23);
            this.btnFindEmail.TabIndex = 1;
            this.btnFindEmail.Text = "...";
            this.btnFindEmail.Click += new System.EventHandler(this.btnFindEmail_Click);
            // 
            // txtB2BBodySubject
            // 
            appearance12.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance12.BackColor2 = System.Drawing.Color.Transparent;
            appearance12.ForeColor = System.Drawing.Color.White;
            txtB2BBodySubject.Appearance = appearance12;
            this.txtB2BBodySubject.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtB2BBodySubject.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtB2BBodySubject.Location = new System.Drawing.Point(108, 43);
            this.txtB2BBodySubject.Name = "txtB2BBodySubject";
            this.txtB2BBodySubject.ReadOnly = true;
            this.txtB2BBodySubject.Size = new System.Drawing.Size(301, 21);
            this.txtB2BBodySubject.TabIndex = 3;
            this.txtB2BBodySubject.ValueChanged += new System.EventHandler(this.ValueChangedControl1);
            // 
            // ultraLabel19
            // 
            this.ultraLabel19.AutoSize = true;
            this.ultraLabel19.Location = new System.Drawing.Point(14, 46);
            this.ultraLabel19.Name = "ultraLabel19";
            this.ultraLabel19.Size = new System.Drawing.Size(82, 14);
            this.ultraLabel19.TabIndex = 36;
            this.ultraLabel19.Text = "Assunto/Corpo:";
            // 
            // ultraTabPageControl14
            // 
            this.ultraTabPageControl14.Controls.Add(this.toolStrip2);
            this.ultraTabPageControl14.Controls.Add(this.gridDadosAdic);
            this.ultraTabPageControl14.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl14.Name = "ultraTabPageControl14";
            this.ultraTabPageControl14.Size = new System.Drawing.Size(585, 253);
            // 
            // toolStrip2
            // 
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddAdditionalData,
            this.btnRemoveAdditionalData});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(585, 27);
            this.toolStrip2.TabIndex = 5;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // btnAddAdditionalData
            // 
            this.btnAddAdditionalData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddAdditionalData.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAdditionalData.Image")));
            this.btnAddAdditionalData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddAdditionalData.Name = "btnAddAdditionalData";
            this.btnAddAdditionalData.Size = new System.Drawing.Size(24, 24);
            this.btnAddAdditionalData.Text = "Adicionar formulário";
            this.btnAddAdditionalData.ToolTipText = "Adicionar";
            this.btnAddAdditionalData.Click += new System.EventHandler(this.btnAddAdditionalData_Click);
            // 
            // btnRemoveAdditionalData
            // 
            this.btnRemoveAdditionalData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveAdditionalData.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveAdditionalData.Image")));
            this.btnRemoveAdditionalData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveAdditionalData.Name = "btnRemoveAdditionalData";
            this.btnRemoveAdditionalData.Size = new System.Drawing.Size(24, 24);
            this.btnRemoveAdditionalData.Text = "Remover formulário";
            this.btnRemoveAdditionalData.ToolTipText = "Remover";
            this.btnRemoveAdditionalData.Click += new System.EventHandler(this.btnRemoveAdditionalData_Click);
            // 
            // gridDadosAdic
            // 
            this.gridDadosAdic.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left
            | System.Windows.Forms.AnchorStyles.Right;
            this.gridDadosAdic.DataMember = "tbDadosAdic";
            this.gridDadosAdic.DataSource = this.dsTorrelioJob;
            this.gridDadosAdic.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            this.gridDadosAdic.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand1.AddButtonCaption = "Campos automáticos";
            ultraGridBand1.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.gridDadosAdic.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridDadosAdic.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.gridDadosAdic.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.ExtendFirstCell;
            this.gridDadosAdic.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.gridDadosAdic.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridDadosAdic.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridDadosAdic.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.gridDadosAdic.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridDadosAdic.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridDadosAdic.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridDadosAdic.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridDadosAdic.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridDadosAdic.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridDadosAdic.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridDadosAdic.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridDadosAdic.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridDadosAdic.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridDadosAdic.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridDadosAdic.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.gridDadosAdic.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.gridDadosAdic.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.gridDadosAdic.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridDadosAdic.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridDadosAdic.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridDadosAdic.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridDadosAdic.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gridDadosAdic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridDadosAdic.Location = new System.Drawing.Point(0, 28);
            this.gridDadosAdic.Name = "gridDadosAdic";
            this.gridDadosAdic.Size = new System.Drawing.Size(585, 235);
            this.gridDadosAdic.TabIndex = 4;
            this.gridDadosAdic.Text = "ultraGrid1";
            this.gridDadosAdic.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gridDadosAdic_AfterCellUpdate);
            this.gridDadosAdic.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.dadosAdicGrid_BeforeCellUpdate);
            this.gridDadosAdic.TextChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl6
            // 
            this.ultraTabPageControl6.Controls.Add(this.pnlAutEnvScroll);
            this.ultraTabPageControl6.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl6.Name = "ultraTabPageControl6";
            this.ultraTabPageControl6.Size = new System.Drawing.Size(585, 253);
            //
            // pnlAutEnvScroll
            // 
            this.pnlAutEnvScroll.AutoScroll = true;
            this.pnlAutEnvScroll.Controls.Add(this.groupBoxEPEC);
            this.pnlAutEnvScroll.Controls.Add(this.groupBoxNormal);
            this.pnlAutEnvScroll.Controls.Add(this.groupBoxSVC);
            this.pnlAutEnvScroll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAutEnvScroll.Location = new System.Drawing.Point(0, 0);
            this.pnlAutEnvScroll.Name = "pnlAutEnvScroll";
            this.pnlAutEnvScroll.Size = new System.Drawing.Size(585, 253);
            this.pnlAutEnvScroll.TabIndex = 15;
            // 
            // groupBoxEPEC
            // 
            this.groupBoxEPEC.Controls.Add(this.chkReuseSerieNDocEPEC);
            this.groupBoxEPEC.Controls.Add(this.chkAutomateAlternativeDocumentGenEPEC);
            this.groupBoxEPEC.Controls.Add(this.chkAutomateNullifyEPEC);
            this.groupBoxEPEC.Location = new System.Drawing.Point(3, 176);
            this.groupBoxEPEC.Name = "groupBoxEPEC";
            this.groupBoxEPEC.Size = new System.Drawing.Size(558, 119);
            this.groupBoxEPEC.TabIndex = 13;
            this.groupBoxEPEC.Text = "Configurações de automatização para documentos pendentes de envio com tipo de emissão EPEC";
            // 
            // chkReuseSerieNDocEPEC
            // 
            this.chkReuseSerieNDocEPEC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkReuseSerieNDocEPEC.Location = new System.Drawing.Point(14, 85);
            this.chkReuseSerieNDocEPEC.Name = "chkReuseSerieNDocEPEC";
            this.chkReuseSerieNDocEPEC.Size = new System.Drawing.Size(433, 20);
            this.chkReuseSerieNDocEPEC.TabIndex = 3;
            this.chkReuseSerieNDocEPEC.Text = "Reutilizar série e número de documentos pendentes de envio abortados (EPEC)";
            this.chkReuseSerieNDocEPEC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAutomateAlternativeDocumentGenEPEC
            // 
            this.chkAutomateAlternativeDocumentGenEPEC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateAlternativeDocumentGenEPEC.Location = new System.Drawing.Point(15, 33);
            this.chkAutomateAlternativeDocumentGenEPEC.Name = "chkAutomateAlternativeDocumentGenEPEC";
            this.chkAutomateAlternativeDocumentGenEPEC.Size = new System.Drawing.Size(495, 20);
            this.chkAutomateAlternativeDocumentGenEPEC.TabIndex = 1;
            this.chkAutomateAlternativeDocumentGenEPEC.Text = "Automatizar a geração de documentos com tipo de emissão em contingência alternativ" +
    "a";
            this.chkAutomateAlternativeDocumentGenEPEC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAutomateNullifyEPEC
            // 
            this.chkAutomateNullifyEPEC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateNullifyEPEC.Location = new System.Drawing.Point(15, 59);
            this.chkAutomateNullifyEPEC.Name = "chkAutomateNullifyEPEC";
            this.chkAutomateNullifyEPEC.Size = new System.Drawing.Size(433, 20);
            this.chkAutomateNullifyEPEC.TabIndex = 2;
            this.chkAutomateNullifyEPEC.Text = "Automatizar inutilização de documentos pendentes de envio abortados (EPEC)";
            this.chkAutomateNullifyEPEC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // groupBoxNormal
            // 
            this.groupBoxNormal.Controls.Add(this.chkAutomateIfOnlySvcIsActive);
            this.groupBoxNormal.Controls.Add(this.txtSendTimeout);
            this.groupBoxNormal.Controls.Add(this.ultraLabel27);
            this.groupBoxNormal.Controls.Add(this.chkAutomateNullify);
            this.groupBoxNormal.Controls.Add(this.chkAutomateContingDocGenSend);
            this.groupBoxNormal.Controls.Add(this.chkReuseSerieNDoc);
            this.groupBoxNormal.Location = new System.Drawing.Point(2, 3);
            this.groupBoxNormal.Name = "groupBoxNormal";
            this.groupBoxNormal.Size = new System.Drawing.Size(558, 167);
            this.groupBoxNormal.TabIndex = 11;
            this.groupBoxNormal.Text = "Configurações de automatização para documentos pendentes de envio com tipo de emi" +
    "ssão Normal";
            // 
            // chkAutomateIfOnlySvcIsActive
            // 
            this.chkAutomateIfOnlySvcIsActive.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateIfOnlySvcIsActive.Location = new System.Drawing.Point(15, 123);
            this.chkAutomateIfOnlySvcIsActive.Name = "chkAutomateIfOnlySvcIsActive";
            this.chkAutomateIfOnlySvcIsActive.Size = new System.Drawing.Size(524, 34);
            this.chkAutomateIfOnlySvcIsActive.TabIndex = 5;
            this.chkAutomateIfOnlySvcIsActive.Text = "Desconsiderar tempo para automatização e automatizar somente se o SVC estiver hab" +
    "ilitado pela SEFAZ";
            this.chkAutomateIfOnlySvcIsActive.Visible = false;
            this.chkAutomateIfOnlySvcIsActive.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtSendTimeout
            // 
            this.txtSendTimeout.AlwaysInEditMode = true;
            appearance9.BackColor = System.Drawing.Color.White;
            this.txtSendTimeout.Appearance = appearance9;
            this.txtSendTimeout.BackColor = System.Drawing.Color.White;
            this.txtSendTimeout.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtSendTimeout.Location = new System.Drawing.Point(212, 22);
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
            this.ultraLabel27.Location = new System.Drawing.Point(15, 26);
            this.ultraLabel27.Name = "ultraLabel27";
            this.ultraLabel27.Size = new System.Drawing.Size(198, 14);
            this.ultraLabel27.TabIndex = 4;
            this.ultraLabel27.Text = "Tempo limite para recepção (minutos):";
            // 
            // chkAutomateNullify
            // 
            this.chkAutomateNullify.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateNullify.Location = new System.Drawing.Point(15, 49);
            this.chkAutomateNullify.Name = "chkAutomateNullify";
            this.chkAutomateNullify.Size = new System.Drawing.Size(433, 20);
            this.chkAutomateNullify.TabIndex = 1;
            this.chkAutomateNullify.Text = "Automatizar inutilização de documentos pendentes de envio abortados (Normal)";
            this.chkAutomateNullify.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAutomateContingDocGenSend
            // 
            this.chkAutomateContingDocGenSend.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateContingDocGenSend.Location = new System.Drawing.Point(15, 75);
            this.chkAutomateContingDocGenSend.Name = "chkAutomateContingDocGenSend";
            this.chkAutomateContingDocGenSend.Size = new System.Drawing.Size(481, 20);
            this.chkAutomateContingDocGenSend.TabIndex = 2;
            this.chkAutomateContingDocGenSend.Text = "Automatizar a geração de contingência para documentos pendentes de envio abortado" +
    "s";
            this.chkAutomateContingDocGenSend.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkReuseSerieNDoc
            // 
            this.chkReuseSerieNDoc.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkReuseSerieNDoc.Location = new System.Drawing.Point(15, 101);
            this.chkReuseSerieNDoc.Name = "chkReuseSerieNDoc";
            this.chkReuseSerieNDoc.Size = new System.Drawing.Size(433, 20);
            this.chkReuseSerieNDoc.TabIndex = 3;
            this.chkReuseSerieNDoc.Text = "Reutilizar série e número de documentos pendentes de envio abortados (Normal)";
            this.chkReuseSerieNDoc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // groupBoxSVC
            // 
            this.groupBoxSVC.Controls.Add(this.chkReuseSerieNDocSVC);
            this.groupBoxSVC.Controls.Add(this.chkAutomateNullifySVC);
            this.groupBoxSVC.Controls.Add(this.chkAutomateContingencyDocumentsGenerationSendSVC);
            this.groupBoxSVC.Location = new System.Drawing.Point(3, 301);
            this.groupBoxSVC.Name = "groupBoxSVC";
            this.groupBoxSVC.Size = new System.Drawing.Size(558, 125);
            this.groupBoxSVC.TabIndex = 14;
            this.groupBoxSVC.Text = "Configurações de automatização para documentos pendentes de envio com tipo de emi" +
    "ssão SVC";
            // 
            // chkReuseSerieNDocSVC
            // 
            this.chkReuseSerieNDocSVC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkReuseSerieNDocSVC.Location = new System.Drawing.Point(15, 86);
            this.chkReuseSerieNDocSVC.Name = "chkReuseSerieNDocSVC";
            this.chkReuseSerieNDocSVC.Size = new System.Drawing.Size(495, 20);
            this.chkReuseSerieNDocSVC.TabIndex = 10;
            this.chkReuseSerieNDocSVC.Text = "Reutilizar série e número de documentos SVC pendentes de envio abortados";
            this.chkReuseSerieNDocSVC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAutomateNullifySVC
            // 
            this.chkAutomateNullifySVC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateNullifySVC.Location = new System.Drawing.Point(15, 60);
            this.chkAutomateNullifySVC.Name = "chkAutomateNullifySVC";
            this.chkAutomateNullifySVC.Size = new System.Drawing.Size(495, 20);
            this.chkAutomateNullifySVC.TabIndex = 9;
            this.chkAutomateNullifySVC.Text = "Automatizar inutilização de documentos SVC pendentes de envio abortados";
            this.chkAutomateNullifySVC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAutomateContingencyDocumentsGenerationSendSVC
            // 
            this.chkAutomateContingencyDocumentsGenerationSendSVC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateContingencyDocumentsGenerationSendSVC.Location = new System.Drawing.Point(15, 34);
            this.chkAutomateContingencyDocumentsGenerationSendSVC.Name = "chkAutomateContingencyDocumentsGenerationSendSVC";
            this.chkAutomateContingencyDocumentsGenerationSendSVC.Size = new System.Drawing.Size(495, 20);
            this.chkAutomateContingencyDocumentsGenerationSendSVC.TabIndex = 1;
            this.chkAutomateContingencyDocumentsGenerationSendSVC.Text = "Automatizar a geração de documentos com tipo de emissão em contingência alternativ" +
    "a";
            this.chkAutomateContingencyDocumentsGenerationSendSVC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl9
            // 
            this.ultraTabPageControl9.Controls.Add(this.groupBoxSVCReturn);
            this.ultraTabPageControl9.Controls.Add(this.groupBoxReturn);
            this.ultraTabPageControl9.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl9.Name = "ultraTabPageControl9";
            this.ultraTabPageControl9.Size = new System.Drawing.Size(585, 253);
            // 
            // groupBoxSVCReturn
            // 
            this.groupBoxSVCReturn.Controls.Add(this.chkAutomateContingencyDocumentsGenerationReturnSVC);
            this.groupBoxSVCReturn.Controls.Add(this.chkAutomateCanInuCSV);
            this.groupBoxSVCReturn.Controls.Add(this.txtSVCReceiveTimeout);
            this.groupBoxSVCReturn.Controls.Add(this.ultraLabel33);
            this.groupBoxSVCReturn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxSVCReturn.Location = new System.Drawing.Point(0, 115);
            this.groupBoxSVCReturn.Name = "groupBoxSVCReturn";
            this.groupBoxSVCReturn.Size = new System.Drawing.Size(585, 138);
            this.groupBoxSVCReturn.TabIndex = 1;
            this.groupBoxSVCReturn.Text = "Configurações de automatização para documentos pendentes de retorno com tipo de " +
    "emissão SVC";
            // 
            // chkAutomateContingencyDocumentsGenerationReturnSVC
            // 
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.Location = new System.Drawing.Point(13, 80);
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.Name = "chkAutomateContingencyDocumentsGenerationReturnSVC";
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.Size = new System.Drawing.Size(566, 20);
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.TabIndex = 2;
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.Text = "Automatizar a geração de contingência alternativa de documentos SVC pendentes de " +
    "retorno abortados";
            this.chkAutomateContingencyDocumentsGenerationReturnSVC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAutomateCanInuCSV
            // 
            this.chkAutomateCanInuCSV.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateCanInuCSV.Location = new System.Drawing.Point(13, 54);
            this.chkAutomateCanInuCSV.Name = "chkAutomateCanInuCSV";
            this.chkAutomateCanInuCSV.Size = new System.Drawing.Size(485, 20);
            this.chkAutomateCanInuCSV.TabIndex = 1;
            this.chkAutomateCanInuCSV.Text = "Automatizar cancelamento/inutilização de documentos SVC pendentes de retorno abor" +
    "tados";
            this.chkAutomateCanInuCSV.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtSVCReceiveTimeout
            // 
            this.txtSVCReceiveTimeout.AlwaysInEditMode = true;
            appearance10.BackColor = System.Drawing.Color.White;
            this.txtSVCReceiveTimeout.Appearance = appearance10;
            this.txtSVCReceiveTimeout.BackColor = System.Drawing.Color.White;
            this.txtSVCReceiveTimeout.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtSVCReceiveTimeout.Location = new System.Drawing.Point(295, 27);
            this.txtSVCReceiveTimeout.MaskInput = "nnnn";
            this.txtSVCReceiveTimeout.MaxValue = 1440;
            this.txtSVCReceiveTimeout.MinValue = 1;
            this.txtSVCReceiveTimeout.Name = "txtSVCReceiveTimeout";
            this.txtSVCReceiveTimeout.Nullable = true;
            this.txtSVCReceiveTimeout.PromptChar = ' ';
            this.txtSVCReceiveTimeout.Size = new System.Drawing.Size(49, 21);
            this.txtSVCReceiveTimeout.TabIndex = 0;
            this.txtSVCReceiveTimeout.Value = null;
            this.txtSVCReceiveTimeout.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            this.txtSVCReceiveTimeout.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel33
            // 
            this.ultraLabel33.AutoSize = true;
            this.ultraLabel33.Location = new System.Drawing.Point(15, 31);
            this.ultraLabel33.Name = "ultraLabel33";
            this.ultraLabel33.Size = new System.Drawing.Size(279, 14);
            this.ultraLabel33.TabIndex = 7;
            this.ultraLabel33.Text = "Tempo limite para retorno da recepção SVC (minutos): ";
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
            this.groupBoxReturn.Size = new System.Drawing.Size(585, 115);
            this.groupBoxReturn.TabIndex = 0;
            this.groupBoxReturn.Text = "Configurações de automatização para documentos pendentes de retorno com tipo de " +
    "emissão Normal";
            // 
            // chkAutomateContingDocGenReturn
            // 
            this.chkAutomateContingDocGenReturn.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateContingDocGenReturn.Location = new System.Drawing.Point(13, 80);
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
            this.chkAutomateCanInu.Location = new System.Drawing.Point(13, 54);
            this.chkAutomateCanInu.Name = "chkAutomateCanInu";
            this.chkAutomateCanInu.Size = new System.Drawing.Size(485, 20);
            this.chkAutomateCanInu.TabIndex = 1;
            this.chkAutomateCanInu.Text = "Automatizar cancelamento/inutilização de documentos pendentes de retorno abortado" +
    "s";
            this.chkAutomateCanInu.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtReceiveTimeout
            // 
            this.txtReceiveTimeout.AlwaysInEditMode = true;
            appearance11.BackColor = System.Drawing.Color.White;
            this.txtReceiveTimeout.Appearance = appearance11;
            this.txtReceiveTimeout.BackColor = System.Drawing.Color.White;
            this.txtReceiveTimeout.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtReceiveTimeout.Location = new System.Drawing.Point(261, 27);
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
            this.lblReceiveTimeout.Location = new System.Drawing.Point(15, 31);
            this.lblReceiveTimeout.Name = "lblReceiveTimeout";
            this.lblReceiveTimeout.Size = new System.Drawing.Size(252, 14);
            this.lblReceiveTimeout.TabIndex = 7;
            this.lblReceiveTimeout.Text = "Tempo limite para retorno da recepção (minutos):";
            // 
            // ultraTabPageControl10
            // 
            this.ultraTabPageControl10.Controls.Add(this.panel6);
            this.ultraTabPageControl10.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl10.Name = "ultraTabPageControl10";
            this.ultraTabPageControl10.Size = new System.Drawing.Size(585, 253);
            // 
            // panel6
            // 
            this.panel6.AutoScroll = true;
            this.panel6.Controls.Add(this.grpEpecContingencySeries);
            this.panel6.Controls.Add(this.chkProcessB2BInContingency);
            this.panel6.Controls.Add(this.ultraGroupBox12);
            this.panel6.Controls.Add(this.ultraGroupBox11);
            this.panel6.Controls.Add(this.ultraGroupBox7);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(585, 266);
            this.panel6.TabIndex = 2;
            // 
            // grpEpecContingencySeries
            // 
            this.grpEpecContingencySeries.Controls.Add(this.txtEpecContingencySeries);
            this.grpEpecContingencySeries.Controls.Add(this.ultraLabel14);
            this.grpEpecContingencySeries.Location = new System.Drawing.Point(3, 232);
            this.grpEpecContingencySeries.Margin = new System.Windows.Forms.Padding(3, 3, 3, 500);
            this.grpEpecContingencySeries.Name = "grpEpecContingencySeries";
            this.grpEpecContingencySeries.Size = new System.Drawing.Size(560, 62);
            this.grpEpecContingencySeries.TabIndex = 1035;
            this.grpEpecContingencySeries.Text = "Contingência EPEC - Séries";
            // 
            // txtEpecContingencySeries
            // 
            appearance2.BackColor = System.Drawing.Color.White;
            this.txtEpecContingencySeries.Appearance = appearance2;
            this.txtEpecContingencySeries.BackColor = System.Drawing.Color.White;
            this.txtEpecContingencySeries.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtEpecContingencySeries.Location = new System.Drawing.Point(17, 25);
            this.txtEpecContingencySeries.MaxLength = 60;
            this.txtEpecContingencySeries.Name = "txtEpecContingencySeries";
            this.txtEpecContingencySeries.Size = new System.Drawing.Size(419, 21);
            this.txtEpecContingencySeries.TabIndex = 96;
            this.txtEpecContingencySeries.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(442, 29);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(118, 14);
            this.ultraLabel14.TabIndex = 95;
            this.ultraLabel14.Text = "Séries separadas por ,";
        }
    }
}
