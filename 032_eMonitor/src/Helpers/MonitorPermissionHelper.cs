/*
 * Recomputes a user's screen, column and action flags from a connector's groups. Unless told
 * otherwise, it first clears every flag it manages. It then ORs in each flag set by a group's own
 * config and by the config of each of that group's components. Granting only adds, so group order
 * and repeats do not change the outcome, and no group can revoke a flag that another group or the
 * user already has. The caller's FieldsVO is changed in place, and nothing is returned.
 */
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.VO.Config;
using JalvaTec.Services.Business.User;

namespace eMonitor.Helpers
{
    /// <summary>
    /// Aplica permissões de grupo ao FieldsVO do usuário.
    /// </summary>
    public static class MonitorPermissionHelper
    {
        /// <summary>
        /// With resetConfigUser true, the result depends only on the groups: a user with AllowPrint
        /// true whose groups never set it ends with it false. With false, the user's existing true
        /// flags survive and groups only add to them. Example: group A grants AllowCancel and a
        /// component of group B grants AllowPrint; the result has both true and every other managed
        /// flag false.
        /// </summary>
        public static void ApplyGroupTabAndActionPermissions(
            FieldsVO userFields,
            List<UserGroupVO> connectorGroups,
            bool resetConfigUser = true)
        {
            // If either argument is missing, userFields is left exactly as it was, with no reset.
            // An empty group list with reset on instead clears every managed flag.
            if (userFields == null || connectorGroups == null)
                return;

            // The reset has to run before any merge, because merging only ever sets flags to true
            // and could not undo a stale grant afterwards.
            if (resetConfigUser)
                ResetTabPermissions(userFields);

            foreach (var group in connectorGroups)
            {
                // A group with no config or fields adds nothing itself, but its components are
                // still visited below.
                if (group?.Config?.Fields != null)
                    MergeGroupTabPermissions(userFields, group.Config.Fields);

                var components = group.GroupComponents;
                // A null component list counts as empty. Components are merged after their group,
                // though order has no effect on the union.
                foreach (var component in components ?? Enumerable.Empty<UserComponent>())
                {
                    // A component without config fields is skipped on its own, and the loop
                    // continues.
                    if (component?.Config?.Fields != null)
                        MergeGroupTabPermissions(userFields, component.Config.Fields);
                }
            }
        }

