/*
 * Decides which CTe documents in a reception batch to drop and then closes or rebuilds the batch.
 * The emission type (tpEmis) is read once from the first document's XML, with a fallback to the
 * stored process data, and work is done only for types "1", "7" or "8". A document stays in the
 * batch unless another thread has asked to abort it or reception has run past the configured
 * timeout. Otherwise it is consulted: an authorized result, or 217 with automation off, queues it
 * for a faked return, and anything else goes to the abort manager.
 */
namespace JalvaTec.eForms.New.CTeServices.Processor {
    #region



    #region Using Directives

    using log4net;

    using JalvaTec.eForms.New.Core.Business.DTO.Processor.CTe;
    using JalvaTec.eForms.New.Core.Business.DTO.Send.Processor;
    using JalvaTec.eForms.New.Core.Business.Impl.Processor.Abstract;
    using JalvaTec.eForms.New.Core.Business.Impl.ServicesCommunications.SefazServices;
    using JalvaTec.eForms.New.Core.Business.Model.Enum;
    using JalvaTec.eForms.New.Core.Business.Model.VO;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
    using JalvaTec.eForms.New.Core.IBusiness.Impl;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Manager.Abort;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
    using JalvaTec.eForms.New.Core.Interfaces;
    using JalvaTec.eForms.New.Core.Util;
    using JalvaTec.eForms.New.SpringFactory;
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Reflection;
    using System.Threading;
    using System.Xml.Linq;

    #endregion
    #endregion

    public partial class CTeReceiveProcessor : AbstractReceiveProcessor {


        /// <summary>
        /// Returns true after the batch is marked aborted, the result of
        /// ForceToProcessDocumentsToFakeReturn when documents remain or were queued, and false for
        /// any other tpEmis.
        /// </summary>
        public override bool Abort() {
            List<Object> documentsToFakeReturn = new List<Object>();
            if (_cteConnection == null)
                _cteConnection = (CteConnectionVO)_connection;

            // Only the first entry of IdentifyList is read, so the list must not be empty, and
            // that document's tpEmis is taken as the mode for the whole batch.
            string eXml = _cteProcessor.DicProcessors[_cteProcessor.IdentifyList[0]].ProcessorData.eXml;
            if (string.IsNullOrEmpty(eXml)) {
                Int64 processId = _cteProcessor.DicProcessors[_cteProcessor.IdentifyList[0]].ProcessorData.ProcessID;
                // When the in-memory XML is empty, the process is loaded by id and then its
                // ProcessData by ProcessDataId, and DocumentLegacy supplies the XML.
                ProcessVO baseProcess = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessService.GetByIdHQL(processId));
                baseProcess.ProcessData = _databaseFacade.InvokeSingleMethod(() => _servicesPool.ProcessDataService.GetByIdHQL(baseProcess.ProcessDataId));
                eXml = baseProcess.ProcessData.DocumentLegacy;
            }

            // tpEmis is compared as text from here on, so "1" is the normal mode and "7" or "8"
            // take the SVC branch below.
            string tpEmis = XDocument.Parse(eXml).FindElement("tpEmis").ValueOrDefault();


