/*
 * Checks where a 10271 line sits and returns a TransformError for the first rule it breaks, or
 * null when it breaks none. A second 10271 fails first. Then the previous code must be in the
 * header list, and the next code must be in the list of codes that may follow.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe10271Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "10271";
			string tag = "<BloquearImpressao>";
			TransformError result;
			if (ctx.CountLine(code) > 1)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
			}
			else
			{
				string previousLines = "10000;10100;10110;10150;10160;10200;10210;10240;10250;10260";
				string prevCause = "10000";
				if (previousLines.IndexOf(ctx.Previous) < 0)
				{
					result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
				}
				else
				{
					string nextLines = "2000;10280;10290;10295;10300;20000;21000;27000;30000";
					// An empty Next makes IndexOf return 0, so a 10271 that is the last line
					// passes this check.
					if (nextLines.IndexOf(ctx.Next) < 0)
					{
						result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLineOptionalNext);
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
