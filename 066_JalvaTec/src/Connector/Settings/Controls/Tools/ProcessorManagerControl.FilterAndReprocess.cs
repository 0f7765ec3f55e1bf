/*
 * Backs the processor-manager screen's deferred-process tab, the B2B service start and stop
 * buttons, and the document filter that gates every reprocess and integration button. A grid click
 * loads the selected job's per-processor totals into checkbox and counter pairs, and the checkbox
 * handler then sets the deferred-process buttons. Each filter change goes through
 * FillFilterFields, which rewrites the shared _filterData and enables the action buttons only when
 * validation passes. The reprocess handlers read _filterData. Each one counts the matching
 * processes, asks for confirmation, and then calls _service to requeue them.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Newtonsoft.Json;
using TORRELIO.Certificado.Sdk.Consulta.Certificado;
using JalvaTec.Connector.Settings.Controls.Toosl;
using JalvaTec.Connector.Settings.Extensions;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Core.Business.B2B;
using JalvaTec.eForms.Core.Business.Base;
using JalvaTec.eForms.Core.Business.Common;
using JalvaTec.eForms.Core.Business.Input;
using JalvaTec.eForms.Core.Business.Output;
using JalvaTec.eForms.Core.Business.Processor;
using JalvaTec.eForms.Core.Business.Processor.Adapter;
using JalvaTec.eForms.Core.Business.Security;
using JalvaTec.eForms.Core.Business.System;
using JalvaTec.eForms.Core.CollaborationManager;
using JalvaTec.eForms.Core.Enum;
using JalvaTec.eForms.License.Managment;
using JalvaTec.eForms.Services.Business.Tool;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Util.Manager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.ServiceProcess;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl : UserControl
    {
        #region Eventos da abonda de Processos Deferidos

        /// <summary>
        /// Carrega os valores obtidos da busca da job selecionada
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridDeferredProcess_Click(object sender, EventArgs e)
        {
            // Null means no deferred-process row is selected. That case resets every counter to
            // zero and leaves the manipulation buttons disabled.
            JobPendingOrDeferredProcess selectedJobDeferrecProcess = SelectedJobDeferrecProcess();
            if (selectedJobDeferrecProcess == null)
            {
                // Desabilitando os botões de manipulação de processos deferidos
                btnCancelDefer.Enabled = false;
                // Abort is disabled together with cancel-defer, matching the rule in
                // DeferredProcessCheckBoxChanged that btnAbort always mirrors btnCancelDefer.
                btnAbort.Enabled = false;
                // Preenchendo os campos com o valor zero 
                PrepareCheckboxAndNumericTxt(chkSendDef, txtCountSendDef, lbOfSendDef, 0);
                // Each call receives the checkbox, the numeric box and the label of one processor
                // kind, plus the total to show. Here the total is zero because nothing is
                // selected.
                PrepareCheckboxAndNumericTxt(chkCancelDef, txtCountCancelDef, lbOfCancelDef, 0);
                PrepareCheckboxAndNumericTxt(chkInutDef, txtCountInutDef, lbOfInutDef, 0);
                PrepareCheckboxAndNumericTxt(chkCancInutDef, txtCountCancInutDef, lbOfCancInutDef, 0);
                PrepareCheckboxAndNumericTxt(chkCancInutCTeDef, txtCountCancInutCTeDef, lbOfCancInutCTeDef, 0);
                PrepareCheckboxAndNumericTxt(chkColdAutDef, txtCountColdAutDef, lbOfColdAutDef, 0);
                PrepareCheckboxAndNumericTxt(chkColdCancDef, txtCountColdCancDef, lbOfColdCancDef, 0);
                PrepareCheckboxAndNumericTxt(chkColdUpdateVoidedDef, txtCountColdUpdateVoidedDef, lbOfColdUpdateVoidedDef, 0);
                PrepareCheckboxAndNumericTxt(chkColdUpdateReplacedDef, txtCountColdUpdateReplacedDef, lbOfColdUpdateReplacedDef, 0);
                PrepareCheckboxAndNumericTxt(chkColdRelatedDef, txtCountColdRelatedDef, lbOfColdRelatedDef, 0);
                PrepareCheckboxAndNumericTxt(chkB2BDef, txtCountB2BDef, lbOfB2BDef, 0);
                PrepareCheckboxAndNumericTxt(chkB2BDirectoryDef, txtCountB2BDirectoryDef, lblOfB2BDirectoryDef, 0);

                PrepareCheckboxAndNumericTxt(chkFormsDef, txtCountFormsDef, lbOfFormsDef, 0);
                PrepareCheckboxAndNumericTxt(chkImprControlDef, txtCountImprControlDef, lbOfImprControlDef, 0);
                PrepareCheckboxAndNumericTxt(chkRetRecDef, txtCountRetRecDef, lbOfRetRecDef, 0);
                PrepareCheckboxAndNumericTxt(chkRecDef, txtCountRecDef, lbOfRecDef, 0);
                PrepareCheckboxAndNumericTxt(chkRegistryDef, txtCountRegistryDef, lbOfRegistryDef, 0);
                PrepareCheckboxAndNumericTxt(chkAdjustDef, txtCountAdjustDef, lbOfAdjustDef, 0);
                PrepareCheckboxAndNumericTxt(chkB2BEventDef, txtCountB2BEventDef, lblOfB2BEventDef, 0);
                PrepareCheckboxAndNumericTxt(chkB2BEventDirectoryDef, txtCountB2BEventDirectoryDef, lblOfB2BEventDirectoryDef, 0);

                PrepareCheckboxAndNumericTxt(chkEventoDef, txtCountEventoDef, lblOfEventoDef, 0);
                PrepareCheckboxAndNumericTxt(chkColdSendEventDef, txtCountColdSendEventDef, lblOfColdSendEventDef, 0);
                PrepareCheckboxAndNumericTxt(chkLoteEventoDef, txtCountLoteEventoDef, lblOfLoteEventoDef, 0);
                PrepareCheckboxAndNumericTxt(chkDocEventoDef, txtCountDocEventoDef, lblOfDocEventoDef, 0);
                // Returning here keeps the code below, which needs a non-null selection, from
                // running.
                return;
            }

            // Habilitando os botões de manipulação de processos deferidos
            btnCancelDefer.Enabled = true;
            // These two buttons are enabled before the counters are filled, but the
            // DeferredProcessCheckBoxChanged call at the end recomputes both from the checkbox
            // states.
            btnAbort.Enabled = true;

            // Preenchendo os campos com o valor retornado da consulta
            PrepareCheckboxAndNumericTxt(chkSendDef, txtCountSendDef, lbOfSendDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.NFeSend));
            PrepareCheckboxAndNumericTxt(chkCancelDef, txtCountCancelDef, lbOfCancelDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.NFeCancel));
            PrepareCheckboxAndNumericTxt(chkInutDef, txtCountInutDef, lbOfInutDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.NFeNullify));
            PrepareCheckboxAndNumericTxt(chkCancInutDef, txtCountCancInutDef, lbOfCancInutDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.NFeCancelOrInut));
            PrepareCheckboxAndNumericTxt(chkCancInutCTeDef, txtCountCancInutCTeDef, lbOfCancInutCTeDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.CTeCancelOrInut));
            PrepareCheckboxAndNumericTxt(chkColdAutDef, txtCountColdAutDef, lbOfColdAutDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.ColdSend));
            PrepareCheckboxAndNumericTxt(chkColdCancDef, txtCountColdCancDef, lbOfColdCancDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.ColdSendCanc));
            PrepareCheckboxAndNumericTxt(chkColdUpdateVoidedDef, txtCountColdUpdateVoidedDef, lbOfColdUpdateVoidedDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.ColdUpdateVoided));
            PrepareCheckboxAndNumericTxt(chkColdUpdateReplacedDef, txtCountColdUpdateReplacedDef, lbOfColdUpdateReplacedDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.ColdUpdateReplaced));
            PrepareCheckboxAndNumericTxt(chkColdRelatedDef, txtCountColdRelatedDef, lbOfColdRelatedDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.ColdUpdateRelated));
            PrepareCheckboxAndNumericTxt(chkB2BDef, txtCountB2BDef, lbOfB2BDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.B2B));
            PrepareCheckboxAndNumericTxt(chkB2BDirectoryDef, txtCountB2BDirectoryDef, lblOfB2BDirectoryDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.B2BDirectory));

            PrepareCheckboxAndNumericTxt(chkFormsDef, txtCountFormsDef, lbOfFormsDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.FormsSend));
            PrepareCheckboxAndNumericTxt(chkImprControlDef, txtCountImprControlDef, lbOfImprControlDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.FormsReceive));
            PrepareCheckboxAndNumericTxt(chkRetRecDef, txtCountRetRecDef, lbOfRetRecDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.RetReception));
            PrepareCheckboxAndNumericTxt(chkRecDef, txtCountRecDef, lbOfRecDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.Reception));
            PrepareCheckboxAndNumericTxt(chkRegistryDef, txtCountRegistryDef, lbOfRegistryDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.Registry));
            PrepareCheckboxAndNumericTxt(chkAdjustDef, txtCountAdjustDef, lbOfAdjustDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.NFeAdjust));
            PrepareCheckboxAndNumericTxt(chkAdjustDef, txtCountAdjustDef, lbOfAdjustDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.CTeAdjust));
            PrepareCheckboxAndNumericTxt(chkAdjustDef, txtCountAdjustDef, lbOfAdjustDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.MDFeAdjust));
            PrepareCheckboxAndNumericTxt(chkB2BEventDef, txtCountB2BEventDef, lblOfB2BEventDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.B2BEvent));
            PrepareCheckboxAndNumericTxt(chkB2BEventDirectoryDef, txtCountB2BEventDirectoryDef, lblOfB2BEventDirectoryDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.B2BEventDirectory));

            PrepareCheckboxAndNumericTxt(chkEventoDef, txtCountEventoDef, lblOfEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.CTeMultimodalEvent));
            PrepareCheckboxAndNumericTxt(chkEventoDef, txtCountEventoDef, lblOfEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.MDFeConductorInclusionEvent));
            PrepareCheckboxAndNumericTxt(chkEventoDef, txtCountEventoDef, lblOfEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.MDFeOperationConfirmEvent));
            PrepareCheckboxAndNumericTxt(chkEventoDef, txtCountEventoDef, lblOfEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.MDFeOperationConfirmEvent));
            PrepareCheckboxAndNumericTxt(chkEventoDef, txtCountEventoDef, lblOfEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.MDFeCloseEvent));
            PrepareCheckboxAndNumericTxt(chkEventoDef, txtCountEventoDef, lblOfEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.MDFeConductorInclusionEvent));
            PrepareCheckboxAndNumericTxt(chkEventoDef, txtCountEventoDef, lblOfEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.MDFeCancelEvent));
            PrepareCheckboxAndNumericTxt(chkEventoDef, txtCountEventoDef, lblOfEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.MDFeCancelEvent));
            PrepareCheckboxAndNumericTxt(chkEventoDef, txtCountEventoDef, lblOfEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.CTeMultimodalEvent));
            PrepareCheckboxAndNumericTxt(chkEventoDef, txtCountEventoDef, lblOfEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.CTeMultimodalEvent));
            PrepareCheckboxAndNumericTxt(chkEventoDef, txtCountEventoDef, lblOfEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.MDFeCancelEvent));
            PrepareCheckboxAndNumericTxt(chkEventoDef, txtCountEventoDef, lblOfEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.CTeMultimodalEvent));
            PrepareCheckboxAndNumericTxt(chkEventoDef, txtCountEventoDef, lblOfEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.MDFeOperationConfirmEvent));
            PrepareCheckboxAndNumericTxt(chkColdSendEventDef, txtCountColdSendEventDef, lblOfColdSendEventDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.ColdSendEvent));
            PrepareCheckboxAndNumericTxt(chkLoteEventoDef, txtCountLoteEventoDef, lblOfLoteEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.EventLot));
            PrepareCheckboxAndNumericTxt(chkDocEventoDef, txtCountDocEventoDef, lblOfDocEventoDef, selectedJobDeferrecProcess.GetTotal(ProcessorEnum.RegistryEvent));

            // Called directly with null sender and args, which the handler does not use, so the
            // button state follows the checkboxes as they stand after the counts above are
            // applied.
            DeferredProcessCheckBoxChanged(null, null);
        }

        /// <summary>
        /// Atualiza o estado dos botões dependendo da seleção dos checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeferredProcessCheckBoxChanged(object sender, EventArgs e)
        {
            // Se nenhum dos processos deferidos for mostrado, desabilitar botões de manipulação
            btnCancelDefer.Enabled =
                chkSendDef.Checked
                || chkColdAutDef.Checked
                || chkColdCancDef.Checked
                || chkFormsDef.Checked
                || chkImprControlDef.Checked
                || chkRetRecDef.Checked
                || chkRecDef.Checked
                || chkCancelDef.Checked
                || chkInutDef.Checked
                || chkCancInutDef.Checked
                || chkColdUpdateVoidedDef.Checked
                || chkColdUpdateReplacedDef.Checked
                || chkCancInutCTeDef.Checked
                || chkColdRelatedDef.Checked
                || chkB2BDef.Checked
                || chkRegistryDef.Checked
                || chkAdjustDef.Checked
                || chkB2BEventDef.Checked
                || chkEventoDef.Checked
                || chkColdSendEventDef.Checked
                || chkLoteEventoDef.Checked
                || chkDocEventoDef.Checked
                || chkB2BDirectoryDef.Checked
                || chkB2BEventDirectoryDef.Checked;
            // Both buttons are enabled only if at least one of the deferred-process checkboxes
            // above is checked. When every checkbox is cleared, both are disabled.
            btnAbort.Enabled = btnCancelDefer.Enabled;
        }

        /// <summary>
        /// Drives the B2B service buttons from the last status stored in _b2bServiceStatus, so that
        /// exactly one of start and stop is enabled at any time.
        /// </summary>
        public void EnableServiceButtons()
        {
            // Start is enabled for any status other than Running, including the pending states, so
            // a service that is still starting still offers Start.
            btnStartB2BService.Enabled = _b2bServiceStatus != ServiceControllerStatus.Running;
            btnStopB2BService.Enabled = !btnStartB2BService.Enabled;
        }

        /// <summary>
        /// Loops until the B2B service reports Running, pausing one second between passes. Only
        /// then is the stored status updated and the buttons refreshed.
        /// </summary>
        private void btnStartB2BService_Click(object sender, EventArgs e)
        {
            while (true)
            {
                // A new controller is built on each pass, so the status it reports is read again
                // rather than reused from the previous pass's instance.
                ServiceController sController = new ServiceController(DomainManager.AddDomainToServiceName("JalvaTeceFormsB2BService"));
                try
                {
                    // Start is requested only when the service is not already running, so a click
                    // on a running service skips straight to the success path.
                    if (sController.Status != ServiceControllerStatus.Running)
                    {
                        sController.Start();
                    }
                    // Start does not wait for the service to come up, so a status such as
                    // StartPending here leads to a one-second pause and a new pass.
                    if (sController.Status != ServiceControllerStatus.Running)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }
                    // The status is stored before EnableServiceButtons runs because that method
                    // reads _b2bServiceStatus rather than the controller.
                    _b2bServiceStatus = sController.Status;
                    EnableServiceButtons();
                    Utility.ShowInformation("O serviço de B2B foi iniciado");
                    return;
                }
                catch (Exception)
                {
                }
                // Any exception from reading the status or starting the service is ignored, and
                // the loop tries again after a one-second pause.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Tries to stop the B2B service, re-checking its status with a new controller on each
        /// pass, and gives up after the retry counter reaches 10.
        /// </summary>
        private void btnStopB2BService_Click(object sender, EventArgs e)
        {
            // Counts failed passes and is shared by the not-yet-stopped path and the exception
            // path. Because it is checked before being incremented, up to eleven passes run: with
            // i going 0 to 9 the loop retries, and at i == 10 it reports failure.
            int i = 0;
            while (true)
            {
                ServiceController sController = new ServiceController(DomainManager.AddDomainToServiceName("JalvaTeceFormsB2BService"));
                try
                {
                    // Stop is requested only while the service is not already Stopped.
                    if (sController.Status != ServiceControllerStatus.Stopped)
                    {
                        sController.Stop();
                    }
                    // A status such as StopPending counts as a failed pass, adding a one-second
                    // pause and incrementing the counter.
                    if (sController.Status != ServiceControllerStatus.Stopped)
                    {
                        if (i == 10)
                        {
                            Utility.ShowInformation("Não foi possível parar o serviço. Excedido o limite de 10 tentativas.");
                            return;
                        }
                        Thread.Sleep(1000);
                        i++;
                        continue;
                    }
                    // The Stopped status is stored so that EnableServiceButtons enables Start and
                    // disables Stop.
                    _b2bServiceStatus = sController.Status;
                    EnableServiceButtons();
                    Utility.ShowInformation("O serviço de B2B foi parado com sucesso.");
                    return;
                }
                catch (Exception ex)
                {
                    // The exception path uses the same counter and limit, and its failure message
                    // includes the exception text.
                    if (i == 10)
                    {
                        Utility.ShowInformation("Não foi possível parar o serviço. Excedido o limite de 10 tentativas. Exceção: " + ex.Message);
                        return;
                    }
                    i++;
                }
            }
        }
        #endregion Eventos da abonda de Processos Deferidos

        #region métodos de filtro

        /// <summary>
        /// Evento acionado quando algum valor dos filtros de prcoessamento é alterado
        /// apenas repassa para o método que preenche o objeto com os valores
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterCompoentValueChanged(object sender, EventArgs e)
        {
            // Every filter control change recomputes the whole filter, so _filterData and the
            // button states always reflect the current screen values.
            FillFilterFields();
        }

        /// <summary>
        /// Preenche o objeto de filtro com os jobs selecionados e os valores da tela,
        /// verifica se o preenchimento é válido, exibindo o erro na tela caso não seja,
        /// e habilita os botões de start dos processos quando o filtro estiver correto
        /// </summary>
        private void FillFilterFields()
        { 
            // The radio button chooses between the output and input job selections. The chosen
            // list is shown comma-joined, so jobs 3 and 7 appear as "3,7", and it becomes the
            // filter's job list.
            List<int> selectedJobs = rbOutputDocuments.Checked ? _selectedJobsOutput : _selectedJobsInput;
            txtJobs.Text = string.Join(",", selectedJobs);

            // The document number and series fields exclude the access key. Typing in either
            // number or series disables the key box, a filled key disables number and series, and
            // clearing all three re-enables them.
            if (!string.IsNullOrEmpty(txtNrDoc.Text.Trim()) || !string.IsNullOrEmpty(txtSerie.Text.Trim()))
            {
                txtDocumentKey.Enabled = false;
            }
            else if (!string.IsNullOrEmpty(txtDocumentKey.Text.Trim()))
            {
                txtNrDoc.Enabled = false;
                txtSerie.Enabled = false;
            }
            else
            {
                txtNrDoc.Enabled = true;
                txtSerie.Enabled = true;
                txtDocumentKey.Enabled = true;
            }

            // _filterData is the shared object the reprocess handlers read, so it is updated on
            // every change, whether or not validation below succeeds.
            _filterData.JobIds = selectedJobs;
            _filterData.NrDocumentRange = txtNrDoc.Text;
            // An empty series is stored as -1. For example, a blank series gives Serie = -1, while
            // a series of 1 gives 1.
            _filterData.Serie = (txtSerie.Value == null || string.IsNullOrEmpty(txtSerie.Value.ToString())) ? -1 : (int)txtSerie.Value;
            _filterData.DocumentKey = txtDocumentKey.Text;
            // Marks the filter as targeting input jobs whenever the input radio button is checked.
            _filterData.IsEntryJobs = rbInputDocuments.Checked;

            // Only the button group that matches the chosen direction is shown. The input group is
            // moved to the output group's location so both appear in the same place.
            if (rbOutputDocuments.Checked)
            {
                groupOutputDocuments.Visible = true;
                groupInputDocuments.Visible = false;
            }
            else
            {
                groupOutputDocuments.Visible = false;
                groupInputDocuments.Visible = true;
                groupInputDocuments.Location = groupOutputDocuments.Location;
            }

            // The pending and deferred tabs follow the same direction choice, showing the output
            // pair or the input pair, never both.
            tabPendingProcessOutput.Tab.Visible = rbOutputDocuments.Checked;
            tabDeferredProcessOutput.Tab.Visible = rbOutputDocuments.Checked;

            tabPendingProcessInput.Tab.Visible = rbInputDocuments.Checked;
            tabDeferredProcessInput.Tab.Visible = rbInputDocuments.Checked;

            // Flag auxiliar para checar dupla verificação
            bool canProcess = false;

            // Validation throws BusinessException at the first problem. The catch shows that
            // message, and canProcess stays false, which disables the action buttons below.
            try
            {
                // Verificando se os campos estão corretos
                bool hasJob = _filterData.JobIds.Count > 0;
                // Only the document number or the access key count as a key. A series on its own
                // does not satisfy this check.
                bool hasKeys = !string.IsNullOrEmpty(txtNrDoc.Text) || !string.IsNullOrEmpty(txtDocumentKey.Text);
                if (!hasJob)
                    throw new BusinessException("Deve haver pelo menos um job selecionado");
                if (!hasKeys)
                    throw new BusinessException("Deve-se escolher entre número do documento ou chave de acesso para filtrar as operações, não pode-se preencher os dois campos");

                // The series field's enabled state is set again here after the earlier block: it
                // stays enabled while a document number is present and is disabled when the number
                // is empty.
                if (!string.IsNullOrEmpty(txtNrDoc.Text))
                {
                    txtSerie.Enabled = true;
                    // Accepts numbers and ranges such as "12;15:20" or "5;". Because the ';'
                    // separator is optional, "1:23:4" also matches, read as "1:2" followed by
                    // "3:4".
                    Regex invalidNumDocFormat = new Regex("^(([0-9]+((:([0-9]+))?);?)+)$");
                    if (invalidNumDocFormat.Matches(txtNrDoc.Text).Count == 0)
                    {
                        throw new BusinessException("O filtro nº de documento está com formato incorreto. Deve-se separar números com ponto e vírgula e faixas de números com dois pontos");
                    }
                    // Catches the three-part runs the first pattern lets through. For example,
                    // "1:23:4" contains "1:23:4" in the form digits:digits:digits and is rejected.
                    Regex invalidNumDocFormat2 = new Regex("[0-9]+:[0-9]+:[0-9]+");
                    if (invalidNumDocFormat2.Matches(txtNrDoc.Text).Count > 0)
                    {
                        throw new BusinessException("O filtro nº de documento está com formato incorreto. Deve-se separar números com ponto e vírgula e faixas de números com dois pontos");
                    }

                    // A document number filter requires a series. A blank series, stored above as
                    // -1, is rejected at this point.
                    if (txtSerie.Value == null || string.IsNullOrEmpty(txtSerie.Value.ToString()))
                    {
                        throw new BusinessException("Se o filtro de número de documentos estiver preenchido, a série deve ser preenchida também");
                    }
                }
                else
                {
                    txtSerie.Enabled = false;
                }

                if (!string.IsNullOrEmpty(txtDocumentKey.Text))
                {
                    // The 44-character part is anchored only at the end, so on its own this
                    // pattern would also accept text with extra leading characters.
                    Regex invalidKeyFormat = new Regex("(^(NFe|CTe|MDFe))?[0-9a-zA-Z]{44}$");
                    MatchCollection matchesKey = invalidKeyFormat.Matches(txtDocumentKey.Text);
                    // Replacing the match must leave nothing. For example, "XY" followed by 44
                    // alphanumerics matches on the last 44 characters, but the replace leaves
                    // "XY", so the key is rejected. "NFe" followed by 44 characters is consumed
                    // whole and is accepted.
                    if (matchesKey.Count == 0 || (invalidKeyFormat.Replace(txtDocumentKey.Text, "").Length > 0))
                    {
                        throw new BusinessException("O filtro chave de acesso está com formato incorreto. Deve ser composta opcionalmente pelo literal 'NFe', 'CTe' ou 'MDFe' e com obrigatoriamente 44 digitos");
                    }
                }

                // This line is reached only when every check above has passed, so the buttons
                // below are enabled only for a valid filter.
                canProcess = true;
                lbFilterError.Visible = false;
            }
            catch (BusinessException ex)
            {
                // The message of the first failed check is shown in the error label until a later
                // change passes validation and hides it.
                lbFilterError.Text = ex.Message;
                lbFilterError.Visible = true;
            }

            // Every reprocess, integration and B2B button is enabled or disabled by the single
            // validation result canProcess.
            btnRepeatRetRec.Enabled = canProcess;
            btnRepeatRec.Enabled = canProcess;

            btnReprocessSend.Enabled = canProcess;
            btnReprocessCancel.Enabled = canProcess;
            btnReprocessCold.Enabled = canProcess;
            btnReprocessForms.Enabled = canProcess;
            btnIntegrateAuthorization.Enabled = canProcess;
            btnIntegrateCancel.Enabled = canProcess;
            // Nullify integration also requires an empty access key, so it is unavailable whenever
            // the filter uses a key.
            btnIntegrateNullify.Enabled = canProcess && string.IsNullOrEmpty(_filterData.DocumentKey);
            btnIntegrateImpression.Enabled = canProcess;
            btnIntegrateSubstitutions.Enabled = canProcess;
            btnIntegrateAborts.Enabled = canProcess;
            btnIntegrateRejections.Enabled = canProcess;
            btnCreatePedAdjust.Enabled = canProcess;
            btnIntegrateEvents.Enabled = canProcess;
            btnIntegrateForbidden.Enabled = canProcess;
            btnIntegrateBol.Enabled = canProcess;

            // The extra condition repeats the key check from validation, so in practice these
            // buttons follow canProcess.
            btnSendB2BAuthorization.Enabled = canProcess && (!string.IsNullOrEmpty(txtNrDoc.Text) || !string.IsNullOrEmpty(txtDocumentKey.Text));
            btnSendB2BCancel.Enabled = canProcess && (!string.IsNullOrEmpty(txtNrDoc.Text) || !string.IsNullOrEmpty(txtDocumentKey.Text));
            btnReprocessCancellation.Enabled = canProcess;
            btnReprocessLetterCorrection.Enabled = canProcess;

            // Input-document buttons are set to the same validation result, whichever direction is
            // currently shown.
            btnReprocessReceptionAutEntry.Enabled = canProcess;
            btnReprocessReceptionCancEntry.Enabled = canProcess;
            btnReprocessColdEntry.Enabled = canProcess;
            btnReprocessColdCancEntry.Enabled = canProcess;
            btnIntegrateAuthEntry.Enabled = canProcess;
            btnIntegrateCancelEntry.Enabled = canProcess;
            btnIntegrateRejectionEntry.Enabled = canProcess;
            btnIntegrateEntryEvents.Enabled = canProcess;
            btnIntegrateEntryForbidden.Enabled = canProcess;
            btnReprocessManifestationEntry.Enabled = canProcess;
        }
        #endregion
        #region métodos de start dos processos de reprocessamernto
        /// <summary>
        /// Metodo que efetua a chamada dos métodos de reprocessamento principais
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReprocessSend_Click(object sender, EventArgs e)
        {
            // VerifyServicesToStop, given the selected output jobs, returns a non-empty message
            // when reprocessing must not start. The message is shown and nothing is changed.
            string errorMessage = VerifyServicesToStop(_selectedJobsOutput);
            if (!String.IsNullOrEmpty(errorMessage))
            {
                Utility.ShowError(errorMessage);
                return;
            }

            // Send reprocessing covers NF-e send, NF-e contingency and CT-e send, so their three
            // counts for the current filter are summed into one confirmation.
            long count =
                _service.GetCountFromTbProcess(_filterData, ProcessorEnum.NFeContingency)
                + _service.GetCountFromTbProcess(_filterData, ProcessorEnum.NFeSend)
                + _service.GetCountFromTbProcess(_filterData, ProcessorEnum.CTeSend);

            // A zero total stops the action before any confirmation or requeue takes place.
            if (count == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }
            // The count is shown before anything changes. Above 100 processes the question uses a
            // warning icon, so 150 gets a warning and 80 a plain question.
            if (Utility.ShowQuestion("Esta operação afetará " + count + " processos de envio.\nConfirmar a operação?", count > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) ==
                DialogResult.No) return;

            // Requeues each of the three processor kinds counted above, using the same
            // _filterData, and does so only after the user confirms.
            _service.ReprocessProcess(_filterData, ProcessorEnum.NFeSend);
            _service.ReprocessProcess(_filterData, ProcessorEnum.NFeContingency);
            _service.ReprocessProcess(_filterData, ProcessorEnum.CTeSend);

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Follows the send handler's order of service check, count, confirmation and requeue, for
        /// NF-e and CT-e cancellation processes.
        /// </summary>
        private void btnReprocessCancel_Click(object sender, EventArgs e)
        {
            string errorMessage = VerifyServicesToStop(_selectedJobsOutput);
            if (!String.IsNullOrEmpty(errorMessage))
            {
                Utility.ShowError(errorMessage);
                return;
            }

            // Both cancellation kinds are summed so one confirmation covers NF-e and CT-e
            // together.
            long count =
                _service.GetCountFromTbProcess(_filterData, ProcessorEnum.CTeCancel)
                + _service.GetCountFromTbProcess(_filterData, ProcessorEnum.NFeCancel);

            if (count == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }
            if (Utility.ShowQuestion("Esta operação afetará " + count + " processos de cancelamento.\nConfirmar a operação?", count > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) ==
                DialogResult.No) return;
            _service.ReprocessProcess(_filterData, ProcessorEnum.NFeCancel);
            _service.ReprocessProcess(_filterData, ProcessorEnum.CTeCancel);
            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Same flow for Cold processes, covering authorization and cancellation sends together.
        /// </summary>
        private void btnReprocessCold_Click(object sender, EventArgs e)
        {
            string errorMessage = VerifyServicesToStop(_selectedJobsOutput);
            if (!String.IsNullOrEmpty(errorMessage))
            {
                Utility.ShowError(errorMessage);
                return;
            }

            // The two Cold kinds are counted together so the total shown matches the two
            // ReprocessProcess calls below.
            long count =
                _service.GetCountFromTbProcess(_filterData, ProcessorEnum.ColdSend)
                + _service.GetCountFromTbProcess(_filterData, ProcessorEnum.ColdSendCanc);

            if (count == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }
            if (Utility.ShowQuestion("Esta operação afetará " + count + " processos Cold.\nConfirmar a operação?", count > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) ==
                DialogResult.No) return;
            _service.ReprocessProcess(_filterData, ProcessorEnum.ColdSend);
            _service.ReprocessProcess(_filterData, ProcessorEnum.ColdSendCanc);
            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Same flow for Forms processes, counting only FormsSend.
        /// </summary>
        private void btnReprocessForms_Click(object sender, EventArgs e)
        {
            string errorMessage = VerifyServicesToStop(_selectedJobsOutput);
            if (!String.IsNullOrEmpty(errorMessage))
            {
                Utility.ShowError(errorMessage);
                return;
            }

            long count = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.FormsSend);

            if (count == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }
            if (Utility.ShowQuestion("Esta operação afetará " + count + " processos Forms.\nConfirmar a operação?", count > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) ==
                DialogResult.No) return;
            // Forms requeueing goes through its own service method instead of ReprocessProcess,
            // and it receives only the filter.
            _service.ReprocessFormProcess(_filterData);
            Utility.ShowInformation("Operação concluída com sucesso");
        }
        #endregion
        /// <summary>
        /// Counts, confirms and requeues integration processes of a single processor kind using the
        /// current filter. It uses the same zero-count stop and the same 100-process warning
        /// threshold as the reprocess handlers.
        /// </summary>
        private void btnIntegrate_Click(object sender, EventArgs e)
        {
            // Only IntegrationSendFromSendProcessRetXml processes matching _filterData are counted
            // and later requeued.
            long count = _service.GetCountFromTbProcess(_filterData, ProcessorEnum.IntegrationSendFromSendProcessRetXml);
            if (count == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }
            if (Utility.ShowQuestion("Esta operação afetará " + count + " processos de integração.\nConfirmar a operação?", count > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) ==
                DialogResult.No) return;
            // Runs only after a Yes answer, with the same filter the count used.
            _service.ReprocessProcess(_filterData, ProcessorEnum.IntegrationSendFromSendProcessRetXml);
            Utility.ShowInformation("Operação concluída com sucesso");
        }
    }
}
