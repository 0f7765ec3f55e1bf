/*
 * Lets the user pick output jobs and a range of days, asks the Cold sync service which authorized
 * or cancelled output documents it would sync, and lists each with its job, key and pending
 * operation. btnJobs_Click keeps the chosen job ids in _selectedJobs, which btnValidate_Click
 * reads when it builds the filter. A run needs at least one job and a start day no later than the
 * end day. Results and a count message go to the list and to ConnectorMain's message area.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Util;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// The Cold validator (G19; shown when the Connector key ShowValidateColdTool is true): for the output jobs
    /// and the period chosen it lists the authorized and cancelled documents that are missing from, or out of
    /// date in, their Cold, as the synchronizer finds them, and what each one lacks. It changes nothing.
    /// </summary>
    public class ValidateColdControl : UserControl
    {
        /// <summary>
        /// Resolved once, when the control is constructed, and reused by every validation run.
        /// </summary>
        private readonly IColdSyncService _coldSyncService = (IColdSyncService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ColdSync);
        /// <summary>
        /// Empty until a job selection is confirmed, so Validate refuses to run before then.
        /// </summary>
        private List<int> _selectedJobs = new List<int>();
        private UltraLabel lblPeriod;
        private DateTimePicker dtStart;
        private DateTimePicker dtEnd;
        private UltraButton btnJobs;
        private UltraLabel lblJobs;
        private UltraButton btnValidate;
        private ListView lstDocuments;

        public ValidateColdControl()
        {
            InitializeComponent();
        }

        private void btnJobs_Click(object sender, EventArgs e)
        {
            using (SelectJobsDialog dialog = new SelectJobsDialog(_selectedJobs, StatisticsDocumentType.Saida))
            {
                // Cancelling keeps the previous selection and label.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                dialog.SelectedJobIds.Sort();
                _selectedJobs = dialog.SelectedJobIds;
                // Ids are joined with semicolons, e.g. jobs 3 and 10 show as 3;10.
                lblJobs.Text = string.Join(";", _selectedJobs);
            }
        }

        private void btnValidate_Click(object sender, EventArgs e)
        {
            if (_selectedJobs.Count == 0)
            {
                ConnectorMain.Instance.ShowMessage("Selecione ao menos um job.", MessageEnum.Error);
                return;
            }
            // Only dates are compared, so two times on the same day pass this check.
            if (dtStart.Value.Date > dtEnd.Value.Date)
            {
                ConnectorMain.Instance.ShowMessage("A data inicial não pode ser superior à data final.", MessageEnum.Error);
                return;
            }

            // EndDate covers the whole last day: an end of 05/03 becomes 05/04 00:00:00 minus one
            // second, i.e. 05/03 23:59:59.
            ColdSyncFilter filter = new ColdSyncFilter
            {
                StartDate = dtStart.Value.Date,
                EndDate = dtEnd.Value.Date.AddDays(1).AddSeconds(-1),
                JobIdList = _selectedJobs,
                SyncType = ColdSyncType.AuthorizedAndCancelledDocuments
            };
            // Authorized and Cancelled are the statuses searched, matching the chosen SyncType.
            filter.StatusToSearch.Add(LogDocumentStatusEnum.Authorized);
            filter.StatusToSearch.Add(LogDocumentStatusEnum.Cancelled);

            // Old rows are cleared before the search, so results from an earlier run never mix
            // with the new ones.
            lstDocuments.Items.Clear();
            // A null result is treated as an empty list, which leads to the all-in-Cold message.
            List<ColdSyncOutputDocumentsVO> documents = _coldSyncService.FindOutputDocumentsToSync(filter) ?? new List<ColdSyncOutputDocumentsVO>();
            foreach (ColdSyncOutputDocumentsVO document in documents)
            {
                // Subitems follow the four columns added in InitializeComponent: id, job, key and
                // pending operation.
                lstDocuments.Items.Add(new ListViewItem(new[]
                {
                    document.LogDocId.ToString(), document.JobId.ToString(), document.DocumentKey, document.SyncOperation.GetDescription()
                }));
            }

            ConnectorMain.Instance.ShowMessage(documents.Count == 0
                ? "Todos os documentos do período estão no Cold."
                : documents.Count + " documento(s) pendente(s) no Cold.", MessageEnum.Information);
        }

        private void InitializeComponent()
        {
            lblPeriod = new UltraLabel { Text = "Período:", Location = new Point(12, 15), AutoSize = true };
            dtStart = new DateTimePicker { Name = "dtStart", Format = DateTimePickerFormat.Short, Location = new Point(80, 12), Size = new Size(110, 21), TabIndex = 0 };
            dtEnd = new DateTimePicker { Name = "dtEnd", Format = DateTimePickerFormat.Short, Location = new Point(200, 12), Size = new Size(110, 21), TabIndex = 1 };
            btnJobs = new UltraButton { Name = "btnJobs", Text = "Jobs...", Location = new Point(12, 42), Size = new Size(75, 23), TabIndex = 2 };
            lblJobs = new UltraLabel { Name = "lblJobs", Location = new Point(95, 47), Size = new Size(400, 18) };
            btnValidate = new UltraButton { Name = "btnValidate", Text = "Validar", Location = new Point(12, 72), Size = new Size(75, 23), TabIndex = 3 };
            lstDocuments = new ListView
            {
                Name = "lstDocuments", Location = new Point(12, 105), Size = new Size(700, 380), View = View.Details, FullRowSelect = true,
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, TabIndex = 4
            };
            lstDocuments.Columns.Add("Documento", 90);
            lstDocuments.Columns.Add("Job", 60);
            lstDocuments.Columns.Add("Chave", 330);
            lstDocuments.Columns.Add("Pendência no Cold", 200);
            btnJobs.Click += btnJobs_Click;
            btnValidate.Click += btnValidate_Click;

            Controls.AddRange(new Control[] { lblPeriod, dtStart, dtEnd, btnJobs, lblJobs, btnValidate, lstDocuments });
            Name = "ValidateColdControl";
            Size = new Size(724, 497);
        }
    }
}
