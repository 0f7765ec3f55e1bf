using JalvaTec.Core.Service;
using JalvaTec.eForms.DataServices.XmlData;
using JalvaTec.eForms.VO.Job;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO;

namespace JalvaTec.Services.Business.DatabaseIntegration {
    /// <summary>
    /// No explicit values, so each ordinal is its position: Send is 0, Print 3, ProcEvent 8, Recopi
    /// 14. Inserting a member anywhere but the end shifts every later value.
    /// </summary>
    public enum OutputKind 
    {
        Send,
        Cancel,
        Nullify,
        Print,
        DPEC,
        Error,
        Related,
        Event,
        ProcEvent,
        RejectionADe,
        EPEC,
        AuditorNFe,
        ConsultDocNotClosed,
        Bol,
        Recopi,
        Pix
    }

    /// <summary>
    /// Shares names with OutputKind but not numbers: ProcEvent is 4 here and 8 there, and Event is
    /// 5 here and 7 there. Convert between the two by name, never by integer value.
    /// </summary>
    public enum EntryKind 
    {
        Send,
        Cancel,
        Reject,
        CancelCut,
        ProcEvent,
        Event,
        Consult,
        AuditorNFe,
        DFe,
        ADe
    }

    /// <summary>
    /// Writes processed-document data to client output databases. Every write receives both the
    /// document data and the DatabaseIntegrationVO describing the target database, so the target is
    /// chosen per call rather than held by the service. The AddDatabaseIntegration overloads add
    /// documentKey and then controlId on top of the shortest form.
    /// </summary>
    public interface IDatabaseIntegrationService : IBusinessService 
    {
        /// <summary>
        /// Adiciona na tabela final da output as informações referentes ao documento processado
        /// </summary>
        /// <param name="databaseIntegration">Valueobject com informações do documento</param>
        /// <param name="configDatabaseIntegration">Houses information about output database</param>
        /// <param name="type">Tipo do documento a ser adicionado</param>
        int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, JalvaTec.Services.Business.Integration.DatabaseIntegrationVO configDatabaseIntegration,
            DBIntegrationType type);

