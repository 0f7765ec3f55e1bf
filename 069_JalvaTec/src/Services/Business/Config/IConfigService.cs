using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Business.ADFS;
using JalvaTec.eForms.Services.Business.Config;
using JalvaTec.eForms.VO.Config;
using JalvaTec.Services.DAO.Core;

namespace JalvaTec.Services.Business.Config {
    /// <summary>
    /// Settings service. Each ParametersType selects one settings group, read by GetConfig and
    /// written by UpdateConfig, and each Check method validates one settings object.
    /// </summary>
    public interface IConfigService : IBusinessService {
        /// <summary>
        /// Nothing in the signature ties T to type, so the caller must ask for the class that
        /// matches the settings group selected by type.
        /// </summary>
        T GetConfig<T>(ParametersType type);
        /// <summary>
        /// config is typed as object, so a mismatch between config and type cannot be caught at
        /// compile time.
        /// </summary>
        void UpdateConfig(ParametersType type, object config);

        /// <summary>
        /// valida as configurações inseridas em configurações gerais
        /// </summary>
        /// <param name="config">objeto recebido pela interface com as respectivas configurações</param>
        void CheckGeneralSettings(ConfigGeneralSettingsVO config);
        /// <summary>
        /// valida as configurações inseridas em configuração B2B
        /// </summary>
        /// <param name="b2bConfig">objeto recebido pela interface com as respectivas configurações</param>
        void CheckB2BSettings(ConfigB2BVO b2bConfig);
        /// <summary>
        /// valida as configurações inseridas em configuração DFE
        /// </summary>
        /// <param name="config">objeto recebido pela interface com as respectivas configurações</param>
        void CheckConfigDFe(ConfigDFeVO config);
        /// <summary>
        /// valida as configurações inseridas em configuração frio
        /// </summary>
        /// <param name="config">objeto recebido pela interface com as respectivas configurações</param>
        void CheckConfigCold(ConfigColdVO config, bool checkServerId);
        /// <summary>
        /// valida as configurações inseridas em configuração Proxy
        /// </summary>
        /// <param name="proxyConfig">objeto recebido pela interface com as respectivas configurações</param>
        void CheckProxySettings(ConfigProxyVO proxyConfig);
        /// <summary>
        /// valida as configurações inseridas em configuração Banco de dados
        /// </summary>
        /// <param name="config">objeto recebido pela interface com as respectivas configurações</param>
        void CheckDatabaseConnectionSettings(ConfigDatabaseConnectionVO config);
        /// <summary>
        /// The Dest variants take the same ConfigDatabaseConnectionVO as the source methods; the
        /// method called, not the object, decides which database is meant.
        /// </summary>
        void CheckDestDatabaseConnectionSettings(ConfigDatabaseConnectionVO config);
        /// <summary>
        /// Database connection settings have their own getter and updater instead of going through
        /// GetConfig and UpdateConfig.
        /// </summary>
        ConfigDatabaseConnectionVO GetConfigDatabaseConnection();
        void UpdateDatabaseConnectionSettings(ConfigDatabaseConnectionVO config);
        /// <summary>
        /// The Test methods return void, so a failed test cannot be reported through a return
        /// value.
        /// </summary>
        void TestDatabaseConnection(ConfigDatabaseConnectionVO config);
        void TestDestDatabaseConnection(ConfigDatabaseConnectionVO config);
        void TestDatabaseConnectionIndex(ConfigDatabaseConnectionVO config);
        void CheckConfigColdImportXmlSettings(OutputColdImportConfigXmlVO config);
        void CheckConfigCertificates(ConfigCertificatesVO config);
        void CheckConfigADe(ConfigADeVO config);
        void CheckConfigRemotePrint(ConfigRemotePrintVO config);
        void CheckAdfsSettings(AdfsConfig config);
        /// <summary>
        /// The caller states whether this settings group is already stored; it is not looked up
        /// here.
        /// </summary>
        void CheckNumberFailure(ConfigNumberFailureVO config, bool configExists);
        void CheckConfigAutomaticReprocessing(ConfigAutomaticReprocessingVO config);
        void CheckConfigPix(ConfigPixVO config);
        /// <summary>
        /// Remove configurações de acordo com o tipo indicado.
        /// </summary>
        /// <param name="parameterType">
        /// O tipo da configuração a ser apagada.
        /// </param>
        void RemoveSettings(ParametersType parameterType);
        /// <summary>
        /// Retorna a versão da base de dados do MSSQL / Oracle / DB2.
        /// </summary>
        /// <returns></returns>
        int GetDataBaseVersionParameters();
        /// <summary>
        /// Retorna os CNPJs que passaram na base na ultima data, chama as procedures de buscar processados. Trás os CNPJ(Campos: emitente, destinatario, remetente e tomador) dos últimos 60 dias.
        /// </summary>
        /// <returns></returns>
        System.Data.DataSet GetCNPJsLast60Days();
        int GetRegisterCountByCNPJandJob(string cnpj, JalvaTec.eForms.VO.Job.TorrelioJobType jobType);
        bool IsInformixConnection();
        void CheckConfigPrintBlock(ConfigPrintBlockVO config);
        /// <summary>
        /// The front-end settings also have a dedicated getter and updater pair.
        /// </summary>
        ConfigFrontEndVO getConfigFrontEnd();
        void UpdateConfigFrontEnd(ConfigFrontEndVO config);
        string GetRedisServerIdentifier();
        void CheckEmailConfigCertificates(ConfigCertificatesVO config);
        void CheckConfigOkta(ConfigOktaVO config);
    }
}
