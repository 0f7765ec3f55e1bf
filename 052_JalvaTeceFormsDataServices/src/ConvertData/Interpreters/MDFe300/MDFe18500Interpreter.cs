/*
 * Checks where a 18500 record may sit and returns a TransformError for the first rule it breaks,
 * or null when all hold. Its tree parent must be a 11000 node. The previous code is checked only
 * when ActualLine is 2. The next code must be 18510.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe18500Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "18500";
			var fields = "<"+"seg>";
			var fatherLine = "11000";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(fatherLine))
			{
				return new TransformError(ctx.ActualLine + 1, line, fields, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));
			}

			var previousLinesAllowed = "18100;18110;18111;18112;18113;18114;18117;18124;18130;18131;18132;18133;18134;18137;18150;18151;18152;18153;18154;18157;18510;18520;18530";
			var previousLine = "18100";
			// The allowed codes are found by substring search, so a ctx.Previous of 18530 gives an
			// index above zero and passes. The message still cites only 18100.
			if (previousLinesAllowed.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
				return new TransformError(ctx.ActualLine, line, fields, "", InterpreterHelper.msgFailedLinePrevious + previousLine);

			var nextLinesAllowes = "18510";
			var nextLine = "18510";
			// An empty ctx.Next makes IndexOf return 0, so it is the IsNullOrEmpty test that
			// rejects a missing next record.
			if (nextLinesAllowes.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLineNext + nextLine);

			return null;
		}
	}
}
