/*
 * Checks a 50280 line (<ePrintServerAddress>) by count and position only. Unlike the other 5xxxx
 * checks in this document, it makes no parent-node test. It allows one 50280, accepts any listed
 * 50000-block code before it, and allows only 10000 or 61000 after it.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe50280Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineActual = "50280", tagActual = "<ePrintServerAddress>";
			// A count above 1 is reported as a repeated line using msgRepetLineNfe.
			if (ctx.CountLine(lineActual) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", string.Format(InterpreterHelper.msgRepetLineNfe, lineActual));
            }
            
            string lastsBlocks = "50000;50100;50110;50150;50160;50200;50210;50240;50250;50260;50270;50271";
            string LinePirDescription="50000";
            // 50240 through 50271 are in this list too, so 50280 can directly follow them.
            if (lastsBlocks.IndexOf(ctx.Previous) < 0)
            {
               return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLinePrevious + LinePirDescription);
            }

            // With no IsNullOrEmpty test, an empty Next gives IndexOf 0 and passes, so 50280 may
            // be the last line.
            string nextPrevious = "10000;61000";
            if (nextPrevious.IndexOf(ctx.Next) < 0)
            {
               return new TransformError(ctx.ActualLine + 1, lineActual, tagActual, "", InterpreterHelper.msgFailedLineOptionalNext);
            }
            return null;
        }
    }
}
