/*
 * Checks a 61150 record. Its parent must be 61000, the record before must be 61100 or another
 * 61150, and the next record is optional. Check returns null on success, or else a TransformError
 * tagged <codigobarra>.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using System;

	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe61150Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string eventId = "61150";
			string seachTag = "<codigobarra>";
			string strOwnerRefLine = "61000";

			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(strOwnerRefLine))
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", String.Format(InterpreterHelper.msgMissingFather, strOwnerRefLine));
			}

			//Evento antecessor
			string strRefLine = "61100;61150";
			string strNeedLines = "61100";

			if (strRefLine.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLinePrevious + strNeedLines);
			}

			//Evento posterior
			strRefLine = "10000;61000;61150;61200";
			// After 61150, a further 61150 may repeat, 61200 may follow, 10000 or 61000 may start
			// a new group, or the input may end, since empty Next gives IndexOf 0.
			if (strRefLine.IndexOf(ctx.Next) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLineOptionalNext);
			}

			return null;
		}
	}
}
