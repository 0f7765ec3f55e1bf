/*
 * Checks a 20170 line: 20150 or 20160 must come right before it and a listed code must come after
 * it. Null means both hold.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe20170Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "20170";
			string tag = "<qrcode>";
			string previousLines = "20150;20160";
			string prevCause = "20150;20160";
			TransformError result;
			if (previousLines.IndexOf(ctx.Previous) < 0)
			{
				// The cause added to the message is the whole text "20150;20160", not a single
				// code.
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", InterpreterHelper.msgFailedLinePrevious + prevCause);
			}
			else
			{
				string nextLines = "2000;20150;20160;20200;21000;27000;30000";
				// Next "20170" is not listed, so two 20170 lines in a row fail; an empty Next
				// passes.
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
