/*
 * Checks a 50110 record line (tag <B2BFileType>), which must come directly after a 50100. It
 * checks no parent node, only the previous and next lines.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe50110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "50110";
            string tag = "<B2BFileType>";
            string fatherLine = "50100";

            // The search is a substring match against "50100", so an empty Previous also gives
            // index 0 and passes.
            if (fatherLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + fatherLine);
            }

            string linesPrevious = "10000;50100;50150;50160;50200;50240;50270;50271;50280;50290;61000";
            // An empty Next matches at index 0, so a 50110 may end the file.
            if (linesPrevious.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