        /// <summary>
        /// Adiciona na tabela final da output as informações referentes ao documento processado, inclusive realizando integração de série e européia, 
        /// recupera valores da tabela do documento relacionada ao job.
        /// </summary>
        /// <param name="databaseIntegration">Valueobject com informações do documento</param>
        /// <param name="configDatabaseIntegration">Houses information about output database</param>
        /// <param name="type">Tipo do documento a ser adicionado</param>
        int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, JalvaTec.Services.Business.Integration.DatabaseIntegrationVO configDatabaseIntegration,
            DBIntegrationType type, string documentKey);

        /// <summary>
        /// Adiciona na tabela final da output as informações referentes ao documento processado, inclusive realizando integração de série e européia, recupera valores da tabela do documento relacionada ao job.
        /// </summary>
        /// <param name="databaseIntegration">Valueobject com informações do documento</param>
        /// <param name="configDatabaseIntegration">Houses information about output database</param>
        /// <param name="type">Tipo do documento a ser adicionado</param>
        int AddDatabaseIntegration(DatabaseIntegrationDataVO databaseIntegration, JalvaTec.Services.Business.Integration.DatabaseIntegrationVO configDatabaseIntegration,
            DBIntegrationType type, string documentKey, string controlId);

        /// <summary>
        /// Adiciona na tabela do banco destino informações relacionadas à assinatura
        /// </summary>
        /// <param name="databaseIntegration">Valueobject com informações do documento</param>
        /// <param name="configDatabaseIntegration">Houses information about output database</param>
        /// <param name="type">Tipo do documento a ser adicionado</param>
        int AddDatabaseIntegrationSignature(DatabaseIntegrationDataVO databaseIntegration, JalvaTec.Services.Business.Integration.DatabaseIntegrationVO configDatabaseIntegration,
            DBIntegrationType type);

        /// <summary>
        /// Atualiza o registro na tabela do banco destino informações relacionadas à assinatura
        /// </summary>
        /// <param name="databaseIntegration">Valueobject com informações do documento</param>
        /// <param name="configDatabaseIntegration">Houses information about output database</param>
        /// <param name="type">Tipo do documento a ser adicionado</param>
        int UpdateDatabaseIntegrationSignature(DatabaseIntegrationDataVO databaseIntegration, JalvaTec.Services.Business.Integration.DatabaseIntegrationVO configDatabaseIntegration,
            DBIntegrationType type);

        /// <summary>
        /// Adiciona o registro na tabela do central de avaliação informações relacionadas à impressão do documento.
        /// </summary>
        /// <param name="databaseIntegration">Valueobject com informações do documento</param>
        /// <param name="configDatabaseIntegration">Houses information about output database</param>
        /// <returns>número da páginas</returns>
        int AddDatabaseIntegrationCentral(DatabaseIntegrationDataVO databaseIntegration, JalvaTec.Services.Business.Integration.DatabaseIntegrationVO configDatabaseIntegration);

        /// <summary>
        /// Adiciona o registro na tabela do Certificado Abreviado de Conclusão do Ensino Médio, relacionado a um RVEMI assinado
        /// </summary>
        /// <param name="databaseIntegration">Valueobject com informações do documento</param>
        /// <param name="configDatabaseIntegration">Houses information about output database</param>
        /// <returns>Número da linha inserida</returns>
        int AddDatabaseIntegrationDiplomata(DatabaseIntegrationDataVO databaseIntegration, JalvaTec.Services.Business.Integration.DatabaseIntegrationVO configDatabaseIntegration);

        /// <summary>
        /// Adiciona na tabela do banco destino (EAC) informações relacionadas à assinatura
        /// </summary>
        /// <param name="databaseIntegration">Valueobject com informações do documento</param>
        /// <param name="configDatabaseIntegration">Houses information about output database</param>
        int AddDatabaseIntegrationEAC(DatabaseIntegrationDataVO databaseIntegration, JalvaTec.Services.Business.Integration.DatabaseIntegrationVO configDatabaseIntegration);

        /// <summary>
        /// Adiciona na tabela destino do log informações relacionadas a impressão
        /// </summary>
        /// <param name="databaseIntegration">Valueobject com informações do documento</param>
        /// <param name="configDatabaseIntegration">Houses information about output database</param>
        int AddDatabaseIntegrationVelretia(DatabaseIntegrationDataVO databaseIntegration, JalvaTec.Services.Business.Integration.DatabaseIntegrationVO configDatabaseIntegration);

        /// <summary>
        /// Adiciona na tabela destino do log informações relacionadas a impressão
        /// </summary>
        /// <param name="databaseIntegration">Valueobject com informações do documento</param>
        /// <param name="configDatabaseIntegration">Houses information about output database</param>
        int AddDatabaseIntegrationADM(DatabaseIntegrationDataVO databaseIntegration, JalvaTec.Services.Business.Integration.DatabaseIntegrationVO configDatabaseIntegration);

        /// <summary>
        /// Adiciona na tabela final da output as informações referentes ao documento processado com tratamento do valor da nota
        /// </summary>
        /// <param name="databaseIntegration">Valueobject com informações do documento</param>
        /// <param name="configDatabaseIntegration">Houses information about output database</param>
        int AddDatabaseIntegrationNfeBrasil(DatabaseIntegrationDataVO databaseIntegration, JalvaTec.Services.Business.Integration.DatabaseIntegrationVO configDatabaseIntegration);

        /// <summary>
        /// Checks the general connection with database, verifying network and database errors.
        /// </summary>
        /// <returns></returns>
        bool CheckConnection(JalvaTec.Services.Business.Integration.DatabaseIntegrationVO configDatabaseIntegration);

        /// <summary>
        /// Variant that takes the job key directly. Its DBIntegrationType argument is named outPut
        /// but sits where type sits in the other Add methods.
        /// </summary>
        int AddDatabaseIntegrationWS(DatabaseIntegrationDataVO databaseIntegrationDataVO, JalvaTec.Services.Business.Integration.DatabaseIntegrationVO config, DBIntegrationType outPut, string jobKey);

        /// <summary>
        /// Dado uma chave de documento retorna a Chave do Job associado a ela.
        /// </summary>
        /// <param name="documentKey"></param>
        /// <returns></returns>
        string GetJobKey(int documentKey, JalvaTec.Services.Business.Integration.DatabaseIntegrationVO configDatabaseIntegration);

    }
}