        /// <summary>
        /// Sets to false exactly the flags that MergeGroupTabPermissions can grant, so the two
        /// lists must stay in step. A flag added only here is cleared and never granted again. A
        /// flag added only to the merge is never cleared and keeps whatever value the user already
        /// had.
        /// </summary>
        private static void ResetTabPermissions(FieldsVO userFields)
        {
            // The AllowDisplayScreenFor flags and AllowRegisterConsult are cleared first, so
            // screen visibility is rebuilt entirely from the groups.
            userFields.AllowDisplayScreenForProcessedDocuments = false;
            userFields.AllowDisplayScreenForInvalidDocuments = false;
            userFields.AllowDisplayScreenForRelatedDocuments = false;
            userFields.AllowDisplayScreenForControlledPrint = false;
            userFields.AllowDisplayScreenForEntryDocuments = false;
            userFields.AllowDisplayScreenForInvalidEntryDocuments = false;
            userFields.AllowDisplayScreenForProcessManager = false;
            userFields.AllowRegisterConsult = false;
            userFields.AllowDisplayScreenForUnauthorizedEvents = false;
            userFields.AllowDisplayScreenForRecopi = false;
            userFields.AllowDisplayScreenForNumberFailure = false;
            userFields.AllowDisplayScreenForCorrectionsOfDocument = false;
            userFields.AllowDisplayScreenForCertificates = false;
            userFields.AllowDisplayScreenForDataAnalysis = false;
            // The action flags that follow are reset the same way. Each one has a matching check
            // in the merge, in the same order.
            userFields.AllowPrint = false;
            userFields.AllowAbort = false;
            userFields.AllowReprocess = false;
            userFields.AllowDownload = false;
            userFields.AllowRejections = false;
            userFields.AllowExportCSV = false;
            userFields.AllowReprintLog = false;
            userFields.AllowWaitingCanceling = false;
            userFields.AllowReprocessEntry = false;
            userFields.AllowSearchEvent = false;
            userFields.AllowDownloadEntry = false;
            userFields.AllowOperationKnowledge = false;
            userFields.AllowOperationConfirm = false;
            userFields.AllowServiceInDisagreement = false;
            userFields.AllowExportCSVEntry = false;
            userFields.AllowMonitorRequestsEntry = false;
            userFields.AllowOperationNotConfirmed = false;
            userFields.AllowOperationUnknown = false;
            userFields.AllowMonitorRequests = false;
            // Column display flags are cleared in this same pass, so column visibility is
            // recomputed from the groups as well.
            userFields.AllowDisplayEmitCNPJColumn = false;
            userFields.AllowDisplayColumnFilterDest = false;
            userFields.AllowDisplayColumnLastRejectionOfTheDocument = false;
            userFields.AllowDisplayColumnIntegration = false;
            userFields.AllowDisplayColumnOrigin = false;
            userFields.AllowDisplayErpControlColumn = false;
            userFields.AllowCancel = false;
            userFields.AllowCCe = false;
            userFields.AllowNullify = false;
            userFields.AllowCancelServiceInDisagreement = false;
            userFields.AllowConsultDFeEntry = false;
            userFields.AllowInsuccess = false;
            userFields.AllowSearchThroughERPIdentifierField = false;
            userFields.AllowOrigin = false;
            userFields.AllowReceiptDate = false;
            userFields.AllowIntegration = false;
            userFields.AllowIntegrationDate = false;
            userFields.AllowRequestExtension = false;
            userFields.AllowReports = false;
            userFields.AllowInterestedActor = false;
            userFields.AllowColumnISIBSCBSReception = false;
            userFields.AllowColumnISIBSCBSEmission = false;
            userFields.AllowFinancialEvtReception = false;
            userFields.AllowFinancialEvtEmission = false;
            userFields.AllowTransportOperationConfirm = false;
            userFields.AllowPreVisualizeDownloadCold = false;
            userFields.AllowDownloadLimit = false;
            userFields.AllowBiDestinationFiles = false;
            userFields.AllowDownloadCold = false;
            userFields.AllowRequests = false;
            userFields.AllowMail = false;
            userFields.AllowCSV = false;
            userFields.AllowVisualizeEntry = false;
            userFields.AllowDisplayPrinterOnlyLinkedUser = false;
            userFields.AllowMailEdition = false;
            userFields.AllowEditAllFieldsForCorrectionsOfDocument = false;

            // When the user's Processes is null, its sub-flags are not cleared here. The merge
            // cannot grant them either, because it needs Processes on both sides.
            if (userFields.Processes != null)
            {
                userFields.Processes.Authorization = false;
                userFields.Processes.Cancel = false;
                userFields.Processes.Nullify = false;
                userFields.Processes.Rejections = false;
                userFields.Processes.Events = false;
                userFields.Processes.ReprocessLastRejectedEvent = false;
                userFields.Processes.CreateAdjustProcess = false;
                userFields.Processes.ReprocessB2B = false;
            }
        }

