/*
 * Picks the output connection for an incoming NF-e or CT-e file, extracts its access key, and on
 * rejection either queues a rejection-integration process or builds an invalid-entry record.
 * FileItem carries one file through these steps. Its LoadValues method fills UF, tpAmb, tpEmis,
 * Version and the access key from the XML, and the connection lookups here read those fields.
 * CreateIntegrationRejectProcess overwrites AcessKey from the XML and stores the new process id in
 * FileItem.processId, which BuildInvalidEntry copies in the central environment. The two Set
 * helpers write emitter and recipient documents onto a LogDocumentVO.
 */
using log4net;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Connection;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business.InputConnection;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Util;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Business.Processor;
using JalvaTec.eForms.Services.Business.EntryDocuments;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Util;
using TORRELIO.Space.Base.Domain;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net.Security;
using System.Xml.Linq;
using TORRELIO.Certificado.Sdk.Consulta;
using Oblato.Parser;
using JalvaTec.eForms.Services.EntryManager;
using JalvaTec.eForms.Services.Business.Processor.Core;
using JalvaTec.Services.Manager;
using JalvaTec.eForms.VO.Connection.InputConnection;

namespace JalvaTec.eForms.Services.Business.EntryDocuments
{
    public partial class EntryInputManager
    {
        /// <summary>
        /// Chooses the NF-e connection by emission type. For tpEmis "6" and "7" it uses the job's
        /// SVCAN or SVCRS connection, falling back to the connection whose id is in
        /// ContingencyConfig when the job has none and EntryDocumentsConfig is set. Any other
        /// tpEmis is looked up through _outputConService. Returns null when no branch finds a
        /// connection.
        /// </summary>
        private NfeConnectionVO GetNFeConnection(FileItem currentFile)
        {
            NfeConnectionVO OutputCon = null;
            TorrelioEntryNFeJobVO entryNfeJob = (TorrelioEntryNFeJobVO)currentFile.Job;

            if (currentFile.tpEmis == "6")
                if (entryNfeJob.SVCANNFeConnection != null)
                    OutputCon = entryNfeJob.SVCANNFeConnection;
                else
                    if (GeneralSettings.Instance.EntryDocumentsConfig != null)
                        OutputCon = (NfeConnectionVO)Business.OutputConnection.OutputConnectionManager.Instance.
                            GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCANNFeConnectionID);

            // uf is written onto the connection object that was found. Int32.Parse throws on
            // non-numeric text, and "35" gives 35. Only the contingency branches set uf; the
            // service lookup below does not.
            if (OutputCon != null)
                OutputCon.uf = Int32.Parse(currentFile.UF);

            if (currentFile.tpEmis == "7")
            {
                if (entryNfeJob.SVCRSNFeConnection != null)
                    OutputCon = entryNfeJob.SVCRSNFeConnection;
                else
                    if (GeneralSettings.Instance.EntryDocumentsConfig != null)
                    OutputCon = (NfeConnectionVO)Business.OutputConnection.OutputConnectionManager.Instance.
                        GetOutputConnection(GeneralSettings.Instance.ContingencyConfig.SVCRSNFeConnectionID);

            }

            if (OutputCon != null)
                OutputCon.uf = Int32.Parse(currentFile.UF);

            // For a processed NF-e whose emit element has no IE child, the SVRS connection is
            // chosen by tpAmb alone. Every other case, including all other process types, is
            // looked up by version, UF, tpAmb and process type.
            if ((currentFile.tpEmis != "6") && (currentFile.tpEmis != "7"))
            {
                bool IsNfeProviderProcessor = false;

                if (currentFile.ProcessType == ProcessorEnum.EntryProcNFe)
                {
                    XDocument xmlLeituraNFE = XDocument.Parse(uUtil.RemoveNamespaceFromXml(currentFile.XmlContent));
                    XElement emitElement = xmlLeituraNFE.FindElement("emit");
                    if (emitElement != null)
                    {
                        IsNfeProviderProcessor = emitElement.FindChild("IE") == null;
                    }
                }

                // Int32.Parse throws if tpAmb or UF is empty or non-numeric, so LoadValues must
                // have filled them.
                OutputCon = IsNfeProviderProcessor ? _outputConService.FindNfeSVRSByAmbient(Int32.Parse(currentFile.tpAmb)) : _outputConService.FindNfeByCabUFAmbient(currentFile.Version, Int32.Parse(currentFile.UF), Int32.Parse(currentFile.tpAmb), currentFile.ProcessType);
            }
            return OutputCon;
        }

