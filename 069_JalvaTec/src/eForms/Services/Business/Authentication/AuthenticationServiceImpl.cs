using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DAL;
using JalvaTec.Core.Service;
using JalvaTec.eForms.Services.DAO;
using JalvaTec.eForms.VO.Authentication;
using JalvaTec.Services.DAO;

namespace JalvaTec.eForms.Services.Business.Authentication
{
    /// <summary>
    /// Authentication sources (Active Directory domains) users sign in through
    /// (ServiceConst.Authentication), over the authentication DAO.
    /// </summary>
    public class AuthenticationServiceImpl : IAuthenticationService, IBusinessService
    {
        public void InsertAuthentication(AuthenticationVO authentication)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                ((IAuthenticationDAO)provider.GetDAO(DAOConst.AuthenticationDAO, cnn)).InsertAuthentication(authentication);
            }
        }

        public void UpdateAuthentication(AuthenticationVO authentication)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                ((IAuthenticationDAO)provider.GetDAO(DAOConst.AuthenticationDAO, cnn)).UpdateAuthentication(authentication);
            }
        }

        public void DeleteAuthentication(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                ((IAuthenticationDAO)provider.GetDAO(DAOConst.AuthenticationDAO, cnn)).DeleteAuthentication(id);
            }
        }

        public List<AuthenticationVO> FindAllAuthentication()
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                return ((IAuthenticationDAO)provider.GetDAO(DAOConst.AuthenticationDAO, cnn)).FindAllAuthentication();
            }
        }

        public AuthenticationVO FindAuthenticationById(long id)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                return ((IAuthenticationDAO)provider.GetDAO(DAOConst.AuthenticationDAO, cnn)).FindAuthenticationById(id);
            }
        }

        /// <summary>
        /// Throws BusinessException at the first broken rule: a name and, for Active Directory, a
        /// domain are required, and neither may belong to another source.
        /// </summary>
        public void CheckAuthentication(AuthenticationVO authentication)
        {
            if (string.IsNullOrWhiteSpace(authentication.Name))
                throw new BusinessException("O nome da autenticação deve ser preenchido");
            if (authentication.Kind == AuthenticationKind.ActiveDirectory && string.IsNullOrWhiteSpace(authentication.AdDomain))
                throw new BusinessException("O domínio deve ser preenchido");

            AuthenticationVO stored = authentication.Id > 0 ? FindAuthenticationById(authentication.Id) : null;
            if ((stored == null || stored.Name != authentication.Name) && AuthenticationNameExists(authentication.Name))
                throw new BusinessException("Já existe uma autenticação com este nome");
            if (!string.IsNullOrWhiteSpace(authentication.AdDomain)
                && (stored == null || stored.AdDomain != authentication.AdDomain) && AuthenticationDomainExists(authentication.AdDomain))
                throw new BusinessException("Já existe uma autenticação para este domínio");
        }

        public bool AuthenticationNameExists(string name)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                return ((IAuthenticationDAO)provider.GetDAO(DAOConst.AuthenticationDAO, cnn)).AuthenticationNameExists(name);
            }
        }

        public bool AuthenticationDomainExists(string domain)
        {
            IProvider provider = DatabaseContext.Instance.Provider;
            using (IDbConnection cnn = provider.CreateConnection())
            {
                provider.OpenConnection(cnn);
                return ((IAuthenticationDAO)provider.GetDAO(DAOConst.AuthenticationDAO, cnn)).AuthenticationDomainExists(domain);
            }
        }
    }
}
