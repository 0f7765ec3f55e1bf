/*
 * Checks record 14470 (<gIBSMun>) as a child of 14460. It must come after 14460 or a record of the
 * 14462 group, and before one of 14472, 14474, 14476 or 14478. Check returns the first failed rule
 * as a TransformError, and null when the record fits.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
	internal class CTe14470Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string line = "14470";
			string node = "<gIBSMun>";
			string father = "14460";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, father)));
			}
			string previous = "14460;14462;14464;14466;14468";
			// The parent 14460 or any record of the 14462 group may come directly before this one.
			if (previous.IndexOf(ctx.Previous) < 0)
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previous));
			}
			string next = "14472;14474;14476;14478";
			// Only records whose own checks require 14470 as their parent are listed here. So a
			// following 14480 or 15000 fails.
			if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + next));
			}
			return null;
		}
	}
}