        /// <summary>
        /// Works as a field-by-field OR: each flag that is true on the group sets the same flag on
        /// the user, and a false group flag is never copied. A permission granted earlier can
        /// therefore be kept but never removed by a later group. Example: user AllowReports true
        /// with group AllowReports false leaves it true.
        /// </summary>
        private static void MergeGroupTabPermissions(FieldsVO userFields, FieldsVO groupFields)
        {
            // Every line follows the same pattern. To manage a new flag, add one line here and one
            // matching false assignment in ResetTabPermissions.
            if (groupFields.AllowDisplayScreenForProcessedDocuments) userFields.AllowDisplayScreenForProcessedDocuments = true;
            if (groupFields.AllowDisplayScreenForInvalidDocuments) userFields.AllowDisplayScreenForInvalidDocuments = true;
            if (groupFields.AllowDisplayScreenForRelatedDocuments) userFields.AllowDisplayScreenForRelatedDocuments = true;
            if (groupFields.AllowDisplayScreenForControlledPrint) userFields.AllowDisplayScreenForControlledPrint = true;
            if (groupFields.AllowDisplayScreenForEntryDocuments) userFields.AllowDisplayScreenForEntryDocuments = true;
            if (groupFields.AllowDisplayScreenForInvalidEntryDocuments) userFields.AllowDisplayScreenForInvalidEntryDocuments = true;
            if (groupFields.AllowDisplayScreenForProcessManager) userFields.AllowDisplayScreenForProcessManager = true;
            if (groupFields.AllowRegisterConsult) userFields.AllowRegisterConsult = true;
            if (groupFields.AllowDisplayScreenForUnauthorizedEvents) userFields.AllowDisplayScreenForUnauthorizedEvents = true;
            if (groupFields.AllowDisplayScreenForRecopi) userFields.AllowDisplayScreenForRecopi = true;
            if (groupFields.AllowDisplayScreenForNumberFailure) userFields.AllowDisplayScreenForNumberFailure = true;
            if (groupFields.AllowDisplayScreenForCorrectionsOfDocument) userFields.AllowDisplayScreenForCorrectionsOfDocument = true;
            if (groupFields.AllowDisplayScreenForCertificates) userFields.AllowDisplayScreenForCertificates = true;
            if (groupFields.AllowDisplayScreenForDataAnalysis) userFields.AllowDisplayScreenForDataAnalysis = true;
            // Action flags merge just like the display flags above; each flag is checked on its
            // own, without reference to any other.
            if (groupFields.AllowPrint) userFields.AllowPrint = true;
            if (groupFields.AllowAbort) userFields.AllowAbort = true;
            if (groupFields.AllowReprocess) userFields.AllowReprocess = true;
            if (groupFields.AllowDownload) userFields.AllowDownload = true;
            if (groupFields.AllowRejections) userFields.AllowRejections = true;
            if (groupFields.AllowExportCSV) userFields.AllowExportCSV = true;
            if (groupFields.AllowReprintLog) userFields.AllowReprintLog = true;
            if (groupFields.AllowWaitingCanceling) userFields.AllowWaitingCanceling = true;
            if (groupFields.AllowReprocessEntry) userFields.AllowReprocessEntry = true;
            if (groupFields.AllowSearchEvent) userFields.AllowSearchEvent = true;
            if (groupFields.AllowDownloadEntry) userFields.AllowDownloadEntry = true;
            if (groupFields.AllowOperationKnowledge) userFields.AllowOperationKnowledge = true;
            if (groupFields.AllowOperationConfirm) userFields.AllowOperationConfirm = true;
            if (groupFields.AllowServiceInDisagreement) userFields.AllowServiceInDisagreement = true;
            if (groupFields.AllowExportCSVEntry) userFields.AllowExportCSVEntry = true;
            if (groupFields.AllowMonitorRequestsEntry) userFields.AllowMonitorRequestsEntry = true;
            if (groupFields.AllowOperationNotConfirmed) userFields.AllowOperationNotConfirmed = true;
            if (groupFields.AllowOperationUnknown) userFields.AllowOperationUnknown = true;
            if (groupFields.AllowMonitorRequests) userFields.AllowMonitorRequests = true;
            if (groupFields.AllowDisplayEmitCNPJColumn) userFields.AllowDisplayEmitCNPJColumn = true;
            if (groupFields.AllowDisplayColumnFilterDest) userFields.AllowDisplayColumnFilterDest = true;
            if (groupFields.AllowDisplayColumnLastRejectionOfTheDocument) userFields.AllowDisplayColumnLastRejectionOfTheDocument = true;
            if (groupFields.AllowDisplayColumnIntegration) userFields.AllowDisplayColumnIntegration = true;
            if (groupFields.AllowDisplayColumnOrigin) userFields.AllowDisplayColumnOrigin = true;
            if (groupFields.AllowDisplayErpControlColumn) userFields.AllowDisplayErpControlColumn = true;
            // Granting AllowCancel or AllowNullify here does not set the matching Processes
            // sub-flag; those are merged only from the group's own Processes below.
            if (groupFields.AllowCancel) userFields.AllowCancel = true;
            if (groupFields.AllowCCe) userFields.AllowCCe = true;
            if (groupFields.AllowNullify) userFields.AllowNullify = true;
            if (groupFields.AllowCancelServiceInDisagreement) userFields.AllowCancelServiceInDisagreement = true;
            if (groupFields.AllowConsultDFeEntry) userFields.AllowConsultDFeEntry = true;
            if (groupFields.AllowInsuccess) userFields.AllowInsuccess = true;
            if (groupFields.AllowSearchThroughERPIdentifierField) userFields.AllowSearchThroughERPIdentifierField = true;
            if (groupFields.AllowOrigin) userFields.AllowOrigin = true;
            if (groupFields.AllowReceiptDate) userFields.AllowReceiptDate = true;
            if (groupFields.AllowIntegration) userFields.AllowIntegration = true;
            if (groupFields.AllowIntegrationDate) userFields.AllowIntegrationDate = true;
            if (groupFields.AllowRequestExtension) userFields.AllowRequestExtension = true;
            if (groupFields.AllowReports) userFields.AllowReports = true;
            if (groupFields.AllowInterestedActor) userFields.AllowInterestedActor = true;
            if (groupFields.AllowColumnISIBSCBSReception) userFields.AllowColumnISIBSCBSReception = true;
            if (groupFields.AllowColumnISIBSCBSEmission) userFields.AllowColumnISIBSCBSEmission = true;
            if (groupFields.AllowFinancialEvtReception) userFields.AllowFinancialEvtReception = true;
            if (groupFields.AllowFinancialEvtEmission) userFields.AllowFinancialEvtEmission = true;
            if (groupFields.AllowTransportOperationConfirm) userFields.AllowTransportOperationConfirm = true;
            if (groupFields.AllowPreVisualizeDownloadCold) userFields.AllowPreVisualizeDownloadCold = true;
            if (groupFields.AllowDownloadLimit) userFields.AllowDownloadLimit = true;
            if (groupFields.AllowBiDestinationFiles) userFields.AllowBiDestinationFiles = true;
            if (groupFields.AllowDownloadCold) userFields.AllowDownloadCold = true;
            if (groupFields.AllowRequests) userFields.AllowRequests = true;
            if (groupFields.AllowMail) userFields.AllowMail = true;
            if (groupFields.AllowCSV) userFields.AllowCSV = true;
            if (groupFields.AllowVisualizeEntry) userFields.AllowVisualizeEntry = true;
            if (groupFields.AllowDisplayPrinterOnlyLinkedUser) userFields.AllowDisplayPrinterOnlyLinkedUser = true;
            if (groupFields.AllowMailEdition) userFields.AllowMailEdition = true;
            if (groupFields.AllowEditAllFieldsForCorrectionsOfDocument) userFields.AllowEditAllFieldsForCorrectionsOfDocument = true;

            // Process sub-flags are merged only when both objects exist. If either the group's or
            // the user's Processes is null, this whole block is skipped, while the flat flags
            // above still apply.
            if (groupFields.Processes != null && userFields.Processes != null)
            {
                // Example: one group granting Processes.Cancel and another granting
                // Processes.Events leave both true on the user; the remaining sub-flags keep the
                // value the reset gave them.
                if (groupFields.Processes.Authorization) userFields.Processes.Authorization = true;
                if (groupFields.Processes.Cancel) userFields.Processes.Cancel = true;
                if (groupFields.Processes.Nullify) userFields.Processes.Nullify = true;
                if (groupFields.Processes.Rejections) userFields.Processes.Rejections = true;
                if (groupFields.Processes.Events) userFields.Processes.Events = true;
                if (groupFields.Processes.ReprocessLastRejectedEvent) userFields.Processes.ReprocessLastRejectedEvent = true;
                if (groupFields.Processes.CreateAdjustProcess) userFields.Processes.CreateAdjustProcess = true;
                if (groupFields.Processes.ReprocessB2B) userFields.Processes.ReprocessB2B = true;
            }
        }
    }
}
