namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl : System.Windows.Forms.UserControl
    {
        private void InitializeComponentPart8()
        {
            this.ultraGroupBox7.Controls.Add(this.chkRegistryDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfColdRelatedDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountColdRelatedDef);
            this.ultraGroupBox7.Controls.Add(this.chkColdRelatedDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfB2BDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountB2BDef);
            this.ultraGroupBox7.Controls.Add(this.chkB2BDef);
            this.ultraGroupBox7.Controls.Add(this.btnAbort);
            this.ultraGroupBox7.Controls.Add(this.lbOfCancInutCTeDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountCancInutCTeDef);
            this.ultraGroupBox7.Controls.Add(this.chkCancInutCTeDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfColdUpdateReplacedDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountColdUpdateReplacedDef);
            this.ultraGroupBox7.Controls.Add(this.chkColdUpdateReplacedDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfColdUpdateVoidedDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountColdUpdateVoidedDef);
            this.ultraGroupBox7.Controls.Add(this.chkColdUpdateVoidedDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfCancInutDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountCancInutDef);
            this.ultraGroupBox7.Controls.Add(this.chkCancInutDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfInutDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountInutDef);
            this.ultraGroupBox7.Controls.Add(this.chkInutDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfCancelDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountCancelDef);
            this.ultraGroupBox7.Controls.Add(this.chkCancelDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfRecDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountRecDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfRetRecDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountRetRecDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfImprControlDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountImprControlDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfFormsDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountFormsDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfColdCancDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountColdCancDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfColdAutDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountColdAutDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfSendDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountSendDef);
            this.ultraGroupBox7.Controls.Add(this.btnCancelDefer);
            this.ultraGroupBox7.Controls.Add(this.chkRecDef);
            this.ultraGroupBox7.Controls.Add(this.chkColdCancDef);
            this.ultraGroupBox7.Controls.Add(this.chkFormsDef);
            this.ultraGroupBox7.Controls.Add(this.chkColdAutDef);
            this.ultraGroupBox7.Controls.Add(this.chkImprControlDef);
            this.ultraGroupBox7.Controls.Add(this.chkRetRecDef);
            this.ultraGroupBox7.Controls.Add(this.chkSendDef);
            this.ultraGroupBox7.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraGroupBox7.Location = new System.Drawing.Point(0, 430);
            this.ultraGroupBox7.Name = "ultraGroupBox7";
            this.ultraGroupBox7.Size = new System.Drawing.Size(1246, 267);
            this.ultraGroupBox7.TabIndex = 15;
            this.ultraGroupBox7.Text = "Ações";
            // 
            // lblOfB2BEventDirectoryDef
            // 
            this.lblOfB2BEventDirectoryDef.AutoSize = true;
            this.lblOfB2BEventDirectoryDef.Location = new System.Drawing.Point(701, 133);
            this.lblOfB2BEventDirectoryDef.Name = "lblOfB2BEventDirectoryDef";
            this.lblOfB2BEventDirectoryDef.Size = new System.Drawing.Size(35, 14);
            this.lblOfB2BEventDirectoryDef.TabIndex = 109;
            this.lblOfB2BEventDirectoryDef.Text = "de XX";
            this.lblOfB2BEventDirectoryDef.Visible = false;
            // 
            // lblOfB2BDirectoryDef
            // 
            this.lblOfB2BDirectoryDef.AutoSize = true;
            this.lblOfB2BDirectoryDef.Location = new System.Drawing.Point(701, 111);
            this.lblOfB2BDirectoryDef.Name = "lblOfB2BDirectoryDef";
            this.lblOfB2BDirectoryDef.Size = new System.Drawing.Size(35, 14);
            this.lblOfB2BDirectoryDef.TabIndex = 109;
            this.lblOfB2BDirectoryDef.Text = "de XX";
            this.lblOfB2BDirectoryDef.Visible = false;
            // 
            // lblOfB2BEventDef
            // 
            this.lblOfB2BEventDef.AutoSize = true;
            this.lblOfB2BEventDef.Location = new System.Drawing.Point(701, 89);
            this.lblOfB2BEventDef.Name = "lblOfB2BEventDef";
            this.lblOfB2BEventDef.Size = new System.Drawing.Size(35, 14);
            this.lblOfB2BEventDef.TabIndex = 109;
            this.lblOfB2BEventDef.Text = "de XX";
            this.lblOfB2BEventDef.Visible = false;
            // 
            // txtCountB2BEventDirectoryDef
            // 
            this.txtCountB2BEventDirectoryDef.AlwaysInEditMode = true;
            this.txtCountB2BEventDirectoryDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountB2BEventDirectoryDef.Location = new System.Drawing.Point(655, 129);
            this.txtCountB2BEventDirectoryDef.MinValue = 1;
            this.txtCountB2BEventDirectoryDef.Name = "txtCountB2BEventDirectoryDef";
            this.txtCountB2BEventDirectoryDef.PromptChar = ' ';
            this.txtCountB2BEventDirectoryDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountB2BEventDirectoryDef.TabIndex = 43;
            this.txtCountB2BEventDirectoryDef.Value = 1;
            this.txtCountB2BEventDirectoryDef.Visible = false;
            this.txtCountB2BEventDirectoryDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // txtCountB2BDirectoryDef
            // 
            this.txtCountB2BDirectoryDef.AlwaysInEditMode = true;
            this.txtCountB2BDirectoryDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountB2BDirectoryDef.Location = new System.Drawing.Point(655, 107);
            this.txtCountB2BDirectoryDef.MinValue = 1;
            this.txtCountB2BDirectoryDef.Name = "txtCountB2BDirectoryDef";
            this.txtCountB2BDirectoryDef.PromptChar = ' ';
            this.txtCountB2BDirectoryDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountB2BDirectoryDef.TabIndex = 43;
            this.txtCountB2BDirectoryDef.Value = 1;
            this.txtCountB2BDirectoryDef.Visible = false;
            this.txtCountB2BDirectoryDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkB2BEventDirectoryDef
            // 
            this.chkB2BEventDirectoryDef.Enabled = false;
            this.chkB2BEventDirectoryDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkB2BEventDirectoryDef.Location = new System.Drawing.Point(501, 130);
            this.chkB2BEventDirectoryDef.Name = "chkB2BEventDirectoryDef";
            this.chkB2BEventDirectoryDef.Size = new System.Drawing.Size(148, 20);
            this.chkB2BEventDirectoryDef.TabIndex = 42;
            this.chkB2BEventDirectoryDef.Text = "B2B Evento em Diretório";
            this.chkB2BEventDirectoryDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // txtCountB2BEventDef
            // 
            this.txtCountB2BEventDef.AlwaysInEditMode = true;
            this.txtCountB2BEventDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountB2BEventDef.Location = new System.Drawing.Point(655, 85);
            this.txtCountB2BEventDef.MinValue = 1;
            this.txtCountB2BEventDef.Name = "txtCountB2BEventDef";
            this.txtCountB2BEventDef.PromptChar = ' ';
            this.txtCountB2BEventDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountB2BEventDef.TabIndex = 43;
            this.txtCountB2BEventDef.Value = 1;
            this.txtCountB2BEventDef.Visible = false;
            this.txtCountB2BEventDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkB2BDirectoryDef
            // 
            this.chkB2BDirectoryDef.Enabled = false;
            this.chkB2BDirectoryDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkB2BDirectoryDef.Location = new System.Drawing.Point(501, 108);
            this.chkB2BDirectoryDef.Name = "chkB2BDirectoryDef";
            this.chkB2BDirectoryDef.Size = new System.Drawing.Size(118, 20);
            this.chkB2BDirectoryDef.TabIndex = 42;
            this.chkB2BDirectoryDef.Text = "B2B em Diretório";
            this.chkB2BDirectoryDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // chkB2BEventDef
            // 
            this.chkB2BEventDef.Enabled = false;
            this.chkB2BEventDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkB2BEventDef.Location = new System.Drawing.Point(501, 86);
            this.chkB2BEventDef.Name = "chkB2BEventDef";
            this.chkB2BEventDef.Size = new System.Drawing.Size(118, 20);
            this.chkB2BEventDef.TabIndex = 42;
            this.chkB2BEventDef.Text = "B2B Evento";
            this.chkB2BEventDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // lblOfColdSendEventDef
            // 
            this.lblOfColdSendEventDef.AutoSize = true;
            this.lblOfColdSendEventDef.Location = new System.Drawing.Point(701, 67);
            this.lblOfColdSendEventDef.Name = "lblOfColdSendEventDef";
            this.lblOfColdSendEventDef.Size = new System.Drawing.Size(35, 14);
            this.lblOfColdSendEventDef.TabIndex = 106;
            this.lblOfColdSendEventDef.Text = "de XX";
            this.lblOfColdSendEventDef.Visible = false;
            // 
            // txtCountColdSendEventDef
            // 
            this.txtCountColdSendEventDef.AlwaysInEditMode = true;
            this.txtCountColdSendEventDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountColdSendEventDef.Location = new System.Drawing.Point(655, 63);
            this.txtCountColdSendEventDef.MinValue = 1;
            this.txtCountColdSendEventDef.Name = "txtCountColdSendEventDef";
            this.txtCountColdSendEventDef.PromptChar = ' ';
            this.txtCountColdSendEventDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdSendEventDef.TabIndex = 41;
            this.txtCountColdSendEventDef.Value = 1;
            this.txtCountColdSendEventDef.Visible = false;
            this.txtCountColdSendEventDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkColdSendEventDef
            // 
            this.chkColdSendEventDef.Enabled = false;
            this.chkColdSendEventDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdSendEventDef.Location = new System.Drawing.Point(501, 64);
            this.chkColdSendEventDef.Name = "chkColdSendEventDef";
            this.chkColdSendEventDef.Size = new System.Drawing.Size(132, 20);
            this.chkColdSendEventDef.TabIndex = 40;
            this.chkColdSendEventDef.Text = "Envio de Evento Cold";
            this.chkColdSendEventDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // lblOfLoteEventoDef
            // 
            this.lblOfLoteEventoDef.AutoSize = true;
            this.lblOfLoteEventoDef.Location = new System.Drawing.Point(701, 45);
            this.lblOfLoteEventoDef.Name = "lblOfLoteEventoDef";
            this.lblOfLoteEventoDef.Size = new System.Drawing.Size(35, 14);
            this.lblOfLoteEventoDef.TabIndex = 103;
            this.lblOfLoteEventoDef.Text = "de XX";
            this.lblOfLoteEventoDef.Visible = false;
            // 
            // txtCountLoteEventoDef
            // 
            this.txtCountLoteEventoDef.AlwaysInEditMode = true;
            this.txtCountLoteEventoDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountLoteEventoDef.Location = new System.Drawing.Point(655, 41);
            this.txtCountLoteEventoDef.MinValue = 1;
            this.txtCountLoteEventoDef.Name = "txtCountLoteEventoDef";
            this.txtCountLoteEventoDef.PromptChar = ' ';
            this.txtCountLoteEventoDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountLoteEventoDef.TabIndex = 39;
            this.txtCountLoteEventoDef.Value = 1;
            this.txtCountLoteEventoDef.Visible = false;
            this.txtCountLoteEventoDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkLoteEventoDef
            // 
            this.chkLoteEventoDef.Enabled = false;
            this.chkLoteEventoDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkLoteEventoDef.Location = new System.Drawing.Point(501, 42);
            this.chkLoteEventoDef.Name = "chkLoteEventoDef";
            this.chkLoteEventoDef.Size = new System.Drawing.Size(118, 20);
            this.chkLoteEventoDef.TabIndex = 38;
            this.chkLoteEventoDef.Text = "Lote de Evento";
            this.chkLoteEventoDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // lblOfEventoDef
            // 
            this.lblOfEventoDef.AutoSize = true;
            this.lblOfEventoDef.Location = new System.Drawing.Point(701, 23);
            this.lblOfEventoDef.Name = "lblOfEventoDef";
            this.lblOfEventoDef.Size = new System.Drawing.Size(35, 14);
            this.lblOfEventoDef.TabIndex = 100;
            this.lblOfEventoDef.Text = "de XX";
            this.lblOfEventoDef.Visible = false;
            // 
            // txtCountEventoDef
            // 
            this.txtCountEventoDef.AlwaysInEditMode = true;
            this.txtCountEventoDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountEventoDef.Location = new System.Drawing.Point(655, 19);
            this.txtCountEventoDef.MinValue = 1;
            this.txtCountEventoDef.Name = "txtCountEventoDef";
            this.txtCountEventoDef.PromptChar = ' ';
            this.txtCountEventoDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountEventoDef.TabIndex = 37;
            this.txtCountEventoDef.Value = 1;
            this.txtCountEventoDef.Visible = false;
            this.txtCountEventoDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkEventoDef
            // 
            this.chkEventoDef.Enabled = false;
            this.chkEventoDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkEventoDef.Location = new System.Drawing.Point(501, 20);
            this.chkEventoDef.Name = "chkEventoDef";
            this.chkEventoDef.Size = new System.Drawing.Size(118, 20);
            this.chkEventoDef.TabIndex = 36;
            this.chkEventoDef.Text = "Evento";
            this.chkEventoDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // lblOfDocEventoDef
            // 
            this.lblOfDocEventoDef.AutoSize = true;
            this.lblOfDocEventoDef.Location = new System.Drawing.Point(451, 199);
            this.lblOfDocEventoDef.Name = "lblOfDocEventoDef";
            this.lblOfDocEventoDef.Size = new System.Drawing.Size(35, 14);
            this.lblOfDocEventoDef.TabIndex = 97;
            this.lblOfDocEventoDef.Text = "de XX";
            this.lblOfDocEventoDef.Visible = false;
            // 
            // txtCountDocEventoDef
            // 
            this.txtCountDocEventoDef.AlwaysInEditMode = true;
            this.txtCountDocEventoDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountDocEventoDef.Location = new System.Drawing.Point(405, 195);
            this.txtCountDocEventoDef.MinValue = 1;
            this.txtCountDocEventoDef.Name = "txtCountDocEventoDef";
            this.txtCountDocEventoDef.PromptChar = ' ';
            this.txtCountDocEventoDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountDocEventoDef.TabIndex = 35;
            this.txtCountDocEventoDef.Value = 1;
            this.txtCountDocEventoDef.Visible = false;
            this.txtCountDocEventoDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkDocEventoDef
            // 
            this.chkDocEventoDef.Enabled = false;
            this.chkDocEventoDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkDocEventoDef.Location = new System.Drawing.Point(241, 196);
            this.chkDocEventoDef.Name = "chkDocEventoDef";
            this.chkDocEventoDef.Size = new System.Drawing.Size(162, 20);
            this.chkDocEventoDef.TabIndex = 34;
            this.chkDocEventoDef.Text = "Doc. Original Evento";
            this.chkDocEventoDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // lbOfAdjustDef
            // 
            this.lbOfAdjustDef.AutoSize = true;
            this.lbOfAdjustDef.Location = new System.Drawing.Point(451, 176);
            this.lbOfAdjustDef.Name = "lbOfAdjustDef";
            this.lbOfAdjustDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfAdjustDef.TabIndex = 94;
            this.lbOfAdjustDef.Text = "de XX";
            this.lbOfAdjustDef.Visible = false;
            // 
            // txtCountAdjustDef
            // 
            this.txtCountAdjustDef.AlwaysInEditMode = true;
            this.txtCountAdjustDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountAdjustDef.Location = new System.Drawing.Point(405, 173);
            this.txtCountAdjustDef.MinValue = 1;
            this.txtCountAdjustDef.Name = "txtCountAdjustDef";
            this.txtCountAdjustDef.PromptChar = ' ';
            this.txtCountAdjustDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountAdjustDef.TabIndex = 33;
            this.txtCountAdjustDef.Value = 1;
            this.txtCountAdjustDef.Visible = false;
            this.txtCountAdjustDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkAdjustDef
            // 
            this.chkAdjustDef.Enabled = false;
            this.chkAdjustDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAdjustDef.Location = new System.Drawing.Point(241, 173);
            this.chkAdjustDef.Name = "chkAdjustDef";
            this.chkAdjustDef.Size = new System.Drawing.Size(162, 20);
            this.chkAdjustDef.TabIndex = 32;
            this.chkAdjustDef.Text = "Ajuste";
            this.chkAdjustDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // lbOfRegistryDef
            // 
            this.lbOfRegistryDef.AutoSize = true;
            this.lbOfRegistryDef.Location = new System.Drawing.Point(451, 155);
            this.lbOfRegistryDef.Name = "lbOfRegistryDef";
            this.lbOfRegistryDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfRegistryDef.TabIndex = 91;
            this.lbOfRegistryDef.Text = "de XX";
            this.lbOfRegistryDef.Visible = false;
            // 
            // txtCountRegistryDef
            // 
            this.txtCountRegistryDef.AlwaysInEditMode = true;
            this.txtCountRegistryDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountRegistryDef.Location = new System.Drawing.Point(405, 151);
            this.txtCountRegistryDef.MinValue = 1;
            this.txtCountRegistryDef.Name = "txtCountRegistryDef";
            this.txtCountRegistryDef.PromptChar = ' ';
            this.txtCountRegistryDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountRegistryDef.TabIndex = 31;
            this.txtCountRegistryDef.Value = 1;
            this.txtCountRegistryDef.Visible = false;
            this.txtCountRegistryDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkRegistryDef
            // 
            this.chkRegistryDef.Enabled = false;
            this.chkRegistryDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkRegistryDef.Location = new System.Drawing.Point(241, 152);
            this.chkRegistryDef.Name = "chkRegistryDef";
            this.chkRegistryDef.Size = new System.Drawing.Size(162, 20);
            this.chkRegistryDef.TabIndex = 30;
            this.chkRegistryDef.Text = "Doc. original";
            this.chkRegistryDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // lbOfColdRelatedDef
            // 
            this.lbOfColdRelatedDef.AutoSize = true;
            this.lbOfColdRelatedDef.Location = new System.Drawing.Point(451, 23);
            this.lbOfColdRelatedDef.Name = "lbOfColdRelatedDef";
            this.lbOfColdRelatedDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfColdRelatedDef.TabIndex = 82;
            this.lbOfColdRelatedDef.Text = "de XX";
            this.lbOfColdRelatedDef.Visible = false;
            // 
            // txtCountColdRelatedDef
            // 
            this.txtCountColdRelatedDef.AlwaysInEditMode = true;
            this.txtCountColdRelatedDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountColdRelatedDef.Location = new System.Drawing.Point(405, 19);
            this.txtCountColdRelatedDef.MinValue = 1;
            this.txtCountColdRelatedDef.Name = "txtCountColdRelatedDef";
            this.txtCountColdRelatedDef.PromptChar = ' ';
            this.txtCountColdRelatedDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdRelatedDef.TabIndex = 19;
            this.txtCountColdRelatedDef.Value = 1;
            this.txtCountColdRelatedDef.Visible = false;
            this.txtCountColdRelatedDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkColdRelatedDef
            // 
            this.chkColdRelatedDef.Enabled = false;
            this.chkColdRelatedDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdRelatedDef.Location = new System.Drawing.Point(241, 20);
            this.chkColdRelatedDef.Name = "chkColdRelatedDef";
            this.chkColdRelatedDef.Size = new System.Drawing.Size(162, 20);
            this.chkColdRelatedDef.TabIndex = 18;
            this.chkColdRelatedDef.Text = "Cold - Relacionamento";
            this.chkColdRelatedDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // lbOfB2BDef
            // 
            this.lbOfB2BDef.AutoSize = true;
            this.lbOfB2BDef.Location = new System.Drawing.Point(451, 133);
            this.lbOfB2BDef.Name = "lbOfB2BDef";
            this.lbOfB2BDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfB2BDef.TabIndex = 79;
            this.lbOfB2BDef.Text = "de XX";
            this.lbOfB2BDef.Visible = false;
            // 
            // txtCountB2BDef
            // 
            this.txtCountB2BDef.AlwaysInEditMode = true;
            this.txtCountB2BDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountB2BDef.Location = new System.Drawing.Point(405, 129);
            this.txtCountB2BDef.MinValue = 1;
            this.txtCountB2BDef.Name = "txtCountB2BDef";
            this.txtCountB2BDef.PromptChar = ' ';
            this.txtCountB2BDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountB2BDef.TabIndex = 29;
            this.txtCountB2BDef.Value = 1;
            this.txtCountB2BDef.Visible = false;
            this.txtCountB2BDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkB2BDef
            // 
            this.chkB2BDef.Enabled = false;
            this.chkB2BDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkB2BDef.Location = new System.Drawing.Point(241, 130);
            this.chkB2BDef.Name = "chkB2BDef";
            this.chkB2BDef.Size = new System.Drawing.Size(162, 20);
            this.chkB2BDef.TabIndex = 28;
            this.chkB2BDef.Text = "B2B";
            this.chkB2BDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // btnAbort
            // 
            this.btnAbort.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010ToolButton;
            this.btnAbort.Enabled = false;
            this.btnAbort.Location = new System.Drawing.Point(186, 228);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(171, 35);
            this.btnAbort.TabIndex = 45;
            this.btnAbort.Text = "Abortar processos marcados";
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // lbOfCancInutCTeDef
            // 
            this.lbOfCancInutCTeDef.AutoSize = true;
            this.lbOfCancInutCTeDef.Location = new System.Drawing.Point(191, 111);
            this.lbOfCancInutCTeDef.Name = "lbOfCancInutCTeDef";
            this.lbOfCancInutCTeDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfCancInutCTeDef.TabIndex = 66;
            this.lbOfCancInutCTeDef.Text = "de XX";
            this.lbOfCancInutCTeDef.Visible = false;
            // 
            // txtCountCancInutCTeDef
            // 
            this.txtCountCancInutCTeDef.AlwaysInEditMode = true;
            this.txtCountCancInutCTeDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountCancInutCTeDef.Location = new System.Drawing.Point(145, 107);
            this.txtCountCancInutCTeDef.MinValue = 1;
            this.txtCountCancInutCTeDef.Name = "txtCountCancInutCTeDef";
            this.txtCountCancInutCTeDef.PromptChar = ' ';
            this.txtCountCancInutCTeDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountCancInutCTeDef.TabIndex = 9;
            this.txtCountCancInutCTeDef.Value = 1;
            this.txtCountCancInutCTeDef.Visible = false;
            this.txtCountCancInutCTeDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkCancInutCTeDef
            // 
            this.chkCancInutCTeDef.Enabled = false;
            this.chkCancInutCTeDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCancInutCTeDef.Location = new System.Drawing.Point(9, 108);
            this.chkCancInutCTeDef.Name = "chkCancInutCTeDef";
            this.chkCancInutCTeDef.Size = new System.Drawing.Size(130, 20);
            this.chkCancInutCTeDef.TabIndex = 8;
            this.chkCancInutCTeDef.Text = "Canc-Inut CTe";
            this.chkCancInutCTeDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // lbOfColdUpdateReplacedDef
            // 
            this.lbOfColdUpdateReplacedDef.AutoSize = true;
            this.lbOfColdUpdateReplacedDef.Location = new System.Drawing.Point(191, 199);
            this.lbOfColdUpdateReplacedDef.Name = "lbOfColdUpdateReplacedDef";
            this.lbOfColdUpdateReplacedDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfColdUpdateReplacedDef.TabIndex = 63;
            this.lbOfColdUpdateReplacedDef.Text = "de XX";
            this.lbOfColdUpdateReplacedDef.Visible = false;
            // 
            // txtCountColdUpdateReplacedDef
            // 
            this.txtCountColdUpdateReplacedDef.AlwaysInEditMode = true;
            this.txtCountColdUpdateReplacedDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountColdUpdateReplacedDef.Location = new System.Drawing.Point(145, 195);
            this.txtCountColdUpdateReplacedDef.MinValue = 1;
            this.txtCountColdUpdateReplacedDef.Name = "txtCountColdUpdateReplacedDef";
            this.txtCountColdUpdateReplacedDef.PromptChar = ' ';
            this.txtCountColdUpdateReplacedDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdUpdateReplacedDef.TabIndex = 17;
            this.txtCountColdUpdateReplacedDef.Value = 1;
            this.txtCountColdUpdateReplacedDef.Visible = false;
            this.txtCountColdUpdateReplacedDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkColdUpdateReplacedDef
            // 
            this.chkColdUpdateReplacedDef.Enabled = false;
            this.chkColdUpdateReplacedDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdUpdateReplacedDef.Location = new System.Drawing.Point(9, 196);
            this.chkColdUpdateReplacedDef.Name = "chkColdUpdateReplacedDef";
            this.chkColdUpdateReplacedDef.Size = new System.Drawing.Size(130, 20);
            this.chkColdUpdateReplacedDef.TabIndex = 16;
            this.chkColdUpdateReplacedDef.Text = "Cold - Substituição";
            this.chkColdUpdateReplacedDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // lbOfColdUpdateVoidedDef
            // 
            this.lbOfColdUpdateVoidedDef.AutoSize = true;
            this.lbOfColdUpdateVoidedDef.Location = new System.Drawing.Point(191, 176);
            this.lbOfColdUpdateVoidedDef.Name = "lbOfColdUpdateVoidedDef";
            this.lbOfColdUpdateVoidedDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfColdUpdateVoidedDef.TabIndex = 60;
            this.lbOfColdUpdateVoidedDef.Text = "de XX";
            this.lbOfColdUpdateVoidedDef.Visible = false;
            // 
            // txtCountColdUpdateVoidedDef
            // 
            this.txtCountColdUpdateVoidedDef.AlwaysInEditMode = true;
            this.txtCountColdUpdateVoidedDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountColdUpdateVoidedDef.Location = new System.Drawing.Point(145, 173);
            this.txtCountColdUpdateVoidedDef.MinValue = 1;
            this.txtCountColdUpdateVoidedDef.Name = "txtCountColdUpdateVoidedDef";
            this.txtCountColdUpdateVoidedDef.PromptChar = ' ';
            this.txtCountColdUpdateVoidedDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdUpdateVoidedDef.TabIndex = 15;
            this.txtCountColdUpdateVoidedDef.Value = 1;
            this.txtCountColdUpdateVoidedDef.Visible = false;
            this.txtCountColdUpdateVoidedDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkColdUpdateVoidedDef
            // 
            this.chkColdUpdateVoidedDef.Enabled = false;
            this.chkColdUpdateVoidedDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdUpdateVoidedDef.Location = new System.Drawing.Point(9, 174);
            this.chkColdUpdateVoidedDef.Name = "chkColdUpdateVoidedDef";
            this.chkColdUpdateVoidedDef.Size = new System.Drawing.Size(130, 20);
            this.chkColdUpdateVoidedDef.TabIndex = 14;
            this.chkColdUpdateVoidedDef.Text = "Cold - Anulação";
            this.chkColdUpdateVoidedDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // lbOfCancInutDef
            // 
            this.lbOfCancInutDef.AutoSize = true;
            this.lbOfCancInutDef.Location = new System.Drawing.Point(191, 89);
            this.lbOfCancInutDef.Name = "lbOfCancInutDef";
            this.lbOfCancInutDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfCancInutDef.TabIndex = 45;
            this.lbOfCancInutDef.Text = "de XX";
            this.lbOfCancInutDef.Visible = false;
            // 
            // txtCountCancInutDef
            // 
            this.txtCountCancInutDef.AlwaysInEditMode = true;
            this.txtCountCancInutDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountCancInutDef.Location = new System.Drawing.Point(145, 85);
            this.txtCountCancInutDef.MinValue = 1;
            this.txtCountCancInutDef.Name = "txtCountCancInutDef";
            this.txtCountCancInutDef.PromptChar = ' ';
            this.txtCountCancInutDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountCancInutDef.TabIndex = 7;
            this.txtCountCancInutDef.Value = 1;
            this.txtCountCancInutDef.Visible = false;
            this.txtCountCancInutDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkCancInutDef
            // 
            this.chkCancInutDef.Enabled = false;
            this.chkCancInutDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCancInutDef.Location = new System.Drawing.Point(9, 86);
            this.chkCancInutDef.Name = "chkCancInutDef";
            this.chkCancInutDef.Size = new System.Drawing.Size(130, 20);
            this.chkCancInutDef.TabIndex = 6;
            this.chkCancInutDef.Text = "Canc-Inut NFe";
            this.chkCancInutDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // lbOfInutDef
            // 
            this.lbOfInutDef.AutoSize = true;
            this.lbOfInutDef.Location = new System.Drawing.Point(191, 67);
            this.lbOfInutDef.Name = "lbOfInutDef";
            this.lbOfInutDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfInutDef.TabIndex = 39;
            this.lbOfInutDef.Text = "de XX";
            this.lbOfInutDef.Visible = false;
            // 
            // txtCountInutDef
            // 
            this.txtCountInutDef.AlwaysInEditMode = true;
            this.txtCountInutDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountInutDef.Location = new System.Drawing.Point(145, 63);
            this.txtCountInutDef.MinValue = 1;
            this.txtCountInutDef.Name = "txtCountInutDef";
            this.txtCountInutDef.PromptChar = ' ';
            this.txtCountInutDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountInutDef.TabIndex = 5;
            this.txtCountInutDef.Value = 1;
            this.txtCountInutDef.Visible = false;
            this.txtCountInutDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkInutDef
            // 
            this.chkInutDef.Enabled = false;
            this.chkInutDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkInutDef.Location = new System.Drawing.Point(9, 64);
            this.chkInutDef.Name = "chkInutDef";
            this.chkInutDef.Size = new System.Drawing.Size(130, 20);
            this.chkInutDef.TabIndex = 4;
            this.chkInutDef.Text = "Inutilização";
            this.chkInutDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // lbOfCancelDef
            // 
            this.lbOfCancelDef.AutoSize = true;
            this.lbOfCancelDef.Location = new System.Drawing.Point(191, 45);
            this.lbOfCancelDef.Name = "lbOfCancelDef";
            this.lbOfCancelDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfCancelDef.TabIndex = 36;
            this.lbOfCancelDef.Text = "de XX";
            this.lbOfCancelDef.Visible = false;
            // 
            // txtCountCancelDef
            // 
            this.txtCountCancelDef.AlwaysInEditMode = true;
            this.txtCountCancelDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountCancelDef.Location = new System.Drawing.Point(145, 41);
            this.txtCountCancelDef.MinValue = 1;
            this.txtCountCancelDef.Name = "txtCountCancelDef";
            this.txtCountCancelDef.PromptChar = ' ';
            this.txtCountCancelDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountCancelDef.TabIndex = 3;
            this.txtCountCancelDef.Value = 1;
            this.txtCountCancelDef.Visible = false;
            this.txtCountCancelDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkCancelDef
            // 
            this.chkCancelDef.Enabled = false;
            this.chkCancelDef.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCancelDef.Location = new System.Drawing.Point(9, 42);
            this.chkCancelDef.Name = "chkCancelDef";
            this.chkCancelDef.Size = new System.Drawing.Size(130, 20);
            this.chkCancelDef.TabIndex = 2;
            this.chkCancelDef.Text = "Cancelamento";
            this.chkCancelDef.CheckedChanged += new System.EventHandler(this.DeferredProcessCheckBoxChanged);
            // 
            // lbOfRecDef
            // 
            this.lbOfRecDef.AutoSize = true;
            this.lbOfRecDef.Location = new System.Drawing.Point(451, 89);
            this.lbOfRecDef.Name = "lbOfRecDef";
            this.lbOfRecDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfRecDef.TabIndex = 33;
            this.lbOfRecDef.Text = "de XX";
            this.lbOfRecDef.Visible = false;
            // 
            // txtCountRecDef
            // 
            this.txtCountRecDef.AlwaysInEditMode = true;
            this.txtCountRecDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountRecDef.Location = new System.Drawing.Point(405, 85);
            this.txtCountRecDef.MinValue = 1;
            this.txtCountRecDef.Name = "txtCountRecDef";
            this.txtCountRecDef.PromptChar = ' ';
            this.txtCountRecDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountRecDef.TabIndex = 25;
            this.txtCountRecDef.Value = 1;
            this.txtCountRecDef.Visible = false;
            this.txtCountRecDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // lbOfRetRecDef
            // 
            this.lbOfRetRecDef.AutoSize = true;
            this.lbOfRetRecDef.Location = new System.Drawing.Point(451, 111);
            this.lbOfRetRecDef.Name = "lbOfRetRecDef";
            this.lbOfRetRecDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfRetRecDef.TabIndex = 31;
            this.lbOfRetRecDef.Text = "de XX";
            this.lbOfRetRecDef.Visible = false;
            // 
            // txtCountRetRecDef
            // 
            this.txtCountRetRecDef.AlwaysInEditMode = true;
            this.txtCountRetRecDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountRetRecDef.Location = new System.Drawing.Point(405, 107);
            this.txtCountRetRecDef.MinValue = 1;
            this.txtCountRetRecDef.Name = "txtCountRetRecDef";
            this.txtCountRetRecDef.PromptChar = ' ';
            this.txtCountRetRecDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountRetRecDef.TabIndex = 27;
            this.txtCountRetRecDef.Value = 1;
            this.txtCountRetRecDef.Visible = false;
            this.txtCountRetRecDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // lbOfImprControlDef
            // 
            this.lbOfImprControlDef.AutoSize = true;
            this.lbOfImprControlDef.Location = new System.Drawing.Point(451, 67);
            this.lbOfImprControlDef.Name = "lbOfImprControlDef";
            this.lbOfImprControlDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfImprControlDef.TabIndex = 29;
            this.lbOfImprControlDef.Text = "de XX";
            this.lbOfImprControlDef.Visible = false;
            // 
            // txtCountImprControlDef
            // 
            this.txtCountImprControlDef.AlwaysInEditMode = true;
            this.txtCountImprControlDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountImprControlDef.Location = new System.Drawing.Point(405, 63);
            this.txtCountImprControlDef.MinValue = 1;
            this.txtCountImprControlDef.Name = "txtCountImprControlDef";
            this.txtCountImprControlDef.PromptChar = ' ';
            this.txtCountImprControlDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountImprControlDef.TabIndex = 23;
            this.txtCountImprControlDef.Value = 1;
            this.txtCountImprControlDef.Visible = false;
            this.txtCountImprControlDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // lbOfFormsDef
            // 
            this.lbOfFormsDef.AutoSize = true;
            this.lbOfFormsDef.Location = new System.Drawing.Point(451, 45);
            this.lbOfFormsDef.Name = "lbOfFormsDef";
            this.lbOfFormsDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfFormsDef.TabIndex = 27;
            this.lbOfFormsDef.Text = "de XX";
            this.lbOfFormsDef.Visible = false;
            // 
            // txtCountFormsDef
            // 
            this.txtCountFormsDef.AlwaysInEditMode = true;
            this.txtCountFormsDef.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountFormsDef.Location = new System.Drawing.Point(405, 41);
            this.txtCountFormsDef.MinValue = 1;
            this.txtCountFormsDef.Name = "txtCountFormsDef";
            this.txtCountFormsDef.PromptChar = ' ';
            this.txtCountFormsDef.Size = new System.Drawing.Size(40, 21);
            this.txtCountFormsDef.TabIndex = 21;
            this.txtCountFormsDef.Value = 1;
            this.txtCountFormsDef.Visible = false;
            this.txtCountFormsDef.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // lbOfColdCancDef
            // 
            this.lbOfColdCancDef.AutoSize = true;
            this.lbOfColdCancDef.Location = new System.Drawing.Point(191, 155);
            this.lbOfColdCancDef.Name = "lbOfColdCancDef";
            this.lbOfColdCancDef.Size = new System.Drawing.Size(35, 14);
            this.lbOfColdCancDef.TabIndex = 25;
            this.lbOfColdCancDef.Text = "de XX";
            this.lbOfColdCancDef.Visible = false;
            // 
            // txtCountColdCancDef
            // 
            this.txtCountColdCancDef.AlwaysInEditMode = true;
        }
    }
}
