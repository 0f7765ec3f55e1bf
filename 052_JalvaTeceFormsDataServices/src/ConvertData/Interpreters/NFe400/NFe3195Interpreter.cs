using System;
using JalvaTec.eForms.DataServices.ConvertData;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    class NFe3195Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string codigoDaLinha = "3195";
            string nomeTag = "<II>";

            #region Validação Múltiplas
            // A second 3195 fails here with the repeat message before either position test runs.
            if (ctx.CountLine(codigoDaLinha) > 1)
            {
                TransformError error = new TransformError(ctx.ActualLine + 1, codigoDaLinha, nomeTag, "",
                    String.Format(InterpreterHelper.msgRepetLineNfe, codigoDaLinha));
                return error;
            }
            #endregion
            #region Validação Linha Anterior
            // Previous passes if found anywhere in this joined text, for example 3190 at index 0
            // or 3090 at its end; a 3000-range line other than 3090 fails.
            string previousLine = "3190;3182;3181;3160;3156;3155;3154;3153;3150;3146;3143;3140;3136;3133;3130;3128;3127;3126;3123;3121;3120;3118;3116;3113;3110;3106;3105;3103;3101;3100;3090";
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError error = new TransformError(ctx.ActualLine + 1, codigoDaLinha, nomeTag, "",
                    InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previousLine));
                return error;
            }
            #endregion
            #region Validação Próxima Linha
            // Unlike the ICMS lines' lists, this one leaves out the IPI codes and 3195 itself, so
            // neither can follow 3195.
            string nextLine = "3000;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            // IndexOf alone would find an empty Next at index 0, so the IsNullOrEmpty clause is
            // what rejects it.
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
