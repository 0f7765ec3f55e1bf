namespace JalvaTec.Mapper
{
    public partial class frmMapper
    {
        private System.Windows.Forms.Splitter splSeparator;
        private System.Windows.Forms.TabControl tabPanel;
        private System.Windows.Forms.TabPage tGeral;
        private System.Windows.Forms.TabPage tItens;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlBotton;
        private System.Windows.Forms.Panel pnlTab;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlCenter;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblPosition;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Label lblTitle;
        private PanelGrid pnlGrid;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMapper));
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.pnlBotton = new System.Windows.Forms.Panel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblPosition = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.pnlTab = new System.Windows.Forms.Panel();
            this.tabPanel = new System.Windows.Forms.TabControl();
            this.tGeral = new System.Windows.Forms.TabPage();
            this.tItens = new System.Windows.Forms.TabPage();
            this.splSeparator = new System.Windows.Forms.Splitter();
            this.pnlCenter = new System.Windows.Forms.Panel();
            this.pnlGrid = new PanelGrid();
            this.pnlTop.SuspendLayout();
            this.pnlBotton.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.pnlTab.SuspendLayout();
            this.tabPanel.SuspendLayout();
            this.pnlCenter.SuspendLayout();
            this.SuspendLayout();

            // pnlTop
            this.pnlTop.BackColor = System.Drawing.Color.White;
            this.pnlTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTop.Controls.Add(this.lblTitle);
            this.pnlTop.Controls.Add(this.lblDescription);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(688, 56);
            this.pnlTop.TabIndex = 0;

            // lblTitle
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(16, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(143, 13);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "Mapeador de Formulário";

            // lblDescription
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(16, 27);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(449, 13);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Defina o formato do seu Arquivo de Coordenadas de acordo com o Formulário Modelo abaixo.";

            // pnlBotton
            this.pnlBotton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pnlBotton.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBotton.Controls.Add(this.pnlButtons);
            this.pnlBotton.Controls.Add(this.lblPosition);
            this.pnlBotton.Controls.Add(this.lblInfo);
            this.pnlBotton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBotton.Location = new System.Drawing.Point(0, 550);
            this.pnlBotton.Name = "pnlBotton";
            this.pnlBotton.Size = new System.Drawing.Size(688, 32);
            this.pnlBotton.TabIndex = 1;

            // pnlButtons
            this.pnlButtons.Controls.Add(this.btnNext);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlButtons.Location = new System.Drawing.Point(446, 0);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(240, 30);
            this.pnlButtons.TabIndex = 7;

            // btnNext
            this.btnNext.Location = new System.Drawing.Point(144, 5);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 0;
            this.btnNext.Text = "Mapear";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);

            // btnCancel
            this.btnCancel.Location = new System.Drawing.Point(48, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            // lblPosition
            this.lblPosition.AutoSize = true;
            this.lblPosition.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPosition.Location = new System.Drawing.Point(56, 8);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(0, 14);
            this.lblPosition.TabIndex = 6;

            // lblInfo
            this.lblInfo.AutoSize = true;
            this.lblInfo.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.Location = new System.Drawing.Point(8, 8);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(34, 14);
            this.lblInfo.TabIndex = 5;
            this.lblInfo.Text = "INFO:";

            // pnlTab
            this.pnlTab.AutoScroll = true;
            this.pnlTab.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTab.Controls.Add(this.tabPanel);
            this.pnlTab.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlTab.Location = new System.Drawing.Point(0, 56);
            this.pnlTab.Name = "pnlTab";
            this.pnlTab.Size = new System.Drawing.Size(224, 494);
            this.pnlTab.TabIndex = 2;

            // tabPanel
            this.tabPanel.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.tabPanel.Controls.Add(this.tGeral);
            this.tabPanel.Controls.Add(this.tItens);
            this.tabPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.tabPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPanel.Location = new System.Drawing.Point(0, 0);
            this.tabPanel.Multiline = true;
            this.tabPanel.Name = "tabPanel";
            this.tabPanel.SelectedIndex = 0;
            this.tabPanel.Size = new System.Drawing.Size(222, 492);
            this.tabPanel.TabIndex = 19;

            // tGeral
            this.tGeral.AutoScroll = true;
            this.tGeral.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tGeral.Location = new System.Drawing.Point(23, 4);
            this.tGeral.Name = "tGeral";
            this.tGeral.Size = new System.Drawing.Size(195, 484);
            this.tGeral.TabIndex = 0;
            this.tGeral.Text = "Ítens Gerais";
            this.tGeral.UseVisualStyleBackColor = true;

            // tItens
            this.tItens.AutoScroll = true;
            this.tItens.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tItens.Location = new System.Drawing.Point(23, 4);
            this.tItens.Name = "tItens";
            this.tItens.Size = new System.Drawing.Size(195, 484);
            this.tItens.TabIndex = 1;
            this.tItens.Text = "Ítens/Produtos";
            this.tItens.UseVisualStyleBackColor = true;
            this.tItens.Visible = false;

            // splSeparator
            this.splSeparator.Location = new System.Drawing.Point(224, 56);
            this.splSeparator.Name = "splSeparator";
            this.splSeparator.Size = new System.Drawing.Size(3, 494);
            this.splSeparator.TabIndex = 3;
            this.splSeparator.TabStop = false;

            // pnlCenter
            this.pnlCenter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCenter.Controls.Add(this.pnlGrid);
            this.pnlCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCenter.Location = new System.Drawing.Point(227, 56);
            this.pnlCenter.Name = "pnlCenter";
            this.pnlCenter.Size = new System.Drawing.Size(461, 494);
            this.pnlCenter.TabIndex = 4;

            // pnlGrid
            this.pnlGrid.AllowDrop = true;
            this.pnlGrid.AutoScroll = true;
            this.pnlGrid.BackColor = System.Drawing.SystemColors.Control;
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGrid.FileText = "";
            this.pnlGrid.Location = new System.Drawing.Point(0, 0);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(459, 492);
            this.pnlGrid.TabIndex = 0;
            this.pnlGrid.GetValues += new PanelGrid.ReturnPosition(this.pnlGrid_GetValues);

            // frmMapper
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(688, 582);
            this.Controls.Add(this.pnlCenter);
            this.Controls.Add(this.splSeparator);
            this.Controls.Add(this.pnlTab);
            this.Controls.Add(this.pnlBotton);
            this.Controls.Add(this.pnlTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmMapper";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormsMapper";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Mapper_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMapper_FormClosing);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlBotton.ResumeLayout(false);
            this.pnlBotton.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.pnlTab.ResumeLayout(false);
            this.tabPanel.ResumeLayout(false);
            this.pnlCenter.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
