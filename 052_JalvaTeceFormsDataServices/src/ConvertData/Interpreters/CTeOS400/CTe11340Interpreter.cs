/*
 * Validates 11340 lines nested under 11300. It checks the parent node first, then requires 11300
 * or another 11340 before it and 11340, 11350 or 12000 after it.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe11340Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "11340";
			string group_code_current_line = "<ObsCont>";
			string parent_name = "11300";
			// Parent must exist and have LineNumber 11300. Convert.ToInt32 turns the code "11300"
			// into the int 11300 for the comparison.
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(parent_name))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", string.Format(InterpreterHelper.msgMissingFather, parent_name));
			}
			string line_prev = "11300;11340";
			string labelPosition = "11300";
			// Allowing 11340 as previous lets the lines repeat, and the message names only 11300.
			if (line_prev.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + labelPosition);
			}
			// 11340 can repeat or move on to 11350, yet the message names only 12000.
			line_prev = "11340;11350;12000";
			labelPosition = "12000";
			if (line_prev.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineNext + labelPosition);
			}
			return null;
		}
	}
}
