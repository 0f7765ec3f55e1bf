/*
 * Checks where a 10290 line sits. A repeated 10290 fails first. Then the previous code must be in
 * the header list, which runs through 10280, and the next code must be in the following list. Null
 * means every check passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe10290Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "10290";
			string tag = "<BaseForm>";
			TransformError result;
			if (ctx.CountLine(code) > 1)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
			}
			else
			{
				string previousLines = "10000;10100;10110;10150;10160;10200;10210;10240;10250;10260;10270;10271;10280";
				string prevCause = "10000";
				// Previous "10280" is found and passes. "10295" is not in this list, so a 10290
				// after a 10295 gets the previous-line error that names 10000.
				if (previousLines.IndexOf(ctx.Previous) < 0)
				{
					result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
				}
				else
				{
					// 10290 may be followed by 10295, 10300 or a later block. An empty Next
					// passes.
					string nextLines = "2000;10295;10300;20000;21000;27000;30000";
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
