/*
 * Validates a 22000 record, reported under <infCteSub>, that heads the 22100 to 22260 lines. Its
 * parent node must be record 15000, the line before must be one of eight listed codes, and the
 * line after must be one of its four child codes. The first failing check returns a
 * TransformError; null means the placement is accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe22000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "22000";
            var node = "<infCteSub>";
            var previousExpected = "15000";
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, previousExpected));
            }

            var lastCte = "15110";
            var listPreviousValid = "15110;15200;15300;15400;16000;16200;16400;17000";

            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + lastCte);
            }

            var listNextValid = "22100;22200;22230;22260";

            // IsNullOrEmpty rejects an empty Next, which IndexOf alone accepts at index 0, so at
            // least one child line must follow 22000.
            if (listNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLineNext + listNextValid);
            }

            return null;
        }
    }
}
