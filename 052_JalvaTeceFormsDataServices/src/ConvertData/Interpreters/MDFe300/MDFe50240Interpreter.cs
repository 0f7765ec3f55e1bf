/*
 * Checks a 50240 record under a 50000 parent. It uses the same previous list as 50200, but its
 * next list omits 50240 itself, so it cannot repeat. Both of its sequence errors carry ErpControl
 * as the field name.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe50240Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "50240";
			var fields = "<ErpControl>";
			var fatherLine = "50000";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(fatherLine))
			{
				return new TransformError(ctx.ActualLine + 1, line, fields, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));
			}

			var previousLinesAllowed = "50000;50100;50110;50150;50160;50200";
			var previousLine = "50000";
			// A ctx.Previous of 50200 gives a non-negative index and passes. Any code outside the
			// list is reported at ActualLine + 1, with a message naming only 50000.
			if (previousLinesAllowed.IndexOf(ctx.Previous) < 0)
				return new TransformError(ctx.ActualLine + 1, line, fields, "ErpControl", InterpreterHelper.msgFailedLinePrevious + previousLine);

			var nextLinesAllowedLine = "10000;50250;50260;50270;50271;50280;50290;61000";
			if (nextLinesAllowedLine.IndexOf(ctx.Next) < 0)
				return new TransformError(ctx.ActualLine + 1, line, fields, "ErpControl", InterpreterHelper.msgFailedLineOptionalNext);

			return null;
		}
	}
}
