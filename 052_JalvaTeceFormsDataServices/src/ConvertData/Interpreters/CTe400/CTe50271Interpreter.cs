/*
 * Checks a 50271 line (<BloquearImpressao>) with the same parent, predecessor and follower rules
 * as 50270. The parent must be the 50000 node, the previous line one of 50000–50260, and the next
 * line one of 10000, 50280, 50290, 50295 or 61000. It returns the first failing TransformError, or
 * null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50271Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineActual = "50271", tagActual = "<BloquearImpressao>";
			string LinePaterCorrect="50000";
            if (ctx.NodeCheck.Parent!=null && ctx.NodeCheck.Parent.LineNumber==System.Convert.ToInt32(LinePaterCorrect))
            {
                
            // 50270 is not listed, so 50271 cannot come straight after 50270.
            string lastsBlocks = "50000;50100;50110;50150;50160;50200;50210;50210;50240;50250;50260";
                string LinePirDescription = "50000";
                if (lastsBlocks.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
                }

                // Neither 50270 nor 50271 is here, so this line cannot repeat or pair with 50270.
                string nextPrevious = "10000;50280;50290;50295;61000";
                if (nextPrevious.IndexOf(ctx.Next) < 0 )
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLineOptionalNext);
                }
			}else{
  				// For a missing or wrong parent, the error is formatted from msgRepetLineNfe with
  				// 50271.
  				return new TransformError(ctx.ActualLine+ 1, lineActual, tagActual, "", string.Format(InterpreterHelper.msgRepetLineNfe, lineActual)); 
  			}
            return null;
        }
    }
}
