/*
 * Validates a 14000 record, the <imp> group, which must hold one of six tax alternatives as
 * children and sit between the 13000/13110 block and one of those alternatives. Check first sorts
 * the node's children by line code and hands the groups, together with ctx, to InterpreterHelper
 * for the repetition and choice checks. It then rejects a second 14000 line and tests the previous
 * and next line codes. It returns the first TransformError found, or null.
 */
using System;
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;


# region [TAG14000]

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.CTeOS300
{
    // Para a interpretação dos arquivos de CTe de Serviço de Transporte (CTe OS300).
    // Esta classe serve tanto para o arquivo que chega da camada de apresentação(web),
    // quanto para os arquivos da ferramenta JalvaTec.

    //[TAG14000][TAG013000]
    //?[       14000  ]  CRTe      1         2     Grupo de informações relativas aos impostos
    internal class CTe14000Interpreter : AbstractInterpreter
    {
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            #region Local Variable
            string strLineCheck, strNodeName;
            strLineCheck = "14000";
            strNodeName = "<imp>";

            string strPreviousValid, strNextValid;
            #endregion

            #region Validate Choice
            // The cast requires the node built for 14000 to be a parent node; any other node type
            // throws InvalidCastException here.
            InterpreterParentNodeLine interpreterParentNodeLine = (InterpreterParentNodeLine)ctx.NodeCheck;
            List<InterpreterNodeLine> lstNode14100, lstNode14120, lstNode14145, lstNode14190, lstNode14200, lstNode14210;

            lstNode14100 = new List<InterpreterNodeLine>();
            lstNode14120 = new List<InterpreterNodeLine>();
            lstNode14145 = new List<InterpreterNodeLine>();
            lstNode14190 = new List<InterpreterNodeLine>();
            lstNode14200 = new List<InterpreterNodeLine>();
            lstNode14210 = new List<InterpreterNodeLine>();

            foreach (var item in interpreterParentNodeLine.Children)
            {
                // Children with other codes, such as 14300 or 14500, fall through the switch into
                // no group: for children 14100 and 14300, only lstNode14100 gets an item.
                switch (item.LineNumber)
                {
                    case 14100:
                        lstNode14100.Add(item);
                        break;
                    case 14120:
                        lstNode14120.Add(item);
                        break;
                    case 14145:
                        lstNode14145.Add(item);
                        break;
                    case 14190:
                        lstNode14190.Add(item);
                        break;
                    case 14200:
                        lstNode14200.Add(item);
                        break;
                    case 14210:
                        lstNode14210.Add(item);
                        break;
                }
            }

            List<string> lstStructure = new List<string>();

            List<List<InterpreterNodeLine>> allInterpreterNodeLines = new List<List<InterpreterNodeLine>>();
            // Each group is passed to the repetition helper along with the XML tag name that
            // belongs to it.
            InterpreterHelper.VerifyInvalidRepetition(ctx, lstNode14100, "<ICMS00>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lstNode14120, "<ICMS20>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lstNode14145, "<ICMS45>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lstNode14190, "<ICMS90>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lstNode14200, "<ICMSOutraUF>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, lstNode14210, "<ICMSSN>");
            // The group list, the tag list and the code string are filled in the same order, so
            // position i in each names the same option: position 2 is lstNode14145, "<ICMS45>" and
            // 14145. A new option must be added to the switch and to all three in step.
            allInterpreterNodeLines.Add(lstNode14100);
            allInterpreterNodeLines.Add(lstNode14120);
            allInterpreterNodeLines.Add(lstNode14145);
            allInterpreterNodeLines.Add(lstNode14190);
            allInterpreterNodeLines.Add(lstNode14200);
            allInterpreterNodeLines.Add(lstNode14210);

            //Adiciona os nomes das tags
            lstStructure.Add("<ICMS00>");
            lstStructure.Add("<ICMS20>");
            lstStructure.Add("<ICMS45>");
            lstStructure.Add("<ICMS90>");
            lstStructure.Add("<ICMSOutraUF>");
            lstStructure.Add("<ICMSSN>");

            string lstLinesByOption = "14100;14120;14145;14190;14200;14210";
            //Realiza a validação e se for inválido gera o erro
            InterpreterHelper.VerifyIvalidChoice(ctx, interpreterParentNodeLine, allInterpreterNodeLines, lstStructure, lstLinesByOption);

            #endregion

            #region Validate Previous
            strPreviousValid = "13000;13110";
            // CountLine gives the number of 14000 lines; two or more produce the repetition error
            // before the order tests run.
            if (ctx.CountLine(strLineCheck) > 1)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty,
                    String.Format(InterpreterHelper.msgRepetLineCte, strLineCheck));
            }
            // These order tests run after the choice helper, so the helper has already seen the
            // children even when the line turns out to be misplaced.
            if (strPreviousValid.IndexOf(ctx.Previous) < 0)
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty, InterpreterHelper.msgFailedLinePrevious + strPreviousValid);
            }
            #endregion

            #region Validate Next
            strNextValid = "14100;14120;14145;14190;14200;14210";
            // The next line must open one of the six options. An empty Next would match at index
            // 0, hence the IsNullOrEmpty test.
            if (strNextValid.IndexOf(ctx.Next) < 0 || String.IsNullOrEmpty(ctx.Next))
            {
                return new TransformError(ctx.ActualLine + 1, strLineCheck, strNodeName, String.Empty,
                    InterpreterHelper.msgFailedLineNext + strNextValid);
            }
            #endregion

            return null;
        }
    }
}
#endregion
