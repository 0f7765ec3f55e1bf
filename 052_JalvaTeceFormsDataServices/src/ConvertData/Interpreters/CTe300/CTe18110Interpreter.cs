/*
 * Checks that a record coded 18110, labelled <lacre> in errors, sits under an 18100 parent node
 * and follows an 18100 record or another 18110. Any next code must come from the allowed list.
 * Check stops at the first failed test and returns its TransformError; null means the line is
 * placed correctly.
 */
#pragma warning disable SA1401 // FieldsMustBePrivate
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe18110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lsLine = "18110";
            string lsNode = "<lacre>";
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
                // Although 18110 may also come before this record, the message appends only
                // sStandard, so it names 18100 as the expected previous record.
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + sStandard);
            }

            /* Verificar a linha posterior */
            sAccept = "10000;18100;18110;18120;22000;22050;22100;22200;22300;25500;26000;50000;61000";
            // IndexOf on an empty Next returns 0, so an empty next code passes this optional
            // check.
            if (sAccept.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
