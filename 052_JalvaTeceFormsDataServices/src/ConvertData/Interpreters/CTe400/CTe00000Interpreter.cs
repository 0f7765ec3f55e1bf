using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe00000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "00000";
            string tag = "<enviCTe>";

            // The cast assumes the node under check was built as a parent node; any other node
            // type makes the cast throw InvalidCastException.
            InterpreterParentNodeLine parentNodeLine = (InterpreterParentNodeLine)ctx.NodeCheck;

            List<InterpreterNodeLine> lines1 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> lines10000 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> linesOthers = new List<InterpreterNodeLine>();

            foreach (InterpreterNodeLine child in parentNodeLine.Children)
            {
                switch (child.LineNumber)
                {
                    case 1:
                        lines1.Add(child);
                        break;
                    case 10000:
                        lines10000.Add(child);
                        break;
                    default:
                        linesOthers.Add(child);
                        break;
                }
            }

            List<string> lineInfs = new List<string>();
            List<List<InterpreterNodeLine>> lines = new List<List<InterpreterNodeLine>>();

            InterpreterHelper.VerifyInvalidRepetition(ctx, lines1, "<idLote>");

            // The catch-all bucket is the only group given to the choice check, and its label is
            // an empty string.
            lines.Add(linesOthers);
            lineInfs.Add("");

            string lineImped = "00001;10000";
            // Both helper calls run before the next-line check, so they are made even when that
            // check later returns an error.
            InterpreterHelper.VerifyIvalidChoiceAnother(ctx, parentNodeLine, lines, lineInfs, lineImped);

            string nextExpected = "00001";
            // The test is a substring search, so Next passes whenever it appears inside "00001".
            // An empty Next would match at index 0, which is why IsNullOrEmpty rejects it
            // separately.
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, tag, "", InterpreterHelper.msgFailedLineNext + nextExpected);
            }

            return null;
        }
    }
}
