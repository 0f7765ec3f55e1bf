using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    /// <summary>
    /// Checks the &lt;emiOcc&gt; line (16210). It must sit under 16200 and come straight after it.
    /// </summary>
    class CTe16210Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string _LeiauteCode = _16210;
            string _RegraTEXT = "<emiOcc>";
            string _CodigoPAI = _16200;

            #region Check Father
            //Recebe o pai atrelado ao nó processado atual e verifica se o pai foi processado antes.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(_CodigoPAI))
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", String.Format(InterpreterHelper.msgMissingFather, _CodigoPAI));
            }
            #endregion

            #region Previous
            //Verifica se o elemento processado antes deste deveria ser processado ou não
            string code = _16200;
            string codigoDefault = _16200;
            if (code.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLinePrevious + codigoDefault);
            }
            #endregion

            #region Next
            //Verifica se o elemento que deveria ser processado depois do atual foi processado
            code = _10000 + ";" + _16200 + ";" + _22000 + ";" + _22050 + ";" + _22100 + ";" + _22200 + ";" + _22300 + ";" + _25500 + ";" + _26000 + ";" + _50000 + ";" + _61000;
            // This list equals the one in 16000. After an occurrence, another <occ> may start, or
            // the document may move on to the next section. An empty Next passes because
            // IndexOf("") is 0.
            if (code.IndexOf(ctx.Next) < 0)
            {
                // No single line is required after this one, so the optional-next message is used
                // and no code is named.
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLineOptionalNext);
            }
            #endregion
            return null;
        }
    }
}
