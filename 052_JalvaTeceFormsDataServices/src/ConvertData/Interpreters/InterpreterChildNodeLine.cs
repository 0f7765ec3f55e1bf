/*
 * A leaf node in the interpreter line tree: IsParent is always false, and Check simply runs the
 * base ExecuteCheck with the same engine and context.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

    public class InterpreterChildNodeLine : InterpreterNodeLine
    {
        public InterpreterChildNodeLine(InterpreterParentNodeLine parent, int lineNumber, AbstractInterpreter interpreter) : base(parent, lineNumber, interpreter)
        { }

        public override void Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            base.ExecuteCheck(engine, ctx);
        }

        public override bool IsParent
        {
            get { return false; }
        }
    }
}
