/*
 * Checks a 22000 record line (tag <infCteSub>) under a 15000 parent. It may follow any of the
 * listed 15xxx, 16xxx or 17000 lines. It must be followed by one of its four child codes, and a
 * missing next line is rejected.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe22000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "22000";
            string tag = "<infCteSub>";
            string fatherLine = "15000";

            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            string linesPrevious = "15110;15200;15300;15400;16000;16200;16400;17000";
            // The message names only 15110, though eight codes are accepted.
            string previousLines = "15110";
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLines);
            }

            linesPrevious = "22100;22200;22230;22260";
            // IsNullOrEmpty is needed because an empty Next would match at index 0 and let a 22000
            // end the file with no child.
            if (linesPrevious.IndexOf(ctx.Next) < 0 ||
                String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLineNext + linesPrevious);
            }

            return null;
        }
    }
}
