/*
 * Turns NFe emission and reception contexts into reconciliation value objects and passes them to a
 * single static service for storage. Each public method extracts first and inserts second inside
 * one try block, so an exception from either step is logged and never reaches the caller. Document
 * key, XML payloads, document type and job id come from the context. The client id and secret come
 * from the job's PowerBI configuration.
 */
using log4net;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.PowerBI;
using JalvaTec.eForms.Services.Business.PowerBI.Context.NFe;
using JalvaTec.eForms.Services.Business.PowerBI.NFe;

using JalvaTec.eForms.VO.TaxFinancialReconciliation;

using JalvaTec.eForms.Services.DAO;
using System;

using JalvaTec.eForms.Utilities.Extensions;

using JalvaTec.Core.Service;
using JalvaTec.Core.DAL;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Util.Log;

namespace JalvaTec.eForms.Services.ConciliacaoFiscalFinanceira
{
    internal class TaxFinancialReconciliationManager
    {
        /// <summary>
        /// Shared by both public methods and created once with the type, so every call goes through
        /// the same service instance.
        /// </summary>
        private readonly static ITaxFinancialReconciliationService _financialReconciliation = new TaxFinancialReconciliationServiceImpl();
        private readonly static ILog _log = LogFactory.Instance.GetLogger(LogFactory.PowerBIManager);

        public static void InsertNFeEmissionCFF(NFeEmissionContext nfeEmission)
        {
            try
            {
                NFeEmissionTaxFinancialReconciliationVO taxReconciliationData = ExtractNFeData(nfeEmission);
                _financialReconciliation.InsertNFeEmissionCFF(taxReconciliationData);
            }
            catch (Exception e)
            {
                // The exception text, with its stack trace, is logged and the method returns
                // normally, so callers cannot tell success from failure.
                _log.Error($"Ocorreu um erro durante o processo de Conciliação Fiscal-Financeira. Detalhes: {e}");
            }
        }

        public static void InsertNFeReceptionCFF(NFeReceptionContext nfeReception)
        {
            try
            {
                NFeReceptionTaxFinancialReconciliationVO taxReconciliationData = ExtractNFeReceptionCFF(nfeReception);
                _financialReconciliation.InsertNFeReceptionCFF(taxReconciliationData);
            }
            catch (Exception e)
            {
                _log.Error($"Ocorreu um erro durante o processo de Conciliação Fiscal-Financeira. Detalhes: {e}");
            }
        }

        private static NFeEmissionTaxFinancialReconciliationVO ExtractNFeData(NFeEmissionContext nfeEmissionContext)
        {
            NFeEmissionTaxFinancialReconciliationVO result = new NFeEmissionTaxFinancialReconciliationVO();
            result.JobId = nfeEmissionContext.Job.id;
            result.DocKey = nfeEmissionContext.DocumentKey;
            result.DocXml = nfeEmissionContext.DocumentLegacy;
            result.RetXml = nfeEmissionContext.RetXml;
            result.DocumentType = nfeEmissionContext.DocumentType;

            PowerBIConfig powerBIConfig;
            // The job is tried as both job types; an as cast yields null instead of throwing when
            // the type does not match.
            TorrelioEntryNFeJobVO jobEntryNfe = nfeEmissionContext.Job as TorrelioEntryNFeJobVO;
            TorrelioNfeJobVO jobNfe = nfeEmissionContext.Job as TorrelioNfeJobVO;

            // An entry job wins; otherwise the NFe job's config is used. A job of neither type
            // leaves jobNfe null, so reading its config throws and the caller's catch logs it.
            if (jobEntryNfe != null)
                powerBIConfig = jobEntryNfe.PowerBIConfig;
            else
                powerBIConfig = jobNfe.PowerBIConfig;

            result.ClientId = powerBIConfig.ClientId;
            result.ClientSecret = powerBIConfig.ClientSecret;

            return result;
        }

        private static NFeReceptionTaxFinancialReconciliationVO ExtractNFeReceptionCFF(NFeReceptionContext nfeReceptionContext)
        {
            NFeReceptionTaxFinancialReconciliationVO result = new NFeReceptionTaxFinancialReconciliationVO();
            result.JobId = nfeReceptionContext.Job.id;
            result.DocKey = nfeReceptionContext.DocumentKey;

            // DocXml is set only when ProcNFe has text; an empty or null ProcNFe leaves the value
            // object's own default in place.
            if (!string.IsNullOrEmpty(nfeReceptionContext.ProcNFe))
                result.DocXml = nfeReceptionContext.ProcNFe;

            result.EventXml = nfeReceptionContext.ProcEventoNFe;
            result.DocumentType = nfeReceptionContext.DocumentType;
            // Unlike the emission path, the job's PowerBIConfig is read directly, with no type
            // check.
            result.ClientId = nfeReceptionContext.Job.PowerBIConfig.ClientId;
            result.ClientSecret = nfeReceptionContext.Job.PowerBIConfig.ClientSecret;
            return result;
        }
    }

}
