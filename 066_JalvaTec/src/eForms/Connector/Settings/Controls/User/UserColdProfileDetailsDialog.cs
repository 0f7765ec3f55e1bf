/*
 * Lets a user pick cold connections and a profile, then hands the result back through
 * ColdProfiles. The first constructor opens in add mode: it lists compiled connections from the
 * output connection service, leaves out excluded ids, and offers a name filter. The second
 * constructor opens in edit mode: it shows the given entries already checked and locks both the
 * grid and the filter. In both modes RefreshProfiles rebuilds ColdProfiles from the checked rows
 * of tbColdConnection, the table the grid is bound to. It runs when a profile is picked and again
 * on Salvar.
 */
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Controls.User;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.User;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.User
{
    public class UserColdProfileDetailsDialog : Form
    {
        #region Private Members

        private IOutputConnectionService _service;
        private IUserService _userService;
        /// <summary>
        /// Connection ids that RefreshColdConnection never lists, even when they match the filter.
        /// </summary>
        private List<long> _idsToExclude;
        /// <summary>
        /// Loaded from the service on the first refresh only, so later filter changes reuse it.
        /// </summary>
        private DataSet _dsColdConnections;
        private UserComponent _user;
        /// <summary>
        /// True only in add mode. It is copied into every DTO and, when false, lets RefreshProfiles
        /// keep each entry's own profile.
        /// </summary>
        private bool _newRegisters;
        /// <summary>
        /// Set once a profile comes back from the selection dialog; after that, entries no longer
        /// keep their earlier profiles.
        /// </summary>
        private bool _profileChosen;

        #endregion Private Members

        #region ProPriedades

        /// <summary>
        /// The dialog's output, read by the caller after DialogResult.OK. In edit mode it is the
        /// caller's list itself, cleared and refilled in place.
        /// </summary>
        public List<UserColdProfileDTO> ColdProfiles { get; set; }
        public UserProfileVO Profile { get; set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Add mode: starts with an empty result list and fills the grid at once, so
        /// InitializeComponent must run first.
        /// </summary>
        public UserColdProfileDetailsDialog(UserComponent user, List<long> idsToExclude)
        {
            _service = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
            _userService = (IUserService)ConnectorMain.Instance.Factory.GetService(ServiceConst.User);
            _idsToExclude = idsToExclude;
            _newRegisters = true;
            _user = user;
            InitializeComponent();

            ColdProfiles = new List<UserColdProfileDTO>();
            RefreshColdConnection();
        }

        /// <summary>
        /// Edit mode: _newRegisters stays false, and the grid shows exactly the given entries.
        /// </summary>
        public UserColdProfileDetailsDialog(UserComponent user, List<UserColdProfileDTO> coldProfiles, List<long> idsToExclude)
        {
            _service = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);
            _userService = (IUserService)ConnectorMain.Instance.Factory.GetService(ServiceConst.User);
            _idsToExclude = idsToExclude;
            _user = user;
            InitializeComponent();

            ColdProfiles = coldProfiles;

            // Counts distinct non-null profile ids; for example, ids 3, 3 and null give 1, while 3
            // and 5 give 2.
            var preSelected = coldProfiles.Where(x => x.ProfileID != null).Select(x => x.ProfileID).Distinct().Count();
            
            // With exactly one shared profile, that profile becomes Profile for all entries;
            // otherwise Profile stays null and each entry keeps its own.
            if (preSelected == 1)
            {
                // Looks the profile up by the name of the first entry whose name is not blank.
                Profile = (UserProfileVO)_userService.FindByName(coldProfiles.First(x => !string.IsNullOrWhiteSpace(x.ProfileName)).ProfileName);
                txtProfileName.Text = Profile.Name;
            }

            LoadConnectionsToEdit();
        }

        #endregion Construtores

        #region Methods

        /// <summary>
        /// Refresh Cold Connections.
        /// </summary>
        public void RefreshColdConnection()
        {

            if (_dsColdConnections == null)
            {
                _dsColdConnections = _service.FindAllColdConnections();
            }

            // The table is rebuilt on every refresh. Checked connections stay listed and checked
            // whatever the filter, so a filter change keeps them.
            var ticked = GetSelectedRows().Select(r => r["id"].ToString()).ToList();
            tbColdConnection.Rows.Clear();

            btnOk.Enabled = true;

            foreach (DataRow item in _dsColdConnections.Tables[0].Rows)
            {
                // The id arrives as a data row value and is parsed from its text form.
                var id = Convert.ToInt64(item["id"].ToString());

                if (!_idsToExclude.Any(x => x == id))
                {
                    // Only connections whose compiled count is above zero are offered.
                    if (Convert.ToInt32(item["compiled"]) > 0)
                    {
                        var filter = txtFilter.Text;
                        string name = item["name"].ToString();
                        bool isTicked = ticked.Contains(id.ToString());

                        if (!string.IsNullOrWhiteSpace(filter))
                        {
                            // With filter "fin", a row named "Finance" shows because of the
                            // case-insensitive match, and a ticked "Sales" row also shows.
                            if (isTicked || name.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) > -1)
                            {
                                tbColdConnection.Rows.Add(id.ToString(), isTicked, name, item["METADATAFILE"].ToString());
                            }
                        }
                        else
                        {
                            tbColdConnection.Rows.Add(id.ToString(), isTicked, name, item["METADATAFILE"].ToString());
                        }
                    }
                }
            }

            // Saving is blocked when nothing is listed, for example when every connection is
            // excluded or filtered out.
            if (tbColdConnection.Rows.Count < 1)
            {
                btnOk.Enabled = false;
            }
        }

        /// <summary>
        /// Lists every entry as checked, then disables the grid and filter so the set cannot
        /// change; the appearance resets drop the active cell and row styling.
        /// </summary>
        public void LoadConnectionsToEdit()
        {
            tbColdConnection.Rows.Clear();

            foreach (var item in ColdProfiles)
            {
                tbColdConnection.Rows.Add(item.ColdId.ToString(), true, item.ColdName, item.Metadata);
            }

            gridCold.Enabled = false;
            txtFilter.Enabled = false;
            gridCold.DisplayLayout.Override.ActiveCellAppearance.Reset();
            gridCold.DisplayLayout.Override.ActiveRowAppearance.Reset();
        }

        #endregion

        #region Events

        /// <summary>
        /// The dialog may return a null Profile; the entries are then rebuilt with no profile id or
        /// name.
        /// </summary>
        private void btnSelectProfile_Click(object sender, EventArgs e)
        {
            var dialog = new SelectProfileUserDialog(true);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Profile = dialog.Profile;
                _profileChosen = true;
                txtProfileName.Text = dialog.Profile?.Name;
                RefreshProfiles();
            }
        }

        private void RefreshProfiles()
        {
            var rows = GetSelectedRows();

            // The list is rebuilt from the checked rows only, so unchecked rows drop out. Each
            // entry takes the current Profile; when editing with no profile chosen, it keeps its own.
            var previous = ColdProfiles.ToList();
            ColdProfiles.Clear();

            foreach (var item in rows)
            {
                string coldId = item["id"].ToString();
                string coldName = item["name"].ToString();
                string metadata = item["metadata"].ToString();

                long userId = _user.ID;
                long? profileId = Profile?.ID;
                string profileName = Profile?.Name;

                // With ColdProfiles of cold 4 → profile 9, editing with no pick keeps 9 for cold 4
                // instead of taking null.
                if (!_profileChosen && Profile == null && !_newRegisters)
                {
                    var existing = previous.FirstOrDefault(p => p.ColdId.ToString() == coldId);
                    if (existing != null)
                    {
                        profileId = existing.ProfileID;
                        profileName = existing.ProfileName;
                    }
                }

                // Throws if the id text is not numeric; the total-permission flag is read from the
                // checkbox at this moment.
                ColdProfiles.Add(new UserColdProfileDTO(userId, Convert.ToInt64(coldId), coldName, profileId, profileName, metadata, _newRegisters, chkTotalPermission.Checked));
            }
        }

        /// <summary>
        /// Get all info from selected rows.
        /// </summary>
        /// <returns>Row list.</returns>
        private List<DataRow> GetSelectedRows()
        {
            List<DataRow> rows = new List<DataRow>();

            // update grid to have actual value
            foreach (UltraGridRow item in gridCold.Rows)
            {
                // Commits pending cell edits to the bound table, so a checkbox clicked just before
                // reading is counted.
                item.Update();
            }

            foreach (DataRow row in tbColdConnection.Rows)
            {
                // Compared as text, so an unset DBNull value (empty text) counts as unchecked.
                if (row["selected"].ToString().ToLower() == "true")
                {
                    rows.Add(row);
                }
            }

            return rows;
        }

        /// <summary>
        /// Toggles the selected cell of each selected row; the single-row select type means at most
        /// one. The first Update commits any edit, and the second writes the toggled value to the
        /// table.
        /// </summary>
        private void gridCold_ClickCell(object sender, ClickCellEventArgs e)
        {
            foreach (UltraGridRow row in gridCold.Selected.Rows)
            {
                row.Update();

                if (row.Cells["selected"].Value.ToString().ToLower() == "true")
                {
                    row.Cells["selected"].Value = "False";
                }
                else
                {
                    row.Cells["selected"].Value = "True";
                }

                row.Update();
            }
        }

        private void gridCold_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the result from the current checks before closing, so ColdProfiles matches what
        /// the caller sees.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            RefreshProfiles();
            DialogResult = DialogResult.OK;
        }

        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            RefreshColdConnection();
        }

        private void chkTotalPermission_CheckedChanged(object sender, EventArgs e)
        {
            // Updates entries that already exist; entries built later read the checkbox
            // themselves.
            ColdProfiles.ForEach(p => p.GiveTotalPermissions = chkTotalPermission.Checked);
        }

        #endregion

        #region Windows Form Designer generated code

        private IContainer components;
        private Infragistics.Win.Misc.UltraButton btnSelectProfile;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtProfileName;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton btnOk;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private DataSet dsConnections;
        private DataTable tbColdConnection;
        private DataColumn dataColumn1;
        private DataColumn dataColumn3;
        private DataColumn dataColumn9;
        private DataColumn dataColumn2;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridCold;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private ToolStrip toolStrip4;
        private ToolStripLabel toolStripLabel2;
        private ToolStripTextBox txtFilter;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkTotalPermission;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Binds gridCold to tbColdConnection, so rows added to that table appear in the grid. The
        /// Id and metadata columns are hidden, and clicking a name selects its row.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("tbColdConnection", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Id");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("selected");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("name");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("metadata");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            this.btnSelectProfile = new Infragistics.Win.Misc.UltraButton();
            this.txtProfileName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.dsConnections = new System.Data.DataSet();
            this.tbColdConnection = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.gridCold = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.txtFilter = new System.Windows.Forms.ToolStripTextBox();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkTotalPermission = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize)(this.txtProfileName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsConnections)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbColdConnection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkTotalPermission)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSelectProfile
            // 
            this.btnSelectProfile.Location = new System.Drawing.Point(399, 31);
            this.btnSelectProfile.Name = "btnSelectProfile";
            this.btnSelectProfile.Size = new System.Drawing.Size(24, 21);
            this.btnSelectProfile.TabIndex = 88;
            this.btnSelectProfile.Text = "...";
            this.btnSelectProfile.Click += new System.EventHandler(this.btnSelectProfile_Click);
            // 
            // txtProfileName
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.txtProfileName.Appearance = appearance1;
            this.txtProfileName.BackColor = System.Drawing.Color.White;
            this.txtProfileName.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.txtProfileName.Location = new System.Drawing.Point(122, 31);
            this.txtProfileName.Name = "txtProfileName";
            this.txtProfileName.ReadOnly = true;
            this.txtProfileName.Size = new System.Drawing.Size(271, 21);
            this.txtProfileName.TabIndex = 87;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.Location = new System.Drawing.Point(19, 35);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(97, 14);
            this.ultraLabel1.TabIndex = 86;
            this.ultraLabel1.Text = "Perfil selecionado:";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(518, 391);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 82;
            this.btnOk.Text = "Salvar";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(437, 391);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 81;
            this.btnCancel.Text = "Cancelar";
            // 
            // dsConnections
            // 
            this.dsConnections.DataSetName = "dsConnections";
            this.dsConnections.Tables.AddRange(new System.Data.DataTable[] {
            this.tbColdConnection});
            // 
            // tbColdConnection
            // 
            this.tbColdConnection.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn3,
            this.dataColumn9,
            this.dataColumn2});
            this.tbColdConnection.TableName = "tbColdConnection";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "Id";
            // 
            // dataColumn3
            // 
            this.dataColumn3.Caption = "";
            this.dataColumn3.ColumnName = "selected";
            this.dataColumn3.DataType = typeof(bool);
            // 
            // dataColumn9
            // 
            this.dataColumn9.Caption = "Nome";
            this.dataColumn9.ColumnName = "name";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "metadata";
            // 
            // gridCold
            // 
            this.gridCold.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridCold.DataMember = "tbColdConnection";
            this.gridCold.DataSource = this.dsConnections;
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridCold.DisplayLayout.Appearance = appearance2;
            this.gridCold.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.Header.CheckBoxSynchronization = Infragistics.Win.UltraWinGrid.HeaderCheckBoxSynchronization.RowsCollection;
            ultraGridColumn2.Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.Always;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.MaxWidth = 40;
            ultraGridColumn2.MinWidth = 40;
            ultraGridColumn2.SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Disabled;
            ultraGridColumn2.Width = 40;
            ultraGridColumn3.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            ultraGridColumn3.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridColumn4.Hidden = true;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            ultraGridBand1.GroupHeadersVisible = false;
            ultraGridBand1.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridCold.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.gridCold.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridCold.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.gridCold.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridCold.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.gridCold.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridCold.DisplayLayout.GroupByBox.Hidden = true;
            this.gridCold.DisplayLayout.GroupByBox.Prompt = "Arraste a coluna e solte aqui para agrupar.";
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance5.ForeColor = System.Drawing.SystemColors.Highlight;
            this.gridCold.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.gridCold.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridCold.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridCold.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.gridCold.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridCold.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridCold.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridCold.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridCold.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
            this.gridCold.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
            this.gridCold.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
            this.gridCold.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
            this.gridCold.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.gridCold.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridCold.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridCold.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            this.gridCold.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
            this.gridCold.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            this.gridCold.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
            this.gridCold.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.gridCold.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridCold.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.gridCold.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridCold.DisplayLayout.Override.CellAppearance = appearance9;
            this.gridCold.DisplayLayout.Override.CellPadding = 0;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.gridCold.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.gridCold.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.gridCold.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridCold.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            appearance12.ForeColorDisabled = System.Drawing.Color.Black;
            this.gridCold.DisplayLayout.Override.RowAppearance = appearance12;
            this.gridCold.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
            this.gridCold.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridCold.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
            this.gridCold.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridCold.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.gridCold.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridCold.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridCold.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gridCold.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridCold.ExitEditModeOnLeave = false;
            this.gridCold.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridCold.Location = new System.Drawing.Point(3, 52);
            this.gridCold.Name = "gridCold";
            this.gridCold.Size = new System.Drawing.Size(582, 212);
            this.gridCold.TabIndex = 89;
            this.gridCold.Text = "ultraGrid1";
            this.gridCold.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.gridCold_InitializeLayout);
            this.gridCold.ClickCell += new Infragistics.Win.UltraWinGrid.ClickCellEventHandler(this.gridCold_ClickCell);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox1.Controls.Add(this.toolStrip4);
            this.ultraGroupBox1.Controls.Add(this.gridCold);
            this.ultraGroupBox1.Location = new System.Drawing.Point(8, 8);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(585, 265);
            this.ultraGroupBox1.TabIndex = 90;
            this.ultraGroupBox1.Text = "Conexões Cold";
            // 
            // toolStrip4
            // 
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2,
            this.txtFilter});
            this.toolStrip4.Location = new System.Drawing.Point(1, 16);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(583, 33);
            this.toolStrip4.TabIndex = 90;
            this.toolStrip4.Text = "toolStrip1";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Margin = new System.Windows.Forms.Padding(375, 3, 0, 2);
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(37, 28);
            this.toolStripLabel2.Text = "Filtrar";
            // 
            // txtFilter
            // 
            this.txtFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFilter.Margin = new System.Windows.Forms.Padding(1, 5, 1, 5);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(150, 23);
            this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
            this.ultraGroupBox2.Controls.Add(this.txtProfileName);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox2.Controls.Add(this.btnSelectProfile);
            this.ultraGroupBox2.Location = new System.Drawing.Point(7, 305);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(585, 71);
            this.ultraGroupBox2.TabIndex = 91;
            this.ultraGroupBox2.Text = "Perfil";
            // 
            // chkTotalPermission
            // 
            this.chkTotalPermission.AutoSize = true;
            this.chkTotalPermission.GlyphInfo = Infragistics.Win.UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            this.chkTotalPermission.Location = new System.Drawing.Point(12, 282);
            this.chkTotalPermission.Name = "chkTotalPermission";
            this.chkTotalPermission.Size = new System.Drawing.Size(400, 17);
            this.chkTotalPermission.TabIndex = 95;
            this.chkTotalPermission.Text = "Dar automaticamente permissão total a todos os campos restritivos do Cold";
            this.chkTotalPermission.CheckedChanged += new System.EventHandler(this.chkTotalPermission_CheckedChanged);
            // 
            // UserColdProfileDetailsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(605, 421);
            this.Controls.Add(this.chkTotalPermission);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Name = "UserColdProfileDetailsDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Detalhes do perfil do Cold";
            ((System.ComponentModel.ISupportInitialize)(this.txtProfileName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dsConnections)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbColdConnection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridCold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkTotalPermission)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
