/*
 * Checks a 61150 line (<codigobarra>) inside a 61000 group. The previous line must be 61100 or
 * another 61150, so repeats are allowed. The next line may be 61150, 61200, a new 61000, 10000 or
 * nothing. It returns the first failing TransformError, or null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe61150Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineActual = "61150", tagActual = "<codigobarra>";
			string LinePaterCorrect="61000";
            if (ctx.NodeCheck.Parent!=null && ctx.NodeCheck.Parent.LineNumber==System.Convert.ToInt32(LinePaterCorrect))
            {
                
            // The first 61150 comes after 61100, and each later one comes after the previous
            // 61150.
            string lastsBlocks = "61100;61150";
                string LinePirDescription = "61100";
                if (lastsBlocks.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
                }

                // An empty Next passes because IndexOf("") is 0, so a 61150 may be the final line.
                string nextPrevious = "10000;61000;61150;61200";
                if (nextPrevious.IndexOf(ctx.Next) < 0 )
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLineOptionalNext);
                }
			}else{
				// Reached when the parent is null or its LineNumber is not 61000.
				return new TransformError(ctx.ActualLine+ 1, lineActual, tagActual, "",string.Format(InterpreterHelper.msgMissingFather, LinePaterCorrect)); 
			}
            return null;
        }
    }
}
