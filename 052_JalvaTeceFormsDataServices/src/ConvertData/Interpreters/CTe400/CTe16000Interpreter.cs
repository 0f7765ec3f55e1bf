using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    /// <summary>
    /// Checks the &lt;rodo&gt; line (16000). It must be a child of 15900 and directly follow it.
    /// </summary>
    class CTe16000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string _LeiauteCode = _16000;
            string _RegraTEXT = "<rodo>";
            string _CodigoPAI = _15900;

            #region Check Father
            //Recebe o pai atrelado ao nó processado atual e verifica se o pai foi processado antes.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(_CodigoPAI))
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", String.Format(InterpreterHelper.msgMissingFather, _CodigoPAI));
            }
            #endregion

            #region Previous
            //Verifica se o elemento processado antes deste deveria ser processado ou não
            string code = _15900;
            string codigoDefault = _15900;
            if (code.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLinePrevious + codigoDefault);
            }
            #endregion

            #region Next
            //Verifica se o elemento que deveria ser processado depois do atual foi processado
            code = _10000 + ";" + _16200 + ";" + _22000 + ";" + _22050 + ";" + _22100 + ";" + _22200 + ";" + _22300 + ";" + _25500 + ";" + _26000 + ";" + _50000 + ";" + _61000;
            // The Next test has no empty check, so an empty Next passes and <rodo> may end the
            // document. 16200 may start an <occ> group, and the other codes let the next section
            // follow directly.
            if (code.IndexOf(ctx.Next) < 0)
            {
                // The error uses the optional-next message because no single successor is required
                // here.
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLineOptionalNext);
            }
            #endregion
            return null;
        }
    }
}
