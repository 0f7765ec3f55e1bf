/*
 * Checks a 26000 record under a 11000 parent. When ActualLine is 2 it may follow 19000, 20000,
 * 20500 or 21000. The next code must be 10000, 30000, 50000 or 61000.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe26000Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "26000";
			var fields = "<infRespTec>";
			var fatherLine = "11000";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(fatherLine))
			{
				return new TransformError(ctx.ActualLine + 1, line, fields, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));
			}

			var previousLinesAllowed = "19000;20000;20500;21000";
			var previousLine = "19000";
			if (previousLinesAllowed.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
				return new TransformError(ctx.ActualLine, line, fields, "", InterpreterHelper.msgFailedLinePrevious + previousLine);

			// Neither 21000 nor another 26000 is listed, so a next code of either fails with the
			// optional-next message at ActualLine + 1.
			var nextLinesAllowedLine = "10000;30000;50000;61000";
			if (nextLinesAllowedLine.IndexOf(ctx.Next) < 0)
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLineOptionalNext);

			return null;
		}
	}
}
