/*
 * Sets up the dialog's controls and tab pages, wires most option changes to ValueChangedControl,
 * and binds two combos to dsTorrelioJob tables.
 */
using JalvaTec.eForms.Connector.Settings.Settings;
using JalvaTec.eForms.VO;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    public partial class TORRELIOEntryNFeJobDialog : Form
    {
        private void InitializeComponentPart5()
        {
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_0 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_6 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_7 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_8 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_9 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_10 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_11 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_12 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand19 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtAmbientKinds", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Code");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand20 = new Infragistics.Win.UltraWinGrid.UltraGridBand("dtNomenclature", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TORRELIOEntryNFeJobDialog));
            // 
            // ultraTabSharedControlsPage2
            // 
            this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
            this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(521, 239);
            // 
            // cbNegativeManifestation
            // 
            this.cbNegativeManifestation.AutoSize = true;
            this.cbNegativeManifestation.Location = new System.Drawing.Point(7, 13);
            this.cbNegativeManifestation.Name = "cbNegativeManifestation";
            this.cbNegativeManifestation.Size = new System.Drawing.Size(429, 17);
            this.cbNegativeManifestation.TabIndex = 5;
            this.cbNegativeManifestation.Text = "Realizar manifestação negativa \"210240 - Operação não realizada\" automaticamente";
            this.cbNegativeManifestation.UseVisualStyleBackColor = true;
            this.cbNegativeManifestation.CheckedChanged += new System.EventHandler(this.cbNegativeManifestation_CheckedChanged);
            // 
            // ultraTabPageControl15
            // 
            this.ultraTabPageControl15.Controls.Add(this.panel13);
            this.ultraTabPageControl15.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl15.Name = "ultraTabPageControl15";
            this.ultraTabPageControl15.Size = new System.Drawing.Size(535, 310);
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.groupBoxCentralSolucoes);
            this.panel13.Controls.Add(this.chkIntegrateManifestResend);
            this.panel13.Controls.Add(this.chkTORRELIOConnectIntegrate);
            this.panel13.Controls.Add(this.chkReplaceSemicolon);
            this.panel13.Controls.Add(this.chkDontIntegrateTransferDocuments);
            this.panel13.Controls.Add(this.chkGenerateErrorIntegration);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel13.Location = new System.Drawing.Point(0, 0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(535, 310);
            this.panel13.TabIndex = 5;
            // 
            // groupBoxCentralSolucoes
            // 
            this.groupBoxCentralSolucoes.Controls.Add(this.chkProcNFeDistDFeLayout);
            this.groupBoxCentralSolucoes.Location = new System.Drawing.Point(3, 119);
            this.groupBoxCentralSolucoes.Name = "groupBoxCentralSolucoes";
            this.groupBoxCentralSolucoes.Size = new System.Drawing.Size(529, 53);
            this.groupBoxCentralSolucoes.TabIndex = 115;
            this.groupBoxCentralSolucoes.TabStop = false;
            this.groupBoxCentralSolucoes.Text = "Central de Soluções";
            this.groupBoxCentralSolucoes.Visible = false;
            // 
            // chkProcNFeDistDFeLayout
            // 
            this.chkProcNFeDistDFeLayout.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkProcNFeDistDFeLayout.Location = new System.Drawing.Point(6, 19);
            this.chkProcNFeDistDFeLayout.Name = "chkProcNFeDistDFeLayout";
            this.chkProcNFeDistDFeLayout.Size = new System.Drawing.Size(369, 17);
            this.chkProcNFeDistDFeLayout.TabIndex = 110;
            this.chkProcNFeDistDFeLayout.Text = "Integrar retorno do DF-e com leiaute NFeProcDistDFe";
            this.chkProcNFeDistDFeLayout.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkIntegrateManifestResend
            // 
            this.chkIntegrateManifestResend.Location = new System.Drawing.Point(8, 80);
            this.chkIntegrateManifestResend.Name = "chkIntegrateManifestResend";
            this.chkIntegrateManifestResend.Size = new System.Drawing.Size(369, 17);
            this.chkIntegrateManifestResend.TabIndex = 114;
            this.chkIntegrateManifestResend.Text = "Gerar integrações de cStat 135/136 para reenvios de manifestações";
            this.chkIntegrateManifestResend.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkTORRELIOConnectIntegrate
            // 
            this.chkTORRELIOConnectIntegrate.Location = new System.Drawing.Point(8, 63);
            this.chkTORRELIOConnectIntegrate.Name = "chkTORRELIOConnectIntegrate";
            this.chkTORRELIOConnectIntegrate.Size = new System.Drawing.Size(369, 17);
            this.chkTORRELIOConnectIntegrate.TabIndex = 112;
            this.chkTORRELIOConnectIntegrate.Text = "Integrar com o TORRELIOConnect";
            this.chkTORRELIOConnectIntegrate.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkReplaceSemicolon
            // 
            this.chkReplaceSemicolon.AutoSize = true;
            this.chkReplaceSemicolon.Location = new System.Drawing.Point(8, 12);
            this.chkReplaceSemicolon.Name = "chkReplaceSemicolon";
            this.chkReplaceSemicolon.Size = new System.Drawing.Size(339, 17);
            this.chkReplaceSemicolon.TabIndex = 111;
            this.chkReplaceSemicolon.Text = "Substituir ponto-e-vírgula \";\" por vírgula \",\" em integrações texto";
            this.chkReplaceSemicolon.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDontIntegrateTransferDocuments
            // 
            this.chkDontIntegrateTransferDocuments.Location = new System.Drawing.Point(8, 46);
            this.chkDontIntegrateTransferDocuments.Name = "chkDontIntegrateTransferDocuments";
            this.chkDontIntegrateTransferDocuments.Size = new System.Drawing.Size(289, 17);
            this.chkDontIntegrateTransferDocuments.TabIndex = 113;
            this.chkDontIntegrateTransferDocuments.Text = "Não integrar documentos de transferência";
            this.chkDontIntegrateTransferDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkGenerateErrorIntegration
            // 
            this.chkGenerateErrorIntegration.AutoSize = true;
            this.chkGenerateErrorIntegration.Location = new System.Drawing.Point(8, 29);
            this.chkGenerateErrorIntegration.Name = "chkGenerateErrorIntegration";
            this.chkGenerateErrorIntegration.Size = new System.Drawing.Size(176, 17);
            this.chkGenerateErrorIntegration.TabIndex = 110;
            this.chkGenerateErrorIntegration.Text = "Gerar integração das rejeições";
            this.chkGenerateErrorIntegration.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraTabPageControl16
            // 
            this.ultraTabPageControl16.Controls.Add(this.panel14);
            this.ultraTabPageControl16.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl16.Name = "ultraTabPageControl16";
            this.ultraTabPageControl16.Size = new System.Drawing.Size(535, 310);
            // 
            // panel14
            // 
            this.panel14.Controls.Add(this.chkConciliacaoFinanceira);
            this.panel14.Controls.Add(this.chkAnaliseDeDados);
            this.panel14.Controls.Add(this.groupBox2);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel14.Location = new System.Drawing.Point(0, 0);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(535, 310);
            this.panel14.TabIndex = 2;
            // 
            // chkConciliacaoFinanceira
            // 
            this.chkConciliacaoFinanceira.AutoSize = true;
            this.chkConciliacaoFinanceira.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkConciliacaoFinanceira.Location = new System.Drawing.Point(13, 153);
            this.chkConciliacaoFinanceira.Name = "chkConciliacaoFinanceira";
            this.chkConciliacaoFinanceira.Size = new System.Drawing.Size(214, 17);
            this.chkConciliacaoFinanceira.TabIndex = 26;
            this.chkConciliacaoFinanceira.Text = "Habilitar Conciliação Fiscal-Financeira";
            this.chkConciliacaoFinanceira.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkAnaliseDeDados
            // 
            this.chkAnaliseDeDados.AutoSize = true;
            this.chkAnaliseDeDados.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAnaliseDeDados.Location = new System.Drawing.Point(13, 130);
            this.chkAnaliseDeDados.Name = "chkAnaliseDeDados";
            this.chkAnaliseDeDados.Size = new System.Drawing.Size(155, 17);
            this.chkAnaliseDeDados.TabIndex = 25;
            this.chkAnaliseDeDados.Text = "Habilitar Análise de Dados";
            this.chkAnaliseDeDados.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ultraLabel36);
            this.groupBox2.Controls.Add(this.txtClientSecret);
            this.groupBox2.Controls.Add(this.ultraLabel37);
            this.groupBox2.Controls.Add(this.txtClientId);
            this.groupBox2.Location = new System.Drawing.Point(13, 16);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(510, 90);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Autenticação";
            // 
            // ultraLabel36
            // 
            this.ultraLabel36.AutoSize = true;
            this.ultraLabel36.Location = new System.Drawing.Point(17, 60);
            this.ultraLabel36.Name = "ultraLabel36";
            this.ultraLabel36.Size = new System.Drawing.Size(69, 14);
            this.ultraLabel36.TabIndex = 71;
            this.ultraLabel36.Text = "ClientSecret:";
            // 
            // txtClientSecret
            // 
            appearance46.BackColor = System.Drawing.Color.White;
            this.txtClientSecret.Appearance = appearance46;
            this.txtClientSecret.BackColor = System.Drawing.Color.White;
            this.txtClientSecret.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtClientSecret.Location = new System.Drawing.Point(139, 56);
            this.txtClientSecret.MaxLength = 255;
            this.txtClientSecret.Name = "txtClientSecret";
            this.txtClientSecret.Size = new System.Drawing.Size(340, 21);
            this.txtClientSecret.TabIndex = 70;
            this.txtClientSecret.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel37
            // 
            this.ultraLabel37.AutoSize = true;
            this.ultraLabel37.Location = new System.Drawing.Point(17, 33);
            this.ultraLabel37.Name = "ultraLabel37";
            this.ultraLabel37.Size = new System.Drawing.Size(48, 14);
            this.ultraLabel37.TabIndex = 69;
            this.ultraLabel37.Text = "ClientID:";
            // 
            // txtClientId
            // 
            appearance47.BackColor = System.Drawing.Color.White;
            this.txtClientId.Appearance = appearance47;
            this.txtClientId.BackColor = System.Drawing.Color.White;
            this.txtClientId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtClientId.Location = new System.Drawing.Point(139, 29);
            this.txtClientId.MaxLength = 255;
            this.txtClientId.Name = "txtClientId";
            this.txtClientId.Size = new System.Drawing.Size(340, 21);
            this.txtClientId.TabIndex = 68;
            this.txtClientId.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // dsCert
            // 
            this.dsCert.DataSetName = "NewDataSet";
            this.dsCert.Tables.AddRange(new System.Data.DataTable[] {
            this.dtCertificate});
            // 
            // dtCertificate
            // 
            this.dtCertificate.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn14});
            this.dtCertificate.TableName = "dtCertificate";
            // 
            // dataColumn14
            // 
            this.dataColumn14.ColumnName = "Nome";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(9, 132);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel8.TabIndex = 93;
            this.ultraLabel8.Text = "Certificado:";
            // 
            // btnCleanIntegration
            // 
            this.btnCleanIntegration.Enabled = false;
            this.btnCleanIntegration.Location = new System.Drawing.Point(496, 77);
            this.btnCleanIntegration.Name = "btnCleanIntegration";
            this.btnCleanIntegration.Size = new System.Drawing.Size(55, 21);
            this.btnCleanIntegration.TabIndex = 6;
            this.btnCleanIntegration.Text = "Limpar";
            this.btnCleanIntegration.Click += new System.EventHandler(this.btnCleanIntegration_Click);
            // 
            // btnCleanDLL
            // 
            this.btnCleanDLL.Location = new System.Drawing.Point(496, 53);
            this.btnCleanDLL.Name = "btnCleanDLL";
            this.btnCleanDLL.Size = new System.Drawing.Size(55, 21);
            this.btnCleanDLL.TabIndex = 3;
            this.btnCleanDLL.Text = "Limpar";
            this.btnCleanDLL.Click += new System.EventHandler(this.btnCleanDLL_Click);
            // 
            // btnFindIntegration
            // 
            this.btnFindIntegration.Location = new System.Drawing.Point(466, 77);
            this.btnFindIntegration.Name = "btnFindIntegration";
            this.btnFindIntegration.Size = new System.Drawing.Size(24, 21);
            this.btnFindIntegration.TabIndex = 5;
            this.btnFindIntegration.Text = "...";
            this.btnFindIntegration.Click += new System.EventHandler(this.btnFindIntegration_Click);
            // 
            // txtIntegration
            // 
            appearance48.BackColor = System.Drawing.Color.White;
            this.txtIntegration.Appearance = appearance48;
            this.txtIntegration.BackColor = System.Drawing.Color.White;
            this.txtIntegration.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtIntegration.Location = new System.Drawing.Point(149, 77);
            this.txtIntegration.Name = "txtIntegration";
            this.txtIntegration.ReadOnly = true;
            this.txtIntegration.Size = new System.Drawing.Size(311, 21);
            this.txtIntegration.TabIndex = 4;
            this.txtIntegration.ValueChanged += new System.EventHandler(this.txtIntegration_ValueChanged);
            // 
            // ultraLabel24
            // 
            this.ultraLabel24.AutoSize = true;
            this.ultraLabel24.Location = new System.Drawing.Point(9, 81);
            this.ultraLabel24.Name = "ultraLabel24";
            this.ultraLabel24.Size = new System.Drawing.Size(61, 14);
            this.ultraLabel24.TabIndex = 91;
            this.ultraLabel24.Text = "Integração:";
            // 
            // btnDllFind
            // 
            this.btnDllFind.Location = new System.Drawing.Point(466, 53);
            this.btnDllFind.Name = "btnDllFind";
            this.btnDllFind.Size = new System.Drawing.Size(24, 21);
            this.btnDllFind.TabIndex = 2;
            this.btnDllFind.Text = "...";
            this.btnDllFind.Click += new System.EventHandler(this.btnDllFind_Click);
            // 
            // txtDll
            // 
            appearance49.BackColor = System.Drawing.Color.White;
            this.txtDll.Appearance = appearance49;
            this.txtDll.BackColor = System.Drawing.Color.White;
            this.txtDll.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDll.Location = new System.Drawing.Point(149, 53);
            this.txtDll.Name = "txtDll";
            this.txtDll.ReadOnly = true;
            this.txtDll.Size = new System.Drawing.Size(311, 21);
            this.txtDll.TabIndex = 1;
            this.txtDll.ValueChanged += new System.EventHandler(this.txtDll_ValueChanged);
            // 
            // lbDLL
            // 
            this.lbDLL.AutoSize = true;
            this.lbDLL.Location = new System.Drawing.Point(9, 56);
            this.lbDLL.Name = "lbDLL";
            this.lbDLL.Size = new System.Drawing.Size(100, 14);
            this.lbDLL.TabIndex = 70;
            this.lbDLL.Text = "DLL de integração:";
            // 
            // txtName
            // 
            appearance50.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.Appearance = appearance50;
            this.txtName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtName.Location = new System.Drawing.Point(149, 29);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(402, 21);
            this.txtName.TabIndex = 0;
            this.txtName.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // txtId
            // 
            appearance51.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance51.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance51.ForeColorDisabled = System.Drawing.Color.White;
            appearance51.TextHAlignAsString = "Right";
            appearance51.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance51;
            this.txtId.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtId.Enabled = false;
            this.txtId.Location = new System.Drawing.Point(149, 5);
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(51, 21);
            this.txtId.TabIndex = 0;
            this.txtId.TabStop = false;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(9, 9);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(17, 14);
            this.ultraLabel1.TabIndex = 77;
            this.ultraLabel1.Text = "Id:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(9, 32);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(38, 14);
            this.ultraLabel2.TabIndex = 75;
            this.ultraLabel2.Text = "Nome:";
            // 
            // chkSendImmediatelyToErp
            // 
            this.chkSendImmediatelyToErp.AutoSize = true;
            this.chkSendImmediatelyToErp.Location = new System.Drawing.Point(360, 179);
            this.chkSendImmediatelyToErp.Name = "chkSendImmediatelyToErp";
            this.chkSendImmediatelyToErp.Size = new System.Drawing.Size(192, 17);
            this.chkSendImmediatelyToErp.TabIndex = 11;
            this.chkSendImmediatelyToErp.Text = "Enviar imediatamente para o ERP";
            this.chkSendImmediatelyToErp.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkSendImmediatelyToCold
            // 
            this.chkSendImmediatelyToCold.AutoSize = true;
            this.chkSendImmediatelyToCold.Location = new System.Drawing.Point(9, 179);
            this.chkSendImmediatelyToCold.Name = "chkSendImmediatelyToCold";
            this.chkSendImmediatelyToCold.Size = new System.Drawing.Size(192, 17);
            this.chkSendImmediatelyToCold.TabIndex = 10;
            this.chkSendImmediatelyToCold.Text = "Enviar imediatamente para o Cold";
            this.chkSendImmediatelyToCold.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkNoteConfirmationERP
            // 
            this.chkNoteConfirmationERP.AutoSize = true;
            this.chkNoteConfirmationERP.Location = new System.Drawing.Point(9, 196);
            this.chkNoteConfirmationERP.Name = "chkNoteConfirmationERP";
            this.chkNoteConfirmationERP.Size = new System.Drawing.Size(226, 17);
            this.chkNoteConfirmationERP.TabIndex = 12;
            this.chkNoteConfirmationERP.Text = "Confirmação da nota será feita pelo ERP";
            this.chkNoteConfirmationERP.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.ultraTabSharedControlsPage3);
            this.tabControl.Controls.Add(this.ultraTabPageControl1);
            this.tabControl.Controls.Add(this.ultraTabPageControl2);
            this.tabControl.Controls.Add(this.ultraTabPageControl3);
            this.tabControl.Controls.Add(this.ultraTabPageControl4);
            this.tabControl.Controls.Add(this.ultraTabPageControl5);
            this.tabControl.Controls.Add(this.ultraTabPageControl7);
            this.tabControl.Controls.Add(this.ultraTabPageControl8);
            this.tabControl.Controls.Add(this.ultraTabPageControl6);
            this.tabControl.Controls.Add(this.ultraTabPageControl9);
            this.tabControl.Controls.Add(this.ultraTabPageControl11);
            this.tabControl.Controls.Add(this.ultraTabPageControl12);
            this.tabControl.Controls.Add(this.ultraTabPageControl15);
            this.tabControl.Controls.Add(this.ultraTabPageControl16);
            this.tabControl.Location = new System.Drawing.Point(13, 366);
            this.tabControl.Name = "tabControl";
            this.tabControl.SharedControlsPage = this.ultraTabSharedControlsPage3;
            this.tabControl.Size = new System.Drawing.Size(539, 336);
            this.tabControl.TabIndex = 24;
            appearance52.BackColor = System.Drawing.SystemColors.Control;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_0.ActiveAppearance = appearance52;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_0.TabPage = this.ultraTabPageControl1;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_0.Text = "Conexões";
            appearance53.BackColor = System.Drawing.SystemColors.Control;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_1.ActiveAppearance = appearance53;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_1.TabPage = this.ultraTabPageControl2;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_1.Text = "Formulários";
            appearance54.BackColor = System.Drawing.SystemColors.Control;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_2.ActiveAppearance = appearance54;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_2.TabPage = this.ultraTabPageControl9;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_2.Text = "Impressão";
            appearance55.BackColor = System.Drawing.SystemColors.Control;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_3.ActiveAppearance = appearance55;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_3.TabPage = this.ultraTabPageControl4;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_3.Text = "CNPJs";
            appearance56.BackColor = System.Drawing.SystemColors.Control;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_4.ActiveAppearance = appearance56;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_4.TabPage = this.ultraTabPageControl3;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_4.Text = "E-Mail";
            appearance57.BackColor = System.Drawing.SystemColors.Control;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_5.ActiveAppearance = appearance57;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_5.TabPage = this.ultraTabPageControl5;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_5.Text = "Conversão";
            appearance58.BackColor = System.Drawing.SystemColors.Control;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_6.ActiveAppearance = appearance58;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_6.TabPage = this.ultraTabPageControl7;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_6.Text = "Eventos";
            appearance59.BackColor = System.Drawing.SystemColors.Control;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_7.ActiveAppearance = appearance59;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_7.TabPage = this.ultraTabPageControl8;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_7.Text = "Config. Doc. não Recebido";
            appearance60.BackColor = System.Drawing.SystemColors.Control;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_8.ActiveAppearance = appearance60;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_8.TabPage = this.ultraTabPageControl6;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_8.Text = "Retrocompatibilidade";
            appearance61.BackColor = System.Drawing.SystemColors.Control;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_9.ActiveAppearance = appearance61;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_9.TabPage = this.ultraTabPageControl11;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_9.Text = "Auditoria";
            appearance62.BackColor = System.Drawing.SystemColors.Control;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_10.ActiveAppearance = appearance62;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_10.TabPage = this.ultraTabPageControl12;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_10.Text = "Manifestação negativa automática";
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_11.TabPage = this.ultraTabPageControl15;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_11.Text = "Integrações";
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_12.TabPage = this.ultraTabPageControl16;
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_12.Text = "TORRELIO Space";
            this.tabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_0,
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_1,
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_2,
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_3,
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_4,
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_5,
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_6,
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_7,
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_8,
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_9,
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_10,
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_11,
            _TORRELIOEntryNFeJobDialog_Fill_Panel_Toolbars_Dock_Area_Left_Toolbars_Dock_Area_Right_Toolbars_Dock_Area_Top_Toolbars_Dock_Area_Bottom_UltraTabControl_UltraTabPageControl_UltraTabPageControlWS_tabControl_12});
            this.ultraTabSharedControlsPage3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage3.Name = "ultraTabSharedControlsPage3";
            this.ultraTabSharedControlsPage3.Size = new System.Drawing.Size(535, 310);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(420, 708);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(63, 23);
            this.btnClose.TabIndex = 25;
            this.btnClose.Text = "Fechar";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(489, 708);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(63, 23);
            this.btnSave.TabIndex = 26;
            this.btnSave.Text = "Gravar";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.DefaultExt = "dll";
            this.openFileDialog.Filter = "Arquivos Dll  (*.dll)|*.dll";
            this.openFileDialog.Title = "DLL de Integração";
            // 
            // btnERPReturn
            // 
            this.btnERPReturn.AutoSize = true;
            this.btnERPReturn.Location = new System.Drawing.Point(503, 1);
            this.btnERPReturn.Name = "btnERPReturn";
            this.btnERPReturn.Size = new System.Drawing.Size(24, 24);
            this.btnERPReturn.TabIndex = 23;
            this.btnERPReturn.Text = "...";
            this.btnERPReturn.Click += new System.EventHandler(this.btnERPReturn_Click);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(3, 7);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(74, 14);
            this.ultraLabel4.TabIndex = 103;
            this.ultraLabel4.Text = "Retorno ERP:";
            // 
            // txtConfirmationErpDirectory
            // 
            appearance63.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance63.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance63.ForeColorDisabled = System.Drawing.Color.White;
            this.txtConfirmationErpDirectory.Appearance = appearance63;
            this.txtConfirmationErpDirectory.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtConfirmationErpDirectory.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtConfirmationErpDirectory.Enabled = false;
            this.txtConfirmationErpDirectory.Location = new System.Drawing.Point(81, 4);
            this.txtConfirmationErpDirectory.Name = "txtConfirmationErpDirectory";
            this.txtConfirmationErpDirectory.ReadOnly = true;
            this.txtConfirmationErpDirectory.Size = new System.Drawing.Size(416, 21);
            this.txtConfirmationErpDirectory.TabIndex = 14;
            this.txtConfirmationErpDirectory.TabStop = false;
            // 
            // grpErpReturn
            // 
            this.grpErpReturn.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
            this.grpErpReturn.Controls.Add(this.txtConfirmationErpDirectory);
            this.grpErpReturn.Controls.Add(this.ultraLabel4);
            this.grpErpReturn.Controls.Add(this.btnERPReturn);
            this.grpErpReturn.Location = new System.Drawing.Point(9, 336);
            this.grpErpReturn.Name = "grpErpReturn";
            this.grpErpReturn.Size = new System.Drawing.Size(532, 30);
            this.grpErpReturn.TabIndex = 15;
            // 
            // chkProcessEvents
            // 
            this.chkProcessEvents.AutoSize = true;
            this.chkProcessEvents.Location = new System.Drawing.Point(360, 196);
            this.chkProcessEvents.Name = "chkProcessEvents";
            this.chkProcessEvents.Size = new System.Drawing.Size(115, 17);
            this.chkProcessEvents.TabIndex = 15;
            this.chkProcessEvents.Text = "Processar eventos";
            this.chkProcessEvents.BeforeCheckStateChanged += new Infragistics.Win.CheckEditor.BeforeCheckStateChangedHandler(this.chkProcessEvents_BeforeCheckStateChanged);
            this.chkProcessEvents.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkValidateDocuments
            // 
            this.chkValidateDocuments.AutoSize = true;
            this.chkValidateDocuments.Location = new System.Drawing.Point(9, 213);
            this.chkValidateDocuments.Name = "chkValidateDocuments";
            this.chkValidateDocuments.Size = new System.Drawing.Size(352, 17);
            this.chkValidateDocuments.TabIndex = 16;
            this.chkValidateDocuments.Text = "Validar situação dos documentos autorizados após o recebimento";
            this.chkValidateDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // toolTipManager
            // 
            this.toolTipManager.AutoPopDelay = 20000;
            this.toolTipManager.ContainingControl = this;
            // 
            // chkBlockOperationConfirmEvent
            // 
            this.chkBlockOperationConfirmEvent.Location = new System.Drawing.Point(9, 231);
            this.chkBlockOperationConfirmEvent.Name = "chkBlockOperationConfirmEvent";
            this.chkBlockOperationConfirmEvent.Size = new System.Drawing.Size(269, 26);
            this.chkBlockOperationConfirmEvent.TabIndex = 18;
            this.chkBlockOperationConfirmEvent.Text = "Bloquear evento de confirmação para documento cancelado na SEFAZ";
            this.chkBlockOperationConfirmEvent.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkProcessForbiddenDocuments
            // 
            this.chkProcessForbiddenDocuments.AutoSize = true;
            this.chkProcessForbiddenDocuments.Location = new System.Drawing.Point(360, 213);
            this.chkProcessForbiddenDocuments.Name = "chkProcessForbiddenDocuments";
            this.chkProcessForbiddenDocuments.Size = new System.Drawing.Size(196, 17);
            this.chkProcessForbiddenDocuments.TabIndex = 17;
            this.chkProcessForbiddenDocuments.Text = "Processar documentos denegados";
            this.chkProcessForbiddenDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkIgnoreCstat217
            // 
            this.chkIgnoreCstat217.Location = new System.Drawing.Point(9, 257);
            this.chkIgnoreCstat217.Name = "chkIgnoreCstat217";
            this.chkIgnoreCstat217.Size = new System.Drawing.Size(291, 27);
            this.chkIgnoreCstat217.TabIndex = 20;
            this.chkIgnoreCstat217.Text = "Ignorar cStat 217/526 (Documento não consta na base de dados da Sefaz)";
            this.chkIgnoreCstat217.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkIgnoreDigestValueValidation
            // 
            this.chkIgnoreDigestValueValidation.AutoSize = true;
            this.chkIgnoreDigestValueValidation.Location = new System.Drawing.Point(360, 230);
            this.chkIgnoreDigestValueValidation.Name = "chkIgnoreDigestValueValidation";
            this.chkIgnoreDigestValueValidation.Size = new System.Drawing.Size(145, 17);
            this.chkIgnoreDigestValueValidation.TabIndex = 19;
            this.chkIgnoreDigestValueValidation.Text = "Ignorar validação DigVal";
            this.chkIgnoreDigestValueValidation.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel26
            // 
            this.ultraLabel26.AutoSize = true;
            this.ultraLabel26.Location = new System.Drawing.Point(9, 156);
            this.ultraLabel26.Name = "ultraLabel26";
            this.ultraLabel26.Size = new System.Drawing.Size(96, 14);
            this.ultraLabel26.TabIndex = 97;
            this.ultraLabel26.Text = "Tipo de Ambiente:";
            // 
            // cmbAmbientKind
            // 
            this.cmbAmbientKind.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            appearance64.BackColor = System.Drawing.Color.White;
            this.cmbAmbientKind.Appearance = appearance64;
            this.cmbAmbientKind.CheckedListSettings.CheckStateMember = "";
            this.cmbAmbientKind.DataMember = "dtAmbientKinds";
            this.cmbAmbientKind.DataSource = this.dsTorrelioJob;
            this.cmbAmbientKind.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn19.Header.VisiblePosition = 0;
            ultraGridColumn19.Hidden = true;
            ultraGridColumn19.Width = 8;
            ultraGridColumn20.Header.VisiblePosition = 1;
            ultraGridColumn20.Width = 50;
            ultraGridBand19.Columns.AddRange(new object[] {
            ultraGridColumn19,
            ultraGridColumn20});
            ultraGridBand19.ColHeadersVisible = false;
            ultraGridBand19.GroupHeadersVisible = false;
            ultraGridBand19.Header.Enabled = false;
            this.cmbAmbientKind.DisplayLayout.BandsSerializer.Add(ultraGridBand19);
            this.cmbAmbientKind.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.cmbAmbientKind.DisplayMember = "Name";
            this.cmbAmbientKind.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbAmbientKind.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbAmbientKind.DropDownWidth = 146;
            this.cmbAmbientKind.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbAmbientKind.LimitToList = true;
            this.cmbAmbientKind.Location = new System.Drawing.Point(149, 153);
            this.cmbAmbientKind.Name = "cmbAmbientKind";
            this.cmbAmbientKind.Size = new System.Drawing.Size(146, 22);
            this.cmbAmbientKind.TabIndex = 9;
            this.cmbAmbientKind.ValueMember = "Code";
            this.cmbAmbientKind.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkDontValidateDocumentOnSefaz
            // 
            this.chkDontValidateDocumentOnSefaz.AutoSize = true;
            this.chkDontValidateDocumentOnSefaz.Location = new System.Drawing.Point(360, 247);
            this.chkDontValidateDocumentOnSefaz.Name = "chkDontValidateDocumentOnSefaz";
            this.chkDontValidateDocumentOnSefaz.Size = new System.Drawing.Size(193, 17);
            this.chkDontValidateDocumentOnSefaz.TabIndex = 21;
            this.chkDontValidateDocumentOnSefaz.Text = "Não validar documento na SEFAZ";
            this.chkDontValidateDocumentOnSefaz.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkValidateContent
            // 
            this.chkValidateContent.Location = new System.Drawing.Point(9, 283);
            this.chkValidateContent.Name = "chkValidateContent";
            this.chkValidateContent.Size = new System.Drawing.Size(330, 20);
            this.chkValidateContent.TabIndex = 22;
            this.chkValidateContent.Text = "Validar se o conteúdo do arquivo condiz com a assinatura";
            this.chkValidateContent.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // cmbNomenclature
            // 
            this.cmbNomenclature.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            appearance65.BackColor = System.Drawing.Color.White;
            this.cmbNomenclature.Appearance = appearance65;
            this.cmbNomenclature.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
            this.cmbNomenclature.AutoSuggestFilterMode = Infragistics.Win.AutoSuggestFilterMode.Contains;
            this.cmbNomenclature.CausesValidation = false;
            this.cmbNomenclature.CheckedListSettings.CheckStateMember = "";
            this.cmbNomenclature.DataMember = "dtNomenclature";
            this.cmbNomenclature.DataSource = this.dsTorrelioJob;
            this.cmbNomenclature.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn21.Header.VisiblePosition = 0;
            ultraGridColumn21.Hidden = true;
            ultraGridColumn22.Header.VisiblePosition = 1;
            ultraGridBand20.Columns.AddRange(new object[] {
            ultraGridColumn21,
            ultraGridColumn22});
            this.cmbNomenclature.DisplayLayout.BandsSerializer.Add(ultraGridBand20);
            this.cmbNomenclature.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            this.cmbNomenclature.DisplayMember = "Name";
            this.cmbNomenclature.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbNomenclature.DropDownWidth = 427;
            this.cmbNomenclature.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbNomenclature.LimitToList = true;
            this.cmbNomenclature.Location = new System.Drawing.Point(149, 102);
            this.cmbNomenclature.Name = "cmbNomenclature";
            this.cmbNomenclature.Size = new System.Drawing.Size(402, 22);
            this.cmbNomenclature.TabIndex = 7;
            this.cmbNomenclature.ValueMember = "Id";
            this.cmbNomenclature.Leave += new System.EventHandler(this.cmbNomenclature_Leave);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(9, 106);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(134, 14);
            this.ultraLabel3.TabIndex = 104;
            this.ultraLabel3.Text = "Nomenclatura de arquivo:";
            // 
            // btnSelecJobCertificate
            // 
            this.btnSelecJobCertificate.Location = new System.Drawing.Point(466, 128);
            this.btnSelecJobCertificate.Name = "btnSelecJobCertificate";
            this.btnSelecJobCertificate.Size = new System.Drawing.Size(85, 21);
            this.btnSelecJobCertificate.TabIndex = 106;
            this.btnSelecJobCertificate.Text = "Localizar";
            this.btnSelecJobCertificate.Click += new System.EventHandler(this.btnSelecJobCertificate_Click);
            // 
            // txtCertificateName
            // 
            appearance66.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCertificateName.Appearance = appearance66;
            this.txtCertificateName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCertificateName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCertificateName.Location = new System.Drawing.Point(149, 128);
            this.txtCertificateName.Name = "txtCertificateName";
            this.txtCertificateName.ReadOnly = true;
            this.txtCertificateName.Size = new System.Drawing.Size(311, 21);
            this.txtCertificateName.TabIndex = 105;
            // 
            // chkDontInsertColdTransferDocuments
            // 
            this.chkDontInsertColdTransferDocuments.AutoSize = true;
            this.chkDontInsertColdTransferDocuments.Location = new System.Drawing.Point(9, 302);
            this.chkDontInsertColdTransferDocuments.Name = "chkDontInsertColdTransferDocuments";
            this.chkDontInsertColdTransferDocuments.Size = new System.Drawing.Size(270, 17);
            this.chkDontInsertColdTransferDocuments.TabIndex = 107;
            this.chkDontInsertColdTransferDocuments.Text = "Não inserir em Cold documentos de transferência";
            this.chkDontInsertColdTransferDocuments.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chxBlockDocumentsDuplicate
            // 
            this.chxBlockDocumentsDuplicate.AutoSize = true;
            this.chxBlockDocumentsDuplicate.Location = new System.Drawing.Point(360, 264);
            this.chxBlockDocumentsDuplicate.Name = "chxBlockDocumentsDuplicate";
            this.chxBlockDocumentsDuplicate.Size = new System.Drawing.Size(189, 17);
            this.chxBlockDocumentsDuplicate.TabIndex = 110;
            this.chxBlockDocumentsDuplicate.Text = "Bloquear documentos duplicados";
            this.chxBlockDocumentsDuplicate.CheckedChanged += new System.EventHandler(this.chxBlockDocumentsDuplicate_CheckedChanged);
            // 
            // chxDFeForDocumentsReceivedByEmail
            // 
            this.chxDFeForDocumentsReceivedByEmail.Location = new System.Drawing.Point(360, 300);
            this.chxDFeForDocumentsReceivedByEmail.Name = "chxDFeForDocumentsReceivedByEmail";
            this.chxDFeForDocumentsReceivedByEmail.Size = new System.Drawing.Size(205, 34);
            this.chxDFeForDocumentsReceivedByEmail.TabIndex = 113;
            this.chxDFeForDocumentsReceivedByEmail.Text = "Distribuição DFe para documentos recebidos por email";
            this.chxDFeForDocumentsReceivedByEmail.Visible = false;
            this.chxDFeForDocumentsReceivedByEmail.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // chkUtilizeManualDfe
            // 
            this.chkUtilizeManualDfe.AutoSize = true;
            this.chkUtilizeManualDfe.Location = new System.Drawing.Point(360, 283);
            this.chkUtilizeManualDfe.Name = "chkUtilizeManualDfe";
            this.chkUtilizeManualDfe.Size = new System.Drawing.Size(166, 17);
            this.chkUtilizeManualDfe.TabIndex = 112;
            this.chkUtilizeManualDfe.Text = "Utilizar consulta DFe manual";
            this.chkUtilizeManualDfe.Visible = false;
            this.chkUtilizeManualDfe.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // formularyPanel
            // 
            this.formularyPanel.AutoScroll = true;
            this.formularyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formularyPanel.Location = new System.Drawing.Point(0, 0);
            this.formularyPanel.Name = "formularyPanel";
            this.formularyPanel.Size = new System.Drawing.Size(535, 310);
            this.formularyPanel.TabIndex = 143;
            // 
            // cnpjPanel
            // 
            this.cnpjPanel.AutoScroll = true;
            this.cnpjPanel.Controls.Add(this.toolStrip);
            this.cnpjPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cnpjPanel.Location = new System.Drawing.Point(0, 0);
            this.cnpjPanel.Name = "cnpjPanel";
            this.cnpjPanel.Size = new System.Drawing.Size(534, 293);
            this.cnpjPanel.TabIndex = 5;
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddCNPJ,
            this.btnEditCNPJ,
            this.btnRemoveCNPJ});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(534, 25);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnAddCNPJ
            // 
            this.btnAddCNPJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddCNPJ.Image = ((System.Drawing.Image)(resources.GetObject("btnAddCNPJ.Image")));
            this.btnAddCNPJ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddCNPJ.Name = "btnAddCNPJ";
            this.btnAddCNPJ.Size = new System.Drawing.Size(23, 22);
            this.btnAddCNPJ.Text = "Adicionar CNPJ";
            this.btnAddCNPJ.Click += new System.EventHandler(this.btnAddCNPJ_Click);
            // 
            // btnEditCNPJ
            // 
            this.btnEditCNPJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditCNPJ.Image = ((System.Drawing.Image)(resources.GetObject("btnEditCNPJ.Image")));
            this.btnEditCNPJ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditCNPJ.Name = "btnEditCNPJ";
            this.btnEditCNPJ.Size = new System.Drawing.Size(23, 22);
            this.btnEditCNPJ.Text = "Editar CNPJ";
            this.btnEditCNPJ.Click += new System.EventHandler(this.btnEditCNPJ_Click);
            // 
            // btnRemoveCNPJ
            // 
            this.btnRemoveCNPJ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnRemoveCNPJ.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveCNPJ.Image")));
            this.btnRemoveCNPJ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemoveCNPJ.Name = "btnRemoveCNPJ";
            this.btnRemoveCNPJ.Size = new System.Drawing.Size(23, 22);
            this.btnRemoveCNPJ.Text = "Remover CNPJ";
            this.btnRemoveCNPJ.Click += new System.EventHandler(this.btnRemoveCNPJ_Click);
            // 
            // cnpjBlockedPanel
            // 
            this.cnpjBlockedPanel.AutoScroll = true;
            this.cnpjBlockedPanel.Controls.Add(this.toolStrip3);
            this.cnpjBlockedPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cnpjBlockedPanel.Location = new System.Drawing.Point(0, 0);
            this.cnpjBlockedPanel.Name = "cnpjBlockedPanel";
            this.cnpjBlockedPanel.Size = new System.Drawing.Size(534, 293);
            this.cnpjBlockedPanel.TabIndex = 6;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddCNPJBlock,
            this.btnEditCNPJBlock,
            this.btnRemoveCNPJBlock});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(534, 25);
            this.toolStrip3.TabIndex = 2;
            this.toolStrip3.Text = "toolStrip1";
            // 
            // btnAddCNPJBlock
            // 
            this.btnAddCNPJBlock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAddCNPJBlock.Image = ((System.Drawing.Image)(resources.GetObject("btnAddCNPJBlock.Image")));
            this.btnAddCNPJBlock.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddCNPJBlock.Name = "btnAddCNPJBlock";
            this.btnAddCNPJBlock.Size = new System.Drawing.Size(23, 22);
            this.btnAddCNPJBlock.Text = "Adicionar CNPJ";
            this.btnAddCNPJBlock.Click += new System.EventHandler(this.btnAddCNPJBlock_Click);
            // 
            // btnEditCNPJBlock
            // 
            this.btnEditCNPJBlock.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEditCNPJBlock.Image = ((System.Drawing.Image)(resources.GetObject("btnEditCNPJBlock.Image")));
        }
    }
}
