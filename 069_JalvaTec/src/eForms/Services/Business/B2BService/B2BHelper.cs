using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Xml.Linq;
using log4net;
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
    public static class B2BHelper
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
            var ret = FindElement(XElement.Parse(retXml), retTag);
            if (ret == null)
                throw new ArgumentException("O XML de retorno não contém " + retTag);
            string version = string.IsNullOrEmpty(cab) ? (string)document.Attribute("versao") : cab;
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
    }
}
