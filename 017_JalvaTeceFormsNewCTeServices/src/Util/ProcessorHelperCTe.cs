/*
 * Chooses the CT-e connection a processor should use and creates consultation processes. Both
 * connection methods take the emission type from the DTO or, failing that, from the document key,
 * and switch to an SVC connection for types 7 and 8, each under its own conditions.
 * CreateConsultProcess stores the consultation XML and a new process, updates the caller's DTO in
 * place, then builds a consultation processor and enqueues it.
 */
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using System;
using JalvaTec.eForms.New.Core.Business.Constants;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.Util;
using System.Linq;
using JalvaTec.eForms.New.Core.Business.Util.Connection;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;
using JalvaTec.eForms.New.SpringFactory;

namespace JalvaTec.eForms.New.CTeServices.Util
{
    public class ProcessorHelperCTe : ProcessorHelper, IProcessorHelperCTe
    {
        #region IProcessorHelperCTe Members

        public CteConnectionVO GetConnection(IProcessorDTO processor)
        {
            string tpEmis = processor.TpEmis;

            if (string.IsNullOrWhiteSpace(tpEmis))
            {
                try
                {
                    // Takes the character at index 34 of the first key with its prefix removed. A
                    // DTO that is not a CTeProcessorDTO, an empty IdentifyList or a key that is
                    // too short all lead to a null connection.
                    tpEmis = ((CTeProcessorDTO)processor).IdentifyList.First().RemoveDocumentKeyPrefix().Substring(34, 1);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            // When there is no event, TpEvento compares as null, so types 7 and 8 go to SVC. The
            // four excluded events always use the regular output connection. A null SVC lookup
            // falls back to that connection as well.
            if (tpEmis.IsEqualsAny("7", "8") && processor.Event?.TpEvento != EventEnum.CTeCCe && processor.Event?.TpEvento != EventEnum.CTeMultimodal && processor.Event?.TpEvento != EventEnum.CTeDeliveryReceipt && processor.Event?.TpEvento != EventEnum.CTeCancDeliveryReceipt)
                return _outputConnectionHelper.GetCTeSVCConnection(Convert.ToInt32(tpEmis), ((TorrelioCteJobVO)(processor.TorrelioJob)).SVCConnection) ?? processor.TorrelioJob.TorrelioLinkComponent.OutputConnection as CteConnectionVO;

            return processor.TorrelioJob.TorrelioLinkComponent.OutputConnection as CteConnectionVO;
        }

        public IProcessor CreateConsultProcess(IProcessorDTO processor, ProcessVO process, ProcessorEnum consultProcessKind, string kindConsult)
        {
            string xmlConsult = _xmlHelperCTe.CreateXmlConsultCTe((CteConnectionVO)processor.TorrelioJob.TorrelioLinkComponent.OutputConnection, processor.DocumentKey, kindConsult);

            ProcessDataVO processData = new ProcessDataVO();
            processData.DocumentLegacy = xmlConsult;
            // The process data is created before the process that references it.
            _pool.ProcessDataService.Create(processData);

            ProcessVO newProcess = new ProcessVO();
            newProcess.Connection = processor.TorrelioJob.TorrelioLinkComponent.OutputConnection;
            newProcess.Job = processor.TorrelioJob;
            newProcess.ProcessStatus = ProcessStatusEnum.NotProcessed;
            newProcess.RegistryProcess = process;
            newProcess.ProcessData = processData;
            newProcess.Kind = consultProcessKind;
            _pool.ProcessService.Create(newProcess);

            // The incoming DTO is changed in place, so the caller sees the consultation XML and
            // the new process id. The id is read only after ProcessService.Create has run.
            processor.eXml = xmlConsult;
            processor.ProcessID = newProcess.Id;

            // The processor is always ProtheusConsultationProcessorCTe. consultProcessKind is only
            // stored on the process record.
            var processorDTO = GetSpecificProcessor(ProcessorEnum.ProtheusConsultationProcessorCTe, processor, processor.TorrelioJob.TorrelioLinkComponent.OutputConnection);

            IProcessor newProcessor = (IProcessor)SpringContextManager.Instance.GetObject(SpringObjectsConstants.GetProcessorNameByType(ProcessorEnum.ProtheusConsultationProcessorCTe, processor.TorrelioJob), new object[] { processorDTO });

            processor.QueueManager.Enqueue(newProcessor);

            return newProcessor;
        }

        public CteConnectionVO GetConnectionForCanInu(IProcessorDTO processor, string typeProcess)
        {
            string tpEmis = processor.TpEmis;

            if (string.IsNullOrWhiteSpace(tpEmis))
            {
                try
                {
                    tpEmis = ((CTeProcessorDTO)processor).IdentifyList.First().RemoveDocumentKeyPrefix().Substring(34, 1);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            // Only a typeProcess exactly equal to "Cancelamento" (case-sensitive) can be routed to
            // SVC.
            if (tpEmis.IsEqualsAny("7", "8") && typeProcess == "Cancelamento")
                return _outputConnectionHelper.GetCTeSVCConnection(Convert.ToInt32(tpEmis), ((TorrelioCteJobVO)(processor.TorrelioJob)).SVCConnection) ?? processor.TorrelioJob.TorrelioLinkComponent.OutputConnection as CteConnectionVO;

            return processor.TorrelioJob.TorrelioLinkComponent.OutputConnection as CteConnectionVO;
        }

        #endregion
    }
}
