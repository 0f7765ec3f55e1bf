using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.Connector.Settings.Controls.Tools
{
    public partial class ProcessorManagerControl : UserControl
    {
        /// <summary>
        /// Sends the cancellation event processes of the filtered documents back to their
        /// connector instances, as the letter correction button does for its events.
        /// </summary>
        private void btnReprocessCancellation_Click(object sender, EventArgs e)
        {
            EnqueueEventProcesses(ProcessorEnum.NFeCancelEvent, ProcessorEnum.CTeCancEvent, ProcessorEnum.MDFeCancelEvent);
        }

        /// <summary>
        /// Puts the manifestation event processes of the filtered entry documents back to pending.
        /// </summary>
        private void btnReprocessManifestation_Click(object sender, EventArgs e)
        {
            ReprocessByKinds("processos de manifestação", ProcessorEnum.NFeOperationKnowledgeEvent, ProcessorEnum.NFeOperationConfirmEvent,
                ProcessorEnum.NFeOperationNotConfirmedEvent, ProcessorEnum.NFeOperationUnknownEvent);
        }

        /// <summary>
        /// Puts the rejection integration processes of the filtered documents back to pending.
        /// </summary>
        private void btnIntegrateRejections_Click(object sender, EventArgs e)
        {
            ReprocessByKinds("processos de integração", ProcessorEnum.IntegrationSendRejected, ProcessorEnum.IntegrationCancelRejected,
                ProcessorEnum.IntegrationNullifyRejected);
        }

        /// <summary>
        /// Counts the filtered processes of the given kinds for one confirmation, then puts back to
        /// pending each kind that has matches.
        /// </summary>
        private void ReprocessByKinds(string description, params ProcessorEnum[] kinds)
        {
            var counts = kinds.ToDictionary(kind => kind, kind => _service.GetCountFromTbProcess(_filterData, kind));
            long totalCount = counts.Values.Sum();

            if (totalCount == 0)
            {
                Utility.ShowInformation("Não foram encontrados processos com o filtro configurado");
                return;
            }

            if (Utility.ShowQuestion("Esta operação afetará " + totalCount + " " + description + ".\nConfirmar a operação?", totalCount > 100 ? MessageBoxIcon.Warning : MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            foreach (var count in counts.Where(c => c.Value > 0))
            {
                _service.ReprocessProcess(_filterData, count.Key);
            }

            Utility.ShowInformation("Operação concluída com sucesso");
        }

        /// <summary>
        /// Puts the integration processes of the selected received event back to pending, as the
        /// B2B button does for its processes.
        /// </summary>
        private void btnTriggerIntegration_Click(object sender, EventArgs e)
        {
            var rows = Utility.RowsSelecteds(gridEvents);

            if (rows.Count == 0)
            {
                Utility.ShowError("Nenhum Evento selecionado");

                return;
            }

            var processDataId = Convert.ToInt64(((UltraGridRow)(rows[0])).Cells["PROCESSDATAID"].Value);
            var logDocId = Convert.ToInt64(((UltraGridRow)rows[0]).Cells["LOGDOCID"].Value);

            try
            {
                _service.ChangeProcessStatus(processDataId, logDocId, new[] { ProcessorEnum.IntegrationEventFromEventProcessRetXml, ProcessorEnum.IntegrationEventFromEventProcessProcXml,
                    ProcessorEnum.IntegrationProcEventFromEventProcess, ProcessorEnum.IntegrationCancelFromEventProcessRetXml, ProcessorEnum.EntryIntegrationEvent, ProcessorEnum.EntryCTeIntegrationEvent });
            }
            catch (Exception ex)
            {
                Utility.ShowInformation(ex.Message);

                return;
            }

            Utility.ShowInformation("Operação concluída com sucesso");

            gridDocuments_Click(null, null);
        }
    }
}
