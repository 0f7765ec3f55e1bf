using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe11100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "11100";
            string tag = "<ide>";

            InterpreterParentNodeLine parentNodeLine = (InterpreterParentNodeLine)ctx.NodeCheck;

            List<InterpreterNodeLine> lines11110 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> lines11120 = new List<InterpreterNodeLine>();

            // Children with other line numbers are ignored by this switch, so they take no part in
            // the choice check below.
            foreach (InterpreterNodeLine child in parentNodeLine.Children)
            {
                switch (child.LineNumber)
                {
                    case 11110:
                        lines11110.Add(child);
                        break;
                    case 11120:
                        lines11120.Add(child);
                        break;
                }
            }

            List<string> lineInfs = new List<string>();
            List<List<InterpreterNodeLine>> lines = new List<List<InterpreterNodeLine>>();

            InterpreterHelper.VerifyInvalidRepetition(ctx, lines11110, "<toma3>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lines11120, "<toma4>");

            // The order in which buckets are added matches the order of lineInfs below and the
            // code order in lineImped "11110;11120".
            lines.Add(lines11110);
            lines.Add(lines11120);

            lineInfs.Add("<toma3>");
            lineInfs.Add("<toma4>");

            string lineImped = "11110;11120";
            InterpreterHelper.VerifyIvalidChoice(ctx, parentNodeLine, lines, lineInfs, lineImped);


            string firstExpected = "11000";
            string firstExpectedMsg = firstExpected;
            // The previous line is accepted only if it occurs within "11000", and there is no
            // position gate.
            if (firstExpected.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLinePrevious + firstExpectedMsg);
            }

            string nextExpected = "11110;11120;11200;11210;11220";
            string nextExpectedMsg = nextExpected;
            // Example: Next "11200" is found at index 12 of "11110;11121;11200;11210;11220", so it
            // passes. Next "11300" is not found, so 11300 cannot directly follow 11100.
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + nextExpectedMsg);
            }

            return null;
        }

    }
}
