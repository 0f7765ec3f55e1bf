/*
 * Validates where a 19111 register may appear, tagging its errors with <enderFerro>. Check
 * requires the tree parent to be 19110, the preceding line to be 19110, and the following line to
 * be in a fixed list. It returns null when all three hold, or a TransformError for the first rule
 * broken.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe19111Interpreter : AbstractInterpreter
    {
        public override TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var registerId = "19111";
            var fatherTab = "<enderFerro>";

            //Father
            var lineFather = "19110";
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", string.Format(InterpreterHelper.msgMissingFather, lineFather));

            var linePrevious = "19110";

            //Prev
            if (linePrevious.IndexOf(ctx.Previous) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLinePrevious + linePrevious);

            // IndexOf is a substring search, so an empty ctx.Next returns 0 and passes. A missing
            // following line is therefore accepted, which is why the optional-next message is
            // used.
            var lineNext = "10000;19110;22000;22050;22100;22200;22300;25500;26000;50000;61000";

            //Next
            if (lineNext.IndexOf(ctx.Next) < 0)
                return new TransformEngines.TransformError(ctx.ActualLine + 1, registerId, fatherTab, "", InterpreterHelper.msgFailedLineOptionalNext);
            return null;
        }

    }
}
