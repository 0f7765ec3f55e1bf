/*
 * Checks the position of a 50290 record. The parent node must be 50000, the previous code must be
 * from a list that also accepts 50280, and the next code must be 10000, 61000 or nothing. Check
 * returns null when all pass, or else a TransformError tagged <BaseForm>.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using System;

	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe50290Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string eventId = "50290";
			string seachTag = "<BaseForm>";
			string strOwnerRefLine = "50000";

			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(strOwnerRefLine))
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", String.Format(InterpreterHelper.msgMissingFather, strOwnerRefLine));
			}

			//Evento antecessor
			string strRefLine = "50000;50100;50110;50150;50160;50200;50240;50250;50260;50280";
			string strNeedLines = "50000";

			if (strRefLine.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLinePrevious + strNeedLines);
			}

			strRefLine = "10000;61000";

			// Only 10000, 61000 or no record may follow, so 50290 closes its run of 50xxx records.
			// A 50295 after it gets -1 from IndexOf and fails.
			if (strRefLine.IndexOf(ctx.Next) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLineOptionalNext);
			}

			return null;
		}
	}
}
