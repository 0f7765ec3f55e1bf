/* 
* Transformação de texto para xml
*/
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using System;

    /// <summary>
    /// Validates the placement of a 50260 line under parent 50000, checking the previous code
    /// against one list and the following code against another, and returns null only when all
    /// three checks pass. Its previous list also accepts 50210, which the list for 50250 does not,
    /// and 50260 is in neither list, so 50260 cannot follow itself.
    /// </summary>
    class CTe50260Interpreter : AbstractInterpreter
    {
        private string _lineName;
        private string _prevLine;
        private string _nextLine;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            _lineName = "50260";
            string tag = "<ContingencyPrinterKey>";
            string fatherLineNumber = "50000";

            #region Father
            // Parent and Previous are checked separately; passing one says nothing about the
            // other.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLineNumber))
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", String.Format(InterpreterHelper.msgRepetLineNfe, _lineName));
            #endregion
            #region Check Prev
            _prevLine = "50000;50100;50110;50150;50160;50200;50210;50240;50250";

            // With ctx.Previous 50210, IndexOf returns 36 and the check passes.
            if (_prevLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, "<ContingencyPrinterKey>", "", InterpreterHelper.msgFailedLinePrevious+fatherLineNumber);
            #endregion
            #region Check Next Optional
            _nextLine = "10000;50270;50271;50280;50290;610000";

            // An empty ctx.Next is found at index 0, so a missing following line passes.
            if (_nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, _lineName, "<ContingencyPrinterKey>", "", InterpreterHelper.msgFailedLineOptionalNext);
            #endregion

            return null;
        }
    }
}
