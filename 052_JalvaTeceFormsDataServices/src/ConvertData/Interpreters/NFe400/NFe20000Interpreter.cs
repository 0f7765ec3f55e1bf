/*
 * Checks where a 20000 line sits; the 20100 interpreter accepts only 20000 before it. A second
 * 20000 fails first. Then the previous code must be in the long list, and the next line must be
 * 20100.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe20000Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "20000";
			string tag = "<boleto>";
			TransformError result;
			if (ctx.CountLine(code) > 1)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
			}
			else
			{
				// Entries are found by substring search, so the comma between 6510 and 6550 does
				// not keep either code from matching.
				string previousLines = "5000;5100;5200;5300;5400;5500;5510;6000;6100;6500;6510,6550;7000;7100;7200;8000;9000;9910;9920;10100;10110;10150;10160;10200;10210;10240;10250;10260;10270;10271;10280;10290;10295;10300";
				string prevCause = "5000";
				if (previousLines.IndexOf(ctx.Previous) < 0)
				{
					result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
				}
				else
				{
					string nextLines;
					nextLines = "20100";
					// Unlike the optional-next checks, an empty Next fails here through
					// IsNullOrEmpty, so a 20000 cannot be the last line.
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
