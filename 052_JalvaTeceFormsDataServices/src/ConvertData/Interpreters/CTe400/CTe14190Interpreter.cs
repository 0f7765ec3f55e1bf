/*
 * Checks record 14190 (<ICMS90>) against three ordering rules in turn: parent node 14000, previous
 * record 14000, and a next record from the allowed list. The first rule that fails produces a
 * TransformError. When all three pass, Check returns null and the caller sees no error.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
	internal class CTe14190Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string line = "14190";
			string node = "<ICMS90>";
			string father = "14000";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, father)));
			}
			string previous = "14000";
			if (previous.IndexOf(ctx.Previous) < 0)
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previous));
			}
			string next = "14300;14305;14400;14450;14460;14462;14464;14466;14468;14470;14472;14474;14476;14478;14480;14482;14484;14486;14488;14490;14505;14510;14900;15000;23000";
			previous = "15000;23000";
			// The next list runs from 14300 through 14510 and then 14900, 15000 and 23000, so any
			// of those codes may follow this record.
			if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + previous));
			}
			return null;
		}
	}
}
