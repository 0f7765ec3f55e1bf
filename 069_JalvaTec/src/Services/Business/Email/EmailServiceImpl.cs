/*
 * Validates and persists e-mail accounts, servers and body/subject templates through the e-mail
 * DAO, and reads them back as DataSets or value objects. Each data method takes the shared
 * provider from DatabaseContext, creates a connection in a using block and gets a DAO bound only
 * to that connection, with no transaction passed. Update methods push the saved object into the
 * outgoing-document cache after the connection is released. Delete methods run the DAO's delete
 * check before deleting. The Check methods touch no database and report the first broken rule as a
 * BusinessException with a user-facing message.
 */
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.Cache.OutDocuments;
using JalvaTec.eForms.VO;
using JalvaTec.Services.DAO;
using JalvaTec.Util;
using System;
using System.Data;
namespace JalvaTec.Services.Business.Email
{
    public class EmailServiceImpl : IEmailService, IBusinessService
    {
        /// <summary>
        /// The connection is not opened and no transaction is created here; the single DAO call
        /// does all the work.
        /// </summary>
        public void InsertEmailAccount(EmailAccountVO account)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                dao.InsertEmailAccount(account);
            }
        }

        public void InsertBodySubject(BodySubjectVO bodySubject)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                dao.InsertBodySubject(bodySubject);
            }
        }

        public void InsertEmailServer(EmailServerVO server)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                dao.InsertEmailServer(server);
            }
        }

        public void CheckBodySubject(BodySubjectVO bodySubject)
        {
            // Because of Trim, a name or subject made only of spaces counts as empty. The name is
            // checked first, so when both are blank the name message is the one thrown.
            if (bodySubject.Name.Trim() == string.Empty)
                throw new BusinessException("O nome deve estar preenchido");

            if (bodySubject.Subject.Trim() == string.Empty)
                throw new BusinessException("O assunto deve estar preenchido");
        }

        public void CheckEmailServer(EmailServerVO emailServer)
        {
            if (emailServer.Name.Trim() == string.Empty)
                throw new BusinessException("O nome do servidor deve estar preenchido");

            // Graph API and Gmail OAuth servers skip the address and port checks. Every other
            // protocol needs a non-blank address and a port other than 0.
            if (emailServer.Protocol != Protocol.GraphApi
                && emailServer.Protocol != Protocol.GmailOAuth)
            {
                if (emailServer.Address.Trim() == string.Empty)
                    throw new BusinessException("O endereço do servidor deve estar preenchido");

                if (emailServer.Port == 0)
                    throw new BusinessException("A porta do servidor deve estar preenchida");
            }

            // Both ranges are checked for every protocol: the send interval against 0 and 60 and
            // the thread count against 1 and 30, through the Between extension with its third
            // argument set to true.
            if (!emailServer.ConfigXml.IntervalBetweenEmailSend.Between((short)0, (short)60, true))
                throw new BusinessException("O intervalo de tempo entre os envios de e-mail deve estar 0 e 60 segundos.");

            if (!emailServer.ConfigXml.NumberOfThreads.Between((short)1, (short)30, true))
                throw new BusinessException("O número de threads para o envio de e-mail deve estar entre 1 e 30.");
        }

        /// <summary>
        /// Static, so it can be called without a service instance; it passes the address to
        /// uUtil.CheckEMail and returns that result unchanged.
        /// </summary>
        public static bool CheckEMailField(string mailAddress)
        {
            return uUtil.CheckEMail(mailAddress);
        }

        public void CheckEmailAccount(EmailAccountVO emailAccount)
        {
            // Because of the null-conditional, an account with no server skips the Graph API
            // checks here. It then fails at the server null check, but only after the e-mail
            // checks below have run.
            if (emailAccount.Server?.Protocol == Protocol.GraphApi)
            {
                // IsGuid returns true when the trimmed text does not parse as a GUID, so each of
                // these two checks throws on a malformed ID.
                if (IsGuid(emailAccount.TenantID.Trim()))
                    throw new BusinessException("O Tenant ID deve estar preenchido corretamente");

                if (IsGuid(emailAccount.ClientID.Trim()))
                    throw new BusinessException("O Client ID deve estar preenchido corretamente");

                // The secret must only be non-empty; its content is not inspected.
                if (emailAccount.ClientSecret.Length < 1)
                    throw new BusinessException("O Client Secret deve estar preenchido corretamente");
            }

            if (emailAccount.Email.Trim() == string.Empty)
                throw new BusinessException("O e-mail deve estar preenchido");

            if (!CheckEMailField(emailAccount.Email))
                throw new BusinessException("O e-mail informado é inválido");

            if (emailAccount.Server == null)
                throw new BusinessException("O servidor deve ser selecionado");

            // For Gmail OAuth, the credentials text must be present and GmailOAuthValid must
            // already be true. Authentication therefore has to succeed before the account passes
            // validation.
            if (emailAccount.Server?.Protocol == Protocol.GmailOAuth)
            {
                if (string.IsNullOrEmpty(emailAccount.GmailCredentials))
                    throw new BusinessException("Credenciais JSON deve estar preenchida corretamente");

                if (emailAccount.GmailOAuthValid == false)
                    throw new BusinessException("Autenticação não foi realizada");
            }
        }

        private static bool IsGuid(string toValidate)
        {
            // Guid.TryParse accepts the usual GUID layouts, with or without hyphens or braces.
            // Negating it makes the method true for text that fails to parse; for example, "abc"
            // gives true.
            return !Guid.TryParse(toValidate, out _);
        }

        public void UpdateEmailAccount(EmailAccountVO account)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                dao.UpdateEmailAccount(account);
            }
            // The cache is refreshed only after the DAO update has returned and the connection is
            // disposed, so a failed update leaves the cache untouched.
            OutCacheUpdater.UpdateMailAccount(account);
        }

        public void UpdateBodySubject(BodySubjectVO bodySubject)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                dao.UpdateBodySubject(bodySubject);
            }
            OutCacheUpdater.UpdateBodySubject(bodySubject);
        }

        public void UpdateEmailServer(EmailServerVO server)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                dao.UpdateEmailServer(server);
            }
            OutCacheUpdater.UpdateMailServer(server);
        }

        public void DeleteEmailAccount(int accountId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                // The delete runs only if this check returns without throwing; both calls share
                // one connection but no transaction.
                dao.CheckEmailAccountForDelete(accountId);
                dao.DeleteEmailAccount(accountId);
            }
        }
        public void DeleteBodySubject(int bodySubjectId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                dao.CheckBodySubjectForDelete(bodySubjectId);
                dao.DeleteBodySubject(bodySubjectId);
            }
        }

        public void DeleteEmailServer(int serverId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                dao.CheckEmailServerForDelete(serverId);
                dao.DeleteEmailServer(serverId);
            }
        }

        public DataSet FindAllEmailAccounts()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                // The returned DataSet is disconnected, so it stays usable after the using block
                // disposes the connection.
                return dao.FindAllEmailAccounts();
            }
        }

        public DataSet FindAllEmailServers()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                return dao.FindAllEmailServers();
            }
        }

        public DataSet FindAllBodySubjects()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                return dao.FindAllBodySubjects();
            }
        }

        public BodySubjectVO FindBodySubjectById(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                return dao.FindBodySubjectById(id);
            }
        }

        public EmailServerVO FindEmailServerById(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                return dao.FindEmailServerById(id);
            }
        }

        public EmailServerVO FindEmailServerByAccountId(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                return dao.FindEmailServerByAccountId(id);
            }
        }

        public EmailAccountVO FindEmailAccountById(int id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                return dao.FindEmailAccountById(id);
            }
        }

        /// <summary>
        /// Looks up the account tied to a job by its long job id. FindTorrelioJobBodySubject below
        /// does the same for the body/subject.
        /// </summary>
        public EmailAccountVO FindTorrelioJobEmailAccount(long jobId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                return dao.FindTorrelioJobEmailAccount(jobId);
            }
        }
        public BodySubjectVO FindTorrelioJobBodySubject(long jobId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                return dao.FindTorrelioJobBodySubject(jobId);
            }
        }

        public int InsertOrGetAccountEmail(EmailAccountVO account)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                // Accounts are matched by Email alone. When one exists with a positive Id, that Id
                // is returned, and the passed account's other fields are neither compared nor
                // saved.
                EmailAccountVO accountVO = dao.FindEmailAccountByEmail(account.Email);
                if (accountVO != null && accountVO.Id > 0)
                    return accountVO.Id;

                // After inserting, the account is read back by Email to learn its new Id. Example:
                // a first call for an unseen address inserts it and returns the stored Id, say 7;
                // a second call with the same address returns 7 without inserting.
                dao.InsertEmailAccount(account);
                accountVO = dao.FindEmailAccountByEmail(account.Email);
                return accountVO.Id;
            }
        }

        /// <summary>
        /// Reads the stored Gmail token for an account, keyed by a long account id while
        /// EmailAccountVO.Id is an int; UpdateGmailToken below is the matching write.
        /// </summary>
        public string GetGmailToken(long accountId)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                return dao.GetGmailToken(accountId);
            }
        }

        public void UpdateGmailToken(long accountId, string token)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection connection = provider.CreateConnection(null))
            {
                IEmailDAO dao = (IEmailDAO)provider.GetDAO(DAOConst.EmailDAO, connection);
                dao.UpdateGmailToken(accountId, token);
            }
        }
    }
}
