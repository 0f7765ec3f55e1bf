/*
 * Connects the department tab to the settings window's add, edit and remove actions, and supplies
 * its description, tooltips and button states. GetControl creates the DepartmentControl and keeps
 * a reference to it. The action methods work through that control: they read its selected
 * department, open DepartmentDialog, and call RefreshAll when the dialog returns OK. Removal asks
 * for confirmation first and then goes through the department service.
 */
namespace JalvaTec.eForms.Connector.Settings.Controls.General.Department
{
    using JalvaTec.Connector.Settings.Controls.Connection;
    using JalvaTec.Connector.Settings.Main;
    using JalvaTec.Connector.Settings.Util;
    using JalvaTec.eForms.Services.Business.Department;
    using JalvaTec.eForms.VO;
    using System;
    using System.Windows.Forms;
    public class DepartmentDataManager : ITabDataManager
    {
        /// <summary>
        /// Set only by GetControl, so AddData, EditData and RemoveData need GetControl to have run
        /// first.
        /// </summary>
        private DepartmentControl _control;

        public void AddData()
        {
            // A new empty department is passed in, and the grid is reloaded only on OK, so
            // cancelling leaves it unchanged.
            var dialog = new DepartmentDialog { Department = new JalvaTec.eForms.VO.Department.DepartmentVO() };
            if (dialog.ShowDialog(this._control) == DialogResult.OK)
            {
                _control.RefreshAll();
            }
        }

        public void RemoveData()
        {
            var department = _control.SelectedDepartment();
            // This is null when no row is selected or the selected row has no cells.
            if (department == null)
            {
                Utility.ShowError("Nenhum departamento selecionado. Selecionar um departamento para exclusão");
                return;
            }

            if (Utility.ShowQuestion("Deseja remover o departamento: " + department.Nome) == DialogResult.Yes)
            {
                try
                {
                    // The check runs before the removal. A BusinessException from either call
                    // shows the linked-user message and skips the refresh.
                    _service.CheckDepartmentForDelete(department.Id);
                    _service.RemoveDepartment(department.Id);
                    _control.RefreshAll();
                }
                catch (BusinessException)
                {
                    Utility.ShowError("Não é possível excluir o departamento selecionado pois está vinculado a um usuário.");
                }
            }
        }

        public void EditData()
        {
            var department = _control.SelectedDepartment();
            if (department == null)
            {
                Utility.ShowError("Nenhum departamento selecionado. Selecionar um departamento antes de solicitar a edição");
                return;
            }

            var dialog = new DepartmentDialog { Department = department };
            // The grid is reloaded only when the dialog returns OK.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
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

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            // A new control is created on each call and replaces the stored one, so the actions
            // always work on the most recently returned control.
            _control = new DepartmentControl();
            return _control;
        }

        public string Description()
        {
            return "Cadastramento de Departamentos"; 
        }

        public MainToolTipMessage GetToolTipMessage()
        {
            return new MainToolTipMessage
            {
                Add = "Criar um novo departamento",
                Duplicate = "Duplicar o departamento selecionado",
                Edit = "Editar o departamento selecionado",
                Remove = "Remover o departamento selecionado"
            };
        }

        public ActionButtonEnabled GetActionButtonEnabled()
        {
            // Only Duplicate is set to false; the other flags keep ActionButtonEnabled's own
            // defaults.
            return new ActionButtonEnabled
            {
                Duplicate = false
            };
        }

        /// <summary>
        /// A field initializer runs when the manager is constructed, so ConnectorMain.Instance and
        /// its factory must be available at that point.
        /// </summary>
        private IDepartmentService _service = (IDepartmentService)ConnectorMain.Instance.Factory.GetService(JalvaTec.Services.Business.ServiceConst.DepartmentService);
    }
}
