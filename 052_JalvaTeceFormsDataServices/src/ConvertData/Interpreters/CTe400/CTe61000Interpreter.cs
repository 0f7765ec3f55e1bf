/*
 * Checks a 61000 line (<documento>), which must hang under the 11000 node. It must come after one
 * of a long list of earlier codes and must be followed by 61100. The 61xxx checks in this document
 * then chain 61000, 61100, one or more 61150, optional 61200 lines, and then 10000, another 61000
 * or the end. It returns the first failing TransformError, or null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe61000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineActual = "61000", tagActual = "<documento>";
			string LinePaterCorrect = "11000";
            if (ctx.NodeCheck.Parent != null && ctx.NodeCheck.Parent.LineNumber == System.Convert.ToInt32(LinePaterCorrect))
            {
                // The test is a substring search of Previous in this text, so any code in the
                // list, including the 5xxxx additional-data lines and 61150 or 61200 from an
                // earlier 61000 group, is accepted.
                string lastsBlocks = "16000;16210;17100;17200;18000;18050;18100;18110;18120;18123;18126;19310;19320;19330;19332;19336;20000;20500;20510;22000;22050;22100,23000;24100;24120;24145;24160;24190;24200;24210;24300;50100;50110;50150;50160;50200;50210;50240;50250;50260;50270;50271;50280;50290;50295;61150;61200";
                // This string is only message text: it names a subset of the accepted
                // predecessors.
                string LinePirDescription = "16000;17100;18000;20000;24100;24120;24145;24160;24190;24200;24210";
                if (lastsBlocks.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
                }

                string nextCheck = "61100";
                // IndexOf("") is 0, so an empty Next is rejected by the IsNullOrEmpty test rather
                // than by the search.
                if (nextCheck.IndexOf(ctx.Next) < 0||string.IsNullOrEmpty(ctx.Next))
                {
                    return new TransformError(ctx.ActualLine+ 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLineNext + nextCheck);
                }

            }else{
					return new TransformError(ctx.ActualLine+ 1, lineActual, tagActual, "",  string.Format(InterpreterHelper.msgMissingFather, LinePaterCorrect)); 
				}
            return null;
        }
    }
}
