using JalvaTec.Services.Business.DatabaseIntegration;
using JalvaTec.Services.Business.Integration;
using JalvaTec.Services.DAO;

namespace JalvaTec.NFe.DatabaseIntegration
{
    #region RepositoryThreads
    /// <summary>
    /// Repositorio de Threads de Envio
    /// </summary>
    public class RepositoryCancThread : AbstractRepositoryProcess
    {
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="s">Serviço que realiza as transações.</param>
        /// <param name="objdb">Conexões de banco de dados.</param>
        /// <param name="config">config de integração</param>
        /// <param name="files">Arquivos.</param>
        public RepositoryCancThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, DatabaseIntegrationVO config, string[] files) : base(s, objdb, config, files)
        { }

        /// <summary>
        /// Cancellation files are handled by ExecuteReturnCanc, built with the same service,
        /// connection and configuration as this repository.
        /// </summary>
        public override IExecute GetExecuteProcess()
        {
            return new ExecuteReturnCanc(this.databaseService, this.databaseObj, this.config);
        }
    }

    /// <summary>
    /// Repository for DPEC reply files; each file goes to ExecuteReturnDPEC.
    /// </summary>
    public class RepositoryDPECThread : AbstractRepositoryProcess
    {
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="s">Serviço que realiza as transações.</param>
        /// <param name="objdb">Conexões de banco de dados.</param>
        /// <param name="config">config de integração</param>
        /// <param name="files">Arquivos.</param>
        public RepositoryDPECThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, DatabaseIntegrationVO config, string[] files) : base(s, objdb, config, files)
        { }

        /// <summary>
        /// Returns a new DPEC executor each time, sharing this repository's service, connection and
        /// configuration.
        /// </summary>
        public override IExecute GetExecuteProcess()
        {
            return new ExecuteReturnDPEC(this.databaseService, this.databaseObj, this.config);
        }
    }

    /// <summary>
    /// Error replies reuse ExecuteReturnSend, so they follow the same rules as send replies: XML or
    /// text line, insertion into the database, and a file under "Envio" when that fails.
    /// </summary>
    public class RepositoryErrorThread : AbstractRepositoryProcess
    {
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="s">Serviço que realiza as transações.</param>
        /// <param name="objdb">Conexões de banco de dados.</param>
        /// <param name="config">config de integração</param>
        /// <param name="files">Arquivos.</param>
        public RepositoryErrorThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, DatabaseIntegrationVO config, string[] files) : base(s, objdb, config, files)
        { }

        /// <summary>
        /// A new ExecuteReturnSend is created on every call, so any state it builds stays with that
        /// one instance.
        /// </summary>
        public override IExecute GetExecuteProcess()
        {
            return new ExecuteReturnSend(this.databaseService, this.databaseObj, this.config);
        }
    }

    /// <summary>
    /// Repository for inutilização reply files; each file goes to ExecuteReturnInut.
    /// </summary>
    public class RepositoryInutThread : AbstractRepositoryProcess
    {
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="s">Serviço que realiza as transações.</param>
        /// <param name="objdb">Conexões de banco de dados.</param>
        /// <param name="config">config de integração</param>
        /// <param name="files">Arquivos.</param>
        public RepositoryInutThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, DatabaseIntegrationVO config, string[] files) : base(s, objdb, config, files)
        { }

        /// <summary>
        /// Returns a new ExecuteReturnInut each time, with this repository's service, connection
        /// and configuration.
        /// </summary>
        public override IExecute GetExecuteProcess()
        {
            return new ExecuteReturnInut(this.databaseService, this.databaseObj, this.config);
        }
    }

    /// <summary>
    /// Repository for print status files; each file goes to ExecuteReturnPrint.
    /// </summary>
    public class RepositoryPrintThread : AbstractRepositoryProcess
    {
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="s">Serviço que realiza as transações.</param>
        /// <param name="objdb">Conexões de banco de dados.</param>
        /// <param name="config">config de integração</param>
        /// <param name="files">Arquivos.</param>
        public RepositoryPrintThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, DatabaseIntegrationVO config, string[] files) : base(s, objdb, config, files)
        { }

        /// <summary>
        /// Returns a new print executor each time, sharing this repository's connection and
        /// configuration.
        /// </summary>
        public override IExecute GetExecuteProcess()
        {
            return new ExecuteReturnPrint(this.databaseService, this.databaseObj, this.config);
        }
    }

    /// <summary>
    /// Send replies use the same executor as error replies.
    /// </summary>
    public class RepositorySendThread : AbstractRepositoryProcess
    {
        /// <summary>
        /// Construtor da classe.
        /// </summary>
        /// <param name="s">Serviço que realiza as transações.</param>
        /// <param name="objdb">Conexões de banco de dados.</param>
        /// <param name="config">config de integração</param>
        /// <param name="files">Arquivos.</param>
        public RepositorySendThread(IDatabaseIntegrationService s, DatabaseIntegrationImpl objdb, DatabaseIntegrationVO config, string[] files) : base(s, objdb, config, files)
        { }

        /// <summary>
        /// Returns a new ExecuteReturnSend each time, built from the service, connection and
        /// configuration this repository was given.
        /// </summary>
        public override IExecute GetExecuteProcess()
        {
            return new ExecuteReturnSend(this.databaseService, this.databaseObj, this.config);
        }
    }
    #endregion
}
