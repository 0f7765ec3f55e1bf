using System;
using System.Windows.Forms;
using JalvaTec.eForms.DataServices.XmlData.ValueObjects.Formularies;
using JalvaTec.eForms.VO;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Connector.Settings.Controls.Connection;
using JalvaTec.Connector.Settings.Main;
using JalvaTec.Connector.Settings.Util;
using JalvaTec.Core.Service;
using JalvaTec.Services.Business;
using JalvaTec.Services.Util;
using JalvaTec.Services.Business.Formulary;
using JalvaTec.Services.Business.TorrelioJob;

namespace JalvaTec.Connector.Settings.Controls.CTeFormulary
{
    public partial class CTeFormularyDataManager : ITabDataManager
    {
        #region Atributos
        /// <summary>
        /// Set only by GetControl. Every action below uses it, so GetControl must be called first.
        /// Each call replaces it with a new control.
        /// </summary>
        private CTeFormularyControl _control;
        /// <summary>
        /// Resolved when the manager is constructed, so the service factory must exist before any
        /// tab manager is created.
        /// </summary>
        private IFormularyService _service = (IFormularyService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.Formulary);
        private ITorrelioJobService _jobService = (ITorrelioJobService)((AbstractServiceFactory)ConnectorMain.Instance.Factory).GetService(ServiceConst.TorrelioJob);
        #endregion Atributos

        #region Métodos públicos

        /// <summary>
        /// Método usado para iniciar o processo de inserção de um novo formulário no serviço
        /// </summary>
        public void AddData()
        {
            //Criar um novo formulário e mostrar na tela
            FormularyCTe formulary = new FormularyCTe();
            CTeFormularyDialog f = new CTeFormularyDialog();
            f.Formulary = formulary;
            // Only an OK result stores the new form. On cancel the object is discarded and nothing
            // reaches the service.
            if (f.ShowDialog(_control) == DialogResult.OK)
            {
                _service.AddCTeFormulary(f.Formulary);
                // A full refresh is needed because the new row does not exist in the grid yet. The
                // filter text in use still applies.
                _control.RefreshAll();
            }
        }

        /// <summary>
        /// Método usado para remover o formulário selecionado
        /// </summary>
        public void RemoveData()
        {
            //Pegar o formulário selecionado dentro do grid
            FormularyCTe formulary = _control.SelectedFormularyCTe();

            //Verificar se existe um formulário selecionado
            if (formulary == null)
            {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a exclusão", MessageEnum.Warning);
                return;
            }

            //Perguntar se deseja remover o formulário
            if (Utility.ShowQuestion("Deseja remover o formulário selecionado?") == DialogResult.Yes)
            {
                //Verificar se é possível remover o formulario solicitado
                try
                {
                    // The service removes the form first, and the grid row is removed only if that
                    // succeeds. A BusinessException leaves the grid untouched and shows its
                    // message. Other exceptions are not caught here.
                    _service.RemoveCTeFormulary(formulary);
                    _control.Delete();
                }
                catch (BusinessException exception)
                {
                    Utility.ShowMessageBox(exception.Message, MessageEnum.Warning);
                }
            }

        }

        /// <summary>
        /// Método usado para editar o formulário selecionado no grid
        /// </summary>
        public void EditData()
        {
            //Pegar o formulário selecionado dentro do grid
            FormularyCTe formulary = _control.SelectedFormularyCTe();

            //Verificar se selecionou algum formulario
            if (formulary == null)
            {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a edição", MessageEnum.Warning);
                return;
            }

            //Mostrar o formulário selecionado na tela
            CTeFormularyDialog f = new CTeFormularyDialog();
            f.Formulary = formulary;
            if (f.ShowDialog(_control) == DialogResult.OK)
            {
                _service.SetCTeFormulary(f.Formulary);
                // No RefreshAll here. The edited name is written into the selected row so the
                // selection stays where it is.
                _control.Select(formulary); //Selecionar o formulário editado dentro do grid

                // Runs after the save so that jobs using this form id are refreshed with the
                // stored version. This only happens when remote printing is enabled.
                if (GeneralSettings.Instance.RemotePrintConfig.UseRemotePrint)
                {
                    _jobService.FindTorrelioJobByCTeFormularyId(f.Formulary.Id).ForEach(x => _jobService.UpdateFormulariesDocs(x));
                }
            }
        }

        /// <summary>
        /// Método usado para duplicar o formulario selecionado no grid
        /// </summary>
        public void DuplicateData()
        {
            //Pegar o formulário selecionado dentro do grid
            FormularyCTe formulary = _control.SelectedFormularyCTe();

            //Verificar se selecionou algum formulario
            if (formulary == null)
            {
                Utility.ShowMessageBox("Nenhum formulário selecionado. Selecionar um formulário antes de solicitar a duplicação", MessageEnum.Warning);
                return;
            }

            //Criar um novo formulário e mostrar na tela
            CTeFormularyDialog f = new CTeFormularyDialog();

            //Setar o id -1 para adicionar e alterar o nome de settings para branco para que o usuario edite o nome
            formulary.Id = -1;
            // These changes are made on the object before the dialog opens, so they remain on it
            // even if the user cancels. The service and the grid are touched only on OK.
            formulary.Config.SettingsName = "";

            f.Formulary = formulary;
            //Mostar tela com as informações e formulario duplicado.
            if (f.ShowDialog(_control) == DialogResult.OK)
            {
                _service.AddCTeFormulary(f.Formulary);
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
        /// Método usado para solicitar o controle que será usado para gerenciar os dados selecionados pelo usuário em uma aba
        /// </summary>
        /// <param name="type">Tipo de conexão que será gerenciada</param>
        /// <returns>Controle usado na tela que irá gerenciar os dados selecionados pelo usuário em uma aba</returns>
        public UserControl GetControl(OutputConnectionEnum type, bool coldConpiledConnection = false)
        {
            // A new control is created on every call, and later Add, Edit, Remove and Duplicate
            // actions act on the most recent one.
            _control = new CTeFormularyControl();
            return _control;
        }

        /// <summary>
        /// Método usado para solicitar a descrição da aba solicitada
        /// </summary>
        /// <returns>Descrição da aba solicitada</returns>
        public string Description()
        {
            return "Cadastro de Formulários CTe";
        }

        /// <summary>
        /// Método usado para solicitar a mensagem de auxílio de cada botão que gerencia os dados de uma aba
        /// </summary>
        /// <returns>Mensagem de auxílio de cada botão que gerencia os dados de uma aba</returns>
        public MainToolTipMessage GetToolTipMessage()
        {
            MainToolTipMessage result = new MainToolTipMessage()
            {
                Add = "Criar uma nova configuração para os formulários CT-e",
                Duplicate = "Duplicar a configuração para os formulários CT-e",
                Edit = "Editar a configuração para os formulários CT-e",
                Remove = "Remover a configuração para os formulários CT-e"
            };
            return result;
        }

        /// <summary>
        /// Método usado para solicitar quais botões para gerenciar os dados de uma aba devem ser habilitados
        /// </summary>
        /// <returns>Configurações dos botões que estarão habilitados para gerenciar os dados de uma aba</returns>
        public ActionButtonEnabled GetActionButtonEnabled()
        {
            return new ActionButtonEnabled();
        }

        public void SyncConnnectorInstances()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion Métodos públicos
    }
}
