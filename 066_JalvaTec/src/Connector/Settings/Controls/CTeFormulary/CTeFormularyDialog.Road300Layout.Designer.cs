using System;
using System.Drawing;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabControl;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeFormularyDialog
    {
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CTeFormularyDialog));
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem fractionedBurden = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance219 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance220 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem closedBurden = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance221 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem fractionedDangerousBurden = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance222 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem dangerousBurden = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance223 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem newVehiclesClosedBurden = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance224 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem newVehiclesFractionedBurden = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance225 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance226 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance227 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance228 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance229 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance230 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance231 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance232 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance233 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance234 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance235 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance236 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance237 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance238 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance239 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance240 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance241 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance242 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem burden300 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem newVehiclesBurden300 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            ultraLabel6.Size = new System.Drawing.Size(93, 14);
            ultraLabel6.TabIndex = 49;
            ultraLabel6.Text = "Formulário 2ª via:";

            // 
            // ultraExplorerBar1
            // 
            ultraExplorerBar1.Dock = System.Windows.Forms.DockStyle.Left;
            fractionedBurden.Checked = true;
            fractionedBurden.Key = "fractionedBurden.dataentry";
            appearance219.Image = ((object)(resources.GetObject("appearance219.Image")));
            appearance219.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.Form;
            fractionedBurden.Settings.AppearancesLarge.Appearance = appearance219;
            appearance220.Image = ((object)(resources.GetObject("appearance220.Image")));
            fractionedBurden.Settings.AppearancesSmall.Appearance = appearance220;
            fractionedBurden.Text = "Carga fracionada";
            closedBurden.Key = "closedBurden.dataentry";
            appearance221.Image = ((object)(resources.GetObject("appearance221.Image")));
            closedBurden.Settings.AppearancesLarge.Appearance = appearance221;
            closedBurden.Text = "Carga fechada";
            fractionedDangerousBurden.Key = "fractionedDangerousBurden.dataentry";
            appearance222.Image = ((object)(resources.GetObject("appearance222.Image")));
            fractionedDangerousBurden.Settings.AppearancesLarge.Appearance = appearance222;
            fractionedDangerousBurden.Text = "Carga perigosa fracionada";
            dangerousBurden.Key = "dangerousBurden.dataentry";
            appearance223.Image = ((object)(resources.GetObject("appearance223.Image")));
            dangerousBurden.Settings.AppearancesLarge.Appearance = appearance223;
            dangerousBurden.Text = "Carga perigosa fechada";
            newVehiclesClosedBurden.Key = "newVehiclesClosedBurden.dataentry";
            appearance224.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.CargaFechada;
            newVehiclesClosedBurden.Settings.AppearancesLarge.Appearance = appearance224;
            newVehiclesClosedBurden.Text = "Veículos novos - Carga fechada";
            newVehiclesFractionedBurden.Key = "newVehiclesFractionedBurden.dataentry";
            appearance225.Image = global::JalvaTec.eForms.Connector.Settings.Properties.Resources.CargaFracionada;
            newVehiclesFractionedBurden.Settings.AppearancesLarge.Appearance = appearance225;
            newVehiclesFractionedBurden.Text = "Veículos novos - Carga Fracionada";
            ultraExplorerBarGroup1.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            fractionedBurden,
            closedBurden,
            fractionedDangerousBurden,
            dangerousBurden,
            newVehiclesClosedBurden,
            newVehiclesFractionedBurden});
            ultraExplorerBarGroup1.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup1.Text = "";
            ultraExplorerBar1.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1});
            ultraExplorerBar1.GroupSettings.ItemAreaOuterMargins.Top = 13;
            ultraExplorerBar1.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.LargeImagesWithText;
            ultraExplorerBar1.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.StateButton;
            ultraExplorerBar1.Location = new System.Drawing.Point(0, 0);
            ultraExplorerBar1.Name = "ultraExplorerBar1";
            ultraExplorerBar1.Size = new System.Drawing.Size(199, 562);
            ultraExplorerBar1.Style = UltraExplorerBarStyle.Listbar;
            ultraExplorerBar1.TabIndex = 0;
            ultraExplorerBar1.ItemCheckStateChanging += new Infragistics.Win.UltraWinExplorerBar.ItemCheckStateChangingEventHandler(this.ultraExplorerBar1_ItemCheckStateChanging);

            // 
            // tabRodoviario300
            // 
            this.tabRodoviario300.Controls.Add(this.panel13);
            this.tabRodoviario300.Controls.Add(this.ultraExplorerBarRodoviario300);
            this.tabRodoviario300.Location = new System.Drawing.Point(-10000, -10000);
            this.tabRodoviario300.Name = "tabRodoviario300";
            this.tabRodoviario300.Size = new System.Drawing.Size(1610, 562);

            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.gbNewVehiclesBurden300);
            this.panel13.Controls.Add(this.gbBurden300);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel13.Location = new System.Drawing.Point(199, 0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(1411, 562);
            this.panel13.TabIndex = 2;
            // 
            // gbNewVehiclesBurden300
            // 
            this.gbNewVehiclesBurden300.Controls.Add(this.ultraGroupBox43);
            this.gbNewVehiclesBurden300.Controls.Add(this.ultraGroupBox44);
            this.gbNewVehiclesBurden300.Controls.Add(this.txtNewVehicles300_2);
            this.gbNewVehiclesBurden300.Controls.Add(this.btnNewVehiclesSearch_2);
            this.gbNewVehiclesBurden300.Controls.Add(this.ultraLabel155);
            this.gbNewVehiclesBurden300.Controls.Add(this.txtNewVehicles300);
            this.gbNewVehiclesBurden300.Controls.Add(this.btnNewVehiclesSearch);
            this.gbNewVehiclesBurden300.Controls.Add(this.ultraLabel156);
            this.gbNewVehiclesBurden300.HeaderBorderStyle = UIElementBorderStyle.None;
            this.gbNewVehiclesBurden300.Location = new System.Drawing.Point(11, 198);
            this.gbNewVehiclesBurden300.Name = "gbNewVehiclesBurden300";
            this.gbNewVehiclesBurden300.Size = new System.Drawing.Size(463, 269);
            this.gbNewVehiclesBurden300.TabIndex = 68;
            this.gbNewVehiclesBurden300.Text = "Veículos novos";

            // 
            // ultraGroupBox43
            // 
            this.ultraGroupBox43.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox43.Controls.Add(this.txtNumberNewVehicles300_2);
            this.ultraGroupBox43.Controls.Add(this.txtNumberNewVehicles300_Duplex_2);
            this.ultraGroupBox43.Controls.Add(this.txtNumberNewVehicles300_Duplex);
            this.ultraGroupBox43.Controls.Add(this.ultraLabel147);
            this.ultraGroupBox43.Controls.Add(this.ultraLabel148);
            this.ultraGroupBox43.Controls.Add(this.ultraLabel149);
            this.ultraGroupBox43.Controls.Add(this.ultraLabel150);
            this.ultraGroupBox43.Controls.Add(this.txtNumberNewVehicles300);
            this.ultraGroupBox43.Location = new System.Drawing.Point(11, 172);
            this.ultraGroupBox43.Name = "ultraGroupBox43";
            this.ultraGroupBox43.Size = new System.Drawing.Size(436, 82);
            this.ultraGroupBox43.TabIndex = 65;
            this.ultraGroupBox43.Text = "Número de veículos novos";

            // 
            // txtNumberNewVehicles300_2
            // 
            appearance242.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNumberNewVehicles300_2.Appearance = appearance242;
            this.txtNumberNewVehicles300_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNumberNewVehicles300_2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNumberNewVehicles300_2.Location = new System.Drawing.Point(47, 51);
            this.txtNumberNewVehicles300_2.MaskInput = "nnn";
            this.txtNumberNewVehicles300_2.Name = "txtNumberNewVehicles300_2";
            this.txtNumberNewVehicles300_2.Nullable = true;
            this.txtNumberNewVehicles300_2.PromptChar = ' ';
            this.txtNumberNewVehicles300_2.Size = new System.Drawing.Size(61, 21);
            this.txtNumberNewVehicles300_2.TabIndex = 67;
            this.txtNumberNewVehicles300_2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);

            // 
            // txtNumberNewVehicles300_Duplex_2
            // 
            this.txtNumberNewVehicles300_Duplex_2.AlwaysInEditMode = true;
            appearance239.BackColor = System.Drawing.Color.White;
            this.txtNumberNewVehicles300_Duplex_2.Appearance = appearance239;
            this.txtNumberNewVehicles300_Duplex_2.BackColor = System.Drawing.Color.White;
            this.txtNumberNewVehicles300_Duplex_2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNumberNewVehicles300_Duplex_2.Location = new System.Drawing.Point(251, 51);
            this.txtNumberNewVehicles300_Duplex_2.MaskInput = "nnn";
            this.txtNumberNewVehicles300_Duplex_2.MaxValue = 990;
            this.txtNumberNewVehicles300_Duplex_2.MinValue = 1;
            this.txtNumberNewVehicles300_Duplex_2.Name = "txtNumberNewVehicles300_Duplex_2";
            this.txtNumberNewVehicles300_Duplex_2.Nullable = true;
            this.txtNumberNewVehicles300_Duplex_2.PromptChar = ' ';
            this.txtNumberNewVehicles300_Duplex_2.Size = new System.Drawing.Size(77, 21);
            this.txtNumberNewVehicles300_Duplex_2.TabIndex = 66;
            this.txtNumberNewVehicles300_Duplex_2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtNumberNewVehicles300_Duplex_2.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);

            // 
            // txtNumberNewVehicles300_Duplex
            // 
            this.txtNumberNewVehicles300_Duplex.AlwaysInEditMode = true;
            appearance240.BackColor = System.Drawing.Color.White;
            this.txtNumberNewVehicles300_Duplex.Appearance = appearance240;
            this.txtNumberNewVehicles300_Duplex.BackColor = System.Drawing.Color.White;
            this.txtNumberNewVehicles300_Duplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNumberNewVehicles300_Duplex.Location = new System.Drawing.Point(251, 24);
            this.txtNumberNewVehicles300_Duplex.MaskInput = "nnn";
            this.txtNumberNewVehicles300_Duplex.MaxValue = 990;
            this.txtNumberNewVehicles300_Duplex.MinValue = 1;
            this.txtNumberNewVehicles300_Duplex.Name = "txtNumberNewVehicles300_Duplex";
            this.txtNumberNewVehicles300_Duplex.Nullable = true;
            this.txtNumberNewVehicles300_Duplex.PromptChar = ' ';
            this.txtNumberNewVehicles300_Duplex.Size = new System.Drawing.Size(77, 21);
            this.txtNumberNewVehicles300_Duplex.TabIndex = 65;
            this.txtNumberNewVehicles300_Duplex.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtNumberNewVehicles300_Duplex.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);

            // 
            // ultraLabel147
            // 
            this.ultraLabel147.AutoSize = true;
            this.ultraLabel147.Location = new System.Drawing.Point(134, 55);
            this.ultraLabel147.Name = "ultraLabel147";
            this.ultraLabel147.Size = new System.Drawing.Size(111, 14);
            this.ultraLabel147.TabIndex = 64;
            this.ultraLabel147.Text = "2ª via frente (dúplex): ";

            // 
            // ultraLabel148
            // 
            this.ultraLabel148.AutoSize = true;
            this.ultraLabel148.Location = new System.Drawing.Point(134, 28);
            this.ultraLabel148.Name = "ultraLabel148";
            this.ultraLabel148.Size = new System.Drawing.Size(111, 14);
            this.ultraLabel148.TabIndex = 63;
            this.ultraLabel148.Text = "1ª via frente (dúplex): ";

            // 
            // ultraLabel149
            // 
            this.ultraLabel149.AutoSize = true;
            this.ultraLabel149.Location = new System.Drawing.Point(6, 55);
            this.ultraLabel149.Name = "ultraLabel149";
            this.ultraLabel149.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel149.TabIndex = 52;
            this.ultraLabel149.Text = "2ª via:";

            // 
            // ultraLabel150
            // 
            this.ultraLabel150.AutoSize = true;
            this.ultraLabel150.Location = new System.Drawing.Point(6, 28);
            this.ultraLabel150.Name = "ultraLabel150";
            this.ultraLabel150.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel150.TabIndex = 50;
            this.ultraLabel150.Text = "1ª via:";

            // 
            // txtNumberNewVehicles300
            // 
            appearance241.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNumberNewVehicles300.Appearance = appearance241;
            this.txtNumberNewVehicles300.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNumberNewVehicles300.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNumberNewVehicles300.Location = new System.Drawing.Point(47, 24);
            this.txtNumberNewVehicles300.MaskInput = "nnn";
            this.txtNumberNewVehicles300.Name = "txtNumberNewVehicles300";
            this.txtNumberNewVehicles300.Nullable = true;
            this.txtNumberNewVehicles300.PromptChar = ' ';
            this.txtNumberNewVehicles300.Size = new System.Drawing.Size(61, 21);
            this.txtNumberNewVehicles300.TabIndex = 2;
            this.txtNumberNewVehicles300.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtNumberNewVehicles300.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);

            // 
            // ultraGroupBox44
            // 
            this.ultraGroupBox44.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox44.Controls.Add(this.txtNumberDocOrigNewVehicles300_2);
            this.ultraGroupBox44.Controls.Add(this.txtNumberDocOrigNewVehicles300_Duplex_2);
            this.ultraGroupBox44.Controls.Add(this.txtNumberDocOrigNewVehicles300_Duplex);
            this.ultraGroupBox44.Controls.Add(this.ultraLabel151);
            this.ultraGroupBox44.Controls.Add(this.ultraLabel152);
            this.ultraGroupBox44.Controls.Add(this.ultraLabel153);
            this.ultraGroupBox44.Controls.Add(this.ultraLabel154);
            this.ultraGroupBox44.Controls.Add(this.txtNumberDocOrigNewVehicles300_1);
            this.ultraGroupBox44.Location = new System.Drawing.Point(6, 84);
            this.ultraGroupBox44.Name = "ultraGroupBox44";
            this.ultraGroupBox44.Size = new System.Drawing.Size(436, 82);
            this.ultraGroupBox44.TabIndex = 63;
            this.ultraGroupBox44.Text = "Número de documentos originários";

            // 
            // txtNumberDocOrigNewVehicles300_2
            // 
            appearance232.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNumberDocOrigNewVehicles300_2.Appearance = appearance232;
            this.txtNumberDocOrigNewVehicles300_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNumberDocOrigNewVehicles300_2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNumberDocOrigNewVehicles300_2.Location = new System.Drawing.Point(47, 51);
            this.txtNumberDocOrigNewVehicles300_2.MaskInput = "nnn";
            this.txtNumberDocOrigNewVehicles300_2.Name = "txtNumberDocOrigNewVehicles300_2";
            this.txtNumberDocOrigNewVehicles300_2.Nullable = true;
            this.txtNumberDocOrigNewVehicles300_2.PromptChar = ' ';
            this.txtNumberDocOrigNewVehicles300_2.Size = new System.Drawing.Size(61, 21);
            this.txtNumberDocOrigNewVehicles300_2.TabIndex = 65;
            this.txtNumberDocOrigNewVehicles300_2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);

            // 
            // txtNumberDocOrigNewVehicles300_Duplex_2
            // 
            this.txtNumberDocOrigNewVehicles300_Duplex_2.AlwaysInEditMode = true;
            appearance233.BackColor = System.Drawing.Color.White;
            this.txtNumberDocOrigNewVehicles300_Duplex_2.Appearance = appearance233;
            this.txtNumberDocOrigNewVehicles300_Duplex_2.BackColor = System.Drawing.Color.White;
            this.txtNumberDocOrigNewVehicles300_Duplex_2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNumberDocOrigNewVehicles300_Duplex_2.Location = new System.Drawing.Point(251, 51);
            this.txtNumberDocOrigNewVehicles300_Duplex_2.MaskInput = "nnn";
            this.txtNumberDocOrigNewVehicles300_Duplex_2.MaxValue = 990;
            this.txtNumberDocOrigNewVehicles300_Duplex_2.MinValue = 1;
            this.txtNumberDocOrigNewVehicles300_Duplex_2.Name = "txtNumberDocOrigNewVehicles300_Duplex_2";
            this.txtNumberDocOrigNewVehicles300_Duplex_2.Nullable = true;
            this.txtNumberDocOrigNewVehicles300_Duplex_2.PromptChar = ' ';
            this.txtNumberDocOrigNewVehicles300_Duplex_2.Size = new System.Drawing.Size(77, 21);
            this.txtNumberDocOrigNewVehicles300_Duplex_2.TabIndex = 64;
            this.txtNumberDocOrigNewVehicles300_Duplex_2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtNumberDocOrigNewVehicles300_Duplex_2.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);

            // 
            // txtNumberDocOrigNewVehicles300_Duplex
            // 
            this.txtNumberDocOrigNewVehicles300_Duplex.AlwaysInEditMode = true;
            appearance234.BackColor = System.Drawing.Color.White;
            this.txtNumberDocOrigNewVehicles300_Duplex.Appearance = appearance234;
            this.txtNumberDocOrigNewVehicles300_Duplex.BackColor = System.Drawing.Color.White;
            this.txtNumberDocOrigNewVehicles300_Duplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNumberDocOrigNewVehicles300_Duplex.Location = new System.Drawing.Point(251, 24);
            this.txtNumberDocOrigNewVehicles300_Duplex.MaskInput = "nnn";
            this.txtNumberDocOrigNewVehicles300_Duplex.MaxValue = 990;
            this.txtNumberDocOrigNewVehicles300_Duplex.MinValue = 1;
            this.txtNumberDocOrigNewVehicles300_Duplex.Name = "txtNumberDocOrigNewVehicles300_Duplex";
            this.txtNumberDocOrigNewVehicles300_Duplex.Nullable = true;
            this.txtNumberDocOrigNewVehicles300_Duplex.PromptChar = ' ';
            this.txtNumberDocOrigNewVehicles300_Duplex.Size = new System.Drawing.Size(77, 21);
            this.txtNumberDocOrigNewVehicles300_Duplex.TabIndex = 63;
            this.txtNumberDocOrigNewVehicles300_Duplex.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtNumberDocOrigNewVehicles300_Duplex.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);

            // 
            // ultraLabel151
            // 
            this.ultraLabel151.AutoSize = true;
            this.ultraLabel151.Location = new System.Drawing.Point(134, 55);
            this.ultraLabel151.Name = "ultraLabel151";
            this.ultraLabel151.Size = new System.Drawing.Size(111, 14);
            this.ultraLabel151.TabIndex = 62;
            this.ultraLabel151.Text = "2ª via frente (dúplex): ";

            // 
            // ultraLabel152
            // 
            this.ultraLabel152.AutoSize = true;
            this.ultraLabel152.Location = new System.Drawing.Point(134, 28);
            this.ultraLabel152.Name = "ultraLabel152";
            this.ultraLabel152.Size = new System.Drawing.Size(111, 14);
            this.ultraLabel152.TabIndex = 61;
            this.ultraLabel152.Text = "1ª via frente (dúplex): ";

            // 
            // ultraLabel153
            // 
            this.ultraLabel153.AutoSize = true;
            this.ultraLabel153.Location = new System.Drawing.Point(6, 55);
            this.ultraLabel153.Name = "ultraLabel153";
            this.ultraLabel153.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel153.TabIndex = 52;
            this.ultraLabel153.Text = "2ª via:";

            // 
            // ultraLabel154
            // 
            this.ultraLabel154.AutoSize = true;
            this.ultraLabel154.Location = new System.Drawing.Point(6, 28);
            this.ultraLabel154.Name = "ultraLabel154";
            this.ultraLabel154.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel154.TabIndex = 50;
            this.ultraLabel154.Text = "1ª via:";

            // 
            // txtNumberDocOrigNewVehicles300_1
            // 
            appearance235.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNumberDocOrigNewVehicles300_1.Appearance = appearance235;
            this.txtNumberDocOrigNewVehicles300_1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtNumberDocOrigNewVehicles300_1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNumberDocOrigNewVehicles300_1.Location = new System.Drawing.Point(47, 24);
            this.txtNumberDocOrigNewVehicles300_1.MaskInput = "nnn";
            this.txtNumberDocOrigNewVehicles300_1.Name = "txtNumberDocOrigNewVehicles300_1";
            this.txtNumberDocOrigNewVehicles300_1.Nullable = true;
            this.txtNumberDocOrigNewVehicles300_1.PromptChar = ' ';
            this.txtNumberDocOrigNewVehicles300_1.Size = new System.Drawing.Size(61, 21);
            this.txtNumberDocOrigNewVehicles300_1.TabIndex = 2;
            this.txtNumberDocOrigNewVehicles300_1.ValueChanged += new System.EventHandler(this.ValueChangedEvent);

            // 
            // txtNewVehicles300_2
            // 
            appearance236.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance236.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtNewVehicles300_2.Appearance = appearance236;
            this.txtNewVehicles300_2.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtNewVehicles300_2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNewVehicles300_2.Location = new System.Drawing.Point(115, 53);
            this.txtNewVehicles300_2.Name = "txtNewVehicles300_2";
            this.txtNewVehicles300_2.ReadOnly = true;
            this.txtNewVehicles300_2.Size = new System.Drawing.Size(269, 21);
            this.txtNewVehicles300_2.TabIndex = 62;
            this.txtNewVehicles300_2.TabStop = false;
            this.txtNewVehicles300_2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);

            // 
            // btnNewVehiclesSearch_2
            // 
            this.btnNewVehiclesSearch_2.Location = new System.Drawing.Point(391, 51);
            this.btnNewVehiclesSearch_2.Name = "btnNewVehiclesSearch_2";
            this.btnNewVehiclesSearch_2.Size = new System.Drawing.Size(61, 24);
            this.btnNewVehiclesSearch_2.TabIndex = 61;
            this.btnNewVehiclesSearch_2.Text = "Procurar";
            this.btnNewVehiclesSearch_2.Click += new System.EventHandler(this.btnFindFileClick);

            // 
            // ultraLabel155
            // 
            this.ultraLabel155.AutoSize = true;
            this.ultraLabel155.Location = new System.Drawing.Point(11, 56);
            this.ultraLabel155.Name = "ultraLabel155";
            this.ultraLabel155.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel155.TabIndex = 60;
            this.ultraLabel155.Text = "Formulário 2ª via:";

            // 
            // txtNewVehicles300
            // 
            appearance237.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance237.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtNewVehicles300.Appearance = appearance237;
            this.txtNewVehicles300.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtNewVehicles300.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtNewVehicles300.Location = new System.Drawing.Point(115, 24);
            this.txtNewVehicles300.Name = "txtNewVehicles300";
            this.txtNewVehicles300.ReadOnly = true;
            this.txtNewVehicles300.Size = new System.Drawing.Size(269, 21);
            this.txtNewVehicles300.TabIndex = 51;
            this.txtNewVehicles300.TabStop = false;
            this.txtNewVehicles300.ValueChanged += new System.EventHandler(this.ValueChangedEvent);

            // 
            // btnNewVehiclesSearch
            // 
            this.btnNewVehiclesSearch.Location = new System.Drawing.Point(391, 22);
            this.btnNewVehiclesSearch.Name = "btnNewVehiclesSearch";
            this.btnNewVehiclesSearch.Size = new System.Drawing.Size(61, 24);
            this.btnNewVehiclesSearch.TabIndex = 50;
            this.btnNewVehiclesSearch.Text = "Procurar";
            this.btnNewVehiclesSearch.Click += new System.EventHandler(this.btnFindFileClick);

            // 
            // ultraLabel156
            // 
            this.ultraLabel156.AutoSize = true;
            this.ultraLabel156.Location = new System.Drawing.Point(11, 27);
            this.ultraLabel156.Name = "ultraLabel156";
            this.ultraLabel156.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel156.TabIndex = 49;
            this.ultraLabel156.Text = "Formulário 1ª via:";

            // 
            // gbBurden300
            // 
            this.gbBurden300.Controls.Add(this.ultraGroupBox52);
            this.gbBurden300.Controls.Add(this.txtBurden300_2);
            this.gbBurden300.Controls.Add(this.btnBurdenSearch_2);
            this.gbBurden300.Controls.Add(this.ultraLabel181);
            this.gbBurden300.Controls.Add(this.txtBurden300);
            this.gbBurden300.Controls.Add(this.btnBurdenSearch);
            this.gbBurden300.Controls.Add(this.ultraLabel182);
            this.gbBurden300.HeaderBorderStyle = UIElementBorderStyle.None;
            this.gbBurden300.Location = new System.Drawing.Point(11, 10);
            this.gbBurden300.Name = "gbBurden300";
            this.gbBurden300.Size = new System.Drawing.Size(463, 178);
            this.gbBurden300.TabIndex = 61;
            this.gbBurden300.Text = "Carga";

            // 
            // ultraGroupBox52
            // 
            this.ultraGroupBox52.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox52.Controls.Add(this.txtDocOrigBurden300_2);
            this.ultraGroupBox52.Controls.Add(this.txtDocOrigBurdenDuplex300_2);
            this.ultraGroupBox52.Controls.Add(this.txtDocOrigBurden300Duplex);
            this.ultraGroupBox52.Controls.Add(this.ultraLabel177);
            this.ultraGroupBox52.Controls.Add(this.ultraLabel178);
            this.ultraGroupBox52.Controls.Add(this.ultraLabel179);
            this.ultraGroupBox52.Controls.Add(this.ultraLabel180);
            this.ultraGroupBox52.Controls.Add(this.txtDocOrigBurden300);
            this.ultraGroupBox52.Location = new System.Drawing.Point(6, 84);
            this.ultraGroupBox52.Name = "ultraGroupBox52";
            this.ultraGroupBox52.Size = new System.Drawing.Size(436, 82);
            this.ultraGroupBox52.TabIndex = 5;
            this.ultraGroupBox52.Text = "Número de documentos originários";

            // 
            // txtDocOrigBurden300_2
            // 
            appearance226.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigBurden300_2.Appearance = appearance226;
            this.txtDocOrigBurden300_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigBurden300_2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigBurden300_2.Location = new System.Drawing.Point(47, 51);
            this.txtDocOrigBurden300_2.MaskInput = "nnn";
            this.txtDocOrigBurden300_2.Name = "txtDocOrigBurden300_2";
            this.txtDocOrigBurden300_2.Nullable = true;
            this.txtDocOrigBurden300_2.PromptChar = ' ';
            this.txtDocOrigBurden300_2.Size = new System.Drawing.Size(61, 21);
            this.txtDocOrigBurden300_2.TabIndex = 71;
            this.txtDocOrigBurden300_2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);

            // 
            // txtDocOrigBurdenDuplex300_2
            // 
            this.txtDocOrigBurdenDuplex300_2.AlwaysInEditMode = true;
            appearance227.BackColor = System.Drawing.Color.White;
            this.txtDocOrigBurdenDuplex300_2.Appearance = appearance227;
            this.txtDocOrigBurdenDuplex300_2.BackColor = System.Drawing.Color.White;
            this.txtDocOrigBurdenDuplex300_2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigBurdenDuplex300_2.Location = new System.Drawing.Point(251, 51);
            this.txtDocOrigBurdenDuplex300_2.MaskInput = "nnn";
            this.txtDocOrigBurdenDuplex300_2.MaxValue = 990;
            this.txtDocOrigBurdenDuplex300_2.MinValue = 1;
            this.txtDocOrigBurdenDuplex300_2.Name = "txtDocOrigBurdenDuplex300_2";
            this.txtDocOrigBurdenDuplex300_2.Nullable = true;
            this.txtDocOrigBurdenDuplex300_2.PromptChar = ' ';
            this.txtDocOrigBurdenDuplex300_2.Size = new System.Drawing.Size(77, 21);
            this.txtDocOrigBurdenDuplex300_2.TabIndex = 70;
            this.txtDocOrigBurdenDuplex300_2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtDocOrigBurdenDuplex300_2.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);

            // 
            // txtDocOrigBurden300Duplex
            // 
            this.txtDocOrigBurden300Duplex.AlwaysInEditMode = true;
            appearance228.BackColor = System.Drawing.Color.White;
            this.txtDocOrigBurden300Duplex.Appearance = appearance228;
            this.txtDocOrigBurden300Duplex.BackColor = System.Drawing.Color.White;
            this.txtDocOrigBurden300Duplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigBurden300Duplex.Location = new System.Drawing.Point(251, 24);
            this.txtDocOrigBurden300Duplex.MaskInput = "nnn";
            this.txtDocOrigBurden300Duplex.MaxValue = 990;
            this.txtDocOrigBurden300Duplex.MinValue = 1;
            this.txtDocOrigBurden300Duplex.Name = "txtDocOrigBurden300Duplex";
            this.txtDocOrigBurden300Duplex.Nullable = true;
            this.txtDocOrigBurden300Duplex.PromptChar = ' ';
            this.txtDocOrigBurden300Duplex.Size = new System.Drawing.Size(77, 21);
            this.txtDocOrigBurden300Duplex.TabIndex = 69;
            this.txtDocOrigBurden300Duplex.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtDocOrigBurden300Duplex.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);

            // 
            // ultraLabel177
            // 
            this.ultraLabel177.AutoSize = true;
            this.ultraLabel177.Location = new System.Drawing.Point(134, 55);
            this.ultraLabel177.Name = "ultraLabel177";
            this.ultraLabel177.Size = new System.Drawing.Size(111, 14);
            this.ultraLabel177.TabIndex = 68;
            this.ultraLabel177.Text = "2ª via frente (dúplex): ";

            // 
            // ultraLabel178
            // 
            this.ultraLabel178.AutoSize = true;
            this.ultraLabel178.Location = new System.Drawing.Point(134, 28);
            this.ultraLabel178.Name = "ultraLabel178";
            this.ultraLabel178.Size = new System.Drawing.Size(111, 14);
            this.ultraLabel178.TabIndex = 67;
            this.ultraLabel178.Text = "1ª via frente (dúplex): ";

            // 
            // ultraLabel179
            // 
            this.ultraLabel179.AutoSize = true;
            this.ultraLabel179.Location = new System.Drawing.Point(6, 55);
            this.ultraLabel179.Name = "ultraLabel179";
            this.ultraLabel179.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel179.TabIndex = 52;
            this.ultraLabel179.Text = "2ª via:";

            // 
            // ultraLabel180
            // 
            this.ultraLabel180.AutoSize = true;
            this.ultraLabel180.Location = new System.Drawing.Point(6, 28);
            this.ultraLabel180.Name = "ultraLabel180";
            this.ultraLabel180.Size = new System.Drawing.Size(35, 14);
            this.ultraLabel180.TabIndex = 50;
            this.ultraLabel180.Text = "1ª via:";

            // 
            // txtDocOrigBurden300
            // 
            appearance229.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigBurden300.Appearance = appearance229;
            this.txtDocOrigBurden300.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.txtDocOrigBurden300.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigBurden300.Location = new System.Drawing.Point(47, 24);
            this.txtDocOrigBurden300.MaskInput = "nnn";
            this.txtDocOrigBurden300.Name = "txtDocOrigBurden300";
            this.txtDocOrigBurden300.Nullable = true;
            this.txtDocOrigBurden300.PromptChar = ' ';
            this.txtDocOrigBurden300.Size = new System.Drawing.Size(61, 21);
            this.txtDocOrigBurden300.TabIndex = 1;
            this.txtDocOrigBurden300.ValueChanged += new System.EventHandler(this.ValueChangedEvent);

            // 
            // txtBurden300_2
            // 
            appearance230.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance230.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtBurden300_2.Appearance = appearance230;
            this.txtBurden300_2.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtBurden300_2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtBurden300_2.Location = new System.Drawing.Point(115, 53);
            this.txtBurden300_2.Name = "txtBurden300_2";
            this.txtBurden300_2.ReadOnly = true;
            this.txtBurden300_2.Size = new System.Drawing.Size(269, 21);
            this.txtBurden300_2.TabIndex = 3;
            this.txtBurden300_2.TabStop = false;
            this.txtBurden300_2.ValueChanged += new System.EventHandler(this.ValueChangedEvent);

            // 
            // btnBurdenSearch_2
            // 
            this.btnBurdenSearch_2.Location = new System.Drawing.Point(391, 51);
            this.btnBurdenSearch_2.Name = "btnBurdenSearch_2";
            this.btnBurdenSearch_2.Size = new System.Drawing.Size(61, 24);
            this.btnBurdenSearch_2.TabIndex = 4;
            this.btnBurdenSearch_2.Text = "Procurar";
            this.btnBurdenSearch_2.Click += new System.EventHandler(this.btnFindFileClick);

            // 
            // ultraLabel181
            // 
            this.ultraLabel181.AutoSize = true;
            this.ultraLabel181.Location = new System.Drawing.Point(11, 56);
            this.ultraLabel181.Name = "ultraLabel181";
            this.ultraLabel181.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel181.TabIndex = 60;
            this.ultraLabel181.Text = "Formulário 2ª via:";

            // 
            // txtBurden300
            // 
            appearance231.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance231.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            this.txtBurden300.Appearance = appearance231;
            this.txtBurden300.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtBurden300.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtBurden300.Location = new System.Drawing.Point(115, 24);
            this.txtBurden300.Name = "txtBurden300";
            this.txtBurden300.ReadOnly = true;
            this.txtBurden300.Size = new System.Drawing.Size(269, 21);
            this.txtBurden300.TabIndex = 1;
            this.txtBurden300.TabStop = false;
            this.txtBurden300.ValueChanged += new System.EventHandler(this.ValueChangedEvent);

            // 
            // btnBurdenSearch
            // 
            this.btnBurdenSearch.Location = new System.Drawing.Point(391, 22);
            this.btnBurdenSearch.Name = "btnBurdenSearch";
            this.btnBurdenSearch.Size = new System.Drawing.Size(61, 24);
            this.btnBurdenSearch.TabIndex = 2;
            this.btnBurdenSearch.Text = "Procurar";
            this.btnBurdenSearch.Click += new System.EventHandler(this.btnFindFileClick);

            // 
            // ultraLabel182
            // 
            this.ultraLabel182.AutoSize = true;
            this.ultraLabel182.Location = new System.Drawing.Point(11, 27);
            this.ultraLabel182.Name = "ultraLabel182";
            this.ultraLabel182.Size = new System.Drawing.Size(93, 14);
            this.ultraLabel182.TabIndex = 49;
            this.ultraLabel182.Text = "Formulário 1ª via:";

            // 
            // ultraExplorerBarRodoviario300
            // 
            this.ultraExplorerBarRodoviario300.Dock = System.Windows.Forms.DockStyle.Left;
            burden300.Checked = true;
            burden300.Key = "burden300.dataentry";
            appearance32.Image = ((object)(resources.GetObject("appearance32.Image")));
            appearance32.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.Form;
            burden300.Settings.AppearancesLarge.Appearance = appearance32;
            appearance33.Image = ((object)(resources.GetObject("appearance33.Image")));
            burden300.Settings.AppearancesSmall.Appearance = appearance33;
            burden300.Text = "Carga";
            newVehiclesBurden300.Key = "newVehiclesBurden300.dataentry";
            appearance34.Image = ((object)(resources.GetObject("appearance34.Image")));
            newVehiclesBurden300.Settings.AppearancesLarge.Appearance = appearance34;
            newVehiclesBurden300.Text = "Veículos Novos";
            ultraExplorerBarGroup2.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            burden300,
            newVehiclesBurden300});
            ultraExplorerBarGroup2.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            ultraExplorerBarGroup2.Text = "";
            this.ultraExplorerBarRodoviario300.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup2});
            this.ultraExplorerBarRodoviario300.GroupSettings.ItemAreaOuterMargins.Top = 13;
            this.ultraExplorerBarRodoviario300.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.LargeImagesWithText;
            this.ultraExplorerBarRodoviario300.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.StateButton;
            this.ultraExplorerBarRodoviario300.Location = new System.Drawing.Point(0, 0);
            this.ultraExplorerBarRodoviario300.Name = "ultraExplorerBarRodoviario300";
            this.ultraExplorerBarRodoviario300.Size = new System.Drawing.Size(199, 562);
            this.ultraExplorerBarRodoviario300.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.Listbar;
            this.ultraExplorerBarRodoviario300.TabIndex = 0;
            this.ultraExplorerBarRodoviario300.ItemCheckStateChanging += new Infragistics.Win.UltraWinExplorerBar.ItemCheckStateChangingEventHandler(this.ultraExplorerBarRodoviario300_ItemCheckStateChanging);

            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.panel3);
            this.ultraTabPageControl3.Controls.Add(this.ultraExplorerBar2);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.ultraTabPageControl3.Size = new System.Drawing.Size(1610, 562);

            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ultraGroupBox13);
            this.panel3.Controls.Add(this.ultraGroupBox15);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(199, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1411, 562);
            this.panel3.TabIndex = 1;
            // 
            // ultraGroupBox13
            // 
            this.ultraGroupBox13.Controls.Add(this.txtVagoesFirstPageDuplex);
            this.ultraGroupBox13.Controls.Add(this.ultraLabel113);
            this.ultraGroupBox13.Controls.Add(this.txtDocOrigRailRoadDuplex);
            this.ultraGroupBox13.Controls.Add(this.ultraLabel112);
            this.ultraGroupBox13.Controls.Add(this.ultraLabel18);
            this.ultraGroupBox13.Controls.Add(this.txtVagoesFirstPage);
            this.ultraGroupBox13.Controls.Add(this.txtDangerousBurdenRailRoad);
            this.ultraGroupBox13.Controls.Add(this.ultraLabel34);
            this.ultraGroupBox13.Controls.Add(this.txtDocOrigRailRoad);
            this.ultraGroupBox13.Controls.Add(this.btnDangerRailRoad);
            this.ultraGroupBox13.Controls.Add(this.ultraLabel36);
            this.ultraGroupBox13.HeaderBorderStyle = UIElementBorderStyle.None;
            this.ultraGroupBox13.Location = new System.Drawing.Point(6, 14);
            this.ultraGroupBox13.Name = "ultraGroupBox13";
            this.ultraGroupBox13.Size = new System.Drawing.Size(463, 115);
            this.ultraGroupBox13.TabIndex = 0;
            this.ultraGroupBox13.Text = "Primeira via";

            // 
            // txtVagoesFirstPageDuplex
            // 
            this.txtVagoesFirstPageDuplex.AlwaysInEditMode = true;
            appearance238.BackColor = System.Drawing.Color.White;
            this.txtVagoesFirstPageDuplex.Appearance = appearance238;
            this.txtVagoesFirstPageDuplex.BackColor = System.Drawing.Color.White;
            this.txtVagoesFirstPageDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtVagoesFirstPageDuplex.Location = new System.Drawing.Point(375, 82);
            this.txtVagoesFirstPageDuplex.MaskInput = "nnn";
            this.txtVagoesFirstPageDuplex.MaxValue = 990;
            this.txtVagoesFirstPageDuplex.MinValue = 1;
            this.txtVagoesFirstPageDuplex.Name = "txtVagoesFirstPageDuplex";
            this.txtVagoesFirstPageDuplex.Nullable = true;
            this.txtVagoesFirstPageDuplex.PromptChar = ' ';
            this.txtVagoesFirstPageDuplex.Size = new System.Drawing.Size(77, 21);
            this.txtVagoesFirstPageDuplex.TabIndex = 62;
            this.txtVagoesFirstPageDuplex.ValueChanged += new System.EventHandler(this.ValueChangedEvent);
            this.txtVagoesFirstPageDuplex.ValidationError += new Infragistics.Win.UltraWinEditors.UltraNumericEditorBase.ValidationErrorEventHandler(this.NumericTxtValidationError);
        }
    }
}
