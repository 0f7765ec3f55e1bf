using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    /// <summary>
    /// Checks the &lt;peri&gt; line (17300) under &lt;aereo&gt;. Accepting 17300 or 17310 as the
    /// previous line allows several &lt;peri&gt; groups in a row.
    /// </summary>
    class CTe17300Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string _LeiauteCode = _17300;
            string _RegraTEXT = "<peri>";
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
            string code = _17200 + ";" + _17300 + ";" + _17310;
            string codigoDefault = _17200;
            if (code.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLinePrevious + codigoDefault);
            }
            #endregion

            #region Next
            //Verifica se o elemento que deveria ser processado depois do atual foi processado
            code = _17300 + ";" + _17310;
            codigoDefault = _17310;
            // Each <peri> must be followed by its 17300 or 17310 line. An empty Next is rejected
            // explicitly, because IndexOf("") is 0 and would otherwise pass.
            if ((code.IndexOf(ctx.Next) < 0) || (String.IsNullOrEmpty(ctx.Next)))
            {
                // The message names 17310, even though another 17300 is also accepted.
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLineNext + codigoDefault);
            }
            #endregion
            return null;
        }
    }
}
