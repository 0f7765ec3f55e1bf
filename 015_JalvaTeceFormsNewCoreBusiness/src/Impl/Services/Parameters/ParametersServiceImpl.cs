/*
 * Reads configuration objects of a requested type T through the DAO, on top of ServiceBase's
 * generic operations.
 */
using JalvaTec.eForms.New.Core.Services;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.Services.Parameters;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Parameters;
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;

namespace JalvaTec.eForms.New.Core.Business.Impl.Services.Parameters
{
    public class ParametersServiceImpl : ServiceBase<ParametersVO>, IParametersService
    {
        private IParametersDAO dao;

        public ParametersServiceImpl(IParametersDAO parametersDao) : base(parametersDao)
        {
            this.dao = parametersDao;
        }

        /// <summary>
        /// The DAO result is returned as it is. For a reference type T a missing config comes back
        /// as null, since default(T) is null.
        /// </summary>
        public T GetConfig<T>()
        {
            var teste = dao.GetConfig<T>();

            if (teste == null)
            {
                teste = default(T);
            }

            return teste;
        }
    }
}
