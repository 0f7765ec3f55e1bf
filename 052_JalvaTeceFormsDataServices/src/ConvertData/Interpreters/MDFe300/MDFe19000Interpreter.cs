/*
 * Checks a 19000 record whose parent must be a 11000 node. When ActualLine is 2 the previous code
 * must come from a list that also accepts 18700. The next code must be one of eight codes running
 * from 10000 to 61000.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe19000Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "19000";
			var fields = "<tot>";
			var fatherLine = "11000";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(fatherLine))
			{
				return new TransformError(ctx.ActualLine + 1, line, fields, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));
			}

			var previousLinesAllowed = "18100;18110;18111;18112;18113;18114;18117;18124;18130;18131;18132;18133;18134;18137;18150;18151;18152;18153;18154;18157;18510;18520;18530;18700";
			var previousLine = "18100";
			if (previousLinesAllowed.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
				return new TransformError(ctx.ActualLine, line, fields, "", InterpreterHelper.msgFailedLinePrevious + previousLine);

			// There is no IsNullOrEmpty test here, so an empty ctx.Next matches at index 0 and
			// passes. A failure uses the optional-next message instead of naming a code.
			var nextLinesAllowedLine = "10000;20000;20500;21000;26000;30000;50000;61000";
			if (nextLinesAllowedLine.IndexOf(ctx.Next) < 0)
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLineOptionalNext);

			return null;
		}
	}
}
