/*
 * Validates the 11000 line. It groups the parent's children into choice groups and hands them to
 * InterpreterHelper's repetition and choice checks. It then requires 10000 before it, at most one
 * 11000, and 11100 after it. Check's own return depends only on these last three tests. The
 * helpers' results aren't read here.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe11000Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "11000";
			string group_code_current_line = "<infCte>";
			InterpreterParentNodeLine lines = (InterpreterParentNodeLine)ctx.NodeCheck;
			List<InterpreterNodeLine> lines15000 = new List<InterpreterNodeLine>();
			List<InterpreterNodeLine> lines23000 = new List<InterpreterNodeLine>();
			// Children whose LineNumber is 15000 form the first choice group.
			foreach (InterpreterNodeLine child in lines.Children)
			{
				if (child.LineNumber == 15000)
				{
					lines15000.Add(child);
				}
			}
			List<string> nodeNames = new List<string>();
			List<List<InterpreterNodeLine>> choiceGroups = new List<List<InterpreterNodeLine>>();
			// Node names are added in the same order as choiceGroups. Index 0 pairs the 15000
			// group with <infCTeNorm>, and index 1 pairs the 23000 group with <infCTeAnuEnt>.
			InterpreterHelper.VerifyInvalidRepetition(ctx, lines15000, "<infCTeNorm>");
			InterpreterHelper.VerifyInvalidRepetition(ctx, lines23000, "<infCTeAnuEnt>");
			choiceGroups.Add(lines15000);
			choiceGroups.Add(lines23000);
			nodeNames.Add("<infCTeNorm>");
			nodeNames.Add("<infCTeAnuEnt>");
			string lineVerify = "15000;23000";
			InterpreterHelper.VerifyIvalidChoice(ctx, lines, choiceGroups, nodeNames, lineVerify);
			string line_prev = "10000";
			string labelPosition = line_prev;
			// Unlike 10000, this previous-line test applies at any position, and its error points
			// at ActualLine + 1.
			if (line_prev.IndexOf(ctx.Previous) < 0)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLinePrevious + line_prev);
			}
			// 11000 may appear once, so a CountLine result of 2 fails here.
			if (ctx.CountLine(name_current_line) > 1)
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", string.Format(InterpreterHelper.msgRepetLineCte, name_current_line));
			}
			line_prev = "11100";
			labelPosition = line_prev;
			// The next line must be 11100; a null or empty Next is also an error.
			if (line_prev.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineNext + labelPosition);
			}
			return null;
		}
	}
}
