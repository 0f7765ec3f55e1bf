/*
 * Sets up the rail, pipeline and air tab controls: read-only template boxes with "Procurar"
 * buttons and three-digit count editors that all report changes through ValueChangedEvent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using JalvaTec.eForms.Connector.Settings.Properties;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.Mapper;
using JalvaTec.eForms.Util.Util;
using JalvaTec.eForms.VO;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary;

public partial class CTeFormularyDialog : Form
{
        /// <summary>
        /// Only the duplex editors are limited to 1–990 and send rejected input to
        /// NumericTxtValidationError; the other count editors set no range here.
        /// </summary>
        private void InitializeComponentPart6()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTeFormularyDialog));
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem8 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem9 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            // 
            // ultraLabel113
            // 
            this.ultraLabel113.AutoSize = true;
            this.ultraLabel113.Location = new System.Drawing.Point(189, 86);
            this.ultraLabel113.Name = "ultraLabel113";
            this.ultraLabel113.Size = new System.Drawing.Size(134, 14);
            this.ultraLabel113.TabIndex = 61;
            this.ultraLabel113.Text = "N. vagões frente (dúplex):";
            // 
            // txtDocOrigRailRoadDuplex
            // 
            this.txtDocOrigRailRoadDuplex.AlwaysInEditMode = true;
            appearance12.BackColor = Color.White;
            this.txtDocOrigRailRoadDuplex.Appearance = appearance12;
            this.txtDocOrigRailRoadDuplex.BackColor = System.Drawing.Color.White;
            this.txtDocOrigRailRoadDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigRailRoadDuplex.Location = new System.Drawing.Point(375, 55);
            this.txtDocOrigRailRoadDuplex.MaskInput = "nnn";
            this.txtDocOrigRailRoadDuplex.MaxValue = 990;
            this.txtDocOrigRailRoadDuplex.MinValue = 1;
            this.txtDocOrigRailRoadDuplex.Name = "txtDocOrigRailRoadDuplex";
            this.txtDocOrigRailRoadDuplex.Nullable = true;
            this.txtDocOrigRailRoadDuplex.PromptChar = ' ';
            this.txtDocOrigRailRoadDuplex.Size = new System.Drawing.Size(77, 21);
            this.txtDocOrigRailRoadDuplex.TabIndex = 60;
            this.txtDocOrigRailRoadDuplex.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtDocOrigRailRoadDuplex.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel112
            // 
            this.ultraLabel112.AutoSize = true;
            this.ultraLabel112.Location = new System.Drawing.Point(189, 59);
            this.ultraLabel112.Name = "ultraLabel112";
            this.ultraLabel112.Size = new System.Drawing.Size(175, 14);
            this.ultraLabel112.TabIndex = 59;
            this.ultraLabel112.Text = "N. doc. originários frente (dúplex):";
            // 
            // ultraLabel18
            // 
            this.ultraLabel18.AutoSize = true;
            this.ultraLabel18.Location = new System.Drawing.Point(11, 86);
            this.ultraLabel18.Name = "ultraLabel18";
            this.ultraLabel18.Size = new System.Drawing.Size(89, 14);
            this.ultraLabel18.TabIndex = 50;
            this.ultraLabel18.Text = "Número Vagões:";
            // 
            // txtVagoesFirstPage
            // 
            appearance13.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtVagoesFirstPage.Appearance = appearance13;
            this.txtVagoesFirstPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtVagoesFirstPage.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtVagoesFirstPage.Location = new System.Drawing.Point(115, 82);
            this.txtVagoesFirstPage.MaskInput = "nnn";
            this.txtVagoesFirstPage.Name = "txtVagoesFirstPage";
            this.txtVagoesFirstPage.Nullable = true;
            this.txtVagoesFirstPage.PromptChar = ' ';
            this.txtVagoesFirstPage.Size = new System.Drawing.Size(51, 21);
            this.txtVagoesFirstPage.TabIndex = 3;
            this.txtVagoesFirstPage.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtDangerousBurdenRailRoad
            // 
            appearance10.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance10.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtDangerousBurdenRailRoad.Appearance = appearance10;
            this.txtDangerousBurdenRailRoad.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtDangerousBurdenRailRoad.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDangerousBurdenRailRoad.Location = new System.Drawing.Point(115, 24);
            this.txtDangerousBurdenRailRoad.Name = "txtDangerousBurdenRailRoad";
            this.txtDangerousBurdenRailRoad.ReadOnly = true;
            this.txtDangerousBurdenRailRoad.Size = new System.Drawing.Size(270, 21);
            this.txtDangerousBurdenRailRoad.TabIndex = 0;
            this.txtDangerousBurdenRailRoad.TabStop = false;
            this.txtDangerousBurdenRailRoad.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel34
            // 
            this.ultraLabel34.AutoSize = true;
            this.ultraLabel34.Location = new System.Drawing.Point(11, 59);
            this.ultraLabel34.Name = "ultraLabel34";
            this.ultraLabel34.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel34.TabIndex = 50;
            this.ultraLabel34.Text = "N. Doc. Originários:";
            // 
            // txtDocOrigRailRoad
            // 
            appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigRailRoad.Appearance = appearance11;
            this.txtDocOrigRailRoad.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigRailRoad.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigRailRoad.Location = new System.Drawing.Point(115, 55);
            this.txtDocOrigRailRoad.MaskInput = "nnn";
            this.txtDocOrigRailRoad.Name = "txtDocOrigRailRoad";
            this.txtDocOrigRailRoad.Nullable = true;
            this.txtDocOrigRailRoad.PromptChar = ' ';
            this.txtDocOrigRailRoad.Size = new System.Drawing.Size(51, 21);
            this.txtDocOrigRailRoad.TabIndex = 2;
            this.txtDocOrigRailRoad.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnDangerRailRoad
            // 
            this.btnDangerRailRoad.Location = new System.Drawing.Point(391, 22);
            this.btnDangerRailRoad.Name = "btnDangerRailRoad";
            this.btnDangerRailRoad.Size = new System.Drawing.Size(61, 24);
            this.btnDangerRailRoad.TabIndex = 1;
            this.btnDangerRailRoad.Text = "Procurar";
            this.btnDangerRailRoad.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel36
            // 
            this.ultraLabel36.AutoSize = true;
            this.ultraLabel36.Location = new System.Drawing.Point(11, 27);
            this.ultraLabel36.Name = "ultraLabel36";
            this.ultraLabel36.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel36.TabIndex = 49;
            this.ultraLabel36.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox15
            // 
            this.ultraGroupBox15.Controls.Add(this.txtVagoesSecondPageDuplex);
            this.ultraGroupBox15.Controls.Add(this.ultraLabel114);
            this.ultraGroupBox15.Controls.Add(this.txtDocOrigGeneralRailRoadDuplex);
            this.ultraGroupBox15.Controls.Add(this.ultraLabel115);
            this.ultraGroupBox15.Controls.Add(this.ultraLabel17);
            this.ultraGroupBox15.Controls.Add(this.txtDocOrigGeneralRailRoad);
            this.ultraGroupBox15.Controls.Add(this.txtVagoesSecondPage);
            this.ultraGroupBox15.Controls.Add(this.ultraLabel37);
            this.ultraGroupBox15.Controls.Add(this.txtFormularyPatternGeneralRailRoad);
            this.ultraGroupBox15.Controls.Add(this.btnFindPatternRailRoad);
            this.ultraGroupBox15.Controls.Add(this.ultraLabel38);
            this.ultraGroupBox15.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGroupBox15.Location = new System.Drawing.Point(6, 135);
            this.ultraGroupBox15.Name = "ultraGroupBox15";
            this.ultraGroupBox15.Size = new System.Drawing.Size(463, 115);
            this.ultraGroupBox15.TabIndex = 1;
            this.ultraGroupBox15.Text = "Segunda via";
            // 
            // txtVagoesSecondPageDuplex
            // 
            this.txtVagoesSecondPageDuplex.AlwaysInEditMode = true;
            appearance14.BackColor = System.Drawing.Color.White;
            this.txtVagoesSecondPageDuplex.Appearance = appearance14;
            this.txtVagoesSecondPageDuplex.BackColor = System.Drawing.Color.White;
            this.txtVagoesSecondPageDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtVagoesSecondPageDuplex.Location = new System.Drawing.Point(375, 82);
            this.txtVagoesSecondPageDuplex.MaskInput = "nnn";
            this.txtVagoesSecondPageDuplex.MaxValue = 990;
            this.txtVagoesSecondPageDuplex.MinValue = 1;
            this.txtVagoesSecondPageDuplex.Name = "txtVagoesSecondPageDuplex";
            this.txtVagoesSecondPageDuplex.Nullable = true;
            this.txtVagoesSecondPageDuplex.PromptChar = ' ';
            this.txtVagoesSecondPageDuplex.Size = new System.Drawing.Size(77, 21);
            this.txtVagoesSecondPageDuplex.TabIndex = 66;
            this.txtVagoesSecondPageDuplex.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtVagoesSecondPageDuplex.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel114
            // 
            this.ultraLabel114.AutoSize = true;
            this.ultraLabel114.Location = new System.Drawing.Point(189, 86);
            this.ultraLabel114.Name = "ultraLabel114";
            this.ultraLabel114.Size = new System.Drawing.Size(134, 14);
            this.ultraLabel114.TabIndex = 65;
            this.ultraLabel114.Text = "N. vagões frente (dúplex):";
            // 
            // txtDocOrigGeneralRailRoadDuplex
            // 
            this.txtDocOrigGeneralRailRoadDuplex.AlwaysInEditMode = true;
            appearance15.BackColor = System.Drawing.Color.White;
            this.txtDocOrigGeneralRailRoadDuplex.Appearance = appearance15;
            this.txtDocOrigGeneralRailRoadDuplex.BackColor = System.Drawing.Color.White;
            this.txtDocOrigGeneralRailRoadDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigGeneralRailRoadDuplex.Location = new System.Drawing.Point(375, 55);
            this.txtDocOrigGeneralRailRoadDuplex.MaskInput = "nnn";
            this.txtDocOrigGeneralRailRoadDuplex.MaxValue = 990;
            this.txtDocOrigGeneralRailRoadDuplex.MinValue = 1;
            this.txtDocOrigGeneralRailRoadDuplex.Name = "txtDocOrigGeneralRailRoadDuplex";
            this.txtDocOrigGeneralRailRoadDuplex.Nullable = true;
            this.txtDocOrigGeneralRailRoadDuplex.PromptChar = ' ';
            this.txtDocOrigGeneralRailRoadDuplex.Size = new System.Drawing.Size(77, 21);
            this.txtDocOrigGeneralRailRoadDuplex.TabIndex = 64;
            this.txtDocOrigGeneralRailRoadDuplex.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtDocOrigGeneralRailRoadDuplex.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel115
            // 
            this.ultraLabel115.AutoSize = true;
            this.ultraLabel115.Location = new System.Drawing.Point(189, 59);
            this.ultraLabel115.Name = "ultraLabel115";
            this.ultraLabel115.Size = new System.Drawing.Size(175, 14);
            this.ultraLabel115.TabIndex = 63;
            this.ultraLabel115.Text = "N. doc. originários frente (dúplex):";
            // 
            // ultraLabel17
            // 
            this.ultraLabel17.AutoSize = true;
            this.ultraLabel17.Location = new System.Drawing.Point(11, 86);
            this.ultraLabel17.Name = "ultraLabel17";
            this.ultraLabel17.Size = new System.Drawing.Size(89, 14);
            this.ultraLabel17.TabIndex = 52;
            this.ultraLabel17.Text = "Número Vagões:";
            // 
            // txtDocOrigGeneralRailRoad
            // 
            appearance16.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigGeneralRailRoad.Appearance = appearance16;
            this.txtDocOrigGeneralRailRoad.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigGeneralRailRoad.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigGeneralRailRoad.Location = new System.Drawing.Point(115, 55);
            this.txtDocOrigGeneralRailRoad.MaskInput = "nnn";
            this.txtDocOrigGeneralRailRoad.Name = "txtDocOrigGeneralRailRoad";
            this.txtDocOrigGeneralRailRoad.Nullable = true;
            this.txtDocOrigGeneralRailRoad.PromptChar = ' ';
            this.txtDocOrigGeneralRailRoad.Size = new System.Drawing.Size(51, 21);
            this.txtDocOrigGeneralRailRoad.TabIndex = 2;
            this.txtDocOrigGeneralRailRoad.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtVagoesSecondPage
            // 
            appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtVagoesSecondPage.Appearance = appearance17;
            this.txtVagoesSecondPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtVagoesSecondPage.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtVagoesSecondPage.Location = new System.Drawing.Point(115, 82);
            this.txtVagoesSecondPage.MaskInput = "nnn";
            this.txtVagoesSecondPage.Name = "txtVagoesSecondPage";
            this.txtVagoesSecondPage.Nullable = true;
            this.txtVagoesSecondPage.PromptChar = ' ';
            this.txtVagoesSecondPage.Size = new System.Drawing.Size(51, 21);
            this.txtVagoesSecondPage.TabIndex = 3;
            this.txtVagoesSecondPage.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel37
            // 
            this.ultraLabel37.AutoSize = true;
            this.ultraLabel37.Location = new System.Drawing.Point(11, 55);
            this.ultraLabel37.Name = "ultraLabel37";
            this.ultraLabel37.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel37.TabIndex = 56;
            this.ultraLabel37.Text = "N. Doc. Originários:";
            // 
            // txtFormularyPatternGeneralRailRoad
            // 
            appearance18.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance18.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtFormularyPatternGeneralRailRoad.Appearance = appearance18;
            this.txtFormularyPatternGeneralRailRoad.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormularyPatternGeneralRailRoad.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFormularyPatternGeneralRailRoad.Location = new System.Drawing.Point(115, 24);
            this.txtFormularyPatternGeneralRailRoad.Name = "txtFormularyPatternGeneralRailRoad";
            this.txtFormularyPatternGeneralRailRoad.ReadOnly = true;
            this.txtFormularyPatternGeneralRailRoad.Size = new System.Drawing.Size(270, 21);
            this.txtFormularyPatternGeneralRailRoad.TabIndex = 0;
            this.txtFormularyPatternGeneralRailRoad.TabStop = false;
            this.txtFormularyPatternGeneralRailRoad.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnFindPatternRailRoad
            // 
            this.btnFindPatternRailRoad.Location = new System.Drawing.Point(391, 22);
            this.btnFindPatternRailRoad.Name = "btnFindPatternRailRoad";
            this.btnFindPatternRailRoad.Size = new System.Drawing.Size(61, 24);
            this.btnFindPatternRailRoad.TabIndex = 1;
            this.btnFindPatternRailRoad.Text = "Procurar";
            this.btnFindPatternRailRoad.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel38
            // 
            this.ultraLabel38.AutoSize = true;
            this.ultraLabel38.Location = new System.Drawing.Point(11, 27);
            this.ultraLabel38.Name = "ultraLabel38";
            this.ultraLabel38.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel38.TabIndex = 49;
            this.ultraLabel38.Text = "Formulário 2ª via:";
            // 
            // ultraExplorerBar2
            // 
            this.ultraExplorerBar2.Dock = DockStyle.Left;
            ultraExplorerBarItem8.Checked = true;
            ultraExplorerBarItem8.Key = "fractionedBurden.dataentry";
            appearance19.Image = (object)Resources.modelo3;
            appearance19.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.PaddingEdge;
            ultraExplorerBarItem8.Settings.AppearancesLarge.Appearance = appearance19;
            appearance20.Image = resources.GetObject("appearance45.Image");
            ultraExplorerBarItem8.Settings.AppearancesSmall.Appearance = appearance20;
            ultraExplorerBarItem8.Text = "Ferroviário";
            ultraExplorerBarGroup1.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem8});
            ultraExplorerBarGroup1.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup1.Text = "";
            this.ultraExplorerBar2.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1});
            this.ultraExplorerBar2.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBar2.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlPanel;
            this.ultraExplorerBar2.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.List;
            this.ultraExplorerBar2.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBar2.Name = "ultraExplorerBar2";
            this.ultraExplorerBar2.Size = new System.Drawing.Size(199, 562);
            this.ultraExplorerBar2.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.ExplorerBar;
            this.ultraExplorerBar2.TabIndex = 0;
            // 
            // ultraTabPageControl4
            // 
            this.ultraTabPageControl4.Controls.Add(this.panel4);
            this.ultraTabPageControl4.Controls.Add(this.ultraExplorerBar3);
            this.ultraTabPageControl4.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl4.Name = "ultraTabPageControl4";
            this.ultraTabPageControl4.Size = new System.Drawing.Size(1610, 562);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.ultraGroupBox1);
            this.panel4.Controls.Add(this.ultraGroupBox8);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(199, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1411, 562);
            this.panel4.TabIndex = 1;
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.txtDocOrigWaySewerModalDuplex);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel116);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel21);
            this.ultraGroupBox1.Controls.Add(this.txtDocOrigWaySewerModal);
            this.ultraGroupBox1.Controls.Add(this.txtFormularyWaySewerModal);
            this.ultraGroupBox1.Controls.Add(this.btnFormularyWaySewerModal);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel23);
            this.ultraGroupBox1.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGroupBox1.Location = new System.Drawing.Point(6, 14);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(463, 91);
            this.ultraGroupBox1.TabIndex = 0;
            this.ultraGroupBox1.Text = "Primeira via";
            // 
            // txtDocOrigWaySewerModalDuplex
            // 
            this.txtDocOrigWaySewerModalDuplex.AlwaysInEditMode = true;
            appearance21.BackColor = System.Drawing.Color.White;
            this.txtDocOrigWaySewerModalDuplex.Appearance = appearance21;
            this.txtDocOrigWaySewerModalDuplex.BackColor = System.Drawing.Color.White;
            this.txtDocOrigWaySewerModalDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigWaySewerModalDuplex.Location = new System.Drawing.Point(375, 55);
            this.txtDocOrigWaySewerModalDuplex.MaskInput = "nnn";
            this.txtDocOrigWaySewerModalDuplex.MaxValue = 990;
            this.txtDocOrigWaySewerModalDuplex.MinValue = 1;
            this.txtDocOrigWaySewerModalDuplex.Name = "txtDocOrigWaySewerModalDuplex";
            this.txtDocOrigWaySewerModalDuplex.Nullable = true;
            this.txtDocOrigWaySewerModalDuplex.PromptChar = ' ';
            this.txtDocOrigWaySewerModalDuplex.Size = new System.Drawing.Size(77, 21);
            this.txtDocOrigWaySewerModalDuplex.TabIndex = 62;
            this.txtDocOrigWaySewerModalDuplex.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtDocOrigWaySewerModalDuplex.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel116
            // 
            this.ultraLabel116.AutoSize = true;
            this.ultraLabel116.Location = new System.Drawing.Point(189, 59);
            this.ultraLabel116.Name = "ultraLabel116";
            this.ultraLabel116.Size = new System.Drawing.Size(175, 14);
            this.ultraLabel116.TabIndex = 61;
            this.ultraLabel116.Text = "N. doc. originários frente (dúplex):";
            // 
            // ultraLabel21
            // 
            this.ultraLabel21.AutoSize = true;
            this.ultraLabel21.Location = new System.Drawing.Point(11, 59);
            this.ultraLabel21.Name = "ultraLabel21";
            this.ultraLabel21.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel21.TabIndex = 50;
            this.ultraLabel21.Text = "N. Doc. Originários:";
            // 
            // txtDocOrigWaySewerModal
            // 
            appearance22.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigWaySewerModal.Appearance = appearance22;
            this.txtDocOrigWaySewerModal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigWaySewerModal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigWaySewerModal.Location = new System.Drawing.Point(115, 55);
            this.txtDocOrigWaySewerModal.MaskInput = "nnn";
            this.txtDocOrigWaySewerModal.Name = "txtDocOrigWaySewerModal";
            this.txtDocOrigWaySewerModal.Nullable = true;
            this.txtDocOrigWaySewerModal.PromptChar = ' ';
            this.txtDocOrigWaySewerModal.Size = new System.Drawing.Size(51, 21);
            this.txtDocOrigWaySewerModal.TabIndex = 2;
            this.txtDocOrigWaySewerModal.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // txtFormularyWaySewerModal
            // 
            appearance23.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance23.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtFormularyWaySewerModal.Appearance = appearance23;
            this.txtFormularyWaySewerModal.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormularyWaySewerModal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFormularyWaySewerModal.Location = new System.Drawing.Point(115, 24);
            this.txtFormularyWaySewerModal.Name = "txtFormularyWaySewerModal";
            this.txtFormularyWaySewerModal.ReadOnly = true;
            this.txtFormularyWaySewerModal.Size = new System.Drawing.Size(270, 21);
            this.txtFormularyWaySewerModal.TabIndex = 0;
            this.txtFormularyWaySewerModal.TabStop = false;
            this.txtFormularyWaySewerModal.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnFormularyWaySewerModal
            // 
            this.btnFormularyWaySewerModal.Location = new System.Drawing.Point(391, 22);
            this.btnFormularyWaySewerModal.Name = "btnFormularyWaySewerModal";
            this.btnFormularyWaySewerModal.Size = new System.Drawing.Size(61, 24);
            this.btnFormularyWaySewerModal.TabIndex = 1;
            this.btnFormularyWaySewerModal.Text = "Procurar";
            this.btnFormularyWaySewerModal.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel23
            // 
            this.ultraLabel23.AutoSize = true;
            this.ultraLabel23.Location = new System.Drawing.Point(11, 27);
            this.ultraLabel23.Name = "ultraLabel23";
            this.ultraLabel23.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel23.TabIndex = 49;
            this.ultraLabel23.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox8
            // 
            this.ultraGroupBox8.Controls.Add(this.txtDocOrigGeneralWaySewerModalDuplex);
            this.ultraGroupBox8.Controls.Add(this.ultraLabel117);
            this.ultraGroupBox8.Controls.Add(this.txtDocOrigGeneralWaySewerModal);
            this.ultraGroupBox8.Controls.Add(this.ultraLabel27);
            this.ultraGroupBox8.Controls.Add(this.txtFormularyPatternWaySewerModal);
            this.ultraGroupBox8.Controls.Add(this.btnFindPatternWaySewerModal);
            this.ultraGroupBox8.Controls.Add(this.ultraLabel28);
            this.ultraGroupBox8.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGroupBox8.Location = new System.Drawing.Point(6, 111);
            this.ultraGroupBox8.Name = "ultraGroupBox8";
            this.ultraGroupBox8.Size = new System.Drawing.Size(463, 91);
            this.ultraGroupBox8.TabIndex = 1;
            this.ultraGroupBox8.Text = "Segunda via";
            // 
            // txtDocOrigGeneralWaySewerModalDuplex
            // 
            this.txtDocOrigGeneralWaySewerModalDuplex.AlwaysInEditMode = true;
            appearance24.BackColor = System.Drawing.Color.White;
            this.txtDocOrigGeneralWaySewerModalDuplex.Appearance = appearance24;
            this.txtDocOrigGeneralWaySewerModalDuplex.BackColor = System.Drawing.Color.White;
            this.txtDocOrigGeneralWaySewerModalDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigGeneralWaySewerModalDuplex.Location = new System.Drawing.Point(375, 51);
            this.txtDocOrigGeneralWaySewerModalDuplex.MaskInput = "nnn";
            this.txtDocOrigGeneralWaySewerModalDuplex.MaxValue = 990;
            this.txtDocOrigGeneralWaySewerModalDuplex.MinValue = 1;
            this.txtDocOrigGeneralWaySewerModalDuplex.Name = "txtDocOrigGeneralWaySewerModalDuplex";
            this.txtDocOrigGeneralWaySewerModalDuplex.Nullable = true;
            this.txtDocOrigGeneralWaySewerModalDuplex.PromptChar = ' ';
            this.txtDocOrigGeneralWaySewerModalDuplex.Size = new System.Drawing.Size(77, 21);
            this.txtDocOrigGeneralWaySewerModalDuplex.TabIndex = 62;
            this.txtDocOrigGeneralWaySewerModalDuplex.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtDocOrigGeneralWaySewerModalDuplex.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel117
            // 
            this.ultraLabel117.AutoSize = true;
            this.ultraLabel117.Location = new System.Drawing.Point(189, 55);
            this.ultraLabel117.Name = "ultraLabel117";
            this.ultraLabel117.Size = new System.Drawing.Size(175, 14);
            this.ultraLabel117.TabIndex = 61;
            this.ultraLabel117.Text = "N. doc. originários frente (dúplex):";
            // 
            // txtDocOrigGeneralWaySewerModal
            // 
            appearance25.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigGeneralWaySewerModal.Appearance = appearance25;
            this.txtDocOrigGeneralWaySewerModal.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigGeneralWaySewerModal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigGeneralWaySewerModal.Location = new System.Drawing.Point(115, 51);
            this.txtDocOrigGeneralWaySewerModal.MaskInput = "nnn";
            this.txtDocOrigGeneralWaySewerModal.Name = "txtDocOrigGeneralWaySewerModal";
            this.txtDocOrigGeneralWaySewerModal.Nullable = true;
            this.txtDocOrigGeneralWaySewerModal.PromptChar = ' ';
            this.txtDocOrigGeneralWaySewerModal.Size = new System.Drawing.Size(51, 21);
            this.txtDocOrigGeneralWaySewerModal.TabIndex = 2;
            this.txtDocOrigGeneralWaySewerModal.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel27
            // 
            this.ultraLabel27.AutoSize = true;
            this.ultraLabel27.Location = new System.Drawing.Point(11, 55);
            this.ultraLabel27.Name = "ultraLabel27";
            this.ultraLabel27.Size = new System.Drawing.Size(103, 14);
            this.ultraLabel27.TabIndex = 56;
            this.ultraLabel27.Text = "N. Doc. Originários:";
            // 
            // txtFormularyPatternWaySewerModal
            // 
            appearance26.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance26.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtFormularyPatternWaySewerModal.Appearance = appearance26;
            this.txtFormularyPatternWaySewerModal.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtFormularyPatternWaySewerModal.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFormularyPatternWaySewerModal.Location = new System.Drawing.Point(115, 24);
            this.txtFormularyPatternWaySewerModal.Name = "txtFormularyPatternWaySewerModal";
            this.txtFormularyPatternWaySewerModal.ReadOnly = true;
            this.txtFormularyPatternWaySewerModal.Size = new System.Drawing.Size(270, 21);
            this.txtFormularyPatternWaySewerModal.TabIndex = 0;
            this.txtFormularyPatternWaySewerModal.TabStop = false;
            this.txtFormularyPatternWaySewerModal.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // btnFindPatternWaySewerModal
            // 
            this.btnFindPatternWaySewerModal.Location = new System.Drawing.Point(391, 22);
            this.btnFindPatternWaySewerModal.Name = "btnFindPatternWaySewerModal";
            this.btnFindPatternWaySewerModal.Size = new System.Drawing.Size(61, 24);
            this.btnFindPatternWaySewerModal.TabIndex = 1;
            this.btnFindPatternWaySewerModal.Text = "Procurar";
            this.btnFindPatternWaySewerModal.Click += new System.EventHandler(this.btnFindFileClick);
            // 
            // ultraLabel28
            // 
            this.ultraLabel28.AutoSize = true;
            this.ultraLabel28.Location = new System.Drawing.Point(11, 27);
            this.ultraLabel28.Name = "ultraLabel28";
            this.ultraLabel28.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel28.TabIndex = 49;
            this.ultraLabel28.Text = "Formulário 2ª via:";
            // 
            // ultraExplorerBar3
            // 
            this.ultraExplorerBar3.Dock = DockStyle.Left;
            ultraExplorerBarItem9.Checked = true;
            ultraExplorerBarItem9.Key = "fractionedBurden.dataentry";
            appearance27.Image = (object)Resources.dutoviário_icon;
            appearance27.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.PaddingEdge;
            ultraExplorerBarItem9.Settings.AppearancesLarge.Appearance = appearance27;
            appearance28.Image = resources.GetObject("appearance51.Image");
            ultraExplorerBarItem9.Settings.AppearancesSmall.Appearance = appearance28;
            ultraExplorerBarItem9.Text = "Dutoviário";
            ultraExplorerBarGroup2.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem9});
            ultraExplorerBarGroup2.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup2.Text = "";
            this.ultraExplorerBar3.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup2});
            this.ultraExplorerBar3.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBar3.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlPanel;
            this.ultraExplorerBar3.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.List;
            this.ultraExplorerBar3.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBar3.Name = "ultraExplorerBar3";
            this.ultraExplorerBar3.Size = new System.Drawing.Size(199, 562);
            this.ultraExplorerBar3.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.ExplorerBar;
            this.ultraExplorerBar3.TabIndex = 0;
            // 
            // ultraTabPageControl9
            // 
            this.ultraTabPageControl9.Controls.Add(this.panel9);
            this.ultraTabPageControl9.Controls.Add(this.ultraExplorerBarAereo);
            this.ultraTabPageControl9.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl9.Name = "ultraTabPageControl9";
            this.ultraTabPageControl9.Size = new System.Drawing.Size(1610, 562);
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.gbPlaneDangerousBurden);
            this.panel9.Controls.Add(this.gbPlane1);
            this.panel9.Controls.Add(this.gbPlane2);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(199, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(1411, 562);
            this.panel9.TabIndex = 1;
            // 
            // gbPlaneDangerousBurden
            // 
            this.gbPlaneDangerousBurden.Controls.Add(this.ultraGroupBox40);
            this.gbPlaneDangerousBurden.Controls.Add(this.ultraGroupBox41);
            this.gbPlaneDangerousBurden.Controls.Add(this.txtDangerousPlaneFormulary2);
            this.gbPlaneDangerousBurden.Controls.Add(this.btnSearchDangerousPlaneFormulary_2);
            this.gbPlaneDangerousBurden.Controls.Add(this.ultraLabel145);
            this.gbPlaneDangerousBurden.Controls.Add(this.txtDangerousPlaneFormulary);
            this.gbPlaneDangerousBurden.Controls.Add(this.tbtSearchDangerousPlaneFormulary);
            this.gbPlaneDangerousBurden.Controls.Add(this.ultraLabel146);
            this.gbPlaneDangerousBurden.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gbPlaneDangerousBurden.Location = new System.Drawing.Point(6, 208);
            this.gbPlaneDangerousBurden.Name = "gbPlaneDangerousBurden";
            this.gbPlaneDangerousBurden.Size = new System.Drawing.Size(463, 258);
            this.gbPlaneDangerousBurden.TabIndex = 3;
            this.gbPlaneDangerousBurden.Text = "Carga perigosa fechada";
            // 
            // ultraGroupBox40
            // 
            this.ultraGroupBox40.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RaisedSolid;
            this.ultraGroupBox40.Controls.Add(this.txtDangerousDocDangerousPlaneDuplex2);
            this.ultraGroupBox40.Controls.Add(this.txtDangerousDocDangerousPlaneDuplex);
            this.ultraGroupBox40.Controls.Add(this.ultraLabel131);
            this.ultraGroupBox40.Controls.Add(this.ultraLabel135);
            this.ultraGroupBox40.Controls.Add(this.ultraLabel136);
            this.ultraGroupBox40.Controls.Add(this.txtDangerousDocDangerousPlane2);
            this.ultraGroupBox40.Controls.Add(this.ultraLabel140);
            this.ultraGroupBox40.Controls.Add(this.txtDangerousDocDangerousPlane);
            this.ultraGroupBox40.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraGroupBox40.Location = new System.Drawing.Point(6, 172);
            this.ultraGroupBox40.Name = "ultraGroupBox40";
            this.ultraGroupBox40.Size = new System.Drawing.Size(436, 82);
            this.ultraGroupBox40.TabIndex = 67;
            this.ultraGroupBox40.Text = "Número de produtos perigosos";
            // 
            // txtDangerousDocDangerousPlaneDuplex2
            // 
            this.txtDangerousDocDangerousPlaneDuplex2.AlwaysInEditMode = true;
            appearance29.BackColor = System.Drawing.Color.White;
            this.txtDangerousDocDangerousPlaneDuplex2.Appearance = appearance29;
            this.txtDangerousDocDangerousPlaneDuplex2.BackColor = System.Drawing.Color.White;
            this.txtDangerousDocDangerousPlaneDuplex2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDangerousDocDangerousPlaneDuplex2.Location = new System.Drawing.Point(251, 51);
            this.txtDangerousDocDangerousPlaneDuplex2.MaskInput = "nnn";
            this.txtDangerousDocDangerousPlaneDuplex2.MaxValue = 990;
            this.txtDangerousDocDangerousPlaneDuplex2.MinValue = 1;
            this.txtDangerousDocDangerousPlaneDuplex2.Name = "txtDangerousDocDangerousPlaneDuplex2";
            this.txtDangerousDocDangerousPlaneDuplex2.Nullable = true;
            this.txtDangerousDocDangerousPlaneDuplex2.PromptChar = ' ';
            this.txtDangerousDocDangerousPlaneDuplex2.Size = new System.Drawing.Size(77, 21);
            this.txtDangerousDocDangerousPlaneDuplex2.TabIndex = 72;
            this.txtDangerousDocDangerousPlaneDuplex2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtDangerousDocDangerousPlaneDuplex2.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // txtDangerousDocDangerousPlaneDuplex
            // 
            this.txtDangerousDocDangerousPlaneDuplex.AlwaysInEditMode = true;
            appearance30.BackColor = System.Drawing.Color.White;
            this.txtDangerousDocDangerousPlaneDuplex.Appearance = appearance30;
            this.txtDangerousDocDangerousPlaneDuplex.BackColor = System.Drawing.Color.White;
            this.txtDangerousDocDangerousPlaneDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDangerousDocDangerousPlaneDuplex.Location = new System.Drawing.Point(251, 24);
            this.txtDangerousDocDangerousPlaneDuplex.MaskInput = "nnn";
            this.txtDangerousDocDangerousPlaneDuplex.MaxValue = 990;
            this.txtDangerousDocDangerousPlaneDuplex.MinValue = 1;
            this.txtDangerousDocDangerousPlaneDuplex.Name = "txtDangerousDocDangerousPlaneDuplex";
            this.txtDangerousDocDangerousPlaneDuplex.Nullable = true;
            this.txtDangerousDocDangerousPlaneDuplex.PromptChar = ' ';
            this.txtDangerousDocDangerousPlaneDuplex.Size = new System.Drawing.Size(77, 21);
            this.txtDangerousDocDangerousPlaneDuplex.TabIndex = 71;
            this.txtDangerousDocDangerousPlaneDuplex.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtDangerousDocDangerousPlaneDuplex.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
            // 
            // ultraLabel131
            // 
            this.ultraLabel131.AutoSize = true;
            this.ultraLabel131.Location = new System.Drawing.Point(134, 55);
            this.ultraLabel131.Name = "ultraLabel131";
            this.ultraLabel131.Size = new System.Drawing.Size(111, 14);
            this.ultraLabel131.TabIndex = 70;
            this.ultraLabel131.Text = "2ª via frente (dúplex): ";
            // 
            // ultraLabel135
            // 
            this.ultraLabel135.AutoSize = true;
            this.ultraLabel135.Location = new System.Drawing.Point(134, 28);
            this.ultraLabel135.Name = "ultraLabel135";
            this.ultraLabel135.Size = new System.Drawing.Size(111, 14);
            this.ultraLabel135.TabIndex = 69;
            this.ultraLabel135.Text = "1ª via frente (dúplex): ";
            // 
            // ultraLabel136
            // 
            this.ultraLabel136.AutoSize = true;
            this.ultraLabel136.Location = new System.Drawing.Point(6, 55);
            this.ultraLabel136.Name = "ultraLabel136";
            this.ultraLabel136.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel136.TabIndex = 52;
            this.ultraLabel136.Text = "2ª via:";
            // 
            // txtDangerousDocDangerousPlane2
            // 
            appearance31.BackColor = System.Drawing.Color.White;
            this.txtDangerousDocDangerousPlane2.Appearance = appearance31;
            this.txtDangerousDocDangerousPlane2.BackColor = System.Drawing.Color.White;
            this.txtDangerousDocDangerousPlane2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDangerousDocDangerousPlane2.Location = new System.Drawing.Point(47, 51);
            this.txtDangerousDocDangerousPlane2.MaskInput = "nnn";
            this.txtDangerousDocDangerousPlane2.Name = "txtDangerousDocDangerousPlane2";
            this.txtDangerousDocDangerousPlane2.Nullable = true;
            this.txtDangerousDocDangerousPlane2.PromptChar = ' ';
            this.txtDangerousDocDangerousPlane2.Size = new System.Drawing.Size(61, 21);
            this.txtDangerousDocDangerousPlane2.TabIndex = 2;
            this.txtDangerousDocDangerousPlane2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            // 
            // ultraLabel140
            // 
            this.ultraLabel140.AutoSize = true;
            this.ultraLabel140.Location = new System.Drawing.Point(6, 28);
            this.ultraLabel140.Name = "ultraLabel140";
            this.ultraLabel140.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel140.TabIndex = 50;
            this.ultraLabel140.Text = "1ª via:";
            // 
            // txtDangerousDocDangerousPlane
            // 
            appearance32.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDangerousDocDangerousPlane.Appearance = appearance32;
            this.txtDangerousDocDangerousPlane.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDangerousDocDangerousPlane.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDangerousDocDangerousPlane.Location = new System.Drawing.Point(47, 24);
            this.txtDangerousDocDangerousPlane.MaskInput = "nnn";
            this.txtDangerousDocDangerousPlane.Name = "txtDangerousDocDangerousPlane";
            this.txtDangerousDocDangerousPlane.Nullable = true;
            this.txtDangerousDocDangerousPlane.PromptChar = ' ';
            this.txtDangerousDocDangerousPlane.Size = new System.Drawing.Size(61, 21);
        }
}
