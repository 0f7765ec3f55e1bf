using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract
{
    /// <summary>
    /// Base for processors that hand transport documents to print-form processing; subclasses
    /// supply the sending and the forms-process creation.
    /// </summary>
    public abstract class AbstractSendProcessor:AbstractProcessor, ISendProcessor
    {        

        protected IIntegrationHelper _integrationHelper = null;
        protected IProcessorHelper _processorHelper = null;
        protected ILog _log = LogFactory.Instance.GetLogger(LogFactory.SendLog);

        public AbstractSendProcessor(ProcessorDTO processorDTO)
            : base(processorDTO)
        {
        }

        public AbstractSendProcessor()
            : base(null)
        {
        }

        public abstract void Send(List<IProcessor> processors);

        public abstract void CreateFormsProcessToDocumentsAlreadyPrinted(IProcessor processor, TorrelioEletronicJobVO job, ProcessVO process, LogDocumentVO logDocument);

        public abstract void CreateFormsProcess(IProcessor processor, List<LogDocumentStatusEnum> documentStatus, TorrelioEletronicJobVO job, ProcessVO process, string tpEmis, LogDocumentVO logDocument);

        /// <summary>
        /// Wraps this processor in a one-element list so Send sees the same shape as a batch. A
        /// database failure is stored on the processor data and the processor goes back on the top
        /// of the queue, so it runs again before newer work.
        /// </summary>
        public override void Process()
        {
            try
            {
                List<IProcessor> processors = new List<IProcessor>();
                processors.Add(this);
                Send(processors);
            }
            catch (Core.Exceptions.DatabaseException exDB)
            {
                ProcessorData.DBException = exDB;
                ProcessorData.QueueManager.EnqueueOnTop(this);
            }
        }

        #region "Métodos"
        /// <summary>
        /// Collects every form connection for the job: one per group child whose output is a form
        /// connection, plus the job component's own output if that is a form connection. Returns an
        /// empty list, never null, when none match.
        /// </summary>
        public List<FormConnectionVO> GetFormsConnection(IProcessor processor)
        {
            List<FormConnectionVO> lsFormConnectionVO = new List<FormConnectionVO>();
            if (processor.ProcessorData.TorrelioJob.TorrelioLinkComponent is TorrelioLinkGroupVO && ((TorrelioLinkGroupVO)processor.ProcessorData.TorrelioJob.TorrelioLinkComponent).Children.Count > 0)
            {
                foreach (TorrelioLinkComponentVO child in ((TorrelioLinkGroupVO)processor.ProcessorData.TorrelioJob.TorrelioLinkComponent).Children)
                {
                    if (child.OutputConnection.ConnectionType == OutputConnectionType.Form)
                    {
                        // A form connection looked up from the print server address in the extra
                        // document takes precedence; the child's own output connection is used
                        // only when that lookup returns null.
                        FormConnectionVO formConn = _databaseFacade.InvokeSingleMethod<FormConnectionVO>(() => _servicesPool.FormsConnectionService.GetFormsConnectionByPrintServerAddressInExtraDoc(processor.ProcessorData.AddDataXml));

                        formConn = formConn ?? (FormConnectionVO)child.OutputConnection;

                        lsFormConnectionVO.Add(formConn);
                    }
                }
            }
            if (processor.ProcessorData.TorrelioJob.TorrelioLinkComponent.OutputConnection.ConnectionType == OutputConnectionType.Form)
                lsFormConnectionVO.Add((FormConnectionVO) processor.ProcessorData.TorrelioJob.TorrelioLinkComponent.OutputConnection);

            List<FormConnectionVO> lsFormConn = lsFormConnectionVO.Count >= 1 ? lsFormConnectionVO : new List<FormConnectionVO>();
            return lsFormConn;
        }

        protected bool CanCreateFormsProcess(IProcessor processor)
        {
            if (processor.ProcessorData.AddDataXml.InvariantContains("<NaoImprimirDocumento"))
                return false;

            // GetFormsConnection never returns null, so an empty list does not stop forms
            // processing here.
            if (GetFormsConnection(processor) == null)
                return false;

            // Cancellation CTe documents never get a print process.
            if (IsCTeNullify(processor))
                return false;

            return true;
        }

        /// <summary>
        /// Adds a status check to the base rules: a document already printed or with a forms
        /// process already created is skipped, so no second print process is made.
        /// </summary>
        protected bool CanCreateFormsProcess(IProcessor processor, List<LogDocumentStatusEnum> documentStatus)
        {
            if (!CanCreateFormsProcess(processor))
                return false;

            if (documentStatus.Contains(LogDocumentStatusEnum.Printed, LogDocumentStatusEnum.Reprinted))
                return false;

            return true;
        }

        private bool IsCTeNullify(IProcessor processor)
        {
            // tpCTe must hold an integer; if it is absent or not numeric, int.Parse throws and the
            // exception reaches the caller.
            CTeTypeEnum cteType = (CTeTypeEnum)int.Parse(XDocument.Parse(processor.ProcessorData.eXml).FindElement("tpCTe").ValueOrDefault());
            if (cteType == CTeTypeEnum.Anulacao)
            {
                _log.DebugFormat("Não será gerado processo de impressão para o documento {0} pois é um CTe de anulação", processor.ProcessorData.DocumentKey);
                return true;
            }
            return false;
        }
        #endregion
    }
}
