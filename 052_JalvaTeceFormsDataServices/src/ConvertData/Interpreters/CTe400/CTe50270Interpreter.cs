/*
 * Checks a 50270 line (<NaoImprimirDocumento>) under the 50000 node. The previous line may be any
 * of 50000–50260 in the list, and the next line must be 10000, 50280, 50290, 50295 or 61000. It
 * returns the first failing TransformError, or null when the line fits.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50270Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineActual = "50270", tagActual = "<NaoImprimirDocumento>";
			string LinePaterCorrect="50000";
            if (ctx.NodeCheck.Parent!=null && ctx.NodeCheck.Parent.LineNumber==System.Convert.ToInt32(LinePaterCorrect))
            {
                
            // 50271 is not in this list, and 50271's own follower list does not hold 50270.
            string lastsBlocks = "50000;50100;50110;50150;50160;50200;50210;50210;50240;50250;50260";
                string LinePirDescription = "50000";
                if (lastsBlocks.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
                }

                // 50271 is absent, so 50270 and 50271 cannot be adjacent in either order. An empty
                // Next passes because IndexOf("") is 0.
                string nextPrevious = "10000;50280;50290;50295;61000";
                if (nextPrevious.IndexOf(ctx.Next) < 0 )
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLineOptionalNext);
                }
			}else{
  				// For a missing or wrong parent, the error is formatted from msgRepetLineNfe with
  				// 50270.
  				return new TransformError(ctx.ActualLine+ 1, lineActual, tagActual, "", string.Format(InterpreterHelper.msgRepetLineNfe, lineActual)); 
  			}
            return null;
        }
    }
}
