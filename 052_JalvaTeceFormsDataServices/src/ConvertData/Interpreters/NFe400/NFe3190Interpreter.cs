using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    class NFe3190Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string codigoDaLinha = "3190";
            string nomeTag = "<IPINT>";
            string nextLine = string.Empty;
            #region Validação Linha Anterior
            string previousLine = "3180";
            // The previous line must be 3180; IndexOf on this one-code text also accepts any
            // substring of "3180".
            if (previousLine.IndexOf(ctx.Previous) < 0)
            {
                TransformError error = new TransformError(ctx.ActualLine + 1, codigoDaLinha, nomeTag, "",
                    InterpreterHelper.msgFailedLinePrevious + previousLine);
                return error;
            }
            #endregion
            #region Validação Próxima Linha
            // The ICMS codes, 27 in all, whose presence above the line decides which next-line
            // rule applies.
            List<string> listaIcms = new List<string>()
            {
                "3100", "3101", "3103", "3105", "3106", "3110", "3113", "3116", "3118", "3120",
                "3121", "3123", "3126", "3127", "3128", "3130", "3133", "3136", "3140", "3143",
                "3146", "3150", "3153", "3154", "3155", "3156", "3160"
            };
            #region Validação de ICMS acima
            // The result of HasAbove with this list and 3090 as its second argument chooses
            // between the two next-line checks below.
            if (ctx.HasAbove(listaIcms, 3090))
            {
                #region Comparação com a próxima linha
                // Next codes accepted in the ICMS case, 23 in all. Contains requires an exact
                // match, so partial codes fail.
                List<string> listaProxLinha = new List<string>();
                listaProxLinha.Add("3000");
                listaProxLinha.Add("3195");
                listaProxLinha.Add("3200");
                listaProxLinha.Add("3210");
                listaProxLinha.Add("3220");
                listaProxLinha.Add("3230");
                listaProxLinha.Add("3231");
                listaProxLinha.Add("3240");
                listaProxLinha.Add("3300");
                listaProxLinha.Add("3310");
                listaProxLinha.Add("3320");
                listaProxLinha.Add("3330");
                listaProxLinha.Add("3400");
                listaProxLinha.Add("3401");
                listaProxLinha.Add("3450");
                listaProxLinha.Add("3500");
                listaProxLinha.Add("3600");
                listaProxLinha.Add("3700");
                listaProxLinha.Add("3710");
                listaProxLinha.Add("3750");
                listaProxLinha.Add("3800");
                listaProxLinha.Add("3990");
                listaProxLinha.Add("4000");
                // This text is used only for the message. The check uses listaProxLinha.
                nextLine = "3000;3195;3200;3210;3220;3230;3231;3240;3300;3310;3320;3330;3400;3401;3500;3600;3700;3710;3750;3800;3990;4000";
                // Any Next outside the list fails, including an empty one. For example, Next 3195
                // passes and 3181 fails.
                if (!listaProxLinha.Contains(ctx.Next) || string.IsNullOrEmpty(ctx.Next))
                {
                    TransformError error = new TransformError(ctx.ActualLine + 1, codigoDaLinha, nomeTag, "",
                        InterpreterHelper.msgFailedLineNext + nextLine);
                    return error;
                }
                #endregion
            }
            #endregion
            #region Sem Validação de ICMS acima
            else
            {
                // When no ICMS line is found above, only a Next whose text contains 3197 is
                // accepted; an empty Next fails the Contains test.
                if (!ctx.Next.Contains("3197") || string.IsNullOrEmpty(ctx.Next))
                {
                    TransformError error = new TransformError(ctx.ActualLine + 1, codigoDaLinha, nomeTag, "",
                        InterpreterHelper.msgFailedLineNext + "3197");
                    return error;
                }
            }
            #endregion
            #endregion

            return null;
        }
        #endregion
    }
}
