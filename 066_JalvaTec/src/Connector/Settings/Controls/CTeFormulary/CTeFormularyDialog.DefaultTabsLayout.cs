/*
 * Sets up the dialog's remaining tab pages, explorer bars and the form itself, then ends component
 * initialization and resumes layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTree;
using Newtonsoft.Json;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeFormularyDialog : Form
    {
        /// <summary>
        /// All property settings come before the closing EndInit and ResumeLayout calls, so layout
        /// runs with the final values.
        /// </summary>
        private void InitializeComponentPart10()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTeFormularyDialog));
            Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance94 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance95 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance96 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance97 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance98 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance99 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance102 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance103 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance104 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance105 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance106 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance108 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance109 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance110 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance111 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance112 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance113 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance114 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance115 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem8 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance116 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance117 = new Infragistics.Win.Appearance();
            ultraButton6.TabIndex = 50;
            ultraButton6.Text = "Procurar";
            ultraLabel44.AutoSize = true;
            ultraLabel44.Location = new System.Drawing.Point(6, 27);
            ultraLabel44.Name = "ultraLabel44";
            ultraLabel44.Size = new System.Drawing.Size(93, 14);
            ultraLabel44.TabIndex = 49;
            ultraLabel44.Text = "Formulário 1ª via:";
            // 
            // ultraGroupBox18
            // 
            this.ultraGroupBox18.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RaisedThick;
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
            this.ultraGroupBox19.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RaisedThick;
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
            appearance93.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor7.Appearance = appearance93;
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
            appearance94.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor8.Appearance = appearance94;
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
            appearance95.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance95.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor9.Appearance = appearance95;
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
            appearance96.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance96.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor10.Appearance = appearance96;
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
            appearance97.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor9.Appearance = appearance97;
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
            appearance98.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance98.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor11.Appearance = appearance98;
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
            ultraExplorerBarItem3.Checked = true;
            ultraExplorerBarItem3.Key = "fractionedBurden.dataentry";
            appearance99.Image = ((object)(resources.GetObject("appearance93.Image")));
            appearance99.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.Item;
            ultraExplorerBarItem3.Settings.AppearancesLarge.Appearance = appearance99;
            appearance100.Image = ((object)(resources.GetObject("appearance94.Image")));
            ultraExplorerBarItem3.Settings.AppearancesSmall.Appearance = appearance100;
            ultraExplorerBarItem3.Text = "Carga fracionada";
            ultraExplorerBarItem4.Key = "closedBurden.dataentry";
            appearance101.Image = ((object)(resources.GetObject("appearance95.Image")));
            ultraExplorerBarItem4.Settings.AppearancesLarge.Appearance = appearance101;
            ultraExplorerBarItem4.Text = "Carga fechada";
            ultraExplorerBarItem5.Key = "dangerousBurden.dataentry";
            appearance102.Image = ((object)(resources.GetObject("appearance96.Image")));
            ultraExplorerBarItem5.Settings.AppearancesLarge.Appearance = appearance102;
            ultraExplorerBarItem5.Text = "Carga perigosa";
            ultraExplorerBarItem6.Key = "newVehicles.dataentry";
            appearance103.Image = ((object)(resources.GetObject("appearance97.Image")));
            ultraExplorerBarItem6.Settings.AppearancesLarge.Appearance = appearance103;
            ultraExplorerBarItem6.Text = "Veículos novos";
            ultraExplorerBarGroup3.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem3,
            ultraExplorerBarItem4,
            ultraExplorerBarItem5,
            ultraExplorerBarItem6});
            ultraExplorerBarGroup3.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup3.Text = "";
            this.ultraExplorerBar4.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup3});
            this.ultraExplorerBar4.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBar4.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.ultraExplorerBar4.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.CaptionOnly;
            this.ultraExplorerBar4.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBar4.Name = "ultraExplorerBar4";
            this.ultraExplorerBar4.Size = new System.Drawing.Size(115, 254);
            this.ultraExplorerBar4.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.ExplorerBarView;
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
            this.ultraGroupBox21.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RaisedThick;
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
            appearance104.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor10.Appearance = appearance104;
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
            appearance105.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance105.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor12.Appearance = appearance105;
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
            appearance106.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor11.Appearance = appearance106;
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
            appearance107.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor12.Appearance = appearance107;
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
            appearance108.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor13.Appearance = appearance108;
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
            appearance109.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance109.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor13.Appearance = appearance109;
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
            ultraExplorerBarItem7.Checked = true;
            ultraExplorerBarItem7.Key = "fractionedBurden.dataentry";
            appearance110.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.modelo3;
            appearance110.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.Item;
            ultraExplorerBarItem7.Settings.AppearancesLarge.Appearance = appearance110;
            appearance111.Image = ((object)(resources.GetObject("appearance105.Image")));
            ultraExplorerBarItem7.Settings.AppearancesSmall.Appearance = appearance111;
            ultraExplorerBarItem7.Text = "Ferroviário";
            ultraExplorerBarGroup4.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem7});
            ultraExplorerBarGroup4.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup4.Text = "";
            this.ultraExplorerBar5.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup4});
            this.ultraExplorerBar5.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBar5.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.ultraExplorerBar5.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.CaptionOnly;
            this.ultraExplorerBar5.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBar5.Name = "ultraExplorerBar5";
            this.ultraExplorerBar5.Size = new System.Drawing.Size(115, 254);
            this.ultraExplorerBar5.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.ExplorerBarView;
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
            this.ultraGroupBox23.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RaisedThick;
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
            appearance112.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor14.Appearance = appearance112;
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
            appearance113.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance113.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor14.Appearance = appearance113;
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
            appearance114.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ultraNumericEditor15.Appearance = appearance114;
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
            appearance115.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance115.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.ultraTextEditor15.Appearance = appearance115;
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
            ultraExplorerBarItem8.Checked = true;
            ultraExplorerBarItem8.Key = "fractionedBurden.dataentry";
            appearance116.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.dutoviário_icon;
            appearance116.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.Item;
            ultraExplorerBarItem8.Settings.AppearancesLarge.Appearance = appearance116;
            appearance117.Image = ((object)(resources.GetObject("appearance111.Image")));
            ultraExplorerBarItem8.Settings.AppearancesSmall.Appearance = appearance117;
            ultraExplorerBarItem8.Text = "Dutoviário";
            ultraExplorerBarGroup5.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem8});
            ultraExplorerBarGroup5.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup5.Text = "";
            this.ultraExplorerBar6.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup5});
            this.ultraExplorerBar6.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBar6.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.ultraExplorerBar6.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.CaptionOnly;
            this.ultraExplorerBar6.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBar6.Name = "ultraExplorerBar6";
            this.ultraExplorerBar6.Size = new System.Drawing.Size(115, 254);
            this.ultraExplorerBar6.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.ExplorerBarView;
            this.ultraExplorerBar6.TabIndex = 67;
            // 
            // CTeFormularyDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1368, 632);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.ultraTabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CTeFormularyDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cadastro de formulários CT-e";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CTeFormularyDialog_FormClosing);
            this.ultraTabPageControl1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNPrintContingency)).EndInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.gbNewVehiclesFractionedBurden)).EndInit();
            this.gbNewVehiclesFractionedBurden.ResumeLayout(false);
            this.gbNewVehiclesFractionedBurden.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox36)).EndInit();
            this.ultraGroupBox36.ResumeLayout(false);
            this.ultraGroupBox36.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumberNewVehiclesFractionedDuplex2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumberNewVehiclesFractionedDuplex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumberNewVehiclesFractioned2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumberNewVehiclesFractioned)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox37)).EndInit();
            this.ultraGroupBox37.ResumeLayout(false);
            this.ultraGroupBox37.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigNewVehiclesFractionedDuplex2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigNewVehiclesFractionedDuplex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigNewVehiclesFractioned2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigNewVehiclesFractioned)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewVehiclesFractioned2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewVehiclesFractioned)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbNewVehiclesClosedBurden)).EndInit();
            this.gbNewVehiclesClosedBurden.ResumeLayout(false);
            this.gbNewVehiclesClosedBurden.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox27)).EndInit();
            this.ultraGroupBox27.ResumeLayout(false);
            this.ultraGroupBox27.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumberNewVehiclesClosedDuplex2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumberNewVehiclesClosedDuplex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumberNewVehiclesClosed2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNumberNewVehiclesClosed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox6)).EndInit();
            this.ultraGroupBox6.ResumeLayout(false);
            this.ultraGroupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigNewVehiclesClosedDuplex2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigNewVehiclesClosedDuplex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigNewVehiclesClosed2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigNewVehiclesClosed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewVehiclesClosed2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNewVehiclesClosed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbClosedBurden)).EndInit();
            this.gbClosedBurden.ResumeLayout(false);
            this.gbClosedBurden.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox10)).EndInit();
            this.ultraGroupBox10.ResumeLayout(false);
            this.ultraGroupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigClosedBurdenDuplex2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigClosedBurdenDuplex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigClosedBurden2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigClosedBurden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClosedBurden2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtClosedBurden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbDangerousBurden)).EndInit();
            this.gbDangerousBurden.ResumeLayout(false);
            this.gbDangerousBurden.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox34)).EndInit();
            this.ultraGroupBox34.ResumeLayout(false);
            this.ultraGroupBox34.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDangerousProductsDuplex2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDangerousProductsDuplex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDangerousProducts2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDangerousProducts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            this.ultraGroupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigDangerousBurdenDuplex2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigDangerousBurdenDuplex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigDangerousBurden2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocOrigDangerousBurden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDangerousBurden2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDangerousBurden)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbFractionedDangerousBurden)).EndInit();
            this.gbFractionedDangerousBurden.ResumeLayout(false);
            this.gbFractionedDangerousBurden.PerformLayout();
        }
    }
}
