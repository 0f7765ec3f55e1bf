using System;
using JalvaTec.eForms.DataServices.ConvertData;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    class NFe3150Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string codigoDaLinha = "3150";
            string nomeTag = "<ICMSSN500>";

            #region Validação Múltiplas
            // CountLine must not report more than one 3150; a duplicate is reported with the
            // repeat message and stops the checks.
            if (ctx.CountLine(codigoDaLinha) > 1)
            {
                TransformError error = new TransformError(ctx.ActualLine + 1, codigoDaLinha, nomeTag, "",
                    String.Format(InterpreterHelper.msgRepetLineNfe, codigoDaLinha));
                return error;
            }
            #endregion
            #region Validação Linha Anterior
            string previousLine = "3090;3050;3043;3042;3041;3040;3030;3020;3010;3008;3007;3005;3002;3000";
            // A Previous passes if it occurs anywhere in this semicolon-joined text, for example
            // 3000 at its end.
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError error = new TransformError(ctx.ActualLine + 1, codigoDaLinha, nomeTag, "",
                    InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previousLine));
                return error;
            }
            #endregion
            #region Validação Próxima Linha
            string nextLine = "3000;3180;3195;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            // The IsNullOrEmpty clause rejects an empty Next, which IndexOf alone would find at
            // index 0.
            if (nextLine.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                TransformError error = new TransformError(ctx.ActualLine + 1, codigoDaLinha, nomeTag, "",
                    InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(nextLine));
                return error;
            }
            #endregion

            return null;
        }
        #endregion
    }
}
