namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using System;

	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe50250Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string eventId = "50250";
			string seachTag = "<PrinterKey>";
			string strOwnerRefLine = "50000";

			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(strOwnerRefLine))
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", String.Format(InterpreterHelper.msgMissingFather, strOwnerRefLine));
			}

			//Evento antecessor
			string strRefLine = "50000;50100;50110;50150;50160;50200;50240";
			string strNeedLines = "50000";

			// IndexOf searches the semicolon-joined list as plain text, so a Previous of "50100"
			// is found at index 6 and passes. strNeedLines only supplies message text, and
			// strRefLine decides what is accepted.
			if (strRefLine.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "PrinterKey", InterpreterHelper.msgFailedLinePrevious + strNeedLines);
			}

			strRefLine = "10000;50260;50270;50271;50280;50290;61000";

			// An empty Next passes, because IndexOf of an empty string is 0. 50260 may follow, but
			// a second 50250 may not, since it is not in this list.
			if (strRefLine.IndexOf(ctx.Next) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "PrinterKey", InterpreterHelper.msgFailedLineOptionalNext);
			}
			return null;
		}
	}
}
