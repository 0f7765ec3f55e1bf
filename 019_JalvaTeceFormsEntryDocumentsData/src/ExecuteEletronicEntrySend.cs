/*
 * Converts an incoming send document to integration text and stores it. Execute casts its argument
 * to DocAndEntryJobIDVO and converts XML content. When the entry job is connected it inserts the
 * result through the database integration service; otherwise it hands the document to
 * SetDBOfflineAndCreateIntegrationFile under a timestamped name. GetIntegrationData runs the same
 * conversion but returns the text with a key-based file name. The conversion applies the job's
 * semicolon setting, then builds either a fixed protocol line for infProt markup or generic text,
 * and finally adjusts fields for the job.
 */
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.DAO;
using System;
using System.Text;
using System.Xml;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Util;
using Oblato.Parser;

namespace JalvaTec.eForms.EntryDocuments.DataBaseIntegration
{
    /// <summary>
    /// Classe para execução da integração da entrada do XML de envio 
    /// </summary>
    public class ExecuteEletronicEntrySend : AbstractExecuteEntryDocument
    {
        /// <summary>
        /// Construtor da classe de integração do XML de envio
        /// </summary>
        /// <param name="s">Service de integração do Banco de dados</param>
        /// <param name="o">Configuração do Banco de dados</param>
        public ExecuteEletronicEntrySend(IDatabaseIntegrationService s, DatabaseIntegrationImpl o)
        {
            // Both fields must be set here. Execute uses both, and GetIntegrationData and the
            // protocol-line builder call objdb.GetKey.
            _service = s;
            objdb = o;
        }

        /// <summary>
        /// Executa a integração do banco de dados de acordo com os dados passados
        /// </summary>
        /// <param name="value">Doc e o ID da entrada</param>
        public override void Execute(object value)
        {
            try
            {
                // An argument of another type throws InvalidCastException, which the outer catch
                // only logs, so nothing is stored or written.
                DocAndEntryJobIDVO docAndID = (DocAndEntryJobIDVO)value;

                // The fallback name adds Environment.TickCount to the current time to separate
                // documents handled within the same second. The replacements below turn colons and
                // slashes into hyphens and spaces into underscores, so 14:05:09 becomes 14-05-09.
                string fileNamePath = "Envio_" + DateTime.Now.ToString() + Environment.TickCount.ToString();
                fileNamePath = fileNamePath.Replace(":", "-");
                fileNamePath = fileNamePath.Replace("/", "-");
                fileNamePath = fileNamePath.Replace(" ", "_");
                // update stays 0 unless an insert returns a positive count. A disconnected job or
                // a thrown insert both lead to the offline file branch.
                int update = 0;
                StringBuilder sb = new StringBuilder();

                // Content that CheckIsXML accepts is converted to delimited text; anything else is
                // stored exactly as received.
                sb.Append(CheckIsXML(docAndID) ? GetText(docAndID) : docAndID.Doc);

                if (this.objdb.IsConnected(docAndID.EntryJobId))
                {
                    try
                    {
                        // The record is tagged EntryKind.Send and written as an Input integration
                        // with the job's ConfigVO.
                        update = _service.AddDatabaseIntegration(new DatabaseIntegrationDataVO(sb.ToString(), 0, EntryKind.Send), docAndID.ConfigVO, DBIntegrationType.Input);
                    }
                    catch (Exception e)
                    {                        
                        _log.Error(e);
                        update = 0;
                    }
                }

                if (update > 0)
                {
                    _log.Debug("Foi no banco o arquivo de envio");
                    _log.Debug("Integração de envio inserida no BD");
                }
                else
                {                    
                    this.SetDBOfflineAndCreateIntegrationFile(docAndID, "Envio", fileNamePath);
                }
            }
            catch (Exception e)
            {
                // Conversion and storage errors end here and are logged without rethrowing, so
                // Execute does not report failure to its caller.
                _log.ErrorFormat("Erro ao executar integração de envio. Detalhes: {0}", e.FormatExceptionMsg());
            }
        }

        /// <summary>
        /// Retorna o arquivo de integração do tipo envio
        /// </summary>
        /// <param name="docAndID"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public string GetIntegrationData(DocAndEntryJobIDVO docAndID, out string fileName)
        {
            StringBuilder sb = new StringBuilder();
            // The key is computed from the original document before Doc is replaced below.
            // Converted XML is named .txt, while content that is not XML keeps the .xml extension.
            string fileNamePath = "Envio_" + objdb.GetKey(docAndID.Doc);
            string extension = "xml";

            if (CheckIsXML(docAndID)) //Se for formato XML
            {
                // Overwrites docAndID.Doc, so the caller's VO holds the converted text after this
                // call.
                docAndID.Doc = this.GetText(docAndID);
                extension = "txt";
            }

            sb.Append(docAndID.Doc);
            fileName = fileNamePath + "." + extension;

            return sb.ToString();
        }

