/*
 * Checks the position of a 50271 record against the same owner, predecessor and successor lists
 * the 50270 check uses. Check returns null when the parent is 50000 and both neighbouring codes
 * are listed. Otherwise it returns a TransformError for ActualLine + 1.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using System;

	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe50271Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string eventId = "50271";
			string seachTag = "<BloquearImpressao>";
			string strOwnerRefLine = "50000";

			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(strOwnerRefLine))
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", String.Format(InterpreterHelper.msgMissingFather, strOwnerRefLine));
			}

			//Evento antecessor
			string strRefLine = "50000;50100;50110;50150;50160;50200;50210;50240;50250;50260";
			string strNeedLines = "50000";

			// 50270 is not in the predecessor list, so a 50271 directly after 50270 is rejected
			// here.
			if (strRefLine.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLinePrevious + strNeedLines);
			}

			//Evento de occorencia Opcional
			strRefLine = "10000;50280;50290;61000";

			// The previous-code test runs first, so a record with two wrong neighbours reports
			// only the predecessor error.
			if (strRefLine.IndexOf(ctx.Next) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLineOptionalNext);
			}
			return null;
		}
	}
}
