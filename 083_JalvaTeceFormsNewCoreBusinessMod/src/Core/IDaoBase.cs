using System.Reflection;

namespace JalvaTec.eForms.New.Core.DAO
{
    /// <summary>
    /// Operations every DAO of the New Connector has (DaoBase of 022); services reach them through
    /// ServiceBase.
    /// </summary>
    public interface IDaoBase<T>
    {
        T Create(T entity);
        T GetById(long id);
        T GetByIdHQL(long id);
        T SaveOrUpdate(T entity);
        T Update(T entity);
        void UpdateById(T entity, params PropertyInfo[] properties);
        void Delete(T entity);
        System.Collections.Generic.IList<T> LoadAll();
    }
}
