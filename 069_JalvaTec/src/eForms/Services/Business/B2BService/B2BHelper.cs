using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using log4net;
using JalvaTec.eForms.EPrint.Core.Domain.Formularies;
using JalvaTec.eForms.Services.FDF;
using JalvaTec.eForms.VO.Events;
using JalvaTec.eForms.VO.ExportFileFormat;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Email;
using JalvaTec.Services.Business.Process;
using JalvaTec.Services.Business.Processor.Core;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Manager;
using TorrelioJobVO = JalvaTec.eForms.VO.Job.TorrelioJobVO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.Services.Business.OutputConnection;
using MdfeConnectionVO = JalvaTec.eForms.Services.Business.OutputConnection.MdfeConnectionVO;

namespace JalvaTec.eForms.Services.Business.B2BService
{
    /// <summary>
    /// The B2B steps the processors share: building the authorized (proc) XML a B2B target receives,
    /// reading and checking the B2B addresses, sending, and queueing the B2B processes of a document
    /// (the engine's counterpart of the New core's B2BHelper).
    /// </summary>
    public static partial class B2BHelper
    {
        #region Authorized XML

        /// <summary>Joins a document and its authorization protocol in the proc layout (nfeProc, cteProc, cteOSProc, mdfeProc).</summary>
        public static string GetXmlB2B(string xml, string xmlAut, int jobId, bool simplifiedHeader)
        {
            return GetXmlB2B(xml, xmlAut, simplifiedHeader);
        }

        public static string GetXmlB2B(string xml, string xmlAut, bool simplifiedHeader)
        {
            var doc = XElement.Parse(xml);
            // An XML that already carries its protocol is handed on as it is.
            if (doc.Name.LocalName.EndsWith("Proc"))
                return Finish(doc, simplifiedHeader);

            switch (doc.Name.LocalName)
            {
                case "CTe": return Finish(Proc("cteProc", null, doc, xmlAut, "protCTe"), simplifiedHeader);
                case "CTeOS": return Finish(Proc("cteOSProc", null, doc, xmlAut, "protCTe"), simplifiedHeader);
                case "MDFe": return Finish(Proc("mdfeProc", null, doc, xmlAut, "protMDFe"), simplifiedHeader);
                default: return Finish(Proc("nfeProc", null, FindElement(doc, "NFe"), xmlAut, "protNFe"), simplifiedHeader);
            }
        }

        /// <summary>Joins a cancellation request and its answer (procCancNFe or procCancCTe); cab is the layout version.</summary>
        public static string GetXmlCancB2B(string xml, string retXml, string cab)
        {
            var doc = XElement.Parse(xml);
            if (FindElement(doc, "cancCTe") != null)
                return Finish(Proc("procCancCTe", cab, FindElement(doc, "cancCTe"), retXml, "retCancCTe"), true);
            return Finish(Proc("procCancNFe", cab, FindElement(doc, "cancNFe"), retXml, "retCancNFe"), true);
        }

        /// <summary>Joins a number-range nullification request and its answer (procInutNFe or procInutCTe).</summary>
        public static string GetXmlProcNullify(string xml, string retXml, string cab)
        {
            var doc = XElement.Parse(xml);
            if (FindElement(doc, "inutCTe") != null)
                return Finish(Proc("procInutCTe", cab, FindElement(doc, "inutCTe"), retXml, "retInutCTe"), true);
            return Finish(Proc("procInutNFe", cab, FindElement(doc, "inutNFe"), retXml, "retInutNFe"), true);
        }

        /// <summary>The NFe event layout; CTe and MDFe events handed here (Cold sends) go to their own.</summary>
        public static string GetXmlEventB2BNFe(string eventXml, string retEventXml, string cab = "")
        {
            var doc = XElement.Parse(eventXml);
            if (FindElement(doc, "eventoCTe") != null)
                return GetXmlEventB2BCTe(eventXml, retEventXml, cab);
            if (FindElement(doc, "eventoMDFe") != null)
                return GetXmlEventB2BMDFe(eventXml, retEventXml, cab);
            return Finish(Proc("procEventoNFe", cab, FindElement(XElement.Parse(eventXml), "evento"), retEventXml, "retEvento"), true);
        }

