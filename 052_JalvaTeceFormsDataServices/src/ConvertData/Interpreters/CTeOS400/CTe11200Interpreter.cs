/*
 * Validates the single optional 11200 line. It allows one occurrence, with 11100 or 11110 before
 * it and 11300 or 12000 after it.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe11200Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "11200";
			string group_code_current_line = "<ide>";
			// A second 11200, where CountLine returns 2, fails before any order test.
			if (ctx.CountLine(name_current_line) > 1)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", string.Format(InterpreterHelper.msgRepetLineCte, name_current_line));
			}
			// The trailing semicolon adds no code; previous must be 11100 or 11110.
			string line_prev = "11100;11110;";
			string labelPosition = line_prev;
			if (line_prev.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + line_prev);
			}
			line_prev = "11300;12000";
			labelPosition = "12000";
			// Neither 11110 nor 11200 appears in this list, so 11200 can't be followed by another
			// 11200 or by 11110.
			if (line_prev.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineNext + labelPosition);
			}
			return null;
		}
	}
}
