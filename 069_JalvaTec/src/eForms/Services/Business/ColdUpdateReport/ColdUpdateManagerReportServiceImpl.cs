/*
 * Reads and updates "cold update" report records in the main database, and writes cold information
 * into a separate database described by a connection-info tuple. Most methods open a connection
 * from the main DatabaseContext provider, get the ColdUpdateReport DAO and delegate one call to
 * it. The two methods that touch the cold database first build a provider from the tuple: Item3
 * gives the provider kind and Item2 the connection string. Item1 is then passed on to the DAO.
 * CreateColdUpdateManagerReport builds a report row from processor data and/or a file tuple, and
 * resolves the cold connection ID from the tuple or from the job's XML config.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.ColdUpdateManager;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.LogDocument;
using JalvaTec.Services.DAO;
using JalvaTec.Services.Manager;
using JalvaTec.Services.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.Util;
using System.Data;
using JalvaTec.eFormsMessages;
using JalvaTec.Services.Business.Processor.Core;

namespace JalvaTec.eForms.Services.Business.ColdUpdateReport
{
    internal class ColdUpdateManagerReportServiceImpl : IColdUpdateReportManagerService, IBusinessService
    {
        /// <summary>
        /// Resolved once, when the service object is created, and used only by
        /// CreateColdUpdateManagerReport.
        /// </summary>
        private ILogDocumentService _logDocumentService = (ILogDocumentService)ServiceFactory.Instance.Factory.GetService(ServiceConst.LogDocument);

        public IEnumerable<ColdUpdateManagerReportVO> GetColdToUpdate(ColdUpdateReportStatusEnum status)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdUpdateReportDAO ldao = (IColdUpdateReportDAO)provider.GetDAO(DAOConst.ColdUpdateReport, conn);
                return ldao.GetColdToUpdate(status);
            }
        }

        /// <summary>
        /// The tuple returned here is the form expected by UpdateColdInfoInTable and
        /// ExistsColumnsColdUpdateRecords; a null result makes those methods throw
        /// ArgumentNullException.
        /// </summary>
        public (string, string, string, bool)? GetColdConnectionInfo(long coldId)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdUpdateReportDAO ldao = (IColdUpdateReportDAO)provider.GetDAO(DAOConst.ColdUpdateReport, conn);
                return ldao.GetColdConnectionInfo(coldId);
            }
        }

        public bool UpdateColdInfoInTable((string, string, string, bool)? coldConnectionInfo, ColdUpdateManagerReportVO row)
        {
            // Runs outside the try, so validation and provider errors reach the caller directly.
            var provider = PrepareConnectionCold(coldConnectionInfo);
            try
            {
                using (IDbConnection conn = provider.CreateConnection())
                {
                    IColdUpdateReportDAO ldao = (IColdUpdateReportDAO)provider.GetDAO(DAOConst.ColdUpdateReport, conn);
                    // The connection comes from the cold provider, and Item1 of the tuple is
                    // passed along with the row.
                    return ldao.UpdateColdInfoInTable(coldConnectionInfo.Value.Item1, row);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Example: Item3 "abc", or a number not defined in DBProviders, throws ArgumentException.
        /// A valid kind continues, and any failure while building the provider is wrapped in
        /// InvalidOperationException with the original as its inner exception.
        /// </summary>
        private IProvider PrepareConnectionCold((string, string, string, bool)? coldConnectionInfo)
        {
            if (!coldConnectionInfo.HasValue)
            {
                throw new ArgumentNullException("coldConnectionInfo", "Connection info cannot be null.");
            }

            if (!int.TryParse(coldConnectionInfo.Value.Item3, out int providerKindInt) || !Enum.IsDefined(typeof(DBProviders), providerKindInt))
            {
                throw new ArgumentException("Invalid ProviderKind: " + coldConnectionInfo.Value.Item3);
            }
            DBProviders providerKind = (DBProviders)providerKindInt;

            IProvider provider;
            try
            {
                provider = GetProvider(coldConnectionInfo.Value.Item2, providerKind);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException($"Failed to get provider for ProviderKind: {providerKind}", ex);
            }

            return provider;
        }

        public bool UpdateColdUpdateReportStatus(long processid, ColdUpdateReportStatusEnum status)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdUpdateReportDAO ldao = (IColdUpdateReportDAO)provider.GetDAO(DAOConst.ColdUpdateReport, conn);
                return ldao.UpdateColdUpdateReportStatus(processid, status);
            }
        }

        public bool CleanColdUpdateRecords(int coldTimeoutNotInserted)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdUpdateReportDAO ldao = (IColdUpdateReportDAO)provider.GetDAO(DAOConst.ColdUpdateReport, conn);
                return ldao.CleanColdUpdateRecords(coldTimeoutNotInserted);
            }
        }

        public bool ExistsColumnsColdUpdateRecords((string, string, string, bool)? coldConnectionInfo)
        {
            var provider = PrepareConnectionCold(coldConnectionInfo);
            try
            {
                using (IDbConnection conn = provider.CreateConnection())
                {
                    IColdUpdateReportDAO ldao = (IColdUpdateReportDAO)provider.GetDAO(DAOConst.ColdUpdateReport, conn);
                    return ldao.ExistsColumnsColdUpdateRecords(coldConnectionInfo.Value.Item1);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public void InsertColdUpdate(ColdUpdateManagerReportVO coldUpdate)
        {
            var provider = DatabaseContext.Instance.Provider;

            using (IDbConnection conn = provider.CreateConnection())
            {
                IColdUpdateReportDAO ldao = (IColdUpdateReportDAO)provider.GetDAO(DAOConst.ColdUpdateReport, conn);
                ldao.InsertColdUpdate(coldUpdate);
            }
        }

        /// <summary>
        /// If no provider exists for the kind, the main provider is returned unchanged, so the cold
        /// operations run against the main database with its own connection string. Otherwise the
        /// new provider gets the given connection string.
        /// </summary>
        private IProvider GetProvider(string databaseConnection, DBProviders providerKind)
        {
            IProvider ret;
            DataBaseProvider prov = null;

            prov = (DataBaseProvider)DatabaseContext.Instance.GetNewProvider(providerKind);

            if (prov == null)
            {
                ret = DatabaseContext.Instance.Provider;
            }
            else
            {
                prov.StringConnection = databaseConnection;
                ret = (IProvider)prov;
            }

            return ret;
        }

        /// <summary>
        /// entryType and kind are copied into the row. The integration text is "Integrado" when
        /// integrated, "Não integrado" for a non-integrated ErpIntegration kind, and empty
        /// otherwise. The key has its prefix removed, and if that yields null the tuple's Item2 is
        /// used.
        /// </summary>
        public ColdUpdateManagerReportVO CreateColdUpdateManagerReport(ProcessorVO processorData, string entryType, bool isIntegration, ColdUpdateReportKindEnum kind, Tuple<TorrelioEntryJobVO, string, long?> currentFileTuple)
        {
            var manager = new ColdUpdateManagerReportVO
            {
                TypeEntry = entryType,
                ErpIntegration = isIntegration ? "Integrado" : kind == ColdUpdateReportKindEnum.ErpIntegration ? "Não integrado" : string.Empty,
                Kind = (short)kind,
                DocumentKey = (processorData?.DocumentKey).RemoveDocumentKeyPrefix() ?? currentFileTuple.Item2.ToString()
            };

            // This branch dereferences processorData, so an integrated ERP report needs it
            // non-null; the date comes from the first Integrated status returned.
            if (kind == ColdUpdateReportKindEnum.ErpIntegration && isIntegration)
            {
                var lastDateLogDocumentStatusIntegrate = processorData
                .LogDocumentService
                .FindAllLogDocumentStatusByKind(processorData.LogDocID, processorData.ProcessID, LogDocumentStatusEnum.Integrated)
                .FirstOrDefault();

                manager.DhIntegration = lastDateLogDocumentStatusIntegrate.StatusDate;
                manager.ProcessId = processorData.ProcessID;
            }

            // This branch needs currentFileTuple: a null tuple turns the job id into a null int?
            // and the cast throws. DhProcess stays unset when no log document matches the job id
            // and key.
            if (kind == ColdUpdateReportKindEnum.DhProcess)
            {
                var logDocumment = _logDocumentService.FindLogDocumentByKey((int)currentFileTuple?.Item1.id, currentFileTuple?.Item2.RemoveDocumentKeyPrefix());

                if (logDocumment != null)
                {
                    manager.DhProcess = logDocumment.DocumentDate;
                }
            }

            // With a null tuple, ?. gives null, !null stays null and ?? makes it true. With Item3
            // present, !true gives false. So the job's config is used only when the tuple is
            // missing or carries no ColdId.
            if (!currentFileTuple?.Item3.HasValue ?? true)
            {
                // processorData's job takes precedence; the tuple's job is used only when
                // processorData or its job is null.
                var jobVO = processorData?.TorrelioJob ?? currentFileTuple.Item1;

                if (jobVO is TorrelioEntryNFeJobVO)
                {
                    manager.ColdId = ((TorrelioEntryNFeJobVO)jobVO).XMLConfig.NFeColdConnectionID;
                }
                else if (jobVO is TorrelioEntryCTeJobVO)
                {
                    manager.ColdId = ((TorrelioEntryCTeJobVO)jobVO).XMLConfig.CTeColdConnectionID;
                }
                else if (jobVO is TorrelioEntryCTeOSJobVO)
                {
                    // CTe-OS jobs read the CTe cold connection ID from their config.
                    manager.ColdId = ((TorrelioEntryCTeOSJobVO)jobVO).XMLConfig.CTeColdConnectionID;
                }
                else if (jobVO is TorrelioEntryMDFeJobVO)
                {
                    manager.ColdId = ((TorrelioEntryMDFeJobVO)jobVO).XMLConfig.MDFeColdConnectionID;
                }
                else
                {
                    // Any other job type, including null, stops report creation.
                    throw new InvalidOperationException("Tipo de TorrelioJob não suportado.");
                }
            }
            else
            {
                // Caso exista valor ColdId na tuple
                manager.ColdId = currentFileTuple.Item3.GetValueOrDefault();
            }

            return manager;
        }
    }
}
