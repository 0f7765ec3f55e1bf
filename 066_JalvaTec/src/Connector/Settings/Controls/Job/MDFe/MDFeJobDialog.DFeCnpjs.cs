/*
 * Lets the MDFe job dialog pick a landscape contingency formulary and maintain the job's list of
 * DFe CNPJs shown in a grid. The add and remove handlers change the list on the job object, then
 * call LoadCNPJsDFe to rebuild the grid table from that list, so the grid mirrors the list.
 */
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.Connector.Settings.Controls.MDFeFormulary;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Connector.Settings.Controls.Job;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.TorrelioJob;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Job.MDFe
{
    public partial class MDFeJobDialog : Form
    {
        private void btnLandscapeContingencyFormulary_Click(object sender, EventArgs e)
        {
            var selectFormularyMdfeDialog = new SelectMDFeFormularyDialog();
            // A fresh formulary goes into the dialog, and the chosen one is read back from the
            // same property only when the user confirms with OK.
            selectFormularyMdfeDialog.FormularyMDFe = new FormularyMDFe();
            if (selectFormularyMdfeDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtLandscapeContingencyFormularyMDFe.Text = selectFormularyMdfeDialog.FormularyMDFe.SettingsName;
                ((TorrelioMDFeJobVO)_job).LandscapeContingencyFormularyMDFe = selectFormularyMdfeDialog.FormularyMDFe;
            }
            // Runs even if the user cancelled the selection.
            DoOperation();
        }

        private void toolStripBtnDFeAddCnpj_Click(object sender, EventArgs e)
        {
            var mdfeJobVo = (TorrelioMDFeJobVO)_job;
            var cnpjDialog = new CnpjDialog(mdfeJobVo.DFeCNPJs);
            if (cnpjDialog.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;
                mdfeJobVo.DFeCNPJs.Add(cnpjDialog.Cnpj);
            }
            // The grid is rebuilt after the dialog closes, whether it was confirmed or cancelled.
            LoadCNPJsDFe(mdfeJobVo.DFeCNPJs);
            DoOperation();
            _confirmFormClosing = true;
        }

        private void LoadCNPJsDFe(List<string> cnpjs)
        {
            // Clearing before re-adding stops rows for removed CNPJs from lingering; a null list
            // leaves the grid empty.
            dtDFeCnpjs.Clear();
            cnpjs?.ForEach(x => dtDFeCnpjs.Rows.Add(x));
            gridDFeCnpjs.DisplayLayout.Override.ActiveCellAppearance.Reset();
            gridDFeCnpjs.DisplayLayout.Override.ActiveRowAppearance.Reset();
        }

        private void toolStripBtnDFeRemoveCnpj_Click(object sender, EventArgs e)
        {
            var mdfeJobVo = (TorrelioMDFeJobVO)_job;
            var rows = gridDFeCnpjs.Selected.Rows;
            if (rows == null || rows.Count == 0)
            {
                Utility.ShowError("Nenhum CNPJ selecionado para exclusão");
                return;
            }
            if (Utility.ShowQuestion("Confirma remoção do CNPJ selecionado?") == DialogResult.Yes)
            {
                // Only the first selected row is used, read from its CNPJ column, so selecting
                // several rows removes one CNPJ.
                var cnpj = rows[0].Cells["CNPJ"].Value.ToString();
                // List.Remove deletes only the first matching entry if the CNPJ appears more than
                // once.
                mdfeJobVo.DFeCNPJs.Remove(cnpj);
                LoadCNPJsDFe(mdfeJobVo.DFeCNPJs);
            }
            _confirmFormClosing = true;
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
