/*
 * Checks a 20150 line by its previous and next codes only and returns null when both are listed.
 * There is no repeat count, and 20150 is on both sides, so several 20150 lines may run together.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe20150Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "20150";
			string tag = "<codigobarra>";
			string previousLines = "20100;20150;20160;20170";
			string prevCause = "20100";
			TransformError result;
			if (previousLines.IndexOf(ctx.Previous) < 0)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
			}
			else
			{
				string nextLines = "2000;20150;20160;20170;20200;21000;27000;30000";
				// Next "20200" passes, and so does an empty Next; Next "20100" fails with the
				// optional-next error.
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
