using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    /// <summary>
    /// Checks the &lt;lacre&gt; line (18110) under &lt;detCont&gt;. It may repeat, and it must
    /// follow 18100 or another 18110.
    /// </summary>
    class CTe18110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string _LeiauteCode = _18110;
            string _RegraTEXT = "<lacre>";
            string _CodigoPAI = _18100;

            #region Check Father
            //Recebe o pai atrelado ao nó processado atual e verifica se o pai foi processado antes.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(_CodigoPAI))
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", String.Format(InterpreterHelper.msgMissingFather, _CodigoPAI));
            }
            #endregion

            #region Previous
            //Verifica se o elemento processado antes deste deveria ser processado ou não
            string code = _18100 + ";" + _18110;
            string codigoDefault = _18100;
            if (code.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLinePrevious + codigoDefault);
            }
            #endregion

            #region Next
            //Verifica se o elemento que deveria ser processado depois do atual foi processado
            code = _10000 + ";" + _18100 + ";" + _18110 + ";" + _18120 + ";" + _22000 + ";" + _22050 + ";" + _22100 + ";" + _22200 + ";" + _22300 + ";" + _25500 + ";" + _26000 + ";" + _50000 + ";" + _61000;
            // After seals, another seal, another container, an <infDoc> or the next section may
            // follow. An empty Next passes, since IndexOf("") is 0.
            if (code.IndexOf(ctx.Next) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLineOptionalNext);
            }
            #endregion
            return null;
        }
    }
}
