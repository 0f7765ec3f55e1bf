/*
 * Declares the contract for web validator users, looked up and authenticated by a CNPJ string and
 * deleted by a long id, along with the recording of validations.
 */
using JalvaTec.Core.Service;
using JalvaTec.eForms.VO;

namespace JalvaTec.Services.Business.WebValidator
{
    public interface IWebValidatorService : IBusinessService
    {
        void InsertValidatorUser(ValidatorUserVO user);
        void UpdateValidatorUser(ValidatorUserVO user);
        void DeleteValidatorUser(long userId);

        ValidatorUserVO FindValidatorUserByCNPJ(string cnpj);
        ValidatorUserVO AutenticateValidatorUser(string cnpj, string password);

        void InsertValidation(ValidationVO validation);
    }
}
