#pragma warning disable 1591

namespace JalvaTec.Connector.Settings.Controls.JobCte20
{
    using System.Drawing;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinTabControl;

    public partial class CTeJobDialog : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTeJobDialog));
            Infragistics.Win.Appearance appearance159 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbAutomaticFields", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("value");
            Infragistics.Win.Appearance appearance160 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance161 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance162 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance163 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance164 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance165 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance166 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbDadosAdic", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("value");

            this.chkPrintCCe.TabIndex = 86;
            this.chkPrintCCe.Text = "Imprimir CC-e";
            this.chkPrintCCe.Visible = false;
            this.chkPrintCCe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);

            //
            // grpClearableFields
            //
            this.grpClearableFields.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
            this.grpClearableFields.Controls.Add(this.chkIgnoreFirstMedicalLine);
            this.grpClearableFields.Controls.Add(this.txtClearableFields);
            this.grpClearableFields.Controls.Add(this.btnClearClearableFields);
            this.grpClearableFields.Controls.Add(this.btnFindClearableFields);
            this.grpClearableFields.Controls.Add(this.ultraLabel25);
            this.grpClearableFields.Location = new System.Drawing.Point(2, 236);
            this.grpClearableFields.Name = "grpClearableFields";
            this.grpClearableFields.Size = new System.Drawing.Size(558, 68);
            this.grpClearableFields.TabIndex = 7;
            this.grpClearableFields.Text = "Limpeza de campos";
            //
            // chkIgnoreFirstMedicalLine
            //
            this.chkIgnoreFirstMedicalLine.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkIgnoreFirstMedicalLine.Location = new System.Drawing.Point(15, 45);
            this.chkIgnoreFirstMedicalLine.Name = "chkIgnoreFirstMedicalLine";
            this.chkIgnoreFirstMedicalLine.Size = new System.Drawing.Size(511, 20);
            this.chkIgnoreFirstMedicalLine.TabIndex = 3;
            this.chkIgnoreFirstMedicalLine.Text = "Ignorar limpeza da primeira linha para lotes de medicamentos (informações do produto)";
            this.chkIgnoreFirstMedicalLine.Visible = false;
            this.chkIgnoreFirstMedicalLine.CheckedChanged += new System.EventHandler(this.ValueChangedControl);

            appearance159.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance159.BackColor2 = System.Drawing.Color.Transparent;
            appearance159.ForeColor = System.Drawing.Color.White;

            //
            // txtClearableFields
            //
            this.txtClearableFields.Appearance = appearance159;
            this.txtClearableFields.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtClearableFields.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtClearableFields.Location = new System.Drawing.Point(196, 20);
            this.txtClearableFields.Name = "txtClearableFields";
            this.txtClearableFields.ReadOnly = true;
            this.txtClearableFields.Size = new System.Drawing.Size(267, 21);
            this.txtClearableFields.TabIndex = 0;
            this.txtClearableFields.ValueChanged += new System.EventHandler(this.ValueChangedControl1);
            //
            // btnClearClearableFields
            //
            this.btnClearClearableFields.Location = new System.Drawing.Point(503, 19);
            this.btnClearClearableFields.Name = "btnClearClearableFields";
            this.btnClearClearableFields.Size = new System.Drawing.Size(51, 23);
            this.btnClearClearableFields.TabIndex = 2;
            this.btnClearClearableFields.Text = "Limpar";
            this.btnClearClearableFields.Click += new System.EventHandler(this.btnClearClearableFields_Click);
            //
            // btnFindClearableFields
            //
            this.btnFindClearableFields.Location = new System.Drawing.Point(465, 19);
            this.btnFindClearableFields.Name = "btnFindClearableFields";
            this.btnFindClearableFields.Size = new System.Drawing.Size(36, 23);
            this.btnFindClearableFields.TabIndex = 1;
            this.btnFindClearableFields.Text = "...";
            this.btnFindClearableFields.Click += new System.EventHandler(this.btnFindClearableFields_Click);
            //
            // ultraLabel25
            //
            this.ultraLabel25.AutoSize = true;
            this.ultraLabel25.Location = new System.Drawing.Point(12, 23);
            this.ultraLabel25.Name = "ultraLabel25";
            this.ultraLabel25.Size = new System.Drawing.Size(171, 14);
            this.ultraLabel25.TabIndex = 69;
            this.ultraLabel25.Text = "Definição de limpeza de campos:";
            // 
            // chkHandleResentDocumentAsReprint
            // 
            this.chkHandleResentDocumentAsReprint.AutoSize = true;
            this.chkHandleResentDocumentAsReprint.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkHandleResentDocumentAsReprint.Location = new System.Drawing.Point(236, 37);
            this.chkHandleResentDocumentAsReprint.Name = "chkHandleResentDocumentAsReprint";
            this.chkHandleResentDocumentAsReprint.Size = new System.Drawing.Size(259, 17);
            this.chkHandleResentDocumentAsReprint.TabIndex = 87;
            this.chkHandleResentDocumentAsReprint.Text = "Tratar documento reenviado como reimpressão";
            this.chkHandleResentDocumentAsReprint.Visible = false;
            this.chkHandleResentDocumentAsReprint.CheckedChanged += new System.EventHandler(this.chkHandleResentDocumentAsIntegration_CheckedChanged);

            // 
            // chkGrouped
            // 
            this.chkGrouped.AutoSize = true;
            this.chkGrouped.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkGrouped.Location = new System.Drawing.Point(236, 14);
            this.chkGrouped.Name = "chkGrouped";
            this.chkGrouped.Size = new System.Drawing.Size(192, 17);
            this.chkGrouped.TabIndex = 6;
            this.chkGrouped.Text = "Agrupar formulários na impressão";
            this.chkGrouped.Visible = false;
            this.chkGrouped.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkNotPrintDetVag
            // 
            this.chkNotPrintDetVag.AutoSize = true;
            this.chkNotPrintDetVag.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkNotPrintDetVag.Location = new System.Drawing.Point(13, 84);
            this.chkNotPrintDetVag.Name = "chkNotPrintDetVag";
            this.chkNotPrintDetVag.Size = new System.Drawing.Size(327, 17);
            this.chkNotPrintDetVag.TabIndex = 3;
            this.chkNotPrintDetVag.Text = "Não imprimir informações da tag detVag do modal ferroviário";
            this.chkNotPrintDetVag.Visible = false;
            this.chkNotPrintDetVag.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSequentialPrint
            // 
            this.chkSequentialPrint.AutoSize = true;
            this.chkSequentialPrint.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSequentialPrint.Location = new System.Drawing.Point(13, 38);
            this.chkSequentialPrint.Name = "chkSequentialPrint";
            this.chkSequentialPrint.Size = new System.Drawing.Size(210, 17);
            this.chkSequentialPrint.TabIndex = 84;
            this.chkSequentialPrint.Text = "Impressão sequencial por documento";
            this.chkSequentialPrint.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkHideRemDocuments
            // 
            this.chkHideRemDocuments.AutoSize = true;
            this.chkHideRemDocuments.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkHideRemDocuments.Location = new System.Drawing.Point(13, 61);
            this.chkHideRemDocuments.Name = "chkHideRemDocuments";
            this.chkHideRemDocuments.Size = new System.Drawing.Size(452, 17);
            this.chkHideRemDocuments.TabIndex = 5;
            this.chkHideRemDocuments.Text = "Não imprimir informações dos documentos do remetente para CTe de subcontratação";
            this.chkHideRemDocuments.Visible = false;
            this.chkHideRemDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);

            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.toolStrip1);
            this.ultraTabPageControl3.Controls.Add(this.automaticFieldsGrid);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(600, 297);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddAutomaticFields,
            this.btnRemoveAutomaticFields});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(600, 27);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAddAutomaticFields
            // 
            this.btnAddAutomaticFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddAutomaticFields.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAutomaticFields.Image")));
            this.btnAddAutomaticFields.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddAutomaticFields.Name = "btnAddAutomaticFields";
            this.btnAddAutomaticFields.Size = new System.Drawing.Size(29, 24);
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
            this.btnRemoveAutomaticFields.Size = new System.Drawing.Size(29, 24);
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
            ultraGridBand1.AddButtonCaption = "Campos automáticos";
            ultraGridBand1.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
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
            this.automaticFieldsGrid.Size = new System.Drawing.Size(591, 327);
            this.automaticFieldsGrid.TabIndex = 0;
            this.automaticFieldsGrid.Text = "ultraGrid1";
            this.automaticFieldsGrid.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.automaticFieldsGrid_AfterCellUpdate);
            this.automaticFieldsGrid.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.automaticFieldsGrid_BeforeCellUpdate);
            this.automaticFieldsGrid.TextChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // dsTorrelioJob
            // 
            this.dsTorrelioJob.DataSetName = "dsTorrelioJob";
            this.dsTorrelioJob.Tables.AddRange(new System.Data.DataTable[] {
            this.tbAutomaticFields,
            this.dtFormularyCte,
            this.dtEncodeType,
            this.dtEncodeCompactType,
            this.tbDadosAdic,
            this.dtNomenclature});
            // 
            // tbAutomaticFields
            // 
            this.tbAutomaticFields.Columns.AddRange(new System.Data.DataColumn[] {
            this.dcName,
            this.dcValue});
            this.tbAutomaticFields.TableName = "tbAutomaticFields";
            // 
            // dcName
            // 
            this.dcName.Caption = "Nome";
            this.dcName.ColumnName = "name";
            // 
            // dcValue
            // 
            this.dcValue.Caption = "Valor";
            this.dcValue.ColumnName = "value";
            // 
            // dtFormularyCte
            // 
            this.dtFormularyCte.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtFormularyCte.TableName = "dtFormularyCTe";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Id";
            this.dataColumn1.ColumnName = "id";
            this.dataColumn1.DataType = typeof(short);
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Nome da configuração";
            this.dataColumn2.ColumnName = "name";
            // 
            // dtEncodeType
            // 
            this.dtEncodeType.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn3,
            this.dataColumn4});
            this.dtEncodeType.TableName = "dtEncodeType";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "Id";
            this.dataColumn3.ColumnName = "id";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Nome";
            this.dataColumn4.ColumnName = "name";
            // 
            // dtEncodeCompactType
            // 
            this.dtEncodeCompactType.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn15,
            this.dataColumn16});
            this.dtEncodeCompactType.TableName = "dtEncodeCompactType";
            // 
            // dataColumn15
            // 
            this.dataColumn15.Caption = "ID";
            this.dataColumn15.ColumnName = "id";
            // 
            // dataColumn16
            // 
            this.dataColumn16.Caption = "Nome";
            this.dataColumn16.ColumnName = "name";
            // 
            // tbDadosAdic
            // 
            this.tbDadosAdic.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn17,
            this.dataColumn18});
            this.tbDadosAdic.TableName = "tbDadosAdic";
            // 
            // dataColumn17
            // 
            this.dataColumn17.Caption = "Nome";
            this.dataColumn17.ColumnName = "name";
            // 
            // dataColumn18
            // 
            this.dataColumn18.Caption = "Valor";
            this.dataColumn18.ColumnName = "value";
            // 
            // dtNomenclature
            // 
            this.dtNomenclature.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn19,
            this.dataColumn20});
            this.dtNomenclature.TableName = "dtNomenclature";
            // 
            // dataColumn19
            // 
            this.dataColumn19.ColumnName = "Id";
            // 
            // dataColumn20
            // 
            this.dataColumn20.Caption = "Nome";
            this.dataColumn20.ColumnName = "Name";
            // 
            // ultraTabPageControl5
            // 
            this.ultraTabPageControl5.Controls.Add(this.panel3);
            this.ultraTabPageControl5.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Size = new System.Drawing.Size(600, 297);
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.chkSendDeliveryReceiptImageByB2B);
            this.panel3.Controls.Add(this.chkSearchAutomaticallyB2BForCCe);
            this.panel3.Controls.Add(this.chkUseB2BLegacyDefaultName);
            this.panel3.Controls.Add(this.btnClearCancBodySubject);
            this.panel3.Controls.Add(this.btnFindCancBodySubject);
            this.panel3.Controls.Add(this.txtB2BCancBodySubject);
            this.panel3.Controls.Add(this.ultraLabel37);
            this.panel3.Controls.Add(this.chkSearchAutomaticallyB2BForCancel);
            this.panel3.Controls.Add(this.chkSendPdfB2bShortName);
            this.panel3.Controls.Add(this.txtB2bCopyDests);
            this.panel3.Controls.Add(this.ultraLabel34);
            this.panel3.Controls.Add(this.chkSendB2BOneToOne);
            this.panel3.Controls.Add(this.txtCertificatesDests);
            this.panel3.Controls.Add(this.ultraLabel61);
            this.panel3.Controls.Add(this.chkSendOtherDocumentsWithDacte);
            this.panel3.Controls.Add(this.chkSendPDFWithXML);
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
            this.panel3.Size = new System.Drawing.Size(600, 297);
            this.panel3.TabIndex = 1;
            // 
            // chkSendDeliveryReceiptImageByB2B
            // 
            this.chkSendDeliveryReceiptImageByB2B.AutoSize = true;
            this.chkSendDeliveryReceiptImageByB2B.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendDeliveryReceiptImageByB2B.Location = new System.Drawing.Point(14, 264);
            this.chkSendDeliveryReceiptImageByB2B.Name = "chkSendDeliveryReceiptImageByB2B";
            this.chkSendDeliveryReceiptImageByB2B.Size = new System.Drawing.Size(335, 17);
            this.chkSendDeliveryReceiptImageByB2B.TabIndex = 123;
            this.chkSendDeliveryReceiptImageByB2B.Text = "Enviar a imagem junto com o XML do comprovante de entrega";
            this.chkSendDeliveryReceiptImageByB2B.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSearchAutomaticallyB2BForCCe
            // 
            this.chkSearchAutomaticallyB2BForCCe.AutoSize = true;
            this.chkSearchAutomaticallyB2BForCCe.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSearchAutomaticallyB2BForCCe.Location = new System.Drawing.Point(14, 218);
            this.chkSearchAutomaticallyB2BForCCe.Name = "chkSearchAutomaticallyB2BForCCe";
            this.chkSearchAutomaticallyB2BForCCe.Size = new System.Drawing.Size(350, 17);
            this.chkSearchAutomaticallyB2BForCCe.TabIndex = 122;
            this.chkSearchAutomaticallyB2BForCCe.Text = "Procurar automaticamente dados de B2B para Carta de Correção";
            this.chkSearchAutomaticallyB2BForCCe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkUseB2BLegacyDefaultName
            // 
            this.chkUseB2BLegacyDefaultName.AutoSize = true;
            this.chkUseB2BLegacyDefaultName.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkUseB2BLegacyDefaultName.Location = new System.Drawing.Point(14, 241);
            this.chkUseB2BLegacyDefaultName.Name = "chkUseB2BLegacyDefaultName";
            this.chkUseB2BLegacyDefaultName.Size = new System.Drawing.Size(345, 17);
            this.chkUseB2BLegacyDefaultName.TabIndex = 121;
            this.chkUseB2BLegacyDefaultName.Text = "Usar nomenclatura padrão antiga (legado) para os arquivos B2B";
            this.chkUseB2BLegacyDefaultName.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // btnClearCancBodySubject
            // 
            this.btnClearCancBodySubject.Location = new System.Drawing.Point(455, 68);
            this.btnClearCancBodySubject.Name = "btnClearCancBodySubject";
            this.btnClearCancBodySubject.Size = new System.Drawing.Size(50, 23);
            this.btnClearCancBodySubject.TabIndex = 119;
            this.btnClearCancBodySubject.Text = "Limpar";
            this.btnClearCancBodySubject.Click += new System.EventHandler(this.btnClearCancBodySubject_Click);
            // 
            // btnFindCancBodySubject
            // 
            this.btnFindCancBodySubject.Location = new System.Drawing.Point(412, 68);
            this.btnFindCancBodySubject.Name = "btnFindCancBodySubject";
            this.btnFindCancBodySubject.Size = new System.Drawing.Size(37, 23);
            this.btnFindCancBodySubject.TabIndex = 118;
            this.btnFindCancBodySubject.Text = "...";
            this.btnFindCancBodySubject.Click += new System.EventHandler(this.btnFindCancBodySubject_Click);
            // 
            // txtB2BCancBodySubject
            // 
            appearance160.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance160.BackColor2 = System.Drawing.Color.Transparent;
            appearance160.ForeColor = System.Drawing.Color.White;
            this.txtB2BCancBodySubject.Appearance = appearance160;
            this.txtB2BCancBodySubject.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtB2BCancBodySubject.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtB2BCancBodySubject.Location = new System.Drawing.Point(108, 70);
            this.txtB2BCancBodySubject.Name = "txtB2BCancBodySubject";
            this.txtB2BCancBodySubject.ReadOnly = true;
            this.txtB2BCancBodySubject.Size = new System.Drawing.Size(301, 21);
            this.txtB2BCancBodySubject.TabIndex = 117;
            this.txtB2BCancBodySubject.ValueChanged += new System.EventHandler(this.ValueChangedControl1);
            // 
            // ultraLabel37
            // 
            this.ultraLabel37.AutoSize = true;
            this.ultraLabel37.Location = new System.Drawing.Point(14, 73);
            this.ultraLabel37.Name = "ultraLabel37";
            this.ultraLabel37.Size = new System.Drawing.Size(78, 14);
            this.ultraLabel37.TabIndex = 120;
            this.ultraLabel37.Text = "Assunto/Canc:";
            // 
            // chkSearchAutomaticallyB2BForCancel
            // 
            this.chkSearchAutomaticallyB2BForCancel.AutoSize = true;
            this.chkSearchAutomaticallyB2BForCancel.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSearchAutomaticallyB2BForCancel.Location = new System.Drawing.Point(14, 195);
            this.chkSearchAutomaticallyB2BForCancel.Name = "chkSearchAutomaticallyB2BForCancel";
            this.chkSearchAutomaticallyB2BForCancel.Size = new System.Drawing.Size(333, 17);
            this.chkSearchAutomaticallyB2BForCancel.TabIndex = 116;
            this.chkSearchAutomaticallyB2BForCancel.Text = "Procurar automaticamente dados de B2B para cancelamentos";
            this.chkSearchAutomaticallyB2BForCancel.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSendPdfB2bShortName
            // 
            this.chkSendPdfB2bShortName.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendPdfB2bShortName.Location = new System.Drawing.Point(14, 171);
            this.chkSendPdfB2bShortName.Name = "chkSendPdfB2bShortName";
            this.chkSendPdfB2bShortName.Size = new System.Drawing.Size(395, 20);
            this.chkSendPdfB2bShortName.TabIndex = 115;
            this.chkSendPdfB2bShortName.Text = "Informar apenas a chave do documento no nome do PDF gerado";
            this.chkSendPdfB2bShortName.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtB2bCopyDests
            // 
            appearance161.BackColor = System.Drawing.Color.White;
            this.txtB2bCopyDests.Appearance = appearance161;
            this.txtB2bCopyDests.BackColor = System.Drawing.Color.White;
            this.txtB2bCopyDests.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtB2bCopyDests.Location = new System.Drawing.Point(14, 369);
            this.txtB2bCopyDests.MaxLength = 1000;
            this.txtB2bCopyDests.Name = "txtB2bCopyDests";
            this.txtB2bCopyDests.Size = new System.Drawing.Size(552, 21);
            this.txtB2bCopyDests.TabIndex = 112;
            this.txtB2bCopyDests.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel34
            // 
            appearance162.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel34.Appearance = appearance162;
            this.ultraLabel34.AutoSize = true;
            this.ultraLabel34.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel34.Location = new System.Drawing.Point(14, 349);
            this.ultraLabel34.Name = "ultraLabel34";
            this.ultraLabel34.Size = new System.Drawing.Size(290, 14);
            this.ultraLabel34.TabIndex = 113;
            this.ultraLabel34.Text = "Destinatários separados por \";\" (cópia do e-mail de B2B):";
            // 
            // chkSendB2BOneToOne
            // 
            this.chkSendB2BOneToOne.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendB2BOneToOne.Location = new System.Drawing.Point(14, 148);
            this.chkSendB2BOneToOne.Name = "chkSendB2BOneToOne";
            this.chkSendB2BOneToOne.Size = new System.Drawing.Size(395, 20);
            this.chkSendB2BOneToOne.TabIndex = 111;
            this.chkSendB2BOneToOne.Text = "Enviar uma mensagem de e-mail para cada destinatário separadamente";
            this.chkSendB2BOneToOne.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtCertificatesDests
            // 
            appearance163.BackColor = System.Drawing.Color.White;
            this.txtCertificatesDests.Appearance = appearance163;
            this.txtCertificatesDests.BackColor = System.Drawing.Color.White;
            this.txtCertificatesDests.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCertificatesDests.Location = new System.Drawing.Point(14, 315);
            this.txtCertificatesDests.MaxLength = 1000;
            this.txtCertificatesDests.Name = "txtCertificatesDests";
            this.txtCertificatesDests.Size = new System.Drawing.Size(552, 21);
            this.txtCertificatesDests.TabIndex = 109;
            this.txtCertificatesDests.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel61
            // 
            appearance164.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel61.Appearance = appearance164;
            this.ultraLabel61.AutoSize = true;
            this.ultraLabel61.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel61.Location = new System.Drawing.Point(14, 295);
            this.ultraLabel61.Name = "ultraLabel61";
            this.ultraLabel61.Size = new System.Drawing.Size(352, 14);
            this.ultraLabel61.TabIndex = 110;
            this.ultraLabel61.Text = "Destinatários separados por \";\" (alertas de expiração de certificados):";
            // 
            // chkSendOtherDocumentsWithDacte
            // 
            this.chkSendOtherDocumentsWithDacte.AutoSize = true;
            this.chkSendOtherDocumentsWithDacte.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendOtherDocumentsWithDacte.Location = new System.Drawing.Point(14, 126);
            this.chkSendOtherDocumentsWithDacte.Name = "chkSendOtherDocumentsWithDacte";
            this.chkSendOtherDocumentsWithDacte.Size = new System.Drawing.Size(327, 17);
            this.chkSendOtherDocumentsWithDacte.TabIndex = 38;
            this.chkSendOtherDocumentsWithDacte.Text = "Enviar juntamente os documentos associados com o DACTE";
            this.chkSendOtherDocumentsWithDacte.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSendPDFWithXML
            // 
            this.chkSendPDFWithXML.AutoSize = true;
            this.chkSendPDFWithXML.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSendPDFWithXML.Location = new System.Drawing.Point(14, 103);
            this.chkSendPDFWithXML.Name = "chkSendPDFWithXML";
            this.chkSendPDFWithXML.Size = new System.Drawing.Size(299, 17);
            this.chkSendPDFWithXML.TabIndex = 37;
            this.chkSendPDFWithXML.Text = "Enviar juntamente com XML o arquivo DACTE em PDF";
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
            appearance165.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance165.BackColor2 = System.Drawing.Color.Transparent;
            appearance165.ForeColor = System.Drawing.Color.White;
            this.txtB2BEmail.Appearance = appearance165;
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
            appearance166.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance166.BackColor2 = System.Drawing.Color.Transparent;
            appearance166.ForeColor = System.Drawing.Color.White;
            this.txtB2BBodySubject.Appearance = appearance166;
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
            this.ultraTabPageControl14.Size = new System.Drawing.Size(600, 297);
            // 
            // toolStrip2
            // 
            this.toolStrip2.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddAdditionalData,
            this.batnRemoveAdditionalData});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(600, 27);
            this.toolStrip2.TabIndex = 5;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // btnAddAdditionalData
            // 
            this.btnAddAdditionalData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddAdditionalData.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAdditionalData.Image")));
            this.btnAddAdditionalData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddAdditionalData.Name = "btnAddAdditionalData";
            this.btnAddAdditionalData.Size = new System.Drawing.Size(29, 24);
            this.btnAddAdditionalData.Text = "Adicionar formulário";
            this.btnAddAdditionalData.ToolTipText = "Adicionar";
            this.btnAddAdditionalData.Click += new System.EventHandler(this.btnAddAdditionalData_Click);
            // 
            // batnRemoveAdditionalData
            // 
            this.batnRemoveAdditionalData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.batnRemoveAdditionalData.Image = ((System.Drawing.Image)(resources.GetObject("batnRemoveAdditionalData.Image")));
            this.batnRemoveAdditionalData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.batnRemoveAdditionalData.Name = "batnRemoveAdditionalData";
            this.batnRemoveAdditionalData.Size = new System.Drawing.Size(29, 24);
            this.batnRemoveAdditionalData.Text = "Remover formulário";
            this.batnRemoveAdditionalData.ToolTipText = "Remover";
            this.batnRemoveAdditionalData.Click += new System.EventHandler(this.btnRemoveAdditionalData_Click);
            // 
            // gridDadosAdic
            // 
            this.gridDadosAdic.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridDadosAdic.DataMember = "tbDadosAdic";
            this.gridDadosAdic.DataSource = this.dsTorrelioJob;
            this.gridDadosAdic.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            this.gridDadosAdic.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand2.AddButtonCaption = "Campos automáticos";
            ultraGridBand2.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridColumn5.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            ultraGridColumn6.Header.VisiblePosition = 1;
            ultraGridColumn6.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn6});
            this.gridDadosAdic.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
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
            this.gridDadosAdic.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.SeparateElement;
            this.gridDadosAdic.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            this.gridDadosAdic.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridDadosAdic.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridDadosAdic.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridDadosAdic.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridDadosAdic.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gridDadosAdic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridDadosAdic.Location = new System.Drawing.Point(0, 26);
            this.gridDadosAdic.Name = "gridDadosAdic";
            this.gridDadosAdic.Size = new System.Drawing.Size(591, 332);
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
            this.ultraTabPageControl6.Size = new System.Drawing.Size(600, 297);
            // 
            // pnlAutEnvScroll
            // 
            this.pnlAutEnvScroll.AutoScroll = true;
            this.pnlAutEnvScroll.Controls.Add(this.groupBoxEPEC);
            this.pnlAutEnvScroll.Controls.Add(this.groupBoxNormal);
            this.pnlAutEnvScroll.Controls.Add(this.groupBoxSVC);
            this.pnlAutEnvScroll.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAutEnvScroll.Location = new System.Drawing.Point(0, 0);
            this.pnlAutEnvScroll.Name = "pnlAutEnvScroll";
            this.pnlAutEnvScroll.Size = new System.Drawing.Size(600, 297);
            this.pnlAutEnvScroll.TabIndex = 15;
            // 
            // groupBoxEPEC
            // 
            this.groupBoxEPEC.Controls.Add(this.chkReuseSerieNDocEPEC);
            this.groupBoxEPEC.Controls.Add(this.chkAutomateAlternativeDocumentGenEPEC);
            this.groupBoxEPEC.Controls.Add(this.chkAutomateNullifyEPEC);
            this.groupBoxEPEC.Location = new System.Drawing.Point(0, 170);
            this.groupBoxEPEC.Name = "groupBoxEPEC";
            this.groupBoxEPEC.Size = new System.Drawing.Size(558, 119);
            this.groupBoxEPEC.TabIndex = 13;
            this.groupBoxEPEC.Text = "Configurações de automatização para documentos pendentes de envio com tipo de emi" +
    "ssão EPEC";
            // 
            // chkReuseSerieNDocEPEC
            // 
            this.chkReuseSerieNDocEPEC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkReuseSerieNDocEPEC.Location = new System.Drawing.Point(15, 83);
            this.chkReuseSerieNDocEPEC.Name = "chkReuseSerieNDocEPEC";
            this.chkReuseSerieNDocEPEC.Size = new System.Drawing.Size(433, 20);
            this.chkReuseSerieNDocEPEC.TabIndex = 3;
            this.chkReuseSerieNDocEPEC.Text = "Reutilizar série e número de documentos pendentes de envio abortados (EPEC)";
            this.chkReuseSerieNDocEPEC.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAutomateAlternativeDocumentGenEPEC
            // 
            this.chkAutomateAlternativeDocumentGenEPEC.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAutomateAlternativeDocumentGenEPEC.Location = new System.Drawing.Point(15, 31);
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
            this.chkAutomateNullifyEPEC.Location = new System.Drawing.Point(15, 57);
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
            this.groupBoxNormal.Location = new System.Drawing.Point(0, 3);
            this.groupBoxNormal.Name = "groupBoxNormal";
            this.groupBoxNormal.Size = new System.Drawing.Size(558, 161);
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
        }

        #endregion
    }
}

#pragma warning restore 1591
