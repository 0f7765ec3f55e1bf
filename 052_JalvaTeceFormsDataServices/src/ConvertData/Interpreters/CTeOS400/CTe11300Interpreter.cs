/*
 * Validates the single optional 11300 line. It allows one occurrence, accepts 11100, 11110 or
 * 11200 before it, and opens the path to 11340, 11350 or straight to 12000.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe11300Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "11300";
			string group_code_current_line = "<compl>";
			if (ctx.CountLine(name_current_line) > 1)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", string.Format(InterpreterHelper.msgRepetLineCte, name_current_line));
			}
			string line_prev = "11100;11110;11200";
			// Because 11100 is accepted directly, both 11110 and 11200 are optional before 11300.
			if (line_prev.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + line_prev);
			}
			// 11340 and 11350 are optional children; skipping both goes straight to 12000, and the
			// message names only 12000.
			line_prev = "11340;11350;12000";
			string labelPosition = "12000";
			if (line_prev.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineNext + labelPosition);
			}
			return null;
		}
	}
}
