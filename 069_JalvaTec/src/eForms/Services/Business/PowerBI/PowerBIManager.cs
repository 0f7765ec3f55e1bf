/*
 * Turns NFe and CTe emission and reception contexts into Power BI records and stores them through
 * one static PowerBIServiceImpl. Each Insert method runs an Extract step and hands the resulting
 * record to the service. The Extract step copies the context fields, parses the relevant XML to
 * fill EmissionDate and attaches the client credentials. Any exception from either step is logged
 * and swallowed. The two UpdateProc methods find reception rows for a document key that lack the
 * processed XML and fill it in; they have no catch, so their failures reach the caller.
 */
using System;
using System.Xml.Linq;
using JalvaTec.eForms.DataServices.Extensions;
using JalvaTec.eForms.Services.Business.PowerBI.Context.CTe;
using JalvaTec.eForms.Services.Business.PowerBI.Context.NFe;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.PowerBI.CTe;
using JalvaTec.eForms.VO.PowerBI.NFe;
using JalvaTec.Util.Log;
using JalvaTec.eForms.Services.Business.PowerBI.NFe;
using System.Collections.Generic;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.TorrelioJob;

namespace JalvaTec.eForms.Services.Business.PowerBI
{
    public class PowerBIManager
    {
        private static readonly IPowerBIService _powerBIService = new PowerBIServiceImpl();
        private static readonly log4net.ILog _log = LogFactory.Instance.GetLogger(LogFactory.PowerBIManager);

        public static void InsertNFeEmission(NFeEmissionContext nfeEmissionContext)
        {
            try
            {
                NFeEmissionPowerBIVO nfePowerBIVO = ExtractNFeData(nfeEmissionContext);

                _powerBIService.InsertNFeEmissionPowerBI(nfePowerBIVO);
            }
            catch (Exception exception)
            {
                // Errors are only logged, so the caller cannot tell whether the row was written.
                _log.Error(string.Format("Ocorreu um erro durante o processo do PowerBI Manager. Detalhes: {0}", exception));
            }
        }

        public static void InsertNFeReception(NFeReceptionContext nfeReceptionContext)
        {
            try
            {
                NFeReceptionPowerBIVO nfePowerBIVO = ExtractNFeReceptionData(nfeReceptionContext);

                _powerBIService.InsertNFeReceptionPowerBI(nfePowerBIVO);
            }
            catch (Exception exception)
            {
                _log.Error(string.Format("Ocorreu um erro durante o processo do PowerBI Manager. Detalhes: {0}", exception));
            }
        }

        /// <summary>
        /// DocumentLegacy and RetXml are both parsed up front, so each must be well-formed XML even
        /// when the chosen branch reads only one of them. A null or empty string throws, and
        /// InsertNFeEmission logs and drops the record.
        /// </summary>
        private static NFeEmissionPowerBIVO ExtractNFeData(NFeEmissionContext nfeEmissionContext)
        {
            PowerBIConfig powerBIConfig;
            var nfePowerBIVO = new NFeEmissionPowerBIVO
            {
                JobId = nfeEmissionContext.Job.id,
                DocumentKey = nfeEmissionContext.DocumentKey,
                DocumentLegacy = nfeEmissionContext.DocumentLegacy,
                RetXml = nfeEmissionContext.RetXml,
                EventType = nfeEmissionContext.EventType,
                DocumentType = nfeEmissionContext.DocumentType
            };

            string emissionDateString;
            
            XDocument xDocumentLegacy = XDocument.Parse(nfePowerBIVO.DocumentLegacy);
            XDocument xDocumentRetXml = XDocument.Parse(nfePowerBIVO.RetXml);

            // Documento reads dhEmi from the legacy XML. Evento reads dhEvento from it unless
            // EventType is "990999"; that event type, and any other document type, read dhRecbto
            // from RetXml.
            if (nfePowerBIVO.DocumentType == VO.PowerBI.Enum.DocumentTypeEnum.Documento)
            {
                emissionDateString = xDocumentLegacy.FindElement("dhEmi")?.Value;
            }
            else if (nfePowerBIVO.DocumentType == VO.PowerBI.Enum.DocumentTypeEnum.Evento && nfePowerBIVO.EventType != "990999")
            {
                emissionDateString = xDocumentLegacy.FindElement("dhEvento")?.Value;
            }        
            else
            {
                emissionDateString = xDocumentRetXml.FindElement("dhRecbto")?.Value;
            }

            // A missing element leaves the string null, and Convert.ToDateTime then returns
            // DateTime.MinValue. Parsing follows the current culture, and a text with a UTC offset
            // is converted to the machine's local time.
            nfePowerBIVO.EmissionDate = Convert.ToDateTime(emissionDateString);

            // The job type decides where the credentials come from. Any job that is not
            // TorrelioEntryNFeJobVO is taken as TorrelioNfeJobVO.
            if(nfeEmissionContext.Job is TorrelioEntryNFeJobVO)
            {
                TorrelioEntryNFeJobVO nfeEmissionJob = nfeEmissionContext.Job as TorrelioEntryNFeJobVO;

                powerBIConfig = nfeEmissionJob.PowerBIConfig;
            }
            else
            {
                // If Job is neither type, the as cast yields null and reading PowerBIConfig throws
                // a NullReferenceException, which InsertNFeEmission logs. A null PowerBIConfig
                // likewise throws when ClientId is read.
                JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO nfeEmissionJob = nfeEmissionContext.Job as JalvaTec.Services.Business.TorrelioJob.TorrelioNfeJobVO;

                powerBIConfig = nfeEmissionJob.PowerBIConfig;
            }

            nfePowerBIVO.ClientId = powerBIConfig.ClientId;
            nfePowerBIVO.ClientSecret = powerBIConfig.ClientSecret;            

            return nfePowerBIVO;
        }

