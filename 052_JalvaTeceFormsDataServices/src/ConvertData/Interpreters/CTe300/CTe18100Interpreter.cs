/*
 * Validates where a record coded 18100 may sit in the line-coded text that is turned into XML, and
 * uses <detCont> as the node label in errors. Check tests the parent node first, then the previous
 * record code, then the next one. It returns a TransformError for the first test that fails, so
 * later tests are skipped, or null when all three pass.
 */
#pragma warning disable SA1401 // FieldsMustBePrivate
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe18100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lsLine = "18100";
            string lsNode = "<detCont>";
            string sFather = "18000";

            /* Verificar se a linha pai existe */
            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(sFather))
            {
                // The reported line is ActualLine + 1, so an ActualLine of 41 is reported as 42,
                // and the message template is filled with the expected parent code 18000.
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, string.Format(InterpreterHelper.msgMissingFather, sFather));
            }

            string sAccept = "18000;18050;18100;18110;18123;18126";
            string sStandard = "18000";

            /* Verificar a linha anterior */
            if (sAccept.IndexOf(ctx.Previous) < 0)
            {
                // A failure names only 18000, even though five other previous codes are accepted.
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + sStandard);
            }

            /* Verificar a linha posterior */
            sAccept = "10000;18100;18110;18120;22000;22050;22100;22200;22300;25500;26000;50000;61000";
            if (sAccept.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