        private CteConnectionVO getCTeConnection(FileItem currentFile)
        {
            // Plain substring tests on the raw XML: the text "110111" anywhere, or "cancelamento"
            // in any letter case, sets forConsultaStatus. Because they are substring tests, they
            // also match inside any element value.
            bool forConsultaStatus = currentFile.XmlContent.Contains("110111") ||
                           currentFile.XmlContent.ToLower().Contains("cancelamento");


            return _outputConService.GetCteConnection(currentFile.Job, currentFile.tpEmis, currentFile.Version, currentFile.UF, currentFile.tpAmb, forConsultaStatus);
        }

        /// <summary>
        /// Tries the Id attribute of infNFe, then infCte, then the key inside an infEvento, then
        /// infCanc's Id, and stops at the first non-empty value. The Id is returned as read, with
        /// any prefix still in place. Any exception yields an empty string, which
        /// CreateIntegrationRejectProcess treats as no key.
        /// </summary>
        private string GetAccessKeyValue(FileItem currentFile)
        {
            try
            {
                XDocument xmlDocument = XDocument.Parse(currentFile.XmlContent);

                XElement infNFe = xmlDocument.FindElement("infNFe");
                string accessKey = string.Empty;

                if (infNFe != null)
                {
                    accessKey = infNFe.Attribute("Id").ValueOrDefault();
                }

                if (string.IsNullOrEmpty(accessKey))
                {
                    var infCTe = xmlDocument.FindElement("infCte");
                    if (infCTe != null)
                        accessKey = infCTe.Attribute("Id").ValueOrDefault();
                }

                if (string.IsNullOrEmpty(accessKey))
                {
                    var infEvento = xmlDocument.FindElement("infEvento");
                    if (infEvento != null)
                    {
                        // The key tag is chosen by a raw text search with priority chCTe, then
                        // chMDFe, then chNFe. A document whose text contains chCTe anywhere reads
                        // chCTe first. If the chosen element is blank, the event's own Id
                        // attribute is used instead.
                        if (currentFile.XmlContent.IndexOf("chCTe") > -1)
                        {
                            accessKey = xmlDocument.FindElement("chCTe").ValueOrDefault();
                        }
                        else if (currentFile.XmlContent.IndexOf("chMDFe") > -1)
                        {
                            accessKey = xmlDocument.FindElement("chMDFe").ValueOrDefault();
                        }
                        else if (currentFile.XmlContent.IndexOf("chNFe") > -1)
                        {
                            accessKey = xmlDocument.FindElement("chNFe").ValueOrDefault();
                        }

                        if (string.IsNullOrWhiteSpace(accessKey))
                            accessKey = infEvento.Attribute("Id").ValueOrDefault();
                    }
                }

                if (string.IsNullOrEmpty(accessKey))
                {
                    var infCanc = xmlDocument.FindElement("infCanc");
                    if (infCanc != null)
                        accessKey = infCanc.Attribute("Id").ValueOrDefault();
                }

                return accessKey;
            }
            catch { }

            return string.Empty;
        }

        /// <summary>
        /// Invalid has value 0 and is the default of FileItem.InvalidType.
        /// </summary>
        public enum InvalidTypeEnum
        {
            Invalid = 0,
            Duplicated = 1,
        }

