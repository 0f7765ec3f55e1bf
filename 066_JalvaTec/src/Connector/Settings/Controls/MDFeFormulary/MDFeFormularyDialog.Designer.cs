namespace JalvaTec.Connector.Settings.Controls.MDFeFormulary
{
    partial class MDFeFormularyDialog
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance250 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance251 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDFeFormularyDialog));
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand28 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtAutomaticFields", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("value");
            Infragistics.Win.Appearance appearance252 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance253 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance254 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance255 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance256 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance257 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance258 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance259 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance260 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance261 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance262 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance263 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance264 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance265 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance266 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance267 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance268 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance269 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup15 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem13 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance270 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance271 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem14 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance272 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem15 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance273 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem16 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance274 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance275 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance276 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance277 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance278 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance279 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance280 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance281 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance282 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance283 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance284 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance285 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance286 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance287 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance288 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance289 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance290 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance291 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance292 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance293 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance294 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance295 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup16 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem17 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance296 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance297 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem18 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance298 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem19 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance299 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem20 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance300 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance301 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance302 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance303 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance304 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance305 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance306 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup17 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem21 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance307 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance308 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance309 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance310 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance311 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance312 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup18 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem22 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance313 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance314 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab9 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab10 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraLabel26 = new Infragistics.Win.Misc.UltraLabel();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel25 = new Infragistics.Win.Misc.UltraLabel();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAddAutomaticFields = new System.Windows.Forms.ToolStripButton();
            this.btnRemoveAutomaticFields = new System.Windows.Forms.ToolStripButton();
            this.automaticFieldsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.dataSet1 = new System.Data.DataSet();
            this.dtAutomaticFields = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gbAir = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtAirQtdItemsPage2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel34 = new Infragistics.Win.Misc.UltraLabel();
            this.txtAirQtdItemsPage1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel36 = new Infragistics.Win.Misc.UltraLabel();
            this.txtAirPage2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnAirPage2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
            this.txtAirPage1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnAirPage1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            this.gbAquaviary = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtAquaPage2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnAquaPage2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtAquaQtdItemsPage2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel22 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel23 = new Infragistics.Win.Misc.UltraLabel();
            this.txtAquaQtdItemsPage1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.txtAquaPage1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnAquaPage1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            this.gbFerroviary = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtFerPage2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtFerQtdItemsPage2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel27 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel28 = new Infragistics.Win.Misc.UltraLabel();
            this.txtFerQtdItemsPage1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.btnFerPage2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.txtFerPage1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnFerPage1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.gbRodoviary = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtRodQtdItemsSegPage2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.txtRodQtdItemsSegPage1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtRodPage2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnRodPage2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox33 = new Infragistics.Win.Misc.UltraGroupBox();
            this.txtRodQtdItemsPage2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel21 = new Infragistics.Win.Misc.UltraLabel();
            this.txtRodQtdItemsPage1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.txtRodPage1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.btnRodPage1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraExplorerBar1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabPageControl5 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel5 = new System.Windows.Forms.Panel();
            this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor1 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel24 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor2 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraGroupBox7 = new Infragistics.Win.Misc.UltraGroupBox();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl6 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel6 = new System.Windows.Forms.Panel();
            this.ultraGroupBox9 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox11 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel29 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel30 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTextEditor3 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel31 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor4 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel32 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox12 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox14 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel33 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor3 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel35 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor4 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTextEditor5 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton3 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel39 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor6 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton4 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel40 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox16 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox17 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel41 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor5 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel42 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor6 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTextEditor7 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton5 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel43 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor8 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton6 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel44 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox18 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBox19 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel45 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor7 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel46 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor8 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTextEditor9 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton7 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel47 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor10 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton8 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel48 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox20 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraNumericEditor9 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel49 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor11 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton9 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel50 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraExplorerBar4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.ultraTabPageControl7 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel7 = new System.Windows.Forms.Panel();
            this.ultraGroupBox21 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel51 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor10 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTextEditor12 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel52 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor11 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraButton10 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel53 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox22 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel54 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor12 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraNumericEditor13 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel55 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor13 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton11 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel56 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraExplorerBar5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.ultraTabPageControl8 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.panel8 = new System.Windows.Forms.Panel();
            this.ultraGroupBox23 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel57 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraNumericEditor14 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraTextEditor14 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton12 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel58 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox24 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraNumericEditor15 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel59 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraTextEditor15 = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraButton13 = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel60 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraExplorerBar6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.miniToolStrip = new System.Windows.Forms.ToolStrip();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabPageControl1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.automaticFieldsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAutomaticFields)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbAir)).BeginInit();
            this.gbAir.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
            this.ultraGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAirQtdItemsPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAirQtdItemsPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAirPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAirPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbAquaviary)).BeginInit();
            this.gbAquaviary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAquaPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAquaQtdItemsPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAquaQtdItemsPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAquaPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbFerroviary)).BeginInit();
            this.gbFerroviary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFerPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFerQtdItemsPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFerQtdItemsPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFerPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbRodoviary)).BeginInit();
            this.gbRodoviary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRodQtdItemsSegPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRodQtdItemsSegPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRodPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox33)).BeginInit();
            this.ultraGroupBox33.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRodQtdItemsPage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRodQtdItemsPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRodPage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).BeginInit();
            this.ultraTabPageControl5.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).BeginInit();
            this.ultraGroupBox7.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.ultraTabPageControl6.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).BeginInit();
            this.ultraGroupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox11)).BeginInit();
            this.ultraGroupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox12)).BeginInit();
            this.ultraGroupBox12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox14)).BeginInit();
            this.ultraGroupBox14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox16)).BeginInit();
            this.ultraGroupBox16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox17)).BeginInit();
            this.ultraGroupBox17.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox18)).BeginInit();
            this.ultraGroupBox18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox19)).BeginInit();
            this.ultraGroupBox19.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox20)).BeginInit();
            this.ultraGroupBox20.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar4)).BeginInit();
            this.ultraTabPageControl7.SuspendLayout();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox21)).BeginInit();
            this.ultraGroupBox21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox22)).BeginInit();
            this.ultraGroupBox22.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar5)).BeginInit();
            this.ultraTabPageControl8.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox23)).BeginInit();
            this.ultraGroupBox23.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox24)).BeginInit();
            this.ultraGroupBox24.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.panel1);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(1610, 562);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ultraLabel26);
            this.panel1.Controls.Add(this.txtId);
            this.panel1.Controls.Add(this.ultraLabel25);
            this.panel1.Controls.Add(this.txtName);
            this.panel1.Controls.Add(this.ultraGroupBox2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1610, 562);
            this.panel1.TabIndex = 61;
            // 
            // ultraLabel26
            // 
            this.ultraLabel26.AutoSize = true;
            this.ultraLabel26.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel26.Name = "ultraLabel26";
            this.ultraLabel26.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel26.TabIndex = 65;
            this.ultraLabel26.Text = "Id:";
            // 
            // txtId
            // 
            appearance250.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.Appearance = appearance250;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Location = new System.Drawing.Point(65, 9);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(75, 21);
            this.txtId.TabIndex = 64;
            // 
            // ultraLabel25
            // 
            this.ultraLabel25.AutoSize = true;
            this.ultraLabel25.Location = new System.Drawing.Point(11, 39);
            this.ultraLabel25.Name = "ultraLabel25";
            this.ultraLabel25.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel25.TabIndex = 63;
            this.ultraLabel25.Text = "Nome:";
            // 
            // txtName
            // 
            appearance251.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance251;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(65, 36);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(272, 21);
            this.txtName.TabIndex = 0;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
            this.ultraGroupBox2.Controls.Add(this.toolStrip1);
            this.ultraGroupBox2.Controls.Add(this.automaticFieldsGrid);
            this.ultraGroupBox2.Location = new System.Drawing.Point(9, 63);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(657, 293);
            this.ultraGroupBox2.TabIndex = 1;
            this.ultraGroupBox2.Text = "Campos Automáticos:";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddAutomaticFields,
            this.btnRemoveAutomaticFields});
            this.toolStrip1.Location = new System.Drawing.Point(1, 16);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(655, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAddAutomaticFields
            // 
            this.btnAddAutomaticFields.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddAutomaticFields.Image = ((System.Drawing.Image)(resources.GetObject("btnAddAutomaticFields.Image")));
            this.btnAddAutomaticFields.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddAutomaticFields.Name = "btnAddAutomaticFields";
            this.btnAddAutomaticFields.Size = new System.Drawing.Size(23, 22);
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
            this.btnRemoveAutomaticFields.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveAutomaticFields.Text = "Remover";
            this.btnRemoveAutomaticFields.Click += new System.EventHandler(this.btnRemoveAutomaticFields_Click);
            // 
            // automaticFieldsGrid
            // 
            this.automaticFieldsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.automaticFieldsGrid.DataMember = "dtAutomaticFields";
            this.automaticFieldsGrid.DataSource = this.dataSet1;
            appearance7.Image = ((object)(resources.GetObject("appearance3.Image")));
            this.automaticFieldsGrid.DisplayLayout.AddNewBox.ButtonAppearance = appearance7;
            this.automaticFieldsGrid.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            this.automaticFieldsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridBand28.AddButtonCaption = "Campos automáticos";
            ultraGridBand28.AddButtonToolTipText = "Adicionar campos automáticos no job do Forms";
            ultraGridColumn35.Header.VisiblePosition = 0;
            ultraGridColumn36.Header.VisiblePosition = 1;
            ultraGridBand28.Columns.AddRange(new object[] {
            ultraGridColumn35,
            ultraGridColumn36});
            this.automaticFieldsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand28);
            this.automaticFieldsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.AutoEdit;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.automaticFieldsGrid.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.automaticFieldsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.automaticFieldsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.automaticFieldsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.automaticFieldsGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.automaticFieldsGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.automaticFieldsGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.automaticFieldsGrid.Location = new System.Drawing.Point(1, 44);
            this.automaticFieldsGrid.Name = "automaticFieldsGrid";
            this.automaticFieldsGrid.Size = new System.Drawing.Size(652, 249);
            this.automaticFieldsGrid.TabIndex = 1;
            this.automaticFieldsGrid.Text = "ultraGrid1";
            this.automaticFieldsGrid.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.automaticFieldsGrid_BeforeCellUpdate);
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dtAutomaticFields});
            // 
            // dtAutomaticFields
            // 
            this.dtAutomaticFields.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2});
            this.dtAutomaticFields.TableName = "dtAutomaticFields";
            // 
            // dataColumn1
            // 
            this.dataColumn1.Caption = "Nome";
            this.dataColumn1.ColumnName = "name";
            // 
            // dataColumn2
            // 
            this.dataColumn2.Caption = "Valor";
            this.dataColumn2.ColumnName = "value";
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.panel2);
            this.ultraTabPageControl2.Controls.Add(this.ultraExplorerBar1);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(1, 23);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(1610, 562);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gbAir);
            this.panel2.Controls.Add(this.gbAquaviary);
            this.panel2.Controls.Add(this.gbFerroviary);
            this.panel2.Controls.Add(this.gbRodoviary);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(199, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1411, 562);
            this.panel2.TabIndex = 1;
            // 
            // gbAir
            // 
            this.gbAir.Controls.Add(this.ultraGroupBox4);
            this.gbAir.Controls.Add(this.txtAirPage2);
            this.gbAir.Controls.Add(this.btnAirPage2);
            this.gbAir.Controls.Add(this.ultraLabel15);
            this.gbAir.Controls.Add(this.txtAirPage1);
            this.gbAir.Controls.Add(this.btnAirPage1);
            this.gbAir.Controls.Add(this.ultraLabel16);
            this.gbAir.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gbAir.Location = new System.Drawing.Point(473, 9);
            this.gbAir.Name = "gbAir";
            this.gbAir.Size = new System.Drawing.Size(446, 173);
            this.gbAir.TabIndex = 68;
            this.gbAir.Text = "Aéreo";
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
            this.ultraGroupBox4.Controls.Add(this.txtAirQtdItemsPage2);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel34);
            this.ultraGroupBox4.Controls.Add(this.txtAirQtdItemsPage1);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel36);
            this.ultraGroupBox4.Location = new System.Drawing.Point(6, 86);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(434, 80);
            this.ultraGroupBox4.TabIndex = 71;
            this.ultraGroupBox4.Text = "Número de documentos originários";
            // 
            // txtAirQtdItemsPage2
            // 
            appearance252.BackColor = System.Drawing.Color.White;
            this.txtAirQtdItemsPage2.Appearance = appearance252;
            this.txtAirQtdItemsPage2.BackColor = System.Drawing.Color.White;
            this.txtAirQtdItemsPage2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtAirQtdItemsPage2.Location = new System.Drawing.Point(88, 51);
            this.txtAirQtdItemsPage2.MaskInput = "nnn";
            this.txtAirQtdItemsPage2.Name = "txtAirQtdItemsPage2";
            this.txtAirQtdItemsPage2.Nullable = true;
            this.txtAirQtdItemsPage2.PromptChar = ' ';
            this.txtAirQtdItemsPage2.Size = new System.Drawing.Size(61, 21);
            this.txtAirQtdItemsPage2.TabIndex = 73;
            this.txtAirQtdItemsPage2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel34
            // 
            this.ultraLabel34.AutoSize = true;
            this.ultraLabel34.Location = new System.Drawing.Point(5, 55);
            this.ultraLabel34.Name = "ultraLabel34";
            this.ultraLabel34.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel34.TabIndex = 69;
            this.ultraLabel34.Text = "2ª página:";
            // 
            // txtAirQtdItemsPage1
            // 
            appearance253.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtAirQtdItemsPage1.Appearance = appearance253;
            this.txtAirQtdItemsPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtAirQtdItemsPage1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtAirQtdItemsPage1.Location = new System.Drawing.Point(88, 24);
            this.txtAirQtdItemsPage1.MaskInput = "nnn";
            this.txtAirQtdItemsPage1.Name = "txtAirQtdItemsPage1";
            this.txtAirQtdItemsPage1.PromptChar = ' ';
            this.txtAirQtdItemsPage1.Size = new System.Drawing.Size(61, 21);
            this.txtAirQtdItemsPage1.TabIndex = 63;
            this.txtAirQtdItemsPage1.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel36
            // 
            this.ultraLabel36.AutoSize = true;
            this.ultraLabel36.Location = new System.Drawing.Point(5, 28);
            this.ultraLabel36.Name = "ultraLabel36";
            this.ultraLabel36.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel36.TabIndex = 68;
            this.ultraLabel36.Text = "1ª página:";
            // 
            // txtAirPage2
            // 
            appearance254.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance254.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtAirPage2.Appearance = appearance254;
            this.txtAirPage2.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtAirPage2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtAirPage2.Location = new System.Drawing.Point(94, 54);
            this.txtAirPage2.Name = "txtAirPage2";
            this.txtAirPage2.ReadOnly = true;
            this.txtAirPage2.Size = new System.Drawing.Size(269, 21);
            this.txtAirPage2.TabIndex = 62;
            this.txtAirPage2.TabStop = false;
            this.txtAirPage2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnAirPage2
            // 
            this.btnAirPage2.Location = new System.Drawing.Point(370, 52);
            this.btnAirPage2.Name = "btnAirPage2";
            this.btnAirPage2.Size = new System.Drawing.Size(61, 24);
            this.btnAirPage2.TabIndex = 61;
            this.btnAirPage2.Text = "Procurar";
            this.btnAirPage2.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel15
            // 
            this.ultraLabel15.AutoSize = true;
            this.ultraLabel15.Location = new System.Drawing.Point(11, 58);
            this.ultraLabel15.Name = "ultraLabel15";
            this.ultraLabel15.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel15.TabIndex = 60;
            this.ultraLabel15.Text = "2ª página:";
            // 
            // txtAirPage1
            // 
            appearance255.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance255.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtAirPage1.Appearance = appearance255;
            this.txtAirPage1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtAirPage1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtAirPage1.Location = new System.Drawing.Point(94, 24);
            this.txtAirPage1.Name = "txtAirPage1";
            this.txtAirPage1.ReadOnly = true;
            this.txtAirPage1.Size = new System.Drawing.Size(269, 21);
            this.txtAirPage1.TabIndex = 51;
            this.txtAirPage1.TabStop = false;
            this.txtAirPage1.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnAirPage1
            // 
            this.btnAirPage1.Location = new System.Drawing.Point(370, 22);
            this.btnAirPage1.Name = "btnAirPage1";
            this.btnAirPage1.Size = new System.Drawing.Size(61, 24);
            this.btnAirPage1.TabIndex = 50;
            this.btnAirPage1.Text = "Procurar";
            this.btnAirPage1.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel16
            // 
            this.ultraLabel16.AutoSize = true;
            this.ultraLabel16.Location = new System.Drawing.Point(11, 27);
            this.ultraLabel16.Name = "ultraLabel16";
            this.ultraLabel16.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel16.TabIndex = 49;
            this.ultraLabel16.Text = "1ª página:";
            // 
            // gbAquaviary
            // 
            this.gbAquaviary.Controls.Add(this.txtAquaPage2);
            this.gbAquaviary.Controls.Add(this.btnAquaPage2);
            this.gbAquaviary.Controls.Add(this.ultraGroupBox1);
            this.gbAquaviary.Controls.Add(this.ultraLabel11);
            this.gbAquaviary.Controls.Add(this.txtAquaPage1);
            this.gbAquaviary.Controls.Add(this.btnAquaPage1);
            this.gbAquaviary.Controls.Add(this.ultraLabel12);
            this.gbAquaviary.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gbAquaviary.Location = new System.Drawing.Point(473, 188);
            this.gbAquaviary.Name = "gbAquaviary";
            this.gbAquaviary.Size = new System.Drawing.Size(446, 173);
            this.gbAquaviary.TabIndex = 68;
            this.gbAquaviary.Text = "Aquaviário";
            // 
            // txtAquaPage2
            // 
            appearance256.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance256.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtAquaPage2.Appearance = appearance256;
            this.txtAquaPage2.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtAquaPage2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtAquaPage2.Location = new System.Drawing.Point(94, 54);
            this.txtAquaPage2.Name = "txtAquaPage2";
            this.txtAquaPage2.ReadOnly = true;
            this.txtAquaPage2.Size = new System.Drawing.Size(269, 21);
            this.txtAquaPage2.TabIndex = 62;
            this.txtAquaPage2.TabStop = false;
            this.txtAquaPage2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnAquaPage2
            // 
            this.btnAquaPage2.Location = new System.Drawing.Point(370, 52);
            this.btnAquaPage2.Name = "btnAquaPage2";
            this.btnAquaPage2.Size = new System.Drawing.Size(61, 24);
            this.btnAquaPage2.TabIndex = 61;
            this.btnAquaPage2.Text = "Procurar";
            this.btnAquaPage2.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
            this.ultraGroupBox1.Controls.Add(this.txtAquaQtdItemsPage2);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel22);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel23);
            this.ultraGroupBox1.Controls.Add(this.txtAquaQtdItemsPage1);
            this.ultraGroupBox1.Location = new System.Drawing.Point(6, 86);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(432, 80);
            this.ultraGroupBox1.TabIndex = 70;
            this.ultraGroupBox1.Text = "Número de documentos originários";
            // 
            // txtAquaQtdItemsPage2
            // 
            appearance257.BackColor = System.Drawing.Color.White;
            this.txtAquaQtdItemsPage2.Appearance = appearance257;
            this.txtAquaQtdItemsPage2.BackColor = System.Drawing.Color.White;
            this.txtAquaQtdItemsPage2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtAquaQtdItemsPage2.Location = new System.Drawing.Point(88, 51);
            this.txtAquaQtdItemsPage2.MaskInput = "nnn";
            this.txtAquaQtdItemsPage2.Name = "txtAquaQtdItemsPage2";
            this.txtAquaQtdItemsPage2.Nullable = true;
            this.txtAquaQtdItemsPage2.PromptChar = ' ';
            this.txtAquaQtdItemsPage2.Size = new System.Drawing.Size(61, 21);
            this.txtAquaQtdItemsPage2.TabIndex = 72;
            this.txtAquaQtdItemsPage2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel22
            // 
            this.ultraLabel22.AutoSize = true;
            this.ultraLabel22.Location = new System.Drawing.Point(5, 55);
            this.ultraLabel22.Name = "ultraLabel22";
            this.ultraLabel22.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel22.TabIndex = 69;
            this.ultraLabel22.Text = "2ª página:";
            // 
            // ultraLabel23
            // 
            this.ultraLabel23.AutoSize = true;
            this.ultraLabel23.Location = new System.Drawing.Point(5, 28);
            this.ultraLabel23.Name = "ultraLabel23";
            this.ultraLabel23.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel23.TabIndex = 68;
            this.ultraLabel23.Text = "1ª página:";
            // 
            // txtAquaQtdItemsPage1
            // 
            appearance258.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtAquaQtdItemsPage1.Appearance = appearance258;
            this.txtAquaQtdItemsPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtAquaQtdItemsPage1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtAquaQtdItemsPage1.Location = new System.Drawing.Point(88, 24);
            this.txtAquaQtdItemsPage1.MaskInput = "nnn";
            this.txtAquaQtdItemsPage1.Name = "txtAquaQtdItemsPage1";
            this.txtAquaQtdItemsPage1.PromptChar = ' ';
            this.txtAquaQtdItemsPage1.Size = new System.Drawing.Size(61, 21);
            this.txtAquaQtdItemsPage1.TabIndex = 63;
            this.txtAquaQtdItemsPage1.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel11
            // 
            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.Location = new System.Drawing.Point(11, 58);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel11.TabIndex = 60;
            this.ultraLabel11.Text = "2ª página:";
            // 
            // txtAquaPage1
            // 
            appearance259.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance259.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtAquaPage1.Appearance = appearance259;
            this.txtAquaPage1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtAquaPage1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtAquaPage1.Location = new System.Drawing.Point(94, 24);
            this.txtAquaPage1.Name = "txtAquaPage1";
            this.txtAquaPage1.ReadOnly = true;
            this.txtAquaPage1.Size = new System.Drawing.Size(269, 21);
            this.txtAquaPage1.TabIndex = 51;
            this.txtAquaPage1.TabStop = false;
            this.txtAquaPage1.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnAquaPage1
            // 
            this.btnAquaPage1.Location = new System.Drawing.Point(370, 22);
            this.btnAquaPage1.Name = "btnAquaPage1";
            this.btnAquaPage1.Size = new System.Drawing.Size(61, 24);
            this.btnAquaPage1.TabIndex = 50;
            this.btnAquaPage1.Text = "Procurar";
            this.btnAquaPage1.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel12
            // 
            this.ultraLabel12.AutoSize = true;
            this.ultraLabel12.Location = new System.Drawing.Point(11, 27);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel12.TabIndex = 49;
            this.ultraLabel12.Text = "1ª página:";
            // 
            // gbFerroviary
            // 
            this.gbFerroviary.Controls.Add(this.txtFerPage2);
            this.gbFerroviary.Controls.Add(this.ultraGroupBox3);
            this.gbFerroviary.Controls.Add(this.btnFerPage2);
            this.gbFerroviary.Controls.Add(this.ultraLabel7);
            this.gbFerroviary.Controls.Add(this.txtFerPage1);
            this.gbFerroviary.Controls.Add(this.btnFerPage1);
            this.gbFerroviary.Controls.Add(this.ultraLabel8);
            this.gbFerroviary.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gbFerroviary.Location = new System.Drawing.Point(6, 291);
            this.gbFerroviary.Name = "gbFerroviary";
            this.gbFerroviary.Size = new System.Drawing.Size(446, 173);
            this.gbFerroviary.TabIndex = 68;
            this.gbFerroviary.Text = "Ferroviário";
            // 
            // txtFerPage2
            // 
            appearance260.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance260.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtFerPage2.Appearance = appearance260;
            this.txtFerPage2.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFerPage2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFerPage2.Location = new System.Drawing.Point(94, 54);
            this.txtFerPage2.Name = "txtFerPage2";
            this.txtFerPage2.ReadOnly = true;
            this.txtFerPage2.Size = new System.Drawing.Size(269, 21);
            this.txtFerPage2.TabIndex = 62;
            this.txtFerPage2.TabStop = false;
            this.txtFerPage2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
            this.ultraGroupBox3.Controls.Add(this.txtFerQtdItemsPage2);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel27);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel28);
            this.ultraGroupBox3.Controls.Add(this.txtFerQtdItemsPage1);
            this.ultraGroupBox3.Location = new System.Drawing.Point(6, 86);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(434, 80);
            this.ultraGroupBox3.TabIndex = 70;
            this.ultraGroupBox3.Text = "Número de documentos originários";
            // 
            // txtFerQtdItemsPage2
            // 
            appearance261.BackColor = System.Drawing.Color.White;
            this.txtFerQtdItemsPage2.Appearance = appearance261;
            this.txtFerQtdItemsPage2.BackColor = System.Drawing.Color.White;
            this.txtFerQtdItemsPage2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFerQtdItemsPage2.Location = new System.Drawing.Point(88, 51);
            this.txtFerQtdItemsPage2.MaskInput = "nnn";
            this.txtFerQtdItemsPage2.Name = "txtFerQtdItemsPage2";
            this.txtFerQtdItemsPage2.Nullable = true;
            this.txtFerQtdItemsPage2.PromptChar = ' ';
            this.txtFerQtdItemsPage2.Size = new System.Drawing.Size(61, 21);
            this.txtFerQtdItemsPage2.TabIndex = 70;
            this.txtFerQtdItemsPage2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel27
            // 
            this.ultraLabel27.AutoSize = true;
            this.ultraLabel27.Location = new System.Drawing.Point(5, 55);
            this.ultraLabel27.Name = "ultraLabel27";
            this.ultraLabel27.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel27.TabIndex = 69;
            this.ultraLabel27.Text = "2ª página:";
            // 
            // ultraLabel28
            // 
            this.ultraLabel28.AutoSize = true;
            this.ultraLabel28.Location = new System.Drawing.Point(5, 28);
            this.ultraLabel28.Name = "ultraLabel28";
            this.ultraLabel28.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel28.TabIndex = 68;
            this.ultraLabel28.Text = "1ª página:";
            // 
            // txtFerQtdItemsPage1
            // 
            appearance262.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtFerQtdItemsPage1.Appearance = appearance262;
            this.txtFerQtdItemsPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtFerQtdItemsPage1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFerQtdItemsPage1.Location = new System.Drawing.Point(88, 24);
            this.txtFerQtdItemsPage1.MaskInput = "nnn";
            this.txtFerQtdItemsPage1.Name = "txtFerQtdItemsPage1";
            this.txtFerQtdItemsPage1.PromptChar = ' ';
            this.txtFerQtdItemsPage1.Size = new System.Drawing.Size(61, 21);
            this.txtFerQtdItemsPage1.TabIndex = 63;
            this.txtFerQtdItemsPage1.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnFerPage2
            // 
            this.btnFerPage2.Location = new System.Drawing.Point(370, 52);
            this.btnFerPage2.Name = "btnFerPage2";
            this.btnFerPage2.Size = new System.Drawing.Size(61, 24);
            this.btnFerPage2.TabIndex = 61;
            this.btnFerPage2.Text = "Procurar";
            this.btnFerPage2.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(11, 58);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel7.TabIndex = 60;
            this.ultraLabel7.Text = "2ª página:";
            // 
            // txtFerPage1
            // 
            appearance263.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance263.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtFerPage1.Appearance = appearance263;
            this.txtFerPage1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFerPage1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFerPage1.Location = new System.Drawing.Point(94, 24);
            this.txtFerPage1.Name = "txtFerPage1";
            this.txtFerPage1.ReadOnly = true;
            this.txtFerPage1.Size = new System.Drawing.Size(269, 21);
            this.txtFerPage1.TabIndex = 51;
            this.txtFerPage1.TabStop = false;
            this.txtFerPage1.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnFerPage1
            // 
            this.btnFerPage1.Location = new System.Drawing.Point(370, 22);
            this.btnFerPage1.Name = "btnFerPage1";
            this.btnFerPage1.Size = new System.Drawing.Size(61, 24);
            this.btnFerPage1.TabIndex = 50;
            this.btnFerPage1.Text = "Procurar";
            this.btnFerPage1.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(11, 27);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel8.TabIndex = 49;
            this.ultraLabel8.Text = "1ª página:";
            // 
            // gbRodoviary
            // 
            this.gbRodoviary.Controls.Add(this.ultraGroupBox5);
            this.gbRodoviary.Controls.Add(this.txtRodPage2);
            this.gbRodoviary.Controls.Add(this.btnRodPage2);
            this.gbRodoviary.Controls.Add(this.ultraLabel4);
            this.gbRodoviary.Controls.Add(this.ultraGroupBox33);
            this.gbRodoviary.Controls.Add(this.txtRodPage1);
            this.gbRodoviary.Controls.Add(this.btnRodPage1);
            this.gbRodoviary.Controls.Add(this.ultraLabel5);
            this.gbRodoviary.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gbRodoviary.Location = new System.Drawing.Point(6, 9);
            this.gbRodoviary.Name = "gbRodoviary";
            this.gbRodoviary.Size = new System.Drawing.Size(446, 276);
            this.gbRodoviary.TabIndex = 67;
            this.gbRodoviary.Text = "Rodoviário";
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
            this.ultraGroupBox5.Controls.Add(this.txtRodQtdItemsSegPage2);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox5.Controls.Add(this.txtRodQtdItemsSegPage1);
            this.ultraGroupBox5.Location = new System.Drawing.Point(7, 179);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(436, 80);
            this.ultraGroupBox5.TabIndex = 70;
            this.ultraGroupBox5.Text = "Número de itens de seguro da carga";
            // 
            // txtRodQtdItemsSegPage2
            // 
            appearance264.BackColor = System.Drawing.Color.White;
            this.txtRodQtdItemsSegPage2.Appearance = appearance264;
            this.txtRodQtdItemsSegPage2.BackColor = System.Drawing.Color.White;
            this.txtRodQtdItemsSegPage2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRodQtdItemsSegPage2.Location = new System.Drawing.Point(88, 51);
            this.txtRodQtdItemsSegPage2.MaskInput = "nnn";
            this.txtRodQtdItemsSegPage2.Name = "txtRodQtdItemsSegPage2";
            this.txtRodQtdItemsSegPage2.Nullable = true;
            this.txtRodQtdItemsSegPage2.PromptChar = ' ';
            this.txtRodQtdItemsSegPage2.Size = new System.Drawing.Size(61, 21);
            this.txtRodQtdItemsSegPage2.TabIndex = 69;
            this.txtRodQtdItemsSegPage2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(5, 55);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel1.TabIndex = 69;
            this.ultraLabel1.Text = "2ª página:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(5, 28);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel2.TabIndex = 68;
            this.ultraLabel2.Text = "1ª página:";
            // 
            // txtRodQtdItemsSegPage1
            // 
            appearance265.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtRodQtdItemsSegPage1.Appearance = appearance265;
            this.txtRodQtdItemsSegPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtRodQtdItemsSegPage1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRodQtdItemsSegPage1.Location = new System.Drawing.Point(88, 24);
            this.txtRodQtdItemsSegPage1.MaskInput = "nnn";
            this.txtRodQtdItemsSegPage1.Name = "txtRodQtdItemsSegPage1";
            this.txtRodQtdItemsSegPage1.Nullable = true;
            this.txtRodQtdItemsSegPage1.PromptChar = ' ';
            this.txtRodQtdItemsSegPage1.Size = new System.Drawing.Size(61, 21);
            this.txtRodQtdItemsSegPage1.TabIndex = 63;
            this.txtRodQtdItemsSegPage1.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtRodPage2
            // 
            appearance266.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance266.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtRodPage2.Appearance = appearance266;
            this.txtRodPage2.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtRodPage2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRodPage2.Location = new System.Drawing.Point(94, 54);
            this.txtRodPage2.Name = "txtRodPage2";
            this.txtRodPage2.ReadOnly = true;
            this.txtRodPage2.Size = new System.Drawing.Size(269, 21);
            this.txtRodPage2.TabIndex = 62;
            this.txtRodPage2.TabStop = false;
            this.txtRodPage2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnRodPage2
            // 
            this.btnRodPage2.Location = new System.Drawing.Point(370, 52);
            this.btnRodPage2.Name = "btnRodPage2";
            this.btnRodPage2.Size = new System.Drawing.Size(61, 24);
            this.btnRodPage2.TabIndex = 61;
            this.btnRodPage2.Text = "Procurar";
            this.btnRodPage2.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(11, 58);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel4.TabIndex = 60;
            this.ultraLabel4.Text = "2ª página:";
            // 
            // ultraGroupBox33
            // 
            this.ultraGroupBox33.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
            this.ultraGroupBox33.Controls.Add(this.txtRodQtdItemsPage2);
            this.ultraGroupBox33.Controls.Add(this.ultraLabel19);
            this.ultraGroupBox33.Controls.Add(this.ultraLabel21);
            this.ultraGroupBox33.Controls.Add(this.txtRodQtdItemsPage1);
            this.ultraGroupBox33.Location = new System.Drawing.Point(6, 86);
            this.ultraGroupBox33.Name = "ultraGroupBox33";
            this.ultraGroupBox33.Size = new System.Drawing.Size(436, 80);
            this.ultraGroupBox33.TabIndex = 69;
            this.ultraGroupBox33.Text = "Número de documentos originários";
            // 
            // txtRodQtdItemsPage2
            // 
            appearance267.BackColor = System.Drawing.Color.White;
            this.txtRodQtdItemsPage2.Appearance = appearance267;
            this.txtRodQtdItemsPage2.BackColor = System.Drawing.Color.White;
            this.txtRodQtdItemsPage2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRodQtdItemsPage2.Location = new System.Drawing.Point(88, 51);
            this.txtRodQtdItemsPage2.MaskInput = "nnn";
            this.txtRodQtdItemsPage2.Name = "txtRodQtdItemsPage2";
            this.txtRodQtdItemsPage2.Nullable = true;
            this.txtRodQtdItemsPage2.PromptChar = ' ';
            this.txtRodQtdItemsPage2.Size = new System.Drawing.Size(61, 21);
            this.txtRodQtdItemsPage2.TabIndex = 69;
            this.txtRodQtdItemsPage2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel19
            // 
            this.ultraLabel19.AutoSize = true;
            this.ultraLabel19.Location = new System.Drawing.Point(5, 55);
            this.ultraLabel19.Name = "ultraLabel19";
            this.ultraLabel19.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel19.TabIndex = 69;
            this.ultraLabel19.Text = "2ª página:";
            // 
            // ultraLabel21
            // 
            this.ultraLabel21.AutoSize = true;
            this.ultraLabel21.Location = new System.Drawing.Point(5, 28);
            this.ultraLabel21.Name = "ultraLabel21";
            this.ultraLabel21.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel21.TabIndex = 68;
            this.ultraLabel21.Text = "1ª página:";
            // 
            // txtRodQtdItemsPage1
            // 
            appearance268.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtRodQtdItemsPage1.Appearance = appearance268;
            this.txtRodQtdItemsPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtRodQtdItemsPage1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRodQtdItemsPage1.Location = new System.Drawing.Point(88, 24);
            this.txtRodQtdItemsPage1.MaskInput = "nnn";
            this.txtRodQtdItemsPage1.Name = "txtRodQtdItemsPage1";
            this.txtRodQtdItemsPage1.Nullable = true;
            this.txtRodQtdItemsPage1.PromptChar = ' ';
            this.txtRodQtdItemsPage1.Size = new System.Drawing.Size(61, 21);
            this.txtRodQtdItemsPage1.TabIndex = 63;
            this.txtRodQtdItemsPage1.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtRodPage1
            // 
            appearance269.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance269.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtRodPage1.Appearance = appearance269;
            this.txtRodPage1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtRodPage1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtRodPage1.Location = new System.Drawing.Point(94, 24);
            this.txtRodPage1.Name = "txtRodPage1";
            this.txtRodPage1.ReadOnly = true;
            this.txtRodPage1.Size = new System.Drawing.Size(269, 21);
            this.txtRodPage1.TabIndex = 51;
            this.txtRodPage1.TabStop = false;
            this.txtRodPage1.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnRodPage1
            // 
            this.btnRodPage1.Location = new System.Drawing.Point(370, 22);
            this.btnRodPage1.Name = "btnRodPage1";
            this.btnRodPage1.Size = new System.Drawing.Size(61, 24);
            this.btnRodPage1.TabIndex = 50;
            this.btnRodPage1.Text = "Procurar";
            this.btnRodPage1.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(11, 27);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(55, 14);
            this.ultraLabel5.TabIndex = 49;
            this.ultraLabel5.Text = "1ª página:";
            // 
            // ultraExplorerBar1
            // 
            this.ultraExplorerBar1.Dock = System.Windows.Forms.DockStyle.Left;
            ultraExplorerBarItem13.Checked = true;
            ultraExplorerBarItem13.Key = "rodoviary.dataentry";
            appearance270.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.CargaFechada;
            appearance270.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.Item;
            ultraExplorerBarItem13.Settings.AppearancesLarge.Appearance = appearance270;
            appearance271.Image = ((object)(resources.GetObject("appearance33.Image")));
            ultraExplorerBarItem13.Settings.AppearancesSmall.Appearance = appearance271;
            ultraExplorerBarItem13.Text = "Rodoviário";
            ultraExplorerBarItem14.Key = "ferroviary.dataentry";
            appearance272.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.modelo3;
            ultraExplorerBarItem14.Settings.AppearancesLarge.Appearance = appearance272;
            ultraExplorerBarItem14.Text = "Ferroviário";
            ultraExplorerBarItem15.Key = "aquaviary.dataentry";
            appearance273.Image = ((object)(resources.GetObject("appearance35.Image")));
            ultraExplorerBarItem15.Settings.AppearancesLarge.Appearance = appearance273;
            ultraExplorerBarItem15.Text = "Aquaviário";
            ultraExplorerBarItem16.Key = "air.dataentry";
            appearance274.Image = ((object)(resources.GetObject("appearance36.Image")));
            ultraExplorerBarItem16.Settings.AppearancesLarge.Appearance = appearance274;
            ultraExplorerBarItem16.Text = "Aéreo";
            ultraExplorerBarGroup15.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem13,
            ultraExplorerBarItem14,
            ultraExplorerBarItem15,
            ultraExplorerBarItem16});
            ultraExplorerBarGroup15.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup15.Text = "";
            this.ultraExplorerBar1.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup15});
            this.ultraExplorerBar1.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBar1.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ExplorerBarNavigationPane;
            this.ultraExplorerBar1.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.FlatImageAndText;
            this.ultraExplorerBar1.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBar1.Name = "ultraExplorerBar1";
            this.ultraExplorerBar1.Size = new System.Drawing.Size(199, 562);
            this.ultraExplorerBar1.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.ExplorerBar;
            this.ultraExplorerBar1.TabIndex = 0;
            this.ultraExplorerBar1.ItemCheckStateChanging += new Infragistics.Win.UltraWinExplorerBar.ItemCheckStateChangingEventHandler(this.ultraExplorerBar1_ItemCheckStateChanging);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(1009, 598);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(61, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSave.Location = new System.Drawing.Point(1076, 598);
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
            appearance275.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor1.Appearance = appearance275;
            this.ultraTextEditor1.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            appearance276.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraTextEditor2.Appearance = appearance276;
            this.ultraTextEditor2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraTextEditor2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraTextEditor2.Location = new System.Drawing.Point(65, 36);
            this.ultraTextEditor2.Name = "ultraTextEditor2";
            this.ultraTextEditor2.Size = new System.Drawing.Size(272, 21);
            this.ultraTextEditor2.TabIndex = 62;
            // 
            // ultraGroupBox7
            // 
            this.ultraGroupBox7.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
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
            appearance277.Image = ((object)(resources.GetObject("appearance74.Image")));
            this.ultraGrid1.DisplayLayout.AddNewBox.ButtonAppearance = appearance277;
            this.ultraGrid1.DisplayLayout.AddNewBox.Prompt = "Adicionar ...";
            this.ultraGrid1.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid1.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.AutoEdit;
            this.ultraGrid1.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.Yes;
            this.ultraGrid1.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid1.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.ultraGrid1.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ExtendFirstColumn;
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
            this.ultraGroupBox9.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
            this.ultraGroupBox9.Controls.Add(this.ultraGroupBox11);
            this.ultraGroupBox9.Controls.Add(this.ultraTextEditor3);
            this.ultraGroupBox9.Controls.Add(this.ultraButton1);
            this.ultraGroupBox9.Controls.Add(this.ultraLabel31);
            this.ultraGroupBox9.Controls.Add(this.ultraTextEditor4);
            this.ultraGroupBox9.Controls.Add(this.ultraButton2);
            this.ultraGroupBox9.Controls.Add(this.ultraLabel32);
            this.ultraGroupBox9.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox9.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox9.Name = "ultraGroupBox9";
            this.ultraGroupBox9.Size = new System.Drawing.Size(450, 137);
            this.ultraGroupBox9.TabIndex = 2;
            this.ultraGroupBox9.Text = "Carga perigosa";
            // 
            // ultraGroupBox11
            // 
            this.ultraGroupBox11.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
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
            appearance278.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor1.Appearance = appearance278;
            this.ultraNumericEditor1.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            appearance279.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor2.Appearance = appearance279;
            this.ultraNumericEditor2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            appearance280.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance280.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor3.Appearance = appearance280;
            this.ultraTextEditor3.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor3.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            appearance281.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance281.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor4.Appearance = appearance281;
            this.ultraTextEditor4.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor4.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            this.ultraGroupBox12.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
            this.ultraGroupBox12.Controls.Add(this.ultraGroupBox14);
            this.ultraGroupBox12.Controls.Add(this.ultraTextEditor5);
            this.ultraGroupBox12.Controls.Add(this.ultraButton3);
            this.ultraGroupBox12.Controls.Add(this.ultraLabel39);
            this.ultraGroupBox12.Controls.Add(this.ultraTextEditor6);
            this.ultraGroupBox12.Controls.Add(this.ultraButton4);
            this.ultraGroupBox12.Controls.Add(this.ultraLabel40);
            this.ultraGroupBox12.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox12.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox12.Name = "ultraGroupBox12";
            this.ultraGroupBox12.Size = new System.Drawing.Size(450, 137);
            this.ultraGroupBox12.TabIndex = 67;
            this.ultraGroupBox12.Text = "Carga fracionada";
            // 
            // ultraGroupBox14
            // 
            this.ultraGroupBox14.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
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
            appearance282.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor3.Appearance = appearance282;
            this.ultraNumericEditor3.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor3.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            appearance283.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor4.Appearance = appearance283;
            this.ultraNumericEditor4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor4.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            appearance284.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance284.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor5.Appearance = appearance284;
            this.ultraTextEditor5.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor5.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            appearance285.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance285.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor6.Appearance = appearance285;
            this.ultraTextEditor6.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor6.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            this.ultraGroupBox16.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
            this.ultraGroupBox16.Controls.Add(this.ultraGroupBox17);
            this.ultraGroupBox16.Controls.Add(this.ultraTextEditor7);
            this.ultraGroupBox16.Controls.Add(this.ultraButton5);
            this.ultraGroupBox16.Controls.Add(this.ultraLabel43);
            this.ultraGroupBox16.Controls.Add(this.ultraTextEditor8);
            this.ultraGroupBox16.Controls.Add(this.ultraButton6);
            this.ultraGroupBox16.Controls.Add(this.ultraLabel44);
            this.ultraGroupBox16.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox16.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox16.Name = "ultraGroupBox16";
            this.ultraGroupBox16.Size = new System.Drawing.Size(450, 137);
            this.ultraGroupBox16.TabIndex = 66;
            this.ultraGroupBox16.Text = "Carga fechada";
            // 
            // ultraGroupBox17
            // 
            this.ultraGroupBox17.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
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
            appearance286.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor5.Appearance = appearance286;
            this.ultraNumericEditor5.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor5.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            appearance287.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor6.Appearance = appearance287;
            this.ultraNumericEditor6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor6.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            appearance288.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance288.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor7.Appearance = appearance288;
            this.ultraTextEditor7.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor7.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            appearance289.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance289.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor8.Appearance = appearance289;
            this.ultraTextEditor8.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor8.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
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
            this.ultraButton6.TabIndex = 50;
            this.ultraButton6.Text = "Procurar";
            // 
            // ultraLabel44
            // 
            this.ultraLabel44.AutoSize = true;
            this.ultraLabel44.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel44.Name = "ultraLabel44";
            this.ultraLabel44.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel44.TabIndex = 49;
            this.ultraLabel44.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox18
            // 
            this.ultraGroupBox18.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
            this.ultraGroupBox18.Controls.Add(this.ultraGroupBox19);
            this.ultraGroupBox18.Controls.Add(this.ultraTextEditor9);
            this.ultraGroupBox18.Controls.Add(this.ultraButton7);
            this.ultraGroupBox18.Controls.Add(this.ultraLabel47);
            this.ultraGroupBox18.Controls.Add(this.ultraTextEditor10);
            this.ultraGroupBox18.Controls.Add(this.ultraButton8);
            this.ultraGroupBox18.Controls.Add(this.ultraLabel48);
            this.ultraGroupBox18.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox18.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox18.Name = "ultraGroupBox18";
            this.ultraGroupBox18.Size = new System.Drawing.Size(450, 137);
            this.ultraGroupBox18.TabIndex = 68;
            this.ultraGroupBox18.Text = "Veículos novos";
            // 
            // ultraGroupBox19
            // 
            this.ultraGroupBox19.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
            this.ultraGroupBox19.Controls.Add(this.ultraLabel45);
            this.ultraGroupBox19.Controls.Add(this.ultraNumericEditor7);
            this.ultraGroupBox19.Controls.Add(this.ultraLabel46);
            this.ultraGroupBox19.Controls.Add(this.ultraNumericEditor8);
            this.ultraGroupBox19.Location = new System.Drawing.Point(6, 84);
            this.ultraGroupBox19.Name = "ultraGroupBox19";
            this.ultraGroupBox19.Size = new System.Drawing.Size(436, 49);
            this.ultraGroupBox19.TabIndex = 63;
            this.ultraGroupBox19.Text = "Número de documentos originários";
            // 
            // ultraLabel45
            // 
            this.ultraLabel45.AutoSize = true;
            this.ultraLabel45.Location = new System.Drawing.Point(166, 28);
            this.ultraLabel45.Name = "ultraLabel45";
            this.ultraLabel45.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel45.TabIndex = 52;
            this.ultraLabel45.Text = "2ª via:";
            // 
            // ultraNumericEditor7
            // 
            appearance290.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor7.Appearance = appearance290;
            this.ultraNumericEditor7.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor7.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraNumericEditor7.Location = new System.Drawing.Point(207, 24);
            this.ultraNumericEditor7.MaskInput = "nnn";
            this.ultraNumericEditor7.Name = "ultraNumericEditor7";
            this.ultraNumericEditor7.PromptChar = ' ';
            this.ultraNumericEditor7.Size = new System.Drawing.Size(129, 21);
            this.ultraNumericEditor7.TabIndex = 51;
            // 
            // ultraLabel46
            // 
            this.ultraLabel46.AutoSize = true;
            this.ultraLabel46.Location = new System.Drawing.Point(6, 28);
            this.ultraLabel46.Name = "ultraLabel46";
            this.ultraLabel46.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel46.TabIndex = 50;
            this.ultraLabel46.Text = "1ª via:";
            // 
            // ultraNumericEditor8
            // 
            appearance291.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor8.Appearance = appearance291;
            this.ultraNumericEditor8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor8.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraNumericEditor8.Location = new System.Drawing.Point(47, 24);
            this.ultraNumericEditor8.MaskInput = "nnn";
            this.ultraNumericEditor8.Name = "ultraNumericEditor8";
            this.ultraNumericEditor8.PromptChar = ' ';
            this.ultraNumericEditor8.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor8.TabIndex = 2;
            // 
            // ultraTextEditor9
            // 
            appearance292.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance292.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor9.Appearance = appearance292;
            this.ultraTextEditor9.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor9.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraTextEditor9.Location = new System.Drawing.Point(100, 53);
            this.ultraTextEditor9.Name = "ultraTextEditor9";
            this.ultraTextEditor9.ReadOnly = true;
            this.ultraTextEditor9.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor9.TabIndex = 62;
            this.ultraTextEditor9.TabStop = false;
            // 
            // ultraButton7
            // 
            this.ultraButton7.Location = new System.Drawing.Point(375, 51);
            this.ultraButton7.Name = "ultraButton7";
            this.ultraButton7.Size = new System.Drawing.Size(67, 24);
            this.ultraButton7.TabIndex = 61;
            this.ultraButton7.Text = "Procurar";
            // 
            // ultraLabel47
            // 
            this.ultraLabel47.AutoSize = true;
            this.ultraLabel47.Location = new System.Drawing.Point(6, 56);
            this.ultraLabel47.Name = "ultraLabel47";
            this.ultraLabel47.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel47.TabIndex = 60;
            this.ultraLabel47.Text = "Formulário 2ª via:";
            // 
            // ultraTextEditor10
            // 
            appearance293.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance293.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor10.Appearance = appearance293;
            this.ultraTextEditor10.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor10.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraTextEditor10.Location = new System.Drawing.Point(100, 24);
            this.ultraTextEditor10.Name = "ultraTextEditor10";
            this.ultraTextEditor10.ReadOnly = true;
            this.ultraTextEditor10.Size = new System.Drawing.Size(269, 21);
            this.ultraTextEditor10.TabIndex = 51;
            this.ultraTextEditor10.TabStop = false;
            // 
            // ultraButton8
            // 
            this.ultraButton8.Location = new System.Drawing.Point(375, 22);
            this.ultraButton8.Name = "ultraButton8";
            this.ultraButton8.Size = new System.Drawing.Size(67, 24);
            this.ultraButton8.TabIndex = 50;
            this.ultraButton8.Text = "Procurar";
            // 
            // ultraLabel48
            // 
            this.ultraLabel48.AutoSize = true;
            this.ultraLabel48.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel48.Name = "ultraLabel48";
            this.ultraLabel48.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel48.TabIndex = 49;
            this.ultraLabel48.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox20
            // 
            this.ultraGroupBox20.Controls.Add(this.ultraNumericEditor9);
            this.ultraGroupBox20.Controls.Add(this.ultraLabel49);
            this.ultraGroupBox20.Controls.Add(this.ultraTextEditor11);
            this.ultraGroupBox20.Controls.Add(this.ultraButton9);
            this.ultraGroupBox20.Controls.Add(this.ultraLabel50);
            this.ultraGroupBox20.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox20.Location = new System.Drawing.Point(12, 16);
            this.ultraGroupBox20.Name = "ultraGroupBox20";
            this.ultraGroupBox20.Size = new System.Drawing.Size(463, 81);
            this.ultraGroupBox20.TabIndex = 1;
            this.ultraGroupBox20.Text = "Configurações padrão";
            // 
            // ultraNumericEditor9
            // 
            appearance294.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor9.Appearance = appearance294;
            this.ultraNumericEditor9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor9.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraNumericEditor9.Location = new System.Drawing.Point(113, 51);
            this.ultraNumericEditor9.MaskInput = "nnn";
            this.ultraNumericEditor9.Name = "ultraNumericEditor9";
            this.ultraNumericEditor9.Nullable = true;
            this.ultraNumericEditor9.PromptChar = ' ';
            this.ultraNumericEditor9.Size = new System.Drawing.Size(112, 21);
            this.ultraNumericEditor9.TabIndex = 3;
            // 
            // ultraLabel49
            // 
            this.ultraLabel49.AutoSize = true;
            this.ultraLabel49.Location = new System.Drawing.Point(6, 55);
            this.ultraLabel49.Name = "ultraLabel49";
            this.ultraLabel49.Size = new System.Drawing.Size(100, 14);
            this.ultraLabel49.TabIndex = 56;
            this.ultraLabel49.Text = "N. Doc. Originários";
            // 
            // ultraTextEditor11
            // 
            appearance295.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance295.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor11.Appearance = appearance295;
            this.ultraTextEditor11.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor11.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraTextEditor11.Location = new System.Drawing.Point(112, 20);
            this.ultraTextEditor11.Name = "ultraTextEditor11";
            this.ultraTextEditor11.ReadOnly = true;
            this.ultraTextEditor11.Size = new System.Drawing.Size(273, 21);
            this.ultraTextEditor11.TabIndex = 1;
            this.ultraTextEditor11.TabStop = false;
            // 
            // ultraButton9
            // 
            this.ultraButton9.Location = new System.Drawing.Point(391, 18);
            this.ultraButton9.Name = "ultraButton9";
            this.ultraButton9.Size = new System.Drawing.Size(61, 24);
            this.ultraButton9.TabIndex = 2;
            this.ultraButton9.Text = "Procurar";
            // 
            // ultraLabel50
            // 
            this.ultraLabel50.AutoSize = true;
            this.ultraLabel50.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel50.Name = "ultraLabel50";
            this.ultraLabel50.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel50.TabIndex = 49;
            this.ultraLabel50.Text = "Formulário 2ª via:";
            // 
            // ultraExplorerBar4
            // 
            this.ultraExplorerBar4.Dock = System.Windows.Forms.DockStyle.Left;
            ultraExplorerBarItem17.Checked = true;
            ultraExplorerBarItem17.Key = "fractionedBurden.dataentry";
            appearance296.Image = ((object)(resources.GetObject("appearance93.Image")));
            appearance296.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.Item;
            ultraExplorerBarItem17.Settings.AppearancesLarge.Appearance = appearance296;
            appearance297.Image = ((object)(resources.GetObject("appearance94.Image")));
            ultraExplorerBarItem17.Settings.AppearancesSmall.Appearance = appearance297;
            ultraExplorerBarItem17.Text = "Carga fracionada";
            ultraExplorerBarItem18.Key = "closedBurden.dataentry";
            appearance298.Image = ((object)(resources.GetObject("appearance95.Image")));
            ultraExplorerBarItem18.Settings.AppearancesLarge.Appearance = appearance298;
            ultraExplorerBarItem18.Text = "Carga fechada";
            ultraExplorerBarItem19.Key = "dangerousBurden.dataentry";
            appearance299.Image = ((object)(resources.GetObject("appearance96.Image")));
            ultraExplorerBarItem19.Settings.AppearancesLarge.Appearance = appearance299;
            ultraExplorerBarItem19.Text = "Carga perigosa";
            ultraExplorerBarItem20.Key = "newVehicles.dataentry";
            appearance300.Image = ((object)(resources.GetObject("appearance97.Image")));
            ultraExplorerBarItem20.Settings.AppearancesLarge.Appearance = appearance300;
            ultraExplorerBarItem20.Text = "Veículos novos";
            ultraExplorerBarGroup16.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem17,
            ultraExplorerBarItem18,
            ultraExplorerBarItem19,
            ultraExplorerBarItem20});
            ultraExplorerBarGroup16.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup16.Text = "";
            this.ultraExplorerBar4.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup16});
            this.ultraExplorerBar4.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBar4.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ExplorerBarNavigationPane;
            this.ultraExplorerBar4.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.FlatImageAndText;
            this.ultraExplorerBar4.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBar4.Name = "ultraExplorerBar4";
            this.ultraExplorerBar4.Size = new System.Drawing.Size(115, 254);
            this.ultraExplorerBar4.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.ExplorerBar;
            this.ultraExplorerBar4.TabIndex = 65;
            // 
            // ultraTabPageControl7
            // 
            this.ultraTabPageControl7.Controls.Add(this.panel7);
            this.ultraTabPageControl7.Controls.Add(this.ultraExplorerBar5);
            this.ultraTabPageControl7.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl7.Name = "ultraTabPageControl7";
            this.ultraTabPageControl7.Size = new System.Drawing.Size(609, 254);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.ultraGroupBox21);
            this.panel7.Controls.Add(this.ultraGroupBox22);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(115, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(494, 254);
            this.panel7.TabIndex = 1;
            // 
            // ultraGroupBox21
            // 
            this.ultraGroupBox21.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
            this.ultraGroupBox21.Controls.Add(this.ultraLabel51);
            this.ultraGroupBox21.Controls.Add(this.ultraNumericEditor10);
            this.ultraGroupBox21.Controls.Add(this.ultraTextEditor12);
            this.ultraGroupBox21.Controls.Add(this.ultraLabel52);
            this.ultraGroupBox21.Controls.Add(this.ultraNumericEditor11);
            this.ultraGroupBox21.Controls.Add(this.ultraButton10);
            this.ultraGroupBox21.Controls.Add(this.ultraLabel53);
            this.ultraGroupBox21.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox21.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox21.Name = "ultraGroupBox21";
            this.ultraGroupBox21.Size = new System.Drawing.Size(463, 119);
            this.ultraGroupBox21.TabIndex = 2;
            this.ultraGroupBox21.Text = "Ferroviário";
            // 
            // ultraLabel51
            // 
            this.ultraLabel51.AutoSize = true;
            this.ultraLabel51.Location = new System.Drawing.Point(231, 59);
            this.ultraLabel51.Name = "ultraLabel51";
            this.ultraLabel51.Size = new System.Drawing.Size(89, 14);
            this.ultraLabel51.TabIndex = 50;
            this.ultraLabel51.Text = "Número Vagões:";
            // 
            // ultraNumericEditor10
            // 
            appearance301.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor10.Appearance = appearance301;
            this.ultraNumericEditor10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor10.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraNumericEditor10.Location = new System.Drawing.Point(323, 55);
            this.ultraNumericEditor10.MaskInput = "nnn";
            this.ultraNumericEditor10.Name = "ultraNumericEditor10";
            this.ultraNumericEditor10.Nullable = true;
            this.ultraNumericEditor10.PromptChar = ' ';
            this.ultraNumericEditor10.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor10.TabIndex = 4;
            // 
            // ultraTextEditor12
            // 
            appearance302.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance302.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor12.Appearance = appearance302;
            this.ultraTextEditor12.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor12.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraTextEditor12.Location = new System.Drawing.Point(112, 24);
            this.ultraTextEditor12.Name = "ultraTextEditor12";
            this.ultraTextEditor12.ReadOnly = true;
            this.ultraTextEditor12.Size = new System.Drawing.Size(273, 21);
            this.ultraTextEditor12.TabIndex = 1;
            this.ultraTextEditor12.TabStop = false;
            // 
            // ultraLabel52
            // 
            this.ultraLabel52.AutoSize = true;
            this.ultraLabel52.Location = new System.Drawing.Point(6, 59);
            this.ultraLabel52.Name = "ultraLabel52";
            this.ultraLabel52.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel52.TabIndex = 50;
            this.ultraLabel52.Text = "N. Doc. Originários:";
            // 
            // ultraNumericEditor11
            // 
            appearance303.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor11.Appearance = appearance303;
            this.ultraNumericEditor11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor11.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraNumericEditor11.Location = new System.Drawing.Point(112, 55);
            this.ultraNumericEditor11.MaskInput = "nnn";
            this.ultraNumericEditor11.Name = "ultraNumericEditor11";
            this.ultraNumericEditor11.Nullable = true;
            this.ultraNumericEditor11.PromptChar = ' ';
            this.ultraNumericEditor11.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor11.TabIndex = 3;
            // 
            // ultraButton10
            // 
            this.ultraButton10.Location = new System.Drawing.Point(391, 22);
            this.ultraButton10.Name = "ultraButton10";
            this.ultraButton10.Size = new System.Drawing.Size(61, 24);
            this.ultraButton10.TabIndex = 2;
            this.ultraButton10.Text = "Procurar";
            // 
            // ultraLabel53
            // 
            this.ultraLabel53.AutoSize = true;
            this.ultraLabel53.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel53.Name = "ultraLabel53";
            this.ultraLabel53.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel53.TabIndex = 49;
            this.ultraLabel53.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox22
            // 
            this.ultraGroupBox22.Controls.Add(this.ultraLabel54);
            this.ultraGroupBox22.Controls.Add(this.ultraNumericEditor12);
            this.ultraGroupBox22.Controls.Add(this.ultraNumericEditor13);
            this.ultraGroupBox22.Controls.Add(this.ultraLabel55);
            this.ultraGroupBox22.Controls.Add(this.ultraTextEditor13);
            this.ultraGroupBox22.Controls.Add(this.ultraButton11);
            this.ultraGroupBox22.Controls.Add(this.ultraLabel56);
            this.ultraGroupBox22.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox22.Location = new System.Drawing.Point(12, 16);
            this.ultraGroupBox22.Name = "ultraGroupBox22";
            this.ultraGroupBox22.Size = new System.Drawing.Size(463, 81);
            this.ultraGroupBox22.TabIndex = 1;
            this.ultraGroupBox22.Text = "Configurações padrão";
            // 
            // ultraLabel54
            // 
            this.ultraLabel54.AutoSize = true;
            this.ultraLabel54.Location = new System.Drawing.Point(231, 55);
            this.ultraLabel54.Name = "ultraLabel54";
            this.ultraLabel54.Size = new System.Drawing.Size(89, 14);
            this.ultraLabel54.TabIndex = 52;
            this.ultraLabel54.Text = "Número Vagões:";
            // 
            // ultraNumericEditor12
            // 
            appearance304.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor12.Appearance = appearance304;
            this.ultraNumericEditor12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor12.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraNumericEditor12.Location = new System.Drawing.Point(113, 51);
            this.ultraNumericEditor12.MaskInput = "nnn";
            this.ultraNumericEditor12.Name = "ultraNumericEditor12";
            this.ultraNumericEditor12.Nullable = true;
            this.ultraNumericEditor12.PromptChar = ' ';
            this.ultraNumericEditor12.Size = new System.Drawing.Size(112, 21);
            this.ultraNumericEditor12.TabIndex = 3;
            // 
            // ultraNumericEditor13
            // 
            appearance305.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor13.Appearance = appearance305;
            this.ultraNumericEditor13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor13.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraNumericEditor13.Location = new System.Drawing.Point(323, 51);
            this.ultraNumericEditor13.MaskInput = "nnn";
            this.ultraNumericEditor13.Name = "ultraNumericEditor13";
            this.ultraNumericEditor13.Nullable = true;
            this.ultraNumericEditor13.PromptChar = ' ';
            this.ultraNumericEditor13.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor13.TabIndex = 4;
            // 
            // ultraLabel55
            // 
            this.ultraLabel55.AutoSize = true;
            this.ultraLabel55.Location = new System.Drawing.Point(6, 55);
            this.ultraLabel55.Name = "ultraLabel55";
            this.ultraLabel55.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel55.TabIndex = 56;
            this.ultraLabel55.Text = "N. Doc. Originários:";
            // 
            // ultraTextEditor13
            // 
            appearance306.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance306.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor13.Appearance = appearance306;
            this.ultraTextEditor13.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor13.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraTextEditor13.Location = new System.Drawing.Point(112, 20);
            this.ultraTextEditor13.Name = "ultraTextEditor13";
            this.ultraTextEditor13.ReadOnly = true;
            this.ultraTextEditor13.Size = new System.Drawing.Size(273, 21);
            this.ultraTextEditor13.TabIndex = 1;
            this.ultraTextEditor13.TabStop = false;
            // 
            // ultraButton11
            // 
            this.ultraButton11.Location = new System.Drawing.Point(391, 18);
            this.ultraButton11.Name = "ultraButton11";
            this.ultraButton11.Size = new System.Drawing.Size(61, 24);
            this.ultraButton11.TabIndex = 2;
            this.ultraButton11.Text = "Procurar";
            // 
            // ultraLabel56
            // 
            this.ultraLabel56.AutoSize = true;
            this.ultraLabel56.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel56.Name = "ultraLabel56";
            this.ultraLabel56.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel56.TabIndex = 49;
            this.ultraLabel56.Text = "Formulário 2ª via:";
            // 
            // ultraExplorerBar5
            // 
            this.ultraExplorerBar5.Dock = System.Windows.Forms.DockStyle.Left;
            ultraExplorerBarItem21.Checked = true;
            ultraExplorerBarItem21.Key = "fractionedBurden.dataentry";
            appearance307.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.modelo3;
            appearance307.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.Item;
            ultraExplorerBarItem21.Settings.AppearancesLarge.Appearance = appearance307;
            appearance308.Image = ((object)(resources.GetObject("appearance105.Image")));
            ultraExplorerBarItem21.Settings.AppearancesSmall.Appearance = appearance308;
            ultraExplorerBarItem21.Text = "Ferroviário";
            ultraExplorerBarGroup17.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem21});
            ultraExplorerBarGroup17.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup17.Text = "";
            this.ultraExplorerBar5.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup17});
            this.ultraExplorerBar5.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBar5.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ExplorerBarNavigationPane;
            this.ultraExplorerBar5.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.FlatImageAndText;
            this.ultraExplorerBar5.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBar5.Name = "ultraExplorerBar5";
            this.ultraExplorerBar5.Size = new System.Drawing.Size(115, 254);
            this.ultraExplorerBar5.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.ExplorerBar;
            this.ultraExplorerBar5.TabIndex = 66;
            // 
            // ultraTabPageControl8
            // 
            this.ultraTabPageControl8.Controls.Add(this.panel8);
            this.ultraTabPageControl8.Controls.Add(this.ultraExplorerBar6);
            this.ultraTabPageControl8.Location = new System.Drawing.Point(2, 24);
            this.ultraTabPageControl8.Name = "ultraTabPageControl8";
            this.ultraTabPageControl8.Size = new System.Drawing.Size(609, 254);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.ultraGroupBox23);
            this.panel8.Controls.Add(this.ultraGroupBox24);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(115, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(494, 254);
            this.panel8.TabIndex = 68;
            // 
            // ultraGroupBox23
            // 
            this.ultraGroupBox23.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSquare10;
            this.ultraGroupBox23.Controls.Add(this.ultraLabel57);
            this.ultraGroupBox23.Controls.Add(this.ultraNumericEditor14);
            this.ultraGroupBox23.Controls.Add(this.ultraTextEditor14);
            this.ultraGroupBox23.Controls.Add(this.ultraButton12);
            this.ultraGroupBox23.Controls.Add(this.ultraLabel58);
            this.ultraGroupBox23.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox23.Location = new System.Drawing.Point(12, 103);
            this.ultraGroupBox23.Name = "ultraGroupBox23";
            this.ultraGroupBox23.Size = new System.Drawing.Size(452, 119);
            this.ultraGroupBox23.TabIndex = 2;
            this.ultraGroupBox23.Text = "Dutoviário";
            // 
            // ultraLabel57
            // 
            this.ultraLabel57.AutoSize = true;
            this.ultraLabel57.Location = new System.Drawing.Point(9, 59);
            this.ultraLabel57.Name = "ultraLabel57";
            this.ultraLabel57.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel57.TabIndex = 50;
            this.ultraLabel57.Text = "N. Doc. Originários:";
            // 
            // ultraNumericEditor14
            // 
            appearance309.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor14.Appearance = appearance309;
            this.ultraNumericEditor14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor14.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraNumericEditor14.Location = new System.Drawing.Point(113, 55);
            this.ultraNumericEditor14.MaskInput = "nnn";
            this.ultraNumericEditor14.Name = "ultraNumericEditor14";
            this.ultraNumericEditor14.Nullable = true;
            this.ultraNumericEditor14.PromptChar = ' ';
            this.ultraNumericEditor14.Size = new System.Drawing.Size(113, 21);
            this.ultraNumericEditor14.TabIndex = 2;
            // 
            // ultraTextEditor14
            // 
            appearance310.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance310.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor14.Appearance = appearance310;
            this.ultraTextEditor14.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor14.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraTextEditor14.Location = new System.Drawing.Point(113, 24);
            this.ultraTextEditor14.Name = "ultraTextEditor14";
            this.ultraTextEditor14.ReadOnly = true;
            this.ultraTextEditor14.Size = new System.Drawing.Size(272, 21);
            this.ultraTextEditor14.TabIndex = 1;
            this.ultraTextEditor14.TabStop = false;
            // 
            // ultraButton12
            // 
            this.ultraButton12.Location = new System.Drawing.Point(391, 22);
            this.ultraButton12.Name = "ultraButton12";
            this.ultraButton12.Size = new System.Drawing.Size(61, 24);
            this.ultraButton12.TabIndex = 1;
            this.ultraButton12.Text = "Procurar";
            // 
            // ultraLabel58
            // 
            this.ultraLabel58.AutoSize = true;
            this.ultraLabel58.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel58.Name = "ultraLabel58";
            this.ultraLabel58.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel58.TabIndex = 49;
            this.ultraLabel58.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox24
            // 
            this.ultraGroupBox24.Controls.Add(this.ultraNumericEditor15);
            this.ultraGroupBox24.Controls.Add(this.ultraLabel59);
            this.ultraGroupBox24.Controls.Add(this.ultraTextEditor15);
            this.ultraGroupBox24.Controls.Add(this.ultraButton13);
            this.ultraGroupBox24.Controls.Add(this.ultraLabel60);
            this.ultraGroupBox24.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox24.Location = new System.Drawing.Point(12, 16);
            this.ultraGroupBox24.Name = "ultraGroupBox24";
            this.ultraGroupBox24.Size = new System.Drawing.Size(463, 81);
            this.ultraGroupBox24.TabIndex = 1;
            this.ultraGroupBox24.Text = "Configurações padrão";
            // 
            // ultraNumericEditor15
            // 
            appearance311.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor15.Appearance = appearance311;
            this.ultraNumericEditor15.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor15.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraNumericEditor15.Location = new System.Drawing.Point(112, 51);
            this.ultraNumericEditor15.MaskInput = "nnn";
            this.ultraNumericEditor15.Name = "ultraNumericEditor15";
            this.ultraNumericEditor15.Nullable = true;
            this.ultraNumericEditor15.PromptChar = ' ';
            this.ultraNumericEditor15.Size = new System.Drawing.Size(112, 21);
            this.ultraNumericEditor15.TabIndex = 3;
            // 
            // ultraLabel59
            // 
            this.ultraLabel59.AutoSize = true;
            this.ultraLabel59.Location = new System.Drawing.Point(6, 55);
            this.ultraLabel59.Name = "ultraLabel59";
            this.ultraLabel59.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel59.TabIndex = 56;
            this.ultraLabel59.Text = "N. Doc. Originários:";
            // 
            // ultraTextEditor15
            // 
            appearance312.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance312.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor15.Appearance = appearance312;
            this.ultraTextEditor15.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor15.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.ultraTextEditor15.Location = new System.Drawing.Point(112, 20);
            this.ultraTextEditor15.Name = "ultraTextEditor15";
            this.ultraTextEditor15.ReadOnly = true;
            this.ultraTextEditor15.Size = new System.Drawing.Size(273, 21);
            this.ultraTextEditor15.TabIndex = 1;
            this.ultraTextEditor15.TabStop = false;
            // 
            // ultraButton13
            // 
            this.ultraButton13.Location = new System.Drawing.Point(391, 18);
            this.ultraButton13.Name = "ultraButton13";
            this.ultraButton13.Size = new System.Drawing.Size(61, 24);
            this.ultraButton13.TabIndex = 2;
            this.ultraButton13.Text = "Procurar";
            // 
            // ultraLabel60
            // 
            this.ultraLabel60.AutoSize = true;
            this.ultraLabel60.Location = new System.Drawing.Point(6, 27);
            this.ultraLabel60.Name = "ultraLabel60";
            this.ultraLabel60.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel60.TabIndex = 49;
            this.ultraLabel60.Text = "Formulário 2ª via:";
            // 
            // ultraExplorerBar6
            // 
            this.ultraExplorerBar6.Dock = System.Windows.Forms.DockStyle.Left;
            ultraExplorerBarItem22.Checked = true;
            ultraExplorerBarItem22.Key = "fractionedBurden.dataentry";
            appearance313.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.dutoviário_icon;
            appearance313.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.Item;
            ultraExplorerBarItem22.Settings.AppearancesLarge.Appearance = appearance313;
            appearance314.Image = ((object)(resources.GetObject("appearance111.Image")));
            ultraExplorerBarItem22.Settings.AppearancesSmall.Appearance = appearance314;
            ultraExplorerBarItem22.Text = "Dutoviário";
            ultraExplorerBarGroup18.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem22});
            ultraExplorerBarGroup18.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup18.Text = "";
            this.ultraExplorerBar6.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup18});
            this.ultraExplorerBar6.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBar6.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ExplorerBarNavigationPane;
            this.ultraExplorerBar6.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.FlatImageAndText;
            this.ultraExplorerBar6.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBar6.Name = "ultraExplorerBar6";
            this.ultraExplorerBar6.Size = new System.Drawing.Size(115, 254);
            this.ultraExplorerBar6.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.ExplorerBar;
            this.ultraExplorerBar6.TabIndex = 67;
            // 
            // miniToolStrip
            // 
            this.miniToolStrip.AutoSize = false;
            this.miniToolStrip.CanOverflow = false;
            this.miniToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.miniToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.miniToolStrip.Location = new System.Drawing.Point(0, 0);
            this.miniToolStrip.Name = "miniToolStrip";
            this.miniToolStrip.Size = new System.Drawing.Size(655, 25);
            this.miniToolStrip.TabIndex = 0;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(1610, 562);
            // 
            // ultraTabControl1
            // 
            this.ultraTabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.ShowButtonSeparators = true;
            this.ultraTabControl1.Size = new System.Drawing.Size(1614, 588);
            this.ultraTabControl1.TabIndex = 0;
            ultraTab9.TabPage = this.ultraTabPageControl1;
            ultraTab9.Text = "Configurações gerais";
            ultraTab10.TabPage = this.ultraTabPageControl2;
            ultraTab10.Text = "Modais";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab9,
            ultraTab10});
            // 
            // MDFeFormularyDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1614, 632);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.ultraTabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MDFeFormularyDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cadastro de formulários MDF-e";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MDFeFormularyDialog_FormClosing);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.automaticFieldsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtAutomaticFields)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbAir)).EndInit();
            this.gbAir.ResumeLayout(false);
            this.gbAir.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
            this.ultraGroupBox4.ResumeLayout(false);
            this.ultraGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAirQtdItemsPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAirQtdItemsPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAirPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAirPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbAquaviary)).EndInit();
            this.gbAquaviary.ResumeLayout(false);
            this.gbAquaviary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAquaPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtAquaQtdItemsPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAquaQtdItemsPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAquaPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbFerroviary)).EndInit();
            this.gbFerroviary.ResumeLayout(false);
            this.gbFerroviary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFerPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.ultraGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFerQtdItemsPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFerQtdItemsPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFerPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbRodoviary)).EndInit();
            this.gbRodoviary.ResumeLayout(false);
            this.gbRodoviary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            this.ultraGroupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRodQtdItemsSegPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRodQtdItemsSegPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRodPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox33)).EndInit();
            this.ultraGroupBox33.ResumeLayout(false);
            this.ultraGroupBox33.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRodQtdItemsPage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRodQtdItemsPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRodPage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar1)).EndInit();
            this.ultraTabPageControl5.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox7)).EndInit();
            this.ultraGroupBox7.ResumeLayout(false);
            this.ultraGroupBox7.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            this.ultraTabPageControl6.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox9)).EndInit();
            this.ultraGroupBox9.ResumeLayout(false);
            this.ultraGroupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox11)).EndInit();
            this.ultraGroupBox11.ResumeLayout(false);
            this.ultraGroupBox11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox12)).EndInit();
            this.ultraGroupBox12.ResumeLayout(false);
            this.ultraGroupBox12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox14)).EndInit();
            this.ultraGroupBox14.ResumeLayout(false);
            this.ultraGroupBox14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox16)).EndInit();
            this.ultraGroupBox16.ResumeLayout(false);
            this.ultraGroupBox16.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox17)).EndInit();
            this.ultraGroupBox17.ResumeLayout(false);
            this.ultraGroupBox17.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox18)).EndInit();
            this.ultraGroupBox18.ResumeLayout(false);
            this.ultraGroupBox18.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox19)).EndInit();
            this.ultraGroupBox19.ResumeLayout(false);
            this.ultraGroupBox19.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox20)).EndInit();
            this.ultraGroupBox20.ResumeLayout(false);
            this.ultraGroupBox20.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar4)).EndInit();
            this.ultraTabPageControl7.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox21)).EndInit();
            this.ultraGroupBox21.ResumeLayout(false);
            this.ultraGroupBox21.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox22)).EndInit();
            this.ultraGroupBox22.ResumeLayout(false);
            this.ultraGroupBox22.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar5)).EndInit();
            this.ultraTabPageControl8.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox23)).EndInit();
            this.ultraGroupBox23.ResumeLayout(false);
            this.ultraGroupBox23.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox24)).EndInit();
            this.ultraGroupBox24.ResumeLayout(false);
            this.ultraGroupBox24.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTextEditor15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraExplorerBar6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
