namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300
{
	using System;

	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
	using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

	internal class MDFe61000Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string eventId = "61000";
			string seachTag = "<documento>";
			string strOwnerRefLine = "11000";

			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(strOwnerRefLine))
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", String.Format(InterpreterHelper.msgMissingFather, strOwnerRefLine));
			}

			//Evento antecessor
			string strRefLine = "19000;20000;20500;21000;26000;30000;50100;50110;50150;50160;50200;50240;50250;50260;50270;50271;50280;50290;50295";
			// This text is only appended to the error message. Acceptance comes from the 19 codes
			// in strRefLine.
			string strNeedLines = "19000";
			
			if (strRefLine.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLinePrevious + strNeedLines);
			}

			//Evento posterior
			strRefLine = "61100";
		
			// An empty Next gets 0 from IndexOf and would pass the first test, so the
			// IsNullOrEmpty test is what makes a following 61100 mandatory. A 61000 at the end of
			// the input fails here.
			if (strRefLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, eventId, seachTag, "", InterpreterHelper.msgFailedLineNext + strRefLine);
			}
			return null;
		}
	}
}
