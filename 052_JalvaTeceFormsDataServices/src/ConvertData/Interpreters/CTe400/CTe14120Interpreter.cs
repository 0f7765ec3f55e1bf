/*
 * Checks where record 14120 (node <ICMS20>) may appear. Its parent node must be 14000, the record
 * before it must be 14000, and the record after it must be a code from a fixed list. Check returns
 * null when all three tests pass, otherwise a TransformError for the first test that fails.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
	internal class CTe14120Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string line = "14120";
			string node = "<ICMS20>";
			string father = "14000";
			// Parent.LineNumber is an int, so "14000" is parsed before the comparison. A node that
			// has no parent is rejected here as well.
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
			if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + previous));
			}
			return null;
		}
	}
}
