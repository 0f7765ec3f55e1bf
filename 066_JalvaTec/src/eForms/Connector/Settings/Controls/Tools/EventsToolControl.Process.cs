/*
 * Takes the event typed on the screen, finds the job and its log document by key, and refuses a
 * duplicate kind and sequence. It then writes the event row with its status message and creates
 * the integration and Cold processes, each only when its checkbox is ticked. Every exit of
 * ProcessEvent, including a caught exception, goes through Finish, which re-enables the screen on
 * the control's thread and then shows the result. FindCold walks the job's link tree for the Cold
 * connection that the Cold step needs.
 */
using System;
using System.Windows.Forms;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.TORRELIOLinkComponent;
using JalvaTec.eForms.Services.Business.TorrelioJob;

namespace JalvaTec.eForms.Connector.Settings.Controls.Tools
{
    /// <summary>
    /// The run of the events tool (G20), on its own thread: the recipient's manifestation event typed on the
    /// screen is registered for the entry NF-e of the chosen job (event row, message and status), then queued
    /// for ERP integration and for the Cold as the options ask. An event already stored for the document with
    /// the same kind and sequence is not registered twice.
    /// </summary>
    public partial class EventsToolControl
    {
        private void ProcessEvent()
        {
            try
            {
                // Any of these conversions, or the DateTime cast below, throws on empty or
                // malformed input, and then the catch logs it and Finish reports it with the error
                // icon before anything is stored.
                long jobId = Convert.ToInt64(cmbJob.Value);
                string key = txtKey.Text.Trim();
                int tpEvento = Convert.ToInt32(cmbEvent.Value);
                short nSeq = Convert.ToInt16(txtSequentialNumber.Value);
                int cStat = Convert.ToInt32(txtCStat.Text);
                DateTime dhRecbto = (DateTime)cmbDHRecbto.Value;

                // The as cast gives null for a job that is not an entry NF-e job, so the lookup is
                // skipped and -1 sends the run down the not-found path.
                TorrelioEntryNFeJobVO nfeJob = _jobService.FindTorrelioJobByCode((int)jobId) as TorrelioEntryNFeJobVO;
                long logDocId = nfeJob == null ? -1 : _logDocumentService.FindLogDocumentIDByKey(jobId, key);
                if (logDocId <= 0)
                {
                    _notFoundDocuments = true;
                    _log.DebugFormat("Documento {0} não encontrado no job {1}", key, jobId);
                    Finish("Documento não encontrado no job selecionado.", MessageBoxIcon.Warning);
                    return;
                }

                EventEnum eventKind = GetEventEnumByTpEvent(tpEvento);
                if (_eventService.HasPendingOrReceivedEvent(logDocId, eventKind, nSeq))
                {
                    Finish("O evento já está registrado para o documento.", MessageBoxIcon.Warning);
                    return;
                }

                string procEvent = BuildProcEvent(nfeJob);
                // For example key K, tpEvento 5 and nSeq 2 give K_5_2.xml, and the same name goes
                // to the event row and to both processes.
                string fileName = key + "_" + tpEvento + "_" + nSeq + ".xml";

                if (chkInsertMessageAndStatus.Checked)
                {
                    // The object is built before InsertEvent runs, so a malformed protocol number
                    // throws with nothing stored, and the status row is written after the event
                    // row.
                    _eventService.InsertEvent(new EventsVO
                    {
                        TpEvento = (short)tpEvento,
                        NSeq = nSeq,
                        NProt = Convert.ToInt64(txtNProt.Text),
                        EventDate = (DateTime)cmbEmissionDate.Value,
                        LogDocid = logDocId,
                        CStat = (short)cStat,
                        DHRegEvento = dhRecbto,
                        DocumentLegacy = procEvent,
                        RetXML = GenerateRetEventXml(),
                        FileName = fileName
                    });
                    _logDocumentService.InsertLogMessageStatus(new LogDocumentStatusVO
                    {
                        DocumentId = logDocId,
                        Kind = LogDocumentStatusEnum.ProcessedEvent,
                        StatusDate = dhRecbto,
                        CStat = cStat,
                        MsgDescription = cmbEvent.Text + " registrada - protocolo " + txtNProt.Text
                    });
                }

                if (chkIntegrate.Checked)
                    CreateSpecificProcess(ProcessorEnum.EntryIntegrationEvent, NewProcessStatus.NotProcessed, (int)jobId, logDocId, 0, 0, procEvent, fileName);

                if (chkSendToCold.Checked)
                {
                    // nfeJob cannot be null here, because a null job gives logDocId -1 and returns
                    // early above.
                    ColdConnectionVO cold = FindCold(nfeJob.TORRELIOLinkComponent);
                    if (cold == null)
                        _log.DebugFormat("O job {0} não tem conexão Cold; o evento do documento {1} não foi enviado ao Cold", jobId, key);
                    else
                        CreateSpecificProcess(ProcessorEnum.EntryColdSendEvent, NewProcessStatus.NotProcessed, (int)jobId, logDocId, 0, cold.id, procEvent, fileName);
                }

                Finish("Evento processado com sucesso.", MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro processando evento - Detalhes {0}", JalvaTec.Services.Util.HelperXml.FormatExceptionMsg(ex));
                Finish("Erro processando evento: " + ex.Message, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Depth-first search that checks the link's own output connection before any group
        /// children and tries children in order, so the first Cold found wins. A null link, or a
        /// tree with no Cold, gives null.
        /// </summary>
        private static ColdConnectionVO FindCold(JalvaTec.eForms.VO.Connection.OutputConnection.TORRELIOLinkComponentVO link)
        {
            if (link == null)
                return null;
            if (link.OutputConnection is ColdConnectionVO)
                return (ColdConnectionVO)link.OutputConnection;
            TORRELIOLinkGroupVO group = link as TORRELIOLinkGroupVO;
            if (group != null)
            {
                foreach (var child in group.TORRELIOLinkComponent)
                {
                    ColdConnectionVO cold = FindCold(child);
                    if (cold != null)
                        return cold;
                }
            }
            return null;
        }

        private void Finish(string message, MessageBoxIcon icon)
        {
            // Invoke runs SetComponentsEnable on the control's thread and waits for it, so the
            // screen is re-enabled before the message box opens.
            Invoke(new DelSetComponentsEnable(SetComponentsEnable), true);
            MessageBox.Show(message, "Aviso", MessageBoxButtons.OK, icon);
        }
    }
}
