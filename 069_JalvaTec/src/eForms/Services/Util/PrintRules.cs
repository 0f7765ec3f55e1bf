/*
 * Decides whether a document may be reprinted by checking its status history, its emission type,
 * the kind of job and, for CTe jobs, the tpCTe value read from the XML. The rules run in a fixed
 * order, and the first one that fails returns a message naming the document key and LOGDOCID, or
 * the process ID for the CTe rule. An empty string means every rule passed.
 */
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Util;
using Oblato.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.VO.Job;

namespace JalvaTec.eForms.Services.Util
{
    /// <summary>
    /// Regras de impressão
    /// </summary>
    public class PrintRules
    {
        /// <summary>
        /// Valida as regras de impressão da autorização
        /// </summary>
        /// <param name="documentStatusList">Lista de status de documento referente ao documento recebida</param>
        /// <param name="tpEmis">Tipo de emissão do documento</param>
        /// <param name="documentKey">Chave de acesso do documento</param>
        /// <param name="documentNumber">Número do documento</param>
        /// <param name="logDocID">LOGDOCID associado ao processo.</param>
        /// <param name="documentXml">Xml da NFe/CTe</param>
        /// <returns>Mensagem de log a ser apresentada caso as regras de impressão falhem</returns>
        public static string ValidatePrintRules(List<LogDocumentStatusEnum> documentStatusList, string tpEmis, string documentKey,
                                                string documentNumber, long logDocID, TorrelioJobVO torrelioJob, long processID, string documentXml)
        {
            // Created up front, but only the CTe rule near the end uses it.
            XmlManipulation xmlManipulation = new XmlManipulation();
            // caso receba cancelamento ou inutilização impossibilita a impressão da nota
            if (documentStatusList.Contains(LogDocumentStatusEnum.ReturnAborted))
            {
                // An aborted return blocks reprint only when Authorized is absent; a list holding
                // both ReturnAborted and Authorized goes on to the later checks.
                if (!documentStatusList.Contains(LogDocumentStatusEnum.Authorized))
                {
                    return string.Format("Reimpressão não realizada. Documento {0} - LOGDOCID {1} está abortado", documentKey, logDocID);
                }
            }
            // Types "1", "3", "6" and "7" need Authorized; type "4" needs EPECAuthorized; any
            // other type skips straight to the cancel check.
            if (tpEmis.IsIn("1", "3", "6", "7"))
            {
                if (!documentStatusList.Contains(LogDocumentStatusEnum.Authorized))
                {
                    return string.Format("Reimpressão não realizada. Documento {0} - LOGDOCID {1} não está autorizado", documentKey, logDocID);
                }
            }
            else if (tpEmis == "4")
            {
                if (torrelioJob is TorrelioNfeJobVO)
                {
                    TorrelioNfeJobVO nfeJob = torrelioJob as TorrelioNfeJobVO;

                    // An NFe job with UseEPEC off skips the EPEC requirement for type "4".
                    if (nfeJob.UseEPEC)
                    {
                        if (!documentStatusList.Contains(LogDocumentStatusEnum.EPECAuthorized))
                        {
                            return string.Format("Reimpressão não realizada. Documento {0} - LOGDOCID {1} não está com EPEC autorizado", documentKey, logDocID);
                        }
                    }
                }
                else
                {
                    // Every job that is not TorrelioNfeJobVO lands here, a null job included, so
                    // it always needs EPECAuthorized.
                    if (!documentStatusList.Contains(LogDocumentStatusEnum.EPECAuthorized))
                    {
                        return string.Format("Reimpressão não realizada. Documento {0} - LOGDOCID {1} não está com EPEC autorizado", documentKey, logDocID);
                    }
                }
            }
            // This runs for every emission type, so a document that is authorized but later
            // cancelled or forbidden is still refused.
            if (documentStatusList.Contains(LogDocumentStatusEnum.Cancelled) || documentStatusList.Contains(LogDocumentStatusEnum.Forbidden))
            {
                return string.Format("Reimpressão não realizada. Documento {0} - LOGDOCID {1} está cancelado ou denegado", documentKey, logDocID);
            }
            // A null job skips the CTe rule and gets the empty result if the earlier checks
            // passed.
            if (torrelioJob != null)
            {
                if (torrelioJob is TorrelioCteJobVO)
                {
                    // int.Parse throws when the tag value is not a number, so that failure
                    // propagates to the caller instead of becoming a message.
                    var tpCTe = (CTeTypeEnum)int.Parse(xmlManipulation.TagSeek(documentXml, "tpCTe"));
                    if (tpCTe == CTeTypeEnum.Anulacao)
                    {
                        return string.Format("Reimpressão não realizada. Processo {0} é de um CTe de anulação, que não deve ser impresso", processID);
                    }
                }
            }
            return string.Empty;
        }
    }
}
