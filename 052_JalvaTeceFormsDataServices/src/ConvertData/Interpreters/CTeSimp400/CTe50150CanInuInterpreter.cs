/*
 * Validates repeatable 50150 lines in the CI input. It checks that the parent node is 50000, caps
 * the count at ten, requires a CI-suffixed 50000, 50100 or 50150 before each line, and allows
 * another 50150 or 110000 after it.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
	internal class CTe50150CanInuInterpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "50150";
			string group_code_current_line = "<B2BDirectory>";
			string parent_name = "50000";
			// Parent must exist with LineNumber 50000; this test runs before the count and order
			// tests.
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(parent_name))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", string.Format(InterpreterHelper.msgMissingFather, parent_name));
			}
			// Up to ten 50150 lines pass; when CountLine returns 11 the line fails.
			if (ctx.CountLine(name_current_line) > 10)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", string.Format(InterpreterHelper.msgRepetLineCte, name_current_line));
			}
			string line_prev = "50000CI;50100CI;50150CI";
			string labelPosition = "50000";
			if (line_prev.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + labelPosition);
			}
			// No empty test follows. An empty Next makes IndexOf return 0, so it passes and 50150
			// may end the input.
			string line_last = "50150CI;110000CI";
			if (line_last.IndexOf(ctx.Next) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineOptionalNext);
			}
			return null;
		}
	}
}
