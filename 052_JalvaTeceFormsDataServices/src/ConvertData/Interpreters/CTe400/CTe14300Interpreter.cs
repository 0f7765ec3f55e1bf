/*
 * Checks record 14300 (node <imp>) under parent 14000. Unlike the 141xx and 142xx records, it may
 * follow any of 14100 through 14220. It may be followed by 14305 or any later listed code. Check
 * returns null when the record is valid, otherwise a TransformError for the first rule that fails.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
	internal class CTe14300Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string line = "14300";
			string node = "<imp>";
			string father = "14000";
			if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", string.Format(InterpreterHelper.msgMissingFather, father)));
			}
			string previous = "14100;14120;14145;14160;14190;14200;14210;14220";
			// For example, a previous code of 14190 passes because it occurs in this list. A
			// previous 14000 fails because it is not in the list.
			if (previous.IndexOf(ctx.Previous) < 0)
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLinePrevious + previous));
			}
			string next = "14305;14400;14450;14460;14462;14464;14466;14468;14470;14472;14474;14476;14478;14480;14482;14484;14486;14488;14490;14505;14510;14900;15000;23000";
			previous = "15000;23000";
			if (next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return (new TransformError(ctx.ActualLine + 1, line, node, "", InterpreterHelper.msgFailedLineNext + previous));
			}
			return null;
		}
	}
}
