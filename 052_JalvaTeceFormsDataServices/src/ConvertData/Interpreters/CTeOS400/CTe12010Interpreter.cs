/*
 * Validates the 12010 line under 12000. It checks that the parent node is 12000 and that 12000
 * directly precedes it, then allows 12500 or 13000 next.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe12010Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "12010";
			string group_code_current_line = "<enderEmit>";
			string parent_name = "12000";
			// Parent must exist with LineNumber 12000; a missing or different parent fails before
			// any order test.
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(parent_name))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", string.Format(InterpreterHelper.msgMissingFather, parent_name));
			}
			string line_prev = "12000";
			string labelPosition = line_prev;
			if (line_prev.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + line_prev);
			}
			// 12500 is optional. After 12010 comes 12500 or directly 13000, and the message names
			// only 13000.
			line_prev = "12500;13000";
			labelPosition = "13000";
			if (line_prev.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineNext + labelPosition);
			}
			return null;
		}
	}
}
