/*
 * Builds a tree of expected input lines, where each node may carry an interpreter and parent nodes
 * keep their children plus a count of each child id. Check walks the tree depth first with the
 * parent before its children, and every node moves the context cursor by one token. The tree order
 * must therefore match the token order of the input. Before the interpreter runs, the node becomes
 * ctx.NodeCheck, and three interpreter kinds take the next document number from a shared static
 * queue. Errors from the interpreter and from ctx.Errors are passed to the engine, and ctx.Errors
 * is then emptied for the next node.
 */
using log4net;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400;
using JalvaTec.eForms.DataServices.ConvertData.Interpreters.MDFe300;
using CTe00000Interpreter = JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400.CTe00000Interpreter;
using CTe10000Interpreter = JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe300.CTe10000Interpreter;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters
{
    public abstract class InterpreterNodeLine
    {
        public InterpreterParentNodeLine Parent { get; set; }

        private AbstractInterpreter _interpreter;
        public InterpreterNodeLine(InterpreterParentNodeLine parent, int lineNumber, AbstractInterpreter interpreter)
        {
            LineNumber = lineNumber;
            _interpreter = interpreter;
            Parent = parent;
        }

        public AbstractInterpreter Interpreter
        {
            get { return _interpreter; }
            set { _interpreter = value; }
        }

        public int LineNumber
        {
            get;
            set;
        }

        public abstract bool IsParent
        {
            get;
        }

        public abstract void Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx);

        protected void ExecuteCheck(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // Consumes a token whether or not an interpreter is set, keeping the cursor aligned
            // with the tree. The bool result is ignored.
            ctx.NextToken();
            // Set before the interpreter runs because helpers and CountLine read the current node
            // and its parent through ctx.
            ctx.NodeCheck = this;

            if (_interpreter != null)
            {
                // Each of these interpreters takes the head of the shared static DocumentNumbers
                // list, which is removed, so numbers are handed out in order. When the list is
                // empty, DocumentNumber is left unchanged.
                if (_interpreter is CTe10000Interpreter)
                {
                    if (AbstractTransformToXmlEngine.DocumentNumbers.Count > 0)
                    {
                        ((CTe10000Interpreter)_interpreter).DocumentNumber = AbstractTransformToXmlEngine.DocumentNumbers[0];
                        AbstractTransformToXmlEngine.DocumentNumbers.RemoveAt(0);
                    }
                }
                else if (_interpreter is MDFe10000Interpreter)
                {
                    if (AbstractTransformToXmlEngine.DocumentNumbers.Count > 0)
                    {
                        ((MDFe10000Interpreter)_interpreter).DocumentNumber = AbstractTransformToXmlEngine.DocumentNumbers[0];
                        AbstractTransformToXmlEngine.DocumentNumbers.RemoveAt(0);
                    }
                }
                else if (_interpreter is CTe00000Interpreter)
                {
                    if (AbstractTransformToXmlEngine.DocumentNumbers.Count > 0)
                    {
                        ((CTe00000Interpreter)_interpreter).DocumentNumber = AbstractTransformToXmlEngine.DocumentNumbers[0];
                        AbstractTransformToXmlEngine.DocumentNumbers.RemoveAt(0);
                    }
                }

                TransformError error = _interpreter.Check(engine, ctx);

                if (error != null)
                {
                    engine.CreateError(error);
                }

                // Errors queued by helper methods during this check are forwarded as well, then
                // cleared so they are not reported again for the next node.
                foreach (var err in ctx.Errors)
                {
                    engine.CreateError(err);
                }
                ctx.Errors.Clear();
            }
        }
    }

    public class InterpreterParentNodeLine : InterpreterNodeLine
    {
        /// <summary>
        /// Counts how many times each child id was added, keyed by the id padded to four digits.
        /// </summary>
        private IDictionary<String, int> _lineOccurences = new Dictionary<String, int>();
        private List<InterpreterNodeLine> _children = new List<InterpreterNodeLine>();

        public InterpreterParentNodeLine(InterpreterParentNodeLine parent, int lineNumber, AbstractInterpreter interpreter) :
            base(parent, lineNumber, interpreter)
        { }

        public IDictionary<String, int> LineOccurences
        {
            get
            {
                return _lineOccurences;
            }
        }

        public List<InterpreterNodeLine> Children
        {
            get { return _children; }
            set { _children = value; }
        }

        /// <summary>
        /// Also sets the child's Parent to this node, which replaces any parent given to the
        /// child's constructor. Example: LineNumber 110 is counted under "0110", while 12000 stays
        /// "12000" because PadLeft never truncates.
        /// </summary>
        public void AddChild(InterpreterNodeLine child)
        {
            _children.Add(child);
            child.Parent = this;
            String lineNumber = child.LineNumber.ToString().PadLeft(4, '0');
            int occurrences = 0;
            _lineOccurences.TryGetValue(lineNumber, out occurrences);
            _lineOccurences[lineNumber] = ++occurrences;
        }

        /// <summary>
        /// Checks itself first and then each child in order, giving the pre-order walk that the
        /// token order must follow.
        /// </summary>
        public override void Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            ExecuteCheck(engine, ctx);
            foreach (var child in _children)
            {
                child.Check(engine, ctx);
            }
        }

        public override bool IsParent
        {
            get { return true; }
        }
    }
}
