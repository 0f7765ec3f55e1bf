/*
 * Runs an MDF-e consult for documents not yet closed and delivers the result. Process applies the
 * same 30-second throttle per processor VO. When it defers, it requeues to ConsultNotClosedQueue
 * in the central ambient and to the general queue elsewhere; on a database error it goes to the
 * top of the matching queue. ConsultMDFe sends the consMDFeNaoEnc node from the stored XML to the
 * web service. In the central ambient the call goes through WSMDFeManager using tracking data from
 * the pending consult record, and the reply is stored back on that record; elsewhere the reply is
 * passed to ERPManager.Integrate.
 */
using JalvaTec.eForms.SEFAZ.WebReferences.MDFeConsNaoEnc;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using log4net;
using JalvaTec.eForms.Core;
using JalvaTec.eForms.DataServices;
using JalvaTec.eForms.Services.Business.MDFeConsultNotClosed;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using System;
using JalvaTec.eForms.Services.Business.Process;
using JalvaTec.eForms.VO.SOAP;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.LogDocument;

namespace JalvaTec.eForms.Services.Business.Processor.Impl
{
    public class MDFeConsultDocNotClosedProcessor : AbstractProcessor, IProcessor
    {
        #region Atributos

        private MDFeProcessorVO _processor;
        /// <summary>
        /// Resolved from the job's output connection on the first Process call and reused
        /// afterwards.
        /// </summary>
        private MdfeConnectionVO _connection;
        private TorrelioMDFeJobVO _job;
        /// <summary>
        /// Assigned on every Process call, so ConsultMDFe depends on Process running first.
        /// </summary>
        private ILog _log;

        #endregion

        #region Construtor

        public MDFeConsultDocNotClosedProcessor(ProcessorVO processorVO) : base(processorVO) { }

        #endregion

        #region IProcessor Membros

        public void Process()
        {
            try
            {
                _processor = (MDFeProcessorVO)_processorVO;
                _job = _processor.TorrelioJob as TorrelioMDFeJobVO;

                if (_connection == null)
                    _connection = (MdfeConnectionVO)_processorVO.TorrelioJob.TORRELIOLinkComponent.OutputConnection;

                _log = LogFactory.Instance.GetLogger(LogFactory.Consult);

                // Only runs the consult when more than 30 seconds have passed since LastExecution;
                // a processor that ran 10 seconds ago is requeued instead.
                if (DateTime.Now.Subtract(_processor.LastExecution).TotalSeconds > 30)
                {
                    _processor.LastExecution = DateTime.Now;

                    ConsultMDFe();

                }
                else
                {
                    System.Threading.Thread.Sleep(10);
                    // The central ambient has its own queue for this consult, and both requeue
                    // paths must use the same queue.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                        _processor.QueueManager.ConsultNotClosedQueue.Enqueue(this);
                    else
                        _processor.QueueManager.Enqueue(this);
                }
            }
            catch (JalvaTec.eForms.Core.DataBaseException ex)
            {
                // The exception is kept on ProcessorData and the processor goes on top of the same
                // queue the throttle branch uses.
                ProcessorData.DBException = ex;

                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    ProcessorData.QueueManager.ConsultNotClosedQueue.EnqueueOnTop(this);
                else
                    ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        private void ConsultMDFe()
        {
            _log.Debug("Iniciando processamento da consulta de documentos MDF-e não encerrados.");

            // The request XML is loaded from the process record only when the VO does not already
            // hold it.
            if (string.IsNullOrEmpty(_processor.eXml))
            {
                _processor.eXml = _processor.ProcessService.GetProcess(_processor.ProcessID).Document;
            }

            string retorno = string.Empty;
            // Replaced by the stored pending record in the central ambient; in the other ambient
            // this empty instance is left unused.
            MdfeConsultNotClosedVO mdfeConsultNotClosed = new MdfeConsultNotClosedVO();

            try
            {
                // The web service client is disposed once the call returns.
                using (MDFeConsNaoEnc webService = WSMDFeManager.GetConsultDocNotClosed(_connection, _processor.TorrelioJob.CertName))
                {
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        ConsultItemVO consultItem = new ConsultItemVO();
                        mdfeConsultNotClosed = _processor.ProcessService.FindRegisterPendingConsultByRegistryProcessId(_processor.RegistryProcessID);

                        // When either value is blank, both are taken from the stored record
                        // together, so a pair from the VO is never mixed with one from the record.
                        if (string.IsNullOrWhiteSpace(_processor.Tracking) || string.IsNullOrWhiteSpace(_processor.FileName))
                        {
                            _processor.Tracking = mdfeConsultNotClosed.Tracking;
                            _processor.FileName = mdfeConsultNotClosed.FileName;
                        }

                        consultItem.Identifier = _processor.Tracking;
                        consultItem.FileName = _processor.FileName;
                        consultItem.KindJob = _processor.TorrelioJob.kind;
                        // Only the consMDFeNaoEnc node of the stored XML is sent, as a string.
                        retorno = WSMDFeManager.ReturnConsultDocNotClosedAndGenerateSoapMDFe(consultItem, webService, _connection, _processor.TorrelioJob, HelperXml.GetXmlNode(_processor.eXml, "consMDFeNaoEnc").OuterXml);
                    }
                    else
                        retorno = webService.mdfeConsNaoEnc(HelperXml.GetXmlNode(_processor.eXml, "consMDFeNaoEnc")).OuterXml;
                }

                // Central mode keeps the reply on the consult record; otherwise it is handed to
                // the job's ERP integration as a not-closed consult return.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    UpdateConsultMDFe(retorno, mdfeConsultNotClosed);
                else
                    ERPManager.Integrate(_job, _job.FileIntegration, retorno, ERPCall.ReturnConsultNotClosed, _job.Integration.Id, _log);
            }
            catch (JalvaTec.eForms.Core.DataBaseException)
            {
                // Rethrown so Process can requeue on top; in that case the process status below is
                // not set.
                throw;
            }
            catch (Exception ex)
            {
                // Any other error is only logged. Execution still reaches the status update, so
                // the process is marked Processed, but in the central ambient the consult record
                // is not updated.
                _log.Debug("Ocorreu um erro no processamento da consulta de documentos MDF-e não encerrados. Detalhes: " + ex.Message);
            }

            _processor.ProcessService.SetProcessStatus(_processor.ProcessID, NewProcessStatus.Processed);

            _log.Debug("Finalizando processamento da consulta de documentos MDF-e não encerrados.");
        }

        /// <summary>
        /// Stores the reply and the consult time, sets the record to Finished and saves it through
        /// ProcessService.
        /// </summary>
        private void UpdateConsultMDFe(string xmlReturned, MdfeConsultNotClosedVO consult)
        {
            consult.RetXml = xmlReturned;
            consult.ConsultDate = DateTime.Now;
            consult.Status = MdfeConsultNotClosedEnum.Finished;
            _processor.ProcessService.UpdateMdfeConsultNotClosed(consult);
        }

        public void Recovery(Exception ex) { }

        public string Name
        {
            get { return "Consulta de Documentos não Encerrados"; }
        }

        #endregion
    }
}
