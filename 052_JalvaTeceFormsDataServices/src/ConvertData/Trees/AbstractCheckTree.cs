/*
 * Builds a tree of interpreter nodes from one separator-delimited record and then checks it.
 * CreateLineTree takes the first element as the root id. It places each later id under the nearest
 * ancestor whose line number equals the parent number a subclass gives for it, and adds error
 * nodes for ids it cannot place. ExecuteCheck then runs Check from the root with a new context
 * over the whole record. The subclass tables and GetInterpreter decide every placement, and
 * CreateLineTree has to run before ExecuteCheck.
 */
using JalvaTec.eForms.DataServices.ConvertData.Interpreters;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Collections.Generic;

namespace JalvaTec.eForms.DataServices.ConvertData.Trees
{
    public abstract class AbstractCheckTree
    {
        protected InterpreterParentNodeLine _root;
        protected string[] _lines;
        protected string _allLines;

        public void CreateLineTree(string strLine, AbstractTransformToXmlEngine engine)
        {
            _allLines = strLine;
            _lines = strLine.Split(AbstractTransformToXml.Separator);

            AbstractInterpreter interpred = this.GetInterpreter(_lines[0]);
            // The root is created with number 0, so ParentDefs entries of 0 attach directly to it.
            _root = new InterpreterParentNodeLine(null, 0, interpred);
            InterpreterNodeLine parent = _root;

            // parent holds the most recently placed structural node, so the order of ids in the
            // record decides the shape of the tree.
            for (int i = 1; i != _lines.Length; i++)
            {
                string line = _lines[i];
                if (String.IsNullOrEmpty(line)) continue;

                int linenumber;
                Int32.TryParse(line.Replace("C", "").Replace("I", ""), out linenumber);
                if (!CorrectLines.ContainsKey(line))
                {
                    // Unknown ids become InvalidID children next to the current node and never
                    // become the current node.
                    InterpreterNodeLine son = new InterpreterChildNodeLine(null, linenumber, new InterpreterError(InterpreterError.InvalidID));
                    if (parent.IsParent)
                        ((InterpreterParentNodeLine)parent).AddChild(son);
                    else
                        parent.Parent.AddChild(son);

                }
                else
                {
                    InterpreterNodeLine noder = (parent.IsParent) ? parent : parent.Parent;
                    int parentValue;
                    if (ParentDefs.TryGetValue(line, out parentValue))
                    {
                        interpred = this.GetInterpreter(line);
                        InterpreterNodeLine filho;
                        // Only numbers that some id names as its parent get a parent node, which
                        // the cast in the upward search relies on.
                        if (ParentValues.ContainsKey(linenumber))
                        {
                            filho = new InterpreterParentNodeLine(null, linenumber, interpred);
                        }
                        else
                        {
                            filho = new InterpreterChildNodeLine(null, linenumber, interpred);
                        }
                        while (noder != null && noder.LineNumber != parentValue)
                        {
                            noder = noder.Parent;
                        }

                        if (noder == null)
                        {
                            if (parent.IsParent)
                                ((InterpreterParentNodeLine)parent).AddChild(filho);
                            else
                                parent.Parent.AddChild(filho);
                        }
                        else
                        {
                            ((InterpreterParentNodeLine)noder).AddChild(filho);
                        }
                        parent = filho;

                    }
                    else
                    {
                        // Accepted ids without a parent entry become DuplicateRoot errors under
                        // the root; Int32.Parse throws if the stripped id is not numeric.
                        InterpreterNodeLine son = new InterpreterChildNodeLine(_root, Int32.Parse(line.Replace("C", "").Replace("I", "")),
                            new InterpreterError(InterpreterError.DuplicateRoot));
                        _root.AddChild(son);
                    }

                }
            }
        }

        public void ExecuteCheck(AbstractTransformToXmlEngine engine)
        {
            InterpreterContext context = new InterpreterContext(_allLines);
            context.Start();
            _root.Check(engine, context);
        }
        public abstract IDictionary<int, int> ParentValues { get; }

        public abstract AbstractInterpreter GetInterpreter(string id);

        public abstract IDictionary<string, int> ParentDefs { get; }

        public abstract IDictionary<string, string> CorrectLines { get; }
    }
}
