/*
 * Provides the data types and database service for the web validator. ValidationVO records one
 * validation run, and ValidatorUserVO holds a user identified by CNPJ. Each service method opens
 * its own connection from DatabaseContext's provider and gets the web validator DAO bound to it.
 * It makes a single DAO call, and the using block disposes the connection afterwards.
 * Authentication checks its input before querying and gives the same error for an unknown CNPJ as
 * for a wrong password.
 */
using System;
using System.Data;

using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.Services.DAO;
using JalvaTec.eForms.VO;

namespace JalvaTec.Services.Business.WebValidator
{
    /// <summary>
    /// Holds one validation run: who ran it, when, the file content checked and whether it
    /// succeeded.
    /// </summary>
    public class ValidationVO
    {
        private long _id;
        private DateTime _date;
        private string _fileContent;
        private bool _succeeded;
        private long _userId;

        public long UserId { get => _userId; set => _userId = value; }

        public bool Succeeded { get => _succeeded; set => _succeeded = value; }

        public string FileContent { get => _fileContent; set => _fileContent = value; }

        public DateTime Date { get => _date; set => _date = value; }

        public long Id { get => _id; set => _id = value; }
    }

    /// <summary>
    /// Holds a web validator user, looked up by the CNPJ property during authentication.
    /// </summary>
    public class ValidatorUserVO
    {
        private long _id;
        private string _cnpj;
        private string _name;
        private string _ie;
        private string _password;

        /// <summary>
        /// AutenticateValidatorUser compares this value directly with the password the caller
        /// supplies.
        /// </summary>
        public string Password { get => _password; set => _password = value; }

        public string IE { get => _ie; set => _ie = value; }

        public string Name { get => _name; set => _name = value; }

        public string CNPJ { get => _cnpj; set => _cnpj = value; }

        public long Id { get => _id; set => _id = value; }
    }

    public class WebValidatorServiceImpl : IWebValidatorService, IBusinessService
    {
        /// <summary>
        /// No construtor dessa classe é configurado o caminho do registro do Windows onde ficam armazenados os dados de acesso do
        /// validador Web ao Banco de Dados
        /// </summary>
        public WebValidatorServiceImpl()
        {
            // VirtualKey is set on the DatabaseContext type itself, so every construction
            // reassigns it for the whole process before any method reads Instance.Provider.
            DatabaseContext.VirtualKey = @"Software\JalvaTec\WebValidator";
        }

        /// <inheritdoc />
        public void InsertValidatorUser(ValidatorUserVO user)
        {
            IProvider o_Provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = o_Provider.CreateConnection())
            {
                // The connection must be open before GetDAO binds the DAO to it. The DAO must not
                // outlive the using block, which disposes the connection.
                o_Provider.OpenConnection(conn);
                IWebValidatorDAO o_WebValidatorDAO = (IWebValidatorDAO)o_Provider.GetDAO(DAOConst.WebValidatorDAO, conn);

                o_WebValidatorDAO.InsertValidatorUser(user);
            }
        }

        /// <inheritdoc />
        public void UpdateValidatorUser(ValidatorUserVO user)
        {
            IProvider o_Provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = o_Provider.CreateConnection())
            {
                o_Provider.OpenConnection(conn);
                IWebValidatorDAO o_WebValidatorDAO = (IWebValidatorDAO)o_Provider.GetDAO(DAOConst.WebValidatorDAO, conn);

                o_WebValidatorDAO.UpdateValidatorUser(user);
            }
        }

        /// <inheritdoc />
        public void DeleteValidatorUser(long userId)
        {
            IProvider o_Provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = o_Provider.CreateConnection())
            {
                o_Provider.OpenConnection(conn);
                IWebValidatorDAO o_WebValidatorDAO = (IWebValidatorDAO)o_Provider.GetDAO(DAOConst.WebValidatorDAO, conn);

                o_WebValidatorDAO.DeleteValidatorUser(userId);
            }
        }

        /// <inheritdoc />
        public ValidatorUserVO AutenticateValidatorUser(string cnpj, string password)
        {
            // Checks run in order: a blank CNPJ, then its length, then a blank password; each
            // failure raises its own BusinessException before any database access.
            if (string.IsNullOrWhiteSpace(cnpj))
                throw new BusinessException("CNPJ deve ser informado");

            // Length 18 matches the formatted CNPJ, 14 digits with two dots, a slash and a hyphen;
            // a bare 14-digit string fails here, and the characters themselves are not checked.
            if (cnpj.Length != 18)
                throw new BusinessException("CNPJ inválido");
            
            if (string.IsNullOrWhiteSpace(password))
                throw new BusinessException("Senha deve ser informada");

            ValidatorUserVO user = FindValidatorUserByCNPJ(cnpj);
            // Password comparison is exact and case-sensitive string equality; an unknown CNPJ and
            // a wrong password raise the same message.
            if (user == null || user.Password != password)
                throw new BusinessException("CNPJ e/ou senha inválidos");
            return user;
        }

        /// <inheritdoc />
        public ValidatorUserVO FindValidatorUserByCNPJ(string cnpj)
        {
            IProvider o_Provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = o_Provider.CreateConnection())
            {
                o_Provider.OpenConnection(conn);
                IWebValidatorDAO o_WebValidatorDAO = (IWebValidatorDAO)o_Provider.GetDAO(DAOConst.WebValidatorDAO, conn);

                // May return null when no user matches, which AutenticateValidatorUser treats as
                // invalid credentials.
                return o_WebValidatorDAO.FindValidatorUserByCNPJ(cnpj);
            }
        }

        /// <inheritdoc />
        public void InsertValidation(ValidationVO validation)
        {
            IProvider o_Provider = DatabaseContext.Instance.Provider;
            using (IDbConnection conn = o_Provider.CreateConnection())
            {
                o_Provider.OpenConnection(conn);
                IWebValidatorDAO o_WebValidatorDAO = (IWebValidatorDAO)o_Provider.GetDAO(DAOConst.WebValidatorDAO, conn);

                o_WebValidatorDAO.InsertValidation(validation);
            }
        }
    }
}
