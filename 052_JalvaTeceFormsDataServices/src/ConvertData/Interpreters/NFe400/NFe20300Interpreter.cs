/*
 * Checks a 20300 line by its previous and next codes, with no repeat count, and returns null when
 * both are listed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe20300Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "20300";
			string tag = "<camposPrimeiraVia>";
			string previousLines = "20150;20160;20170;20200;20300";
			string prevCause = "20150";
			TransformError result;
			if (previousLines.IndexOf(ctx.Previous) < 0)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
			}
			else
			{
				// Only 20300, 2000 or a later block code may follow. So Next "20200" fails with
				// the optional-next error, repeated 20300 lines pass, and an empty Next also
				// passes.
				string nextLines = "2000;20300;21000;27000;30000";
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
