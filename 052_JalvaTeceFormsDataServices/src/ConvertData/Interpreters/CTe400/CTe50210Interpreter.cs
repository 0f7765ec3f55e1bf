/*
 * Checks a 50210 line (<dadosAdicCodigoBarra>) against its parent and neighbours. The parent must
 * be the 50000 node, the previous line must be 50000 or one of the listed 50100–50210 codes, and
 * the next line must be in the follower list. It returns the first failing TransformError, or
 * null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50210Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineActual = "50210", tagActual = "<dadosAdicCodigoBarra>";
			string LinePaterCorrect="50000";
            // When the parent is absent or not 50000, control goes to the else branch, which
            // returns the missing-father error.
            if (ctx.NodeCheck.Parent!=null && ctx.NodeCheck.Parent.LineNumber==System.Convert.ToInt32(LinePaterCorrect))
            {
                
            string lastsBlocks = "50000;50100;50110;50150;50160;50200;50210";
                string LinePirDescription = "50000";
                if (lastsBlocks.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
                }

                string nextPrevious = "10000;50200;50210;50240;50250;50260;50270;50271;50280;50290;50295;61000";
                // Both 50200 and 50210 appear here, so the two may alternate or repeat. An empty
                // Next passes because IndexOf("") returns 0.
                if (nextPrevious.IndexOf(ctx.Next) < 0)
                {
                    return new TransformError(ctx.ActualLine+ 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLineOptionalNext);
                }
			}else{
				return new TransformError(ctx.ActualLine+ 1, lineActual, tagActual, "",string.Format(InterpreterHelper.msgMissingFather, LinePaterCorrect)); 
			}
            return null;
        }
    }
}
