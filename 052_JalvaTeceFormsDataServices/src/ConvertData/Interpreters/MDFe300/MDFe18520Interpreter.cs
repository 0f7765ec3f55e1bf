/*
 * Checks a 18520 record, with no parent check. It must follow 18510 when ActualLine is 2 and be
 * followed by 18500, 18530, 18700 or 19000.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe18520Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "18520";
			var fields = "<infSeg>";
			var previousLinesAllowed = "18510";
			var previousLine = "18510";
			// For any ActualLine other than 2 this test is skipped, so the predecessor is not
			// checked at all.
			if (previousLinesAllowed.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
				return new TransformError(ctx.ActualLine, line, fields, "", InterpreterHelper.msgFailedLinePrevious + previousLine);

			var nextLinesAllowes = "18500;18530;18700;19000";
			var nextLine = "19000";
			if (nextLinesAllowes.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLineNext + nextLine);

			return null;
		}
	}
}
