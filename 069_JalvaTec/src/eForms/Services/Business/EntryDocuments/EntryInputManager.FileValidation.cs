/*
 * Runs the second-stage checks on an incoming fiscal XML file before it is processed. ValidateFile
 * is the entry point: it sets the file's process type from the XML root markers, checks that the
 * type matches the job's kind, loads the document values and then runs a fixed chain of checks.
 * The chain covers taxpayer IDs, database duplicates, output connections, environment, key,
 * protocol number, job configuration and the signature. Each check that fails writes a
 * RejectMessages value into the file's RejectReason and returns false, so the first failure stops
 * the chain. The other helpers (digest comparison, document-type lookup, schema wrapping,
 * extension and modal checks) are standalone predicates built the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Linq;
using log4net;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.OutputConnection;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using Newtonsoft.Json;
using Oblato.Parser;
using A = JalvaTec.eForms.Services.Business.Events;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public partial class EntryInputManager
    {
        /// <summary>
        /// Compares the DigestValue of the XML signature with the digVal element carried in the
        /// document. A mismatch means the signed content and the stored digest disagree, and the
        /// file is rejected with DivergenceInDigValDoc.
        /// </summary>
        private bool ValidateDocumentDigval(FileItem currentFile)
        {
            _log.Debug("Validando se o digVal da assinatura do documento é o mesmo do documento");
            // Any content containing a procEvento tag skips the comparison and passes outright.
            if (currentFile.XmlContent.IndexOf("<procEvento") > -1)
                return true;
            // Only the three entry job kinds carry the per-job opt-out flag; any other kind keeps
            // the default of false, so the comparison still runs.
            var ignoreDigestValueValidation = false;
            switch ((TorrelioJobType)currentFile.Job.kind)
            {
                case TorrelioJobType.EntryNFe:
                    ignoreDigestValueValidation= ((TorrelioEntryNFeJobVO)currentFile.Job).XMLConfig
                        .IgnoreDigestValueValidation;
                    break;
                case TorrelioJobType.EntryCTe:
                    ignoreDigestValueValidation = ((TorrelioEntryCTeJobVO) currentFile.Job).XMLConfig
                        .IgnoreDigestValueValidation;
                    break;
                case TorrelioJobType.EntryCTeOS:
                    ignoreDigestValueValidation = ((TorrelioEntryCTeOSJobVO) currentFile.Job).XMLConfig
                        .IgnoreDigestValueValidation;
                    break;
            }
            if(!ignoreDigestValueValidation)
            {
                // Namespaces are removed first so the element lookups can match by local name
                // alone, whatever namespace declarations the document has.
                var xDoc = XDocument.Parse(uUtil.RemoveNamespaceFromXml(currentFile.XmlContent));
                var digestValue = xDoc.FindElement("DigestValue").ValueOrDefault();
                var digVal = xDoc.FindElement("digVal").ValueOrDefault();
                if (digestValue != digVal)
                {
                    // The access key is filled in only on this failure path so the debug log and
                    // the rejected file can name the document.
                    currentFile.AcessKey = GetAccessKeyValue(currentFile);
                    currentFile.RejectReason = RejectMessages.DivergenceInDigValDoc;
                    _log.DebugFormat("O documento {0} possui o digVal da assinatura do documento diferente do digVal do documento.", currentFile.AcessKey);
                    return false;
                }
            }
            return true;           
        }

        /// <summary>
        /// Checks that the batch's job list contains a job able to handle this document's kind. A
        /// missing kind rejects the file with InvalidDocumentType.
        /// </summary>
        private bool ValidateDocumentType(bool isNFeProcess, bool isCTeOSPRocess, FileItem currentFile, List<TorrelioEntryJobVO> listJobs)
        {
            _log.DebugFormat("Validando o tipo do documento.");

            // NFe wins over CTeOS. A CTeOS result is chosen only when the CTeOS flag is set and
            // the file's own job is a CTeOS job. Every other case is treated as plain CTe.
            var kind = isNFeProcess ? TorrelioJobType.EntryNFe : (isCTeOSPRocess && currentFile.Job is TorrelioEntryCTeOSJobVO ? TorrelioJobType.EntryCTeOS : TorrelioJobType.EntryCTe);

            // Jobs are matched on the integer kind code, so any job of that kind in the list is
            // enough.
            var exists = listJobs.Exists(x => x.kind == (int)kind);

            if (!exists)
            {
                _log.DebugFormat("Documento não será processado, pois o JOB: {0} não suporta o mesmo",
                    currentFile.Job.jobName);

                currentFile.RejectReason = RejectMessages.InvalidDocumentType;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs every per-file check in order and stops at the first failure. The two ref flags are
        /// only handed on to the taxpayer-ID check that is chosen, which may set them for the
        /// caller. Any exception is logged and turned into false.
        /// </summary>
        private bool ValidateFile(ref bool setStatusTransporter, ref bool setStatusOutSource, FileItem currentFile)
        {
            // Preset so that a failing step that sets no reason of its own still leaves
            // InvalidSchema. The unmatched case at the end of ValidateProcessType is one such
            // step. An exception thrown before any step sets a reason also leaves it.
            currentFile.RejectReason = RejectMessages.InvalidSchema;
            try
            {
                //validar
                _log.DebugFormat("Iniciando validação secundária do arquivo: {0} ", currentFile.FileName);

                bool isNfeProcess, isMDfeProcess, isCTeOSProcess;

                // Must run first: it sets currentFile.ProcessType, and LoadValues and all later
                // checks branch on that value.
                if (!ValidateProcessType(out isNfeProcess, out isMDfeProcess, out isCTeOSProcess, currentFile))
                    return false;

                // The flags set by process detection are checked against the job kind before any
                // values are loaded.
                if (!ValidateJob(isNfeProcess, isCTeOSProcess, currentFile))
                    return false;

                _log.Debug("Carregando valores específicos do documento");
                // Fills fields such as tpAmb and AcessKey from the XML content using the process
                // type set above. ValidateAmbient and the log messages after this point read them.
                currentFile.LoadValues();

                // Only search-event returns (NFe, CTe or CTeOS) get the extra schema check for the
                // specific event.
                if (currentFile.ProcessType.IsIn(ProcessorEnum.EntrySearchEventsNFe, ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS) 
                    && !ValidateSchemaSpecificEvent(currentFile))
                    return false;

                // Simplified CTe documents use their own taxpayer-ID rule. Every other process
                // type goes through ValidateCNPJ.
                if(currentFile.ProcessType.IsIn(ProcessorEnum.EntryProcCTeSimp))
                {
                    if (!ValidateCNPJSimp(ref setStatusTransporter, ref setStatusOutSource, currentFile))
                        return false;
                }
                else if (!ValidateCNPJ(ref setStatusTransporter, ref setStatusOutSource, currentFile)) 
                    return false;

                if (!ValidateDocInDatabase(currentFile))
                    return false;

                if (!ValidateEventInDatabase(currentFile))
                    return false;

                // The output-connection check gets all three detection flags, including MDFe,
                // which no earlier step uses.
                if (!ValidateOutputconnection(isNfeProcess, isCTeOSProcess, isMDfeProcess, currentFile))
                    return false;

                if (!ValidateAmbient(currentFile))
                    return false;

                if (!ValidateDocKey(currentFile))
                    return false;

                if (!ValidateNProt(currentFile))
                    return false;

                if (!ValidateJobConfig(currentFile))
                    return false;

                // The signature check runs near the end, after the cheaper checks, so it only runs
                // for files that passed them.
                if (!ValidateContentIntegrity(currentFile))
                    return false;

                if (!ValidateDocumentProcessOtherJobDuplicate(currentFile))
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro validando o documento {0} Detalhes: {1}", currentFile.FileName, ex.FormatExceptionMsg());
                return false;
            }
        }

        /// <summary>
        /// Checks the XML digital signature with the public key of the first certificate embedded
        /// in the signature. It runs only when the job kind enables content validation and the
        /// installation is not a central environment. A disabled check returns true at once. Any
        /// exception or a failed signature rejects the file with DocumentInvalid.
        /// </summary>
        private bool ValidateContentIntegrity(FileItem currentFile)
        {
            bool result = false;

            try
            {
                var validateContent = false;
                switch ((TorrelioJobType)currentFile.Job.kind)
                {
                    case TorrelioJobType.EntryNFe:
                        validateContent = ((TorrelioEntryNFeJobVO)currentFile.Job).XMLConfig.ValidateContent;
                        break;
                    case TorrelioJobType.EntryCTe:
                        validateContent = ((TorrelioEntryCTeJobVO)currentFile.Job).XMLConfig.ValidateContent;
                        break;
                    case TorrelioJobType.EntryCTeOS:
                        validateContent = ((TorrelioEntryCTeOSJobVO)currentFile.Job).XMLConfig.ValidateContent;
                        break;
                }

                // A central environment turns content validation off for every job, whatever the
                // job's own setting.
                if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                    validateContent = false;

                if (validateContent)
                {
                    _log.Debug("Validando integridade do documento");

                    XmlDocument xmlDoc = new XmlDocument();
                    // Whitespace must be kept exactly as it is once loaded, because the signature
                    // digest is computed over the literal bytes of the signed element.
                    xmlDoc.PreserveWhitespace = true;

                    var xml = uUtil.RemovePrefixesAndFixNamespaces(currentFile.XmlContent);
                    // The XML is round-tripped through XDocument without formatting so its text is
                    // normalised before the whitespace-preserving load.
                    xml = XDocument.Parse(xml).ToString(SaveOptions.DisableFormatting);

                    xmlDoc.LoadXml(xml);
                    
                    XmlNodeList elemList = xmlDoc.GetElementsByTagName("Signature");
                    // Only the first Signature element in the document is checked.
                    XmlElement sigElement = (XmlElement)elemList[0];
                    
                    XmlElement elemParent = (XmlElement)sigElement.ParentNode;
                    XmlDocument doc = new XmlDocument();
                    // The signature's parent element is reloaded as a standalone document. Its id
                    // references then resolve inside that element alone, as they would in the
                    // signed document.
                    doc.LoadXml(elemParent.OuterXml);
                    
                    SignedXml signedXml = new SignedXml(doc);
                    signedXml.LoadXml(sigElement);
                    
                    var enumerator = signedXml.KeyInfo.GetEnumerator();
                    // Only the first KeyInfo clause is read. It is cast to X509 data, so a
                    // signature whose first clause has any other type throws and ends up rejected
                    // by the catch below.
                    enumerator.MoveNext();

                    KeyInfoX509Data IData = (KeyInfoX509Data)enumerator.Current;
                    System.Security.Cryptography.X509Certificates.X509Certificate2 cert = (System.Security.Cryptography.X509Certificates.X509Certificate2)IData.Certificates[0];
                    
                    // CheckSignature verifies both the reference digests and the signature value
                    // against the given key. It does not validate the certificate chain.
                    result = signedXml.CheckSignature(cert.PublicKey.Key);
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro validando a integridade do documento {0} Detalhes: {1}", currentFile.FileName, ex.FormatExceptionMsg());
                result = false;
            }

            // Reached on a failed signature check and after any caught exception. The disabled
            // case returned earlier and never gets here.
            if (result == false)
            {
                _log.ErrorFormat("Falha na integridade do documento {0}", currentFile.FileName);
                currentFile.RejectReason = RejectMessages.DocumentInvalid;
            }

            return result;
        }

        /// <summary>
        /// Checks that the document's tpAmb environment code matches the environment configured on
        /// the job. A configured value of 0 accepts any environment. Specific events are resolved
        /// first, and the job is recognised by its runtime type.
        /// </summary>
        private bool ValidateAmbient(FileItem currentFile)
        {
            _log.Debug("Validando tipo de ambiente");
            var isSpecificEvent = A.EventsHelper.GetSpecificEventProcessType(currentFile.XmlContent);
            if (isSpecificEvent != ProcessorEnum.Empty)
            {
                // evento especifico
                int ambientKind = 0;

                // For specific events the process type does not identify the job class, so the
                // job's actual type selects which XMLConfig to read. Any other job type leaves
                // ambientKind at 0 and passes.
                if (currentFile.Job is TorrelioEntryNFeJobVO)
                    ambientKind = ((TorrelioEntryNFeJobVO)currentFile.Job).XMLConfig.AmbientKind;
                else if (currentFile.Job is TorrelioEntryCTeJobVO)
                    ambientKind = ((TorrelioEntryCTeJobVO)currentFile.Job).XMLConfig.AmbientKind;
                else if (currentFile.Job is TorrelioEntryCTeOSJobVO)
                    ambientKind = ((TorrelioEntryCTeOSJobVO)currentFile.Job).XMLConfig.AmbientKind;
        

                if (ambientKind == 0)
                    return true;

                // Compared as strings. For example, AmbientKind 1 matches tpAmb "1" and rejects
                // tpAmb "2".
                var result = currentFile.tpAmb == ambientKind.ToString();

                if (!result)
                    currentFile.RejectReason = RejectMessages.AmbientKindNotAutorized;

                return result;
            }
            else if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntryProcNFe, ProcessorEnum.EntryProcEventoNFe))
            {
                //Valida JOB tipo ambiente
                TorrelioEntryNFeJobVO job = (TorrelioEntryNFeJobVO)currentFile.Job;

                if (job.XMLConfig.AmbientKind == 0)
                    return true;

                var result = currentFile.tpAmb == job.XMLConfig.AmbientKind.ToString();

                if (!result)
                {
                    currentFile.RejectReason = RejectMessages.AmbientKindNotAutorized;
                }

                return result;
            }
            else if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntryProcCTe, ProcessorEnum.EntryProcCTeSimp))
            {
                //Valida JOB tipo ambiente
                TorrelioEntryCTeJobVO job = (TorrelioEntryCTeJobVO)currentFile.Job;

                if (job.XMLConfig.AmbientKind == 0)
                    return true;

                var result = currentFile.tpAmb == job.XMLConfig.AmbientKind.ToString();

                if (!result)
                {
                    currentFile.RejectReason = RejectMessages.AmbientKindNotAutorized;
                }

                return result;
            }
            else if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntryProcCTeOS))
            {
                //Valida JOB tipo ambiente
                TorrelioEntryCTeOSJobVO job = (TorrelioEntryCTeOSJobVO)currentFile.Job;

                if (job.XMLConfig.AmbientKind == 0)
                    return true;

                var result = currentFile.tpAmb == job.XMLConfig.AmbientKind.ToString();

                if (!result)
                {
                    currentFile.RejectReason = RejectMessages.AmbientKindNotAutorized;
                }

                return result;
            }

            // Process types not listed above, such as MDFe or cancellations, are not checked for
            // environment.
            return true;
        }

        /// <summary>
        /// Requires a non-blank nProt protocol number for authorised documents, cancellations and
        /// search-event returns. Other process types pass unchecked.
        /// </summary>
        private bool ValidateNProt(FileItem currentFile)
        {
            _log.Debug("Validando número do protocolo do documento");
            if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntryProcNFe,
                ProcessorEnum.EntryProcCTe,
                ProcessorEnum.EntryProcCTeSimp,
                ProcessorEnum.EntryProcCTeOS,
                ProcessorEnum.EntryProcCancCTe,
                ProcessorEnum.EntryProcCancNFe,
                ProcessorEnum.EntrySearchEventsNFe,
                ProcessorEnum.EntrySearchEventsCTe,
                ProcessorEnum.EntrySearchEventsCTeOS))
            {
                XmlManipulation parser = new XmlManipulation();
                string xmlContent = currentFile.XmlContent;

                // For event returns, the search is narrowed to the retEvento or retEventoCTe part
                // first, so nProt is taken from the return section and not from elsewhere in the
                // file.
                if (currentFile.ProcessType.Equals(ProcessorEnum.EntrySearchEventsNFe))
                    xmlContent = parser.TagSeekWithAttribute(currentFile.XmlContent, "retEvento");
                else if (currentFile.ProcessType.IsEqualsAny(ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS))
                    xmlContent = parser.TagSeekWithAttribute(currentFile.XmlContent, "retEventoCTe");

                string nProt = parser.TagSeek(xmlContent, "nProt");
                if (string.IsNullOrWhiteSpace(nProt))
                {
                    currentFile.RejectReason = RejectMessages.DocWithoutNProt;
                    _log.DebugFormat("O documento {0} não possui a tag nProt ou então o valor dela é nulo.", currentFile.AcessKey);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Succeeds when the job has no CTe-type cold connection. When it has one, the job must
        /// also have a CTe formulary and the XML must contain a modal that this formulary
        /// recognises.
        /// </summary>
        private bool ValidateHasModalCTe(TorrelioEntryJobVO job, string eXml)
        {
            if(HasCTeColdConnection(job))
            {
                FormularyCTe formCte = ((TorrelioEntryCTeJobVO)job).FormularyCTe;
                if (formCte == null || !XMLDataUtil.HasModalFormulary(eXml, formCte))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// The CTeOS counterpart of ValidateHasModalCTe. Here the formulary check is called with
        /// the formulary alone and does not take the XML.
        /// </summary>
        private bool ValidateHasModalCTeOS(TorrelioEntryJobVO job, string eXml)
        {
            if (HasCTeOSColdConnection(job))
            {
                FormularyCTeOS formCte = ((TorrelioEntryCTeOSJobVO)job).FormularyCTeOS;
                if (formCte == null || !XMLDataUtil.HasModalFormularyCTeOS(formCte))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// True only when the job's configured cold connection exists and its metadata declares the
        /// CTe special kind. A missing or non-positive connection id gives false.
        /// </summary>
        private bool HasCTeColdConnection(TorrelioEntryJobVO job)
        {
            if (((TorrelioEntryCTeJobVO)job).XMLConfig.CTeColdConnectionID <= 0)
                return false;

            //Busca o outputconnection que pode ser do tipo CTE ou CTEENTRADA
            ColdConnectionVO cc =
                (ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(((TorrelioEntryCTeJobVO)job).XMLConfig.CTeColdConnectionID);

            // Checked before the plain CTe test because "specialkind=\"cte" is a prefix of
            // "specialkind=\"cteentrada", so an entry connection would otherwise also count as
            // CTe.
            if (cc != null && cc.metadataFile.ToLower().Contains("specialkind=\"cteentrada"))
                return false;

            if (cc != null && cc.metadataFile.ToLower().Contains("specialkind=\"cte"))
                return true;

            return false;
        }

        /// <summary>
        /// True only when the job's configured cold connection exists and its metadata declares the
        /// CTeOS special kind. The metadata is lower-cased first, so the match ignores case.
        /// </summary>
        private bool HasCTeOSColdConnection(TorrelioEntryJobVO job)
        {
            if (((TorrelioEntryCTeOSJobVO)job).XMLConfig.CTeColdConnectionID <= 0)
                return false;

            //Busca o outputconnection que pode ser do tipo CTEOS ou CTEENTRADA
            ColdConnectionVO cc =
                (ColdConnectionVO)OutputConnectionManager.Instance.GetOutputConnection(((TorrelioEntryCTeOSJobVO)job).XMLConfig.CTeColdConnectionID);

            // Entry-type connections are excluded first, as in the CTe version, so only a CTeOS
            // kind returns true.
            if (cc != null && cc.metadataFile.ToLower().Contains("specialkind=\"cteentrada"))
                return false;

            if (cc != null && cc.metadataFile.ToLower().Contains("specialkind=\"cteos"))
                return true;

            return false;
        }

        /// <summary>
        /// Detects bare documents that have no processing wrapper. For each one it sets the process
        /// type, loads its values and hands it to the matching Generated* method, whose result
        /// decides validity. Files already wrapped, or with no recognised marker, pass unchanged.
        /// </summary>
        private bool ValidateSchema(FileItem currentFile)
        {
            // The trailing space in each marker means only opening tags with attributes match; a
            // tag written as "<nfeProc>" would not count.
            if (currentFile.XmlContent.Contains("<infNFe ") && !currentFile.XmlContent.Contains("<nfeProc "))
            {
                currentFile.ProcessType = ProcessorEnum.EntryProcNFe;
                currentFile.LoadValues();
                return GeneratedProcNFe(currentFile);
            }

            // A CTe without the CTeOS root and without a cteProc wrapper is wrapped as a plain
            // CTe.
            if (currentFile.XmlContent.Contains("<infCTe ") && 
                !currentFile.XmlContent.Contains("<CTeOS ") && 
                !currentFile.XmlContent.Contains("<cteProc "))
            {
                currentFile.ProcessType = ProcessorEnum.EntryProcCTe;
                currentFile.LoadValues();
                return GeneratedProcCTe(currentFile);
            }
            
            // Reached for infCTe content that the branch above skipped, which in practice means
            // documents with a CTeOS root and no wrapper.
            if (currentFile.XmlContent.Contains("<infCTe ") && !currentFile.XmlContent.Contains("<cteOSProc ") &&
                !currentFile.XmlContent.Contains("<cteProc "))
            {
                currentFile.ProcessType = ProcessorEnum.EntryProcCTeOS;
                currentFile.LoadValues();
                return GeneratedProcCTeOS(currentFile);
            }

            return true;
        }

        private bool ValidateFileType(FileItem currentFile)
        {
            _log.DebugFormat("Validando tipo de extensão do arquivo.");

            // The comparison is case-insensitive, so "NOTE.XML" is accepted. Only the file name is
            // checked, not the content.
            if (!currentFile.FileName.ToLower().EndsWith(".xml"))
            {
                currentFile.RejectReason = RejectMessages.DocumentNotXML;

                _log.DebugFormat("Arquivo: {0} não possui extensão XML", currentFile.FileName);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets currentFile.ProcessType from the first matching root-tag marker and reports,
        /// through the out flags, whether the document is NFe, MDFe or CTeOS. The order of the
        /// tests matters because a file is classified by its first match. Content that matches no
        /// marker returns false without setting a reject reason.
        /// </summary>
        private bool ValidateProcessType(out bool isNFeProcess, out bool isMDFeProcess, out bool isCTeOSProcess, FileItem currentFile)
        {
            _log.Debug("Validando tipo de processo.");
            isNFeProcess = false;
            isCTeOSProcess = false;
            isMDFeProcess = false;

            XmlManipulation parser = new XmlManipulation();
            // NFC-e documents (model 65) share the NFe markers and must be rejected before the NFe
            // branches below accept them.
            if (currentFile.XmlContent.Contains("<nfeProc", "procCancNFe", "procEventoNFe"))
            {
                try
                {
                    //Validar se é NFC-e
                    string mod = parser.TagSeek(currentFile.XmlContent, "mod", "ide");
                    // When no mod element is found under ide, the model is taken from the chNFe
                    // access key instead.
                    int intMod = string.IsNullOrWhiteSpace(mod) ?
                                Util.DocKeyHelper.GetModFromDocumentKeyNFe(parser.TagSeek(currentFile.XmlContent, "chNFe")) :
                                Convert.ToInt32(mod);

                    if (intMod == 65)
                    {
                        _log.DebugFormat("Documento inválido do tipo NFC-e");
                        currentFile.RejectReason = RejectMessages.DocumentInvalidNFCe;
                        isNFeProcess = false;
                        return false;
                    }
                }
                catch
                {
                    // ignored
                }
            }

            //Entrada NFe
            if (currentFile.XmlContent.Contains("<nfeProc "))
            {
                currentFile.ProcessType = ProcessorEnum.EntryProcNFe;
                isCTeOSProcess = false;
                isNFeProcess = true;
                return true;
            }

            //Entrada CTe Simplificada
            if (currentFile.XmlContent.Contains("<cteSimpProc "))
            {
                currentFile.ProcessType = ProcessorEnum.EntryProcCTeSimp;
                isCTeOSProcess = false;
                isNFeProcess = false;
                return true;
            }

            //Entrada CTe
            if (currentFile.XmlContent.Contains("<cteProc "))
            {
                currentFile.ProcessType = ProcessorEnum.EntryProcCTe;
                isCTeOSProcess = false;
                isNFeProcess = false;
                return true;
            }

            //Entrada MDFe
            if (currentFile.XmlContent.Contains("<mdfeProc "))
            {
                currentFile.ProcessType = ProcessorEnum.EntryProcMDFe;
                isCTeOSProcess = false;
                isNFeProcess = false;
                isMDFeProcess = true;
                return true;
            }

            //Entrada CTeOS
            if (currentFile.XmlContent.Contains("<cteOSProc "))
            {
                currentFile.ProcessType = ProcessorEnum.EntryProcCTeOS;
                isNFeProcess = false;
                isCTeOSProcess = true;
                return true;
            }

            //Cancelamento de CTe
            if (currentFile.XmlContent.Contains("<procCancCTe "))
            {
                currentFile.ProcessType = ProcessorEnum.EntryProcCancCTe;
                isCTeOSProcess = false;
                isNFeProcess = false;
                return true;
            }

            //Cancelamento de NFe
            if (currentFile.XmlContent.Contains("<procCancNFe "))
            {
                currentFile.ProcessType = ProcessorEnum.EntryProcCancNFe;
                isCTeOSProcess = false;
                // NFe cancellations also set the NFe flag, so ValidateJob requires an NFe job for
                // them.
                isNFeProcess = true;
                return true;
            }

            //Evento de NFe
            if (currentFile.XmlContent.Contains("<procEventoNFe "))
            {
                //Retorno do SearchEvents ou evento de NFe
                var processType = A.EventsHelper.GetSpecificEventProcessType(currentFile.XmlContent);
                isCTeOSProcess = false;
                isNFeProcess = true;

                //Caso seja central geral, roda todos os tipos de eventos. Caso contrário bloqueia o processamento desses eventos.
                if (!GeneralSettings.Instance.CentralConfig.IsCentralAmbient &&
                    processType.IsEqualsAny(ProcessorEnum.NFeOperationConfirmEvent,
                        ProcessorEnum.NFeOperationKnowledgeEvent, ProcessorEnum.NFeOperationUnknownEvent,
                        ProcessorEnum.NFeOperationNotConfirmedEvent))
                {
                    currentFile.RejectReason = RejectMessages.ConversionErrorInvalidData;
                    return false;
                }

                // An NFe event that no specific event type recognises is unsupported.
                if (processType.IsEqualsAny(ProcessorEnum.Empty))
                {
                    currentFile.RejectReason = RejectMessages.NotSupported;
                    return false;
                }

                // All accepted NFe events share the search-events process type. The specific type
                // found above is only used for filtering.
                currentFile.ProcessType = ProcessorEnum.EntrySearchEventsNFe;
                return true;
            }

            //Evento de CTe
            if (currentFile.XmlContent.Contains("<procEventoCTe "))
            {
                //Retorno do SearchEvents ou evento de CTe
                ProcessorEnum eProcessType = A.EventsHelper.GetSpecificCTeEventProcessType(currentFile.XmlContent);
                // Whether a CTe event is treated as CTeOS depends on the job's type, not on the
                // XML.
                isCTeOSProcess = currentFile.Job is TorrelioEntryCTeOSJobVO;

                // Both disagreement events for service delivery are refused.
                if(eProcessType.IsEqualsAny(ProcessorEnum.CTeServiceDeliveryInDisagreementEvent,
                    ProcessorEnum.CTeCancelServiceDeliveryInDisagreementEvent))
                {
                    currentFile.RejectReason = RejectMessages.ConversionErrorInvalidData;
                    return false;
                }
                 
                currentFile.ProcessType = isCTeOSProcess || currentFile.Job is TorrelioEntryCTeOSJobVO
                        ? ProcessorEnum.EntrySearchEventsCTeOS
                        : ProcessorEnum.EntrySearchEventsCTe;
                isNFeProcess = false;
                return true;
            }

            //Evento de MDFe
            if (currentFile.XmlContent.Contains("<procEventoMDFe "))
            {
                isMDFeProcess = true;
                currentFile.ProcessType = ProcessorEnum.EntryProcEventoMDFe;
                isNFeProcess = false;
                isCTeOSProcess = false;
                return true;
            }
            
            // No marker matched. RejectReason keeps whatever the caller set, which is
            // InvalidSchema when called from ValidateFile.
            _log.DebugFormat("Finalizando validação de tipo de processo com erro.");
            return false;
        }

        /// <summary>
        /// Rejects documents whose detected family does not match the job's kind. Example: a
        /// cteProc file has both flags false, so on an EntryNFe job the third test rejects it,
        /// while on an EntryCTe job all three tests pass.
        /// </summary>
        private bool ValidateJob(bool isNFeProcess, bool isCTeOSProcess, FileItem currentFile)
        {
            _log.DebugFormat("Validando o tipo do Job.");

            // A CTe job refuses NFe and CTeOS documents. The single | evaluates both flags, which
            // gives the same result as || for plain booleans.
            if ((isNFeProcess | isCTeOSProcess) && currentFile.Job.kind == (int)TorrelioJobType.EntryCTe)
            {
                currentFile.RejectReason = RejectMessages.InvalidDocumentType;
                _log.DebugFormat("O documento processado não é um EntryCTe");
                return false;
            }
           
            // A CTeOS job accepts only documents flagged as CTeOS, which for events depends on the
            // job type set during detection.
            if (!isCTeOSProcess && currentFile.Job.kind == (int)TorrelioJobType.EntryCTeOS)
            {
                currentFile.RejectReason = RejectMessages.InvalidDocumentType;
                _log.DebugFormat("O documento processado não é um EntryCTeOS");
                return false;
            }

            // An NFe job accepts only NFe-flagged documents, which includes NFe cancellations and
            // NFe events.
            if (!isNFeProcess && currentFile.Job.kind == (int)TorrelioJobType.EntryNFe)
            {
                currentFile.RejectReason = RejectMessages.InvalidDocumentType;
                _log.DebugFormat("O documento processado não é um EntryNFe");
                return false;
            }

            // Jobs of any other kind, and MDFe documents on non-NFe and non-CTeOS jobs, pass this
            // check.
            return true;
        }
    }
}
