/*
 * Turns a rejection message into one integration record. An XML message is reduced to its
 * documento, chave, codigo and motivo values joined by ';', and any other input is kept as is. The
 * result is added to the database as an EntryKind.Reject input when the job's connection check
 * passes. If there is no connection, the insert throws, or it returns an id of 0 or less, the base
 * class fallback runs with the "Rejeição" label and a name built from the current time and tick
 * count.
 */
using System;
using System.Text;

using log4net;

using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Util;

using Oblato.Parser;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Através dessa classe o eForms executa a integração de rejeição
    /// </summary>
    public class ExecuteEletronicEntryReject : AbstractExecuteEntryDocument
    {
        /// <summary>
        /// Records a rejection under EntryKind.Reject as four ';'-separated fields, with a
        /// "Rejeição" file as fallback.
        /// </summary>
        public ExecuteEletronicEntryReject(IDatabaseIntegrationService s, DatabaseIntegrationImpl o)
        {
            _service = s;
            objdb = o;
        }

        /// <summary>
        /// Método de execução da Integração
        /// </summary>
        /// <param name="value"></param>
        public override void Execute(object value)
        {
            try
            {
                DocAndEntryJobIDVO docAndID = (DocAndEntryJobIDVO)value;

                var objRegexUtilities = new Oblato.Parser.XmlManipulation();
                // Time plus tick count gives a name that changes between calls. The replaces below
                // turn ':' and '/' into '-' and spaces into '_', so a time such as 10:30:00 ends
                // up as 10-30-00.
                var fileName = "Rejeição_" + DateTime.Now.ToString() + System.Environment.TickCount.ToString();
                fileName = fileName.Replace(":", "-");
                fileName = fileName.Replace("/", "-");
                fileName = fileName.Replace(" ", "_");
                var strChave = objRegexUtilities.TagSeekWithAttribute(docAndID.Doc, "chave");
                var tipoDocumento = "";
                // Only a key of exactly 44 characters is sliced. A null, empty or other-length key
                // leaves tipoDocumento empty, so Substring(20, 2) cannot run past the end.
                if (!string.IsNullOrEmpty(strChave) && strChave.Length == 44)
                {
                    tipoDocumento = strChave.Substring(20, 2);
                }

                int IntegrationID = 0;
                StringBuilder IntegrationData = new StringBuilder();
                // Semicolons in the XML become commas before GetText joins the fields with ';', so
                // each value stays a single field; a motivo of "a;b" is stored as "a,b".
                IntegrationData.Append(CheckIsXML(docAndID) ? GetText(docAndID.Doc.Replace(";", ",")) : docAndID.Doc);

                if (objdb.IsConnected(docAndID.EntryJobId))
                {
                    try
                    {
                        DatabaseIntegrationDataVO dataVO = new DatabaseIntegrationDataVO(IntegrationData.ToString(), 0, EntryKind.Reject);
                        IntegrationID = _service.AddDatabaseIntegration(dataVO, docAndID.ConfigVO, DBIntegrationType.Input);
                    }
                    catch (Exception ex)
                    {
                        _log.Error(ex);
                        // Resetting to 0 sends a failed insert to the same fallback as an offline
                        // database.
                        IntegrationID = 0;
                    }
                }
                if (IntegrationID > 0)
                {
                    _log.Debug("Integração de rejeição inserida no BD");
                }
                else
                {
                    SetDBOfflineAndCreateIntegrationFile(docAndID, "Rejeição", fileName);
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a value that is not a DocAndEntryJobIDVO, ends here and
                // is logged without being rethrown.
                _log.ErrorFormat("Erro ao executar integração de rejeição. Detalhes: {0}", HelperXml.FormatExceptionMsg(ex));
            }
        }

        private string GetText(string xml)
        {
            var sb = new StringBuilder();
            var objRegexUtilities = new XmlManipulation();
            sb.Append(objRegexUtilities.TagSeekWithAttribute(xml, "documento")).Append(";");
            sb.Append(objRegexUtilities.TagSeekWithAttribute(xml, "chave")).Append(";");
            sb.Append(objRegexUtilities.TagSeekWithAttribute(xml, "codigo")).Append(";");
            sb.Append(objRegexUtilities.TagSeekWithAttribute(xml, "motivo"));

            return sb.ToString();
        }
    }
}
