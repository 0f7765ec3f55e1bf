/*
 * Checks a 50240 line (<ErpControl>) placed under the 50000 node. The previous line must be 50000
 * or one of 50100–50210, and the next line must be 10000, 61000 or a code from 50250 upward. It
 * returns the first failing TransformError, or null when the line fits.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50240Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineActual = "50240", tagActual = "<ErpControl>";
			string LinePaterCorrect="50000";
            if (ctx.NodeCheck.Parent!=null && ctx.NodeCheck.Parent.LineNumber==System.Convert.ToInt32(LinePaterCorrect))
            {
                
            // 50240 is absent from this list, so two 50240 lines cannot be adjacent.
            string lastsBlocks = "50000;50100;50110;50150;50160;50200;50210";
                string LinePirDescription = "50000";
                if (lastsBlocks.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, "50240", tagActual, "", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
                }

                // 50200, 50210 and 50240 are left out, so after 50240 only later codes in the
                // 50000 block, 10000 or 61000 may follow.
                string nextPrevious = "10000;50250;50260;50270;50271;50280;50290;50295;61000";
                if (nextPrevious.IndexOf(ctx.Next) < 0 )
                {
                    return new TransformError(ctx.ActualLine + 1, "50240", tagActual, "", InterpreterHelper.msgFailedLineOptionalNext);
                }
			}else{
  				// For a missing or wrong parent, the error text comes from msgRepetLineNfe
  				// formatted with 50240.
  				return new TransformError(ctx.ActualLine+ 1, "50240", tagActual, "", string.Format(InterpreterHelper.msgRepetLineNfe, lineActual)); 
  			}
            return null;
        }
    }
}
