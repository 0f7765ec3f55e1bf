using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe10000Interpreter : AbstractInterpreter
	{
		/// <summary>
		/// Copied into the static AbstractTransformToXmlEngine.CurrentDocumentNumber on every
		/// Check, so the value is shared across engines and the last 10000 checked wins.
		/// </summary>
		public string DocumentNumber = string.Empty;

		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			AbstractTransformToXmlEngine.CurrentDocumentNumber = DocumentNumber;
			string name_current_line = "10000";
			string group_code_current_line = "<CTe>";
			string line_prev = "00001";
			string labelPosition = line_prev;
			// Previous is tested only when ActualLine is 2; elsewhere any previous line is
			// accepted.
			if (line_prev.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
			{
				return new TransformError(ctx.ActualLine, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + line_prev);
			}
			line_prev = "11000";
			labelPosition = line_prev;
			if (line_prev.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineNext + labelPosition);
			}
			return null;
		}
	}
}
