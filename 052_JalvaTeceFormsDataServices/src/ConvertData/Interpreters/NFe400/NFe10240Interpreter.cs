/*
 * Validates a 10240 line, which yields <ErpControl>. It checks, in order, that the line occurs
 * once, follows an accepted code, and is followed by an allowed code. Each failure returns a
 * TransformError built from the line code and an element name; null means all three tests passed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataContracts;
using JalvaTec.eForms.DataServices.DataContracts.ConvertData;
using JalvaTec.eForms.DataServices.DataServiceFps;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe10240Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {

            string nameOfThisLine;
            string xmlElementToBeProduced;
            string previousAcceptable;
            string nextAvailable;

            nameOfThisLine = "10240";
            xmlElementToBeProduced = "<ErpControl>";

            // Only once
            if (ctx.CountLine(nameOfThisLine) > 1)
            {
                // CountLine above one rejects any second 10240 line.
                return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", string.Format(InterpreterHelper.msgRepetLineNfe, nameOfThisLine));
            }

            //
            // Previous must be
            previousAcceptable = "10000;10100;10110;10150;10160;10200;10210";
            // The accepted previous codes run from 10000 through 10210, so 10101 or a 10240
            // directly before this line fails. The error names only 10000.
            if (previousAcceptable.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, nameOfThisLine, "<PrinterKey>", "", InterpreterHelper.msgFailedLinePrevious + "10000");
            }

            //
            // Can be mix of this
            nextAvailable = "2000;10250;10260;10270;10271;10280;10290;10295;10300;20000;21000;27000;30000";
            // 10240 is not in the next list, which agrees with the once-only rule. An empty next
            // value passes because IndexOf returns 0.
            if (nextAvailable.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, nameOfThisLine, "<PrinterKey>", "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            //
            // Return ok
            return null;
        }
    }
}
