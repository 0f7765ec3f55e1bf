/*
 * Checks where a 50200 line (<obsDadosAdic>) may sit: its parent node must be the 50000 line, the
 * previous line must be 50000 or one of the listed 50100–50210 codes, and the next line must come
 * from the optional-follower list. Each test returns its own TransformError, and null means all
 * three passed.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
			string lineActual = "50200";
            string tagActual = "<obsDadosAdic>";
            string LinePaterCorrect="50000";
            
            
			// A missing parent and a parent whose LineNumber is not 50000 both give the
			// missing-father error naming 50000.
			if (ctx.NodeCheck.Parent==null || ctx.NodeCheck.Parent.LineNumber!=System.Convert.ToInt32(LinePaterCorrect))
            {
                return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "",string.Format(InterpreterHelper.msgMissingFather, LinePaterCorrect));
            }

                string lastsBlocks = "50000;50100;50110;50150;50160;50200;50210";
                string LinePirDescription="50000";
                
                // IndexOf is a substring search over the semicolon list, so a Previous passes when
                // its text appears anywhere in it. The message names only 50000.
                if (lastsBlocks.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
                }

                // 50200 is listed here, so 50200 lines may repeat back to back. An empty Next
                // passes because IndexOf("") is 0.
                string nextPrevious = "10000;50200;50210;50240;50250;50260;50270;50271;50280;50290;50295;61000";
                if (nextPrevious.IndexOf(ctx.Next) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLineOptionalNext);
                }
            return null;
        }
    }
}
