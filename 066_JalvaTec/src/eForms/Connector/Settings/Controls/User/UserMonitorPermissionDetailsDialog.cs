/*
 * Lets the user pick jobs in a grid bound to tbPermissions, choose a profile and a deny flag, and
 * turns the ticked rows into UserMonitorPermissionDTO entries in MonitorPermissions. The first
 * constructor lists every job from a cached _jobs list, minus excluded ids, with a live name
 * filter. The second shows only the given permissions, all ticked, with grid and filter disabled.
 * RefreshPermissions rebuilds MonitorPermissions from the ticked rows on Save and after a profile
 * is picked, so callers read MonitorPermissions and Profile once the dialog returns OK.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Core.Service;
using JalvaTec.Core.Util;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.Services.Business.User;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Controls.User;

namespace JalvaTec.eForms.Connector.Settings.Controls.User
{
    public partial class UserMonitorPermissionDetailsDialog : Form
    {
        private ITorrelioJobService _service = (ITorrelioJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob);
        private IUserService _userService = (IUserService)ConnectorMain.Instance.Factory.GetService(ServiceConst.User);
        /// <summary>
        /// Job ids left out of the list; only RefreshJobs consults this, so edit mode ignores it.
        /// </summary>
        private List<long> _idsToExclude;
        /// <summary>
        /// Cache of jobs: null until RefreshJobs first loads all of them; in edit mode it starts
        /// empty and is filled job by job.
        /// </summary>
        private List<SimpleJobVO> _jobs;
        private UserComponent _user;

        public List<UserMonitorPermissionDTO> MonitorPermissions { get; set; }
        public UserProfileVO Profile { get; set; }

        public UserMonitorPermissionDetailsDialog(UserComponent user, List<long> idsToExclude)
        {
            _idsToExclude = idsToExclude;
            _user = user;
            // InitializeComponent must run before RefreshJobs, which reads txtFilter, the grid and
            // the table.
            InitializeComponent();
            MonitorPermissions = new List<UserMonitorPermissionDTO>();
            RefreshJobs();
            this.chkDenied.Checked = MonitorPermissions.Count > 0 && MonitorPermissions.All(x => x.Denied);
        }

        public UserMonitorPermissionDetailsDialog(UserComponent user, List<UserMonitorPermissionDTO> permissions,
                                                  List<long> idsToExclude)
        {

            _idsToExclude = idsToExclude;
            _user = user;
            InitializeComponent();
            MonitorPermissions = permissions;

            // The profile is shown only when permissions that have a profile share one ProfileID:
            // {5, 5, none} gives one distinct id and a lookup, {5, 7} gives two and leaves the box
            // empty.
            if (permissions.Where(x => x.ProfileID.HasValue).Select(x => x.ProfileID).Distinct().Count() == 1)
            {
                Profile = (UserProfileVO)_userService.FindByName(permissions.First(x => !String.IsNullOrWhiteSpace(x.ProfileName)).ProfileName);
                txtProfileName.Text = Profile.Name;
            }

            // An empty list is needed because LoadConnectionsToEdit calls _jobs.Any and adds to
            // it.
            _jobs = new List<SimpleJobVO>();
            LoadConnectionsToEdit();
            // The Count check is needed because All is true on an empty list.
            this.chkDenied.Checked = MonitorPermissions?.Count > 0 && MonitorPermissions.All(x => x.Denied);
        }
        public void RefreshJobs()
        {
            if (_jobs == null)
                _jobs = this._service.FindAllSimpleJobsForUserMonitorPermissions();


            // Ticked jobs stay listed and ticked whatever the filter, so a filter change keeps them.
            var ticked = this.GetSelectedRows().Select(r => r["id"].ToString()).ToList();
            // Rows are cleared only after the ticked ids are read from them; the other order would
            // lose every tick.
            this.tbPermissions.Rows.Clear();
            this.btnOk.Enabled = true;
            foreach (SimpleJobVO job in _jobs)
            {
                if (_idsToExclude.Any(x => x == job.Id))
                {
                    continue;
                }
                // Case-insensitive substring match: filter "rep" keeps a job named "Daily Report".
                var filter = txtFilter.Text;
                bool isTicked = ticked.Contains(job.Id.ToString());
                if (!String.IsNullOrWhiteSpace(filter))
                {
                    if (isTicked || job.JobName.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) > -1)
                    {
                        // Values follow the column order Id, selected, name, type, with the id
                        // stored as a string.
                        this.tbPermissions.Rows.Add(new object[] { job.Id.ToString(), isTicked,
                            job.JobName, uUtil.GetEnumDescription(job.Kind) });
                    }
                }
                else
                {
                    this.tbPermissions.Rows.Add(new object[] { job.Id.ToString(), isTicked,
                        job.JobName, uUtil.GetEnumDescription(job.Kind) });
                }
            }

            // Save is disabled when no row is listed, for example when the filter matches nothing
            // and nothing is ticked.
            if (tbPermissions.Rows.Count < 1)
                this.btnOk.Enabled = false;
        }

        /// <summary>
        /// Every given permission becomes a ticked row, fetching any job missing from the cache by
        /// id; disabling grid and filter fixes the selection, and the active cell and row
        /// highlights go back to their defaults.
        /// </summary>
        public void LoadConnectionsToEdit()
        {
            this.tbPermissions.Rows.Clear();
            foreach (var permission in MonitorPermissions)
            {
                int jobId = System.Convert.ToInt32(permission.JobId);
                if (!_jobs.Any(x => x.Id == jobId))
                {
                    _jobs.Add(_service.FindSimpleJobById(jobId));
                }
                var job = _jobs.FirstOrDefault(x => x.Id == jobId);

                this.tbPermissions.Rows.Add(new object[] { job.Id.ToString(), true, job.JobName, uUtil.GetEnumDescription(job.Kind) });
            }
            this.gridJobs.Enabled = false;
            this.txtFilter.Enabled = false;
            this.gridJobs.DisplayLayout.Override.ActiveCellAppearance.Reset();
            this.gridJobs.DisplayLayout.Override.ActiveRowAppearance.Reset();
        }


        /// <summary>
        /// Cancelling the profile picker leaves Profile and the permissions unchanged; OK rebuilds
        /// the permissions at once so they carry the new profile.
        /// </summary>
        private void btnSelectProfile_Click(object sender, EventArgs e)
        {
            var dialog = new SelectProfileUserDialog(true);

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.Profile = dialog.Profile;
                this.txtProfileName.Text = dialog.Profile?.Name;
                this.RefreshPermissions();
            }
        }

        /// <summary>
        /// Clears and refills the same list object, so in edit mode the list passed to the
        /// constructor is changed too; each entry takes the user ID, the current deny check and the
        /// profile id and name, or nulls with no profile.
        /// </summary>
        private void RefreshPermissions()
        {
            var selected = this.GetSelectedRows();
            MonitorPermissions.Clear();

            foreach (var dataRow in selected)
            {
                int jobId = System.Convert.ToInt32(dataRow["id"].ToString());
                if (!_jobs.Any(x => x.Id == jobId))
                {
                    _jobs.Add(_service.FindSimpleJobById(jobId));
                }
                var job = _jobs.FirstOrDefault(x => x.Id == jobId);
                MonitorPermissions.Add(new UserMonitorPermissionDTO(_user.ID, job.Id, job.JobName,
                    this.chkDenied.Checked, Profile?.ID, Profile?.Name));
            }
        }

        private List<DataRow> GetSelectedRows()
        {
            List<DataRow> retorno = new List<DataRow>();

            foreach (UltraGridRow row in this.gridJobs.Rows)
            {
                // Update commits pending grid edits to the DataRows, so a tick still in edit mode
                // is counted below.
                row.Update();
            }

            foreach (DataRow row in tbPermissions.Rows)
            {
                // A DBNull value gives an empty string and counts as unticked.
                if (row["selected"].ToString().ToLower() == "true") { retorno.Add(row); }
            }
            return retorno;
        }

        /// <summary>
        /// Toggles the tick of each selected row; the name column selects the row on click, so
        /// clicking a name ticks or unticks it. Update before reading and after writing keeps cell
        /// and DataRow in step.
        /// </summary>
        private void gridCold_ClickCell(object sender, Infragistics.Win.UltraWinGrid.ClickCellEventArgs e)
        {
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.gridJobs.Selected.Rows)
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

        private void gridCold_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.RefreshPermissions();
            // RefreshPermissions must run first, because setting DialogResult closes the modal
            // dialog.
            this.DialogResult = DialogResult.OK;
        }

        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke rebuilds the whole table from the cache.
            this.RefreshJobs();
        }

    }
}
