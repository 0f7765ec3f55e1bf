/*
 * Checks a 20100 line, which must sit directly between 20000 and 20150. A repeated 20100 fails
 * first. Then a previous code other than 20000 fails, and then a missing or different next code
 * fails.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe20100Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "20100";
			string tag = "<formulario>";
			TransformError result;
			if (ctx.CountLine(code) > 1)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
			}
			else
			{
				string previousLines;
				previousLines = "20000";
				string prevCause = "20000";
				// The test is a substring search, so Previous "20000" passes, while Previous
				// "20100" fails with the previous-line error that names 20000.
				if (previousLines.IndexOf(ctx.Previous) < 0)
				{
					result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
				}
				else
				{
					string nextLines;
					nextLines = "20150";
					if (nextLines.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
					{
						result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLineNext + nextLines);
					}
					else
					{
						result = null;
					}
				}
			}
			return result;
		}
	}
}