        public static string GetXmlEventB2BCTe(string eventXml, string retEventXml, string cab)
        {
            return Finish(Proc("procEventoCTe", cab, FindElement(XElement.Parse(eventXml), "eventoCTe"), retEventXml, "retEventoCTe"), true);
        }

        public static string GetXmlEventB2BMDFe(string eventXml, string retEventXml, string cab)
        {
            return Finish(Proc("procEventoMDFe", cab, FindElement(XElement.Parse(eventXml), "eventoMDFe"), retEventXml, "retEventoMDFe"), true);
        }

        /// <summary>The authorized XML of an event process (its document and returned event) in the layout of the job's kind.</summary>
        public static string GetEventProcXml(NewProcessVO process, TorrelioJobVO job, OutputConnectionVO output)
        {
            if (job.kind == (int)TorrelioJobType.CTe)
                return GetXmlEventB2BCTe(process.Document, process.AutXml, (output as CteConnectionVO)?.CabEvents);
            if (job.kind == (int)TorrelioJobType.MDFe)
                return GetXmlEventB2BMDFe(process.Document, process.AutXml, (output as MdfeConnectionVO)?.CabEvents);
            return GetXmlEventB2BNFe(process.Document, process.AutXml, (output as NfeConnectionVO)?.CabEvents);
        }

        /// <summary>
        /// Builds root (in the document's namespace, versao = cab or else the document's own) holding the
        /// document and the first retTag element of the answer.
        /// </summary>
        private static XElement Proc(string root, string cab, XElement document, string retXml, string retTag)
        {
            if (document == null)
                throw new ArgumentException("O XML não contém o documento esperado para " + root);
            var answer = XElement.Parse(retXml);
            var ret = FindElement(answer, retTag);
            string version = string.IsNullOrEmpty(cab) ? (string)document.Attribute("versao") : cab;
            // An answer handed alone goes back in its retTag element, in the document's namespace: the protocol's infProt
            // (as the archive viewer's XML reader extracts it; the document's layout version) or the returned infEvento
            // the event lots keep as the event's answer.
            if (ret == null && (answer.Name.LocalName == "infProt" || answer.Name.LocalName == "infEvento"))
            {
                foreach (var element in answer.DescendantsAndSelf().Where(e => e.Name.Namespace == XNamespace.None))
                    element.Name = document.Name.Namespace + element.Name.LocalName;
                string layout = answer.Name.LocalName == "infEvento" ? version
                    : (string)document.Attribute("versao") ?? document.Elements().Select(e => (string)e.Attribute("versao")).FirstOrDefault();
                ret = new XElement(document.Name.Namespace + retTag, new XAttribute("versao", layout ?? string.Empty), answer);
            }
            if (ret == null)
                throw new ArgumentException("O XML de retorno não contém " + retTag);
            return new XElement(document.Name.Namespace + root, new XAttribute("versao", version ?? string.Empty), document, ret);
        }

        private static XElement FindElement(XElement root, string localName)
        {
            return root.DescendantsAndSelf().FirstOrDefault(e => e.Name.LocalName == localName);
        }

        // The full header carries the XML declaration; the simplified one starts at the root tag.
        private static string Finish(XElement root, bool simplifiedHeader)
        {
            string body = root.ToString(SaveOptions.DisableFormatting);
            return simplifiedHeader ? body : "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + body;
        }

        #endregion

        #region Addresses and sending

