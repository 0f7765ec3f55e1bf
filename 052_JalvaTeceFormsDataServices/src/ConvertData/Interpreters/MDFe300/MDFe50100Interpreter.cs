/*
 * Checks a 50100 record whose parent must be a 50000 node. The previous code must be 50000, 50100
 * or 50110 on every line. The next code may be another 50100, a 50110, a later 50xxx code, 10000
 * or 61000.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe50100Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "50100";
			var fields = "<B2B>";
			var fatherLine = "50000";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(fatherLine))
			{
				return new TransformError(ctx.ActualLine + 1, line, fields, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));
			}

			var previousLinesAllowed = "50000;50100;50110";
			// The message appends the full previous list rather than a single code, and reports
			// ActualLine + 1.
			if (previousLinesAllowed.IndexOf(ctx.Previous) < 0)
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLinePrevious + previousLinesAllowed);

			var nextLinesAllowedLine = "10000;50100;50110;50150;50160;50200;50240;50250,50260;50270;50280;50290;61000";
			if (nextLinesAllowedLine.IndexOf(ctx.Next) < 0)
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLineOptionalNext);
			return null;
		}
	}
}
