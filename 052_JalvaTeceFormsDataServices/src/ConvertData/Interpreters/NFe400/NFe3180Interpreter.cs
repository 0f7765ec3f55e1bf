using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.eForms.DataServices.ConvertData;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    class NFe3180Interpreter : AbstractInterpreter
    {
        #region IInterpreter Members

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string codigoDaLinha = "3180";
            string nomeTag = "<IPI>";
            // The 27 ICMS line codes; an exact match of ctx.Previous against this list decides
            // antIcms.
            List<string> listaICMS = new List<string>();
            listaICMS.Add("3100");
            listaICMS.Add("3101");
            listaICMS.Add("3103");
            listaICMS.Add("3105");
            listaICMS.Add("3106");
            listaICMS.Add("3110");
            listaICMS.Add("3113");
            listaICMS.Add("3116");
            listaICMS.Add("3118");
            listaICMS.Add("3120");
            listaICMS.Add("3121");
            listaICMS.Add("3123");
            listaICMS.Add("3126");
            listaICMS.Add("3127");
            listaICMS.Add("3128");
            listaICMS.Add("3130");
            listaICMS.Add("3133");
            listaICMS.Add("3136");
            listaICMS.Add("3140");
            listaICMS.Add("3143");
            listaICMS.Add("3146");
            listaICMS.Add("3150");
            listaICMS.Add("3153");
            listaICMS.Add("3154");
            listaICMS.Add("3155");
            listaICMS.Add("3156");
            listaICMS.Add("3160");
            // The allowed previous lines when 3180 is followed by 3197 and not preceded by an ICMS
            // line. List.Contains needs an exact match here.
            List<string> listaISSQN = new List<string>() { "3000", "3002", "3005", "3007", "3010", "3020", "3030", "3040", "3041", "3042", "3043", "3050", "3090" };
            #region Restrição de ICMS e ISSQN juntos
            bool antIcms = listaICMS.Contains(ctx.Previous);
            // The result of ctx.HasBelow for code 3197, with the extra arguments 3197 and "3000".
            // The messages treat it as "ISSQN data follows".
            bool abIssqn = ctx.HasBelow("3197", 3197, "3000");
            // A 3180 may belong to an ICMS group or an ISSQN group, not both; having both fails
            // immediately.
            if (antIcms && abIssqn)
            {
                TransformError error = new TransformError(ctx.ActualLine + 1, codigoDaLinha, nomeTag, "",
                    string.Format("A linha {0} encontra-se inválida. O documento não pode conter as informações de ICMS e ISSQN ao mesmo tempo em um determinado grupo de imposto.",
                    codigoDaLinha));
                return error;
            }
            #endregion
            #region Validação Linha Anterior
            // When the previous line is an ICMS code, this block is skipped. For example, Previous
            // 3136 with no 3197 below goes straight to the next-line test.
            if (!antIcms)
            {
                // With neither an ICMS line above nor 3197 below, the line has no group to belong
                // to.
                if (!abIssqn)
                {
                    TransformError error = new TransformError(ctx.ActualLine + 1, codigoDaLinha, nomeTag, "",
                        "A linha 3180 encontra-se em uma posição inválida. Deve vir acompanhada das informações de ICMS acima ou das informações de ISSQN abaixo.");
                    return error;
                } 
                else
                {
                    // 3197 follows, so the previous line must be exact-match from listaISSQN. For
                    // example, Previous 3020 passes and 3180 fails, and the message names 3000.
                    if (!listaISSQN.Contains(ctx.Previous))
                    {
                        TransformError error = new TransformError(ctx.ActualLine + 1, codigoDaLinha, nomeTag, "",
                            InterpreterHelper.msgFailedLinePrevious + "3000");
                        return error;
                    }
                }
            }
            #endregion
            #region Validação Próxima Linha
            string nextLine = "3181;3182;3190";
            // IsNullOrEmpty runs first here, and the IndexOf substring test then accepts 3181,
            // 3182 or 3190.
            if (string.IsNullOrEmpty(ctx.Next) || nextLine.IndexOf(ctx.Next) < 0)
            {
                TransformError error = new TransformError(ctx.ActualLine + 1, codigoDaLinha, nomeTag, "",
                    InterpreterHelper.msgFailedLineNext + nextLine);
                return error;
            }
            #endregion

            return null;
        }
        #endregion
    }
}
