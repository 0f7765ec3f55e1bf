/* 
* Transformação de texto para xml
*/
namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using System;

    /// <summary>
    /// Validates the placement of a 50250 line: parent 50000, then fixed lists of allowed previous
    /// and next codes, returning null on success or a TransformError for the first failed check.
    /// The allowed previous codes run up to 50240, and the allowed next codes start at 50260
    /// besides 10000, so two 50250 lines in a row fail.
    /// </summary>
    class CTe50250Interpreter : AbstractInterpreter
    {
        private string _lineName;
        private string _prevLine;
        private string _nextLine;

        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            _lineName = "50250";
            string tag = "<PrinterKey>";
            string fatherLineNumber = "50000";

            #region Father
            // A null Parent short-circuits the ||, so LineNumber is read only when a parent
            // exists.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLineNumber))
                return new TransformError(ctx.ActualLine + 1, _lineName, tag, "", String.Format(InterpreterHelper.msgRepetLineNfe, _lineName));
            #endregion
            #region Check Prev
            _prevLine = "50000;50100;50110;50150;50160;50200;50240";

            if (_prevLine.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, "50250", "<PrinterKey>", "", InterpreterHelper.msgFailedLinePrevious + fatherLineNumber);
            #endregion
            #region Check Next Optional
            _nextLine = "10000;50260;50270;50271;50280;50290;61000";

            // With ctx.Next 50270, IndexOf returns 12 and the line passes; an empty ctx.Next
            // returns 0 and also passes.
            if (_nextLine.IndexOf(ctx.Next) < 0)
                return new TransformError(ctx.ActualLine + 1, "50250", "<PrinterKey>", "", InterpreterHelper.msgFailedLineOptionalNext);
            #endregion

            return null;
        }
    }
}
