/*
 * Handles the buttons of a processor-management screen that re-queue or re-create processing work
 * for documents chosen by the shared filter in _filterData. Most handlers follow one pattern: they
 * count or list matching items through _service, stop with an information message when nothing
 * matches, ask for confirmation (with a Warning icon above 100 items), then reprocess or change
 * status and report success. The B2B handlers instead walk individual process ids, may add a
 * directory process for each, and reset each original to NotProcessed. The adjustment handler
 * builds one new process per document, groups the new ids by connector instance, and pushes each
 * group to its instance over remoting. Job selection stores the chosen ids in _selectedJobsOutput
 * or _selectedJobsInput, and the lot handlers pass _selectedJobsOutput to VerifyServicesToStop.
 */
using Infragistics.Win.UltraWinEditors;
using JalvaTec.eForms.Services.Business.Statistics;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO.ConnectorInstance;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Connector.Settings.Controls.Tools;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.Util;
using JalvaTec.eForms.Remoting;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl : UserControl
    {
        /// <summary>
        /// Resends B2B authorization: for each listed process id it may add a B2BDirectory process,
        /// then resets the original process to NotProcessed. An empty list or a No answer returns
        /// before any write.
        /// </summary>
        private void btnSendB2BAuthorization_Click(object sender, EventArgs e)
        {
            GeneralSettings.Instance.Load();

            // The authorized status selects the documents' B2B processes for the authorization
            // resend.
            List<long> processIds = _service.GetB2BProcessIds(_filterData, LogDocumentStatusEnum.Authorized);

            // With no matching ids the user sees the "no processes found with the configured
            // filter" message, and the method returns before the confirmation prompt.
            if (processIds.Count == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            // The icon switches to Warning only above 100 ids: 100 ids show a Question icon and
            // 101 show Warning. Answering No returns with nothing changed.
            if (Utility.ShowQuestion("Esta operação afetará " + processIds.Count + " processos.\nConfirmar a operação?", processIds.Count > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            foreach (long processId in processIds)
            {
                // This runs for every listed id, but it adds a process only when the conditions
                // inside are met. The original is set back to NotProcessed on the next line either
                // way.
                this.VerifyAndCreateB2BDirectoryProcess(processId, ProcessorEnum.B2BDirectory);
                // Because the reset follows the create check, an added process and the reset
                // original are both NotProcessed for the same log document afterwards.
                _processService.SetProcessStatus(processId, NewProcessStatus.NotProcessed);
            }

            // Success is shown once, after the loop. An exception from any service call ends the
            // loop early, and the ids handled before it stay changed.
            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Same flow as the authorization resend, but the cancelled status selects the ids and
        /// B2BEventDirectory is the processor type of any process added.
        /// </summary>
        private void btnSendB2BCancel_Click(object sender, EventArgs e)
        {
            GeneralSettings.Instance.Load();

            // The cancelled status selects the events' B2B processes for the cancel resend.
            List<long> processIds = _service.GetB2BProcessIds(_filterData, LogDocumentStatusEnum.Cancelled);

            if (processIds.Count == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + processIds.Count + " processos.\nConfirmar a operação?", processIds.Count > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            foreach (long processId in processIds)
            {
                this.VerifyAndCreateB2BDirectoryProcess(processId, ProcessorEnum.B2BEventDirectory);
                _processService.SetProcessStatus(processId, NewProcessStatus.NotProcessed);
            }

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Adds a NotProcessed process of processorType for the original's log document, but only
        /// when no Processed process of that type exists for that LogDocId and the original's
        /// ExtraDoc passes the check against the B2BDirectory and B2BPDFDirectory tag openings;
        /// otherwise it returns without writing. The existence check asks only for Processed
        /// status, so an existing NotProcessed process of the same type does not stop another from
        /// being added.
        /// </summary>
        private void VerifyAndCreateB2BDirectoryProcess(long processId, ProcessorEnum processorType)
        {
            // The original is loaded first because its LogDocId drives the existence check and its
            // fields feed the copy.
            NewProcessVO originalProcessVO = _processService.GetProcess(processId);
            bool existsNewProcess = _processService.HasProcess(originalProcessVO.LogDocId, processorType, NewProcessStatus.Processed);

            // The ExtraDoc check runs only when no Processed process was found, since &&
            // short-circuits.
            if (!existsNewProcess && originalProcessVO.ExtraDoc.Contains(new[] { "<B2BDirectory", "<B2BPDFDirectory" }))
            {
                // The new process copies the original's connection, file name, document key, job,
                // registry, printer, process data and log document, so it is tied to the same
                // document. Document and ExtraDoc are not copied. It starts as NotProcessed under the
                // given processor type.
                NewProcessVO innerProcessVO = new NewProcessVO();
                innerProcessVO.ConnectionID = originalProcessVO.ConnectionID;
                innerProcessVO.InputFileName = originalProcessVO.InputFileName;
                innerProcessVO.DocumentKey = originalProcessVO.DocumentKey;
                innerProcessVO.JobID = originalProcessVO.JobID;
                innerProcessVO.ProcessorType = processorType;
                innerProcessVO.Status = NewProcessStatus.NotProcessed;
                innerProcessVO.RegistryProcessID = originalProcessVO.RegistryProcessID;
                innerProcessVO.PrinterID = originalProcessVO.PrinterID;
                innerProcessVO.ProcessDataID = originalProcessVO.ProcessDataID;
                innerProcessVO.LogDocId = originalProcessVO.LogDocId;

                // This is the only write in the method; the original process is not changed here.
                _processService.AddProcess(innerProcessVO);
            }
        }

        /// <summary>
        /// Changes the status of aborted lots matched by the filter through ChangeStatusFromTbLot.
        /// It first checks the services, then scans the filtered jobs for can-inu automation, which
        /// adds a second confirmation.
        /// </summary>
        private void btnRepeatRetRec_Click(object sender, EventArgs e)
        {
            // VerifyServicesToStop gets the output job selection; a non-empty message means the
            // check failed, so the handler shows it as an error and returns before querying lots.
            string errorMessage = this.VerifyServicesToStop(_selectedJobsOutput);

            if (!String.IsNullOrEmpty(errorMessage))
            {
                Utility.ShowError(errorMessage);
                return;
            }

            // Lots are looked up with the Aborted status, and the same status is passed to
            // ChangeStatusFromTbLot further down.
            List<long> lotsIds = _service.GetLotsToChangeStatus(_filterData, LotStatus.Aborted);

            if (lotsIds.Count == 0)
            {
                Utility.ShowInformation("Não foram encontrados lotes com o filtro configurado");
                return;
            }

            // The flag is set if any job id in the filter has AutomateCanInu, and the loop stops
            // at the first match. Each id must resolve to a TORRELIOEletronicJobVO, or the cast
            // throws before anything changes.
            bool automateCanInu = false;
            foreach (int i in _filterData.JobIds)
            {
                TORRELIOEletronicJobVO ndEletronicJobVO = (TORRELIOEletronicJobVO)_jobService.FindTorrelioJobByCode(i);

                if (ndEletronicJobVO.AutomateCanInu)
                {
                    automateCanInu = true;
                    break;
                }
            }

            // The first prompt uses a Warning icon when automation was found or there are more
            // than 100 lots. For example, 5 lots with automation give Warning, and 5 lots without
            // it give Question.
            if (Utility.ShowQuestion("Esta operação afetará " + lotsIds.Count + " lotes.\nConfirmar a operação?", automateCanInu || lotsIds.Count > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // The second confirmation appears only when automation was found. It warns that
            // documents that are already authorized may be cancelled wrongly. Answering No to
            // either prompt leaves the lots unchanged.
            if (automateCanInu)
            {
                if (Utility.ShowQuestion("Um ou mais jobs selecionados automatizam a geração de can-inu para documentos pendentes de retorno abortados.\nDesta forma, esta ação pode fazer com que documentos já autorizados sejam cancelados indevidamente.\nDeseja realmente confirmar a operação?", MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }
            }

            // Reached only after every prompt has been accepted; this is the handler's one write.
            _service.ChangeStatusFromTbLot(lotsIds, LotStatus.Aborted);

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Runs the same steps as btnRepeatRetRec_Click, with identical service calls, statuses and
        /// prompts.
        /// </summary>
        private void btnRepeatRec_Click(object sender, EventArgs e)
        {
            string errorMessage = this.VerifyServicesToStop(_selectedJobsOutput);

            if (!String.IsNullOrEmpty(errorMessage))
            {
                Utility.ShowError(errorMessage);
                return;
            }

            List<long> lotsIds = _service.GetLotsToChangeStatus(_filterData, LotStatus.Aborted);

            if (lotsIds.Count == 0)
            {
                Utility.ShowInformation("Não foram encontrados lotes com o filtro configurado");
                return;
            }

            // Same job scan as in btnRepeatRetRec_Click. An empty JobIds list leaves the flag
            // false, so only the lot count decides the icon and no second prompt is shown.
            bool automateCanInu = false;
            foreach (int i in _filterData.JobIds)
            {
                TORRELIOEletronicJobVO ndEletronicJobVO = (TORRELIOEletronicJobVO)_jobService.FindTorrelioJobByCode(i);

                if (ndEletronicJobVO.AutomateCanInu)
                {
                    automateCanInu = true;
                    break;
                }
            }

            if (Utility.ShowQuestion("Esta operação afetará " + lotsIds.Count + " lotes.\nConfirmar a operação?", automateCanInu || lotsIds.Count > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            if (automateCanInu)
            {
                if (Utility.ShowQuestion("Um ou mais jobs selecionados automatizam a geração de can-inu para documentos pendentes de retorno abortados.\nDesta forma, esta ação pode fazer com que documentos já autorizados sejam cancelados indevidamente.\nDeseja realmente confirmar a operação?", MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }
            }

            _service.ChangeStatusFromTbLot(lotsIds, LotStatus.Aborted);

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Reprocesses three cancel-integration processor types. Their counts are summed for the
        /// empty check and the prompt, and each type is reprocessed only when its own count is
        /// above zero.
        /// </summary>
        private void btnIntegrateCancel_Click(object sender, EventArgs e)
        {
            long deletedCountRetEnv = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationCancelFromCancelProcessRetXml);
            long deletedCountRetProt = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationCancelFromCanInuProcessRetXml);
            long deletedCountAborts = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationCancelFromEventProcessRetXml);

            // Example: 0 for the cancel-process type, 3 for the can-inu type and 2 for the event
            // type give a total of 5 and a Question icon. Only the can-inu and event types are
            // then reprocessed.
            long totalCount = deletedCountRetEnv + deletedCountAborts + deletedCountRetProt;

            if (totalCount == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + totalCount + " processos de integração.\nConfirmar a operação?", totalCount > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // ReprocessProcess receives the filter and processor type, not the counted rows, so
            // the counts only decide which calls are made.
            if (deletedCountRetEnv > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationCancelFromCancelProcessRetXml);
            }

            if (deletedCountRetProt > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationCancelFromCanInuProcessRetXml);
            }

            if (deletedCountAborts > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationCancelFromEventProcessRetXml);
            }

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Same pattern for the four print-integration types: printed and not printed, each with
        /// TpOp1 and TpOp2. Each type is reprocessed only when its own count is positive.
        /// </summary>
        private void btnIntegrateImpression_Click(object sender, EventArgs e)
        {
            long deletedCountRetImp = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationPrintPrintedTpOp1);
            long deletedCountImp = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationPrintPrintedTpOp2);
            long deletedCountCancImp = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationPrintNotPrintedTpOp1);
            long deletedCountPdfIntegError = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationPrintNotPrintedTpOp2);

            // With the four counts summed, a total of 100 still gets the Question icon and 101
            // gets Warning.
            long totalCount = deletedCountRetImp + deletedCountImp + deletedCountCancImp + deletedCountPdfIntegError;

            if (totalCount == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + totalCount + " processos de integração.\nConfirmar a operação?", totalCount > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            if (deletedCountRetImp > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationPrintPrintedTpOp1);
            }

            if (deletedCountImp > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationPrintPrintedTpOp2);
            }

            if (deletedCountCancImp > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationPrintNotPrintedTpOp1);
            }

            if (deletedCountPdfIntegError > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationPrintNotPrintedTpOp2);
            }

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Single-type form of the pattern: one count for IntegrationSubstitution decides both the
        /// empty check and the prompt, and one reprocess call follows.
        /// </summary>
        private void btnIntegrateSubstitutions_Click(object sender, EventArgs e)
        {
            long deletedCountRetSubs = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationSubstitution);

            if (deletedCountRetSubs == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + deletedCountRetSubs + " processos de integração.\nConfirmar a operação?", deletedCountRetSubs > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationSubstitution);

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Two types, send aborted and return aborted, are summed for the prompt. Each is
        /// reprocessed only when its own count is positive.
        /// </summary>
        private void btnIntegrateAborts_Click(object sender, EventArgs e)
        {
            long deletedCountAborts = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationSendAborted);
            long deletedCountCancAborts = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationReturnAborted);

            long totalCount = deletedCountAborts + deletedCountCancAborts;

            if (totalCount == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + totalCount + " processos de integração.\nConfirmar a operação?", totalCount > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            if (deletedCountAborts > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationSendAborted);
            }

            if (deletedCountCancAborts > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationReturnAborted);
            }

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Opens the job selection dialog for output or input documents, depending on
        /// rbOutputDocuments. On OK it stores the chosen ids in the matching field and shows them
        /// in txtJobs.
        /// </summary>
        private void btnSelectJobs_Click(object sender, EventArgs e)
        {
            // Any state other than rbOutputDocuments being checked means input (Entrada).
            StatisticsDocumentType docType = rbOutputDocuments.Checked ? StatisticsDocumentType.Saida : StatisticsDocumentType.Entrada;

            // The dialog starts from the current selection for the same document type, so each
            // type keeps its own list. The false argument is passed for both types.
            SelectJobsDialog selectJobsDialog = docType == StatisticsDocumentType.Saida
                ? new SelectJobsDialog(this._selectedJobsOutput, docType, false)
                : new SelectJobsDialog(this._selectedJobsInput, docType, false);

            // Cancelling the dialog leaves both fields and txtJobs unchanged.
            if (selectJobsDialog.ShowDialog(this) == DialogResult.OK)
            {
                if (docType == StatisticsDocumentType.Saida)
                {
                    this._selectedJobsOutput = selectJobsDialog.SelectedJobIds;
                }
                else
                {
                    this._selectedJobsInput = selectJobsDialog.SelectedJobIds;
                }

                // The ids are sorted before joining, so txtJobs shows them in ascending order,
                // separated by commas with no spaces, e.g. 3,7,12.
                selectJobsDialog.SelectedJobIds.Sort();
                this.txtJobs.Text = String.Join(",", selectJobsDialog.SelectedJobIds);
            }
        }

        /// <summary>
        /// Two nullify-integration types, from the nullify return and from the can-inu return, are
        /// summed for the prompt. Each is reprocessed only when its own count is above zero.
        /// </summary>
        private void btnIntegrateNullify_Click(object sender, EventArgs e)
        {
            long deletedCountRetNull = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationNullifyFromNullifyProcessRetXml);
            long deletedCountNull = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationNullifyFromCanInuProcessRetXml);

            long totalCount = deletedCountRetNull + deletedCountNull;

            if (totalCount == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + totalCount + " processos de integração.\nConfirmar a operação?", totalCount > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            if (deletedCountRetNull > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationNullifyFromNullifyProcessRetXml);
            }

            if (deletedCountNull > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationNullifyFromCanInuProcessRetXml);
            }

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Reprocesses entry processes for NFe, CTe and CTeOS. Unlike the integration handlers, all
        /// three ReprocessProcess calls run after confirmation without checking individual counts,
        /// so a type whose count is zero is still passed to the service.
        /// </summary>
        private void btnReprocessReceptionProcEntry_Click(object sender, EventArgs e)
        {
            long deletedCountRet = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.EntryProcNFe);
            long deletedCountInput = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.EntryProcCTe);
            long deletedCountInputAsync = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.EntryProcCTeOS);

            // Only the sum gates the empty check and the prompt. For example, counts of 4, 0 and 0
            // still lead to three reprocess calls.
            long totalCount = deletedCountRet + deletedCountInput + deletedCountInputAsync;

            if (totalCount == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + totalCount + " processos.\nConfirmar a operação?", totalCount > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            _service.ReprocessProcess(_filterData, ProcessorEnum.EntryProcNFe);
            _service.ReprocessProcess(_filterData, ProcessorEnum.EntryProcCTe);
            _service.ReprocessProcess(_filterData, ProcessorEnum.EntryProcCTeOS);

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Entry cancel reprocessing for NFe and CTe. As in the entry handler above, both types are
        /// passed to ReprocessProcess whichever count is zero.
        /// </summary>
        private void btnReprocessReceptionCancEntry_Click(object sender, EventArgs e)
        {
            long deletedCountRet = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.EntryProcCancNFe);
            long deletedCountInputAsync = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.EntryProcCancCTe);

            long totalCount = deletedCountRet + deletedCountInputAsync;

            if (totalCount == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + totalCount + " processos.\nConfirmar a operação?", totalCount > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            _service.ReprocessProcess(_filterData, ProcessorEnum.EntryProcCancNFe);
            _service.ReprocessProcess(_filterData, ProcessorEnum.EntryProcCancCTe);

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Cold entry authorization send for the NFe/CT-e type and the MDF-e type. Each is
        /// reprocessed only when its own count is positive.
        /// </summary>
        private void btnReprocessColdEntry_Click(object sender, EventArgs e)
        {
            long deletedColdInput = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.EntryColdNFeCteAuthSend);
            long deletedPreInput = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.EntryColdMDFeAuthSend);

            long totalCount = deletedColdInput + deletedPreInput;

            if (totalCount == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + totalCount + " processos.\nConfirmar a operação?", totalCount > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            if (deletedColdInput > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.EntryColdNFeCteAuthSend);
            }

            if (deletedPreInput > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.EntryColdMDFeAuthSend);
            }

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Single-type handler for EntryColdCancSend: count, empty check, prompt, then one
        /// reprocess call.
        /// </summary>
        private void btnReprocessColdCancEntry_Click(object sender, EventArgs e)
        {
            long deletedColdCancInput = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.EntryColdCancSend);

            if (deletedColdCancInput == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + deletedColdCancInput + " processos.\nConfirmar a operação?", deletedColdCancInput > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            _service.ReprocessProcess(_filterData, ProcessorEnum.EntryColdCancSend);

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Single-type handler for EntryERPIntegrationProc, with the same count, prompt and
        /// reprocess steps.
        /// </summary>
        private void btnIntegrateAuthEntry_Click(object sender, EventArgs e)
        {
            long deletedCountAuthIntegration = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.EntryERPIntegrationProc);

            if (deletedCountAuthIntegration == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + deletedCountAuthIntegration + " processos.\nConfirmar a operação?", deletedCountAuthIntegration > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            _service.ReprocessProcess(_filterData, ProcessorEnum.EntryERPIntegrationProc);

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Three entry cancel-integration types are summed for the prompt. Each is reprocessed only
        /// when its own count is positive.
        /// </summary>
        private void btnIntegrateCancelEntry_Click(object sender, EventArgs e)
        {
            long deletedCountCancelIntegration = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.EntryERPIntegrationProcCanc);
            long deletedCountCancelCNPJMatrizIntegration = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.EntryIntegrationEventAsProcCanc);
            long deletedCountCancelRetryIntegration = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.EntryCTeIntegrationEventAsProcCanc);

            long totalCount = deletedCountCancelIntegration + deletedCountCancelCNPJMatrizIntegration + deletedCountCancelRetryIntegration;

            if (totalCount == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + totalCount + " processos.\nConfirmar a operação?", totalCount > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            if (deletedCountCancelIntegration > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.EntryERPIntegrationProcCanc);
            }

            if (deletedCountCancelCNPJMatrizIntegration > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.EntryIntegrationEventAsProcCanc);
            }

            if (deletedCountCancelRetryIntegration > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.EntryCTeIntegrationEventAsProcCanc);
            }

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Two entry rejection-integration types, the plain one and the Rule22 one, use the same
        /// per-type gating.
        /// </summary>
        private void btnIntegrateRejectionEntry_Click(object sender, EventArgs e)
        {
            long deletedCountRejIntegration = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.EntryERPIntegrationReject);
            long deletedCountRejRetryIntegration = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.EntryERPIntegrationRejectRule22);

            long totalCount = deletedCountRejIntegration + deletedCountRejRetryIntegration;

            if (totalCount == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + totalCount + " processos.\nConfirmar a operação?", totalCount > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            if (deletedCountRejIntegration > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.EntryERPIntegrationReject);
            }

            if (deletedCountRejRetryIntegration > 0)
            {
                _service.ReprocessProcess(_filterData, ProcessorEnum.EntryERPIntegrationRejectRule22);
            }

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Creates one adjustment process per document returned by the filter, then hands the new
        /// process ids to the connector instances that run their jobs. Processes are stored one at
        /// a time, so an exception partway through leaves the earlier ones added but not enqueued.
        /// </summary>
        private void btnCreatePedAdjust_Click(object sender, EventArgs e)
        {
            // Keys are log document ids and values are job ids, as the loop reads them, so each
            // document appears at most once.
            IDictionary<long, long> logDocIdsByJobId = _service.GetDocumentsForPedAdjustProcess(_filterData);

            if (logDocIdsByJobId.Count == 0)
            {
                Utility.ShowInformation("Não foram encontrados documentos com o filtro configurado");
                return;
            }

            // The prompt counts documents, and the Warning icon again needs more than 100.
            if (Utility.ShowQuestion("Esta operação afetará " + logDocIdsByJobId.Count + " documentos.\nConfirmar a operação?", logDocIdsByJobId.Count > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // jobsById caches the jobs loaded during this click, so three documents of job 5 cause
            // one FindTorrelioJobByCode call. processIdsByConnectorInstanceId groups the new
            // process ids so each instance is called only once.
            IDictionary<long, TorrelioJobVO> jobsById = new Dictionary<long, TorrelioJobVO>();
            IDictionary<long, List<long>> processIdsByConnectorInstanceId = new Dictionary<long, List<long>>();

            foreach (long logDocumentId in logDocIdsByJobId.Keys)
            {
                long jobId = logDocIdsByJobId[logDocumentId];
                if (!jobsById.ContainsKey(jobId))
                {
                    jobsById[jobId] = _jobService.FindTorrelioJobByCode((int)jobId);
                }
                TorrelioJobVO torrelioJobVO = jobsById[jobId];

                // The document key comes from the stored log document, with its prefix removed by
                // RemoveDocumentKeyPrefix. It is used both in the XML body and in the file name.
                string documentKey = _logDocumentService.FindLogDocumentById(logDocumentId).DocumentKey.RemoveDocumentKeyPrefix();

                NewProcessVO innerProcessVO = new NewProcessVO();
                // The connection comes from the job's link component output connection, cast to
                // ConnectionVO to read its id.
                innerProcessVO.ConnectionID = ((ConnectionVO)torrelioJobVO.TORRELIOLinkComponent.OutputConnection).id;
                // The body is a fixed adjustment request that carries the key and sets
                // integrarStatusFinal to 1. For key K the file name becomes
                // Gerenciador_de_processos_K-ped-ajuste.xml.
                innerProcessVO.Document = String.Format("<ajustar><chave>{0}</chave><integrarStatusFinal>1</integrarStatusFinal></ajustar>", documentKey);
                innerProcessVO.InputFileName = String.Format("Gerenciador_de_processos_{0}-ped-ajuste.xml", documentKey);
                innerProcessVO.JobID = (int)jobId;
                innerProcessVO.LogDocId = logDocumentId;
                // The job kind picks the processor: 1 (NF-e) gives NFeAdjust, 4 (CT-e) gives CTeAdjust, and any
                // other value gives MDFeAdjust.
                innerProcessVO.ProcessorType = torrelioJobVO.kind == 1 ? ProcessorEnum.NFeAdjust
                    : (torrelioJobVO.kind == 4 ? ProcessorEnum.CTeAdjust : ProcessorEnum.MDFeAdjust);
                innerProcessVO.Status = NewProcessStatus.NotProcessed;

                // The process id added to the group below is read from this VO after AddProcess
                // has run.
                _processService.AddProcess(innerProcessVO);

                // The target connector instance comes from the job's ThreadTORRELIOJob id.
                // Processes for earlier documents are already stored by the time this lookup runs.
                long outInstanceId = _outInstanceIdsByExecutor[torrelioJobVO.ThreadTORRELIOJob.id];

                // A list is created the first time an instance id is seen, and later documents for
                // the same instance append to it.
                if (!processIdsByConnectorInstanceId.ContainsKey(outInstanceId))
                    processIdsByConnectorInstanceId[outInstanceId] = new List<long>();

                processIdsByConnectorInstanceId[outInstanceId].Add(innerProcessVO.ProcessID);
            }

            foreach (long outInstanceId in processIdsByConnectorInstanceId.Keys)
            {
                // Any exception for one instance, including an id missing from
                // _connectorInstances, is caught and dropped. The loop then moves to the next
                // instance, and the success message still follows.
                try
                {
                    ConnectorInstanceVO instanceVO = _connectorInstances[outInstanceId];
                    // Each instance is reached through .NET Remoting at a tcp URL on localhost,
                    // using its RemotingPort and the RemotingImpl object name. Activator.GetObject
                    // returns a proxy, and Start is called on it before EnqueueProcess receives
                    // the grouped ids.
                    IRemoting remotingSequence = (IRemoting)Activator.GetObject(typeof(IRemoting), "tcp://localhost:" + instanceVO.RemotingPort + "/" + "RemotingImpl");
                    remotingSequence.Start();

                    remotingSequence.EnqueueProcess(processIdsByConnectorInstanceId[outInstanceId], false);
                }
                catch { }
            }

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Fetches event integration processes for the filter as lists of long ids keyed by a
        /// short, and passes them to SelectAvailableEventsDialog. Success is shown only when the
        /// dialog closes with OK, and this handler makes no service call after the dialog.
        /// </summary>
        private void btnIntegrateEvents_Click(object sender, EventArgs e)
        {
            IDictionary<short, List<long>> availableEvents = _service.GetEventIntegrationProcessByFilter(_filterData);

            if (availableEvents.Count == 0)
            {
                Utility.ShowInformation("Não foram encontrados eventos com o filtro configurado");
                return;
            }

            SelectAvailableEventsDialog availableEventsDialog = new SelectAvailableEventsDialog(availableEvents);

            if (availableEventsDialog.ShowDialog() == DialogResult.OK)
            {
                Utility.ShowInformation("Operação concluída com sucesso");
            }
        }

        /// <summary>
        /// Single-type reprocess for IntegrationSendForbidden: count, empty check, prompt with the
        /// 100 threshold, then one ReprocessProcess call.
        /// </summary>
        private void btnIntegrateForbidden_Click(object sender, EventArgs e)
        {
            long deletedCount = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationSendForbidden);

            if (deletedCount == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + deletedCount + " processos.\nConfirmar a operação?", deletedCount > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationSendForbidden);

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Single-type reprocess for IntegrationBol, with the same count, prompt and reprocess
        /// steps as the handler above.
        /// </summary>
        private void btnIntegrateBol_Click(object sender, EventArgs e)
        {
            long deletedCount = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationBol);

            if (deletedCount == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + deletedCount + " processos de integração.\nConfirmar a operação?", deletedCount > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationBol);

            Utility.ShowInformation("Operação concluída com sucesso");
        }
    }
}
