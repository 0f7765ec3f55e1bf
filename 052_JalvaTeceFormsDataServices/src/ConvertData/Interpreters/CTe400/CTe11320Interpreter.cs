using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe11320Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11320";
            string tag = "<entrega>";

            // The cast requires the node under check to be a parent node; any other type throws
            // InvalidCastException.
            InterpreterParentNodeLine parentNodeLine = (InterpreterParentNodeLine)ctx.NodeCheck;

            List<InterpreterNodeLine> lines11321 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> lines11322 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> lines11323 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> lines11327 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> lines11328 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> lines11329 = new List<InterpreterNodeLine>();

            // Six buckets are filled, one per child code. Children with any other number are not
            // collected and take no part in either choice check.
            foreach (InterpreterNodeLine child in parentNodeLine.Children)
            {
                switch (child.LineNumber)
                {
                    case 11321:
                        lines11321.Add(child);
                        break;
                    case 11322:
                        lines11322.Add(child);
                        break;
                    case 11323:
                        lines11323.Add(child);
                        break;
                    case 11327:
                        lines11327.Add(child);
                        break;
                    case 11328:
                        lines11328.Add(child);
                        break;
                    case 11329:
                        lines11329.Add(child);
                        break;
                }
            }

            List<string> lineInfs = new List<string>();
            List<List<InterpreterNodeLine>> lines = new List<List<InterpreterNodeLine>>();

            // The first group is set up the same way as in the other parent interpreters, with
            // bucket order, label order and the codes in lineImped all aligned by position.
            InterpreterHelper.VerifyInvalidRepetition(ctx, lines11321, "<semData>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lines11322, "<comData>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lines11323, "<noPeriodo>");

            lines.Add(lines11321);
            lines.Add(lines11322);
            lines.Add(lines11323);

            lineInfs.Add("<semData>");
            lineInfs.Add("<comData>");
            lineInfs.Add("<noPeriodo>");

            string lineImped = "11321;11322;11323";
            InterpreterHelper.VerifyIvalidChoice(ctx, parentNodeLine, lines, lineInfs, lineImped);

            // The second group's repetition checks run only after the first choice call, so the
            // helper calls are made in date-group-then-time-group order.
            InterpreterHelper.VerifyInvalidRepetition(ctx, lines11327, "<semHora>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lines11328, "<comHora>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lines11329, "<noInter>");

            // The same two lists are cleared and refilled rather than recreated. The refill must
            // keep the bucket and label positions aligned, exactly as for the first group.
            lines.Clear();
            lines.Add(lines11327);
            lines.Add(lines11328);
            lines.Add(lines11329);

            lineInfs.Clear();
            lineInfs.Add("<semHora>");
            lineInfs.Add("<comHora>");
            lineInfs.Add("<noInter>");

            lineImped = "11327;11328;11329";
            InterpreterHelper.VerifyIvalidChoice(ctx, parentNodeLine, lines, lineInfs, lineImped);

            string fatherImpedMsg = "11300";
            string fatherImped = "11300";
            // System.Convert.ToInt32("11300") gives 11300, which is compared with the parent
            // node's LineNumber. A node with no parent, or a parent numbered anything else, fails
            // with msgMissingFather formatted with "11300".
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != System.Convert.ToInt32(fatherImped))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", string.Format(InterpreterHelper.msgMissingFather, fatherImpedMsg));
            }

            // The repetition test runs after the parent test, so a misplaced duplicate is reported
            // as a missing-parent error first.
            if (ctx.CountLine(line) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            // Previous "11311" is found at index 12 of "11300;11310;11311" and passes, but the
            // error message names only 11300.
            string firstExpected = "11300;11310;11311";
            string firstExpectedMsg = "11300";
            if (firstExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + firstExpectedMsg);
            }

            // The next line must be a child code from either group, so 11320 can never be the last
            // line of its block.
            string nextExpected = "11321;11322;11323;11327;11328;11329";
            string nextExpectedMsg = nextExpected;
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + nextExpectedMsg);
            }

            return null;
        }

    }
}
