/*
 * Checks that a 22230 record, reported under <refNF>, sits under a 22000 parent node, comes right
 * after the 22000 line, and is followed by a listed line that lies outside the 22000 group. The
 * first failing check yields a TransformError naming 22230; a null result means the placement is
 * accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    class CTe22230Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            var line = "22230";
            var node = "<refNF>";
            var previousExpected = "22000";
            // The || short-circuits, so Parent.LineNumber is read only when Parent is not null.
            if (ctx.NodeCheck.Parent == null || (ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(previousExpected)))
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, previousExpected));
            }

            var lastLine = "22000";
            var listPreviousValid = lastLine;
            // A single-code list still uses a substring test, so 22000 or any part of it, such as
            // "2000", passes.
            if (listPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLinePrevious + lastLine);
            }

            var listNextValid = "10000;23000;25500;26000;50000;61000";
            // Like 22100, this accepts an empty Next (IndexOf gives 0), so 22230 may be the last
            // line of the file.
            if (listNextValid.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, node, "",
                    InterpreterHelper.msgFailedLineNext + listNextValid);
            }

            return null;
        }
    }
}
