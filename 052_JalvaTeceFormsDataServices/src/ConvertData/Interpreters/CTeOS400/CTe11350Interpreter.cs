/*
 * Validates 11350 lines nested under 11300. It checks the parent node first, then accepts 11300,
 * 11340 or 11350 before it and 11350 or 12000 after it.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe11350Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "11350";
			string group_code_current_line = "<ObsFisco>";
			string parent_name = "11300";
			// Parent must be present with LineNumber 11300, or the missing-parent message is
			// formatted with "11300".
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(parent_name))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", string.Format(InterpreterHelper.msgMissingFather, parent_name));
			}
			// 11350 may follow 11300 directly, follow the 11340 lines, or repeat.
			string line_prev = "11300;11340;11350";
			string labelPosition = "11300";
			if (line_prev.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + labelPosition);
			}
			// Once 11350 appears, 11340 can no longer follow, because only 11350 or 12000 is
			// accepted next.
			line_prev = "11350;12000";
			labelPosition = "12000";
			if (line_prev.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineNext + labelPosition);
			}
			return null;
		}
	}
}
