/*
 * Checks a 21100 line, which must come right after 21000 and be followed by 21150 or 21200. There
 * is no repeat count, and null means both hold.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe21100Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "21100";
			string tag = "<formulario>";
			string previousLines;
			previousLines = "21000";
			string prevCause = "21000";
			TransformError result;
			if (previousLines.IndexOf(ctx.Previous) < 0)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
			}
			else
			{
				string nextLines;
				nextLines = "21150;21200";
				// Next "21150" passes. An empty Next fails, and so does "21000", since it is not a
				// substring of "21150;21200".
				if (nextLines.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
				{
					result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLineNext + nextLines);
				}
				else
				{
					result = null;
				}
			}
			return result;
		}
	}
}
