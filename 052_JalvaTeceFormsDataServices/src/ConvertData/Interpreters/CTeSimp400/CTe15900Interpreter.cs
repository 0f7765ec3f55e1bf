/*
 * Validates the 15900 record (<infModal>). It first sorts the node's children by line number into
 * 16000, 17000 and 18000 lists. It hands them to InterpreterHelper to check repetition within each
 * list and the choice among the three alternatives. Then, like the other interpreters, it requires
 * a 00000 parent, a previous record from the listed 151xx and 152xx codes and a next record from
 * 16000 to 21000. It returns a TransformError on the first failure, or null.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Helper;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeSimp400
{
    internal class CTe15900Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            string lineNumber = "15900";
            string lineIdentification = "<infModal>";

            string fatherLine = "00000";

            // Verificar quando existe mais do que um filho do mesmo tipo em um array de elementos
            InterpreterParentNodeLine nodeCheck = (InterpreterParentNodeLine) ctx.NodeCheck;
            List<InterpreterNodeLine> l16000 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> l17000 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> l18000 = new List<InterpreterNodeLine>();
            // The switch gathers only children numbered 16000, 17000 or 18000, and any other child
            // is left out of the lists.
            foreach (InterpreterNodeLine n in nodeCheck.Children)
            {
                switch (n.LineNumber)
                {
                    case 16000: l16000.Add(n); break;
                    case 17000: l17000.Add(n); break;
                    case 18000: l18000.Add(n); break;
                }
            }

            List<string> lOptions = new List<string>();
            List<List<InterpreterNodeLine>> lChildren = new List<List<InterpreterNodeLine>>();
            // No value from these helper calls is read here. They run before the parent and order
            // tests, so they run even when those tests go on to fail.
            InterpreterHelper.VerifyInvalidRepetition(ctx, l16000, "<rodo>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, l17000, "<aereo>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, l18000, "<aquav>");

            // lChildren, lOptions and strOptions are filled in the same order, so position 0 is
            // 16000/<rodo>, 1 is 17000/<aereo> and 2 is 18000/<aquav>.
            lChildren.Add(l16000);
            lChildren.Add(l17000);
            lChildren.Add(l18000);

            lOptions.Add("<rodo>");
            lOptions.Add("<aereo>");
            lOptions.Add("<aquav>");

            string strOptions = "16000;17000;18000";
            InterpreterHelper.VerifyIvalidChoice(ctx, nodeCheck, lChildren, lOptions, strOptions);


            //VERIFICANDO SE O PAI É COMO ESPERADO
            if (ctx.NodeCheck.Parent == null || ctx.NodeCheck.Parent.LineNumber != Convert.ToInt32(fatherLine))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", string.Format(InterpreterHelper.msgMissingFather, fatherLine));

            string validateBefore = "15210;15200;15123;15122;15121;15120;15111;15110;15100";
            string validateAfter = "15100";
            if (validateBefore.IndexOf(ctx.Previous) < 0)
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLinePrevious + validateAfter);

            // Next must be one of 16000, 17000, 18000, 19000, 20000 or 21000. For example, "19000"
            // is found at index 18.
            validateBefore = "16000;17000;18000;19000;20000;21000";
            validateAfter = "16000;17000;18000;19000;20000;21000";
            if (validateBefore.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
                return new TransformError(ctx.ActualLine + 1, lineNumber, lineIdentification, "", InterpreterHelper.msgFailedLineNext + validateAfter);

            return null;
        }
    }
}
