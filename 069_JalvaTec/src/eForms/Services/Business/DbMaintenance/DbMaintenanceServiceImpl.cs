namespace JalvaTec.eForms.Services.Business.DbMaintenance {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Text.RegularExpressions;
	
	using JalvaTec.Core.DAL;
	using JalvaTec.Core.Service;
	using JalvaTec.eForms.VO;
	using JalvaTec.eForms.VO.DbCleaning;
	using JalvaTec.Services.DAO;
    using JalvaTec.eForms.Services.Business.Config;
    using JalvaTec.eForms.Services.DAO;
    using JalvaTec.eForms.VO.DbMaintenance;

    /// <summary>
    /// Each method opens its own connection in a using block, resolves the DbCleaningDAO for it and
    /// casts it to IDBMaintenanceDAO, so calls share no state. The connection is closed when the
    /// block is left, so anything the DAO returns must already be fully read by then. Methods that
    /// take a ConfigDatabaseConnectionVO work on the database it describes, and the others work on
    /// the application's default provider.
    /// </summary>
    public class DbMaintenanceServiceImpl : IDbMaintenanceService, IBusinessService {

        public string GetSqlServerEdition() {
            IProvider provider = DatabaseContext.Instance.Provider;
            // The using block disposes the connection even when the catch below returns early.
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                try {
                    return dao.GetSqlServerEdition();
                } catch {
                    // Any failure of the edition query returns "0" instead of throwing, so a
                    // caller cannot tell a failed lookup from an edition reported as "0". Only the
                    // DAO call is guarded. Errors from creating the connection or resolving the
                    // DAO still propagate.
                    return "0";
                }
            }
        }

        /// <summary>
        /// Fazendo agendamento dos Jobs do SQL Server
        /// </summary>
        /// <param name="sched"> Configurações do schedule</param>
        /// <param name="config">Dados da Conexão</param>
        /// <param name="connectorUser">Usuário que está tentando efetuar a ação</param>
        /// <param name="jobType">Tipo de Job que será criado</param>
        public void SchedulleNewJob(DbMaintenanceJobVO sched,
            ConfigDatabaseConnectionVO config,
            string connectorUser, JobTypeEnum jobType) {
            // A new provider of the configured type receives config's connection string. The job
            // is therefore scheduled on the database described by config, not on the application's
            // default one.
            IProvider provider = DatabaseContext.Instance.GetNewProvider(config.Provider);
            ((DataBaseProvider)provider).StringConnection = config.ConnectionString;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                dao.SchedulleNewJob(sched, connectorUser, jobType);
            }
        }

        /// <summary>
        /// Retorna os scripts de deletar um Job
        /// </summary>
        /// <param name="jobName">Nome do Job</param>
        /// <param name="connectorUser">Usuário que está tentando efetuar a ação</param>
        /// <returns>Script de delete do Job</returns>
        public string GetDeleteJobScript(string jobName,string connectorUser) {
            // Job scripts are built with the default provider and its connection, not with a
            // caller-supplied config, so the script text follows the default database's type.
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetDeleteJobScript(jobName,connectorUser);
            }
        }

        /// <summary>
        /// Retorna o script de atualização de um Job
        /// </summary>
        /// <param name="job">Job que será atualizado</param>
        /// <param name="connectorUser">Usuário que está tentando efetuar a ação</param>
        /// <param name="jobType">Tipo de Job que será atualizado</param>
        /// <returns>Script de atualização do Job</returns>
        public string GetUpdateJobScript(DbMaintenanceJobVO job, string connectorUser, JobTypeEnum jobType) {
            // This is built with the default provider, like the add and delete scripts.
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetUpdateJobScript(job,connectorUser, jobType);
            }
        }

        /// <summary>
        /// Indica se o nome do agendamento já existe
        /// </summary>
        /// <param name="jobName"> Nome do schedule</param>
        /// <param name="config">Dados da Conexão</param>
        /// <param name="connectorUser">Usuário que está tentando efetuar a ação</param>
        /// <returns>True se o agendamento já existe e False se não existe</returns>
        public bool JobNameExists(string jobName, ConfigDatabaseConnectionVO config,string connectorUser) {
            // This looks only at config's database, so a name used only on the default database is
            // not reported as existing.
            IProvider provider = DatabaseContext.Instance.GetNewProvider(config.Provider);
            ((DataBaseProvider)provider).StringConnection = config.ConnectionString;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.JobNameExists(jobName,connectorUser);
            }
        }

        /// <summary>
        /// Valida os dados do Job
        /// </summary>
        /// <param name="job"> Job</param>
        /// <param name="ValidateJobNameDuplicity">Inidica se deve ser validado o nome do Job</param>
        /// <param name="config">Dados da Conexão</param>
        /// <param name="connectorUser">Usuário que está tentando efetuar a ação</param>
        public void ValidateJobValues(DbMaintenanceJobVO job, bool ValidateJobNameDuplicity, ConfigDatabaseConnectionVO config,string connectorUser) {
            // Validation stops at the first rule that fails, so the user sees one message at a
            // time. The order is: empty name, characters (Informix only), duplicate name, week
            // days.
            var regex = new Regex("[^a-zA-Z0-9\\s]");
            // This check must stay first, because the regex and Contains calls below would throw
            // on a null JobName.
            if(string.IsNullOrWhiteSpace(job.JobName))
                throw new BusinessException("Informe um nome para o Job");
            // The character rule applies only when the registry-configured provider is Informix,
            // whatever config.Provider says. Under it "Job1" passes, while "Job 1" (space),
            // "Job_1" (underscore) and names with accented letters such as "ç" are rejected.
            if((regex.IsMatch(job.JobName) || job.JobName.Contains(" ")) && JalvaTec.Services.Util.RegConfig.Instance.Provider == DBProviders.Informix)
                throw new BusinessException("O nome do job deve conter somente caracteres alfanuméricos");
            // This runs after the local checks, so the database is only queried for a name that is
            // otherwise valid. It opens a separate connection through JobNameExists, using the
            // given config.
            if(ValidateJobNameDuplicity && JobNameExists(job.JobName, config, connectorUser))
                throw new BusinessException("O nome informado para o Job já está em uso");
            // WeekDays must not be null, because a null list throws NullReferenceException here
            // instead of BusinessException.
            if(job.WeekDays.Count == 0)
                throw new BusinessException("Selecione ao menos um dia da semana");
        }

        /// <summary>
        /// Faz a eleiminação do Job
        /// </summary>
        /// <param name="scheduleName">Nome do Job</param>
        /// <param name="config">Dados da Conexão</param>
        /// <param name="connectorUser">Usuário que está tentando efetuar a ação</param>
        public void DeleteJob(string scheduleName, ConfigDatabaseConnectionVO config,string connectorUser) {
            // The job is removed from config's database, whichever database the default provider
            // points to.
            IProvider provider = DatabaseContext.Instance.GetNewProvider(config.Provider);
            ((DataBaseProvider)provider).StringConnection = config.ConnectionString;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                dao.DeleteJob(scheduleName, connectorUser);
            }
        }

        /// <summary>
        /// Retorna a Lista de Jobs em execução no SQL Server
        /// </summary>
        /// <param name="config">Dados da Conexão</param>
        /// <param name="connectorUser">Usuário que está tentando efetuar a ação</param>
        /// <returns>Lista de Jobs em execução no SQL Server</returns>
        public List<DbMaintenanceJobVO> GetJobList(ConfigDatabaseConnectionVO config, string connectorUser, JobTypeEnum jobType) {
            // The list comes from config's database, and jobType is passed to the DAO unchanged to
            // filter the result.
            IProvider provider = DatabaseContext.Instance.GetNewProvider(config.Provider);
            ((DataBaseProvider)provider).StringConnection = config.ConnectionString;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetJobList(connectorUser, jobType);
            }
        }

        /// <summary>
        /// Retorna o script para criar um Job
        /// </summary>
        /// <param name="job">Job</param>
        /// <param name="connectorUser">Usuário que está tentando efetuar a ação</param>
        /// <param name="jobType">Tipo de Job que irá criar</param>
        /// <returns>Script para criar um Job</returns>
        public string GetAddJobScript(DbMaintenanceJobVO job, string connectorUser, JobTypeEnum jobType) {
            // This is built with the default provider, like the update and delete scripts.
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetAddJobScript(job,connectorUser, jobType);
            }
        }

        /// <summary>
        /// Retorna o histórico de execuções
        /// </summary>
        /// <returns>Histórico de execuções</returns>
        public List<DbHistoryCleaningVO> GetExecutionHistory() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetCleaningExecutionHistory();
            }
        }

        /// <summary>
        /// Retorna os parâmetros da última execução
        /// </summary>
        /// <returns>Parâmetros da última execução</returns>
        public List<DbCleaningDetailVO> GetLastCleaningDetail() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetLastCleaningDetail();
            }
        }

        /// <summary>
        /// Retorna os parâmetros da limpeza do banco de dados
        /// </summary>
        /// <returns>Parâmetros da limpeza do banco de dados</returns>
        public DbCleaningParamsVO GetDbCleaningParams() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetDbCleaningParams();
            }
        }

        /// <summary>
        /// Salvar os parâmetros de limpeza do banco de dados
        /// </summary>
        /// <param name="parameteres">Parametros de limpeza</param>
        public void AddDbCleaningParams(DbCleaningParamsVO parameteres) {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                // No validation happens here, so call ValidateCleaningParams first.
                dao.AddDbCleaningParams(parameteres);
            }
        }

        /// <summary>
        /// Deletar os parâmetros de limpeza do banco de dados
        /// </summary>
        public void RemoveDbCleaningParams() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                dao.RemoveDbCleaningParams();
            }
        }

        /// <summary>
        /// Validar os parâmetros de limpeza do banco de dados
        /// </summary>
        /// <param name="cleaningParams">Parâmetros</param>
        public void ValidateCleaningParams(DbCleaningParamsVO cleaningParams) {
            // A storage period of 0 or fewer days is rejected, so 1 is the smallest value
            // accepted.
            if(cleaningParams.DiaVidDoc < 1)
                throw new BusinessException("O período desejado de armazenamento deve ser maior que 0");
            if(cleaningParams.QtdRegLimLoo < 1)
                throw new BusinessException("O Total de documentos deletados por transação deve ser maior que 1000");
            if(cleaningParams.QtdRegLimLoo < 1)
                throw new BusinessException("A quantidade de dias apagados por execução deve ser maior que 0");
            // The backup directory is required only when LimTLog is true. When it is false, an
            // empty or null directory passes.
            if(string.IsNullOrEmpty(cleaningParams.DirBkpTLog) && cleaningParams.LimTLog == true)
                throw new BusinessException("O diretório de destino dos arquivos de backup deve ser informado");
            // The job name is required only when TipLimTLog is true. When it is false, an empty or
            // null name passes.
            if(string.IsNullOrEmpty(cleaningParams.NomJobTLog) && cleaningParams.TipLimTLog == true)
                throw new BusinessException("O nome do job de limpeza do transaction log deve ser informado");
        }

        /// <summary>
        /// Faz validação da limpeza do banco de dados
        /// </summary>
        /// <returns>True se a limpeza do banco de dados estiver atualizada, e False se não estiver</returns>
        public bool CleaningProceduresExist() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                // The answer refers to the default database only.
                return dao.CleaningProceduresExist();
            }
        }

        /// <summary>
        /// Atualiza a base de dados com os procedimentos de limpeza que devem estar salvos no banco
        /// </summary>
        public void CreateCleaningProcedures() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                // The procedures are created on the default database only.
                dao.CreateCleaningProcedures();
            }
        }

        /// <summary>
        /// Retorna os scripts com os procedimentos necessários para limpeza do banco
        /// </summary>
        /// <returns>Scripts com os procedimentos necessários para limpeza do banco</returns>
        public string GetCleaningProceduresScripts() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetCleaningProceduresScripts();
            }
        }

        /// <summary>
        /// Faz a atualização dos procedimentos para limpeza do banco de dados referente a coluna versão
        /// </summary>
        public void UpdateCleaningVersion() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                dao.UpdateCleaningVersion();
            }
        }

        /// <summary>
        /// Retorna o script de atualização de parâmetros de limpeza
        /// </summary>
        /// <param name="parameteres">Parâmetros de limpeza</param>
        /// <returns>Script atualização da limpeza</returns>
        public string GetUpdateCleaningScripts(DbCleaningParamsVO parameteres,string newVersion) {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                // newVersion is passed to the DAO as given, and this method does not check its
                // format.
                return dao.GetCleaningUpdateScripts(parameteres,newVersion);
            }
        }
        /// <summary>
        /// Retorna os parâmetros de ajuste do banco de dados
        /// </summary>
        /// <returns>Parâmetros de ajuste do banco de dados</returns>
        public DbAdjustParamsVO GetDbAdjustParams() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetDbAdjustParams();
            }
        }

        /// <summary>
        /// Faz validação do ajuste do banco de dados
        /// </summary>
        /// <returns>True se a ajuste do banco de dados estiver atualizado, e False se não estiver</returns>
        public bool AdjustProceduresExist() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                // The answer refers to the default database only.
                return dao.AdjustProceduresExist();
            }
        }

        /// <summary>
        /// Atualiza a base de dados com os procedimentos de ajuste que devem estar salvos no banco
        /// </summary>
        public void CreateAdjustProcedures() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                // The procedures are created on the default database only.
                dao.CreateAdjustProcedures();
            }
        }

        /// <summary>
        /// Retorna os scripts com os procedimentos necessários para ajuste do banco
        /// </summary>
        /// <returns>Scripts com os procedimentos necessários para ajsute do banco</returns>
        public string GetAdjustProceduresScripts() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetAdjustProceduresScripts();
            }
        }

        /// <summary>
        /// Faz a atualização dos procedimentos para ajuste do banco de dados referente a coluna versão
        /// </summary>
        public void UpdateAjustVersion() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                dao.UpdateAjustVersion();
            }
        }

        /// <summary>
        /// Retorna o script de atualização de parâmetros de ajuste
        /// </summary>
        /// <param name="parameters">Parâmetros de ajuste</param>
        /// <returns>Script atualização da ajuste</returns>
        public string GetUpdateAdjustScripts(DbAdjustParamsVO parameters, string newVersion) {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                // newVersion is passed to the DAO as given, and this method does not check its
                // format.
                return dao.GetUpdateAdjustScripts(parameters, newVersion);
            }
        }

        /// <summary>
        /// Validar os parâmetros de ajuste do banco de dados
        /// </summary>
        /// <param name="parameters">Parâmetros</param>
        public void ValidateAdjustParams(DbAdjustParamsVO parameters) {
            // These are the same transaction-log rules as in ValidateCleaningParams, and changing
            // one set without the other makes cleaning and adjust parameters accept different
            // input.
            if(string.IsNullOrEmpty(parameters.DirBkpTLog) && parameters.LimTLog == true)
                throw new BusinessException("O diretório de destino dos arquivos de backup deve ser informado");
            if(string.IsNullOrEmpty(parameters.NomJobTLog) && parameters.TipLimTLog == true)
                throw new BusinessException("O nome do job de limpeza do transaction log deve ser informado");
        }
        /// <summary>
        /// Retorna o histórico das manutenções de índices
        /// </summary>
        /// <returns>Histórico das manutenções de índices</returns>
        public List<DbIndexHistoryVO> GetIndexHistory() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetIndexHistory();
            }
        }

        /// <summary>
        /// Retorna o histórico das atualizações de estatísticas
        /// </summary>
        /// <returns>Histórico das atualizações de estatísticas</returns>
        public List<DbStatisticsHistoryVO> GetStatsHistory() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetStatsHistory();
            }
        }

        /// <summary>
        /// Adiciona os parâmetros para ajuste
        /// </summary>
        /// <param name="obj"> Parâmetros para ajuste</param>
        public void AddDbAdjustParams(DbAdjustParamsVO obj) {
			IProvider provider = DatabaseContext.Instance.Provider;
			using (IDbConnection conn = provider.CreateConnection()) {
				IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
				// No validation happens here, so call ValidateAdjustParams first.
				dao.AddDbAdjustParams(obj);
			}
		}

        /// <summary>
        /// Deleta os parâmetros de ajuste
        /// </summary>
        public void RemoveDAdjustParams() {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                dao.RemoveDAdjustParams();
            }
        }
		
        /// <summary>
        /// Retorna fragmentação dos índices presentes na base de dados.
        /// </summary>
        /// <returns>Fragmentação dos índices presentes na base de dados.</returns>
        public List<IndexVO> GetAllIndexesWithFragmentation(ConfigDatabaseConnectionVO config) {
            // config.Provider is not consulted here. The connection string is applied to a new
            // provider of the default type, so it must be one that provider's type can open.
            IProvider provider = DatabaseContext.Instance.GetNewProvider(JalvaTec.Services.Util.RegConfig.Instance.Provider);
            ((DataBaseProvider)provider).StringConnection = config.ConnectionString;
            using(IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetAllIndexesWithFragmentation();
            }
        }

        public List<IndexVO> GetAllIndexes(ConfigDatabaseConnectionVO config) {
            // The same rule applies: only config.ConnectionString is used, and it must suit the
            // default provider's type.
            IProvider provider = DatabaseContext.Instance.GetNewProvider(JalvaTec.Services.Util.RegConfig.Instance.Provider);
            ((DataBaseProvider)provider).StringConnection = config.ConnectionString;
            using(IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO)provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetAllIndexes();
            }
        }

        /// <summary>
        /// Retorna uma lista de index de acordo com a tabela informada.
        /// </summary>
        /// <param name="tableName">Nome da tabela que deseja os indexes.</param>
        /// <returns>Lista de indexes da tabela informada.</returns>
        public List<IndexVO> GetIndexesByTable(string tableName, ConfigDatabaseConnectionVO config) {
            // tableName is passed to the DAO as given. Only the connection string comes from
            // config.
            IProvider provider = DatabaseContext.Instance.GetNewProvider(JalvaTec.Services.Util.RegConfig.Instance.Provider);
            ((DataBaseProvider) provider).StringConnection = config.ConnectionString;
            using(IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO) provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetIndexesByTable(tableName);
            }
        }

        /// <summary>
        /// Retorna a lista de estatísticas da base de dados.
        /// </summary>
        /// <returns>Lista de estatísticas da base de dados.</returns>
        public List<StatisticVO> GetAllStatistics(ConfigDatabaseConnectionVO config) {
            IProvider provider = DatabaseContext.Instance.GetNewProvider(JalvaTec.Services.Util.RegConfig.Instance.Provider);
            ((DataBaseProvider) provider).StringConnection = config.ConnectionString;
            using(IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO) provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetAllStatistics();
            }
        }

        /// <summary>
        /// Retorna uma lista de estatísticas de acordo com a tabela informada.
        /// </summary>
        /// <param name="tableName">Nome da tabela que deseja as estatísticas.</param>
        /// <returns>Lista de estatísticas da tabela informada.</returns>
        public List<StatisticVO> GetStatisticsByTable(string tableName, ConfigDatabaseConnectionVO config) {
            // tableName is passed to the DAO as given, and the connection string must suit the
            // default provider's type.
            IProvider provider = DatabaseContext.Instance.GetNewProvider(JalvaTec.Services.Util.RegConfig.Instance.Provider);
            ((DataBaseProvider) provider).StringConnection = config.ConnectionString;
            using(IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO) provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetStatisticsByTable(tableName);
            }
        }

        public List<TableVO> GetAllDatabaseUserTables(ConfigDatabaseConnectionVO config) {
            IProvider provider = DatabaseContext.Instance.GetNewProvider(JalvaTec.Services.Util.RegConfig.Instance.Provider);
            ((DataBaseProvider) provider).StringConnection = config.ConnectionString;
            using(IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO) provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetAllDatabaseUserTables();
            }
        }

        public List<string> GetAllDatabaseUserTableNames(ConfigDatabaseConnectionVO config) {
            IProvider provider = DatabaseContext.Instance.GetNewProvider(JalvaTec.Services.Util.RegConfig.Instance.Provider);
            ((DataBaseProvider) provider).StringConnection = config.ConnectionString;
            using(IDbConnection conn = provider.CreateConnection()) {
                IDBMaintenanceDAO dao = (IDBMaintenanceDAO) provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                return dao.GetAllDatabaseUserTableNames();
            }
        }

        public void ExecuteCorrectionCommands(ConfigDatabaseConnectionVO config, string script) {
            // The script is handed to the DAO unchanged and runs on the database named by config's
            // connection string. The caller owns its content. config.Provider is not consulted
            // here either.
            IProvider provider = DatabaseContext.Instance.GetNewProvider(JalvaTec.Services.Util.RegConfig.Instance.Provider);
            ((DataBaseProvider)provider).StringConnection = config.ConnectionString;
            using(IDbConnection conn = provider.CreateConnection()) {
                var dao = (IDBMaintenanceDAO) provider.GetDAO(DAOConst.DbCleaningDAO, conn);
                dao.ExecuteCorrectionCommands(script);
            }
        }
	}
}
