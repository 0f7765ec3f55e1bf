/*
 * Validates a record coded 20500, labelled <multimodal> in errors. Its parent node must be 15900,
 * and it must directly follow the 15900 record. Any next code must be in a list that also admits
 * its child 20510. Check returns the first failing test as a TransformError, or null when all
 * pass.
 */
#pragma warning disable SA1401 // FieldsMustBePrivate
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe20500Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lsLine = "20500";
            string lsNode = "<multimodal>";
            string sFather = "15900";

            /* Verificar se a linha pai existe */
            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(sFather))
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, string.Format(InterpreterHelper.msgMissingFather, sFather));
            }

            /* Verificar a linha anterior */
            string sStandard = "15900";
            // Previous is looked up inside the single code 15900. A Previous of 20000, for
            // instance, gives -1, and the error names 15900.
            if (sStandard.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLinePrevious + sStandard);
            }

            /* Verificar a linha posterior */
            string sAccept = "10000;20510;22000;22050;22100;22200;22300;25500;26000;50000;61000";
            if (sAccept.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lsLine, lsNode, string.Empty, InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
