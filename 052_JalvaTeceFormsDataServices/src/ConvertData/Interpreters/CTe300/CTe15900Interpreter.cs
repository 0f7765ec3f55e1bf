/*
 * Checks a 15900 line, the <infModal> record, and the mode groups under it. It sorts the node's
 * children into six lists by line number: 16000, 17000, 18000, 19000, 20000 and 20500. Each list
 * goes through InterpreterHelper.VerifyInvalidRepetition with its tag name, and then all six go
 * together through InterpreterHelper.VerifyIvalidChoice. After those helper calls, it checks the
 * parent, previous and next lines. The parent must be 15000, the previous line must be one of the
 * listed 15xxx codes, and the next line must be one of the six mode codes.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe15900Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15900";
            string nodeName = "<infModal>";
            string listOfPossiblePreviousLine;

            string liNumParent = "15000";
            // ctx.NodeCheck is cast to InterpreterParentNodeLine so that its Children can be read.
            // A node of another type would make the cast throw.
            InterpreterParentNodeLine nodeParent = (InterpreterParentNodeLine)ctx.NodeCheck;
            List<InterpreterNodeLine> tag16000 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> tag17000 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> tag18000 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> tag19000 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> tag20000 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> tag20500 = new List<InterpreterNodeLine>();
            // Each child is routed by its int LineNumber. Children with codes outside the six
            // cases are ignored.
            foreach (var node in nodeParent.Children)
            {
                switch (node.LineNumber)
                {
                    case 16000:
                        tag16000.Add(node);
                        break;
                    case 17000:
                        tag17000.Add(node);
                        break;
                    case 18000:
                        tag18000.Add(node);
                        break;
                    case 19000:
                        tag19000.Add(node);
                        break;
                    case 20000:
                        tag20000.Add(node);
                        break;
                    case 20500:
                        tag20500.Add(node);
                        break;
                }
            }

            List<string> listOfChoices = new List<string>();
            List<List<InterpreterNodeLine>> listOfNodes = new List<List<InterpreterNodeLine>>();
            // Each mode list is checked on its own with the tag name used for messages. This
            // happens before the lists are added to listOfNodes.
            InterpreterHelper.VerifyInvalidRepetition(ctx, tag16000, "<rodo>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, tag17000, "<aereo>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, tag18000, "<aquav>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, tag19000, "<ferrov>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, tag20000, "<duto>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, tag20500, "<multimodal>");
            // listOfNodes and listOfChoices are matched by position. Index 0 pairs 16000 with
            // <rodo>, and so on up to index 5, which pairs 20500 with <multimodal>. Reordering one
            // list without the other would mismatch the names.
            listOfNodes.Add(tag16000);
            listOfNodes.Add(tag17000);
            listOfNodes.Add(tag18000);
            listOfNodes.Add(tag19000);
            listOfNodes.Add(tag20000);
            listOfNodes.Add(tag20500);
            listOfChoices.Add("<rodo>");
            listOfChoices.Add("<aereo>");
            listOfChoices.Add("<aquav>");
            listOfChoices.Add("<ferrov>");
            listOfChoices.Add("<duto>");
            listOfChoices.Add("<multimodal>");
            listOfPossiblePreviousLine = "16000;17000;18000;19000;20000;20500";
            // Like the repetition checks, this runs before the parent check, so it happens
            // whatever the outcome below. No value from it is used here.
            InterpreterHelper.VerifyIvalidChoice(ctx, nodeParent, listOfNodes, listOfChoices, listOfPossiblePreviousLine);
            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                // Parent must be the 15000 node; a null Parent fails as well.
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            // These are the lines that may close the document blocks before <infModal>. The list
            // includes 15200 and ends with the 15321 and 15322 lines of the last idDocAnt. It
            // omits 15300, 15310 and 15320.
            listOfPossiblePreviousLine = "15110;15200;15210;15212;15214;15216;15218;15220;15222;15240;15242;15244;15246;15248;15250;15252;15270;15272;15274;15276;15278;15280;15282;15321;15322";
            // Only the code appended to the previous-line message is set here.
            liNumParent = "15110";
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            liNumParent = "16000;17000;18000;19000;20000;20500";
            // The mode codes serve as the next-line list, so the first child of <infModal> must
            // open one of the six modes. An empty Next fails through IsNullOrEmpty.
            if (liNumParent.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineNext + liNumParent);
            }

            return null;
        }
    }
}
