/*
 * Loads a configuration entity of any mapped type by HQL on the current session.
 */
using JalvaTec.eForms.New.Core.Business.Model.VO.Parameters;
using JalvaTec.eForms.New.Core.DAO;
using JalvaTec.eForms.New.Core.IBusiness.Interfaces.DAO.Parameters;
using System;

namespace JalvaTec.eForms.New.Core.Business.NHibernate.DAO.Parameters
{
    public class ParametersDAOImpl : DaoBase<ParametersVO>, IParametersDAO
    {
        public T GetConfig<T>()
        {
            // The HQL entity name comes from typeof(T).Name, so T must be a mapped entity. The
            // query is cacheable, and UniqueResult throws if more than one row exists.
            return CurrentSession.CreateQuery(String.Format( "from {0} c", typeof( T ).Name ))
                .SetCacheable(true)
                .UniqueResult<T>();
        }
    }
}
