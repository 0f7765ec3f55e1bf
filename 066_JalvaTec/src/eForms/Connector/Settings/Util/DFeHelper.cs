/*
 * Reconciles the DFe configuration table with a changed list of CNPJs for one document kind, and
 * does nothing unless the general DFe settings exist and enable the DFe service. UpdateCnpjsDFe
 * works out which CNPJs to add (new ones not yet in the table) and which to remove (old ones no
 * longer in the new list). It asks the user for an instance for the additions and for confirmation
 * of each removal, and when needed updates certificate and UF on entries. Each DFe instance
 * touched along the way is collected and, if anything changed, its configuration list is reloaded
 * and saved.
 */
using JalvaTec.eForms.Services.Business;
using JalvaTec.eForms.VO.DFeService;
using JalvaTec.Services.Util;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System;
using JalvaTec.eForms.Services.Business.DFeService;

namespace JalvaTec.eForms.Connector.Settings.Util
{
    public static class DFeHelper
    {
        public static void UpdateCnpjsDFe(List<string> newCnpjs, List<string> oldCnpjs, DFeConfigVO dfeConfig,
            bool certificateOrUfHasChanged)
        {
            if (JalvaTec.Services.Util.GeneralSettings.Instance.DFeConfig != null && JalvaTec.Services.Util.GeneralSettings.Instance.DFeConfig.UseDFeServiceToConsultDFe)
            {
                var containsChanges = false;
                var dfeInstanceIdList = new List<long>();
                var dfeConfigService = (IDFeConfigService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.DFeConfigService);
                var dfeInstanceService = (IDFeInstanceService)JalvaTec.Services.Business.ConnectorServiceFactory.Instance.GetService(JalvaTec.Services.Business.ServiceConst.DFeInstanceService);

                // When the DFe tables live in another database, only the config service is pointed
                // at that connection.
                if (JalvaTec.Services.Util.GeneralSettings.Instance.DFeConfig.DFeServiceTablesInOtherDatabase)
                {
                    dfeConfigService.ConnectionData = JalvaTec.Services.Util.GeneralSettings.Instance.DFeConfig.DFeDabaseConnection;
                }

                var cnpjsToAdd = new List<string>(newCnpjs);
                var cnpjsFromDFeConfigTable = dfeConfigService.GetAllCnpjsByProduct(dfeConfig.DocumentKind);
                // Filtering against the table rather than oldCnpjs skips CNPJs already present for
                // this document kind, even when they were not in oldCnpjs.
                cnpjsToAdd.RemoveAll(i => cnpjsFromDFeConfigTable.Contains(i));

                var cnpjsToRemove = new List<string>(oldCnpjs);
                // Removal candidates are old minus new: old [A, B] and new [B, C] give [A].
                cnpjsToRemove.RemoveAll(newCnpjs.Contains);

                if (cnpjsToAdd.Any())
                {
                    // One dialog covers all added CNPJs, and its selected instance id is assigned
                    // to each of them.
                    var dfeInstanceSelectionDialog = new JalvaTec.Connector.Settings.Controls.Job.DfeInstanceSelectionDialog(cnpjsToAdd);
                    dfeInstanceSelectionDialog.ShowDialog();

                    foreach (var cnpj in cnpjsToAdd)
                    {
                        // The same dfeConfig object is reused for every add, so after the loop its
                        // Cnpj and DFeInstanceId hold the last added values.
                        dfeConfig.Cnpj = cnpj;
                        dfeConfig.DFeInstanceId = dfeInstanceSelectionDialog.SelectedInstanceId;
                        dfeConfigService.AddDFeConfig(dfeConfig);

                        containsChanges = true;
                    }

                    dfeInstanceIdList.Add(dfeInstanceSelectionDialog.SelectedInstanceId);
                }

                foreach (var cnpj in cnpjsToRemove)
                {
                    // The check passes when some table entry occurs within cnpj as a substring, so
                    // CNPJs absent from the table are skipped without a prompt.
                    if (cnpjsFromDFeConfigTable.Any(cnpj.Contains))
                    {
                        // Loaded before the prompt so its instance id is recorded even when the
                        // user answers No.
                        var dfeConfigToRemove = dfeConfigService.GetDFeConfig(cnpj, dfeConfig.DocumentKind);
                        if (MessageBox.Show($@"O CNPJ {cnpj} foi removido da lista para confirmação de pedido de prorrogação de prazos, deseja removê-lo da instância DFe?",
                            "Remover CNPJ de uma instância DFE", MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            dfeConfigService.RemoveDFeConfig(cnpj, dfeConfig.DocumentKind, dfeConfigToRemove.DFeInstanceId);

                            containsChanges = true;
                        }
                        dfeInstanceIdList.Add(dfeConfigToRemove.DFeInstanceId);
                    }
                }

                var cnpjsInCommon = new List<string>(newCnpjs);
                if (certificateOrUfHasChanged)
                {
                    // With a certificate or UF change, every new CNPJ that was not just added gets
                    // the new certificate name and UF, and its instance is queued for refresh.
                    cnpjsInCommon.RemoveAll(i => cnpjsToAdd.Contains(i));
                    dfeConfigService.UpdateCertificateNameAndUfByCnpj(cnpjsInCommon, dfeConfig.Certificate, dfeConfig.DocumentKind, (short)dfeConfig.UF);
                    
                    cnpjsInCommon.ForEach(y =>
                    {
                        dfeInstanceIdList.Add(dfeConfigService.GetDFeConfig(y, dfeConfig.DocumentKind).DFeInstanceId);
                    });

                    containsChanges = true;
                }
                else
                {
                    // Without such a change, an update happens only when some CNPJ new to the list
                    // already had a table entry. Example: old [A], new [A, B, C], table holding A
                    // and C gives cnpjsToAdd [B] and cnpjsToVerify [B, C]; since 1 < 2, the whole
                    // new list is updated.
                    var cnpjsToVerify = new List<string>(newCnpjs);
                    cnpjsToVerify.RemoveAll(oldCnpjs.Contains);
                    if (cnpjsToAdd.Count < cnpjsToVerify.Count)
                    {
                        dfeConfigService.UpdateCertificateNameAndUfByCnpj(cnpjsInCommon, dfeConfig.Certificate, dfeConfig.DocumentKind, (short)dfeConfig.UF);

                        cnpjsInCommon.ForEach(y =>
                        {
                            dfeInstanceIdList.Add(dfeConfigService.GetDFeConfig(y, dfeConfig.DocumentKind).DFeInstanceId);
                        });

                        containsChanges = true;
                    }
                }

                if (containsChanges)
                {
                    // Distinct avoids saving an instance twice; each instance's configuration list
                    // is reloaded from the config service before the update.
                    foreach (var id in dfeInstanceIdList.Distinct())
                    {
                        var dfeInstance = dfeInstanceService.FindDFeInstanceById(id);
                        dfeInstance.DFeConfigurations = dfeConfigService.GetDFeConfigsFromDFeInstance(id, false);
                        dfeInstanceService.UpdateDFeInstance(dfeInstance);
                    }
                }
            }
        }
    }
}
