/*
 * Checks where a 13000 record (<toma>) may sit in the CTe text before it becomes XML. The node
 * must hang directly under the 00000 root, appear at most once, follow a 12010 record and be
 * followed by a 13010 record. The tests run in that order. The first failure returns a
 * TransformError built from ctx.ActualLine + 1 and the record code, and null means the record is
 * accepted.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe13000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "13000";
            string lineIdentification = "<toma>";


            string fatherLine = "00000";
            // Convert.ToInt32 turns "00000" into 0, so the parent's LineNumber must be exactly 0.
            // A node with no parent fails here as well.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));

            if (ctx.CountLine(lineNumber) > 1)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgRepetLineCte, lineNumber));

            string validateAfter = "12010";
            // IndexOf treats validateAfter as text, so Previous passes when it occurs anywhere
            // inside it.
            if (validateAfter.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLinePrevious + validateAfter);

            validateAfter = "13010";
            if (validateAfter.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLineNext + validateAfter);

            return null;
        }
    }
}
