/*
 * Validates a 23000 register, whose errors carry <infCTeComp>. Unlike its siblings under 15000,
 * its parent must be 11000. The preceding line must be one of the 14xxx registers or another
 * 23000, and an optional next line must come from the listed set. Check returns null on success or
 * a TransformError for the first failed rule.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe23000Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var registerId = "23000";
            var fatherTab = "<infCTeComp>";

            //PAI
            var lineFather = "11000";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgMissingFather, lineFather));

            // For example, a previous line of 14300 passes, because it is in this list, yet the
            // error message below names only the fatherLines subset.
            var linePrevious = "14100;14120;14145;14160;14190;14200;14210;14220;14300;14305;14400;14450;14460;14462;14464;14466;14468;14470;14472;14474;14476;14478;14480;14482;14484;14486;14488;14490;14505;14510;14900;23000";

            var fatherLines = "14100;14120;14145;14160;14190;14200;14210;14220";

            //ANT
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + fatherLines);

            var lineNext = "10000;23000;25500;26000;50000;61000";

            //PROX
            if (lineNext.IndexOf(ctx.Next) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineOptionalNext);

            return null;
        }

    }
}
