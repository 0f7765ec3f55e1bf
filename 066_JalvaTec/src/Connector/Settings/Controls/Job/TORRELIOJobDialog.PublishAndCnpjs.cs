/*
 * Handles the publish, SVC, remote-print, additional-data and CNPJ/CPF parts of the job editing
 * dialog, all working on the shared _job object, which each handler casts to an NFe or a CTe job
 * as needed. Most handlers change _job or a grid's DataTable, then call DoOperation, and several
 * also set the _confirmFormClosing flag. Publishing checks the Datacenter connection and its
 * table, serializes the job to XML and sends it to the Datacenter. Remote print first validates
 * the job's basic data. It then either creates a Forms output connection when none is linked, or
 * builds the package for the selected Forms output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.EmailBody;
using System.Data;
using Infragistics.Win.UltraWinTree;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.Services.Business.OutputConnection;
using JalvaTec.eForms.Connector.Settings.Controls.Job;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.eForms.VO.Util;
using Infragistics.Win.UltraWinEditors;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies.Modals;
using JalvaTec.Services.Business.Cold;
using JalvaTec.eForms.Services.Business.Datacenter;
using JalvaTec.eForms.Services.Business.PackageOrder;
using JalvaTec.Services.Util;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.New.Core.Business.Model.Enum;
using System.IO;
using JalvaTec.eForms.VO.Connection.EmailConnection;
using JalvaTec.Connector.Settings.Controls.General;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.DataServices.XmlData.Parameters;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    public partial class TORRELIOJobDialog : Form
    {
        #region Util Methods

        /// <summary>
        /// Collects the first- and second-page form file names of every CTe modal into forms,
        /// including the six road burden variants and both waterway modals. A null fc leaves the
        /// list untouched; otherwise every modal and burden sub-object is dereferenced, so each one
        /// must be non-null.
        /// </summary>
        private void FillFormsList(List<string> forms, FormularyCTe fc)
        {
            if (fc != null)
            {
                //Suplementada
                VerifyFormularyToAdd(forms, fc.SupplementedModal.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.SupplementedModal.FileNameSecondPage);

                //Aéreo
                VerifyFormularyToAdd(forms, fc.PlaneRoadModal.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.PlaneRoadModal.FileNameSecondPage);

                //Ferroviário
                VerifyFormularyToAdd(forms, fc.RailRoadModal.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RailRoadModal.FileNameSecondPage);

                //Rodoviário
                VerifyFormularyToAdd(forms, fc.RoadModal.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.ClosedBurden.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.ClosedBurden.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.DangerousBurden.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.DangerousBurden.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.FractionedBurden.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.FractionedBurden.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.FractionedDangerousBurden.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.FractionedDangerousBurden.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.NewVehiclesClosed.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.NewVehiclesClosed.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.NewVehiclesFractioned.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.RoadModal.NewVehiclesFractioned.FileNameSecondPage);

                //Aquaviário
                VerifyFormularyToAdd(forms, fc.WaySewerModal.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.WaySewerModal.FileNameSecondPage);
                VerifyFormularyToAdd(forms, fc.WayWaterModal.FileNameFirstPage);
                VerifyFormularyToAdd(forms, fc.WayWaterModal.FileNameSecondPage);
            }
        }

        /// <summary>
        /// Adds formToAdd only when it is non-empty and not already present, so the list keeps
        /// first-seen order with no duplicates and skips null or empty names. For example, "A.frm"
        /// on both pages of one modal and "B.frm" on another give ["A.frm", "B.frm"].
        /// </summary>
        private void VerifyFormularyToAdd(List<string> forms, string formToAdd)
        {
            if (!String.IsNullOrEmpty(formToAdd))
            {
                if (!forms.Contains(formToAdd))
                    forms.Add(formToAdd);
            }
        }

        /// <summary>
        /// Returns true only when the connection test succeeds and the publishing table exists.
        /// Each failure is shown to the user in a message box before false is returned, so callers
        /// need not report it again.
        /// </summary>
        private bool TestDatacenterConnection()
        {
            try
            {
                _outputConnectionService.TestDatabaseConnection(GeneralSettings.Instance.DatacenterConnectionConfig);
                // TableName is set on the shared GeneralSettings config object before the
                // existence check, and it keeps that value after this method returns.
                GeneralSettings.Instance.DatacenterConnectionConfig.TableName = "TBPUBLISHING";
                if (!_coldService.TableExists(GeneralSettings.Instance.DatacenterConnectionConfig))
                {
                    MessageBox.Show("A tabela TBPUBLISHING não existe no banco de dados do Datacenter", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Falha de conexão base Datacenter", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Publishes the current job's print configuration to the Datacenter as an XML file, keyed
        /// by the job key.
        /// </summary>
        private void btnPublishConfigs_Click(object sender, EventArgs e)
        {
            // Without stored Datacenter settings there is nothing to connect to, so the user is
            // warned and nothing is published.
            if (GeneralSettings.Instance.DatacenterConnectionConfig == null)
            {
                Util.Utility.ShowMessageBox("Não é possível processar esta operação pois não há dados de acesso à base do Datacenter cadastrados nas configurações gerais.\nRealize este cadastro e tente novamente.", MessageEnum.Warning);
                return;
            }

            // TestDatacenterConnection already shows its own error messages, so a false result
            // just ends the click.
            if (TestDatacenterConnection())
            {
                try
                {
                    String sJob = null;
                    // Each job type is converted into its own XML parameter object before
                    // serialization. The published copy always has VerifyNotPrintFormulary set to
                    // true, whatever the job itself holds, because the flag is set after the fill.
                    if (_job is TorrelioNfeJobVO)
                    {
                        var jobConfig = new NFeXmlDataParameters();
                        XMLDataUtil.FillConvertNFeXmlDataVO(jobConfig, (TorrelioNfeJobVO)_job);
                        jobConfig.VerifyNotPrintFormulary = true;
                        jobConfig.FormatFields.FormatFieldsCollection = jobConfig.FormatFields.FormatFieldsCollection;
                        sJob = XMLDataUtil.SerializeXmlData(jobConfig);
                    }
                    else if (_job is TorrelioCteJobVO)
                    {
                        var jobConfig = new CTeXmlDataParameters();
                        XMLDataUtil.FillConvertCTeXmlDataVO(jobConfig, (TorrelioCteJobVO)_job);
                        jobConfig.VerifyNotPrintFormulary = true;
                        jobConfig.FormatFields.FormatFieldsCollection = jobConfig.FormatFields.FormatFieldsCollection;
                        sJob = XMLDataUtil.SerializeXmlData(jobConfig);
                    }

                    // If _job is neither an NFe nor a CTe job, sJob is still null here and
                    // GetBytes throws, which ends in the generic catch below as an error message.
                    var bTemplate = Encoding.UTF8.GetBytes(sJob);
                    // A job without a key is published under an empty key instead of null.
                    String sJobKey = _job.JobKey ?? string.Empty;

                    // The second argument and the file type are fixed values; the connector's
                    // current user name is passed as the last argument.
                    _datacenterService.PublishDatacenterFile(
                        GeneralSettings.Instance.DatacenterConnectionConfig,
                        null,
                        bTemplate,
                        DatacenterFileType.XMLConfigPrint,
                        sJobKey,
                        ConnectorMain.Instance.User.Name
                        );
                    Util.Utility.ShowInformation("Publicação de configurações finalizada com sucesso.");
                }
                catch (BusinessException be)
                {
                    // BusinessException messages are shown as warnings without logging. Any other
                    // exception is written to the event viewer under the connector settings source
                    // and then shown as an error.
                    Util.Utility.ShowMessageBox(be.Message, MessageEnum.Warning);
                }
                catch (Exception ex)
                {
                    JalvaTec.Util.uUtil.WriteExceptionOnEventViewer(ex, "JalvaTec Connector Settings");
                    Util.Utility.ShowError(String.Format("Erro no processamento: {0}", ex.Message));
                }
            }
        }

        /// <summary>
        /// Lets the user pick the SVC output connection, limited to CTe connections for CTe jobs
        /// and to NFe connections otherwise. The NFe call passes true as the third flag, where the
        /// CTe call passes false.
        /// </summary>
        private void btnSVC_Click(object sender, EventArgs e)
        {
            if (_job is TorrelioCteJobVO)
            {
                var cte = _job as TorrelioCteJobVO;
                var outConn = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyCTe, false, false, false);
                if (outConn.ShowDialog(this) == DialogResult.OK)
                {
                    // The dialog's Connection may be null after OK. In that case the job's SVC
                    // connection is cleared and the text box shows an empty string.
                    cte.SVCConnection = (CteConnectionVO)outConn.Connection;
                    txtSVC.Value = (cte.SVCConnection == null ? String.Empty : cte.SVCConnection.name);
                    DoOperation();
                }
            }
            else
            {
                // Any job that is not a CTe job is treated as an NFe job here.
                var nfe = _job as TorrelioNfeJobVO;

                var outConn = new SelectOutputConnectionDialog(OutputConnectionEnum.OnlyNFe, false, true, false);
                if (outConn.ShowDialog(this) == DialogResult.OK)
                {
                    nfe.SVCConnection = (NfeConnectionVO)outConn.Connection;
                    txtSVC.Value = (nfe.SVCConnection == null ? String.Empty : nfe.SVCConnection.name);
                    DoOperation();
                }
            }
        }

        /// <summary>
        /// Clears both the displayed SVC name and the SVC connection of whichever job type is
        /// loaded, then calls DoOperation.
        /// </summary>
        private void btnCleanSVC_Click(object sender, EventArgs e)
        {
            txtSVC.Text = String.Empty;

            if (_job is TorrelioCteJobVO)
            {
                ((TorrelioCteJobVO)_job).SVCConnection = null;
            }
            else
            {
                ((TorrelioNfeJobVO)_job).SVCConnection = null;
            }
            DoOperation();
        }

        private void automaticFieldsGrid_AfterCellUpdate(object sender, CellEventArgs e)
        {
            DoOperation();
        }

        /// <summary>
        /// Keeps this option and the "don't integrate events" option mutually exclusive. Checking
        /// one unchecks and disables the other; unchecking it enables the other again.
        /// </summary>
        private void chkIntegrateOnlyOldCstats_CheckedChanged(object sender, EventArgs e)
        {
            if (chkIntegrateOnlyOldCstats.Checked)
            {
                // Setting Checked to false raises the other box's CheckedChanged event when that
                // box was checked. That event fires before Enabled is set to false on the next
                // line.
                chkDontIntegrateEventsCstats.Checked = false;
                chkDontIntegrateEventsCstats.Enabled = false;
            }
            else
                chkDontIntegrateEventsCstats.Enabled = true;
            DoOperation();
        }

        /// <summary>
        /// Mirrors the handler above, with the roles of the two check boxes swapped.
        /// </summary>
        private void chkDontIntegrateEventsCstats_CheckedChanged(object sender, EventArgs e)
        {
            if (chkDontIntegrateEventsCstats.Checked)
            {
                chkIntegrateOnlyOldCstats.Checked = false;
                chkIntegrateOnlyOldCstats.Enabled = false;
            }
            else
                chkIntegrateOnlyOldCstats.Enabled = true;
            DoOperation();
        }

        /// <summary>
        /// Appends a row with empty name and value to the additional-data table and sets
        /// _confirmFormClosing.
        /// </summary>
        private void btnAddAdditionalData_Click(object sender, EventArgs e)
        {
            tbDadosAdic.Rows.Add(null, null);
            _confirmFormClosing = true;
            DoOperation();
        }

        /// <summary>
        /// Removes one additional-data row. It picks the first grid row that is selected or,
        /// failing that, the first row holding the activated cell; if neither exists, an error is
        /// shown.
        /// </summary>
        private void btnRemoveAdditionalData_Click(object sender, EventArgs e)
        {
            if (tbDadosAdic.Rows.Count > 0)
            {
                toolStrip2.Focus();
                int indRemove = -1;
                bool forcaSaidadoLoop = false;
                // The scan stops at the first match. forcaSaidadoLoop is needed because the break
                // inside the cell loop only leaves that inner loop, not the row loop.
                foreach (UltraGridRow ugr in gridDadosAdic.Rows)
                {
                    if (ugr.Selected)
                    {
                        indRemove = ugr.Index;
                        break;
                    }
                    else
                    {
                        foreach (UltraGridCell ugc in ugr.Cells)
                        {
                            if (ugc.Activated)
                            {
                                indRemove = ugr.Index;
                                forcaSaidadoLoop = true;
                                break;
                            }
                        }
                    }

                    if (forcaSaidadoLoop)
                        break;
                }
                if (indRemove > -1)
                {
                    // The grid row index is used directly as the DataTable row index, which relies
                    // on the grid listing tbDadosAdic rows in the same order.
                    tbDadosAdic.Rows.RemoveAt(indRemove);
                    _confirmFormClosing = true;
                }
                else
                {
                    Util.Utility.ShowError("Não há linha selecionada para remoção");
                }
            }
            // DoOperation runs even when the table is empty or no row was removed.
            DoOperation();
        }

        /// <summary>
        /// Checks edits to the first column against the name of every row in tbDadosAdic and
        /// cancels the edit when that name is already used. For example, typing "Campo1" while a
        /// row named "Campo1" exists cancels the edit.
        /// </summary>
        private void dadosAdicGrid_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (e.Cell.Column.Index == 0)
            {
                string novovalor = e.Cell.Text;
                // Each row that does not match clears the status message. A match shows the error
                // and breaks the loop, so the error stays visible.
                foreach (DataRow dr in tbDadosAdic.Rows)
                {
                    // The names B2BDirectory, B2BPDFDirectory and B2B are exempt, so each may
                    // appear more than once.
                    if (novovalor.Equals(Convert.ToString(dr["name"].ToString())) && (!novovalor.Equals("B2BDirectory") && !novovalor.Equals("B2BPDFDirectory") && !novovalor.Equals("B2B")))
                    {
                        ConnectorMain.Instance.ShowMessage("Já existe um campo com este nome.", MessageEnum.Error);
                        e.Cancel = true;
                        break;
                    }
                    else
                        ConnectorMain.Instance.ShowMessage(string.Empty, MessageEnum.None);
                }
            }
            DoOperation();
        }

        private void gridDadosAdic_AfterCellUpdate(object sender, CellEventArgs e)
        {
            DoOperation();
        }

        private void chkIntegrarReenvios_CheckedChanged(object sender, EventArgs e)
        {
            // When both resend options are on, the reprint option is unchecked and disabled, and
            // the user is warned first. The check is skipped while _setting is true. This handler
            // never enables the reprint box again.
            if (!_setting && chkHandleResentDocumentAsReprint.Checked && chkIntegrarReenvios.Checked)
            {
                Util.Utility.ShowMessageBox("As opções 'Gerar integrações de status final para reenvios' "
                    + "e 'Tratar documento reenviado como reimpressão'  estão ativas e com isto a opção 'Tratar documento reenviado como reimpressão'  perde a sua validade", MessageEnum.Warning);
                chkHandleResentDocumentAsReprint.Enabled = false;
                chkHandleResentDocumentAsReprint.Checked = false;
            }
            DoOperation();
            // ValueChangedControl gets the original sender and arguments after DoOperation has
            // run.
            ValueChangedControl(sender, e);
        }


        /// <summary>
        /// Builds a remote-print package in stages: validate the job, confirm regeneration if a
        /// package exists, then create a Forms output when the job has none, or use the selected
        /// Forms output.
        /// </summary>
        private void btnRemotePrint_Click(object sender, EventArgs e)
        {
            if (ValidateBasicJobInfoToRemtoPrint())
            {
                // If a package already exists and the user answers No, nothing happens. Answering
                // Yes, or having no package yet, continues to the branches below.
                if (((TORRELIOEletronicJobVO)_job).RemotePrintPackageGenerated && MessageBox.Show("Pacote do Remote Print já gerado para o Job, deseja gerar novo pacote?", "Remote Print", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }
                else if (!Util.Utility.LinkContainsFormsOutputConnections(_job.TORRELIOLinkComponent))
                {
                    // The new Forms connection prints to localhost, in a folder under the
                    // remote-print working path. The folder is named after the job key for
                    // database-input jobs and after the job name otherwise; for example, working
                    // path W and job name J give W\J.
                    string dirBase = GeneralSettings.Instance.RemotePrintConfig.WorkingPath;
                    var newFormConn = new FormConnectionVO
                    {
                        Print = true,
                        destAddress = "localhost",
                        LocalDirectory = dirBase + @"\" + (_job.InputConnection.kind == (int)InputConnectionType.DataBaseInput ? this._job.JobKey : this.Job.jobName)
                    };
                    FormsDialog formsDialog = new FormsDialog
                    {
                        FormConn = newFormConn
                    };
                    if (formsDialog.ShowDialog() == DialogResult.OK)
                    {
                        newFormConn = formsDialog.FormConn;

                        // The folder is created if missing. The connection is then saved, linked
                        // to the job and the formularies are updated, before
                        // RunOldPrintServiceAction builds the package.
                        if (!Directory.Exists(newFormConn.LocalDirectory))
                            Directory.CreateDirectory(newFormConn.LocalDirectory);

                        _outputConnectionService.InsertFormsConnection(newFormConn);
                        var newLink = new TORRELIOLinkComponentVO()
                        {
                            OutputConnection = newFormConn
                        };
                        this.AddOutputConnection(newLink);
                        this.DoOperation();
                        this._service.UpdateFormulariesDocs(_job);
                        this.RunOldPrintServiceAction();
                    }
                }
                else
                {
                    // When Forms outputs are already linked, the first selected tree node must be
                    // a Forms output. A non-empty local directory uses the new flow and an empty
                    // one falls back to the old flow; any other selection, or none, shows a prompt
                    // and stops.
                    if (treeOutputConn.SelectedNodes.Count > 0)
                    {
                        var link = treeOutputConn.SelectedNodes[0].DataKey as TORRELIOLinkComponentVO;
                        if (link.OutputConnection is FormConnectionVO)
                        {
                            string localdir = ((FormConnectionVO)link.OutputConnection).LocalDirectory;
                            if (!String.IsNullOrWhiteSpace(localdir))
                            {
                                this.RunNewRemotePrintAction(localdir);
                            }
                            else
                            {
                                this.RunOldPrintServiceAction();
                            }
                        }
                        else
                        {
                            MessageBox.Show("Selecione uma saída do tipo Forms configurada no job", "Remote Print");
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Selecione uma saída do tipo Forms configurada no job", "Remote Print");
                        return;
                    }
                }

            }
        }

        /// <summary>
        /// Opens the package dialog with only the last folder name of localdir, used for both
        /// arguments; a local directory ending in Jobs\NFe1 passes "NFe1". On success the
        /// formularies are updated, the job is flagged as having a package and _confirmFormClosing
        /// is set.
        /// </summary>
        private void RunNewRemotePrintAction(string localdir)
        {
            var directoryInfo = new DirectoryInfo(localdir);
            string newRootPath = directoryInfo.Name;
            var rpd = new RemotePrintDialog(newRootPath, newRootPath);
            rpd.ShowDialog();
            if (rpd != null && rpd.TaskSucessfulyCompleted)
            {
                this._service.UpdateFormulariesDocs(_job);
                ((TORRELIOEletronicJobVO)_job).RemotePrintPackageGenerated = true;
                _confirmFormClosing = true;
            }
        }

        /// <summary>
        /// Works like the method above, but names the package by job key for database-input jobs
        /// and by job name otherwise, with the job name as the second argument.
        /// </summary>
        private void RunOldPrintServiceAction()
        {
            var rpd = new RemotePrintDialog(_job.InputConnection.kind == (int)InputConnectionType.DataBaseInput ? this._job.JobKey : this.Job.jobName, this.Job.jobName);
            rpd.ShowDialog();
            if (rpd != null && rpd.TaskSucessfulyCompleted)
            {
                this._service.UpdateFormulariesDocs(_job);
                ((TORRELIOEletronicJobVO)_job).RemotePrintPackageGenerated = true;
                _confirmFormClosing = true;
            }
        }

        /// <summary>
        /// Checks, in this order: job name, input connection, job key for database input, a SEFAZ
        /// group output, then the form. NFe jobs need at least one formulary; CTe jobs need a CTe
        /// formulary Id of 1 or more. The first failing check shows its message and returns false.
        /// </summary>
        private bool ValidateBasicJobInfoToRemtoPrint()
        {
            if (string.IsNullOrWhiteSpace(_job.jobName))
            {
                MessageBox.Show("Antes de executar esta ação informe o nome para o job.");
                return false;
            }
            // A null input connection fails here, before its kind is read.
            if (_job.InputConnection != null)
            {
                if (_job.InputConnection.kind == (int)InputConnectionType.DataBaseInput && string.IsNullOrWhiteSpace(_job.JobKey))
                {
                    MessageBox.Show("Por favor, preencha o campo “chave do job” na aba “Conversão” antes de seguir.");
                    return false;
                }
            }
            else
            {
                MessageBox.Show("Antes de executar esta ação selecione uma conexão de entrada.");
                return false;
            }
            if (!Util.Utility.LinkContainsSefazGroupConnection(this.Job.TORRELIOLinkComponent))
            {
                MessageBox.Show("Antes de executar esta ação adicione uma conexão de saída SEFAZ com a opção “Grupo” habilitada.");
                return false;
            }
            if (_job.Formulary.Count < 1 && _job is TorrelioNfeJobVO)
            {
                MessageBox.Show("Antes de executar esta ação cadastre um formulário.");
                return false;
            }

            if (_job is TorrelioCteJobVO && ((TorrelioCteJobVO)_job).FormularyCTe.Id < 1)
            {
                MessageBox.Show("Antes de executar esta ação informe o formulário CTe");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the CNPJ/CPF dialog with the job's current lists and, on OK, rebuilds the grid
        /// from the dialog's lists.
        /// </summary>
        private void btnAddCNPJCPF_Click(object sender, EventArgs e)
        {
            var nfeJob = (TorrelioNfeJobVO)_job;
            CnpjCpfDialog cnpjCpfDlg = new CnpjCpfDialog(nfeJob.CNPJs, nfeJob.CPFs, null);

            if (cnpjCpfDlg.ShowDialog() == DialogResult.OK)
            {
                // Order matters: loading the CNPJs clears the table and loading the CPFs appends
                // to it. Swapping the two calls would leave only the CNPJs.
                LoadCNPJsCPFs(cnpjCpfDlg.lstCnpjs, true);
                LoadCNPJsCPFs(cnpjCpfDlg.lstCpfs, false);
            }

            // DoOperation runs and _confirmFormClosing is set even when the dialog is cancelled.
            DoOperation();
            _confirmFormClosing = true;
        }

        /// <summary>
        /// Edits the first selected CNPJ/CPF. Its value reaches the dialog both through the
        /// constructor and through the CnpjCpf property.
        /// </summary>
        private void btnEditCNPJCPF_Click(object sender, EventArgs e)
        {
            var nfeJob = (TorrelioNfeJobVO)_job;

            var selectedRows = this.cnpjCPFGrid.Selected.Rows;

            if (selectedRows == null || selectedRows.Count == 0)
            {
                Util.Utility.ShowError("Nenhum CNPJ / CPF selecionado para edição.");
                return;
            }

            // Reads the CNPJCPF cell of the first selected row; the rest of the flow works like
            // adding.
            string inforCNPJ_CPF = selectedRows[0].Cells["CNPJCPF"].Value.ToString();
            CnpjCpfDialog cnpjCpfDlg = new CnpjCpfDialog(nfeJob.CNPJs, nfeJob.CPFs, inforCNPJ_CPF);

            cnpjCpfDlg.CnpjCpf = inforCNPJ_CPF;

            if (cnpjCpfDlg.ShowDialog() == DialogResult.OK)
            {
                LoadCNPJsCPFs(cnpjCpfDlg.lstCnpjs, true);
                LoadCNPJsCPFs(cnpjCpfDlg.lstCpfs, false);
            }

            DoOperation();
            _confirmFormClosing = true;
        }

        /// <summary>
        /// After confirmation, the selected value is removed from the CNPJ list or the CPF list,
        /// chosen by its length. The grid is then rebuilt from both job lists.
        /// </summary>
        private void btnRemoveCNPJCPF_Click(object sender, EventArgs e)
        {
            var nfeJob = (TorrelioNfeJobVO)_job;

            var selectedRows = this.cnpjCPFGrid.Selected.Rows;

            if (selectedRows == null || selectedRows.Count == 0)
            {
                Util.Utility.ShowError("Nenhum CNPJ / CPF selecionado para exclusão");
                return;
            }
            if (Util.Utility.ShowQuestion("Confirma remoção do CNPJ / CPF selecionado?") == DialogResult.Yes)
            {
                string removeCnpjCpf = selectedRows[0].Cells["CNPJCPF"].Value.ToString();
                // A 14-character value is treated as a CNPJ; any other length, 11 characters for
                // example, is treated as a CPF.
                if (ValidateInputType(removeCnpjCpf))
                {
                    nfeJob.CNPJs.Remove(removeCnpjCpf);
                }
                else
                {
                    nfeJob.CPFs.Remove(removeCnpjCpf);
                }

                LoadCNPJsCPFs(nfeJob.CNPJs, true);
                LoadCNPJsCPFs(nfeJob.CPFs, false);
            }
            // _confirmFormClosing is set even when the removal is declined.
            _confirmFormClosing = true;
        }

        /// <summary>
        /// Fills dtCNPJsCPFs with the given values and clears it first only when clearList is true,
        /// so CNPJs and CPFs can share one table. The grid's active cell and row appearances are
        /// reset afterwards.
        /// </summary>
        private void LoadCNPJsCPFs(List<string> cnpjCpf, bool clearList)
        {
            if (clearList)
                this.dtCNPJsCPFs.Clear();

            foreach (var item in cnpjCpf)
            {
                this.dtCNPJsCPFs.Rows.Add(item);
            }
            cnpjCPFGrid.DisplayLayout.Override.ActiveCellAppearance.Reset();
            cnpjCPFGrid.DisplayLayout.Override.ActiveRowAppearance.Reset();
        }

        /// <summary>
        /// Replaces the DFe CNPJ table contents with cnpjs, always clearing first, then resets the
        /// grid's active appearances.
        /// </summary>
        private void LoadCNPJsDFe(List<string> cnpjs)
        {
            dtDFeCnpjs.Clear();
            cnpjs.ForEach(x => dtDFeCnpjs.Rows.Add(x));
            gridDFeCnpjs.DisplayLayout.Override.ActiveCellAppearance.Reset();
            gridDFeCnpjs.DisplayLayout.Override.ActiveRowAppearance.Reset();
        }


        /// <summary>
        /// Checks only the length: exactly 14 characters returns true and anything else returns
        /// false, with no test of digits or check digits.
        /// </summary>
        private bool ValidateInputType(string value)
        {
            return value.Length == 14;
        }
        #endregion

        /// <summary>
        /// Removes the selected CNPJ from the job's DFe list after confirmation and reloads the
        /// grid. List.Remove drops only the first matching entry.
        /// </summary>
        private void toolStripBtnDFeRemoveCnpj_Click(object sender, EventArgs e)
        {
            var nfeJob = (TorrelioNfeJobVO)_job;

            var selectedRows = this.gridDFeCnpjs.Selected.Rows;

            if (selectedRows == null || selectedRows.Count == 0)
            {
                Util.Utility.ShowError("Nenhum CNPJ selecionado para exclusão");
                return;
            }
            if (Util.Utility.ShowQuestion("Confirma remoção do CNPJ selecionado?") == DialogResult.Yes)
            {
                string removeCnpjCpf = selectedRows[0].Cells["CNPJ"].Value.ToString();
                nfeJob.DFeCNPJs.Remove(removeCnpjCpf);
                LoadCNPJsDFe(nfeJob.DFeCNPJs);
            }
            _confirmFormClosing = true;
        }

        private void toolStripBtnDFeAddCnpj_Click(object sender, EventArgs e)
        {
            var nfeJob = (TorrelioNfeJobVO)_job;
            // The job's existing DFe list is handed to the dialog. The grid is reloaded and
            // DoOperation runs whether or not the dialog was accepted.
            var cnpjDlg = new CnpjDialog(nfeJob.DFeCNPJs);
            if (cnpjDlg.ShowDialog(this) == DialogResult.OK)
            {
                _confirmFormClosing = true;
                nfeJob.DFeCNPJs.Add(cnpjDlg.Cnpj);
            }
            LoadCNPJsDFe(nfeJob.DFeCNPJs);
            DoOperation();
            _confirmFormClosing = true;
        }

        /// <summary>
        /// Reuses the edit handler, which acts on the grid's selected rows rather than on the row
        /// in the event arguments.
        /// </summary>
        private void cnpjCPFGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            btnEditCNPJCPF_Click(sender, e);
        }

        private void TORRELIOJobDialog_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the chosen body/subject name for any job type but stores its Id only on NFe jobs.
        /// DoOperation runs even when the dialog is cancelled.
        /// </summary>
        private void btnFindBoletoBodySubject_Click(object sender, EventArgs e)
        {
            var selectDialog = new EmailBodySubjectSelectionDialog();
            if (selectDialog.ShowDialog() == DialogResult.OK)
            {
                txtB2BBoletoBodySubject.Text = selectDialog.BodySubject.Name;
                if(_job is TorrelioNfeJobVO)
                    ((TorrelioNfeJobVO)_job).B2BTicketBodySubjectId = selectDialog.BodySubject.Id;
            }
            DoOperation();
        }
    }
}