        /// <summary>
        /// Queues a NotProcessed integration process that carries a rejection XML for the file,
        /// unless the job has error integration off or the environment is central. No process is
        /// created when no access key is found, or when the job skips transfer documents and
        /// emitter and recipient share a root CNPJ. Exceptions are logged and swallowed, so
        /// processId then keeps its earlier value.
        /// </summary>
        private void CreateIntegrationRejectProcess(FileItem currentFile)
        {
            // Se não se aplica integração de rejeição, deve sair ao não gerar processo de integração de rejeições
            if (!currentFile.Job.UseErrorIntegration || GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
                return;

            try
            {
                // AcessKey is replaced here by the key as read from the XML, overriding any value
                // LoadValues set.
                currentFile.AcessKey = GetAccessKeyValue(currentFile);

                if (!string.IsNullOrWhiteSpace(currentFile.AcessKey))
                {
                    bool dontIntegrateTransferDocuments = false;
                    bool isTransferDocument = false;

                    // Only NF-e and CT-e entry jobs supply the transfer-document setting. Any
                    // other job type leaves it false, so its documents are always integrated.
                    if (currentFile.Job is TorrelioEntryNFeJobVO)
                        dontIntegrateTransferDocuments = ((TorrelioEntryNFeJobVO)currentFile.Job).XMLConfig.DontIntegrateTransferDocuments;
                    else if (currentFile.Job is TorrelioEntryCTeJobVO)
                        dontIntegrateTransferDocuments = ((TorrelioEntryCTeJobVO)currentFile.Job).XMLConfig.DontIntegrateTransferDocuments;

                    if (dontIntegrateTransferDocuments)
                        isTransferDocument = VerifyTransferDocument(currentFile);

                    if (!isTransferDocument)
                    {
                        // The rejection XML is built from the file name, the key and the reject
                        // reason, and becomes the new process's document.
                        string rejectMessage = HelperXml.GetEntryDocumentRejectionXml(currentFile.FileName, currentFile.AcessKey, currentFile.RejectReason);
                        NewProcessVO p = new NewProcessVO();
                        p.Document = rejectMessage;
                        p.InputFileName = currentFile.FileName;
                        p.JobID = currentFile.Job.id;
                        p.LogDocId = currentFile.LogDocID;
                        p.DocumentKey = currentFile.AcessKey;

                        // Two reject reasons get their own processor types. Every other reason
                        // uses the generic rejection processor.
                        if (currentFile.RejectReason == RejectMessages.CnpjNotRegistred)
                            p.ProcessorType = ProcessorEnum.EntryERPIntegrationRejectRule39;
                        else if (currentFile.RejectReason == RejectMessages.DivergenceInKey)
                            p.ProcessorType = ProcessorEnum.EntryERPIntegrationRejectRule22;
                        else
                            p.ProcessorType = ProcessorEnum.EntryERPIntegrationReject;

                        p.Status = NewProcessStatus.NotProcessed;
                        long id = _processService.AddProcess(p);

                        // The id returned by AddProcess is kept on the file item.
                        currentFile.processId = id;

                        _log.DebugFormat("Processo de integração de rejeição criado. ProcessID {0}", id);
                    }

                    if (isTransferDocument)
                        _log.DebugFormat("Documento de transferência, não será gerado integração de rejeição.");
                }
                else
                {
                    _log.DebugFormat("A integração de rejeição do arquivo {0} não será criada pois não foi encontrado uma chave de acesso no documento.", currentFile.FileName);
                }


            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro criando processo de integração de rejeição. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Returns true when the emit and dest CNPJ values reduce to the same value through
        /// uUtil.GetRootCnpj. Parse errors propagate to CreateIntegrationRejectProcess, which logs
        /// them.
        /// </summary>
        private bool VerifyTransferDocument(FileItem currentFile)
        {
            XDocument xmlDocument = XDocument.Parse(currentFile.XmlContent);
            var _cnpjEmit = xmlDocument.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
            var _cnpjDest = xmlDocument.FindElement("dest").FindChild("CNPJ").ValueOrDefault();

            var rootEmitCnpj = uUtil.GetRootCnpj(_cnpjEmit);
            var rootDestCnpj = uUtil.GetRootCnpj(_cnpjDest);

            if (rootEmitCnpj == rootDestCnpj)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Builds the monitor record for a rejected file. FileName keeps only the name part, so
        /// "C:\in\a.xml" becomes "a.xml", while path is stored separately. An empty or null title
        /// becomes "Sem identificação", and RejectMessageCode is the reject reason's GetHashCode().
        /// </summary>
        private InvalidEntryDocumentVO BuildInvalidEntry(string path, string emailSender, string entryTitle,
        string cnpjEmit, string cnpjDest, FileItem currentFile)
        {
            InvalidEntryDocumentVO invalidEntry = new InvalidEntryDocumentMonitorVO();

            invalidEntry.DocumentKey = currentFile.AcessKey;
            invalidEntry.Kind = currentFile.Origin;
            invalidEntry.FileName = new FileInfo(currentFile.FileName).Name;
            invalidEntry.FilePath = path;
            invalidEntry.JobId = currentFile.Job.id;
            invalidEntry.EmailSender = emailSender;
            invalidEntry.EntryDate = DateTime.Now;
            invalidEntry.EntryTitle = string.IsNullOrEmpty(entryTitle) ? "Sem identificação" : entryTitle;
            invalidEntry.RejectMessageCode = currentFile.RejectReason.GetHashCode();
            invalidEntry.CNPJEmit = cnpjEmit;
            invalidEntry.CNPJDest = cnpjDest;

            // In the central environment the record also carries the process id, extra data and
            // schema failure text. IntegrationCode is set only for the five reject reasons listed
            // and stays unset for any other reason.
            if (GeneralSettings.Instance.CentralConfig.IsCentralAmbient)
            {
                invalidEntry.CNPJDest = cnpjDest;
                invalidEntry.ProcessId = currentFile.processId;
                invalidEntry.ExtraData = currentFile.ExtraData;
                invalidEntry.SchemaFailedDescription = currentFile.schemaFailedDescription;

                if (currentFile.RejectReason.IsEqualsAny(RejectMessages.InvalidSchema, RejectMessages.DivergenceInKey, RejectMessages.DocWithoutNProt,
                    RejectMessages.AmbientKindNotAutorized, RejectMessages.DivergenceInDigValDoc))
                {
                    invalidEntry.IntegrationCode = currentFile.RejectReason.GetHashCode();
                }
            }

            return invalidEntry;
        }

        /// <summary>
        /// Static, so one lock object is shared by every EntryInputManager instance.
        /// </summary>
        private static object _lockValidateDocuments = new object();

        /// <summary>
        /// Also static and shared across all instances.
        /// </summary>
        private static object _lockLastExecution = new object();

        /// <summary>
        /// Writes the emitter's CNPJ into CNPJEmit, or its CPF when emit has no CNPJ child, and
        /// returns the same document instance. The XML is parsed twice: once to pick the tag and
        /// once to read it.
        /// </summary>
        private LogDocumentVO SetEmitSparseDocument(LogDocumentVO document, string xml)
        {
            var elementType = XDocument.Parse(xml).FindElement("emit").ContainsChild("CNPJ") ? "CNPJ" : "CPF";

            var cnpjEmit = XDocument.Parse(xml).FindElement("emit")?.FindChild(elementType).ValueOrDefault();

            document.CNPJEmit = cnpjEmit;

            return document;
        }

        private LogDocumentVO SetDestCNPJOnDocument(LogDocumentVO document, string xml)
        {
            // Dest is set only when the exact text "<dest>" occurs past position 0; otherwise the
            // document comes back unchanged. As with the emitter, the CPF is used when dest has no
            // CNPJ child.
            if (xml.IndexOf("<dest>") > 0)
            {
                var elementType = XDocument.Parse(xml).FindElement("dest").ContainsChild("CNPJ") ? "CNPJ" : "CPF";

                var cnpjEmit = XDocument.Parse(xml).FindElement("dest")?.FindChild(elementType).ValueOrDefault();

                document.Dest = cnpjEmit;
            }

            return document;
        }
    }

    internal class EntryDocumentValidateItem
    {

        public string DocumentKey { get; set; }
        public DateTime InsertDate { get; set; }
        public ProcessorEnum ProcessType { get; set; }
        public int JobId { get; set; }
        public long ProcessId { get; set; }
    }

    /// <summary>
    /// Carries one incoming file through entry processing. It holds the raw XML, the values
    /// LoadValues extracts, and the job, log and rejection state that later steps set.
    /// </summary>
    internal class FileItem
    {
        public string FileName;
        public ProcessorEnum ProcessType;
        public OriginKindEnum Origin;
        public string XmlContent;
        public string AcessKey;
        public string UF;
        public string tpAmb;
        public string tpEmis;
        public string Version;
        public RejectMessages RejectReason;
        public TorrelioEntryJobVO Job;
        public EntryInputManager.InvalidTypeEnum InvalidType = EntryInputManager.InvalidTypeEnum.Invalid;
        public EntryEmailVO Email;
        public long LogDocID;
        public LogDocumentVO LogDocument;
        public bool ProcGenerated;
        public string SchemaPath;
        public string XSDName;
        public string CorpName;
        public double TotalValue;
        public double? TotalValueDfe;
        public int ConnectionId;
        public string Cnpj;
        public List<TorrelioEntryJobVO> JobList;
        public long processId;
        public string ExtraData;
        public string schemaFailedDescription;

        /// <summary>
        /// Fills Version, SchemaPath, XSDName, AcessKey and Cnpj according to ProcessType. It then
        /// fills tpAmb, tpEmis, UF and CorpName, and for processed NF-e and CT-e types also the
        /// totals. Namespaces are removed from XmlContent before any tag is read. A ProcessType
        /// outside the listed branches leaves version, schema, key and Cnpj as they were.
        /// </summary>
        public void LoadValues()
        {
            string xmlData = uUtil.RemoveNamespaceFromXml(this.XmlContent);

            XmlManipulation manipulation = new XmlManipulation();

            if (ProcessType == ProcessorEnum.EntryProcNFe)
            {
                Version = manipulation.TagSeekAttribute(xmlData, "infNFe", "versao");
                // Version "1.07" maps to folder "110"; any other version just loses its dots. For
                // example, "4.00" gives folder schemas\nfe\400 and an XSD name ending in
                // "4.00.xsd".
                string VersionAlias = Version == "1.07" ? "110" : Version.Replace(".", "");
                SchemaPath = RegConfig.Instance.EntryDocumentsFolder + "\\schemas\\nfe\\" + VersionAlias;
                XSDName = XsdsNames.procNfe.GetDescription() + Version + ".xsd";
                AcessKey = manipulation.TagSeekAttribute(xmlData, "infNFe", "Id").RemoveDocumentKeyPrefix();

                manipulation = new XmlManipulation();
                // A new XmlManipulation instance is used for the dest CNPJ lookup, as in each
                // branch that reads Cnpj.
                Cnpj = manipulation.TagSeek(xmlData, "CNPJ", "dest");
            }
            else if (ProcessType == ProcessorEnum.EntryProcEventoNFe)
            {
                Version = manipulation.TagSeekAttribute(xmlData, "procEventoNFe", "versao");
                string VersionAlias = Version == "1.07" ? "110" : Version.Replace(".", "");
                SchemaPath = RegConfig.Instance.EntryDocumentsFolder + "\\schemas\\nfe\\" + VersionAlias;
                XSDName = XsdsNames.procEventoNfe.GetDescription() + Version + ".xsd";
                // When chNFe is present, the key comes from it and tpEmis is the single character
                // at index 34, the 35th. A key shorter than 35 characters makes Substring throw
                // ArgumentOutOfRangeException. Otherwise the infNFe Id is used with "NFe" removed,
                // and tpEmis is read from its own tag further down.
                if (HelperXml.TagIsValid(xmlData, "chNFe"))
                {
                    AcessKey = manipulation.TagSeekWithAttribute(xmlData, "chNFe");
                    tpEmis = AcessKey.Substring(34, 1);
                }
                else
                    AcessKey = manipulation.TagSeekAttribute(xmlData, "infNFe", "Id").Replace("NFe", "");
            }
            else if (ProcessType == ProcessorEnum.EntryProcCancNFe)
            {
                Version = manipulation.TagSeekAttribute(xmlData, "procCancNFe", "versao");
                string VersionAlias = Version == "1.07" ? "110" : Version.Replace(".", "");
                SchemaPath = RegConfig.Instance.EntryDocumentsFolder + "\\schemas\\nfe\\" + VersionAlias;
                XSDName = XsdsNames.procCancNfe.GetDescription() + Version + ".xsd";
                if (HelperXml.TagIsValid(xmlData, "chNFe"))
                {
                    AcessKey = manipulation.TagSeekWithAttribute(xmlData, "chNFe");
                    tpEmis = AcessKey.Substring(34, 1);
                }
                else
                    AcessKey = manipulation.TagSeekAttribute(xmlData, "infNFe", "Id").Replace("NFe", "");
            }
            else if (ProcessType == ProcessorEnum.EntryProcCTe)
            {
                Version = manipulation.TagSeekAttribute(xmlData, "infCte", "versao");
                // CT-e schema folders use the version without dots and have no 1.07 alias.
                SchemaPath = RegConfig.Instance.EntryDocumentsFolder + "\\schemas\\cte\\" + Version.Replace(".", "");
                XSDName = XsdsNames.procCte.GetDescription() + Version + ".xsd";
                string xmlInfProt = manipulation.TagSeekWithAttribute(xmlData, "infProt");
                // The key prefers chCTe inside infProt and falls back to infCte's Id with "CTe"
                // removed.
                AcessKey = (HelperXml.TagIsValid(xmlInfProt, "chCTe")) ? manipulation.TagSeekWithAttribute(xmlInfProt, "chCTe") : manipulation.TagSeekAttribute(xmlData, "infCte", "Id").Replace("CTe", "");

                manipulation = new XmlManipulation();
                Cnpj = manipulation.TagSeek(xmlData, "CNPJ", "dest");
            }
            else if (ProcessType == ProcessorEnum.EntryProcCTeSimp)
            {
                Version = manipulation.TagSeekAttribute(xmlData, "infCte", "versao");
                SchemaPath = RegConfig.Instance.EntryDocumentsFolder + "\\schemas\\cte\\" + Version.Replace(".", "");
                XSDName = XsdsNames.procCteSimp.GetDescription() + Version + ".xsd";
                string xmlInfProt = manipulation.TagSeekWithAttribute(xmlData, "infProt");
                AcessKey = (HelperXml.TagIsValid(xmlInfProt, "chCTe")) ? manipulation.TagSeekWithAttribute(xmlInfProt, "chCTe") : manipulation.TagSeekAttribute(xmlData, "infCte", "Id").Replace("CTe", "");

                manipulation = new XmlManipulation();
                Cnpj = manipulation.TagSeek(xmlData, "CNPJ", "dest");
            }
            else if (ProcessType == ProcessorEnum.EntryProcCTeOS)
            {
                Version = manipulation.TagSeekAttribute(xmlData, "infCte", "versao");
                SchemaPath = RegConfig.Instance.EntryDocumentsFolder + "\\schemas\\cte\\" + Version.Replace(".", "");
                // CT-e OS uses the same XSD name prefix as a processed CT-e.
                XSDName = XsdsNames.procCte.GetDescription() + Version + ".xsd";
                string xmlInfProt = manipulation.TagSeekWithAttribute(xmlData, "infProt");
                AcessKey = (HelperXml.TagIsValid(xmlInfProt, "chCTe")) ? manipulation.TagSeekWithAttribute(xmlInfProt, "chCTe") : manipulation.TagSeekAttribute(xmlData, "infCte", "Id").Replace("CTe", "");

                manipulation = new XmlManipulation();
                Cnpj = manipulation.TagSeek(xmlData, "CNPJ", "dest");
            }
            else if (ProcessType == ProcessorEnum.EntryProcCancCTe)
            {
                Version = manipulation.TagSeekAttribute(xmlData, "procCancCTe", "versao");
                SchemaPath = RegConfig.Instance.EntryDocumentsFolder + "\\schemas\\cte\\" + Version.Replace(".", "");
                XSDName = XsdsNames.procCancCte.GetDescription() + Version + ".xsd";
                // Here chCTe is searched in the whole document, not only inside infProt, and Cnpj
                // is not read.
                AcessKey = (HelperXml.TagIsValid(xmlData, "chCTe")) ? manipulation.TagSeekWithAttribute(xmlData, "chCTe") : manipulation.TagSeekAttribute(xmlData, "infCte", "Id").Replace("CTe", "");
            }
            else if (ProcessType == ProcessorEnum.EntrySearchEventsNFe)
            {
                Version = manipulation.TagSeekAttribute(xmlData, "procEventoNFe", "versao");
                SchemaPath = RegConfig.Instance.EntryDocumentsFolder + "\\schemas\\eventosNFe\\" + Version.Replace(".", "");
                XSDName = XsdsNames.procEventoNfe.GetDescription() + Version + ".xsd";
                if (HelperXml.TagIsValid(xmlData, "chNFe"))
                {
                    AcessKey = manipulation.TagSeekWithAttribute(xmlData, "chNFe");
                    tpEmis = AcessKey.Substring(34, 1);
                }
                else
                    AcessKey = manipulation.TagSeekAttribute(xmlData, "infEvento", "Id").Replace("ID", "");

                manipulation = new XmlManipulation();
                // For events, Cnpj comes from CNPJDest inside infEvento rather than from dest.
                Cnpj = manipulation.TagSeek(xmlData, "CNPJDest", "infEvento");
            }
            else if (ProcessType.IsEqualsAny(ProcessorEnum.EntrySearchEventsCTe, ProcessorEnum.EntrySearchEventsCTeOS))
            {
                Version = manipulation.TagSeekAttribute(xmlData, "procEventoCTe", "versao");
                SchemaPath = RegConfig.Instance.EntryDocumentsFolder + "\\schemas\\eventosCTe\\" + Version.Replace(".", "");
                XSDName = XsdsEventNames.procEventoCte.GetDescription() + Version + ".xsd";
                if (HelperXml.TagIsValid(xmlData, "chCTe"))
                {
                    AcessKey = manipulation.TagSeekWithAttribute(xmlData, "chCTe");
                    tpEmis = AcessKey.Substring(34, 1);
                }
                else
                    AcessKey = manipulation.TagSeekAttribute(xmlData, "infEvento", "Id").Replace("ID", "");

                manipulation = new XmlManipulation();
                Cnpj = manipulation.TagSeek(xmlData, "CNPJDest", "infEvento");
            }
            tpAmb = manipulation.TagSeekWithAttribute(xmlData, "tpAmb");

            // The tpEmis tag is read only when the key did not already supply the value.
            if (String.IsNullOrEmpty(tpEmis))
                tpEmis = manipulation.TagSeekWithAttribute(xmlData, "tpEmis");

            // UF is the first two characters of the key, so "35..." gives "35", or "0" when there
            // is no key. GetNFeConnection parses it as an integer.
            UF = String.IsNullOrEmpty(AcessKey) ? "0" : AcessKey.Substring(0, 2);
            CorpName = manipulation.TagSeek(xmlData, "xNome", "emit");

            // Only processed NF-e, CT-e, CT-e OS and simplified CT-e get totals. Events and
            // cancellations keep their current TotalValue and TotalValueDfe.
            switch (ProcessType)
            {
                case ProcessorEnum.EntryProcNFe:
                    TotalValue = Convert.ToDouble(manipulation.TagSeek(xmlData, "vNF", "total"), new CultureInfo("en-US"));
                    TotalValueDfe = TryParseDouble(manipulation.TagSeek(xmlData, "vNFTot", "total"));
                    break;
                case ProcessorEnum.EntryProcCTe:
                case ProcessorEnum.EntryProcCTeOS:
                    TotalValue = Convert.ToDouble(manipulation.TagSeek(xmlData, "vTPrest", "vPrest"), new CultureInfo("en-US"));
                    TotalValueDfe = TryParseDouble(manipulation.TagSeek(xmlData, "vTotDFe", "imp"));
                    break;
                case ProcessorEnum.EntryProcCTeSimp:
                    // Simplified CT-e reads both totals from the total group rather than from
                    // vPrest and imp.
                    TotalValue = Convert.ToDouble(manipulation.TagSeek(xmlData, "vTPrest", "total"), new CultureInfo("en-US"));
                    TotalValueDfe = TryParseDouble(manipulation.TagSeek(xmlData, "vTotDFe", "total"));
                    break;
            }
        }

        /// <summary>
        /// Returns null for blank or unparsable text. NumberStyles.Any with en-US accepts group
        /// separators and signs, so "1,234.50" gives 1234.5.
        /// </summary>
        private double? TryParseDouble(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return null;

            if (double.TryParse(input, NumberStyles.Any, new CultureInfo("en-US"), out double convertedValue))
                return convertedValue;
            else
                return null;
        }

        /// <summary>
        /// Copies the fields of the given item, not of this instance, into a new FileItem.
        /// Reference fields such as JobList point to the same objects as in the source.
        /// </summary>
        public FileItem Clone(FileItem fileItem)
        {
            FileItem cloned = new FileItem();
            cloned.FileName = fileItem.FileName;
            cloned.ProcessType = fileItem.ProcessType;
            cloned.Origin = fileItem.Origin;
            cloned.XmlContent = fileItem.XmlContent;
            cloned.AcessKey = fileItem.AcessKey;
            cloned.UF = fileItem.UF;
            cloned.tpAmb = fileItem.tpAmb;
            cloned.tpEmis = fileItem.tpEmis;
            cloned.Version = fileItem.Version;
            cloned.RejectReason = fileItem.RejectReason;
            cloned.Job = fileItem.Job;
            cloned.InvalidType = fileItem.InvalidType;
            cloned.Email = fileItem.Email;
            cloned.LogDocID = fileItem.LogDocID;
            cloned.LogDocument = fileItem.LogDocument;
            cloned.ProcGenerated = fileItem.ProcGenerated;
            cloned.SchemaPath = fileItem.SchemaPath;
            cloned.XSDName = fileItem.XSDName;
            cloned.CorpName = fileItem.CorpName;
            cloned.TotalValue = fileItem.TotalValue;
            cloned.TotalValueDfe = fileItem.TotalValueDfe;
            cloned.ConnectionId = fileItem.ConnectionId;
            cloned.Cnpj = fileItem.Cnpj;
            cloned.JobList = fileItem.JobList;
            cloned.processId = fileItem.processId;
            cloned.ExtraData = fileItem.ExtraData;

            return cloned;
        }

    }

    internal class CacheEntryInputItem
    {
        public long LogDocId { get; set; }
        public long ProcessId { get; set; }
    }
}
