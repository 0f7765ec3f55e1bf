/*
 * Runs the settings tab for clearable-field definitions of the NFe and CTe types. GetControl
 * builds the tab's control. The add, edit, remove and duplicate actions each read the control's
 * type choice or current selection, open the matching dialog, save through the clearable-field
 * service and then refresh the control's grids. GetControl must run before any action, because
 * every action uses the control field it creates. The service is fetched from the connector
 * factory when this manager is constructed, and the tab's description and tooltip texts are also
 * supplied here.
 */
using System;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Services.Business;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Fields;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Enums;
using JalvaTec.eForms.VO;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Services.Business.ClearableField;

namespace JalvaTec.Connector.Settings.Controls.General
{
    public class ClearableFieldsDataManager : ITabDataManager
    {
        /// <summary>
        /// Null until GetControl creates it. Each GetControl call replaces it, so the actions
        /// always work on the most recently returned control.
        /// </summary>
        private ClearableFieldsControl _control = null;
        /// <summary>
        /// Resolved through the ConnectorMain singleton's factory when this manager is created, and
        /// cast to the clearable-field service interface.
        /// </summary>
        private IClearableFieldService _service = (IClearableFieldService)ConnectorMain.Instance.Factory.GetService(ServiceConst.ClearableFields);

        public void AddData()
        {
            ClearableFieldsDialog dialog;

            // The type chosen on the control picks the dialog: NFe opens ClearableFieldsDialog and
            // CTe opens ClearableFieldsDialogCTe. Any other value opens nothing.
            switch (_control.TypeSelected())
            {
                case ClearableFielsTypeEnum.NFe:
                    dialog = new ClearableFieldsDialog();
                    // A fresh definition with its Type preset, so the dialog edits and returns an
                    // object already tagged as NFe.
                    ClearableFields clearableNfe = new ClearableFields();
                    clearableNfe.Type = ClearableFielsTypeEnum.NFe;
                    dialog.ClearableFieldsCollection = clearableNfe;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // After OK, this inserts the object the dialog exposes and reloads the
                        // grids so the new row appears. On cancel nothing is stored.
                        _service.InsertClearableFields(dialog.ClearableFieldsCollection);
                        _control.RefreshGrids();
                    }
                    break;
                case ClearableFielsTypeEnum.CTe:
                    ClearableFieldsDialogCTe dialogCTe = new ClearableFieldsDialogCTe();
                    ClearableFields clearableCTe = new ClearableFields();
                    clearableCTe.Type = ClearableFielsTypeEnum.CTe;
                    dialogCTe.ClearableFieldsCollection = clearableCTe;
                    if (dialogCTe.ShowDialog() == DialogResult.OK)
                    {
                        _service.InsertClearableFields(dialogCTe.ClearableFieldsCollection);
                        _control.RefreshGrids();
                    }  
                    break;
                default:
                    break;
            }
        }

        public void RemoveData()
        {
            ClearableFields clearableField = this._control.SelectedClearableFieldsCollection();

            // With no selection, an error is shown and the method stops before any service call.
            if (clearableField == null)
            {
                Utility.ShowError("Nenhum item selecionado. Selecionar um item antes de solicitar a exclusão");
                return;
            }

            // The definition is removed only on a Yes answer. The prompt shows the selected
            // definition's name.
            if (Utility.ShowQuestion("Deseja remover esta definição de limpeza de campos: " + clearableField.Name) == DialogResult.Yes)
            {
                try
                {
                    _service.RemoveClearableFields(clearableField.Id);
                    _control.RefreshGrids();
                }
                catch (BusinessException ex)
                {
                    // Business-rule failures from the removal or the refresh are shown to the
                    // user. Other exception types are not caught here.
                    Utility.ShowError(ex.Message);
                }
            }
        }

