/*
 * Checks a 30000 line, which must be followed directly by 30100. A repeated 30000 fails first,
 * then a previous code outside the long list, then a missing or different next code. Null means
 * all checks passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe30000Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "30000";
			string tag = "<itensDinamicos>";
			TransformError result;
			if (ctx.CountLine(code) > 1)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
			}
			else
			{
				// This list is the same as the ones in the 21000 and 27000 interpreters and holds
				// no 27xxx code, so a 30000 right after a 27000 block fails here.
				string previousLines = "5000;5100;5200;5300;5400;5500;5510;6000;6100;6500;6510,6550;7000;7100;7200;8000;9000;10100;10110;10150;10160;10200;10210;10240;10250;10260;10270;10271;10280;10290;10295;10300;20150;20160;20170;20200;20300;21150;21200";
				string prevCause = "5000";
				if (previousLines.IndexOf(ctx.Previous) < 0)
				{
					result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
				}
				else
				{
					string nextLines = "30100";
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
