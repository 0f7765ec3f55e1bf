namespace JalvaTec.Connector.Settings.Controls.Connection
{
    public partial class ColdDialog
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColdDialog));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtExportFileFormat", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chkForbidden = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkSaveDocsInEventFolder = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkNullify = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkUseDocKeyAsFileName = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkGeneratePdfXml = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkSaveFilesHierarchically = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtXmlPdfDirectory = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.btnXmlPdfDirectory = new Infragistics.Win.Misc.UltraButton();
            this.chkEvent = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            this.chkCanc = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            this.chkProc = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDocsAssociated = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkSimplifiedNamespace = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDanfeDacteDamfdfe = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraTabPageControl14 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lstColumnsToSelect = new Infragistics.Win.UltraWinListView.UltraListView();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.lstSelectedColumns = new Infragistics.Win.UltraWinListView.UltraListView();
            this.btnRemoveColumn = new Infragistics.Win.Misc.UltraButton();
            this.btnaddColumn = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabPageControl9 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chkStoreDeliveryReceiptImage = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkFillEmailRecipientAutomatic = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkStoreNullifyDocs = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
            this.cmbExporFileFormat = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.dsExportFileFormat = new System.Data.DataSet();
            this.dtExportFileFormat = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.btnBiInputPath = new Infragistics.Win.Misc.UltraButton();
            this.txtBiInputPath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            this.btnSelectConnection = new Infragistics.Win.Misc.UltraButton();
            this.txtWebService = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.btnGerenciar = new Infragistics.Win.Misc.UltraButton();
            this.txttablename = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtConnection = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.metadataDialog = new System.Windows.Forms.OpenFileDialog();
            this.txtformid = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.btnSaveCompilar = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnCreateWSConnection = new Infragistics.Win.Misc.UltraButton();
            this.txtWSConnection = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.directoryDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.groupOutros = new Infragistics.Win.Misc.UltraGroupBox();
            this.tabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage3 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.xmlPdfDirectoryDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.ultraTabPageControl1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkForbidden)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveDocsInEventFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNullify)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseDocKeyAsFileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGeneratePdfXml)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveFilesHierarchically)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtXmlPdfDirectory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEvent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCanc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDocsAssociated)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSimplifiedNamespace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDanfeDacteDamfdfe)).BeginInit();
            this.ultraTabPageControl14.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstColumnsToSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstSelectedColumns)).BeginInit();
            this.ultraTabPageControl9.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkStoreDeliveryReceiptImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFillEmailRecipientAutomatic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkStoreNullifyDocs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbExporFileFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsExportFileFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtExportFileFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBiInputPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWebService)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txttablename)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtformid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtWSConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupOutros)).BeginInit();
            this.groupOutros.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).BeginInit();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.panel2);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Padding = new System.Windows.Forms.Padding(2);
            this.ultraTabPageControl1.Size = new System.Drawing.Size(444, 311);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.chkForbidden);
            this.panel2.Controls.Add(this.chkSaveDocsInEventFolder);
            this.panel2.Controls.Add(this.chkNullify);
            this.panel2.Controls.Add(this.chkUseDocKeyAsFileName);
            this.panel2.Controls.Add(this.chkGeneratePdfXml);
            this.panel2.Controls.Add(this.chkSaveFilesHierarchically);
            this.panel2.Controls.Add(this.txtXmlPdfDirectory);
            this.panel2.Controls.Add(this.ultraLabel11);
            this.panel2.Controls.Add(this.btnXmlPdfDirectory);
            this.panel2.Controls.Add(this.chkEvent);
            this.panel2.Controls.Add(this.ultraLabel13);
            this.panel2.Controls.Add(this.chkCanc);
            this.panel2.Controls.Add(this.ultraLabel14);
            this.panel2.Controls.Add(this.chkProc);
            this.panel2.Controls.Add(this.chkDocsAssociated);
            this.panel2.Controls.Add(this.chkSimplifiedNamespace);
            this.panel2.Controls.Add(this.chkDanfeDacteDamfdfe);
            this.panel2.Location = new System.Drawing.Point(2, 2);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(2);
            this.panel2.Size = new System.Drawing.Size(440, 309);
            this.panel2.TabIndex = 50;
            // 
            // chkForbidden
            // 
            this.chkForbidden.AutoSize = true;
            this.chkForbidden.Checked = true;
            this.chkForbidden.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkForbidden.Enabled = false;
            this.chkForbidden.Location = new System.Drawing.Point(238, 101);
            this.chkForbidden.Name = "chkForbidden";
            this.chkForbidden.Size = new System.Drawing.Size(73, 17);
            this.chkForbidden.TabIndex = 46;
            this.chkForbidden.Text = "Denegado";
            this.chkForbidden.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSaveDocsInEventFolder
            // 
            this.chkSaveDocsInEventFolder.AutoSize = true;
            this.chkSaveDocsInEventFolder.Location = new System.Drawing.Point(12, 255);
            this.chkSaveDocsInEventFolder.Name = "chkSaveDocsInEventFolder";
            this.chkSaveDocsInEventFolder.Size = new System.Drawing.Size(410, 17);
            this.chkSaveDocsInEventFolder.TabIndex = 44;
            this.chkSaveDocsInEventFolder.Text = "Gravar arquivos diferentes de autorizado/denegado no subdiretório \"Eventos\"";
            this.chkSaveDocsInEventFolder.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkNullify
            // 
            this.chkNullify.AutoSize = true;
            this.chkNullify.Checked = true;
            this.chkNullify.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNullify.Location = new System.Drawing.Point(238, 170);
            this.chkNullify.Name = "chkNullify";
            this.chkNullify.Size = new System.Drawing.Size(78, 17);
            this.chkNullify.TabIndex = 45;
            this.chkNullify.Text = "Inutilização";
            this.chkNullify.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkUseDocKeyAsFileName
            // 
            this.chkUseDocKeyAsFileName.Location = new System.Drawing.Point(11, 278);
            this.chkUseDocKeyAsFileName.Name = "chkUseDocKeyAsFileName";
            this.chkUseDocKeyAsFileName.Size = new System.Drawing.Size(411, 20);
            this.chkUseDocKeyAsFileName.TabIndex = 43;
            this.chkUseDocKeyAsFileName.Text = "Usar apenas a chave no nome do arquivo de autorização/denegação";
            this.chkUseDocKeyAsFileName.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkGeneratePdfXml
            // 
            this.chkGeneratePdfXml.AutoSize = true;
            this.chkGeneratePdfXml.Location = new System.Drawing.Point(12, 13);
            this.chkGeneratePdfXml.Name = "chkGeneratePdfXml";
            this.chkGeneratePdfXml.Size = new System.Drawing.Size(400, 17);
            this.chkGeneratePdfXml.TabIndex = 32;
            this.chkGeneratePdfXml.Text = "A cada inserção em Cold salvar automaticamente uma cópia do documento";
            this.chkGeneratePdfXml.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSaveFilesHierarchically
            // 
            this.chkSaveFilesHierarchically.AutoSize = true;
            this.chkSaveFilesHierarchically.Location = new System.Drawing.Point(12, 231);
            this.chkSaveFilesHierarchically.Name = "chkSaveFilesHierarchically";
            this.chkSaveFilesHierarchically.Size = new System.Drawing.Size(313, 17);
            this.chkSaveFilesHierarchically.TabIndex = 41;
            this.chkSaveFilesHierarchically.Text = "Gravar os arquivos em hierarquia de pastas (ano/mês/dia)";
            this.chkSaveFilesHierarchically.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtXmlPdfDirectory
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtXmlPdfDirectory.Appearance = appearance1;
            this.txtXmlPdfDirectory.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtXmlPdfDirectory.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtXmlPdfDirectory.Location = new System.Drawing.Point(138, 201);
            this.txtXmlPdfDirectory.MaxLength = 255;
            this.txtXmlPdfDirectory.Name = "txtXmlPdfDirectory";
            this.txtXmlPdfDirectory.Size = new System.Drawing.Size(229, 21);
            this.txtXmlPdfDirectory.TabIndex = 37;
            this.txtXmlPdfDirectory.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel11
            // 
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.Location = new System.Drawing.Point(238, 38);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(27, 14);
            this.ultraLabel11.TabIndex = 31;
            this.ultraLabel11.Text = "XML";
            // 
            // btnXmlPdfDirectory
            // 
            appearance2.Image = resources.GetObject("appearance2.Image");
            this.btnXmlPdfDirectory.Appearance = appearance2;
            this.btnXmlPdfDirectory.AutoSize = true;
            this.btnXmlPdfDirectory.ImageSize = new System.Drawing.Size(16, 14);
            this.btnXmlPdfDirectory.Location = new System.Drawing.Point(370, 200);
            this.btnXmlPdfDirectory.Name = "btnXmlPdfDirectory";
            this.btnXmlPdfDirectory.Size = new System.Drawing.Size(40, 24);
            this.btnXmlPdfDirectory.TabIndex = 35;
            this.btnXmlPdfDirectory.Text = "...";
            this.btnXmlPdfDirectory.Click += new System.EventHandler(this.btnXmlPdfDirectory_Click);
            // 
            // chkEvent
            // 
            this.chkEvent.AutoSize = true;
            this.chkEvent.Checked = true;
            this.chkEvent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkEvent.Location = new System.Drawing.Point(238, 147);
            this.chkEvent.Name = "chkEvent";
            this.chkEvent.Size = new System.Drawing.Size(62, 17);
            this.chkEvent.TabIndex = 33;
            this.chkEvent.Text = "Eventos";
            this.chkEvent.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel13
            // 
            this.ultraLabel13.AutoSize = true;
            this.ultraLabel13.Location = new System.Drawing.Point(11, 205);
            this.ultraLabel13.Name = "ultraLabel13";
            this.ultraLabel13.Size = new System.Drawing.Size(113, 14);
            this.ultraLabel13.TabIndex = 30;
            this.ultraLabel13.Text = "Destino dos arquivos:";
            // 
            // chkCanc
            // 
            this.chkCanc.AutoSize = true;
            this.chkCanc.Checked = true;
            this.chkCanc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCanc.Location = new System.Drawing.Point(238, 124);
            this.chkCanc.Name = "chkCanc";
            this.chkCanc.Size = new System.Drawing.Size(94, 17);
            this.chkCanc.TabIndex = 34;
            this.chkCanc.Text = "Cancelamento";
            this.chkCanc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel14
            // 
            this.ultraLabel14.AutoSize = true;
            this.ultraLabel14.Location = new System.Drawing.Point(43, 38);
            this.ultraLabel14.Name = "ultraLabel14";
            this.ultraLabel14.Size = new System.Drawing.Size(27, 14);
            this.ultraLabel14.TabIndex = 42;
            this.ultraLabel14.Text = "PDF";
            // 
            // chkProc
            // 
            this.chkProc.AutoSize = true;
            this.chkProc.Checked = true;
            this.chkProc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkProc.Location = new System.Drawing.Point(238, 78);
            this.chkProc.Name = "chkProc";
            this.chkProc.Size = new System.Drawing.Size(151, 17);
            this.chkProc.TabIndex = 36;
            this.chkProc.Text = "Autorização de uso (proc)";
            this.chkProc.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDocsAssociated
            // 
            this.chkDocsAssociated.AutoSize = true;
            this.chkDocsAssociated.Checked = true;
            this.chkDocsAssociated.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDocsAssociated.Location = new System.Drawing.Point(43, 75);
            this.chkDocsAssociated.Name = "chkDocsAssociated";
            this.chkDocsAssociated.Size = new System.Drawing.Size(146, 17);
            this.chkDocsAssociated.TabIndex = 38;
            this.chkDocsAssociated.Text = "Documentos Associados";
            this.chkDocsAssociated.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSimplifiedNamespace
            // 
            this.chkSimplifiedNamespace.AutoSize = true;
            this.chkSimplifiedNamespace.Checked = true;
            this.chkSimplifiedNamespace.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSimplifiedNamespace.Location = new System.Drawing.Point(238, 55);
            this.chkSimplifiedNamespace.Name = "chkSimplifiedNamespace";
            this.chkSimplifiedNamespace.Size = new System.Drawing.Size(146, 17);
            this.chkSimplifiedNamespace.TabIndex = 39;
            this.chkSimplifiedNamespace.Text = "Namespace Simplificado";
            this.chkSimplifiedNamespace.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDanfeDacteDamfdfe
            // 
            this.chkDanfeDacteDamfdfe.AutoSize = true;
            this.chkDanfeDacteDamfdfe.Checked = true;
            this.chkDanfeDacteDamfdfe.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDanfeDacteDamfdfe.Location = new System.Drawing.Point(43, 56);
            this.chkDanfeDacteDamfdfe.Name = "chkDanfeDacteDamfdfe";
            this.chkDanfeDacteDamfdfe.Size = new System.Drawing.Size(152, 17);
            this.chkDanfeDacteDamfdfe.TabIndex = 40;
            this.chkDanfeDacteDamfdfe.Text = "DANFE/DACTE/DAMDFE";
            this.chkDanfeDacteDamfdfe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl14
            // 
            this.ultraTabPageControl14.Controls.Add(this.panel1);
            this.ultraTabPageControl14.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl14.Name = "ultraTabPageControl14";
            this.ultraTabPageControl14.Size = new System.Drawing.Size(444, 311);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.ultraGroupBox3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(444, 311);
            this.panel1.TabIndex = 51;
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox3.Controls.Add(this.lstColumnsToSelect);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel8);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel9);
            this.ultraGroupBox3.Controls.Add(this.lstSelectedColumns);
            this.ultraGroupBox3.Controls.Add(this.btnRemoveColumn);
            this.ultraGroupBox3.Controls.Add(this.btnaddColumn);
            this.ultraGroupBox3.Location = new System.Drawing.Point(2, 7);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(439, 301);
            this.ultraGroupBox3.TabIndex = 31;
            this.ultraGroupBox3.Text = "Colunas que devem ser geradas no relatório";
            // 
            // lstColumnsToSelect
            // 
            this.lstColumnsToSelect.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.lstColumnsToSelect.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
            this.lstColumnsToSelect.Location = new System.Drawing.Point(244, 43);
            this.lstColumnsToSelect.Name = "lstColumnsToSelect";
            this.lstColumnsToSelect.Size = new System.Drawing.Size(185, 254);
            this.lstColumnsToSelect.TabIndex = 28;
            this.lstColumnsToSelect.Text = "ultraListView1";
            this.lstColumnsToSelect.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.lstColumnsToSelect.ViewSettingsList.MultiColumn = false;
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(244, 28);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(65, 14);
            this.ultraLabel8.TabIndex = 30;
            this.ultraLabel8.Text = "Disponíveis:";
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(11, 28);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(75, 14);
            this.ultraLabel9.TabIndex = 29;
            this.ultraLabel9.Text = "Selecionados:";
            // 
            // lstSelectedColumns
            // 
            this.lstSelectedColumns.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.lstSelectedColumns.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
            this.lstSelectedColumns.Location = new System.Drawing.Point(11, 43);
            this.lstSelectedColumns.Name = "lstSelectedColumns";
            this.lstSelectedColumns.Size = new System.Drawing.Size(185, 254);
            this.lstSelectedColumns.TabIndex = 25;
            this.lstSelectedColumns.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.lstSelectedColumns.ViewSettingsList.MultiColumn = false;
            // 
            // btnRemoveColumn
            // 
            appearance3.Image = resources.GetObject("appearance3.Image");
            this.btnRemoveColumn.Appearance = appearance3;
            this.btnRemoveColumn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoftExtended;
            this.btnRemoveColumn.Location = new System.Drawing.Point(208, 178);
            this.btnRemoveColumn.Name = "btnRemoveColumn";
            this.btnRemoveColumn.Size = new System.Drawing.Size(26, 23);
            this.btnRemoveColumn.TabIndex = 27;
            this.btnRemoveColumn.Click += new System.EventHandler(this.btnRemoveColumn_Click);
            // 
            // btnaddColumn
            // 
            appearance4.Image = resources.GetObject("appearance4.Image");
            this.btnaddColumn.Appearance = appearance4;
            this.btnaddColumn.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoftExtended;
            this.btnaddColumn.Location = new System.Drawing.Point(208, 140);
            this.btnaddColumn.Name = "btnaddColumn";
            this.btnaddColumn.Size = new System.Drawing.Size(24, 23);
            this.btnaddColumn.TabIndex = 26;
            this.btnaddColumn.Click += new System.EventHandler(this.btnaddColumn_Click);
            // 
            // ultraTabPageControl9
            // 
            this.ultraTabPageControl9.Controls.Add(this.panel3);
            this.ultraTabPageControl9.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl9.Name = "ultraTabPageControl9";
            this.ultraTabPageControl9.Size = new System.Drawing.Size(444, 311);
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.chkStoreDeliveryReceiptImage);
            this.panel3.Controls.Add(this.chkFillEmailRecipientAutomatic);
            this.panel3.Controls.Add(this.chkStoreNullifyDocs);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(444, 311);
            this.panel3.TabIndex = 51;
            // 
            // chkStoreDeliveryReceiptImage
            // 
            this.chkStoreDeliveryReceiptImage.AutoSize = true;
            this.chkStoreDeliveryReceiptImage.Location = new System.Drawing.Point(11, 64);
            this.chkStoreDeliveryReceiptImage.Name = "chkStoreDeliveryReceiptImage";
            this.chkStoreDeliveryReceiptImage.Size = new System.Drawing.Size(261, 17);
            this.chkStoreDeliveryReceiptImage.TabIndex = 106;
            this.chkStoreDeliveryReceiptImage.Text = "Armazenar imagem do comprovante de entrega";
            this.chkStoreDeliveryReceiptImage.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkFillEmailRecipientAutomatic
            // 
            this.chkFillEmailRecipientAutomatic.AutoSize = true;
            this.chkFillEmailRecipientAutomatic.Location = new System.Drawing.Point(11, 41);
            this.chkFillEmailRecipientAutomatic.Name = "chkFillEmailRecipientAutomatic";
            this.chkFillEmailRecipientAutomatic.Size = new System.Drawing.Size(431, 17);
            this.chkFillEmailRecipientAutomatic.TabIndex = 105;
            this.chkFillEmailRecipientAutomatic.Text = "Preencher automaticamente o campo de destinatários na ação de envio de e-mail";
            this.chkFillEmailRecipientAutomatic.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkStoreNullifyDocs
            // 
            this.chkStoreNullifyDocs.AutoSize = true;
            this.chkStoreNullifyDocs.Location = new System.Drawing.Point(11, 17);
            this.chkStoreNullifyDocs.Name = "chkStoreNullifyDocs";
            this.chkStoreNullifyDocs.Size = new System.Drawing.Size(142, 17);
            this.chkStoreNullifyDocs.TabIndex = 104;
            this.chkStoreNullifyDocs.Text = "Armazenar inutilizações";
            this.chkStoreNullifyDocs.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtName
            // 
            appearance5.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtName.Appearance = appearance5;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(82, 39);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(370, 21);
            this.txtName.TabIndex = 0;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtId
            // 
            appearance6.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance6.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance6.ForeColorDisabled = System.Drawing.Color.White;
            appearance6.TextHAlignAsString = "Right";
            appearance6.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance6;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(82, 12);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(55, 21);
            this.txtId.TabIndex = 999;
            this.txtId.TabStop = false;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox1.Controls.Add(this.ultraLabel15);
            this.ultraGroupBox1.Controls.Add(this.cmbExporFileFormat);
            this.ultraGroupBox1.Controls.Add(this.btnBiInputPath);
            this.ultraGroupBox1.Controls.Add(this.txtBiInputPath);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel10);
            this.ultraGroupBox1.Controls.Add(this.btnSelectConnection);
            this.ultraGroupBox1.Controls.Add(this.txtWebService);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel7);
            this.ultraGroupBox1.Controls.Add(this.btnGerenciar);
            this.ultraGroupBox1.Controls.Add(this.txttablename);
            this.ultraGroupBox1.Controls.Add(this.txtConnection);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox1.Location = new System.Drawing.Point(7, 70);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(453, 184);
            this.ultraGroupBox1.TabIndex = 1;
            this.ultraGroupBox1.Text = "Dados";
            // 
            // ultraLabel15
            // 
            this.ultraLabel15.AutoSize = true;
            this.ultraLabel15.Location = new System.Drawing.Point(6, 162);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(134, 14);
            this.ultraLabel15.TabIndex = 19;
            this.ultraLabel15.Text = "Nomenclatura de arquivo:";
            // 
            // cmbExporFileFormat
            // 
            this.cmbExporFileFormat.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            appearance7.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.cmbExporFileFormat.Appearance = appearance7;
            this.cmbExporFileFormat.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.SuggestAppend;
            this.cmbExporFileFormat.AutoSuggestFilterMode = Infragistics.Win.AutoSuggestFilterMode.Contains;
            this.cmbExporFileFormat.CausesValidation = false;
            this.cmbExporFileFormat.CheckedListSettings.CheckStateMember = "";
            this.cmbExporFileFormat.DataMember = "dtExportFileFormat";
            this.cmbExporFileFormat.DataSource = this.dsExportFileFormat;
            this.cmbExporFileFormat.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.Header.Caption = "Nome";
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2});
            this.cmbExporFileFormat.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.cmbExporFileFormat.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.cmbExporFileFormat.DisplayMember = "name";
            this.cmbExporFileFormat.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbExporFileFormat.DropDownWidth = 435;
            this.cmbExporFileFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbExporFileFormat.LimitToList = true;
            this.cmbExporFileFormat.Location = new System.Drawing.Point(148, 156);
            this.cmbExporFileFormat.Name = "cmbExporFileFormat";
            this.cmbExporFileFormat.Size = new System.Drawing.Size(251, 22);
            this.cmbExporFileFormat.TabIndex = 18;
            this.cmbExporFileFormat.ValueMember = "id";
            this.cmbExporFileFormat.Leave += new System.EventHandler(this.cmbExporFileFormat_Leave);
            // 
            // dsExportFileFormat
            // 
            this.dsExportFileFormat.DataSetName = "NewDataSet";
            this.dsExportFileFormat.Tables.AddRange(new System.Data.DataTable[] {
            this.dtExportFileFormat});
            // 
            // dtExportFileFormat
            // 
            this.dtExportFileFormat.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtExportFileFormat.TableName = "dtExportFileFormat";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "id";
            this.dataColumn1.DataType = typeof(ulong);
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "name";
            // 
            // btnBiInputPath
            // 
            appearance8.Image = resources.GetObject("appearance8.Image");
            this.btnBiInputPath.Appearance = appearance8;
            this.btnBiInputPath.AutoSize = true;
            this.btnBiInputPath.ImageSize = new System.Drawing.Size(16, 14);
            this.btnBiInputPath.Location = new System.Drawing.Point(409, 126);
            this.btnBiInputPath.Name = "btnBiInputPath";
            this.btnBiInputPath.Size = new System.Drawing.Size(40, 24);
            this.btnBiInputPath.TabIndex = 17;
            this.btnBiInputPath.Text = "...";
            this.btnBiInputPath.Click += new System.EventHandler(this.btnBiInputPath_Click);
            // 
            // txtBiInputPath
            // 
            appearance9.BackColor = System.Drawing.Color.White;
            this.txtBiInputPath.Appearance = appearance9;
            this.txtBiInputPath.BackColor = System.Drawing.Color.White;
            this.txtBiInputPath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtBiInputPath.Location = new System.Drawing.Point(148, 127);
            this.txtBiInputPath.Name = "txtBiInputPath";
            this.txtBiInputPath.Size = new System.Drawing.Size(251, 21);
            this.txtBiInputPath.TabIndex = 16;
            this.txtBiInputPath.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel10
            // 
            this.ultraLabel10.AutoSize = true;
            this.ultraLabel10.Location = new System.Drawing.Point(6, 133);
            this.ultraLabel10.Name = "ultraLabel10";
            this.ultraLabel10.Size = new System.Drawing.Size(121, 14);
            this.ultraLabel10.TabIndex = 15;
            this.ultraLabel10.Text = "Destino arquivos de BI:";
            // 
            // btnSelectConnection
            // 
            appearance10.Image = resources.GetObject("appearance10.Image");
            this.btnSelectConnection.Appearance = appearance10;
            this.btnSelectConnection.Location = new System.Drawing.Point(409, 16);
            this.btnSelectConnection.Name = "btnSelectConnection";
            this.btnSelectConnection.Size = new System.Drawing.Size(40, 24);
            this.btnSelectConnection.TabIndex = 5;
            this.btnSelectConnection.Text = "...";
            this.toolTip1.SetToolTip(this.btnSelectConnection, "Selecionar conexão");
            this.btnSelectConnection.Click += new System.EventHandler(this.btnSelectConnection_Click);
            // 
            // txtWebService
            // 
            appearance11.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtWebService.Appearance = appearance11;
            this.txtWebService.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtWebService.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtWebService.Location = new System.Drawing.Point(148, 100);
            this.txtWebService.MaxLength = 255;
            this.txtWebService.Name = "txtWebService";
            this.txtWebService.Size = new System.Drawing.Size(251, 21);
            this.txtWebService.TabIndex = 8;
            this.txtWebService.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(6, 47);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(71, 14);
            this.ultraLabel7.TabIndex = 13;
            this.ultraLabel7.Text = "Nome tabela:";
            // 
            // btnGerenciar
            // 
            this.btnGerenciar.Location = new System.Drawing.Point(148, 70);
            this.btnGerenciar.Name = "btnGerenciar";
            this.btnGerenciar.Size = new System.Drawing.Size(75, 23);
            this.btnGerenciar.TabIndex = 7;
            this.btnGerenciar.Text = "Gerenciar";
            this.btnGerenciar.Click += new System.EventHandler(this.btnGerenciar_Click);
            // 
            // txttablename
            // 
            appearance12.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txttablename.Appearance = appearance12;
            this.txttablename.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txttablename.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txttablename.Location = new System.Drawing.Point(148, 43);
            this.txttablename.MaxLength = 255;
            this.txttablename.Name = "txttablename";
            this.txttablename.Size = new System.Drawing.Size(251, 21);
            this.txttablename.TabIndex = 6;
            this.txttablename.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtConnection
            // 
            appearance13.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance13.ForeColor = System.Drawing.Color.White;
            this.txtConnection.Appearance = appearance13;
            this.txtConnection.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtConnection.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtConnection.Location = new System.Drawing.Point(148, 17);
            this.txtConnection.Name = "txtConnection";
            this.txtConnection.ReadOnly = true;
            this.txtConnection.Size = new System.Drawing.Size(251, 21);
            this.txtConnection.TabIndex = 4;
            this.txtConnection.TabStop = false;
            this.txtConnection.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(6, 75);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(116, 14);
            this.ultraLabel5.TabIndex = 10;
            this.ultraLabel5.Text = "Gerenciar metadados:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(6, 20);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(98, 14);
            this.ultraLabel3.TabIndex = 2;
            this.ultraLabel3.Text = "Conexão c/ banco:";
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(6, 103);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(116, 14);
            this.ultraLabel6.TabIndex = 5;
            this.ultraLabel6.Text = "Endereço webservice:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(7, 42);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 6;
            this.ultraLabel2.Text = "Nome:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(7, 15);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 5;
            this.ultraLabel1.Text = "Id:";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(385, 648);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(304, 648);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // metadataDialog
            // 
            this.metadataDialog.DefaultExt = "*.xml";
            this.metadataDialog.FileName = "openFileDialog1";
            this.metadataDialog.Filter = "Arquivo metadados cold (*.xml)|*.xml";
            this.metadataDialog.ShowHelp = true;
            this.metadataDialog.Title = "Metadados";
            // 
            // txtformid
            // 
            appearance14.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance14.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance14.ForeColorDisabled = System.Drawing.Color.White;
            appearance14.TextHAlignAsString = "Right";
            appearance14.TextVAlignAsString = "Middle";
            this.txtformid.Appearance = appearance14;
            this.txtformid.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtformid.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtformid.Enabled = false;
            this.txtformid.Location = new System.Drawing.Point(283, 11);
            this.txtformid.Name = "txtformid";
            this.txtformid.ReadOnly = true;
            this.txtformid.Size = new System.Drawing.Size(55, 21);
            this.txtformid.TabIndex = 998;
            this.txtformid.TabStop = false;
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(233, 14);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(46, 14);
            this.ultraLabel4.TabIndex = 12;
            this.ultraLabel4.Text = "Form Id:";
            // 
            // btnSaveCompilar
            // 
            this.btnSaveCompilar.Location = new System.Drawing.Point(196, 648);
            this.btnSaveCompilar.Name = "btnSaveCompilar";
            this.btnSaveCompilar.Size = new System.Drawing.Size(102, 23);
            this.btnSaveCompilar.TabIndex = 9;
            this.btnSaveCompilar.Text = "Gravar/Compilar";
            this.btnSaveCompilar.Click += new System.EventHandler(this.btnSaveCompilar_Click);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
            this.ultraGroupBox2.Controls.Add(this.btnCreateWSConnection);
            this.ultraGroupBox2.Controls.Add(this.txtWSConnection);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel12);
            this.ultraGroupBox2.Location = new System.Drawing.Point(9, 597);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(460, 45);
            this.ultraGroupBox2.TabIndex = 2;
            this.ultraGroupBox2.Text = "Web Services";
            // 
            // btnCreateWSConnection
            // 
            appearance15.Image = resources.GetObject("appearance15.Image");
            this.btnCreateWSConnection.Appearance = appearance15;
            this.btnCreateWSConnection.Location = new System.Drawing.Point(409, 18);
            this.btnCreateWSConnection.Name = "btnCreateWSConnection";
            this.btnCreateWSConnection.Size = new System.Drawing.Size(40, 24);
            this.btnCreateWSConnection.TabIndex = 5;
            this.btnCreateWSConnection.Text = "...";
            this.toolTip1.SetToolTip(this.btnCreateWSConnection, "Selecionar conexão");
            this.btnCreateWSConnection.Click += new System.EventHandler(this.btnCreateWSConnection_Click);
            // 
            // txtWSConnection
            // 
            appearance16.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance16.ForeColor = System.Drawing.Color.White;
            this.txtWSConnection.Appearance = appearance16;
            this.txtWSConnection.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtWSConnection.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtWSConnection.Location = new System.Drawing.Point(147, 19);
            this.txtWSConnection.Name = "txtWSConnection";
            this.txtWSConnection.ReadOnly = true;
            this.txtWSConnection.Size = new System.Drawing.Size(249, 21);
            this.txtWSConnection.TabIndex = 4;
            this.txtWSConnection.TabStop = false;
            this.txtWSConnection.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel12
            // 
            this.ultraLabel12.AutoSize = true;
            this.ultraLabel12.Location = new System.Drawing.Point(6, 22);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(98, 14);
            this.ultraLabel12.TabIndex = 2;
            this.ultraLabel12.Text = "Conexão c/ banco:";
            // 
            // directoryDialog
            // 
            this.directoryDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // groupOutros
            // 
            this.groupOutros.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupOutros.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularRaised;
            this.groupOutros.Controls.Add(this.tabControl);
            this.groupOutros.Location = new System.Drawing.Point(9, 260);
            this.groupOutros.Name = "groupOutros";
            this.groupOutros.Size = new System.Drawing.Size(455, 336);
            this.groupOutros.TabIndex = 1000;
            // 
            // tabControl
            // 
            appearance17.BorderColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.tabControl.Appearance = appearance17;
            this.tabControl.Controls.Add(this.ultraTabSharedControlsPage3);
            this.tabControl.Controls.Add(this.ultraTabPageControl1);
            this.tabControl.Controls.Add(this.ultraTabPageControl9);
            this.tabControl.Controls.Add(this.ultraTabPageControl14);
            this.tabControl.Location = new System.Drawing.Point(3, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage3;
            this.tabControl.Size = new System.Drawing.Size(448, 337);
            this.tabControl.TabIndex = 1002;
            appearance18.BackColor = System.Drawing.SystemColors.Control;
            ultraTab1.ActiveAppearance = appearance18;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Cópia em repositório";
            appearance19.BackColor = System.Drawing.SystemColors.Control;
            ultraTab2.ActiveAppearance = appearance19;
            appearance20.BackColor = System.Drawing.SystemColors.Control;
            ultraTab2.Appearance = appearance20;
            ultraTab2.TabPage = this.ultraTabPageControl14;
            ultraTab2.Text = "Relatório CSV";
            appearance21.BackColor = System.Drawing.SystemColors.Control;
            ultraTab3.ActiveAppearance = appearance21;
            ultraTab3.TabPage = this.ultraTabPageControl9;
            ultraTab3.Text = "Outros";
            this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3});
            // 
            // ultraTabSharedControlsPage3
            // 
            this.ultraTabSharedControlsPage3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage3.Name = "ultraTabSharedControlsPage3";
            this.ultraTabSharedControlsPage3.Size = new System.Drawing.Size(444, 311);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "icons8-edit-column-50.png");
            // 
            // ColdDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(472, 674);
            this.Controls.Add(this.groupOutros);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.btnSaveCompilar);
            this.Controls.Add(this.txtformid);
            this.Controls.Add(this.ultraLabel4);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColdDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Cold";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ColdDialog_FormClosing);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkForbidden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveDocsInEventFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkNullify)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUseDocKeyAsFileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkGeneratePdfXml)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaveFilesHierarchically)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtXmlPdfDirectory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkEvent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCanc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDocsAssociated)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSimplifiedNamespace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDanfeDacteDamfdfe)).EndInit();
            this.ultraTabPageControl14.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.ultraGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstColumnsToSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstSelectedColumns)).EndInit();
            this.ultraTabPageControl9.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkStoreDeliveryReceiptImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkFillEmailRecipientAutomatic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkStoreNullifyDocs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbExporFileFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsExportFileFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtExportFileFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBiInputPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtWebService)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txttablename)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtformid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtWSConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupOutros)).EndInit();
            this.groupOutros.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabControl)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtWebService;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtConnection;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private System.Windows.Forms.OpenFileDialog metadataDialog;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraButton btnGerenciar;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtformid;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txttablename;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraButton btnSelectConnection;
        private Infragistics.Win.Misc.UltraButton btnSaveCompilar;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraButton btnCreateWSConnection;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtWSConnection;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraButton btnBiInputPath;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBiInputPath;
        private System.Windows.Forms.FolderBrowserDialog directoryDialog;
        private Infragistics.Win.Misc.UltraGroupBox groupOutros;
        private System.Windows.Forms.FolderBrowserDialog xmlPdfDirectoryDialog;
        private Infragistics.Win.Misc.UltraLabel ultraLabel15;
        private System.Data.DataSet dsExportFileFormat;
        private System.Data.DataTable dtExportFileFormat;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbExporFileFormat;
        private System.Windows.Forms.ToolTip toolTip1;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl tabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private System.Windows.Forms.Panel panel2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSaveDocsInEventFolder;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkNullify;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkUseDocKeyAsFileName;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkGeneratePdfXml;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSaveFilesHierarchically;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtXmlPdfDirectory;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private Infragistics.Win.Misc.UltraButton btnXmlPdfDirectory;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEvent;
        private Infragistics.Win.Misc.UltraLabel ultraLabel13;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCanc;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkProc;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDocsAssociated;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSimplifiedNamespace;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDanfeDacteDamfdfe;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl9;
        private System.Windows.Forms.Panel panel3;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl14;
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkStoreNullifyDocs;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.UltraWinListView.UltraListView lstColumnsToSelect;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.UltraWinListView.UltraListView lstSelectedColumns;
        private Infragistics.Win.Misc.UltraButton btnRemoveColumn;
        private Infragistics.Win.Misc.UltraButton btnaddColumn;
        private System.Windows.Forms.ImageList imageList;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkForbidden;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkFillEmailRecipientAutomatic;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkStoreDeliveryReceiptImage;
    }
}
