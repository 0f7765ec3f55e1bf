/*
 * Computes a user's Cold permissions from the groups the connector returns for that user.
 * ApplyGroupColdPermissions can first reset the user's Cold flags to their most restrictive state.
 * It then merges the FieldsVO of each group, and of each of its direct components, into the user's
 * FieldsVO, so the result is the union of what the groups grant. Only Cold-related fields are
 * touched, and the user object is changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.VO.Config;
using JalvaTec.Services.Business.User;

namespace JalvaTec.eForms.eColdWeb.Helpers
{
    public static class ColdWebPermissionHelper
    {
        public static void ApplyGroupColdPermissions(FieldsVO userFields, List<UserGroupVO> connectorGroups, bool resetConfigUser = true)
        {
            // A null user or a null group list leaves the user untouched, even when a reset was
            // requested.
            if (userFields == null || connectorGroups == null) return;

            // With resetConfigUser false, the merge only widens what the user already had, since
            // merging never revokes a flag.
            if (resetConfigUser) ResetColdPermissions(userFields);

            // Aplica permissões de cada grupo
            foreach (var group in connectorGroups)
            {
                if (group?.Config?.Fields != null)
                    MergeGroupColdPermissions(userFields, group.Config.Fields);

                // Aplica também as permissões dos subgrupos
                var groupComponents = group.GroupComponents;
                // Only one level of components is merged, and a null component list counts as
                // empty.
                foreach (var sub in groupComponents ?? Enumerable.Empty<UserComponent>())
                {
                    if (sub?.Config?.Fields != null)
                        MergeGroupColdPermissions(userFields, sub.Config.Fields);
                }
            }
        }

        private static void ResetColdPermissions(FieldsVO userFields)
        {
            // Reset apenas flags do Cold — não toque em outras permissões do Designer
            userFields.AllowBiDestinationFiles = false;
            userFields.AllowMail = false;
            userFields.AllowCSV = false;
            userFields.AllowDownloadCold = false;
            userFields.AllowRequests = false;
            userFields.AllowReports = false;
            userFields.AllowMailEdition = false;
            userFields.AllowPreVisualizeDownloadCold = false;
            userFields.AllowDownloadLimit = false;
            userFields.QntDownload = null;
            userFields.HiddenNullifyCold = true; // default sensible: hide nullify unless group allows
            userFields.AssociatedDocs = null;
        }

        private static void MergeGroupColdPermissions(FieldsVO userFields, FieldsVO groupFields)
        {
            // booleans: OR semantics (grupo ampliando user)
            if (groupFields.AllowBiDestinationFiles) userFields.AllowBiDestinationFiles = true;
            if (groupFields.AllowMail) userFields.AllowMail = true;
            if (groupFields.AllowCSV) userFields.AllowCSV = true;
            if (groupFields.AllowDownloadCold) userFields.AllowDownloadCold = true;
            if (groupFields.AllowRequests) userFields.AllowRequests = true;
            if (groupFields.AllowReports) userFields.AllowReports = true;
            if (groupFields.AllowMailEdition) userFields.AllowMailEdition = true;
            if (groupFields.AllowPreVisualizeDownloadCold) userFields.AllowPreVisualizeDownloadCold = true;
            if (groupFields.AllowDownloadLimit) userFields.AllowDownloadLimit = true;

            // HiddenNullifyCold: inutilização visível se algum grupo não a oculta
            if (!groupFields.HiddenNullifyCold) userFields.HiddenNullifyCold = false;

            // Numeric: mantém o maior valor
            if (groupFields.AllowDownloadLimit && !string.IsNullOrEmpty(groupFields.QntDownload))
            {
                // TryParse leaves 0 for a missing or non-numeric value. The user's value is
                // replaced when the group's is larger or when the user's parses to 0. For example,
                // user 5 and group 10 gives 10, user 20 and group 10 keeps 20, and an empty user
                // value with group 3 gives 3.
                int groupVal = 0;
                int userVal = 0;
                int.TryParse(groupFields.QntDownload, out groupVal);
                int.TryParse(userFields.QntDownload, out userVal);
                if (groupVal > userVal || userVal == 0) userFields.QntDownload = groupFields.QntDownload;
            }

            // AssociatedDocs: unir listas (não sobrescrever)
            if (!string.IsNullOrEmpty(groupFields.AssociatedDocs))
            {
                if (string.IsNullOrEmpty(userFields.AssociatedDocs))
                {
                    userFields.AssociatedDocs = groupFields.AssociatedDocs;
                }
                else
                {
                    // User entries are kept as stored, while group entries are trimmed and added
                    // only if not already present: user A;B with group " B; C" becomes A;B;C.
                    var userSet = userFields.AssociatedDocs.Split(';').ToList();
                    var groupSet = groupFields.AssociatedDocs.Split(';').ToList();
                    foreach (var g in groupSet)
                    {
                        if (!string.IsNullOrWhiteSpace(g) && !userSet.Contains(g.Trim()))
                            userSet.Add(g.Trim());
                    }
                    userFields.AssociatedDocs = string.Join(";", userSet);
                }
            }
        }
    }
}
