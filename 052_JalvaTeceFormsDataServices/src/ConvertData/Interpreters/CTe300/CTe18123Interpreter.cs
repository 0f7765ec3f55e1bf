/*
 * Validates a record coded 18123, labelled <infNF> in errors, placed under an 18120 parent node.
 * It may follow the 18120 record or another 18123, so several can repeat in a row. Check returns
 * the first failed test as a TransformError, or null when the line is accepted.
 */
#pragma warning disable SA1401 // FieldsMustBePrivate
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe18123Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lsLine = "18123";
            string lsNode = "<infNF>";
            string sFather = "18120";

            /* Verificar se a linha pai existe */
            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(sFather))
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, string.Format(InterpreterHelper.msgMissingFather, sFather));
            }

            string sAccept = "18120;18123";
            string sStandard = "18120";

            /* Verificar a linha anterior */
            if (sAccept.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + sStandard);
            }

            /* Verificar a linha posterior */
            sAccept = "10000;18100;18123;22000;22050;22100;22200;22300;25500;26000;50000;61000";
            // The allowed next codes include 18123 for a repeat and 18100 for another record of
            // that code. The match is a substring search of the semicolon-separated list.
            if (sAccept.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
