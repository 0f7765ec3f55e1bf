namespace JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe
{
    partial class CentralFormularyControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
              
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            this.groupForms = new Infragistics.Win.Misc.UltraGroupBox();
            this.QtyItensLandscapeWithoutWithdraw1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.btnWithdraw3 = new Infragistics.Win.Misc.UltraButton();
            this.txtLandscapeWithoutDeliveryOrWithdraw1Path = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            this.QtyItensPortraitWithoutDeliveryOrWithdraw2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.btnWithdraw2 = new Infragistics.Win.Misc.UltraButton();
            this.txtPortraitWithoutDeliveryOrWithdraw2Path = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.QtyItensPortraitWithoutDeliveryOrWithdraw1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnWithdraw1 = new Infragistics.Win.Misc.UltraButton();
            this.txtPortraitWithoutDeliveryOrWithdraw1Path = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.QtyItensLandscapeWithoutWithdraw2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.btnWithdraw4 = new Infragistics.Win.Misc.UltraButton();
            this.txtLandscapeWithoutDeliveryOrWithdraw2Path = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.QtyItemsFormularyLandscape2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel35 = new Infragistics.Win.Misc.UltraLabel();
            this.QtyItemsFormularyLandscape1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel37 = new Infragistics.Win.Misc.UltraLabel();
            this.btnDanfeLandscape2Path = new Infragistics.Win.Misc.UltraButton();
            this.txtDanfeLandscape2Path = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lbForm4 = new Infragistics.Win.Misc.UltraLabel();
            this.btnDanfeLandscape1Path = new Infragistics.Win.Misc.UltraButton();
            this.txtDanfeLandscape1Path = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lbForm3 = new Infragistics.Win.Misc.UltraLabel();
            this.QtyItemsFormulary2 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel33 = new Infragistics.Win.Misc.UltraLabel();
            this.QtyItemsFormulary1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.btnDanfe2Path = new Infragistics.Win.Misc.UltraButton();
            this.txtDanfe2Path = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lbForm2 = new Infragistics.Win.Misc.UltraLabel();
            this.btnDanfe1Path = new Infragistics.Win.Misc.UltraButton();
            this.txtDanfe1Path = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lbForm1 = new Infragistics.Win.Misc.UltraLabel();
            this.groupExtraForms = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnCCePath = new Infragistics.Win.Misc.UltraButton();
            this.txtCCePath = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel36 = new Infragistics.Win.Misc.UltraLabel();
            this.rbPortrait = new System.Windows.Forms.RadioButton();
            this.rbLandscape = new System.Windows.Forms.RadioButton();
            this.rbAll = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupForms)).BeginInit();
            this.groupForms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItensLandscapeWithoutWithdraw1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLandscapeWithoutDeliveryOrWithdraw1Path)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItensPortraitWithoutDeliveryOrWithdraw2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPortraitWithoutDeliveryOrWithdraw2Path)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItensPortraitWithoutDeliveryOrWithdraw1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPortraitWithoutDeliveryOrWithdraw1Path)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItensLandscapeWithoutWithdraw2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLandscapeWithoutDeliveryOrWithdraw2Path)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItemsFormularyLandscape2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItemsFormularyLandscape1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDanfeLandscape2Path)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDanfeLandscape1Path)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItemsFormulary2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItemsFormulary1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDanfe2Path)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDanfe1Path)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupExtraForms)).BeginInit();
            this.groupExtraForms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCCePath)).BeginInit();
            this.SuspendLayout();
            // 
            // groupForms
            // 
            this.groupForms.Controls.Add(this.QtyItensLandscapeWithoutWithdraw1);
            this.groupForms.Controls.Add(this.ultraLabel8);
            this.groupForms.Controls.Add(this.btnWithdraw3);
            this.groupForms.Controls.Add(this.txtLandscapeWithoutDeliveryOrWithdraw1Path);
            this.groupForms.Controls.Add(this.ultraLabel9);
            this.groupForms.Controls.Add(this.QtyItensPortraitWithoutDeliveryOrWithdraw2);
            this.groupForms.Controls.Add(this.ultraLabel6);
            this.groupForms.Controls.Add(this.btnWithdraw2);
            this.groupForms.Controls.Add(this.txtPortraitWithoutDeliveryOrWithdraw2Path);
            this.groupForms.Controls.Add(this.ultraLabel7);
            this.groupForms.Controls.Add(this.QtyItensPortraitWithoutDeliveryOrWithdraw1);
            this.groupForms.Controls.Add(this.ultraLabel1);
            this.groupForms.Controls.Add(this.btnWithdraw1);
            this.groupForms.Controls.Add(this.txtPortraitWithoutDeliveryOrWithdraw1Path);
            this.groupForms.Controls.Add(this.ultraLabel2);
            this.groupForms.Controls.Add(this.QtyItensLandscapeWithoutWithdraw2);
            this.groupForms.Controls.Add(this.ultraLabel3);
            this.groupForms.Controls.Add(this.btnWithdraw4);
            this.groupForms.Controls.Add(this.txtLandscapeWithoutDeliveryOrWithdraw2Path);
            this.groupForms.Controls.Add(this.ultraLabel4);
            this.groupForms.Controls.Add(this.QtyItemsFormularyLandscape2);
            this.groupForms.Controls.Add(this.ultraLabel35);
            this.groupForms.Controls.Add(this.QtyItemsFormularyLandscape1);
            this.groupForms.Controls.Add(this.ultraLabel37);
            this.groupForms.Controls.Add(this.btnDanfeLandscape2Path);
            this.groupForms.Controls.Add(this.txtDanfeLandscape2Path);
            this.groupForms.Controls.Add(this.lbForm4);
            this.groupForms.Controls.Add(this.btnDanfeLandscape1Path);
            this.groupForms.Controls.Add(this.txtDanfeLandscape1Path);
            this.groupForms.Controls.Add(this.lbForm3);
            this.groupForms.Controls.Add(this.QtyItemsFormulary2);
            this.groupForms.Controls.Add(this.ultraLabel33);
            this.groupForms.Controls.Add(this.QtyItemsFormulary1);
            this.groupForms.Controls.Add(this.ultraLabel5);
            this.groupForms.Controls.Add(this.btnDanfe2Path);
            this.groupForms.Controls.Add(this.txtDanfe2Path);
            this.groupForms.Controls.Add(this.lbForm2);
            this.groupForms.Controls.Add(this.btnDanfe1Path);
            this.groupForms.Controls.Add(this.txtDanfe1Path);
            this.groupForms.Controls.Add(this.lbForm1);
            this.groupForms.Location = new System.Drawing.Point(7, 27);
            this.groupForms.Margin = new System.Windows.Forms.Padding(0);
            this.groupForms.Name = "groupForms";
            this.groupForms.Size = new System.Drawing.Size(481, 451);
            this.groupForms.TabIndex = 150;
            this.groupForms.Text = "Formulários";
            // 
            // QtyItensLandscapeWithoutWithdraw1
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.QtyItensLandscapeWithoutWithdraw1.Appearance = appearance1;
            this.QtyItensLandscapeWithoutWithdraw1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.QtyItensLandscapeWithoutWithdraw1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.QtyItensLandscapeWithoutWithdraw1.Location = new System.Drawing.Point(199, 314);
            this.QtyItensLandscapeWithoutWithdraw1.MaskInput = "nnn";
            this.QtyItensLandscapeWithoutWithdraw1.MaxValue = 990;
            this.QtyItensLandscapeWithoutWithdraw1.MinValue = 0;
            this.QtyItensLandscapeWithoutWithdraw1.Name = "QtyItensLandscapeWithoutWithdraw1";
            this.QtyItensLandscapeWithoutWithdraw1.PromptChar = ' ';
            this.QtyItensLandscapeWithoutWithdraw1.Size = new System.Drawing.Size(34, 21);
            this.QtyItensLandscapeWithoutWithdraw1.TabIndex = 208;
            this.QtyItensLandscapeWithoutWithdraw1.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel8
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel8.Appearance = appearance3;
            this.ultraLabel8.AutoSize = true;
            this.ultraLabel8.Location = new System.Drawing.Point(16, 317);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel8.TabIndex = 209;
            this.ultraLabel8.Text = "Nº de itens:";
            // 
            // btnWithdraw3
            // 
            this.btnWithdraw3.AutoSize = true;
            this.btnWithdraw3.Location = new System.Drawing.Point(444, 284);
            this.btnWithdraw3.Name = "btnWithdraw3";
            this.btnWithdraw3.Size = new System.Drawing.Size(24, 24);
            this.btnWithdraw3.TabIndex = 206;
            this.btnWithdraw3.Text = "...";
            this.btnWithdraw3.Click += new System.EventHandler(this.btnWithdraw3_Click);
            // 
            // txtLandscapeWithoutDeliveryOrWithdraw1Path
            // 
            appearance4.BackColor = System.Drawing.Color.White;
            this.txtLandscapeWithoutDeliveryOrWithdraw1Path.Appearance = appearance4;
            this.txtLandscapeWithoutDeliveryOrWithdraw1Path.BackColor = System.Drawing.Color.White;
            this.txtLandscapeWithoutDeliveryOrWithdraw1Path.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtLandscapeWithoutDeliveryOrWithdraw1Path.Location = new System.Drawing.Point(199, 287);
            this.txtLandscapeWithoutDeliveryOrWithdraw1Path.Name = "txtLandscapeWithoutDeliveryOrWithdraw1Path";
            this.txtLandscapeWithoutDeliveryOrWithdraw1Path.Size = new System.Drawing.Size(242, 21);
            this.txtLandscapeWithoutDeliveryOrWithdraw1Path.TabIndex = 205;
            this.txtLandscapeWithoutDeliveryOrWithdraw1Path.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel9
            // 
            this.ultraLabel9.AutoSize = true;
            this.ultraLabel9.Location = new System.Drawing.Point(15, 290);
            this.ultraLabel9.Name = "ultraLabel9";
            this.ultraLabel9.Size = new System.Drawing.Size(187, 14);
            this.ultraLabel9.TabIndex = 207;
            this.ultraLabel9.Text = "Paisagem s/ entrega/retirada pág. 1:";
            // 
            // QtyItensPortraitWithoutDeliveryOrWithdraw2
            // 
            appearance5.BackColor = System.Drawing.Color.White;
            this.QtyItensPortraitWithoutDeliveryOrWithdraw2.Appearance = appearance5;
            this.QtyItensPortraitWithoutDeliveryOrWithdraw2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.QtyItensPortraitWithoutDeliveryOrWithdraw2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.QtyItensPortraitWithoutDeliveryOrWithdraw2.Location = new System.Drawing.Point(199, 208);
            this.QtyItensPortraitWithoutDeliveryOrWithdraw2.MaskInput = "nnn";
            this.QtyItensPortraitWithoutDeliveryOrWithdraw2.MaxValue = 990;
            this.QtyItensPortraitWithoutDeliveryOrWithdraw2.MinValue = 0;
            this.QtyItensPortraitWithoutDeliveryOrWithdraw2.Name = "QtyItensPortraitWithoutDeliveryOrWithdraw2";
            this.QtyItensPortraitWithoutDeliveryOrWithdraw2.PromptChar = ' ';
            this.QtyItensPortraitWithoutDeliveryOrWithdraw2.Size = new System.Drawing.Size(34, 21);
            this.QtyItensPortraitWithoutDeliveryOrWithdraw2.TabIndex = 203;
            this.QtyItensPortraitWithoutDeliveryOrWithdraw2.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel6
            // 
            appearance9.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel6.Appearance = appearance9;
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new System.Drawing.Point(16, 211);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel6.TabIndex = 204;
            this.ultraLabel6.Text = "Nº de itens:";
            // 
            // btnWithdraw2
            // 
            this.btnWithdraw2.AutoSize = true;
            this.btnWithdraw2.Location = new System.Drawing.Point(444, 178);
            this.btnWithdraw2.Name = "btnWithdraw2";
            this.btnWithdraw2.Size = new System.Drawing.Size(24, 24);
            this.btnWithdraw2.TabIndex = 201;
            this.btnWithdraw2.Text = "...";
            this.btnWithdraw2.Click += new System.EventHandler(this.btnWithdraw2_Click);
            // 
            // txtPortraitWithoutDeliveryOrWithdraw2Path
            // 
            appearance14.BackColor = System.Drawing.Color.White;
            this.txtPortraitWithoutDeliveryOrWithdraw2Path.Appearance = appearance14;
            this.txtPortraitWithoutDeliveryOrWithdraw2Path.BackColor = System.Drawing.Color.White;
            this.txtPortraitWithoutDeliveryOrWithdraw2Path.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtPortraitWithoutDeliveryOrWithdraw2Path.Location = new System.Drawing.Point(199, 181);
            this.txtPortraitWithoutDeliveryOrWithdraw2Path.Name = "txtPortraitWithoutDeliveryOrWithdraw2Path";
            this.txtPortraitWithoutDeliveryOrWithdraw2Path.Size = new System.Drawing.Size(242, 21);
            this.txtPortraitWithoutDeliveryOrWithdraw2Path.TabIndex = 200;
            this.txtPortraitWithoutDeliveryOrWithdraw2Path.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.AutoSize = true;
            this.ultraLabel7.Location = new System.Drawing.Point(15, 184);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(174, 14);
            this.ultraLabel7.TabIndex = 202;
            this.ultraLabel7.Text = "Retrato s/ entrega/retirada pág. 2:";
            // 
            // QtyItensPortraitWithoutDeliveryOrWithdraw1
            // 
            appearance15.BackColor = System.Drawing.Color.White;
            this.QtyItensPortraitWithoutDeliveryOrWithdraw1.Appearance = appearance15;
            this.QtyItensPortraitWithoutDeliveryOrWithdraw1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.QtyItensPortraitWithoutDeliveryOrWithdraw1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.QtyItensPortraitWithoutDeliveryOrWithdraw1.Location = new System.Drawing.Point(199, 100);
            this.QtyItensPortraitWithoutDeliveryOrWithdraw1.MaskInput = "nnn";
            this.QtyItensPortraitWithoutDeliveryOrWithdraw1.MaxValue = 990;
            this.QtyItensPortraitWithoutDeliveryOrWithdraw1.MinValue = 0;
            this.QtyItensPortraitWithoutDeliveryOrWithdraw1.Name = "QtyItensPortraitWithoutDeliveryOrWithdraw1";
            this.QtyItensPortraitWithoutDeliveryOrWithdraw1.PromptChar = ' ';
            this.QtyItensPortraitWithoutDeliveryOrWithdraw1.Size = new System.Drawing.Size(34, 21);
            this.QtyItensPortraitWithoutDeliveryOrWithdraw1.TabIndex = 198;
            this.QtyItensPortraitWithoutDeliveryOrWithdraw1.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel1
            // 
            appearance16.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel1.Appearance = appearance16;
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(16, 103);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel1.TabIndex = 199;
            this.ultraLabel1.Text = "Nº de itens:";
            // 
            // btnWithdraw1
            // 
            this.btnWithdraw1.AutoSize = true;
            this.btnWithdraw1.Location = new System.Drawing.Point(444, 70);
            this.btnWithdraw1.Name = "btnWithdraw1";
            this.btnWithdraw1.Size = new System.Drawing.Size(24, 24);
            this.btnWithdraw1.TabIndex = 196;
            this.btnWithdraw1.Text = "...";
            this.btnWithdraw1.Click += new System.EventHandler(this.btnWithdraw1_Click);
            // 
            // txtPortraitWithoutDeliveryOrWithdraw1Path
            // 
            appearance19.BackColor = System.Drawing.Color.White;
            this.txtPortraitWithoutDeliveryOrWithdraw1Path.Appearance = appearance19;
            this.txtPortraitWithoutDeliveryOrWithdraw1Path.BackColor = System.Drawing.Color.White;
            this.txtPortraitWithoutDeliveryOrWithdraw1Path.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtPortraitWithoutDeliveryOrWithdraw1Path.Location = new System.Drawing.Point(199, 73);
            this.txtPortraitWithoutDeliveryOrWithdraw1Path.Name = "txtPortraitWithoutDeliveryOrWithdraw1Path";
            this.txtPortraitWithoutDeliveryOrWithdraw1Path.Size = new System.Drawing.Size(242, 21);
            this.txtPortraitWithoutDeliveryOrWithdraw1Path.TabIndex = 195;
            this.txtPortraitWithoutDeliveryOrWithdraw1Path.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(15, 76);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(174, 14);
            this.ultraLabel2.TabIndex = 197;
            this.ultraLabel2.Text = "Retrato s/ entrega/retirada pág. 1:";
            // 
            // QtyItensLandscapeWithoutWithdraw2
            // 
            appearance24.BackColor = System.Drawing.Color.White;
            this.QtyItensLandscapeWithoutWithdraw2.Appearance = appearance24;
            this.QtyItensLandscapeWithoutWithdraw2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.QtyItensLandscapeWithoutWithdraw2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.QtyItensLandscapeWithoutWithdraw2.Location = new System.Drawing.Point(199, 421);
            this.QtyItensLandscapeWithoutWithdraw2.MaskInput = "nnn";
            this.QtyItensLandscapeWithoutWithdraw2.MaxValue = 990;
            this.QtyItensLandscapeWithoutWithdraw2.MinValue = 0;
            this.QtyItensLandscapeWithoutWithdraw2.Name = "QtyItensLandscapeWithoutWithdraw2";
            this.QtyItensLandscapeWithoutWithdraw2.PromptChar = ' ';
            this.QtyItensLandscapeWithoutWithdraw2.Size = new System.Drawing.Size(34, 21);
            this.QtyItensLandscapeWithoutWithdraw2.TabIndex = 183;
            this.QtyItensLandscapeWithoutWithdraw2.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel3
            // 
            appearance25.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel3.Appearance = appearance25;
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(16, 424);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel3.TabIndex = 184;
            this.ultraLabel3.Text = "Nº de itens:";
            // 
            // btnWithdraw4
            // 
            this.btnWithdraw4.AutoSize = true;
            this.btnWithdraw4.Location = new System.Drawing.Point(444, 391);
            this.btnWithdraw4.Name = "btnWithdraw4";
            this.btnWithdraw4.Size = new System.Drawing.Size(24, 24);
            this.btnWithdraw4.TabIndex = 181;
            this.btnWithdraw4.Text = "...";
            this.btnWithdraw4.Click += new System.EventHandler(this.btnWithdraw4_Click);
            // 
            // txtLandscapeWithoutDeliveryOrWithdraw2Path
            // 
            appearance26.BackColor = System.Drawing.Color.White;
            this.txtLandscapeWithoutDeliveryOrWithdraw2Path.Appearance = appearance26;
            this.txtLandscapeWithoutDeliveryOrWithdraw2Path.BackColor = System.Drawing.Color.White;
            this.txtLandscapeWithoutDeliveryOrWithdraw2Path.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtLandscapeWithoutDeliveryOrWithdraw2Path.Location = new System.Drawing.Point(199, 394);
            this.txtLandscapeWithoutDeliveryOrWithdraw2Path.Name = "txtLandscapeWithoutDeliveryOrWithdraw2Path";
            this.txtLandscapeWithoutDeliveryOrWithdraw2Path.Size = new System.Drawing.Size(242, 21);
            this.txtLandscapeWithoutDeliveryOrWithdraw2Path.TabIndex = 180;
            this.txtLandscapeWithoutDeliveryOrWithdraw2Path.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(15, 397);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(187, 14);
            this.ultraLabel4.TabIndex = 182;
            this.ultraLabel4.Text = "Paisagem s/ entrega/retirada pág. 2:";
            // 
            // QtyItemsFormularyLandscape2
            // 
            appearance29.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.QtyItemsFormularyLandscape2.Appearance = appearance29;
            this.QtyItemsFormularyLandscape2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.QtyItemsFormularyLandscape2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.QtyItemsFormularyLandscape2.Location = new System.Drawing.Point(199, 367);
            this.QtyItemsFormularyLandscape2.MaskInput = "nnn";
            this.QtyItemsFormularyLandscape2.MaxValue = 990;
            this.QtyItemsFormularyLandscape2.MinValue = 0;
            this.QtyItemsFormularyLandscape2.Name = "QtyItemsFormularyLandscape2";
            this.QtyItemsFormularyLandscape2.PromptChar = ' ';
            this.QtyItemsFormularyLandscape2.Size = new System.Drawing.Size(34, 21);
            this.QtyItemsFormularyLandscape2.TabIndex = 173;
            this.QtyItemsFormularyLandscape2.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel35
            // 
            appearance34.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel35.Appearance = appearance34;
            this.ultraLabel35.AutoSize = true;
            this.ultraLabel35.Location = new System.Drawing.Point(16, 370);
            this.ultraLabel35.Name = "ultraLabel35";
            this.ultraLabel35.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel35.TabIndex = 174;
            this.ultraLabel35.Text = "Nº de itens:";
            // 
            // QtyItemsFormularyLandscape1
            // 
            appearance35.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.QtyItemsFormularyLandscape1.Appearance = appearance35;
            this.QtyItemsFormularyLandscape1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.QtyItemsFormularyLandscape1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.QtyItemsFormularyLandscape1.Location = new System.Drawing.Point(199, 261);
            this.QtyItemsFormularyLandscape1.MaskInput = "nnn";
            this.QtyItemsFormularyLandscape1.MaxValue = 990;
            this.QtyItemsFormularyLandscape1.MinValue = 0;
            this.QtyItemsFormularyLandscape1.Name = "QtyItemsFormularyLandscape1";
            this.QtyItemsFormularyLandscape1.PromptChar = ' ';
            this.QtyItemsFormularyLandscape1.Size = new System.Drawing.Size(34, 21);
            this.QtyItemsFormularyLandscape1.TabIndex = 171;
            this.QtyItemsFormularyLandscape1.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel37
            // 
            appearance36.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel37.Appearance = appearance36;
            this.ultraLabel37.AutoSize = true;
            this.ultraLabel37.Location = new System.Drawing.Point(16, 264);
            this.ultraLabel37.Name = "ultraLabel37";
            this.ultraLabel37.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel37.TabIndex = 172;
            this.ultraLabel37.Text = "Nº de itens:";
            // 
            // btnDanfeLandscape2Path
            // 
            this.btnDanfeLandscape2Path.AutoSize = true;
            this.btnDanfeLandscape2Path.Location = new System.Drawing.Point(444, 337);
            this.btnDanfeLandscape2Path.Name = "btnDanfeLandscape2Path";
            this.btnDanfeLandscape2Path.Size = new System.Drawing.Size(24, 24);
            this.btnDanfeLandscape2Path.TabIndex = 169;
            this.btnDanfeLandscape2Path.Text = "...";
            this.btnDanfeLandscape2Path.Click += new System.EventHandler(this.btnDanfeLandscape2Path_Click);
            // 
            // txtDanfeLandscape2Path
            // 
            appearance39.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDanfeLandscape2Path.Appearance = appearance39;
            this.txtDanfeLandscape2Path.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDanfeLandscape2Path.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtDanfeLandscape2Path.Location = new System.Drawing.Point(199, 340);
            this.txtDanfeLandscape2Path.Name = "txtDanfeLandscape2Path";
            this.txtDanfeLandscape2Path.Size = new System.Drawing.Size(242, 21);
            this.txtDanfeLandscape2Path.TabIndex = 168;
            this.txtDanfeLandscape2Path.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lbForm4
            // 
            this.lbForm4.AutoSize = true;
            this.lbForm4.Location = new System.Drawing.Point(15, 343);
            this.lbForm4.Name = "lbForm4";
            this.lbForm4.Size = new System.Drawing.Size(105, 14);
            this.lbForm4.TabIndex = 170;
            this.lbForm4.Text = "Paisagem Página 2:";
            // 
            // btnDanfeLandscape1Path
            // 
            this.btnDanfeLandscape1Path.AutoSize = true;
            this.btnDanfeLandscape1Path.Location = new System.Drawing.Point(444, 232);
            this.btnDanfeLandscape1Path.Name = "btnDanfeLandscape1Path";
            this.btnDanfeLandscape1Path.Size = new System.Drawing.Size(24, 24);
            this.btnDanfeLandscape1Path.TabIndex = 166;
            this.btnDanfeLandscape1Path.Text = "...";
            this.btnDanfeLandscape1Path.Click += new System.EventHandler(this.btnDanfeLandscape1Path_Click);
            // 
            // txtDanfeLandscape1Path
            // 
            appearance44.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDanfeLandscape1Path.Appearance = appearance44;
            this.txtDanfeLandscape1Path.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDanfeLandscape1Path.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtDanfeLandscape1Path.Location = new System.Drawing.Point(199, 234);
            this.txtDanfeLandscape1Path.Name = "txtDanfeLandscape1Path";
            this.txtDanfeLandscape1Path.Size = new System.Drawing.Size(242, 21);
            this.txtDanfeLandscape1Path.TabIndex = 165;
            this.txtDanfeLandscape1Path.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lbForm3
            // 
            this.lbForm3.AutoSize = true;
            this.lbForm3.Location = new System.Drawing.Point(15, 238);
            this.lbForm3.Name = "lbForm3";
            this.lbForm3.Size = new System.Drawing.Size(105, 14);
            this.lbForm3.TabIndex = 167;
            this.lbForm3.Text = "Paisagem Página 1:";
            // 
            // QtyItemsFormulary2
            // 
            appearance45.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.QtyItemsFormulary2.Appearance = appearance45;
            this.QtyItemsFormulary2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.QtyItemsFormulary2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.QtyItemsFormulary2.Location = new System.Drawing.Point(199, 154);
            this.QtyItemsFormulary2.MaskInput = "nnn";
            this.QtyItemsFormulary2.MaxValue = 990;
            this.QtyItemsFormulary2.MinValue = 0;
            this.QtyItemsFormulary2.Name = "QtyItemsFormulary2";
            this.QtyItemsFormulary2.PromptChar = ' ';
            this.QtyItemsFormulary2.Size = new System.Drawing.Size(34, 21);
            this.QtyItemsFormulary2.TabIndex = 163;
            this.QtyItemsFormulary2.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel33
            // 
            appearance46.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel33.Appearance = appearance46;
            this.ultraLabel33.AutoSize = true;
            this.ultraLabel33.Location = new System.Drawing.Point(16, 157);
            this.ultraLabel33.Name = "ultraLabel33";
            this.ultraLabel33.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel33.TabIndex = 164;
            this.ultraLabel33.Text = "Nº de itens:";
            // 
            // QtyItemsFormulary1
            // 
            appearance49.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.QtyItemsFormulary1.Appearance = appearance49;
            this.QtyItemsFormulary1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.QtyItemsFormulary1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.QtyItemsFormulary1.Location = new System.Drawing.Point(199, 45);
            this.QtyItemsFormulary1.MaskInput = "nnn";
            this.QtyItemsFormulary1.MaxValue = 990;
            this.QtyItemsFormulary1.MinValue = 0;
            this.QtyItemsFormulary1.Name = "QtyItemsFormulary1";
            this.QtyItemsFormulary1.PromptChar = ' ';
            this.QtyItemsFormulary1.Size = new System.Drawing.Size(34, 21);
            this.QtyItemsFormulary1.TabIndex = 161;
            this.QtyItemsFormulary1.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // ultraLabel5
            // 
            appearance54.BackColor = System.Drawing.Color.Transparent;
            this.ultraLabel5.Appearance = appearance54;
            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new System.Drawing.Point(16, 48);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(62, 14);
            this.ultraLabel5.TabIndex = 162;
            this.ultraLabel5.Text = "Nº de itens:";
            // 
            // btnDanfe2Path
            // 
            this.btnDanfe2Path.AutoSize = true;
            this.btnDanfe2Path.Location = new System.Drawing.Point(444, 125);
            this.btnDanfe2Path.Name = "btnDanfe2Path";
            this.btnDanfe2Path.Size = new System.Drawing.Size(24, 24);
            this.btnDanfe2Path.TabIndex = 159;
            this.btnDanfe2Path.Text = "...";
            this.btnDanfe2Path.Click += new System.EventHandler(this.btnDanfe2Path_Click);
            // 
            // txtDanfe2Path
            // 
            appearance55.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDanfe2Path.Appearance = appearance55;
            this.txtDanfe2Path.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDanfe2Path.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtDanfe2Path.Location = new System.Drawing.Point(199, 127);
            this.txtDanfe2Path.Name = "txtDanfe2Path";
            this.txtDanfe2Path.Size = new System.Drawing.Size(242, 21);
            this.txtDanfe2Path.TabIndex = 158;
            this.txtDanfe2Path.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lbForm2
            // 
            this.lbForm2.AutoSize = true;
            this.lbForm2.Location = new System.Drawing.Point(15, 130);
            this.lbForm2.Name = "lbForm2";
            this.lbForm2.Size = new System.Drawing.Size(92, 14);
            this.lbForm2.TabIndex = 160;
            this.lbForm2.Text = "Retrato Página 2:";
            // 
            // btnDanfe1Path
            // 
            this.btnDanfe1Path.AutoSize = true;
            this.btnDanfe1Path.Location = new System.Drawing.Point(444, 17);
            this.btnDanfe1Path.Name = "btnDanfe1Path";
            this.btnDanfe1Path.Size = new System.Drawing.Size(24, 24);
            this.btnDanfe1Path.TabIndex = 156;
            this.btnDanfe1Path.Text = "...";
            this.btnDanfe1Path.Click += new System.EventHandler(this.btnDanfe1Path_Click);
            // 
            // txtDanfe1Path
            // 
            appearance56.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDanfe1Path.Appearance = appearance56;
            this.txtDanfe1Path.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDanfe1Path.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtDanfe1Path.Location = new System.Drawing.Point(199, 18);
            this.txtDanfe1Path.Name = "txtDanfe1Path";
            this.txtDanfe1Path.Size = new System.Drawing.Size(242, 21);
            this.txtDanfe1Path.TabIndex = 155;
            this.txtDanfe1Path.ValueChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // lbForm1
            // 
            this.lbForm1.AutoSize = true;
            this.lbForm1.Location = new System.Drawing.Point(15, 22);
            this.lbForm1.Name = "lbForm1";
            this.lbForm1.Size = new System.Drawing.Size(92, 14);
            this.lbForm1.TabIndex = 157;
            this.lbForm1.Text = "Retrato Página 1:";
            // 
            // groupExtraForms
            // 
            this.groupExtraForms.Controls.Add(this.btnCCePath);
            this.groupExtraForms.Controls.Add(this.txtCCePath);
            this.groupExtraForms.Controls.Add(this.ultraLabel36);
            this.groupExtraForms.Location = new System.Drawing.Point(7, 478);
            this.groupExtraForms.Margin = new System.Windows.Forms.Padding(0);
            this.groupExtraForms.Name = "groupExtraForms";
            this.groupExtraForms.Size = new System.Drawing.Size(481, 46);
            this.groupExtraForms.TabIndex = 151;
            this.groupExtraForms.Text = "Formulários Adicionais";
            // 
            // btnCCePath
            // 
            this.btnCCePath.AutoSize = true;
            this.btnCCePath.Location = new System.Drawing.Point(444, 19);
            this.btnCCePath.Name = "btnCCePath";
            this.btnCCePath.Size = new System.Drawing.Size(24, 24);
            this.btnCCePath.TabIndex = 64;
            this.btnCCePath.Text = "...";
            this.btnCCePath.Click += new System.EventHandler(this.btnCCePath_Click);
            // 
            // txtCCePath
            // 
            appearance57.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCCePath.Appearance = appearance57;
            this.txtCCePath.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtCCePath.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Standard;
            this.txtCCePath.Location = new System.Drawing.Point(199, 20);
            this.txtCCePath.Name = "txtCCePath";
            this.txtCCePath.Size = new System.Drawing.Size(242, 21);
            this.txtCCePath.TabIndex = 65;
            // 
            // ultraLabel36
            // 
            this.ultraLabel36.AutoSize = true;
            this.ultraLabel36.Location = new System.Drawing.Point(31, 24);
            this.ultraLabel36.Name = "ultraLabel36";
            this.ultraLabel36.Size = new System.Drawing.Size(34, 14);
            this.ultraLabel36.TabIndex = 66;
            this.ultraLabel36.Text = "CC-e:";
            // 
            // rbPortrait
            // 
            this.rbPortrait.AutoSize = true;
            this.rbPortrait.Checked = true;
            this.rbPortrait.Location = new System.Drawing.Point(7, 7);
            this.rbPortrait.Name = "rbPortrait";
            this.rbPortrait.Size = new System.Drawing.Size(60, 17);
            this.rbPortrait.TabIndex = 152;
            this.rbPortrait.TabStop = true;
            this.rbPortrait.Text = "Retrato";
            this.rbPortrait.UseVisualStyleBackColor = true;
            this.rbPortrait.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbLandscape
            // 
            this.rbLandscape.AutoSize = true;
            this.rbLandscape.Location = new System.Drawing.Point(71, 7);
            this.rbLandscape.Name = "rbLandscape";
            this.rbLandscape.Size = new System.Drawing.Size(71, 17);
            this.rbLandscape.TabIndex = 153;
            this.rbLandscape.Text = "Paisagem";
            this.rbLandscape.UseVisualStyleBackColor = true;
            this.rbLandscape.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.Location = new System.Drawing.Point(148, 7);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(111, 17);
            this.rbAll.TabIndex = 154;
            this.rbAll.Text = "Retrato/Paisagem";
            this.rbAll.UseVisualStyleBackColor = true;
            this.rbAll.CheckedChanged += new System.EventHandler(this.ValueChangedControl);
            // 
            // CentralFormularyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.rbAll);
            this.Controls.Add(this.rbLandscape);
            this.Controls.Add(this.rbPortrait);
            this.Controls.Add(this.groupExtraForms);
            this.Controls.Add(this.groupForms);
            this.Name = "CentralFormularyControl";
            this.Size = new System.Drawing.Size(537, 534);
            ((System.ComponentModel.ISupportInitialize)(this.groupForms)).EndInit();
            this.groupForms.ResumeLayout(false);
            this.groupForms.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItensLandscapeWithoutWithdraw1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLandscapeWithoutDeliveryOrWithdraw1Path)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItensPortraitWithoutDeliveryOrWithdraw2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPortraitWithoutDeliveryOrWithdraw2Path)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItensPortraitWithoutDeliveryOrWithdraw1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPortraitWithoutDeliveryOrWithdraw1Path)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItensLandscapeWithoutWithdraw2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLandscapeWithoutDeliveryOrWithdraw2Path)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItemsFormularyLandscape2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItemsFormularyLandscape1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDanfeLandscape2Path)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDanfeLandscape1Path)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItemsFormulary2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QtyItemsFormulary1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDanfe2Path)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDanfe1Path)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupExtraForms)).EndInit();
            this.groupExtraForms.ResumeLayout(false);
            this.groupExtraForms.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCCePath)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraGroupBox groupForms;
        private Infragistics.Win.Misc.UltraGroupBox groupExtraForms;
        private Infragistics.Win.Misc.UltraButton btnCCePath;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCCePath;
        private Infragistics.Win.Misc.UltraLabel ultraLabel36;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor QtyItemsFormularyLandscape2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel35;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor QtyItemsFormularyLandscape1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel37;
        private Infragistics.Win.Misc.UltraButton btnDanfeLandscape2Path;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDanfeLandscape2Path;
        private Infragistics.Win.Misc.UltraLabel lbForm4;
        private Infragistics.Win.Misc.UltraButton btnDanfeLandscape1Path;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDanfeLandscape1Path;
        private Infragistics.Win.Misc.UltraLabel lbForm3;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor QtyItemsFormulary2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel33;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor QtyItemsFormulary1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraButton btnDanfe2Path;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDanfe2Path;
        private Infragistics.Win.Misc.UltraLabel lbForm2;
        private Infragistics.Win.Misc.UltraButton btnDanfe1Path;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDanfe1Path;
        private Infragistics.Win.Misc.UltraLabel lbForm1;
        private System.Windows.Forms.RadioButton rbPortrait;
        private System.Windows.Forms.RadioButton rbLandscape;
        private System.Windows.Forms.RadioButton rbAll;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor QtyItensLandscapeWithoutWithdraw2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraButton btnWithdraw4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLandscapeWithoutDeliveryOrWithdraw2Path;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor QtyItensLandscapeWithoutWithdraw1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraButton btnWithdraw3;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtLandscapeWithoutDeliveryOrWithdraw1Path;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor QtyItensPortraitWithoutDeliveryOrWithdraw2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraButton btnWithdraw2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPortraitWithoutDeliveryOrWithdraw2Path;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor QtyItensPortraitWithoutDeliveryOrWithdraw1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton btnWithdraw1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPortraitWithoutDeliveryOrWithdraw1Path;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
    }
}
