/*
 * Checks a 27000 line, which must be followed directly by 27100. Here the previous code is checked
 * before the repeat count, the reverse of the other interpreters with both checks. The repeat and
 * next-line errors also pass "<pix>" as the fourth argument, where the others pass an empty
 * string.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe27000Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "27000";
			string tag = "<pix>";
			string previousLines = "5000;5100;5200;5300;5400;5500;5510;6000;6100;6500;6510,6550;7000;7100;7200;8000;9000;10100;10110;10150;10160;10200;10210;10240;10250;10260;10270;10271;10280;10290;10295;10300;20150;20160;20170;20200;20300;21150;21200";
			TransformError result;
			if (previousLines.IndexOf(ctx.Previous) < 0)
			{
				// No cause code is added, so this message is msgFailedLinePrevious on its own.
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + string.Empty);
			}
			else
			{
				if (ctx.CountLine(code) > 1)
				{
					result = new TransformError(ctx.ActualLine + 1, code, tag, "<pix>", string.Format(InterpreterHelper.msgRepetLineNfe, code));
				}
				else
				{
					string nextLines = "27100";
					// An empty Next fails through the IsNullOrEmpty test.
					if (nextLines.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
					{
						result = new TransformError(ctx.ActualLine + 1, code, tag, "<pix>", InterpreterHelper.msgFailedLineNext + nextLines);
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
