/*
 * Checks a 61200 line placed under the 61000 node. It must follow 61150 or another 61200, and may
 * be followed by more 61200 lines, a new 61000, 10000 or nothing. Its errors carry an empty tag
 * string. It returns the first failing TransformError, or null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe61200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineActual = "61200";
            string LinePaterCorrect = "61000";
            if (ctx.NodeCheck.Parent != null && ctx.NodeCheck.Parent.LineNumber == System.Convert.ToInt32(LinePaterCorrect))
            {
                
            // 61100 is not accepted, so at least one 61150 must come before the first 61200.
            string lastsBlocks = "61150;61200";
                string LinePirDescription = "61150";
                if (lastsBlocks.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, "", "", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
                }

                // 61150 is absent, so 61150 lines cannot return once 61200 has started. An empty
                // Next passes because IndexOf("") is 0.
                string nextPrevious = "10000;61000;61200";
                if (nextPrevious.IndexOf(ctx.Next) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, "", "", InterpreterHelper.msgFailedLineOptionalNext);
                }
            }else{
  				return new TransformError(ctx.ActualLine + 1, lineActual, "", "", string.Format(InterpreterHelper.msgMissingFather, LinePaterCorrect));
  			}
            return null;
        }
    }
}
