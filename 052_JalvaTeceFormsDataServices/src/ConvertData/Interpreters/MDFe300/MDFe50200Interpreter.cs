/*
 * Checks a 50200 record under a 50000 parent. On every line the previous code must be 50000,
 * 50100, 50110, 50150, 50160 or 50200. The next code may repeat 50200 or be 50240 or later, 10000
 * or 61000.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe50200Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "50200";
			var fields = "<obsDadosAdic>";
			var fatherLine = "50000";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(fatherLine))
			{
				return new TransformError(ctx.ActualLine + 1, line, fields, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));
			}

			var previousLinesAllowed = "50000;50100;50110;50150;50160;50200";
			var previousLine = "50000";
			if (previousLinesAllowed.IndexOf(ctx.Previous) < 0)
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLinePrevious + previousLine);

			// Earlier 50xxx codes are left out, so for a ctx.Next of 50160 IndexOf returns -1 and
			// the record fails.
			var nextLinesAllowedLine = "10000;50200;50240;50250;50260;50270;50271;50280;50290;61000";
			if (nextLinesAllowedLine.IndexOf(ctx.Next) < 0)
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLineOptionalNext);

			return null;
		}
	}
}
