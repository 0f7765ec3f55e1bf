/*
 * Checks a 61100 line (<formulario>), the fixed second line of a 61000 group. Its parent must be
 * the 61000 node, the line before must be 61000, and the line after must be 61150. It returns the
 * first failing TransformError, or null.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe61100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineActual = "61100", tagActual = "<formulario>";
			string LinePaterCorrect = "61000";
            if (ctx.NodeCheck.Parent != null && ctx.NodeCheck.Parent.LineNumber == System.Convert.ToInt32(LinePaterCorrect))
            {
            	
                string LinePirDescription = "61000";
                // The single code doubles as list and message. IndexOf("") is 0, so an empty
                // Previous also passes this test.
                if (LinePirDescription.IndexOf(ctx.Previous) < 0)
                {
                    return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
                }

                string nextCheck = "61150";
                // An empty Next fails here, so a 61100 line cannot end the document.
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
