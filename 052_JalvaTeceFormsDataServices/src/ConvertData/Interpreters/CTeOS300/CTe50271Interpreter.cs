/* 
* Transformação de texto para xml
*/
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using System;

    /// <summary>
    /// Validates the placement of a 50271 line with the same parent, previous and next rules as
    /// 50270: parent 50000, a listed previous code up to 50260, and an optional next line from
    /// 10000, 50280, 50290 or 61000. Since neither list holds 50270 or 50271, those two lines
    /// cannot sit next to each other.
    /// </summary>
    class CTe50271Interpreter : AbstractInterpreter
    {
        private string _lineName;
        private string _prevLine;
        private string _nextLine;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            _lineName = "50271";
            string tag = "<BloquearImpressao>";
            string fatherLineNumber = "50000";

            #region Check Father
            // The parent must exist and carry LineNumber 50000; a null Parent returns the error
            // without reading LineNumber.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLineNumber))
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", String.Format(InterpreterHelper.msgRepetLineNfe, _lineName));
            #endregion
            #region Check Prev
            _prevLine = "50000;50100;50110;50150;50160;50200;50210;50240;50250;50260";

            // For ctx.Previous 50260, IndexOf returns 54 and the check passes.
            if (_prevLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLinePrevious + fatherLineNumber);
            #endregion
            #region Check Next Optional
            _nextLine = "10000;50280;50290;61000";

            if (_nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLineOptionalNext);
            #endregion

            return null;
        }
    }
}
