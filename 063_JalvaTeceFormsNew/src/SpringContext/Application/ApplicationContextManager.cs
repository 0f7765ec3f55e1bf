#region Imports

using System.Collections.Generic;

#endregion

namespace JalvaTec.eForms.New.SpringContext.Application
{
    /// <summary>
    /// 
    /// Singleton que gerencia os contextos de aplicação do eForms
    /// 
    /// Possui um contexto default que é criado sem nome chamado <see cref="DefaultContext"/>, 
    /// que é o contexto inicializado na subida da aplicação e é o que de fato deve ser 
    /// utilizado, porém pode-se colocar outros contextos sem um DatabaseDiscriminator unico
    /// e adicionar em um cache para evitar a recriação.
    /// 
    /// </summary>
    public class ApplicationContextManager
    {

        #region Private Properties

        /// <summary>
        /// All access goes through _lock, since contexts are created and looked up from any thread.
        /// </summary>
        private static IDictionary<string, ApplicationContext> _contexts;
        private static readonly object _lock;
        private static ApplicationContext _default;

        #endregion

        #region Public Properties

        public static ApplicationContext DefaultContext
        {
            get
            {
                lock (_lock)
                    return _default;

            }
        }

        #endregion

        #region Constructor
        static ApplicationContextManager()
        {
            _lock = new object();
            _contexts = new Dictionary<string, ApplicationContext>();
        }
        #endregion

        #region Public Static Methods

        /// <summary>
        /// The context is built outside the lock, so construction does not block lookups; Add
        /// throws on a duplicate name after the context has already been built.
        /// </summary>
        public static ApplicationContext CreateContext(string name, ApplicationContextData contextData, bool defaultCtx)
        {
            ApplicationContext ctx = new ApplicationContext(contextData);
            ctx.Name = name;

            lock (_lock)
            {
                _contexts.Add(name, ctx);

                // The last creation with defaultCtx true replaces the default; removing a context
                // does not clear it.
                if(defaultCtx)
                   _default = ctx;
            }

            return ctx;
        }

        public static ApplicationContext GetContext(string name)
        {
            lock (_lock)
                return _contexts[name];
        }

        public static bool ContextExists(string name)
        {
            lock (_lock)
                return _contexts.ContainsKey(name);
        }

        #endregion

        /// <summary>
        /// Removing a missing name does nothing.
        /// </summary>
        internal static void RemoveContext(string name)
        {
            lock (_lock)
            {
                _contexts.Remove(name);
            }
        }
    }
}
