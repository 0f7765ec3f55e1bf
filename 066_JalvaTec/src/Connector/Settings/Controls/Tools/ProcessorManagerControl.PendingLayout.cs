/*
 * Builds the designer layout for a pending-process panel: disabled checkboxes that share one
 * CheckedChanged handler, hidden numeric count editors with "de XX" labels, and a read-only grid
 * bound to the tbPendingProcess table of dsPendingProcess.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ServiceProcess;

using ServiceStack.Redis;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using log4net;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.Security;
using JalvaTec.eForms.GoogleMail;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.Remoting;
using TORRELIO.Certificado.Sdk.Consulta;
using TORRELIO.Certificado.Sdk.Gerenciamento;
using JalvaTec.eForms.Mapper;
using JalvaTec.eForms.New.Core;
using Ionic.Zip;
using Newtonsoft.Json;
using JalvaTec.eForms.Util;
using System.Web;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
	public partial class ProcessorManagerControl : System.Windows.Forms.UserControl
	{
    /// <summary>
    /// Each grid band column key must match a tbPendingProcess DataColumn name, such as "JOBID" or
    /// "Instância", or the grid will not bind that column's data.
    /// </summary>
    private void InitializeComponentPart7()
		{
	        Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbPendingProcess", -1);
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("JOBID");
	        Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("JOBNAME");
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Envio");
	        Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("AutCold");
	        Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Forms");
	        Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ImpressionControl");
	        Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Retorno da recepção");
	        Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Recepção");
	        Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CancCold");
	        Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Cancelamento");
	        Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Inutilização");
	        Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Canc-Inut");
	        Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ColdUpdateVoided");
	        Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ColdUpdateReplaced");
	        Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Canc-Inut CTe");
	        Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Cold - Relacionamento");
	        Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("B2B");
	        Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Doc. original");
	        Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Instância", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, true);
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Executor", -1, null, 1, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, true);
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Integração de envio");
	        Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Integração de cancelamento");
	        Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Integração de inutilização");
	        Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Integração de impressão");
	        Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Integração de substituição");
	        Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Integração de erros");
	        Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Integração DPEC");
	        Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Integração - consulta");
	        Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Ajuste");
	        Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DocOriginalEvento");
	        Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Evento");
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LoteDeEvento");
	        Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("B2BEvento");
	        Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ColdSendEvent");
	        Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EventIntegration");
	        Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("B2BDirectory");
	        Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("B2BEventoDirectory");
	        Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
	        Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
	        Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
	        Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
	        Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
	        Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
	        Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
	        Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
	        Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
	        this.txtCountInut.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxt_ValidationError);
            // 
            // chkInut
            // 
            this.chkInut.Enabled = false;
            this.chkInut.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkInut.Location = new System.Drawing.Point(9, 64);
            this.chkInut.Name = "chkInut";
            this.chkInut.Size = new System.Drawing.Size(133, 20);
            this.chkInut.TabIndex = 4;
            this.chkInut.Text = "Inutilização";
            this.chkInut.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lbOfCancel
            // 
            this.lbOfCancel.AutoSize = true;
            this.lbOfCancel.Location = new System.Drawing.Point(191, 45);
            this.lbOfCancel.Name = "lbOfCancel";
            this.lbOfCancel.Size = new System.Drawing.Size(35, 14);
            this.lbOfCancel.TabIndex = 36;
            this.lbOfCancel.Text = "de XX";
            this.lbOfCancel.Visible = false;
            // 
            // txtCountCancel
            // 
            this.txtCountCancel.AlwaysInEditMode = true;
            this.txtCountCancel.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountCancel.Location = new System.Drawing.Point(145, 41);
            this.txtCountCancel.MinValue = 1;
            this.txtCountCancel.Name = "txtCountCancel";
            this.txtCountCancel.PromptChar = ' ';
            this.txtCountCancel.Size = new System.Drawing.Size(40, 21);
            this.txtCountCancel.TabIndex = 3;
            this.txtCountCancel.Value = 1;
            this.txtCountCancel.Visible = false;
            this.txtCountCancel.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxt_ValidationError);
            // 
            // chkCancel
            // 
            this.chkCancel.Enabled = false;
            this.chkCancel.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkCancel.Location = new System.Drawing.Point(9, 42);
            this.chkCancel.Name = "chkCancel";
            this.chkCancel.Size = new System.Drawing.Size(133, 20);
            this.chkCancel.TabIndex = 2;
            this.chkCancel.Text = "Cancelamento";
            this.chkCancel.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // lbOfRec
            // 
            this.lbOfRec.AutoSize = true;
            this.lbOfRec.Location = new System.Drawing.Point(451, 89);
            this.lbOfRec.Name = "lbOfRec";
            this.lbOfRec.Size = new System.Drawing.Size(35, 14);
            this.lbOfRec.TabIndex = 33;
            this.lbOfRec.Text = "de XX";
            this.lbOfRec.Visible = false;
            // 
            // txtCountRec
            // 
            this.txtCountRec.AlwaysInEditMode = true;
            this.txtCountRec.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountRec.Location = new System.Drawing.Point(405, 85);
            this.txtCountRec.MinValue = 1;
            this.txtCountRec.Name = "txtCountRec";
            this.txtCountRec.PromptChar = ' ';
            this.txtCountRec.Size = new System.Drawing.Size(40, 21);
            this.txtCountRec.TabIndex = 25;
            this.txtCountRec.Value = 1;
            this.txtCountRec.Visible = false;
            this.txtCountRec.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxt_ValidationError);
            // 
            // lbOfRetRec
            // 
            this.lbOfRetRec.AutoSize = true;
            this.lbOfRetRec.Location = new System.Drawing.Point(451, 111);
            this.lbOfRetRec.Name = "lbOfRetRec";
            this.lbOfRetRec.Size = new System.Drawing.Size(35, 14);
            this.lbOfRetRec.TabIndex = 31;
            this.lbOfRetRec.Text = "de XX";
            this.lbOfRetRec.Visible = false;
            // 
            // txtCountRetRec
            // 
            this.txtCountRetRec.AlwaysInEditMode = true;
            this.txtCountRetRec.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountRetRec.Location = new System.Drawing.Point(405, 107);
            this.txtCountRetRec.MinValue = 1;
            this.txtCountRetRec.Name = "txtCountRetRec";
            this.txtCountRetRec.PromptChar = ' ';
            this.txtCountRetRec.Size = new System.Drawing.Size(40, 21);
            this.txtCountRetRec.TabIndex = 27;
            this.txtCountRetRec.Value = 1;
            this.txtCountRetRec.Visible = false;
            this.txtCountRetRec.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxt_ValidationError);
            // 
            // lbOfImprControl
            // 
            this.lbOfImprControl.AutoSize = true;
            this.lbOfImprControl.Location = new System.Drawing.Point(451, 67);
            this.lbOfImprControl.Name = "lbOfImprControl";
            this.lbOfImprControl.Size = new System.Drawing.Size(35, 14);
            this.lbOfImprControl.TabIndex = 29;
            this.lbOfImprControl.Text = "de XX";
            this.lbOfImprControl.Visible = false;
            // 
            // txtCountImprControl
            // 
            this.txtCountImprControl.AlwaysInEditMode = true;
            this.txtCountImprControl.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountImprControl.Location = new System.Drawing.Point(405, 63);
            this.txtCountImprControl.MinValue = 1;
            this.txtCountImprControl.Name = "txtCountImprControl";
            this.txtCountImprControl.PromptChar = ' ';
            this.txtCountImprControl.Size = new System.Drawing.Size(40, 21);
            this.txtCountImprControl.TabIndex = 23;
            this.txtCountImprControl.Value = 1;
            this.txtCountImprControl.Visible = false;
            this.txtCountImprControl.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxt_ValidationError);
            // 
            // lbOfForms
            // 
            this.lbOfForms.AutoSize = true;
            this.lbOfForms.Location = new System.Drawing.Point(451, 45);
            this.lbOfForms.Name = "lbOfForms";
            this.lbOfForms.Size = new System.Drawing.Size(35, 14);
            this.lbOfForms.TabIndex = 27;
            this.lbOfForms.Text = "de XX";
            this.lbOfForms.Visible = false;
            // 
            // txtCountForms
            // 
            this.txtCountForms.AlwaysInEditMode = true;
            this.txtCountForms.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountForms.Location = new System.Drawing.Point(405, 41);
            this.txtCountForms.MinValue = 1;
            this.txtCountForms.Name = "txtCountForms";
            this.txtCountForms.PromptChar = ' ';
            this.txtCountForms.Size = new System.Drawing.Size(40, 21);
            this.txtCountForms.TabIndex = 21;
            this.txtCountForms.Value = 1;
            this.txtCountForms.Visible = false;
            this.txtCountForms.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxt_ValidationError);
            // 
            // lbOfColdCanc
            // 
            this.lbOfColdCanc.AutoSize = true;
            this.lbOfColdCanc.Location = new System.Drawing.Point(191, 155);
            this.lbOfColdCanc.Name = "lbOfColdCanc";
            this.lbOfColdCanc.Size = new System.Drawing.Size(35, 14);
            this.lbOfColdCanc.TabIndex = 25;
            this.lbOfColdCanc.Text = "de XX";
            this.lbOfColdCanc.Visible = false;
            // 
            // txtCountColdCanc
            // 
            this.txtCountColdCanc.AlwaysInEditMode = true;
            this.txtCountColdCanc.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountColdCanc.Location = new System.Drawing.Point(145, 151);
            this.txtCountColdCanc.MinValue = 1;
            this.txtCountColdCanc.Name = "txtCountColdCanc";
            this.txtCountColdCanc.PromptChar = ' ';
            this.txtCountColdCanc.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdCanc.TabIndex = 13;
            this.txtCountColdCanc.Value = 1;
            this.txtCountColdCanc.Visible = false;
            this.txtCountColdCanc.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxt_ValidationError);
            // 
            // lbOfColdAut
            // 
            this.lbOfColdAut.AutoSize = true;
            this.lbOfColdAut.Location = new System.Drawing.Point(191, 133);
            this.lbOfColdAut.Name = "lbOfColdAut";
            this.lbOfColdAut.Size = new System.Drawing.Size(35, 14);
            this.lbOfColdAut.TabIndex = 23;
            this.lbOfColdAut.Text = "de XX";
            this.lbOfColdAut.Visible = false;
            // 
            // txtCountColdAut
            // 
            this.txtCountColdAut.AlwaysInEditMode = true;
            this.txtCountColdAut.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountColdAut.Location = new System.Drawing.Point(145, 129);
            this.txtCountColdAut.MinValue = 1;
            this.txtCountColdAut.Name = "txtCountColdAut";
            this.txtCountColdAut.PromptChar = ' ';
            this.txtCountColdAut.Size = new System.Drawing.Size(40, 21);
            this.txtCountColdAut.TabIndex = 11;
            this.txtCountColdAut.Value = 1;
            this.txtCountColdAut.Visible = false;
            this.txtCountColdAut.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxt_ValidationError);
            // 
            // lbOfSend
            // 
            this.lbOfSend.AutoSize = true;
            this.lbOfSend.Location = new System.Drawing.Point(191, 23);
            this.lbOfSend.Name = "lbOfSend";
            this.lbOfSend.Size = new System.Drawing.Size(35, 14);
            this.lbOfSend.TabIndex = 21;
            this.lbOfSend.Text = "de XX";
            this.lbOfSend.Visible = false;
            // 
            // txtCountSend
            // 
            this.txtCountSend.AlwaysInEditMode = true;
            this.txtCountSend.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtCountSend.Location = new System.Drawing.Point(145, 19);
            this.txtCountSend.MinValue = 1;
            this.txtCountSend.Name = "txtCountSend";
            this.txtCountSend.PromptChar = ' ';
            this.txtCountSend.Size = new System.Drawing.Size(40, 21);
            this.txtCountSend.TabIndex = 1;
            this.txtCountSend.Value = 1;
            this.txtCountSend.Visible = false;
            this.txtCountSend.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxt_ValidationError);
            // 
            // btnDefer
            // 
            this.btnDefer.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPButton;
            this.btnDefer.Enabled = false;
            this.btnDefer.Location = new System.Drawing.Point(9, 238);
            this.btnDefer.Name = "btnDefer";
            this.btnDefer.Size = new System.Drawing.Size(161, 23);
            this.btnDefer.TabIndex = 44;
            this.btnDefer.Text = "Adiar processos marcados";
            this.btnDefer.Click += new System.EventHandler(this.btnDefer_Click);
            // 
            // chkRec
            // 
            this.chkRec.Enabled = false;
            this.chkRec.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkRec.Location = new System.Drawing.Point(241, 86);
            this.chkRec.Name = "chkRec";
            this.chkRec.Size = new System.Drawing.Size(158, 20);
            this.chkRec.TabIndex = 24;
            this.chkRec.Text = "Recepção";
            this.chkRec.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // chkColdCanc
            // 
            this.chkColdCanc.Enabled = false;
            this.chkColdCanc.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdCanc.Location = new System.Drawing.Point(9, 152);
            this.chkColdCanc.Name = "chkColdCanc";
            this.chkColdCanc.Size = new System.Drawing.Size(130, 20);
            this.chkColdCanc.TabIndex = 12;
            this.chkColdCanc.Text = "Cold - Cancelamento";
            this.chkColdCanc.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // chkForms
            // 
            this.chkForms.Enabled = false;
            this.chkForms.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkForms.Location = new System.Drawing.Point(241, 42);
            this.chkForms.Name = "chkForms";
            this.chkForms.Size = new System.Drawing.Size(158, 20);
            this.chkForms.TabIndex = 20;
            this.chkForms.Text = "Forms";
            this.chkForms.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // chkColdAut
            // 
            this.chkColdAut.Enabled = false;
            this.chkColdAut.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkColdAut.Location = new System.Drawing.Point(9, 130);
            this.chkColdAut.Name = "chkColdAut";
            this.chkColdAut.Size = new System.Drawing.Size(133, 20);
            this.chkColdAut.TabIndex = 10;
            this.chkColdAut.Text = "Cold - Autorização";
            this.chkColdAut.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // chkImprControl
            // 
            this.chkImprControl.Enabled = false;
            this.chkImprControl.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkImprControl.Location = new System.Drawing.Point(241, 64);
            this.chkImprControl.Name = "chkImprControl";
            this.chkImprControl.Size = new System.Drawing.Size(158, 20);
            this.chkImprControl.TabIndex = 22;
            this.chkImprControl.Text = "Confirmação de impressão";
            this.chkImprControl.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // chkRetRec
            // 
            this.chkRetRec.Enabled = false;
            this.chkRetRec.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkRetRec.Location = new System.Drawing.Point(241, 108);
            this.chkRetRec.Name = "chkRetRec";
            this.chkRetRec.Size = new System.Drawing.Size(158, 20);
            this.chkRetRec.TabIndex = 26;
            this.chkRetRec.Text = "Retorno da recepção";
            this.chkRetRec.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // chkSend
            // 
            this.chkSend.Enabled = false;
            this.chkSend.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkSend.Location = new System.Drawing.Point(9, 20);
            this.chkSend.Name = "chkSend";
            this.chkSend.Size = new System.Drawing.Size(133, 20);
            this.chkSend.TabIndex = 0;
            this.chkSend.Text = "Envio";
            this.chkSend.CheckedChanged += new System.EventHandler(this.PendingProcessCheckBoxChanged);
            // 
            // gridPendingProcess
            // 
            this.gridPendingProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridPendingProcess.DataMember = "tbPendingProcess";
            this.gridPendingProcess.DataSource = this.dsPendingProcess;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridPendingProcess.DisplayLayout.Appearance = appearance1;
            appearance18.TextHAlignAsString = "Right";
            ultraGridColumn1.CellAppearance = appearance18;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn2.Header.VisiblePosition = 3;
            ultraGridColumn2.Width = 158;
            appearance20.TextHAlignAsString = "Right";
            ultraGridColumn3.CellAppearance = appearance20;
            ultraGridColumn3.Header.VisiblePosition = 5;
            ultraGridColumn3.Width = 52;
            appearance17.TextHAlignAsString = "Right";
            ultraGridColumn4.CellAppearance = appearance17;
            ultraGridColumn4.Header.VisiblePosition = 10;
            ultraGridColumn4.Width = 104;
            appearance19.TextHAlignAsString = "Right";
            ultraGridColumn6.CellAppearance = appearance19;
            ultraGridColumn6.Header.VisiblePosition = 15;
            ultraGridColumn6.Width = 46;
            appearance21.TextHAlignAsString = "Right";
            ultraGridColumn7.CellAppearance = appearance21;
            ultraGridColumn7.Header.VisiblePosition = 16;
            ultraGridColumn7.Width = 150;
            appearance23.TextHAlignAsString = "Right";
            ultraGridColumn9.CellAppearance = appearance23;
            ultraGridColumn9.Header.VisiblePosition = 17;
            ultraGridColumn9.Width = 123;
            appearance27.TextHAlignAsString = "Right";
            ultraGridColumn5.CellAppearance = appearance27;
            ultraGridColumn5.Header.VisiblePosition = 18;
            ultraGridColumn5.Width = 77;
            appearance28.TextHAlignAsString = "Right";
            ultraGridColumn10.CellAppearance = appearance28;
            ultraGridColumn10.Header.VisiblePosition = 11;
            ultraGridColumn10.Width = 121;
            appearance29.TextHAlignAsString = "Right";
            ultraGridColumn11.CellAppearance = appearance29;
            ultraGridColumn11.Header.VisiblePosition = 6;
            ultraGridColumn11.Width = 93;
            appearance30.TextHAlignAsString = "Right";
            ultraGridColumn12.CellAppearance = appearance30;
            ultraGridColumn12.Header.VisiblePosition = 7;
            ultraGridColumn12.Width = 74;
            appearance24.TextHAlignAsString = "Right";
            ultraGridColumn8.CellAppearance = appearance24;
            ultraGridColumn8.Header.VisiblePosition = 8;
            ultraGridColumn8.Width = 94;
            appearance31.TextHAlignAsString = "Right";
            ultraGridColumn13.CellAppearance = appearance31;
            ultraGridColumn13.Header.VisiblePosition = 12;
            ultraGridColumn13.Width = 97;
            appearance32.TextHAlignAsString = "Right";
            ultraGridColumn14.CellAppearance = appearance32;
            ultraGridColumn14.Header.VisiblePosition = 13;
            ultraGridColumn14.Width = 111;
            appearance25.TextHAlignAsString = "Right";
            ultraGridColumn15.CellAppearance = appearance25;
            ultraGridColumn15.Header.VisiblePosition = 9;
            ultraGridColumn15.Width = 92;
            appearance26.TextHAlignAsString = "Right";
            ultraGridColumn16.CellAppearance = appearance26;
            ultraGridColumn16.Header.VisiblePosition = 14;
            ultraGridColumn16.Width = 130;
            appearance33.TextHAlignAsString = "Right";
            ultraGridColumn18.CellAppearance = appearance33;
            ultraGridColumn18.Header.VisiblePosition = 19;
            ultraGridColumn18.Width = 56;
            appearance4.TextHAlignAsString = "Right";
            ultraGridColumn17.CellAppearance = appearance4;
            ultraGridColumn17.Header.VisiblePosition = 4;
            ultraGridColumn17.Width = 87;
            ultraGridColumn19.Header.VisiblePosition = 1;
            ultraGridColumn19.Width = 104;
            ultraGridColumn20.Header.VisiblePosition = 2;
            ultraGridColumn20.Width = 113;
            appearance3.TextHAlignAsString = "Right";
            ultraGridColumn22.CellAppearance = appearance3;
            ultraGridColumn22.Header.VisiblePosition = 20;
            appearance5.TextHAlignAsString = "Right";
            ultraGridColumn23.CellAppearance = appearance5;
            ultraGridColumn23.Header.VisiblePosition = 21;
            appearance6.TextHAlignAsString = "Right";
            ultraGridColumn24.CellAppearance = appearance6;
            ultraGridColumn24.Header.VisiblePosition = 22;
            appearance7.TextHAlignAsString = "Right";
            ultraGridColumn25.CellAppearance = appearance7;
            ultraGridColumn25.Header.VisiblePosition = 23;
            appearance8.TextHAlignAsString = "Right";
            ultraGridColumn26.CellAppearance = appearance8;
            ultraGridColumn26.Header.VisiblePosition = 24;
            appearance9.TextHAlignAsString = "Right";
            ultraGridColumn27.CellAppearance = appearance9;
            ultraGridColumn27.Header.VisiblePosition = 25;
            appearance10.TextHAlignAsString = "Right";
            ultraGridColumn28.CellAppearance = appearance10;
            ultraGridColumn28.Header.VisiblePosition = 26;
            appearance11.TextHAlignAsString = "Right";
            ultraGridColumn29.CellAppearance = appearance11;
            ultraGridColumn29.Header.VisiblePosition = 27;
            appearance12.TextHAlignAsString = "Right";
            ultraGridColumn30.CellAppearance = appearance12;
            ultraGridColumn30.Header.VisiblePosition = 28;
            appearance13.TextHAlignAsString = "Right";
            ultraGridColumn32.CellAppearance = appearance13;
            ultraGridColumn32.Header.VisiblePosition = 29;
            ultraGridColumn33.Header.VisiblePosition = 30;
            appearance15.TextHAlignAsString = "Right";
            ultraGridColumn36.CellAppearance = appearance15;
            ultraGridColumn36.Header.VisiblePosition = 31;
            appearance14.TextHAlignAsString = "Right";
            ultraGridColumn35.CellAppearance = appearance14;
            ultraGridColumn35.Header.VisiblePosition = 32;
            appearance16.TextHAlignAsString = "Right";
            ultraGridColumn34.CellAppearance = appearance16;
            ultraGridColumn34.Header.VisiblePosition = 33;
            appearance22.TextHAlignAsString = "Right";
            ultraGridColumn31.CellAppearance = appearance22;
            ultraGridColumn31.Header.VisiblePosition = 34;
            ultraGridColumn37.Header.VisiblePosition = 35;
            ultraGridColumn38.Header.VisiblePosition = 36;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn9,
            ultraGridColumn5,
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn8,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn18,
            ultraGridColumn17,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn22,
            ultraGridColumn23,
            ultraGridColumn24,
            ultraGridColumn25,
            ultraGridColumn26,
            ultraGridColumn27,
            ultraGridColumn28,
            ultraGridColumn29,
            ultraGridColumn30,
            ultraGridColumn32,
            ultraGridColumn33,
            ultraGridColumn36,
            ultraGridColumn35,
            ultraGridColumn34,
            ultraGridColumn31,
            ultraGridColumn37,
            ultraGridColumn38});
            this.gridPendingProcess.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridPendingProcess.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridPendingProcess.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.gridPendingProcess.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance34.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridPendingProcess.DisplayLayout.GroupByBox.BandLabelAppearance = appearance34;
            this.gridPendingProcess.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridPendingProcess.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar";
            this.gridPendingProcess.DisplayLayout.MaxColScrollRegions = 1;
            this.gridPendingProcess.DisplayLayout.MaxRowScrollRegions = 1;
            appearance35.BackColor = System.Drawing.SystemColors.Window;
            appearance35.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridPendingProcess.DisplayLayout.Override.ActiveCellAppearance = appearance35;
            this.gridPendingProcess.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridPendingProcess.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridPendingProcess.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridPendingProcess.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridPendingProcess.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridPendingProcess.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridPendingProcess.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridPendingProcess.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridPendingProcess.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridPendingProcess.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridPendingProcess.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridPendingProcess.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridPendingProcess.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridPendingProcess.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.True;
            this.gridPendingProcess.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridPendingProcess.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance36.BackColor = System.Drawing.SystemColors.Window;
            this.gridPendingProcess.DisplayLayout.Override.CardAreaAppearance = appearance36;
            appearance37.BorderColor = System.Drawing.Color.Silver;
            appearance37.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridPendingProcess.DisplayLayout.Override.CellAppearance = appearance37;
            this.gridPendingProcess.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridPendingProcess.DisplayLayout.Override.CellPadding = 0;
            appearance38.BackColor = System.Drawing.SystemColors.Control;
            appearance38.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance38.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance38.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance38.BorderColor = System.Drawing.SystemColors.Window;
            this.gridPendingProcess.DisplayLayout.Override.GroupByRowAppearance = appearance38;
            appearance39.TextHAlignAsString = "Left";
            this.gridPendingProcess.DisplayLayout.Override.HeaderAppearance = appearance39;
            this.gridPendingProcess.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridPendingProcess.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance40.BackColor = System.Drawing.SystemColors.Window;
            appearance40.BorderColor = System.Drawing.Color.Silver;
            this.gridPendingProcess.DisplayLayout.Override.RowAppearance = appearance40;
            this.gridPendingProcess.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridPendingProcess.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridPendingProcess.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridPendingProcess.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridPendingProcess.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance41.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridPendingProcess.DisplayLayout.Override.TemplateAddRowAppearance = appearance41;
            this.gridPendingProcess.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridPendingProcess.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridPendingProcess.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridPendingProcess.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridPendingProcess.Location = new System.Drawing.Point(-2, 32);
            this.gridPendingProcess.Name = "gridPendingProcess";
            this.gridPendingProcess.Size = new System.Drawing.Size(1248, 403);
            this.gridPendingProcess.TabIndex = 1;
            this.gridPendingProcess.Text = "ultraGrid1";
            this.gridPendingProcess.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridPendingProcess_AfterSelectChange);
            this.gridPendingProcess.Click += new System.EventHandler(this.gridPendingProcess_Click);
            // 
            // dsPendingProcess
            // 
            this.dsPendingProcess.DataSetName = "dsPendingProcess";
            this.dsPendingProcess.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn4,
            this.dataColumn6,
            this.dataColumn5,
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn9,
            this.dataColumn10,
            this.dataColumn11,
            this.dataColumn12,
            this.dataColumn2,
            this.dataColumn22,
            this.dataColumn26,
            this.dataColumn29,
            this.dataColumn30,
            this.dataColumn33,
            this.dataColumn1,
            this.dataColumn41,
            this.dataColumn3,
            this.dataColumn93,
            this.dataColumn94,
            this.dataColumn107,
            this.dataColumn108,
            this.dataColumn109,
            this.dataColumn110,
            this.dataColumn111,
            this.dataColumn112,
            this.dataColumn113,
            this.dataColumn106,
            this.dataColumn114,
            this.dataColumn116,
            this.dataColumn117,
            this.dataColumn118,
            this.dataColumn119,
            this.dataColumn120,
            this.dataColumn121,
            this.dataColumn141,
            this.dataColumn142});
            this.dataTable1.TableName = "tbPendingProcess";
            // 
            // dataColumn4
            // 
            this.dataColumn4.Caption = "Id";
            this.dataColumn4.ColumnName = "JOBID";
            this.dataColumn4.DataType = typeof(int);
            // 
            // dataColumn6
            // 
            this.dataColumn6.Caption = "Job";
            this.dataColumn6.ColumnName = "JOBNAME";
            // 
            // dataColumn5
            // 
            this.dataColumn5.Caption = "Envio";
            this.dataColumn5.ColumnName = "Envio";
            this.dataColumn5.DataType = typeof(int);
            // 
            // dataColumn7
            // 
            this.dataColumn7.Caption = "Cold - Autorização";
            this.dataColumn7.ColumnName = "AutCold";
            this.dataColumn7.DataType = typeof(int);
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "Forms";
            this.dataColumn8.DataType = typeof(int);
            // 
            // dataColumn9
            // 
            this.dataColumn9.Caption = "Confirmação de impressão";
            this.dataColumn9.ColumnName = "ImpressionControl";
            this.dataColumn9.DataType = typeof(int);
            // 
            // dataColumn10
            // 
            this.dataColumn10.ColumnName = "Retorno da recepção";
            this.dataColumn10.DataType = typeof(int);
            // 
            // dataColumn11
            // 
            this.dataColumn11.ColumnName = "Recepção";
            this.dataColumn11.DataType = typeof(int);
            // 
            // dataColumn12
            // 
            this.dataColumn12.Caption = "Cold - Cancelamento";
            this.dataColumn12.ColumnName = "CancCold";
            this.dataColumn12.DataType = typeof(int);
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "Cancelamento";
            this.dataColumn2.DataType = typeof(int);
            // 
            // dataColumn22
            // 
            this.dataColumn22.ColumnName = "Inutilização";
            this.dataColumn22.DataType = typeof(int);
            // 
            // dataColumn26
            // 
            this.dataColumn26.Caption = "Canc-Inut NFe";
            this.dataColumn26.ColumnName = "Canc-Inut";
            this.dataColumn26.DataType = typeof(int);
            // 
            // dataColumn29
            // 
            this.dataColumn29.Caption = "Cold - Anulação";
            this.dataColumn29.ColumnName = "ColdUpdateVoided";
            this.dataColumn29.DataType = typeof(int);
            // 
            // dataColumn30
            // 
            this.dataColumn30.Caption = "Cold - Substituição";
            this.dataColumn30.ColumnName = "ColdUpdateReplaced";
            this.dataColumn30.DataType = typeof(int);
            // 
            // dataColumn33
            // 
            this.dataColumn33.ColumnName = "Canc-Inut CTe";
            this.dataColumn33.DataType = typeof(int);
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Cold - Relacionamento";
            this.dataColumn1.DataType = typeof(int);
            // 
            // dataColumn41
            // 
            this.dataColumn41.ColumnName = "B2B";
            this.dataColumn41.DataType = typeof(int);
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "Doc. original";
            this.dataColumn3.DataType = typeof(int);
            // 
            // dataColumn93
            // 
            this.dataColumn93.ColumnName = "Instância";
            // 
            // dataColumn94
            // 
            this.dataColumn94.ColumnName = "Executor";
            // 
            // dataColumn107
            // 
            this.dataColumn107.ColumnName = "Integração de envio";
            this.dataColumn107.DataType = typeof(int);
            // 
            // dataColumn108
            // 
            this.dataColumn108.ColumnName = "Integração de cancelamento";
            this.dataColumn108.DataType = typeof(int);
            // 
            // dataColumn109
            // 
            this.dataColumn109.ColumnName = "Integração de inutilização";
            this.dataColumn109.DataType = typeof(int);
            // 
            // dataColumn110
            // 
            this.dataColumn110.ColumnName = "Integração de impressão";
            this.dataColumn110.DataType = typeof(int);
            // 
            // dataColumn111
            // 
            this.dataColumn111.ColumnName = "Integração de substituição";
            this.dataColumn111.DataType = typeof(int);
            // 
            // dataColumn112
            // 
            this.dataColumn112.ColumnName = "Integração de erros";
            this.dataColumn112.DataType = typeof(int);
            // 
            // dataColumn113
            // 
            this.dataColumn113.ColumnName = "Integração DPEC";
            this.dataColumn113.DataType = typeof(int);
            // 
            // dataColumn106
            // 
            this.dataColumn106.ColumnName = "Integração - consulta";
            this.dataColumn106.DataType = typeof(int);
            // 
            // dataColumn114
            // 
            this.dataColumn114.ColumnName = "Ajuste";
            this.dataColumn114.DataType = typeof(int);
            // 
            // dataColumn116
            // 
            this.dataColumn116.Caption = "Doc. Original Evento";
            this.dataColumn116.ColumnName = "DocOriginalEvento";
            this.dataColumn116.DataType = typeof(int);
            // 
            // dataColumn117
            // 
            this.dataColumn117.Caption = "Evento";
            this.dataColumn117.ColumnName = "Evento";
            this.dataColumn117.DataType = typeof(int);
            // 
            // dataColumn118
            // 
            this.dataColumn118.Caption = "Lote de Evento";
            this.dataColumn118.ColumnName = "LoteDeEvento";
            this.dataColumn118.DataType = typeof(int);
            // 
            // dataColumn119
            // 
            this.dataColumn119.Caption = "B2B Evento";
            this.dataColumn119.ColumnName = "B2BEvento";
            this.dataColumn119.DataType = typeof(int);
            // 
            // dataColumn120
            // 
            this.dataColumn120.Caption = "Envio Evento Cold";
            this.dataColumn120.ColumnName = "ColdSendEvent";
            this.dataColumn120.DataType = typeof(int);
            // 
            // dataColumn121
            // 
            this.dataColumn121.Caption = "Integração de Evento";
            this.dataColumn121.ColumnName = "EventIntegration";
            this.dataColumn121.DataType = typeof(int);
            // 
            // dataColumn141
            // 
            this.dataColumn141.Caption = "B2B Diretório";
            this.dataColumn141.ColumnName = "B2BDirectory";
            this.dataColumn141.DataType = typeof(int);
            // 
            // dataColumn142
            // 
            this.dataColumn142.Caption = "B2B Evento Diretório";
            this.dataColumn142.ColumnName = "B2BEventoDirectory";
            this.dataColumn142.DataType = typeof(int);
            // 
            // btnRefreshPendingGrid
            // 
            this.btnRefreshPendingGrid.ButtonStyle = Infragistics.Win.UIElementButtonStyle.OfficeXPButton;
            this.btnRefreshPendingGrid.Location = new System.Drawing.Point(4, 4);
            this.btnRefreshPendingGrid.Name = "btnRefreshPendingGrid";
            this.btnRefreshPendingGrid.Size = new System.Drawing.Size(94, 23);
            this.btnRefreshPendingGrid.TabIndex = 0;
            this.btnRefreshPendingGrid.Text = "Atualizar";
            this.btnRefreshPendingGrid.Click += new System.EventHandler(this.btnRefreshPendingGrid_Click);
            // 
            // tabDeferredProcessOutput
            // 
            this.tabDeferredProcessOutput.Controls.Add(this.ultraGroupBox7);
            this.tabDeferredProcessOutput.Controls.Add(this.gridDeferredProcess);
            this.tabDeferredProcessOutput.Controls.Add(this.btnRefreshDeferredProcess);
            this.tabDeferredProcessOutput.Location = new System.Drawing.Point(-10000, -10000);
            this.tabDeferredProcessOutput.Name = "tabDeferredProcessOutput";
            this.tabDeferredProcessOutput.Size = new System.Drawing.Size(1246, 697);
            // 
            // ultraGroupBox7
            // 
            this.ultraGroupBox7.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
            this.ultraGroupBox7.Controls.Add(this.lblOfB2BEventDirectoryDef);
            this.ultraGroupBox7.Controls.Add(this.lblOfB2BDirectoryDef);
            this.ultraGroupBox7.Controls.Add(this.lblOfB2BEventDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountB2BEventDirectoryDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountB2BDirectoryDef);
            this.ultraGroupBox7.Controls.Add(this.chkB2BEventDirectoryDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountB2BEventDef);
            this.ultraGroupBox7.Controls.Add(this.chkB2BDirectoryDef);
            this.ultraGroupBox7.Controls.Add(this.chkB2BEventDef);
            this.ultraGroupBox7.Controls.Add(this.lblOfColdSendEventDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountColdSendEventDef);
            this.ultraGroupBox7.Controls.Add(this.chkColdSendEventDef);
            this.ultraGroupBox7.Controls.Add(this.lblOfLoteEventoDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountLoteEventoDef);
            this.ultraGroupBox7.Controls.Add(this.chkLoteEventoDef);
            this.ultraGroupBox7.Controls.Add(this.lblOfEventoDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountEventoDef);
            this.ultraGroupBox7.Controls.Add(this.chkEventoDef);
            this.ultraGroupBox7.Controls.Add(this.lblOfDocEventoDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountDocEventoDef);
            this.ultraGroupBox7.Controls.Add(this.chkDocEventoDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfAdjustDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountAdjustDef);
            this.ultraGroupBox7.Controls.Add(this.chkAdjustDef);
            this.ultraGroupBox7.Controls.Add(this.lbOfRegistryDef);
            this.ultraGroupBox7.Controls.Add(this.txtCountRegistryDef);
        }
		}
}
