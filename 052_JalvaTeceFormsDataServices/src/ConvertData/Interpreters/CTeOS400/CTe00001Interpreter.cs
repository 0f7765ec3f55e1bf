/*
 * Validates the 00001 line. The previous code is checked only when this is the first line. The
 * next code must be 10000. A failure returns a TransformError and success returns null.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe00001Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string line_prev = "00000";
			// At any other position the previous line isn't tested at all, and this error reports
			// ActualLine itself rather than ActualLine + 1.
			if (line_prev.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 1)
			{
				return new TransformError(ctx.ActualLine, "00001", "<idLote>", "", InterpreterHelper.msgFailedLineNext + line_prev);
			}
			line_prev = "10000";
			string labelPosition = line_prev;
			if (line_prev.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, "00001", "<idLote>", "", InterpreterHelper.msgFailedLineNext + labelPosition);
			}
			return null;
		}
	}
}
