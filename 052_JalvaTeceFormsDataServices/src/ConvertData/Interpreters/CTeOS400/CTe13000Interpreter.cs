/*
 * Validates the 13000 line. It may follow 12010 or the optional 12500/12510 pair, and it is
 * followed by 13110 or 14000.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe13000Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "13000";
			string group_code_current_line = "<vPrest>";
			// 12010 covers the path without 12500; 12500 and 12510 cover the optional block,
			// though the message names only 12010.
			string line_prev = "12010;12500;12510";
			string labelPosition = "12010";
			if (line_prev.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + labelPosition);
			}
			// 13110 children are optional; without them 13000 goes straight to 14000.
			line_prev = "13110;14000";
			labelPosition = "14000";
			if (line_prev.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineNext + labelPosition);
			}
			return null;
		}
	}
}
