/*
 * Validates a 10250 line, which yields <PrinterKey>. It checks that the line appears once, follows
 * 10000 or any line of the later group up to 10240, and is followed by 10260 or a later code.
 * Check returns the first TransformError, or null on success.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataContracts;
using JalvaTec.eForms.DataServices.DataContracts.ConvertData;
using JalvaTec.eForms.DataServices.DataServiceFps;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe10250Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string nameOfThisLine;
            string xmlElementToBeProduced;
            string previousAcceptable;
            string nextAvailable;

            //
            // Only once
            nameOfThisLine = "10250";
            xmlElementToBeProduced = "<PrinterKey>";
            // The count is taken over the whole input, so a second 10250 line fails even if it is
            // far from the first.
            if (ctx.CountLine(nameOfThisLine) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", string.Format(InterpreterHelper.msgRepetLineNfe, nameOfThisLine));
            }

            //
            // Previous must be
            previousAcceptable = "10000;10100;10110;10150;10160;10200;10210;10240";
            // The previous list stops at 10240, so a 10260 or later line cannot precede this one.
            // The error names only 10000.
            if (previousAcceptable.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + "10000");
            }

            nextAvailable = "2000;10260;10270;10271;10280;10290;10295;10295;10300;20000;21000;27000;30000";
            // An empty next value passes here because IndexOf of an empty string is 0, so 10250
            // may close the input.
            if (nextAvailable.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            return null;
        }
    }
}
