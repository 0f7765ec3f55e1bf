/*
 * Checks a 10280 line in the same order as the other header codes: first a repeat, then the
 * previous code, then the next one. A null result means the line fits.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe10280Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "10280";
			string tag = "<ePrintServerAddress>";
			TransformError result;
			if (ctx.CountLine(code) > 1)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
			}
			else
			{
				// This list adds 10270 and 10271 to what 10271 itself accepts, so 10280 may follow
				// either of them; Previous "10271" is found and passes.
				string previousLines = "10000;10100;10110;10150;10160;10200;10210;10240;10250;10260;10270;10271";
				string prevCause = "10000";
				if (previousLines.IndexOf(ctx.Previous) < 0)
				{
					result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
				}
				else
				{
					// Next "10290" is found and passes, while Next "10271" is absent and fails
					// with the optional-next message.
					string nextLines = "2000;10290;10295;10300;20000;21000;27000;30000";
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
