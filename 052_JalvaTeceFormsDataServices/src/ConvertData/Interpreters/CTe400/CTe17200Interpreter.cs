using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    /// <summary>
    /// Checks the &lt;tarifa&gt; line (17200) under &lt;aereo&gt;. It must follow the 17100 block,
    /// either the 17100 line or its last 17110.
    /// </summary>
    class CTe17200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string _LeiauteCode = _17200;
            string _RegraTEXT = "<tarifa>";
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
            string code = _17100 + ";" + _17110;
            string codigoDefault = _17100;
            if (code.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLinePrevious + codigoDefault);
            }
            #endregion

            #region Next
            //Verifica se o elemento que deveria ser processado depois do atual foi processado
            code = _10000 + ";" + _17300 + ";" + _22000 + ";" + _22050 + ";" + _22100 + ";" + _22200 + ";" + _22300 + ";" + _25500 + ";" + _26000 + ";" + _50000 + ";" + _61000;
            // 17300 may start <peri> groups. Otherwise the document moves on to the next section,
            // or the next document (10000) starts.
            // An empty Next passes, since IndexOf("") is 0.
            if (code.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLineOptionalNext);
            }
            #endregion
            return null;
        }
    }
}
