/*
 * Checks a 18710 record, with no parent check. It must follow 18700 when ActualLine is 2 and be
 * followed by 18711 or 18712.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe18710Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "18710";
			var fields = "<infLotacao>";
			var previousLinesAllowed = "18700";
			var previousLine = "18700";
			if (previousLinesAllowed.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
				return new TransformError(ctx.ActualLine, line, fields, "", InterpreterHelper.msgFailedLinePrevious + previousLine);

			var nextLinesAllowes = "18711;18712";
			var nextLine = "18711;18712";
			// The error text lists both allowed codes. An empty ctx.Next matches at index 0 and is
			// rejected only by the IsNullOrEmpty test.
			if (nextLinesAllowes.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLineNext + nextLine);

			return null;
		}
	}
}
