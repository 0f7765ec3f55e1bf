/*
 * Narrows the dialog's monitor-permission and cold-profile lists by a case-insensitive substring
 * from a text box and reloads the matching grid, validates e-mail text by pattern, and disposes
 * the form's components. Each filter starts again from the full list property, not from the last
 * result.
 */
using JalvaTec.eForms.New.Core;
using JalvaTec.eForms.New.Core.Business.Model;
using JalvaTec.eForms.Remoting;
using JalvaTec.eForms.Services;
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.Services.Business.User;
using JalvaTec.eForms.VO;
using System;
using System.Data;
using System.Linq;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.User
{
    public partial class UserGroupAndProfileDialog : Form
    {
        private void FilterMonitorPermissions(object sender, EventArgs e)
        {
            var filter = txtMonitorPermissionFilter.Text;
            var list = MonitorPermissions;

            // Blank or whitespace-only text keeps the full list; otherwise a row matches if its
            // job name contains the text or its non-blank profile name does, e.g. "rep" matches
            // job "Reports".
            if (!string.IsNullOrWhiteSpace(filter))
                list = list.Where(x => x.JobName.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) > -1 ||
                                       (!string.IsNullOrWhiteSpace(x.ProfileName) && x.ProfileName.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) > -1))
                    .ToList();

            LoadPermissionsIntoGrid(list);
        }

        private void FilterColdProfiles(object sender, EventArgs e)
        {
            var filter = txtColdProfilesFilter.Text;
            var list = ColdProfiles;

            // Same rule, matching on the cold name instead of the job name.
            if (!string.IsNullOrWhiteSpace(filter))
                list = list.Where(x => x.ColdName.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) > -1 ||
                                       (!string.IsNullOrWhiteSpace(x.ProfileName) && x.ProfileName.IndexOf(filter, StringComparison.InvariantCultureIgnoreCase) > -1))
                    .ToList();

            LoadColdProfilesIntoGrid(list);
        }

        private void ultraCheckEditor1_CheckedChanged(object sender, EventArgs e)
        {
        }

        bool IsValidEmail(string email)
        {
            var regex = @"^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,}(\.[a-zA-Z]{2,})?$";
            return Regex.IsMatch(email, regex);
        }

        protected override void Dispose(bool disposing)
        {
            // The base call runs whether or not components exist.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
