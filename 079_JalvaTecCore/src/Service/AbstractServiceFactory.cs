using System.Collections;

namespace JalvaTec.Core.Service
{
    /// <summary>
    /// Base of the service factories: each factory registers one ICreateService per key in
    /// RegisterAll, and GetService builds a new service from the creator under that key.
    /// </summary>
    public abstract class AbstractServiceFactory
    {
        private readonly Hashtable _creators = new Hashtable();

        protected AbstractServiceFactory()
        {
            RegisterAll();
        }

        protected abstract void RegisterAll();

        /// <summary>
        /// Registering a key again replaces the earlier creator.
        /// </summary>
        protected void Register(ICreateService creator)
        {
            _creators[creator.Key()] = creator;
        }

        /// <summary>
        /// A new service on each call; null for a key nothing registered.
        /// </summary>
        public IBusinessService GetService(string key)
        {
            var creator = (ICreateService)_creators[key];
            return creator == null ? null : creator.Service();
        }
    }
}
