/*
 * Checks the position of a 50270 record. The parent must be 50000, and the previous code must come
 * from a list that includes 50210, 50250 and 50260. The next code must be 10000, 50280, 50290,
 * 61000 or nothing. Each test returns at once, so only the first failure is reported.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using System;

	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe50270Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string eventId = "50270";
			string seachTag = "<NaoImprimirDocumento>";
			string strOwnerRefLine = "50000";

			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(strOwnerRefLine))
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", String.Format(InterpreterHelper.msgMissingFather, strOwnerRefLine));
			}

			//Evento antecessor
			string strRefLine = "50000;50100;50110;50150;50160;50200;50210;50240;50250;50260";
			string strNeedLines = "50000";

			if (strRefLine.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLinePrevious + strNeedLines);
			}

			strRefLine = "10000;50280;50290;61000";

			// 50271 is not in this list, and the 50271 check does not accept 50270 before it, so
			// 50270 and 50271 can never stand next to each other.
			if (strRefLine.IndexOf(ctx.Next) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLineOptionalNext);
			}

			return null;
		}
	}
}
