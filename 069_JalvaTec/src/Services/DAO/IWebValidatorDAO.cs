/*
 * Declares internal data access for validator users, which are keyed by a long id or found by
 * CNPJ, and for recording validations.
 */
using JalvaTec.Core.DAO;
using JalvaTec.Services.Business.WebValidator;

namespace JalvaTec.Services.DAO
{
    interface IWebValidatorDAO : IDatabaseDAO
    {
        void InsertValidatorUser(ValidatorUserVO user);
        void UpdateValidatorUser(ValidatorUserVO user);
        void DeleteValidatorUser(long userId);
        ValidatorUserVO FindValidatorUserByCNPJ(string cnpj);
        void InsertValidation(ValidationVO validation);
    }
}
