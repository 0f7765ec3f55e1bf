/*
 * Checks an incoming entry file before it is processed. Each check returns false and sets
 * RejectReason when the file must be rejected. The key check compares the access key in the
 * document's Id attribute with the key in its authorization or cancellation return. The job and
 * database checks apply only to event-search types: they refuse events when the job disables them,
 * and they bind the file to the logged parent document and, if needed, to that document's job. The
 * duplicate-event check reads the LogDocID that the database check assigns.
 */
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public partial class EntryInputManager
    {
        /// <summary>
        /// Parses XmlContent and picks the two key sources by ProcessType. For a type with no
        /// matching branch, both keys stay empty, so the comparison passes and the method returns
        /// true.
        /// </summary>
        private bool ValidateDocKey(FileItem currentFile)
        {
            _log.Debug("Validando se a chave de acesso do documento é a mesma da autorização");
            string cKeyDoc1 = string.Empty;
            string cKeyDoc2 = string.Empty;
            XDocument document = XDocument.Parse(currentFile.XmlContent);
            if (currentFile.ProcessType == ProcessorEnum.EntryProcNFe && !(currentFile.ProcessType == ProcessorEnum.EntrySearchEventsNFe))
            {
                // The Id attribute goes through RemoveDocumentKeyPrefix before the comparison,
                // while chNFe is compared as read.
                cKeyDoc1 = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(document.FindElement("infNFe").Attribute("Id").ValueOrDefault());
                cKeyDoc2 = document.FindElement("infProt").FindChild("chNFe").ValueOrDefault();
            }
            else if (currentFile.ProcessType == ProcessorEnum.EntryProcCancNFe)
            {
                // Cancellation files take the second key from the retCancNFe return instead of
                // from infProt.
                cKeyDoc1 = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(document.FindElement("infCanc").Attribute("Id").ValueOrDefault());
                cKeyDoc2 = document.FindElement("retCancNFe").FindChild("chNFe").ValueOrDefault();
            }
            else if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntryProcCTe, ProcessorEnum.EntryProcCTeSimp) && !currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS))
            {
                cKeyDoc1 = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(document.FindElement("infCte").Attribute("Id").ValueOrDefault());
                cKeyDoc2 = document.FindElement("infProt").FindChild("chCTe").ValueOrDefault();
            }
            else if (currentFile.ProcessType == ProcessorEnum.EntryProcCancCTe)
            {
                cKeyDoc1 = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(document.FindElement("infCanc").Attribute("Id").ValueOrDefault());
                cKeyDoc2 = document.FindElement("retCancCTe").FindChild("chCTe").ValueOrDefault();
            }
            else if (currentFile.ProcessType == ProcessorEnum.EntryProcCTeOS)
            {
                cKeyDoc1 = JalvaTec.Util.Extension.RemoveDocumentKeyPrefix(document.FindElement("infCte").Attribute("Id").ValueOrDefault());
                cKeyDoc2 = document.FindElement("infProt").FindChild("chCTe").ValueOrDefault();
            }


            // String inequality here is ordinal, so any difference in case or whitespace also
            // counts as a divergence.
            if (cKeyDoc1 != cKeyDoc2)
            {
                currentFile.RejectReason = RejectMessages.DivergenceInKey;
                _log.DebugFormat("O documento {0} possui a chave de acesso do documento diferente da chave de acesso da autorização.", currentFile.AcessKey);
                return false;
            }

            return true;
        }
        private bool ValidateJobConfig(FileItem currentFile)
        {
            _log.Debug("Validando se o Job permite processamento de eventos");
            // Only the three event-search types depend on the job's ProcessEvents flag; every
            // other type passes.
            if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntrySearchEventsNFe, ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS))
            {
                if (!currentFile.Job.ProcessEvents)
                {
                    currentFile.RejectReason = RejectMessages.EventsDisabled;
                    _log.DebugFormat("O Job {0} não permite processamento de eventos. Chave do documento rejeitado: {1} .", currentFile.Job.jobName, currentFile.AcessKey);
                    return false;
                }
            }
            return true;
        }
        private bool ValidateDocInDatabase(FileItem currentFile)
        {
            _log.Debug("Validando se o documento consta na base de processamento");
            // For non-event types the method does nothing and returns true.
            if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntrySearchEventsNFe, ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS))
            {
                List<LogDocumentVO> logDocumentVOList = this._logDocumentService.FindLogDocumentsByKeyInEntryJobs(currentFile.AcessKey);
                // No document with this key is logged under any entry job.
                if (!logDocumentVOList.Any<LogDocumentVO>())
                {
                    //Se for ambiente central, cria uma autorização genérica para o evento chegar.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
	                    _log.Debug("Criando autorização genérica para recepção do evento com chave " + currentFile.AcessKey + ".");
	                    string cnpj;
	                    string modelo;
	                    string serie;
	                    string numero;
	                    string codigoUF;

						// Splits the access key into its number fields, but only numero and serie
						// are stored. Convert.ToInt16 throws if serie is not numeric or falls
						// outside the Int16 range.
						HelperXml.GetDocumentNumberFields(currentFile.AcessKey, out cnpj, out modelo, out serie, out numero, out codigoUF);
						var log = new LogDocumentVO();
						log.EmissionDate = DateTime.Now;
						log.JobId = currentFile.Job.id;
						log.DocumentNumber = numero;
						log.DocumentDate = DateTime.Now;
						// The placeholder is marked deletable and hidden.
						log.AllowDelete = true;
						log.Hidden = true;
						log.Serie = Convert.ToInt16(serie);
						log.DocumentKey = currentFile.AcessKey;
						// Inserts the placeholder with EntryAuthorized status so the event can be
						// received against it. DocumentId is read back after the insert to set
						// LogDocID.
						this._logDocumentService.InsertLogDocument(log, false, LogDocumentStatusEnum.EntryAuthorized);
						currentFile.LogDocID = log.DocumentId;

						return true;
					}

					currentFile.RejectReason = RejectMessages.DocumentNotFound;
					_log.DebugFormat("O documento {0} não consta na base de processamento.", currentFile.AcessKey);
					return false;
                }
                
                // Prefers the log entry that belongs to the current job and otherwise falls back
                // to the first entry returned.
                LogDocumentVO logDocumentVo = logDocumentVOList.Find((Predicate<LogDocumentVO>)(x => x.JobId == currentFile.Job.id));
                if (logDocumentVo == null)
                    logDocumentVo = logDocumentVOList[0];
                currentFile.LogDocID = logDocumentVo.DocumentId;
                // When the chosen entry belongs to another job, the file is reassigned to that
                // job, so later steps see that job instead of the original one.
                if (logDocumentVo.JobId != currentFile.Job.id)
                    currentFile.Job = _jobService.FindTorrelioEntryJobByCode((int)logDocumentVo.JobId);
            }
            return true;
        }

        private bool ValidateEventInDatabase(FileItem currentFile)
        {
            // Runs only in the central environment and only for event-search types; in every other
            // case it returns true.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                _log.Debug("Validando se o evento consta na base de processamento");

                if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntrySearchEventsNFe, ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS))
                {
                    XDocument document = XDocument.Parse(currentFile.XmlContent);

                    var tpEvento   = document.FindElement("tpEvento")?.Value;
                    // If nSeqEvento is missing, the null string becomes 0 through Convert.ToInt16.
                    var nSeqEvento = Convert.ToInt16(document.FindElement("nSeqEvento")?.Value);

                    EventEnum eventType = JalvaTec.eForms.Services.Business.Events.EventsHelper.GetEventTypeByTpEventoCode(tpEvento);

                    // Rejects the file as Duplicated when the service reports an event of the same
                    // type and sequence, pending or received, on the same LogDocID.
                    if (_eventService.HasPendingOrReceivedEvent(currentFile.LogDocID, eventType, nSeqEvento))
                    {
                        _log.DebugFormat("O evento não será processado pois já existe um evento com as mesmas caracteristicas na base de dados.");
                        currentFile.RejectReason = RejectMessages.Duplicated;
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
