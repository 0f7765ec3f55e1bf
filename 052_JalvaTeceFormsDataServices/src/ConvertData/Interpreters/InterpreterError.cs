/*
 * Interpreter whose kind is fixed at construction and which reports one error for the current
 * token, either an invalid id or a repeated root line.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters
{
    public class InterpreterError : AbstractInterpreter
    {

        public static readonly int InvalidID = 0;
        public static readonly int DuplicateRoot = 1;

        private Int32 _type;

        public InterpreterError(Int32 type)
        {
            _type = type;
        }
        
        public override TransformError Check(TransformEngines.TxtToXml.AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // The reported id is the current token with every "C" and "I" removed.
            String id = ctx.Actual.Replace("C", "").Replace("I", "");
            if (_type == InvalidID)
            {
                // ActualLine + 1 turns the zero-based cursor into a one-based line number.
                return new TransformError(ctx.ActualLine + 1, id, "", "", InterpreterHelper.msgInvalidLine);
            }
            else if (_type == DuplicateRoot)
            {
                return new TransformError(ctx.ActualLine + 1, id, "<inutNFe>", "inutNFe", String.Format(InterpreterHelper.msgRepetLineNfe, id));
            }
            // Any type other than the two constants produces no error.
            return null;
        }
    }
}
