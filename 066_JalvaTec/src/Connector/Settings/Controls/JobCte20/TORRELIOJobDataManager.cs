/*
 * Runs the CTe job tab. GetControl must run first, because every action works on the control it
 * creates. Add and edit persist the dialog's job through the TorrelioJob service on OK and then
 * refresh its Cold metadata. Duplicate blanks the selected job's identity and inserts it as a new
 * job. Remove shows a message and stops if no job is selected or the service's delete check fails.
 * Otherwise it calls RemoveJob with an instance id chosen by job kind.
 */
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.JobCte20
{
    /// <summary>
    /// Tab data manager for the CTe job list: add, edit, duplicate and remove run through
    /// CTeJobDialog and the TorrelioJob service, and the changes are pushed back into the control.
    /// </summary>
    public class TORRELIOJobDataManager : ITabDataManager
    {
        /// <summary>
        /// Assigned only by GetControl, and replaced by a new control on each call.
        /// </summary>
        private TORRELIOJobControl control;
        private ITorrelioJobService service;

        public TORRELIOJobDataManager() {
            // The cast requires the factory to return an ITorrelioJobService for
            // ServiceConst.TorrelioJob.
            this.service = (ITorrelioJobService) ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob);
        }

        public void AddData() {
            // Passing null as the job argument means there is no existing job. The new VO's kind
            // is then set to CTe so the service stores it as a CTe job.
            CTeJobDialog dialog = new CTeJobDialog(OutputConnectionEnum.CTe, null);
            dialog.Job = new TorrelioCteJobVO();
                dialog.Job.kind = (int) TorrelioJobType.CTe;
            if (dialog.ShowDialog((IWin32Window) this.control) == DialogResult.OK) {
                // The remote-print setting is read from GeneralSettings at save time. Cold
                // metadata is updated only after the insert succeeds, since an exception there
                // skips it.
                this.service.InsertTorrelioJob((JalvaTec.eForms.VO.Job.TorrelioJobVO) dialog.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                Utility.UpdateColdMetadata((TorrelioCteJobVO) dialog.Job);
            }
            this.control.AddCteJob((TorrelioCteJobVO) dialog.Job);
            this.control.RefreshAll();
            dialog.Dispose();
            GC.Collect();
        }

        /// <summary>
        /// Removal is allowed only when the job is not bound to an executor (ThreadTORRELIOJob is
        /// null); otherwise only a warning is shown.
        /// </summary>
        public void RemoveData() {
            // Read before removal because only the Cte selection leads to the control deleting the
            // row afterwards.
            TorrelioJobEnum jobEnum = this.control.JobSelected();
            JalvaTec.eForms.VO.Job.TorrelioJobVO job = this.control.SelectedJob();
            if (job == null) {
                Utility.ShowMessageBox("Nenhum Job selecionado. Selecionar um Job antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }
            if (Utility.ShowQuestion("Deseja remover o Job selecionado?") == DialogResult.Yes) {
                if (job.ThreadTORRELIOJob == null) {
                    try {
                        // Any exception here, such as a dependency the service refuses, is shown
                        // as a warning and ends the removal before RemoveJob runs.
                        this.service.CheckJobForDelete(job.id);
                    }
                    catch (Exception exception) {
                        Utility.ShowMessageBox(exception.Message, MessageEnum.Warning);
                        return;
                    }
                    // Entry job kinds take the instance id from their entry executor. Every other
                    // kind reads ThreadTORRELIOJob, which this branch has just checked to be null,
                    // so no instance id is passed for it.
                    long? instanceId = ((JalvaTec.eForms.VO.Job.TorrelioJobType) job.kind).IsIn(new JalvaTec.eForms.VO.Job.TorrelioJobType[] { JalvaTec.eForms.VO.Job.TorrelioJobType.EntryNFe, JalvaTec.eForms.VO.Job.TorrelioJobType.EntryCTe, JalvaTec.eForms.VO.Job.TorrelioJobType.EntryCTeOS,
                                               JalvaTec.eForms.VO.Job.TorrelioJobType.EntryMDFe, JalvaTec.eForms.VO.Job.TorrelioJobType.ReceiveEmail }) ?
                        ((JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryJobVO)job).EntryExecutor.EntryInstanceId : job.ThreadTORRELIOJob?.ConnectorInstanceId;
                    this.service.RemoveJob(job.id, instanceId, (JalvaTec.eForms.VO.Job.TorrelioJobType) job.kind);
                    if (jobEnum == TorrelioJobEnum.Cte) {
                        // The control is given the job type, not the job id, for the deletion.
                        this.control.Delete(JalvaTec.eForms.VO.Job.TorrelioJobType.CTe);
                    }
                }
                else {
                    Utility.ShowMessageBox("O Job selecionado não pode ser excluído. Verifique a sua dependência no executor", MessageEnum.Warning);
                }
            }
            job = null;
            GC.Collect();
        }

        public void EditData() {
            JalvaTec.eForms.VO.Job.TorrelioJobVO job = this.control.SelectedJob();
            if (job == null) {
                Utility.ShowMessageBox("Nenhum Job selecionado. Selecionar um Job antes de solicitar a edição", MessageEnum.Warning);
            }
            else {
                CTeJobDialog dialog = new CTeJobDialog(OutputConnectionEnum.CTe, job);
                // The dialog works on the selected object itself. On OK the same object is saved,
                // its Cold metadata is refreshed and it is selected again in the list.
                dialog.Job = job;
                if (dialog.ShowDialog((IWin32Window) this.control) == DialogResult.OK) {
                    this.service.UpdateTORRELIOJob(dialog.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    Utility.UpdateColdMetadata((TorrelioCteJobVO) dialog.Job);
                    this.control.Select(dialog.Job);
                }
                // Clears only the local reference. The control still holds the job object.
                job = null;
                dialog.Dispose();
                GC.Collect();
            }
        }

        public void DuplicateData()
        {
            // The cast needs the selection to be a TorrelioCteJobVO (or null); any other job type
            // throws InvalidCastException here.
            TorrelioCteJobVO job = (TorrelioCteJobVO)this.control.SelectedJob();
            if (job == null)
            {
                Utility.ShowMessageBox("Nenhum Job selecionado. Selecionar um Job antes de solicitar a duplicação", MessageEnum.Warning);
            }
            else
            {
                // The selected object itself is reset rather than copied. An id of -1 and empty
                // keys and name make InsertTorrelioJob treat it as new, and the input connection,
                // link component and remote-print flag must be set up again in the dialog.
                job.id = -1;
                job.InputConnection = null;
                job.TORRELIOLinkComponent = null;
                job.JobKey = string.Empty;
                job.jobName = string.Empty;
                job.EventsJobKey = string.Empty;
                job.RemotePrintPackageGenerated = false;
                CTeJobDialog dialog = new CTeJobDialog(OutputConnectionEnum.CTe, job);
                dialog.Job = job;
                if (dialog.ShowDialog((IWin32Window)this.control) == DialogResult.OK)
                {
                    // Saved with InsertTorrelioJob because the id was reset to -1, then the list
                    // is reloaded to show the new job.
                    this.service.InsertTorrelioJob(dialog.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    this.control.RefreshAll();
                }
                job = null;
                dialog.Dispose();
                GC.Collect();
            }
        }

        /// <summary>
        /// Left empty, so a call does nothing for this tab.
        /// </summary>
        public void UpdateFormsData() {
        }

        /// <summary>
        /// A new control is made on each call. Later add, edit, duplicate and remove calls act on
        /// the most recent one.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false) {
            this.control = new TORRELIOJobControl();
            return this.control;
        }

        public string Description() {
            return "Cadastramento dos jobs de execução";
        }

        /// <summary>
        /// Fills the tooltip text for the add, duplicate, edit, remove and emission-point buttons.
        /// </summary>
        public MainToolTipMessage GetToolTipMessage() {
            MainToolTipMessage message = new MainToolTipMessage();
            message.Add = "Adicionar um novo Job de trabalho";
            message.Duplicate = "Duplicar o Job de trabalho selecionado";
            message.Edit = "Editar o Job de trabalho selecionado";
            message.Remove = "Remover o Job de trabalho selecionado";
            message.CreateEmissionPoint = "Criar Ponto Emissor a partir do Job de trabalho selecionado";
            return message;
        }

        public ActionButtonEnabled GetActionButtonEnabled() {
            ActionButtonEnabled enabled = new ActionButtonEnabled();
            // Only CreateEmissionPoint is set here. Every other flag keeps the default of a new
            // ActionButtonEnabled.
            enabled.CreateEmissionPoint = true;
            return enabled;
        }

        public void SyncConnnectorInstances() {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ConvertCTe() {
            throw new NotSupportedException();
        }

        public void CreateEmissionPoint() {
            throw new NotSupportedException();
        }
    }
}
