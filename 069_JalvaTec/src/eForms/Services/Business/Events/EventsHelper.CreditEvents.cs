/*
 * Builds NFe event envelopes as XML strings and, for most of them, registers the result as a job
 * process through CreateEventProcess; a separate helper makes sure a log document exists for an
 * event key that has no stored authorization. Each generator follows the same order: strip the
 * prefix from the key, build one EnvEvento holding a single EventoNFe, fill its infEvento header
 * and the event-specific detEvento, serialize without namespaces, drop empty Id attributes, then
 * pass the text through InsertXmlnsNFeTags. The presumed-credit, immobilization and fuel
 * generators collect their detail lines by scanning the det items of the source NFe XML. When no
 * det item qualifies, they return null and register nothing.
 */
using log4net;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Log;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using System;
using System.Collections;
using System.Linq;
using System.Xml.Linq;

namespace JalvaTec.eForms.Services.Business.Events
{
    /// <summary>
    /// Helpers utilizados por eventos
    /// </summary>
    public static partial class EventsHelper
    {
        #region Properties

        /// <summary>
        /// Both service references are resolved from ServiceFactory when the static class is first
        /// initialized, and the casts throw InvalidCastException if the factory returns another
        /// type.
        /// </summary>
        private static ILogService _logService = (ILogService) ServiceFactory.Instance.Factory.GetService(ServiceConst.Log);