        /// <summary>Keeps the well-formed addresses of a comma-separated list, comma-separated again; empty when none is.</summary>
        public static string CheckFieldMailAddress(string emails)
        {
            if (string.IsNullOrWhiteSpace(emails))
                return string.Empty;
            var valid = new List<string>();
            foreach (var item in emails.Split(',').Select(x => x.Trim()).Where(x => x.Length > 0))
            {
                try
                {
                    var address = new MailAddress(item);
                    if (address.Address == item)
                        valid.Add(item);
                }
                catch (FormatException)
                {
                }
            }
            return string.Join(",", valid);
        }

        /// <summary>The addresses of the e-mail B2B tags (Type email, E-Mail or none) of dadosAdic, joined with ';'.</summary>
        public static string GetEmailsFromDadosAdic(string additionalDataXml)
        {
            string emails = string.Empty;
            if (string.IsNullOrEmpty(additionalDataXml))
                return emails;
            var dadosAdic = FindElement(XElement.Parse(additionalDataXml), "dadosAdic");
            if (dadosAdic == null)
                return emails;
            foreach (var b2b in dadosAdic.Elements().Where(e => e.Name.LocalName == "B2B"))
            {
                var typeElement = b2b.Elements().FirstOrDefault(e => e.Name.LocalName == "Type");
                string type = (typeElement?.Value ?? string.Empty).ToLower().Replace("-", "");
                if (string.IsNullOrEmpty(type) || type == "email")
                {
                    string value = typeElement == null ? b2b.Value : string.Concat(b2b.Nodes().OfType<XText>().Select(t => t.Value)).Trim();
                    emails = emails.Length > 0 ? emails + ";" + value : value;
                }
            }
            return emails;
        }

