/*
 * Checks a 50250 line (<PrinterKey>) under the 50000 node. It accepts 50000, 50100–50210 or 50240
 * as the previous line and 10000, 61000 or a code from 50260 upward as the next. It returns the
 * first failing TransformError, or null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50250Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineActual = "50250", tagActual = "<PrinterKey>";
			string LinePaterCorrect="50000";
            if (ctx.NodeCheck.Parent!=null && ctx.NodeCheck.Parent.LineNumber==System.Convert.ToInt32(LinePaterCorrect))
            {
                
            // 50240 is included, so 50250 may come directly after it. 50250 itself is absent, so
            // it cannot repeat.
            string lastsBlocks = "50000;50100;50110;50150;50160;50200;50210;50240";
                string LinePirDescription = "50000";
                if (lastsBlocks.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, "50250", "<PrinterKey>", "", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
                }

                // Codes up to 50250 are excluded, so the block only moves forward after this line.
                // An empty Next passes because IndexOf("") is 0.
                string nextPrevious = "10000;50260;50270;50271;50280;50290;50295;61000";
                if (nextPrevious.IndexOf(ctx.Next) < 0 )
                {
                    return new TransformError(ctx.ActualLine + 1, "50250", "<PrinterKey>", "", InterpreterHelper.msgFailedLineOptionalNext);
                }
			}else{
  				// For a missing or wrong parent, the error is formatted from msgRepetLineNfe with
  				// 50250.
  				return new TransformError(ctx.ActualLine+ 1, "50250", "<PrinterKey>", "", string.Format(InterpreterHelper.msgRepetLineNfe, lineActual)); 
  			}
            return null;
        }
    }
}