        private static IProcessService _processService = (IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process);

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gera evento de solicitação de apropriação de crédito presumido NFe
        /// </summary>
        public static string GenerateNFePresumedCreditAppropriationEvent(TorrelioEntryJobVO job, NfeConnectionVO conn, long logDocId, string documentKey, string xmlDocumento, string ufCode, string cnpjDest)
        {
            var eventoEnavioStr = string.Empty;

            // The event type code is used twice: as tpEvento and inside the id built below, so a
            // change here changes both.
            var tpEvento = "211110";

            var eventDate = DateTime.Now;

            // Every later use works on the key without its prefix: chNFe, the id, and the CNPJ
            // fallback.
            var key = documentKey.RemoveDocumentKeyPrefix();

            // XDocument.Parse throws on malformed xmlDocumento, so bad input stops the method
            // before any envelope is built or registered.
            var docDoc = XDocument.Parse(xmlDocumento);

            var envEvento = new EnvEvento();
            envEvento.versao = conn.CabEvents;
            envEvento.idLote = "1";

            var evento = new EventoNFe();
            evento.versao = conn.CabEvents;

            var nFeInfEvento = new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.NFeInfEvento();
            // The id is "ID" + event code + key + the fixed text "01", for example "ID211110"
            // followed by the key and "01"; nSeqEvento below is hard-coded separately as "1".
            nFeInfEvento.id = $"ID{tpEvento}{key}01";
            nFeInfEvento.cOrgao = "92";
            nFeInfEvento.tpAmb = conn.ambientType.ToString();
            // With no cnpjDest, the CNPJ is the 14 characters starting at offset 6 of the key, and
            // a key shorter than 20 characters makes Substring throw ArgumentOutOfRangeException.
            nFeInfEvento.cnpj = cnpjDest ?? key.Substring(6, 14);
            nFeInfEvento.chNFe = key;
            // DateTime.Now has Local kind, so the K specifier writes the machine's UTC offset (for
            // example "-03:00"); the literal T separates date and time.
            nFeInfEvento.dhEvento = eventDate.ToString("yyyy-MM-ddTHH:mm:ssK");
            nFeInfEvento.tpEvento = tpEvento;
            nFeInfEvento.nSeqEvento = "1";
            nFeInfEvento.verEvento = conn.CabEvents;
            evento.infEvento = nFeInfEvento;

            var detEvento = new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.DetEventoNFePresumedCreditAppropriation();
            detEvento.versao = conn.CabEvents;
            detEvento.descEvento = "Solicitação de Apropriação de crédito presumido";
            // The author organ falls back to the connection's uf when the caller passes no ufCode.
            detEvento.cOrgaoAutor = ufCode ?? conn.uf.ToString();
            // The same job-null test decides below whether the event is registered, so a call
            // without a job yields author type 1 and an unregistered string.
            detEvento.tpAutor = job != null ? "2" : "1"; //1-Orgao Autor ; 2 - Empresa;
            detEvento.verAplic = "JalvaTec";
            detEvento.gCredPresOper = new ArrayList();

            // Only det items carrying imposto/IBSCBS/gCredPresOper contribute a line; all other
            // items are skipped silently.
            var detsDocument = docDoc.FindElement("infNFe").FindChildren("det");
            foreach (var det in detsDocument)
            {
                var gIbsCbsItem = det.FindChild("imposto").FindChild("IBSCBS");

                // The null-conditional covers items whose imposto has no IBSCBS group; the imposto
                // lookup itself is not guarded.
                var gCredPresOper = gIbsCbsItem?.FindChild("gCredPresOper");

                if (gCredPresOper != null)
                {
                    JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.DetEventoNFePresumedCreditAppropriationgCredPresgIBSCredPres gIBSCredPres = null;
                    JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.DetEventoNFePresumedCreditAppropriationgCredPresgCBSCredPres gCBSCredPres = null;

                    var gIBSCredPresElement = gCredPresOper?.FindChild("gIBSCredPres");
                    var gCBSCredPresElement = gCredPresOper?.FindChild("gCBSCredPres");
                    // nItem comes from the det attribute, while the base value and credit code
                    // come from the gCredPresOper group itself.
                    var nItem = det.FindAttribute("nItem").ValueOrDefault();
                    var vBCCredPres = gCredPresOper.FindChild("vBCCredPres").ValueOrDefault();
                    var cCredPres = gCredPresOper.FindChild("cCredPres").ValueOrDefault();

                    // The IBS and CBS subgroups are independent: a line can carry either, both or
                    // neither, and a missing one stays null in the serialized object.
                    if (gIBSCredPresElement != null)
                    {
                        gIBSCredPres = new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.DetEventoNFePresumedCreditAppropriationgCredPresgIBSCredPres
                        {
                            pCredPres = gIBSCredPresElement.FindChild("pCredPres")?.ValueOrDefault(),
                            vCredPres = gIBSCredPresElement.FindChild("vCredPres")?.ValueOrDefault()
                        };
                    }

                    if (gCBSCredPresElement != null)
                    {
                        gCBSCredPres = new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.DetEventoNFePresumedCreditAppropriationgCredPresgCBSCredPres
                        {
                            pCredPres = gCBSCredPresElement.FindChild("pCredPres")?.ValueOrDefault(),
                            vCredPres = gCBSCredPresElement.FindChild("vCredPres")?.ValueOrDefault()
                        };
                    }

                    // One detail line is added per qualifying det, in document order, so their
                    // nItem values follow the source NFe.
                    detEvento.gCredPresOper.Add(
                        new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.DetEventoNFePresumedCreditAppropriationgCredPresOper
                        {
                            nItem = nItem,
                            vBCCredPres = vBCCredPres,
                            cCredPres = cCredPres,
                            gIBSCredPres = gIBSCredPres,
                            gCBSCredPres = gCBSCredPres
                        });
                }
            }

            // No qualifying item means no event: the method returns null before touching the
            // envelope, so callers must handle null rather than an empty string.
            if (detEvento.gCredPresOper.Count == 0)
                return null;

            // detEvento is attached only after the item check, so an abandoned event never reaches
            // the header object.
            nFeInfEvento.detEvento = detEvento;

            // The list is created only if EnvEvento did not already initialize it, and it ends up
            // with exactly one EventoNFe.
            if (envEvento.listEvento == null)
                envEvento.listEvento = new ArrayList();

            envEvento.listEvento.Add(evento);

            // Every occurrence of an empty Id attribute is removed from the serialized text before
            // the NFe namespace tags are inserted, so this string replacement runs on the
            // namespace-free output.
            eventoEnavioStr = envEvento.SerializeWithoutNamespace().Replace(" Id=\"\"", "");
            eventoEnavioStr = eventoEnavioStr.InsertXmlnsNFeTags();

            // Registration happens only when a job is supplied; the string is returned in both
            // cases.
            if (job != null)
                CreateEventProcess(logDocId, job, conn, evento, eventoEnavioStr, ProcessorEnum.RegistryEvent);

            // The returned string is the same text handed to CreateEventProcess.
            return eventoEnavioStr;
        }

