/*
 * Drives the dynamic-field definitions tab: it builds the grid control and runs add, edit and
 * remove through a definition dialog and the dynamic-field service, refreshing the grid after each
 * change. GetControl must run before the other actions, because they read the grid it stores in
 * _control, and each call replaces that control. The duplicate, forms-update, CTe conversion,
 * emission-point and sync actions throw, and GetActionButtonEnabled turns the duplicate button
 * off.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects;
using JalvaTec.eForms.VO;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.DynamicField;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;

namespace JalvaTec.Connector.Settings.Controls.General
{
    class DynamicFieldDataManager : ITabDataManager
    {

        /// <summary>
        /// Resolved once per manager instance from the service factory when the manager is created.
        /// </summary>
        private IDynamicFieldService _service = (IDynamicFieldService)ConnectorServiceFactory.Instance.GetService(ServiceConst.DynamicField);
        private DynamicFieldDefinitionControl _control;

        public void AddData()
        {
            // A new, empty definition is handed to the dialog; nothing is inserted and the grid is
            // not refreshed unless the dialog returns OK.
            DynamicFields definition = new DynamicFields();

            DynamicFieldDefinitionDialog dialog = new DynamicFieldDefinitionDialog();
            dialog.Definition = definition;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                _service.InsertDynamicField(dialog.Definition);
                _control.RefreshAll();
            }
        }

        public void RemoveData()
        {
            // Null when no grid row is selected; otherwise the definition is fetched from the
            // service by the selected row's id.
            DynamicFields definition = _control.GetSelectedDefinition();

            if (definition == null)
            {
                Utility.ShowError("Nenhum item selecionado. Selecionar um item antes de solicitar a exclusão");
                return;
            }

            // Only a Yes answer deletes. A BusinessException from the service is shown as an
            // error, and since it skips RefreshAll the grid keeps its current rows.
            if (Utility.ShowQuestion("Deseja remover este item: " + definition.Name) == DialogResult.Yes)
            {
                try
                {
                    _service.RemoveDynamicField(definition.ID);
                    _control.RefreshAll();
                }
                catch (BusinessException ex)
                {
                    Utility.ShowError(ex.Message);
                }
            }
        }

        public void EditData()
        {
            DynamicFields definition = _control.GetSelectedDefinition();

            if (definition == null)
            {
                Utility.ShowError("Nenhum item selecionado. Selecionar um item antes de solicitar a edição");
                return;
            }

            DynamicFieldDefinitionDialog dialog = new DynamicFieldDefinitionDialog();
            dialog.Definition = definition;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Saves the same definition object that was handed to the dialog, so the update
                // carries whatever values the dialog left on it.
                _service.UpdateDynamicField(definition);
                _control.RefreshAll();
            }
        }

        public void DuplicateData()
        {
            throw new Exception("The method or operation is not implemented.");
        }


        public void UpdateFormsData()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void ConvertCTe()
        {
            throw new NotImplementedException();
        }

        public void CreateEmissionPoint()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both parameters are ignored. Every call builds a new control, which loads its rows in
        /// its own constructor, and later add, edit and remove calls work on that newest control.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            _control = new DynamicFieldDefinitionControl();

            return _control;
        }

        public string Description()
        {
            return "Cadastramento de definições de campos dinâmicos";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            MainToolTipMessage message = new MainToolTipMessage();
            message.Add = "Criar uma nova definição de campos dinâmicos";
            message.Edit = "Editar a definição de campos dinâmicos";
            message.Remove = "Remover a definição de campos dinâmicos";
            return message;
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // Only Duplicate is set here; the other flags keep the values a new
            // ActionButtonEnabled starts with.
            ActionButtonEnabled enabled = new ActionButtonEnabled();
            enabled.Duplicate = false;
            return enabled;
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
