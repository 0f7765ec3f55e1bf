/*
 * Checks a 61100 record. Its parent must be 61000, the record before it must be 61000, and a 61150
 * or 61200 must follow. Check returns null on success, or else the TransformError of the first
 * failing test, tagged <formulario>.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using System;

	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe61100Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string eventId = "61100";
			string seachTag = "<formulario>";
			string strOwnerRefLine = "61000";

			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(strOwnerRefLine))
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", String.Format(InterpreterHelper.msgMissingFather, strOwnerRefLine));
			}

			//Evento antecessor
			string strRefLine = "61000";
			string strNeedLines = "61000";

			if (strRefLine.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLinePrevious + strNeedLines);
			}

			//Evento posterior
			strRefLine = "61150;61200";
			// A Next of "61200" is found at index 6 and passes. Because empty Next is rejected,
			// 61100 can never be the last record of the input.
			if (strRefLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLineNext + strRefLine);
			}
			return null;
		}
	}
}