        /// <summary>Sends once; a failure comes back in exception instead of being thrown.</summary>
        public static bool TrySend(SmtpClient client, MailMessage message, out Exception exception)
        {
            try
            {
                // The senders clear BodyEncoding (.NET then takes the text's own); Mono's MailMessage can't send without one.
                if (message.BodyEncoding == null && message.Body != null)
                    message.BodyEncoding = message.Body.All(c => c < 128) ? Encoding.ASCII : Encoding.UTF8;
                client.Send(message);
                exception = null;
                return true;
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>The e-mail account the job sends its B2B through.</summary>
        public static EmailAccountVO GetB2BEmailAccount(int jobId)
        {
            var emailService = (IEmailService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Email);
            return emailService.FindTorrelioJobEmailAccount(jobId);
        }

        #endregion

        #region B2B processes

        /// <summary>
        /// Queues the B2B processes of a document or event: an e-mail one when dadosAdic has B2B tags
        /// (or, for documents, infCpl a "B2B:\" marker) and the job has an e-mail account, and a directory
        /// one when B2BDirectory (or, for documents, B2BPDFDirectory) is given. With a list the new
        /// processes join the caller's transaction; without one they are stored at once.
        /// </summary>
        public static void CreateB2BProcess(string documentXml, string additionalDataXml, NewProcessVO baseProcess, bool events, List<DAOMethodInvocationItem> sameTransactionMethods, ILog log)
        {
            CreateB2BProcess(documentXml, additionalDataXml, baseProcess, events, sameTransactionMethods, log, null);
        }

        /// <summary>As above; the job's own B2B e-mail account, when it has one, spares the lookup.</summary>
        public static void CreateB2BProcess(string documentXml, string additionalDataXml, NewProcessVO baseProcess, bool events, List<DAOMethodInvocationItem> sameTransactionMethods, ILog log, TorrelioJobVO job)
        {
            log.Debug("Iniciando criação do processo de B2B");
            additionalDataXml = RemoveEmptyTags(additionalDataXml);

            bool hasDirectory = HasTag(additionalDataXml, "B2BDirectory") || (!events && HasTag(additionalDataXml, "B2BPDFDirectory"));
            bool createProcess = hasDirectory;
            if (!hasDirectory)
            {
                // Sem conta de e-mail no job, não deverá ser criado o processo.
                if (((job as TORRELIOEletronicJobVO)?.B2BEmailAccount ?? GetB2BEmailAccount(baseProcess.JobID)) == null)
                    return;

                if (GetEmailsFromDadosAdic(additionalDataXml).Length > 0)
                    createProcess = true;
                else if (!events)
                {
                    // Se não foi buscado em AdditionalData, tente encontrar pelo email no infCpl.
                    var infCpl = string.IsNullOrEmpty(documentXml) ? null : FindElement(XElement.Parse(documentXml), "infCpl");
                    if (infCpl == null)
                        return;
                    createProcess = infCpl.Value.Contains(@"B2B:\");
                }
            }

            if (createProcess)
            {
                if (additionalDataXml.Contains("<B2B>") || additionalDataXml.Contains("<B2B "))
                    CreateB2BProcess(baseProcess, events ? ProcessorEnum.B2BEvent : ProcessorEnum.B2B, sameTransactionMethods, log);

                if (additionalDataXml.Contains("<B2BDirectory>") || additionalDataXml.Contains("<B2BPDFDirectory>"))
                    CreateB2BProcess(baseProcess, events ? ProcessorEnum.B2BEventDirectory : ProcessorEnum.B2BDirectory, sameTransactionMethods, log);
            }

            log.Debug("Finalizando criação do processo de B2B");
        }

        /// <summary>A new process of the given kind, not yet processed, over the base process's job, document and data.</summary>
        private static void CreateB2BProcess(NewProcessVO baseProcess, ProcessorEnum processType, List<DAOMethodInvocationItem> sameTransactionMethods, ILog log)
        {
            var process = new NewProcessVO
            {
                ProcessorType = processType,
                Status = NewProcessStatus.NotProcessed,
                JobID = baseProcess.JobID,
                ConnectionID = baseProcess.ConnectionID,
                LogDocId = baseProcess.LogDocId,
                ProcessDataID = baseProcess.ProcessDataID,
                RegistryProcessID = baseProcess.RegistryProcessID,
                PrinterID = baseProcess.PrinterID,
                FileName = baseProcess.FileName,
                DocumentKey = baseProcess.DocumentKey,
                EventID = baseProcess.EventID,
                EventType = baseProcess.EventType,
                EventSequentialNumber = baseProcess.EventSequentialNumber
            };

            log.DebugFormat("Criando processo de {0} para o documento com logDocId {1}", process.ProcessorType, process.LogDocId);

            var item = new DAOMethodInvocationItem(DAOMethod.AddProcess, process);
            if (sameTransactionMethods != null)
                sameTransactionMethods.Add(item);
            else
                ((IProcessService)ServiceFactory.Instance.Factory.GetService(ServiceConst.Process)).InvokeDAOMethods(new List<DAOMethodInvocationItem> { item });
        }

        private static bool HasTag(string xml, string tag)
        {
            return !string.IsNullOrEmpty(xml) && FindElement(XElement.Parse(xml), tag) != null;
        }

        private static string RemoveEmptyTags(string xml)
        {
            if (string.IsNullOrEmpty(xml))
                return string.Empty;
            var root = XElement.Parse(xml);
            root.Descendants().Where(e => !e.HasElements && string.IsNullOrWhiteSpace(e.Value)).ToList().ForEach(e => e.Remove());
            return root.ToString(SaveOptions.DisableFormatting);
        }

        #endregion

        #region Dynamic data

        // "[tag]" in a subject, body or file name mask stands for the value of the tag of that name
        // (letter case ignored) in the XML: the first element without children, else the first
        // attribute, e.g. [nNF], [chNFe], [Id]. With several XMLs the distinct values are joined
        // with ", "; a tag no XML holds stays as written.
        private static readonly Regex DynamicTag = new Regex(@"\[(\w+)\]");

        public static string ReplaceDynamicData(this string text, params string[] xmls)
        {
            if (string.IsNullOrEmpty(text) || xmls == null)
                return text;
            var documents = xmls.Select(ParseOrNull).Where(x => x != null).ToList();
            return DynamicTag.Replace(text, match =>
            {
                var values = documents.Select(x => DynamicValue(x, match.Groups[1].Value)).Where(x => x != null).Distinct().ToList();
                return values.Count == 0 ? match.Value : string.Join(", ", values);
            });
        }

        public static string ReplaceDynamicDataForEvent(this string text, params string[] xmls)
        {
            return ReplaceDynamicData(text, xmls);
        }

        public static string ReplaceDynamicDataForEvent(string text, B2BDataVO b2bData)
        {
            return ReplaceDynamicData(text, b2bData.ProcXML ?? b2bData.XML);
        }

        public static string ReplaceDynamicDataForNullify(this string text, params string[] xmls)
        {
            return ReplaceDynamicData(text, xmls);
        }

        public static string ReplaceDynamicDataForB2BBoleto(string text, List<string> procXmls)
        {
            return ReplaceDynamicData(text, procXmls?.ToArray());
        }

        public static void ReplaceDynamicData(MailMessage message, params string[] xmls)
        {
            message.Subject = ReplaceDynamicData(message.Subject, xmls);
            // An unset body reads "" on .NET and null on Mono; the senders test the body's text next.
            message.Body = ReplaceDynamicData(message.Body ?? string.Empty, xmls);
        }

        public static void ReplaceDynamicDataGmail(MimeKit.MimeMessage message, params string[] xmls)
        {
            message.Subject = ReplaceDynamicData(message.Subject, xmls);
            if (message.Body is MimeKit.TextPart textPart)
                textPart.Text = ReplaceDynamicData(textPart.Text, xmls);
        }

        public static void ReplaceDynamicDataForGraphApi(Microsoft.Graph.Message message, params string[] xmls)
        {
            message.Subject = ReplaceDynamicData(message.Subject, xmls);
            if (message.Body != null)
                message.Body.Content = ReplaceDynamicData(message.Body.Content, xmls);
        }

        private static XElement ParseOrNull(string xml)
        {
            if (string.IsNullOrWhiteSpace(xml))
                return null;
            try
            {
                return XElement.Parse(xml);
            }
            catch (System.Xml.XmlException)
            {
                return null;
            }
        }

        private static string DynamicValue(XElement root, string tag)
        {
            var element = root.DescendantsAndSelf().FirstOrDefault(e => !e.HasElements && string.Equals(e.Name.LocalName, tag, StringComparison.OrdinalIgnoreCase));
            if (element != null)
                return element.Value;
            var attribute = root.DescendantsAndSelf().Attributes().FirstOrDefault(a => string.Equals(a.Name.LocalName, tag, StringComparison.OrdinalIgnoreCase));
            return attribute?.Value;
        }

        #endregion

        #region Additional data, file names and extra documents

        /// <summary>
        /// Adds the job's copy addresses (B2BCopyEmails, ';'-separated) as B2B elements of every
        /// FileType the additional data already sends to; without B2B elements (recipients in infCpl)
        /// it stays as it is.
        /// </summary>
        public static string GetB2BCopyEmails(string extraDoc, TorrelioJobVO job)
        {
            if (string.IsNullOrWhiteSpace(extraDoc) || string.IsNullOrWhiteSpace(job?.B2BCopyEmails))
                return extraDoc;
            var doc = XDocument.Parse(extraDoc);
            var b2bElements = doc.Descendants().Where(e => e.Name.LocalName == "B2B").ToList();
            if (b2bElements.Count == 0)
                return extraDoc;
            var copies = job.B2BCopyEmails.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
            foreach (var fileType in b2bElements.Select(e => (string)e.Attribute("FileType")).Distinct().ToList())
            {
                var last = b2bElements.Last(e => (string)e.Attribute("FileType") == fileType);
                foreach (var copy in copies)
                {
                    var element = new XElement(last.Name, copy);
                    if (fileType != null)
                        element.SetAttributeValue("FileType", fileType);
                    last.AddAfterSelf(element);
                    last = element;
                }
            }
            return doc.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// The additional data of one FileType group: the B2B elements of the group in place of all
        /// B2B elements, and the group's number as fileId on the root.
        /// </summary>
        public static string CreateNewAdditionalDataXml(IGrouping<string, XElement> group, int fileId, XDocument dadosAdicXml)
        {
            var doc = new XDocument(dadosAdicXml);
            doc.Descendants().Where(e => e.Name.LocalName == "B2B").ToList().ForEach(e => e.Remove());
            var dadosAdic = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "dadosAdic") ?? doc.Root;
            foreach (var element in group.Where(e => e.Name.LocalName == "B2B"))
                dadosAdic.Add(new XElement(element));
            doc.Root.SetAttributeValue("fileId", fileId);
            return doc.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// A file name from the export format's masks: the authorization mask for documents, the
        /// cancellation (tpEvento 110111) or event mask for events (with ".xml"), the other-documents
        /// mask for slips (no extension, the caller adds ".pdf"); without an XML, the document key.
        /// </summary>
        public static string GetJobFileNameCustom(ProcessorEnum processType, string procXml, string documentKey, ExportFileFormatVO exportFileFormat)
        {
            var config = exportFileFormat.Config;
            var root = ParseOrNull(procXml);
            string extension = processType == ProcessorEnum.B2BTicket ? string.Empty : ".xml";
            if (root == null)
                return documentKey + extension;
            switch (processType)
            {
                case ProcessorEnum.B2BTicket:
                    return config.DocsName.ReplaceDynamicData(procXml);
                case ProcessorEnum.B2BEvent:
                case ProcessorEnum.B2BEventDirectory:
                    return (DynamicValue(root, "tpEvento") == "110111" ? config.CancellationName : config.EventName).ReplaceDynamicData(procXml) + extension;
                default:
                    return config.AuthorizationName.ReplaceDynamicData(procXml) + extension;
            }
        }

        /// <summary>
        /// The name of the B2B XML: from the job's export format when it has one, else the Id of the
        /// document or event and its proc layout, e.g. NFe3519..._procNFe.xml.
        /// </summary>
        public static string GetFileName(B2BDataVO b2bData)
        {
            if (b2bData.Job?.ExportFileFormat != null)
                return GetJobFileNameCustom(b2bData.IsEvent ? ProcessorEnum.B2BEvent : ProcessorEnum.B2B, b2bData.ProcXML, b2bData.DocumentKey, b2bData.Job.ExportFileFormat);

            var root = XElement.Parse(b2bData.ProcXML);
            var inf = root.DescendantsAndSelf().FirstOrDefault(e => e.Name.LocalName.StartsWith("inf") && e.Attribute("Id") != null);
            string id = (string)inf?.Attribute("Id") ?? b2bData.DocumentKey;
            string layout = b2bData.IsEvent || inf == null ? root.Name.LocalName : "proc" + inf.Name.LocalName.Substring(3);
            return id + "_" + layout + ".xml";
        }

        /// <summary>The delivery receipt image (ComprovanteEntrega of the event's additional data), named after the event file.</summary>
        public static List<EventExtraDocVO> GetEventExtraDocs(NewProcessVO process, TorrelioJobVO job, string fileName)
        {
            var extraDocs = new List<EventExtraDocVO>();
            if (string.IsNullOrWhiteSpace(process.ExtraDoc))
                return extraDocs;
            string image = XDocument.Parse(process.ExtraDoc).Descendants().FirstOrDefault(e => e.Name.LocalName == "ComprovanteEntrega")?.Value;
            if (!string.IsNullOrWhiteSpace(image))
                extraDocs.Add(new EventExtraDocVO { FileBase64 = image.Trim(), FileExtension = "jpg", FileName = Path.GetFileNameWithoutExtension(fileName) });
            return extraDocs;
        }

        #endregion

        #region Exit registration (checkout) XML

        /// <summary>Joins an exit registration and its answer (procRegSaida).</summary>
        public static string GetXmlCheckoutB2BNFe(string xml, string retXml, string cab)
        {
            var doc = XElement.Parse(xml);
            return Finish(Proc("procRegSaida", cab, FindElement(doc, "regSaida") ?? doc, retXml, "retRegSaida"), true);
        }

        /// <summary>Joins an exit registration cancellation and its answer (procCancRegSaida).</summary>
        public static string GetXmlCancCheckoutB2BNFe(string xml, string retXml, string cab)
        {
            var doc = XElement.Parse(xml);
            return Finish(Proc("procCancRegSaida", cab, FindElement(doc, "cancRegSaida") ?? doc, retXml, "infCanc"), true);
        }

        #endregion

        #region PDF

        /// <summary>
        /// Queues the B2B directory process of a document whose additional data names a
        /// B2BPDFDirectory (contingency documents get their PDF saved once printed).
        /// </summary>
        public static void CreateB2BPDFDirectory(string extraDoc, NewProcessVO process, List<DAOMethodInvocationItem> sameTransactionMethods, ILog log, TorrelioJobVO job)
        {
            if (!HasTag(extraDoc, "B2BPDFDirectory"))
                return;
            log.DebugFormat("Criando processo de B2B em diretório do job {0} para o documento {1}", job?.jobName, process.DocumentKey);
            CreateB2BProcess(process, ProcessorEnum.B2BDirectory, sameTransactionMethods, log);
        }

        /// <summary>
        /// Writes the PDF of the print data into directory (the temporary folder when none) and
        /// returns its path; empty when the print data yields no page. The B2B PDF is named after
        /// the B2B XML when the job asks for short names, else with a random number and the key.
        /// Cancelled, closed and forbidden documents are stamped as such.
        /// </summary>
        public static string CreatePDFFile(string documentKey, string xmlData, TORRELIOEletronicJobVO job, B2BDataVO b2bData, bool forB2B,
            string directory = null, bool enableCancValue = false, bool enableEncerrValue = false, bool enableForbiddenValue = false)
        {
            var stamps = new List<string>();
            if (enableCancValue) stamps.Add("CANCELADO");
            if (enableEncerrValue) stamps.Add("ENCERRADO");
            if (enableForbiddenValue) stamps.Add("DENEGADO");

            byte[] pdf = RenderPdf(xmlData, job, stamps);
            if (pdf == null)
                return string.Empty;

            string fileName = forB2B && b2bData != null && job.SendPdfB2bShortName
                ? GetFileName(b2bData) + ".pdf"
                : string.Format("{0}_{1}.pdf", BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0), documentKey);
            string path = Path.Combine(string.IsNullOrEmpty(directory) ? Path.GetTempPath() : directory, fileName);
            File.WriteAllBytes(path, pdf);
            return path;
        }

        /// <summary>The PDF of a slip e-mail's print data (an NFe or the slips); null when it yields no page.</summary>
        public static byte[] CreatePDFFileForB2BBoleto(string documentKey, string xmlData, TORRELIOEletronicJobVO job)
        {
            return RenderPdf(xmlData, job, new List<string>());
        }

        /// <summary>
        /// Fills each form of the print data: a PDF form is taken as it is, an XML form's registers
        /// go into its mask (the form named by path, or the job's formulary of that name) through
        /// EPrint's PDF generation; the pages are joined and stamped.
        /// </summary>
        private static byte[] RenderPdf(string xmlData, TorrelioJobVO job, List<string> stamps)
        {
            if (string.IsNullOrWhiteSpace(xmlData))
                return null;

            var pages = new List<byte[]>();
            var generator = new JalvaTec.eForms.EPrint.Core.Services.GeneratePdfService();
            foreach (var group in new FdfGenerator(xmlData).FormularyGroups())
            {
                foreach (var form in group.Formularies)
                {
                    if (form.ContentType == FormularyContentTypeEnum.Pdf)
                    {
                        if (!string.IsNullOrWhiteSpace(form.PdfBase64))
                            pages.Add(Convert.FromBase64String(form.PdfBase64));
                        continue;
                    }

                    byte[] mask = GetMask(form.Name, job);
                    if (mask == null)
                        continue;

                    var pdf = generator.GeneratePdf(mask, form.GetRegistersTable() ?? new System.Data.DataTable(), null, form.Name);
                    if (pdf.Sucess)
                        pages.Add(Flatten(pdf.Value));
                }
            }

            if (pages.Count == 0)
                return null;

            byte[] joined;
            using (var merged = new MemoryStream())
            {
                var document = new Document();
                var copy = new PdfCopy(document, merged);
                document.Open();
                foreach (var page in pages)
                {
                    var reader = new PdfReader(page);
                    for (int i = 1; i <= reader.NumberOfPages; i++)
                        copy.AddPage(copy.GetImportedPage(reader, i));
                }
                document.Close();
                joined = merged.ToArray();
            }

            if (stamps.Count == 0)
                return joined;

            using (var output = new MemoryStream())
            {
                var reader = new PdfReader(joined);
                var stamper = new PdfStamper(reader, output);
                foreach (var stamp in stamps)
                    Stamp(reader, stamper, stamp);
                stamper.Close();
                reader.Close();
                return output.ToArray();
            }
        }

        // The filled fields become page content: the joined file keeps no form.
        private static byte[] Flatten(byte[] pdf)
        {
            using (var output = new MemoryStream())
            {
                var reader = new PdfReader(pdf);
                var stamper = new PdfStamper(reader, output) { FormFlattening = true };
                stamper.Close();
                reader.Close();
                return output.ToArray();
            }
        }

        private static byte[] GetMask(string formName, TorrelioJobVO job)
        {
            if (string.IsNullOrWhiteSpace(formName))
                return null;
            if (File.Exists(formName))
                return File.ReadAllBytes(formName);
            string name = Path.GetFileNameWithoutExtension(formName);
            string path = FormularyPaths(job?.Formulary).FirstOrDefault(p => string.Equals(Path.GetFileNameWithoutExtension(p), name, StringComparison.OrdinalIgnoreCase) && File.Exists(p));
            return path == null ? null : File.ReadAllBytes(path);
        }

        private static IEnumerable<string> FormularyPaths(IEnumerable<JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.FormularyDefault> formularies)
        {
            if (formularies == null)
                yield break;
            foreach (var formulary in formularies)
            {
                foreach (var path in new[] { formulary.Path, formulary.PathLandscape, formulary.PathContingency, formulary.PathContingencyLandscape,
                    formulary.PathWithoutDeliveryOrWithdraw, formulary.PathWithoutDeliveryOrWithdrawLandscape, formulary.PathVerso, formulary.PathContingencyVerso })
                {
                    if (!string.IsNullOrWhiteSpace(path))
                        yield return path;
                }
                foreach (var path in FormularyPaths(formulary.Formularies))
                    yield return path;
            }
        }

        private static void Stamp(PdfReader reader, PdfStamper stamper, string text)
        {
            var font = BaseFont.CreateFont(BaseFont.HELVETICA_BOLD, BaseFont.WINANSI, false);
            for (int i = 1; i <= reader.NumberOfPages; i++)
            {
                var size = reader.GetPageSizeWithRotation(i);
                var content = stamper.GetOverContent(i);
                content.BeginText();
                content.SetFontAndSize(font, 72);
                content.SetGrayFill(0.75f);
                content.ShowTextAligned(Element.ALIGN_CENTER, text, size.Width / 2, size.Height / 2, 45);
                content.EndText();
            }
        }

        #endregion
    }
}
