/*
 * Validates the 12510 line under 12500. It checks the parent node, requires 12500 directly before
 * it, and allows only 13000 after it.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe12510Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "12510";
			string group_code_current_line = "<enderToma>";
			string parent_name = "12500";
			// Parent must exist and have LineNumber 12000 + 500 = 12500 as parsed from
			// parent_name; otherwise the missing-parent message is returned.
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(parent_name))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", string.Format(InterpreterHelper.msgMissingFather, parent_name));
			}
			string line_prev = "12500";
			string labelPosition = line_prev;
			if (line_prev.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + line_prev);
			}
			// Only 13000 may follow, so 12510 appears at most once per 12500.
			line_prev = "13000";
			labelPosition = "13000";
			if (line_prev.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineNext + labelPosition);
			}
			return null;
		}
	}
}
