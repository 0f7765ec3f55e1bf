/*
 * Checks a 18700 record whose parent must be a 11000 node. When ActualLine is 2 the previous code
 * is matched against the same list that 18500 uses. The next code must be 18710 or 19000.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe18700Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "18700";
			var fields = "<prodPred>";
			var fatherLine = "11000";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(fatherLine))
			{
				return new TransformError(ctx.ActualLine + 1, line, fields, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));
			}

			// The list includes 18510, 18520 and 18530, so a 18700 may directly follow any of
			// them.
			var previousLinesAllowed = "18100;18110;18111;18112;18113;18114;18117;18124;18130;18131;18132;18133;18134;18137;18150;18151;18152;18153;18154;18157;18510;18520;18530";
			var previousLine = "18100";
			if (previousLinesAllowed.IndexOf(ctx.Previous) < 0 && ctx.ActualLine == 2)
				return new TransformError(ctx.ActualLine, line, fields, "", InterpreterHelper.msgFailedLinePrevious + previousLine);

			var nextLinesAllowes = "18710; 19000";
			var nextLine = "18710";
			// Because of the substring search, a next code of 19000 passes even though the message
			// cites only 18710.
			if (nextLinesAllowes.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLineNext + nextLine);

			return null;
		}
	}
}
