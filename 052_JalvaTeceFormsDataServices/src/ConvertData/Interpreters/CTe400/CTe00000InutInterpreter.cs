/*
 * Validates the 00000 line that opens an <inutCTe> document: a repeated 00000 is rejected and the
 * following line must be 00010. Null means the line passed; otherwise the first failing test's
 * TransformError is returned.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
	internal class CTe00000InutInterpreter:AbstractInterpreter
    {
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
			string nextCheck = string.Empty;
			string linesActual = "00000";
			string tagActual = "<inutCTe>";
			
			// CountLine receives "0000", the code without its first character; a count above 1 is
			// reported as a repeated line.
			if (ctx.CountLine(linesActual.Substring(1)) > 1)
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual, "", string.Format(InterpreterHelper.msgRepetLineCte, linesActual));
			}

			nextCheck = "00010I";
			if (nextCheck.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine+ 1, linesActual, tagActual, "", InterpreterHelper.msgFailedLineNext + nextCheck.Replace("I", ""));
			}
			return null;
		}
    }
}
