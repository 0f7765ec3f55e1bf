using JalvaTec.Core.Service;
using System.ComponentModel;

namespace JalvaTec.Services.Business.Email {
    /// <summary>
    /// Description holds the display text. None sits between IMAP4 and GraphApi, so its ordinal is
    /// 2, and GmailOAuth is 4.
    /// </summary>
    public enum Protocol
    {
        [Description("POP3")]
        POP3,
        [Description("IMAP4")]
        IMAP4,
        /// <summary>
        /// Adding a member above this line would change None's ordinal and that of every member
        /// after it.
        /// </summary>
        [Description("Nenhum")]
        None,
        [Description("Graph API")]
        GraphApi,
        [Description("Gmail OAuth")]
        GmailOAuth
    }
    
    /// <summary>
    /// Login, CRAM5, NTLM and XOAUTH2 take 0 to 3. None is pinned to 9, so 4 to 8 are unused. A
    /// member added after XOAUTH2 gets 4, and one added after None gets 10.
    /// </summary>
    public enum Authentication {
        [Description("Login")]
        Login,
        [Description("CRAM5")]
        CRAM5,
        [Description("NTLM")]
        NTLM,
        [Description("XOAUTH2")]
        XOAUTH2,
        /// <summary>
        /// The explicit 9 keeps None's value unchanged when members are added above it.
        /// </summary>
        [Description("Nenhum")]
        None = 9
    }

    /// <summary>
    /// Three groups of records: body and subject sets, e-mail servers, and e-mail accounts. Per the
    /// method summaries, an account refers to a server and to a body and subject set. Account ids
    /// are int in the CRUD methods but long in the Gmail token methods. Job lookups take a long
    /// jobId. InsertOrGetAccountEmail returns an int, while InsertEmailAccount returns nothing.
    /// </summary>
    public interface IEmailService : IBusinessService 
    {
        // LÓGICA BEGIN BODYSUBJECT
        /// <summary>
        /// Checa a validade do objeto informado para ver se este contém campos nulos ou com valores vazios.
        /// </summary>
        /// <param name="bodySubject">O objeto BodySubjectVO com os campos a serem checados.</param>
        void CheckBodySubject(BodySubjectVO bodySubject);
        /// <summary>
        /// Insere um conjunto de Corpo e Título que será usado posteriormente em <see cref="EmailAccountVO"/> para o envio de e-mails formatados.
        /// </summary>
        /// <param name="bodySubject">O objeto BodySubjectVO com os campos a serem inseridos.</param>
        void InsertBodySubject(BodySubjectVO bodySubject);
        /// <summary>
        /// Atualiza o conjunto de Corpo e Título no banco de dados.
        /// </summary>
        /// <param name="bodySubject">O objeto BodySubjectVO com os campos a serem atualizados.</param>
        void UpdateBodySubject(BodySubjectVO bodySubject);
        /// <summary>
        /// Remove o conjunto de Corpo e Título correspondente do banco de dados.
        /// </summary>
        /// <param name="bodySubjectId">O código do conjunto.</param>
        void DeleteBodySubject(int bodySubjectId);
        /// <summary>
        /// Retorna todos os conjuntos de Corpo e Título salvos no banco de dados.
        /// </summary>
        /// <returns>O DataSet com todos os conjuntos.</returns>
        System.Data.DataSet FindAllBodySubjects();
        /// <summary>
        /// Retorna um conjunto de Corpo e Título pelo seu ID no banco de dados.
        /// </summary>
        /// <returns>O BodySubjectVO com as informações do conjunto.</returns>
        BodySubjectVO FindBodySubjectById(int id);

