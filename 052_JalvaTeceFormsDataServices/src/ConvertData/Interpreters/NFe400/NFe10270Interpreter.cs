/*
 * Validates a 10270 line, which yields <NaoImprimirDocumento>. The line may appear once, must come
 * after 10000 or a line of the group up to 10260, and may be followed only by 10280 or a later
 * allowed code. Check returns the first TransformError, or null when the line passes.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.DataContracts;
using JalvaTec.eForms.DataServices.DataContracts.ConvertData;
using JalvaTec.eForms.DataServices.DataServiceFps;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe10270Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string nameOfThisLine;
            string xmlElementToBeProduced;
            string previousAcceptable;
            string nextAvailable;

            //
            // Only once
            nameOfThisLine = "10270";
            xmlElementToBeProduced = "<NaoImprimirDocumento>";
            // A count above one rejects the line; exactly one occurrence passes.
            if (ctx.CountLine(nameOfThisLine) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", string.Format(InterpreterHelper.msgRepetLineNfe, nameOfThisLine));
            }

            //
            // Previous must be
            previousAcceptable = "10000;10100;10110;10150;10160;10200;10210;10240;10250;10260";
            // The previous list covers 10000 and group codes up to 10260, but not 10101. The error
            // names only 10000.
            if (previousAcceptable.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + "10000");
            }

            //
            // Can be mix of this
            nextAvailable = "2000;10280;10290;10295;10300;20000;21000;27000;30000";
            // 10271 is not in this next list, so a 10271 line cannot come directly after 10270. An
            // empty next value passes.
            if (nextAvailable.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLineOptionalNext);
            }

            //
            // Return ok
            return null;
        }
    }
}
