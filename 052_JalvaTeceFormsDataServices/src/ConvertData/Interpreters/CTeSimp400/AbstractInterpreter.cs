using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    /// <summary>
    /// Realiza o check dos dados de Origem para o destino.
    /// </summary>
    internal abstract class AbstractInterpreter
    {
        /// <summary>
        /// Subclasses hold no state, so one instance can check any number of lines.
        /// </summary>
        public AbstractInterpreter()
        {
        }

        /// <summary>
        /// Returns null when the line passes, otherwise the first failed rule. Each subclass checks
        /// the record code named in its class.
        /// </summary>
        public abstract TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx);
    }
}
