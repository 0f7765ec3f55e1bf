using System;
using JalvaTec.Connector.Settings.Controls.Job;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    partial class TORRELIOJobControl
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Exclui os registros selecionados na grade de acordo com o tipo passado como parâmetro
        /// </summary>
        internal void Delete(eForms.VO.Job.TorrelioJobType type)
        {
            Infragistics.Win.UltraWinGrid.UltraGrid grid = new Infragistics.Win.UltraWinGrid.UltraGrid();

            switch (type)
            {
                case eForms.VO.Job.TorrelioJobType.NFe:
                    grid = this.nfeJobGrid;
                    break;
                case eForms.VO.Job.TorrelioJobType.CTe:
                    grid = this.cteJobGrid;
                    break;
                case eForms.VO.Job.TorrelioJobType.MDFe:
                    grid = this.mdfeJobGrid;
                    break;
                case eForms.VO.Job.TorrelioJobType.Forms:
                    grid = this.formsJobGrid;
                    break;
                case eForms.VO.Job.TorrelioJobType.DPS:
                    grid = this.dpsJobGrid;
                    break;
                case eForms.VO.Job.TorrelioJobType.FPS:
                    grid = this.fpsJobGrid;
                    break;
                case eForms.VO.Job.TorrelioJobType.Filter:
                    grid = this.filterJobGrid;
                    break;
                case eForms.VO.Job.TorrelioJobType.EntryNFe:
                    grid = this.entryNfeGrid;
                    break;
                case eForms.VO.Job.TorrelioJobType.EntryCTe:
                    grid = this.entryCteGrid;
                    break;
                case eForms.VO.Job.TorrelioJobType.EntryCTeOS:
                    grid = this.entryCteOSGrid;
                    break;
                case eForms.VO.Job.TorrelioJobType.EntryMDFe:
                    grid = this.entryMdfeGrid;
                    break;
            }

            grid.BeginUpdate();
            try
            {
                Infragistics.Win.UltraWinGrid.UltraGridRow selectedRow = grid.Selected.Rows[0];
                Infragistics.Win.UltraWinGrid.UltraGridRow nextRow = selectedRow.GetSibling(Infragistics.Win.UltraWinGrid.SiblingRow.Next) ?? selectedRow.GetSibling(Infragistics.Win.UltraWinGrid.SiblingRow.Previous);

                selectedRow.Delete(false);

                if (nextRow != null)
                {
                    grid.ActiveRow = nextRow;
                    grid.ActiveRow.Selected = true;
                }
            }
            finally
            {
                grid.EndUpdate();
            }
        }

        #region Eventos

        /// <summary>
        /// Pesquisa os registros na grade de NFe a partir de um valor digitado em sua caixa de texto "txtFilterRegistersNFe"
        /// </summary>
        private void txtFilterRegistersNFe_ValueChanged(object sender, EventArgs e)
        {
            RefreshAllNFeJobs(this.txtFilterRegistersNFe.Text);
        }

        /// <summary>
        /// Pesquisa os registros na grade de CTe a partir de um valor digitado em sua caixa de texto "txtFilterRegistersCTe"
        /// </summary>
        private void txtFilterRegistersCTe_ValueChanged(object sender, EventArgs e)
        {
            RefreshAllCTe200Jobs(this.txtFilterRegistersCTe.Text);
        }

        /// <summary>
        /// Pesquisa os registros na grade de MDFe a partir de um valor digitado em sua caixa de texto "txtFilterRegistersMDFe"
        /// </summary>
        private void txtFilterRegistersMDFe_ValueChanged(object sender, EventArgs e)
        {
            RefreshAllMDFeJobs(this.txtFilterRegistersMDFe.Text);
        }


        /// <summary>
        /// Pesquisa os registros na grade da entrada de NFe a partir de um valor digitado em sua caixa de texto "txtFilterRegistersEntryNFe"
        /// </summary>
        private void txtFilterRegistersEntryNFe_ValueChanged(object sender, EventArgs e)
        {
            RefreshAllEntryNFeJobs(this.txtFilterRegistersEntryNFe.Text);
        }

        /// <summary>
        /// Pesquisa os registros na grade da entrada de CTe a partir de um valor digitado em sua caixa de texto "txtFilterRegistersEntryCTe"
        /// </summary>
        private void txtFilterRegistersEntryCTe_ValueChanged(object sender, EventArgs e)
        {
            RefreshAllEntryCTeJobs(this.txtFilterRegistersEntryCTe.Text);
        }

        /// <summary>
        /// Pesquisa os registros na grade da entrada de CTeOS a partir de um valor digitado em sua caixa de texto "txtFilterRegistersEntryCTeOS"
        /// </summary>
        private void txtFilterRegistersEntryCTeOS_ValueChanged(object sender, EventArgs e)
        {
            RefreshAllEntryCTeOSJobs(this.txtFilterRegistersEntryCTeOS.Text);
        }

        /// <summary>
        /// Pesquisa os registros na grade da entrada de MDFe a partir de um valor digitado em sua caixa de texto "txtFilterRegistersEntryMDFe"
        /// </summary>
        private void txtFilterRegistersEntryMDFe_ValueChanged(object sender, EventArgs e)
        {
            RefreshAllEntryMdfeJobs(this.txtFilterRegistersEntryMDFe.Text);
        }

        private void expTORRELIOJob_SelectedGroupChanged(object sender, Infragistics.Win.UltraWinExplorerBar.GroupEventArgs e)
        {
            Main.ConnectorMain.Instance.MainForm.SetConvertButtonVisibility(this.expTORRELIOJob.Groups["ctejob"].Selected);
        }

        private void nfeJobGrid_DoubleClickCell(object sender, Infragistics.Win.UltraWinGrid.DoubleClickCellEventArgs e)
        {
            if (this.ParentForm is Settings.MainForm == false)
                return;

            JalvaTec.eForms.VO.Job.TorrelioJobVO selectedJob = SelectedJob();
            if (selectedJob == null)
            {
                Util.Utility.ShowMessageBox("Nenhum Job selecionado. Selecionar um Job antes de solicitar a edição", Main.MessageEnum.Warning);
                return;
            }

            if ((eForms.VO.Job.TorrelioJobType)selectedJob.kind == eForms.VO.Job.TorrelioJobType.Forms || (eForms.VO.Job.TorrelioJobType)selectedJob.kind == eForms.VO.Job.TorrelioJobType.NFe)
            {
                TORRELIOJobDialog dlg = new TORRELIOJobDialog((eForms.VO.Job.TorrelioJobType)selectedJob.kind == eForms.VO.Job.TorrelioJobType.NFe ? Connection.OutputConnectionEnum.NFe : Connection.OutputConnectionEnum.Forms, selectedJob);
                dlg.Job = selectedJob;
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    service.UpdateTORRELIOJob(dlg.Job, Services.Util.GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    selectedJob = service.FindTorrelioJobByCode(selectedJob.id);
                    this.Select(selectedJob);
                    this.RefreshAll();
                }
                dlg.Dispose();
            }

            if ((eForms.VO.Job.TorrelioJobType)selectedJob.kind == eForms.VO.Job.TorrelioJobType.DPS)
            {
                TORRELIODpsJobDialog dlg = new TORRELIODpsJobDialog();
                dlg.Job = selectedJob;
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.service.UpdateTORRELIOJob(dlg.Job, Services.Util.GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    this.Select(dlg.Job);
                    this.RefreshAll();
                }
                dlg.Dispose();
            }

            if ((eForms.VO.Job.TorrelioJobType)selectedJob.kind == eForms.VO.Job.TorrelioJobType.FPS)
            {
                TORRELIOFpsJobDialog dlg = new TORRELIOFpsJobDialog();
                dlg.Job = selectedJob;
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.service.UpdateTORRELIOJob(dlg.Job, Services.Util.GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    this.Select(dlg.Job);
                    this.RefreshAll();
                }
                dlg.Dispose();
            }

            if ((eForms.VO.Job.TorrelioJobType)selectedJob.kind == eForms.VO.Job.TorrelioJobType.CTe)
            {
                Controls.JobCte20.CTeJobDialog dlg = new Controls.JobCte20.CTeJobDialog(Connection.OutputConnectionEnum.CTe, selectedJob);
                dlg.Job = selectedJob;
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.service.UpdateTORRELIOJob(dlg.Job, Services.Util.GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    Util.Utility.UpdateColdMetadata((Services.Business.TorrelioJob.TorrelioCteJobVO)dlg.Job);
                    this.Select(dlg.Job);
                    this.RefreshAll();
                }
                dlg.Dispose();
            }

            if ((eForms.VO.Job.TorrelioJobType)selectedJob.kind == eForms.VO.Job.TorrelioJobType.Filter)
            {
                TORRELIOFilterJobDialog dlg = new TORRELIOFilterJobDialog();
                dlg.Job = selectedJob;
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.service.UpdateTORRELIOJob(dlg.Job, Services.Util.GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    this.Select(dlg.Job);
                    this.RefreshAll();
                }
                dlg.Dispose();
            }

            if ((eForms.VO.Job.TorrelioJobType)selectedJob.kind == eForms.VO.Job.TorrelioJobType.MDFe)
            {
                JalvaTec.Connector.Settings.Controls.Job.MDFe.MDFeJobDialog dlg = new Job.MDFe.MDFeJobDialog();
                dlg.Job = selectedJob;
                if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    this.service.UpdateTORRELIOJob(dlg.Job, Services.Util.GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    this.Select(dlg.Job);
                    this.RefreshAll();
                }
                dlg.Dispose();
            }

            if ((eForms.VO.Job.TorrelioJobType)selectedJob.kind == eForms.VO.Job.TorrelioJobType.EntryMDFe)
            {
                try
                {
                    eForms.Connector.Settings.Controls.Job.TORRELIOEntryMDFeJobDialog torrelioEntryMDFe = new eForms.Connector.Settings.Controls.Job.TORRELIOEntryMDFeJobDialog();
                    torrelioEntryMDFe.Job = (JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryMDFeJobVO)selectedJob;
                    if (torrelioEntryMDFe.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.service.UpdateTorrelioEntryMDFeJob(torrelioEntryMDFe.Job);
                        this.Select(torrelioEntryMDFe.Job);
                        this.RefreshAll();
                    }

                    torrelioEntryMDFe.Dispose();
                }
                catch (Exception ex)
                {
                    Util.Utility.ShowError(ex.Message);
                }
            }

            if ((eForms.VO.Job.TorrelioJobType)selectedJob.kind == eForms.VO.Job.TorrelioJobType.EntryNFe)
            {
                try
                {
                    eForms.Connector.Settings.Controls.Job.EntryNFe.TORRELIOEntryNFeJobDialog torrelioEntryNFe = new eForms.Connector.Settings.Controls.Job.EntryNFe.TORRELIOEntryNFeJobDialog();
                    torrelioEntryNFe.Job = (JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryNFeJobVO)selectedJob;
                    if (torrelioEntryNFe.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.service.UpdateTorrelioEntryJob(torrelioEntryNFe.Job);
                        this.Select(torrelioEntryNFe.Job);
                        this.RefreshAll();
                    }

                    torrelioEntryNFe.Dispose();
                }
                catch (Exception ex)
                {
                    Util.Utility.ShowError(ex.Message);
                }
            }

            if ((eForms.VO.Job.TorrelioJobType)selectedJob.kind == eForms.VO.Job.TorrelioJobType.EntryCTe)
            {
                try
                {
                    eForms.Connector.Settings.Controls.Job.EntryCTe.TORRELIOEntryCTeJobDialog torrelioEntryCTe = new eForms.Connector.Settings.Controls.Job.EntryCTe.TORRELIOEntryCTeJobDialog();
                    torrelioEntryCTe.Job = (JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeJobVO)selectedJob;
                    if (torrelioEntryCTe.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.service.UpdateTorrelioEntryJob(torrelioEntryCTe.Job);
                        this.Select(torrelioEntryCTe.Job);
                        this.RefreshAll();
                    }

                    torrelioEntryCTe.Dispose();
                }
                catch (Exception ex)
                {
                    Util.Utility.ShowError(ex.Message);
                }

            }

            if ((eForms.VO.Job.TorrelioJobType)selectedJob.kind == eForms.VO.Job.TorrelioJobType.EntryCTeOS)
            {
                try
                {
                    eForms.Connector.Settings.Controls.Job.EntryCTeOS.TORRELIOEntryCTeOSJobDialog torrelioEntryCTeOS = new eForms.Connector.Settings.Controls.Job.EntryCTeOS.TORRELIOEntryCTeOSJobDialog();
                    torrelioEntryCTeOS.Job = (JalvaTec.eForms.Services.Business.TorrelioJob.TorrelioEntryCTeOSJobVO)selectedJob;
                    if (torrelioEntryCTeOS.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.service.UpdateTorrelioEntryJob(torrelioEntryCTeOS.Job);
                        this.Select(torrelioEntryCTeOS.Job);
                        this.RefreshAll();
                    }

                    torrelioEntryCTeOS.Dispose();
                }
                catch (Exception ex)
                {
                    Util.Utility.ShowError(ex.Message);
                }

            }
            GC.Collect();
        }

        #endregion
    }
}
