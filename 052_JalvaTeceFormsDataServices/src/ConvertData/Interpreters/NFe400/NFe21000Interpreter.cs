/*
 * Checks a 21000 line, which must be followed directly by 21100. The previous code must be in the
 * long list, and a missing or different next code fails. There is no repeat count, and null means
 * both checks passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe21000Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "21000";
			string tag = "<documento>";
			// 21150 and 21200 are listed, so a 21000 block may follow another 21000 block. 20160
			// and 20170 are listed too.
			string previousLines = "5000;5100;5200;5300;5400;5500;5510;6000;6100;6500;6510,6550;7000;7100;7200;8000;9000;10100;10110;10150;10160;10200;10210;10240;10250;10260;10270;10271;10280;10290;10295;10300;20150;20160;20170;20200;20300;21150;21200";
			string prevCause = "5000";
			TransformError result;
			// Matching is by substring, so the comma in "6510,6550" still lets both codes match.
			if (previousLines.IndexOf(ctx.Previous) < 0)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
			}
			else
			{
				string nextLines;
				nextLines = "21100";
				// Next "21100" passes. An empty Next fails through the IsNullOrEmpty test, even
				// though IndexOf returns 0 for it.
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
