/*
 * Declares the business-service contract for authentication records identified by a long id:
 * insert, update, delete by id, list all, find by id, a check step, and existence tests by name
 * and by domain.
 */
using JalvaTec.eForms.VO.Authentication;
using JalvaTec.Core.Service;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.Business.Authentication
{
    public interface IAuthenticationService : IBusinessService
    {
        void InsertAuthentication(AuthenticationVO authentication);
        void UpdateAuthentication(AuthenticationVO authentication);
        void DeleteAuthentication(long id);
        List<AuthenticationVO> FindAllAuthentication();
        AuthenticationVO FindAuthenticationById(long id);
        /// <summary>
        /// Takes the whole record rather than an id and returns void, so its outcome can only show
        /// through side effects or exceptions.
        /// </summary>
        void CheckAuthentication(AuthenticationVO authentication);
        bool AuthenticationNameExists(string name);
        bool AuthenticationDomainExists(string domain);
    }
}
