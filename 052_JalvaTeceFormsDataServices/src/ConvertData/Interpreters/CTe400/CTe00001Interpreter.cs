using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    internal class CTe00001Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string line = "00001";

            string firstExpected = "00000";
            // Previous is accepted when it occurs within "00000". When it does not, the position
            // gate below decides whether an error is raised at all.
            if (firstExpected.IndexOf(ctx.Previous) < 0)
            {
                if (ctx.ActualLine == 1)
                {
                    return new TransformError(ctx.ActualLine, line, "<idLote>", "", InterpreterHelper.msgFailedLineNext + firstExpected);;
                }
            }

            string nextExpected = "10000";
            // Here Next must occur within "10000". Empty input is rejected separately, because
            // IndexOf("") returns 0.
            if (nextExpected.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, line, "<idLote>", "", InterpreterHelper.msgFailedLineNext + nextExpected);
            }

            return null;
        }

    }
}
