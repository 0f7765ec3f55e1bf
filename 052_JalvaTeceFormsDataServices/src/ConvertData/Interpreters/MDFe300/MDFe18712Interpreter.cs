/*
 * Checks a 18712 record by the same rules as 18711: no parent check, predecessor 18710 when
 * ActualLine is 2, and a following 18715 or 18716.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe18712Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "18712";
			var fields = "<infLocalCarrega>";
			var previousLinesAllowed = "18710";
			var previousLine = "18710";
			// The previous-line error reports ActualLine itself, while the next-line error below
			// reports ActualLine + 1.
			if (previousLinesAllowed.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
				return new TransformError(ctx.ActualLine, line, fields, "", InterpreterHelper.msgFailedLinePrevious + previousLine);

			var nextLinesAllowes = "18715;18716";
			var nextLine = "18715;18716";
			if (nextLinesAllowes.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLineNext + nextLine);

			return null;
		}
	}
}
