using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTe400
{
    /// <summary>
    /// Checks the &lt;infModal&gt; line (15900): it must sit under 15000, follow one of the listed
    /// lines and be followed by exactly one transport-mode line. The mode children are collected
    /// first so repetition and choice errors are reported even when a later check returns.
    /// </summary>
    class CTe15900Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string _LeiauteCode = _15900;
            string _RegraTEXT = "<infModal>";
            string _CodigoPAI = _15000;

            #region Declaração dos nós e listas
            //Declara as listas que receberão os nós presentes no arquivo
            InterpreterParentNodeLine node = (InterpreterParentNodeLine)ctx.NodeCheck;

            // One list per mode line code. Each list collects the direct children of this node
            // with that code, so it is empty when the mode is absent.
            List<InterpreterNodeLine> _16000Lines = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> _17000Lines = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> _18000Lines = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> _19000Lines = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> _20000Lines = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> _20500Lines = new List<InterpreterNodeLine>();

            // Carrega as listas de uma ocorrencia passada como parametro neste caso o filho "node"
            foreach (InterpreterNodeLine n in node.Children)
            {
                // Children with any other line number are ignored. The repetition and choice
                // checks only ever see these six codes.
                switch (n.LineNumber)
                {
                    case 16000: _16000Lines.Add(n); break;
                    case 17000: _17000Lines.Add(n); break;
                    case 18000: _18000Lines.Add(n); break;
                    case 19000: _19000Lines.Add(n); break;
                    case 20000: _20000Lines.Add(n); break;
                    case 20500: _20500Lines.Add(n); break;
                }

            }

            // inicializa para carregar o tagname e as linhas de controle que serão passadas como parametros
            List<string> _tagsName = new List<string>();
            // This list and _tagsName are parallel. Index i of _arrayLines must match index i of
            // _tagsName, so add or reorder entries in both lists together.
            List<List<InterpreterNodeLine>> _arrayLines = new List<List<InterpreterNodeLine>>();

            // Verifica se foi adicionado para cada um destes nós mais de um filho direto do pai neste caso os passados na chamada "node"
            InterpreterHelper.VerifyInvalidRepetition(ctx, _16000Lines, "<rodo>");
            // These calls report through ctx and their results are not returned here. Checking
            // continues after a repeated mode so the father, previous and next checks still run.
            InterpreterHelper.VerifyInvalidRepetition(ctx, _17000Lines, "<aereo>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, _18000Lines, "<aquav>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, _19000Lines, "<ferrov>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, _20000Lines, "<duto>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, _20500Lines, "<multimodal>");

            _tagsName.Add("<rodo>");
            _tagsName.Add("<aereo>");
            _tagsName.Add("<aquav>");
            _tagsName.Add("<ferrov>");
            _tagsName.Add("<duto>");
            _tagsName.Add("<multimodal>");

            _arrayLines.Add(_16000Lines);
            _arrayLines.Add(_17000Lines);
            _arrayLines.Add(_18000Lines);
            _arrayLines.Add(_19000Lines);
            _arrayLines.Add(_20000Lines);
            _arrayLines.Add(_20500Lines);
            #endregion

            // Verifica se os grupos são mutuamente exclusivos considerando as mensagens enviadas como parametros aos grupos informados
            InterpreterHelper.VerifyIvalidChoice(ctx, node, _arrayLines, _tagsName, _16000 + ";" + _17000 + ";" + _18000 + ";" + _19000 + ";" + _20000 + ";" + _20500);

            #region Check Father
            //Recebe o pai atrelado ao nó processado atual e verifica se o pai foi processado antes.
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(_CodigoPAI))
            {
                // Line numbers in errors are one-based, hence ActualLine + 1. _CodigoPAI is a
                // numeric code string, so Convert.ToInt32 throws if it is not a number.
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", String.Format(InterpreterHelper.msgMissingFather, _CodigoPAI));
            }
            #endregion

            #region Previous
            //Verifica se o elemento processado antes deste deveria ser processado ou não
            string code = _15110 + ";" + _15200 + ";" + _15210 + ";" + _15212 + ";" + _15214 + ";" + _15216 + ";" + _15218 + ";" + _15220 + ";" + _15222 + ";" +
            _15240 + ";" + _15242 + ";" + _15244 + ";" + _15246 + ";" + _15248 + ";" + _15250 + ";" + _15252 + ";" +
            _15270 + ";" + _15272 + ";" + _15274 + ";" + _15276 + ";" + _15278 + ";" + _15280 + ";" + _15290 + ";" +
            _15282 + ";" + _15321 + ";" + _15322;

            string codigoDefault = _15110;
            // The check is a substring test on the joined string, not an exact match. A Previous
            // value that is any fragment of the list, such as "152", also passes.
            if (code.IndexOf(ctx.Previous) < 0)
            {
                // The message always names 15110 as the expected line, even though any code in the
                // list is accepted.
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLinePrevious + codigoDefault);
            }
            #endregion

            #region Next
            //Verifica se o elemento que deveria ser processado depois do atual foi processado
            code = _16000 + ";" + _17000 + ";" + _18000 + ";" + _19000 + ";" + _20000 + ";" + _20500;
            // The substring test alone would accept an empty Next, since IndexOf("") is 0. The
            // IsNullOrEmpty test makes a following mode line mandatory. A null Next would throw in
            // IndexOf before that test is reached.
            if ((code.IndexOf(ctx.Next) < 0) || (String.IsNullOrEmpty(ctx.Next)))
            {
                return new TransformError(ctx.ActualLine + 1, _LeiauteCode, _RegraTEXT, "", InterpreterHelper.msgFailedLineNext + code);
            }
            #endregion
            return null;
        }
    }
}
