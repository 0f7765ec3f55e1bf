/*
 * Lets the user pick one enterprise from a grid, and add, edit or delete enterprises on the way.
 * Both constructors load the list once through the technical-manager service into AllEnterprises
 * and fill dtEnterprise from it, leaving out ids in _enterprisesToExclude. After any selection
 * change or data change, DoOperation is re-run: it validates the grid selection, stores the chosen
 * enterprise in Enterprise and enables the select button. The filter box rebuilds the grid from
 * the cached AllEnterprises without calling the service again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JalvaTec.eForms.Services.Business.TechnicalManager;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business;
using System.Data;
using JalvaTec.eForms.VO.TechnicalManager;
using JalvaTec.eForms.VO.Enterprise;

namespace JalvaTec.eForms.Connector.Settings.Controls.Enterprise
{
    public partial class EnterpriseSelectDialog : Form
    {
        /// <summary>
        /// Read by the caller after an OK result. A failed DoOperation check leaves the previous
        /// value in place.
        /// </summary>
        public EnterpriseVO Enterprise { get; set; }
        private ITechnicalManagerService _service;
        private TechnicalManagerVO _technicalManager;
        private List<EnterpriseVO> AllEnterprises { get; set; }
        /// <summary>
        /// Enterprises hidden from the grid, matched by Id only.
        /// </summary>
        private List<EnterpriseVO> _enterprisesToExclude { get; set; }

        /// <summary>
        /// Leaves _technicalManager null, so the service query receives null, and nothing is
        /// excluded.
        /// </summary>
        public EnterpriseSelectDialog()
        {
            Enterprise = new EnterpriseVO();
            InitializeComponent();
            _service = (ITechnicalManagerService)ConnectorMain.Instance.Factory.GetService(ServiceConst.TechnicalManagerService);
            _enterprisesToExclude = new List<EnterpriseVO>();

            RefreshEnterprises();
            // Runs right after loading. Unless a row is already selected, it shows "Selecione uma
            // empresa" and keeps the select button disabled.
            DoOperation();
        }

        public EnterpriseSelectDialog(List<EnterpriseVO> enterprisesToExclude, TechnicalManagerVO technicalManager)
        {
            Enterprise = new EnterpriseVO();
            InitializeComponent();
            _service = (ITechnicalManagerService)ConnectorMain.Instance.Factory.GetService(ServiceConst.TechnicalManagerService);
            _technicalManager = technicalManager;
            this._enterprisesToExclude = enterprisesToExclude;

            RefreshEnterprises();
            DoOperation();
        }

        /// <summary>
        /// Reloads from the service and refills the table, ordered by Name. Unlike the filter
        /// handler, it adds CNPJ as stored, without padding, and ignores the current filter text.
        /// </summary>
        private void RefreshEnterprises()
        {
            AllEnterprises = _service.GetEnterprisesWithoutLinkTechnicalManager(_technicalManager);
            dsEnterprise.Tables[0].Rows.Clear();

            if (AllEnterprises != null && AllEnterprises.Count > 0) {
                foreach (var row in AllEnterprises.OrderBy(x => x.Name))
                {
                    if (!_enterprisesToExclude.Any(x => x.Id == row.Id))
                    {
                        dsEnterprise.Tables[0].Rows.Add(new object[] {
                            row.Id,
                            row.CNPJ,
                            row.Name
                        });
                    }
                }                
            }

            dgEnterprise.DataBind();
        }

        /// <summary>
        /// Public validation step. An empty table, no selected row or more than one selected row
        /// each disable the select button and return early.
        /// </summary>
        public void DoOperation()
        {
            if (dsEnterprise.Tables[0].Rows.Count == 0 || dgEnterprise.Selected.Rows.Count < 1) {
                ConnectorMain.Instance.ShowMessage("Selecione uma empresa", MessageEnum.Error);
                btnSave.Enabled = false;
                return;
            }

            if (dgEnterprise.Selected.Rows.Count > 1) {
                ConnectorMain.Instance.ShowMessage("Selecione apenas uma empresa", MessageEnum.Error);
                btnSave.Enabled = false;
                return;
            }

            // Resolves the selected row's id back to the cached EnterpriseVO. FirstOrDefault
            // yields null if the id is missing from AllEnterprises.
            Enterprise = AllEnterprises.Where(x => x.Id == Convert.ToInt64(dgEnterprise.Selected.Rows[0].Cells["id"].Value)).FirstOrDefault();

            // An empty information message clears any earlier error shown by the checks above.
            ConnectorMain.Instance.ShowMessage("", MessageEnum.Information);
            btnSave.Enabled = true;
        }

        private void btnAddEnterprise_Click(object sender, EventArgs e)
        {
            // The false/0L/null arguments open EnterpriseDialog for a new record.
            EnterpriseDialog dialog = new EnterpriseDialog(false, 0L, null, null);
            if (dialog.ShowDialog() == DialogResult.OK) {
                RefreshEnterprises();
                DoOperation();
            }           
        }

        private void dgEnterprise_MouseClick(object sender, MouseEventArgs e)
        {
            DoOperation();
        }

        private void dgEnterprise_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DoOperation();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Edit handler; the designer wires it to btnEditEnterprise. It passes id, name and CNPJ to
        /// EnterpriseDialog in that order.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (dgEnterprise.Selected.Rows.Count == 0) {
                Utility.ShowMessageBox("Nenhuma empresa selecionada. Selecionar uma empresa antes de solicitar a edição.", MessageEnum.Warning);
                return;
            }

            var row = dgEnterprise.Selected.Rows[0];
            EnterpriseDialog dialog = new EnterpriseDialog(true, Convert.ToInt64(row.Cells["id"].Value), Convert.ToString(row.Cells["nome"].Value), Convert.ToString(row.Cells["cnpj"].Value));
            if (dialog.ShowDialog() == DialogResult.OK) {
                RefreshEnterprises();
                DoOperation();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (dgEnterprise.Selected.Rows.Count == 0) {
                Utility.ShowMessageBox("Nenhuma empresa selecionada. Selecionar uma empresa antes de solicitar a exclusão.", MessageEnum.Warning);
                return;
            }

            long idEnterprise = Convert.ToInt64(dgEnterprise.Selected.Rows[0].Cells["id"].Value);
            // The service check comes before the confirmation question, so the user isn't asked
            // about an enterprise that can't be removed.
            if (!_service.CanRemoveEnterprise(idEnterprise)) {
                Utility.ShowMessageBox("A empresa não pode ser excluída pois está vinculada a outro registro.", MessageEnum.Warning);
                return;
            }

            if (Utility.ShowQuestion("Deseja remover a empresa selecionada?") == DialogResult.Yes) {
                try {
                    // After removal, the list is reloaded and the selection re-validated. Any
                    // failure here shows the full exception text instead.
                    _service.RemoveEnterprise(idEnterprise);
                    RefreshEnterprises();
                    DoOperation();
                }
                catch (Exception ex) {
                    Utility.ShowError("Não é possível excluir a empresa selecionada. Detalhes: " + ex.ToString());
                }
            }
        }

        private void dgEnterprise_DoubleClickCell(object sender, Infragistics.Win.UltraWinGrid.DoubleClickCellEventArgs e)
        {
            // Re-validates first, so a double-click on a valid row closes the dialog with OK in
            // one step.
            DoOperation();
            if (btnSave.Enabled && Enterprise != null) {
                DialogResult = DialogResult.OK;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds only from the cached AllEnterprises and does not rebind the grid or re-run
            // DoOperation.
            dtEnterprise.Rows.Clear();
            if (AllEnterprises == null)
                return;
            foreach (var enterprise in AllEnterprises.OrderBy(x => x.Name))
            {
                if (!_enterprisesToExclude.Any(x => x.Id == enterprise.Id))
                {
                    var stringFilter = txtFilter.Text;
                    // Pads CNPJ with leading zeros to 14 digits when longer than 8, else to 8. For
                    // example, "1234567" becomes "01234567" and "123456789" becomes
                    // "00000123456789".
                    var cnpjFormatado = enterprise.CNPJ.Length > 8 ? enterprise.CNPJ.PadLeft(14, '0') : enterprise.CNPJ.PadLeft(8, '0');
                    // && binds tighter than ||, so a row matches when a non-blank filter is in the
                    // padded CNPJ, or when the filter is in the name at all. An empty filter
                    // matches every name, since IndexOf("") is 0.
                    if (!string.IsNullOrWhiteSpace(stringFilter) && cnpjFormatado.IndexOf(stringFilter, StringComparison.InvariantCultureIgnoreCase) > -1
                        || enterprise.Name.IndexOf(stringFilter, StringComparison.InvariantCultureIgnoreCase) > -1)
                    {
                        dtEnterprise.Rows.Add(new object[] {
                            enterprise.Id,
                            cnpjFormatado,
                            enterprise.Name
                        });
                    }
                    else if(string.IsNullOrWhiteSpace(stringFilter))
                    {
                        dtEnterprise.Rows.Add(new object[] {
                            enterprise.Id,
                            cnpjFormatado,
                            enterprise.Name
                        });
                    }
                }
            }
        }
    }
}
