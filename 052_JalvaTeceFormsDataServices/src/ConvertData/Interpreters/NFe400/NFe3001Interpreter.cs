/*
 * Checks a 3001 line (the <DI> node). The helper is given 3000 twice and 3002 twice as its code
 * lists, and the following line must then be 3002; otherwise an error naming 3002 as the expected
 * code is returned.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    internal class NFe3001Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            TransformError errorNext = InterpreterHelper.VerifyPreviousForValidRepetition(ctx, "3001", "<DI>", "3000", "3000", "3002", "3002");
            if (errorNext != null)
            {
                return errorNext;
            }
            string proxLinha = "3002";
            if (proxLinha.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                // Here the expected code is appended to the message as it stands, not through
                // GetFirstFourFields.
                return new TransformError(ctx.ActualLine + 1, "3001", "<DI>", "", InterpreterHelper.msgFailedLineNext + proxLinha);
            }
            return null;
        }
    }
}
