/*
 * Extends IProcessor with sending a list of processors and with two ways of creating forms
 * processes. Both take one processor, a job, a ProcessVO and a LogDocumentVO.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using log4net;

namespace JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor
{
    /// <summary>
    /// Send Processor, as AbstractSendProcessor (015) implements it.
    /// </summary>
    public interface ISendProcessor : IProcessor
    {
        void Send(List<IProcessor> processors);
        void CreateFormsProcessToDocumentsAlreadyPrinted(IProcessor processor, TorrelioEletronicJobVO job, ProcessVO process, LogDocumentVO logDocument);
        /// <summary>
        /// Differs from the already-printed variant by also taking a list of LogDocumentStatusEnum
        /// values and a tpEmis string.
        /// </summary>
        void CreateFormsProcess(IProcessor processor, List<LogDocumentStatusEnum> documentStatus, TorrelioEletronicJobVO job, ProcessVO process, string tpEmis, LogDocumentVO logDocument);
        void Process();
    }
}
