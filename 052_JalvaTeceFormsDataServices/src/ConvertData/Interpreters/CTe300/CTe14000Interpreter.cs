/*
 * Validates a 14000 record together with its child lines. First it sorts the node's children into
 * one list per known child type, 14100, 14120, 14145, 14160, 14190, 14200 and 14210. Each list is
 * passed to InterpreterHelper.VerifyInvalidRepetition with its tag. All seven lists, their tags
 * and the matching line-type string then go to InterpreterHelper.VerifyIvalidChoice. Only after
 * those calls does it run its own checks in order, returning the first failure as a
 * TransformError, or null: at most one 14000, a preceding 13000 or 13110, and a following line of
 * one of the seven child types.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    class CTe14000Interpreter : AbstractInterpreter
    {
        #region implement Check method
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            const string LINE_TYPE = "14000";
            const string FIELD = "<imp>";

            // The cast requires NodeCheck to be an InterpreterParentNodeLine; any other runtime
            // type throws InvalidCastException before any check runs.
            InterpreterParentNodeLine parentLine = (InterpreterParentNodeLine)ctx.NodeCheck;

            List<InterpreterNodeLine> lineChildren14100 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> lineChildren14120 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> lineChildren14145 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> lineChildren14160 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> lineChildren14190 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> lineChildren14200 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> lineChildren14210 = new List<InterpreterNodeLine>();

            // Children are bucketed in their original order, and the switch has no default branch,
            // so a child of any other line type, for example 14300 or 14400, lands in none of the
            // lists.
            foreach (InterpreterNodeLine child in parentLine.Children)
            {
                switch (child.LineNumber)
                {
                    case 14100:
                        lineChildren14100.Add(child);
                        break;
                    case 14120:
                        lineChildren14120.Add(child);
                        break;
                    case 14145:
                        lineChildren14145.Add(child);
                        break;
                    case 14160:
                        lineChildren14160.Add(child);
                        break;
                    case 14190:
                        lineChildren14190.Add(child);
                        break;
                    case 14200:
                        lineChildren14200.Add(child);
                        break;
                    case 14210:
                        lineChildren14210.Add(child);
                        break;
                }

            }

            // tags and listChildren are parallel lists: index 0 pairs lineChildren14100 with
            // <ICMS00>, and so on to index 6. Their order also matches the order of types in
            // choiceLines.
            List<string> tags = new List<string>();
            List<List<InterpreterNodeLine>> listChildren = new List<List<InterpreterNodeLine>>();

            //verifica se tem apenas uma repeticao de cada
            InterpreterHelper.VerifyInvalidRepetition(ctx, lineChildren14100, "<ICMS00>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lineChildren14120, "<ICMS20>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lineChildren14145, "<ICMS45>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lineChildren14160, "<ICMS60>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lineChildren14190, "<ICMS90>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lineChildren14200, "<ICMSOutraUF>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lineChildren14210, "<ICMSSN>");

            // The add order fixes the index pairing with tags, so reordering one list without the
            // other would pair a bucket with the wrong tag.
            listChildren.Add(lineChildren14100);
            listChildren.Add(lineChildren14120);
            listChildren.Add(lineChildren14145);
            listChildren.Add(lineChildren14160);
            listChildren.Add(lineChildren14190);
            listChildren.Add(lineChildren14200);
            listChildren.Add(lineChildren14210);

            tags.Add("<ICMS00>");
            tags.Add("<ICMS20>");
            tags.Add("<ICMS45>");
            tags.Add("<ICMS60>");
            tags.Add("<ICMS90>");
            tags.Add("<ICMSOutraUF>");
            tags.Add("<ICMSSN>");

            //verifica se tem apenas uma tag preenchida

            string choiceLines = "14100;14120;14145;14160;14190;14200;14210";
            // parentLine is passed along with the buckets, so the choice check can see the whole
            // 14000 node as well as the grouped children.
            InterpreterHelper.VerifyIvalidChoice(ctx, parentLine, listChildren, tags, choiceLines);

            //Verificar se tem mais de uma repeticao
            if (ctx.CountLine(LINE_TYPE) > 1)
            {
                // The reported position is ActualLine plus one. A count of zero or one passes.
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, string.Format(InterpreterHelper.msgRepetLineCte, LINE_TYPE));
            }

            //verifica ordem com linha antecessora
            string previousLines = "13000;13110";
            string currentLine = "13000";
            // An empty Previous passes because IndexOf returns 0. Accepted types are found by
            // substring search.
            if (previousLines.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLinePrevious + previousLines);
            }

            //verifica ordem com linha posterior (caso seja a ultima de uma sequencia, considera o proximo tipo de registro possivel)
            string nextLines = "14100;14120;14145;14160;14190;14200;14210";
            currentLine = nextLines;
            // The next line must be one of the seven child types, so a 14000 that is directly
            // followed by 14300, 14400 or 15000 fails here. An empty Next is caught by
            // IsNullOrEmpty.
            if ((nextLines.IndexOf(ctx.Next) < 0) || (string.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError((ctx.ActualLine + 1), LINE_TYPE, FIELD, string.Empty, InterpreterHelper.msgFailedLineNext + currentLine);
            }

            return null;
        }
        #endregion
    }
}
