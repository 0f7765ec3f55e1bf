/*
 * Decides whether an incoming NFe, CTe or CTeOS XML file passes the CNPJ rules set on its job, and
 * extracts the document's access key from its authorization protocol. ValidateCNPJ and
 * ValidateCNPJSimp read the job's XMLConfig flags and parse FileItem.XmlContent. They compare
 * CNPJs taken from specific XML elements against the job's lists through ValidateExistCNPJ, which
 * accepts exact or prefix matches. They return true to let the file through and report the
 * outsource or transporter case back through ref flags. When they refuse a file, they write a
 * RejectMessages value into its RejectReason. GetDocumentKey fills FileItem.AcessKey from the
 * protocol block and falls back to SetDefaultKey when no key is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using JalvaTec.eForms.EntryDocuments.ERPIntegration;
using JalvaTec.eForms.Services.Business.Events;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Util;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.Util;
using JalvaTec.Util;

/// <summary>
/// Classe responsavel por gerenciar a entrada de dados nos sistemas
/// </summary>
namespace JalvaTec.eForms.Services.Business.EntryDocuments
{

    using log4net;

    using JalvaTec.eForms.SEFAZ.WebReferences;
    using JalvaTec.Services.Business.LogDocument;

    using TorrelioEntryCTeJobVO = JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO;
    using TorrelioEntryCTeOSJobVO = JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeOSJobVO;
    using TorrelioEntryNFeJobVO = JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryNFeJobVO;

    public partial class EntryInputManager
    {
        /// <summary>
        /// Método Genérico para validação de CNPJ de acordo o tipo de job
        /// </summary>
        /// <param name="setStatusTransporter">Define um status específico para o documento que for autorizado ao transportador
        /// caso ValidateCnpjTransporter esteja como verdadeiro no Job</param>
        /// <param name="setStatusOutSource">seta um status específico para o documento que for de responsabilidade de terceiros
        ///  caso ValidateCnpjOutsource esteja como verdadeiro no Job</param>
        /// <param name="currentFile">Arquivo em questão para validação do CNPJ</param>
        /// <returns>false caso não hajá nenhum CNPJ configurado que corresponda ao contidona nota ou caso haja mas esteja configurado
        /// para não processá-la, o contrário sendo true</returns>
        private bool ValidateCNPJ(ref bool setStatusTransporter, ref bool setStatusOutSource, FileItem currentFile)
        {
            this._log.Debug("Validando CNPJ configurado no job");
            // Starts as true, so a job with none of the filters enabled accepts the file. Each
            // enabled filter first sets this to false and returns true at once on a match, so the
            // filters act as alternatives: any single match is enough to accept the document.
            var returnProcess = true;
            var filterCnpjDest = false;
            var filterCnpjEmit = false;
            var validateCnpjOutsource = false;
            var blockEmitCnpj = false;
            // The job kind picks which concrete job VO the flags are read from. Only NFe and CTe
            // jobs read FilterDocumentsByCnpj, so the destination filter stays off for CTeOS jobs.
            // For kinds not listed here, all four flags stay false.
            switch ((TorrelioJobType)currentFile.Job.kind)
            {
                case TorrelioJobType.EntryNFe:
                    filterCnpjDest = ((TorrelioEntryNFeJobVO)currentFile.Job).XMLConfig.FilterDocumentsByCnpj;
                    filterCnpjEmit = ((TorrelioEntryNFeJobVO)currentFile.Job).XMLConfig.ValidateByEmitCNPJ;
                    validateCnpjOutsource = ((TorrelioEntryNFeJobVO)currentFile.Job).XMLConfig.ValidateCnpjOutsource;
                    blockEmitCnpj = ((TorrelioEntryNFeJobVO)currentFile.Job).XMLConfig.BlockByEmitCNPJ;
                    break;
                case TorrelioJobType.EntryCTe:
                    filterCnpjDest = ((TorrelioEntryCTeJobVO)currentFile.Job).XMLConfig.FilterDocumentsByCnpj;
                    filterCnpjEmit = ((TorrelioEntryCTeJobVO)currentFile.Job).XMLConfig.ValidateByEmitCNPJ;
                    validateCnpjOutsource = ((TorrelioEntryCTeJobVO)currentFile.Job).XMLConfig.ValidateCnpjOutsource;
                    blockEmitCnpj = ((TorrelioEntryCTeJobVO)currentFile.Job).XMLConfig.BlockByEmitCNPJ;
                    break;
                case TorrelioJobType.EntryCTeOS:
                    filterCnpjEmit = ((TorrelioEntryCTeOSJobVO)currentFile.Job).XMLConfig.ValidateByEmitCNPJ;
                    validateCnpjOutsource = ((TorrelioEntryCTeOSJobVO)currentFile.Job).XMLConfig.ValidateCnpjOutsource;
                    blockEmitCnpj = ((TorrelioEntryCTeOSJobVO)currentFile.Job).XMLConfig.BlockByEmitCNPJ;
                    break;
            }

            // The block list runs before any approving filter, so an issuer in CnpjBlockList is
            // rejected with CnpjBlocked even when a later filter would have accepted the file.
            if (blockEmitCnpj)
            {
                // Only full document process types are checked against the block list; events and
                // other process types skip it.
                if (currentFile.ProcessType.IsEqualsAny(
                        ProcessorEnum.EntryProcNFe,
                        ProcessorEnum.EntryProcCTe,
                        ProcessorEnum.EntryProcCTeOS))
                {
                    // Each branch below picks the job VO cast by process type, so it relies on the
                    // job kind matching the document, for example an EntryProcNFe file on an NFe
                    // job.
                    var xDoc = XDocument.Parse(currentFile.XmlContent);
                    if (currentFile.ProcessType == ProcessorEnum.EntryProcNFe)
                    {
                        var emitCnpj = xDoc.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
                        // Example: with CnpjBlockList ["11222333"], an emit CNPJ of
                        // "11222333000181" fails Contains but matches by prefix, so the file is
                        // rejected here.
                        if (ValidateExistCNPJ(emitCnpj, ((TorrelioEntryNFeJobVO)currentFile.Job).XMLConfig.CnpjBlockList))
                        {
                            currentFile.RejectReason = RejectMessages.CnpjBlocked;
                            return false;
                        }
                    }

                    if (currentFile.ProcessType == ProcessorEnum.EntryProcCTe)
                    {
                        var emitCnpj = xDoc.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
                        if (ValidateExistCNPJ(emitCnpj, ((TorrelioEntryCTeJobVO)currentFile.Job).XMLConfig.CnpjBlockList))
                        {
                            currentFile.RejectReason = RejectMessages.CnpjBlocked;
                            return false;
                        }
                    }

                    if (currentFile.ProcessType == ProcessorEnum.EntryProcCTeOS)
                    {
                        var emitCnpj = xDoc.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
                        if (ValidateExistCNPJ(emitCnpj, ((TorrelioEntryCTeOSJobVO)currentFile.Job).XMLConfig.CnpjBlockList))
                        {
                            currentFile.RejectReason = RejectMessages.CnpjBlocked;
                            return false;
                        }
                    }
                }
            }

            //filtra CNPJ do destinatario
            if (filterCnpjDest)
            {
                this._log.DebugFormat("Validando CNPJ Destinatário no job {0} para o arquivo {1}", currentFile.Job.Name, currentFile.FileName);

                var xDoc = XDocument.Parse(currentFile.XmlContent);

                // Outside the central ambient, the generic event detection is always used. Inside
                // it, MDFe jobs use the MDFe-specific detector and CTe or CTeOS jobs use the
                // CTe-specific one, so CTe events resolve to the CTe event values tested below.
                var processorEnum = GeneralSettings.Instance.CentralConfig.IsCentralAmbient ? 
                    (TorrelioJobType)currentFile.Job.kind == TorrelioJobType.EntryMDFe ? 
                    EventsHelper.GetMDFeSpecificEventProcessType(currentFile.XmlContent) : 
                    (TorrelioJobType)currentFile.Job.kind == TorrelioJobType.EntryCTe || 
                    (TorrelioJobType)currentFile.Job.kind == TorrelioJobType.EntryCTeOS ? EventsHelper.GetSpecificCTeEventProcessType(currentFile.XmlContent) 
                    : EventsHelper.GetSpecificEventProcessType(currentFile.XmlContent) 
                    : EventsHelper.GetSpecificEventProcessType(currentFile.XmlContent);

                // Cancellations and correction letters skip the destination match. Instead, the
                // else branch accepts or refuses them depending on whether their related document
                // was already recorded.
                var isEventBypass = processorEnum.IsIn(
                        ProcessorEnum.NFeCCe,
                        ProcessorEnum.NFeCancelEvent,
                        ProcessorEnum.CTeCCeEvent,
                        ProcessorEnum.CTeCancel,
                        ProcessorEnum.CTeCancEvent,
                        ProcessorEnum.MDFeCancelEvent);

                if (!isEventBypass)
                {
                    // From here the destination check fails unless a branch below finds a match.
                    // On no match the method does not return: it falls through to the emitter,
                    // outsource, transporter and taker checks, which can still accept the file.
                    returnProcess = false;

                    if (currentFile.ProcessType == ProcessorEnum.EntryProcNFe)
                    {
                        var destCnpj = xDoc.FindElement("dest").FindChild("CNPJ").ValueOrDefault();
                        var nfeJob = (TorrelioEntryNFeJobVO)currentFile.Job;
                        this._log.DebugFormat("CNPJ {0} CNPJConfigurado {1}", destCnpj, string.Join(", ", nfeJob.XMLConfig.CnpjList));
                        if (ValidateExistCNPJ(destCnpj, nfeJob.XMLConfig.CnpjList))
                        {
                            return true;
                        }
                    }
                    else if (currentFile.ProcessType == ProcessorEnum.EntryProcCTe)
                    {
                        var auxDest = xDoc.FindElement("dest")?.ToString();
                        if (string.IsNullOrEmpty(auxDest))
                            returnProcess = false;
                        var destCnpj = xDoc.FindElement("dest").FindChild("CNPJ").ValueOrDefault();
                        var cteJob = (TorrelioEntryCTeJobVO)currentFile.Job;
                        this._log.DebugFormat("CNPJ {0} CNPJConfigurado {1}", destCnpj, string.Join(", ", cteJob.XMLConfig.CnpjList));
                        if (ValidateExistCNPJ(destCnpj, cteJob.XMLConfig.CnpjList))
                        {
                            return true;
                        }
                    }
                    else if (currentFile.ProcessType == ProcessorEnum.EntrySearchEventsNFe && GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        // In the central ambient, event search results are matched on the
                        // recipient. The CPF is read from the first infEvento, and the CNPJ from
                        // the infEvento nested in retEvento.
                        var cpfDest = xDoc.FindElement("infEvento").FindChild("CPFDest").ValueOrDefault();
                        var cnpjDest = xDoc.FindElement("retEvento").FindChild("infEvento").FindChild("CNPJDest").ValueOrDefault();

                        var nfeJob = (TorrelioEntryNFeJobVO)currentFile.Job;
                        this._log.DebugFormat("CNPJ {0} CPF {1} CNPJConfigurado {2}", cnpjDest, cpfDest, string.Join(", ", nfeJob.XMLConfig.CnpjList));
                        // When both values are empty, returnProcess stays false and the file moves
                        // on to the later filters. Otherwise it is accepted if the CNPJ or CPF is
                        // listed exactly or the CNPJ starts with a listed entry.
                        if (!string.IsNullOrEmpty(cpfDest) || !string.IsNullOrEmpty(cnpjDest))
                        {
                            if (!nfeJob.XMLConfig.CnpjList.Contains(cnpjDest)
                            && !nfeJob.XMLConfig.CnpjList.Contains(cpfDest)
                            && !nfeJob.XMLConfig.CnpjList.Any(x => cnpjDest != null && cnpjDest.StartsWith(x)))
                            {
                                returnProcess = false;
                            }
                            else
                            {
                                returnProcess = true;
                            }
                        }
                    }
                    else
                    {
                        // Process types not handled above pass the destination filter without any
                        // CNPJ check. This includes EntrySearchEventsNFe outside the central
                        // ambient.
                        return true;
                    }
                }
                else
                {
                    // The event's access key is read from chNFe when the raw XML text contains
                    // procEventoNFe, and from chCTe otherwise.
                    var chaveAcesso = currentFile.XmlContent.IndexOf("procEventoNFe") > -1 ?
                        xDoc.FindElement("infEvento").FindChild("chNFe").ValueOrDefault()
                        : xDoc.FindElement("infEvento").FindChild("chCTe").ValueOrDefault();
                    // Looks up the logged document by job id and access key, which ties the event
                    // to a document this same job has already recorded.
                    LogDocumentVO document = this._logDocumentService.FindLogDocumentByKey(currentFile.Job.id, chaveAcesso);
                    // Outside the central ambient, an event is accepted only if its document
                    // exists and has EntryAuthorized status. In the central ambient it is accepted
                    // whatever the lookup returned.
                    if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    {
                        if (document == null || !this._logDocumentService.HasStatus(document.DocumentId, LogDocumentStatusEnum.EntryAuthorized))
                        {
                            currentFile.RejectReason = RejectMessages.DocumentNotFound;
                            returnProcess = false;
                        }
                        else
                            returnProcess = true;
                    }
                    else
                        returnProcess = true;
                }

                // Only an approval ends the destination filter here. A refusal continues to the
                // next filters with returnProcess false.
                if (returnProcess)
                {
                    return returnProcess;
                }
            }

            //Filtra os documentos por CNPJ de emissao do Documento
            if (filterCnpjEmit)
            {
                // Emitter filtering applies only to full NFe, CTe and CTeOS documents. It compares
                // emit/CNPJ with CnpjList, the same list the destination filter uses, not the
                // block list.
                if (currentFile.ProcessType.IsEqualsAny(
                        ProcessorEnum.EntryProcNFe,
                        ProcessorEnum.EntryProcCTe,
                        ProcessorEnum.EntryProcCTeOS))
                {
                    returnProcess = false;
                    var xDoc = XDocument.Parse(currentFile.XmlContent);
                    if (currentFile.ProcessType == ProcessorEnum.EntryProcNFe)
                    {
                        var emitCnpj = xDoc.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
                        if (ValidateExistCNPJ(emitCnpj, ((TorrelioEntryNFeJobVO)currentFile.Job).XMLConfig.CnpjList))
                        {
                            return true;
                        }
                    }

                    if (currentFile.ProcessType == ProcessorEnum.EntryProcCTe)
                    {
                        var emitCnpj = xDoc.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
                        if (ValidateExistCNPJ(emitCnpj, ((TorrelioEntryCTeJobVO)currentFile.Job).XMLConfig.CnpjList))
                        {
                            return true;
                        }
                    }

                    if (currentFile.ProcessType == ProcessorEnum.EntryProcCTeOS)
                    {
                        var emitCnpj = xDoc.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
                        if (ValidateExistCNPJ(emitCnpj, ((TorrelioEntryCTeOSJobVO)currentFile.Job).XMLConfig.CnpjList))
                        {
                            return true;
                        }
                    }
                }
            }

            if (validateCnpjOutsource)
            {
                var xDoc = XDocument.Parse(currentFile.XmlContent);

                // For full documents, the file passes when any autXML entry carries a CNPJ found
                // in CnpjList. The caller learns this through setStatusOutSource.
                if (currentFile.ProcessType.IsEqualsAny(
                        ProcessorEnum.EntryProcNFe,
                        ProcessorEnum.EntryProcCTe,
                        ProcessorEnum.EntryProcCTeOS))
                {
                    returnProcess = false;
                    var autXMLElements = xDoc.FindElements("autXML");
                    if (autXMLElements != null && autXMLElements.Any())
                    {
                        foreach (XElement autXMLElement in autXMLElements)
                        {
                            var outSourceCnpj = autXMLElement.FindChild("CNPJ").ValueOrDefault();

                            if (currentFile.ProcessType == ProcessorEnum.EntryProcNFe)
                            {
                                if (ValidateExistCNPJ(outSourceCnpj, ((TorrelioEntryNFeJobVO)currentFile.Job).XMLConfig.CnpjList))
                                    returnProcess = true;
                            }

                            if (currentFile.ProcessType == ProcessorEnum.EntryProcCTe)
                            {
                                if (ValidateExistCNPJ(outSourceCnpj, ((TorrelioEntryCTeJobVO)currentFile.Job).XMLConfig.CnpjList))
                                    returnProcess = true;
                            }

                            if (currentFile.ProcessType == ProcessorEnum.EntryProcCTeOS)
                            {
                                if (ValidateExistCNPJ(outSourceCnpj, ((TorrelioEntryCTeOSJobVO)currentFile.Job).XMLConfig.CnpjList))
                                    returnProcess = true;
                            }

                            // Stops at the first autXML entry that matches, so later entries are
                            // not examined. A document without autXML elements leaves
                            // returnProcess false.
                            if (returnProcess)
                            {
                                setStatusOutSource = true;
                                return returnProcess;
                            }
                        }
                    }
                }
                else
                {
                    // For other process types this filter does not reset returnProcess. In the
                    // central ambient, an EntrySearchEventsNFe file is accepted outright here.
                    if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient && currentFile.ProcessType == ProcessorEnum.EntrySearchEventsNFe)
                    {
                        return true;
                    }
                }
            }

            // Comparing kind with the enum's GetHashCode works because an int-backed enum's hash
            // code is its integer value. The check keeps the NFe cast below from running for files
            // of other job kinds.
            if (currentFile.ProcessType == ProcessorEnum.EntryProcNFe
                    && currentFile.Job.kind == TorrelioJobType.EntryNFe.GetHashCode())
            {
                var xDoc = XDocument.Parse(currentFile.XmlContent);

                if (((TorrelioEntryNFeJobVO)currentFile.Job).XMLConfig.ValidateCnpjTransporter)
                {
                    returnProcess = false;
                    // The carrier's CNPJ comes from transporta/CNPJ. A match sets
                    // setStatusTransporter before accepting the file.
                    var transpCnpj = xDoc.FindElement("transporta").FindChild("CNPJ").ValueOrDefault();
                    if (ValidateExistCNPJ(transpCnpj, ((TorrelioEntryNFeJobVO)currentFile.Job).XMLConfig.CnpjList))
                    {
                        setStatusTransporter = true;
                        return true;
                    }
                }
            }

            if (currentFile.ProcessType == ProcessorEnum.EntryProcCTe
                    && currentFile.Job.kind == TorrelioJobType.EntryCTe.GetHashCode())
            {
                // The rem, receb and exped checks run in that order when enabled. The first one
                // whose CNPJ is in CnpjList accepts the file; otherwise the taker check still gets
                // its turn.
                var cteJob = (TorrelioEntryCTeJobVO)currentFile.Job;

                var xDoc = XDocument.Parse(currentFile.XmlContent);

                if (cteJob.XMLConfig.ValidateRemCNPJ)
                {
                    returnProcess = false;
                    var remCnpj = xDoc.FindElement("rem").FindChild("CNPJ").ValueOrDefault();
                    if (ValidateExistCNPJ(remCnpj, cteJob.XMLConfig.CnpjList))
                    {
                        return true;
                    }
                }

                if (cteJob.XMLConfig.ValidateRecebCNPJ)
                {
                    returnProcess = false;
                    var recebCnpj = xDoc.FindElement("receb").FindChild("CNPJ").ValueOrDefault();
                    if (ValidateExistCNPJ(recebCnpj, cteJob.XMLConfig.CnpjList))
                    {
                        return true;
                    }
                }

                if (cteJob.XMLConfig.ValidateExpedCNPJ)
                {
                    returnProcess = false;
                    var expedCnpj = xDoc.FindElement("exped").FindChild("CNPJ").ValueOrDefault();
                    if (ValidateExistCNPJ(expedCnpj, cteJob.XMLConfig.CnpjList))
                    {
                        return true;
                    }
                }

                // The taker's CNPJ is resolved either from the code in toma3/toma03 or from toma4,
                // and it must be in CnpjList.
                if (cteJob.XMLConfig.ProcessOnlyIfCnpjIsTaker)
                {
                    returnProcess = false;
                    var auxToma4 = xDoc.FindElement("ide").ToString();
                    if (string.IsNullOrEmpty(auxToma4))
                        returnProcess = false;
                    string tomaCnpj = null;
                    // The taker group's tag depends on the layout: versao 3.00 or 4.00 uses toma3,
                    // and any other value uses toma03. Example: versao "2.00" looks for toma03.
                    var versaoCTe = xDoc.FindElement("cteProc").Attribute("versao").ValueOrDefault();
                    var tomaNode = versaoCTe.Equals("3.00") || versaoCTe.Equals("4.00") ? "toma3" : "toma03";
                    var txtTomaNode = xDoc.FindElement(tomaNode) == null ? string.Empty : xDoc.FindElement(tomaNode).ToString();
                    // When the toma3/toma03 group exists, its toma code names which participant is
                    // the taker. Without it, the taker is described in toma4 with its own CNPJ.
                    if (!string.IsNullOrEmpty(txtTomaNode))
                    {
                        var toma = xDoc.FindElement(tomaNode).FindChild("toma").ValueOrDefault();
                        // Codes 0 to 3 select rem, exped, receb and dest, in that order. Any other
                        // code leaves tomaCnpj null, which ValidateExistCNPJ never matches.
                        // Example: toma "2" takes the CNPJ from receb.
                        switch (toma)
                        {
                            case "0":
                                tomaCnpj = xDoc.FindElement("rem").FindChild("CNPJ").ValueOrDefault();
                                break;
                            case "1":
                                tomaCnpj = xDoc.FindElement("exped").FindChild("CNPJ").ValueOrDefault();
                                break;
                            case "2":
                                tomaCnpj = xDoc.FindElement("receb").FindChild("CNPJ").ValueOrDefault();
                                break;
                            case "3":
                                tomaCnpj = xDoc.FindElement("dest").FindChild("CNPJ").ValueOrDefault();
                                break;
                        }

                        if (ValidateExistCNPJ(tomaCnpj, cteJob.XMLConfig.CnpjList))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        var auxInfTpServ = xDoc.FindElement("toma4").ToString();

                        if (string.IsNullOrEmpty(auxInfTpServ))
                            returnProcess = false;
                        tomaCnpj = xDoc.FindElement("toma4").FindChild("CNPJ").ValueOrDefault();
                        if (ValidateExistCNPJ(tomaCnpj, cteJob.XMLConfig.CnpjList))
                        {
                            return true;
                        }
                    }
                }
            }

            if (currentFile.ProcessType == ProcessorEnum.EntryProcCTeOS
                    && currentFile.Job.kind == TorrelioJobType.EntryCTeOS.GetHashCode())
            {
                var xDoc = XDocument.Parse(currentFile.XmlContent);

                // For CTeOS the taker's CNPJ is read straight from the toma element, with no code
                // lookup.
                if (((TorrelioEntryCTeOSJobVO)currentFile.Job).XMLConfig.ProcessOnlyIfCnpjIsTaker)
                {
                    returnProcess = false;
                    var tomaCnpj = xDoc.FindElement("toma").FindChild("CNPJ").ValueOrDefault();
                    if (ValidateExistCNPJ(tomaCnpj, ((TorrelioEntryCTeOSJobVO)currentFile.Job).XMLConfig.CnpjList))
                    {
                        return true;
                    }
                }
            }

            // The result is false here only when some enabled filter ran and none matched. A
            // refusal always reports CnpjNotRegistred, which replaces any reason set earlier, such
            // as DocumentNotFound from the event check.
            if (!returnProcess)
                currentFile.RejectReason = RejectMessages.CnpjNotRegistred;

            return returnProcess;
        }

        /// <summary>
        /// Método para validação de CNPJ do CTeSimp  
        /// </summary>
        /// <param name="setStatusOutSource">seta um status específico para o documento que for de responsabilidade de terceiros
        ///  caso ValidateCnpjOutsource esteja como verdadeiro no Job</param>
        /// <param name="currentFile">Arquivo em questão para validação do CNPJ</param>
        /// <returns>false caso não hajá nenhum CNPJ configurado que corresponda ao contidona nota ou caso haja mas esteja configurado
        /// para não processá-la, o contrário sendo true</returns>
        private bool ValidateCNPJSimp(ref bool setStatusTransporter, ref bool setStatusOutSource, FileItem currentFile)
        {
            this._log.Debug("Validando CNPJ configurado no job");
            var returnProcess = true;
            // The job is always cast to the CTe job VO, so this path expects a CTe job. The XML is
            // parsed once up front and shared by both checks.
            var job = (TorrelioEntryCTeJobVO)currentFile.Job;
            var xDoc = XDocument.Parse(currentFile.XmlContent);

            // validar outSource
            if (job.XMLConfig.ValidateCnpjOutsource)
            {
                // Same outsource rule as in ValidateCNPJ: the first autXML CNPJ found in CnpjList
                // accepts the file and sets setStatusOutSource.
                returnProcess = false;
                var autXMLElements = xDoc.FindElements("autXML");
                if (autXMLElements != null && autXMLElements.Any())
                {
                    foreach (XElement autXMLElement in autXMLElements)
                    {
                        var outSourceCnpj = autXMLElement.FindChild("CNPJ").ValueOrDefault();

                        if (ValidateExistCNPJ(outSourceCnpj, job.XMLConfig.CnpjList))
                        {
                            setStatusOutSource = true;
                            return true;
                        }
                    }
                }
            }

            //filtra por toma (apenas CTe Simplificado)
            if (job.XMLConfig.ProcessOnlyIfCnpjIsTaker)
            {
                // In this layout the taker's CNPJ is read straight from the toma element, so no
                // toma3/toma4 resolution is needed.
                returnProcess = false;
                string tomaCnpj = null;
                var auxInfTpServ = xDoc.FindElement("toma").ValueOrDefault();

                if (string.IsNullOrEmpty(auxInfTpServ))
                    returnProcess = false;
                tomaCnpj = xDoc.FindElement("toma").FindChild("CNPJ").ValueOrDefault();
                if (ValidateExistCNPJ(tomaCnpj, job.XMLConfig.CnpjList))
                {
                    return true;
                }
            }

            // With neither flag enabled, returnProcess stays true and the file passes. Otherwise,
            // reaching this point means no match was found, which is reported as CnpjNotRegistred.
            if (!returnProcess)
                currentFile.RejectReason = RejectMessages.CnpjNotRegistred;

            return returnProcess;
        }

        /// <summary>
        /// Validação para se o CNPJ ou CPF configurado corresponde com o contido na Nota
        /// </summary>
        private bool ValidateExistCNPJ(string cnpj, List<string> cnpList)
        {
            // Accepts exact equality or a prefix match, so a list entry can hold a full CNPJ/CPF
            // or only its leading part, such as the 8-digit company root. Example: with list
            // ["12345678"] and cnpj "12345678000195", Contains fails but StartsWith succeeds, so
            // the result is true. A null or empty cnpj is never a match.
            var result = !string.IsNullOrEmpty(cnpj) && (cnpList.Contains(cnpj) || cnpList.Any(x => cnpj.StartsWith(x)));
            return result;
        }

        /// <summary>
        /// Método para se obter a chave da nota caso ela tenha sido autorizada e exista a tag referente ao protocolo de autorização
        /// </summary>
        /// <param name="currentFile">Arquivo em questão do qual deve-se obter a chave</param>
        private void GetDocumentKey(FileItem currentFile)
        {
            // The ?. operator makes a null file count as empty content. SetDefaultKey then ignores
            // the null file, so nothing is set and nothing is thrown.
            if (string.IsNullOrEmpty(currentFile?.XmlContent))
                this.SetDefaultKey(currentFile);
            else
            {
                // Finds the first protCTe, protNFe or protMDFe element. The backreference \1
                // requires the closing tag to have the same name as the opening one, Singleline
                // lets .*? span line breaks, and the lazy quantifiers stop at the first matching
                // close tag.
                const string documentPatternDFe = @"<prot(CTe|NFe|MDFe).*?>.*?</prot\1>";
                var tagDFe = System.Text.RegularExpressions.Regex.Match(currentFile.XmlContent, documentPatternDFe, System.Text.RegularExpressions.RegexOptions.Singleline);
                if (tagDFe.Success)
                {
                    // The pattern matches 44 characters in all: 6 digits, 12 uppercase letters or
                    // digits, then 26 digits. Searching only inside the protocol block takes the
                    // key from the authorization protocol rather than from elsewhere in the XML.
                    const string pattern = @"([0-9]{6}[A-Z0-9]{12}[0-9]{26})";
                    var regMatch = System.Text.RegularExpressions.Regex.Match(tagDFe.Value, pattern);
                    if (regMatch.Success)
                    {
                        currentFile.AcessKey = regMatch.Value;
                        return;
                    }
                }

                // Reached when there is no protocol block or no 44-character key inside it, so the
                // file still gets an AcessKey of the same length.
                this.SetDefaultKey(currentFile);
            }
        }

        /// <summary>
        /// Método para se setar a chave com 44 caracteres para quando o documento não for autorizada, tendo assim
        /// uma chave de acesso para ser amigável.
        /// </summary>
        /// <param name="currentFile">Arquivo em questão para ser gerada a chave</param>
        private void SetDefaultKey(FileItem currentFile)
        {
            // The null guard is needed because GetDocumentKey passes a null file through to this
            // method.
            if (currentFile != null)
            {
                currentFile.AcessKey = "00000000000000000000000000000000000000000000";
            }
        }
    }
}
