/*
 * Checks a 10295 line by its previous and next codes and returns null when both are listed. There
 * is no repeat count, and 10295 is listed on both sides, so consecutive 10295 lines are accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe10295Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "10295";
			string tag = "<RespTecContingencias>";
			string previousLines = "10000;10100;10110;10150;10160;10200;10210;10240;10250;10260;10270;10271;10280;10290;10295";
			string prevCause = "10000";
			TransformError result;
			if (previousLines.IndexOf(ctx.Previous) < 0)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
			}
			else
			{
				string nextLines = "2000;10295;10300;20000;21000;27000;30000";
				// Next "10300" passes, and so does an empty Next; "10290" is not listed and gets
				// the optional-next error.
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
