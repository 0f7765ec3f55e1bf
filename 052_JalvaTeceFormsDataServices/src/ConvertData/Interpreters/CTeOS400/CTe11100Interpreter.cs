/*
 * Validates the 11100 line. It requires 11000 directly before it and one of 11110, 11200, 11300 or
 * 12000 after it. It returns a TransformError naming the expected code list on failure.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe11100Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "11100";
			string group_code_current_line = "<ide>";
			// The result is discarded. The cast only throws InvalidCastException if NodeCheck
			// isn't an InterpreterParentNodeLine.
			_ = (InterpreterParentNodeLine)ctx.NodeCheck;
			string line_prev = "11000";
			// Previous must be 11000; any other code is rejected.
			if (line_prev.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + line_prev);
			}
			line_prev = "11110;11200;11300;12000";
			// Substring matching over the list also accepts any shorter code found inside it.
			if (line_prev.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineNext + line_prev);
			}
			return null;
		}
	}
}
