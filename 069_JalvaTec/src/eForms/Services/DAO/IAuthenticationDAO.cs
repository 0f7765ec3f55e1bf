/*
 * Data-access contract for authentication records: insert, update, delete by id, list all and find
 * by id, plus two existence checks, by name and by domain, that let callers detect duplicates
 * before saving.
 */
using JalvaTec.Core.DAO;
using JalvaTec.eForms.VO.Authentication;
using System.Collections.Generic;

namespace JalvaTec.eForms.Services.DAO
{
    public interface IAuthenticationDAO : IDatabaseDAO
    {
        void InsertAuthentication(AuthenticationVO authentication);
        void UpdateAuthentication(AuthenticationVO authentication);
        void DeleteAuthentication(long id);
        List<AuthenticationVO> FindAllAuthentication();
        AuthenticationVO FindAuthenticationById(long id);
        bool AuthenticationNameExists(string name);
        bool AuthenticationDomainExists(string domain);
    }
}
