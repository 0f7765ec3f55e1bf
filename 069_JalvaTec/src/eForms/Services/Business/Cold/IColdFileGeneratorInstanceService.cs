/*
 * Pairs an enum of requestable document file kinds with the contract for cold file generator
 * instances. The enum is declared in the Cold namespace and the interface in ColdInstance, so
 * callers using both need both namespaces. The interface covers add, update, remove by id, lookups
 * by id, control id and server name, a list of server identifications, a check step, and building
 * a report query object for CSV output.
 */
using JalvaTec.Core.Service;
using JalvaTec.Services.Business.Cold;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.VO.Cold;
using JalvaTec.eForms.VO.ColdInstance;
using System.Collections.Generic;
using System.ComponentModel;

namespace JalvaTec.eForms.Services.Business.Cold
{
    /// <summary>
    /// Each member carries a Description attribute with its Portuguese display label; values are
    /// implicit, 0 through 8 in declaration order, so inserting a member mid-list shifts every
    /// later value.
    /// </summary>
    public enum RequestDocumentFileType
    {
        [Description("PDF documento fiscal + documentos associados")]
        PDFFiscalDocumentAndAssociatedDocuments,
        [Description("PDF documento fiscal")]
        PDFFiscalDocument,
        [Description("PDF documentos associados")]
        PDFAssociatedDocuments,
        [Description("XML proc")]
        XMLProc,
        [Description("XML procCanc")]
        XMLProcCanc,
        [Description("XML procEvento")]
        XMLProcEvento,
        [Description("CSV")]
        CSV,
        [Description("XML procInut")]
        XMLProcInut,
        [Description("Relatórios")]
        Report,
    }
}

namespace JalvaTec.eForms.Services.Business.ColdInstance
{
    public interface IColdFileGeneratorInstanceService : IBusinessService
    {
        void AddColdFileGeneratorInstance(ColdFileGeneratorInstanceVO FileGeneratorInstance);

        void UpdateColdFileGeneratorInstance(ColdFileGeneratorInstanceVO FileGeneratorInstance);

        void RemoveColdFileGeneratorInstance(long id);

        List<ColdFileGeneratorInstanceVO> FindAllColdFileGeneratorInstances();

        List<ColdFileGeneratorInstanceVO> FindColdFileGeneratorInstancesByServerName(string serverName);

        ColdFileGeneratorInstanceVO FindColdFileGeneratorInstanceById(long id);

        ColdFileGeneratorInstanceVO FindColdFileGeneratorInstanceByControlId(long controlId);

        List<string> FindAllColdServerIdentifications(bool onlyRegistered);

        void CheckColdFileGeneratorInstance(ColdFileGeneratorInstanceVO FileGeneratorInstance);

        /// <summary>
        /// Returns a ReportQueryVO rather than report rows; reportType is a plain string, not the
        /// RequestDocumentFileType enum above.
        /// </summary>
        ReportQueryVO GetQueryToGenerateReportCSV(bool needOffSet, string reportType, List<QueryItemVO> retArgCopy, List<ColdPermission> permissionList, ColdConnectionVO con, ColdMetadataVO metadata, string sort, ManifestationDocumentFilter manifestationDocumentFilter, bool includeExtraColumns);
    }
}
