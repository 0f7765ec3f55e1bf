namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Automate
{
    using System.Collections.Generic;
    using JalvaTec.eForms.New.Core.Business.Model.VO.Automate;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Automate;
    using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Automate;
    using JalvaTec.eForms.New.Core.Services;

    /// <summary>
    /// Service for documents to be automated, scoped to a single connector instance.
    /// </summary>
    public class AutomateServiceImpl : ServiceBase<AutomateVO>, IAutomateService
    {
        /// <summary>
        /// Objeto DAO.
        /// </summary>
        private IAutomateDAO dao;

        /// <summary>
        /// Método de inicialização da classe
        /// </summary>
        /// <param name="automateDao">DAO injetado</param>
        public AutomateServiceImpl(IAutomateDAO automateDao)
            : base(automateDao)
        {
            this.dao = automateDao;
        }

        /// <summary>
        /// FindDocumentsToAutomate - Recupera do banco de dados os documentos para serem automatizados, ou seja, os processos com algum problema.
        /// </summary>
        /// <returns>Lista de Documentos.</returns>
        public List<AutomateVO> FindDocumentsToAutomate(long connectorInstanceId)
        {
            // The connector instance id is passed through unchanged; no filtering or validation
            // happens at this layer.
            return this.dao.FindDocumentsToAutomate(connectorInstanceId);
        }
    }
}
