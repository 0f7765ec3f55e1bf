/*
 * Checks a 50260 line (<ContingencyPrinterKey>) under the 50000 node. The previous line may be
 * 50000, 50100–50210, 50240 or 50250, and the next line must be in the follower list that starts
 * at 50270. It returns the first failing TransformError, or null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50260Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineActual = "50260", tagActual = "<ContingencyPrinterKey>";
			string LinePaterCorrect="50000";
            if (ctx.NodeCheck.Parent!=null && ctx.NodeCheck.Parent.LineNumber==System.Convert.ToInt32(LinePaterCorrect))
            {
                
            // 50260 is not in this list, so a second 50260 directly after the first is rejected.
            string lastsBlocks = "50000;50100;50110;50150;50160;50200;50210;50210;50240;50250";
                string LinePirDescription = "50000";
                if (lastsBlocks.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, "<ContingencyPrinterKey>", "", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
                }

                // Codes below 50270 are left out, keeping the block in ascending order after this
                // line.
                string nextPrevious = "10000;50270;50271;50280;50290;50295;610000";
                if (nextPrevious.IndexOf(ctx.Next) < 0 )
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, "<ContingencyPrinterKey>", "", InterpreterHelper.msgFailedLineOptionalNext);
                }
			}else{
  				// For a missing or wrong parent, the error is formatted from msgRepetLineNfe with
  				// 50260.
  				return new TransformError(ctx.ActualLine+ 1, "50260", "<ContingencyPrinterKey>", "", string.Format(InterpreterHelper.msgRepetLineNfe, lineActual)); 
  			}
            return null;
        }
    }
}