        // LÓGICA BEGIN EMAILSERVER
        /// <summary>
        /// Insere um servidor de e-mail que será associado a um <see cref="EmailAccountVO"/>.
        /// </summary>
        /// <param name="server">O objeto EmailServerVO com os campos a serem inseridos.</param>
        void InsertEmailServer(EmailServerVO server);
        /// <summary>
        /// Atualiza um registro de servidor de e-mail no banco de dados.
        /// </summary>
        /// <param name="server">O objeto EmailServerVO com os campos a serem atualizados.</param>
        void UpdateEmailServer(EmailServerVO server);
        /// <summary>
        /// Remove um registro de servidor de e-mail no banco de dados.
        /// </summary>
        /// <param name="serverId">O código do servidor.</param>
        void DeleteEmailServer(int serverId);
        /// <summary>
        /// Retorna todos os servidores de e-mail salvos no banco de dados.
        /// </summary>
        /// <returns>O DataSet com todos os servidores.</returns>
        System.Data.DataSet FindAllEmailServers();
        /// <summary>
        /// Retorna um servidor de e-mails correspondente ao ID passado
        /// </summary>
        /// <param name="id">Id do servidor de e-mail</param>
        /// <returns></returns>
        EmailServerVO FindEmailServerById(int id);
        /// <summary>
        /// Busca o conjunto de servidores de premissas NDOUT_FK_EMAILSERVER_ID (smtp), NDOUT_INP_FK_EMAILSERVER_ID (imap) E NDOUT_OUT_FK_EMAILSERVER_ID (pop) de acordo com accountId
        /// </summary>
        /// <param name="id">Id da conta de e-mail</param>
        EmailServerVO FindEmailServerByAccountId(int id);
        /// <summary>
        /// Checa a validade do objeto informado para ver se este contém campos nulos ou com valores vazios.
        /// </summary>
        /// <param name="emailServer">O objeto EmailServerVO com os campos a serem checados.</param>
        void CheckEmailServer(EmailServerVO emailServer);

        // LÓGICA BEGIN EMAILACCOUNT
        /// <summary>
        /// Insere uma conta de e-mail com o servidor e conjunto de Corpo e Título selecionados.
        /// </summary>
        /// <param name="account">O objeto EmailAccountVO com os campos a serem inseridos.</param>
        void InsertEmailAccount(EmailAccountVO account);

        /// <summary>
        /// Insere ou retorna a conta a partir do nome e remetente do e-mail.
        /// </summary>
        /// <param name="account">Objeto EmailAccountVO com os campos a serem inseridos.</param>
        int InsertOrGetAccountEmail(EmailAccountVO account);
        
        /// <summary>
        /// Atualiza uma conta de e-mail no banco de dados.
        /// </summary>
        /// <param name="account">O objeto EmailAccountVO com os campos a serem atualizados.</param>
        void UpdateEmailAccount(EmailAccountVO account);
        /// <summary>
        /// Remove um registro de conta de e-mail no banco de dados.
        /// </summary>
        /// <param name="accountId">O código da conta.</param>
        void DeleteEmailAccount(int accountId);
        /// <summary>
        /// Retorna todas os contas de e-mail salvas no banco de dados.
        /// </summary>
        /// <returns>O DataSet com todas as contas.</returns>
        System.Data.DataSet FindAllEmailAccounts();
        /// <summary>
        /// Retorna uma conta de e-mail a partir de um código de identificação no banco de dados.
        /// </summary>
        /// <returns>O EmailAccountVO com os campos correspondentes.</returns>
        EmailAccountVO FindEmailAccountById(int id);
        /// <summary>
        /// Checa a validade do objeto informado para ver se este contém campos nulos ou com valores vazios.
        /// </summary>
        /// <param name="emailAccount">O objeto EmailAccountVO com os campos a serem checados.</param>
        void CheckEmailAccount(EmailAccountVO emailAccount);

        /// <summary>
        /// Retorna uma conta de e-mail de acordo com o TorrelioJob informado.
        /// </summary>
        /// <returns>Objeto EmailAccountVO com os campos correspondentes.</returns>
        EmailAccountVO FindTorrelioJobEmailAccount(long jobId);

        /// <summary>
        /// Retorna um conjunto de Corpo e Título pelo job id informado.
        /// </summary>
        BodySubjectVO FindTorrelioJobBodySubject(long jobId);
        
        /// <summary>
        /// Obtém o token de autenticação persistido na NDDOUT_GMAIL_SESSION para conta fornecida.
        /// </summary>
        /// <param name="accountId">ID da conta de email (NDOUT_EMAIL_ID).</param>
        string GetGmailToken(long accountId);
        /// <summary>
        /// Atualiza ou insere um token de autenticação persistido na NDDOUT_GMAIL_SESSION para conta fornecida.
        /// </summary>
        /// <param name="accountId">ID da conta de email (NDOUT_EMAIL_ID).</param>
        /// <param name="token">O token em si.</param>
        void UpdateGmailToken(long accountId, string token);
    }

}
