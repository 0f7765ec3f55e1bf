/*
 * Builds, checks, signs and reshapes CT-e XML as strings. It covers send, cancel, nullify, EPEC
 * and event requests, the synthetic return messages handed to the ERP, the proc wrappers that pair
 * a request with its return, QR code links, delivery-receipt hashes and print-form data files.
 * Most methods parse with XDocument and assemble output by string concatenation, and several share
 * fixed layouts: GetInutIDCTe builds the Id that IsValidCTeNullifyID, CreateXmlInutCTe and
 * GetCompleteXmlInutCTe compare or slice by offsets. The only instance state is QrCodeCTeURL,
 * which AddQRCodeLink sets before GenerateQRCodeForCTe reads it under lockObject; status and
 * messages are recorded through _pool services called via _databaseAccessFacade.
 */
using log4net;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using JalvaTec.eForms.DataServices.XmlData.DocumentObjects.Events.CTe;
using JalvaTec.eForms.New.Core.Business.Impl.Cache;
using JalvaTec.eForms.New.Core.Business.Impl.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.New.Core.Business.Model.VO;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection.TORRELIOLinkComponent;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Util;
using JalvaTec.eForms.New.ICTeServices.Interfaces.Util;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.Security;
using JalvaTec.Services.Util;
using JalvaTec.Util.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace JalvaTec.eForms.New.CTeServices.Util
{
    /// <summary>
    /// Implements IXmlHelperCTe on top of XmlHelper; nearly every method takes and returns XML as
    /// strings, or edits an XDocument in place, so callers must pass well-formed text, and the
    /// methods without a try block let XDocument.Parse exceptions propagate.
    /// </summary>
    public class XmlHelperCTe : XmlHelper, IXmlHelperCTe
    {
        /// <summary>
        /// Read by CstatCompability to decide whether the incoming XML is a cancel event.
        /// </summary>
        private IEventsHelperCTe _eventsHelperCTe = null;
        /// <summary>
        /// Per-instance monitor for GenerateQRCodeForCTe: two threads sharing one helper build and
        /// insert their QR links one at a time, while separate instances do not block each other.
        /// </summary>
        private object lockObject = new object();

        /// <summary>
        /// Base URL of the QR code link; GenerateQRCodeLink appends the key and ambient query to
        /// it, and AddQRCodeLink overwrites it from the chosen connection's cteQrcode before each
        /// generation.
        /// </summary>
        public string QrCodeCTeURL { get; set; }

        /// <summary>
        /// Closing tag of an enviCTe batch, for callers that assemble a batch by concatenating
        /// documents and then append this footer.
        /// </summary>
        public string CTeBatchFooter { get { return "</enviCTe>"; } }

        /// <summary>
        /// Normalises the escaping of every /V(...) value in FDF text: backslash escapes on
        /// parentheses are first undone across the whole text, then each value is re-escaped and a
        /// trailing unpaired backslash is doubled, so no value ends with a backslash that would
        /// escape the closing ')'.
        /// </summary>
        public string ReplaceFDFCSTAndTpDocValues(string fdf, string xmlCTe)
        {
            // Escaped backslashes are parked under a placeholder first, so the next two
            // replacements only undo '\(' and '\)' and never split a '\\' pair; the placeholder is
            // turned back into '\\' right after.
            fdf = fdf.Replace(@"\\", "_Barras_");
            fdf = fdf.Replace(@"\(", "(");
            fdf = fdf.Replace(@"\)", ")");
            fdf = fdf.Replace("_Barras_", @"\\");
            // Visits each '/V(' marker in turn; the search for the next one starts one character
            // past the current marker.
            for (int start = fdf.IndexOf("/V("); start > -1; start = fdf.IndexOf("/V(", start + 1))
            {
                // The value runs from just after '/V(' to the next ') >>'; if no such closing text
                // follows, IndexOf gives -1, the length goes negative and Substring throws
                // ArgumentOutOfRangeException.
                string tmp1 = fdf.Substring(start + 3, fdf.IndexOf(") >>", start) - (start + 3));
                string tmp2 = tmp1;

                // Parentheses are escaped only when the value holds no escaped one already, e.g.
                // 'a(b)' becomes 'a\(b\)'.
                if (!tmp1.Contains(@"\(") && !tmp1.Contains(@"\)"))
                {
                    tmp2 = tmp2.Replace("(", @"\(");
                    tmp2 = tmp2.Replace(")", @"\)");
                }

                // A value that is exactly one backslash is doubled so it cannot escape the closing
                // parenthesis.
                if (tmp2 == @"\")
                    tmp2 += @"\";
                // A value ending in one unpaired backslash gets a second one, e.g. 'ab\' becomes
                // 'ab\\'; the Length > 1 test keeps Substring(Length - 2) in range.
                if (tmp2.Length > 1)
                    if (tmp2.EndsWith(@"\") && tmp2.Substring(tmp2.Length - 2, 1) != @"\")
                        tmp2 += @"\";
                // Same rule for a run of exactly three trailing backslashes, e.g. 'x\\\' becomes
                // 'x\\\\', leaving an even count; Length > 3 keeps Substring(Length - 4) in range.
                if (tmp2.Length > 3)
                    if (tmp2.EndsWith(@"\\\") && tmp2.Substring(tmp2.Length - 4, 1) != @"\")
                        tmp2 += @"\";

                // Every occurrence of the original '/V(value) >>' text is replaced, so identical
                // values elsewhere in the FDF are rewritten in the same pass.
                fdf = fdf.Replace("/V(" + tmp1 + ") >>", "/V(" + tmp2 + ") >>");
            }
            return fdf;
        }

        /// <summary>
        /// Rebuilds a namespace-free infProt fragment from an authorization or status-query
        /// response, copying a fixed list of fields in a fixed order; CreateProcCTe can then wrap
        /// such a fragment in protCTe.
        /// </summary>
        public string GetRetReceptionPatternCTe(string autXml)
        {
            StringBuilder locRetXml = new StringBuilder();
            // The response text goes through RemoveNamespaceFromXml before parsing, and the
            // fragment built below carries no xmlns either.
            autXml = RemoveNamespaceFromXml(autXml);
            XDocument autXmlDocument = XDocument.Parse(autXml);

            XElement protCte = autXmlDocument.Root;
            // A status-query response (retConsSitCTe) holds the data one level down, under
            // protCTe/infProt; any other response is read from its root element.
            if (autXml.Contains("retConsSitCTe") && autXml.Contains("infProt"))
                protCte = autXmlDocument.FindElement("protCTe").FindChild("infProt");

            // When no usable Id is read, a bare <infProt> is written instead of one with an empty
            // Id attribute.
            String idInf = protCte.Attributes("Id").FirstOrDefault().ValueOrDefault();

            if (!string.IsNullOrWhiteSpace(idInf))
                locRetXml.Append("<infProt Id=\"" + idInf + "\">");
            else
                locRetXml.Append("<infProt>");

            locRetXml.Append("<tpAmb>" + protCte.FindChild("tpAmb").ValueOrDefault() + "</tpAmb>");
            locRetXml.Append("<verAplic>" + protCte.FindChild("verAplic").ValueOrDefault() + "</verAplic>");
            locRetXml.Append("<chCTe>" + protCte.FindChild("chCTe").ValueOrDefault() + "</chCTe>");
            locRetXml.Append("<dhRecbto>" + protCte.FindChild("dhRecbto").ValueOrDefault() + "</dhRecbto>");
            locRetXml.Append("<nProt>" + protCte.FindChild("nProt").ValueOrDefault() + "</nProt>");
            locRetXml.Append("<digVal>" + protCte.FindChild("digVal").ValueOrDefault() + "</digVal>");
            locRetXml.Append("<cStat>" + protCte.FindChild("cStat").ValueOrDefault() + "</cStat>");
            // Line breaks inside xMotivo (\r\n, \r or \n) become single spaces, so a multi-line
            // reason ends up on one line.
            locRetXml.Append("<xMotivo>" + Regex.Replace(protCte.FindChild("xMotivo").ValueOrDefault(), @"\r\n?|\n", " ") + "</xMotivo>");
            locRetXml.Append("</infProt>");

            return locRetXml.ToString();
        }

        /// <summary>
        /// Overload for responses that lack the key: when the text has neither infProt nor chCTe
        /// but does close a cUF element, a &lt;chCTe&gt; with the given key is spliced in right
        /// after &lt;/cUF&gt;, so the rebuilt infProt carries the key.
        /// </summary>
        public string GetRetReceptionPatternCTe(string autXml, string chCTe)
        {
            if (!autXml.Contains("infProt") && !autXml.Contains("chCTe") && autXml.Contains("</cUF>"))
                autXml = autXml.Replace("</cUF>", "</cUF><chCTe>" + chCTe + "</chCTe>");
            return GetRetReceptionPatternCTe(autXml);
        }

        /// <summary>
        /// Rebuilds a retCancCTe message in the CT-e namespace with the given version, from a
        /// cancel response or from the infCanc part of a status query.
        /// </summary>
        public string GetRetCancPatternCTe(string autXml, string cabVersionCanc)
        {
            StringBuilder locRetXml = new StringBuilder();
            XDocument autXmlDocument = XDocument.Parse(autXml);

            XElement locCanc = autXmlDocument.Root;
            // For a status-query response only its infCanc element is read; any other response is
            // read from its root.
            if (autXml.Contains("retConsSitCTe") && autXml.Contains("infCanc"))
                locCanc = autXmlDocument.FindElement("infCanc");

            locRetXml.Append("<retCancCTe xmlns=\"http://www.portalfiscal.inf.br/cte\"");
            locRetXml.Append(" versao=\"" + cabVersionCanc + "\">");
            // The Id is read with .Value straight off FirstOrDefault, so an element without an Id
            // attribute throws NullReferenceException here instead of giving a bare tag.
            locRetXml.Append("<infCanc Id=\"" + locCanc.Attributes("Id").FirstOrDefault().Value + "\">");
            locRetXml.Append("<tpAmb>" + locCanc.FindChild("tpAmb").ValueOrDefault() + "</tpAmb>");
            locRetXml.Append("<cUF>" + locCanc.FindChild("cUF").ValueOrDefault() + "</cUF>");
            locRetXml.Append("<verAplic>" + locCanc.FindChild("verAplic").ValueOrDefault() + "</verAplic>");
            locRetXml.Append("<cStat>" + locCanc.FindChild("cStat").ValueOrDefault() + "</cStat>");
            locRetXml.Append("<xMotivo>" + locCanc.FindChild("xMotivo").ValueOrDefault() + "</xMotivo>");
            locRetXml.Append("<chCTe>" + locCanc.FindChild("chCTe").ValueOrDefault() + "</chCTe>");
            locRetXml.Append("<dhRecbto>" + locCanc.FindChild("dhRecbto").ValueOrDefault() + "</dhRecbto>");
            locRetXml.Append("<nProt>" + locCanc.FindChild("nProt").ValueOrDefault() + "</nProt>");
            locRetXml.Append("</infCanc></retCancCTe>");

            return locRetXml.ToString();
        }

        /// <summary>
        /// Wraps the cancCTe request and the retCancCTe response in a procCancCTe element whose
        /// schemaLocation names procCancCTe_v{version}.xsd; both inner elements are appended
        /// through XElement.ToString, so they are serialised with indentation and with the
        /// namespace declarations they need.
        /// </summary>
        public string GetXmlCancB2B(string cancXml, string retCancXml, string version)
        {
            StringBuilder procNFe = new StringBuilder();
            XDocument autXmlDocument = XDocument.Parse(cancXml);
            procNFe.Append(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
            procNFe.Append("<procCancCTe versao=\"" + version + "\" xmlns=\"http://www.portalfiscal.inf.br/cte\" xmlns:ds=\"http://www.w3.org/2000/09/xmldsig#\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.portalfiscal.inf.br/cte procCancCTe_v" + version + ".xsd\">");
            procNFe.Append(autXmlDocument.FindElement("cancCTe"));
            autXmlDocument = XDocument.Parse(retCancXml);
            procNFe.Append(autXmlDocument.FindElement("retCancCTe"));
            procNFe.Append("</procCancCTe>");
            return procNFe.ToString();
        }

        public string GetXmlEventB2B(string eventXml, string retEventXml)
        {
            // The version comes from the versao attribute of the request's eventoCTe; when
            // FindAttribute yields null, .Value throws before the overload runs.
            string locAttrVersion = XDocument.Parse(eventXml).FindElement("eventoCTe").FindAttribute("versao").Value;
            return GetXmlEventB2B(eventXml, retEventXml, locAttrVersion);
        }

        public string GetXmlEventB2B(string eventXml, string retEventXml, string version)
        {
            // Assembles procEventoCTe from the whole eventoCTe element of the request, then a
            // retEventoCTe wrapper built here around only the first infEvento of the response,
            // both tagged with the same version.
            StringBuilder procNFe = new StringBuilder();
            procNFe.Append(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
            procNFe.Append("<procEventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"" + version + "\">");
            procNFe.Append(XDocument.Parse(eventXml).FindElement("eventoCTe"));
            procNFe.Append("<retEventoCTe versao=\"" + version + "\">");
            procNFe.Append(XDocument.Parse(retEventXml).FindElement("infEvento"));
            procNFe.Append("</retEventoCTe>");
            procNFe.Append("</procEventoCTe>");

            return procNFe.ToString();
        }

        /// <summary>
        /// Checks that the infInut Id equals the Id derived from its own fields: 'ID' + cUF + CNPJ
        /// padded to 14 + mod + serie padded to 3 + nCTIni and nCTFin each padded to 9, the layout
        /// GetInutIDCTe builds. For example serie '1' with range 42 to 42 contributes
        /// '001000000042000000042'. Any exception, such as a missing infInut or Id, gives false.
        /// </summary>
        public bool IsValidCTeNullifyID(string xmlNullify)
        {
            try
            {
                var loadNut = XDocument.Parse(xmlNullify);
                var infUrt = loadNut.FindElement("infInut");
                string ID = infUrt.Attributes("Id").FirstOrDefault().Value;
                string cUF = infUrt.FindChild("cUF").ValueOrDefault();
                string CNPJ = infUrt.FindChild("CNPJ").ValueOrDefault();
                string mod = infUrt.FindChild("mod").ValueOrDefault();
                string serie = infUrt.FindChild("serie").ValueOrDefault();
                string nIni = infUrt.FindChild("nCTIni").ValueOrDefault();
                string nFin = infUrt.FindChild("nCTFin").ValueOrDefault();

                // The ano element of the request takes no part in the comparison.
                string allKey = "ID" + cUF + CNPJ.PadLeft(14, '0') + mod + serie.PadLeft(3, '0') + nIni.PadLeft(9, '0') + nFin.PadLeft(9, '0');

                if (ID.Equals(allKey))
                    return true;
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// The document key signed with the certificate's private key (RSA-SHA1, Base64), the sign parameter
        /// of a contingency QR code link (as the Connector signs the MDF-e contingency QR code).
        /// </summary>
        private static string CreateSignatureForQRcode(string certificateName, string documentKey)
        {
            // The certificate is looked up by name through HelperXml.GetCertificate;
            // GetRSAPrivateKey returns null for a certificate without an RSA private key, and
            // SignData then throws NullReferenceException. The using block disposes the key after
            // the single signing call.
            var certificate = HelperXml.GetCertificate(certificateName, false);
            using (var rsa = System.Security.Cryptography.X509Certificates.RSACertificateExtensions.GetRSAPrivateKey(certificate))
                return Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(documentKey), System.Security.Cryptography.HashAlgorithmName.SHA1, System.Security.Cryptography.RSASignaturePadding.Pkcs1));
        }

        public string SignXmlNullifyCTe(string xmlNullify, string certificateName, bool connStatus)
        {
            // RemoveSignature runs on the text first, then HelperXml.SignElement signs the infInut
            // element with the named certificate.
            return HelperXml.SignElement(RemoveSignature(xmlNullify), "infInut", certificateName);
        }

        public string SignXmlEventCTe(string xmlEvent, string certificateName, bool connStatus)
        {
            // Same pattern as the nullify wrapper, signing infEvento.
            return HelperXml.SignElement(RemoveSignature(xmlEvent), "infEvento", certificateName);
        }

        public string SignEPECCTe(string xmlEPEC, string certName, bool connStatus)
        {
            // EPEC events are signed on infEvento like any other event; CreateXmlEPEC calls this
            // as its last step.
            return HelperXml.SignElement(RemoveSignature(xmlEPEC), "infEvento", certName);
        }

        /// <summary>
        /// Signs xmlToSign through SignXML with the job's certificate and the supplied signing
        /// function, returning true on success. On failure the ref argument keeps its old text, the
        /// log document is finalised with a message and status matching the exception type, an
        /// integration process is queued for the job, and false is returned.
        /// </summary>
        public bool ValidateAndSignXml(ref string xmlToSign, ILog log, IProcessorDTO processorDTO, Func<string, string, bool, string> function)
        {
            try
            {
                // The job is cast to TorrelioEletronicJobVO to read its certificate name; a job of
                // another type throws InvalidCastException, which the general catch below handles.
                xmlToSign = SignXML(xmlToSign, ((TorrelioEletronicJobVO)processorDTO.TorrelioJob).CertficateName, false, function);

                return true;
            }
            catch(OperationCanceledException ex){
                // Cancellation is recorded as a signing timeout: the process is set to Error, the
                // document to Finalized, and the record gets the digital-signature error message
                // plus a SignatureFail status.
                var integrationHelper = (IIntegrationHelper)SpringContextManager.Instance.GetObject("IntegrationHelper");
                log.DebugFormat("A assinatura do documento ultrapassou o tempo limite. Processo {0}", processorDTO.ProcessID);
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.SetProcessStatus(processorDTO.ProcessID, ProcessStatusEnum.Error));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.SetDocumentStatus(processorDTO.LogDocID, LogDocumentPendingStatusEnum.Finalized));

                // Process and log document are loaded after the two status updates and called
                // directly on the services, not through InvokeSingleMethod; the message and status
                // rows below are tied to these loaded records.
                var process = _pool.ProcessService.LoadById(processorDTO.ProcessID);
                var logDocument = _pool.LogDocumentService.LoadById(processorDTO.LogDocID);

                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(process, logDocument,
                                                                                                         MessageKindEnum.Geral, StatusMessages.Informativo,
                                                                                                         JalvaTec.eFormsMessages.Messages.ErroAssinaturaDigital.GetHashCode(), null, MessageType.Geral));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(process, logDocument, null, LogDocumentStatusEnum.SignatureFail));

                integrationHelper.CreateIntegrationProcess(processorDTO.TorrelioJob, process, ProcessorEnum.TorrelioCteXmlGenerator);
                return false;
            }
            catch (JalvaTec.eForms.VO.BusinessException ex)
            {
                // A BusinessException is recorded as a data-validation failure with status
                // SchemaFail; unlike the timeout path, the process status is left as it was.
                var integrationHelper = (IIntegrationHelper)SpringContextManager.Instance.GetObject("IntegrationHelper");
                var proc = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.LoadById(processorDTO.ProcessID));
                var logdoc = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.LoadById(processorDTO.LogDocID));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.SetDocumentStatus(processorDTO.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(proc, logdoc, MessageKindEnum.Geral,
                                                                                                        StatusMessages.Informativo, JalvaTec.eFormsMessages.Messages.ErroValidacaoDadosDocumento.GetHashCode(), null, MessageType.Geral));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(proc, logdoc, null, LogDocumentStatusEnum.SchemaFail));
                integrationHelper.CreateIntegrationProcess(processorDTO.TorrelioJob, proc, ProcessorEnum.TorrelioCteXmlGenerator);
                return false;
            }
            catch (Exception)
            {
                // Any other exception is recorded as a failure to generate the file to send, with
                // status Failed; this path queues the integration process with
                // ProcessorEnum.TorrelioNFeXmlGenerator, while the two paths above pass
                // TorrelioCteXmlGenerator.
                var integrationHelper = (IIntegrationHelper)SpringContextManager.Instance.GetObject("IntegrationHelper");
                var proc = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.LoadById(processorDTO.ProcessID));
                var logdoc = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.LoadById(processorDTO.LogDocID));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentService.SetDocumentStatus(processorDTO.LogDocID, LogDocumentPendingStatusEnum.Finalized));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentMessageService.InsertLogMessage(proc, logdoc, MessageKindEnum.Geral,
                                                                                                        StatusMessages.Informativo, JalvaTec.eFormsMessages.Messages.ErroGeracaoArquivoEnvio.GetHashCode(), null, MessageType.Geral));
                _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.InsertLogStatus(proc, logdoc, null, LogDocumentStatusEnum.Failed));
                integrationHelper.CreateIntegrationProcess(processorDTO.TorrelioJob, proc, ProcessorEnum.TorrelioNFeXmlGenerator);
                return false;
            }
        }

        /// <summary>
        /// Older key check: rebuilds 'CTe' + cUF + YYMM from dhEmi + CNPJ(14) + mod + serie(3) +
        /// nCT(9) + cCT(9) + cDV and compares it with the infCte Id. Unlike IsValidCTeKey it has no
        /// tpEmis character and pads cCT to nine places.
        /// </summary>
        public bool IsValidCTeKey103(string xmlCte)
        {
            try
            {
                // Text without 'infCte ' (with the trailing space, so an opening tag that carries
                // attributes) is accepted unchecked, the same early exit IsValidCTeKey takes.
                if (xmlCte.IndexOf("infCte ") == -1)
                    return true;

                XDocument loadCTe = XDocument.Parse(xmlCte);

                var infCTe = loadCTe.FindElement("infCte");
                string ID = infCTe.Attributes("Id").FirstOrDefault().Value;
                string dhEmi = infCTe.FindChild("dhEmi").ValueOrDefault();
                string CNPJ = infCTe.FindChild("CNPJ").ValueOrDefault();
                string mod = infCTe.FindChild("mod").ValueOrDefault();
                string serie = infCTe.FindChild("serie").ValueOrDefault();
                string nCT = infCTe.FindChild("nCT").ValueOrDefault();
                string cCT = infCTe.FindChild("cCT").ValueOrDefault();
                string cUF = infCTe.FindChild("cUF").ValueOrDefault();
                string cDV = infCTe.FindChild("cDV").ValueOrDefault();
                // For a dhEmi in yyyy-MM-ddTHH:mm:ss form, Substring(2, 2) gives the last two
                // digits of the year and Substring(5, 2) the month; a dhEmi shorter than seven
                // characters throws and the method returns false.
                string allKey = "CTe" + cUF + dhEmi.Substring(2, 2) + dhEmi.Substring(5, 2) + CNPJ.PadLeft(14, '0') + mod + serie.PadLeft(3, '0') + nCT.PadLeft(9, '0') + cCT.PadLeft(9, '0') + cDV;

                if (ID.Equals(allKey))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }
        
        /// <summary>
        /// Current key check: the expected Id is 'CTe' followed by cUF(2), YYMM(4), CNPJ(14),
        /// mod(2), serie(3), nCT(9), tpEmis(1), cCT(8) and cDV(1), 44 characters when cUF, mod,
        /// tpEmis and cDV have those widths. It must equal the infCte Id exactly; any parse or
        /// lookup exception returns false.
        /// </summary>
        public bool IsValidCTeKey(string xmlCte)
        {            
            try
            {
                //Processos do CTe impresso não possui a tag infCete, a validação será realizada dentro do proprio processo.
                if (xmlCte.IndexOf("infCte ") == -1)
                    return true;

                XDocument loadCTe = XDocument.Parse(xmlCte);

                var infCTe = loadCTe.FindElement("infCte");
                string ID = infCTe.Attributes("Id").FirstOrDefault().Value;
                string dhEmi = infCTe.FindChild("dhEmi").ValueOrDefault();
                string CNPJ = infCTe.FindChild("CNPJ").ValueOrDefault();
                string mod = infCTe.FindChild("mod").ValueOrDefault();
                string serie = infCTe.FindChild("serie").ValueOrDefault();
                string nCT = infCTe.FindChild("nCT").ValueOrDefault();
                string cCT = infCTe.FindChild("cCT").ValueOrDefault();
                string cUF = infCTe.FindChild("cUF").ValueOrDefault();
                string cDV = infCTe.FindChild("cDV").ValueOrDefault();
                string tpemis = infCTe.FindChild("tpEmis").ValueOrDefault();
                // Padding lets unpadded fields match a zero-filled Id: serie '5' becomes '005',
                // nCT '123' becomes '000000123' and cCT '42' becomes '00000042'.
                string allKey = "CTe" + cUF + dhEmi.Substring(2, 2) + dhEmi.Substring(5, 2) + CNPJ.PadLeft(14, '0') + mod + serie.PadLeft(3, '0') + nCT.PadLeft(9, '0') + tpemis + cCT.PadLeft(8, '0') + cDV;
                
                if (ID.Equals(allKey))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Builds an unsigned cancCTe request (xServ CANCELAR) for a key and its protocol; the key
        /// is written after RemoveDocumentKeyPrefix, with 'ID' prepended for the infCanc Id, and
        /// the justification is concatenated as given. SignXmlCancCTe signs the infCanc element of
        /// this output.
        /// </summary>
        public string CreateXmlCancelCTe(CteConnectionVO cteConnection, string chCTe, string nProt, string just)
        {
            return @"<?xml version=""1.0"" encoding=""UTF-8""?>"
                        + @"<cancCTe xmlns=""http://www.portalfiscal.inf.br/cte"" versao="""
                        + cteConnection.CabVersionCanceling
                        + @""">"
                        + @"<infCanc Id=""ID" + chCTe.RemoveDocumentKeyPrefix() + @""">"
                        + "<tpAmb>" + cteConnection.AmbientType.ToString() + "</tpAmb>"
                        + "<xServ>CANCELAR</xServ>"
                        + "<chCTe>" + chCTe.RemoveDocumentKeyPrefix() + "</chCTe>"
                        + "<nProt>" + nProt + "</nProt>"
                        + "<xJust>" + just
                        + "</xJust></infCanc></cancCTe>";
        }

        /// <param name="cteConnection">Connection that will be used</param>
        /// <param name="chCTe">String with the document key</param>
        /// <returns>
        /// <![CDATA[     
        /// <?xml version="1.0" encoding="UTF-8" standalone="yes"?>
        /// <consSitCTe versao="03.00" xmlns="http://www.portalfiscal.inf.br/cte"> 
        ///  <tpAmb>1</tpAmb>
        ///  <xServ>CONSULTAR</xServ>     
        ///  <chCTe>35020000000000000000012345678900123456789016</chCTe>
        /// </consSitCTe>]]>
        /// </returns>
        public string CreateXmlConsultCTe(CteConnectionVO cteConnection, string chCTe)
        {
            // Consult without tpConsulta, so no tpConsulta element is written.
            return CreateXmlConsultCTe(cteConnection, chCTe, null);
        }

        public string CreateXmlConsultCTe(CteConnectionVO cteConnection, string chCTe, string tpConsulta)
        {
            // Uses the connection's consultation version and ambient type; unless
            // UseOnlyDefaultNamespace is set, the xsi namespace and a schemaLocation naming
            // consSitCTe_v{version}.xsd are declared as well.
            string cab = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><consSitCTe versao=\"" + cteConnection.CabVersionConsultation + "\" xmlns=\"http://www.portalfiscal.inf.br/cte\"";
            if (!cteConnection.UseOnlyDefaultNamespace)
                cab += " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.portalfiscal.inf.br/cte consSitCTe_v" + cteConnection.CabVersionConsultation + ".xsd\"";
            cab += "><tpAmb>" + cteConnection.AmbientType.ToString() + "</tpAmb><xServ>CONSULTAR</xServ><chCTe>" + chCTe.RemoveDocumentKeyPrefix() + "</chCTe>";
            // tpConsulta is emitted only when non-empty, after the key.
            if (!string.IsNullOrEmpty(tpConsulta))
                cab += "<tpConsulta>" + tpConsulta + "</tpConsulta>";
            cab += "</consSitCTe>";

            return cab;
        }

        public string CreateXmlConsultCTe(string chCTe, string tpConsulta)
        {
            // Minimal consSitCTe with no version attribute, namespace or tpAmb: only xServ, the
            // prefix-stripped key and the optional tpConsulta.
            string cab = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><consSitCTe><xServ>CONSULTAR</xServ><chCTe>" + chCTe.RemoveDocumentKeyPrefix() + "</chCTe>";

            if (!string.IsNullOrEmpty(tpConsulta))
                cab += "<tpConsulta>" + tpConsulta + "</tpConsulta>";
            cab += "</consSitCTe>";

            return cab;
        }

        /// <summary>
        /// Chooses the cOrgao for an EPEC event (CreateXmlEPEC calls it). When the emission type
        /// read from the key is 4, 7 or 8, a cUF in denys becomes '35' and one in sources becomes
        /// '43'; any other cUF, and every cUF for other emission types, is returned unchanged.
        /// </summary>
        public string GetcOrgao(string cUF, string key)
        {
            string[] sources = { "16", "26", "14", "50", "51", "35" };
            string[] denys = { "12", "27", "13", "29", "23", "53", "32", "52", "21", "15", "25", "22", "33", "24", "11", "42", "28", "17", "31", "41", "43" };

            var typeEmis = GetTypeEmis(key);
            if (typeEmis.IsIn("4", "7", "8"))
            {
                return denys.Contains(cUF) ? "35" : sources.Contains(cUF) ? "43" : cUF;
            }
            else
            {
                return cUF;
            }
        }

        private string GetTypeEmis(string key)
        {
            // Reads the character at offset 34 of the prefix-stripped key, where IsValidCTeKey
            // places tpEmis (2 + 4 + 14 + 2 + 3 + 9 = 34); a key shorter than 35 characters throws
            // ArgumentOutOfRangeException.
            return key.RemoveDocumentKeyPrefix().Substring(34, 1);
        }

        /// <summary>
        /// Builds the evEPECCTe detail block of an EPEC event from a full CT-e: fixed description
        /// and justification, tax and service values, the payer group, the route and, for EPEC
        /// versions 3.00 and 4.00, tpCTe and dhEmi. A CTeSimp source changes where the total and
        /// the payer are read; CreateXmlEPEC wraps the result in detEvento.
        /// </summary>
        public string CreateEPECAnyXML(string xml, string cUF, CteConnectionVO connection, bool updateHourOnDhEmiForEpec, bool addvICMSSTOnEPEC)
        {
            string dhEmi = string.Empty;
            // With RemoveEventNamespaces set, evEPECCTe is written without its own xmlns, so once
            // embedded it takes the default namespace of the enclosing event.
            bool removeEventNamespaces = connection.ConfigXmlObject.Fields.RemoveEventNamespaces;

            XDocument loadXML = XDocument.Parse(xml);
            bool hasCTeSimp = loadXML.ElementExists("CTeSimp");

            StringBuilder xmlEPEC = new StringBuilder("<evEPECCTe");
            if (!removeEventNamespaces)
            {
                xmlEPEC.Append(" xmlns=\"http://www.portalfiscal.inf.br/cte\" ");
            }

            xmlEPEC.Append(">");
            xmlEPEC.Append("<descEvento>EPEC</descEvento>");
            xmlEPEC.Append("<xJust>Falha de comunicação</xJust>");
            // vICMS comes from FindEpecICMS, which parses the same text again.
            xmlEPEC.Append("<vICMS>" + FindEpecICMS(xml) + "</vICMS>");

            // vICMSST is written only when the caller asks for it and an ICMS60 group exists;
            // otherwise no vICMSST element appears at all.
            var icms60 = loadXML.FindElement("ICMS60");
            string vICMSST = string.Empty;
            if (addvICMSSTOnEPEC && icms60 != null)
            {
                vICMSST = icms60.FindChild("vICMSSTRet").ValueOrDefault();
                xmlEPEC.Append("<vICMSST>" + vICMSST + "</vICMSST>");
            }

            // A CTeSimp keeps vTPrest under total, a regular CTe under vPrest.
            if (hasCTeSimp)
                xmlEPEC.Append("<vTPrest>" + loadXML.FindElement("total").FindChild("vTPrest").ValueOrDefault() + "</vTPrest>");
            else
                xmlEPEC.Append("<vTPrest>" + loadXML.FindElement("vPrest").FindChild("vTPrest").ValueOrDefault() + "</vTPrest>");

            var carg = loadXML.FindElement("infCarga");
            string vCarga = string.Empty;
            if(carg != null)
                vCarga = carg.FindChild("vCarga").ValueOrDefault();
            
            // vCarga defaults to '0' when infCarga is missing or its vCarga is blank, so the
            // element never comes out empty.
            vCarga = !string.IsNullOrWhiteSpace(vCarga) ? vCarga : "0";
            xmlEPEC.Append("<vCarga>" + vCarga + "</vCarga>");

            string UF, CNPJ, CPF, IE = string.Empty;
            // The payer source is chosen in priority: the toma group of a CTeSimp; otherwise a
            // toma4 group with a non-blank toma; otherwise toma3, whose code selects the rem,
            // exped, receb or dest block and its enderReme, enderExped, enderReceb or enderDest
            // address.
            if (hasCTeSimp)
            {
                string toma = loadXML.FindElement("toma").FindChild("toma").ValueOrDefault();
                UF = loadXML.FindElement("enderToma").FindChild("UF").ValueOrDefault();
                CPF = loadXML.FindElement("toma").FindChild("CPF").ValueOrDefault();
                CNPJ = loadXML.FindElement("toma").FindChild("CNPJ").ValueOrDefault();
                IE = loadXML.FindElement("toma").FindChild("IE").ValueOrDefault();
                BuildTomaXML(xmlEPEC, toma, UF, IE, CNPJ, CPF, connection);
            }
            else
            {
                string toma4 = null;
                if(loadXML.FindElement("toma4") != null)
                    toma4 = loadXML.FindElement("toma4").FindChild("toma").ValueOrDefault();

                if (!string.IsNullOrWhiteSpace(toma4))
                {
                    // In the toma4 case UF comes from enderToma while CPF, CNPJ and IE come from
                    // toma4 itself.
                    UF = loadXML.FindElement("enderToma").FindChild("UF").ValueOrDefault();
                    CPF = loadXML.FindElement("toma4").FindChild("CPF").ValueOrDefault();
                    CNPJ = loadXML.FindElement("toma4").FindChild("CNPJ").ValueOrDefault();
                    IE = loadXML.FindElement("toma4").FindChild("IE").ValueOrDefault();
                    BuildTomaXML(xmlEPEC, toma4, UF, IE, CNPJ, CPF, connection);
                }
                else
                {
                    string toma3 = null;
                    // The element name depends on the receipt version: toma03 when
                    // CabVersionReceipt is exactly '2.00', toma3 for any other value.
                    if (connection?.CabVersionReceipt == "2.00")
                        toma3 = loadXML.FindElement("toma03").FindChild("toma").ValueOrDefault();
                    else
                        toma3 = loadXML.FindElement("toma3").FindChild("toma").ValueOrDefault();

                    // A toma3 value outside '0' to '3', or a missing one, matches no case, and the
                    // event then carries no payer group.
                    switch (toma3)
                    {
                        case "0":
                            UF = loadXML.FindElement("enderReme").FindChild("UF").ValueOrDefault();
                            CPF = loadXML.FindElement("rem").FindChild("CPF").ValueOrDefault();
                            CNPJ = loadXML.FindElement("rem").FindChild("CNPJ").ValueOrDefault();
                            IE = loadXML.FindElement("rem").FindChild("IE").ValueOrDefault();
                            BuildTomaXML(xmlEPEC, toma3, UF, IE, CNPJ, CPF, connection);
                            break;
                        case "1":
                            UF = loadXML.FindElement("enderExped").FindChild("UF").ValueOrDefault();
                            CPF = loadXML.FindElement("exped").FindChild("CPF").ValueOrDefault();
                            CNPJ = loadXML.FindElement("exped").FindChild("CNPJ").ValueOrDefault();
                            IE = loadXML.FindElement("exped").FindChild("IE").ValueOrDefault();
                            BuildTomaXML(xmlEPEC, toma3, UF, IE, CNPJ, CPF, connection);
                            break;
                        case "2":
                            UF = loadXML.FindElement("enderReceb").FindChild("UF").ValueOrDefault();
                            CPF = loadXML.FindElement("receb").FindChild("CPF").ValueOrDefault();
                            CNPJ = loadXML.FindElement("receb").FindChild("CNPJ").ValueOrDefault();
                            IE = loadXML.FindElement("receb").FindChild("IE").ValueOrDefault();
                            BuildTomaXML(xmlEPEC, toma3, UF, IE, CNPJ, CPF, connection);
                            break;
                        case "3":
                            UF = loadXML.FindElement("enderDest").FindChild("UF").ValueOrDefault();
                            CPF = loadXML.FindElement("dest").FindChild("CPF").ValueOrDefault();
                            CNPJ = loadXML.FindElement("dest").FindChild("CNPJ").ValueOrDefault();
                            IE = loadXML.FindElement("dest").FindChild("IE").ValueOrDefault();
                            BuildTomaXML(xmlEPEC, toma3, UF, IE, CNPJ, CPF, connection);
                            break;
                    }
                }
            }

            // modal, UFIni and UFFim are copied verbatim from ide.
            xmlEPEC.Append("<modal>" + loadXML.FindElement("ide").FindChild("modal").ValueOrDefault() + "</modal>");
            xmlEPEC.Append("<UFIni>" + loadXML.FindElement("ide").FindChild("UFIni").ValueOrDefault() + "</UFIni>");
            xmlEPEC.Append("<UFFim>" + loadXML.FindElement("ide").FindChild("UFFim").ValueOrDefault() + "</UFFim>");
            // EPEC versions 3.00 and 4.00 also carry tpCTe and dhEmi; other versions end after
            // UFFim.
            if (connection.CabVersionEPECReceipt.IsEqualsAny("3.00", "4.00"))
                xmlEPEC.Append("<tpCTe>" + loadXML.FindElement("ide").FindChild("tpCTe").ValueOrDefault() + "</tpCTe>");
            if (connection.CabVersionEPECReceipt.IsEqualsAny("3.00", "4.00"))
            {
                dhEmi = loadXML.FindElement("ide").FindChild("dhEmi").ValueOrDefault();
                // With updateHourOnDhEmiForEpec the time of day moves to 23:59:59 on the same
                // date, e.g. an emission at 10:15 becomes 23:59:59 of that day, and
                // DataServiceHelper.ChangeDate formats the value for the connection's Uf.
                if (updateHourOnDhEmiForEpec)
                {
                    DateTime dhemi = Convert.ToDateTime(dhEmi);
                    TimeSpan ts = new TimeSpan(23, 59, 59);
                    DateTime newdhemi = dhemi.Date + ts;
                    dhEmi = DataServiceHelper.ChangeDate(newdhemi, (int)connection.Uf);
                }
                xmlEPEC.Append("<dhEmi>" + dhEmi + "</dhEmi>");
            }
            xmlEPEC.Append("</evEPECCTe>");

            return xmlEPEC.ToString();
        }

        /// <summary>
        /// Appends one payer group to sb: toma04 when the EPEC receipt version is exactly '2.00',
        /// toma4 otherwise, holding toma, UF, either CPF or CNPJ, and IE. IE is always written, so
        /// an empty value gives &lt;IE&gt;&lt;/IE&gt;.
        /// </summary>
        public void BuildTomaXML(StringBuilder sb, string toma, string UF, string IE, string CNPJ, string CPF, CteConnectionVO connection)
        {
            if (connection.CabVersionEPECReceipt == "2.00")
                sb.Append("<toma04>");
            else
                sb.Append("<toma4>");

            sb.Append("<toma>" + toma + "</toma>");
            sb.Append("<UF>" + UF + "</UF>");
            // CPF wins over CNPJ; an empty or null CPF writes the CNPJ even when that is empty
            // too.
            if (!string.IsNullOrEmpty(CPF))
                sb.Append("<CPF>" + CPF + "</CPF>");
            else
                sb.Append("<CNPJ>" + CNPJ + "</CNPJ>");

            sb.Append("<IE>" + IE + "</IE>");

            if (connection.CabVersionEPECReceipt == "2.00")
                sb.Append("</toma04>");
            else
                sb.Append("</toma4>");
        }

        /// <summary>
        /// Reads vICMS from the first ICMS group found under infCte/imp, trying ICMS00, then
        /// ICMS20, then ICMS90; any other group, or no ICMS at all, returns the literal '0.00'.
        /// </summary>
        public string FindEpecICMS(string xml)
        {
            XDocument parsedXml = XDocument.Parse(xml);
            XElement imp = parsedXml.FindElement("infCte")
                                    .FindChild("imp");

            if (imp.FindChild("ICMS") != null && imp.FindChild("ICMS").FindChild("ICMS00") != null)
                return imp.FindChild("ICMS").FindChild("ICMS00").FindChild("vICMS").ValueOrDefault();
            else if (imp.FindChild("ICMS") != null && imp.FindChild("ICMS").FindChild("ICMS20") != null)
                return imp.FindChild("ICMS").FindChild("ICMS20").FindChild("vICMS").ValueOrDefault();
            else if (imp.FindChild("ICMS") != null && imp.FindChild("ICMS").FindChild("ICMS90") != null)
                return imp.FindChild("ICMS").FindChild("ICMS90").FindChild("vICMS").ValueOrDefault();
            else
                return "0.00";
        }

        public XmlNode GetXmlNode(string xml, string group)
        {
            // doc[group] looks only among the document's direct children, so group must be the
            // root element's name; any other name returns null.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            XmlNode node = doc[group];
            return node;
        }

        /// <summary>
        /// Builds the cteCancInut request pairing a cancel reason with a nullify reason for one
        /// key; GetNullifyXmlERP recognises this root and turns it into a standard inutCTe before
        /// answering.
        /// </summary>
        public string CreateXmlCanInuCTe(string chCTe, string justCanc, string justInut)
        {
            return "<cteCancInut>"
                        + "<chCTe>" + chCTe + "</chCTe>"
                        + "<xMotivoCanc>" + justCanc + "</xMotivoCanc>"
                        + "<xMotivoInut>" + justInut
                        + "</xMotivoInut></cteCancInut>";
        }

        public string CreateXmlInutCTe(CteConnectionVO nfeConnection, string chNFe, string ID, string just)
        {
            // Reads CabVersionNullify and AmbientType from the connection and delegates.
            return CreateXmlInutCTe(nfeConnection.CabVersionNullify, nfeConnection.AmbientType.ToString(), chNFe, ID, just);
        }

        /// <summary>
        /// Builds an unsigned inutCTe request for a single number: cUF, year, CNPJ, mod and serie
        /// are sliced from the prefix-stripped key, while the number comes from the nullify Id, so
        /// key and Id must describe the same CT-e. nCTIni and nCTFin carry the same value.
        /// </summary>
        public string CreateXmlInutCTe(string cabNullify, string ambientType, string chCTe, string ID, string just)
        {
            chCTe = chCTe.RemoveDocumentKeyPrefix();

            // Key offsets: cUF 0 to 1, year 2 to 3, CNPJ 6 to 19, mod 20 to 21, serie 22 to 24;
            // offsets 4 to 5, the month in IsValidCTeKey's layout, are skipped.
            string cUF = chCTe.Substring(0, 2);
            string ano = chCTe.Substring(2, 2);
            string cnpj = chCTe.Substring(6, 14);
            string mod = chCTe.Substring(20, 2);
            // serie and the number go through Convert.ToInt32, which drops leading zeros: serie
            // '001' is written as 1 and Id digits '000000042' as 42.
            int serie = Convert.ToInt32(chCTe.Substring(22, 3));
            
            // In a GetInutIDCTe Id the start number begins at offset 23: 'ID'(2) + cUF(2) +
            // CNPJ(14) + mod(2) + serie(3). A shorter Id throws ArgumentOutOfRangeException and a
            // non-numeric slice FormatException.
            int nIni = Convert.ToInt32(ID.Substring(23, 9));
            int nFin = nIni;

            return @"<?xml version=""1.0"" encoding=""UTF-8""?>"
                        + "<inutCTe xmlns=\"http://www.portalfiscal.inf.br/cte\"  versao=\"" + cabNullify + "\">"
                    + "<infInut Id=\"" + ID + "\">"
                        + "<tpAmb>" + ambientType + "</tpAmb>"
                        + "<xServ>INUTILIZAR</xServ>"
                        + "<cUF>" + cUF + "</cUF>"
                        + "<ano>" + ano + "</ano>"
                        + "<CNPJ>" + cnpj + "</CNPJ>"
                        + "<mod>" + mod + "</mod>"
                        + "<serie>" + serie + "</serie>"
                        + "<nCTIni>" + nIni + "</nCTIni>"
                        + "<nCTFin>" + nFin + "</nCTFin>"
                        + "<xJust>" + just
                    + "</xJust>"
                    + "</infInut></inutCTe>";
        }

        public int GetNIniFromNullifyID(string ID)
        {
            // Same offset-23 slice as CreateXmlInutCTe, returning the start number as an int.
            int nIni = Convert.ToInt32(ID.Substring(23, 9));
            return nIni;
        }

        /// <summary>
        ///     Removes the qrCode link tag if already set.
        /// </summary>
        /// <param name="xDoc"> Document with XML structure </param>
        /// <returns> CTe's xml without the qrCode link tag.</returns>
        public string AdjustCTeQRCodeTags(XDocument xDoc)
        {
            // Removes the link tag if there is one.
            xDoc.FindElement("infCTeSupl")?.Remove();

            // Removing infCTeSupl edits xDoc itself, so the caller's document loses it too; the
            // returned text is XDocument.ToString output, indented and without the XML
            // declaration.
            var xmlString = xDoc.ToString();
            return xmlString;
        }

        /// <summary>
        /// Generate qrCode with webRetorno link.
        /// </summary>
        /// <param name="xmlCTe"> CTe xml. </param>
        /// <param name="documentKey"> CTe document key. </param>
        /// <param name="tpAmb"> Ambient type. </param>
        /// <param name="xdoc"> XML Document. </param>
        /// <param name="isContingency"> Whether the link must carry a signature. </param>
        /// <param name="certificateName"> Certificate used to sign the link. </param>
        public string GenerateQRCodeForCTe(string xmlCTe, string documentKey, string tpAmb, XDocument xdoc, bool isContingency, string certificateName)
        {
            ILog logger = LogFactory.Instance.GetLogger(LogFactory.ManagementLog);
            // Everything from logging to insertion runs under lockObject. Contingency emissions
            // get the signed link, the base link plus '&sign=', and others get the plain link;
            // InsertQRCodeLink writes it into xdoc, and the returned text comes from xdoc rather
            // than from xmlCTe.
            lock (lockObject)
            {
                logger.Debug($"Thread : {Thread.CurrentThread.ManagedThreadId} , DocumentKey : {documentKey}, TpAmb : {tpAmb}, CertName : {certificateName}");
                string link;
                if (isContingency)
                {
                    var signature = CreateSignatureForQRcode(certificateName, documentKey);
                    link = GenerateQRCodeLinkContingency(documentKey, tpAmb, signature);
                }
                else
                {
                    link = GenerateQRCodeLink(documentKey, tpAmb);
                }
                xmlCTe = InsertQRCodeLink(xmlCTe, link, xdoc);
            }
            return xmlCTe;
        }

        /// <summary>
        ///     Encapsulates the logic to adjust, hash and insert on a delivery receipt xml file.
        /// </summary>
        /// <param name="xDoc"> Document of the delivery receipt. </param>
        /// <param name="ImgBase64"> IMG converted to Base64 string. </param>
        /// <returns> Xml string of delivery receipt with image hash. </returns>
        public string CalcImgHash(XDocument xDoc, string ImgBase64)
        {
            // Only delegates; xDoc is edited in place by the removal step inside.
            return AddHashValueIntoDeliveryReceiptEvent(xDoc, ImgBase64);            
        }
        
        /// <summary>
        ///     Adds a hash with an image and the current local datetime into a Delivery Receipt XML. The hash code
        ///     is made with a unique relation of the document key and base 64 string of the image.
        /// </summary>
        /// <param name="xDoc"> XML document. </param>
        /// <param name="ImgBase64"> IMG converted to Base64 string. </param>
        /// <returns> XML with the added HashEntrega and dhHashEntrega tags. </returns>
        private string AddHashValueIntoDeliveryReceiptEvent(XDocument xDoc, string ImgBase64)
        {
            // Any earlier hashEntrega and dhHashEntrega are removed first, so hashing a receipt
            // again still leaves a single pair.
            AdjustDeliveryReceiptEvent(xDoc);

            // Get chCTe and add base64 img hash into an SHA1 hash code.
            var chCTe = xDoc.FindElement("infEvento").FindChild("chCTe")?.ValueOrDefault();
            // The hash input is chCTe directly followed by the Base64 image text; when chCTe comes
            // back null it concatenates as an empty string and only the image is hashed.
            var hashEntrega = CryptographyHelper.ConvertToBase64SHA1HashCode(chCTe + ImgBase64);

            // Get and convert place datetime into a string
            var localPlaceDateTime = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");

            // Transform xDoc into string
            var xmlString = xDoc.ToString();
            // The hash goes right after </longitude> when the receipt has a longitude, else after
            // </xNome>, and dhHashEntrega, local time with its UTC offset, then follows
            // </hashEntrega>. The insertion is textual, on the xDoc.ToString() output, so the xDoc
            // object itself does not gain these elements.
            if (JalvaTec.Util.Extension.ElementExists(xDoc, "longitude"))
            {
                xmlString = AddElement(xmlString, hashEntrega, "hashEntrega", "longitude");
            }
            else
            {
                xmlString = AddElement(xmlString, hashEntrega, "hashEntrega", "xNome");
            }
            xmlString = AddElement(xmlString, localPlaceDateTime, "dhHashEntrega", "hashEntrega");
            return xmlString;
        }

        /// <summary>
        /// Inserts '\r\n&lt;NameNode&gt;value&lt;/NameNode&gt;' right after the first
        /// '&lt;/AfterNode&gt;' in the text. If that closing tag is absent, IndexOf gives -1 and
        /// the insert lands at offset tag length minus one, e.g. offset 7 for '&lt;/xNome&gt;'.
        /// </summary>
        public string AddElement(string xml, string value, string NameNode, string AfterNode){
            var i = xml.IndexOf("</"+AfterNode+">") + ("</"+AfterNode+">").Length;
            xml = xml.Insert(i, "\r\n<"+ NameNode + ">"+value+"</"+ NameNode + ">");
            return xml;
        }

        /// <summary>
        ///     Adds NFes to a xDoc if there are any to be added. (Method only for the Delivery Receipt event)
        /// </summary>
        /// <param name="xDoc"> Document with Xml structure from delivery receipt file. </param>
        /// <param name="nfeKeys"> Keys of the NFes that will receive an automatic delivery event. </param>
        private void AdjustNfeValuesIntoDeliveryReceiptEvent(XDocument xDoc, IEnumerable<XElement> nfeKeys)
        {
            // With no keys nothing is added; otherwise an empty infEntrega is appended to evCECTe
            // and each key's value becomes a chNFe child of it, in input order.
            if (nfeKeys.Any())
            {
                AddChild(xDoc, "evCECTe", "infEntrega", "");
                foreach (var key in nfeKeys)
                {
                    AddChild(xDoc, "infEntrega", "chNFe", key.ValueOrDefault());
                }
            }
        }

        /// <summary>
        ///     Removes hash and datetime of delivery place xml standard tags.
        /// </summary>
        /// <param name="xDoc"> Document with Xml structure. </param>
        private void AdjustDeliveryReceiptEvent(XDocument xDoc)
        {
            // The null-conditional calls make each removal a no-op when infEvento or the child
            // element is not found.
            xDoc.FindElement("infEvento")?.FindChild("hashEntrega")?.Remove();
            xDoc.FindElement("infEvento")?.FindChild("dhHashEntrega")?.Remove();
        }

        /// <summary>
        /// Injects the qrCode link for cte in the documentXML
        /// </summary>
        /// <param name="xml"> Xml Document. </param>
        /// <param name="link"> qrCode link for CTe. </param>
        /// <returns> XML with qrCode link injected. </returns>
        private string InsertQRCodeLink(string xml, string link, XDocument xdoc)
        {
            // The xml text is only checked for an existing '<infCTeSupl>'; the link is added to
            // xdoc and the result comes from xdoc. Without that tag a new infCTeSupl is appended
            // as the last child of CTeSimp or CTe, then qrCodCTe goes under the first infCTeSupl
            // found.
            bool hasCTeSimp = xdoc.ElementExists("CTeSimp");
            if (!xml.Contains("<infCTeSupl>"))
            {
                if (hasCTeSimp)
                    AddChild(xdoc, "CTeSimp", "infCTeSupl", "");
                else
                    AddChild(xdoc, "CTe", "infCTeSupl", "");
            }
            AddChild(xdoc, "infCTeSupl", "qrCodCTe", link);
            return xdoc.ToString();
        }

        private string GenerateQRCodeLink(string documentKey, string tpAmb)
        {
            // Plain link: QrCodeCTeURL + '?chCTe=' + key + '&tpAmb=' + ambient, with no URL
            // encoding; a null QrCodeCTeURL contributes an empty string.
            var fullUrl = (QrCodeCTeURL + "?chCTe=" + documentKey + "&tpAmb=" + tpAmb);
            return fullUrl;
        }

        private static void AddChild(XDocument xDoc, string nameFather, string nameChild, string valueChild)
        {
            // nameChild is created in the root's default namespace, so inside a parent in that
            // same namespace it serialises without its own xmlns; it is appended as the last child
            // of the first nameFather found, and an empty valueChild gives an empty element.
            var father = xDoc.FindElement(nameFather);
            var child = new XElement(xDoc.Root.GetDefaultNamespace() + nameChild);
            child.SetValue(valueChild);
            father.Add(child);
        }

        private static void CleanChildrem(XDocument xDoc, string nodeFather)
        {
            // Removes every descendant node (elements, text, comments) of the first nodeFather
            // element while keeping the element and its attributes; ToList takes a snapshot first
            // so removing does not disturb the enumeration.
            var newQrCode = xDoc.FindElement(nodeFather);
            newQrCode.DescendantNodes().ToList().ForEach(a => a.Remove());
        }


        private string GenerateQRCodeLinkContingency(string documentKey, string tpAmb, string signature)
        {
            // The Base64 signature from CreateSignatureForQRcode is appended without URL encoding,
            // so its '+', '/' and '=' characters appear in the link as they are.
            string signatureParameter = @"&sign=" + signature;
            var fullUrl = GenerateQRCodeLink(documentKey, tpAmb) + signatureParameter;
            return fullUrl;
        }

        /// <summary>
        /// Builds a nullify Id from a CT-e key and a number range: 'ID' + cUF + CNPJ + mod + serie
        /// from the key, then both numbers zero-padded to nine digits. For numbers '7' and '9' the
        /// Id ends in '000000007000000009'; for a 44-character key the result has 41 characters.
        /// </summary>
        public string GetInutIDCTe(string documentKey, string numIni, string numFin)
        {
            documentKey = documentKey.RemoveDocumentKeyPrefix();

            string cUF = documentKey.Substring(0, 2);
            string cnpj = documentKey.Substring(6, 14);
            string mod = documentKey.Substring(20, 2);
            string serie = documentKey.Substring(22, 3);

            return "ID" + cUF + cnpj + mod + serie + numIni.PadLeft(9, '0') + numFin.PadLeft(9, '0');
        }

        public string GetInutIDCTe(string documentKey)
        {
            documentKey = documentKey.RemoveDocumentKeyPrefix();

            // Both ends of the range are the nCT digits at key offsets 25 to 33, so the Id covers
            // exactly that one CT-e.
            string nINf = documentKey.Substring(25, 9);
            string nFin = documentKey.Substring(25, 9);

            string cUF = documentKey.Substring(0, 2);
            string cnpj = documentKey.Substring(6, 14);
            string mod = documentKey.Substring(20, 2);
            string serie = documentKey.Substring(22, 3);

            return "ID" + cUF + cnpj + mod + serie + nINf.PadLeft(9, '0') + nFin.PadLeft(9, '0');
        }

        /// <summary>
        /// Builds the retEPECErp answer returned to the ERP for an EPEC. The Id is 'RETEPEC'
        /// followed by the CNPJ, xMotivo is the standard text for cStat from MessageFactory.CTe200,
        /// and nRegEPEC defaults to fifteen zeros. dhRegEPEC is written without a UTC offset.
        /// </summary>
        public string GetEPECXmlERP(string documentKey, int cStat, string CNPJ, string tpAmb, DateTime dhRegEvento, string nProt = "000000000000000")
        {
            var sb = new StringBuilder(XMLFileDefinition);
            sb.Append(@"<retEPECErp><Id>RETEPEC" + CNPJ + "</Id>");
            sb.Append("<tpAmb>" + tpAmb + "</tpAmb>");
            sb.Append("<verAplic>Oblato Enterprise</verAplic>");
            sb.Append("<cStat>" + cStat.ToString() + "</cStat>");
            sb.Append("<xMotivo>" + MessageFactory.CTe200.GetMessage(cStat) + "</xMotivo>");
            sb.Append("<chCTe>" + documentKey.RemoveDocumentKeyPrefix() + "</chCTe>");
            sb.Append("<dhRegEPEC>" + dhRegEvento.ToString("yyyy-MM-ddTHH:mm:ss") + "</dhRegEPEC>");
            sb.Append("<nRegEPEC>" + nProt + "</nRegEPEC></retEPECErp>");

            return sb.ToString();
        }

        /// <summary>
        /// Builds a full retCancCTe from a cancel response. Only when authorized are dhRecbto and
        /// nProt copied from the response; otherwise the current time and fifteen zeros are used.
        /// The infCanc Id is the protocol number itself, and chCTe comes from documentKey rather
        /// than from the response.
        /// </summary>
        public string GetCompleteXmlCancCTe(string cancXml, string documentKey, string cabVersionCanc, bool authorized)
        {
            var sb = new StringBuilder(XMLFileDefinition);
            XDocument load = XDocument.Parse(cancXml);
            string dhRecbto = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            string nProt = "000000000000000";
            if (authorized)
            {
                dhRecbto = load.FindElement("dhRecbto").ValueOrDefault();
                nProt = load.FindElement("nProt").ValueOrDefault();
            }
            sb.Append("<retCancCTe xmlns=\"http://www.portalfiscal.inf.br/cte\"");
            sb.Append(" versao=\"" + cabVersionCanc + "\">");
            sb.Append("<infCanc Id=\"" + nProt + "\">");
            sb.Append("<tpAmb>" + load.FindElement("tpAmb").ValueOrDefault() + "</tpAmb>");
            sb.Append("<cUF>" + load.FindElement("cUF").ValueOrDefault() + "</cUF>");
            sb.Append("<verAplic>" + load.FindElement("verAplic").ValueOrDefault() + "</verAplic>");
            sb.Append("<cStat>" + load.FindElement("cStat").ValueOrDefault() + "</cStat>");
            sb.Append("<xMotivo>" + load.FindElement("xMotivo").ValueOrDefault() + "</xMotivo>");
            sb.Append("<chCTe>" + documentKey.RemoveDocumentKeyPrefix() + "</chCTe>");
            sb.Append("<dhRecbto>" + dhRecbto + "</dhRecbto>");
            sb.Append("<nProt>" + nProt + "</nProt></infCanc></retCancCTe>");

            return sb.ToString();
        }
        public string GetFakeCTeInutXml(string ID, string version, int tpAmb, int cStat, string xMotivo, bool autorized = false)
        {
            string cUF = ID.Substring(2, 2);
            string xml =
                $"<retInutCTe versao=\"{version}\" xmlns=\"http://www.portalfiscal.inf.br/cte\"><infInut><tpAmb>{tpAmb}</tpAmb><verAplic>Oblato\u00A0Enterprise</verAplic><cStat>{cStat}</cStat><xMotivo>{xMotivo}</xMotivo><cUF>{cUF}</cUF></infInut></retInutCTe>";

            return GetCompleteXmlInutCTe(xml, ID, version, autorized);
        }
        /// <summary>
        /// Builds a full retInutCTe around a nullify response: status fields come from the
        /// response, while cUF, CNPJ, mod, serie and the range are sliced from the Id. dhRecbto and
        /// nProt come from the response only when authorized; otherwise the current time and
        /// fifteen zeros.
        /// </summary>
        public string GetCompleteXmlInutCTe(string nullifyXml, string ID, string cabVersionInut, bool authorized)
        {
            var sb = new StringBuilder(XMLFileDefinition);
            XDocument load = XDocument.Parse(nullifyXml);

            string dhRecbto = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            string nProt = "000000000000000";

            if (authorized)
            {
                dhRecbto = load.FindElement("dhRecbto").ValueOrDefault();
                nProt = load.FindElement("nProt").ValueOrDefault();
            }

            sb.Append("<retInutCTe xmlns=\"http://www.portalfiscal.inf.br/cte\"");
            sb.Append(" versao=\"" + cabVersionInut + "\">");
            sb.Append("<infInut Id=\"" + ID + "\">");
            // The slices below fit the GetInutIDCTe layout without its leading two characters: cUF
            // 0 to 1, CNPJ 2 to 15, mod 16 to 17, serie 18 to 20, start 21 to 29, end 30 to 38;
            // the Id attribute above keeps the full Id.
            ID = ID.RemoveDocumentKeyPrefix();
            sb.Append("<tpAmb>" + load.FindElement("tpAmb").ValueOrDefault() + "</tpAmb>");
            sb.Append("<verAplic>" + load.FindElement("verAplic").ValueOrDefault() + "</verAplic>");
            sb.Append("<cStat>" + load.FindElement("cStat").ValueOrDefault() + "</cStat>");
            sb.Append("<xMotivo>" + load.FindElement("xMotivo").ValueOrDefault() + "</xMotivo>");
            sb.Append("<cUF>" + ID.Substring(0, 2) + "</cUF>");
            // ano falls back to the last two digits of the current year when the response has
            // none, and a four-digit ano is cut to its last two.
            string ano = load.FindElement("ano") == null ? DateTime.Now.Year.ToString().Substring(2) : load.FindElement("ano").ValueOrDefault();
            if (ano.Length == 4)
                ano = ano.Substring(2, 2);
            sb.Append("<ano>" + ano + "</ano>");
            sb.Append("<CNPJ>" + ID.Substring(2, 14) + "</CNPJ>");
            sb.Append("<mod>" + ID.Substring(16, 2) + "</mod>");
            // serie and both numbers go through Convert.ToInt32, dropping leading zeros, so '001'
            // is written as 1.
            sb.Append("<serie>" + Convert.ToInt32(ID.Substring(18, 3)).ToString() + "</serie>");
            sb.Append("<nCTIni>" + Convert.ToInt32(ID.Substring(21, 9)).ToString() + "</nCTIni>");
            sb.Append("<nCTFin>" + Convert.ToInt32(ID.Substring(30, 9)).ToString() + "</nCTFin>");
            sb.Append("<dhRecbto>" + dhRecbto + "</dhRecbto>");
            sb.Append("<nProt>" + nProt + "</nProt></infInut></retInutCTe>");

            return sb.ToString();
        }

        public string GetNullifyXmlERP(string pedNullifyXml, int cStat, DocumentKindEnum docType, string cabVersionInut, string tpAmb)
        {
            // Looks up the standard text for cStat and delegates.
            string xMotivo = MessageFactory.CTe200.GetMessage(cStat);
            return GetNullifyXmlERP(pedNullifyXml, cStat, xMotivo, docType, cabVersionInut, tpAmb);
        }

        /// <summary>
        /// Oblato Client generates Nullify Xml with order digits, reformat the Xml Request.
        /// </summary>
        public string GetNullifyXmlERP(string pedNullifyXml, int cStat, string xMotivo, DocumentKindEnum docType, string cabVersionInut, string tpAmb)
        {
            // A cteCancInut request, as CreateXmlCanInuCTe builds it, is first turned into a
            // standard inutCTe: the number is read as the eight characters from offset 26 of the
            // stripped key, the Id is rebuilt through HelperXml.GetInutIDCTe with that number at
            // both ends, and the request is regenerated with the nullify reason.
            if (pedNullifyXml.Contains("<cteCancInut>"))
            {
                var doc = XDocument.Parse(pedNullifyXml);
                var chCTe = doc.FindElement("chCTe").Value.RemoveDocumentKeyPrefix();
                var xMotivoInut = doc.FindElement("xMotivoInut").Value;

                int nCTIni = Convert.ToInt32(chCTe.Substring(26, 8));
                string correctId = HelperXml.GetInutIDCTe(chCTe, nCTIni.ToString(), nCTIni.ToString());
                pedNullifyXml = CreateXmlInutCTe(cabVersionInut, tpAmb, chCTe, correctId, xMotivoInut);
            }

            // The answer is always synthetic: the given cStat and xMotivo, the current time as
            // dhRecbto and a protocol of fifteen zeros, with cUF, CNPJ, mod, serie and range
            // sliced from the Id at the same offsets as GetCompleteXmlInutCTe.
            var load = XDocument.Parse(pedNullifyXml);
            string dhRecbto = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            string ID = load.FindElement("infInut").FindAttribute("Id").Value;

            var sb = new StringBuilder(XMLFileDefinition);
            sb.Append("<retInutCTe xmlns=\"http://www.portalfiscal.inf.br/cte\"");
            sb.Append(" versao=\"" + cabVersionInut + "\">");
            sb.Append("<infInut Id=\"" + ID + "\">");
            ID = ID.RemoveDocumentKeyPrefix();
            sb.Append("<tpAmb>" + tpAmb + "</tpAmb>");
            sb.Append("<verAplic>Oblato Enterprise</verAplic>");
            sb.Append("<cStat>" + cStat.ToString() + "</cStat>");
            sb.Append("<xMotivo>" + xMotivo + "</xMotivo>");
            sb.Append("<cUF>" + ID.Substring(0, 2) + "</cUF>");
            // ano is read with .Value, so when FindElement yields null this line throws, unlike
            // GetCompleteXmlInutCTe, which falls back to the current year.
            sb.Append("<ano>" + load.FindElement("ano").Value + "</ano>");
            sb.Append("<CNPJ>" + ID.Substring(2, 14) + "</CNPJ>");
            sb.Append("<mod>" + ID.Substring(16, 2) + "</mod>");
            sb.Append("<serie>" + Convert.ToInt32(ID.Substring(18, 3)).ToString() + "</serie>");
            sb.Append("<nCTIni>" + Convert.ToInt32(ID.Substring(21, 9)).ToString() + "</nCTIni>");
            sb.Append("<nCTFin>" + Convert.ToInt32(ID.Substring(30, 9)).ToString() + "</nCTFin>");
            sb.Append("<dhRecbto>" + dhRecbto + "</dhRecbto>");
            sb.Append("<nProt>000000000000000</nProt></infInut></retInutCTe>");

            return sb.ToString();
        }
        /// <summary>
        /// Builds the cancel event (tpEvento 110111, nSeqEvento 1) for a CT-e by filling CTeEventVO
        /// objects and serialising them. The key comes from the infCTe Id when the text contains
        /// 'infCTe', otherwise from a chCTe element; nProt is the first nProt in the source.
        /// </summary>
        public string CreateXmlEventCanc(string xml, string xJust, CteConnectionVO connection, string xmlTimeLimit, string xmlAddData)
        {
            XDocument parsedXml = XDocument.Parse(xml);

            string documentKey = xml.Contains("infCTe") ? parsedXml.FindElement("infCTe").FindAttribute("Id").Value.RemoveDocumentKeyPrefix() : parsedXml.FindElement("chCTe").Value.RemoveDocumentKeyPrefix();
            CTeEventVO envEvento = new CTeEventVO();

            envEvento.versao = connection.CabVersionEvent;

            CTeInfEventoVO locInfEvento = new CTeInfEventoVO();

            // Id layout: 'ID110111' + key + sequence, where the sequence is '001' for version 4.00
            // and '01' for any other.
            locInfEvento.id = envEvento.versao.Equals("4.00") ? $"ID110111{documentKey}001" : $"ID110111{documentKey}01";

            // cOrgao is the connection's Uf and the CNPJ is sliced out of the key by DocKeyHelper;
            // the connection is cast to EletronicOutputConnectionVO to read Uf and AmbientType.
            locInfEvento.cOrgao = ((EletronicOutputConnectionVO)connection).Uf.ToString();

            locInfEvento.tpAmb = ((EletronicOutputConnectionVO)connection).AmbientType.ToString();

            locInfEvento.cnpj = JalvaTec.eForms.Services.Util.DocKeyHelper.GetCNPJFromDocumentKey(documentKey);

            locInfEvento.chCTe = documentKey;

            // Versions 3.00 and 4.00 stamp dhEvento with the local UTC offset (specifier K on
            // DateTime.Now); other versions leave it out.
            locInfEvento.dhEvento =
                envEvento.versao == "3.00" || envEvento.versao == "4.00" ? DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ssK") : DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");

            locInfEvento.tpEvento = "110111";

            locInfEvento.nSeqEvento = "1";

            DetEventoCTeCancelamentoVO locDetEvento = new DetEventoCTeCancelamentoVO();

            locDetEvento.versao = connection.CabVersionEvent;

            locDetEvento.evCancCTe = new CTeEventoCancelamentoVO();

            locDetEvento.evCancCTe.descEvento = "Cancelamento";

            locDetEvento.evCancCTe.nProt = parsedXml.FindElement("nProt").ValueOrDefault();

            // Leading and trailing whitespace is trimmed from the justification.
            locDetEvento.evCancCTe.xJust = xJust.Trim();

            locInfEvento.detEvento = locDetEvento;

            envEvento.infEvento = locInfEvento;

            var cancEvent = JalvaTec.eForms.New.Core.Model.Util.SerializeHelper.Serialize(envEvento, false);
            // The serialiser tags the two polymorphic members with xsi:type attributes; both are
            // stripped from the text here.
            cancEvent = cancEvent.Replace(" xsi:type=\"CTeInfEventoVO\"", string.Empty).Replace(" xsi:type=\"DetEventoCTeCancelamentoVO\"", string.Empty);
            // Both optional fragments go right after </infEvento>; the second replacement also
            // inserts directly after that tag, so xmlAddData ends up before xmlTimeLimit:
            // '</infEvento>' + addData + timeLimit.
            if (!string.IsNullOrEmpty(xmlTimeLimit))
                cancEvent = cancEvent.Replace("</infEvento>", "</infEvento>" + xmlTimeLimit);
            if (!string.IsNullOrEmpty(xmlAddData))
                cancEvent = cancEvent.Replace("</infEvento>", "</infEvento>" + xmlAddData);
            // The text goes through RemoveNamespaceFromXml, then InsertXmlnsCTeTags puts the CT-e
            // namespace on envEventoCTe and eventoCTe and, unless RemoveEventNamespaces is set, on
            // evCancCTe.
            cancEvent = InsertXmlnsCTeTags(RemoveNamespaceFromXml(cancEvent), connection.ConfigXmlObject.Fields.RemoveEventNamespaces);

            return cancEvent;
        }

        public bool IsCTeContingency(string xml)
        {
            XDocument parsedXml = XDocument.Parse(xml);
            // Uses the first tpEmis element anywhere in the document.
            var cTpEmis = parsedXml.FindElement("tpEmis").ValueOrDefault();

            return IsCTeContingencyEmis(cTpEmis);

        }

        public bool IsCTeContingencyEmis(string tpEmis)
        {
            // These five emission types count as contingency; AddQRCodeLink signs the QR link only
            // for 2, 4 and 5.
            return tpEmis.IsIn("2", "4", "5", "7", "8");
        }

        public CteConnectionVO GetCTeConnectionFromJob(TorrelioCteJobVO job)
        {
            // No link component gives null; a link group returns its own connection when that is a
            // CteConnectionVO, else the first child connection that is one (null if none is); a
            // single link returns its connection through 'as', so a non-CT-e connection also gives
            // null.
            if (job.TorrelioLinkComponent == null)
                return null;
            else if (job.TorrelioLinkComponent is TorrelioLinkGroupVO)
            {
                TorrelioLinkGroupVO link = job.TorrelioLinkComponent as TorrelioLinkGroupVO;
                if (link.OutputConnection is CteConnectionVO)
                    return link.OutputConnection as CteConnectionVO;
                else
                    return
                        link.Children.Select(x => x.OutputConnection)
                            .FirstOrDefault(c => c is CteConnectionVO) as CteConnectionVO;
            }
            else
                return job.TorrelioLinkComponent.OutputConnection as CteConnectionVO;
        }


        /// <summary>
        /// Adds the CT-e default namespace to envEventoCTe and eventoCTe when the regex finds no
        /// xmlns for them, and, unless removeSpecificEventNamespaces is set, to the attribute-less
        /// opening tags of evCancCTe, evCCeCTe and evRegMultimodal. The first two inserts match
        /// only '&lt;envEventoCTe ' and '&lt;eventoCTe ' followed by a space, so opening tags that
        /// already carry attributes such as versao.
        /// </summary>
        public string InsertXmlnsCTeTags(string xml, bool removeSpecificEventNamespaces = false)
        {
            // The regex accepts the element name followed later on the same line by an xmlns for
            // the namespace in single or double quotes; '.' does not cross a newline, so an xmlns
            // on a following line is not seen.
            if (!Regex.IsMatch(xml, @"(<envEventoCTe).*(xmlns=('|"")http://www.portalfiscal.inf.br/cte('|""))"))
                xml = xml.Replace("<envEventoCTe ", "<envEventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" ");
            if (!Regex.IsMatch(xml, @"(<eventoCTe).*(xmlns=(\""|')http://www.portalfiscal.inf.br/cte(\""|'))"))
                xml = xml.Replace("<eventoCTe ", "<eventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" ");

            if (!removeSpecificEventNamespaces)
            {
                xml = xml.Replace("<evCancCTe>", "<evCancCTe xmlns=\"http://www.portalfiscal.inf.br/cte\">");
                xml = xml.Replace("<evCCeCTe>", "<evCCeCTe xmlns=\"http://www.portalfiscal.inf.br/cte\">");
                xml = xml.Replace("<evRegMultimodal>", "<evRegMultimodal xmlns=\"http://www.portalfiscal.inf.br/cte\">");
            }

            return xml;
        }

        /// <summary>
        /// Returns the Ids of every infCte in the text whose key fails isValidCTeKey, each element
        /// checked on its own serialised text. A parse or lookup error ends the scan silently and
        /// returns the Ids gathered so far, an empty list for text that does not parse.
        /// </summary>
        public List<string> GetInvalidKeysFromXml(string xmlContent)
        {
            List<string> keys = new List<string>();
            try
            {
                XDocument loadCTe = XDocument.Parse(xmlContent);
                foreach (var key in loadCTe.FindElements("infCte"))
                {
                    string ID = key.Attributes("Id").FirstOrDefault().Value;
                    // An element's own text starts with '<infCte ' when it has attributes, so
                    // isValidCTeKey really checks it instead of taking its early true exit.
                    if (!isValidCTeKey(key.ToString()))
                        keys.Add(ID);
                }
            }
            catch { }
            return keys;
        }

        /// <summary>
        /// Same 44-character layout as IsValidCTeKey, but the fields are read from the ide group
        /// and the CNPJ from emit, and the stripped Id must also be exactly 44 characters long.
        /// </summary>
        public bool isValidCTeKey(string xmlCte)
        {
            try
            {
                //Processos do CTe impresso não possui a tag infCete, a validação será realizada dentro do proprio processo.
                if (xmlCte.IndexOf("infCte ") == -1)
                    return true;

                XDocument loadCTe = XDocument.Parse(xmlCte);

                var identification = loadCTe.FindElement("ide");
                var infCTe = loadCTe.FindElement("infCte");
                string ID = infCTe.Attributes("Id").FirstOrDefault().Value;
                string dhEmi = identification.FindChild("dhEmi").ValueOrDefault();
                string CNPJ = loadCTe.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
                string mod = identification.FindChild("mod").ValueOrDefault();
                string serie = identification.FindChild("serie").ValueOrDefault();
                string nCT = identification.FindChild("nCT").ValueOrDefault();
                string cCT = identification.FindChild("cCT").ValueOrDefault();
                string cUF = identification.FindChild("cUF").ValueOrDefault();
                string cDV = identification.FindChild("cDV").ValueOrDefault();
                string tpemis = identification.FindChild("tpEmis").ValueOrDefault();
                string allKey = "CTe" + cUF + dhEmi.Substring(2, 2) + dhEmi.Substring(5, 2) + CNPJ.PadLeft(14, '0') + mod + serie.PadLeft(3, '0') + nCT.PadLeft(9, '0') + tpemis + cCT.PadLeft(8, '0') + cDV;
                // The length test rejects Ids that match a mis-sized rebuild, e.g. a one-character
                // mod makes both the rebuilt key and a matching Id 43 characters long.
                if (ID.RemoveDocumentKeyPrefix().Length == 44 && ID.Equals(allKey))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// ide and emit based counterpart of IsValidCTeKey103: no tpEmis character, cCT padded to
        /// nine, and no length test.
        /// </summary>
        public bool isValidCTeKey103(string xmlCte)
        {
            try
            {
                if (xmlCte.IndexOf("infCte ") == -1)
                    return true;

                XDocument loadCTe = XDocument.Parse(xmlCte);

                var identification = loadCTe.FindElement("ide");
                var infCTe = loadCTe.FindElement("infCte");
                string ID = infCTe.Attributes("Id").FirstOrDefault().Value;
                string dhEmi = identification.FindChild("dhEmi").ValueOrDefault();
                string CNPJ = loadCTe.FindElement("emit").FindChild("CNPJ").ValueOrDefault();
                string mod = identification.FindChild("mod").ValueOrDefault();
                string serie = identification.FindChild("serie").ValueOrDefault();
                string nCT = identification.FindChild("nCT").ValueOrDefault();
                string cCT = identification.FindChild("cCT").ValueOrDefault();
                string cUF = identification.FindChild("cUF").ValueOrDefault();
                string cDV = identification.FindChild("cDV").ValueOrDefault();
                string allKey = "CTe" + cUF + dhEmi.Substring(2, 2) + dhEmi.Substring(5, 2) + CNPJ.PadLeft(14, '0') + mod + serie.PadLeft(3, '0') + nCT.PadLeft(9, '0') + cCT.PadLeft(9, '0') + cDV;

                if (ID.Equals(allKey))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Collects document keys with the XmlManipulation reader, branching on the document kind
        /// found in the text: each CTe's infCte Id of 47 characters ('CTe' + 44), an infInut Id of
        /// 43 characters, or for any other text the chCTe value, else the chave value. All errors
        /// are swallowed and whatever was collected is returned.
        /// </summary>
        public List<string> GetKeysFromXml(string xmlContent)
        {
            List<string> keysContent = new List<string>();

            var xmlMan = new Oblato.Parser.XmlManipulation();

            try
            {
                if (xmlContent.Contains("<infCte"))
                {
                    // Each Read step puts one chunk of text in XMLResult, whose infCte Id is then
                    // read.
                    xmlMan.ExecuteXMLReader(xmlContent, "CTe", "CTe", true);

                    while (xmlMan.Read())
                    {
                        string xmlResult = xmlMan.XMLResult;
                        string docKey = xmlMan.TagSeekAttribute(xmlResult, "infCte", "Id");

                        if (docKey.Length == 47)
                            keysContent.Add(docKey);
                    }
                }
                else if (xmlContent.Contains("<infInut"))
                {
                    string chave = xmlMan.TagSeekAttribute(xmlContent, "infInut", "Id");
                    if (chave.Length == 43)
                        keysContent.Add(chave);
                }
                else
                {
                    //Se não é CTe nem inut é evento, pois há somente estes 3 tipos de documentos.
                    string chave = xmlMan.TagSeek(xmlContent, "chCTe");
                    if (string.IsNullOrEmpty(chave))
                        chave = xmlMan.TagSeek(xmlContent, "chave");
                    // A key shorter than 47 characters gets 'CTe' prepended, so a bare 44-digit
                    // key becomes 'CTe' + key; an empty result adds nothing.
                    if (chave.Length > 0)
                    {
                        if (chave.Length < 47)
                            keysContent.Add("CTe" + chave);
                        else
                            keysContent.Add(chave);
                    }
                }
            }
            catch {  }
            return keysContent;
        }

        /// <summary>
        /// Synthetic retCancCTe for the ERP: infCanc Id is 'ID' + stripped key, verAplic is fixed,
        /// code and reason come from the caller, dhRecbto is the current time and the protocol
        /// fifteen zeros. A non-empty previousDocumentKey adds a chCTe2 element after nProt.
        /// </summary>
        public string GetCancelXmlERP(string documentKey, string version, string code, string xMotivo, string previousDocumentKey, string tpAmb)
        {
            documentKey = documentKey.RemoveDocumentKeyPrefix();
            if (previousDocumentKey != null)
                previousDocumentKey = previousDocumentKey.RemoveDocumentKeyPrefix();
            string dhRecbto = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            string cancelXml = @"" + XMLFileDefinition + "<retCancCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"" + version + "\"><infCanc Id=\"ID"
                + documentKey + "\"><tpAmb>" + tpAmb + "</tpAmb><verAplic>Oblato Enterprise</verAplic><cStat>" + code + "</cStat><xMotivo>" + xMotivo + "</xMotivo><chCTe>"
                + documentKey + "</chCTe><dhRecbto>" + dhRecbto + "</dhRecbto><nProt>000000000000000</nProt>";
            if (!string.IsNullOrEmpty(previousDocumentKey))
                cancelXml += "<chCTe2>" + previousDocumentKey + "</chCTe2>";
            cancelXml += "</infCanc></retCancCTe>";
            return cancelXml;
        }

        /// <summary>
        /// Mount an CTe cancel message with the information of the cancel xml request sent by the ERP.
        /// </summary>        
        public string GetCancelXmlERP(string documentKey, int cstat, string version, string tpAmb)
        {
            // Uses the current time and the standard text for cstat; the six-argument overload it
            // calls writes no nProt element.
            return GetCancelXmlERP(documentKey, cstat, version, tpAmb, DateTime.Now, MessageFactory.CTe200.GetMessage(cstat));
        }

        /// <summary>
        /// Same message as the six-argument overload plus nProt, left-padded to fifteen digits,
        /// e.g. 123 becomes '000000000000123'; dhRecbto is formatted as yyyy-MM-ddTHH:mm:ss without
        /// an offset.
        /// </summary>
        public string GetCancelXmlERP(string documentKey, int cstat, string version, string tpAmb, DateTime dhRecbto, string xMotivo, long nProt)
        {
            documentKey = documentKey.RemoveDocumentKeyPrefix();
            var retString = string.Format("{0}<retCancCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"{1}\"><infCanc Id=\"ID{2}\"><tpAmb>{3}</tpAmb>" +
                "<verAplic>Oblato Enterprise</verAplic><cStat>{4}</cStat><xMotivo>{5}</xMotivo><chCTe>{2}</chCTe><dhRecbto>{6:yyyy-MM-ddTHH:mm:ss}</dhRecbto>" +
                "<nProt>{7}</nProt></infCanc></retCancCTe>", XMLFileDefinition, version, documentKey, tpAmb, cstat, xMotivo, dhRecbto, nProt.ToString().PadLeft(15, '0'));

            return retString;
        }

        public string GetCancelXmlERP(string documentKey, int cstat, string version, string tpAmb, DateTime dhRecbto, string xMotivo)
        {
            documentKey = documentKey.RemoveDocumentKeyPrefix();
            // Placeholder {2} appears twice, so the stripped key fills both the Id (after 'ID')
            // and chCTe; no nProt element is written.
            var retString = string.Format("{0}<retCancCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"{1}\"><infCanc Id=\"ID{2}\"><tpAmb>{3}</tpAmb>" +
                "<verAplic>Oblato Enterprise</verAplic><cStat>{4}</cStat><xMotivo>{5}</xMotivo><chCTe>{2}</chCTe><dhRecbto>{6:yyyy-MM-ddTHH:mm:ss}</dhRecbto>" +
                "</infCanc></retCancCTe>", XMLFileDefinition, version, documentKey, tpAmb, cstat, xMotivo, dhRecbto);

            return retString;
        }

        public string GetSendXmlERP(string documentKey, int code, string xMotivo, string tpAmb, string tpEmis)
        {
            // No previous key and a protocol of fifteen zeros.
            return GetSendXmlERP(documentKey, code, xMotivo, tpAmb, null, tpEmis, "000000000000000");
        }

        /// <summary>
        /// Synthetic infProt for the ERP: a blank xMotivo falls back to the standard text for the
        /// code, a blank tpEmis to '1', and the Id and digVal are fixed literals. tpEmis is written
        /// inside infProt, and a non-empty previous key adds chCTe2 before the closing tag.
        /// </summary>
        public string GetSendXmlERP(string documentKey, int code, string xMotivo, string tpAmb, string previousDocumentKey, string tpEmis, string nProt)
        {
            if (string.IsNullOrEmpty(xMotivo))
                xMotivo = MessageFactory.CTe200.GetMessage(code);
            documentKey = documentKey.RemoveDocumentKeyPrefix();
            if (previousDocumentKey != null)
                previousDocumentKey = previousDocumentKey.RemoveDocumentKeyPrefix();
            string dhRecbto = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            if (string.IsNullOrEmpty(tpEmis))
                tpEmis = "1";
            String receivedXml = "<infProt Id=\"ID000000011\"><tpAmb>" + tpAmb + "</tpAmb><verAplic>Oblato Enterprise</verAplic><chCTe>"+documentKey+"</chCTe><dhRecbto>" +
                dhRecbto + "</dhRecbto><nProt>"+nProt+"</nProt><digVal>YznhNlbhqGNzcijME65Vnbt3vyg=</digVal><cStat>" + code.ToString() + "</cStat><xMotivo>" + xMotivo + "</xMotivo><tpEmis>" +
                tpEmis + "</tpEmis>";

            if (!string.IsNullOrEmpty(previousDocumentKey))
                receivedXml += "<chCTe2>" + previousDocumentKey + "</chCTe2>";
            receivedXml += "</infProt>";

            return receivedXml;
        }

        public string GetSendXmlERP(string documentKey, int cstat, string tpAmb, long logDocId, string tpEmis, string nProt)
        {
            // Looks up the standard text for cstat and delegates with no previous key.
            string xMotivo = MessageFactory.CTe200.GetMessage(cstat);
            return GetSendXmlERP(documentKey, cstat, xMotivo, tpAmb, null, tpEmis, nProt);
        }

        public string GetSendXmlERP(string documentKey, int cstat, string tpAmb, long logDocId)
        {
            string messageCTe = MessageFactory.CTe200.GetMessage(cstat);
            // tpEmis comes from the log: '2' when the document has a CTeFS status recorded,
            // otherwise '1'; the protocol is fifteen zeros.
            string tpEmis = _databaseAccessFacade.InvokeSingleMethod(() => _pool.LogDocumentStatusService.HasStatus(logDocId, LogDocumentStatusEnum.CTeFS)) ? "2" : "1";
            return GetSendXmlERP(documentKey, cstat, messageCTe, tpAmb, null, tpEmis, "000000000000000");
        }

        /// <summary>
        /// For CT-e jobs with IntegrateCancEventsAsCanc set and DontIntegrateEventsCstats clear,
        /// rewrites a cancel event's answer into the cancel codes: 135 becomes 101 and 155 becomes
        /// 151, each with the matching standard text. It also gives a document without any xmlns a
        /// default namespace chosen from its key tags.
        /// </summary>
        public string CstatCompability(TorrelioJobVO job, string xml)
        {
            string retXml = xml;
            XDocument d = XDocument.Parse(xml);
            if (job is TorrelioCteJobVO)
            {
                var cstat = d.FindElement("cStat");
                var xMotivo = d.FindElement("xMotivo");
                // The document counts as a cancel when the events helper classifies it as
                // CTeCancelEvent or when it holds any retCancCTe element.
                var isCanceling = _eventsHelperCTe.GetSpecificEventProcessType(xml) == ProcessorEnum.CTeCancelEvent ||
                    !d.FindElements("retCancCTe").IsEmpty();
                if (job.JobConfigXmlObject.Fields.IntegrateCancEventsAsCanc && isCanceling)
                {
                    if (!job.JobConfigXmlObject.Fields.DontIntegrateEventsCstats)
                    {
                        // Other cStat values pass unchanged; cstat and xMotivo are edited in place
                        // on d, so the change reaches the serialised output.
                        switch (cstat.ValueOrDefault())
                        {
                            case "135": //evento registrado e vinculado
                                cstat.Value = "101"; //cancelado
                                xMotivo.Value = MessageFactory.CTe200.GetMessage(Convert.ToInt32(cstat.Value));
                                break;
                            case "155": //cancelamento homologado fora de prazo
                                cstat.Value = "151"; //cancelado fora de prazo
                                xMotivo.Value = MessageFactory.CTe200.GetMessage(Convert.ToInt32(cstat.Value));
                                break;
                        }
                    }
                }
                retXml = d.ToString(SaveOptions.DisableFormatting);
            }
            else
            {
                retXml = xml;
            }
            // The root gets a default namespace only when the original text contains no 'xmlns' at
            // all; a null from ReturnNamespaceFromXml leaves it as is.
            if (!xml.Contains("xmlns"))
            {
                string newNamespace = ReturnNamespaceFromXml(xml);
                if (!string.IsNullOrWhiteSpace(newNamespace))
                    d.Root.SetDefaultXmlNamespace(newNamespace);
            }

            // The result is taken from d here, so for every job type the caller gets the parsed
            // document reserialised without indentation, not the original text.
            retXml = d.ToString(SaveOptions.DisableFormatting);
            return retXml;
        }

        private static string ReturnNamespaceFromXml(string xml)
        {
            // Checks MDF-e tags first, then CT-e, then NF-e, so a text mentioning both chMDFe and
            // chCTe gets the MDF-e namespace; no match returns null.
            if (xml.Contains("chMDFe") || xml.Contains("<chave>MDFe"))
                return "http://www.portalfiscal.inf.br/mdfe";
            else if (xml.Contains("chCTe") || xml.Contains("<chave>CTe"))
                return "http://www.portalfiscal.inf.br/cte";
            else if (xml.Contains("chNFe") || xml.Contains("<chave>NFe"))
                return "http://www.portalfiscal.inf.br/nfe";
            else
                return null;
        }

        /// <summary>
        /// Prepares and signs a CT-e: RemoveExtraDocuments, then MakeCanonical, then every CR, LF
        /// and tab is deleted, including any inside text values, before RemoveSignature and the
        /// signing of infCte. When infCTeSupl is present its name is passed to SignElement as an
        /// extra argument.
        /// </summary>
        public string SignCTe(string xmlCTe, string certName, bool connStatus)
        {
            xmlCTe = RemoveExtraDocuments(xmlCTe);
            xmlCTe = MakeCanonical(xmlCTe);
            xmlCTe = xmlCTe.Replace("\r", "").Replace("\t", "").Replace("\n", "");
            if (xmlCTe.Contains("<infCTeSupl>"))
            {
                return HelperXml.SignElement(RemoveSignature(xmlCTe), "infCte", certName, "infCTeSupl");
            }
            else
            {
                return HelperXml.SignElement(RemoveSignature(xmlCTe), "infCte", certName);
            }
        }

        public string AddQRCodeLink(string xmlCTe, string documentKey, TorrelioCteJobVO job, ILog log)
        {
            // Adds or replaces the QR link: infCTeSupl is removed from the parsed document, the
            // connection is chosen by emission type, QrCodeCTeURL is set from it, and
            // GenerateQRCodeForCTe inserts the new link. QrCodeCTeURL must be set before that
            // call, since the link is built from it.
            XDocument docXML = new XDocument();
            docXML = XDocument.Parse(xmlCTe);
            xmlCTe = AdjustCTeQRCodeTags(docXML);

            var tpAmb = docXML.FindElement("ide").FindChild("tpAmb")?.ValueOrDefault();
            var tpEmis = docXML.FindElement("ide").FindChild("tpEmis")?.ValueOrDefault();
            CteConnectionVO connection;
            // Emission types 7 and 8 use the job's SVCConnection; every other type, and those two
            // when SVCConnection is null, use the link component's output connection.
            if (tpEmis.IsEqualsAny("7", "8"))
                connection = job.SVCConnection;
            else
                connection = (CteConnectionVO)job.TorrelioLinkComponent.OutputConnection;
            connection = connection == null ? (CteConnectionVO)job.TorrelioLinkComponent.OutputConnection : connection;

            xmlCTe = AdjustCTeQRCodeTags(docXML);

            QrCodeCTeURL = connection.cteQrcode;

            // Only types 2, 4 and 5 get a signed link; 7 and 8 get the plain link built on the SVC
            // connection's URL.
            var isContingencyType = tpEmis.IsEqualsAny("2", "4", "5");
            log.DebugFormat("Adicionando link do QRCode no documento: {0}", documentKey);
            return GenerateQRCodeForCTe(xmlCTe, documentKey, tpAmb, docXML, isContingencyType, job.CertficateName);
        }

        public string SignXmlCancCTe (string xmlCanc, string certificateName, bool connStatus)
        {
            // Signs the infCanc element of a cancel request such as CreateXmlCancelCTe builds,
            // after RemoveSignature.
            return HelperXml.SignElement(RemoveSignature (xmlCanc), "infCanc", certificateName);
        }

        public string GetXmlWithNRegEPEC(IProcessorDTO processor, string eXml)
        {
            // Both processor overloads take the log document id from the processor and delegate.
            return GetXmlWithNRegEPEC(processor.LogDocID, eXml);
        }
        public string GetXmlWithNRegEPECHQL(IProcessorDTO processor, string eXml)
        {
            return GetXmlWithNRegEPECHQL(processor.LogDocID, eXml);
        }

        /// <summary>
        /// For an EPEC emission (text contains '&lt;tpEmis&gt;4') with a positive logDocId, fetches
        /// the registered EPEC number and inserts &lt;nRegEPEC&gt; before '&lt;/ide&gt;', at every
        /// occurrence of that tag. A blank number or any exception leaves the text unchanged.
        /// </summary>
        public string GetXmlWithNRegEPEC(long logDocId, string eXml)
        {
            string nRegEPEC;
            try
            {
                if (eXml.IndexOf("<tpEmis>4") > -1 && logDocId > 0)
                {
                    nRegEPEC = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetNRegEPEC(logDocId));
                    if (!string.IsNullOrEmpty(nRegEPEC))
                        eXml = eXml.Replace("</ide>", "<nRegEPEC>" + nRegEPEC + "</nRegEPEC></ide>");
                }
            }
            catch { }
            return eXml;
        }

        /// <summary>
        /// Same as GetXmlWithNRegEPEC, fetching the number through GetNRegEPECHQL.
        /// </summary>
        public string GetXmlWithNRegEPECHQL(long logDocId, string eXml)
        {
            string nRegEPEC;
            try
            {
                if (eXml.IndexOf("<tpEmis>4") > -1 && logDocId > 0)
                {
                    nRegEPEC = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetNRegEPECHQL(logDocId));
                    if (!string.IsNullOrEmpty(nRegEPEC))
                        eXml = eXml.Replace("</ide>", "<nRegEPEC>" + nRegEPEC + "</nRegEPEC></ide>");
                }
            }
            catch { }
            return eXml;
        }

        /*Forms Util*/

        /// <summary>
        /// Build a xml with formulary informations of eventos cte.
        /// </summary>
        /// <param name="procEventCTe">ProcEventCTe Xml</param>
        /// <returns>Xml with options of formulary billet.</returns>
        public string CreateXmlExtraDocFromProcEventCTe(string procEventCTe)
        {
            // The eventoCTe and retEventoCTe parts are serialised and parsed again separately, so
            // each lookup below sees only its own half.
            XDocument parsedXml = XDocument.Parse(procEventCTe);

            StringBuilder extraDoc = new StringBuilder("<documento>");
            var dhVentHq = string.Empty;
            var nProthq = string.Empty;
            // EVTCCE is the same InitialTag CreateXmlDataFromProcEventCTe uses to find the job's
            // form.
            extraDoc.Append("<formulario>EVTCCE</formulario>");
            var eventoCteXML = parsedXml.FindElement("eventoCTe").ToString();
            var retEventoCteXML = parsedXml.FindElement("retEventoCTe").ToString();

            XDocument eventoCTe = XDocument.Parse(eventoCteXML);
            XDocument retEventoCTe = XDocument.Parse(retEventoCteXML);

            extraDoc.Append("<DOCUMENTO_EVENTO_ID>" + eventoCTe.FindElement("infEvento").Attributes("Id").FirstOrDefault().Value + "</DOCUMENTO_EVENTO_ID>");
            // Each field is written only when its opening tag appears in the serialised text,
            // which matches '<cOrgao>' only for an unprefixed element without attributes.
            if (eventoCTe.ToString().Contains("<cOrgao>"))
                extraDoc.Append("<DOCUMENTO_EVENTO_CORGAO>" + eventoCTe.FindElement("cOrgao").ValueOrDefault() + "</DOCUMENTO_EVENTO_CORGAO>");
            if (eventoCTe.ToString().Contains("<tpAmb>"))
                extraDoc.Append("<DOCUMENTO_EVENTO_TPAMB>" + eventoCTe.FindElement("tpAmb").ValueOrDefault() + "</DOCUMENTO_EVENTO_TPAMB>");
            if (eventoCTe.ToString().Contains("<CNPJ>"))
                extraDoc.Append("<DOCUMENTO_EVENTO_CNPJ>" + eventoCTe.FindElement("CNPJ").ValueOrDefault() + "</DOCUMENTO_EVENTO_CNPJ>");
            // The return's chCTe is written under two names, DOCUMENTO_EVENTO_CHCTE and
            // DOCUMENTO_RETEVENTO_CHCTE, and dhRegEvento likewise under DHREGEVENTO and
            // RETEVENTO_DHEVENTO.
            if (retEventoCTe.ToString().Contains("<chCTe>"))
                extraDoc.Append("<DOCUMENTO_EVENTO_CHCTE>" + retEventoCTe.FindElement("chCTe").ValueOrDefault() + "</DOCUMENTO_EVENTO_CHCTE>");
            if (retEventoCTe.ToString().Contains("<chCTe>"))
                extraDoc.Append("<DOCUMENTO_RETEVENTO_CHCTE>" + retEventoCTe.FindElement("chCTe").ValueOrDefault() + "</DOCUMENTO_RETEVENTO_CHCTE>");
            if (retEventoCTe.ToString().Contains("<dhRegEvento>"))
                extraDoc.Append("<DOCUMENTO_EVENTO_DHREGEVENTO>" + retEventoCTe.FindElement("dhRegEvento").ValueOrDefault() + "</DOCUMENTO_EVENTO_DHREGEVENTO>");
            if (eventoCTe.ToString().Contains("<tpEvento>"))
                extraDoc.Append("<DOCUMENTO_EVENTO_TPEVENTO>" + eventoCTe.FindElement("tpEvento").ValueOrDefault() + "</DOCUMENTO_EVENTO_TPEVENTO>");
            if (eventoCTe.ToString().Contains("<nSeqEvento>"))
                extraDoc.Append("<DOCUMENTO_EVENTO_NSEQEVENTO>" + eventoCTe.FindElement("nSeqEvento").ValueOrDefault() + "</DOCUMENTO_EVENTO_NSEQEVENTO>");
            if (eventoCTe.ToString().Contains("<descEvento>"))
                extraDoc.Append("<DOCUMENTO_EVENTO_DETEVENTO_DESCEVENTO>" + eventoCTe.FindElement("descEvento").ValueOrDefault() + "</DOCUMENTO_EVENTO_DETEVENTO_DESCEVENTO>");
            if (eventoCTe.ToString().Contains("<xCondUso>"))
                extraDoc.Append("<DOCUMENTO_EVENTO_DETEVENTO_XCONDUSO>" + eventoCTe.FindElement("xCondUso").ValueOrDefault() + "</DOCUMENTO_EVENTO_DETEVENTO_XCONDUSO>");

            if (retEventoCTe.ToString().Contains("<dhRegEvento>"))
            {
                dhVentHq = retEventoCTe.FindElement("dhRegEvento").ValueOrDefault();
                extraDoc.Append("<DOCUMENTO_RETEVENTO_DHEVENTO>" + dhVentHq + "</DOCUMENTO_RETEVENTO_DHEVENTO>");
            }

            if (retEventoCTe.ToString().Contains("<nProt>"))
            {
                nProthq = retEventoCTe.FindElement("nProt").ValueOrDefault();
                extraDoc.Append("<DOCUMENTO_RETEVENTO_NPROT>" + nProthq + "</DOCUMENTO_RETEVENTO_NPROT>");
            }

            // NPROTDATE joins protocol and registration time as 'nProt dd/MM/yyyy - HH:mm:ss';
            // with only the protocol present the value is the protocol followed by a space.
            if (!string.IsNullOrWhiteSpace(dhVentHq) || !string.IsNullOrWhiteSpace(nProthq))
            {
                dhVentHq = string.IsNullOrWhiteSpace(dhVentHq) ? string.Empty : Convert.ToDateTime(dhVentHq).ToString("dd/MM/yyyy - HH:mm:ss");
                extraDoc.Append("<DOCUMENTO_RETEVENTO_NPROTDATE>" + string.Format("{0} {1}", nProthq, dhVentHq) + "</DOCUMENTO_RETEVENTO_NPROTDATE>");
            }

            // Each infCorrecao gets a zero-based suffix on its tag names (.0, .1, ...), counted
            // per group even when a group lacks some of the four fields, so the fields of one
            // correction share one suffix.
            var lstInfCorrecao = eventoCTe.FindElements("infCorrecao").ToList();
            int countInfCorrecao = 0;
            foreach (var item in lstInfCorrecao)
            {
                if (item.ToString().Contains("<grupoAlterado>"))
                    extraDoc.Append("<DOCUMENTO_EVENTO_INFCORRECAO_GRUPOALTERADO." + countInfCorrecao + ">" + item.FindChild("grupoAlterado").ValueOrDefault() + "</DOCUMENTO_EVENTO_INFCORRECAO_GRUPOALTERADO." + countInfCorrecao + ">");
                if (item.ToString().Contains("<campoAlterado>"))
                    extraDoc.Append("<DOCUMENTO_EVENTO_INFCORRECAO_CAMPOALTERADO." + countInfCorrecao + ">" + item.FindChild("campoAlterado").ValueOrDefault() + "</DOCUMENTO_EVENTO_INFCORRECAO_CAMPOALTERADO." + countInfCorrecao + ">");
                if (item.ToString().Contains("<valorAlterado>"))
                    extraDoc.Append("<DOCUMENTO_EVENTO_INFCORRECAO_VALORALTERADO." + countInfCorrecao + ">" + item.FindChild("valorAlterado").ValueOrDefault() + "</DOCUMENTO_EVENTO_INFCORRECAO_VALORALTERADO." + countInfCorrecao + ">");
                if (item.ToString().Contains("<nroItemAlterado>"))
                    extraDoc.Append("<DOCUMENTO_EVENTO_INFCORRECAO_NROITEMALTERADO." + countInfCorrecao + ">" + item.FindChild("nroItemAlterado").ValueOrDefault() + "</DOCUMENTO_EVENTO_INFCORRECAO_NROITEMALTERADO." + countInfCorrecao + ">");
                countInfCorrecao++;
            }

            extraDoc.Append("</documento>");

            return extraDoc.ToString();
        }


        /// <summary>
        /// Build a xml with the information that will be used in forms and prints an billet using the xml.
        /// </summary>
        /// <param name="procEventCTe">ProcEventCTe Xml</param>
        /// <returns>Xml with options of formulary billet.</returns>        
        public string CreateXmlDataFromProcEventCTe(string procEventCTe, TorrelioCteJobVO job)
        {
            // Produces the same event fields as CreateXmlExtraDocFromProcEventCTe, but as
            // register/attribute/value entries inside the XMLDataFile layout, with an XMLHead
            // describing the job's EVTCCE form; attribute names carry a doubled
            // DOCUMENTO_DOCUMENTO_ prefix.
            XDocument parsedXml = XDocument.Parse(procEventCTe);

            string dhVentHq = string.Empty;
            string nProthq = string.Empty;
            var eventoCteXML = parsedXml.FindElement("eventoCTe").ToString();
            var retEventoCteXML = parsedXml.FindElement("retEventoCTe").ToString();
            XDocument eventoCTe = XDocument.Parse(eventoCteXML);
            XDocument retEventoCTe = XDocument.Parse(retEventoCteXML);

            // The form is the first of job.Formularys whose InitialTag is exactly 'EVTCCE'; with
            // none, formulary is null and reading its Path below throws NullReferenceException.
            var formulary = job.Formularys.FirstOrDefault(x => x.InitialTag.Equals("EVTCCE"));

            var canceledDanfe = new StringBuilder(@"<?xml version=""1.0"" encoding=""UTF-8""?>");

            canceledDanfe.Append(@"<XMLDataFile>");
            canceledDanfe.Append(@"<Groups pjlHeaderData="""" pjlFooterData="""">");
            canceledDanfe.Append("<Formulary>");
            canceledDanfe.Append("<XMLHead>");
            // The form name is the form path's file name without extension; Convert.ToInt16 turns
            // the InsertInCold and IsDanfe values into numbers, 1 or 0 for booleans.
            canceledDanfe.Append("<Form name=\"" + Path.GetFileNameWithoutExtension(formulary.Path) + "\">");
            canceledDanfe.Append("<PrinterName>" + formulary.Printer.Name + "</PrinterName>");
            canceledDanfe.Append("<RawData>" + formulary.RawData + "</RawData>");
            canceledDanfe.Append("<InsertInCold>" + Convert.ToInt16(formulary.InsertInCold) + "</InsertInCold>");
            canceledDanfe.Append("<IsDanfe>" + Convert.ToInt16(formulary.IsDanfe) + "</IsDanfe>");
            canceledDanfe.Append("<DocumentUser>FormsUser</DocumentUser>");
            canceledDanfe.Append("<DocumentTitle>No Name</DocumentTitle>");
            canceledDanfe.Append("<pjlHeaderData/>");
            canceledDanfe.Append("<pjlFooterData/>");
            canceledDanfe.Append("<AutomaticFields/>");
            canceledDanfe.Append("</Form>");
            canceledDanfe.Append("</XMLHead>");
            canceledDanfe.Append("<XMLBody>");
            canceledDanfe.Append("<register>");
            // The event Id register is the only one written unconditionally; the others follow the
            // same presence tests as the extra-document variant.
            canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_ID</attribute>");
            canceledDanfe.Append("<value>" + eventoCTe.FindElement("infEvento").Attributes("Id").FirstOrDefault().Value + "</value>");
            canceledDanfe.Append("</register>");

            if (eventoCTe.ToString().Contains("<cOrgao>"))
            {
                canceledDanfe.Append("<register>");
                canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_CORGAO</attribute>");
                canceledDanfe.Append("<value>" + eventoCTe.FindElement("cOrgao").ValueOrDefault() + "</value>");
                canceledDanfe.Append("</register>");
            }
            if (eventoCTe.ToString().Contains("<tpAmb>"))
            {
                canceledDanfe.Append("<register>");
                canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_TPAMB</attribute>");
                canceledDanfe.Append("<value>" + eventoCTe.FindElement("tpAmb").ValueOrDefault() + "</value>");
                canceledDanfe.Append("</register>");
            }
            if (eventoCTe.ToString().Contains("<CNPJ>"))
            {
                canceledDanfe.Append("<register>");
                canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_CNPJ</attribute>");
                canceledDanfe.Append("<value>" + eventoCTe.FindElement("CNPJ").ValueOrDefault() + "</value>");
                canceledDanfe.Append("</register>");
            }
            if (retEventoCTe.ToString().Contains("<chCTe>"))
            {
                canceledDanfe.Append("<register>");
                // Unlike the extra-document variant, chCTe is written only under its RETEVENTO
                // name, and dhRegEvento only as RETEVENTO_DHEVENTO.
                canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_RETEVENTO_CHCTE</attribute>");
                canceledDanfe.Append("<value>" + retEventoCTe.FindElement("chCTe").ValueOrDefault() + "</value>");
                canceledDanfe.Append("</register>");
            }
            if (eventoCTe.ToString().Contains("<tpEvento>"))
            {
                canceledDanfe.Append("<register>");
                // This register's text, attribute then value with nothing between, is exactly what
                // GetCCeFormularyFromXmlData and RemoveCCeFormularyFromXmlData search for, so
                // their filtering depends on this layout.
                canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_TPEVENTO</attribute>");
                canceledDanfe.Append("<value>" + eventoCTe.FindElement("tpEvento").ValueOrDefault() + "</value>");
                canceledDanfe.Append("</register>");
            }
            if (eventoCTe.ToString().Contains("<nSeqEvento>"))
            {
                canceledDanfe.Append("<register>");
                canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_NSEQEVENTO</attribute>");
                canceledDanfe.Append("<value>" + eventoCTe.FindElement("nSeqEvento").ValueOrDefault() + "</value>");
                canceledDanfe.Append("</register>");
            }
            if (eventoCTe.ToString().Contains("<descEvento>"))
            {
                canceledDanfe.Append("<register>");
                canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_DETEVENTO_DESCEVENTO</attribute>");
                canceledDanfe.Append("<value>" + eventoCTe.FindElement("descEvento").ValueOrDefault() + "</value>");
                canceledDanfe.Append("</register>");
            }
            if (eventoCTe.ToString().Contains("<xCondUso>"))
            {
                canceledDanfe.Append("<register>");
                canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_DETEVENTO_XCONDUSO</attribute>");
                canceledDanfe.Append("<value>" + eventoCTe.FindElement("xCondUso").ValueOrDefault() + "</value>");
                canceledDanfe.Append("</register>");
            }
            if (retEventoCTe.ToString().Contains("<dhRegEvento>"))
            {
                dhVentHq = retEventoCTe.FindElement("dhRegEvento").ValueOrDefault();
                canceledDanfe.Append("<register>");
                canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_RETEVENTO_DHEVENTO</attribute>");
                canceledDanfe.Append("<value>" + dhVentHq + "</value>");
                canceledDanfe.Append("</register>");
            }
            if (retEventoCTe.ToString().Contains("<nProt>"))
            {
                nProthq = retEventoCTe.FindElement("nProt").ValueOrDefault();
                canceledDanfe.Append("<register>");
                canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_RETEVENTO_NPROT</attribute>");
                canceledDanfe.Append("<value>" + nProthq + "</value>");
                canceledDanfe.Append("</register>");
            }

            if (!string.IsNullOrWhiteSpace(dhVentHq) || !string.IsNullOrWhiteSpace(nProthq))
            {
                // Same combined 'nProt dd/MM/yyyy - HH:mm:ss' value as in the extra-document
                // variant.
                dhVentHq = string.IsNullOrWhiteSpace(dhVentHq) ? string.Empty : Convert.ToDateTime(dhVentHq).ToString("dd/MM/yyyy - HH:mm:ss");
                canceledDanfe.Append("<register>");
                canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_RETEVENTO_NPROTDATE</attribute>");
                canceledDanfe.Append("<value>" + string.Format("{0} {1}", nProthq, dhVentHq) + "</value>");
                canceledDanfe.Append("</register>");
            }

            var lstInfCorrecao = eventoCTe.FindElements("infCorrecao").ToList();
            int countInfCorrecao = 0;
            foreach (var item in lstInfCorrecao)
            {
                if (item.ToString().Contains("<grupoAlterado>"))
                {
                    canceledDanfe.Append("<register>");
                    canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_INFCORRECAO_GRUPOALTERADO." + countInfCorrecao + "</attribute>");
                    canceledDanfe.Append("<value>" + item.FindChild("grupoAlterado").ValueOrDefault() + "</value>");
                    canceledDanfe.Append("</register>");
                }
                if (item.ToString().Contains("<campoAlterado>"))
                {
                    canceledDanfe.Append("<register>");
                    canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_INFCORRECAO_CAMPOALTERADO." + countInfCorrecao + "</attribute>");
                    canceledDanfe.Append("<value>" + item.FindChild("campoAlterado").ValueOrDefault() + "</value>");
                    canceledDanfe.Append("</register>");
                }
                if (item.ToString().Contains("<valorAlterado>"))
                {
                    canceledDanfe.Append("<register>");
                    canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_INFCORRECAO_VALORALTERADO." + countInfCorrecao + "</attribute>");
                    canceledDanfe.Append("<value>" + item.FindChild("valorAlterado").ValueOrDefault() + "</value>");
                    canceledDanfe.Append("</register>");
                }
                if (item.ToString().Contains("<nroItemAlterado>"))
                {
                    canceledDanfe.Append("<register>");
                    canceledDanfe.Append("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_INFCORRECAO_NROITEMALTERADO." + countInfCorrecao + "</attribute>");
                    canceledDanfe.Append("<value>" + item.FindChild("nroItemAlterado").ValueOrDefault() + "</value>");
                    canceledDanfe.Append("</register>");
                }
                countInfCorrecao++;
            }

            canceledDanfe.Append("</XMLBody>");
            canceledDanfe.Append("</Formulary>");
            canceledDanfe.Append("</Groups>");
            canceledDanfe.Append("</XMLDataFile>");

            string retxml = canceledDanfe.ToString();
            return retxml;
        }

        public string GetPedConsultADeXml(bool production, string CNPJEmit, string protReceb)
        {
            // Builds a ConsADe request after the XML declaration; the version attribute comes from
            // the WebServicesProduction or WebServicesHomolog settings in GeneralSettingsCache,
            // chosen by production.
            StringBuilder pedXml = new StringBuilder(HelperXml.XMLFileDefinition);
            pedXml.Append("<ConsADe versao=\"")
                .Append(production
                    ? GeneralSettingsCache.ADeConfig.XmlObject.WebServicesProduction.ConsultVersion
                    : GeneralSettingsCache.ADeConfig.XmlObject.WebServicesHomolog.ConsultVersion)
                .Append("\"><infConsADe><CNPJEmi>")
                .Append(CNPJEmit)
                .Append("</CNPJEmi><ProtReceb>")
                .Append(protReceb)
                .Append("</ProtReceb></infConsADe></ConsADe>");
            return pedXml.ToString();
        }

        public string GetPedReturnADeXml(bool production, string CNPJEmit, string protReceb)
        {
            // Same shape as GetPedConsultADeXml with RetADe/infRetADe and the ReturnVersion
            // setting.
            StringBuilder pedXml = new StringBuilder(HelperXml.XMLFileDefinition);
            pedXml.Append("<RetADe versao=\"")
                .Append(production
                    ? GeneralSettingsCache.ADeConfig.XmlObject.WebServicesProduction.ReturnVersion
                    : GeneralSettingsCache.ADeConfig.XmlObject.WebServicesHomolog.ReturnVersion)
                .Append("\"><infRetADe><CNPJEmi>")
                .Append(CNPJEmit)
                .Append("</CNPJEmi><ProtReceb>")
                .Append(protReceb)
                .Append("</ProtReceb></infRetADe></RetADe>");
            return pedXml.ToString();
        }

        public string ConvertADeReturn(string newADeReturn)
        {
            // Flattens an ADe return into an infDOCCTe fragment: five values from the first
            // matching elements, then one nConfADe block per source nConfADe. The template is a
            // verbatim string, so its line breaks and indentation stay in the output; values go in
            // through placeholders {0} to {5}.
            var basicxml = @"<infDOCCTe>
	                                <chCTe>{0}</chCTe>
	                                <dtEmiCTe>{1}</dtEmiCTe>
	                                <serieCTe>{2}</serieCTe>
	                                <numCTe>{3}</numCTe>
                                    <ParamLiberacaoNC>{4}</ParamLiberacaoNC>
	                                {5}
                                </infDOCCTe>
                                ";

            XDocument loadRetADe = XDocument.Parse(newADeReturn);

            var chCTe = loadRetADe.FindElement("chCTe").ValueOrDefault();
            var dhEmi = loadRetADe.FindElement("dtEmiCTe").ValueOrDefault();
            var serie = loadRetADe.FindElement("serieCTe").ValueOrDefault();
            var numero = loadRetADe.FindElement("numCTe").ValueOrDefault();
            var paramLiberacao = loadRetADe.FindElement("ParamLiberacaoNC").ValueOrDefault();

            string nConfADes = string.Empty;
            // Each nConfADe block carries the CodGrupoNC attribute, xDesc and xRec of its first
            // GrupoNC; the blocks are concatenated into one string placed at {5}, empty when there
            // is none.
            loadRetADe.FindElements("nConfADe").ForEach(x => 
            {
                nConfADes += "<nConfADe>";
                var grupoNC = x.FindChild("GrupoNC");
                nConfADes += "<Cod>" + grupoNC.FindAttribute("CodGrupoNC").ValueOrDefault() + "</Cod>";
                nConfADes += "<xDesc>" + grupoNC.FindChild("xDesc").ValueOrDefault() + "</xDesc>";
                nConfADes += "<xRec>" + grupoNC.FindChild("xRec").ValueOrDefault() + "</xRec>";
                nConfADes += "</nConfADe>";
            });

            basicxml = string.Format(basicxml, chCTe, dhEmi, serie, numero, paramLiberacao, nConfADes);

            return basicxml;
        }

        public string CreateXmlEPEC(string xmlCTe, string cUF, string tbAmb, string certName, CteConnectionVO connection, bool updateHourOnDhEmiForEpec, bool addvICMSSTOnEPEC)
        {
            // Builds and signs a complete EPEC eventoCTe (tpEvento 110113): key from the infCte
            // Id, cOrgao from GetcOrgao, tpAmb and CNPJ from the CT-e, the detail from
            // CreateEPECAnyXML, all under the connection's CabVersionEPECReceipt, then SignEPECCTe
            // over infEvento.
            XDocument parsedXml = XDocument.Parse(xmlCTe);

            var key = parsedXml.FindElement("infCte").FindAttribute("Id").Value.RemoveDocumentKeyPrefix();
            // dhEvento is local now shifted by TimeZoneEpec minutes, e.g. -60 moves it one hour
            // back; if that falls before dhEmi it becomes dhEmi plus one second, so the event is
            // never dated before the emission.
            DateTime dhEvento = DateTime.Now.AddMinutes(connection.TimeZoneEpec);
            // The Id sequence is '001' for version 4.00 and '01' otherwise, while the nSeqEvento
            // element is written as '01' in both cases.
            var nseq = connection.CabVersionEPECReceipt == "4.00" ? "001" : "01";
            StringBuilder xmlEPEC = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + "<eventoCTe xmlns=\"http://www.portalfiscal.inf.br/cte\" versao=\"" + connection.CabVersionEPECReceipt + "\" >");

            // validate if dhEvento is bigger than dhEmi
            XDocument load = XDocument.Parse(xmlCTe);
            var dhEmiDate = Convert.ToDateTime(load.FindElement("ide").FindChild("dhEmi").ValueOrDefault());
            if (dhEvento < dhEmiDate)
                dhEvento = Convert.ToDateTime(dhEmiDate).AddSeconds(1);

            var newDhEvento = DataServiceHelper.ChangeDate(dhEvento, (int)connection.Uf);

            // Id layout: 'ID110113' + key + sequence.
            xmlEPEC.Append("<infEvento Id=\"ID110113" + key + nseq + "\">");
            //cOrgao
            xmlEPEC.Append("<cOrgao>" + GetcOrgao(cUF, key) + "</cOrgao>");
            //tpAmb
            xmlEPEC.Append("<tpAmb>" + parsedXml.FindElement("ide").FindChild("tpAmb").Value + "</tpAmb>");
            //CNPJ
            xmlEPEC.Append("<CNPJ>" + parsedXml.FindElement("emit").FindChild("CNPJ").Value + "</CNPJ>");
            //chCTe
            xmlEPEC.Append("<chCTe>" + key + "</chCTe>");
            //dhEvento
            xmlEPEC.Append("<dhEvento>" + (connection.CabVersionEPECReceipt.IsEqualsAny("3.00", "4.00") ? dhEvento.ToString("yyyy-MM-ddTHH:mm:ssK") : dhEvento.ToString("yyyy-MM-ddTHH:mm:ss")) + "</dhEvento>");
            //tpEvento
            xmlEPEC.Append("<tpEvento>110113</tpEvento>");
            //nseq
            xmlEPEC.Append("<nSeqEvento>01</nSeqEvento>");
            //detEvento
            xmlEPEC.Append("<detEvento versaoEvento=\"" + connection.CabVersionEPECReceipt + "\">");
            //create the epec detEvento
            xmlEPEC.Append(CreateEPECAnyXML(xmlCTe, cUF, connection, updateHourOnDhEmiForEpec, addvICMSSTOnEPEC));
            xmlEPEC.Append("</detEvento>");
            xmlEPEC.Append("</infEvento>");
            xmlEPEC.Append("</eventoCTe>");


            // Signing is the last step, so callers receive the signed event text.
            return SignEPECCTe(xmlEPEC.ToString(), certName, false);
        }

        public string RemoveDacteForFdf(string xmlData)
        {
            // Empties the FDFs element of a print data file while keeping the element; the result
            // is indented XDocument text without declaration.
            XDocument parsedXml = XDocument.Parse(xmlData);

            parsedXml.FindElement("FDFs").RemoveNodes();

            return parsedXml.ToString();
        }


        /// <summary>
        /// Drops every print form flagged &lt;IsDanfe&gt;1&lt;/IsDanfe&gt; from an XMLDataFile.
        /// With more than one '&lt;Groups' in the text whole Groups elements are removed, otherwise
        /// the Formulary elements of the single Groups; each match is removed by replacing its
        /// OuterXml with nothing in the document text.
        /// </summary>
        public string RemoveDacteFormulary(string xmlData)
        {            
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlData);
            // Working on doc.OuterXml instead of the text as received puts it in the same
            // serialised form as each node's OuterXml, so the Replace calls below can find them.
            xmlData = doc.OuterXml;
            // Differing first and last indexes of '<Groups' mean it occurs more than once.
            if (xmlData.IndexOf("<Groups") != xmlData.LastIndexOf("<Groups"))
            {
                XmlNodeList groupNodeToReplace = doc.SelectNodes("/XMLDataFile/Groups");
                foreach (XmlNode group in groupNodeToReplace)
                {
                    if (group.OuterXml.Contains("<IsDanfe>1</IsDanfe>"))
                        xmlData = xmlData.Replace(group.OuterXml, "");
                }
            }
            else
            {
                XmlNodeList groupNodeToReplace = doc.SelectNodes("/XMLDataFile/Groups/Formulary");
                foreach (XmlNode group in groupNodeToReplace)
                {
                    if (group.OuterXml.Contains("<IsDanfe>1</IsDanfe>"))
                        xmlData = xmlData.Replace(group.OuterXml, "");
                }
            }
            return xmlData;
        }

        /// <summary>
        /// Inverse of RemoveCCeFormularyFromXmlData: keeps only the Groups (or Formulary) elements
        /// whose text contains the TPEVENTO register with value 110110 and removes the rest, by the
        /// same OuterXml replacement as RemoveDacteFormulary.
        /// </summary>
        public string GetCCeFormularyFromXmlData(string xmlData)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlData);
            xmlData = doc.OuterXml;
            if (xmlData.IndexOf("<Groups") != xmlData.LastIndexOf("<Groups"))
            {
                XmlNodeList groupNodeToReplace = doc.SelectNodes("/XMLDataFile/Groups");
                foreach (XmlNode group in groupNodeToReplace)
                {
                    if (!group.OuterXml.Contains("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_TPEVENTO</attribute><value>110110</value>"))
                        xmlData = xmlData.Replace(group.OuterXml, "");
                }
            }
            else
            {
                XmlNodeList groupNodeToReplace = doc.SelectNodes("/XMLDataFile/Groups/Formulary");
                foreach (XmlNode group in groupNodeToReplace)
                {
                    if (!group.OuterXml.Contains("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_TPEVENTO</attribute><value>110110</value>"))
                        xmlData = xmlData.Replace(group.OuterXml, "");
                }
            }
            return xmlData;
        }

        /// <summary>
        /// Removes the Groups (or Formulary) elements that contain the TPEVENTO 110110 register and
        /// keeps the others.
        /// </summary>
        public string RemoveCCeFormularyFromXmlData(string xmlData)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlData);
            xmlData = doc.OuterXml;
            if (xmlData.IndexOf("<Groups") != xmlData.LastIndexOf("<Groups"))
            {
                XmlNodeList groupNodeToReplace = doc.SelectNodes("/XMLDataFile/Groups");
                foreach (XmlNode group in groupNodeToReplace)
                {
                    if (group.OuterXml.Contains("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_TPEVENTO</attribute><value>110110</value>"))
                        xmlData = xmlData.Replace(group.OuterXml, "");
                }
            }
            else
            {
                XmlNodeList groupNodeToReplace = doc.SelectNodes("/XMLDataFile/Groups/Formulary");
                foreach (XmlNode group in groupNodeToReplace)
                {
                    if (group.OuterXml.Contains("<attribute>DOCUMENTO_DOCUMENTO_EVENTO_TPEVENTO</attribute><value>110110</value>"))
                        xmlData = xmlData.Replace(group.OuterXml, "");
                }
            }
            return xmlData;
        }


        /// <summary>
        /// In every Formulary whose IsDanfe is '0', keeps only the registers whose attribute starts
        /// with one of these prefixes. No prefix is the start of another, so each register is kept
        /// at most once.
        /// </summary>
        public string RemoveDacteInfoFromCceXmlData(string xmlData)
        {
            List<string> dacteTags = new List<string>()
            {"DOCUMENTO", "IDE", "EMIT", "REM", "EXPED", "RECEB", "DEST", "TOMADOR"};

            XDocument doc = XDocument.Parse(xmlData);
            var groups = doc.FindElements("Formulary").Where(x => x.FindChild("XMLHead").FindChild("IsDanfe").Value == "0");

            foreach(var group in groups)
            {
                List<XElement> regs = new List<XElement>();
                var body = group.FindChild("XMLBody");
                foreach (var reg in body.Elements())
                {                    
                    regs.AddRange(
                        dacteTags
                        .Where(tag => reg.FindChild("attribute").Value.StartsWith(tag))
                        .Select(tag => reg));
                }

                // When no register matches, the body is left unchanged rather than emptied;
                // RemoveAll also clears any attributes of XMLBody.
                if (regs.Any())
                {
                    body.RemoveAll();
                    body.Add(regs);
                }
            }

            var xmlRemoved = doc.ToString(SaveOptions.DisableFormatting);

            return xmlRemoved;
        }

        public string CreateProcCTe(string autXml, string retXml)
        {
            // Wraps a CT-e and its protocol into cteProc; infCte's version tags both cteProc and
            // protCTe. retXml goes inside protCTe, so it fits an infProt fragment like those from
            // GetRetReceptionPatternCTe or GetSendXmlERP.
            string documentVersion = XDocument.Parse(autXml).FindElement("infCte").Attribute("versao").Value;
            string procCteFormat = "<cteProc versao=\"{0}\" xmlns=\"http://www.portalfiscal.inf.br/cte\">{1}<protCTe versao=\"{0}\">{2}</protCTe></cteProc>";

            // Both parts lose their XML declaration and are reserialised before string.Format
            // places them.
            autXml = RemoveXmlDefinition(autXml);
            retXml = RemoveXmlDefinition(retXml);

            return string.Format(procCteFormat, documentVersion, autXml, retXml);
        }

        public string CreateProcEventoCTe (string eventXml, string retEventXml)
        {
            // Same pattern for events: eventoCTe's versao tags procEventoCTe and a retEventoCTe
            // wrapper placed around the return text.
            string evtVersion = XDocument.Parse(eventXml).FindElement("eventoCTe").Attribute("versao").Value;
            string procEvtNFeFormat = "<procEventoCTe versao=\"{0}\" xmlns=\"http://www.portalfiscal.inf.br/cte\">{1}<retEventoCTe versao=\"{0}\">{2}</retEventoCTe></procEventoCTe>";

            eventXml = RemoveXmlDefinition(eventXml);
            retEventXml = RemoveXmlDefinition(retEventXml);

            return string.Format(procEvtNFeFormat, evtVersion, eventXml, retEventXml);
        }

        public string CreateProcInutCTe (string inutXml, string retInutXml)
        {
            // The request and return are concatenated inside procInutCTe, tagged with inutCTe's
            // version, with no extra wrapper around the return.
            string documentVersion = XDocument.Parse(inutXml).FindElement("inutCTe").Attribute("versao").Value;
            string procInuNFeFormat = "<procInutCTe versao=\"{0}\" xmlns=\"http://www.portalfiscal.inf.br/cte\">{1}{2}</procInutCTe>";

            inutXml = RemoveXmlDefinition(inutXml);
            retInutXml = RemoveXmlDefinition(retInutXml);

            return string.Format(procInuNFeFormat, documentVersion, inutXml, retInutXml);
        }

        private string RemoveXmlDefinition(string xml)
        {
            // XDocument.ToString never writes the declaration and indents its output, so this also
            // reformats the text.
            XDocument cteDoc = XDocument.Parse(xml);
            cteDoc.Declaration = null;
            return cteDoc.ToString();
        }

        /// <summary>
        /// Gets messages from SEFAZ for Authorization of CTe using CodMsg and message from received XML
        /// </summary>
        /// <param name="cstat">ds_codigo from CodMsg SummaryTable</param>
        /// <param name="xMotivo">xMotivo from SEFAZ response</param>
        /// <returns> Returns concatenated message when there are differences between system default message and XML </returns>
        public string GetDynamicMessage(int cstat, string xMotivo, string strRecRecepcao = null)
        {
            // Returns the reason text to store: xMotivo, or the xMotivo of strRecRecepcao when
            // xMotivo is blank, capped at 500 characters; null when it only repeats the default
            // message for cstat.
            JalvaTec.eFormsMessages.IMessageFactory messageFactory = new JalvaTec.eFormsMessages.CTeSendFactory();

            // Only a blank xMotivo with a non-empty strRecRecepcao triggers the fallback; a null
            // xMotivo without one reaches xMotivo.Length and throws NullReferenceException.
            if (string.IsNullOrWhiteSpace(xMotivo) && !string.IsNullOrEmpty(strRecRecepcao))
            {
                var doc = XDocument.Parse(RemoveNamespaceFromXml(strRecRecepcao));
                xMotivo = doc.FindElement("xMotivo").ValueOrDefault();
            }

            // A 620-character reason keeps its first 494 characters plus ' (...)', six more, for
            // exactly 500.
            if (xMotivo.Length > 500)
                xMotivo = xMotivo.Substring(0, 494) + " (...)";
            // A length different from the default message's means the text is stored: '>' and '<'
            // are replaced by words and line breaks by spaces.
            if (xMotivo.Length != messageFactory.GetMessage(cstat).Length)
            {
                if (xMotivo.Contains(">")) xMotivo = xMotivo.Replace(">", "maior que");
                if (xMotivo.Contains("<")) xMotivo = xMotivo.Replace("<", "menor que");
                xMotivo = Regex.Replace(xMotivo, @"\r\n?|\n", " ");
                return xMotivo;
            }
            else
            {
                String GlobalMessage = (messageFactory.GetMessage(cstat)).ToString();

                // With equal lengths, case-insensitive containment in the default message returns
                // null; otherwise the reason is returned without the replacements of the other
                // branch.
                if (GlobalMessage.IndexOf(xMotivo, StringComparison.InvariantCultureIgnoreCase) > -1)
                    return null;
                else
                    return xMotivo;
            }
        }

        /// <summary>
        /// Removes Special Characters For Name and RazãoSocial
        /// </summary>
        /// <param name="input">Some Name</param>
        /// <returns>Name without special characters</returns>
        public string RemoveSpecialCharacters(string input)
        {
            // Keeps only ASCII letters, digits and spaces, so accented letters are dropped rather
            // than transliterated: 'Ação Ltda.' becomes 'Ao Ltda'. A new Regex is built on each
            // call.
            Regex r = new Regex("[^a-zA-Z0-9 ]");
            string valueOut = r.Replace(input, "");
            return valueOut;
        }

        public string VerifyWSReturn(XmlNode ret)
        {
            // Turns a null web-service answer into NullReturnException and otherwise returns the
            // node's OuterXml.
            if (ret == null)
                throw new JalvaTec.eForms.SEFAZ.WebReferences.Exceptions.NullReturnException("WebService retornou nulo.");
            else
                return ret.OuterXml;
        }

        public string MountInfProt(string docXml, int cstat, string xMotivo)
        {
            // Builds a synthetic infProt in the CT-e namespace: tpAmb and the key (infCte Id
            // without prefix) are read from the document after RemoveNamespaceFromXml, dhRecbto is
            // the current time, and cstat and xMotivo come from the arguments. The
            // null-conditional chain turns a missing tpAmb or infCte into an empty element; no
            // nProt or digVal is written.
            var sb = new StringBuilder();
            XDocument load = XDocument.Parse(RemoveNamespaceFromXml(docXml));
            string tpAmb = load.FindElement("tpAmb")?.ValueOrDefault();
            string verAplic = "Oblato Enterprise";
            string chCTe = load.FindElement("infCte")?.FindAttribute("Id")?.ValueOrDefault()?.RemoveDocumentKeyPrefix();
            string dhRecbto = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            sb.Append("<infProt xmlns=\"http://www.portalfiscal.inf.br/cte\">");

            sb.Append("<tpAmb>" + tpAmb + "</tpAmb>");

            sb.Append("<verAplic>" + verAplic + "</verAplic>");

            sb.Append("<chCTe>" + chCTe + "</chCTe>");

            sb.Append("<dhRecbto>" + dhRecbto + "</dhRecbto>");

            sb.Append(string.Format("<cStat>{0}</cStat>", cstat));

            sb.Append("<xMotivo>" + xMotivo + "</xMotivo>");

            sb.Append("</infProt>");

            return sb.ToString();
        }
    }
}
