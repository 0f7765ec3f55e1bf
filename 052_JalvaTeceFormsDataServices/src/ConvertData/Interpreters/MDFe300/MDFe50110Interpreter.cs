/*
 * Checks a 50110 record, with no parent check. It must follow 50100 or 50110 on every line. The
 * next code must be in a list that allows going back to 50100 or on to later codes.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe50110Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			var line = "50110";
			var fields = "<B2BFileType>";
			var previousLinesAllowed = "50100;50110";
			// Both errors in this method report ActualLine + 1, including this previous-line one.
			if (previousLinesAllowed.IndexOf(ctx.Previous) < 0)
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLinePrevious + previousLinesAllowed);

			// 50110 is listed, so a 50110 may follow another 50110, as the previous list above allows.
			var nextLinesAllowedLine = "10000;50100;50110;50150;50160;50200;50240;50250,50260;50280;50290;61000";
			if (nextLinesAllowedLine.IndexOf(ctx.Next) < 0)
				return new TransformError(ctx.ActualLine + 1, line, fields, "", InterpreterHelper.msgFailedLineOptionalNext);
			return null;
		}
	}
}
