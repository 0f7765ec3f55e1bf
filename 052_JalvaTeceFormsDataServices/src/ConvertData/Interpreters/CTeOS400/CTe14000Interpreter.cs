/*
 * Validates the 14000 line, which opens the <imp> node. It first sorts the node's child lines into
 * six lists by line number and passes them to InterpreterHelper for the repetition and choice
 * checks. It then checks that 14000 appears at most once, follows 13000 or 13110, and is followed
 * by one of the six child lines. Check returns null when every rule holds, and otherwise a
 * TransformError for the first rule that fails.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtData;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    /// <summary>
    /// Interpretador do imp
    /// </summary>
    internal class CTe14000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "14000";
            string xmlnode = "<imp>";
            // The cast requires NodeCheck to be an InterpreterParentNodeLine; any other node type
            // makes the cast throw InvalidCastException before any rule is checked.
            InterpreterParentNodeLine node = (InterpreterParentNodeLine)ctx.NodeCheck;

            List<InterpreterNodeLine> n14100 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> n14120 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> n14145 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> n14190 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> n14200 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> n14210 = new List<InterpreterNodeLine>();

            // Each child is filed by its line number. Children with any other number fall through
            // the switch and go into no list, so the helper checks below never see them.
            foreach (InterpreterNodeLine n in node.Children)
            {
                switch (n.LineNumber)
                {
                    case 14100:
                        n14100.Add(n);
                        break;
                    case 14120:
                        n14120.Add(n);
                        break;
                    case 14145:
                        n14145.Add(n);
                        break;
                    case 14190:
                        n14190.Add(n);
                        break;
                    case 14200:
                        n14200.Add(n);
                        break;
                    case 14210:
                        n14210.Add(n);
                        break;
                }
            }

            List<string> xmlChoices = new List<string>();
            List<List<InterpreterNodeLine>> linesChoices = new List<List<InterpreterNodeLine>>();

            // Each list is checked on its own for repetition, and the XML tag passed with it is
            // the name that list is reported under.
            InterpreterHelper.VerifyInvalidRepetition(ctx, n14100, "<ICMS00>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, n14120, "<ICMS20>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, n14145, "<ICMS45>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, n14190, "<ICMS90>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, n14200, "<ICMSOutraUF>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, n14210, "<ICMSSN>");

            // linesChoices and xmlChoices are matched by index, so this block and the next must
            // keep the same order. For example, index 0 pairs the 14100 lines with <ICMS00>, and
            // index 5 pairs the 14210 lines with <ICMSSN>.
            linesChoices.Add(n14100);
            linesChoices.Add(n14120);
            linesChoices.Add(n14145);
            linesChoices.Add(n14190);
            linesChoices.Add(n14200);
            linesChoices.Add(n14210);

            xmlChoices.Add("<ICMS00>");
            xmlChoices.Add("<ICMS20>");
            xmlChoices.Add("<ICMS45>");
            xmlChoices.Add("<ICMS90>");
            xmlChoices.Add("<ICMSOutraUF>");
            xmlChoices.Add("<ICMSSN>");

            // Besides the per-line lists, the choice check also receives the candidate line
            // numbers as one semicolon-separated string.
            string actualChoices = "14100;14120;14145;14190;14200;14210";
            InterpreterHelper.VerifyIvalidChoice(ctx, node, linesChoices, xmlChoices, actualChoices);


            //Regras anteriores 
            string previousChoices = "13000;13110";
            string expectedChoices = "13000";

            // CountLine counts how often 14000 occurs. A second occurrence fails with the
            // repetition message formatted with the line number. The error carries ActualLine plus
            // one as its position, as every error in these interpreters does.
            if (ctx.CountLine(line) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", string.Format(InterpreterHelper.msgRepetLineCte, line));
            }

            // IndexOf is a substring test on the semicolon list, not a token lookup, so Previous
            // passes whenever its text appears anywhere inside 13000;13110.
            if (previousChoices.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLinePrevious + previousChoices);
            }

            //Regras posteriores


            previousChoices = "14100;14120;14145;14190;14200;14210";
            expectedChoices = previousChoices;

            // A missing or empty Next fails through the IsNullOrEmpty test. Otherwise, Next must
            // be found in the list of six ICMS child lines, and the error message repeats that
            // list.
            if (previousChoices.IndexOf(ctx.Next)<0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLineNext + expectedChoices);
            }

            return null;

        }
    }
}
