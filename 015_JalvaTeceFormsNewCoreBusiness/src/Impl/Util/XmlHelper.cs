/*
 * Builds, rewrites and inspects the XML and TXT text of fiscal documents whose keys appear as
 * chNFe, chCTe and chMDFe tags. Most methods are stateless string transforms: they locate tags
 * with IndexOf or parse with XDocument/XmlDocument, then splice text back together.
 * GetIdentifyRegister is the central dispatcher; it decides which tag, attribute or TXT field
 * identifies a document, delegating to GetTagValue, GetTagValueAttribute and GetTxtIdentify.
 * FillXmlDocuments and GetBatchXml reach the database through the protected service pool and
 * access facade, loading each pending process's stored document. GetBatchXml appends those
 * documents to a header from GetLotHeader to form a lot.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Text.RegularExpressions;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.New.Core.Business.Model.VO.Process;
using JalvaTec.eForms.New.Core.Business.Model.VO.LogDocument;
using JalvaTec.eForms.New.SpringFactory;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Pools.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Process;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Facade;
using JalvaTec.eForms.New.Core.Business.Model.VO.Formulary;
using JalvaTec.eForms.New.Core.Business.Util;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DTO;
using JalvaTec.eForms.Services.Util;
using JalvaTec.Services.Util;
using JalvaTec.eForms.DataServices.Extensions.Helper;
using log4net;
using JalvaTec.eForms.New.Core.Business.Model.VO.Job;
using System.Threading.Tasks;
using System.Threading;
using JalvaTec.eForms.New.Core.Business.Model.VO.Connection;
using JalvaTec.eForms.New.Core.Model.Util;
using JalvaTec.eForms.New.Core.Business.Model.VO.Batch;
using JalvaTec.eForms.Services.Validator;
using JalvaTec.eForms.New.Core.Business.DTO.Error;
using JalvaTec.eFormsMessages;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Processor;
using JalvaTec.eForms.New.Core.Util;
using Microsoft.Win32;

namespace JalvaTec.eForms.New.Core.Business.Impl.Util
{
    public class XmlHelper : IXmlHelper
    {
        /// <summary>
        /// Declaration that GetLotHeader writes at the start of every lot header it builds.
        /// </summary>
        public string XMLFileDefinition { get { return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>"; } }

        #region fields
        /// <summary>
        /// Starts null and is not assigned in this class; FillXmlDocuments and GetBatchXml
        /// dereference it, so a pool must be supplied before either runs.
        /// </summary>
        protected IServicesPool _pool = null;
        /// <summary>
        /// Starts null; GetEventXmlERP uses it to whitelist event type codes and GetRetEventXmls
        /// uses it to read an event's type, so both need it set.
        /// </summary>
        protected IEventsHelper _eventsHelper = null;
        /// <summary>
        /// Wraps every per-process service call made by FillXmlDocuments and GetBatchXml through
        /// InvokeSingleMethod; starts null like the pool.
        /// </summary>
        protected IDatabaseAccessFacade _databaseAccessFacade = null;
        #endregion

        #region methods
        /// <summary>
        /// Loads the stored document XML and optional extra document into every processor, but only
        /// when the first processor's eXml is empty, so the whole list is treated as loaded or not
        /// by that single entry. An empty list throws because index 0 is read unconditionally.
        /// </summary>
        public void FillXmlDocuments(List<IBusiness.Interfaces.Processor.IProcessor> processorList)
        {
            // ProcessService is resolved from the Spring context here, while the per-process data
            // below still goes through _pool and the facade.
            var processService = (IProcessService)SpringContextManager.Instance.GetObject("ProcessService");
            if (string.IsNullOrEmpty(processorList[0].ProcessorData.eXml))
            {
                // Builds a parenthesised id list, e.g. ids 5 and 9 give "(5,9,)" after the loop,
                // and the trailing ",)" is collapsed to ")" to yield "(5,9)".
                string sProcessIDList = "(";

                foreach (var proc in processorList)
                {
                    sProcessIDList = sProcessIDList + proc.ProcessorData.ProcessID.ToString() + ",";
                }
                sProcessIDList += ")";
                sProcessIDList = sProcessIDList.Replace(",)", ")");
               
                // Any processor whose id is missing from this result makes the dictionary lookups
                // in the second loop throw KeyNotFoundException.
                var reciptionPendingProcesses = processService.GetPendingReceptionProcess(sProcessIDList, false);
                var dictionaryDocLegacy = new Dictionary<long, string>();
                var dictionaryProtXml = new Dictionary<long, string>();
                foreach (var dbProc in reciptionPendingProcesses)
                {
                    // Each process's data row is fetched one at a time; DocumentLegacy becomes the
                    // processor's eXml and ExtraDoc its extra document, with an empty ExtraDoc
                    // stored as null.
                    dbProc.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(dbProc.ProcessDataId));
                    dictionaryDocLegacy[dbProc.Id] = dbProc.ProcessData.DocumentLegacy;
                    if (!string.IsNullOrEmpty(dbProc.ProcessData.ExtraDoc))
                        dictionaryProtXml[dbProc.Id] = dbProc.ProcessData.ExtraDoc;
                    else
                        dictionaryProtXml[dbProc.Id] = null;
                }
                // The copy is keyed by ProcessID, so processors and database rows need not arrive
                // in the same order.
                foreach (var proc in processorList)
                {
                    proc.ProcessorData.eXml = dictionaryDocLegacy[proc.ProcessorData.ProcessID];
                    proc.ProcessorData.ExtraDoc = dictionaryProtXml[proc.ProcessorData.ProcessID];
                }
            }
        }

        /// <summary>
        /// Runs the signing delegate either directly or on a task with a 7000 ms wait, chosen by
        /// the UseThreadToSign value read from the connector registry key under LocalMachine. The
        /// delegate receives xmlFile, certificateName and connectionStatus unchanged and its string
        /// is returned as is. If the registry key itself is absent, OpenSubKey returns null and
        /// GetValue throws NullReferenceException.
        /// </summary>
        public string SignXML(string xmlFile, string certificateName, bool connectionStatus, Func<string, string, bool, string> function)
        {
            string signedXML;
            // Convert.ToBoolean turns a missing value (null) into false, so direct invocation is
            // the default.
            var useThread = Convert.ToBoolean(Registry.LocalMachine.OpenSubKey(@"Software\JalvaTec\eForms\Connector", false).GetValue("UseThreadToSign"));
            // When set, the task sleeps 12000 ms instead of signing, which outlasts the 7000 ms
            // wait and drives the timeout path.
            var testToUseThreadToSign = Convert.ToBoolean(Registry.LocalMachine.OpenSubKey(@"Software\JalvaTec\eForms\Connector", false).GetValue("TestToUseThreadToSign"));
            if (useThread)
            {
                try
                {
                    // The token is checked inside the task only after the delegate returns, so
                    // cancelling cannot interrupt a signature in progress; it only makes a late
                    // task finish as cancelled.
                    var cancellationToken = new CancellationTokenSource();
                    var task = Task.Factory.StartNew(() => 
                    {
                        string result = string.Empty;
                        if (testToUseThreadToSign)
                        {
                            Thread.Sleep(12000);
                        }
                        else
                        {
                            result = function.Invoke(xmlFile, certificateName, connectionStatus);
                        }
                        cancellationToken.Token.ThrowIfCancellationRequested();
                        return result;
                    }, cancellationToken.Token);

                    // Wait returns false on timeout instead of throwing; a delegate exception
                    // surfaces here as an AggregateException, which the catch rethrows unchanged.
                    // The token is cancelled right after whether or not the task finished.
                    task.Wait(7000, cancellationToken.Token);
                    cancellationToken.Cancel();

                    // An unfinished task means the 7000 ms limit passed; the task is not stopped
                    // and keeps running in the background while the caller receives the timeout
                    // exception.
                    if (!task.IsCompleted)
                        throw new OperationCanceledException("A assinatura do documento ultrapassou o tempo limite.");

                    // Result does not block here because the task is known to have completed.
                    signedXML = task.Result;
                }
                catch (AggregateException)
                {
                    throw;
                }
            }
            else
            {
                signedXML = function.Invoke(xmlFile, certificateName, connectionStatus);
            }
            return signedXML;
        }

        /// <summary>
        /// Pure pass-through: all QR-code work is done by the supplied delegate with the arguments
        /// forwarded unchanged.
        /// </summary>
        public string AddQRCodeLink(string xmlFile, string documentKey, TorrelioCteJobVO job, ILog log, Func<string, string, TorrelioCteJobVO, ILog, string> function)
        {
            return function.Invoke(xmlFile, documentKey, job, log);
        }

        /// <summary>
        /// Copies the protocol number from the authorization XML into eXml as a new first child
        /// nProt of each "&lt;ide&gt;", optionally followed by the receipt date reformatted
        /// day/month/year. Returns eXml unchanged when eAutXml is empty or has no nProt text.
        /// </summary>
        public string GetXmlWithNprot(string eXml, string eAutXml)
        {
            // Namespace declarations and prefixes are stripped before any text test or parse of
            // the authorization.
            eAutXml = string.IsNullOrEmpty(eAutXml) ? string.Empty : RemoveNamespaceFromXml(eAutXml);
            string eNewXml = eXml;
            if (!string.IsNullOrEmpty(eAutXml))
            {
                // These are plain text tests on the namespace-free string, so a document without
                // nProt is never parsed.
                if (eAutXml.IndexOf("nProt") != -1)
                {
                    XDocument xDocAut = XDocument.Parse(eAutXml);

                    var nProt = xDocAut.FindElement("nProt").ValueOrDefault();
                    var dhRecbto = string.Empty;
                    // The three key-type branches format identically; dhRecbto is appended only
                    // when the authorization also mentions chNFe, chCTe or chMDFe.
                    if (eAutXml.IndexOf("chNFe") != -1 && eAutXml.IndexOf("dhRecbto") != -1)
                    {
                        dhRecbto = xDocAut.FindElement("dhRecbto").ValueOrDefault();
                        // Rearranges "YYYY-MM-DDThh:mm:ss..." into " DD/MM/YYYY hh:mm:ss..." by
                        // fixed offsets; the leading space separates it from nProt, and a value
                        // shorter than 11 characters makes Substring throw.
                        dhRecbto = String.Format(" {0}/{1}/{2} {3}", dhRecbto.Substring(8, 2), dhRecbto.Substring(5, 2), dhRecbto.Substring(0, 4), dhRecbto.Substring(11));
                    }
                    else if (eAutXml.IndexOf("chCTe") != -1 && eAutXml.IndexOf("dhRecbto") != -1)
                    {
                        dhRecbto = xDocAut.FindElement("dhRecbto").ValueOrDefault();
                        dhRecbto = String.Format(" {0}/{1}/{2} {3}", dhRecbto.Substring(8, 2), dhRecbto.Substring(5, 2), dhRecbto.Substring(0, 4), dhRecbto.Substring(11));
                    }
                    else if (eAutXml.IndexOf("chMDFe") != -1 && eAutXml.IndexOf("dhRecbto") != -1)
                    {
                        dhRecbto = xDocAut.FindElement("dhRecbto").ValueOrDefault();
                        dhRecbto = String.Format(" {0}/{1}/{2} {3}", dhRecbto.Substring(8, 2), dhRecbto.Substring(5, 2), dhRecbto.Substring(0, 4), dhRecbto.Substring(11));
                    }

                    // Only the exact text "<ide>" matches, so an ide tag carrying attributes or a
                    // namespace prefix receives nothing.
                    eNewXml = eXml.Replace("<ide>", "<ide><nProt>" + nProt + dhRecbto + "</nProt>");
                }
            }
            return eNewXml;
        }

        /// <summary>
        /// Inserts a descDocOriginal element with the parent document's number and series before
        /// every "&lt;/ide&gt;", skipped when eXml contains "&lt;tpEmis&gt;1" or there is no
        /// parent. Any exception, including a null eXml, is swallowed and the input returned;
        /// logDocId is not read.
        /// </summary>
        public string GetXmlWithDescDocOriginal(long logDocId, string eXml, LogDocumentVO parentLogDoc)
        {
            try
            {
                // A plain text test, so a tpEmis written with a namespace prefix or attributes is
                // not recognised and the insert still happens.
                if (!eXml.Contains("<tpEmis>1"))
                {
                    if (parentLogDoc != null)
                    {
                        var NFeDescDocOriginal = string.Format("<descDocOriginal>Documento original: Nº {0} Série {1}</descDocOriginal>", parentLogDoc.DocumentNumber, parentLogDoc.Serie);
                        eXml = eXml.Replace("</ide>", NFeDescDocOriginal + "</ide>");
                    }
                }
            }
            catch { }
            return eXml;
        }

        /// <summary>
        /// Behaves exactly like GetXmlWithDescDocOriginal; logDocId is not read here either.
        /// </summary>
        public string GetXmlWithDescDocOriginalHQL(long logDocId, string eXml, LogDocumentVO parentLogDoc)
        {
            try
            {
                if (!eXml.Contains(@"<tpEmis>1"))
                {
                    if (parentLogDoc != null)
                    {
                        var NFeDescDocOriginal = String.Format("<descDocOriginal>Documento original: Nº {0} Série {1}</descDocOriginal>", parentLogDoc.DocumentNumber, parentLogDoc.Serie);
                        eXml = eXml.Replace("</ide>", NFeDescDocOriginal + "</ide>");
                    }
                }
            }
            catch { }
            return eXml;
        }

        /// <summary>
        /// Inserts msgRePrint before every "&lt;/ide&gt;". With verifyStatus true the insert needs
        /// hasReprintStatus too; with verifyStatus false it always happens. msgReprint goes in raw,
        /// so &amp;, &lt; or &gt; in it are not escaped; logDocId is not read.
        /// </summary>
        public string GetXmlWithRePrintMessage(long logDocId, string eXml, string msgReprint, bool verifyStatus, bool hasReprintStatus)
        {
            try
            {
                if (verifyStatus)
                {
                    if (hasReprintStatus)
                    {
                        var RePrintMessage = string.Format("<msgRePrint>{0}</msgRePrint>", msgReprint);
                        eXml = eXml.Replace("</ide>", RePrintMessage + "</ide>");
                    }
                }
                else
                {
                    var RePrintMessage = String.Format("<msgRePrint>{0}</msgRePrint>", msgReprint);
                    eXml = eXml.Replace("</ide>", RePrintMessage + "</ide>");
                }

            }
            catch { }
            return eXml;
        }

        /// <summary>
        /// Same behaviour as GetXmlWithRePrintMessage, including the unread logDocId.
        /// </summary>
        public string GetXmlWithRePrintMessageHQL(long logDocId, string eXml, string msgReprint, bool verifyStatus, bool hasReprintStatus)
        {
            try
            {
                if (verifyStatus)
                {
                    if (hasReprintStatus)
                    {
                        var RePrintMessage = string.Format("<msgRePrint>{0}</msgRePrint>", msgReprint);
                        eXml = eXml.Replace("</ide>", RePrintMessage + "</ide>");
                    }
                }
                else
                {
                    var RePrintMessage = String.Format("<msgRePrint>{0}</msgRePrint>", msgReprint);
                    eXml = eXml.Replace("</ide>", RePrintMessage + "</ide>");
                }
            }
            catch { }
            return eXml;
        }

        /// <summary>
        /// Formats with DateTime.ToString() under the current culture; when no date is found it is
        /// the text of DateTime.MinValue.
        /// </summary>
        public string GetStringEmissionDate(string eXml, bool isNFe)
        {
            var dEmi = GetEmissionDate(eXml, isNFe);
            return dEmi.ToString();
        }

        /// <summary>
        /// Reads the emission date from dEmi when isNFe, otherwise dhEmi, falling back to dhEvento
        /// only when both the chosen start and end tags are absent. Any lookup or parse failure
        /// leaves DateTime.MinValue.
        /// </summary>
        public DateTime GetEmissionDate(string eXml, bool isNFe)
        {
            DateTime emissionDate = DateTime.MinValue;
            try
            {
                var tagStart = isNFe ? "<dEmi>" : "<dhEmi>";
                var tagEnd = isNFe ? "</dEmi>" : "</dhEmi>";
                var startIndex = eXml.IndexOf(tagStart);
                var endIndex = eXml.IndexOf(tagEnd);

                if (startIndex == -1 && endIndex == -1)
                {
                    tagStart = "<dhEvento>";
                    tagEnd = "</dhEvento>";
                    startIndex = eXml.IndexOf(tagStart);
                    endIndex = eXml.IndexOf(tagEnd);
                }

                // Takes the text between the first start tag and the first end tag, e.g.
                // "<dhEmi>X</dhEmi>" yields X.
                var dEmi = eXml.Substring(startIndex + tagStart.Length, endIndex - (startIndex + tagStart.Length));
                // The DateTime part keeps the clock time as written and drops the offset, so a
                // value ending "T10:00:00-03:00" becomes 10:00 with unspecified kind.
                emissionDate = DateTimeOffset.Parse(dEmi).DateTime;
            }
            catch { }

            return emissionDate;
        }

        /// <summary>
        /// Rebuilds a flat infProt element from an authorization response, copying tpAmb, verAplic,
        /// chNFe, dhRecbto, nProt, digVal, cStat and xMotivo in a fixed order. The whole input is
        /// parsed up front, so malformed XML throws.
        /// </summary>
        public string GetRetReceptionPattern(string autXml)
        {
            StringBuilder result = new StringBuilder();

            XDocument xDocAut = XDocument.Parse(autXml);

            // For a situation query response the document is narrowed to its infCanc element, or
            // else infProt, and that fragment is reparsed before the fields are read; infCanc wins
            // when both texts occur.
            if (autXml.Contains("retConsSitNFe"))
            {
                string tagResult = null;
                if (autXml.Contains("infCanc")) tagResult = "infCanc";
                else if (autXml.Contains("infProt")) tagResult = "infProt";

                if (tagResult != null)
                {
                    autXml = xDocAut.FindElement(tagResult).ToString();
                    xDocAut = XDocument.Parse(autXml);
                }
            }

            // Id is read from infProt or, when there is none, from the root; an element without an
            // Id attribute makes FirstOrDefault return null and .Value throw.
            result.Append(@"<infProt Id=""" + (xDocAut.FindElement("infProt") ?? xDocAut.Root).Attributes("Id").FirstOrDefault().Value + @""">");
            result.Append("<tpAmb>" + xDocAut.FindElement("tpAmb").ValueOrDefault() + "</tpAmb>");
            result.Append("<verAplic>" + xDocAut.FindElement("verAplic").ValueOrDefault() + "</verAplic>");
            result.Append("<chNFe>" + xDocAut.FindElement("chNFe").ValueOrDefault() + "</chNFe>");
            result.Append("<dhRecbto>" + xDocAut.FindElement("dhRecbto").ValueOrDefault() + "</dhRecbto>");
            result.Append("<nProt>" + xDocAut.FindElement("nProt").ValueOrDefault() + "</nProt>");
            result.Append("<digVal>" + xDocAut.FindElement("digVal").ValueOrDefault() + "</digVal>");
            result.Append("<cStat>" + xDocAut.FindElement("cStat").ValueOrDefault() + "</cStat>");
            result.Append("<xMotivo>" + xDocAut.FindElement("xMotivo").ValueOrDefault() + "</xMotivo></infProt>");

            return result.ToString();
        }

        /// <summary>
        /// Strips diacritics and a fixed set of symbols while leaving CDATA sections untouched.
        /// CDATA blocks are swapped for numbered placeholders first, the text is decomposed to
        /// FormD so accents become separate combining marks that can be dropped, then the
        /// placeholders are restored. Example: "Ação &lt;x&gt;" becomes "Acao x".
        /// </summary>
        public string RemoveSpecialCaracters(string texto)
        {
            // devemos isolar previamente o conteúdo das tags CDATA, pois não devem passar pelo processo de remoção de caracteres especiais
            List<string> cdataContetns = new List<string>();
            texto = SubstituteCDataTagsToDefaultField(cdataContetns, texto);

            string inputString = texto;
            var normalizedString = inputString.Normalize(NormalizationForm.FormD);
            StringBuilder strippedString = new StringBuilder();

            for (int i = 0; i < normalizedString.Length; i++)
            {
                UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(normalizedString[i]);
                char c = normalizedString[i];

                // Besides combining marks, º, ª, |, <, >, the apostrophe, the double quote and the
                // euro sign are dropped, so markup outside CDATA loses its angle brackets too.
                if (uc != UnicodeCategory.NonSpacingMark
                    && c != '\x00ba' // º
                    && c != '\x00aa' // ª
                    && c != '\x7c' // |
                    && c != '\x3c' // <
                    && c != '\x3e' // >
                    && c != '\x27'
                    && c != '"'
                    && c != '\x20AC'
                    )
                {
                    strippedString.Append(normalizedString[i]);
                }
            }

            // The en dash is mapped to a plain hyphen after stripping.
            var result = strippedString.ToString().Replace('–', '-');

            // restauramos o conteudo original das tags CDATA
            result = SubstituteDefaultFieldsToCDataTags(cdataContetns, result);
            return result;
        }

        /// <summary>
        /// Regex removal of whitespace-led xmlns... and xsi:... attributes with either quote style,
        /// plus every "ds:", "ns2:", ":ns2" and ":Signature" text. The match is textual, so those
        /// substrings also vanish from element content.
        /// </summary>
        public string RemoveNamespaceFromXml(string xml)
        {
            var pattern = "(\\s(xmlns|xsi:)(([^\\\"]+\\\"[^\\\"]+\\\")|([^']+'[^']+')))|(ds:)|(ns2:|:ns2|:Signature)";
            return System.Text.RegularExpressions.Regex.Replace(xml, pattern, string.Empty);
        }

        /// <summary>
        /// Only drops combining marks and maps en dash to hyphen; unlike RemoveSpecialCaracters it
        /// keeps symbols such as &lt;, &gt; and quotes and has no CDATA protection.
        /// </summary>
        public string RemoveSpecialAndAccentedCharactersFromXml(string inputText)
        {
            var normalizedString = inputText.Normalize(NormalizationForm.FormD);
            StringBuilder strippedString = new StringBuilder();

            for (int i = 0; i < normalizedString.Length; i++)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(normalizedString[i]) != UnicodeCategory.NonSpacingMark)
                {
                    strippedString.Append(normalizedString[i]);
                }

            }

            var result = strippedString.ToString().Replace('–', '-');
            return result;
        }

        /// <summary>
        /// Each CR, tab and LF becomes one space, so CRLF turns into two spaces;
        /// GetIdentifyRegister runs its tag searches on this output.
        /// </summary>
        public string MakeCanonical(string value)
        {
            return value.Replace("\r", " ").Replace("\t", " ").Replace("\n", " ");
        }

        /// <summary>
        /// Replaces only the all-zero placeholder with the lot id left-padded to 15 digits, e.g. 42
        /// becomes 000000000000042; an idLote already holding another value stays. Ids longer than
        /// 15 digits are written unpadded.
        /// </summary>
        public string UpdateLotID(string lotXml, long lotID)
        {
            if (lotXml.IndexOf("<idLote>000000000000000</idLote>") != -1)
            {
                lotXml = lotXml.Replace("<idLote>000000000000000</idLote>", "<idLote>" + lotID.ToString().PadLeft(15, '0') + "</idLote>");
            }
            return lotXml;
        }

        /// <summary>
        /// Reads ACCESSKEY and prefixes it by the model at characters 20-21; a key shorter than 22
        /// characters makes Substring throw.
        /// </summary>
        public string GetCompleteDocumentKeyFromDataRow(DataRow dr)
        {
            string key = dr["ACCESSKEY"].ToString();
            var model = GetModelFromDocumentKey(key);
            key = PutPrefixDocumentKeyByModel(model, key);
            return key;
        }

        /// <summary>
        /// Streams the whole input through XmlReader; any exception, including one from null input,
        /// returns false. Only well-formedness is checked, not a schema.
        /// </summary>
        public bool CheckWellFormedness(string xml)
        {
            try
            {
                XmlReader xrdr = XmlReader.Create(new StringReader(xml));
                while (xrdr.Read()) ;
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the first register element, namespaces removed, whose identify child reads
        /// "true" ignoring case, or an empty string when none does.
        /// </summary>
        public string GetRegisterIdentify(string xmlData)
        {
            XDocument xDoc = XDocument.Parse(xmlData);
            var register = xDoc.FindElements("register").Where(x => x.FindChild("identify").ValueOrDefault().ToLower() == "true").Select(x => x.RemoveAllNamespaces()).FirstOrDefault();
            return register == null ? string.Empty : register.ToString();
        }

        /// <summary>
        /// Returns the text between the first "&lt;tag&gt;" and the first "&lt;/tag&gt;", so tags
        /// with attributes or prefixes are not matched and nested markup comes back raw. Example:
        /// "&lt;a&gt;&lt;nNF&gt;12&lt;/nNF&gt;&lt;/a&gt;" with nNF yields "12"; a missing tag
        /// yields an empty string.
        /// </summary>
        public string GetTagValue(string xml, string tag)
        {
            int i1 = xml.IndexOf("<" + tag + ">");
            int i2 = xml.IndexOf("</" + tag + ">");
            return (i1 != -1 && i2 != -1) ? xml.Substring(i1, i2 - i1).Replace("<" + tag + ">", "") : string.Empty;
        }

        /// <summary>
        /// Reads an attribute from the first opening tag that starts with "&lt;tag": that tag is
        /// cut out up to its first "&gt;", the attribute name is found by substring search inside
        /// it, spaces after "=" are skipped and the value runs to the next quote of the same kind.
        /// Example: "&lt;infNFe versao="4.00" Id = 'NFe1'&gt;" with Id gives NFe1. Any failure
        /// returns an empty string.
        /// </summary>
        public string GetTagValueAttribute(string xml, string tag, string attribute)
        {
            try
            {
                var posTagIni = xml.IndexOf("<" + tag);
                if (posTagIni != -1)
                {
                    var posTagEnd = xml.IndexOf(">", posTagIni);
                    var infNFe = xml.Substring(posTagIni, posTagEnd - posTagIni + 1);
                    var posAttribute1 = infNFe.IndexOf(attribute);
                    if (posAttribute1 == -1) return "";
                    posAttribute1 = infNFe.IndexOf("=", posAttribute1);
                    if (posAttribute1 == -1) return "";
                    posAttribute1++;
                    while (infNFe.Substring(posAttribute1, 1) == " ")
                    {
                        posAttribute1++;
                    }
                    var typeAttribute = infNFe.Substring(posAttribute1, 1);
                    //Buscando o fechamento com o tipo de aspas do incício ao invés d buscar o próx Ex.: Id="11111" verAplic='ddddd' --> estava buscando após o fim do valor do atributo Id a primeira aspa sem testar se o delimitador de aspas era o mesmo do início verAplic='dddd"
                    var posAttribute2 = infNFe.IndexOf(typeAttribute, posAttribute1 + 1);
                    return infNFe.Substring(posAttribute1 + 1, posAttribute2 - posAttribute1 - 1);
                }
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Only versaoDados varies; version is inserted without escaping into a fixed header
        /// message.
        /// </summary>
        public string CreateXmlHeaderWebServices(string version)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><cabecMsg versao=\"1.02\" xmlns=\"http://www.portalfiscal.inf.br/nfe\" xmlns:ds=\"http://www.w3.org/2000/09/xmldsig#\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"http://www.portalfiscal.inf.br/nfe cabecMsg_v1.02.xsd\"><versaoDados>" + version + "</versaoDados></cabecMsg>";
        }

        /// <summary>
        /// Extracts the document key from a TXT layout. Marker text anywhere in the input
        /// (";CANCELAMENTO", ";EVENTO", ";AJUSTE", ";ABORT", ";CONSULTA", ";CANCINUT",
        /// ";INUTILIZACAO") picks the record code to look for, and the first matching line supplies
        /// the key from a fixed field. The key must be 44 characters after prefix removal, or 39
        /// for INUTILIZACAO, or empty is returned; exceptions also return empty.
        /// </summary>
        public string GetTxtIdentify(string texto)
        {
            try
            {
                int pos;
                using (StringReader reader = new StringReader(texto))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {

                        // Markers are tested in this order on every line, so with several markers
                        // present the first line matching any of them decides, ties broken by this
                        // order.
                        if (texto.IndexOf(";CANCELAMENTO") != -1 && line.StartsWith("00010;"))
                        {
                            pos = line.IndexOf("00010" + AbstractTransformToXml.Separator);
                            pos += 5;
                            // pos lands on the separator after the record code, so retorno starts
                            // at the first field; for "00010;A;B;C;KEY" the fields are A, B, C,
                            // KEY and index 3 is KEY.
                            string retorno = line.Substring(pos + 1);
                            string chaveAcesso = retorno.Split(AbstractTransformToXml.Separator)[3].RemoveDocumentKeyPrefix();
                            return chaveAcesso.Length == 44 ? chaveAcesso : string.Empty;
                        }
                        if (texto.IndexOf(";EVENTO") != -1 && line.StartsWith("1000;"))
                        {
                            pos = line.IndexOf("1000" + AbstractTransformToXml.Separator);
                            pos += 4;
                            string retorno = line.Substring(pos + 1);
                            string chaveAcesso = retorno.Split(AbstractTransformToXml.Separator)[4].RemoveDocumentKeyPrefix();
                            return chaveAcesso.Length == 44 ? chaveAcesso : string.Empty;
                        }
                        if (texto.IndexOf(";AJUSTE") != -1 && line.StartsWith("10000;"))
                        {
                            pos = line.IndexOf("10000" + AbstractTransformToXml.Separator);
                            pos += 5;
                            string retorno = line.Substring(pos + 1);
                            string chaveAcesso = retorno.Split(AbstractTransformToXml.Separator)[0].RemoveDocumentKeyPrefix();
                            return chaveAcesso.Length == 44 ? chaveAcesso : string.Empty;
                        }
                        if (texto.IndexOf(";ABORT") != -1 && line.StartsWith("00010;"))
                        {
                            pos = line.IndexOf("00010" + AbstractTransformToXml.Separator);
                            pos += 5;
                            string retorno = line.Substring(pos + 1);
                            string chaveAcesso = retorno.Split(AbstractTransformToXml.Separator)[0].RemoveDocumentKeyPrefix();
                            return chaveAcesso.Length == 44 ? chaveAcesso : string.Empty;
                        }
                        if (texto.IndexOf(";CONSULTA") != -1 && line.StartsWith("00010;"))
                        {
                            pos = line.IndexOf("00010" + AbstractTransformToXml.Separator);
                            pos += 5;
                            string retorno = line.Substring(pos + 1);
                            string chaveAcesso = retorno.Split(AbstractTransformToXml.Separator)[0].RemoveDocumentKeyPrefix();
                            return chaveAcesso.Length == 44 ? chaveAcesso : string.Empty;
                        }
                        if (texto.IndexOf(";CANCINUT") != -1 && line.StartsWith("00000;"))
                        {
                            pos = line.IndexOf("00000" + AbstractTransformToXml.Separator);
                            pos += 5;
                            string retorno = line.Substring(pos + 1);
                            string chaveAcesso = retorno.Split(AbstractTransformToXml.Separator)[1].RemoveDocumentKeyPrefix();
                            return chaveAcesso.Length == 44 ? chaveAcesso : string.Empty;
                        }
                        if (texto.IndexOf(";INUTILIZACAO") != -1 && line.StartsWith("00010;"))
                        {
                            pos = line.IndexOf("00010" + AbstractTransformToXml.Separator);
                            // Here pos stops on the code's last digit and Substring keeps it, so
                            // "00010;KEY;..." splits into "0", KEY, ... and index 1 is the first
                            // field after the code.
                            pos += 4;
                            string retorno = line.Substring(pos);
                            string chaveAcesso = retorno.Split(AbstractTransformToXml.Separator)[1].RemoveDocumentKeyPrefix();
                            return chaveAcesso.Length == 39 ? chaveAcesso : string.Empty;
                        }
                    }
                }

                // Reached only when no marker line matched: from the first "11000" record it skips
                // the first field and takes text up to the next space, dropping semicolons, e.g.
                // "11000;A;KEY rest" yields KEY.
                if (texto.Contains("11000"))
                {
                    pos = texto.IndexOf("11000" + AbstractTransformToXml.Separator);
                    pos += 6;
                    pos = texto.IndexOf(AbstractTransformToXml.Separator, pos);
                    int posMod = texto.IndexOf(" ", pos + 1);
                    return texto.Substring(pos + 1, posMod - (pos + 1)).Replace(";", "");
                }

                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Picks the rejection text for cStat from the catalog matching the key tag in the event;
        /// the checks run NFe, MDFe, CTe, so with several tags the last match wins and with none
        /// the message stays empty.
        /// </summary>
        public string GetEventXmlERP(string documentKey, int cStat, string tpAmb, string xmlEvent)
        {
            string message = string.Empty;

            if (xmlEvent.Contains("chNFe")) message = MessageFactory.NFe.GetMessage(cStat);
            if (xmlEvent.Contains("chMDFe")) message = MessageFactory.MDFe.GetMessage(cStat);
            if (xmlEvent.Contains("chCTe")) message = MessageFactory.CTe200.GetMessage(cStat);

            return GetEventXmlERP(documentKey, cStat, message, tpAmb, xmlEvent, null);
        }

        /// <summary>
        /// Builds an infEvento response from an event request given as XML or as a TXT layout,
        /// recognised by ";EVENTO". From XML it copies tpEvento, cOrgao, nSeqEvento and xEvento;
        /// from TXT only the event type is recovered, and cOrgao and nSeqEvento stay empty.
        /// dhRegEvento is the current local time and nProt is empty. CNPJ and previousDocumentKey
        /// do not affect the result.
        /// </summary>
        public string GetEventXmlERP(string documentKey, int code, string xMotivo, string tpAmb, string xmlEvent,
            string previousDocumentKey, string CNPJ = null, string infEventoID = null)
        {
            StringBuilder xmlResponseEvent = new StringBuilder();

            XDocument xDocAllEvents = null;
            string tpEvent = string.Empty;

            if (!xmlEvent.Contains(";EVENTO"))
            {
                xDocAllEvents = XDocument.Parse(xmlEvent);
                tpEvent = xDocAllEvents.FindElement("tpEvento").ValueOrDefault();
            }
            else
            {
                // Takes the first "ID" or "id" followed by six digits and passes it through
                // RemoveDocumentKeyPrefix.
                tpEvent = System.Text.RegularExpressions.Regex.Match(xmlEvent, @"(ID|id)\d{6}").Value.RemoveDocumentKeyPrefix();
            }

            documentKey = documentKey.RemoveDocumentKeyPrefix();
            if (previousDocumentKey != null) previousDocumentKey = previousDocumentKey.RemoveDocumentKeyPrefix();
            string cOrgao = string.Empty, nSeqEvento = string.Empty;

            if (xDocAllEvents != null)
            {
                cOrgao = xDocAllEvents.FindElement("cOrgao").ValueOrDefault();
                nSeqEvento = xDocAllEvents.FindElement("nSeqEvento").ValueOrDefault();
            }

            // An empty code, or one that GetTpEventoCode returns for no EventEnum value, is
            // replaced by 999999.
            if (string.IsNullOrEmpty(tpEvent) || !System.Enum.GetValues(typeof(EventEnum)).Cast<EventEnum>().Any(x => _eventsHelper.GetTpEventoCode(x) == tpEvent))
                tpEvent = "999999";
            if (!string.IsNullOrWhiteSpace(infEventoID))
                xmlResponseEvent.Append(@"<infEvento Id=""" + infEventoID + @""">");
            else
                xmlResponseEvent.Append(@"<infEvento>");
            xmlResponseEvent.Append(@"<tpAmb>" + tpAmb + "</tpAmb>");
            xmlResponseEvent.Append(@"<verAplic>Oblato Enterprise</verAplic>");
            xmlResponseEvent.Append(@"<cOrgao>" + cOrgao + "</cOrgao>");
            xmlResponseEvent.Append(@"<cStat>" + code.ToString() + "</cStat>");
            xmlResponseEvent.Append(@"<xMotivo>" + xMotivo + "</xMotivo>");
            // Key tag priority is chCTe, then chMDFe, then chNFe, defaulting to chCTe; the key is
            // written without its prefix.
            var keyTag = xmlEvent.Contains("chCTe") ? "chCTe" : xmlEvent.Contains("chMDFe") ? "chMDFe" : xmlEvent.Contains("chNFe") ? "chNFe" : "chCTe";
            xmlResponseEvent.Append(@"<" + keyTag + ">" + documentKey + "</" + keyTag + ">");
            xmlResponseEvent.Append(@"<tpEvento>" + tpEvent + "</tpEvento>");
            if (xDocAllEvents != null)
                xmlResponseEvent.Append(@"<xEvento>" + xDocAllEvents.FindElement("xEvento").ValueOrDefault() + "</xEvento>");
            xmlResponseEvent.Append(@"<nSeqEvento>" + nSeqEvento + "</nSeqEvento>");
            // Local time in the form yyyy-MM-ddTHH:mm:ss with no offset.
            xmlResponseEvent.Append(@"<dhRegEvento>" + DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") + "</dhRegEvento>");
            xmlResponseEvent.Append(@"<nProt></nProt>");
            xmlResponseEvent.Append("</infEvento>");

            return xmlResponseEvent.ToString();
        }

        public IList<string> GetRetEventXmls(string autXml)
        {
            return GetRetEventXmls(autXml, false);
        }

        /// <summary>
        /// Returns the OuterXml of each infEvento whose parent is retEvento, retEventoMDFe or
        /// retEventoCTe, in document order, so infEvento inside other parents is ignored. With
        /// onlyEmitEvents, types 210200, 210210, 210220 and 210240 are skipped.
        /// </summary>
        public IList<string> GetRetEventXmls(string autXml, bool onlyEmitEvents)
        {
            IList<string> eventsXml = new List<string>();
            XmlDocument retEvento = new XmlDocument();
            retEvento.LoadXml(autXml);
            XmlNodeList infEventos = retEvento.GetElementsByTagName("infEvento");
            if (infEventos != null && infEventos.Count > 0)
            {
                for (int i = 0; i < infEventos.Count; i++)
                {
                    if (infEventos[i].ParentNode.Name.IsIn(new[] { "retEvento", "retEventoMDFe", "retEventoCTe" }))
                    {
                        if (onlyEmitEvents)
                        {
                            string eventKind = _eventsHelper.GetTpEvento(infEventos[i].OuterXml);
                            if (eventKind.IsIn(new[] { "210200", "210210", "210220", "210240" })) //ciencia, confirmação, desconhecimento e difal
                                continue;
                        }
                        eventsXml.Add(infEventos[i].OuterXml);
                    }
                }
            }
            return eventsXml;
        }

        /// <summary>
        /// Both keys lose their prefix before going into chaveOriginal and chaveAlterada.
        /// </summary>
        public string GetAbortXml(string oldDocKey, string newDocKey)
        {
            return "<abort><chaveOriginal>" + oldDocKey.RemoveDocumentKeyPrefix() + "</chaveOriginal><chaveAlterada>" + newDocKey.RemoveDocumentKeyPrefix() + "</chaveAlterada></abort>";
        }

        /// <summary>
        /// Removes one signature per pass until no "&lt;Signature" text remains: self-closing forms
        /// first, otherwise the span from the first "&lt;Signature" through the first
        /// "&lt;/Signature&gt;". Each pass uses Replace, so identical copies of that span disappear
        /// together.
        /// </summary>
        public string RemoveSignature(string xml)
        {
            while (true)
            {
                if (xml.Contains("<Signature/>"))
                {
                    var posIni = xml.IndexOf("<Signature/>");
                    // The length works out to 12, the size of "<Signature/>"; the spaced form
                    // below uses 13.
                    xml = xml.Replace(xml.Substring(posIni, posIni + 12 - posIni), "");
                }
                else if (xml.Contains("<Signature />"))
                {
                    var posIni = xml.IndexOf("<Signature />");
                    xml = xml.Replace(xml.Substring(posIni, posIni + 13 - posIni), "");
                }
                else if (xml.Contains("<Signature"))
                {
                    var posIni = xml.IndexOf("<Signature");
                    var posFim = xml.IndexOf("</Signature>");
                    // The span ends after the 12 characters of "</Signature>".
                    xml = xml.Replace(xml.Substring(posIni, posFim + 12 - posIni), "");
                }
                else
                {
                    return xml;
                }
            }
        }

        /// <summary>
        /// True when the tag has an opening and a closing form, is not written "&lt;tag/&gt;", and
        /// the text between the first opening tag's "&gt;" and the first closing tag is not blank;
        /// dadosAdic skips the blank check. "&lt;nNF&gt; &lt;/nNF&gt;" gives false,
        /// "&lt;nNF&gt;1&lt;/nNF&gt;" true. "&lt;tag" also matches longer names such as "&lt;tagX".
        /// </summary>
        public bool TagIsValid(string xml, string tag)
        {
            if (string.IsNullOrEmpty(xml)) return false;
            var startTag = "<" + tag;
            var endTag = "</" + tag + ">";
            var emptyTag = "<" + tag + "/>";
            if (xml.IndexOf(startTag) == -1) return false;
            if (xml.IndexOf(emptyTag) != -1) return false;
            if (xml.IndexOf(endTag) == -1) return false;
            if (tag == "dadosAdic") return true;

            var pos = xml.IndexOf(startTag);
            int posR = xml.IndexOf(">", pos);
            int posR2 = xml.IndexOf(endTag);
            var sData = xml.Substring(posR + 1, posR2 - (posR + 1));
            if (sData.Trim() == "") return false;
            return true;
        }

        /// <summary>
        /// Deletes each regex-matched element whose match holds more than two "&lt;", i.e. elements
        /// with children, then runs the two-argument check; group is not read. Matches do not
        /// overlap, so in "&lt;a&gt;&lt;b&gt;1&lt;/b&gt;&lt;/a&gt;" the whole a element goes and
        /// asking for b returns false.
        /// </summary>
        public bool TagIsValid(string xml, string tag, string group)
        {
            string regOpenExpression = "<(\\w+)(\\s(\\w*=\".*?\")?)*((/>)|((/*?)>.*?</\\1>))";

            var regOpen = new Regex(regOpenExpression, RegexOptions.Multiline | RegexOptions.Singleline);
            var valuesOpen = regOpen.Matches(xml);

            foreach (Match m in valuesOpen)
            {
                var countTagForValue = 0;
                // Counting stops at 3; a leaf such as "<b>1</b>" has 2 and is kept, a self-closing
                // "<c/>" has 1.
                for (var lastPosition = 0; m.Value.IndexOf("<", lastPosition) != -1; lastPosition = m.Value.IndexOf("<", lastPosition) + 1)
                {
                    countTagForValue++;
                    if (countTagForValue > 2)
                    {
                        break;
                    }
                }

                if (countTagForValue > 2)
                    xml = xml.Replace(m.Value, "");
            }
            return TagIsValid(xml, tag);
        }

        /// <summary>
        /// Escapes every &amp; as &amp;amp; only when none of the texts &amp;amp;, &amp;quot,
        /// &amp;apos, &amp;lt or &amp;gt appears; if any one is present nothing changes, so a lone
        /// &amp; elsewhere stays raw.
        /// </summary>
        public string ReplaceCharactersInXML(string xml)
        {
            if (string.IsNullOrEmpty(xml)) return xml;
            if (!xml.Contains("&amp;") && !xml.Contains("&quot") && !xml.Contains("&apos") && !xml.Contains("&lt") && !xml.Contains("&gt"))
                xml = xml.Replace("&", "&amp;");
            return xml;
        }

        /// <summary>
        /// Splitting on CR and LF separately yields empty entries for CRLF, which fail the
        /// StartsWith test. For each line starting with fileType, the first field whose unprefixed
        /// length is 44 or 39 is added as written, prefix included.
        /// </summary>
        public List<string> GetKeysFromTxt(string fileContent, string fileType)
        {
            var keys = new List<string>();
            var lines = fileContent.Split(new[] { "\r", "\n" }, StringSplitOptions.None);
            foreach (var line in lines)
            {
                if (line.StartsWith(fileType))
                {
                    var arrayColumns = line.Split(AbstractTransformToXml.Separator);
                    var chave = arrayColumns.FirstOrDefault(x => x.RemoveDocumentKeyPrefix().Length == 44 || x.RemoveDocumentKeyPrefix().Length == 39);
                    if (!string.IsNullOrEmpty(chave)) keys.Add(chave);
                }
            }
            return keys;
        }

        /// <summary>
        /// Removes, by textual Replace on xml, the text value of dadosAdic, impressaoControlada,
        /// boleto, documentos and itensDinamicos as read from the parse of the original input. xDoc
        /// is not updated by the replacements, and any identical text elsewhere in the document is
        /// removed as well.
        /// </summary>
        public string RemoveExtraDocuments(string xml)
        {
            //remove lixo dos xmls (impressão, doc extra, etc)
            XDocument xDoc = XDocument.Parse(xml);
            if (TagIsValid(xml, "dadosAdic"))
            {
                var NFeDadosAdic = xDoc.FindElement("dadosAdic").ValueOrDefault();
                if (!string.IsNullOrEmpty(NFeDadosAdic)) xml = xml.Replace(NFeDadosAdic, "");
            }
            if (TagIsValid(xml, "impressaoControlada"))
            {
                var NFeImpressaoControlada = xDoc.FindElement("impressaoControlada").ValueOrDefault();
                xml = xml.Replace(NFeImpressaoControlada, "");
            }
            if (TagIsValid(xml, "boleto"))
            {
                var NFeBoleto = xDoc.FindElement("boleto").ValueOrDefault();
                xml = xml.Replace(NFeBoleto, "");
            }
            if (TagIsValid(xml, "documentos"))
            {
                var NFeDocumentos = xDoc.FindElement("documentos").ValueOrDefault();
                xml = xml.Replace(NFeDocumentos, "");
            }
            // A self-closing itensDinamicos is deleted outright; otherwise its text value is
            // removed whenever the name appears.
            if (xml.Contains(new[] { "itensDinamicos /", "itensDinamicos/" }))
            {
                xml = xml.Replace("<itensDinamicos />", string.Empty).Replace("<itensDinamicos/>", string.Empty);
            }
            else if (TagIsValid(xml, "itensDinamicos") || xml.Contains("itensDinamicos"))
            {
                var itensDinamicosTag = xDoc.FindElement("itensDinamicos").ValueOrDefault();
                if (!string.IsNullOrEmpty(itensDinamicosTag)) xml = xml.Replace(itensDinamicosTag, "");
            }
            return xml;
        }
         
        /// <summary>
        /// Opens a lot: the declaration, then enviNFe (with ds/xsi namespaces and schemaLocation
        /// unless useOnlyDefaultNamespace), enviMDFe, or enviCTe when the CTe version is not
        /// "4.00". No closing tag is written; callers append documents and close it, as GetBatchXml
        /// does with &lt;/enviCTe&gt;.
        /// </summary>
        public string GetLotHeader(string schemaVersion, bool isNFe, string lotID, bool useOnlyDefaultNamespace, bool isMdfe = false)
        {
            StringBuilder lotXML = new StringBuilder();
            lotXML.Append(XMLFileDefinition);

            if (isNFe)
            {
                lotXML.Append(@"<enviNFe xmlns=""http://www.portalfiscal.inf.br/nfe"" versao=""" + schemaVersion + "\"");
                if (!useOnlyDefaultNamespace)
                    lotXML.Append(@" xmlns:ds=""http://www.w3.org/2000/09/xmldsig#"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xsi:schemaLocation=""http://www.portalfiscal.inf.br/nfe enviNFe_v" + schemaVersion + ".xsd\"");
                lotXML.Append(">");
            }
            else if (isMdfe)
            {
                lotXML.Append(@"<enviMDFe xmlns=""http://www.portalfiscal.inf.br/mdfe"" versao=""" + schemaVersion + "\">");
            }
            else
            {
                // For CTe "4.00" no root is opened and the header is only the declaration.
                if (!schemaVersion.Equals("4.00"))
                {
                    lotXML.Append(@"<enviCTe xmlns=""http://www.portalfiscal.inf.br/cte"" versao=""" + schemaVersion + "\">");
                }
            }

            // idLote follows whenever schemaVersion is not "4.00", unless isNFe and isMdfe are
            // both true.
            if (!schemaVersion.Equals("4.00") && (!isNFe || !isMdfe))
            {
                lotXML.Append("<idLote>" + lotID + "</idLote>");
            }

            return lotXML.ToString();
        }

        /// <summary>
        /// Starts a fixed 19 characters past the first occurrence of attributeName, counted after
        /// the name itself, and returns the text up to the next "&lt;/value&gt;".
        /// </summary>
        public string GetValueFromXmlDataAttribute(string xmlData, string attributeName)
        {
            int attributePosition = xmlData.IndexOf(attributeName) + 19 + attributeName.Length;
            string subDocValues = xmlData.Substring(attributePosition);
            int tagPosition2 = subDocValues.IndexOf("</value>");
            return xmlData.Substring(attributePosition, tagPosition2);
        }

        /// <summary>
        /// Non-form identification with dots removed and whitespace trimmed from the value; null
        /// when none is found.
        /// </summary>
        public Register GetIdentifyRegister(string sFormulary)
        {
            Register reg = GetIdentifyRegister(sFormulary, false);
            if (reg != null) reg.Value = reg.Value.Replace(".", "").Trim();
            return reg;
        }

        public string RemoveByteOrderMarks(string xml)
        {
            //Discover the byte order mark
            int posIni = xml.IndexOf("<");
            // Everything before the first "<" is removed; text with no "<" or starting with it is
            // returned unchanged.
            if (posIni > 0) xml = xml.Remove(0, posIni);
            return xml;
        }

        /// <summary>
        /// Deletes the five entity texts and then their bare forms without "&amp;", so "x &amp;amp;
        /// y" becomes "x  y" and a literal "gt;" in ordinary text disappears too.
        /// </summary>
        public string RemoveHTMLCharacter(string xml)
        {
            xml = xml.Replace(@"&quot;", "");
            xml = xml.Replace(@"&amp;", "");
            xml = xml.Replace(@"&apos;", "");
            xml = xml.Replace(@"&lt;", "");
            xml = xml.Replace(@"&gt;", "");
            xml = xml.Replace(@"quot;", "");
            xml = xml.Replace(@"amp;", "");
            xml = xml.Replace(@"apos;", "");
            xml = xml.Replace(@"lt;", "");
            xml = xml.Replace(@"gt;", "");
            return xml;
        }

        /// <summary>
        /// Removes elements that have no child nodes, such as "&lt;a/&gt;" or
        /// "&lt;a&gt;&lt;/a&gt;". Nodes are removed last to first, and a parent emptied during this
        /// pass stays, since it still had children when the list was selected.
        /// </summary>
        public string RemoveEmptyTagFromXml(string xml)
        {
            if (string.IsNullOrEmpty(xml)) return xml;
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            var emptyNodes = doc.SelectNodes("//*[not(node())]");
            for (var i = emptyNodes.Count - 1; i >= 0; i--)
            {
                emptyNodes[i].ParentNode.RemoveChild(emptyNodes[i]);
            }
            var sw = new StringWriter();
            var xw = new XmlTextWriter(sw);
            doc.WriteTo(xw);
            return sw.ToString();
        }

        public string RemoveIllegalCharactersFromFileName(string fileName)
        {
            // Builds one escaped character class from the platform's invalid file name characters
            // and deletes every match.
            string regexSearch = string.Format("[{0}]", Regex.Escape(new string(Path.GetInvalidFileNameChars())));
            Regex regex = new Regex(regexSearch, RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
            return regex.Replace(fileName, "");
        }

        /// <summary>
        /// Finds the first lineNumber followed by the separator anywhere in text, takes that line
        /// up to the next LF, sets field position to newValue and rejoins; e.g. "10;a;b" with 10, 2
        /// and c gives "10;a;c". Every copy of the old line text is then replaced. With CRLF
        /// endings the last field keeps its CR, and a position past the field count throws.
        /// </summary>
        public string ReplaceValuesInTxtLine(string text, int lineNumber, int position, string newValue)
        {
            var finalPosition = text.IndexOf(lineNumber + AbstractTransformToXml.Separator.ToString());
            if (finalPosition < 0) return text;
            var maxLine = text.IndexOf("\n", finalPosition);
            if (maxLine < 0) maxLine = text.Length;
            string textLine = text.Substring(finalPosition, maxLine - finalPosition);
            var values = textLine.Split(System.Convert.ToChar(AbstractTransformToXml.Separator));
            values[position] = newValue;
            var textLineNew = string.Empty;
            for (var i = 0; i < values.Length; i++)
            {
                textLineNew += values[i];
                if (i < values.Length - 1) textLineNew += AbstractTransformToXml.Separator.ToString();
            }

            text = text.Replace(textLine, textLineNew);
            return text;
        }

        /// <summary>
        /// Removes lowercase or digit namespace prefixes from opening and closing tag names except
        /// ds:, e.g. "&lt;ns2:nfe&gt;" becomes "&lt;nfe&gt;"; prefixes with uppercase letters are
        /// left.
        /// </summary>
        public string RemoveTagPrefix(string xml)
        {
            string regexSearch = @"(<\/?)(?!ds:)[a-z0-9]+:";
            string replace = "$1";
            Regex regex = new Regex(regexSearch, RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
            return regex.Replace(xml, replace);
        }

        /// <summary>
        /// Decides which value identifies a document by testing the canonicalised text for markers
        /// in a fixed order: NFe forms, CTe forms, cancellation/inutilisation wrappers, abort,
        /// adjustment, events, MDFe, then TXT layouts and a register fallback. The first group that
        /// matches decides, so a text with several markers is classified by the earliest. With
        /// isForm, the number element (nNF, nCT, nMDF) or a key slice is used instead of the Id
        /// attribute.
        /// </summary>
        public Register GetIdentifyRegister(string sFormulary, bool isForm)
        {
            var sXML = sFormulary;
            sFormulary = MakeCanonical(sFormulary);

            #region NFe

            if (sFormulary.IndexOf("<infNFe ") > -1)
            {
                Register reg = new Register();
                reg.Attribute = "refNFe";
                reg.Value = isForm ? GetTagValue(sFormulary, "nNF") : GetTagValueAttribute(sFormulary, "infNFe", "Id");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }
            else if (sFormulary.IndexOf("<cancNFe") > -1)
            {
                Register reg = new Register();
                reg.Attribute = "Id";
                // Every "ID" text in the Id is replaced, e.g. ID123 becomes NFe123.
                reg.Value = GetTagValueAttribute(sFormulary, "infCanc", "Id").Replace("ID", "NFe");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }
            else if (sFormulary.IndexOf("<consSitNFe") > -1)
            {
                var reg = new Register();
                reg.Attribute = "Id";
                reg.Value = GetTagValue(sFormulary, "chNFe");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }
            else if (sFormulary.IndexOf("<inutNFe") > -1)
            {
                Register reg = new Register();
                reg.Attribute = "Id";
                reg.Value = GetTagValueAttribute(sFormulary, "infInut", "Id");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }

            #endregion

            #region CTe

            if (sFormulary.IndexOf("<infCte") > -1)
            {
                Register reg = new Register();
                reg.Attribute = "Id";
                reg.Value = isForm ? GetTagValue(sFormulary, "nCT") : GetTagValueAttribute(sFormulary, "infCte", "Id");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }
            else if (sFormulary.IndexOf("<cancCTe") > -1)
            {
                Register reg = new Register();
                reg.Attribute = "chCTe";
                reg.Value = GetTagValueAttribute(sFormulary, "infCanc", "Id").Replace("ID", "CTe");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }
            else if (sFormulary.IndexOf("<consSitCTe") > -1)
            {
                var reg = new Register();
                reg.Attribute = "Id";
                reg.Value = GetTagValue(sFormulary, "chCTe");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }
            else if (sFormulary.IndexOf("<inutCTe") > -1)
            {
                Register reg = new Register();
                reg.Attribute = "Id";
                reg.Value = GetTagValueAttribute(sFormulary, "infInut", "Id");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }

            #endregion

            #region Inutilização/Cancelamento

            if (sFormulary.IndexOf("<nfeCancInut") > -1)
            {
                var reg = new Register();
                reg.Attribute = "Id";
                // Form mode takes 9 characters from index 28 of the raw chNFe, while the CTe
                // branch below strips the prefix first and starts at 25, the docNumber span used
                // by SplitAccessKey.
                reg.Value = isForm ? GetTagValue(sFormulary, "chNFe").Substring(28, 9) : GetTagValue(sFormulary, "chNFe");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }
            else if (sFormulary.IndexOf("<cteCancInut") > -1)
            {
                var reg = new Register();
                reg.Attribute = "Id";
                reg.Value = isForm ? GetTagValue(sFormulary, "chCTe").RemoveDocumentKeyPrefix().Substring(25, 9) : GetTagValue(sFormulary, "chCTe");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }

            #endregion

            #region Abort

            if (sFormulary.Contains("<abort"))
            {
                var reg = new Register();
                reg.Attribute = "chave";
                reg.Value = GetTagValue(sFormulary, "chave");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }

            #endregion

            #region Ajuste

            if (sFormulary.Contains("<ajustar"))
            {
                var reg = new Register();
                reg.Attribute = "chave";
                reg.Value = "CTe" + GetTagValue(sFormulary, "chave");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }

            #endregion

            #region Manifestação

            // Because "<evento" is also the start of "<eventoMDFe" and "<eventoCTe", the chMDFe
            // test is what keeps MDFe events out of the NFe branch; each branch prepends its key
            // type to the tag value.
            if (sFormulary.Contains("<infEvento") && sFormulary.IndexOf("chCTe") > 0)
            {
                //Eventos do CTe (CCE)
                var reg = new Register();
                reg.Attribute = "chCTe";
                reg.Value = "CTe" + GetTagValue(sFormulary, "chCTe");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }
            else if (sFormulary.Contains("<evento") && sFormulary.IndexOf("chMDFe") < 0)
            {
                //Eventos da NFe (CCE)
                var reg = new Register();
                reg.Attribute = "chNFe";
                reg.Value = "NFe" + GetTagValue(sFormulary, "chNFe");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }
            else if (sFormulary.Contains("<eventoMDFe"))
            {
                var reg = new Register();
                reg.Attribute = "chMDFe";
                reg.Value = "MDFe" + GetTagValue(sFormulary, "chMDFe");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }
            else if (sFormulary.Contains("<eventoCTe"))
            {
                //Eventos do CTe (CCE)
                var reg = new Register();
                reg.Attribute = "chCTe";
                reg.Value = "CTe" + GetTagValue(sFormulary, "chCTe");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }

            #endregion

            #region MDFe

            if (sFormulary.IndexOf("<infMDFe") > -1)
            {
                Register reg = new Register();
                reg.Attribute = "Id";
                reg.Value = isForm ? GetTagValue(sFormulary, "nMDF") : GetTagValueAttribute(sFormulary, "infMDFe", "Id");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }
            else if (sFormulary.IndexOf("<consSitMDFe") > -1)
            {
                var reg = new Register();
                reg.Attribute = "Id";
                reg.Value = GetTagValue(sFormulary, "chMDFe");
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }

            #endregion

            // TXT layouts are recognised by "0000" plus the separator anywhere in the text, and
            // the original text is passed on so its line breaks survive for GetTxtIdentify.
            if (sFormulary.IndexOf("0000" + AbstractTransformToXml.Separator.ToString()) > -1)
            {
                Register reg = new Register();
                reg.Attribute = "refNFe";
                reg.Value = GetTxtIdentify(sXML);
                reg.DataType = "TEXT";
                reg.Identify = true;
                return reg;
            }
            else
            {
                // Fallback: attribute, value and datatype come from the identify register; a
                // missing register gives empty strings and value "0".
                string XmlRegIdentify = GetRegisterIdentify(sFormulary);

                Register reg = new Register();
                reg.Attribute = GetTagValue(XmlRegIdentify, "attribute");

                string tempValue = GetTagValue(XmlRegIdentify, "value");
                try
                {
                    // Leading zeros are dropped, e.g. "00123" becomes "123"; non-numeric values
                    // and numbers beyond int range become "0".
                    reg.Value = int.Parse(tempValue).ToString();
                }
                catch
                {
                    reg.Value = "0";
                }

                reg.DataType = GetTagValue(XmlRegIdentify, "datatype");
                reg.Identify = true;
                return reg;
            }
        }

        /// <summary>
        /// Validates against the manifestation schema chosen by event kind. Parsing and loading the
        /// schema happen before the try and can throw; exceptions during validation return false.
        /// </summary>
        public bool ValidateDestManifestationSchemaXml(string xml, EventEnum eventKind)
        {
            string schemaPath = GetDestManifestationSchemaValidatorPath(eventKind);
            XmlSchemaSet schemas = new XmlSchemaSet();
            XDocument xDoc = XDocument.Parse(xml);
            schemas.Add("http://www.portalfiscal.inf.br/nfe", schemaPath);
            bool valid = true;
            try
            {
                // The delegate ignores its arguments, so warnings set valid to false just as
                // errors do.
                xDoc.Validate(schemas, delegate { valid = false; });
            }
            catch (Exception)
            {
                return false;
            }
            return valid;
        }

        /// <summary>
        /// True only when the root's first attribute has the given local name; other attributes and
        /// elements are ignored. Example: "&lt;infEvento Id="x"&gt;" with Id is true.
        /// </summary>
        public bool AttributeIsValid(string xml, string tag)
        {
            // Verifica se o atributo da TAG passada é válido
            // Ex.: verifica se o atributo Id da tag infEvento e válido, pois,
            // se o evento for cancelado e já houver uma instancia de processo com o mesmo Id
            // o sistema não recalculará o mesmo evento.

            XDocument doc = XDocument.Parse(xml);
            if (doc.Root.HasAttributes)
            {
                if (doc.Root.FirstAttribute.Name.LocalName.Equals(tag))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a CTe lot: a GetLotHeader header with the lot id padded to 15 digits, then each
        /// pending reception process's DocumentLegacy in returned order, then &lt;/enviCTe&gt;
        /// unless ConnectionCte400 is set. status is not read, and the output connection must be a
        /// CteConnectionVO or the casts throw.
        /// </summary>
        public string GetBatchXml(long batchID, BatchStatusEnum status, TorrelioJobVO job, ILog log = null)
        {
            string cabVersion = ((CteConnectionVO)job.TorrelioLinkComponent.OutputConnection).CabVersionSynchronous;
            var useOnlyDefaultNamespace = ((CteConnectionVO)job.TorrelioLinkComponent.OutputConnection).UseOnlyDefaultNamespace;
            if (log != null)
                log.Debug(String.Format("Buscando xml do lote: {0}", batchID));
            string batchXml = GetLotHeader(cabVersion, false, batchID.ToString().PadLeft(15, '0'), useOnlyDefaultNamespace);
            // The batch is loaded from the current session only for its ProcessIdList.
            BatchVO batch = SessionHelper.GetCurrentSession().Load<BatchVO>(batchID);
            if (log != null)
                log.Debug(String.Format("Buscando processos de recepção pendentes para o lote: {0}", batchID));
            // The same service call FillXmlDocuments makes, here fed with the batch's stored id
            // list.
            List<ProcessVO> process = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessService.GetPendingReceptionProcess(batch.ProcessIdList, false));
            process.ForEach(proc =>
            {
                proc.ProcessData = _databaseAccessFacade.InvokeSingleMethod(() => _pool.ProcessDataService.GetById(proc.ProcessDataId));
                batchXml += proc.ProcessData.DocumentLegacy;
            });
            if (!((CteConnectionVO)job.TorrelioLinkComponent.OutputConnection).ConnectionCte400)
            {
                batchXml += "</enviCTe>";
            }

            return batchXml;
        }

        /// <summary>
        /// Same header as GetBatchXml followed by one document; nothing is closed, so the caller
        /// completes the element.
        /// </summary>
        public string GetSyncBatchXml(long batchID, TorrelioJobVO job, string documentXml)
        {
            string cabVersion = ((CteConnectionVO)job.TorrelioLinkComponent.OutputConnection).CabVersionSynchronous;
            var useOnlyDefaultNamespace = ((CteConnectionVO)job.TorrelioLinkComponent.OutputConnection).UseOnlyDefaultNamespace;
            string batchXml = GetLotHeader(cabVersion, false, batchID.ToString().PadLeft(15, '0'), useOnlyDefaultNamespace);
            batchXml += documentXml;

            return batchXml;
        }

        /// <summary>
        /// Loads xml with the schema attached and collects every validation message. Exceptions
        /// such as malformed XML or a missing schema file return false without logging; schema
        /// errors are logged at debug one per line and also return false. A null nameSpace lets the
        /// schema's own target namespace apply.
        /// </summary>
        public bool ValidateSchema(string xml, string schemaFilePath, ILog log, string nameSpace = null)
        {
            var errors = new List<string>();
            try
            {
                var schemaDocument = new XmlDocument();
                schemaDocument.Schemas.Add(nameSpace, schemaFilePath);
                schemaDocument.LoadXml(xml);
                schemaDocument.Validate((o, e) => { errors.Add(e.Message); });
            }
            catch
            {
                return false;
            }

            if (errors.Count > 0)
            {
                log.DebugFormat("Foram encontrados {0} erros na validação do schema do XML.", errors.Count);
                errors.ForEach(log.Debug);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Cuts the unprefixed key at fixed offsets: 2 for cuf, 2 year, 2 month, 14 cnpj, 2 model,
        /// 3 series, 9 docNumber, 1 tpEmis, 8 numericCode, 1 checkDigit. A key shorter than 44
        /// characters fails and every output is set to empty; extra trailing characters are
        /// ignored.
        /// </summary>
        public bool SplitAccessKey(string accessKey, out string cuf, out string year, out string month, out string cnpj, out string model, out string series, out string docNumber,
                                   out string tpEmis, out string numericCode, out string checkDigit)
        {
            var tempKey = accessKey.RemoveDocumentKeyPrefix();
            try
            {
                cuf = tempKey.Substring(0, 2);
                year = tempKey.Substring(2, 2);
                month = tempKey.Substring(4, 2);
                cnpj = tempKey.Substring(6, 14);
                model = tempKey.Substring(20, 2);
                series = tempKey.Substring(22, 3);
                docNumber = tempKey.Substring(25, 9);
                tpEmis = tempKey.Substring(34, 1);
                numericCode = tempKey.Substring(35, 8);
                checkDigit = tempKey.Substring(43, 1);
            }
            catch
            {
                cuf = string.Empty;
                year = string.Empty;
                month = string.Empty;
                cnpj = string.Empty;
                model = string.Empty;
                series = string.Empty;
                docNumber = string.Empty;
                tpEmis = string.Empty;
                numericCode = string.Empty;
                checkDigit = string.Empty;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Variant without tpEmis: the nine characters from index 34 form numericCode; otherwise
        /// the same offsets and failure rule.
        /// </summary>
        public bool SplitAccessKey(string accessKey, out string cuf, out string year, out string month, out string cnpj, out string model, out string series, out string docNumber,
                                   out string numericCode, out string checkDigit)
        {
            var tempKey = accessKey.RemoveDocumentKeyPrefix();
            try
            {
                cuf = tempKey.Substring(0, 2);
                year = tempKey.Substring(2, 2);
                month = tempKey.Substring(4, 2);
                cnpj = tempKey.Substring(6, 14);
                model = tempKey.Substring(20, 2);
                series = tempKey.Substring(22, 3);
                docNumber = tempKey.Substring(25, 9);
                numericCode = tempKey.Substring(34, 9);
                checkDigit = tempKey.Substring(43, 1);
            }
            catch
            {
                cuf = string.Empty;
                year = string.Empty;
                month = string.Empty;
                cnpj = string.Empty;
                model = string.Empty;
                series = string.Empty;
                docNumber = string.Empty;
                numericCode = string.Empty;
                checkDigit = string.Empty;
                return false;
            }
            return true;
        }

        public string RemoveCCeFromXmlData(string xmlData)
        {
            // se existe mais do que uma tag de grupo XML, significa que o documento XML tem cartas de correção
            // devemos removê-las dos grupos
            XmlDocument xmlDoc = new XmlDocument();
            // Round-tripping through XmlDocument makes xmlData use the same serialisation as each
            // node's OuterXml, so the textual Replace calls below can match it.
            xmlDoc.LoadXml(xmlData);
            xmlData = xmlDoc.OuterXml;

            // More than one "<Groups" occurrence removes every /XMLDataFile/Groups node; a single
            // one removes only its Formulary children.
            if (xmlData.IndexOf("<Groups") != xmlData.LastIndexOf("<Groups"))
            {
                XmlNodeList toRemove = xmlDoc.SelectNodes("/XMLDataFile/Groups");

                foreach (XmlNode node in toRemove)
                {
                    xmlData = xmlData.Replace(node.OuterXml, "");
                }
            }
            else
            {
                XmlNodeList toRemove = xmlDoc.SelectNodes("/XMLDataFile/Groups/Formulary");

                foreach (XmlNode node in toRemove)
                {
                    xmlData = xmlData.Replace(node.OuterXml, "");
                }
            }

            return xmlData;
        }

        /// <summary>
        /// True only when CNPJ, mod, serie and cUF exist and convert to long or short and ano
        /// exists; the values are discarded. A missing element throws inside the try and gives
        /// false, but a parse failure of the whole text happens before it and propagates.
        /// </summary>
        public bool ValidReturnInu(string xmlReturned)
        {
            XDocument xmlRet = XDocument.Parse(xmlReturned);
            try
            {
                string CNPJString = xmlRet.FindElement("CNPJ").Value;
                long CNPJ = Convert.ToInt64(CNPJString);
                string modString = xmlRet.FindElement("mod").Value;
                short mod = Convert.ToInt16(modString);
                string serieString = xmlRet.FindElement("serie").Value;
                short serie = Convert.ToInt16(serieString);
                string cUFString = xmlRet.FindElement("cUF").Value;
                short cUF = Convert.ToInt16(cUFString);
                string anoString = xmlRet.FindElement("ano").Value;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Removes elements whose slash-joined local-name path from the root equals an entry of
        /// tagsPaths, e.g. "NFe/infNFe/dadosAdic". Namespaces are stripped first; matches are
        /// collected and removed afterwards so the tree is not changed while being walked.
        /// XDocument.ToString drops the declaration, and an empty list returns the input untouched.
        /// </summary>
        public string RemoveTagsByTagPaths(string xml, List<string> tagsPaths)
        {
            if (tagsPaths.Count > 0)
            {
                xml = RemoveNamespaceFromXml(xml);

                #region Xml To Object
                XDocument xDoc = XDocument.Parse(xml);
                List<XElement> elementsToRemove = new List<XElement>();
                foreach (XElement xe in xDoc.FirstNode.Document.Nodes())
                {
                    RemoveTagsByTagPathsRecursive(xe, xe.Name.LocalName, tagsPaths, elementsToRemove);
                }
                #endregion

                //remove
                elementsToRemove.ForEach(x => x.Remove());

                return xDoc.ToString();
            }
            else
            {
                return xml;
            }
        }

        /// <summary>
        /// Descends only into children whose path is contained in some target path, pruning the
        /// walk; an exact match is queued and not descended further. Containment can match partial
        /// names, e.g. "a/b" inside "a/bc", which costs extra descent but never adds a removal,
        /// since queuing needs equality.
        /// </summary>
        private void RemoveTagsByTagPathsRecursive(XElement xElement, string tagPath, List<string> tagsPaths, List<XElement> elementsToRemove)
        {
            foreach (XElement xElementInner in xElement.Elements())
            {
                string currentPath = tagPath + "/" + xElementInner.Name.LocalName;

                if (tagsPaths.Any(x => x.Contains(currentPath)))
                {
                    if (tagsPaths.Any(x => x.Equals(currentPath)))
                    {
                        elementsToRemove.Add(xElementInner);
                        continue;
                    }
                    if (xElementInner.HasElements)
                    {
                        RemoveTagsByTagPathsRecursive(xElementInner, currentPath, tagsPaths, elementsToRemove);
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the final check digit with DataServiceHelper.CheckVerifierDigit over all but
        /// the last character of the identifying key, rewrites every occurrence of the old key when
        /// it differs, and updates an existing cDV element. Example: a key ending in 4 whose
        /// computed digit is 7 is rewritten ending in 7.
        /// </summary>
        public string CalculateDigitVerifier(string xml)
        {
            //Obtenção da chave e dv atuais
            var key = GetIdentifyRegister(xml).Value.RemoveDocumentKeyPrefix();
            var keyDV = key.Substring(key.Length - 1);

            //Calculo da chave e dv atualizados
            var keyNumber = key.Remove(key.Length - 1);
            var result = DataServiceHelper.CheckVerifierDigit(keyNumber);
            var newKey = key.Remove(key.Length - 1) + result;

            //Update da chave
            if (!keyDV.Equals(result))
            {
                xml = xml.Replace(key, newKey);
            }
            //Update da tag CDV caso já exista
            if (xml.Contains("<cDV>"))
            {
                // cDV is read from a namespace-free copy, but the replacement runs on the original
                // text and matches only the exact form "<cDV>x</cDV>".
                var xmlDoc = XDocument.Parse(RemoveNamespaceFromXml(xml));
                var cDV = xmlDoc.FindElement("cDV").ValueOrDefault();
                if (!cDV.Equals(result))
                {
                    xml = xml.Replace(string.Format("<cDV>{0}</cDV>", cDV), string.Format("<cDV>{0}</cDV>", result));
                }
            }
            return xml;
        }

        /// <summary>
        /// Validates only the modal-specific block of a CTe. Any tpCTe other than 1 or 2 proceeds:
        /// the modal code 01-06 selects rodo, aereo, aquav, ferrov, duto or multimodal and a schema
        /// file named with the synchronous header version. An unknown code or missing element logs
        /// and returns false.
        /// </summary>
        public bool ValidateModal(string docXml, TorrelioCteJobVO cteJob, ILog log, string documentKey)
        {
            var outConnection = cteJob.TorrelioLinkComponent.OutputConnection as CteConnectionVO;
            var cabVersion = outConnection.CabVersionSynchronous;
            var receiptionSchemaPath = RegistryConfiguration.Instance.ConnectorFolder + @"\schemas\cte\" + cabVersion;

            var doc = XDocument.Parse(docXml);

            var tpCTe = doc.FindElement("tpCTe").ValueOrDefault();
            if (tpCTe == "1" || tpCTe == "2") return true; //apenas documentos de emissão próprios e com valores fiscais precisam ser validados

            var modalStr = string.Empty;
            var modal = doc.FindElement("modal").ValueOrDefault();
            var modalFileName = string.Empty;
            modalStr = RemoveNamespaceFromXml(modalStr);
            modalStr = modalStr.Trim();

            switch (modal)
            {
                case "01":
                    modalStr = doc.FindElement("rodo") == null ? null : doc.FindElement("rodo").ToString();
                    modalFileName = "cteModalRodoviario_v" + cabVersion + ".xsd";
                    break;

                case "02":
                    modalStr = doc.FindElement("aereo") == null ? null : doc.FindElement("aereo").ToString();
                    modalFileName = "cteModalAereo_v" + cabVersion + ".xsd";
                    break;

                case "03":
                    modalStr = doc.FindElement("aquav") == null ? null : doc.FindElement("aquav").ToString();
                    modalFileName = "cteModalAquaviario_v" + cabVersion + ".xsd";
                    break;

                case "04":
                    modalStr = doc.FindElement("ferrov") == null ? null : doc.FindElement("ferrov").ToString();
                    modalFileName = "cteModalFerroviario_v" + cabVersion + ".xsd";
                    break;

                case "05":
                    modalStr = doc.FindElement("duto") == null ? null : doc.FindElement("duto").ToString();
                    modalFileName = "cteModalDutoviario_v" + cabVersion + ".xsd";
                    break;

                case "06":
                    modalStr = doc.FindElement("multimodal") == null ? null : doc.FindElement("multimodal").ToString();
                    modalFileName = "cteMultiModal_v" + cabVersion + ".xsd";
                    break;
            }

            if (string.IsNullOrWhiteSpace(modalStr))
            {
                log.Debug("Erro na validação do modal " + modal + " do documento " + documentKey);
                return false;
            }

            // Returns ValidateSchema's result unchanged; the conditional only restates it.
            return !SchemaValidationManager.GetInstance().ValidateSchema(receiptionSchemaPath, modalStr, modalFileName) ? false : true;
        }
        #endregion

        #region private methods

        /// <summary>
        /// feito para proteger o conteúdo das tags CDATA de ser replicado caso haja remoção de caracteres especiais no xml
        /// </summary>
        private string SubstituteDefaultFieldsToCDataTags(List<string> CdataFieldsList, string text)
        {
            // restauramos o conteudo original das tags CDATA
            for (int i = 0; i < CdataFieldsList.Count; i++)
                text = text.Replace("CDATA_" + i.ToString() + "_FIELD", CdataFieldsList[i]);

            // Must receive the same list SubstituteCDataTagsToDefaultField filled, since entry i
            // maps back to placeholder CDATA_i_FIELD.
            return text;
        }

        /// <summary>
        /// feito para proteger o conteúdo das tags CDATA de ser replicado caso haja remoção de caracteres especiais no xml
        /// </summary>
        private string SubstituteCDataTagsToDefaultField(List<string> CdataFieldsList, string text)
        {
            // Each pass takes the first "<![CDATA[" through the first "]]>", stores it and
            // replaces every identical copy with CDATA_n_FIELD; e.g. "a<![CDATA[x]]>b" becomes
            // "aCDATA_0_FIELDb".
            int cdataCounter = 0;
            while (text.IndexOf("<![CDATA[") > -1 && text.IndexOf("]]>") > -1)
            {
                int posIniCData = text.IndexOf("<![CDATA[");
                int cdataContentLength = (text.IndexOf("]]>") + 3) - posIniCData;
                string cdataContent = text.Substring(posIniCData, cdataContentLength);
                text = text.Replace(cdataContent, "CDATA_" + cdataCounter.ToString() + "_FIELD");
                CdataFieldsList.Add(cdataContent);
                cdataCounter++;
            }

            return text;
        }

        private string GetModelFromDocumentKey(string documentKey)
        {
            // Characters 20-21 of an unprefixed key, the span SplitAccessKey labels model.
            return documentKey.Substring(20, 2);
        }

        private string PutPrefixDocumentKeyByModel(string model, string documentKey)
        {
            // 57 gives CTe, 58 gives MDFe; every other model falls into the NFe default rather
            // than failing.
            switch (model)
            {
                case "57":
                    return "CTe" + documentKey;

                case "58":
                    return "MDFe" + documentKey;

                default:
                    return "NFe" + documentKey;
            }
        }

        private string GetDestManifestationSchemaValidatorPath(EventEnum eventKind)
        {
            // Only the four manifestation kinds map to schema files in this folder; any other kind
            // returns an empty path.
            string path = RegistryConfiguration.Instance.ConnectorFolder + @"\schemas\NFeEventoManifestacao\";
            switch (eventKind)
            {
                case EventEnum.NFeOperationConfirm:
                    return path + "e210200_v1.00.xsd";
                case EventEnum.NFeOperationKnowledge:
                    return path + "e210210_v1.00.xsd";
                case EventEnum.NFeOperationNotConfirmed:
                    return path + "e210240_v1.00.xsd";
                case EventEnum.NFeOperationUnknown:
                    return path + "e210220_v1.00.xsd";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// docError comes from the lowercased file name: "ped-can." gives 2, "ped-inu." 3,
        /// "ped-can-inu." 0, otherwise 1. Each error is cast to ErrorDTO, and the texts "&amp;lt;"
        /// and "&amp;gt;" are stripped from the serialised result.
        /// </summary>
        public string GetConversionErrorIntegrationXml(string documentKey, string inputFileName, List<IErrorDTO> conversionErrors)
        {
            documentKey = documentKey.RemoveDocumentKeyPrefix();
            var docError = inputFileName.ToLower().Contains("ped-can.") ? 2 : inputFileName.ToLower().Contains("ped-inu.") ? 3 : inputFileName.ToLower().Contains("ped-can-inu.") ? 0 : 1;
            var error = new DocumentErrorsDTO(documentKey, docError, conversionErrors.Select(x => (ErrorDTO)x).ToList());
            var xmlString = error.SerializeWithoutNamespace().Replace("&lt;", "").Replace("&gt;", "");
            return xmlString;
        }

        /// <summary>
        /// Each DocumentErrorModel is copied field by field into an ErrorDTO in list order;
        /// isCancel selects docError 2, otherwise 1.
        /// </summary>
        public string GetSchemaValidationErrorIntegrationXml(string documentKey, List<DocumentErrorModel> errors, bool isCancel = false)
        {
            var errorsWS = new List<ErrorDTO>();
            foreach (DocumentErrorModel item in errors)
            {
                errorsWS.Add(new ErrorDTO(item.Line, item.IdGroup, item.Group, item.Tag, item.Description));
            }
            documentKey = documentKey.RemoveDocumentKeyPrefix();
            var docError = isCancel ? 2 : 1;
            var error = new DocumentErrorsDTO(documentKey, docError, errorsWS);
            var xmlString = error.SerializeWithoutNamespace().Replace("&lt;", "").Replace("&gt;", "");
            return xmlString;
        }

        /// <summary>
        /// Uses a single error whose description is the Messages value picked by processor type,
        /// with unlisted types keeping MensagemVazia; docError follows the same file-name rule as
        /// the list overload.
        /// </summary>
        public string GetConversionErrorIntegrationXml(string documentKey, string inputFileName, ProcessorEnum integrationProcessType)
        {
            Messages msg = Messages.MensagemVazia;
            switch (integrationProcessType)
            {
                case ProcessorEnum.ProcCTeTee:
                    msg = Messages.ErroFormularioModalNaoCadastrado;
                    break;
                case ProcessorEnum.ProcCTeMxt:
                    msg = Messages.ErroArquivoMalFormado;
                    break;
                case ProcessorEnum.ProcMDFeMxt:
                    msg = Messages.ErroChaveNFeInvalida;
                    break;
                case ProcessorEnum.ProcNFeSefaz:
                    msg = Messages.ErroChaveMDFeInvalida;
                    break;
                case ProcessorEnum.ProcMDFeTee:
                    msg = Messages.ErroChaveCTeInvalida;
                    break;
                case ProcessorEnum.ProcNFeTee:
                    msg = Messages.ErroProcEmiInvalido;
                    break;
                case ProcessorEnum.ProcNFeXLSX:
                    msg = Messages.ErroTagFinalizacaoArquivo;
                    break;
                case ProcessorEnum.ProcCteOS2XML:
                    msg = Messages.ErroTipoDeEmissaoInvalido;
                    break;
                case ProcessorEnum.ProcSyncMDFeMxt:
                    msg = Messages.ErroIDInutilizacaoNFeInvalido;
                    break;
                case ProcessorEnum.ProcSyncCteMxt:
                    msg = Messages.ErroIDInutilizacaoCTeInvalido;
                    break;
            }

            documentKey = documentKey.RemoveDocumentKeyPrefix();
            var docError = inputFileName.ToLower().Contains("ped-can.") ? 2 : inputFileName.ToLower().Contains("ped-inu.") ? 3 : inputFileName.ToLower().Contains("ped-can-inu.") ? 0 : 1;

            var error = new DocumentErrorsDTO(documentKey, docError, new List<ErrorDTO>() { new ErrorDTO() { Description = JalvaTec.Util.Extension.GetDescription(msg) } });
            var xmlString = error.SerializeWithoutNamespace().Replace("&lt;", "").Replace("&gt;", "");
            return xmlString;
        }

        /// <summary>
        /// The code is the enum's integer padded to three digits, e.g. 7 becomes 007; only the file
        /// name part of the path is kept, and documentKey is written as given, unlike the int
        /// overload, which strips its prefix.
        /// </summary>
        public string GetEntryDocumentRejectionXml(string fileName, string documentKey, RejectMessagesEnum msg)
        {
            return string.Format(@"<erro><documento>{0}</documento><chave>{1}</chave><codigo>{2}</codigo><motivo>{3}</motivo></erro>",
                    Path.GetFileName(fileName), documentKey, ((int)msg).ToString().PadLeft(3, '0'), JalvaTec.Util.Extension.GetDescription(msg));
        }

        /// <summary>
        /// code and xMotivo are inserted without escaping, so markup characters in xMotivo end up
        /// in the element text as written.
        /// </summary>
        public string GetEntryDocumentRejectionXml(string fileName, string documentKey, int code, string xMotivo)
        {
            return string.Format(@"<erro><documento>{0}</documento><chave>{1}</chave><codigo>{2}</codigo><motivo>{3}</motivo></erro>",
                    Path.GetFileName(fileName), documentKey.RemoveDocumentKeyPrefix(), code, xMotivo);
        }

        #endregion
    }
}
