/*
 * A query panel where the user picks jobs, a date range based on emission or processing date, a
 * pendency kind with its status checkboxes, and a save path; the export button is enabled only
 * when all of these are valid. The constructor loads the entry instances and seeds the default
 * dates. Each option change goes through OptionChanged to DoOperation. DoOperation copies the
 * inputs into the shared dynamic _filter, shows only the checkboxes that belong to the chosen
 * pendency kind, and then validates. The two button handlers fill txtJobs and txtPath, which
 * DoOperation then checks.
 */
using log4net;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.eForms.Services.Business.EntryInstance;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.EntryInstance;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;


namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{

    public partial class PendencyQueryControl : UserControl
    {
        /// <summary>
        /// The service fields are resolved through the connector service factory and cast when the
        /// control is constructed, so a factory returning another type makes construction throw.
        /// </summary>
        private IProcessorManagerService _jobService = (IProcessorManagerService)ConnectorServiceFactory.Instance.GetService(ServiceConst.ProcessorManager);

        private ILogDocumentService _logDocumentService = (ILogDocumentService)ConnectorServiceFactory.Instance.GetService(ServiceConst.LogDocument);

        private IEntryDocumentsService _entryDocumentsService = (IEntryDocumentsService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EntryDocument);

        private IEntryInstanceService _entryInstancesService = (IEntryInstanceService)ConnectorServiceFactory.Instance.GetService(ServiceConst.EntryInstance);



        private ILog _log = LogFactory.Instance.GetLogger(LogFactory.PendencyQuery);

        /// <summary>
        /// Because the filter is dynamic, property names such as BeginDate or Jobs are bound only
        /// at runtime, and a member the object lacks fails only when DoOperation runs.
        /// </summary>
        private dynamic _filter;

        /// <summary>
        /// Holds the job ids returned by SelectJobsDialog in ascending order and is passed back to
        /// the dialog as the current selection.
        /// </summary>
        private List<int> _selectedJobs;

        /// <summary>
        /// Keyed by instance Id and filled only with registered instances.
        /// </summary>
        private IDictionary<long, EntryInstanceVO> _entryInstances = new Dictionary<long, EntryInstanceVO>();

        /// <summary>
        /// Keyed by service name and seeded as Stopped for each registered instance; two instances
        /// sharing a service name leave a single entry.
        /// </summary>
        private IDictionary<string, ServiceControllerStatus> _entryServicesStatus = new Dictionary<string, ServiceControllerStatus>();

        private IContainer components;
        private UltraCalendarLook ultraCalendarLook1;
        private SaveFileDialog saveFileDialog;
        private UltraGroupBox ultraGroupBox1;
        private UltraCalendarCombo cmbEmissionEndDate;
        private UltraGroupBox gbPendency;
        private RadioButton rbDocumentContingencyPendency;
        private RadioButton rbCancelPendency;
        private UltraCheckEditor chkContingencyRejected;
        private UltraCheckEditor chkCancelRejected;
        private UltraCheckEditor chkContingencyAborted;
        private UltraCheckEditor chkContingencySendPending;
        private UltraCheckEditor chkContingencyReturnPending;
        private UltraCheckEditor chkCancelPending;
        private UltraLabel lbToEmissionDate;
        private UltraCalendarCombo cmbEmissionStartDate;
        private UltraLabel lbFromEmissionDate;
        private RadioButton rbProcessing;
        private RadioButton rbEmission;
        private UltraTextEditor txtJobs;
        private UltraButton btnSelectJobs;
        private UltraLabel lblJobs;
        private UltraTextEditor txtPath;
        private UltraButton btnPath;
        private UltraButton btnExport;
        private UltraLabel ultraLabel3;
        private RadioButton rbEntryDocuments;
        private RadioButton rbOutputDocuments;
        private UltraCheckEditor chkEntryInProcess;
        private UltraCheckEditor chkEntryConfirmationRejected;
        private UltraCheckEditor chkEntryWaitingConfirmation;
        private UltraCheckEditor chkEntryIgnored;
        private UltraCheckEditor chkEntryAuthorizationOutOfDate;
        private RadioButton rbEntryDocumentsPendency;
        private UltraCheckEditor chkEntryCancelledOutOfDate;
        private UltraCheckEditor chkEntryFail;
        private Panel panel1;



        public PendencyQueryControl()
        {
            InitializeComponent();
            _selectedJobs = new List<int>();
            // Runs the document-type handler once with null sender and args so the initial radio
            // state is applied before the dates are set.
            RadioButtonDocumentTypeCheckedChanged(null, null);
            cmbEmissionEndDate.Value = DateTime.Now;
            cmbEmissionStartDate.Value = DateTime.Now;
            var instances = _entryInstancesService.FindAllEntryInstances();
            IDictionary<long, string> instanceNames = new Dictionary<long, string>();
            // Every instance is visited, but only those flagged Registered go into the
            // service-status and instance dictionaries.
            foreach (var instance in instances)
            {
                instanceNames[instance.Id] = instance.Name;
                if (instance.Registered)
                {
                    _entryServicesStatus[instance.ServiceName] = ServiceControllerStatus.Stopped;
                    _entryInstances[instance.Id] = instance;
                }
            }
            // Entry documents can be chosen only if at least one registered entry instance was
            // found.
            rbEntryDocuments.Enabled = _entryServicesStatus.Count > 0;
        }

        private void OptionChanged(object sender, EventArgs e)
        {
            DoOperation();
        }

        /// <summary>
        /// Rebuilds the filter, fixes which status checkboxes are visible, and then decides whether
        /// export is allowed; it runs on every option change.
        /// </summary>
        private void DoOperation()
        {
            ConnectorMain.Instance.MainForm.ClearMessage();
            DateTime endDate = Convert.ToDateTime(cmbEmissionEndDate.Value);

            // The start date is truncated to midnight and the end date is stretched to 23:59:59,
            // so picking the same day for both covers that whole day.
            _filter.BeginDate = ((DateTime)cmbEmissionStartDate.Value).Date;
            _filter.EndDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, 23, 59, 59);
            // Emission date is used whenever the processing radio button is not checked.
            _filter.UseEmissionDate = !rbProcessing.Checked;
            // The status kind is always SendPendency, whichever pendency radio button is selected.
            _filter.StatusKind = LogDocumentStatusEnum.SendPendency;
            // The int job ids are widened to long and copied into a new array, for example [3, 7]
            // becomes long[] {3, 7}.
            _filter.Jobs =  _selectedJobs.ConvertAll(Convert.ToInt64).ToArray();
            

            // The enumerable is lazy, so each Where below re-reads gbPendency.Controls;
            // non-matching boxes are hidden before the matching ones are shown.
            IEnumerable<UltraCheckEditor> checkboxes = gbPendency.Controls.OfType<UltraCheckEditor>();
            // If none of the three pendency radio buttons is checked, checkbox visibility is left
            // unchanged.
            if (rbDocumentContingencyPendency.Checked)
            {
                checkboxes.Where(chk => chk != chkContingencyRejected && chk != chkContingencyAborted
                    && chk != chkContingencySendPending && chk != chkContingencyReturnPending).ToList().ForEach(chk => chk.Hide());
                checkboxes.Where(chk => chk == chkContingencyRejected || chk == chkContingencyAborted
                    || chk == chkContingencySendPending || chk == chkContingencyReturnPending).ToList().ForEach(chk => chk.Show());
            }
            else if (rbCancelPendency.Checked)
            {
                checkboxes.Where(chk => chk != chkCancelPending && chk != chkCancelRejected).ToList().ForEach(chk => chk.Hide());
                checkboxes.Where(chk => chk == chkCancelPending || chk == chkCancelRejected).ToList().ForEach(chk => chk.Show());
            }
            else if (rbEntryDocumentsPendency.Checked)
            {
                checkboxes.Where(chk => chk != chkEntryInProcess && chk != chkEntryWaitingConfirmation
                    && chk != chkEntryConfirmationRejected && chk != chkEntryIgnored && chk != chkEntryFail
                    && chk != chkEntryAuthorizationOutOfDate && chk != chkEntryCancelledOutOfDate).ToList().ForEach(chk => chk.Hide());
                checkboxes.Where(chk => chk == chkEntryInProcess || chk == chkEntryWaitingConfirmation
                    || chk == chkEntryConfirmationRejected || chk == chkEntryIgnored || chk == chkEntryFail
                    || chk == chkEntryAuthorizationOutOfDate || chk == chkEntryCancelledOutOfDate).ToList().ForEach(chk => chk.Show());
            }

            // The checks run in order and the first failing one throws; its message is shown and
            // export is disabled.
            try
            {
                // The job check looks at the text box rather than _selectedJobs, so it depends on
                // the dialog having written the joined ids.
                if (string.IsNullOrEmpty(txtJobs.Text))
                {
                    throw new BusinessException("Deve ser selecionado pelo menos um Job.");
                }
                if (_filter.BeginDate > _filter.EndDate)
                {
                    throw new BusinessException("A data inicial não pode ser maior que a data final.");
                }

                // Only boxes that are both checked and visible count, so a box still checked from
                // another pendency kind, hidden just above, does not satisfy this rule.
                if (!gbPendency.Controls.OfType<UltraCheckEditor>().Any(chk => chk.Checked && chk.Visible))
                {
                    throw new BusinessException("Deve ser selecionado pelo menos um tipo de pendência.");
                }

                if (string.IsNullOrEmpty(txtPath.Text))
                {
                    throw new BusinessException("Deve ser selecionado o caminho para salvar o arquivo.");
                }

                // Reached only when all four checks pass.
                btnExport.Enabled = true;
            }
            catch (BusinessException e)
            {
                ConnectorMain.Instance.ShowMessage(e.Message, MessageEnum.Error);
                btnExport.Enabled = false;
            }
        }

        private void btnSelectJobs_Click(object sender, EventArgs e)
        {
            // Output documents offer the NFe, Contingency and CTe job types; otherwise only the
            // entry NFe and CTe types are offered.
            TorrelioJobType[] jobTypes = (rbOutputDocuments.Checked
                ? new TorrelioJobType[] { TorrelioJobType.NFe, TorrelioJobType.Contingency, TorrelioJobType.CTe }
                : new TorrelioJobType[] { TorrelioJobType.EntryNFe, TorrelioJobType.EntryCTe });
            SelectJobsDialog dialog = new SelectJobsDialog(_selectedJobs, StatisticsDocumentType.All, false, jobTypes);
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                // The dialog's list is sorted in place and then kept as _selectedJobs, so txtJobs
                // shows ascending ids such as 3;7;12.
                dialog.SelectedJobIds.Sort();
                _selectedJobs = dialog.SelectedJobIds;
                txtJobs.Text = String.Join(";", dialog.SelectedJobIds);
            }
        }

        private void btnPath_Click(object sender, EventArgs e)
        {
            // The path changes only when the dialog returns OK; cancelling keeps the previous
            // path.
            if (DialogResult.OK == saveFileDialog.ShowDialog())
            {
                txtPath.Text = saveFileDialog.FileName;
            }
        }
    }
}
