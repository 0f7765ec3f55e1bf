/*
 * Checks a 30100 line, which must follow 30000 or another 30100 and be followed by 2000 or another
 * 30100. Null means both hold.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe30100Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "30100";
			string tag = "<item>";
			string previousLines = "30000;30100";
			string prevCause = "30000";
			TransformError result;
			if (previousLines.IndexOf(ctx.Previous) < 0)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
			}
			else
			{
				string nextLines = "2000;30100";
				// An empty Next passes, since IndexOf returns 0 and no IsNullOrEmpty test follows.
				// A failure uses the required-next message and appends "2000;30100".
				if (nextLines.IndexOf(ctx.Next) < 0)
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
