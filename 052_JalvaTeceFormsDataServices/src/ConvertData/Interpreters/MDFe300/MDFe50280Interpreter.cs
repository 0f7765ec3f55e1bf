namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using System;

	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	/// <summary>
	/// Checks where a 50280 record may sit: under 50000, after one of the listed records, and
	/// before 10000, 50290, 61000 or nothing.
	/// </summary>
	internal class MDFe50280Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string eventId = "50280";
			string seachTag = "<ePrintServerAddress>";
			string strOwnerRefLine = "50000";

			// Parent validation runs first, so a record with the wrong parent never reaches the
			// neighbour checks.
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(strOwnerRefLine))
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", String.Format(InterpreterHelper.msgMissingFather, strOwnerRefLine));
			}

			//Evento antecessor
			string strRefLine = "50000;50100;50110;50150;50160;50200;50240;50250;50260";
			string strNeedLines = "50000";

			// 50270, 50271 and 50210 are not in this list, so 50280 cannot follow them directly.
			if (strRefLine.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLinePrevious + strNeedLines);
			}

			// After 50280 only a new 10000 record, a 50290 record, a 61000 record or the end of
			// the input is allowed.
			strRefLine = "10000;50290;61000";

			if (strRefLine.IndexOf(ctx.Next) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLineOptionalNext);
			}

			return null;
		}
	}
}
