/*
 * Validates a 22052 register, whose errors carry <fat>. It must have a 22050 parent, come directly
 * after that 22050, and be followed, if anything follows, by one of the listed registers. Check
 * returns null on success or a TransformError for the first failed rule.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe22052Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registerId = "22052";
            string fatherTab = "<fat>";

            //PAI
            string lineFather = "22050";

            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgMissingFather, lineFather));

            string linePrevious = "22050";

            //ANT
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + linePrevious);

            // 22052 is in neither its previous nor its next list, so only one may directly follow
            // a 22050. A 22056 may come after it.
            string lineNext = "10000;22056;22100;22200;22300;25500;26000;50000;61000";

            //PROX
            if (lineNext.IndexOf(ctx.Next) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }

    }
}
