/*
 * Drives the form-registration tab: it adds, edits, duplicates and removes forms by opening
 * FormDataDialog, writing through the form service and then refreshing the FormDataControl grid.
 * GetControl creates the control and keeps it in _control, so it must be called before any data
 * action, since they all read that field. The current selection comes from the control's
 * SelectedForm, and each action that needs a selection warns and stops when there is none. Tooltip
 * texts and button states for the hosting screen are also supplied here.
 */
using System;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.eForms.VO.Connector;
using JalvaTec.eForms.VO.Formulary;
using JalvaTec.Services.Business;
using JalvaTec.Services.Business.Form;
using System.Windows.Forms;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;

namespace JalvaTec.Connector.Settings.Controls.Job
{
    class FormDataManager : ITabDataManager
    {
        private FormDataControl _control;
        private IFormService _service;

        public FormDataManager()
        {
            _service = (IFormService)ConnectorMain.Instance.Factory.GetService(ServiceConst.Form);
        }

        #region ITabDataManager Members

        public void AddData()
        {
            // The dialog receives a new, empty FormVO. On OK the filled object is stored and the
            // grid reloaded; on Cancel neither happens.
            FormDataDialog frm = new FormDataDialog();

            frm.Form = new FormVO();

            if (frm.ShowDialog() == DialogResult.OK)
            {
                //Adicionando o form no banco
                _service.AddForm(frm.Form);

                //Atualizando os forms carregados na grid
                _control.RefreshAll();
            }
        }

        public void RemoveData()
        {
            var form = _control.SelectedForm();
            if (form == null)
            {
                Utility.ShowMessageBox("Nenhum form selecionado. Selecionar um form antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }

            if (Utility.ShowQuestion("Deseja remover o form selecionado?") == DialogResult.Yes)
            {
                try
                {
                    // The store removal runs first. If it throws a BusinessException, the grid row
                    // is kept and only the message is shown, so the grid and the store stay in
                    // step.
                    _service.RemoveForm(form.id);
                    _control.Delete();
                }
                catch (JalvaTec.eForms.VO.BusinessException excep)
                {
                    Utility.ShowMessageBox(excep.Message, MessageEnum.Warning);
                }
            }

        }

        public void EditData()
        {
            if (_control.SelectedForm() == null)
            {
                Utility.ShowMessageBox("Nenhum form selecionado. Selecionar um form antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            FormDataDialog frm = new FormDataDialog();

            // SelectedForm is called a second time, so the dialog edits a form loaded again
            // through the service.
            frm.Form = _control.SelectedForm();

            if (frm.ShowDialog(_control) == DialogResult.OK)
            {
                //Atualizando o registro na base de dados
                _service.UpdateForm(frm.Form);

                //Atualizando os forms carregados na grid
                _control.RefreshAll();
            }
        }

        public void DuplicateData()
        {
            var form = _control.SelectedForm();
            if (form == null)
            {
                Utility.ShowMessageBox("Nenhum form selecionado. Selecionar um form antes de solicitar a duplicação", MessageEnum.Warning);
                return;
            }

            FormDataDialog frm = new FormDataDialog();

            // The loaded form goes to the dialog and is then saved with AddForm rather than
            // UpdateForm, so on OK it is stored as a new record.
            frm.Form = form;

            if (frm.ShowDialog(_control) == DialogResult.OK)
            {
                //Adicionando o registro na base de dados
                _service.AddForm(frm.Form);

                //Atualizando os forms na grid
                _control.RefreshAll();
            }

        }

        public void UpdateFormsData()
        {
            //Atualizando os forms
            var updateFormDialog = new UpdateFormDialog(true);
            // The dialog's result is not read, and the grid is not reloaded afterwards.
            updateFormDialog.ShowDialog(_control);
        }

        public void ConvertCTe()
        {
            throw new NotSupportedException();
        }

        public void CreateEmissionPoint()
        {
            throw new NotSupportedException();
        }

        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            // Each call replaces any earlier control, so the data actions always work on the
            // control returned last.
            _control = new FormDataControl();
            return _control;
        }

        public string Description()
        {
            return "Cadastramento dos forms";
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage()
            {
                Add = "Adicionar um novo form",
                Duplicate = "Duplicar o form selecionado",
                Edit = "Editar o form selecionado",
                Remove = "Remover o form selecionado",
                UpdateForms = "Atualizar os Layouts forms"
            };
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // Duplicate is the only action reported as disabled; Add, Edit, Remove and UpdateForms
            // are enabled.
            return new ActionButtonEnabled()
            {
                Duplicate = false,
                UpdateForms = true,
                Add = true,
                Edit = true,
                Remove = true
            };
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
