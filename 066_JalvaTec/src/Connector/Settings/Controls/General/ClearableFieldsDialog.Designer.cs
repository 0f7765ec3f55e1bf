using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace JalvaTec.Connector.Settings.Controls.General
{
    partial class ClearableFieldsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("cProd");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("cEAN");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("xProd");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("NCM");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("EXTIPI");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("CFOP");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("uCom");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("qCom");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("vUnCom");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("vProd");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("cEANTrib");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("uTrib");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("qTrib");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("vUnTrib");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("vFrete");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("vSeg");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("vDesc");
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("vOutro");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("indTot");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("nDI");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("dDI");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("xLocDesemb");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("UFDesemb");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("dDesemb");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("cExportador");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("nAdicao");
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("nSeqAdic");
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("cFabricante");
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("vDescDI");
            System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("adi", new System.Windows.Forms.TreeNode[] {
            treeNode26,
            treeNode27,
            treeNode28,
            treeNode29});
            System.Windows.Forms.TreeNode treeNode31 = new System.Windows.Forms.TreeNode("DI", new System.Windows.Forms.TreeNode[] {
            treeNode20,
            treeNode21,
            treeNode22,
            treeNode23,
            treeNode24,
            treeNode25,
            treeNode30});
            System.Windows.Forms.TreeNode treeNode32 = new System.Windows.Forms.TreeNode("xPed");
            System.Windows.Forms.TreeNode treeNode33 = new System.Windows.Forms.TreeNode("nItemPed");
            System.Windows.Forms.TreeNode treeNode34 = new System.Windows.Forms.TreeNode("vPMC");
            System.Windows.Forms.TreeNode treeNode35 = new System.Windows.Forms.TreeNode("med", new System.Windows.Forms.TreeNode[] {
            treeNode34});
            System.Windows.Forms.TreeNode treeNode36 = new System.Windows.Forms.TreeNode("Produto", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11,
            treeNode12,
            treeNode13,
            treeNode14,
            treeNode15,
            treeNode16,
            treeNode17,
            treeNode18,
            treeNode19,
            treeNode31,
            treeNode32,
            treeNode33,
            treeNode35});
            System.Windows.Forms.TreeNode treeNode37 = new System.Windows.Forms.TreeNode("orig");
            System.Windows.Forms.TreeNode treeNode38 = new System.Windows.Forms.TreeNode("CST");
            System.Windows.Forms.TreeNode treeNode39 = new System.Windows.Forms.TreeNode("modBC");
            System.Windows.Forms.TreeNode treeNode40 = new System.Windows.Forms.TreeNode("vBC");
            System.Windows.Forms.TreeNode treeNode41 = new System.Windows.Forms.TreeNode("pICMS");
            System.Windows.Forms.TreeNode treeNode42 = new System.Windows.Forms.TreeNode("vICMS");
            System.Windows.Forms.TreeNode treeNode43 = new System.Windows.Forms.TreeNode("modBCST");
            System.Windows.Forms.TreeNode treeNode44 = new System.Windows.Forms.TreeNode("pMVAST");
            System.Windows.Forms.TreeNode treeNode45 = new System.Windows.Forms.TreeNode("pRedBCST");
            System.Windows.Forms.TreeNode treeNode46 = new System.Windows.Forms.TreeNode("vBCST");
            System.Windows.Forms.TreeNode treeNode47 = new System.Windows.Forms.TreeNode("pICMSST");
            System.Windows.Forms.TreeNode treeNode48 = new System.Windows.Forms.TreeNode("vICMSST");
            System.Windows.Forms.TreeNode treeNode49 = new System.Windows.Forms.TreeNode("pRedBC");
            System.Windows.Forms.TreeNode treeNode50 = new System.Windows.Forms.TreeNode("motDesICMS");
            System.Windows.Forms.TreeNode treeNode51 = new System.Windows.Forms.TreeNode("vBCSTRet");
            System.Windows.Forms.TreeNode treeNode52 = new System.Windows.Forms.TreeNode("vICMSSTRet");
            System.Windows.Forms.TreeNode treeNode53 = new System.Windows.Forms.TreeNode("pBCOp");
            System.Windows.Forms.TreeNode treeNode54 = new System.Windows.Forms.TreeNode("UFST");
            System.Windows.Forms.TreeNode treeNode55 = new System.Windows.Forms.TreeNode("vBCSTDest");
            System.Windows.Forms.TreeNode treeNode56 = new System.Windows.Forms.TreeNode("vICMSSTDest");
            System.Windows.Forms.TreeNode treeNode57 = new System.Windows.Forms.TreeNode("CSOSN");
            System.Windows.Forms.TreeNode treeNode58 = new System.Windows.Forms.TreeNode("pCredSN");
            System.Windows.Forms.TreeNode treeNode59 = new System.Windows.Forms.TreeNode("vCredICMSSN");
            System.Windows.Forms.TreeNode treeNode60 = new System.Windows.Forms.TreeNode("ICMS", new System.Windows.Forms.TreeNode[] {
            treeNode37,
            treeNode38,
            treeNode39,
            treeNode40,
            treeNode41,
            treeNode42,
            treeNode43,
            treeNode44,
            treeNode45,
            treeNode46,
            treeNode47,
            treeNode48,
            treeNode49,
            treeNode50,
            treeNode51,
            treeNode52,
            treeNode53,
            treeNode54,
            treeNode55,
            treeNode56,
            treeNode57,
            treeNode58,
            treeNode59});
            System.Windows.Forms.TreeNode treeNode61 = new System.Windows.Forms.TreeNode("clEnq");
            System.Windows.Forms.TreeNode treeNode62 = new System.Windows.Forms.TreeNode("CNPJProd");
            System.Windows.Forms.TreeNode treeNode63 = new System.Windows.Forms.TreeNode("cSelo");
            System.Windows.Forms.TreeNode treeNode64 = new System.Windows.Forms.TreeNode("qSelo");
            System.Windows.Forms.TreeNode treeNode65 = new System.Windows.Forms.TreeNode("cEnq");
            System.Windows.Forms.TreeNode treeNode66 = new System.Windows.Forms.TreeNode("CST");
            System.Windows.Forms.TreeNode treeNode67 = new System.Windows.Forms.TreeNode("vBC");
            System.Windows.Forms.TreeNode treeNode68 = new System.Windows.Forms.TreeNode("pIPI");
            System.Windows.Forms.TreeNode treeNode69 = new System.Windows.Forms.TreeNode("qUnid");
            System.Windows.Forms.TreeNode treeNode70 = new System.Windows.Forms.TreeNode("vUnid");
            System.Windows.Forms.TreeNode treeNode71 = new System.Windows.Forms.TreeNode("vIPI");
            System.Windows.Forms.TreeNode treeNode72 = new System.Windows.Forms.TreeNode("IPI", new System.Windows.Forms.TreeNode[] {
            treeNode61,
            treeNode62,
            treeNode63,
            treeNode64,
            treeNode65,
            treeNode66,
            treeNode67,
            treeNode68,
            treeNode69,
            treeNode70,
            treeNode71});
            System.Windows.Forms.TreeNode treeNode73 = new System.Windows.Forms.TreeNode("vBC");
            System.Windows.Forms.TreeNode treeNode74 = new System.Windows.Forms.TreeNode("vDespAdu");
            System.Windows.Forms.TreeNode treeNode75 = new System.Windows.Forms.TreeNode("vII");
            System.Windows.Forms.TreeNode treeNode76 = new System.Windows.Forms.TreeNode("vIOF");
            System.Windows.Forms.TreeNode treeNode77 = new System.Windows.Forms.TreeNode("II", new System.Windows.Forms.TreeNode[] {
            treeNode73,
            treeNode74,
            treeNode75,
            treeNode76});
            System.Windows.Forms.TreeNode treeNode78 = new System.Windows.Forms.TreeNode("vBC");
            System.Windows.Forms.TreeNode treeNode79 = new System.Windows.Forms.TreeNode("vAliq");
            System.Windows.Forms.TreeNode treeNode80 = new System.Windows.Forms.TreeNode("vISSQN");
            System.Windows.Forms.TreeNode treeNode81 = new System.Windows.Forms.TreeNode("cMunFG");
            System.Windows.Forms.TreeNode treeNode82 = new System.Windows.Forms.TreeNode("cListServ");
            System.Windows.Forms.TreeNode treeNode83 = new System.Windows.Forms.TreeNode("cSitTrib");
            System.Windows.Forms.TreeNode treeNode84 = new System.Windows.Forms.TreeNode("ISSQN", new System.Windows.Forms.TreeNode[] {
            treeNode78,
            treeNode79,
            treeNode80,
            treeNode81,
            treeNode82,
            treeNode83});
            System.Windows.Forms.TreeNode treeNode85 = new System.Windows.Forms.TreeNode("CST");
            System.Windows.Forms.TreeNode treeNode86 = new System.Windows.Forms.TreeNode("vBC");
            System.Windows.Forms.TreeNode treeNode87 = new System.Windows.Forms.TreeNode("pPIS");
            System.Windows.Forms.TreeNode treeNode88 = new System.Windows.Forms.TreeNode("vPIS");
            System.Windows.Forms.TreeNode treeNode89 = new System.Windows.Forms.TreeNode("qBCProd");
            System.Windows.Forms.TreeNode treeNode90 = new System.Windows.Forms.TreeNode("vAliqProd");
            System.Windows.Forms.TreeNode treeNode91 = new System.Windows.Forms.TreeNode("PIS", new System.Windows.Forms.TreeNode[] {
            treeNode85,
            treeNode86,
            treeNode87,
            treeNode88,
            treeNode89,
            treeNode90});
            System.Windows.Forms.TreeNode treeNode92 = new System.Windows.Forms.TreeNode("vBC");
            System.Windows.Forms.TreeNode treeNode93 = new System.Windows.Forms.TreeNode("pPIS");
            System.Windows.Forms.TreeNode treeNode94 = new System.Windows.Forms.TreeNode("qBCProd");
            System.Windows.Forms.TreeNode treeNode95 = new System.Windows.Forms.TreeNode("vAliqProd");
            System.Windows.Forms.TreeNode treeNode96 = new System.Windows.Forms.TreeNode("vPIS");
            System.Windows.Forms.TreeNode treeNode97 = new System.Windows.Forms.TreeNode("PISST", new System.Windows.Forms.TreeNode[] {
            treeNode92,
            treeNode93,
            treeNode94,
            treeNode95,
            treeNode96});
            System.Windows.Forms.TreeNode treeNode98 = new System.Windows.Forms.TreeNode("CST");
            System.Windows.Forms.TreeNode treeNode99 = new System.Windows.Forms.TreeNode("vBC");
            System.Windows.Forms.TreeNode treeNode100 = new System.Windows.Forms.TreeNode("pCOFINS");
            System.Windows.Forms.TreeNode treeNode101 = new System.Windows.Forms.TreeNode("vCOFINS");
            System.Windows.Forms.TreeNode treeNode102 = new System.Windows.Forms.TreeNode("qBCProd");
            System.Windows.Forms.TreeNode treeNode103 = new System.Windows.Forms.TreeNode("vAliqProd");
            System.Windows.Forms.TreeNode treeNode104 = new System.Windows.Forms.TreeNode("COFINS", new System.Windows.Forms.TreeNode[] {
            treeNode98,
            treeNode99,
            treeNode100,
            treeNode101,
            treeNode102,
            treeNode103});
            System.Windows.Forms.TreeNode treeNode105 = new System.Windows.Forms.TreeNode("vBC");
            System.Windows.Forms.TreeNode treeNode106 = new System.Windows.Forms.TreeNode("pCOFINS");
            System.Windows.Forms.TreeNode treeNode107 = new System.Windows.Forms.TreeNode("qBCProd");
            System.Windows.Forms.TreeNode treeNode108 = new System.Windows.Forms.TreeNode("vAliqProd");
            System.Windows.Forms.TreeNode treeNode109 = new System.Windows.Forms.TreeNode("vCOFINS");
            System.Windows.Forms.TreeNode treeNode110 = new System.Windows.Forms.TreeNode("COFINSST", new System.Windows.Forms.TreeNode[] {
            treeNode105,
            treeNode106,
            treeNode107,
            treeNode108,
            treeNode109});
            System.Windows.Forms.TreeNode treeNode111 = new System.Windows.Forms.TreeNode("Imposto", new System.Windows.Forms.TreeNode[] {
            treeNode60,
            treeNode72,
            treeNode77,
            treeNode84,
            treeNode91,
            treeNode97,
            treeNode104,
            treeNode110});
            System.Windows.Forms.TreeNode treeNode112 = new System.Windows.Forms.TreeNode("infAdProd");
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.txtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.treeFields = new System.Windows.Forms.TreeView();
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(126, 467);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 33;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(207, 467);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 34;
            this.btnSave.Text = "Gravar";
            // 
            // txtName
            // 
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance3;
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(56, 34);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(226, 21);
            this.txtName.TabIndex = 30;
            this.txtName.ValueChanged += new System.EventHandler(this.txtName_ValueChanged);
            // 
            // txtId
            // 
            appearance2.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance2.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance2.ForeColorDisabled = System.Drawing.Color.White;
            appearance2.TextHAlignAsString = "Right";
            appearance2.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance2;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(56, 9);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(55, 21);
            this.txtId.TabIndex = 29;
            this.txtId.TabStop = false;
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(12, 37);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 32;
            this.ultraLabel2.Text = "Nome:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(12, 12);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 31;
            this.ultraLabel1.Text = "Id:";
            // 
            // treeFields
            // 
            this.treeFields.CheckBoxes = true;
            this.treeFields.Location = new System.Drawing.Point(12, 61);
            this.treeFields.Name = "treeFields";
            treeNode1.Name = "prod.cProd";
            treeNode1.Text = "cProd";
            treeNode2.Name = "prod.cEAN";
            treeNode2.Text = "cEAN";
            treeNode3.Name = "prod.xProd";
            treeNode3.Text = "xProd";
            treeNode4.Name = "prod.NCM";
            treeNode4.Text = "NCM";
            treeNode5.Name = "prod.EXTIPI";
            treeNode5.Text = "EXTIPI";
            treeNode6.Name = "prod.CFOP";
            treeNode6.Text = "CFOP";
            treeNode7.Name = "prod.uCom";
            treeNode7.Text = "uCom";
            treeNode8.Name = "prod.qCom";
            treeNode8.Text = "qCom";
            treeNode9.Name = "prod.vUnCom";
            treeNode9.Text = "vUnCom";
            treeNode10.Name = "prod.vProd";
            treeNode10.Text = "vProd";
            treeNode11.Name = "prod.cEANTrib";
            treeNode11.Text = "cEANTrib";
            treeNode12.Name = "prod.uTrib";
            treeNode12.Text = "uTrib";
            treeNode13.Name = "prod.qTrib";
            treeNode13.Text = "qTrib";
            treeNode14.Name = "prod.vUnTrib";
            treeNode14.Text = "vUnTrib";
            treeNode15.Name = "prod.vFrete";
            treeNode15.Text = "vFrete";
            treeNode16.Name = "prod.vSeg";
            treeNode16.Text = "vSeg";
            treeNode17.Name = "prod.vDesc";
            treeNode17.Text = "vDesc";
            treeNode18.Name = "prod.vOutro";
            treeNode18.Text = "vOutro";
            treeNode19.Name = "prod.indTot";
            treeNode19.Text = "indTot";
            treeNode20.Name = "DI.nDI";
            treeNode20.Text = "nDI";
            treeNode21.Name = "DI.dDI";
            treeNode21.Text = "dDI";
            treeNode22.Name = "DI.xLocDesemb";
            treeNode22.Text = "xLocDesemb";
            treeNode23.Name = "DI.UFDesemb";
            treeNode23.Text = "UFDesemb";
            treeNode24.Name = "DI.dDesemb";
            treeNode24.Text = "dDesemb";
            treeNode25.Name = "DI.cExportador";
            treeNode25.Text = "cExportador";
            treeNode26.Name = "adi.nAdicao";
            treeNode26.Text = "nAdicao";
            treeNode27.Name = "adi.nSeqAdic";
            treeNode27.Text = "nSeqAdic";
            treeNode28.Name = "adi.cFabricante";
            treeNode28.Text = "cFabricante";
            treeNode29.Name = "adi.vDescDI";
            treeNode29.Text = "vDescDI";
            treeNode30.Name = "adi";
            treeNode30.Text = "adi";
            treeNode31.Name = "DI";
            treeNode31.Text = "DI";
            treeNode32.Name = "prod.xPed";
            treeNode32.Text = "xPed";
            treeNode33.Name = "prod.nItemPed";
            treeNode33.Text = "nItemPed";
            treeNode34.Name = "med.vPMC";
            treeNode34.Text = "vPMC";
            treeNode35.Name = "med";
            treeNode35.Text = "med";
            treeNode36.Name = "prod";
            treeNode36.Text = "Produto";
            treeNode37.Name = "ICMS.orig";
            treeNode37.Text = "orig";
            treeNode38.Name = "ICMS.CST";
            treeNode38.Text = "CST";
            treeNode39.Name = "ICMS.modBC";
            treeNode39.Text = "modBC";
            treeNode40.Name = "ICMS.vBC";
            treeNode40.Text = "vBC";
            treeNode41.Name = "ICMS.pICMS";
            treeNode41.Text = "pICMS";
            treeNode42.Name = "ICMS.vICMS";
            treeNode42.Text = "vICMS";
            treeNode43.Name = "ICMS.modBCST";
            treeNode43.Text = "modBCST";
            treeNode44.Name = "ICMS.pMVAST";
            treeNode44.Text = "pMVAST";
            treeNode45.Name = "ICMS.pRedBCST";
            treeNode45.Text = "pRedBCST";
            treeNode46.Name = "ICMS.vBCST";
            treeNode46.Text = "vBCST";
            treeNode47.Name = "ICMS.pICMSST";
            treeNode47.Text = "pICMSST";
            treeNode48.Name = "ICMS.vICMSST";
            treeNode48.Text = "vICMSST";
            treeNode49.Name = "ICMS.pRedBC";
            treeNode49.Text = "pRedBC";
            treeNode50.Name = "ICMS.motDesICMS";
            treeNode50.Text = "motDesICMS";
            treeNode51.Name = "ICMS.vBCSTRet";
            treeNode51.Text = "vBCSTRet";
            treeNode52.Name = "ICMS.vICMSSTRet";
            treeNode52.Text = "vICMSSTRet";
            treeNode53.Name = "ICMS.pBCOp";
            treeNode53.Text = "pBCOp";
            treeNode54.Name = "ICMS.UFST";
            treeNode54.Text = "UFST";
            treeNode55.Name = "ICMS.vBCSTDest";
            treeNode55.Text = "vBCSTDest";
            treeNode56.Name = "ICMS.vICMSSTDest";
            treeNode56.Text = "vICMSSTDest";
            treeNode57.Name = "ICMS.CSOSN";
            treeNode57.Text = "CSOSN";
            treeNode58.Name = "ICMS.pCredSN";
            treeNode58.Text = "pCredSN";
            treeNode59.Name = "ICMS.vCredICMSSN";
            treeNode59.Text = "vCredICMSSN";
            treeNode60.Name = "ICMS";
            treeNode60.Text = "ICMS";
            treeNode61.Name = "IPI.clEnq";
            treeNode61.Text = "clEnq";
            treeNode62.Name = "IPI.CNPJProd";
            treeNode62.Text = "CNPJProd";
            treeNode63.Name = "IPI.cSelo";
            treeNode63.Text = "cSelo";
            treeNode64.Name = "IPI.qSelo";
            treeNode64.Text = "qSelo";
            treeNode65.Name = "IPI.cEnq";
            treeNode65.Text = "cEnq";
            treeNode66.Name = "IPI.CST";
            treeNode66.Text = "CST";
            treeNode67.Name = "IPI.vBC";
            treeNode67.Text = "vBC";
            treeNode68.Name = "IPI.pIPI";
            treeNode68.Text = "pIPI";
            treeNode69.Name = "IPI.qUnid";
            treeNode69.Text = "qUnid";
            treeNode70.Name = "IPI.vUnid";
            treeNode70.Text = "vUnid";
            treeNode71.Name = "IPI.vIPI";
            treeNode71.Text = "vIPI";
            treeNode72.Name = "IPI";
            treeNode72.Text = "IPI";
            treeNode73.Name = "II.vBC";
            treeNode73.Text = "vBC";
            treeNode74.Name = "II.vDespAdu";
            treeNode74.Text = "vDespAdu";
            treeNode75.Name = "II.vII";
            treeNode75.Text = "vII";
            treeNode76.Name = "II.vIOF";
            treeNode76.Text = "vIOF";
            treeNode77.Name = "II";
            treeNode77.Text = "II";
            treeNode78.Name = "ISSQN.vBC";
            treeNode78.Text = "vBC";
            treeNode79.Name = "ISSQN.vAliq";
            treeNode79.Text = "vAliq";
            treeNode80.Name = "ISSQN.vISSQN";
            treeNode80.Text = "vISSQN";
            treeNode81.Name = "ISSQN.cMunFG";
            treeNode81.Text = "cMunFG";
            treeNode82.Name = "ISSQN.cListServ";
            treeNode82.Text = "cListServ";
            treeNode83.Name = "ISSQN.cSitTrib";
            treeNode83.Text = "cSitTrib";
            treeNode84.Name = "ISSQN";
            treeNode84.Text = "ISSQN";
            treeNode85.Name = "PIS.CST";
            treeNode85.Text = "CST";
            treeNode86.Name = "PIS.vBC";
            treeNode86.Text = "vBC";
            treeNode87.Name = "PIS.pPIS";
            treeNode87.Text = "pPIS";
            treeNode88.Name = "PIS.vPIS";
            treeNode88.Text = "vPIS";
            treeNode89.Name = "PIS.qBCProd";
            treeNode89.Text = "qBCProd";
            treeNode90.Name = "PIS.vAliqProd";
            treeNode90.Text = "vAliqProd";
            treeNode91.Name = "PIS";
            treeNode91.Text = "PIS";
            treeNode92.Name = "PISST.vBC";
            treeNode92.Text = "vBC";
            treeNode93.Name = "PISST.pPIS";
            treeNode93.Text = "pPIS";
            treeNode94.Name = "PISST.qBCProd";
            treeNode94.Text = "qBCProd";
            treeNode95.Name = "PISST.vAliqProd";
            treeNode95.Text = "vAliqProd";
            treeNode96.Name = "PISST.vPIS";
            treeNode96.Text = "vPIS";
            treeNode97.Name = "PISST";
            treeNode97.Text = "PISST";
            treeNode98.Name = "COFINS.CST";
            treeNode98.Text = "CST";
            treeNode99.Name = "COFINS.vBC";
            treeNode99.Text = "vBC";
            treeNode100.Name = "COFINS.pCOFINS";
            treeNode100.Text = "pCOFINS";
            treeNode101.Name = "COFINS.vCOFINS";
            treeNode101.Text = "vCOFINS";
            treeNode102.Name = "COFINS.qBCProd";
            treeNode102.Text = "qBCProd";
            treeNode103.Name = "COFINS.vAliqProd";
            treeNode103.Text = "vAliqProd";
            treeNode104.Name = "COFINS";
            treeNode104.Text = "COFINS";
            treeNode105.Name = "COFINSST.vBC";
            treeNode105.Text = "vBC";
            treeNode106.Name = "COFINSST.pCOFINS";
            treeNode106.Text = "pCOFINS";
            treeNode107.Name = "COFINSST.qBCProd";
            treeNode107.Text = "qBCProd";
            treeNode108.Name = "COFINSST.vAliqProd";
            treeNode108.Text = "vAliqProd";
            treeNode109.Name = "COFINSST.vCOFINS";
            treeNode109.Text = "vCOFINS";
            treeNode110.Name = "COFINSST";
            treeNode110.Text = "COFINSST";
            treeNode111.Name = "imposto";
            treeNode111.Text = "Imposto";
            treeNode112.Name = "infAdProd";
            treeNode112.Text = "infAdProd";
            this.treeFields.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode36,
            treeNode111,
            treeNode112});
            this.treeFields.Size = new System.Drawing.Size(270, 400);
            this.treeFields.TabIndex = 36;
            this.treeFields.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeFields_AfterCheck);
            // 
            // ClearableFieldsDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(293, 494);
            this.Controls.Add(this.treeFields);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.ultraLabel2);
            this.Controls.Add(this.ultraLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ClearableFieldsDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Limpeza de campos para NFe";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ClearableFieldsDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.txtName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private UltraButton btnClose;
        private UltraButton btnSave;
        private UltraTextEditor txtName;
        private UltraTextEditor txtId;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel1;
        private TreeView treeFields;
    }
}
