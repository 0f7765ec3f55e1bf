/*
 * Validates a record coded 22110, labelled <tomaICMS> in errors. It must have a 22100 parent node
 * and follow the 22100 record directly. A next line is required and must be 22111, 22112 or 22113.
 * Check returns the first failing test as a TransformError, or null.
 */
#pragma warning disable SA1401 // FieldsMustBePrivate
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe22110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lsLine = "22110";
            string lsNode = "<tomaICMS>";
            string sFather = "22100";

            /* Verificar se a linha pai existe */
            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(sFather))
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, string.Format(InterpreterHelper.msgMissingFather, sFather));
            }

            /* Verificar a linha anterior */
            string sStandard = "22100";
            if (sStandard.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + sStandard);
            }

            /* Verificar a linha posterior */
            sStandard = "22111;22112;22113";
            // sStandard serves as both the accept list and the message text. The explicit empty
            // test is needed because IndexOf of an empty string returns 0.
            if (sStandard.IndexOf(ctx.Next) < 0 ||
                (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLineNext + sStandard);
            }

            return null;
        }
    }
}
