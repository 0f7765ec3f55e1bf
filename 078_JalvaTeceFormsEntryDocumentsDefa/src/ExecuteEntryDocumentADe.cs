/*
 * Writes an AD-e integration file for one queued document on a thread-pool thread. Execute derives
 * the key and from it the CNPJ, serie and number, builds the content as semicolon-delimited text
 * or keeps the raw XML, then hands it to the shared DefaultIntegrationImpl helpers for the main
 * folder and any additional repositories. Failures are logged rather than rethrown, since nothing
 * waits on the thread-pool call.
 */
using log4net;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.Integration;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.Util;
using JalvaTec.Util;
using JalvaTec.Util.Log;
using Oblato.Parser;
using System;
using System.Security.AccessControl;
using System.Text;

namespace JalvaTec.eForms.EntryDocuments.DefaultIntegration
{
    public class ExecuteEntryDocumentADe
    {
        public ILog _log = LogFactory.Instance.GetLogger(LogFactory.DefaultIntegration);
        private DefaultIntegrationImpl objDefault;

        public ExecuteEntryDocumentADe(DefaultIntegrationImpl objDefault)
        {
            this.objDefault = objDefault;
        }

        public void Execute(object value)
        {
            try
            {
                DocAndEntryJobVO docAndEntryJobVo = (DocAndEntryJobVO)value;
                string key = this.objDefault.GetKey(docAndEntryJobVo.Doc).RemoveDocumentKeyPrefix();
                string cnpj = string.Empty;
                string serie = string.Empty;
                string nota = string.Empty;
                // Fixed offsets in a 44-character key: characters 6 to 19 give the CNPJ, 22 to 24
                // the serie and 25 to 33 the number. A shorter key throws partway and the failure
                // is ignored, so a 20-character key still sets cnpj while serie and nota stay
                // empty.
                try
                {
                    cnpj = key.Substring(6, 14);
                    serie = key.Substring(22, 3);
                    nota = key.Substring(25, 9);
                }
                catch (Exception ex)
                {
                }
                this._log.DebugFormat("Iniciando integração de AD-e do documento {0}", (object)key);
                StringBuilder data = new StringBuilder();
                string fileType = "txt";
                // Semicolons in the document become commas before GetText runs, so no field value
                // can contain the ";" that GetText uses as its delimiter. The XML form keeps the
                // document untouched and switches the file type to xml.
                if (docAndEntryJobVo.ConfigVO.FileType.Equals("txt", StringComparison.InvariantCultureIgnoreCase))
                    data.Append(this.GetText(docAndEntryJobVo.Doc.Replace(";", ",")));
                else
                {
                    data.Append(docAndEntryJobVo.Doc);
                    fileType = "xml";
                }
                // The name comes from PatternFileNameADe with the stripped key, the date as
                // yyyyMMdd, the time as both HHmmss and HHmmssfff, and the serie and number.
                string fileName = new IntegrationFileNameGenerator { Pattern = docAndEntryJobVo.ConfigVO.PatternFileNameADe, Key = key, Date = DateTime.Now.ToString("yyyyMMdd"), Hour = DateTime.Now.ToString("HHmmss"), HourComplete = DateTime.Now.ToString("HHmmssfff"), Serie = serie, Nota = nota }.Format();
                string folder = this.objDefault.GetFolder(cnpj, serie, docAndEntryJobVo.ConfigVO);
                this.objDefault.RecordFile(folder, fileName, data, docAndEntryJobVo.ConfigVO, fileType);
                this.objDefault.SaveIntegrationToAdditionalRepositories(fileName, data, docAndEntryJobVo.ConfigVO, fileType);
            }
            catch (Exception ex)
            {
                this._log.ErrorFormat("Erro ao executar integração de AD-e auditor NF-e. Detalhes: {0}", (object)ex.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// Writes a header line of chCTe, dtEmiCTe, serieCTe, numCTe and ParamLiberacaoNC joined by
        /// ";". It then adds one line per nConfADe result holding the GrupoNC CodGrupoNC attribute,
        /// xDesc and xRec, with a line break before each. The first XmlManipulation only serves tag
        /// lookups on the header and on each result fragment.
        /// </summary>
        private string GetText(string xml)
        {
            this._log.Debug((object)"Convertendo integração para formato texto");
            StringBuilder stringBuilder = new StringBuilder();
            XmlManipulation xmlManipulation1 = new XmlManipulation();
            stringBuilder.Append(xmlManipulation1.TagSeek(xml, "chCTe")).Append(";");
            stringBuilder.Append(xmlManipulation1.TagSeek(xml, "dtEmiCTe")).Append(";");
            stringBuilder.Append(xmlManipulation1.TagSeek(xml, "serieCTe")).Append(";");
            stringBuilder.Append(xmlManipulation1.TagSeek(xml, "numCTe")).Append(";");
            stringBuilder.Append(xmlManipulation1.TagSeek(xml, "ParamLiberacaoNC"));
            XmlManipulation xmlManipulation2 = new XmlManipulation();
            xmlManipulation2.ExecuteXMLReader(xml, "nConfADe", "nConfADe", true);
            while (xmlManipulation2.Read())
            {
                stringBuilder.AppendLine();
                stringBuilder.Append(xmlManipulation1.TagSeekAttribute(xmlManipulation2.XMLResult, "GrupoNC", "CodGrupoNC")).Append(";");
                stringBuilder.Append(xmlManipulation1.TagSeek(xmlManipulation2.XMLResult, "xDesc")).Append(";");
                stringBuilder.Append(xmlManipulation1.TagSeek(xmlManipulation2.XMLResult, "xRec"));
            }
            return stringBuilder.ToString();
        }
    }
}