        /// <summary>
        /// Gera evento de aceite de débito na apuração por emissão de nota de crédito
        /// </summary>
        public static void GenerateNFeDebitAcceptanceByCreditNoteEvent(TorrelioEntryJobVO job, NfeConnectionVO conn, long logDocId, string documentKey, string xmlDocumento, string indAceitacao, string ufCode, string cnpjDest)
        {
            var eventoEnavioStr = string.Empty;

            // This event carries no item lines: its detail is only the acceptance indicator passed
            // in by the caller.
            var tpEvento = "211128";

            var eventDate = DateTime.Now;

            var key = documentKey.RemoveDocumentKeyPrefix();

            var docDoc = XDocument.Parse(xmlDocumento);

            var envEvento = new EnvEvento();
            envEvento.versao = conn.CabEvents;
            envEvento.idLote = "1";

            var evento = new EventoNFe();
            evento.versao = conn.CabEvents;

            var nFeInfEvento = new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.NFeInfEvento();
            nFeInfEvento.id = $"ID{tpEvento}{key}01";
            nFeInfEvento.cOrgao = "92";
            nFeInfEvento.tpAmb = conn.ambientType.ToString();
            // cnpjDest is used as given, with no fallback taken from the key, unlike the
            // presumed-credit event.
            nFeInfEvento.cnpj = cnpjDest;
            nFeInfEvento.chNFe = key;
            nFeInfEvento.dhEvento = eventDate.ToString("yyyy-MM-ddTHH:mm:ssK");
            nFeInfEvento.tpEvento = tpEvento;
            nFeInfEvento.nSeqEvento = "1";
            nFeInfEvento.verEvento = conn.CabEvents;
            evento.infEvento = nFeInfEvento;

            var detEvento = new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.DetEventoNFeDebitAcceptanceByCreditNote();
            detEvento.versao = conn.CabEvents;
            detEvento.descEvento = "Aceite de débito na apuração por emissão de nota de crédito";
            // ufCode is used as given, and tpAutor is fixed at 2 whatever the job is.
            detEvento.cOrgaoAutor = ufCode;
            detEvento.tpAutor = "2";
            detEvento.verAplic = "JalvaTec";
            // indAceitacao is copied straight from the caller without checking its value.
            detEvento.indAceitacao = indAceitacao;

            nFeInfEvento.detEvento = detEvento;

            if (envEvento.listEvento == null)
                envEvento.listEvento = new ArrayList();

            envEvento.listEvento.Add(evento);

            eventoEnavioStr = envEvento.SerializeWithoutNamespace().Replace(" Id=\"\"", "");
            eventoEnavioStr = eventoEnavioStr.InsertXmlnsNFeTags();

            // The event is registered on every call, and the method returns nothing, so the XML is
            // reachable only through the created process.
            CreateEventProcess(logDocId, job, conn, evento, eventoEnavioStr, ProcessorEnum.RegistryEvent);
        }

