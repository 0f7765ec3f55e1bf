#pragma warning disable 1591

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid;
    public partial class ProcessorManagerControl
    {
        private void InitializeComponentPart6() 
        {
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            appearance15.FontData.BoldAsString = "False";
            appearance15.ForeColor = System.Drawing.Color.Red;
            this.lbFilterError.Appearance = appearance15;
            this.lbFilterError.AutoSize = true;
            this.lbFilterError.Location = new System.Drawing.Point(13, 154);
            this.lbFilterError.Name = "lbFilterError";
            this.lbFilterError.Size = new System.Drawing.Size(140, 14);
            this.lbFilterError.TabIndex = 22;
            this.lbFilterError.Text = "Erros encontrados no filtro:";
            this.lbFilterError.Visible = false;
            // 
            // txtSerie
            // 
            this.txtSerie.AlwaysInEditMode = true;
            appearance16.BackColor = System.Drawing.Color.White;
            this.txtSerie.Appearance = appearance16;
            this.txtSerie.BackColor = System.Drawing.Color.White;
            this.txtSerie.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtSerie.Location = new System.Drawing.Point(110, 95);
            this.txtSerie.MaskInput = "nnn";
            this.txtSerie.MaxValue = 999;
            this.txtSerie.MinValue = 0;
            this.txtSerie.Name = "txtSerie";
            this.txtSerie.Nullable = true;
            this.txtSerie.PromptChar = ' ';
            this.txtSerie.Size = new System.Drawing.Size(48, 21);
            this.txtSerie.TabIndex = 4;
            this.txtSerie.Value = null;
            this.txtSerie.ValueChanged += new System.EventHandler(this.FilterCompoentValueChanged);
            this.txtSerie.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // txtDocumentKey
            // 
            this.txtDocumentKey.AlwaysInEditMode = true;
            appearance17.BackColor = System.Drawing.Color.White;
            this.txtDocumentKey.Appearance = appearance17;
            this.txtDocumentKey.BackColor = System.Drawing.Color.White;
            this.txtDocumentKey.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocumentKey.Location = new System.Drawing.Point(110, 122);
            this.txtDocumentKey.MaxLength = 48;
            this.txtDocumentKey.Name = "txtDocumentKey";
            this.txtDocumentKey.Size = new System.Drawing.Size(341, 21);
            this.txtDocumentKey.TabIndex = 5;
            this.txtDocumentKey.ValueChanged += new System.EventHandler(this.FilterCompoentValueChanged);
            this.txtDocumentKey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDocumentKey_KeyPress);
            // 
            // txtNrDoc
            // 
            appearance18.BackColor = System.Drawing.Color.White;
            this.txtNrDoc.Appearance = appearance18;
            this.txtNrDoc.BackColor = System.Drawing.Color.White;
            this.txtNrDoc.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNrDoc.Location = new System.Drawing.Point(110, 68);
            this.txtNrDoc.Name = "txtNrDoc";
            this.txtNrDoc.Size = new System.Drawing.Size(341, 21);
            this.txtNrDoc.TabIndex = 3;
            this.txtNrDoc.ValueChanged += new System.EventHandler(this.FilterCompoentValueChanged);
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new System.Drawing.Point(13, 129);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(95, 14);
            this.ultraLabel4.TabIndex = 3;
            this.ultraLabel4.Text = "Chave de acesso:";
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new System.Drawing.Point(13, 102);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(34, 14);
            this.ultraLabel3.TabIndex = 2;
            this.ultraLabel3.Text = "Série:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new System.Drawing.Point(13, 75);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(79, 14);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "Nº documento:";
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(13, 48);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(31, 14);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Jobs:";
            // 
            // tabPendingProcessOutput
            // 
            this.tabPendingProcessOutput.Controls.Add(this.txtTimeLimitAlert);
            this.tabPendingProcessOutput.Controls.Add(this.ultraLabel12);
            this.tabPendingProcessOutput.Controls.Add(this.ultraGroupBox6);
            this.tabPendingProcessOutput.Controls.Add(this.gridPendingProcess);
            this.tabPendingProcessOutput.Controls.Add(this.btnRefreshPendingGrid);
            this.tabPendingProcessOutput.Location = new System.Drawing.Point(-10000, -10000);
            this.tabPendingProcessOutput.Name = "tabPendingProcessOutput";
            this.tabPendingProcessOutput.Size = new System.Drawing.Size(1246, 697);
            // 
            // txtTimeLimitAlert
            // 
            this.txtTimeLimitAlert.AlwaysInEditMode = true;
            appearance28.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtTimeLimitAlert.Appearance = appearance28;
            this.txtTimeLimitAlert.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtTimeLimitAlert.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtTimeLimitAlert.Location = new System.Drawing.Point(403, 6);
            this.txtTimeLimitAlert.MaxValue = 480;
            this.txtTimeLimitAlert.MinValue = 1;
            this.txtTimeLimitAlert.Name = "txtTimeLimitAlert";
            this.txtTimeLimitAlert.PromptChar = ' ';
            this.txtTimeLimitAlert.Size = new System.Drawing.Size(40, 21);
            this.txtTimeLimitAlert.TabIndex = 89;
            this.txtTimeLimitAlert.Value = 5;
            this.txtTimeLimitAlert.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // ultraLabel12
            // 
            this.ultraLabel12.AutoSize = true;
            this.ultraLabel12.Location = new System.Drawing.Point(113, 10);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new System.Drawing.Size(294, 14);
            this.ultraLabel12.TabIndex = 89;
            this.ultraLabel12.Text = "Tempo limite para alerta de processos parados (minutos):";
            // 
            // ultraGroupBox6
            // 
            this.ultraGroupBox6.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Office2007;
            this.ultraGroupBox6.Controls.Add(this.lblOfB2BEventDirectory);
            this.ultraGroupBox6.Controls.Add(this.txtCountB2BEventDirectory);
            this.ultraGroupBox6.Controls.Add(this.chkB2BEventDirectory);
            this.ultraGroupBox6.Controls.Add(this.lblOfB2BDirectory);
            this.ultraGroupBox6.Controls.Add(this.lblOfB2BEvent);
            this.ultraGroupBox6.Controls.Add(this.txtCountB2BDirectory);
            this.ultraGroupBox6.Controls.Add(this.txtCountB2BEvent);
            this.ultraGroupBox6.Controls.Add(this.chkB2BDirectory);
            this.ultraGroupBox6.Controls.Add(this.chkB2BEvent);
            this.ultraGroupBox6.Controls.Add(this.lblOfColdSendEvent);
            this.ultraGroupBox6.Controls.Add(this.txtCountColdSendEvent);
            this.ultraGroupBox6.Controls.Add(this.chkColdSendEvent);
            this.ultraGroupBox6.Controls.Add(this.lblOfLoteEvento);
            this.ultraGroupBox6.Controls.Add(this.txtCountLoteEvento);
            this.ultraGroupBox6.Controls.Add(this.chkLoteEvento);
            this.ultraGroupBox6.Controls.Add(this.lblOfEvento);
            this.ultraGroupBox6.Controls.Add(this.txtCountEvento);
            this.ultraGroupBox6.Controls.Add(this.chkEvento);
            this.ultraGroupBox6.Controls.Add(this.lblOfDocEvento);
            this.ultraGroupBox6.Controls.Add(this.txtCountDocEvento);
            this.ultraGroupBox6.Controls.Add(this.chkDocEvento);
            this.ultraGroupBox6.Controls.Add(this.lbOfAdjust);
            this.ultraGroupBox6.Controls.Add(this.txtCountAdjust);
            this.ultraGroupBox6.Controls.Add(this.chkAdjust);
            this.ultraGroupBox6.Controls.Add(this.lbOfRegistry);
            this.ultraGroupBox6.Controls.Add(this.txtCountRegistry);
            this.ultraGroupBox6.Controls.Add(this.chkRegistry);
            this.ultraGroupBox6.Controls.Add(this.lbOfColdRelated);
            this.ultraGroupBox6.Controls.Add(this.txtCountColdRelated);
            this.ultraGroupBox6.Controls.Add(this.chkColdRelated);
            this.ultraGroupBox6.Controls.Add(this.lbOfB2B);
            this.ultraGroupBox6.Controls.Add(this.txtCountB2B);
            this.ultraGroupBox6.Controls.Add(this.chkB2B);
            this.ultraGroupBox6.Controls.Add(this.lbOfCancInutCTe);
            this.ultraGroupBox6.Controls.Add(this.txtCountCancInutCTe);
            this.ultraGroupBox6.Controls.Add(this.chkCancInutCTe);
            this.ultraGroupBox6.Controls.Add(this.lbOfColdUpdateReplaced);
            this.ultraGroupBox6.Controls.Add(this.txtCountColdUpdateReplaced);
            this.ultraGroupBox6.Controls.Add(this.chkColdUpdateReplaced);
            this.ultraGroupBox6.Controls.Add(this.lbOfColdUpdateVoided);
            this.ultraGroupBox6.Controls.Add(this.txtCountColdUpdateVoided);
            this.ultraGroupBox6.Controls.Add(this.chkColdUpdateVoided);
            this.ultraGroupBox6.Controls.Add(this.lbOfCancInut);
            this.ultraGroupBox6.Controls.Add(this.txtCountCancInut);
            this.ultraGroupBox6.Controls.Add(this.chkCancInut);
            this.ultraGroupBox6.Controls.Add(this.lbOfInut);
            this.ultraGroupBox6.Controls.Add(this.txtCountInut);
            this.ultraGroupBox6.Controls.Add(this.chkInut);
            this.ultraGroupBox6.Controls.Add(this.lbOfCancel);
            this.ultraGroupBox6.Controls.Add(this.txtCountCancel);
            this.ultraGroupBox6.Controls.Add(this.chkCancel);
            this.ultraGroupBox6.Controls.Add(this.lbOfRec);
            this.ultraGroupBox6.Controls.Add(this.txtCountRec);
            this.ultraGroupBox6.Controls.Add(this.lbOfRetRec);
            this.ultraGroupBox6.Controls.Add(this.txtCountRetRec);
            this.ultraGroupBox6.Controls.Add(this.lbOfImprControl);
            this.ultraGroupBox6.Controls.Add(this.txtCountImprControl);
            this.ultraGroupBox6.Controls.Add(this.lbOfForms);
            this.ultraGroupBox6.Controls.Add(this.txtCountForms);
            this.ultraGroupBox6.Controls.Add(this.lbOfColdCanc);
            this.ultraGroupBox6.Controls.Add(this.txtCountColdCanc);
            this.ultraGroupBox6.Controls.Add(this.lbOfColdAut);
            this.ultraGroupBox6.Controls.Add(this.txtCountColdAut);
            this.ultraGroupBox6.Controls.Add(this.lbOfSend);
            this.ultraGroupBox6.Controls.Add(this.txtCountSend);
            this.ultraGroupBox6.Controls.Add(this.btnDefer);
            this.ultraGroupBox6.Controls.Add(this.chkRec);
            this.ultraGroupBox6.Controls.Add(this.chkColdCanc);
            this.ultraGroupBox6.Controls.Add(this.chkForms);
            this.ultraGroupBox6.Controls.Add(this.chkColdAut);
            this.ultraGroupBox6.Controls.Add(this.chkImprControl);
            this.ultraGroupBox6.Controls.Add(this.chkRetRec);
            this.ultraGroupBox6.Controls.Add(this.chkSend);
            this.ultraGroupBox6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ultraGroupBox6.Location = new System.Drawing.Point(0, 432);
            this.ultraGroupBox6.Name = "ultraGroupBox6";
            this.ultraGroupBox6.Size = new System.Drawing.Size(1246, 265);
            this.ultraGroupBox6.TabIndex = 12;
            this.ultraGroupBox6.Text = "Ações";
            // 
            // lblOfB2BEventDirectory
            // 
            this.lblOfB2BEventDirectory.AutoSize = true;
            this.lblOfB2BEventDirectory.Location = new System.Drawing.Point(701, 133);
            this.lblOfB2BEventDirectory.Name = "lblOfB2BEventDirectory";
            this.lblOfB2BEventDirectory.Size = new System.Drawing.Size(35, 14);
            this.lblOfB2BEventDirectory.TabIndex = 109;
            this.lblOfB2BEventDirectory.Text = "de XX";
            this.lblOfB2BEventDirectory.Visible = false;
            // 
            // txtCountB2BEventDirectory
            // 
            this.txtCountB2BEventDirectory.AlwaysInEditMode = true;
            this.txtCountB2BEventDirectory.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountB2BEventDirectory.Location = new System.Drawing.Point(655, 129);
            this.txtCountB2BEventDirectory.MinValue = 1;
            this.txtCountB2BEventDirectory.Name = "txtCountB2BEventDirectory";
            this.txtCountB2BEventDirectory.PromptChar = ' ';
            this.txtCountB2BEventDirectory.Size = new System.Drawing.Size(40, 21);
            this.txtCountB2BEventDirectory.TabIndex = 108;
            this.txtCountB2BEventDirectory.Value = 1;
            this.txtCountB2BEventDirectory.Visible = false;
            this.txtCountB2BEventDirectory.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkB2BEventDirectory
            // 
            this.chkB2BEventDirectory.Enabled = false;
            this.chkB2BEventDirectory.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkB2BEventDirectory.Location = new System.Drawing.Point(501, 130);
            this.chkB2BEventDirectory.Name = "chkB2BEventDirectory";
            this.chkB2BEventDirectory.Size = new System.Drawing.Size(148, 20);
            this.chkB2BEventDirectory.TabIndex = 107;
            this.chkB2BEventDirectory.Text = "B2B Evento em Diretório";
            this.chkB2BEventDirectory.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lblOfB2BDirectory
            // 
            this.lblOfB2BDirectory.AutoSize = true;
            this.lblOfB2BDirectory.Location = new System.Drawing.Point(701, 111);
            this.lblOfB2BDirectory.Name = "lblOfB2BDirectory";
            this.lblOfB2BDirectory.Size = new System.Drawing.Size(35, 14);
            this.lblOfB2BDirectory.TabIndex = 106;
            this.lblOfB2BDirectory.Text = "de XX";
            this.lblOfB2BDirectory.Visible = false;
            // 
            // lblOfB2BEvent
            // 
            this.lblOfB2BEvent.AutoSize = true;
            this.lblOfB2BEvent.Location = new System.Drawing.Point(701, 89);
            this.lblOfB2BEvent.Name = "lblOfB2BEvent";
            this.lblOfB2BEvent.Size = new System.Drawing.Size(35, 14);
            this.lblOfB2BEvent.TabIndex = 106;
            this.lblOfB2BEvent.Text = "de XX";
            this.lblOfB2BEvent.Visible = false;
            // 
            // txtCountB2BDirectory
            // 
            this.txtCountB2BDirectory.AlwaysInEditMode = true;
            this.txtCountB2BDirectory.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountB2BDirectory.Location = new System.Drawing.Point(655, 107);
            this.txtCountB2BDirectory.MinValue = 1;
            this.txtCountB2BDirectory.Name = "txtCountB2BDirectory";
            this.txtCountB2BDirectory.PromptChar = ' ';
            this.txtCountB2BDirectory.Size = new System.Drawing.Size(40, 21);
            this.txtCountB2BDirectory.TabIndex = 43;
            this.txtCountB2BDirectory.Value = 1;
            this.txtCountB2BDirectory.Visible = false;
            this.txtCountB2BDirectory.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // txtCountB2BEvent
            // 
            this.txtCountB2BEvent.AlwaysInEditMode = true;
            this.txtCountB2BEvent.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountB2BEvent.Location = new System.Drawing.Point(655, 85);
            this.txtCountB2BEvent.MinValue = 1;
            this.txtCountB2BEvent.Name = "txtCountB2BEvent";
            this.txtCountB2BEvent.PromptChar = ' ';
            this.txtCountB2BEvent.Size = new System.Drawing.Size(40, 21);
            this.txtCountB2BEvent.TabIndex = 43;
            this.txtCountB2BEvent.Value = 1;
            this.txtCountB2BEvent.Visible = false;
            this.txtCountB2BEvent.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkB2BDirectory
            // 
            this.chkB2BDirectory.Enabled = false;
            this.chkB2BDirectory.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkB2BDirectory.Location = new System.Drawing.Point(501, 108);
            this.chkB2BDirectory.Name = "chkB2BDirectory";
            this.chkB2BDirectory.Size = new System.Drawing.Size(132, 20);
            this.chkB2BDirectory.TabIndex = 42;
            this.chkB2BDirectory.Text = "B2B em Diretório";
            this.chkB2BDirectory.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // chkB2BEvent
            // 
            this.chkB2BEvent.Enabled = false;
            this.chkB2BEvent.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkB2BEvent.Location = new System.Drawing.Point(501, 86);
            this.chkB2BEvent.Name = "chkB2BEvent";
            this.chkB2BEvent.Size = new System.Drawing.Size(132, 20);
            this.chkB2BEvent.TabIndex = 42;
            this.chkB2BEvent.Text = "B2B Evento";
            this.chkB2BEvent.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lblOfColdSendEvent
            // 
            this.lblOfColdSendEvent.AutoSize = true;
            this.lblOfColdSendEvent.Location = new System.Drawing.Point(701, 67);
            this.lblOfColdSendEvent.Name = "lblOfColdSendEvent";
            this.lblOfColdSendEvent.Size = new System.Drawing.Size(35, 14);
            this.lblOfColdSendEvent.TabIndex = 103;
            this.lblOfColdSendEvent.Text = "de XX";
            this.lblOfColdSendEvent.Visible = false;
            // 
            // txtCountColdSendEvent
            // 
            this.txtCountColdSendEvent.AlwaysInEditMode = true;
            this.txtCountColdSendEvent.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountColdSendEvent.Location = new System.Drawing.Point(655, 63);
            this.txtCountColdSendEvent.MinValue = 1;
            this.txtCountColdSendEvent.Name = "txtCountColdSendEvent";
            this.txtCountColdSendEvent.PromptChar = ' ';
            this.txtCountColdSendEvent.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdSendEvent.TabIndex = 41;
            this.txtCountColdSendEvent.Value = 1;
            this.txtCountColdSendEvent.Visible = false;
            this.txtCountColdSendEvent.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkColdSendEvent
            // 
            this.chkColdSendEvent.Enabled = false;
            this.chkColdSendEvent.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdSendEvent.Location = new System.Drawing.Point(501, 64);
            this.chkColdSendEvent.Name = "chkColdSendEvent";
            this.chkColdSendEvent.Size = new System.Drawing.Size(132, 20);
            this.chkColdSendEvent.TabIndex = 40;
            this.chkColdSendEvent.Text = "Envio de Evento Cold";
            this.chkColdSendEvent.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lblOfLoteEvento
            // 
            this.lblOfLoteEvento.AutoSize = true;
            this.lblOfLoteEvento.Location = new System.Drawing.Point(701, 45);
            this.lblOfLoteEvento.Name = "lblOfLoteEvento";
            this.lblOfLoteEvento.Size = new System.Drawing.Size(35, 14);
            this.lblOfLoteEvento.TabIndex = 100;
            this.lblOfLoteEvento.Text = "de XX";
            this.lblOfLoteEvento.Visible = false;
            // 
            // txtCountLoteEvento
            // 
            this.txtCountLoteEvento.AlwaysInEditMode = true;
            this.txtCountLoteEvento.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountLoteEvento.Location = new System.Drawing.Point(655, 41);
            this.txtCountLoteEvento.MinValue = 1;
            this.txtCountLoteEvento.Name = "txtCountLoteEvento";
            this.txtCountLoteEvento.PromptChar = ' ';
            this.txtCountLoteEvento.Size = new System.Drawing.Size(40, 21);
            this.txtCountLoteEvento.TabIndex = 39;
            this.txtCountLoteEvento.Value = 1;
            this.txtCountLoteEvento.Visible = false;
            this.txtCountLoteEvento.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkLoteEvento
            // 
            this.chkLoteEvento.Enabled = false;
            this.chkLoteEvento.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkLoteEvento.Location = new System.Drawing.Point(501, 42);
            this.chkLoteEvento.Name = "chkLoteEvento";
            this.chkLoteEvento.Size = new System.Drawing.Size(132, 20);
            this.chkLoteEvento.TabIndex = 38;
            this.chkLoteEvento.Text = "Lote de Evento";
            this.chkLoteEvento.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lblOfEvento
            // 
            this.lblOfEvento.AutoSize = true;
            this.lblOfEvento.Location = new System.Drawing.Point(701, 23);
            this.lblOfEvento.Name = "lblOfEvento";
            this.lblOfEvento.Size = new System.Drawing.Size(35, 14);
            this.lblOfEvento.TabIndex = 95;
            this.lblOfEvento.Text = "de XX";
            this.lblOfEvento.Visible = false;
            // 
            // txtCountEvento
            // 
            this.txtCountEvento.AlwaysInEditMode = true;
            this.txtCountEvento.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountEvento.Location = new System.Drawing.Point(655, 19);
            this.txtCountEvento.MinValue = 1;
            this.txtCountEvento.Name = "txtCountEvento";
            this.txtCountEvento.PromptChar = ' ';
            this.txtCountEvento.Size = new System.Drawing.Size(40, 21);
            this.txtCountEvento.TabIndex = 37;
            this.txtCountEvento.Value = 1;
            this.txtCountEvento.Visible = false;
            this.txtCountEvento.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkEvento
            // 
            this.chkEvento.Enabled = false;
            this.chkEvento.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkEvento.Location = new System.Drawing.Point(501, 20);
            this.chkEvento.Name = "chkEvento";
            this.chkEvento.Size = new System.Drawing.Size(132, 20);
            this.chkEvento.TabIndex = 36;
            this.chkEvento.Text = "Evento";
            this.chkEvento.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lblOfDocEvento
            // 
            this.lblOfDocEvento.AutoSize = true;
            this.lblOfDocEvento.Location = new System.Drawing.Point(451, 199);
            this.lblOfDocEvento.Name = "lblOfDocEvento";
            this.lblOfDocEvento.Size = new System.Drawing.Size(35, 14);
            this.lblOfDocEvento.TabIndex = 94;
            this.lblOfDocEvento.Text = "de XX";
            this.lblOfDocEvento.Visible = false;
            // 
            // txtCountDocEvento
            // 
            this.txtCountDocEvento.AlwaysInEditMode = true;
            this.txtCountDocEvento.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountDocEvento.Location = new System.Drawing.Point(405, 195);
            this.txtCountDocEvento.MinValue = 1;
            this.txtCountDocEvento.Name = "txtCountDocEvento";
            this.txtCountDocEvento.PromptChar = ' ';
            this.txtCountDocEvento.Size = new System.Drawing.Size(40, 21);
            this.txtCountDocEvento.TabIndex = 35;
            this.txtCountDocEvento.Value = 1;
            this.txtCountDocEvento.Visible = false;
            this.txtCountDocEvento.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkDocEvento
            // 
            this.chkDocEvento.Enabled = false;
            this.chkDocEvento.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkDocEvento.Location = new System.Drawing.Point(241, 195);
            this.chkDocEvento.Name = "chkDocEvento";
            this.chkDocEvento.Size = new System.Drawing.Size(158, 20);
            this.chkDocEvento.TabIndex = 34;
            this.chkDocEvento.Text = "Doc. Original Evento";
            this.chkDocEvento.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lbOfAdjust
            // 
            this.lbOfAdjust.AutoSize = true;
            this.lbOfAdjust.Location = new System.Drawing.Point(451, 177);
            this.lbOfAdjust.Name = "lbOfAdjust";
            this.lbOfAdjust.Size = new System.Drawing.Size(35, 14);
            this.lbOfAdjust.TabIndex = 91;
            this.lbOfAdjust.Text = "de XX";
            this.lbOfAdjust.Visible = false;
            // 
            // txtCountAdjust
            // 
            this.txtCountAdjust.AlwaysInEditMode = true;
            this.txtCountAdjust.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountAdjust.Location = new System.Drawing.Point(405, 173);
            this.txtCountAdjust.MinValue = 1;
            this.txtCountAdjust.Name = "txtCountAdjust";
            this.txtCountAdjust.PromptChar = ' ';
            this.txtCountAdjust.Size = new System.Drawing.Size(40, 21);
            this.txtCountAdjust.TabIndex = 33;
            this.txtCountAdjust.Value = 1;
            this.txtCountAdjust.Visible = false;
            this.txtCountAdjust.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkAdjust
            // 
            this.chkAdjust.Enabled = false;
            this.chkAdjust.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkAdjust.Location = new System.Drawing.Point(241, 174);
            this.chkAdjust.Name = "chkAdjust";
            this.chkAdjust.Size = new System.Drawing.Size(158, 20);
            this.chkAdjust.TabIndex = 32;
            this.chkAdjust.Text = "Ajuste";
            this.chkAdjust.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lbOfRegistry
            // 
            this.lbOfRegistry.AutoSize = true;
            this.lbOfRegistry.Location = new System.Drawing.Point(451, 155);
            this.lbOfRegistry.Name = "lbOfRegistry";
            this.lbOfRegistry.Size = new System.Drawing.Size(35, 14);
            this.lbOfRegistry.TabIndex = 88;
            this.lbOfRegistry.Text = "de XX";
            this.lbOfRegistry.Visible = false;
            // 
            // txtCountRegistry
            // 
            this.txtCountRegistry.AlwaysInEditMode = true;
            this.txtCountRegistry.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountRegistry.Location = new System.Drawing.Point(405, 151);
            this.txtCountRegistry.MinValue = 1;
            this.txtCountRegistry.Name = "txtCountRegistry";
            this.txtCountRegistry.PromptChar = ' ';
            this.txtCountRegistry.Size = new System.Drawing.Size(40, 21);
            this.txtCountRegistry.TabIndex = 31;
            this.txtCountRegistry.Value = 1;
            this.txtCountRegistry.Visible = false;
            this.txtCountRegistry.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkRegistry
            // 
            this.chkRegistry.Enabled = false;
            this.chkRegistry.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkRegistry.Location = new System.Drawing.Point(241, 152);
            this.chkRegistry.Name = "chkRegistry";
            this.chkRegistry.Size = new System.Drawing.Size(158, 20);
            this.chkRegistry.TabIndex = 30;
            this.chkRegistry.Text = "Doc. original";
            this.chkRegistry.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lbOfColdRelated
            // 
            this.lbOfColdRelated.AutoSize = true;
            this.lbOfColdRelated.Location = new System.Drawing.Point(451, 23);
            this.lbOfColdRelated.Name = "lbOfColdRelated";
            this.lbOfColdRelated.Size = new System.Drawing.Size(35, 14);
            this.lbOfColdRelated.TabIndex = 85;
            this.lbOfColdRelated.Text = "de XX";
            this.lbOfColdRelated.Visible = false;
            // 
            // txtCountColdRelated
            // 
            this.txtCountColdRelated.AlwaysInEditMode = true;
            this.txtCountColdRelated.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountColdRelated.Location = new System.Drawing.Point(405, 19);
            this.txtCountColdRelated.MinValue = 1;
            this.txtCountColdRelated.Name = "txtCountColdRelated";
            this.txtCountColdRelated.PromptChar = ' ';
            this.txtCountColdRelated.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdRelated.TabIndex = 19;
            this.txtCountColdRelated.Value = 1;
            this.txtCountColdRelated.Visible = false;
            this.txtCountColdRelated.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkColdRelated
            // 
            this.chkColdRelated.Enabled = false;
            this.chkColdRelated.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdRelated.Location = new System.Drawing.Point(241, 20);
            this.chkColdRelated.Name = "chkColdRelated";
            this.chkColdRelated.Size = new System.Drawing.Size(158, 20);
            this.chkColdRelated.TabIndex = 18;
            this.chkColdRelated.Text = "Cold - Relacionamento";
            this.chkColdRelated.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lbOfB2B
            // 
            this.lbOfB2B.AutoSize = true;
            this.lbOfB2B.Location = new System.Drawing.Point(451, 133);
            this.lbOfB2B.Name = "lbOfB2B";
            this.lbOfB2B.Size = new System.Drawing.Size(35, 14);
            this.lbOfB2B.TabIndex = 82;
            this.lbOfB2B.Text = "de XX";
            this.lbOfB2B.Visible = false;
            // 
            // txtCountB2B
            // 
            this.txtCountB2B.AlwaysInEditMode = true;
            this.txtCountB2B.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountB2B.Location = new System.Drawing.Point(405, 129);
            this.txtCountB2B.MinValue = 1;
            this.txtCountB2B.Name = "txtCountB2B";
            this.txtCountB2B.PromptChar = ' ';
            this.txtCountB2B.Size = new System.Drawing.Size(40, 21);
            this.txtCountB2B.TabIndex = 29;
            this.txtCountB2B.Value = 1;
            this.txtCountB2B.Visible = false;
            this.txtCountB2B.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkB2B
            // 
            this.chkB2B.Enabled = false;
            this.chkB2B.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkB2B.Location = new System.Drawing.Point(241, 130);
            this.chkB2B.Name = "chkB2B";
            this.chkB2B.Size = new System.Drawing.Size(158, 20);
            this.chkB2B.TabIndex = 28;
            this.chkB2B.Text = "B2B";
            this.chkB2B.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lbOfCancInutCTe
            // 
            this.lbOfCancInutCTe.AutoSize = true;
            this.lbOfCancInutCTe.Location = new System.Drawing.Point(191, 111);
            this.lbOfCancInutCTe.Name = "lbOfCancInutCTe";
            this.lbOfCancInutCTe.Size = new System.Drawing.Size(35, 14);
            this.lbOfCancInutCTe.TabIndex = 60;
            this.lbOfCancInutCTe.Text = "de XX";
            this.lbOfCancInutCTe.Visible = false;
            // 
            // txtCountCancInutCTe
            // 
            this.txtCountCancInutCTe.AlwaysInEditMode = true;
            this.txtCountCancInutCTe.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountCancInutCTe.Location = new System.Drawing.Point(145, 107);
            this.txtCountCancInutCTe.MinValue = 1;
            this.txtCountCancInutCTe.Name = "txtCountCancInutCTe";
            this.txtCountCancInutCTe.PromptChar = ' ';
            this.txtCountCancInutCTe.Size = new System.Drawing.Size(40, 21);
            this.txtCountCancInutCTe.TabIndex = 9;
            this.txtCountCancInutCTe.Value = 1;
            this.txtCountCancInutCTe.Visible = false;
            this.txtCountCancInutCTe.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkCancInutCTe
            // 
            this.chkCancInutCTe.Enabled = false;
            this.chkCancInutCTe.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCancInutCTe.Location = new System.Drawing.Point(9, 108);
            this.chkCancInutCTe.Name = "chkCancInutCTe";
            this.chkCancInutCTe.Size = new System.Drawing.Size(133, 20);
            this.chkCancInutCTe.TabIndex = 8;
            this.chkCancInutCTe.Text = "Canc-Inut CTe";
            this.chkCancInutCTe.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lbOfColdUpdateReplaced
            // 
            this.lbOfColdUpdateReplaced.AutoSize = true;
            this.lbOfColdUpdateReplaced.Location = new System.Drawing.Point(191, 199);
            this.lbOfColdUpdateReplaced.Name = "lbOfColdUpdateReplaced";
            this.lbOfColdUpdateReplaced.Size = new System.Drawing.Size(35, 14);
            this.lbOfColdUpdateReplaced.TabIndex = 57;
            this.lbOfColdUpdateReplaced.Text = "de XX";
            this.lbOfColdUpdateReplaced.Visible = false;
            // 
            // txtCountColdUpdateReplaced
            // 
            this.txtCountColdUpdateReplaced.AlwaysInEditMode = true;
            this.txtCountColdUpdateReplaced.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountColdUpdateReplaced.Location = new System.Drawing.Point(145, 195);
            this.txtCountColdUpdateReplaced.MinValue = 1;
            this.txtCountColdUpdateReplaced.Name = "txtCountColdUpdateReplaced";
            this.txtCountColdUpdateReplaced.PromptChar = ' ';
            this.txtCountColdUpdateReplaced.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdUpdateReplaced.TabIndex = 17;
            this.txtCountColdUpdateReplaced.Value = 1;
            this.txtCountColdUpdateReplaced.Visible = false;
            this.txtCountColdUpdateReplaced.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkColdUpdateReplaced
            // 
            this.chkColdUpdateReplaced.Enabled = false;
            this.chkColdUpdateReplaced.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdUpdateReplaced.Location = new System.Drawing.Point(9, 196);
            this.chkColdUpdateReplaced.Name = "chkColdUpdateReplaced";
            this.chkColdUpdateReplaced.Size = new System.Drawing.Size(133, 20);
            this.chkColdUpdateReplaced.TabIndex = 16;
            this.chkColdUpdateReplaced.Text = "Cold - Substituição";
            this.chkColdUpdateReplaced.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lbOfColdUpdateVoided
            // 
            this.lbOfColdUpdateVoided.AutoSize = true;
            this.lbOfColdUpdateVoided.Location = new System.Drawing.Point(191, 177);
            this.lbOfColdUpdateVoided.Name = "lbOfColdUpdateVoided";
            this.lbOfColdUpdateVoided.Size = new System.Drawing.Size(35, 14);
            this.lbOfColdUpdateVoided.TabIndex = 54;
            this.lbOfColdUpdateVoided.Text = "de XX";
            this.lbOfColdUpdateVoided.Visible = false;
            // 
            // txtCountColdUpdateVoided
            // 
            this.txtCountColdUpdateVoided.AlwaysInEditMode = true;
            this.txtCountColdUpdateVoided.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountColdUpdateVoided.Location = new System.Drawing.Point(145, 173);
            this.txtCountColdUpdateVoided.MinValue = 1;
            this.txtCountColdUpdateVoided.Name = "txtCountColdUpdateVoided";
            this.txtCountColdUpdateVoided.PromptChar = ' ';
            this.txtCountColdUpdateVoided.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdUpdateVoided.TabIndex = 15;
            this.txtCountColdUpdateVoided.Value = 1;
            this.txtCountColdUpdateVoided.Visible = false;
            this.txtCountColdUpdateVoided.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkColdUpdateVoided
            // 
            this.chkColdUpdateVoided.Enabled = false;
            this.chkColdUpdateVoided.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdUpdateVoided.Location = new System.Drawing.Point(9, 174);
            this.chkColdUpdateVoided.Name = "chkColdUpdateVoided";
            this.chkColdUpdateVoided.Size = new System.Drawing.Size(133, 20);
            this.chkColdUpdateVoided.TabIndex = 14;
            this.chkColdUpdateVoided.Text = "Cold - Anulação";
            this.chkColdUpdateVoided.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lbOfCancInut
            // 
            this.lbOfCancInut.AutoSize = true;
            this.lbOfCancInut.Location = new System.Drawing.Point(191, 89);
            this.lbOfCancInut.Name = "lbOfCancInut";
            this.lbOfCancInut.Size = new System.Drawing.Size(35, 14);
            this.lbOfCancInut.TabIndex = 42;
            this.lbOfCancInut.Text = "de XX";
            this.lbOfCancInut.Visible = false;
            // 
            // txtCountCancInut
            // 
            this.txtCountCancInut.AlwaysInEditMode = true;
            this.txtCountCancInut.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountCancInut.Location = new System.Drawing.Point(145, 85);
            this.txtCountCancInut.MinValue = 1;
            this.txtCountCancInut.Name = "txtCountCancInut";
            this.txtCountCancInut.PromptChar = ' ';
            this.txtCountCancInut.Size = new System.Drawing.Size(40, 21);
            this.txtCountCancInut.TabIndex = 7;
            this.txtCountCancInut.Value = 1;
            this.txtCountCancInut.Visible = false;
            this.txtCountCancInut.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxt_ValidationError);
            // 
            // chkCancInut
            // 
            this.chkCancInut.Enabled = false;
            this.chkCancInut.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCancInut.Location = new System.Drawing.Point(9, 86);
            this.chkCancInut.Name = "chkCancInut";
            this.chkCancInut.Size = new System.Drawing.Size(133, 20);
            this.chkCancInut.TabIndex = 6;
            this.chkCancInut.Text = "Canc-Inut NFe";
            this.chkCancInut.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lbOfInut
            // 
            this.lbOfInut.AutoSize = true;
            this.lbOfInut.Location = new System.Drawing.Point(191, 67);
            this.lbOfInut.Name = "lbOfInut";
            this.lbOfInut.Size = new System.Drawing.Size(35, 14);
            this.lbOfInut.TabIndex = 39;
            this.lbOfInut.Text = "de XX";
            this.lbOfInut.Visible = false;
            // 
            // txtCountInut
            // 
            this.txtCountInut.AlwaysInEditMode = true;
            this.txtCountInut.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountInut.Location = new System.Drawing.Point(145, 63);
            this.txtCountInut.MinValue = 1;
            this.txtCountInut.Name = "txtCountInut";
            this.txtCountInut.PromptChar = ' ';
            this.txtCountInut.Size = new System.Drawing.Size(40, 21);
            this.txtCountInut.TabIndex = 5;
            this.txtCountInut.Value = 1;
            this.txtCountInut.Visible = false;
        }
    }
}

#pragma warning restore 1591
