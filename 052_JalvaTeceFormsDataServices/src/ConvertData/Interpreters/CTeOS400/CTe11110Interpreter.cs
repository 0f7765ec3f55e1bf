/*
 * Validates repeatable 11110 lines. It caps their count, requires 11100 or another 11110 before
 * each one, and allows 11110, 11200, 11300 or 12000 after.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe11110Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "11110";
			string group_code_current_line = "<infPercurso>";
			// Up to 25 11110 lines (<infPercurso>) are allowed, as many as the reader takes.
			if (ctx.CountLine(name_current_line) > 25)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", string.Format(InterpreterHelper.msgRepetLineCte, name_current_line));
			}
			// Accepting 11110 as previous lets the lines run back to back after a single 11100.
			string line_prev = "11100;11110";
			string labelPosition = line_prev;
			if (line_prev.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + line_prev);
			}
			// The substring test also passes fragments such as 1110, which occurs inside 11100 at
			// index 0.
			line_prev = "11110;11200;11300;12000";
			// Whatever the allowed list, the next-line error names only 12000.
			labelPosition = "12000";
			if (line_prev.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineNext + labelPosition);
			}
			return null;
		}
	}
}
