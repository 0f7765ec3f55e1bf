using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeFormularyDialog : Form
    {
        private void InitializeComponentPart4()
        {
            this.txtDocOrigDangerousBurden.MaskInput = "nnn";
            this.txtDocOrigDangerousBurden.Name = "txtDocOrigDangerousBurden";
            this.txtDocOrigDangerousBurden.Nullable = true;
            this.txtDocOrigDangerousBurden.PromptChar = ' ';
            this.txtDocOrigDangerousBurden.Size = new Size(61, 21);
            this.txtDocOrigDangerousBurden.TabIndex = 1;
            this.txtDocOrigDangerousBurden.ValueChanged += new EventHandler(ValueChangedEvent);

            var txtDangerousBurden2_Appearance = new Infragistics.Win.Appearance();
            txtDangerousBurden2_Appearance.BackColor = Color.DarkSeaGreen;
            txtDangerousBurden2_Appearance.BackColorDisabled = Color.DarkSeaGreen;
            this.txtDangerousBurden2.Appearance = txtDangerousBurden2_Appearance;
            this.txtDangerousBurden2.BackColor = Color.DarkSeaGreen;
            this.txtDangerousBurden2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDangerousBurden2.Location = new Point(115, 53);
            this.txtDangerousBurden2.Name = "txtDangerousBurden2";
            this.txtDangerousBurden2.ReadOnly = true;
            this.txtDangerousBurden2.Size = new Size(269, 21);
            this.txtDangerousBurden2.TabIndex = 3;
            this.txtDangerousBurden2.TabStop = false;
            this.txtDangerousBurden2.ValueChanged += new EventHandler(ValueChangedEvent);

            this.btnDanger2.Location = new Point(391, 51);
            this.btnDanger2.Name = "btnDanger2";
            this.btnDanger2.Size = new Size(61, 24);
            this.btnDanger2.TabIndex = 4;
            this.btnDanger2.Text = "Procurar";
            this.btnDanger2.Click += new EventHandler(btnFindFileClick);


            this.ultraLabel11.AutoSize = true;
            this.ultraLabel11.Location = new Point(11, 56);
            this.ultraLabel11.Name = "ultraLabel11";
            this.ultraLabel11.Size = new Size(93, 14);
            this.ultraLabel11.TabIndex = 60;
            this.ultraLabel11.Text = "Formulário 2ª via:";

            var txtDangerousBurden_Appearance = new Infragistics.Win.Appearance();
            txtDangerousBurden_Appearance.BackColor = Color.DarkSeaGreen;
            txtDangerousBurden_Appearance.BackColorDisabled = Color.DarkSeaGreen;
            this.txtDangerousBurden.Appearance = txtDangerousBurden_Appearance;
            this.txtDangerousBurden.BackColor = Color.DarkSeaGreen;
            this.txtDangerousBurden.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDangerousBurden.Location = new Point(115, 24);
            this.txtDangerousBurden.Name = "txtDangerousBurden";
            this.txtDangerousBurden.ReadOnly = true;
            this.txtDangerousBurden.Size = new Size(269, 21);
            this.txtDangerousBurden.TabIndex = 1;
            this.txtDangerousBurden.TabStop = false;
            this.txtDangerousBurden.ValueChanged += new EventHandler(ValueChangedEvent);

            this.btnDanger1.Location = new Point(391, 22);
            this.btnDanger1.Name = "btnDanger1";
            this.btnDanger1.Size = new Size(61, 24);
            this.btnDanger1.TabIndex = 2;
            this.btnDanger1.Text = "Procurar";
            this.btnDanger1.Click += new EventHandler(btnFindFileClick);

            this.ultraLabel12.AutoSize = true;
            this.ultraLabel12.Location = new Point(11, 27);
            this.ultraLabel12.Name = "ultraLabel12";
            this.ultraLabel12.Size = new Size(93, 14);
            this.ultraLabel12.TabIndex = 49;
            this.ultraLabel12.Text = "Formulário 1ª via:";

            this.gbFractionedDangerousBurden.Controls.Add(this.ultraGroupBox32);
            this.gbFractionedDangerousBurden.Controls.Add(this.ultraGroupBox33);
            this.gbFractionedDangerousBurden.Controls.Add(this.txtFractionedDangerousBurden2);
            this.gbFractionedDangerousBurden.Controls.Add(this.btnFractionedDanger2);
            this.gbFractionedDangerousBurden.Controls.Add(this.ultraLabel79);
            this.gbFractionedDangerousBurden.Controls.Add(this.txtFractionedDangerousBurden);
            this.gbFractionedDangerousBurden.Controls.Add(this.btnFractionedDanger1);
            this.gbFractionedDangerousBurden.Controls.Add(this.ultraLabel80);
            this.gbFractionedDangerousBurden.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gbFractionedDangerousBurden.Location = new Point(6, 293);
            this.gbFractionedDangerousBurden.Name = "gbFractionedDangerousBurden";
            this.gbFractionedDangerousBurden.Size = new Size(463, 258);
            this.gbFractionedDangerousBurden.TabIndex = 61;
            this.gbFractionedDangerousBurden.Text = "Carga perigosa fracionada";

            this.ultraGroupBox32.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
            this.ultraGroupBox32.Controls.Add(this.txtFractionedDangerousProductsDuplex2);
            this.ultraGroupBox32.Controls.Add(this.txtFractionedDangerousProductsDuplex);
            this.ultraGroupBox32.Controls.Add(this.ultraLabel108);
            this.ultraGroupBox32.Controls.Add(this.ultraLabel109);
            this.ultraGroupBox32.Controls.Add(this.ultraLabel81);
            this.ultraGroupBox32.Controls.Add(this.txtFractionedDangerousProducts2);
            this.ultraGroupBox32.Controls.Add(this.ultraLabel82);
            this.ultraGroupBox32.Controls.Add(this.txtFractionedDangerousProducts);
            this.ultraGroupBox32.Location = new Point(6, 172);
            this.ultraGroupBox32.Name = "ultraGroupBox32";
            this.ultraGroupBox32.Size = new Size(436, 82);
            this.ultraGroupBox32.TabIndex = 65;
            this.ultraGroupBox32.Text = "Número de produtos perigosos";

            this.txtFractionedDangerousProductsDuplex2.AlwaysInEditMode = true;
            var txtFractionedDangerousProductsDuplex2_Appearance = new Infragistics.Win.Appearance();
            txtFractionedDangerousProductsDuplex2_Appearance.BackColor = Color.White;
            this.txtFractionedDangerousProductsDuplex2.Appearance = txtFractionedDangerousProductsDuplex2_Appearance;
            this.txtFractionedDangerousProductsDuplex2.BackColor = Color.White;
            this.txtFractionedDangerousProductsDuplex2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFractionedDangerousProductsDuplex2.Location = new Point(251, 51);
            this.txtFractionedDangerousProductsDuplex2.MaskInput = "nnn";
            this.txtFractionedDangerousProductsDuplex2.MaxValue = 990;
            this.txtFractionedDangerousProductsDuplex2.MinValue = 1;
            this.txtFractionedDangerousProductsDuplex2.Name = "txtFractionedDangerousProductsDuplex2";
            this.txtFractionedDangerousProductsDuplex2.Nullable = true;
            this.txtFractionedDangerousProductsDuplex2.PromptChar = ' ';
            this.txtFractionedDangerousProductsDuplex2.Size = new Size(77, 21);
            this.txtFractionedDangerousProductsDuplex2.TabIndex = 74;
            this.txtFractionedDangerousProductsDuplex2.ValueChanged += new EventHandler(ValueChangedEvent);
            this.txtFractionedDangerousProductsDuplex2.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);

            this.txtFractionedDangerousProductsDuplex.AlwaysInEditMode = true;
            var txtFractionedDangerousProductsDuplex_Appearance = new Infragistics.Win.Appearance();
            txtFractionedDangerousProductsDuplex_Appearance.BackColor = Color.White;
            this.txtFractionedDangerousProductsDuplex.Appearance = txtFractionedDangerousProductsDuplex_Appearance;
            this.txtFractionedDangerousProductsDuplex.BackColor = Color.White;
            this.txtFractionedDangerousProductsDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFractionedDangerousProductsDuplex.Location = new Point(251, 24);
            this.txtFractionedDangerousProductsDuplex.MaskInput = "nnn";
            this.txtFractionedDangerousProductsDuplex.MaxValue = 990;
            this.txtFractionedDangerousProductsDuplex.MinValue = 1;
            this.txtFractionedDangerousProductsDuplex.Name = "txtFractionedDangerousProductsDuplex";
            this.txtFractionedDangerousProductsDuplex.Nullable = true;
            this.txtFractionedDangerousProductsDuplex.PromptChar = ' ';
            this.txtFractionedDangerousProductsDuplex.Size = new Size(77, 21);
            this.txtFractionedDangerousProductsDuplex.TabIndex = 73;
            this.txtFractionedDangerousProductsDuplex.ValueChanged += new EventHandler(ValueChangedEvent);
            this.txtFractionedDangerousProductsDuplex.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);

            this.ultraLabel108.AutoSize = true;
            this.ultraLabel108.Location = new Point(134, 55);
            this.ultraLabel108.Name = "ultraLabel108";
            this.ultraLabel108.Size = new Size(111, 14);
            this.ultraLabel108.TabIndex = 72;
            this.ultraLabel108.Text = "2ª via frente (dúplex): ";

            this.ultraLabel109.AutoSize = true;
            this.ultraLabel109.Location = new Point(134, 28);
            this.ultraLabel109.Name = "ultraLabel109";
            this.ultraLabel109.Size = new Size(111, 14);
            this.ultraLabel109.TabIndex = 71;
            this.ultraLabel109.Text = "1ª via frente (dúplex): ";

            this.ultraLabel81.AutoSize = true;
            this.ultraLabel81.Location = new Point(6, 55);
            this.ultraLabel81.Name = "ultraLabel81";
            this.ultraLabel81.Size = new Size(35, 14);
            this.ultraLabel81.TabIndex = 52;
            this.ultraLabel81.Text = "2ª via:";

            var txtFractionedDangerousProducts2_Appearance = new Infragistics.Win.Appearance();
            txtFractionedDangerousProducts2_Appearance.BackColor = Color.FromArgb(255, 255, 192);
            this.txtFractionedDangerousProducts2.Appearance = txtFractionedDangerousProducts2_Appearance;
            this.txtFractionedDangerousProducts2.BackColor = Color.FromArgb(255, 255, 192);
            this.txtFractionedDangerousProducts2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFractionedDangerousProducts2.Location = new Point(47, 51);
            this.txtFractionedDangerousProducts2.MaskInput = "nnn";
            this.txtFractionedDangerousProducts2.Name = "txtFractionedDangerousProducts2";
            this.txtFractionedDangerousProducts2.PromptChar = ' ';
            this.txtFractionedDangerousProducts2.Size = new Size(61, 21);
            this.txtFractionedDangerousProducts2.TabIndex = 51;
            this.txtFractionedDangerousProducts2.ValueChanged += new EventHandler(ValueChangedEvent);

            this.ultraLabel82.AutoSize = true;
            this.ultraLabel82.Location = new Point(6, 28);
            this.ultraLabel82.Name = "ultraLabel82";
            this.ultraLabel82.Size = new Size(35, 14);
            this.ultraLabel82.TabIndex = 50;
            this.ultraLabel82.Text = "1ª via:";

            var txtFractionedDangerousProducts_Appearance = new Infragistics.Win.Appearance();
            txtFractionedDangerousProducts_Appearance.BackColor = Color.FromArgb(255, 255, 192);
            this.txtFractionedDangerousProducts.Appearance = txtFractionedDangerousProducts_Appearance;
            this.txtFractionedDangerousProducts.BackColor = Color.FromArgb(255, 255, 192);
            this.txtFractionedDangerousProducts.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFractionedDangerousProducts.Location = new Point(47, 24);
            this.txtFractionedDangerousProducts.MaskInput = "nnn";
            this.txtFractionedDangerousProducts.Name = "txtFractionedDangerousProducts";
            this.txtFractionedDangerousProducts.PromptChar = ' ';
            this.txtFractionedDangerousProducts.Size = new Size(61, 21);
            this.txtFractionedDangerousProducts.TabIndex = 2;
            this.txtFractionedDangerousProducts.ValueChanged += new EventHandler(ValueChangedEvent);


            this.ultraGroupBox33.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
            this.ultraGroupBox33.Controls.Add(this.txtDocOrigFractionedDangerousBurdenDuplex2);
            this.ultraGroupBox33.Controls.Add(this.txtDocOrigFractionedDangerousBurdenDuplex);
            this.ultraGroupBox33.Controls.Add(this.ultraLabel106);
            this.ultraGroupBox33.Controls.Add(this.ultraLabel107);
            this.ultraGroupBox33.Controls.Add(this.ultraLabel77);
            this.ultraGroupBox33.Controls.Add(this.txtDocOrigFractionedDangerousBurden2);
            this.ultraGroupBox33.Controls.Add(this.ultraLabel78);
            this.ultraGroupBox33.Controls.Add(this.txtDocOrigFractionedDangerousBurden);
            this.ultraGroupBox33.Location = new Point(6, 84);
            this.ultraGroupBox33.Name = "ultraGroupBox33";
            this.ultraGroupBox33.Size = new Size(436, 82);
            this.ultraGroupBox33.TabIndex = 5;
            this.ultraGroupBox33.Text = "Número de documentos originários";

            this.txtDocOrigFractionedDangerousBurdenDuplex2.AlwaysInEditMode = true;
            var txtDocOrigFractionedDangerousBurdenDuplex2_Appearance = new Infragistics.Win.Appearance();
            txtDocOrigFractionedDangerousBurdenDuplex2_Appearance.BackColor = Color.White;
            this.txtDocOrigFractionedDangerousBurdenDuplex2.Appearance = txtDocOrigFractionedDangerousBurdenDuplex2_Appearance;
            this.txtDocOrigFractionedDangerousBurdenDuplex2.BackColor = Color.White;
            this.txtDocOrigFractionedDangerousBurdenDuplex2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigFractionedDangerousBurdenDuplex2.Location = new Point(251, 51);
            this.txtDocOrigFractionedDangerousBurdenDuplex2.MaskInput = "nnn";
            this.txtDocOrigFractionedDangerousBurdenDuplex2.MaxValue = 990;
            this.txtDocOrigFractionedDangerousBurdenDuplex2.MinValue = 1;
            this.txtDocOrigFractionedDangerousBurdenDuplex2.Name = "txtDocOrigFractionedDangerousBurdenDuplex2";
            this.txtDocOrigFractionedDangerousBurdenDuplex2.Nullable = true;
            this.txtDocOrigFractionedDangerousBurdenDuplex2.PromptChar = ' ';
            this.txtDocOrigFractionedDangerousBurdenDuplex2.Size = new Size(77, 21);
            this.txtDocOrigFractionedDangerousBurdenDuplex2.TabIndex = 70;
            this.txtDocOrigFractionedDangerousBurdenDuplex2.ValueChanged += new EventHandler(ValueChangedEvent);
            this.txtDocOrigFractionedDangerousBurdenDuplex2.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);

            this.txtDocOrigFractionedDangerousBurdenDuplex.AlwaysInEditMode = true;
            var txtDocOrigFractionedDangerousBurdenDuplex_Appearance = new Infragistics.Win.Appearance();
            txtDocOrigFractionedDangerousBurdenDuplex_Appearance.BackColor = Color.White;
            this.txtDocOrigFractionedDangerousBurdenDuplex.Appearance = txtDocOrigFractionedDangerousBurdenDuplex_Appearance;
            this.txtDocOrigFractionedDangerousBurdenDuplex.BackColor = Color.White;
            this.txtDocOrigFractionedDangerousBurdenDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigFractionedDangerousBurdenDuplex.Location = new Point(251, 24);
            this.txtDocOrigFractionedDangerousBurdenDuplex.MaskInput = "nnn";
            this.txtDocOrigFractionedDangerousBurdenDuplex.MaxValue = 990;
            this.txtDocOrigFractionedDangerousBurdenDuplex.MinValue = 1;
            this.txtDocOrigFractionedDangerousBurdenDuplex.Name = "txtDocOrigFractionedDangerousBurdenDuplex";
            this.txtDocOrigFractionedDangerousBurdenDuplex.Nullable = true;
            this.txtDocOrigFractionedDangerousBurdenDuplex.PromptChar = ' ';
            this.txtDocOrigFractionedDangerousBurdenDuplex.Size = new Size(77, 21);
            this.txtDocOrigFractionedDangerousBurdenDuplex.TabIndex = 69;
            this.txtDocOrigFractionedDangerousBurdenDuplex.ValueChanged += new EventHandler(ValueChangedEvent);
            this.txtDocOrigFractionedDangerousBurdenDuplex.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);

            this.ultraLabel106.AutoSize = true;
            this.ultraLabel106.Location = new Point(134, 55);
            this.ultraLabel106.Name = "ultraLabel106";
            this.ultraLabel106.Size = new Size(111, 14);
            this.ultraLabel106.TabIndex = 68;
            this.ultraLabel106.Text = "2ª via frente (dúplex): ";

            this.ultraLabel107.AutoSize = true;
            this.ultraLabel107.Location = new Point(134, 28);
            this.ultraLabel107.Name = "ultraLabel107";
            this.ultraLabel107.Size = new Size(111, 14);
            this.ultraLabel107.TabIndex = 67;
            this.ultraLabel107.Text = "1ª via frente (dúplex): ";

            this.ultraLabel77.AutoSize = true;
            this.ultraLabel77.Location = new Point(6, 55);
            this.ultraLabel77.Name = "ultraLabel77";
            this.ultraLabel77.Size = new Size(35, 14);
            this.ultraLabel77.TabIndex = 52;
            this.ultraLabel77.Text = "2ª via:";

            var txtDocOrigFractionedDangerousBurden2_Appearance = new Infragistics.Win.Appearance();
            txtDocOrigFractionedDangerousBurden2_Appearance.BackColor = Color.White;
            this.txtDocOrigFractionedDangerousBurden2.Appearance = txtDocOrigFractionedDangerousBurden2_Appearance;
            this.txtDocOrigFractionedDangerousBurden2.BackColor = Color.White;
            this.txtDocOrigFractionedDangerousBurden2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigFractionedDangerousBurden2.Location = new Point(47, 51);
            this.txtDocOrigFractionedDangerousBurden2.MaskInput = "nnn";
            this.txtDocOrigFractionedDangerousBurden2.Name = "txtDocOrigFractionedDangerousBurden2";
            this.txtDocOrigFractionedDangerousBurden2.Nullable = true;
            this.txtDocOrigFractionedDangerousBurden2.PromptChar = ' ';
            this.txtDocOrigFractionedDangerousBurden2.Size = new Size(61, 21);
            this.txtDocOrigFractionedDangerousBurden2.TabIndex = 2;
            this.txtDocOrigFractionedDangerousBurden2.ValueChanged += new EventHandler(ValueChangedEvent);

            this.ultraLabel78.AutoSize = true;
            this.ultraLabel78.Location = new Point(6, 28);
            this.ultraLabel78.Name = "ultraLabel78";
            this.ultraLabel78.Size = new Size(35, 14);
            this.ultraLabel78.TabIndex = 50;
            this.ultraLabel78.Text = "1ª via:";

            var txtDocOrigFractionedDangerousBurden_Appearance = new Infragistics.Win.Appearance();
            txtDocOrigFractionedDangerousBurden_Appearance.BackColor = Color.FromArgb(255, 255, 192);
            this.txtDocOrigFractionedDangerousBurden.Appearance = txtDocOrigFractionedDangerousBurden_Appearance;
            this.txtDocOrigFractionedDangerousBurden.BackColor = Color.FromArgb(255, 255, 192);
            this.txtDocOrigFractionedDangerousBurden.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigFractionedDangerousBurden.Location = new Point(47, 24);
            this.txtDocOrigFractionedDangerousBurden.MaskInput = "nnn";
            this.txtDocOrigFractionedDangerousBurden.Name = "txtDocOrigFractionedDangerousBurden";
            this.txtDocOrigFractionedDangerousBurden.Nullable = true;
            this.txtDocOrigFractionedDangerousBurden.PromptChar = ' ';
            this.txtDocOrigFractionedDangerousBurden.Size = new Size(61, 21);
            this.txtDocOrigFractionedDangerousBurden.TabIndex = 1;
            this.txtDocOrigFractionedDangerousBurden.ValueChanged += new EventHandler(ValueChangedEvent);

            var txtFractionedDangerousBurden2_Appearance = new Infragistics.Win.Appearance();
            txtFractionedDangerousBurden2_Appearance.BackColor = Color.DarkSeaGreen;
            txtFractionedDangerousBurden2_Appearance.BackColorDisabled = Color.DarkSeaGreen;
            this.txtFractionedDangerousBurden2.Appearance = txtFractionedDangerousBurden2_Appearance;
            this.txtFractionedDangerousBurden2.BackColor = Color.DarkSeaGreen;
            this.txtFractionedDangerousBurden2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFractionedDangerousBurden2.Location = new Point(115, 53);
            this.txtFractionedDangerousBurden2.Name = "txtFractionedDangerousBurden2";
            this.txtFractionedDangerousBurden2.ReadOnly = true;
            this.txtFractionedDangerousBurden2.Size = new Size(269, 21);
            this.txtFractionedDangerousBurden2.TabIndex = 3;
            this.txtFractionedDangerousBurden2.TabStop = false;

            this.btnFractionedDanger2.Location = new Point(391, 51);
            this.btnFractionedDanger2.Name = "btnFractionedDanger2";
            this.btnFractionedDanger2.Size = new Size(61, 24);
            this.btnFractionedDanger2.TabIndex = 4;
            this.btnFractionedDanger2.Text = "Procurar";
            this.btnFractionedDanger2.Click += new EventHandler(btnFindFileClick);

            this.ultraLabel79.AutoSize = true;
            this.ultraLabel79.Location = new Point(11, 56);
            this.ultraLabel79.Name = "ultraLabel79";
            this.ultraLabel79.Size = new Size(93, 14);
            this.ultraLabel79.TabIndex = 60;
            this.ultraLabel79.Text = "Formulário 2ª via:";

            var txtFractionedDangerousBurden_Appearance = new Infragistics.Win.Appearance();
            txtFractionedDangerousBurden_Appearance.BackColor = Color.DarkSeaGreen;
            txtFractionedDangerousBurden_Appearance.BackColorDisabled = Color.DarkSeaGreen;
            this.txtFractionedDangerousBurden.Appearance = txtFractionedDangerousBurden_Appearance;
            this.txtFractionedDangerousBurden.BackColor = Color.DarkSeaGreen;
            this.txtFractionedDangerousBurden.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFractionedDangerousBurden.Location = new Point(115, 24);
            this.txtFractionedDangerousBurden.Name = "txtFractionedDangerousBurden";
            this.txtFractionedDangerousBurden.ReadOnly = true;
            this.txtFractionedDangerousBurden.Size = new Size(269, 21);
            this.txtFractionedDangerousBurden.TabIndex = 1;
            this.txtFractionedDangerousBurden.TabStop = false;

            this.btnFractionedDanger1.Location = new Point(391, 22);
            this.btnFractionedDanger1.Name = "btnFractionedDanger1";
            this.btnFractionedDanger1.Size = new Size(61, 24);
            this.btnFractionedDanger1.TabIndex = 2;
            this.btnFractionedDanger1.Text = "Procurar";
            this.btnFractionedDanger1.Click += new EventHandler(btnFindFileClick);

            this.ultraLabel80.AutoSize = true;
            this.ultraLabel80.Location = new Point(11, 27);
            this.ultraLabel80.Name = "ultraLabel80";
            this.ultraLabel80.Size = new Size(93, 14);
            this.ultraLabel80.TabIndex = 49;
            this.ultraLabel80.Text = "Formulário 1ª via:";


            #region TELA
            this.gbFractionedBurden.Controls.Add(this.ultraGroupBox4);
            this.gbFractionedBurden.Controls.Add(this.txtFractionedBurden2);
            this.gbFractionedBurden.Controls.Add(this.btnFindFrac2);
            this.gbFractionedBurden.Controls.Add(this.ultraLabel4);
            this.gbFractionedBurden.Controls.Add(this.txtFractionedBurden);
            this.gbFractionedBurden.Controls.Add(this.btnFindFrac1);
            this.gbFractionedBurden.Controls.Add(this.ultraLabel5);
            this.gbFractionedBurden.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gbFractionedBurden.Location = new Point(6, 111);
            this.gbFractionedBurden.Name = "gbFractionedBurden";
            this.gbFractionedBurden.Size = new Size(463, 176);
            this.gbFractionedBurden.TabIndex = 67;
            this.gbFractionedBurden.Text = "Carga fracionada";

            this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedSolid;
            this.ultraGroupBox4.Controls.Add(this.txtDocOrigFractionedBurdenDuplex2);
            this.ultraGroupBox4.Controls.Add(this.txtDocOrigFractionedBurdenDuplex);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel110);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel111);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox4.Controls.Add(this.txtDocOrigFractionedBurden2);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox4.Controls.Add(this.txtDocOrigFractionedBurden);
            this.ultraGroupBox4.Location = new Point(6, 84);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new Size(436, 82);
            this.ultraGroupBox4.TabIndex = 63;
            this.ultraGroupBox4.Text = "Número de documentos originários";

            this.txtDocOrigFractionedBurdenDuplex2.AlwaysInEditMode = true;
            var txtDocOrigFractionedBurdenDuplex2_Appearance = new Infragistics.Win.Appearance();
            txtDocOrigFractionedBurdenDuplex2_Appearance.BackColor = Color.White;
            this.txtDocOrigFractionedBurdenDuplex2.Appearance = txtDocOrigFractionedBurdenDuplex2_Appearance;
            this.txtDocOrigFractionedBurdenDuplex2.BackColor = Color.White;
            this.txtDocOrigFractionedBurdenDuplex2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigFractionedBurdenDuplex2.Location = new Point(251, 51);
            this.txtDocOrigFractionedBurdenDuplex2.MaskInput = "nnn";
            this.txtDocOrigFractionedBurdenDuplex2.MaxValue = 990;
            this.txtDocOrigFractionedBurdenDuplex2.MinValue = 1;
            this.txtDocOrigFractionedBurdenDuplex2.Name = "txtDocOrigFractionedBurdenDuplex2";
            this.txtDocOrigFractionedBurdenDuplex2.Nullable = true;
            this.txtDocOrigFractionedBurdenDuplex2.PromptChar = ' ';
            this.txtDocOrigFractionedBurdenDuplex2.Size = new Size(77, 21);
            this.txtDocOrigFractionedBurdenDuplex2.TabIndex = 74;
            this.txtDocOrigFractionedBurdenDuplex2.ValueChanged += new EventHandler(ValueChangedEvent);
            this.txtDocOrigFractionedBurdenDuplex2.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);

            this.txtDocOrigFractionedBurdenDuplex.AlwaysInEditMode = true;
            var txtDocOrigFractionedBurdenDuplex_Appearance = new Infragistics.Win.Appearance();
            txtDocOrigFractionedBurdenDuplex_Appearance.BackColor = Color.White;
            this.txtDocOrigFractionedBurdenDuplex.Appearance = txtDocOrigFractionedBurdenDuplex_Appearance;
            this.txtDocOrigFractionedBurdenDuplex.BackColor = Color.White;
            this.txtDocOrigFractionedBurdenDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigFractionedBurdenDuplex.Location = new Point(251, 24);
            this.txtDocOrigFractionedBurdenDuplex.MaskInput = "nnn";
            this.txtDocOrigFractionedBurdenDuplex.MaxValue = 990;
            this.txtDocOrigFractionedBurdenDuplex.MinValue = 1;
            this.txtDocOrigFractionedBurdenDuplex.Name = "txtDocOrigFractionedBurdenDuplex";
            this.txtDocOrigFractionedBurdenDuplex.Nullable = true;
            this.txtDocOrigFractionedBurdenDuplex.PromptChar = ' ';
            this.txtDocOrigFractionedBurdenDuplex.Size = new Size(77, 21);
            this.txtDocOrigFractionedBurdenDuplex.TabIndex = 73;
            this.txtDocOrigFractionedBurdenDuplex.ValueChanged += new EventHandler(ValueChangedEvent);
            this.txtDocOrigFractionedBurdenDuplex.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);

            this.ultraLabel110.AutoSize = true;
            this.ultraLabel110.Location = new Point(134, 55);
            this.ultraLabel110.Name = "ultraLabel110";
            this.ultraLabel110.Size = new Size(111, 14);
            this.ultraLabel110.TabIndex = 72;
            this.ultraLabel110.Text = "2ª via frente (dúplex): ";

            this.ultraLabel111.AutoSize = true;
            this.ultraLabel111.Location = new Point(134, 28);
            this.ultraLabel111.Name = "ultraLabel111";
            this.ultraLabel111.Size = new Size(111, 14);
            this.ultraLabel111.TabIndex = 71;
            this.ultraLabel111.Text = "1ª via frente (dúplex): ";

            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.Location = new Point(6, 55);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new Size(35, 14);
            this.ultraLabel2.TabIndex = 52;
            this.ultraLabel2.Text = "2ª via:";

            var txtDocOrigFractionedBurden2_Appearance = new Infragistics.Win.Appearance();
            txtDocOrigFractionedBurden2_Appearance.BackColor = Color.White;
            this.txtDocOrigFractionedBurden2.Appearance = txtDocOrigFractionedBurden2_Appearance;
            this.txtDocOrigFractionedBurden2.BackColor = Color.White;
            this.txtDocOrigFractionedBurden2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigFractionedBurden2.Location = new Point(47, 51);
            this.txtDocOrigFractionedBurden2.MaskInput = "nnn";
            this.txtDocOrigFractionedBurden2.Name = "txtDocOrigFractionedBurden2";
            this.txtDocOrigFractionedBurden2.Nullable = true;
            this.txtDocOrigFractionedBurden2.PromptChar = ' ';
            this.txtDocOrigFractionedBurden2.Size = new Size(61, 21);
            this.txtDocOrigFractionedBurden2.TabIndex = 51;
            this.txtDocOrigFractionedBurden2.ValueChanged += new EventHandler(ValueChangedEvent);

            this.ultraLabel3.AutoSize = true;
            this.ultraLabel3.Location = new Point(6, 28);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new Size(35, 14);
            this.ultraLabel3.TabIndex = 50;
            this.ultraLabel3.Text = "1ª via:";

            var txtDocOrigFractionedBurden_Appearance = new Infragistics.Win.Appearance();
            txtDocOrigFractionedBurden_Appearance.BackColor = Color.FromArgb(255, 255, 192);
            this.txtDocOrigFractionedBurden.Appearance = txtDocOrigFractionedBurden_Appearance;
            this.txtDocOrigFractionedBurden.BackColor = Color.FromArgb(255, 255, 192);
            this.txtDocOrigFractionedBurden.DisplayStyle =
                Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigFractionedBurden.Location = new Point(47, 24);
            this.txtDocOrigFractionedBurden.MaskInput = "nnn";
            this.txtDocOrigFractionedBurden.Name = "txtDocOrigFractionedBurden";
            this.txtDocOrigFractionedBurden.Nullable = true;
            this.txtDocOrigFractionedBurden.PromptChar = ' ';
            this.txtDocOrigFractionedBurden.Size = new Size(61, 21);
            this.txtDocOrigFractionedBurden.TabIndex = 2;
            this.txtDocOrigFractionedBurden.ValueChanged += new EventHandler(ValueChangedEvent);

            var txtFractionedBurden2_Appearance = new Infragistics.Win.Appearance();
            txtFractionedBurden2_Appearance.BackColor = Color.DarkSeaGreen;
            txtFractionedBurden2_Appearance.BackColorDisabled = Color.DarkSeaGreen;
            this.txtFractionedBurden2.Appearance = txtFractionedBurden2_Appearance;
            this.txtFractionedBurden2.BackColor = Color.DarkSeaGreen;
            this.txtFractionedBurden2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFractionedBurden2.Location = new Point(115, 53);
            this.txtFractionedBurden2.Name = "txtFractionedBurden2";
            this.txtFractionedBurden2.ReadOnly = true;
            this.txtFractionedBurden2.Size = new Size(269, 21);
            this.txtFractionedBurden2.TabIndex = 62;
            this.txtFractionedBurden2.TabStop = false;
            this.txtFractionedBurden2.ValueChanged += new EventHandler(ValueChangedEvent);

            this.btnFindFrac2.Location = new Point(391, 51);
            this.btnFindFrac2.Name = "btnFindFrac2";
            this.btnFindFrac2.Size = new Size(61, 24);
            this.btnFindFrac2.TabIndex = 61;
            this.btnFindFrac2.Text = "Procurar";
            this.btnFindFrac2.Click += new EventHandler(btnFindFileClick);

            this.ultraLabel4.AutoSize = true;
            this.ultraLabel4.Location = new Point(11, 56);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new Size(93, 14);
            this.ultraLabel4.TabIndex = 60;
            this.ultraLabel4.Text = "Formulário 2ª via:";

            var txtFractionedBurden_Appearance = new Infragistics.Win.Appearance();
            txtFractionedBurden_Appearance.BackColor = Color.DarkSeaGreen;
            txtFractionedBurden_Appearance.BackColorDisabled = Color.DarkSeaGreen;
            this.txtFractionedBurden.Appearance = txtFractionedBurden_Appearance;
            this.txtFractionedBurden.BackColor = Color.DarkSeaGreen;
            this.txtFractionedBurden.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFractionedBurden.Location = new Point(115, 24);
            this.txtFractionedBurden.Name = "txtFractionedBurden";
            this.txtFractionedBurden.ReadOnly = true;
            this.txtFractionedBurden.Size = new Size(269, 21);
            this.txtFractionedBurden.TabIndex = 51;
            this.txtFractionedBurden.TabStop = false;
            this.txtFractionedBurden.ValueChanged += new EventHandler(ValueChangedEvent);

            this.btnFindFrac1.Location = new Point(391, 22);
            this.btnFindFrac1.Name = "btnFindFrac1";
            this.btnFindFrac1.Size = new Size(61, 24);
            this.btnFindFrac1.TabIndex = 50;
            this.btnFindFrac1.Text = "Procurar";
            this.btnFindFrac1.Click += new EventHandler(btnFindFileClick);

            this.ultraLabel5.AutoSize = true;
            this.ultraLabel5.Location = new Point(11, 27);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new Size(93, 14);
            this.ultraLabel5.TabIndex = 49;
            this.ultraLabel5.Text = "Formulário 1ª via:";



            #region STEP 1
            this.ultraGroupBox3.Controls.Add(this.txtDocOrigGeneralDuplex);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel95);
            this.ultraGroupBox3.Controls.Add(this.txtDocOrigGeneral);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox3.Controls.Add(this.txtFormularyPatternGeneral);
            this.ultraGroupBox3.Controls.Add(this.btnFindPattern);
            this.ultraGroupBox3.Controls.Add(this.ultraLabel6);

            this.ultraGroupBox3.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraGroupBox3.Location = new Point(6, 14);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new Size(463, 91);
            this.ultraGroupBox3.TabIndex = 0;
            this.ultraGroupBox3.Text = "Configurações padrão";
            // txtDocOrigGeneralDuplex
            this.txtDocOrigGeneralDuplex.AlwaysInEditMode = true;
            var txtDocOrigGeneralDuplex_Appearance = new Infragistics.Win.Appearance();
            txtDocOrigGeneralDuplex_Appearance.BackColor = Color.White;
            this.txtDocOrigGeneralDuplex.Appearance = txtDocOrigGeneralDuplex_Appearance;
            this.txtDocOrigGeneralDuplex.BackColor = Color.White;
            this.txtDocOrigGeneralDuplex.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigGeneralDuplex.Location = new Point(375, 55);
            this.txtDocOrigGeneralDuplex.MaskInput = "nnn";
            this.txtDocOrigGeneralDuplex.MaxValue = 990;
            this.txtDocOrigGeneralDuplex.MinValue = 1;
            this.txtDocOrigGeneralDuplex.Name = "txtDocOrigGeneralDuplex";
            this.txtDocOrigGeneralDuplex.Nullable = true;
            this.txtDocOrigGeneralDuplex.PromptChar = ' ';
            this.txtDocOrigGeneralDuplex.Size = new Size(77, 21);
            this.txtDocOrigGeneralDuplex.TabIndex = 58;
            this.txtDocOrigGeneralDuplex.ValueChanged += new EventHandler(ValueChangedEvent);
            this.txtDocOrigGeneralDuplex.ValidationError += new UltraNumericEditorBase.ValidationErrorEventHandler(NumericTxtValidationError);

            this.ultraLabel95.AutoSize = true;
            this.ultraLabel95.Location = new Point(189, 59);
            this.ultraLabel95.Name = "ultraLabel95";
            this.ultraLabel95.Size = new Size(175, 14);
            this.ultraLabel95.TabIndex = 57;
            this.ultraLabel95.Text = "N. doc. originários frente (dúplex):";
            // txtDocOrigGeneral
            var txtDocOrigGeneral_Appearance = new Infragistics.Win.Appearance();
            txtDocOrigGeneral_Appearance.BackColor = Color.FromArgb(255, 255, 192);
            this.txtDocOrigGeneral.Appearance = txtDocOrigGeneral_Appearance;
            this.txtDocOrigGeneral.BackColor = Color.FromArgb(255, 255, 192);
            this.txtDocOrigGeneral.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtDocOrigGeneral.Location = new Point(115, 55);
            this.txtDocOrigGeneral.MaskInput = "nnn";
            this.txtDocOrigGeneral.Name = "txtDocOrigGeneral";
            this.txtDocOrigGeneral.Nullable = true;
            this.txtDocOrigGeneral.PromptChar = ' ';
            this.txtDocOrigGeneral.Size = new Size(51, 21);
            this.txtDocOrigGeneral.TabIndex = 2;
            this.txtDocOrigGeneral.ValueChanged += new EventHandler(ValueChangedEvent);

            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new Point(11, 59);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new Size(103, 14);
            this.ultraLabel1.TabIndex = 56;
            this.ultraLabel1.Text = "N. Doc. Originários:";
            // txtFormularyPatternGeneral
            var txtFormularyPatternGeneral_Appearance = new Infragistics.Win.Appearance();
            txtFormularyPatternGeneral_Appearance.BackColor = Color.DarkSeaGreen;
            txtFormularyPatternGeneral_Appearance.BackColorDisabled = Color.DarkSeaGreen;
            this.txtFormularyPatternGeneral.Appearance = txtFormularyPatternGeneral_Appearance;
            this.txtFormularyPatternGeneral.BackColor = Color.DarkSeaGreen;
            this.txtFormularyPatternGeneral.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtFormularyPatternGeneral.Location = new Point(115, 24);
            this.txtFormularyPatternGeneral.Name = "txtFormularyPatternGeneral";
            this.txtFormularyPatternGeneral.ReadOnly = true;
            this.txtFormularyPatternGeneral.Size = new Size(270, 21);
            this.txtFormularyPatternGeneral.TabIndex = 0;
            this.txtFormularyPatternGeneral.TabStop = false;
            this.txtFormularyPatternGeneral.ValueChanged += new EventHandler(ValueChangedEvent);
            // btnFindPattern
            this.btnFindPattern.Location = new Point(391, 22);
            this.btnFindPattern.Name = "btnFindPattern";
            this.btnFindPattern.Size = new Size(61, 24);
            this.btnFindPattern.TabIndex = 1;
            this.btnFindPattern.Text = "Procurar";
            this.btnFindPattern.Click += new EventHandler(btnFindFileClick);
            // ultraLabel6
            this.ultraLabel6.AutoSize = true;
            this.ultraLabel6.Location = new Point(11, 27);
            this.ultraLabel6.Name = "ultraLabel6";
            #endregion STEP 1
            #endregion TELA
        }
    }
}
