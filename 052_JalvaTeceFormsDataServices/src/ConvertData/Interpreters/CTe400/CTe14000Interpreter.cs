/*
 * Validates an <imp> line (14000) in two stages. First it sorts the node's children by line number
 * into eight groups and hands them to InterpreterHelper. VerifyInvalidRepetition is called for
 * each group, and VerifyIvalidChoice is called once for all eight groups together. Then it runs
 * the sequence checks: the line must appear at most once, follow 13000 or 13110, and be followed
 * by one of the eight child numbers. Those sequence checks return a TransformError at ActualLine +
 * 1 for the first failure, or null when all pass. The helper calls run before the sequence checks,
 * so they happen even when a later check fails.
 */
using System;
using System.Collections.Generic;

using JalvaTec.eForms.DataServices.ConvertData.SpedEngine;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    class CTe14000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            String LineNumberActual = "14000";
            String NameTag = "<imp>";
            String LineNumber;
            String NextConfigure;

            //Verify Cardinality and Order Nodes
            InterpreterParentNodeLine parent = (InterpreterParentNodeLine)ctx.NodeCheck;

            // There is one list per child line number. Each list collects every child with that
            // number, so a list's count shows how many times that child appears.
            List<InterpreterNodeLine> child14100 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> child14120 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> child14145 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> child14160 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> child14190 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> child14200 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> child14210 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> child14220 = new List<InterpreterNodeLine>();

            // The cast above throws InvalidCastException if NodeCheck is not an
            // InterpreterParentNodeLine, so the node must be of that type.
            foreach (InterpreterNodeLine node in parent.Children)
            {
                // The switch has no default, so children with any other line number go into no
                // group and take no part in the checks.
                switch (node.LineNumber)
                {
                    case 14100:
                        child14100.Add(node);
                        break;
                    case 14120:
                        child14120.Add(node);
                        break;
                    case 14145:
                        child14145.Add(node);
                        break;
                    case 14160:
                        child14160.Add(node);
                        break;
                    case 14190:
                        child14190.Add(node);
                        break;
                    case 14200:
                        child14200.Add(node);
                        break;
                    case 14210:
                        child14210.Add(node);
                        break;
                    case 14220:
                        child14220.Add(node);
                        break;
                }
            }

            // list holds tag names and listNodes holds the matching groups. Both are filled below
            // in the same order.
            List<String> list = new List<string>();
            List<List<InterpreterNodeLine>> listNodes = new List<List<InterpreterNodeLine>>();

            // Each group is passed together with its tag name.
            InterpreterHelper.VerifyInvalidRepetition(ctx, child14100, "<ICMS00>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, child14120, "<ICMS20>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, child14145, "<ICMS45>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, child14160, "<ICMS60>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, child14190, "<ICMS90>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, child14200, "<ICMSOutraUF>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, child14210, "<ICMSSN>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, child14220, "<gICMSPrevistoPagtoAntecip>");

            // Order here is 14100, 14120, 14145, 14160, 14190, 14200, 14210, 14220. It matches
            // list and msgNameTagLineNumber, so index i refers to the same child kind in all
            // three.
            listNodes.Add(child14100);
            listNodes.Add(child14120);
            listNodes.Add(child14145);
            listNodes.Add(child14160);
            listNodes.Add(child14190);
            listNodes.Add(child14200);
            listNodes.Add(child14210);
            listNodes.Add(child14220);

            list.Add("<ICMS00>");
            list.Add("<ICMS20>");
            list.Add("<ICMS45>");
            list.Add("<ICMS60>");
            list.Add("<ICMS90>");
            list.Add("<ICMSOutraUF>");
            list.Add("<ICMSSN>");
            list.Add("<gICMSPrevistoPagtoAntecip>");

            // The same eight line numbers in the same order, joined with semicolons.
            String msgNameTagLineNumber = "14100;14120;14145;14160;14190;14200;14210;14220";

            // All eight groups are passed together with the parent, their tag names and their line
            // numbers.
            InterpreterHelper.VerifyIvalidChoice(ctx, parent, listNodes, list, msgNameTagLineNumber);


            //Verify Repetition
            if (ctx.CountLine(LineNumberActual) > 1)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", String.Format(InterpreterHelper.msgRepetLineCte, LineNumberActual));

            //Verify Previous
            LineNumber = "13000;13110";
            // Both accepted predecessors are listed in the message. Previous "13110" is found at
            // index 6.
            if (LineNumber.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLinePrevious + LineNumber);

            //Verify Next
            NextConfigure = "14100;14120;14145;14160;14190;14200;14210;14220";
            String LiCheckNext = NextConfigure;
            // Next must be one of the eight child numbers; for example, "14145" is found at index
            // 12. An empty Next matches at index 0 and is rejected by IsNullOrEmpty.
            if (NextConfigure.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, LineNumberActual, NameTag, "", InterpreterHelper.msgFailedLineNext + LiCheckNext);

            // Null means the imp line is unique and correctly placed.
            return null;

        }
    }
}
