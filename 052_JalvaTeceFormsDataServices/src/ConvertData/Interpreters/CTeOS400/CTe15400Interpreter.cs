/*
 * Validates the 15400 <infModal> line, which is a parent node. Check first collects its 16000
 * <rodoOS> children and passes them to InterpreterHelper for the repetition and choice checks.
 * Only then does it test the line's own rules: a 15000 parent, one of 15110, 15200 or 15300
 * directly before, and 16000 directly after. Check returns null when every own rule holds and a
 * TransformError for the first failure otherwise.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtData;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS400
{
    /// <summary>
    /// Interpretador do infModal
    /// </summary>
    internal class CTe15400Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "15400";
            string xmlnode = "<infModal>";
            string father = "15000";

            // The cast makes this interpreter depend on NodeCheck being an
            // InterpreterParentNodeLine; any other node type throws InvalidCastException here.
            InterpreterParentNodeLine node = (InterpreterParentNodeLine)ctx.NodeCheck;

            List<InterpreterNodeLine> n16000 = new List<InterpreterNodeLine>();

            // Only children numbered 16000 are collected; any other child is skipped by the
            // switch.
            foreach (InterpreterNodeLine n in node.Children)
            {
                switch (n.LineNumber)
                {
                    case 16000:
                        n16000.Add(n);
                        break;
                }
            }

            List<string> xmlChoices = new List<string>();
            List<List<InterpreterNodeLine>> linesChoices = new List<List<InterpreterNodeLine>>();

            // The repetition check runs on the 16000 list under the <rodoOS> tag.
            InterpreterHelper.VerifyInvalidRepetition(ctx, n16000, "<rodoOS>");
            linesChoices.Add(n16000);
            xmlChoices.Add("<rodoOS>");

            string actualChoices = "16000";
            // The choice check gets one candidate list paired by index with one tag, plus the
            // single-entry candidate string "16000".
            InterpreterHelper.VerifyIvalidChoice(ctx, node, linesChoices, xmlChoices, actualChoices);


            // The father test comes after the child checks, so those helper checks run even for a
            // 15400 line with a wrong or missing parent.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(father))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", string.Format(InterpreterHelper.msgMissingFather, father));
            }

            //Regras anteriores 
            string previousChoices = "15110;15200;15300";
            string expectedChoices = "15110";

            // Three predecessors are accepted, but the error appends expectedChoices, which names
            // only 15110.
            if (previousChoices.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLinePrevious + expectedChoices);
            }

            //Regras posteriores
            previousChoices = "16000";
            expectedChoices = previousChoices;

            // 16000 is the only accepted follower, and Next may not be missing or empty.
            if (previousChoices.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, xmlnode, "", InterpreterHelper.msgFailedLineNext + expectedChoices);
            }

            return null;

        }
    }
}