        /// <summary>
        /// Gera evento de imobilização de item NFe
        /// </summary>
        public static string GenerateNFeItemImmobilizationEvent(TorrelioEntryJobVO job, NfeConnectionVO conn, long logDocId, string documentKey, string xmlDocumento, string ufCode, string cnpjDest)
        {
            var eventoEnavioStr = string.Empty;

            // Shares the envelope layout of the other generators but selects items by the gIBSCBS
            // group, not by gCredPresOper.
            var tpEvento = "211130";

            var eventDate = DateTime.Now;

            var key = documentKey.RemoveDocumentKeyPrefix();

            var docDoc = XDocument.Parse(xmlDocumento);

            var envEvento = new EnvEvento();
            envEvento.versao = conn.CabEvents;
            envEvento.idLote = "1";

            var evento = new EventoNFe();
            evento.versao = conn.CabEvents;

            var nFeInfEvento = new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.NFeInfEvento();
            nFeInfEvento.id = $"ID{tpEvento}{key}01";
            nFeInfEvento.cOrgao = "92";
            nFeInfEvento.tpAmb = conn.ambientType.ToString();
            nFeInfEvento.cnpj = cnpjDest;
            nFeInfEvento.chNFe = key;
            nFeInfEvento.dhEvento = eventDate.ToString("yyyy-MM-ddTHH:mm:ssK");
            nFeInfEvento.tpEvento = tpEvento;
            nFeInfEvento.nSeqEvento = "1";
            nFeInfEvento.verEvento = conn.CabEvents;
            evento.infEvento = nFeInfEvento;

            var detEvento = new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.DetEventoNFeItemImmobilization();
            detEvento.versao = conn.CabEvents;
            detEvento.descEvento = "Imobilização de Item";
            detEvento.cOrgaoAutor = ufCode;
            detEvento.tpAutor = "2";
            detEvento.verAplic = "JalvaTec";
            detEvento.gImobilizacao = new ArrayList();

            var detsDocument = docDoc.FindElement("infNFe").FindChildren("det");
            foreach (var det in detsDocument)
            {
                var gIbsCbsItem = det.FindChild("imposto").FindChild("IBSCBS");

                // A det qualifies when imposto/IBSCBS/gIBSCBS exists; items without IBSCBS are
                // skipped through the null-conditional.
                var gIbsCbs = gIbsCbsItem?.FindChild("gIBSCBS");

                if (gIbsCbs != null)
                {
                    var nItem = det.FindAttribute("nItem").ValueOrDefault();
                    // The immobilized quantity and unit are the commercial quantity and unit of
                    // the item's prod group.
                    var qImobilizado = det.FindChild("prod").FindChild("qCom").ValueOrDefault();
                    var uImobilizado = det.FindChild("prod").FindChild("uCom").ValueOrDefault();
                    var vIBS = gIbsCbs.FindChild("vIBS").ValueOrDefault();
                    // vIBS is read directly from gIBSCBS, while vCBS sits one level deeper under
                    // gIBSCBS/gCBS.
                    var vCBS = gIbsCbs.FindChild("gCBS").FindChild("vCBS").ValueOrDefault();

                    var gControleEstoque = new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.DetEventoNFeItemImmobilizationgImobilizacaogControleEstoque
                    {
                        qImobilizado = qImobilizado,
                        uImobilizado = uImobilizado
                    };

                    detEvento.gImobilizacao.Add(
                        new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.DetEventoNFeItemImmobilizationgImobilizacao
                        {
                            nItem = nItem,
                            vIBS = vIBS,
                            vCBS = vCBS,
                            gControleEstoque = gControleEstoque
                        });
                }
            }

            // Returns null when no item has a gIBSCBS group, leaving nothing registered.
            if (detEvento.gImobilizacao.Count == 0)
                return null;

            nFeInfEvento.detEvento = detEvento;

            if (envEvento.listEvento == null)
                envEvento.listEvento = new ArrayList();

            envEvento.listEvento.Add(evento);

            eventoEnavioStr = envEvento.SerializeWithoutNamespace().Replace(" Id=\"\"", "");
            eventoEnavioStr = eventoEnavioStr.InsertXmlnsNFeTags();

            // Once at least one item qualifies, registration follows with no check on job, unlike
            // the presumed-credit event.
            CreateEventProcess(logDocId, job, conn, evento, eventoEnavioStr, ProcessorEnum.RegistryEvent);

            return eventoEnavioStr;
        }

