/*
 * Backs the job tab of the settings screen. It handles adding, removing, editing, duplicating and
 * CTe 2.00 conversion of jobs, and creating datacenter emission points from them. Each action
 * reads the selection from a TORRELIOJobControl and opens a modal dialog suited to the job kind.
 * It saves through the job service only when the dialog returns OK, then updates or reloads the
 * control. The control field is assigned only by GetControl, so that method must run before any
 * action. The services are resolved once in the constructor and shared by all actions.
 */
using inPactum.WindowsForms.Controls.DataGrid;
using log4net;
using TORRELIO.Certificado.Sdk.Consulta.PFX.Validation;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Controls.DatabaseTable;
using JalvaTec.Connector.Settings.Controls.FormEditor;
using JalvaTec.Connector.Settings.Controls.FormEditor.Design.Mapping;
using JalvaTec.Connector.Settings.Controls.FormEditor.Model;
using JalvaTec.Connector.Settings.Controls.FormEditor.Utils;
using JalvaTec.Connector.Settings.Controls.Job.DuplicateJob;
using JalvaTec.Connector.Settings.Controls.Job.EntryCTe;
using JalvaTec.Connector.Settings.Controls.Job.EntryCTeOS;
using JalvaTec.Connector.Settings.Controls.Job.EntryNFe;
using JalvaTec.Connector.Settings.Controls.Job.MDFe;
using JalvaTec.Connector.Settings.Controls.JobCte20;
using JalvaTec.Connector.Settings.Controls.User;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Src.Controls.Connection;
using JalvaTec.Connector.Settings.Src.Controls.FormEditor;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Connector.Settings.Util.Framework.Src.Wizard;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Connector.Settings.Controls.Job;
using JalvaTec.eForms.Connector.Settings.Controls.Job.Datacenter;
using JalvaTec.eForms.Connector.Settings.Controls.Job.DuplicateJob;
using JalvaTec.eForms.Connector.Settings.Controls.Job.ERP;
using JalvaTec.eForms.Connector.Settings.Controls.Job.ERP.Models;
using JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTe;
using JalvaTec.eForms.Connector.Settings.Controls.Job.EntryCTeOS;
using JalvaTec.eForms.Connector.Settings.Controls.Job.EntryNFe;
using JalvaTec.eForms.Domain.Core.Log;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.Services.Business.FormularyCTeOSService;
using JalvaTec.eForms.Services.Business.FormularyService;
using JalvaTec.eForms.Services.Business.TorrelioJob;
using JalvaTec.eForms.Services.Business.Template;
using JalvaTec.eForms.Services.Business.Template.VO;
using JalvaTec.eForms.Services.Business.Template.VO.CTe;
using JalvaTec.eForms.Services.Business.Template.VO.CTe.Template200;
using JalvaTec.eForms.Services.Business.Template.VO.MDFe;
using JalvaTec.eForms.Services.Util;
using JalvaTec.eForms.VO.Connection.InputConnection;
using JalvaTec.eForms.VO.Connection.OutputConnection;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.eForms.VO.Job;
using JalvaTec.eForms.VO.Job.Database.Params;
using JalvaTec.eForms.VO.OutputData.Detail.CTe;
using JalvaTec.eForms.VO.OutputData.Detail.CTe.Rodo.MDFe;
using JalvaTec.eForms.VO.OutputData.Detail.NFe;
using JalvaTec.eForms.VO.ThreadJob;
using JalvaTec.License.SupportComponent;
using JalvaTec.License.VO;
using JalvaTec.Security.Util;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Config;
using JalvaTec.Services.Business.Job;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Business.User;
using JalvaTec.Services.DAO.Core;
using JalvaTec.Services.Util;
using JalvaTec.Services.VO;
using JalvaTec.Services.VO.Message;
using JalvaTec.Services.VO.User;
using JalvaTec.Util;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    /// <summary>
    /// Implements ITabDataManager for the job tab. Every public action dereferences the control
    /// field, and only GetControl assigns it.
    /// </summary>
    public class TORRELIOJobDataManager :  JalvaTec.Connector.Settings.Util.ITabDataManager
    {
        /// <summary>
        /// Controle principal de cadastro de jobs
        /// </summary>
        private TORRELIOJobControl control;

        /// <summary>
        /// Repositório de dados para jobs
        /// </summary>
        private ITorrelioJobService service;

        /// <summary>
        /// Repositorio de usuário
        /// </summary>
        private IUserService _userService;

        /// <summary>
        /// Repositorio de configurações
        /// </summary>
        private IConfigService _configService;

        /// <summary>
        /// Used only by CreateEmissionPoint and Validate, to check whether job keys are already
        /// taken by emission points and to create new ones.
        /// </summary>
        private JalvaTec.eForms.Services.Business.Datacenter.IDatacenterService _datacenterService;

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public TORRELIOJobDataManager()
        {
            // Each service is fetched from the shared factory by its ServiceConst key and cast to
            // its interface. A factory result of another type makes the cast throw
            // InvalidCastException, and construction fails.
            service = (ITorrelioJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob);
            _userService = (IUserService)ConnectorMain.Instance.Factory.GetService(ServiceConst.User);
            _configService = (IConfigService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Config);
            _datacenterService = (JalvaTec.eForms.Services.Business.Datacenter.IDatacenterService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Datacenter);
        }

        #region ITabDataManager Members

        /// <summary>
        /// Adiciona um novo job e exibe o formulário de edição
        /// </summary>
        public void AddData()
        {        
            // The kind to add comes from the control's job-type selection, not from a selected
            // row. Kinds without a case below, such as Cte200, fall to default and only reach the
            // collection and refresh at the end.
            TorrelioJobEnum jobToAdd = control.JobSelected();

            switch (jobToAdd)
            {
                // Every case follows one pattern. It builds a VO whose kind matches the case and
                // hands it to the dialog. It inserts through the service only on OK, passes the
                // dialog's Job to the control's matching Add method, and disposes the dialog.
                case TorrelioJobEnum.Nfe:
                    // configura janela para novo Nfe
                    var nfeJobVO = new TorrelioNfeJobVO() { kind = (int)TorrelioJobType.NFe };
                    // The NFe dialog receives the same VO in its constructor and through the Job
                    // property, so both routes refer to one object.
                    TORRELIOJobDialog nfeJob = new TORRELIOJobDialog(OutputConnectionEnum.NFe, nfeJobVO);
                    nfeJob.Job = nfeJobVO;
                    // UseRemotePrint from the global settings is passed with every
                    // InsertTorrelioJob call in this class, alongside the job itself.
                    if (nfeJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // insere no banco de dados
                        service.InsertTorrelioJob(nfeJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    }
                    // The cast requires the dialog's Job to still be a TorrelioNfeJobVO; any other
                    // type throws InvalidCastException here.
                    control.AddNfeJob((TorrelioNfeJobVO)nfeJob.Job);
                    nfeJob.Dispose();

                    break;
                case TorrelioJobEnum.Cte:

                    // configura janela para novo Cte
                    var cteJobVO = new TorrelioCteJobVO() { kind = (int)TorrelioJobType.CTe };
                    // CTe jobs use their own CTeJobDialog, built with the CTe output connection
                    // type, instead of the shared TORRELIOJobDialog used for NFe and Forms.
                    CTeJobDialog cteJob = new CTeJobDialog(OutputConnectionEnum.CTe, cteJobVO);

                    cteJob.Job = cteJobVO;
                    if (cteJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // insere no banco de dados
                        service.InsertTorrelioJob(cteJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    }
                    control.AddCteJob((TorrelioCteJobVO)cteJob.Job);
                    cteJob.Dispose();
                    break;
                case TorrelioJobEnum.Forms:

                    // configura janela para novo Form
                    var formJobVO = new TorrelioFormJobVO() { kind = (int)TorrelioJobType.Forms };
                    // Forms jobs reuse TORRELIOJobDialog. They differ from NFe only in the
                    // OutputConnectionEnum.Form argument and the kind stored in the VO.
                    TORRELIOJobDialog formJob = new TORRELIOJobDialog(OutputConnectionEnum.Form, formJobVO);
                    formJob.Job = formJobVO;
                    if (formJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // insere no banco de dados
                        service.InsertTorrelioJob(formJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    }
                    control.AddFormsJob((TorrelioFormJobVO)formJob.Job);
                    formJob.Dispose();
                    break;
                case TorrelioJobEnum.DPS:

                    // configura janela para novo DPS
                    TORRELIODpsJobDialog dpsJob = new TORRELIODpsJobDialog();
                    // The DPS, FPS and Filter dialogs take no constructor arguments, so the new
                    // VO, with its kind already set, reaches them only through Job.
                    dpsJob.Job = new TorrelioDPSJobVO() { kind = (int)TorrelioJobType.DPS };
                    if (dpsJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // insere no banco de dados
                        service.InsertTorrelioJob(dpsJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    }
                    control.AddDPSJob((TorrelioDPSJobVO)dpsJob.Job);
                    dpsJob.Dispose();
                    break;
                case TorrelioJobEnum.FPS:

                    // configura janela para novo FPS
                    TORRELIOFpsJobDialog fpsJob = new TORRELIOFpsJobDialog();
                    fpsJob.Job = new TorrelioFPSJobVO() { kind = (int)TorrelioJobType.FPS };
                    if (fpsJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // insere no banco de dados
                        service.InsertTorrelioJob(fpsJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    }
                    control.AddFPSJob((TorrelioFPSJobVO)fpsJob.Job);
                    fpsJob.Dispose();
                    break;
                case TorrelioJobEnum.Filter:

                    // configura janela para novo Filtro
                    TORRELIOFilterJobDialog filterJob = new TORRELIOFilterJobDialog();
                    filterJob.Job = new TorrelioFilterJobVO() { kind = (int)TorrelioJobType.Filter };
                    if (filterJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // insere no banco de dados
                        service.InsertTorrelioJob(filterJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    }
                    control.AddFilterJob((TorrelioFilterJobVO)filterJob.Job);
                    filterJob.Dispose();
                    break;

                // Entry MDFe jobs are stored with InsertTorrelioEntryMDFeJob, which takes no
                // remote-print flag, unlike the output job kinds above.
                case TorrelioJobEnum.EntryMdfe:
                    // configura janela para novo job de entrada MDFe
                    TORRELIOEntryMDFeJobDialog entryMDFeJob = new TORRELIOEntryMDFeJobDialog();
                    entryMDFeJob.Job = new TorrelioEntryMDFeJobVO() { kind = (int)TorrelioJobType.EntryMDFe };
                    if (entryMDFeJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // insere no banco de dados
                        service.InsertTorrelioEntryMDFeJob(entryMDFeJob.Job);
                    }
                    control.AddEntryMDFeJob(entryMDFeJob.Job);
                    entryMDFeJob.Dispose();
                    break;

                case TorrelioJobEnum.MDFe:

                    MDFeJobDialog mdfeJob = new MDFeJobDialog();
                    // MDFe output jobs use MDFeJobDialog and the generic InsertTorrelioJob with
                    // the remote-print flag, like NFe and CTe.
                    mdfeJob.Job = new TorrelioMDFeJobVO() { kind = (int)TorrelioJobType.MDFe };
                    if (mdfeJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // insere no banco de dados
                        service.InsertTorrelioJob(mdfeJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    }
                    control.AddMDFeJob((TorrelioMDFeJobVO)mdfeJob.Job);
                    mdfeJob.Dispose();
                    break;
                case TorrelioJobEnum.EntryNfe:

                    TORRELIOEntryNFeJobDialog entryNFeJob = new TORRELIOEntryNFeJobDialog();
                    // The entry kinds NFe, CTe and CTeOS share InsertTorrelioEntryJob and have
                    // their own Add method on the control.
                    entryNFeJob.Job = new TorrelioEntryNFeJobVO();
                    if (entryNFeJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // insere no banco de dados
                        service.InsertTorrelioEntryJob(entryNFeJob.Job);
                    }
                    control.AddEntryNFeJob(entryNFeJob.Job);
                    entryNFeJob.Dispose();
                    break;

                case TorrelioJobEnum.EntryCte:

                    TORRELIOEntryCTeJobDialog entryCTeJob = new TORRELIOEntryCTeJobDialog();
                    entryCTeJob.Job = new TorrelioEntryCTeJobVO();
                    if (entryCTeJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // insere no banco de dados
                        service.InsertTorrelioEntryJob(entryCTeJob.Job);
                    }
                    control.AddEntryCTeJob(entryCTeJob.Job);
                    entryCTeJob.Dispose();
                    break;
                case TorrelioJobEnum.EntryCteOS:

                    TORRELIOEntryCTeOSJobDialog entryCTeOSJob = new TORRELIOEntryCTeOSJobDialog();
                    entryCTeOSJob.Job = new TorrelioEntryCTeOSJobVO();
                    if (entryCTeOSJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // insere no banco de dados
                        service.InsertTorrelioEntryJob(entryCTeOSJob.Job);
                    }
                    control.AddEntryCTeOSJob(entryCTeOSJob.Job);
                    entryCTeOSJob.Dispose();
                    break;

                default:
                    break;
            }

            // Runs after every case, including default: a forced garbage collection, then a full
            // reload of the control's lists.
            GC.Collect();
            control.RefreshAll();
        }

        /// <summary>
        /// Remove o job selecionado
        /// </summary>
        public void RemoveData()
        {
            // Two reads from the control. The job-type selection decides which list Delete acts on
            // later, and the selected row supplies the VO whose id and executor links drive the
            // service calls.
            TorrelioJobEnum jobToRemove = control.JobSelected();
            TorrelioJobVO jobSelected = control.SelectedJob();

            // A null selection stops here with a warning, before any confirmation is asked.
            if (jobSelected == null)
            {
                Utility.ShowMessageBox("Nenhum Job selecionado. Selecionar um Job antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }

            // Only a Yes answer continues; any other answer leaves the job untouched.
            if (Utility.ShowQuestion("Deseja remover o Job selecionado?") == DialogResult.Yes)
            {
                // Entry jobs and entry MDFe jobs are told apart by runtime type, because their
                // executor link is EntryExecutor rather than ThreadTORRELIOJob.
                bool isEntryJob = jobSelected is TorrelioEntryJobVO;
                bool isEntryMDFeJob = jobSelected is TorrelioEntryMDFeJobVO;

                // Removal is allowed only when nothing is attached. Entry jobs and entry MDFe jobs
                // need a null EntryExecutor; any other job needs a null ThreadTORRELIOJob. For
                // example, an NFe job whose ThreadTORRELIOJob is set goes to the else branch and
                // only gets the dependency warning.
                if ((!isEntryJob && !isEntryMDFeJob && jobSelected.ThreadTORRELIOJob == null) || ((isEntryJob && ((TorrelioEntryJobVO)jobSelected).EntryExecutor == null) || (isEntryMDFeJob && ((TorrelioEntryMDFeJobVO)jobSelected).EntryExecutor == null)))
                {
                    // remove do banco de dados
                    try
                    {
                        // CheckJobForDelete reports a blocking reason by throwing. Its message is
                        // shown as a warning, and the method returns before RemoveJob, so nothing
                        // is deleted.
                        service.CheckJobForDelete(jobSelected.id);
                    }
                    catch (Exception ex)
                    {
                        Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                        return;
                    }

                    // The connector instance id is chosen by kind. EntryMDFe takes EntryInstanceId
                    // from its EntryExecutor, and EntryNFe, EntryCTe, EntryCTeOS and ReceiveEmail
                    // take EntryInstanceId from the TorrelioEntryJobVO executor. Every other kind
                    // takes ConnectorInstanceId from ThreadTORRELIOJob. The null-conditional
                    // operators turn a missing executor or thread into a null id.
                    long? connectorIdToRemove = jobSelected.kind.IsIn((int)TorrelioJobType.EntryMDFe) ?
                        ((TorrelioEntryMDFeJobVO)jobSelected).EntryExecutor?.EntryInstanceId :
                        jobSelected.kind.IsIn((int)TorrelioJobType.EntryNFe,
                            (int)TorrelioJobType.EntryCTe, (int)TorrelioJobType.EntryCTeOS,
                            (int)TorrelioJobType.ReceiveEmail) ? ((TorrelioEntryJobVO)jobSelected).EntryExecutor?.EntryInstanceId :
                            jobSelected.ThreadTORRELIOJob?.ConnectorInstanceId;

                    // The stored int kind is cast to TorrelioJobType and sent to the service
                    // together with the job id and the connector id derived above.
                    service.RemoveJob(jobSelected.id, connectorIdToRemove, (TorrelioJobType)jobSelected.kind);

                    // The list is updated only after RemoveJob returns; an exception from the
                    // service skips this switch. Both the Cte and Cte200 selections delete from
                    // the CTe list.
                    switch (jobToRemove)
                    {
                        case TorrelioJobEnum.Nfe:
                            control.Delete(TorrelioJobType.NFe);
                            break;
                        case TorrelioJobEnum.Forms:
                            control.Delete(TorrelioJobType.Forms);
                            break;
                        case TorrelioJobEnum.DPS:
                            control.Delete(TorrelioJobType.DPS);
                            break;
                        case TorrelioJobEnum.FPS:
                            control.Delete(TorrelioJobType.FPS);
                            break;
                        case TorrelioJobEnum.Cte:
                            control.Delete(TorrelioJobType.CTe);
                            break;
                        case TorrelioJobEnum.Cte200:
                            control.Delete(TorrelioJobType.CTe);
                            break;
                        case TorrelioJobEnum.Filter:
                            control.Delete(TorrelioJobType.Filter);
                            break;
                        case TorrelioJobEnum.EntryMdfe:
                            control.Delete(TorrelioJobType.EntryMDFe);
                            break;
                        case TorrelioJobEnum.MDFe:
                            control.Delete(TorrelioJobType.MDFe);
                            break;
                        case TorrelioJobEnum.EntryNfe:
                            control.Delete(TorrelioJobType.EntryNFe);
                            break;
                        case TorrelioJobEnum.EntryCte:
                            control.Delete(TorrelioJobType.EntryCTe);
                            break;
                        case TorrelioJobEnum.EntryCteOS:
                            control.Delete(TorrelioJobType.EntryCTeOS);
                            break;
                    }
                }
                else
                {
                    // Reached when an executor or thread is still attached; in that case the job
                    // is neither checked nor removed.
                    Utility.ShowMessageBox(
                        $"O Job selecionado não pode ser excluído. Verifique a sua dependência no executor", MessageEnum.Warning);
                }
            }
        }

        /// <summary>
        /// Edita o job selecionado
        /// </summary>
        public void EditData()
        {

            // Unlike AddData, editing branches on the selected job's stored kind rather than on
            // the control's job-type selection.
            TorrelioJobVO jobSelected = control.SelectedJob();

            // An empty selection shows a warning and returns, before any dialog is opened or any
            // collection is forced.
            if (jobSelected == null)
            {
                Utility.ShowMessageBox("Nenhum Job selecionado. Selecionar um Job antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            // Each case opens the dialog on the selected VO itself, updates it through the service
            // only on OK, and then passes it to control.Select. A kind with no case, such as
            // ReceiveEmail, only reaches the final GC.Collect.
            switch (jobSelected.kind)
            {
                // Forms and NFe share one dialog. The output connection type passed to it follows
                // the kind: NFe for NFe, Form otherwise.
                case (int)TorrelioJobType.Forms:
                case (int)TorrelioJobType.NFe:

                    // configura janela para edição
                    TORRELIOJobDialog nfeJob = new TORRELIOJobDialog(jobSelected.kind == (int)TorrelioJobType.NFe ? OutputConnectionEnum.NFe : OutputConnectionEnum.Form, jobSelected);
                    nfeJob.Job = jobSelected;

                    if (nfeJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // atualiza no banco de dados
                        service.UpdateTORRELIOJob(nfeJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                        control.Select(nfeJob.Job);
                    }
                    nfeJob.Dispose();
                    break;
                // DPS, FPS, Filter and MDFe edits all save with UpdateTORRELIOJob and the global
                // remote-print flag.
                case (int)TorrelioJobType.DPS:

                    // configura janela para edição
                    TORRELIODpsJobDialog dpsJob = new TORRELIODpsJobDialog();
                    dpsJob.Job = jobSelected;

                    if (dpsJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // atualiza no banco de dados
                        service.UpdateTORRELIOJob(dpsJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                        control.Select(dpsJob.Job);
                    }
                    dpsJob.Dispose();
                    break;
                case (int)TorrelioJobType.FPS:

                    // configura janela para edição
                    TORRELIOFpsJobDialog fpsJob = new TORRELIOFpsJobDialog();
                    fpsJob.Job = jobSelected;

                    if (fpsJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // atualiza no banco de dados
                        service.UpdateTORRELIOJob(fpsJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                        control.Select(fpsJob.Job);
                    }
                    fpsJob.Dispose();
                    break;
                case (int)TorrelioJobType.CTe:

                    // configura janela para edição
                    CTeJobDialog cteJob = new CTeJobDialog(OutputConnectionEnum.CTe, jobSelected);
                    cteJob.Job = jobSelected;

                    if (cteJob.ShowDialog(control) == DialogResult.OK)
                    {
                        service.UpdateTORRELIOJob(cteJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                        // After a CTe job is saved, UpdateColdMetadata is called with the same VO.
                        // This extra step exists only for CTe, both here and in DuplicateData and
                        // ConvertCTe's sibling path.
                        Utility.UpdateColdMetadata((TorrelioCteJobVO)cteJob.Job);
                        control.Select(cteJob.Job);
                    }
                    cteJob.Dispose();
                    break;
                case (int)TorrelioJobType.Filter:

                    // configura janela para edição
                    TORRELIOFilterJobDialog filterJob = new TORRELIOFilterJobDialog();
                    filterJob.Job = jobSelected;

                    if (filterJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // atualiza no banco de dados
                        service.UpdateTORRELIOJob(filterJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                        control.Select(filterJob.Job);
                    }
                    filterJob.Dispose();
                    break;

                case (int)TorrelioJobType.MDFe:
                    // configura janela para edição
                    MDFeJobDialog mdfeJob = new MDFeJobDialog();
                    mdfeJob.Job = jobSelected;

                    if (mdfeJob.ShowDialog(control) == DialogResult.OK)
                    {
                        // atualiza no banco de dados
                        service.UpdateTORRELIOJob(mdfeJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                        control.Select(mdfeJob.Job);
                    }
                    mdfeJob.Dispose();
                    break;

                case (int)TorrelioJobType.EntryMDFe:
                    // The entry kinds are wrapped in try/catch. A failed cast of the selected VO,
                    // a dialog error or a service error is shown through ShowError instead of
                    // leaving the method, so GC.Collect still runs afterwards.
                    try
                    {
                        // configura janela para edição
                        TORRELIOEntryMDFeJobDialog entryMDFeJob = new TORRELIOEntryMDFeJobDialog();
                        // The cast requires the selected VO to be a TorrelioEntryMDFeJobVO; the
                        // catch below turns an InvalidCastException into an error message.
                        entryMDFeJob.Job = (TorrelioEntryMDFeJobVO)jobSelected;

                        if (entryMDFeJob.ShowDialog(control) == DialogResult.OK)
                        {
                            // atualiza no banco de dados
                            service.UpdateTorrelioEntryMDFeJob(entryMDFeJob.Job);
                            control.Select(entryMDFeJob.Job);
                        }
                        entryMDFeJob.Dispose();
                    }
                    catch (Exception err)
                    {
                        Utility.ShowError(err.Message);
                    }
                    break;
                case (int)TorrelioJobType.EntryNFe:

                    // Entry NFe, CTe and CTeOS are saved with UpdateTorrelioEntryJob and follow
                    // the same guarded pattern as the entry MDFe case.
                    try
                    {
                        // configura janela para edição
                        TORRELIOEntryNFeJobDialog entryNFeJob = new TORRELIOEntryNFeJobDialog();
                        entryNFeJob.Job = (TorrelioEntryNFeJobVO)jobSelected;

                        if (entryNFeJob.ShowDialog(control) == DialogResult.OK)
                        {
                            // atualiza no banco de dados
                            service.UpdateTorrelioEntryJob(entryNFeJob.Job);
                            control.Select(entryNFeJob.Job);
                        }
                        entryNFeJob.Dispose();
                    }
                    catch (Exception err)
                    {

                        Utility.ShowError(err.Message);
                    }

                    break;

                case (int)TorrelioJobType.EntryCTe:

                    try
                    {
                        // configura janela para edição
                        TORRELIOEntryCTeJobDialog entryCTeJob = new TORRELIOEntryCTeJobDialog();
                        entryCTeJob.Job = (TorrelioEntryCTeJobVO)jobSelected;

                        if (entryCTeJob.ShowDialog(control) == DialogResult.OK)
                        {
                            // atualiza no banco de dados
                            service.UpdateTorrelioEntryJob(entryCTeJob.Job);
                            control.Select(entryCTeJob.Job);
                        }
                        entryCTeJob.Dispose();
                    }
                    catch (Exception err)
                    {

                        Utility.ShowError(err.Message);
                    }

                    break;

                case (int)TorrelioJobType.EntryCTeOS:

                    try
                    {
                        // configura janela para edição
                        TORRELIOEntryCTeOSJobDialog entryCTeOSJob = new TORRELIOEntryCTeOSJobDialog();
                        entryCTeOSJob.Job = (TorrelioEntryCTeOSJobVO)jobSelected;

                        if (entryCTeOSJob.ShowDialog(control) == DialogResult.OK)
                        {
                            // atualiza no banco de dados
                            service.UpdateTorrelioEntryJob(entryCTeOSJob.Job);
                            control.Select(entryCTeOSJob.Job);
                        }
                        entryCTeOSJob.Dispose();
                    }
                    catch (Exception err)
                    {

                        Utility.ShowError(err.Message);
                    }

                    break;
            }
            // Runs after every branch, including kinds without a case. No RefreshAll happens here;
            // a saved job is only passed to control.Select.
            GC.Collect();
        }

        /// <summary>
        /// Duplica o job selecionado
        /// </summary>
        public void DuplicateData()
        {

            // Duplication takes one of three routes by kind. NFe, CTe and MDFe go to
            // TORRELIOJobDuplicateDialog, and the four entry kinds go to
            // TORRELIOJobEntryDuplicateDialog. The rest are reset in place and saved as a new job
            // through their edit dialog.
            TorrelioJobVO jobSelected = control.SelectedJob();

            if (jobSelected == null)
            {
                Utility.ShowMessageBox("Nenhum Job selecionado. Selecionar um Job antes de solicitar a duplicação", MessageEnum.Warning);
                return;
            }

            if (jobSelected.kind.IsIn((int)TorrelioJobType.NFe, (int)TorrelioJobType.CTe, (int)TorrelioJobType.MDFe))
            {
                // Jobs of these kinds fed by a spool input are refused before any dialog opens.
                // InputConnection must be present here, because its kind is read directly.
                if (jobSelected.InputConnection.kind == (int)InputConnectionType.SpoolInput)
                {
                    Utility.ShowMessageBox("Não é possível duplicar jobs com entradas do tipo Spool.", MessageEnum.Warning);
                    return;
                }

                // The dialog's result is not checked. The control is reloaded whatever the user
                // chose, then the dialog is disposed.
                TORRELIOJobDuplicateDialog dialog = new TORRELIOJobDuplicateDialog(jobSelected);
                dialog.ShowDialog(control);
                control.RefreshAll();
                dialog.Dispose();
            }
            else if (jobSelected.kind.IsIn((int)TorrelioJobType.EntryMDFe, (int)TorrelioJobType.EntryNFe,
                (int)TorrelioJobType.EntryCTe, (int)TorrelioJobType.EntryCTeOS))
            {
                // Entry kinds follow the same pattern with the entry duplicate dialog.
                TORRELIOJobEntryDuplicateDialog dialog = new TORRELIOJobEntryDuplicateDialog(jobSelected);
                dialog.ShowDialog(control);
                control.RefreshAll();
                dialog.Dispose();
            }
            else
            {
                // Filter jobs have no duplication path and stop with an informational message; the
                // VO has not been changed yet at this point.
                if (jobSelected.kind == (int)TorrelioJobType.Filter)
                {
                    Utility.ShowMessageBox("Este tipo de job não possui duplicação implementada.", MessageEnum.Information);
                    return;
                }

                jobSelected.id = -1; // É jobs diferentes, por isso tem que ser resetado o id.
                jobSelected.InputConnection = null; // Por default é setado a Spool como conexão
                jobSelected.TORRELIOLinkComponent = null; // Existe uma FK no banco, por isso tem que ser null
                // JobKey and jobName are blanked, so the copy starts in the dialog with no key and
                // no name.
                jobSelected.JobKey = string.Empty;
                jobSelected.jobName = string.Empty;
                // Each type test clears one field when the VO has that type.
                // RemotePrintPackageGenerated becomes false, EventsJobKey becomes empty for NFe,
                // CTe and MDFe VOs, and InputConnectionToERPFiles becomes null for entry VOs.
                if (jobSelected is TORRELIOEletronicJobVO)
                    ((TORRELIOEletronicJobVO)jobSelected).RemotePrintPackageGenerated = false;
                if (jobSelected is TorrelioNfeJobVO)
                    ((TorrelioNfeJobVO)jobSelected).EventsJobKey = string.Empty;
                if (jobSelected is TorrelioCteJobVO)
                    ((TorrelioCteJobVO)jobSelected).EventsJobKey = string.Empty;
                if (jobSelected is TorrelioMDFeJobVO)
                    ((TorrelioMDFeJobVO)jobSelected).EventsJobKey = string.Empty;
                if (jobSelected is TorrelioEntryJobVO)
                    ((TorrelioEntryJobVO)jobSelected).InputConnectionToERPFiles = null;

                // All of these resets are made on the selected object itself. Each case below
                // passes that same object to its dialog and saves it with an Insert call only when
                // the dialog returns OK.
                switch (jobSelected.kind)
                {
                    case (int)TorrelioJobType.Forms:
                    case (int)TorrelioJobType.NFe:
                        // configura janela para edição
                        TORRELIOJobDialog nfeJob = new TORRELIOJobDialog(jobSelected.kind == (int)TorrelioJobType.NFe ? OutputConnectionEnum.NFe : OutputConnectionEnum.Form, jobSelected);
                        nfeJob.Job = jobSelected;

                        // Saving a duplicate uses InsertTorrelioJob instead of UpdateTORRELIOJob.
                        // RefreshAll then reloads the lists instead of selecting a row.
                        if (nfeJob.ShowDialog(control) == DialogResult.OK)
                        {
                            // atualiza no banco de dados
                            service.InsertTorrelioJob(nfeJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                            control.RefreshAll();
                        }
                        nfeJob.Dispose();
                        break;
                    case (int)TorrelioJobType.DPS:

                        // configura janela para edição
                        TORRELIODpsJobDialog dpsJob = new TORRELIODpsJobDialog();
                        dpsJob.Job = jobSelected;

                        if (dpsJob.ShowDialog(control) == DialogResult.OK)
                        {
                            // atualiza no banco de dados
                            service.InsertTorrelioJob(dpsJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                            control.RefreshAll();
                        }
                        dpsJob.Dispose();
                        break;
                    case (int)TorrelioJobType.FPS:

                        // configura janela para edição
                        TORRELIOFpsJobDialog fpsJob = new TORRELIOFpsJobDialog();
                        fpsJob.Job = jobSelected;

                        if (fpsJob.ShowDialog(control) == DialogResult.OK)
                        {
                            // atualiza no banco de dados
                            service.InsertTorrelioJob(fpsJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                            control.RefreshAll();
                        }
                        fpsJob.Dispose();
                        break;
                    case (int)TorrelioJobType.CTe:

                        // configura janela para edição
                        CTeJobDialog cteJob = new CTeJobDialog(OutputConnectionEnum.CTe, jobSelected);

                        cteJob.Job = jobSelected;

                        if (cteJob.ShowDialog(control) == DialogResult.OK)
                        {
                            // atualiza no banco de dados
                            service.InsertTorrelioJob(cteJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                            Utility.UpdateColdMetadata((TorrelioCteJobVO)cteJob.Job);
                            control.RefreshAll();
                        }
                        cteJob.Dispose();
                        break;

                    case (int)TorrelioJobType.MDFe:
                        // configura janela para edição
                        MDFeJobDialog mdfeJob = new MDFeJobDialog();
                        mdfeJob.Job = jobSelected;

                        if (mdfeJob.ShowDialog(control) == DialogResult.OK)
                        {
                            // atualiza no banco de dados
                            service.InsertTorrelioJob(mdfeJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                            control.RefreshAll();
                        }
                        mdfeJob.Dispose();
                        break;

                    case (int)TorrelioJobType.EntryMDFe:

                        // configura janela para edição
                        TORRELIOEntryMDFeJobDialog entryMDFeJob = new TORRELIOEntryMDFeJobDialog();
                        entryMDFeJob.Job = (TorrelioEntryMDFeJobVO)jobSelected;

                        if (entryMDFeJob.ShowDialog(control) == DialogResult.OK)
                        {
                            // atualiza no banco de dados
                            service.InsertTorrelioEntryMDFeJob(entryMDFeJob.Job);
                            control.RefreshAll();
                        }
                        entryMDFeJob.Dispose();
                        break;
                    case (int)TorrelioJobType.EntryNFe:

                        // configura janela para edição
                        TORRELIOEntryNFeJobDialog entryNFeJob = new TORRELIOEntryNFeJobDialog();
                        ((TorrelioEntryNFeJobVO)jobSelected).XMLConfig.EmailAccount = -1; //Devido a remoção dos dados na Tab Email, tem que ser resetados o id
                        entryNFeJob.Job = (TorrelioEntryNFeJobVO)jobSelected;

                        if (entryNFeJob.ShowDialog(control) == DialogResult.OK)
                        {
                            // atualiza no banco de dados
                            service.InsertTorrelioEntryJob(entryNFeJob.Job);
                            control.RefreshAll();
                        }
                        entryNFeJob.Dispose();
                        break;

                    case (int)TorrelioJobType.EntryCTe:

                        // configura janela para edição
                        TORRELIOEntryCTeJobDialog entryCTeJob = new TORRELIOEntryCTeJobDialog();
                        ((TorrelioEntryCTeJobVO)jobSelected).XMLConfig.EmailAccount = -1; //Devido a remoção dos dados na Tab Email, tem que ser resetados o id
                        entryCTeJob.Job = (TorrelioEntryCTeJobVO)jobSelected;

                        if (entryCTeJob.ShowDialog(control) == DialogResult.OK)
                        {
                            // atualiza no banco de dados
                            service.InsertTorrelioEntryJob(entryCTeJob.Job);
                            control.RefreshAll();
                        }
                        entryCTeJob.Dispose();
                        break;

                    case (int)TorrelioJobType.EntryCTeOS:

                        // configura janela para edição
                        TORRELIOEntryCTeOSJobDialog entryCTeOSJob = new TORRELIOEntryCTeOSJobDialog();
                        ((TorrelioEntryCTeOSJobVO)jobSelected).XMLConfig.EmailAccount = -1; //Devido a remoção dos dados na Tab Email, tem que ser resetados o id
                        entryCTeOSJob.Job = (TorrelioEntryCTeOSJobVO)jobSelected;

                        if (entryCTeOSJob.ShowDialog(control) == DialogResult.OK)
                        {
                            // atualiza no banco de dados
                            service.InsertTorrelioEntryJob(entryCTeOSJob.Job);
                            control.RefreshAll();
                        }
                        entryCTeOSJob.Dispose();
                        break;
                }
            }
            // Clearing the local reference drops this method's hold on the VO before the forced
            // collection.
            jobSelected = null;
            GC.Collect();
        }

        /// <summary>
        /// Atualiza o datagrid de colunas de saida dos formulários
        /// </summary>
        public void UpdateFormsData()
        {
        }

        /// <summary>
        /// Controla o componente de jobs
        /// </summary>
        /// <returns>Componente Windows Forms</returns>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            // Each call builds a fresh TORRELIOJobControl and replaces the stored one. Every
            // action of this class works on the most recently returned control, and calling any
            // action before GetControl dereferences a null field.
            control = new TORRELIOJobControl();
            return control;
        }

        /// <summary>
        /// Descreve a função desta tela
        /// </summary>
        /// <returns>Descrição</returns>
        public string Description()
        {
            // Fixed description text for this tab.
            return "Cadastramento dos jobs de execução";
        }
        /// <summary>
        /// Descreve de forma resumida a finalidade dos botões desta aba
        /// </summary>
        /// <returns></returns>
        public MainToolTipMessage GetToolTipMessage()
        {
            // One tooltip text per toolbar action of this tab, including the CTe 2.00 conversion
            // and emission point actions that match ConvertCTe and CreateEmissionPoint.
            return new MainToolTipMessage()
            {
                Add = "Adicionar um novo Job de trabalho",
                Duplicate = "Duplicar o Job de trabalho selecionado",
                Edit = "Editar o Job de trabalho selecionado",
                Remove = "Remover o Job de trabalho selecionado",
                ConvertCTe = "Duplicar o job CTe selecionado para a versão 2.00",
                CreateEmissionPoint = "Criar um Ponto Emissor a partir do Job de trabalho selecionado"
            };
        }

        /// <summary>
        /// Define se um determinado botão desta aba estará habilitado por padrão
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // Only CreateEmissionPoint is set here; every other property of ActionButtonEnabled
            // keeps its default value.
            return new ActionButtonEnabled()
            {
                CreateEmissionPoint = true
            };
        }

        /// <summary>
        /// Verifica sincronia entre a lista de Connector Instance quando a mesma é disparada a partir da Main.cs
        /// </summary>
        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        /// <summary>
        /// Converte um Job CTe em um job CTe 2.00
        /// </summary>
        public void ConvertCTe()
        {
            // There is no null check here. A null selection fails the type test below and ends in
            // the warning to select a CTe job.
            TorrelioJobVO jobSelected = control.SelectedJob();


            if (jobSelected is TorrelioCteJobVO)
            {
                var sourceJobCTe = jobSelected as JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO;

                var newJobCTe = new JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO();

                // This flag decides in FillJobCTe200 whether the input connection and job keys are
                // carried over or cleared. A null InputConnection counts as not database input.
                bool isDbInput = sourceJobCTe.InputConnection != null && sourceJobCTe.InputConnection.kind == (int)InputConnectionType.DataBaseInput;

                // The dialog works on the clone returned by FillJobCTe200, not on the selected
                // job, whose id is still used afterwards as the permission source.
                newJobCTe = FillJobCTe200(sourceJobCTe, isDbInput);

                CTeJobDialog cteJob = new CTeJobDialog(OutputConnectionEnum.CTe, newJobCTe);
                cteJob.Job = newJobCTe;
                // On OK the steps run in this order: insert the new job, point each of its
                // formularies at it, call UpdateTORRELIOJob with those links, then copy the source
                // job's user permissions to newJobCTe.id. On cancel nothing is saved and no
                // message is shown.
                if (cteJob.ShowDialog(control) == DialogResult.OK)
                {
                    // atualiza no banco de dados
                    service.InsertTorrelioJob(cteJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);
                    // adiciona o formulário gerado a nova conexão
                    foreach (var formulary in ((TorrelioJobVO)cteJob.Job).Formulary)
                    {
                        // The links are set only after the insert, so each formulary refers to the
                        // job as it stands once inserted; the update call below is made with the
                        // job carrying those links.
                        formulary.TorrelioJob = cteJob.Job;
                    }

                    service.UpdateTORRELIOJob(cteJob.Job, GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint);

                    //Recuperar as permissões de acesso do usuário no job antigo e associar as mesmas ao novo
                    _userService.ClonePermissions(sourceJobCTe.id, newJobCTe.id);
                    // Shown only after ClonePermissions returns. An exception from any earlier
                    // step propagates out of ConvertCTe with no message here.
                    Utility.ShowInformation("O job foi criado e as permissões replicadas com sucesso");
                }
            }
            else
            {
                Utility.ShowMessageBox(
                       $"Selecione um job CTe para conversão", MessageEnum.Warning);
            }

        }

        /// <summary>
        /// Starts from Clone of the source job, then overrides the fields that must differ for the
        /// CTe 2.00 job; the source object is only read.
        /// </summary>
        private TorrelioCteJobVO FillJobCTe200(JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO jobCTe, bool isDbInput)
        {
            var newJobCTe = (JalvaTec.Services.Business.TorrelioJob.TorrelioCteJobVO)jobCTe.Clone();
            // An id of -1 marks the copy as new, so InsertTorrelioJob creates a row instead of
            // overwriting the source job.
            newJobCTe.id = -1;
            // The suffix is added whatever the input type, so "Frete" becomes "Frete_200".
            newJobCTe.jobName += "_200";
            // The link component is cleared, as in DuplicateData, so the copy is not tied to the
            // source job's component.
            newJobCTe.TORRELIOLinkComponent = null;
            // FileIntegration, Integration and SVCConnection are assigned straight from the source
            // job, overriding whatever Clone put in these properties.
            newJobCTe.FileIntegration = jobCTe.FileIntegration;
            newJobCTe.Integration = jobCTe.Integration;
            // Only a database input connection survives the conversion; any other input type
            // leaves the new job with no input connection.
            newJobCTe.InputConnection = isDbInput ? newJobCTe.InputConnection : null;
            // Both event flags are forced on for the new job, regardless of the source job's
            // settings.
            newJobCTe.IntegrateCancEventsAsCanc = true;
            newJobCTe.DontIntegrateEventsCstats = true;
            newJobCTe.SVCConnection = jobCTe.SVCConnection;
            newJobCTe.EncodeCompressType = JobEncodeType.Unicode; // Na ausência de parametrização o GZIP é o tipo de compressão aplicado.
            // With database input the key gets the suffix, so "ABC" becomes "ABC_200"; otherwise
            // the key is emptied. The compound assignment inside the conditional writes the
            // suffixed value before the next line reads it.
            newJobCTe.JobKey = isDbInput ? newJobCTe.JobKey += "_200" : string.Empty;
            // With database input, a blank events key is built from the already suffixed JobKey,
            // giving "ABC_200_evt_200" for a job key of "ABC". A set key such as "EVT" becomes
            // "EVT_200". Without database input the events key is empty.
            newJobCTe.EventsJobKey = isDbInput ? string.IsNullOrWhiteSpace(newJobCTe.EventsJobKey) ? $"{newJobCTe.JobKey}_evt_200" : newJobCTe.EventsJobKey += "_200" : string.Empty;
            // The events executor and thread are cleared, so the copy starts with no execution
            // links; RemoveData checks ThreadTORRELIOJob, so such a job passes its dependency
            // test.
            newJobCTe.EventsExecutor = null;
            newJobCTe.ThreadTORRELIOJob = null;
            return newJobCTe;
        }

        public void CreateEmissionPoint()
        {
            // Steps: require a selection, restrict it to NFe, CTe and MDFe, load the datacenter
            // configuration, validate, then ask for the emission point details and create the
            // point only on OK.
            TorrelioJobVO jobSelected = control.SelectedJob();

            if (jobSelected == null)
            {
                Utility.ShowMessageBox("Nenhum Job selecionado. Selecionar um Job antes de solicitar a criação do Ponto Emissor", MessageEnum.Warning);
                return;
            }

            // Only NFe, CTe and MDFe jobs pass. Validate depends on this, because its per-kind
            // checks cover just these three kinds.
            if (!jobSelected.kind.IsEqualsAny((int)TorrelioJobType.NFe, (int)TorrelioJobType.CTe, (int)TorrelioJobType.MDFe))
            {
                Utility.ShowMessageBox("A criação de Pontos Emissores a partir de um Job sóa está disponível para os Jobs NF-e, CT-e e MDF-e", MessageEnum.Warning);
                return;
            }

            // A missing datacenter configuration is not handled here; Validate rejects a null
            // value with its own message.
            var databaseConnectionDC = _configService.GetConfig<ConfigDatacenterVO>(ParametersType.ParametersDatacenter);

            if (Validate(jobSelected, databaseConnectionDC))
            {
                // The dialog receives the job and the configuration, and its Model is what gets
                // sent to the datacenter service on OK.
                EmissionPointCreatorDialog dialog = new EmissionPointCreatorDialog(jobSelected, databaseConnectionDC);

                // Cancel leaves the datacenter untouched; nothing is created.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    _datacenterService.CreateEmissionPoint(databaseConnectionDC, dialog.Model);
                }
            }
        }

        /// <summary>
        /// Runs its checks in a fixed order and stops at the first failure with a warning box and
        /// false. The order is: configuration present, JobKey set, events key set, JobKey not used
        /// by an emission point, events key not used, formularies present.
        /// </summary>
        private bool Validate(TorrelioJobVO job, ConfigDatacenterVO databaseConnectionDC)
        {
            if (databaseConnectionDC == null)
            {
                MessageBox.Show("A conexão com a base de Configuração do Datacenter não foi configurada.", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // A null, empty or whitespace-only JobKey fails here, before any datacenter lookup.
            if (string.IsNullOrWhiteSpace(job.JobKey))
            {
                MessageBox.Show("O job não possui JobKey configurado", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // hasEvents and hasFormulary stay false for any kind without a case, so such a job
            // fails at the events key check.
            bool hasEvents = false;
            bool hasFormulary = false;
            string eventsJobkey = string.Empty;

            switch ((TorrelioJobType)job.kind)
            {
                // Formulary presence is judged differently per kind: NFe needs a non-empty
                // Formulary list, CTe a non-null FormularyCTe, and MDFe a non-null
                // PortraitFormularyMDFe.
                case TorrelioJobType.NFe:
                    eventsJobkey = ((TorrelioNfeJobVO)job).EventsJobKey;
                    hasEvents = !string.IsNullOrWhiteSpace(eventsJobkey);
                    // A null list makes Formulary?.Count null, and null > 0 is false, so a null
                    // list counts as having no formulary.
                    hasFormulary = ((TorrelioNfeJobVO)job).Formulary?.Count > 0;
                    break;
                case TorrelioJobType.CTe:
                    eventsJobkey = ((TorrelioCteJobVO)job).EventsJobKey;
                    hasEvents = !string.IsNullOrWhiteSpace(eventsJobkey);
                    hasFormulary = ((TorrelioCteJobVO)job).FormularyCTe != null;
                    break;
                case TorrelioJobType.MDFe:
                    eventsJobkey = ((TorrelioMDFeJobVO)job).EventsJobKey;
                    hasEvents = !string.IsNullOrWhiteSpace(eventsJobkey);
                    hasFormulary = ((TorrelioMDFeJobVO)job).PortraitFormularyMDFe != null;
                    break;
                default:
                    break;
            }

            if (!hasEvents)
            {
                MessageBox.Show("O job não possui JobKey de eventos configurado", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Both keys are looked up in the datacenter; either one already used by an emission
            // point blocks creation.
            if (_datacenterService.HasEmissionPointWithJobKey(databaseConnectionDC, job.JobKey))
            {
                MessageBox.Show("O jobkey do Job já está em uso por um Ponto Emissor do Datacenter", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (_datacenterService.HasEmissionPointWithJobKey(databaseConnectionDC, eventsJobkey))
            {
                MessageBox.Show("O jobkey de eventos do Job já está em uso por um Ponto Emissor do Datacenter", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Checked last, so a job without formularies still triggers both datacenter lookups
            // before being rejected.
            if (!hasFormulary)
            {
                MessageBox.Show("O job não possui formulários configurados", "Atenção!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Every check passed, and CreateEmissionPoint may open its dialog.
            return true;
        }
    }

}
