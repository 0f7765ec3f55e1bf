/*
 * Checks a 50290 line (<BaseForm>) under the 50000 node. The previous line may be 50000 or one of
 * 50100–50210, and only 10000 or 61000 may follow. It returns the first failing TransformError, or
 * null when the line fits.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50290Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineActual = "50290", tagActual = "<BaseForm>";
			string LinePaterCorrect="50000";
            if (ctx.NodeCheck.Parent!=null && ctx.NodeCheck.Parent.LineNumber==System.Convert.ToInt32(LinePaterCorrect))
            {
                
            // 50240 through 50280 are not listed, so 50290 cannot follow those lines. 50290 itself
            // is absent, so it cannot repeat.
            string lastsBlocks = "50000;50100;50110;50150;50160;50200;50210";
                string LinePirDescription = "50000";
                if (lastsBlocks.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
                }

                // An empty Next passes because IndexOf("") is 0. Any other code outside 10000 and
                // 61000 gives the optional-next error.
                string nextPrevious = "10000;61000";
                if (nextPrevious.IndexOf(ctx.Next) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLineOptionalNext);
                }
			}else{
				// Reached when the parent is null or its LineNumber is not 50000.
				return new TransformError(ctx.ActualLine+ 1, lineActual, tagActual, "",string.Format(InterpreterHelper.msgMissingFather, LinePaterCorrect)); 
			}
            return null;
        }
    }
}
