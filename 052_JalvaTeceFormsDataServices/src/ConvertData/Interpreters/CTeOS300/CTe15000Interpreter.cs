using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;


#region [TAG015000]
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação (web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG15000]  [TAG11000]
    //?[      15000   ] CTe       1        1 Informações da CTe Normal e Substituto
    internal class CTe15000Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Checks the normal document information line. It hangs under 11000, not under the tax
        /// group, and must follow the last line of the tax group.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            #region local
            string strLineCheck, strNodeName;
            strLineCheck = "15000";
            strNodeName = "<infCTeNorm>";

            string strPreviousValid, strNextValid;
            #endregion

            #region Validate Father
            var lineFather = "11000";
            // Parent 11000 is required here, unlike the tax lines, which hang under 14000.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(lineFather))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, String.Format(InterpreterHelper.msgMissingFather, lineFather));
            }
            #endregion
            #region Validate Previous
            strPreviousValid = "14100;14120;14145;14190;14200;14210;14300;14400;14500";

            // Accepts any line that can end the tax group: an option, 14300, 14400 or 14500.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLinePrevious + "14100;14120;14145;14190;14200;14210");
            }
            #endregion
            #region Validate Next
            strNextValid = "10000;15100;15200;15300;15400;22000;23000;25500;26000;50000;61000";

            // Accepts the optional subgroups 15100 to 15400, or the lines after this group,
            // including 10000.
            if (strNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLineNext + "10000;25500;26000");
            }
            #endregion

            return null;
        }
    }
}
#endregion
