/*
 * Checks a 50000 record under a 11000 parent. Unlike the records before it, the previous code is
 * checked on every line, not only when ActualLine is 2. The next code must come from a list of
 * 50xxx codes only.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe50000Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "50000";
			var fields = "<dadosAdic>";
			var fatherLine = "11000";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(fatherLine))
			{
				return new TransformError(ctx.ActualLine + 1, line, fields, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));
			}

			var previousLinesAllowed = "19000;20000;20500;21000;26000";
			var previousLine = "19000";
			if (previousLinesAllowed.IndexOf(ctx.Previous) < 0)
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLinePrevious + previousLine);

			// The failure message appends this whole list, so it shows every accepted code.
			var nextLinesAllowedLine = "50100;50150;50160;50200;50240;50250,50260;50270;50271;50280;50290;50295";
			if (nextLinesAllowedLine.IndexOf(ctx.Next) < 0)
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLineNext + nextLinesAllowedLine);
			return null;
		}
	}
}
