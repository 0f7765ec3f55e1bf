/*
 * Keeps a name-keyed table of interpreters that a subclass fills in RegisterAll, and returns the
 * interpreter registered under a given name.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters
{
    using System.Collections.Generic;

    public abstract class AbstractInterpreterFactory
    {
        #region Variables

        protected IDictionary<string, AbstractInterpreter> _interpreters = new Dictionary<string, AbstractInterpreter>();

        #endregion

        #region Constructor

        protected AbstractInterpreterFactory()
        {
            // Runs during base construction, before any subclass constructor body, so RegisterAll
            // cannot rely on state that body sets.
            RegisterAll();
        }

        #endregion

        #region RegisterAll

        public abstract void RegisterAll();

        #endregion

        #region GetInterpreter

        public AbstractInterpreter GetInterpreter(string name)
        {
            // An unknown name leaves interpreter null, so callers get null instead of an
            // exception.
            _interpreters.TryGetValue(name, out var interpreter);

            return interpreter;
        }

        #endregion
    }
}
