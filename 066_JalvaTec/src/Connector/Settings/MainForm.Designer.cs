namespace JalvaTec.Connector.Settings
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel logoPanel = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance logoAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel errorPanel = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance errorAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel warningPanel = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance warningAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel informationPanel = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance informationAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel progressPanel = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel versionPanel = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance versionAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup connectionsGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem inputConnectionItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance inputConnectionAppearance = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem outputConnectionItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance outputConnectionAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup printersGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem printerItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance printerAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem printerDriverItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance printerDriverAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup settingsGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem warningsItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance warningsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem printBlockItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance printBlockAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem certificatesItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance certificatesAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem dynamicFieldItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance dynamicFieldAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem generalItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance generalAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem emailSettingsItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance emailSettingsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem formItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance formAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem departmentItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance departmentAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem formatFieldsItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance formatFieldsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem formularyCTeItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance formularyCTeAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem formularyCTeOSItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance formularyCTeOSAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem formularyMDFeItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance formularyMDFeAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem logoItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance logoItemAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem eeIntegrationItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance eeIntegrationAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem licenseItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance licenseAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem clearableFieldsItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance clearableFieldsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem mapperItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance mapperAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem coldMaskItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance coldMaskAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem exportFileFormatItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance exportFileFormatAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem redirItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance redirAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem validateConfigItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance validateConfigAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem technicalManagerItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance technicalManagerAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup processingGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem jobItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance jobAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem threadJobItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance threadJobAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem instanceItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance instanceAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem executorNewItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance executorNewAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem instanceNewItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance instanceNewAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem entryExecutorsItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance entryExecutorsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem entryInstancesItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance entryInstancesAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem coldInstanceItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance coldInstanceAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem coldFileGeneratorInstanceItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance coldFileGeneratorInstanceAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem dfeInstancesItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance dfeInstancesAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup permissionsGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem userItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance userAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem nfeMonitorPermissionItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance nfeMonitorPermissionAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem coldPermissionItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance coldPermissionAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem emailPermissionItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance emailPermissionAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem authenticationItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance authenticationAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup toolsGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem documentExtractItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance documentExtractAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem synchronizerItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance synchronizerAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem exportStatisticsItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance exportStatisticsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem processorManagerItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance processorManagerAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem validateColdItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance validateColdAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem exportFileColdItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance exportFileColdAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem exportConfigItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance exportConfigAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem nullifyToolItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance nullifyToolAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem eventsToolItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance eventsToolAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem pendencyQueryItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance pendencyQueryAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem indexCompareItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance indexCompareAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup helpGroup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem helpGuideItem = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance helpGuideAppearance = new Infragistics.Win.Appearance();
            this.mainStatusBar = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.mainExplorer = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.panControl = new System.Windows.Forms.Panel();
            this.grpOperation = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.addButton = new System.Windows.Forms.ToolStripButton();
            this.editButton = new System.Windows.Forms.ToolStripButton();
            this.duplicateButton = new System.Windows.Forms.ToolStripButton();
            this.ConvertButton = new System.Windows.Forms.ToolStripButton();
            this.removeButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.updateFormsButton = new System.Windows.Forms.ToolStripButton();
            this.syncInstancesButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCreateEmissionPoint = new System.Windows.Forms.ToolStripButton();
            this.toolLabel = new System.Windows.Forms.ToolStripLabel();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainExplorer)).BeginInit();
            this.grpOperation.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainStatusBar
            // 
            this.mainStatusBar.Location = new System.Drawing.Point(0, 526);
            this.mainStatusBar.Name = "mainStatusBar";
            logoAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Logo_TORRELIO;
            logoAppearance.ImageHAlign = Infragistics.Win.HAlign.Left;
            logoPanel.Appearance = logoAppearance;
            logoPanel.MinWidth = 190;
            logoPanel.ProgressBarInfo.Maximum = 150;
            logoPanel.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            logoPanel.Width = 0;
            errorAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.alert_icon;
            errorAppearance.ImageHAlign = Infragistics.Win.HAlign.Left;
            errorPanel.Appearance = errorAppearance;
            errorPanel.BorderStyle = Infragistics.Win.UIElementBorderStyle.Inset;
            errorPanel.MinWidth = 600;
            errorPanel.Padding = new System.Drawing.Size(5, 0);
            errorPanel.ProgressBarInfo.Maximum = 150;
            errorPanel.Visible = false;
            errorPanel.Width = 800;
            warningAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.warning_icon;
            warningAppearance.ImageHAlign = Infragistics.Win.HAlign.Left;
            warningPanel.Appearance = warningAppearance;
            warningPanel.BorderStyle = Infragistics.Win.UIElementBorderStyle.Inset;
            warningPanel.MinWidth = 600;
            warningPanel.Padding = new System.Drawing.Size(5, 0);
            warningPanel.ProgressBarInfo.Maximum = 150;
            warningPanel.Visible = false;
            warningPanel.Width = 700;
            informationAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Symbol_Information_2;
            informationAppearance.ImageHAlign = Infragistics.Win.HAlign.Left;
            informationPanel.Appearance = informationAppearance;
            informationPanel.BorderStyle = Infragistics.Win.UIElementBorderStyle.Inset;
            informationPanel.MinWidth = 600;
            informationPanel.Padding = new System.Drawing.Size(5, 0);
            informationPanel.ProgressBarInfo.Maximum = 150;
            informationPanel.Visible = false;
            informationPanel.Width = 700;
            progressPanel.ProgressBarInfo.Label = "executando...";
            progressPanel.ProgressBarInfo.ShowLabel = false;
            progressPanel.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Progress;
            progressPanel.Text = "Progresso...";
            progressPanel.Visible = false;
            progressPanel.Width = 400;
            versionAppearance.FontData.BoldAsString = "True";
            versionAppearance.ForeColor = System.Drawing.Color.FromArgb(0, 64, 64);
            versionAppearance.TextHAlignAsString = "Right";
            versionPanel.Appearance = versionAppearance;
            versionPanel.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            versionPanel.Text = "Versão 2.2.2.18  ";
            this.mainStatusBar.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            logoPanel,
            errorPanel,
            warningPanel,
            informationPanel,
            progressPanel,
            versionPanel});
            this.mainStatusBar.Size = new System.Drawing.Size(856, 32);
            this.mainStatusBar.TabIndex = 0;
            this.mainStatusBar.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Office2007;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.mainExplorer);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panControl);
            this.splitContainer1.Panel2.Controls.Add(this.grpOperation);
            this.splitContainer1.Size = new System.Drawing.Size(856, 526);
            this.splitContainer1.SplitterDistance = 222;
            this.splitContainer1.TabIndex = 999;
            this.splitContainer1.TabStop = false;
            // 
            // mainExplorer
            // 
            this.mainExplorer.AcceptsFocus = Infragistics.Win.DefaultableBoolean.True;
            this.mainExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            inputConnectionItem.Key = "inputconnection.dataentry";
            inputConnectionAppearance.Image = resources.GetObject("appearance45.Image");
            inputConnectionItem.Settings.AppearancesSmall.Appearance = inputConnectionAppearance;
            inputConnectionItem.Text = "Entrada";
            inputConnectionItem.ToolTipText = "Cadastrar informações das conexões de entrada";
            outputConnectionItem.Key = "outputconnection.dataentry";
            outputConnectionAppearance.Image = resources.GetObject("appearance46.Image");
            outputConnectionItem.Settings.AppearancesSmall.Appearance = outputConnectionAppearance;
            outputConnectionItem.Text = "Saída";
            outputConnectionItem.ToolTipText = "Cadastrar informações das conexões de saída";
            connectionsGroup.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            inputConnectionItem,
            outputConnectionItem});
            connectionsGroup.Text = "Conexões";
            printerItem.Key = "printer.dataentry";
            printerAppearance.Image = resources.GetObject("appearance47.Image");
            printerItem.Settings.AppearancesSmall.Appearance = printerAppearance;
            printerItem.Text = "Impressora";
            printerDriverItem.Key = "printer.driver.dataentry";
            printerDriverAppearance.Image = resources.GetObject("appearance48.Image");
            printerDriverItem.Settings.AppearancesSmall.Appearance = printerDriverAppearance;
            printerDriverItem.Text = "Driver";
            printersGroup.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            printerItem,
            printerDriverItem});
            printersGroup.Text = "Impressoras";
            warningsItem.Key = "warnings";
            warningsAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.if_mail2_send_11295;
            warningsItem.Settings.AppearancesSmall.Appearance = warningsAppearance;
            warningsItem.Text = "Avisos";
            printBlockItem.Key = "print.block";
            printBlockAppearance.Image = resources.GetObject("appearance13.Image");
            printBlockItem.Settings.AppearancesSmall.Appearance = printBlockAppearance;
            printBlockItem.Text = "Bloqueio de impressão direta FSDA";
            certificatesItem.Key = "certificates";
            certificatesAppearance.Image = resources.GetObject("appearance17.Image");
            certificatesItem.Settings.AppearancesSmall.Appearance = certificatesAppearance;
            certificatesItem.Text = "Certificados";
            dynamicFieldItem.Key = "dynamicfielddefinition.dataentry";
            dynamicFieldAppearance.Image = resources.GetObject("appearance56.Image");
            dynamicFieldItem.Settings.AppearancesSmall.Appearance = dynamicFieldAppearance;
            dynamicFieldItem.Text = "Campos dinâmicos";
            dynamicFieldItem.ToolTipText = "Cadastro de definições de campos dinâmicos";
            generalItem.Key = "general.dataentry";
            generalAppearance.Image = resources.GetObject("appearance50.Image");
            generalItem.Settings.AppearancesSmall.Appearance = generalAppearance;
            generalItem.Text = "Configurações";
            emailSettingsItem.Key = "emailsettings.dataentry";
            emailSettingsAppearance.Image = resources.GetObject("appearance54.Image");
            emailSettingsItem.Settings.AppearancesSmall.Appearance = emailSettingsAppearance;
            emailSettingsItem.Text = "Configurações de E-mail";
            emailSettingsItem.ToolTipText = "Configurações de contas de e-mail";
            formItem.Key = "form.dataentry";
            formAppearance.Image = resources.GetObject("appearance49.Image");
            formItem.Settings.AppearancesSmall.Appearance = formAppearance;
            formItem.Text = "Configuração Form";
            departmentItem.Key = "department.dataentry";
            departmentAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.view_icon;
            departmentItem.Settings.AppearancesSmall.Appearance = departmentAppearance;
            departmentItem.Text = "Departamento";
            formatFieldsItem.Key = "formatfields.dataentry";
            formatFieldsAppearance.Image = resources.GetObject("appearance60.Image");
            formatFieldsItem.Settings.AppearancesSmall.Appearance = formatFieldsAppearance;
            formatFieldsItem.Text = "Formatação de campos";
            formatFieldsItem.ToolTipText = "Cadastro de definições de formatação de campos numéricos";
            formularyCTeItem.Key = "formularyCTe.dataentry";
            formularyCTeAppearance.Image = resources.GetObject("appearance53.Image");
            formularyCTeItem.Settings.AppearancesSmall.Appearance = formularyCTeAppearance;
            formularyCTeItem.Text = "Formulários CTe";
            formularyCTeOSItem.Key = "formularyCTeOS.dataentry";
            formularyCTeOSAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.User_5;
            formularyCTeOSItem.Settings.AppearancesSmall.Appearance = formularyCTeOSAppearance;
            formularyCTeOSItem.Text = "Formulários CTe OS";
            formularyMDFeItem.Key = "formularyMDFe.dataentry";
            formularyMDFeAppearance.Image = resources.GetObject("appearance5.Image");
            formularyMDFeItem.Settings.AppearancesSmall.Appearance = formularyMDFeAppearance;
            formularyMDFeItem.Text = "Formulários MDFe";
            logoItem.Key = "logo.dataentry";
            logoItemAppearance.Image = resources.GetObject("appearance18.Image");
            logoItem.Settings.AppearancesSmall.Appearance = logoItemAppearance;
            logoItem.Text = "Logotipos";
            eeIntegrationItem.Key = "eeintegration.dataentry";
            eeIntegrationAppearance.Image = resources.GetObject("appearance55.Image");
            eeIntegrationItem.Settings.AppearancesSmall.Appearance = eeIntegrationAppearance;
            eeIntegrationItem.Text = "Integrações";
            eeIntegrationItem.ToolTipText = "Configurações das integrações com ERP";
            licenseItem.Key = "license.dataentry";
            licenseAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources._5925_64x64;
            licenseItem.Settings.AppearancesSmall.Appearance = licenseAppearance;
            licenseItem.Text = "Licenças";
            clearableFieldsItem.Key = "clearablefields.dataentry";
            clearableFieldsAppearance.Image = resources.GetObject("appearance57.Image");
            clearableFieldsItem.Settings.AppearancesSmall.Appearance = clearableFieldsAppearance;
            clearableFieldsItem.Text = "Limpeza de campos";
            mapperItem.Key = "mapper.dataentry";
            mapperAppearance.Image = resources.GetObject("appearance52.Image");
            mapperItem.Settings.AppearancesSmall.Appearance = mapperAppearance;
            mapperItem.Text = "Mapeador";
            coldMaskItem.Key = "coldmask.dataentry";
            coldMaskAppearance.Image = resources.GetObject("appearance51.Image");
            coldMaskItem.Settings.AppearancesSmall.Appearance = coldMaskAppearance;
            coldMaskItem.Text = "Máscaras Cold";
            exportFileFormatItem.Key = "exportFileFormat";
            exportFileFormatAppearance.Image = resources.GetObject("appearance3.Image");
            exportFileFormatItem.Settings.AppearancesSmall.Appearance = exportFileFormatAppearance;
            exportFileFormatItem.Text = "Nomenclatura de arquivos exportados";
            redirItem.Key = "redir.dataentry";
            redirAppearance.Image = resources.GetObject("appearance58.Image");
            redirItem.Settings.AppearancesSmall.Appearance = redirAppearance;
            redirItem.Text = "Redirecionar impressão";
            validateConfigItem.Key = "validateconfig.dataentry";
            validateConfigAppearance.Image = resources.GetObject("appearance64.Image");
            validateConfigItem.Settings.AppearancesSmall.Appearance = validateConfigAppearance;
            validateConfigItem.Text = "Validação de configurações";
            technicalManagerItem.Key = "technicalManager";
            technicalManagerAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Contact;
            technicalManagerItem.Settings.AppearancesSmall.Appearance = technicalManagerAppearance;
            technicalManagerItem.Text = "Responsável técnico";
            settingsGroup.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            warningsItem,
            printBlockItem,
            certificatesItem,
            dynamicFieldItem,
            generalItem,
            emailSettingsItem,
            formItem,
            departmentItem,
            formatFieldsItem,
            formularyCTeItem,
            formularyCTeOSItem,
            formularyMDFeItem,
            logoItem,
            eeIntegrationItem,
            licenseItem,
            clearableFieldsItem,
            mapperItem,
            coldMaskItem,
            exportFileFormatItem,
            redirItem,
            validateConfigItem,
            technicalManagerItem});
            settingsGroup.Text = "Configurações";
            jobItem.Key = "nddjob.dataentry";
            jobAppearance.Image = resources.GetObject("appearance65.Image");
            jobItem.Settings.AppearancesSmall.Appearance = jobAppearance;
            jobItem.Text = "Job de Trabalho";
            jobItem.ToolTipText = "Cadastramento dos jobs de trabalho";
            threadJobItem.Key = "threadjob.dataentry";
            threadJobAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.gear21;
            threadJobItem.Settings.AppearancesSmall.Appearance = threadJobAppearance;
            threadJobItem.Text = "Executor";
            threadJobItem.ToolTipText = "Cadastramento dos executores de jobs de trabalho";
            instanceItem.Key = "instance.dataentry";
            instanceAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Symbol_Configuration_2;
            instanceItem.Settings.AppearancesSmall.Appearance = instanceAppearance;
            instanceItem.Text = "Instância";
            instanceItem.ToolTipText = "Cadastro de instâncias do Connector Service";
            executorNewItem.Key = "executor.new";
            executorNewAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.gear21;
            executorNewItem.Settings.AppearancesSmall.Appearance = executorNewAppearance;
            executorNewItem.Text = "Executor CT-e";
            executorNewItem.ToolTipText = "Cadastramento dos executores de jobs de trabalho";
            instanceNewItem.Key = "instance.new";
            instanceNewAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Symbol_Configuration_2;
            instanceNewItem.Settings.AppearancesSmall.Appearance = instanceNewAppearance;
            instanceNewItem.Text = "Instância CT-e";
            instanceNewItem.ToolTipText = "Cadastro de instâncias do Connector Services";
            entryExecutorsItem.Key = "entryexecutors.dataentry";
            entryExecutorsAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.gear21;
            entryExecutorsItem.Settings.AppearancesSmall.Appearance = entryExecutorsAppearance;
            entryExecutorsItem.Text = "Executor de Entrada";
            entryExecutorsItem.Visible = false;
            entryInstancesItem.Key = "entryinstances.dataentry";
            entryInstancesAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Symbol_Configuration_2;
            entryInstancesItem.Settings.AppearancesSmall.Appearance = entryInstancesAppearance;
            entryInstancesItem.Text = "Instância de Entrada";
            entryInstancesItem.Visible = false;
            coldInstanceItem.Key = "coldinstance.dataentry";
            coldInstanceAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Symbol_Configuration_2;
            coldInstanceItem.Settings.AppearancesSmall.Appearance = coldInstanceAppearance;
            coldInstanceItem.Text = "Instância de Cold";
            coldInstanceItem.ToolTipText = "Cadastros de instâncias do Cold Processor Service";
            coldInstanceItem.Visible = false;
            coldFileGeneratorInstanceItem.Key = "ColdFileGenegatorInstance.dataentry";
            coldFileGeneratorInstanceAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Symbol_Configuration_2;
            coldFileGeneratorInstanceItem.Settings.AppearancesSmall.Appearance = coldFileGeneratorInstanceAppearance;
            coldFileGeneratorInstanceItem.Text = "Instância de Cold File Generator";
            dfeInstancesItem.Key = "dfeinstances.dataentry";
            dfeInstancesAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Symbol_Configuration_2;
            dfeInstancesItem.Settings.AppearancesSmall.Appearance = dfeInstancesAppearance;
            dfeInstancesItem.Text = "Instância de DFe";
            processingGroup.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            jobItem,
            threadJobItem,
            instanceItem,
            executorNewItem,
            instanceNewItem,
            entryExecutorsItem,
            entryInstancesItem,
            coldInstanceItem,
            coldFileGeneratorInstanceItem,
            dfeInstancesItem});
            processingGroup.Text = "Processamento";
            userItem.Key = "user.dataentry";
            userAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Contact;
            userItem.Settings.AppearancesSmall.Appearance = userAppearance;
            userItem.Text = "Usuários/Grupos/Perfis";
            userItem.ToolTipText = "Cadastro de usuários, grupos e perfis";
            nfeMonitorPermissionItem.Key = "nfemonitorpermission.dataentry";
            nfeMonitorPermissionAppearance.Image = resources.GetObject("appearance69.Image");
            nfeMonitorPermissionItem.Settings.AppearancesSmall.Appearance = nfeMonitorPermissionAppearance;
            nfeMonitorPermissionItem.Text = "Permissões e-Monitor";
            nfeMonitorPermissionItem.ToolTipText = "Configuração das permissões para o e-Monitor";
            coldPermissionItem.Key = "coldpermission.dataentry";
            coldPermissionAppearance.Image = resources.GetObject("appearance70.Image");
            coldPermissionItem.Settings.AppearancesSmall.Appearance = coldPermissionAppearance;
            coldPermissionItem.Text = "Permissões e-ColdWeb";
            coldPermissionItem.ToolTipText = "Configuração das permissões do e-ColdWeb";
            emailPermissionItem.Key = "emailpermission.dataentry";
            emailPermissionAppearance.Image = resources.GetObject("appearance71.Image");
            emailPermissionItem.Settings.AppearancesSmall.Appearance = emailPermissionAppearance;
            emailPermissionItem.Text = "Permissões de E-mail";
            authenticationItem.Key = "authentication.dataentry";
            authenticationAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.authentication;
            authenticationItem.Settings.AppearancesSmall.Appearance = authenticationAppearance;
            authenticationItem.Text = "Autenticação";
            authenticationItem.ToolTipText = "Configuração de autenticação do usuário";
            permissionsGroup.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            userItem,
            nfeMonitorPermissionItem,
            coldPermissionItem,
            emailPermissionItem,
            authenticationItem});
            permissionsGroup.Text = "Permissões";
            documentExtractItem.Key = "document.extract.dataentry";
            documentExtractAppearance.Image = resources.GetObject("appearance72.Image");
            documentExtractItem.Settings.AppearancesSmall.Appearance = documentExtractAppearance;
            documentExtractItem.Text = "Extração de documentos";
            synchronizerItem.Key = "synchronizer.dataentry";
            synchronizerAppearance.Image = resources.GetObject("appearance73.Image");
            synchronizerItem.Settings.AppearancesSmall.Appearance = synchronizerAppearance;
            synchronizerItem.Text = "Sincronização de documentos";
            exportStatisticsItem.Key = "exportstatistics.dataentry";
            exportStatisticsAppearance.Image = resources.GetObject("appearance74.Image");
            exportStatisticsItem.Settings.AppearancesSmall.Appearance = exportStatisticsAppearance;
            exportStatisticsItem.Text = "Exportar estatísticas";
            exportStatisticsItem.ToolTipText = "Exportar estatísticas";
            processorManagerItem.Key = "processor.manager.dataentry";
            processorManagerAppearance.Image = resources.GetObject("appearance75.Image");
            processorManagerItem.Settings.AppearancesSmall.Appearance = processorManagerAppearance;
            processorManagerItem.Text = "Gerenciador de processos";
            processorManagerItem.ToolTipText = "Gerenciador de processos";
            validateColdItem.Key = "validatecold.manager.dataentry";
            validateColdAppearance.Image = resources.GetObject("appearance76.Image");
            validateColdItem.Settings.AppearancesSmall.Appearance = validateColdAppearance;
            validateColdItem.Text = "Validação do Cold";
            validateColdItem.ToolTipText = "Validação do Cold";
            validateColdItem.Visible = false;
            exportFileColdItem.Key = "exportFileCold.manager.dataentry";
            exportFileColdAppearance.Image = resources.GetObject("appearance77.Image");
            exportFileColdItem.Settings.AppearancesSmall.Appearance = exportFileColdAppearance;
            exportFileColdItem.Text = "Exportação de documentos do Cold";
            exportConfigItem.Key = "exportconfig.dataentry";
            exportConfigAppearance.Image = resources.GetObject("appearance78.Image");
            exportConfigItem.Settings.AppearancesSmall.Appearance = exportConfigAppearance;
            exportConfigItem.Text = "Exportar configurações";
            exportConfigItem.ToolTipText = "Exportar configurações";
            nullifyToolItem.Key = "nullify.tool.dataentry";
            nullifyToolAppearance.Image = resources.GetObject("appearance1.Image");
            nullifyToolItem.Settings.AppearancesSmall.Appearance = nullifyToolAppearance;
            nullifyToolItem.Text = "Ajuste de inutilizações";
            nullifyToolItem.ToolTipText = "Ajuste de inutilizações";
            eventsToolItem.Key = "events.tool.dataentry";
            eventsToolAppearance.Image = resources.GetObject("appearance4.Image");
            eventsToolItem.Settings.AppearancesSmall.Appearance = eventsToolAppearance;
            eventsToolItem.Text = "Ajuste de eventos";
            eventsToolItem.ToolTipText = "Ajuste de eventos";
            pendencyQueryItem.Key = "pendencyquery.dataentry";
            pendencyQueryAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.exportCSV;
            pendencyQueryItem.Settings.AppearancesSmall.Appearance = pendencyQueryAppearance;
            pendencyQueryItem.Text = "Consultas de pendências";
            pendencyQueryItem.ToolTipText = "Consultas de pendências";
            indexCompareItem.Key = "index.compare";
            indexCompareAppearance.Image = resources.GetObject("appearance14.Image");
            indexCompareItem.Settings.AppearancesSmall.Appearance = indexCompareAppearance;
            indexCompareItem.Text = "Manutenção do banco de dados";
            indexCompareItem.ToolTipText = "Manutenção do banco de dados";
            toolsGroup.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            documentExtractItem,
            synchronizerItem,
            exportStatisticsItem,
            processorManagerItem,
            validateColdItem,
            exportFileColdItem,
            exportConfigItem,
            nullifyToolItem,
            eventsToolItem,
            pendencyQueryItem,
            indexCompareItem});
            toolsGroup.Text = "Ferramentas";
            helpGuideItem.Key = "help.guide";
            helpGuideAppearance.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.help;
            helpGuideItem.Settings.AppearancesSmall.Appearance = helpGuideAppearance;
            helpGuideItem.Text = "Manual e-Forms";
            helpGroup.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            helpGuideItem});
            helpGroup.Text = "Ajuda";
            this.mainExplorer.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            connectionsGroup,
            printersGroup,
            settingsGroup,
            processingGroup,
            permissionsGroup,
            toolsGroup,
            helpGroup});
            this.mainExplorer.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.LargeImagesWithText;
            this.mainExplorer.Location = new System.Drawing.Point(0, 0);
            this.mainExplorer.Name = "mainExplorer";
            this.mainExplorer.NavigationAllowGroupReorder = false;
            this.mainExplorer.ShowDefaultContextMenu = false;
            this.mainExplorer.Size = new System.Drawing.Size(222, 526);
            this.mainExplorer.TabIndex = 1;
            this.mainExplorer.ViewStyle = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarViewStyle.Office2003;
            this.mainExplorer.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.mainExplorer_ItemClick);
            // 
            // panControl
            // 
            this.panControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panControl.Location = new System.Drawing.Point(0, 30);
            this.panControl.Name = "panControl";
            this.panControl.Size = new System.Drawing.Size(630, 496);
            this.panControl.TabIndex = 3;
            this.panControl.TabStop = true;
            // 
            // grpOperation
            // 
            this.grpOperation.AutoSize = false;
            this.grpOperation.Enabled = false;
            this.grpOperation.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.grpOperation.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.addButton,
            this.editButton,
            this.duplicateButton,
            this.ConvertButton,
            this.removeButton,
            this.toolStripSeparator3,
            this.updateFormsButton,
            this.syncInstancesButton,
            this.toolStripSeparator1,
            this.btnCreateEmissionPoint,
            this.toolLabel});
            this.grpOperation.Location = new System.Drawing.Point(0, 0);
            this.grpOperation.Name = "grpOperation";
            this.grpOperation.Size = new System.Drawing.Size(630, 30);
            this.grpOperation.TabIndex = 2;
            this.grpOperation.TabStop = true;
            this.grpOperation.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.toolStripLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripLabel1.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.Logo_TORRELIO2;
            this.toolStripLabel1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripLabel1.IsLink = true;
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.toolStripLabel1.Size = new System.Drawing.Size(88, 27);
            this.toolStripLabel1.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.toolStripLabel1.ToolTipText = "Acessar a página da JalvaTec";
            this.toolStripLabel1.Click += new System.EventHandler(this.toolStripLabel1_Click);
            // 
            // addButton
            // 
            this.addButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addButton.Image = ((System.Drawing.Image)(resources.GetObject("addButton.Image")));
            this.addButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.addButton.Name = "addButton";
            this.addButton.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.addButton.Size = new System.Drawing.Size(40, 27);
            this.addButton.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // editButton
            // 
            this.editButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.editButton.Image = ((System.Drawing.Image)(resources.GetObject("editButton.Image")));
            this.editButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editButton.Name = "editButton";
            this.editButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.editButton.Size = new System.Drawing.Size(38, 27);
            this.editButton.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // duplicateButton
            // 
            this.duplicateButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.duplicateButton.Image = ((System.Drawing.Image)(resources.GetObject("duplicateButton.Image")));
            this.duplicateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.duplicateButton.Name = "duplicateButton";
            this.duplicateButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.duplicateButton.Size = new System.Drawing.Size(38, 27);
            this.duplicateButton.Click += new System.EventHandler(this.duplicateButton_Click);
            // 
            // ConvertButton
            // 
            this.ConvertButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ConvertButton.Image = ((System.Drawing.Image)(resources.GetObject("ConvertButton.Image")));
            this.ConvertButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ConvertButton.Name = "ConvertButton";
            this.ConvertButton.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.ConvertButton.Size = new System.Drawing.Size(38, 27);
            this.ConvertButton.Visible = false;
            this.ConvertButton.Click += new System.EventHandler(this.ConvertButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.removeButton.Image = ((System.Drawing.Image)(resources.GetObject("removeButton.Image")));
            this.removeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.removeButton.Name = "removeButton";
            this.removeButton.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.removeButton.Size = new System.Drawing.Size(40, 27);
            this.removeButton.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 30);
            // 
            // updateFormsButton
            // 
            this.updateFormsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.updateFormsButton.Image = ((System.Drawing.Image)(resources.GetObject("updateFormsButton.Image")));
            this.updateFormsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.updateFormsButton.Name = "updateFormsButton";
            this.updateFormsButton.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.updateFormsButton.Size = new System.Drawing.Size(40, 27);
            this.updateFormsButton.Click += new System.EventHandler(this.updateFormsButton_Click);
            // 
            // syncInstancesButton
            // 
            this.syncInstancesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.syncInstancesButton.Image = ((System.Drawing.Image)(resources.GetObject("syncInstancesButton.Image")));
            this.syncInstancesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.syncInstancesButton.Name = "syncInstancesButton";
            this.syncInstancesButton.Size = new System.Drawing.Size(28, 27);
            this.syncInstancesButton.Text = "toolStripButton1";
            this.syncInstancesButton.Visible = false;
            this.syncInstancesButton.Click += new System.EventHandler(this.syncInstancesButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 30);
            // 
            // btnCreateEmissionPoint
            // 
            this.btnCreateEmissionPoint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCreateEmissionPoint.Image = ((System.Drawing.Image)(resources.GetObject("btnCreateEmissionPoint.Image")));
            this.btnCreateEmissionPoint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCreateEmissionPoint.Name = "btnCreateEmissionPoint";
            this.btnCreateEmissionPoint.Size = new System.Drawing.Size(28, 27);
            this.btnCreateEmissionPoint.Text = "toolStripButton1";
            this.btnCreateEmissionPoint.Visible = false;
            this.btnCreateEmissionPoint.Click += new System.EventHandler(this.btnCreateEmissionPoint_Click);
            // 
            // toolLabel
            // 
            this.toolLabel.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolLabel.LinkColor = System.Drawing.Color.FromArgb(128, 255, 128);
            this.toolLabel.Name = "toolLabel";
            this.toolLabel.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.toolLabel.Size = new System.Drawing.Size(95, 27);
            this.toolLabel.Text = "Atividade";
            this.toolLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(856, 558);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.mainStatusBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "Connector Settings";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainExplorer)).EndInit();
            this.grpOperation.ResumeLayout(false);
            this.grpOperation.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar mainStatusBar;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar mainExplorer;
        private System.Windows.Forms.ToolStrip grpOperation;
        private System.Windows.Forms.Panel panControl;
        private System.Windows.Forms.ToolStripButton addButton;
        private System.Windows.Forms.ToolStripButton editButton;
        private System.Windows.Forms.ToolStripButton removeButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolLabel;
        private System.Windows.Forms.ToolStripButton duplicateButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton updateFormsButton;
        private System.Windows.Forms.ToolStripButton syncInstancesButton;
        private System.Windows.Forms.ToolStripButton ConvertButton;
        private System.Windows.Forms.ToolStripButton btnCreateEmissionPoint;
    }
}
