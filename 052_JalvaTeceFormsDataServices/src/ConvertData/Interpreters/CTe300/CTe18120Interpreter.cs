/*
 * Validates a record coded 18120, labelled <infDoc> in errors. Its parent node must be 18100, the
 * previous record must be 18100 or 18110, and the next record must be 18123 or 18126. Unlike the
 * records whose next line is optional, this one needs a following line. Check returns the first
 * failure as a TransformError, or null.
 */
#pragma warning disable SA1401 // FieldsMustBePrivate
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe18120Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lsLine = "18120";
            string lsNode = "<infDoc>";
            string sFather = "18100";

            /* Verificar se a linha pai existe */
            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(sFather))
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, string.Format(InterpreterHelper.msgMissingFather, sFather));
            }

            string sAccept = "18100;18110";
            string sStandard = "18100";

            /* Verificar a linha anterior */
            if (sAccept.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + sStandard);
            }

            /* Verificar a linha posterior */
            sAccept = "18123;18126";
            sStandard = "18123;18126";
            // The IsNullOrEmpty test is needed because IndexOf of an empty string returns 0 and
            // would otherwise let an empty Next pass. The message lists both allowed codes.
            if (sAccept.IndexOf(ctx.Next) < 0 ||
                (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLineNext + sStandard);
            }

            return null;
        }
    }
}
