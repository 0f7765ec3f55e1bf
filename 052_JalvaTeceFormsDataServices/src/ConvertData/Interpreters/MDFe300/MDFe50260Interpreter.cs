/*
 * Checks where a 50260 record may sit. The parent must be 50000, the previous code must come from
 * a list that also accepts 50250, and the next code must be 10000, a listed 502xx record, 61000,
 * or nothing. Check returns null on success, or else the TransformError of the first test that
 * fails.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using System;

	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe50260Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string eventId = "50260";
			string seachTag = "<ContingencyPrinterKey>";
			string strOwnerRefLine = "50000";

			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(strOwnerRefLine))
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", String.Format(InterpreterHelper.msgMissingFather, strOwnerRefLine));
			}

			//Evento antecessor
			string strRefLine = "50000;50100;50110;50150;50160;50200;50240;50250";
			string strNeedLines = "50000";

			if (strRefLine.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLinePrevious + strNeedLines);
			}

			strRefLine = "10000;50270;50271;50280;50290;61000";

			// 50260 is not in this list, so two 50260 records in a row fail. An empty Next passes,
			// because IndexOf returns 0 for it.
			if (strRefLine.IndexOf(ctx.Next) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLineOptionalNext);
			}
			return null;
		}
	}
}
