/*
 * Links the technical manager tab to the settings screen's add, edit and remove actions.
 * GetControl creates the grid control and keeps it. Each action reads the grid's selection, runs
 * TechnicalManagerDialog, writes through the technical manager service and calls RefreshAll so the
 * grid shows the saved state. GetControl must run before any action, because _control stays null
 * until then. Duplication only shows a warning, and the emission point, sync, forms update and
 * CT-e conversion entries throw NotSupportedException.
 */
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.Services.Business.TechnicalManager;
using JalvaTec.eForms.VO.Enterprise;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalvaTec.eForms.Connector.Settings.Controls.TechnicalManager
{
    #pragma warning disable 1591

    public class TechnicalManagerDataManager : ITabDataManager
    {
        private TechnicalManagerControl _control = null;
        /// <summary>
        /// Set when the manager is constructed, from the same factory and service key the control
        /// uses.
        /// </summary>
        private ITechnicalManagerService _service = (ITechnicalManagerService)((JalvaTec.Core.Service.AbstractServiceFactory)JalvaTec.Connector.Settings.Main.ConnectorMain.Instance.Factory).GetService(JalvaTec.Services.Business.ServiceConst.TechnicalManagerService);

        public void AddData()
        {
            TechnicalManagerDialog td = new TechnicalManagerDialog();
            if (td.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // A dialog result with an Id below 1, such as 0, is stored as a new record, and
                // any higher Id updates the existing one.
                if (td.TechnicalManager.Id < 1)
                {
                    this._service.AddTechnicalManagers(td.TechnicalManager, td.Enterprises);
                }
                else
                {
                    this._service.SetTechnicalManager(td.TechnicalManager, td.Enterprises);
                }
                // The grid is refreshed only after an OK result; a cancelled dialog leaves it as
                // it was.
                _control.RefreshAll();
            }
        }

        public void EditData()
        {
            // A null result means no row is selected, so a warning is shown and no dialog opens.
            eForms.VO.TechnicalManager.TechnicalManagerVO tech = this._control.SelectedTechnicalManager();
            if (tech == null)
            {
                Utility.ShowMessageBox("Nenhum responsável técnico selecionado. Selecionar um responsável técnico antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            // The record's current enterprises are loaded so the dialog opens with them, and the
            // dialog's list is passed back on save.
            List<EnterpriseVO> ents = _service.GetEnterprisesByTechnicalManager(tech.Id);
            TechnicalManagerDialog td = new TechnicalManagerDialog(tech, ents, true);
            if (td.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this._service.SetTechnicalManager(td.TechnicalManager, td.Enterprises);
                this._control.RefreshAll();
            }
        }

        public void RemoveData()
        {
            eForms.VO.TechnicalManager.TechnicalManagerVO tech = this._control.SelectedTechnicalManager();
            if (tech == null)
            {
                Utility.ShowMessageBox("Nenhum responsável técnico selecionado. Selecionar um responsável técnico antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }
            // Deletion happens only when the user answers Yes, and any other answer leaves the
            // data unchanged.
            if (Utility.ShowQuestion("Deseja remover o responsável técnico selecionado?") == DialogResult.Yes)
            {
                _service.RemoveTechnicalManager(tech.Id);
                _control.RefreshAll();
            }
        }

        public void CreateEmissionPoint()
        {
            // This action always throws for this tab, so callers must not offer it here.
            throw new NotSupportedException();
        }

        public string Description()
        {
            return "Cadastro de Responsáveis Técnicos";
        }

        public void DuplicateData()
        {
            // Only a warning is shown, and no record is copied.
            Utility.ShowMessageBox("Duplicação de registros não implementada para o cadastro de Responsáveis Técnicos!", MessageEnum.Warning);
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // A new instance is returned, so the buttons follow that type's default settings.
            return new ActionButtonEnabled();
        }

        public UserControl GetControl(JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum type = JalvaTec.Connector.Settings.Controls.Connection.OutputConnectionEnum.None, bool coldConpiledConnection = false)
        {
            // Each call builds a new control and replaces the kept reference, so later actions
            // refresh only the newest one.
            this._control = new TechnicalManagerControl();
            return _control;
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage
            {
                Add = "Criar uma nova configuração de responsáveis técnicos",
                Duplicate = "Duplicar a configuração de responsáveis técnicos",
                Edit = "Editar a configuração de responsáveis técnicos",
                Remove = "Remover a configuração de responsáveis técnicos"
            };
        }

        public void SyncConnnectorInstances()
        {
            throw new NotSupportedException();
        }

        public void UpdateFormsData()
        {
            throw new NotSupportedException();
        }

        public void ConvertCTe()
        {
            throw new NotSupportedException();
        }
    }

    #pragma warning restore 1591
}