        /// <summary>
        /// Gera evento de solicitação de apropriação de crédito de combustíveis NFe
        /// </summary>
        public static string GenerateNFeFuelCreditAppropriationEvent(TorrelioEntryJobVO job, NfeConnectionVO conn, long logDocId, string documentKey, string xmlDocumento, string ufCode, string cnpjDest)
        {
            var eventoEnavioStr = string.Empty;

            // Item selection and value sources are the same as the immobilization event; only the
            // detail types and field names differ.
            var tpEvento = "211140";

            var eventDate = DateTime.Now;

            var key = documentKey.RemoveDocumentKeyPrefix();

            var docDoc = XDocument.Parse(xmlDocumento);

            var envEvento = new EnvEvento();
            envEvento.versao = conn.CabEvents;
            envEvento.idLote = "1";

            var evento = new EventoNFe();
            evento.versao = conn.CabEvents;

            var nFeInfEvento = new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.NFeInfEvento();
            nFeInfEvento.id = $"ID{tpEvento}{key}01";
            nFeInfEvento.cOrgao = "92";
            nFeInfEvento.tpAmb = conn.ambientType.ToString();
            nFeInfEvento.cnpj = cnpjDest;
            nFeInfEvento.chNFe = key;
            nFeInfEvento.dhEvento = eventDate.ToString("yyyy-MM-ddTHH:mm:ssK");
            nFeInfEvento.tpEvento = tpEvento;
            nFeInfEvento.nSeqEvento = "1";
            nFeInfEvento.verEvento = conn.CabEvents;
            evento.infEvento = nFeInfEvento;

            var detEvento = new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.DetEventoNFeFuelCreditAppropriation();
            detEvento.versao = conn.CabEvents;
            detEvento.descEvento = "Solicitação de Apropriação de Crédito de Combustível";
            detEvento.cOrgaoAutor = ufCode;
            detEvento.tpAutor = "2";
            detEvento.verAplic = "JalvaTec";
            detEvento.gConsumoComb = new ArrayList();

            var detsDocument = docDoc.FindElement("infNFe").FindChildren("det");
            foreach (var det in detsDocument)
            {
                var gIbsCbsItem = det.FindChild("imposto").FindChild("IBSCBS");

                // The same gIBSCBS presence test decides which det items become fuel consumption
                // lines.
                var gIbsCbs = gIbsCbsItem?.FindChild("gIBSCBS");

                if (gIbsCbs != null)
                {
                    var nItem = det.FindAttribute("nItem").ValueOrDefault();
                    // The fuel quantity and unit also come from prod/qCom and prod/uCom of the
                    // item.
                    var qComb = det.FindChild("prod").FindChild("qCom").ValueOrDefault();
                    var uComb = det.FindChild("prod").FindChild("uCom").ValueOrDefault();
                    var vIBS = gIbsCbs.FindChild("vIBS").ValueOrDefault();
                    var vCBS = gIbsCbs.FindChild("gCBS").FindChild("vCBS").ValueOrDefault();

                    var gControleEstoque = new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.DetEventoNFeFuelCreditAppropriationgControleEstoque
                    {
                        qComb = qComb,
                        uComb = uComb
                    };

                    detEvento.gConsumoComb.Add(
                        new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.DetEventoNFeFuelCreditAppropriationgConsumoComb
                        {
                            nItem = nItem,
                            vIBS = vIBS,
                            vCBS = vCBS,
                            gControleEstoque = gControleEstoque
                        });
                }
            }

            // With no qualifying item, the method returns null and no process is created.
            if (detEvento.gConsumoComb.Count == 0)
                return null;

            nFeInfEvento.detEvento = detEvento;

            if (envEvento.listEvento == null)
                envEvento.listEvento = new ArrayList();

            envEvento.listEvento.Add(evento);

            eventoEnavioStr = envEvento.SerializeWithoutNamespace().Replace(" Id=\"\"", "");
            eventoEnavioStr = eventoEnavioStr.InsertXmlnsNFeTags();

            // The serialized envelope is registered and then returned to the caller.
            CreateEventProcess(logDocId, job, conn, evento, eventoEnavioStr, ProcessorEnum.RegistryEvent);

            return eventoEnavioStr;
        }

