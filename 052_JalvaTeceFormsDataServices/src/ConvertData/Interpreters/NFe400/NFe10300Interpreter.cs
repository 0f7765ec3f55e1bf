/*
 * Checks a 10300 line by its neighbours only, with no repeat count. Because 10300 appears in both
 * lists, a run of 10300 lines passes. Null means the line fits.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe10300Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "10300";
			string tag = "<impressaoControlada>";
			string previousLines = "10000;10100;10110;10150;10160;10200;10210;10240;10250;10260;10270;10271;10280;10290;10295;10300";
			string prevCause = "10000";
			TransformError result;
			if (previousLines.IndexOf(ctx.Previous) < 0)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
			}
			else
			{
				string nextLines = "2000;10300;20000;21000;27000;30000";
				// After 10300 only another 10300, 2000 or a later block code is accepted. Next
				// "10295" fails, and an empty Next passes because IndexOf returns 0.
				if (nextLines.IndexOf(ctx.Next) < 0)
				{
					result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLineOptionalNext);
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
