/*
 * Manages the MDF-e formulary tab of the connector settings, connecting its list control to the
 * formulary service. GetControl creates and stores the MDFeFormularyControl, and the add, edit,
 * duplicate and remove actions all use it, so GetControl has to be called before any of them. Add,
 * edit and duplicate each open an MDFeFormularyDialog bound to a FormularyMDFe and save through
 * the service only when the dialog returns OK. Removal asks for confirmation, deletes through the
 * service and then from the control, and shows any BusinessException as a warning.
 */
using System;
using JalvaTec.eForms.VO.Formularies;
using System.Windows.Forms;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.Connector.Settings.Controls.MDFeFormulary;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Connector.Settings.Controls.Formularies;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Core.Service;
using JalvaTec.Connector.Settings.Controls.MDFeFormulary.Protocol;
using JalvaTec.Connector.Settings.Exceptions;
using TORRELIO.Certificado.Sdk.Gerenciamento.Exceptions.ExceptionToken;
using TORRELIO.Certificado.Sdk.Gerenciamento.Exceptions;
using TORRELIO.Certificado.Sdk.Consulta.Exceptions;
using JalvaTec.Connector.Settings.Controls.Binding;
using JalvaTec.eForms.VO;
using JalvaTec.Connector.Settings.Reports.Viewer;
using JalvaTec.eForms.VO.EmissionNotes.MDFe;
using JalvaTec.eForms.New.Core.Business.Model.NFe.Migration;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Formulary.Book;
using JalvaTec.Services.Business.EmissionNotes.MDFe;
using JalvaTec.eForms.VO.EmissionNotes;
using JalvaTec.eForms.VO.EmissionPoint;
using JalvaTec.eForms.New.Core.Business;

namespace JalvaTec.Connector.Settings.Controls.MDFeFormulary
{
    public class MDFeFormularyDataManager : ITabDataManager
    {
        /// <summary>
        /// Assigned only in GetControl; every action method dereferences it without a null check.
        /// </summary>
        private MDFeFormularyControl _control;
        /// <summary>
        /// Both services are resolved from the ConnectorMain factory when the manager is
        /// constructed; the job service is only used by EditData for remote printing.
        /// </summary>
        private ITorrelioJobService _jobService = (ITorrelioJobService)ConnectorMain.Instance.Factory.GetService(ServiceConst.TorrelioJob);
        IFormularyService _service = (IFormularyService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Formulary);

        /// <summary>
        /// Starts from an empty FormularyMDFe. Only an OK result stores it, and RefreshAll reloads
        /// the list so the new row shows up; Cancel stores nothing.
        /// </summary>
        public void AddData()
        {
            FormularyMDFe pl = new FormularyMDFe();
            MDFeFormularyDialog diag = new MDFeFormularyDialog();
            diag.Formulary = pl;
            if (diag.ShowDialog(_control) == DialogResult.OK)
            {
                _service.AddMDFeFormulary(diag.Formulary);
                _control.RefreshAll();
            }
        }

        public void RemoveData()
        {
            var pl = _control.SelectedFormularyMDFe();

            // A missing selection only raises a warning and returns before any dialog or
            // confirmation opens.
            if (pl == null)
            {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }

            if (Utility.ShowQuestion("Deseja remover o formulário selecionado?") == DialogResult.Yes)
            {
                // The service removal runs before the control's Delete, so the row leaves the grid
                // only if the service call did not throw; after a BusinessException the row stays
                // and the exception message is shown as a warning.
                try
                {
                    _service.RemoveMDFeFormulary(pl);
                    _control.Delete();
                }
                catch (JalvaTec.eForms.VO.BusinessException ex)
                {
                    Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }
            }
        }

        public void EditData()
        {
            var pl = _control.SelectedFormularyMDFe();

            if (pl == null)
            {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            MDFeFormularyDialog diag = new MDFeFormularyDialog();
            diag.Formulary = pl;
            if (diag.ShowDialog(_control) == DialogResult.OK)
            {
                // The edited formulary is saved and then reselected in the control; the list is
                // not reloaded here.
                _service.SetMDFeFormulary(diag.Formulary);

                _control.Select(pl);

                // Only when remote printing is enabled: every job returned for the saved
                // formulary's Id gets UpdateFormulariesDocs, so those jobs carry the edited
                // formulary documents.
                if (Services.Util.GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint)
                    _jobService.FindTorrelioJobByMdfeFormularyId(diag.Formulary.Id).ForEach(x => _jobService.UpdateFormulariesDocs(x));
            }
        }

        /// <summary>
        /// Uses the selected formulary as a template for a new record saved through
        /// AddMDFeFormulary.
        /// </summary>
        public void DuplicateData()
        {
            var pl = _control.SelectedFormularyMDFe();

            if (pl == null)
            {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a duplicação", MessageEnum.Warning);
                return;
            }

            MDFeFormularyDialog diag = new MDFeFormularyDialog();
            // Setting Id to -1 and blanking SettingsName makes the dialog start as an unnamed
            // copy. These assignments change the selected object itself before the dialog opens,
            // whatever the result.
            pl.Id = -1;
            pl.SettingsName = "";
            diag.Formulary = pl;
            if (diag.ShowDialog(_control) == DialogResult.OK)
            {
                _service.AddMDFeFormulary(diag.Formulary);
                _control.RefreshAll();
            }
        }

        public void UpdateFormsData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ConvertCTe()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        public void CreateEmissionPoint()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Every call builds a new control and replaces the stored reference, so later actions work
        /// on the most recently returned control.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, Boolean coldConpiledConnection = false)
        {
            _control = new MDFeFormularyControl();
            return _control;
        }

        public string Description()
        {
            return ("Cadastro de Formulários MDF-e");
        }

        /// <summary>
        /// Supplies the Portuguese tooltip texts for the four action buttons.
        /// </summary>
        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage()
            {
                Add = "Criar uma nova configuração para os formulários MDF-e",
                Duplicate = "Duplicar a configuração para os formulários MDF-e",
                Edit = "Editar a configuração para os formulários MDF-e",
                Remove = "Remover a configuração para os formulários MDF-e"
            };
        }

        /// <summary>
        /// Returns a default ActionButtonEnabled with none of its properties set.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return (new ActionButtonEnabled());
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
