using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    /// <summary>
    /// Checks the &lt;occ&gt; line (16200) under &lt;rodo&gt;. It can repeat, since a previous
    /// 16200, or the 16210 that closed an earlier occurrence, is accepted.
    /// </summary>
    class CTe16200Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string _LeiauteCode = _16200;
            string _RegraTEXT = "<occ>";
            string _CodigoPAI = _16000;

            #region Check Father
            //Recebe o pai atrelado ao nó processado atual e verifica se o pai foi processado antes.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(_CodigoPAI))
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", String.Format(InterpreterHelper.msgMissingFather, _CodigoPAI));
            }
            #endregion

            #region Previous
            //Verifica se o elemento processado antes deste deveria ser processado ou não
            string code = _16000 + ";" + _16200 + ";" + _16210;
            string codigoDefault = _16000;
            if (code.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLinePrevious + codigoDefault);
            }
            #endregion

            #region Next
            //Verifica se o elemento que deveria ser processado depois do atual foi processado
            code = _16210;
            // Each <occ> must be followed by its 16210 line. An empty Next is rejected because
            // IndexOf on an empty string would return 0 and let it pass.
            if ((code.IndexOf(ctx.Next) < 0) || (String.IsNullOrEmpty(ctx.Next)))
            {
                // The listed code goes into the message, so it names 16210 as the line that is
                // missing.
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLineNext + code);
            }
            #endregion
            return null;
        }
    }
}
