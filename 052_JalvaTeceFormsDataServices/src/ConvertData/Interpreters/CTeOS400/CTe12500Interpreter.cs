/*
 * Validates the 12500 line. 12010 must come directly before it and 12510 directly after it.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe12500Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "12500";
			string group_code_current_line = "<toma>";
			string line_prev = "12010";
			string labelPosition = "12010";
			// Only 12010 is accepted as previous, so 12500 can't repeat.
			if (line_prev.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + labelPosition);
			}
			// Next must be 12510, so 12500 never appears without its 12510 line.
			line_prev = "12510";
			if (line_prev.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineNext + line_prev);
			}
			return null;
		}
	}
}
