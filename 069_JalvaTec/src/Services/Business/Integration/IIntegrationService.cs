using JalvaTec.Core.Service;
using System.Collections.Generic;

namespace JalvaTec.Services.Business.Integration {
    /// <summary>
    /// Integration ids are long here, unlike most int ids in the other services.
    /// GetIntegrationByTorrelioEntryJobId takes its parameter under the name entryAccountId.
    /// </summary>
    public interface IIntegrationService : IBusinessService {

        #region Métodos CRUD

        /// <summary>
        /// Insère a integração.
        /// </summary>
        /// <param name="integration">A integração a ser inserida.</param>
        /// <returns>O código da integração.</returns>
        long InsertIntegration(AbstractIntegrationVO integration);

        /// <summary>
        /// Retorna todas os tipos de integração.
        /// </summary>
        /// <returns>Lista com integrações.</returns>
        List<AbstractIntegrationVO> GetIntegrations();

        /// <summary>
        /// Retorna a integração do trabalho de entrada informado.
        /// </summary>
        /// <returns>Integração.</returns>
        AbstractIntegrationVO GetIntegrationByTorrelioEntryJobId(long entryAccountId);

        /// <summary>
        /// Retorna uma integração pelo seu código.
        /// </summary>
        /// <param name="id">Código da integração a ser retornada.</param>
        /// <returns>Integração correspondente.</returns>
        AbstractIntegrationVO GetIntegration(long id);

        /// <summary>
        /// Retorna tipos de integração pelo seu tipo.
        /// </summary>
        /// <param name="type">Tipo de integração a ser retornada.</param>
        /// <returns>Integração correspondente.</returns>
        List<AbstractIntegrationVO> GetIntegrations(IntegrationType type);        

        /// <summary>
        /// Verifica a validade de uma integração.
        /// </summary>
        /// <param name="integration">Integração a ser verificada.</param>
        void CheckIntegration(AbstractIntegrationVO integration);

        /// <summary>
        /// Remove uma integração existente.
        /// </summary>
        /// <param name="integration">Integração a ser removida.</param>
        void RemoveIntegration(AbstractIntegrationVO integration);

        /// <summary>
        /// Altera uma integração existente.
        /// </summary>
        /// <param name="integration">Integração a ser alterada.</param>
        void UpdateIntegration(AbstractIntegrationVO integration);
        #endregion
    }

    /// <summary>
    /// No explicit values: Default is 0, Database 1 and All 2. Custom (3, a job's own integration library that has
    /// no integration record, as 066's job dialogs tell it; its value is not known from the code).
    /// </summary>
    public enum IntegrationType { Default, Database, All, Custom };
    /// <summary>
    /// Text is 0 and Xml 1.
    /// </summary>
    public enum SchemaErrorIntegrationType { Text, Xml };
}
