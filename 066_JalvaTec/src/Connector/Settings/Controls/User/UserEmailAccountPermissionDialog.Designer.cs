namespace JalvaTec.Connector.Settings.Controls.User
{
    partial class UserEmailAccountPermissionDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserEmailAccountPermissionDialog));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.rbDenied = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.txtEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.lstSelectedUsers = new Infragistics.Win.UltraWinListView.UltraListView();
            this.btnaddUser = new Infragistics.Win.Misc.UltraButton();
            this.lstUserToSelect = new Infragistics.Win.UltraWinListView.UltraListView();
            this.btndelUser = new Infragistics.Win.Misc.UltraButton();
            this.btnClose = new Infragistics.Win.Misc.UltraButton();
            this.btnSave = new Infragistics.Win.Misc.UltraButton();
            this.treeImages = new System.Windows.Forms.ImageList(this.components);
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.txtFilterAvaliables = new System.Windows.Forms.ToolStripTextBox();
            this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.txtFilterSelecteds = new System.Windows.Forms.ToolStripTextBox();
            this.ultraGroupBox5 = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rbDenied)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lstSelectedUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstUserToSelect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
            this.ultraGroupBox4.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).BeginInit();
            this.ultraGroupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ultraGroupBox2.Controls.Add(this.rbDenied);
            this.ultraGroupBox2.Location = new System.Drawing.Point(11, 57);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(540, 51);
            this.ultraGroupBox2.TabIndex = 1;
            this.ultraGroupBox2.Text = "Tipo da restrição";
            // 
            // rbDenied
            // 
            this.rbDenied.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.rbDenied.CheckedIndex = 0;
            valueListItem1.DataValue = false;
            valueListItem1.DisplayText = "Permitir";
            valueListItem2.DataValue = true;
            valueListItem2.DisplayText = "Negar";
            this.rbDenied.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.rbDenied.ItemSpacingHorizontal = 5;
            this.rbDenied.ItemSpacingVertical = 5;
            this.rbDenied.Location = new System.Drawing.Point(0, 26);
            this.rbDenied.Name = "rbDenied";
            this.rbDenied.Size = new System.Drawing.Size(120, 18);
            this.rbDenied.TabIndex = 50;
            this.rbDenied.Text = "Permitir";
            this.rbDenied.ValueChanged += new System.EventHandler(this.rbDenied_ValueChanged);
            // 
            // txtEmail
            // 
            appearance1.BackColor = System.Drawing.Color.DarkSeaGreen;
            appearance1.BackColorDisabled = System.Drawing.Color.DarkSeaGreen;
            appearance1.ForeColor = System.Drawing.Color.White;
            appearance1.ForeColorDisabled = System.Drawing.Color.White;
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.txtEmail.Appearance = appearance1;
            this.txtEmail.BackColor = System.Drawing.Color.DarkSeaGreen;
            this.txtEmail.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtEmail.Enabled = false;
            this.txtEmail.Location = new System.Drawing.Point(61, 19);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.ReadOnly = true;
            this.txtEmail.Size = new System.Drawing.Size(473, 21);
            this.txtEmail.TabIndex = 0;
            this.txtEmail.TabStop = false;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(4, 23);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(40, 14);
            this.ultraLabel1.TabIndex = 55;
            this.ultraLabel1.Text = "E-mail:";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ultraGroupBox1.Controls.Add(this.btnaddUser);
            this.ultraGroupBox1.Controls.Add(this.ultraGroupBox3);
            this.ultraGroupBox1.Controls.Add(this.btndelUser);
            this.ultraGroupBox1.Location = new System.Drawing.Point(11, 114);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(540, 314);
            this.ultraGroupBox1.TabIndex = 2;
            this.ultraGroupBox1.Text = "Usuários/Grupos";
            // 
            // lstSelectedUsers
            // 
            this.lstSelectedUsers.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.lstSelectedUsers.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
            this.lstSelectedUsers.Location = new System.Drawing.Point(4, 44);
            this.lstSelectedUsers.Name = "lstSelectedUsers";
            this.lstSelectedUsers.Size = new System.Drawing.Size(244, 237);
            this.lstSelectedUsers.TabIndex = 7;
            this.lstSelectedUsers.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.lstSelectedUsers.ViewSettingsList.MultiColumn = false;
            // 
            // btnaddUser
            // 
            appearance2.Image = resources.GetObject("appearance2.Image");
            this.btnaddUser.Appearance = appearance2;
            this.btnaddUser.ButtonStyle = Infragistics.Win.UIElementButtonStyle.PopupBorderless;
            this.btnaddUser.Location = new System.Drawing.Point(255, 144);
            this.btnaddUser.Name = "btnaddUser";
            this.btnaddUser.Size = new System.Drawing.Size(24, 23);
            this.btnaddUser.TabIndex = 8;
            this.btnaddUser.Click += new System.EventHandler(this.btnaddUser_Click);
            // 
            // lstUserToSelect
            // 
            this.lstUserToSelect.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.lstUserToSelect.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
            this.lstUserToSelect.Location = new System.Drawing.Point(1, 45);
            this.lstUserToSelect.Name = "lstUserToSelect";
            this.lstUserToSelect.Size = new System.Drawing.Size(247, 236);
            this.lstUserToSelect.TabIndex = 10;
            this.lstUserToSelect.Text = "ultraListView1";
            this.lstUserToSelect.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.lstUserToSelect.ViewSettingsList.MultiColumn = false;
            // 
            // btndelUser
            // 
            appearance3.Image = resources.GetObject("appearance3.Image");
            this.btndelUser.Appearance = appearance3;
            this.btndelUser.ButtonStyle = Infragistics.Win.UIElementButtonStyle.PopupBorderless;
            this.btndelUser.Location = new System.Drawing.Point(254, 193);
            this.btndelUser.Name = "btndelUser";
            this.btndelUser.Size = new System.Drawing.Size(26, 23);
            this.btndelUser.TabIndex = 9;
            this.btndelUser.Click += new System.EventHandler(this.btndelUser_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(389, 428);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Fechar";
            // 
            // btnSave
            // 
            this.btnSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSave.Location = new System.Drawing.Point(470, 428);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Gravar";
            // 
            // treeImages
            // 
            this.treeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("treeImages.ImageStream")));
            this.treeImages.TransparentColor = System.Drawing.Color.Transparent;
            this.treeImages.Images.SetKeyName(0, "User 3.png");
            this.treeImages.Images.SetKeyName(1, "Group.png");
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ultraGroupBox3.Controls.Add(this.toolStrip1);
            this.ultraGroupBox3.Controls.Add(this.lstUserToSelect);
            this.ultraGroupBox3.Location = new System.Drawing.Point(286, 23);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(252, 291);
            this.ultraGroupBox3.TabIndex = 56;
            this.ultraGroupBox3.Text = "Disponíveis";
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.txtFilterAvaliables});
            this.toolStrip1.Location = new System.Drawing.Point(1, 16);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(250, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 31;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Padding = new System.Windows.Forms.Padding(59, 0, 0, 0);
            this.toolStripLabel2.Size = new System.Drawing.Size(96, 22);
            this.toolStripLabel2.Text = "Filtrar";
            this.toolStripLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFilterAvaliables
            // 
            this.txtFilterAvaliables.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFilterAvaliables.Name = "txtFilterAvaliables";
            this.txtFilterAvaliables.Size = new System.Drawing.Size(140, 25);
            this.txtFilterAvaliables.TextChanged += new System.EventHandler(this.txtFilterAvaliables_TextChanged);
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ultraGroupBox4.Controls.Add(this.lstSelectedUsers);
            this.ultraGroupBox4.Controls.Add(this.toolStrip2);
            this.ultraGroupBox4.Location = new System.Drawing.Point(11, 138);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(252, 291);
            this.ultraGroupBox4.TabIndex = 57;
            this.ultraGroupBox4.Text = "Selecionados";
            // 
            // toolStrip2
            // 
            this.toolStrip2.AutoSize = false;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.txtFilterSelecteds});
            this.toolStrip2.Location = new System.Drawing.Point(1, 16);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(250, 25);
            this.toolStrip2.Stretch = true;
            this.toolStrip2.TabIndex = 31;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Padding = new System.Windows.Forms.Padding(59, 0, 0, 0);
            this.toolStripLabel1.Size = new System.Drawing.Size(96, 22);
            this.toolStripLabel1.Text = "Filtrar";
            this.toolStripLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFilterSelecteds
            // 
            this.txtFilterSelecteds.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFilterSelecteds.Name = "txtFilterSelecteds";
            this.txtFilterSelecteds.Size = new System.Drawing.Size(140, 25);
            this.txtFilterSelecteds.TextChanged += new System.EventHandler(this.txtFilterSelecteds_TextChanged);
            // 
            // ultraGroupBox5
            // 
            this.ultraGroupBox5.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.ultraGroupBox5.Controls.Add(this.txtEmail);
            this.ultraGroupBox5.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox5.Location = new System.Drawing.Point(11, 7);
            this.ultraGroupBox5.Name = "ultraGroupBox5";
            this.ultraGroupBox5.Size = new System.Drawing.Size(540, 51);
            this.ultraGroupBox5.TabIndex = 51;
            this.ultraGroupBox5.Text = "Conta de e-mail";
            // 
            // UserEmailAccountPermissionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(558, 462);
            this.Controls.Add(this.ultraGroupBox5);
            this.Controls.Add(this.ultraGroupBox4);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserEmailAccountPermissionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Permissões para Conta de e-mail";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserEmailAccountPermissionDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rbDenied)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lstSelectedUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstUserToSelect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
            this.ultraGroupBox4.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox5)).EndInit();
            this.ultraGroupBox5.ResumeLayout(false);
            this.ultraGroupBox5.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet rbDenied;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEmail;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinListView.UltraListView lstSelectedUsers;
        private Infragistics.Win.Misc.UltraButton btnaddUser;
        private Infragistics.Win.UltraWinListView.UltraListView lstUserToSelect;
        private Infragistics.Win.Misc.UltraButton btndelUser;
        private Infragistics.Win.Misc.UltraButton btnClose;
        private Infragistics.Win.Misc.UltraButton btnSave;
        private System.Windows.Forms.ImageList treeImages;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox txtFilterAvaliables;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox txtFilterSelecteds;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox5;
    }
}
