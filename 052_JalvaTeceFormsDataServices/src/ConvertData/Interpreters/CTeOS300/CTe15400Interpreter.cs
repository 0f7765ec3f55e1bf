/*
 * Checks a 15400 record line (tag <infModal>). It first runs the repetition and choice checks on
 * the node's 16000 children. It then checks that the parent is a 15000, the previous line is one
 * of three codes and the next line is 16000. The two helper checks run before the parent check,
 * and their outcome plays no part in what Check returns. Check returns null on success, or the
 * error of the first positional rule that fails.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    class CTe15400Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string registro = "15400";
            string tag = "<infModal>";
            string fatherLine = "15000";
            // The cast throws if NodeCheck is not an InterpreterParentNodeLine, so this check
            // relies on 15400 nodes being built as parent nodes.
            var nodeCheck = (InterpreterParentNodeLine)ctx.NodeCheck;

            var childrens = new List<InterpreterNodeLine>();

            // Only direct children with LineNumber 16000 are gathered; any other children are
            // ignored here.
            foreach (InterpreterNodeLine child in nodeCheck.Children)
            {
                if (child.LineNumber == 16000)
                {
                    childrens.Add(child);
                }
            }

            var listTitles = new List<string>();
            // listlist and listTitles are parallel lists: the group at index i is reported under
            // the title at index i. Here there is a single <rodoOS> group.
            var listlist = new List<List<InterpreterNodeLine>>();

            InterpreterHelper.VerifyInvalidRepetition(ctx, childrens, "<rodoOS>");
            listlist.Add(childrens);
            listTitles.Add("<rodoOS>");


            string lines2 = "16000";
            InterpreterHelper.VerifyIvalidChoice(ctx, nodeCheck, listlist, listTitles, lines2);

            if (ctx.NodeCheck.Parent == null ||
                ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag,
                    "", String.Format(InterpreterHelper.msgMissingFather, fatherLine));
            }

            string linesPrevious = "15110;15200;15300";

            // The message names only 15110, though 15200 and 15300 are also accepted as previous
            // lines.
            string lines = "15110";
            if (linesPrevious.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLinePrevious + lines);
            }

            lines = "16000";
            // 16000 is the only allowed next line. IsNullOrEmpty stops an empty Next from matching
            // at index 0, so a 15400 can never end the file.
            if (lines.IndexOf(ctx.Next) < 0 ||
                String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, registro, tag, "",
                    InterpreterHelper.msgFailedLineNext + lines);
            }

            return null;
        }
    }
}
