using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe11000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11000";
            string tag = "<infCte>";

            InterpreterParentNodeLine parentNodeLine = (InterpreterParentNodeLine)ctx.NodeCheck;

            List<InterpreterNodeLine> lines15000 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> lines23000 = new List<InterpreterNodeLine>();

            // Only children numbered 15000 are collected by this switch; any other child number
            // falls through and is not added.
            foreach (InterpreterNodeLine child in parentNodeLine.Children)
            {
                switch (child.LineNumber)
                {
                    case 15000:
                        lines15000.Add(child);
                        break;
                }
            }

            List<string> lineInfs = new List<string>();
            List<List<InterpreterNodeLine>> lines = new List<List<InterpreterNodeLine>>();

            // Each group is checked for repetition with its own XML tag label, and the helper
            // return values are not read here.
            InterpreterHelper.VerifyInvalidRepetition(ctx, lines15000, "<infCTeNorm>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lines23000, "<infCTeAnuEnt>");

            lines.Add(lines15000);
            lines.Add(lines23000);

            lineInfs.Add("<infCTeNorm>");
            lineInfs.Add("<infCTeAnuEnt>");

            string lineImped = "15000;23000";
            // The groups and labels are matched by index, so group i is reported with lineInfs[i].
            // Adding a group therefore needs both a lines entry and a lineInfs entry in the same
            // position.
            InterpreterHelper.VerifyIvalidChoice(ctx, parentNodeLine, lines, lineInfs, lineImped);

            string firstExpected = "10000";
            string firstExpectedMsg = firstExpected;

            // Unlike 10000, this previous check has no position gate: any previous line not found
            // within "10000" fails immediately.
            if (firstExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + firstExpected);
            }

            // This returns an error when ctx.CountLine reports 11000 more than once, and the
            // message is built by formatting msgRepetLineCte with the code "11000".
            if (ctx.CountLine(line) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", String.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            string nextExpected = "11100";
            string nextExpectedMsg = nextExpected;
            // Only 11100 may follow. For example, Next "11110" is not a substring of "11100", so
            // it fails here.
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + nextExpectedMsg);
            }

            return null;
        }

    }
}