        public void EditData()
        {
            ClearableFields clearableField = this._control.SelectedClearableFieldsCollection();

            if (clearableField == null)
            {
                Utility.ShowError("Nenhum item selecionado. Selecionar um item antes de solicitar a edição");
                return;
            }

            // The stored Type of the selected definition, not the control's type choice, decides
            // which dialog opens.
            switch (clearableField.Type)
            {
                case ClearableFielsTypeEnum.NFe:
                    ClearableFieldsDialog dialogNfe = new ClearableFieldsDialog();
                    dialogNfe.ClearableFieldsCollection = clearableField;
                    if (dialogNfe.ShowDialog() == DialogResult.OK)
                    {
                        // The selected instance that was handed to the dialog is sent for update,
                        // so whatever the dialog changed on that instance is what gets saved.
                        _service.UpdateClearableFields(clearableField);
                        _control.RefreshGrids();
                    }
                    break;
                case ClearableFielsTypeEnum.CTe:
                    ClearableFieldsDialogCTe dialogCTe = new ClearableFieldsDialogCTe();
                    dialogCTe.ClearableFieldsCollection = clearableField;
                    if (dialogCTe.ShowDialog() == DialogResult.OK)
                    {
                        _service.UpdateClearableFields(clearableField);
                        _control.RefreshGrids();
                    }
                    break;
                default:
                    break;
            }
        }

        public void DuplicateData()
        {
            ClearableFields clearableField = this._control.SelectedClearableFieldsCollection();

            if (clearableField == null)
            {
                // Unlike remove and edit, a missing selection here is reported as a warning
                // message box.
                Utility.ShowMessageBox("Nenhum item selecionado. Selecionar um item antes de solicitar a duplicação", MessageEnum.Warning);
                return;
            }

            switch (clearableField.Type)
            {
                case ClearableFielsTypeEnum.NFe:
                    ClearableFieldsDialog dialogNfe = new ClearableFieldsDialog();
                    // Setting Id to 0 and clearing Name makes the selected object go in as a new
                    // definition on insert. These changes are made to the selected instance itself
                    // before the dialog opens, whether or not the user later confirms.
                    clearableField.Id = 0;
                    clearableField.Name = string.Empty;
                    dialogNfe.ClearableFieldsCollection = clearableField;
                    // Here the dialog is shown with the tab control as its owner, which add and
                    // edit do not do.
                    if (dialogNfe.ShowDialog(this._control) == DialogResult.OK)
                    {
                        _service.InsertClearableFields(dialogNfe.ClearableFieldsCollection);
                        _control.RefreshGrids();
                    }
                    break;
                case ClearableFielsTypeEnum.CTe:
                    ClearableFieldsDialogCTe dialogCTe = new ClearableFieldsDialogCTe();
                    clearableField.Id = 0;
                    clearableField.Name = string.Empty;
                    dialogCTe.ClearableFieldsCollection = clearableField;
                    if (dialogCTe.ShowDialog(this._control) == DialogResult.OK)
                    {
                        _service.InsertClearableFields(dialogCTe.ClearableFieldsCollection);
                        _control.RefreshGrids();
                    }
                    break;
                default:
                    break;
            }
            
        }

        /// <summary>
        /// Left empty, so calling it has no effect for this tab.
        /// </summary>
        public void UpdateFormsData()
        {
        
        }


        public void ConvertCTe()
        {
            // This tab does not support the CTe conversion action.
            throw new NotSupportedException();
        }

        public void CreateEmissionPoint()
        {
            // This tab does not support creating an emission point.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Both arguments are ignored. A new control is built and stored on every call, which is
        /// what the other actions then use.
        /// </summary>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            this._control = new ClearableFieldsControl();

            return this._control;
        }

        public String Description()
        {
            // Portuguese label shown for this tab.
            return "Definições de limpeza de campos";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            // Tooltip texts for the add, edit, remove and duplicate buttons of this tab.
            return new MainToolTipMessage() { Add = "Criar uma nova definição de limpeza de campos", Edit = "Editar a definição de limpeza de campos", Remove = "Remover a definição de limpeza de campos"
                , Duplicate = "Duplicar a definição de limpeza de campos"
            };
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // Returned with the type's default property values.
            return new ActionButtonEnabled();
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
