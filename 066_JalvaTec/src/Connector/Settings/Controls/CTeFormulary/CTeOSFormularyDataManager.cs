/*
 * Drives the CT-e OS formulary tab of the settings screen through the `ITabDataManager` contract.
 * `GetControl` creates the grid control and keeps it. The add, edit, duplicate and remove actions
 * then read that control's selection, run the formulary dialog, persist through the formulary
 * service and update the control. Those actions dereference the stored control, so `GetControl`
 * must have been called first. The conversion, emission-point, forms-update and sync operations
 * throw on every call.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business;
using Infragistics.Win.UltraWinGrid;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business.TorrelioJob;
using JalvaTec.Services.Util;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public class CTeOSFormularyDataManager : ITabDataManager
    {
        /// <summary>
        /// Both services are resolved when the manager is constructed, from the connector's shared
        /// factory.
        /// </summary>
        private IFormularyService _service = (IFormularyService)((JalvaTec.Core.Service.AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.Formulary);
        private ITorrelioJobService _jobService = (ITorrelioJobService)((JalvaTec.Core.Service.AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.TorrelioJob);
        /// <summary>
        /// Set only by `GetControl`; null until then.
        /// </summary>
        private CTeOSFormularyControl _control;


        public void AddData()
        {
            // A blank formulary is handed to the dialog, and the result is read back from
            // `dialog.Formulary` after OK.
            FormularyCTeOS cteos = new FormularyCTeOS();
            CTeOSFormularyDialog dialog = new CTeOSFormularyDialog();
            dialog.Formulary = cteos;
            if (dialog.ShowDialog(this._control) == DialogResult.OK)
            {
                this._service.AddCTeOSFormulary(dialog.Formulary);
                this._control.RefreshAll();
            }
        }

        public void RemoveData()
        {
            FormularyCTeOS cteos = this._control.SelectedFormularyCTeOS();
            if (cteos == null)
            {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }

            // The service removal runs before the grid row is deleted. If the service throws a
            // `BusinessException`, the row stays and the message is shown as a warning.
            if (Utility.ShowQuestion("Deseja remover o formulário selecionado?") == DialogResult.Yes)
            {
                try
                {
                    this._service.RemoveCTeOSFormulary(cteos);
                    this._control.Delete();
                }
                catch (BusinessException ex)
                {
                    JalvaTec.Connector.Settings.Util.Utility.ShowMessageBox(ex.Message, MessageEnum.Warning);
                }
            }
        }

        public void EditData()
        {
            FormularyCTeOS cteos = this._control.SelectedFormularyCTeOS();
            if (cteos == null)
            {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            CTeOSFormularyDialog dialog = new CTeOSFormularyDialog();
            dialog.Formulary = cteos;
            if (dialog.ShowDialog(this._control) == DialogResult.OK)
            {
                this._service.SetCTeOSFormulary(dialog.Formulary);
                // Only the selected row's name cell is updated here; the list is not rebuilt, so
                // the name filter is not reapplied to the edited row.
                this._control.Select(cteos);
                // With remote printing on, every job tied to the edited formulary id gets its
                // formulary documents refreshed.
                if (GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint)
                    _jobService.FindTorrelioJobByCTeFormularyId(dialog.Formulary.Id).ForEach((x) => { _jobService.UpdateFormulariesDocs(x); });
            }
        }

        public void DuplicateData()
        {
            FormularyCTeOS cteos = this._control.SelectedFormularyCTeOS();
            if (cteos == null)
            {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a duplicação", MessageEnum.Warning);
                return;
            }

            CTeOSFormularyDialog dialog = new CTeOSFormularyDialog();
            // Id -1 and an empty name turn the loaded record into a new one, which is then stored
            // through `AddCTeOSFormulary` rather than overwriting the original.
            cteos.Id = -1;
            cteos.Config.SettingsName = "";
            dialog.Formulary = cteos;
            if (dialog.ShowDialog(this._control) == DialogResult.OK)
            {
                this._service.AddCTeOSFormulary(dialog.Formulary);
                this._control.RefreshAll();
            }
        }

        /// <summary>
        /// Throws a plain `Exception` on every call.
        /// </summary>
        public void UpdateFormsData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Not supported for this tab; always throws.
        /// </summary>
        public void ConvertCTe()
        {
            throw new NotSupportedException();
        }

        public void CreateEmissionPoint()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Every call builds a fresh control and replaces the stored one, so later actions target
        /// the most recently returned control.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type,bool coldConpiledConnection=false)
        {
            this._control = new CTeOSFormularyControl();
            return this._control;
        }


        public string Description()
        {
            return "Cadastro de Formulários CTe OS";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage()
            {
                Add = "Criar uma nova configuração para os formulários CT-e OS",
                Duplicate = "Duplicar a configuração para os formulários CT-e OS",
                Edit = "Editar a configuração para os formulários CT-e OS",
                Remove = "Remover a configuração para os formulários CT-e OS"
            };
        }

        /// <summary>
        /// Returned with every property left at its default value.
        /// </summary>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled()
            {

            };
        }


        /// <summary>
        /// Throws a plain `Exception` on every call.
        /// </summary>
        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
