/*
 * Checks a 50295 line (<RespTecContingencias>) under the 50000 node. 50295 is in both its
 * predecessor and follower lists, so a run of these lines is allowed. After the run comes 10000,
 * 61000 or the end. It returns the first failing TransformError, or null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50295Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineActual = "50295", tagActual = "<RespTecContingencias>";
			string LinePaterCorrect="50000";
            if (ctx.NodeCheck.Parent!=null && ctx.NodeCheck.Parent.LineNumber==System.Convert.ToInt32(LinePaterCorrect))
            {
                
            // 50295 may follow 50000, 50100–50210 or another 50295. The later codes 50240–50290
            // are not accepted before it.
            string lastsBlocks = "50000;50100;50110;50150;50160;50200;50210;50295";
                string LinePirDescription = "50000";
                if (lastsBlocks.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
                }

                // An empty Next passes because IndexOf("") returns 0, so a 50295 may close the
                // document.
                string nextPrevious = "10000;50295;61000";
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
