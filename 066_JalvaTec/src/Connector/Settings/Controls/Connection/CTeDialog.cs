/*
 * Edits a CT-e connection record in a modal dialog: the Cte setter copies a CteConnectionVO into
 * the controls, and every later edit runs DoOperation. DoOperation switches fields on or off,
 * writes all controls back into the same VO through FillCteVO, and asks the output connection
 * service to check it. Save stays enabled only while that check passes. The setting flag is shared
 * by the setter, LoadCombo and DoOperation and suppresses this cycle while the code itself is
 * writing to controls. Cte must be assigned before the user edits anything, because the cycle
 * writes into cte.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Core.Service;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Connection.OutputConnection;

namespace JalvaTec.Connector.Settings.Controls.Connection
{
   public partial class CTeDialog : Form
   {
      /// <summary>
      /// The record being edited; FillCteVO overwrites its fields in place on every accepted
      /// change, so the caller's instance reflects the dialog state.
      /// </summary>
      private CteConnectionVO cte;
      /// <summary>
      /// True while the code is filling controls itself; DoOperation does nothing and edits are not
      /// counted as user changes while it is set.
      /// </summary>
      private bool setting;
      private IOutputConnectionService service;
      /// <summary>
      /// Set by the first user-driven value change; FormClosing uses it to decide whether to ask
      /// before discarding.
      /// </summary>
      private bool _confirmFormClosing;

      public CTeDialog()
      {
         InitializeComponent();
         service = (IOutputConnectionService)ConnectorMain.Instance.Factory.GetService(ServiceConst.OutputConnection);

         // LoadCombo leaves setting true, so change events raised before Cte is assigned never
         // reach FillCteVO while cte is still null.
         LoadCombo();
      }

      private void LoadCombo()
      {
         // Parallel to ufCodes: entry i of each forms one row, so both arrays must keep the same
         // order and count (27).
         string[] ufNames = new string[]
                                         {
                                             "Rondônia", "Acre", "Amazonas", "Roraima", "Pará", "Amapá",
                                             "Tocantins", "Maranhão", "Piauí", "Ceará","Rio Grande do Norte",
                                             "Paraíba", "Pernambuco", "Alagoas", "Sergipe", "Bahia", "Minas Gerais",
                                             "Espírito Santo", "Rio de Janeiro", "São Paulo", "Paraná", "Santa Catarina",
                                             "Rio Grande do Sul", "Mato Grosso do Sul", "Mato Grosso", "Goiás", "Distrito Federal"
                                         };

         int[] ufCodes = new int[]
                                           {
                                              11, 12, 13, 14, 15, 16, 17, 21, 22, 23, 24, 25, 26, 27, 28, 29, 31,
                                              32, 33, 35, 41, 42, 43, 50, 51, 52, 53
                                           };

         for (int i = 0; i < ufCodes.Length; i++)
            dtUf.Rows.Add(new object[] { ufCodes[i], ufNames[i] });

         // Setting stays true when LoadCombo returns; only the Cte setter clears it.
         setting = true;

         string[] tipoAmb = new string[]
                            {
                               "Produção", "Homologação"
                            };

         int[] tipoAmbCd = new int[] { 1, 2 };

         for (int i = 0; i < tipoAmb.Length; i++)
            dtTypeAmb.Rows.Add(new object[] { tipoAmbCd[i], tipoAmb[i] });

         setting = true;
      }


      public CteConnectionVO Cte
      {
         get { return cte; }
         set
         {
            // Blocks DoOperation for each control assignment below; it runs once at the end with
            // the whole record loaded.
            setting = true;
            cte = value;
          
            // An id of -1 is shown as an empty box.
            txtId.Value = cte.id == -1 ? string.Empty : cte.id.ToString();
            txtName.Value = cte.name;
            txtSynchronous.Value = cte.CteSynchronous;
            txtCabSynchronous.Value = cte.CabSynchronous;
            txtCTeSimpReceipt.Value = cte.CteSimpReceipt;
            txtCabCTeSimp.Value = cte.CabVersionReceiptCTeSimp;
            txtConsultation.Value = cte.cteConsultation;
            txtCabConsultation.Value = cte.CabConsultation;
            txtNullify.Value = cte.cteNullify;
            txtCabNullify.Value = cte.CabNullify;
            txtStatus.Value = cte.cteStatus;
            txtCabStatus.Value = cte.CabStatus;
            txtQRcode.Value = cte.cteQrcode;
            txtCabQrCode.Value = cte.CabQrcode;
            
            chkUseOnlyDefaultNamespace.Checked = cte.UseOnlyDefaultNamespace;
            chkConnectionCte400.Checked = cte.ConnectionCte400;
            // Zero or negative codes leave the combo empty instead of selecting a row.
            cmbTypeAmb.Value = cte.ambientType > 0 ? cte.ambientType : (int?)null;
            cmbUf.Value = cte.uf > 0 ? cte.uf : (int?)null;
            txtEpec.Value = cte.CteReceiptEpec;
            txtCabEpec.Value = cte.CabReceiptEpec;
            txtReceiptEvents.Value = cte.cteReceiptEvents;
            txtCabEvents.Value = cte.CabReceiptEvents;
            txtTimeZoneEpec.Value = cte.TimeZoneEpec;

            // Non-positive counts and times are not copied, so these editors keep their current
            // value (null from the designer on a fresh dialog).
            if (cte.NumberLotsToOffline > 0)
            {
               txtLotsToOffline.Value = cte.NumberLotsToOffline;
            }

            if (cte.NumberCstatTolerated > 0)
            {
               txtCstatTolerated.Value = cte.NumberCstatTolerated;
            }

            if (cte.ConnectionOfflineTime > 0)
            {
               txtConnectionOfflineTime.Value = cte.ConnectionOfflineTime;
            }

            if (cte.ConnectionOfflineDelay > 0)
            {
               txtConnectionOfflineDelayTime.Value = cte.ConnectionOfflineDelay;
            }

            // GetHashCode of an enum yields its underlying value, used as the option index (0
            // Off-line, 1 On-line); FillCteVO casts the index back.
            rbCurrentStatus.CheckedIndex = cte.CurrentStatus.GetHashCode();
            txtTimeZone.Value = cte.TimeZone;
            

            txtTimeLimitCanc.Value = cte.TimeLimitCanc;
            chkControlCancTime.Checked = cte.ControlCancelTime;
            txtOfflineMsg.Text = cte.OfflineMsg;
            chkUseEPECAuthorizationDate.Checked = cte.UseEPECAuthorizationDate;
            chkChangeToOffline.Checked = cte.ChangeStatusToOffline;
            dtChangeToOfflineStart.Value = cte.ChangeStatusToOfflineStart;
            dtChangeToOfflineEnd.Value = cte.ChangeStatusToOfflineEnd;
            chkRemoveEventNamespaces.Checked = cte.RemoveEventNamespaces;
            txtDFeConsultation.Value = cte.cteDFeConsultation;
            txtCabDFeConsultation.Value = cte.CabDFeConsultation;

            // Rows are appended to whatever tbRemoveTags already holds.
            foreach (string tag in cte.TagsToRemove)
            {
               tbRemoveTags.Rows.Add(tag);
            }

            setting = false;
            // Applies the enable rules and runs the service check for the loaded record.
            DoOperation();
         }
      }

      private void DoOperation()
      {
         if (setting)
         {
            return;
         }

         // This block sets the colour of the event fields; the check on txtReceiptEvents below
         // then decides txtCabEvents.Enabled, so the header is enabled only when an event URL is
         // present.
         if (chkConnectionCte400.Checked)
         {
            txtReceiptEvents.Appearance.BackColor = Color.FromArgb(255, 255, 192);
            txtCabEvents.Appearance.BackColor = Color.FromArgb(255, 255, 192);
            txtCabEvents.Enabled = true;
         }
         else
         {
            txtReceiptEvents.Appearance.BackColor = Color.White;
            txtCabEvents.Appearance.BackColor = Color.White;

            if (string.IsNullOrEmpty(txtReceiptEvents.Text))
            {
               txtCabEvents.Enabled = false;
               txtCabEvents.Text = string.Empty;
            }
         }

         if (!string.IsNullOrEmpty(txtReceiptEvents.Text))
         {
            txtCabEvents.Enabled = true;
         }
         else
         {
            txtCabEvents.Enabled = false;
            txtCabEvents.Text = string.Empty;
         }

         if (!string.IsNullOrEmpty(txtQRcode.Text))
         {
            txtCabQrCode.Enabled = true;
         }

         // The EPEC header is usable only with an EPEC URL; otherwise it is disabled and emptied.
         if (!string.IsNullOrEmpty(txtEpec.Text))
         {
            txtCabEpec.Enabled = true;
         }
         else
         {
            txtCabEpec.Enabled = false;
            txtCabEpec.Text = string.Empty;
         }

         if (chkChangeToOffline.Checked)
         {
            dtChangeToOfflineStart.Enabled = true;
            dtChangeToOfflineEnd.Enabled = true;
         }
         else
         {
            dtChangeToOfflineStart.Enabled = false;
            dtChangeToOfflineEnd.Enabled = false;
            // The pickers' ValueChanged handlers would re-enter DoOperation and mark the form
            // dirty; raising setting around the reset avoids both.
            setting = true;
            // With the switch off, the window becomes the last minute up to now.
            dtChangeToOfflineStart.Value = DateTime.Now.AddMinutes(-1);
            dtChangeToOfflineEnd.Value = DateTime.Now;
            setting = false;
         }

         // Model 4.00 uses the synchronous and simplified services and drops the nullify one;
         // without it the reverse holds, and disabled fields are emptied so their old values are
         // not saved.
         if (chkConnectionCte400.Checked)
         {
            txtSynchronous.Enabled = true;
            txtCabSynchronous.Enabled = true;
            txtCTeSimpReceipt.Enabled = true;
            txtCabCTeSimp.Enabled = true;
            txtNullify.Enabled = false;
            txtCabNullify.Enabled = false;
            txtNullify.Text = string.Empty;
            txtCabNullify.Text = string.Empty;
         }
         else
         {
            txtNullify.Enabled = true;
            txtCabNullify.Enabled = true;
            txtSynchronous.Enabled = false;
            txtCabSynchronous.Enabled = false;
            txtCTeSimpReceipt.Enabled = false;
            txtCabCTeSimp.Enabled = false;
            txtSynchronous.Text = string.Empty;
            txtCabSynchronous.Text = string.Empty;
            txtCTeSimpReceipt.Text = string.Empty;
            txtCabCTeSimp.Text = string.Empty;
         }

         // Adding is allowed only for a well-formed path that is not already in the grid.
         btnAddTag.Enabled = ValidateTagPath(txtTagPath.Text);

         FillCteVO();

         // Save is enabled only when the service accepts the filled record; a BusinessException
         // shows its message and disables Save.
         try
         {
            service.CheckCteConnection(cte);

            ConnectorMain.Instance.ShowMessage("A Conexão CT-e já pode ser gravada", MessageEnum.Information);
            btnSave.Enabled = true;
         }
         catch (BusinessException ex)
         {
            ConnectorMain.Instance.ShowMessage(ex.Message, MessageEnum.Error);
            btnSave.Enabled = false;
         }
      }


      private bool ValidateTagPath(string tagPath)
      {
         // The path must start and end with a character other than '/', '^' or space and contain a
         // '/' with at least one non-space character on each side. For example "ab/cd" passes,
         // while "a/b" fails because it has too few characters.
         if (System.Text.RegularExpressions.Regex.IsMatch(tagPath, "^[^\\/^ ][\\S]{1,}\\/[\\S]{1,}[^\\/^ ]$"))
         {
            bool isFound = false;

            // Duplicates are rejected; during a cell edit, the cell's own old value also counts,
            // so re-entering an unchanged path is refused.
            foreach (UltraGridRow row in removeTagsGrid.Rows)
            {
               if (row.GetCellValue("Caminho da Tag").Equals(tagPath))
               {
                  return false;
               }
            }

            return !isFound;
         }

         return false;
      }

      private void FillCteVO()
      {
         // Text editors are cast straight to string, so each must hold a string or null.
         cte.name = (string) txtName.Value;
         cte.CteSynchronous = (string) txtSynchronous.Value;
         cte.CabSynchronous = (string) txtCabSynchronous.Value;
         cte.CteSimpReceipt = (string) txtCTeSimpReceipt.Value;
         cte.CabVersionReceiptCTeSimp = (string) txtCabCTeSimp.Value;
         cte.cteConsultation = (string) txtConsultation.Value;
         cte.CabConsultation = (string) txtCabConsultation.Value;
         cte.cteNullify = (string) txtNullify.Value;
         cte.CabNullify = (string) txtCabNullify.Value;
         cte.cteStatus = (string) txtStatus.Value;
         cte.CabStatus = (string) txtCabStatus.Value;
         cte.cteQrcode = (string) txtQRcode.Value;
         cte.CabQrcode = (string) txtCabQrCode.Value;
         cte.CteReceiptEpec = (string) txtEpec.Value;
         cte.CabReceiptEpec = (string) txtCabEpec.Value;
         cte.cteReceiptEvents = (string) txtReceiptEvents.Value;
         cte.CabReceiptEvents = (string) txtCabEvents.Value;
         cte.cteDFeConsultation = (string)txtDFeConsultation.Value;
         cte.CabDFeConsultation = (string)txtCabDFeConsultation.Value;
         // An empty time-zone box is stored as 0.
         cte.TimeZoneEpec = String.IsNullOrEmpty(Convert.ToString(txtTimeZoneEpec.Value).Trim()) ? 0 : (int)txtTimeZoneEpec.Value;
         cte.UseOnlyDefaultNamespace = chkUseOnlyDefaultNamespace.Checked;
         cte.ConnectionCte400 = chkConnectionCte400.Checked;
         // Convert.ToInt16 turns a null combo value into 0, which is stored as -1.
         cte.ambientType = Convert.ToInt16(cmbTypeAmb.Value) <= 0 ? -1 : Convert.ToInt16(cmbTypeAmb.Value);
         cte.uf = Convert.ToInt16(cmbUf.Value) <= 0 ? -1 : Convert.ToInt16(cmbUf.Value);

         // An empty count is stored as -1, except the tolerated cStat attempts, which default to
         // 3.
         cte.NumberLotsToOffline = txtLotsToOffline.Value != null && !string.IsNullOrEmpty(txtLotsToOffline.Value.ToString().Trim()) ? (int)txtLotsToOffline.Value : -1;
         cte.NumberCstatTolerated = txtCstatTolerated.Value != null && !string.IsNullOrEmpty(txtCstatTolerated.Value.ToString().Trim()) ? (int)txtCstatTolerated.Value : 3;
         cte.ConnectionOfflineTime = txtConnectionOfflineTime.Value != null && !string.IsNullOrEmpty(txtConnectionOfflineTime.Value.ToString().Trim()) ? (int)txtConnectionOfflineTime.Value : -1;
         cte.ConnectionOfflineDelay = txtConnectionOfflineDelayTime.Value != null && !string.IsNullOrEmpty(txtConnectionOfflineDelayTime.Value.ToString().Trim()) ? (int)txtConnectionOfflineDelayTime.Value : -1;

         cte.CurrentStatus = (ConnectionStatus) rbCurrentStatus.CheckedIndex;

         cte.TimeZone = String.IsNullOrEmpty(Convert.ToString(txtTimeZone.Value).Trim()) ? 0 : (int)txtTimeZone.Value;
        
         cte.TimeLimitCanc = String.IsNullOrEmpty(Convert.ToString(txtTimeLimitCanc.Value).Trim()) ? 0 : (int)txtTimeLimitCanc.Value;
         cte.ControlCancelTime = chkControlCancTime.Checked;
         
         cte.OfflineMsg = txtOfflineMsg.Text;
         cte.UseEPECAuthorizationDate = chkUseEPECAuthorizationDate.Checked;
         cte.RemoveEventNamespaces = chkRemoveEventNamespaces.Checked;

         cte.ChangeStatusToOffline = chkChangeToOffline.Checked;

         // Seconds and milliseconds are dropped: a picker value of 14:35:47 is stored as 14:35:00.
         cte.ChangeStatusToOfflineStart = new DateTime(dtChangeToOfflineStart.Value.Year, dtChangeToOfflineStart.Value.Month, dtChangeToOfflineStart.Value.Day, dtChangeToOfflineStart.Value.Hour, dtChangeToOfflineStart.Value.Minute, 0);
         cte.ChangeStatusToOfflineEnd = new DateTime(dtChangeToOfflineEnd.Value.Year, dtChangeToOfflineEnd.Value.Month, dtChangeToOfflineEnd.Value.Day, dtChangeToOfflineEnd.Value.Hour, dtChangeToOfflineEnd.Value.Minute, 0);
         

         // Rebuilt from the grid on every pass, so the list follows the grid's current rows and
         // order.
         cte.TagsToRemove = GetTagsToRemove();
      }

      private List<string> GetTagsToRemove()
      { 
         List<string> tagsToRemove = new List<string>();

         foreach (UltraGridRow row in removeTagsGrid.Rows)
         {
               // Each row is read as the string form of its single column.
               tagsToRemove.Add(row.GetCellValue("Caminho da Tag").ToString());
         }

         return tagsToRemove;
      }

      private void ValueChangedEvent(object sender, EventArgs e)
      {
         // Changes made while setting is true, such as loading the record, do not count as user
         // edits.
         if (!setting) _confirmFormClosing = true;

         DoOperation();
      }


      private void CTeDialog_FormClosing(object sender, FormClosingEventArgs e)
      {

         // Ask before closing only when the user changed something and is not leaving through
         // Save; otherwise the status message is cleared.
         if (DialogResult != DialogResult.OK && _confirmFormClosing)
         {
            Utility.ConfirmFormClosing(e);
         }
         else
         {
            ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
         }
      }

      private void NumericTxtValidationError(object sender, ValidationErrorEventArgs e)
      {
         // An out-of-range entry reverts to the last valid value and focus may move on; for
         // example, 70 in the offline-interval box (max 60) snaps back.
         e.RetainFocus = false;
         ((UltraNumericEditor)sender).Value = e.LastValidValue;
      }

      private void btnAddTag_Click(object sender, EventArgs e)
      {
         // The text box keeps its text; DoOperation then finds the path in the grid and disables
         // the Add button.
         tbRemoveTags.Rows.Add(txtTagPath.Text);
         DoOperation();
      }

      private void btnRemoveTag_Click(object sender, EventArgs e)
      {
         if (tbRemoveTags.Rows.Count > 0)
         {
            int selectedRecord = -1;
            bool deactivateFlag = false;

            //Seleciona a linha para remoção
            foreach (UltraGridRow row in removeTagsGrid.Rows)
            {
               if (row.Selected)
               {
                  selectedRecord = row.Index;
                  break;
               }
               else
               {
                  foreach (UltraGridCell cell in row.Cells)
                  {
                     if (cell.Activated)
                     {
                        selectedRecord = row.Index;
                        deactivateFlag = true;
                        break;
                     }
                  }

                  if (deactivateFlag) break;
               }
            }

            if (selectedRecord > -1)
            {
               // The grid row index is used as the table index, so this needs the grid to show
               // rows in table order.
               tbRemoveTags.Rows.RemoveAt(selectedRecord);
            }
            else
            {
               Utility.ShowError("Não há linha selecionada para remoção");
            }
         }

         // Runs even when nothing was removed, so the VO's tag list and Save state stay current.
         DoOperation();
      }

      private void removeTagsGrid_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
      {
         // Invalid or duplicate paths are refused before they reach the table.
         if (!ValidateTagPath(e.NewValue.ToString()))
         {
            e.Cancel = true;
         }
      }

      private void removeTagsGrid_AfterCellUpdate(object sender, CellEventArgs e)
      {
         // Copies the edited tag into the VO and rechecks the connection.
         DoOperation();
      }

   }
}