        /// <summary>
        /// XmlDocument.LoadXml throws on malformed XML, which Execute logs and GetIntegrationData
        /// lets propagate.
        /// </summary>
        private string GetText(DocAndEntryJobIDVO docAndID)
        {
            string doc = docAndID.Doc;

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(doc);
            // Every later step works on the markup as XmlDocument re-serializes it, not on the raw
            // input string.
            doc = xmlDoc.InnerXml;
            ITorrelioJobService jobService = (ITorrelioJobService)ConnectorServiceFactory.Instance.GetService(ServiceConst.TorrelioJob);
            string txt;

            // NFe, CTe and CTeOS jobs get identical semicolon handling when their XMLConfig
            // enables ReplaceSemicolon; any other job kind leaves the markup unchanged.
            var job = jobService.FindTorrelioEntryJobByCode(docAndID.EntryJobId);

            if (job != null)
            {
                switch ((TorrelioJobType)job.kind)
                {
                    case TorrelioJobType.EntryNFe:
                        {
                            var nfe = (TorrelioEntryNFeJobVO)job;
                            if (nfe.XMLConfig != null && nfe.XMLConfig.ReplaceSemicolon)
                            {
                                doc = doc.RemoveHTMLCharacter();
                                // Removing "&amp;" first keeps the escaped ampersand, whose entity
                                // ends in a semicolon, from being turned into "&amp,".
                                doc = doc.Replace("&amp;", "");
                                // Commas replace semicolons so that values cannot split the
                                // semicolon-delimited text fields.
                                doc = doc.Replace(";", ",");
                            }

                            break;
                        }
                    case TorrelioJobType.EntryCTe:
                        {
                            var cte = (TorrelioEntryCTeJobVO)job;
                            if (cte.XMLConfig != null && cte.XMLConfig.ReplaceSemicolon)
                            {
                                doc = doc.RemoveHTMLCharacter();
                                doc = doc.Replace("&amp;", "");
                                doc = doc.Replace(";", ",");
                            }
                        }
                        break;
                    case TorrelioJobType.EntryCTeOS:
                        {
                            var ctes = (TorrelioEntryCTeOSJobVO)job;
                            if (ctes.XMLConfig != null && ctes.XMLConfig.ReplaceSemicolon)
                            {
                                doc = doc.RemoveHTMLCharacter();
                                doc = doc.Replace("&amp;", "");
                                doc = doc.Replace(";", ",");
                            }
                        }
                        break;
                }
            }
            else
            {
                // With no matching entry job, the same code is looked up as an MDFe job. That job
                // gets the same semicolon handling but skips the field adjustments below, because
                // job stays null.
                var jobMDFe = jobService.FindTorrelioEntryMDFeJobByCode(docAndID.EntryJobId);
                if (jobMDFe.XMLConfig != null && jobMDFe.XMLConfig.ReplaceSemicolon)
                {
                    doc = doc.RemoveHTMLCharacter();
                    doc = doc.Replace("&amp;", "");
                    doc = doc.Replace(";", ",");
                }
            }

            // The string argument binds to the GetText(object) overload, which gives the fixed
            // protocol layout; any other markup goes through ConvertXmlToTxt.
            if (doc.StartsWith("<infProt"))
            {
                txt = this.GetText(doc);
            }
            else
            {
                txt = doc.ConvertXmlToTxt();
            }

            if (job != null)
            {
                // Fields are removed from the converted text first; then AddFieldsToIntegrationTXT
                // takes both the processed XML and that text.
                txt = txt.RemoveFieldsFromIntegrationTXT(job);
                txt = doc.AddFieldsToIntegrationTXT(txt, job);
            }
            
            return txt;
        }

        /// <summary>
        /// Builds one line of 13 positional fields joined by semicolons, with no trailing
        /// separator, so inserting or moving a field shifts every later column.
        /// </summary>
        private string GetText(object xml)
        {
            _log.Debug("Convertendo integração para formato texto");
            StringBuilder sb = new StringBuilder();
            Oblato.Parser.XmlManipulation manipulation = new XmlManipulation();

            string chave = objdb.GetKey(xml.ToString());
            string status = manipulation.TagSeekWithAttribute(xml.ToString(), "cStat");

            sb.Append(manipulation.TagSeekAttribute(xml.ToString(), "infProt", "Id")).Append(";");//IdNf
            sb.Append(manipulation.TagSeekWithAttribute(xml.ToString(), "tpAmb")).Append(";");//ambiente
            sb.Append(manipulation.TagSeekWithAttribute(xml.ToString(), "verAplic")).Append(";");//VersaoNf
            sb.Append(chave).Append(";");//Chave (Chave de acesso)
            sb.Append(manipulation.TagSeekWithAttribute(xml.ToString(), "dhRecbto")).Append(";");//HorDia (Hora de recebimento)
            sb.Append(manipulation.TagSeekWithAttribute(xml.ToString(), "nProt")).Append(";");//NumProt (Número de protocolo)
            sb.Append(manipulation.TagSeekWithAttribute(xml.ToString(), "digVal")).Append(";");//DigVal (Digest Value da NF-e processada)

            // O cStat 10 é gravado como 010
            if (status.Equals("10"))
                sb.Append("010").Append(";");//cStat (código da mensagem)
            else
                sb.Append(status).Append(";");//cStat (código da mensagem)

            sb.Append(manipulation.TagSeekWithAttribute(xml.ToString(), "xMotivo")).Append(";");//xMotivo (Descrição da mensagem)
            sb.Append(manipulation.TagSeekWithAttribute(xml.ToString(), "tpEmis")).Append(";");//TpEmis (Tipo de emissão da NF-e)
            // The three key tags are concatenated without a separator into one field, so if more
            // than one is present their values run together.
            String xChave = manipulation.TagSeekWithAttribute(xml.ToString(), "chNFe2") + manipulation.TagSeekWithAttribute(xml.ToString(), "chCTe2") + manipulation.TagSeekWithAttribute(xml.ToString(), "chMDFe2"); //Chave com prefixo emitente

            sb.Append(xChave).Append(";");//xChave 
            sb.Append(manipulation.TagSeekWithAttribute(xml.ToString(), "cMsg")).Append(";");//cód msg sefaz
            sb.Append(manipulation.TagSeekWithAttribute(xml.ToString(), "xMsg"));//msg sefaz
            return sb.ToString();
        }
    }
}
