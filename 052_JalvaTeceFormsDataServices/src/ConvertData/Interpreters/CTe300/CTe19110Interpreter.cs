/*
 * Validates a record coded 19110, labelled <ferroEnv> in errors, under a 19100 parent node. It may
 * follow the 19100 record or a 19111 record, which lets 19110 and 19111 lines alternate. A next
 * line is mandatory. Check returns the first failing test as a TransformError, or null.
 */
#pragma warning disable SA1401 // FieldsMustBePrivate
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe19110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lsLine = "19110";
            string lsNode = "<ferroEnv>";
            string sFather = "19100";

            /* Verificar se a linha pai existe */
            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(sFather))
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, string.Format(InterpreterHelper.msgMissingFather, sFather));
            }

            string sAccept = "19100;19111";
            string sStandard = "19100";

            /* Verificar a linha anterior */
            if (sAccept.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + sStandard);
            }

            /* Verificar a linha posterior */
            sAccept = "19110;19111";
            sStandard = "19111";
            // The next code must be 19110 or 19111. An empty Next is rejected explicitly because
            // IndexOf of an empty string would return 0. The message names only 19111.
            if (sAccept.IndexOf(ctx.Next) < 0 ||
                (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLineNext + sStandard);
            }

            return null;
        }
    }
}
