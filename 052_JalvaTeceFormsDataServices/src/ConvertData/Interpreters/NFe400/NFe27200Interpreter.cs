/*
 * Checks a 27200 line, which must follow 27100 and be followed by one of the listed codes 27210
 * through 27260. A repeated 27200 fails first, then a wrong previous code, then a missing or
 * unlisted next code. Null means all checks passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe27200Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "27200";
			string tag = "<agendamento>";
			TransformError result;
			if (ctx.CountLine(code) > 1)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
			}
			else
			{
				string previousLines = "27100";
				string prevCause = "27100";
				if (previousLines.IndexOf(ctx.Previous) < 0)
				{
					result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
				}
				else
				{
					string nextLines;
					nextLines = "27210;27220;27230;27240;27250;27260";
					// Next "27230" passes, so the next line may be any listed code, not only the
					// lowest; an empty Next fails through IsNullOrEmpty.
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
