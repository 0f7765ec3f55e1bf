/*
 * Checks record 14460 (<gIBSCBS>), whose parent must be 14450 rather than 14000. It may follow
 * 14450 or any record from 14100 to 14400. It must be followed by 14462, 14470 or 14480. The first
 * failure is returned as a TransformError, and null means the record is valid.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
	internal class CTe14460Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string line = "14460";
			string node = "<gIBSCBS>";
			string father = "14450";
			// This record is nested one level deeper, so a 14460 attached directly to 14000 fails
			// this test.
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, father)));
			}
			string previous = "14100;14120;14145;14160;14190;14200;14210;14220;14300;14305;14400;14450";
			if (previous.IndexOf(ctx.Previous) < 0)
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previous));
			}
			string next = "14462;14470;14480";
			if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + next));
			}
			return null;
		}
	}
}
