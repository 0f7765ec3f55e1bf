using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    /// <summary>
    /// Checks the 17110 line under 17100. Repeats are allowed, because a previous 17110 is
    /// accepted.
    /// </summary>
    class CTe17110Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string _LeiauteCode = _17110;
            string _RegraTEXT = "<natCarga>";
            string _CodigoPAI = _17100;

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
            code = _17110 + ";" + _17200;
            codigoDefault = _17200;
            // The same successor rule as 17100: another 17110 or 17200 comes next. An empty Next
            // slips through the substring test, since IndexOf("") is 0.
            if ((code.IndexOf(ctx.Next) < 0))
            {
                // The message names 17200 as the expected line, although 17110 would also pass.
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLineNext + codigoDefault);
            }
            #endregion
            return null;
        }
    }
}