        /// <summary>
        /// Credentials come straight from Job.PowerBIConfig, so a null Job or config throws before
        /// any XML is read. EntryDate is copied from the context, while EmissionDate is parsed from
        /// the processed XML.
        /// </summary>
        private static NFeReceptionPowerBIVO ExtractNFeReceptionData(NFeReceptionContext nfeReceptionContext)
        {
            var nfePowerBIVO = new NFeReceptionPowerBIVO
            {
                JobId = nfeReceptionContext.Job.id,
                DocumentKey = nfeReceptionContext.DocumentKey,
                EntryDate = nfeReceptionContext.EntryDate,
                EventType = nfeReceptionContext.EventType,
                DocumentType = nfeReceptionContext.DocumentType,
                Origin = nfeReceptionContext.Origin,
                ClientId = nfeReceptionContext.Job.PowerBIConfig.ClientId,
                ClientSecret = nfeReceptionContext.Job.PowerBIConfig.ClientSecret
            };

            // An empty ProcNFe is not copied, whereas ProcEventoNFe is copied as given. An empty
            // ProcEventoNFe on an Evento therefore passes the null check below and makes
            // XDocument.Parse throw.
            if (!string.IsNullOrEmpty(nfeReceptionContext.ProcNFe))
                nfePowerBIVO.ProcNFe = nfeReceptionContext.ProcNFe;

            nfePowerBIVO.ProcEventoNFe = nfeReceptionContext.ProcEventoNFe;

            // When neither branch matches, for example an Evento with no ProcEventoNFe,
            // EmissionDate keeps the value the new record was created with.
            if (nfePowerBIVO.ProcNFe != null && nfePowerBIVO.DocumentType == VO.PowerBI.Enum.DocumentTypeEnum.Documento)
            {
                XDocument xDocument = XDocument.Parse(nfePowerBIVO.ProcNFe);
                nfePowerBIVO.EmissionDate = Convert.ToDateTime(xDocument.FindElement("dhEmi")?.Value);
            }
            else if (nfePowerBIVO.ProcEventoNFe != null && nfePowerBIVO.DocumentType == VO.PowerBI.Enum.DocumentTypeEnum.Evento)
            {
                XDocument xDocument = XDocument.Parse(nfePowerBIVO.ProcEventoNFe);
                nfePowerBIVO.EmissionDate = Convert.ToDateTime(xDocument.FindElement("dhEvento")?.Value);
            }

            return nfePowerBIVO;
        }

        /// <summary>
        /// Finds the reception rows for the document key that still lack the processed XML and
        /// writes procNFe into all of them in one transaction; when there are no such rows, the
        /// update is skipped. Database errors are not caught here.
        /// </summary>
        public static void UpdateProcNFeReception(string chaveDocumento, string procNFe)
        {
            List<long> ids = _powerBIService.GetEventsWithoutProcNFe(chaveDocumento);

            if (ids.Count > 0)
                _powerBIService.UpdateProcNFeReceptionPowerBI(ids, procNFe);
        }

        public static void InsertCTeEmission(CTeEmissionContext cteEmissionContext)
        {
            try
            {
                CTeEmissionPowerBIVO cteEPowerBIVO = ExtractCTeData(cteEmissionContext);

                _powerBIService.InsertCTeEmissionPowerBI(cteEPowerBIVO);
            }
            catch (Exception exception)
            {
                _log.Error(string.Format("Ocorreu um erro durante o processo do PowerBI Manager. Detalhes: {0}", exception));
            }
        }

