/* 
* Transformação de texto para xml
*/
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using System;

    /// <summary>
    /// Validates the placement of a 50270 line: parent 50000, one of the listed previous codes from
    /// 50000 to 50260, and, when a line follows, a code from the list 10000, 50280, 50290, 61000.
    /// Check returns null when every check passes, otherwise the TransformError of the first that
    /// fails.
    /// </summary>
    class CTe50270Interpreter : AbstractInterpreter
    {
        private string _lineName;
        private string _prevLine;
        private string _nextLine;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            _lineName = "50270";
            string tag = "<NaoImprimirDocumento>";
            string fatherLineNumber = "50000";

            #region Check Father
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLineNumber))
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", String.Format(InterpreterHelper.msgRepetLineNfe, _lineName));
            #endregion
            #region Check Prev
            // The list excludes 50270 and 50271, so neither can precede this line; the list for
            // 50271 is identical.
            _prevLine = "50000;50100;50110;50150;50160;50200;50210;50240;50250;50260";

            if (_prevLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLinePrevious + fatherLineNumber);
            #endregion
            #region Check Next Optional
            _nextLine = "10000;50280;50290;61000";

            // An empty ctx.Next matches at index 0 and passes; 50271, for example, is not found
            // and fails.
            if (_nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", InterpreterHelper.msgFailedLineOptionalNext);
            #endregion

            return null;
        }
    }
}
