/*
 * Checks record 14462 (<gIBSUF>) under parent 14460. Its parent and its predecessor must both be
 * 14460. Its successor must be 14464, 14466, 14468 or 14470. Check returns a TransformError for
 * the first failed rule and null otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
	internal class CTe14462Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string line = "14462";
			string node = "<gIBSUF>";
			string father = "14460";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, father)));
			}
			string previous = "14460";
			if (previous.IndexOf(ctx.Previous) < 0)
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previous));
			}
			string next = "14464;14466;14468;14468;14470";
			// 14470 is accepted here, so 14462 may be followed directly by 14470 with no 14464,
			// 14466 or 14468 record in between.
			if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + next));
			}
			return null;
		}
	}
}
