/*
 * Validates a 10260 line, which yields <ContingencyPrinterKey>. The line may appear once, must
 * follow 10000 or a line of the group up to 10250, and must be followed by 10270 or a later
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
    internal class NFe10260Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string nameOfThisLine;
            string xmlElementToBeProduced;
            string previousAcceptable;
            string nextAvailable;

            nameOfThisLine = "10260";
            xmlElementToBeProduced = "<ContingencyPrinterKey>";

            // Only once
            if (ctx.CountLine(nameOfThisLine) > 1)
            {
                // Rejects the line once CountLine reports two or more 10260 lines.
                return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", string.Format(InterpreterHelper.msgRepetLineNfe, nameOfThisLine));
            }

            //
            // Previous must be
            previousAcceptable = "10000;10100;10110;10150;10160;10200;10210;10240;10250";
            // For example, a previous code of 10250 is found in the list and passes, while 10270
            // is not listed and fails with an error naming 10000.
            if (previousAcceptable.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, nameOfThisLine, xmlElementToBeProduced, "", InterpreterHelper.msgFailedLinePrevious + "10000");
            }

            //
            // Can be mix of this
            nextAvailable = "2000;10270;10271;10280;10290;10295;10300;20000;21000;27000;30000";
            // 10260 and earlier codes are not in the next list, so after this line only 10270 and
            // later codes, or no line, are accepted.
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
