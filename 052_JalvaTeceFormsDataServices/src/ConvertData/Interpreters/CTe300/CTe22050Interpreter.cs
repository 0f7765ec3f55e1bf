/*
 * Validates a record coded 22050, labelled <cobr> in errors, under a 15000 parent node. It accepts
 * the same previous codes as 22000, including 22000 itself. Any next code may be one of its
 * children, 22052 or 22056, or another listed code. Check returns the first failure, or null.
 */
#pragma warning disable SA1401 // FieldsMustBePrivate
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe22050Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lsLine = "22050";
            string lsNode = "<cobr>";
            string sFather = "15000";

            /* Verificar se a linha pai existe */
            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(sFather))
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, string.Format(InterpreterHelper.msgMissingFather, sFather));
            }

            /* Verificar a linha anterior */
            string sAccept = "16000;16210;17200;17300;17310;18000;18050;18100;18110;18123;18126;19000;19100;19111;20000;20500;20510;22000";
            string sStandard = "16000;17200;18000;19000;20000;20500";
            if (sAccept.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + sStandard);
            }

            /* Verificar a linha posterior */
            sAccept = "10000;22052;22056;22100;22200;22300;25500;26000;50000;61000";
            // Unlike the list in 22000, this one contains neither 22000 nor 22050, so neither may
            // directly follow a 22050 record.
            if (sAccept.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
