/*
 * Checks a 21000 line and its ICMS children. Check sorts the node's children into seven groups by
 * line number (21100 to 21700). It passes each group to InterpreterHelper.VerifyInvalidRepetition
 * with its tag name, then passes all groups to InterpreterHelper.VerifyIvalidChoice with the
 * allowed codes. Only after that does it apply the usual single-occurrence, previous-line and
 * next-line tests. Those tests return the first failure, or null when all pass.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe21000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string cdLine = "21000";
            string nmTag = "<imp>";
            // The cast throws InvalidCastException if NodeCheck is not an
            // InterpreterParentNodeLine; Children is read from that type.
            var parentNode = (InterpreterParentNodeLine)ctx.NodeCheck;
            var ICMS00 = new List<InterpreterNodeLine>();
            var ICMS20 = new List<InterpreterNodeLine>();
            var ICMS45 = new List<InterpreterNodeLine>();
            var ICMS60 = new List<InterpreterNodeLine>();
            var ICMS90 = new List<InterpreterNodeLine>();
            var ICMSOutraUF = new List<InterpreterNodeLine>();
            var ICMSSN = new List<InterpreterNodeLine>();

            foreach (var item in parentNode.Children)
            {
                // Children with a line number outside the seven cases fall through the switch and
                // are placed in no group.
                switch (item.LineNumber)
                {
                    case 21100:
                        ICMS00.Add(item);
                        break;
                    case 21200:
                        ICMS20.Add(item);
                        break;
                    case 21300:
                        ICMS45.Add(item);
                        break;
                    case 21400:
                        ICMS60.Add(item);
                        break;
                    case 21500:
                        ICMS90.Add(item);
                        break;
                    case 21600:
                        ICMSOutraUF.Add(item);
                        break;
                    case 21700:
                        ICMSSN.Add(item);
                        break;
                }
            }

            var alternativeTagNames = new List<string>();
            List<List<InterpreterNodeLine>> groupNode = new List<List<InterpreterNodeLine>>();
            // These helper calls run before any return statement, so they run even when a later
            // position test fails.
            InterpreterHelper.VerifyInvalidRepetition(ctx, ICMS00, "<ICMS00>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, ICMS20, "<ICMS20>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, ICMS45, "<ICMS45>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, ICMS60, "<ICMS60>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, ICMS90, "<ICMS90>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, ICMSOutraUF, "<ICMSOutraUF>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, ICMSSN, "<ICMSSN>");
            // groupNode and alternativeTagNames are filled in the same order, so index i of one
            // matches index i of the other. For example, index 5 holds the 21600 group and
            // "<ICMSOutraUF>". Adding or reordering a group means changing both lists together.
            groupNode.Add(ICMS00);
            groupNode.Add(ICMS20);
            groupNode.Add(ICMS45);
            groupNode.Add(ICMS60);
            groupNode.Add(ICMS90);
            groupNode.Add(ICMSOutraUF);
            groupNode.Add(ICMSSN);

            alternativeTagNames.Add("<ICMS00>");
            alternativeTagNames.Add("<ICMS20>");
            alternativeTagNames.Add("<ICMS45>");
            alternativeTagNames.Add("<ICMS60>");
            alternativeTagNames.Add("<ICMS90>");
            alternativeTagNames.Add("<ICMSOutraUF>");
            alternativeTagNames.Add("<ICMSSN>");

            // strValidChoices lists the same seven codes as the switch cases above.
            string strValidChoices = "21100;21200;21300;21400;21500;21600;21700";
            InterpreterHelper.VerifyIvalidChoice(ctx, parentNode, groupNode, alternativeTagNames, strValidChoices);
            
            // A count above 1 from ctx.CountLine rejects a second 21000.
            if (ctx.CountLine(cdLine) > 1)
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , string.Format(InterpreterHelper.msgRepetLineCte, cdLine));
            }

            string strValidPrevious = "20000;19020;19010;19000;18126;18123;18120;18110;18100;18050;18000;17310;17200;16210;16000";
            string strValidNext = "16000";
            // Here the whole accepted list is appended to the message, not the "16000" held in
            // strValidNext.
            if (strValidPrevious.IndexOf(ctx.Previous) < 0 )
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , InterpreterHelper.msgFailedLinePrevious + strValidPrevious);
            }
                        
            // The line directly after 21000 must be one of the seven ICMS codes, which places the
            // chosen child first. The IsNullOrEmpty test rejects a 21000 as the last line, since
            // "".IndexOf returns 0.
            strValidPrevious = ("21100;21200;21300;21400;21500;21600;21700");
            strValidNext = strValidPrevious;            
            if (strValidPrevious.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(
                    ctx.ActualLine + 1
                    , cdLine
                    , nmTag
                    , ""
                    , InterpreterHelper.msgFailedLineNext + strValidNext);
            }

            return null;
        }
    }
}
