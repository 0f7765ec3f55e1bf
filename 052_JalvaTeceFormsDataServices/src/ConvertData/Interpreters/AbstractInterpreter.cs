/*
 * Declares the abstract check every interpreter implements: it takes a transform engine and
 * interpreter context and returns a TransformError.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

    public abstract partial class AbstractInterpreter
    {
        public abstract TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx);
    }
}
