/*
 * Validates a record coded 22100, labelled <infCteSub> in errors, under a 15000 parent node. The
 * previous record may be any code that 22050 accepts, or 22050, 22052 or 22056. A next line is
 * mandatory and must be 22109 or 22110. Check returns the first failure as a TransformError, or
 * null.
 */
#pragma warning disable SA1401 // FieldsMustBePrivate
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe22100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lsLine = "22100";
            string lsNode = "<infCteSub>";
            string sFather = "15000";

            /* Verificar se a linha pai existe */
            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(sFather))
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, string.Format(InterpreterHelper.msgMissingFather, sFather));
            }

            /* Verificar a linha anterior */
            string sAccept = "16000;16210;17200;17300;17310;18000;18050;18100;18110;18123;18126;19000;19100;19111;20000;20500;20510;22000;22050;22052;22056";
            string sStandard = "16000;17200;18000;19000;20000;20500";
            if (sAccept.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + sStandard);
            }

            /* Verificar a linha posterior */
            sAccept = "22109;22110";
            sStandard = "22109;22110";
            // The IsNullOrEmpty test rejects an empty Next, which IndexOf alone would accept at
            // index 0. A failure lists 22109 and 22110.
            if (sAccept.IndexOf(ctx.Next) < 0 ||
                (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLineNext + sStandard);
            }

            return null;
        }
    }
}