        public static void InsertCTeReception(CTeReceptionContext cteReceptionContext)
        {
            try
            {
                CTeReceptionPowerBIVO cteReceptionPowerBIVO = ExtractCTeReceptionData(cteReceptionContext);

                _powerBIService.InsertCTeReceptionPowerBI(cteReceptionPowerBIVO);
            }
            catch (Exception exception)
            {
                _log.Error(string.Format("Ocorreu um erro durante o processo do PowerBI Manager. Detalhes: {0}", exception));
            }
        }

        /// <summary>
        /// Only DocumentLegacy is parsed; RetXml is copied into the record but never read here.
        /// </summary>
        private static CTeEmissionPowerBIVO ExtractCTeData(CTeEmissionContext cteEmissionContext)
        {
            var cteePowerBIVO = new CTeEmissionPowerBIVO
            {
                JobId = cteEmissionContext.JobId,
                DocumentKey = cteEmissionContext.DocumentKey,
                DocumentLegacy = cteEmissionContext.DocumentLegacy,
                RetXml = cteEmissionContext.RetXml,
                EventType = cteEmissionContext.EventType,
                DocumentType = cteEmissionContext.DocumentType
            };

            string emissionDateString;

            XDocument xDocumentLegacy = XDocument.Parse(cteePowerBIVO.DocumentLegacy);

            // DocumentTypeEnum.Documento reads dhEmi. Every other type, including events, reads
            // dhEvento.
            if (cteePowerBIVO.DocumentType == VO.PowerBI.Enum.DocumentTypeEnum.Documento)
            {

                emissionDateString = xDocumentLegacy.FindElement("dhEmi")?.Value;
            }
            else
            {
                emissionDateString = xDocumentLegacy.FindElement("dhEvento")?.Value;
            }

            cteePowerBIVO.EmissionDate = Convert.ToDateTime(emissionDateString);

            // Credentials are taken from the context itself, not from a job's PowerBIConfig as in
            // the NFe paths.
            cteePowerBIVO.ClientId = cteEmissionContext.ClientId;
            cteePowerBIVO.ClientSecret = cteEmissionContext.ClientSecret;            

            return cteePowerBIVO;
        }

        /// <summary>
        /// ProcCTe and ProcEventoCTe are copied as given, empty strings included, unlike the NFe
        /// reception path, which skips an empty ProcNFe.
        /// </summary>
        private static CTeReceptionPowerBIVO ExtractCTeReceptionData(CTeReceptionContext cteReceptionContext)
        {
            var cte = new CTeReceptionPowerBIVO
            {
                JobId = cteReceptionContext.Job.id,
                DocumentKey = cteReceptionContext.DocumentKey,
                ProcCTe = cteReceptionContext.ProcCTe,
                ProcEventoCTe = cteReceptionContext.ProcEventoCTe,
                EntryDate = cteReceptionContext.EntryDate,
                EventType = cteReceptionContext.EventType,
                DocumentType = cteReceptionContext.DocumentType,
                Origin = cteReceptionContext.Origin,
                ClientId = cteReceptionContext.Job.PowerBIConfig.ClientId,
                ClientSecret = cteReceptionContext.Job.PowerBIConfig.ClientSecret                    
            };

            if (cte.ProcCTe != null && cte.DocumentType == VO.PowerBI.Enum.DocumentTypeEnum.Documento)
            {
                // ProcCTe goes through RemoveNamespaceFromXml before parsing, while ProcEventoCTe
                // below is parsed as given. As in the NFe path, a record that matches neither
                // branch keeps its initial EmissionDate.
                XDocument xDocument = XDocument.Parse(cte.ProcCTe.RemoveNamespaceFromXml());
                cte.EmissionDate = Convert.ToDateTime(xDocument.FindElement("dhEmi")?.Value);
            }
            else if (cte.ProcEventoCTe != null && cte.DocumentType == VO.PowerBI.Enum.DocumentTypeEnum.Evento)
            {
                XDocument xDocument = XDocument.Parse(cte.ProcEventoCTe);
                cte.EmissionDate = Convert.ToDateTime(xDocument.FindElement("dhEvento")?.Value);
            }

            return cte;
        }

        /// <summary>
        /// Same lookup-then-update as UpdateProcNFeReception, applied to the CTe reception rows.
        /// </summary>
        public static void UpdateProcCTeReception(string chaveDocumento, string procCTe)
        {
            List<long> ids = _powerBIService.GetEventsWithoutProcCTe(chaveDocumento);

            if (ids.Count > 0)
                _powerBIService.UpdateProcCTeReceptionPowerBI(ids, procCTe);
        }
    }
}
