using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    /// <summary>
    /// Checks the &lt;infDoc&gt; line (18120) under &lt;detCont&gt;. It must come after the
    /// container line or one of its seals.
    /// </summary>
    class CTe18120Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string _LeiauteCode = _18120;
            string _RegraTEXT = "<infDoc>";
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
            code = _18123 + ";" + _18126;
            // <infDoc> is a group header, so at least one 18123 or 18126 must follow it. The
            // IsNullOrEmpty test keeps an empty Next from passing the substring test.
            if ((code.IndexOf(ctx.Next) < 0) || (String.IsNullOrEmpty(ctx.Next)))
            {
                // The listed codes go into the message, so both accepted successors are named.
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLineNext + code);
            }
            #endregion
            return null;
        }
    }
}
