using System;
using JalvaTec.eForms.DataServices.ConvertData;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    class NFe3197Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string codigoDaLinha = "3197";
            string nomeTag = "<ISSQN>";

            #region Validação Múltiplas
            // CountLine must not report more than one 3197; a duplicate fails here before the
            // position tests run.
            if (ctx.CountLine(codigoDaLinha) > 1)
            {
                TransformError error = new TransformError(ctx.ActualLine + 1, codigoDaLinha, nomeTag, "",
                    String.Format(InterpreterHelper.msgRepetLineNfe, codigoDaLinha));
                return error;
            }
            #endregion
            #region Validação Linha Anterior
            string previousLine = "3190;3182;3181;3160;3156;3155;3154;3153;3150;3146;3143;3140;3136;3133;3130;3128;3127;3126;3123;3121;3120;3118;3116;3113;3110;3106;3105;3103;3101;3100;3090;3000";
            // A Previous fails only if it is missing from the joined text and is not 3197 itself.
            // For example, Previous 3181 passes because it is found at index 10.
            if (previousLine.IndexOf(ctx.Previous) < 0 && !ctx.Previous.Equals(codigoDaLinha))
            {
                TransformError error = new TransformError(ctx.ActualLine + 1, codigoDaLinha, nomeTag, "",
                    InterpreterHelper.msgFailedLinePrevious + InterpreterHelper.GetFirstFourFields(previousLine));
                return error;
            }
            #endregion
            #region Validação Próxima Linha
            string nextLine = "3000;3200;3210;3220;3230;3231;3240;3241;3450;3460;3466;3500;3600;3700;3710;3750;3800;3990;4000";
            // The IsNullOrEmpty clause rejects an empty Next, which IndexOf would find at index 0;
            // codes such as 3300 are not in the text and fail the first clause.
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
