/*
 * Validates the 00000 line that opens a batch. It sorts the children of the current parent node by
 * line number and passes them to the shared InterpreterHelper checks for repetition and choice. It
 * then requires the following line to be 00001. The first failure is returned as a TransformError,
 * and null means the ordering is accepted.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
	internal class CTe00000Interpreter : AbstractInterpreter
	{
		public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
		{
			string name_current_line = "00000";
			string group_code_current_line = "<enviCTe>";
			InterpreterParentNodeLine lines = (InterpreterParentNodeLine)ctx.NodeCheck;
			List<InterpreterNodeLine> lines00001 = new List<InterpreterNodeLine>();
			List<InterpreterNodeLine> lines10000 = new List<InterpreterNodeLine>();
			List<InterpreterNodeLine> otherLines = new List<InterpreterNodeLine>();
			foreach (InterpreterNodeLine child in lines.Children)
			{
				// LineNumber is an int, so the 00001 code is matched here as case 1.
				switch (child.LineNumber)
				{
				case 1:
					lines00001.Add(child);
					break;
				case 10000:
					lines10000.Add(child);
					break;
				default:
					otherLines.Add(child);
					break;
				}
			}
			List<string> nodeNames = new List<string>();
			List<List<InterpreterNodeLine>> choiceGroups = new List<List<InterpreterNodeLine>>();
			InterpreterHelper.VerifyInvalidRepetition(ctx, lines00001, "<idLote>");
			choiceGroups.Add(otherLines);
			nodeNames.Add("");
			string lineVerify = "00001;10000";
			// Every child other than 00001 and 10000 lands in one unnamed choice group, which is
			// checked against the codes listed in lineVerify.
			InterpreterHelper.VerifyIvalidChoiceAnother(ctx, lines, choiceGroups, nodeNames, lineVerify);
			string line_next = "00001";
			string labelPosition = line_next;
			if (line_next.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
			{
				return new TransformError(ctx.ActualLine + 1, name_current_line, group_code_current_line, "", InterpreterHelper.msgFailedLineNext + labelPosition);
			}
			return null;
		}
	}
}
