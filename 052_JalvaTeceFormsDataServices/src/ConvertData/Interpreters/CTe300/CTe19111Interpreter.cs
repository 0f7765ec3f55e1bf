/*
 * Validates a record coded 19111, labelled <enderFerro> in errors. Its parent node must be 19110,
 * and it must come right after the 19110 record. The next code is optional, and because 19110 is
 * in its list, another 19110 record may follow. Check returns the first failure, or null.
 */
#pragma warning disable SA1401 // FieldsMustBePrivate
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe19111Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lsLine = "19111";
            string lsNode = "<enderFerro>";
            string sFather = "19110";

            /* Verificar se a linha pai existe */
            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(sFather))
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, string.Format(InterpreterHelper.msgMissingFather, sFather));
            }

            /* Verificar a linha anterior */
            string sStandard = "19110";
            if (sStandard.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + sStandard);
            }

            /* Verificar a linha posterior */
            string sAccept = "10000;19110;22000;22050;22100;22200;22300;25500;26000;50000;61000";
            if (sAccept.IndexOf(ctx.Next) < 0)
            {
                // An empty Next passes this check because IndexOf returns 0 for an empty string.
                // No code list is appended to this message.
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
