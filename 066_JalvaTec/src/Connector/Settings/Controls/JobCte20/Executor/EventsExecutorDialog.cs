/*
 * Edits one events executor in a dialog. Setting Executor copies its id, name and priority into
 * the fields and places a new TORRELIOJobThreadControl, bound to the executor, in controlPanel.
 * Each field edit runs DoOperation, which writes the fields back into the executor and enables
 * Save only while IEventsExecutorService.CheckEventsExecutor accepts it. Adding jobs offers only
 * CTe jobs and rejects any that lack an events key for database input or whose Cold CTe connection
 * has no usable events table. Adding and removing jobs also edit the UsedJobIds list and mark the
 * form as changed, so closing without saving asks for confirmation.
 */
using Infragistics.Win.Misc;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.EventsExecutor;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.EventsExecutor;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.JobCte20.Executor
{
    public partial class EventsExecutorDialog : Form
    {
        private EventsExecutorVO _executor;
        private TORRELIOJobThreadControl _jobControl;
        private IEventsExecutorService _service;
        private IColdService _coldService;
        /// <summary>
        /// True only while the Executor setter fills the controls, so the change events raised by
        /// those assignments neither mark the form as changed nor run the check on a half-loaded
        /// executor.
        /// </summary>
        private bool _setting;
        /// <summary>
        /// Only ever set to true in this class, so once an edit, add or remove happens, every close
        /// that is not OK goes through the confirmation.
        /// </summary>
        private bool _confirmFormClosing;
        /// <summary>
        /// The list object handed in through UsedJobIds is stored as is, so the appends and
        /// removals made by the job buttons are seen by the caller.
        /// </summary>
        private List<int> _usedJobIds;

        public List<int> UsedJobIds
        {
            get { return _usedJobIds; }
            set { _usedJobIds = value; }
        }

        public EventsExecutorDialog()
        {
            InitializeComponent();
            // Both services are resolved once here and reused for every check and Cold table query
            // the dialog makes.
            _service = (IEventsExecutorService)ConnectorMain.Instance.Factory.GetService(ServiceConst.EventsExecutor);
            _coldService = (IColdService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Cold);
        }

        public EventsExecutorVO Executor
        {
            get { return _executor; }
            set
            {
                _setting = true;

                _executor = value;

                // An id of 0 or less leaves txtId as it is, which is how a new, unsaved executor
                // shows no id.
                if (_executor.id > 0)
                {
                    this.txtId.Text = _executor.id.ToString();
                }

                this.txtName.Text = _executor.name;
                // Picks the matching entry from the designer list of priorities 1 to 10.
                this.cmbPriority.Text = _executor.jobPriority.ToString();

                // A new job control is built on every assignment, and Clear takes the previous one
                // off the panel first, so only one control is ever shown.
                _jobControl = new TORRELIOJobThreadControl();
                this.controlPanel.Controls.Clear();
                this._jobControl.Width = this.controlPanel.Width;
                this._jobControl.Height = this.controlPanel.Height;
                _jobControl.Dock = DockStyle.Fill;
                this.controlPanel.Controls.Add(this._jobControl);
                _jobControl.ThreadTORRELIOJob = _executor;

                _setting = false;

                // Runs after _setting is cleared, so a freshly loaded executor is checked at once
                // and Save starts enabled or disabled from that result.
                DoOperation();
            }
        }

        /// <summary>
        /// Returns at once during loading. Otherwise the executor is updated from the fields and
        /// checked. A BusinessException puts its message in the main window and disables Save,
        /// while other exception types are not caught here.
        /// </summary>
        private void DoOperation()
        {
            if (_setting)
            {
                return;
            }

            FillEventsExecutor();

            try
            {
                _service.CheckEventsExecutor(_executor);
                ConnectorMain.Instance.ShowMessage("O executor já pode ser gravado", MessageEnum.Information);
                this.btnSave.Enabled = true;
            }
            catch (BusinessException businessException)
            {
                ConnectorMain.Instance.ShowMessage(businessException.Message, MessageEnum.Error);
                this.btnSave.Enabled = false;
            }
        }

        private void FillEventsExecutor()
        {
            _executor.name = this.txtName.Text;
            _executor.jobPriority = Convert.ToInt32(this.cmbPriority.Text);
            // VersionDll is overwritten with "2.0" on every fill, whatever value the loaded
            // executor held.
            _executor.VersionDll = "2.0";
        }

        private void btnAddJob_Click(object sender, EventArgs e)
        {
            List<TorrelioJobEnum> jobs = new List<TorrelioJobEnum>();
            // The selection dialog is limited to CTe jobs.
            jobs.Add(TorrelioJobEnum.Cte);

            TORRELIOJobSelectionDialog dialog = new TORRELIOJobSelectionDialog(jobs, _usedJobIds);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Each selected job is judged on its own, so rejecting one job still lets the rest
                // be added.
                foreach (JalvaTec.eForms.VO.Job.TorrelioJobVO torrelioJob in dialog.TORRELIOJobs)
                {
                    // A database-input job needs EventsJobKey. The `as` cast yields null for a job
                    // that is not TorrelioCteJobVO, and reading the key from it would throw.
                    if (torrelioJob.InputConnection is DataBaseInputConnectionVO && string.IsNullOrEmpty((torrelioJob as TorrelioCteJobVO).EventsJobKey))
                    {
                        Utility.ShowMessageBox(
                            string.Format("O job '{0}' ID {1} não pode ser adicionado ao executor, pois possui conexão de entrada baseada em banco de dados\n" +
                                          "mas não possui a chave do job para eventos preenchida.", torrelioJob.jobName, torrelioJob.id), MessageEnum.Warning);
                    }
                    else
                    {
                        // Starts as true and is cleared by any failed Cold check, which also ends
                        // the loop over link components for this job.
                        bool add = true;

                        // Only a link group with at least one component is inspected. A job with
                        // any other link component, or an empty group, is added without Cold
                        // checks.
                        if (torrelioJob.TORRELIOLinkComponent is TORRELIOLinkGroupVO && (torrelioJob.TORRELIOLinkComponent as TORRELIOLinkGroupVO).TORRELIOLinkComponent.Count > 0)
                        {
                            foreach (JalvaTec.eForms.VO.Connection.OutputConnection.TORRELIOLinkComponentVO linkComponent in (torrelioJob.TORRELIOLinkComponent as TORRELIOLinkGroupVO).TORRELIOLinkComponent)
                            {
                                if (linkComponent.OutputConnection.ConnectionType == JalvaTec.eForms.VO.Connection.OutputConnection.OutputConnectionType.Cold)
                                {
                                    ColdConnectionVO coldConnection = (ColdConnectionVO)linkComponent.OutputConnection;
                                    // The metadata is lowercased before the search, so the
                                    // specialkind="cte" marker matches in any letter case. Cold
                                    // connections without it are not checked.
                                    if (coldConnection.metadataFile.ToLower().Contains("specialkind=\"cte\""))
                                    {
                                        // The shared Cold service is pointed at this connection
                                        // before both TableExists and CreateEventTable, because
                                        // both act on whatever ConnectionData holds.
                                        _coldService.ConnectionData = coldConnection;

                                        bool ok = false;

                                        try
                                        {
                                            // The events table name is the base table name with
                                            // "_EVT" added, e.g. "NOTAS" gives "NOTAS_EVT",
                                            // whereas CreateEventTable takes the base name.
                                            ok = _coldService.TableExists(coldConnection.tablename + "_EVT");
                                        }
                                        catch (Exception ex)
                                        {
                                            // A connection failure rejects the job, logs the
                                            // exception and skips the job's remaining link
                                            // components.
                                            add = false;
                                            Utility.ShowMessageBox(
                                                string.Format("O job '{0}' ID {1} não pode ser adicionado ao executor, pois não foi possível\n" +
                                                              "conectar no banco de dados da conexão Cold '{2}' para verificar a\nestrutura de armazenamento de eventos.",
                                                              torrelioJob.jobName, torrelioJob.id, coldConnection.name),
                                                MessageEnum.Warning);
                                            uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms Connector Settings");
                                            break;
                                        }

                                        // The question is asked only when the table is missing.
                                        // Answering No leaves ok false, so the rejection below
                                        // follows.
                                        if (!ok && Utility.ShowQuestion(string.Format("A conexão Cold '{0}' ID {1}, ligada ao job '{2}', ainda não possui a estrutura para armazenamento de eventos criada.\nDeseja criar esta estrutura agora?",
                                                                                      coldConnection.name, coldConnection.id, torrelioJob.jobName)) == DialogResult.Yes)
                                        {
                                            try
                                            {
                                                _coldService.CreateEventTable(coldConnection.tablename);
                                                Utility.ShowInformation(string.Format("Estrutura de eventos criada com sucesso para a conexão Cold '{0}'.",
                                                                                      coldConnection.name));
                                                ok = true;
                                            }
                                            catch (Exception ex)
                                            {
                                                add = false;
                                                Utility.ShowMessageBox(
                                                    string.Format("O job '{0}' ID {1} não pode ser adicionado ao executor,\npois não foi possível criar a estrutura de armazenamento de eventos\n" +
                                                                  "no banco de dados da conexão Cold '{2}'.", torrelioJob.jobName, torrelioJob.id, coldConnection.name), MessageEnum.Warning);
                                                uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec eForms Connector Settings");
                                                break;
                                            }
                                        }

                                        // Still false only when the table was missing and the user
                                        // declined to create it, since a successful create sets ok
                                        // to true.
                                        if (!ok)
                                        {
                                            add = false;
                                            Utility.ShowMessageBox(
                                                string.Format("O job '{0}' ID {1} não pode ser adicionado ao executor, pois a conexão Cold '{2}'\nainda não possui a estrutura para armazenamento de eventos criada.",
                                                              torrelioJob.jobName, torrelioJob.id, coldConnection.name), MessageEnum.Warning);
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (add)
                        {
                            // The job control and the used-id list are updated together, so the id
                            // list matches the jobs shown.
                            _jobControl.AddTORRELIOJob(torrelioJob);
                            _usedJobIds.Add(torrelioJob.id);
                        }
                    }
                }
            }

            // Set even when the selection dialog was cancelled or no job was accepted.
            _confirmFormClosing = true;
        }

        private void btnRemoveJob_Click(object sender, EventArgs e)
        {
            // A null result means no job is selected, and only the warning is shown.
            JalvaTec.eForms.VO.Job.TorrelioJobVO torrelioJob = _jobControl.SelectedTORRELIOJob();

            if (torrelioJob != null)
            {
                if (Utility.ShowQuestion("Deseja remover este item da lista de Jobs selecionados para este executor?") == DialogResult.Yes)
                {
                    _usedJobIds.Remove(torrelioJob.id);
                    _jobControl.RemoveTORRELIOJob(torrelioJob);
                }
            }
            else
            {
                Utility.ShowMessageBox("Nenhum Job selecionado. Selecionar um Job antes de solicitar a remoção", MessageEnum.Warning);
            }

            // Set even when nothing was removed.
            _confirmFormClosing = true;
        }

        /// <summary>
        /// Shared by txtName and cmbPriority. It always calls DoOperation, which itself returns
        /// early while the Executor setter is running.
        /// </summary>
        private void ValueChangedControl(object sender, EventArgs e)
        {
            if (!_setting)
            {
                _confirmFormClosing = true;
            }

            DoOperation();
        }

        private void EventsExecutorDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // btnSave carries DialogResult.OK, so saving never prompts. Cancel or the close box
            // prompts only after a change. Every other close clears the main window message.
            if (this.DialogResult != DialogResult.OK && _confirmFormClosing)
            {
                Utility.ConfirmFormClosing(e);
            }
            else
            {
                ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
            }
        }
    }
}
