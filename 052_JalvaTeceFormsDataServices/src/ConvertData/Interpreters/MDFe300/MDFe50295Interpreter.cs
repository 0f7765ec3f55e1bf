/*
 * Checks the position of a 50295 record. The parent must be 50000, the previous code must be from
 * a short list that includes 50295 itself, and the next code must be 10000, 50295, 61000 or
 * nothing. Check returns null on success, or else a TransformError at ActualLine + 1.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using System;

	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe50295Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string eventId = "50295";
			string seachTag = "<RespTecContingencias>";
			string strOwnerRefLine = "50000";

			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(strOwnerRefLine))
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", String.Format(InterpreterHelper.msgMissingFather, strOwnerRefLine));
			}

			//Evento antecessor
			string strRefLine = "50000;50100;50110;50150;50160;50200;50210;50295";
			string strNeedLines = "50000";

			// The list stops at 50210 before 50295, so a 50295 directly after 50240 through 50290
			// fails. A Previous of "50295" is found at index 42 and passes.
			if (strRefLine.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLinePrevious + strNeedLines);
			}

			//Evento de occorencia Opcional
			strRefLine = "10000;50295;61000";

			// 50295 is in both lists, so any number of 50295 records may follow one another.
			if (strRefLine.IndexOf(ctx.Next) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLineOptionalNext);
			}

			return null;
		}
	}
}
