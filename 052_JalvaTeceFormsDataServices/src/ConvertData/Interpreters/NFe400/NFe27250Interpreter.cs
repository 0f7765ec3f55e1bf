/*
 * Checks a 27250 line by rejecting a repeat and requiring 27260 directly after it; the previous
 * line is not checked.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
	internal class NFe27250Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string code = "27250";
			string tag = "<abatimento>";
			TransformError result;
			if (ctx.CountLine(code) > 1)
			{
				result = new TransformError(ctx.ActualLine + 1, code, tag, "", string.Format(InterpreterHelper.msgRepetLineNfe, code));
			}
			else
			{
				string nextLines = "27260";
				// Any other next code fails, and so does an empty Next, which IndexOf alone would
				// accept because it returns 0.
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
