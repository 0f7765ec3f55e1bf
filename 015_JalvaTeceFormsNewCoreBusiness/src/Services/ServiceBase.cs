using System.Reflection;
using JalvaTec.eForms.New.Core.DAO;

namespace JalvaTec.eForms.New.Core.Services
{
    /// <summary>
    /// Operations every New Core service offers over its entity, as the services call them on base.
    /// </summary>
    public interface IServiceBase<T>
    {
        T Create(T entity);
        T GetById(long id);
        T GetByIdHQL(long id);
        T LoadById(long id);
        T SaveOrUpdate(T entity);
        T Update(T entity);
        void UpdateById(T entity, params PropertyInfo[] properties);
        void Delete(T entity);
    }

    /// <summary>
    /// Base of the New Core services: hands each operation on to the DAO the context injects.
    /// </summary>
    public abstract class ServiceBase<T> : IServiceBase<T> where T : class
    {
        private readonly IDaoBase<T> _dao;

        protected ServiceBase(IDaoBase<T> dao)
        {
            _dao = dao;
        }

        public virtual T Create(T entity)
        {
            return _dao.Create(entity);
        }

        public virtual T GetById(long id)
        {
            return _dao.GetById(id);
        }

        /// <summary>The entity by its id, as GetById reads it (the name the processors call).</summary>
        public virtual T LoadById(long id)
        {
            return _dao.GetById(id);
        }

        public virtual T GetByIdHQL(long id)
        {
            return _dao.GetByIdHQL(id);
        }

        public virtual T SaveOrUpdate(T entity)
        {
            return _dao.SaveOrUpdate(entity);
        }

        public virtual T Update(T entity)
        {
            return _dao.Update(entity);
        }

        public virtual void UpdateById(T entity, params PropertyInfo[] properties)
        {
            _dao.UpdateById(entity, properties);
        }

        public virtual void Delete(T entity)
        {
            _dao.Delete(entity);
        }
    }
}
