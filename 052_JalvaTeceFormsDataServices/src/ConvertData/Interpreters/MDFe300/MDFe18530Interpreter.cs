/*
 * Checks a 18530 record, with no parent check. The previous code must be 18510 or 18520 when
 * ActualLine is 2, and the next code one of 18500, 18530, 18700 or 19000, so 18530 records may run
 * in a row.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe18530Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "18530";
			var fields = "<"+"seg>";
			// Unlike the other records here, both errors carry the field name nAver instead of an
			// empty string.
			var field = "nAver";
			var previousLinesAllowed = "18510;18520";
			var previousLine = "18510";
			if (previousLinesAllowed.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
				return new TransformError(ctx.ActualLine, line, fields, field, InterpreterHelper.msgFailedLinePrevious + previousLine);

			var nextLinesAllowes = "18500;18530;18700;19000";
			var nextLine = "19000";
			if (nextLinesAllowes.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
				return new TransformError(ctx.ActualLine + 1, line, fields, field, InterpreterHelper.msgFailedLineNext + nextLine);

			return null;
		}
	}
}
