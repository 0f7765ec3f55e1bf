/*
 * Decides whether a document still waiting for its reception return should stop waiting. This
 * happens when the abort-requests manager lists its log document, or when its time in reception
 * passes the configured timeout for its emission type. The document is then consulted. A consult
 * status accepted by the rules below moves its processor from DicProcessors into the fake-return
 * list. Otherwise the CTe abort manager is asked to abort it. Two helpers record an error message
 * against a processor's log document through the database facade.
 */
using JalvaTec.eForms.New.Core.Business.DTO;
using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.SpringFactory;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace JalvaTec.eForms.New.CTeServices.Processor
{
    public partial class CTeReceiveProcessor : AbstractReceiveProcessor
    {
        /// <summary>
        /// Returns true once the processor has left DicProcessors, either queued as a fake return
        /// or aborted, and false while it stays pending. documentKey must be present in
        /// DicProcessors, because the indexer throws for a missing key.
        /// </summary>
        private bool ReceiveProcessor(string documentKey, TimeSpan timeInReception, string tpEmis, List<object> documentsToFakeReturn)
        {
            IProcessor recProcessor = ((EletronicSendProcessorDTO)_cteProcessor).DicProcessors[documentKey];
            var _abortRequestsManager = (IAbortRequestsManager)SpringContextManager.Instance.GetObject("AbortRequestsManager");
            // A timeout of zero or less turns its check off. For example, with
            // ReturnReceiptTimeout 10 and 12.5 minutes in reception, a tpEmis "1" document
            // qualifies. Emission types other than "1", "7" and "8" qualify only through the
            // abort-requests list.
            if (_abortRequestsManager.ContainsDocument(recProcessor.ProcessorData.LogDocID)
                || (tpEmis == "1" && (((ProcessorDTO)_cteProcessor).TorrelioJob as TorrelioEletronicJobVO).ReturnReceiptTimeout > 0 && timeInReception.TotalMinutes > (((ProcessorDTO)_cteProcessor).TorrelioJob as TorrelioEletronicJobVO).ReturnReceiptTimeout)
                || ((tpEmis == "7" || tpEmis == "8") && ((TorrelioCteJobVO)((ProcessorDTO)_cteProcessor).TorrelioJob).JobConfigXmlObject.Fields.SVCReturnTimeOut > 0 && timeInReception.TotalMinutes > ((TorrelioCteJobVO)((ProcessorDTO)_cteProcessor).TorrelioJob).JobConfigXmlObject.Fields.SVCReturnTimeOut))
            {
                // An ExpandoObject lets the consumer of documentsToFakeReturn read DocumentKey,
                // Processor and XmlConsult dynamically.
                dynamic returnJSON = new System.Dynamic.ExpandoObject();
                // A null or empty consult result skips every status check and falls through to the
                // abort attempt.
                string strConsulta = ConsultDocument(documentKey, recProcessor);
                if (!string.IsNullOrEmpty(strConsulta))
                {
                    string cStatCode = XDocument.Parse(strConsulta).FindElement("cStat").ValueOrDefault();
                    if (cStatCode == "100")
                    {
                        returnJSON.DocumentKey = documentKey;
                        // The processor is read from the dictionary before the Remove below, since
                        // reading it afterwards would throw.
                        returnJSON.Processor = ((EletronicSendProcessorDTO)_cteProcessor).DicProcessors[documentKey];
                        returnJSON.XmlConsult = strConsulta;

                        ((EletronicSendProcessorDTO)_cteProcessor).DicProcessors.Remove(documentKey);
                        documentsToFakeReturn.Add(returnJSON);

                        return true;
                    }
                    else if (tpEmis == "1")
                    {
                        // For tpEmis "1", a "217" status is turned into a fake return only when
                        // both automation flags are false. Any other status, or either flag set,
                        // falls through to the abort attempt.
                        if (((((ProcessorDTO)_cteProcessor).TorrelioJob as TorrelioEletronicJobVO).AutomateContingencyDocumentsGenerationReturn == false && ((TorrelioCteJobVO)((ProcessorDTO)_cteProcessor).TorrelioJob).AutomateCanInu == false) && cStatCode.IsIn(new[] { "217" }))
                        {
                            returnJSON.DocumentKey = documentKey;
                            returnJSON.Processor = ((EletronicSendProcessorDTO)_cteProcessor).DicProcessors[documentKey];
                            returnJSON.XmlConsult = strConsulta;

                            ((EletronicSendProcessorDTO)_cteProcessor).DicProcessors.Remove(documentKey);
                            documentsToFakeReturn.Add(returnJSON);

                            return true;
                        }
                    }
                    else if ((((TorrelioCteJobVO)((ProcessorDTO)_cteProcessor).TorrelioJob).JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationReturnSVC == false && ((TorrelioCteJobVO)((ProcessorDTO)_cteProcessor).TorrelioJob).JobConfigXmlObject.Fields.AutomateNullifySVC == false) && cStatCode.IsIn(new[] { "217" }))
                    {
                        // This branch serves every tpEmis other than "1", including documents that
                        // qualified only through the abort-requests list. It uses the SVC
                        // automation flags from the job configuration.
                        returnJSON.DocumentKey = documentKey;
                        returnJSON.Processor = ((EletronicSendProcessorDTO)_cteProcessor).DicProcessors[documentKey];
                        returnJSON.XmlConsult = strConsulta;

                        ((EletronicSendProcessorDTO)_cteProcessor).DicProcessors.Remove(documentKey);
                        documentsToFakeReturn.Add(returnJSON);

                        return true;
                    }
                }
                // If Abort returns false, the processor remains in DicProcessors and the method
                // returns false, so the document keeps waiting.
                var abortManager = (IAbortManager)(SpringContextManager.Instance.GetObject("CTeAbortManager"));
                if (abortManager.Abort(recProcessor, ProcessorEnum.CTE_RECEIVE))
                {
                    ((EletronicSendProcessorDTO)_cteProcessor).DicProcessors.Remove(documentKey);
                    return true;
                }
            }
            return false;
        }

        #region Log

        /// <summary>
        /// Looks the processor up by key, which throws if the key is absent. The created message is
        /// discarded.
        /// </summary>
        private void LogSefazMessage(string key, int globalSefazMessageCode, string globalSefazMessage)
        {
            IProcessor recProcessor = ((EletronicSendProcessorDTO)_cteProcessor).DicProcessors[key];
            _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, MessageKindEnum.CTe, StatusMessages.Erro, globalSefazMessageCode, globalSefazMessage, MessageType.Geral));
        }

        /// <summary>
        /// Does the same as LogSefazMessage for a processor already in hand, but returns the
        /// created message.
        /// </summary>
        private LogDocumentMessageVO ReceiveProcessorLog(IProcessor recProcessor, int globalSefazMessageCode, string globalSefazMessage)
        {
            return _databaseFacade.InvokeSingleMethod(() => _servicesPool.LogDocumentMessageService.Create(recProcessor.ProcessorData.ProcessID, recProcessor.ProcessorData.LogDocID, MessageKindEnum.CTe, StatusMessages.Erro, globalSefazMessageCode, globalSefazMessage, MessageType.Geral));
        }

        #endregion
    }
}
