using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300
{
    internal class CTe15320Interpreter : AbstractInterpreter
    {
        public override JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TransformError Check(
            AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15320";
            string nodeName = "<idDocAnt>";
            string listOfPossiblePreviousLine;

            string liNumParent = "15310";
            // The cast expects the node under check to be an InterpreterParentNodeLine, since its
            // Children list is read below.
            InterpreterParentNodeLine nodeParent = (InterpreterParentNodeLine)ctx.NodeCheck;
            List<InterpreterNodeLine> tag15321 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> tag15322 = new List<InterpreterNodeLine>();
            // Children with any other LineNumber fall through the switch and are left in neither
            // list.
            foreach (var node in nodeParent.Children)
            {
                switch (node.LineNumber)
                {
                    case 15321:
                        tag15321.Add(node);
                        break;
                    case 15322:
                        tag15322.Add(node);
                        break;
                }
            }

            // listOfNodes and listOfChoices are parallel lists. Entry 0 of each belongs to 15321
            // and entry 1 to 15322, so the two lists must be extended together in the same order.
            List<string> listOfChoices = new List<string>();
            List<List<InterpreterNodeLine>> listOfNodes = new List<List<InterpreterNodeLine>>();
            listOfNodes.Add(tag15321);
            listOfNodes.Add(tag15322);
            listOfChoices.Add("<idDocAntPap>");
            listOfChoices.Add("<idDocAntEle>");
            listOfPossiblePreviousLine = "15321;15322";
            // This call runs before the parent check. The choice check therefore runs even for a
            // line whose parent is wrong, and no value from it is used here.
            InterpreterHelper.VerifyIvalidChoice(ctx, nodeParent, listOfNodes, listOfChoices, listOfPossiblePreviousLine);
            //Validar se o nivel acima é o esperado
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(liNumParent))
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "",
                    String.Format(InterpreterHelper.msgMissingFather, liNumParent));
            }


            // 15321 and 15322 appear here because a new idDocAnt may follow the last child line of
            // an earlier one.
            listOfPossiblePreviousLine = "15310;15321;15322";
            liNumParent = "15310";
            if (listOfPossiblePreviousLine.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLinePrevious + liNumParent);
            }

            liNumParent = "15321;15322";
            // Next must be a 15321 or 15322 child. For example, "15322" is found at index 6, while
            // an empty Next fails through IsNullOrEmpty.
            if (liNumParent.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, lineNumber, nodeName, "", InterpreterHelper.msgFailedLineNext + liNumParent);
            }

            return null;
        }
    }
}
