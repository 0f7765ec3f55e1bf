using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    /// <summary>
    /// Checks the 17100 line under &lt;aereo&gt;. It must come directly after 17000.
    /// </summary>
    class CTe17100Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string _LeiauteCode = _17100;
            string _RegraTEXT = "<natCarga>";
            string _CodigoPAI = _17000;

            #region Check Father
            //Recebe o pai atrelado ao nó processado atual e verifica se o pai foi processado antes.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(_CodigoPAI))
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", String.Format(InterpreterHelper.msgMissingFather, _CodigoPAI));
            }
            #endregion

            #region Previous
            //Verifica se o elemento processado antes deste deveria ser processado ou não
            string code = _17000;
            string codigoDefault = _17000;
            if (code.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLinePrevious + codigoDefault);
            }
            #endregion

            #region Next
            //Verifica se o elemento que deveria ser processado depois do atual foi processado
            code = _17110 + ";" + _17200;
            codigoDefault = _17200;
            // An empty Next is not rejected here, because IndexOf("") is 0. 17110 may repeat
            // before <tarifa>.
            if ((code.IndexOf(ctx.Next) < 0))
            {
                // The message names 17200, even though 17110 is also accepted as the next line.
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLineNext + codigoDefault);
            }
            #endregion
            return null;
        }
    }
}
