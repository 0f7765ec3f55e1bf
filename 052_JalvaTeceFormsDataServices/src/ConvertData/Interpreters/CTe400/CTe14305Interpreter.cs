/*
 * Checks record 14305 (node <imp>) under parent 14000. The record before it may be any of 14100
 * through 14220, or 14300. The record after it may be 14400 or a later listed code. The first
 * broken rule produces a TransformError, and null means the line is accepted.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
	internal class CTe14305Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string line = "14305";
			string node = "<imp>";
			string father = "14000";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, father)));
			}
			string previous = "14100;14120;14145;14160;14190;14200;14210;14220;14300";
			if (previous.IndexOf(ctx.Previous) < 0)
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previous));
			}
			string next = "14400;14450;14460;14462;14464;14466;14468;14470;14472;14474;14476;14478;14480;14482;14484;14486;14488;14490;14505;14510;14900;15000;23000";
			previous = "15000;23000";
			// 14300 is not in this list, so 14305 cannot be followed by 14300.
			if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + previous));
			}
			return null;
		}
	}
}
