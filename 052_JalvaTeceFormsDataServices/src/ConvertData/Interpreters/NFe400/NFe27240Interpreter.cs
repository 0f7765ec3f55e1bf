/*
 * Checks a 27240 line by rejecting a repeat and requiring 27250 or 27260 after it; the previous
 * line is not checked.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe27240Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "27240";
			string tag = "<juros>";
			TransformError result;
			if (ctx.CountLine(code) > 1)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
			}
			else
			{
				string nextLines;
				nextLines = "27250;27260";
				// Only those two codes pass, so Next "27230" fails, and an empty Next fails
				// through IsNullOrEmpty.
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
