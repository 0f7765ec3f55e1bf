/*
 * Validates a record coded 20000, labelled <duto> in errors. It must have a 15900 parent node and
 * follow the 15900 record directly. Check then requires any next code to be one of the listed
 * codes, and returns the first failure as a TransformError, or null.
 */
#pragma warning disable SA1401 // FieldsMustBePrivate
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe20000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lsLine = "20000";
            string lsNode = "<duto>";
            string sFather = "15900";

            /* Verificar se a linha pai existe */
            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(sFather))
            {
                // The error is reported at ActualLine + 1, and the message template is filled with
                // 15900.
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, string.Format(InterpreterHelper.msgMissingFather, sFather));
            }

            /* Verificar a linha anterior */
            string sStandard = "15900";
            if (sStandard.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + sStandard);
            }

            /* Verificar a linha posterior */
            string sAccept = "10000;22000;22050;22100;22200;22300;25500;26000;50000;61000";
            // The allowed next codes contain no code in the 20000 range, so no such record may
            // follow 20000 directly.
            if (sAccept.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
