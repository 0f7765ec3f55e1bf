/*
 * Checks a 20160 line: 20150 must come right before it and a listed code must come after it. Null
 * means both hold.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe20160Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "20160";
			string tag = "<codigobarra2>";
			string previousLines = "20150";
			string prevCause = "20150";
			TransformError result;
			// Previous "20160" is not found in "20150", so two 20160 lines in a row fail here.
			if (previousLines.IndexOf(ctx.Previous) < 0)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
			}
			else
			{
				string nextLines = "2000;20150;20170;20200;21000;27000;30000";
				// 20160 is not in this list either, so Next "20160" also fails with the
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