            if (tpEmis.IsEqualsAny("1", "7", "8")) {
                // The count is captured before any removal and handed to
                // UpdateLotRemovingOldProcess later.
                int basePkg = _cteProcessor.DicProcessors.Count;
                // Elapsed local time since the first execution; for example, a start 12 minutes
                // ago with ReturnReceiptTimeout 10 gives 12 > 10, so documents become candidates.
                TimeSpan timeInReception = DateTime.Now.Subtract(_cteProcessor.FirstTimeExecution);

                //Step One: Start by removing all documents that should be aborted.
                _cteProcessor.IdentifyList.RemoveAll(delegate (string documentKey) {
                    IProcessor cteProcessor = _cteProcessor.DicProcessors[documentKey];
                    // The abort request manager is looked up from the Spring context on every
                    // predicate call.
                    IAbortRequestsManager _abortRequestManager = (IAbortRequestsManager)SpringContextManager.Instance.GetObject("AbortRequestsManager");

                    //Verifies in the Thread Manager if any other thread is trying to abort this specific document.
                    //Otherwise checks if the event was set to abort this document after a period of X Minutes.
                    if (!_abortRequestManager.ContainsDocument(cteProcessor.ProcessorData.LogDocID) &&
                        !(tpEmis == "1" && ((TorrelioEletronicJobVO)_cteProcessor.TorrelioJob).ReturnReceiptTimeout > 0 && timeInReception.TotalMinutes > ((TorrelioEletronicJobVO)_cteProcessor.TorrelioJob).ReturnReceiptTimeout) &&
                        !((tpEmis == "7" || tpEmis == "8") && ((TorrelioCteJobVO)_cteProcessor.TorrelioJob).JobConfigXmlObject.Fields.SVCReturnTimeOut > 0 && timeInReception.TotalMinutes > ((TorrelioCteJobVO)_cteProcessor.TorrelioJob).JobConfigXmlObject.Fields.SVCReturnTimeOut)) {
                        // Returning false keeps the key in both IdentifyList and DicProcessors.
                        return false;
                    }

                    dynamic returnObject = new ExpandoObject();
                    // An empty consult result skips the cStat checks and goes straight to the
                    // abort manager.
                    string xmlConsult = ConsultDocument(documentKey, cteProcessor);

                    if (!string.IsNullOrEmpty(xmlConsult)) {
                        string cStat = XDocument.Parse(xmlConsult).FindElement("cStat").ValueOrDefault();
                        //Checks if the return code signalizes that this document was processed.
                        if (cStat == "100") {
                            returnObject.DocumentKey = documentKey;
                            returnObject.Processor = _cteProcessor.DicProcessors[documentKey];
                            returnObject.XmlConsult = xmlConsult;
                            // The entry is removed from the dictionary here and the predicate's
                            // true removes the key from IdentifyList, keeping both collections in
                            // step.
                            _cteProcessor.DicProcessors.Remove(documentKey);
                            documentsToFakeReturn.Add(returnObject);
                            return true;
                        }
                        else if (tpEmis == "1") {
                            // Both automation flags must be off for a 217 result to be queued;
                            // otherwise the document falls through to the abort manager.
                            if (!((TorrelioEletronicJobVO)_cteProcessor.TorrelioJob).AutomateContingencyDocumentsGenerationReturn && !((TorrelioCteJobVO)_cteProcessor.TorrelioJob).AutomateCanInu) {
                                if (cStat.IsIn("217") /*Go to the CanInu portal and flag this document as aborted.*/) {
                                    returnObject.DocumentKey = documentKey;
                                    returnObject.Processor = _cteProcessor.DicProcessors[documentKey];
                                    returnObject.XmlConsult = xmlConsult;
                                    _cteProcessor.DicProcessors.Remove(documentKey);
                                    documentsToFakeReturn.Add(returnObject);
                                    return true;
                                }
                            }
                        }
                        else /*SVC*/ {
                            // The SVC modes read their automation flags from
                            // JobConfigXmlObject.Fields instead.
                            if (!((TorrelioCteJobVO)_cteProcessor.TorrelioJob).JobConfigXmlObject.Fields.AutomateContingencyDocumentsGenerationReturnSVC && !((TorrelioCteJobVO)_cteProcessor.TorrelioJob).JobConfigXmlObject.Fields.AutomateNullifySVC) {
                                if (cStat.IsIn("217") /*Go to the CanInu portal and flag this document as aborted.*/) {
                                    returnObject.DocumentKey = documentKey;
                                    returnObject.Processor = _cteProcessor.DicProcessors[documentKey];
                                    returnObject.XmlConsult = xmlConsult;
                                    _cteProcessor.DicProcessors.Remove(documentKey);
                                    documentsToFakeReturn.Add(returnObject);
                                    return true;
                                }
                            }
                        }
                    }
                    //Step One Part Two: Abortion.
                    IAbortManager _cteAbortManager = (IAbortManager)SpringContextManager.Instance.GetObject("CTeAbortManager");
                    // If the abort fails, the document stays in both collections and remains in
                    // the batch.
                    if (_cteAbortManager.Abort(cteProcessor, ProcessorEnum.CTeReceive)) {
                        _cteProcessor.DicProcessors.Remove(documentKey);
                        return true;
                    }
                    return false;
                });

                //Step Two: (OPTIONAL) Fake the return of the documents that we asked for. This is mandatory on contingencia documents where you cannot confirm the return.
                if (_cteProcessor.DicProcessors.Count == 0 && documentsToFakeReturn.Count == 0) { //Force Finished Batch.
                    _log.DebugFormat("Todos os documentos do lote {0} foram abortados. Finalizando lote no banco de dados", _cteProcessor.LotID);
                    _batch.BatchStatus = BatchStatusEnum.Aborted;
                    _databaseFacade.InvokeSingleMethod(() => _servicesPool.BatchService.UpdateById(_batch, new PropertyInfo[]
                                                    { _batch.GetPropertyInfo(() => _batch.BatchStatus) }));
                    return true;
                }
                else {
                    // The original count lets the lot be updated for removed documents before the
                    // queued ones, possibly none, are processed.
                    UpdateLotRemovingOldProcess(basePkg);
                    return ForceToProcessDocumentsToFakeReturn(documentsToFakeReturn);
                }
            }
            // Any other emission type leaves the batch untouched.
            return false;
        }
    }
}
