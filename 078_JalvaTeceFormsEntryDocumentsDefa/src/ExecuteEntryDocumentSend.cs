/*
 * Writes the integration file for an entry document, either as the XML itself or as text shaped by
 * the entry job's configuration. Execute and GetIntegrationData take the same steps as the sibling
 * handlers: read the key, convert when FileType is "txt", name the file from PatternFileNameEnv,
 * then write it or return it. The difference lies in GetText(DocAndEntryJobVO). It looks up the
 * entry job through the connector service and optionally strips HTML characters, "&amp;" and
 * semicolons. A protocol fragment rooted at infProt becomes one 13-field line; any other document
 * goes through HelperXml.ConvertXmlToTxt. The result is then trimmed and extended with fields
 * according to the job.
 */
using log4net;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Text;
using System.Xml;

namespace JalvaTec.eForms.EntryDocuments.DefaultIntegration
{
    public class ExecuteEntryDocumentSend
    {
        private DefaultIntegrationImpl objDefault;
        public ILog _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);

        public ExecuteEntryDocumentSend(DefaultIntegrationImpl objDefault)
        {
            this.objDefault = objDefault;
        }

        /// <summary>
        /// value must be a DocAndEntryJobVO. Every failure, including the service lookups in
        /// GetText, is logged and swallowed.
        /// </summary>
        public void Execute(object value)
        {
            try
            {
                DocAndEntryJobVO docAndID = (DocAndEntryJobVO)value;

                string key = objDefault.GetKey(docAndID.Doc).RemoveDocumentKeyPrefix();

                string cnpjSerieNota = string.Empty, dia = string.Empty, serie = string.Empty;

                // A short key leaves the later parts empty, and the folder and file name are then
                // built from empty strings.
                try
                {
                    cnpjSerieNota = key.Substring(6, 14);
                    dia = key.Substring(22, 3);
                    serie = key.Substring(25, 9);
                }
                catch (Exception)
                {
                }

                _log.DebugFormat("Iniciando integração de envio do documento {0}", key);

                string fileType;

                if (docAndID.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Doc is replaced by the text output, so the content written below and the
                    // caller's object both hold text from here on.
                    docAndID.Doc = GetText(docAndID);
                    fileType = "txt";
                }
                else
                {
                    fileType = "xml";
                }

                StringBuilder content = new StringBuilder();
                content.Append(docAndID.Doc);

                IntegrationFileNameGenerator nameGenerator = new IntegrationFileNameGenerator();
                nameGenerator.Pattern = docAndID.ConfigVO.PatternFileNameEnv;
                nameGenerator.Key = key;
                nameGenerator.Date = DateTime.Now.ToString("yyyyMMdd");
                nameGenerator.Hour = DateTime.Now.ToString("HHmmss");
                nameGenerator.HourComplete = DateTime.Now.ToString("HHmmssfff");
                nameGenerator.Serie = dia;
                // Serie receives the three characters at offset 22 and Nota the nine at offset 25.
                nameGenerator.Nota = serie;

                string fileName = nameGenerator.Format();

                string folder = objDefault.GetFolder(cnpjSerieNota, dia, docAndID.ConfigVO);

                // The copy to the additional repositories runs only if writing the local file
                // succeeded.
                objDefault.RecordFile(folder, fileName, content, docAndID.ConfigVO, fileType);
                objDefault.SaveIntegrationToAdditionalRepositories(fileName, content, docAndID.ConfigVO, fileType);

            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Erro ao executar integração de envio. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        /// <summary>
        /// Builds the content and file name without writing anything and lets exceptions reach the
        /// caller. The key goes to the name generator as GetKey returns it, without prefix removal,
        /// and Serie and Nota are not set.
        /// </summary>
        public string GetIntegrationData(DocAndEntryJobVO docAndID, out string fileName)
        {
            StringBuilder content = new StringBuilder();
            string key = objDefault.GetKey(docAndID.Doc);
            string fileType;
            if (docAndID.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
            {
                docAndID.Doc = GetText(docAndID);
                fileType = "txt";
            }
            else
                fileType = "xml";

            content.Append(docAndID.Doc);

            IntegrationFileNameGenerator nameGenerator = new IntegrationFileNameGenerator();
            nameGenerator.Pattern = docAndID.ConfigVO.PatternFileNameEnv;
            nameGenerator.Key = key;
            nameGenerator.Date = DateTime.Now.ToString("yyyyMMdd");
            nameGenerator.Hour = DateTime.Now.ToString("HHmmss");
            nameGenerator.HourComplete = DateTime.Now.ToString("HHmmssfff");
            fileName = nameGenerator.Format();

            // Example: a pattern yielding "env_123" with text output becomes "env_123.txt". A name
            // already ending in ".XML" gets no second extension.
            if (!fileName.EndsWith("." + fileType, StringComparison.InvariantCultureIgnoreCase))
                fileName += "." + fileType;

            return content.ToString();
        }

        /// <summary>
        /// Requires Doc to be well-formed XML: LoadXml throws XmlException otherwise. The error is
        /// then logged by Execute or propagated by GetIntegrationData.
        /// </summary>
        private string GetText(DocAndEntryJobVO docAndID)
        {
            string xml = docAndID.Doc;

            var docXml = new XmlDocument();
            docXml.LoadXml(xml);

            // The document is reserialized through XmlDocument. InnerXml keeps any XML
            // declaration, so a document that has one will not start with "<infProt" in the test
            // further down.
            xml = docXml.InnerXml;

            var coxnTorrelioJob = (ITorrelioJobService)((AbstractServiceFactory)ConnectorServiceFactory.Instance).GetService(ServiceConst.TorrelioJob);
            // The job record decides both the semicolon cleanup and the later field adjustments.
            // NFe, CTe and CTeOS jobs are handled by kind; any other kind passes through
            // unchanged.
            var torrelioEntryJobVO = coxnTorrelioJob.FindTorrelioEntryJobByCode(docAndID.EntryJobID);

            if (torrelioEntryJobVO != null)
            {
                switch ((TorrelioJobType)torrelioEntryJobVO.kind)
                {
                    case TorrelioJobType.EntryNFe:
                        var xmlNFE = (TorrelioEntryNFeJobVO)torrelioEntryJobVO;
                        // "&amp;" is removed before semicolons are replaced. In the reverse order
                        // the entity would already read "&amp," and would no longer be found.
                        if (xmlNFE.XMLConfig != null && ((XMLEntryConfigVO)xmlNFE.XMLConfig).ReplaceSemicolon)
                        {
                            xml = HelperXml.RemoveHTMLCharacter(xml);
                            xml = xml.Replace("&amp;", "");
                            xml = xml.Replace(";", ",");
                        }
                        break;
                    case TorrelioJobType.EntryCTe:
                        var xmlCTe = (TorrelioEntryCTeJobVO)torrelioEntryJobVO;
                        if (xmlCTe.XMLConfig != null && ((XMLEntryConfigVO)xmlCTe.XMLConfig).ReplaceSemicolon)
                        {
                            xml = HelperXml.RemoveHTMLCharacter(xml);
                            xml = xml.Replace("&amp;", "");
                            xml = xml.Replace(";", ",");
                        }
                        break;
                    case TorrelioJobType.EntryCTeOS:
                        var xmlCTeOS = (TorrelioEntryCTeOSJobVO)torrelioEntryJobVO;
                        if (xmlCTeOS.XMLConfig != null && ((XMLEntryConfigVO)xmlCTeOS.XMLConfig).ReplaceSemicolon)
                        {
                            xml = HelperXml.RemoveHTMLCharacter(xml);
                            xml = xml.Replace("&amp;", "");
                            xml = xml.Replace(";", ",");
                        }
                        break;
                }
            }
            else
            {
                // When no entry job matches, the MDFe job table is queried with the same code.
                // Only its ReplaceSemicolon flag is used: the field removal and addition below run
                // only when torrelioEntryJobVO was found.
                var xmlMDFe = coxnTorrelioJob.FindTorrelioEntryMDFeJobByCode(docAndID.EntryJobID);
                if (xmlMDFe.XMLConfig != null && xmlMDFe.XMLConfig.ReplaceSemicolon)
                {
                    xml = HelperXml.RemoveHTMLCharacter(xml);
                    xml = xml.Replace("&amp;", "");
                    xml = xml.Replace(";", ",");
                }
            }

            // The "<infProt" test is case-sensitive and applies only to the very start of the
            // string. The cast selects the object overload below, which writes the protocol line.
            string txt = xml.StartsWith("<infProt") ? GetText((object)xml) : HelperXml.ConvertXmlToTxt(xml);

            if (torrelioEntryJobVO != null)
            {
                // Fields are removed before others are added. The additions are read from the XML,
                // not from the text produced so far.
                txt = HelperXml.RemoveFieldsFromIntegrationTXT(txt, torrelioEntryJobVO);
                txt = HelperXml.AddFieldsToIntegrationTXT(xml, txt, torrelioEntryJobVO);
            }

            return txt;
        }

        /// <summary>
        /// Builds one line with 13 fields in this order: infProt Id, tpAmb, verAplic, key,
        /// dhRecbto, nProt, digVal, cStat, xMotivo, tpEmis, the child key, cMsg and xMsg. Every
        /// field is searched in the raw string, and only the last field has no semicolon after it.
        /// </summary>
        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");

            StringBuilder txt = new StringBuilder();
            XmlManipulation xmlManipulation = new XmlManipulation();
            string chNFe = objDefault.GetKey(xml.ToString());

            string cStat = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "cStat");

            txt.Append(xmlManipulation.TagSeekAttribute(xml.ToString(), "infProt", "Id")).Append(";");
            txt.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "tpAmb")).Append(";");
            txt.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "verAplic")).Append(";");
            txt.Append(chNFe).Append(";");
            txt.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "dhRecbto")).Append(";");
            txt.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "nProt")).Append(";");
            txt.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "digVal")).Append(";");

            // Only a cStat of exactly "10" is padded to "010"; a value such as "100" is written
            // unchanged.
            if (cStat.Equals("10"))
                txt.Append("010").Append(";");
            else
                txt.Append(cStat).Append(";");

            txt.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "xMotivo")).Append(";");
            txt.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "tpEmis")).Append(";");

            // The three lookups are concatenated without a separator. Whichever of chNFe2, chCTe2
            // or chMDFe2 is present fills the field, and if several are present they are joined
            // into one value.
            string chDocFilha = xmlManipulation.TagSeekWithAttribute(xml.ToString(), "chNFe2") + xmlManipulation.TagSeekWithAttribute(xml.ToString(), "chCTe2") + xmlManipulation.TagSeekWithAttribute(xml.ToString(), "chMDFe2");

            txt.Append(chDocFilha).Append(";");
            txt.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "cMsg")).Append(";");
            txt.Append(xmlManipulation.TagSeekWithAttribute(xml.ToString(), "xMsg"));

            return txt.ToString();

        }
    }
}
