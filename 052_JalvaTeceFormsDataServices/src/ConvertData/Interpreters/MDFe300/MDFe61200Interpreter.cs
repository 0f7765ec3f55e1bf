/*
 * Checks a 61200 record. Its parent must be 61000, it must follow 61100, 61150 or another 61200,
 * and it may be followed by 10000, 61000, 61200 or nothing. The search tag is empty, so every
 * error it returns carries an empty tag.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using System;

	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe61200Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string eventId = "61200";
			string seachTag = "";
			string strOwnerRefLine = "61000";

			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(strOwnerRefLine))
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", String.Format(InterpreterHelper.msgMissingFather, strOwnerRefLine));
			}

			//Evento antecessor
			string strRefLine = "61100;61150;61200";
			// The message names 61150, but the list above also accepts 61100 and 61200 as the
			// previous code.
			string strNeedLines = "61150";

			if (strRefLine.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLinePrevious + strNeedLines);
			}

			//Evento posterior
			strRefLine = "10000;61000;61200";
			// 61200 may repeat, but 61150 is not in this list, so a 61150 after a 61200 fails.
			if (strRefLine.IndexOf(ctx.Next) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLineOptionalNext);
			}
			return null;
		}
	}
}