        /// <summary>
        /// Sets processorVo.LogDocID for an event key, reusing the job's existing log document for
        /// that key or inserting a hidden placeholder one.
        /// </summary>
        public static void ProcessEventWithoutAutorizationInBase(ProcessorVO processorVo, string key, long jobID, ILog log)
        {
            log.Debug($"Criando autorização genérica para recepção do evento com chave {key}.");

            string cnpjEmit;
            string uf;
            string serie;
            string docNumber;
            string formCode;

            // Splits the key into its emitter CNPJ, series and document number fields, which fill
            // the placeholder below.
            HelperXml.GetDocumentNumberFields(key, out cnpjEmit, out uf, out serie, out docNumber, out formCode);

            // The placeholder is flagged Hidden and AllowDelete, and both of its dates are set to
            // the current time.
            var documentoLog = new LogDocumentVO()
            {
                EmissionDate = DateTime.Now,
                JobId = jobID,
                DocumentNumber = docNumber,
                DocumentDate = DateTime.Now,
                AllowDelete = true,
                Hidden = true,
                Serie = Convert.ToInt16(serie),
                CNPJEmit = cnpjEmit,
                DocumentKey = key
            };

            // The lookup is scoped to this job and key; if several rows match, only the first
            // returned is used.
            var logDocument = processorVo.LogDocumentService.FindAllLogDocumentBySemanticKey(jobID, key, false).FirstOrDefault();
            if (logDocument == null)
            {
                // The insert uses status EntryAuthorized, and LogDocID is then read from the same
                // object passed to the insert.
                processorVo.LogDocumentService.InsertLogDocument(documentoLog, false, LogDocumentStatusEnum.EntryAuthorized);

                processorVo.LogDocID = documentoLog.DocumentId;
            }
            else
            {
                // On a repeat call for the same key, no new row is inserted and the existing id is
                // reused.
                log.Debug(string.Format("Autorização já existente para a chave {0}. Atribuindo Logdocid {1} no processo.", key, logDocument.DocumentId));
                processorVo.LogDocID = logDocument.DocumentId;
            }
        }

        /// <summary>
        /// Gera evento de atualização de data de previsão de entrega NFe
        /// </summary>
        public static string GenerateNFeUpdateEstimatedDeliveryDateEvent(TorrelioJobVO job, string documentKey, string estimatedDeliveryDate)
        {
            // Unlike the generators above, this one takes its connection from the job, reads no
            // NFe XML and never registers a process.
            var eventoEnavioStr = string.Empty;

            var tpEvento = "112150";

            var eventDate = DateTime.Now;

            // The as-cast yields null when the output connection is not an NfeConnectionVO, and
            // the next use of conn then throws NullReferenceException.
            var conn = job.TORRELIOLinkComponent.OutputConnection as NfeConnectionVO;

            var key = documentKey.RemoveDocumentKeyPrefix();

            var envEvento = new EnvEvento();
            envEvento.versao = conn.CabEvents;
            envEvento.idLote = "1";

            var evento = new EventoNFe();
            evento.versao = conn.CabEvents;

            var nFeInfEvento = new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.NFeInfEvento();
            nFeInfEvento.id = $"ID{tpEvento}{key}01";
            nFeInfEvento.cOrgao = "92";
            nFeInfEvento.tpAmb = conn.ambientType.ToString();
            // The CNPJ always comes from characters 6 to 19 of the unprefixed key, so keys shorter
            // than 20 characters throw.
            nFeInfEvento.cnpj = key.Substring(6, 14);
            nFeInfEvento.chNFe = key;
            nFeInfEvento.dhEvento = eventDate.ToString("yyyy-MM-ddTHH:mm:ssK");
            nFeInfEvento.tpEvento = tpEvento;
            nFeInfEvento.nSeqEvento = "1";
            nFeInfEvento.verEvento = conn.CabEvents;
            evento.infEvento = nFeInfEvento;

            var detEvento = new JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.NFe.DetEventoNFeUpdateEstimatedDeliveryDate();
            detEvento.versao = conn.CabEvents;
            detEvento.descEvento = "Atualização da Data de Previsão de Entrega";
            // The author is fixed at type 1, with the organ taken from the connection's uf.
            detEvento.cOrgaoAutor = conn.uf.ToString();
            detEvento.tpAutor = "1";
            detEvento.verAplic = "JalvaTec";
            // The delivery date string is copied unchanged, so the caller must supply it already
            // in the expected format.
            detEvento.dPrevEntrega = estimatedDeliveryDate;

            nFeInfEvento.detEvento = detEvento;

            if (envEvento.listEvento == null)
                envEvento.listEvento = new ArrayList();

            envEvento.listEvento.Add(evento);

            // Same serialization pipeline as the other generators: strip empty Id attributes, then
            // insert the namespace tags.
            eventoEnavioStr = envEvento.SerializeWithoutNamespace().Replace(" Id=\"\"", "");
            eventoEnavioStr = eventoEnavioStr.InsertXmlnsNFeTags();

            // The method never returns null, and sending or registering the string is left to the
            // caller.
            return eventoEnavioStr;
        }

        #endregion Methods
    }
}
