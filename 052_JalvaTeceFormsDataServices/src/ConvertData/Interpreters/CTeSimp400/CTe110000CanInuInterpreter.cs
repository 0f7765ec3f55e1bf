/*
 * Validates the 110000 line that ends the CI input. It allows one occurrence, requires a
 * CI-suffixed 00000, 50100 or 50150 before it, and accepts no line after it.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
	internal class CTe110000CanInuInterpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "110000";
			string group_code_current_line = "<tempoLimite>";
			// A second 110000, where CountLine returns 2, fails here.
			if (ctx.CountLine(name_current_line) > 1)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", string.Format(InterpreterHelper.msgRepetLineCte, name_current_line));
			}
			// Codes in this list carry a CI suffix, unlike the CTeOS400 interpreters, while the
			// message names the plain 00000.
			string line_prev = "00000CI;50100CI;50150CI";
			string labelPosition = "00000";
			if (line_prev.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + labelPosition);
			}
			// This must be the last line: a null or empty Next passes, and any other value fails.
			if (!string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedAfterLastLine);
			}
			return null;
		}
	}
}
