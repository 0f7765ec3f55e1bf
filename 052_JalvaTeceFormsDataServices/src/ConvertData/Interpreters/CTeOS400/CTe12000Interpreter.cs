/*
 * Validates the 12000 line that closes the 11xxx block. Any line of that block may precede it, and
 * 12010 must follow.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe12000Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "12000";
			string group_code_current_line = "<emit>";
			// Any of the 11xxx codes may come right before 12000, but the error message shows
			// labelPosition rather than this list.
			string line_prev = "11100;11110;11200;11300;11340;11350";
			string labelPosition = "11110;11121";
			if (line_prev.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + labelPosition);
			}
			// Next must be 12010; an empty or null Next also fails.
			line_prev = "12010";
			if (line_prev.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineNext + line_prev);
			}
			return null;
		}
	}
}
