/*
 * Checks a 3000 line (the <prod> node) during text-to-XML conversion. It sorts the child lines of
 * the node under check, and of that node's parent, into one list per register code. It then passes
 * each set of alternative registers to InterpreterHelper for repetition and choice checks. The
 * groups run in order: the product-detail registers 3010 to 3040, the ICMS variants 3100 to 3160,
 * two PIS sets and two COFINS sets. The same nodesFound, layoutNames and layoutFailedNames
 * variables are cleared and reused for each group. Only after all groups does it validate the
 * neighbouring lines, first through VerifyPreviousForValidRepetition and then against a fixed list
 * of codes allowed for ctx.Next, returning the first TransformError from that stage or null.
 */
using System.Collections.Generic;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;

namespace JalvaTec.eForms.DataServices.ConvertData.Interpreters.NFe400
{
    
    /// <summary>
    /// Interpreter for register code 3000; it has no fields, so each Check call works only from the
    /// arguments it receives.
    /// </summary>
    internal class NFe3000Interpreter : AbstractInterpreter
    {
        /// <summary>
        /// Returns null when the 3000 line is accepted, otherwise a TransformError built from a
        /// reported line number, the register code, the node name and a message.
        /// </summary>
        public override TransformError Check(AbstractTransformToXmlEngine engine, InterpreterContext ctx)
        {
            // Register code and node name shared by every TransformError this method builds
            // itself.
            string registerLayout = "3000";
            string currentNodeName = "<prod>";
            //INICIO VALIDA SEQUENCIA DOS GRUPOS PAI
            InterpreterParentNodeLine parentNode = (InterpreterParentNodeLine)ctx.NodeCheck;
            // Lists for 3010, 3020, 3030 and 3040 lines; they are filled from the children of
            // ctx.NodeCheck by the first loop and then again from the children of its parent by
            // the second loop, so both sources add to the same four lists.
            List<InterpreterNodeLine> nodes3010 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3020 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3030 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3040 = new List<InterpreterNodeLine>();
            // ctx.NodeCheck was cast above, so it must be an InterpreterParentNodeLine or that
            // cast throws InvalidCastException; here only its direct children with the four
            // product-detail codes are kept, and any other LineNumber falls through the switch
            // untouched.
            foreach (InterpreterNodeLine nodechildren in parentNode.Children)
            {
                // LineNumber is matched as an integer here, whereas the neighbour checks at the
                // end of the method compare string codes.
                switch (nodechildren.LineNumber)
                {
                    case 3010:
                        nodes3010.Add(nodechildren);
                        break;
                    case 3020:
                        nodes3020.Add(nodechildren);
                        break;
                    case 3030:
                        nodes3030.Add(nodechildren);
                        break;
                    case 3040:
                        nodes3040.Add(nodechildren);
                        break;
                }
            }
            //FIM VALIDA SEQUENCIA DOS GRUPOS PAI
            //INICIO VALIDA SEQUENCIA DOS GRUPOS FILHOS
            parentNode = ctx.NodeCheck.Parent;
            //Grupo ICMS
            List<InterpreterNodeLine> nodes3100 = new List<InterpreterNodeLine>();
            // One list per ICMS register code; each case matches a single LineNumber, so a child
            // line lands in at most one list.
            List<InterpreterNodeLine> nodes3101 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3103 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3105 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3106 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3110 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3113 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3116 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3118 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3120 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3121 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3123 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3126 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3130 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3133 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3136 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3140 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3143 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3146 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3150 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3153 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3160 = new List<InterpreterNodeLine>();
            // Grupo PIS
            List<InterpreterNodeLine> nodes3200 = new List<InterpreterNodeLine>();
            // PIS lists: 3200, 3210, 3220, 3230 and 3231 are later checked as one choice group,
            // and 3240 with 3250 as a second group.
            List<InterpreterNodeLine> nodes3210 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3220 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3230 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3231 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3240 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3250 = new List<InterpreterNodeLine>();
            // Grupo COFINS
            List<InterpreterNodeLine> nodes3300 = new List<InterpreterNodeLine>();
            // COFINS lists: 3300 to 3331 are later checked as one choice group and 3400 with 3401
            // as another.
            List<InterpreterNodeLine> nodes3310 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3320 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3330 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3331 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3400 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3401 = new List<InterpreterNodeLine>();
            List<InterpreterNodeLine> nodes3450 = new List<InterpreterNodeLine>();

            // Second pass, now over the children of ctx.NodeCheck.Parent (held in parentNode),
            // sorting them into every list including the four product-detail lists already filled
            // above. Example: a parent whose children carry 3010 and 3100 adds one node to
            // nodes3010 and one to nodes3100, while a child with a code that has no case, such as
            // 3090, is skipped.
            foreach (InterpreterNodeLine nodechildren in parentNode.Children)
            {
                switch (nodechildren.LineNumber)
                {
                    case 3010:
                        nodes3010.Add(nodechildren);
                        break;
                    case 3020:
                        nodes3020.Add(nodechildren);
                        break;
                    case 3030:
                        nodes3030.Add(nodechildren);
                        break;
                    case 3040:
                        nodes3040.Add(nodechildren);
                        break;
                    case 3100:
                        nodes3100.Add(nodechildren);
                        break;
                    case 3101:
                        nodes3101.Add(nodechildren);
                        break;
                    case 3103:
                        nodes3103.Add(nodechildren);
                        break;
                    case 3105:
                        nodes3105.Add(nodechildren);
                        break;
                    case 3106:
                        nodes3106.Add(nodechildren);
                        break;
                    case 3110:
                        nodes3110.Add(nodechildren);
                        break;
                    case 3113:
                        nodes3113.Add(nodechildren);
                        break;
                    case 3116:
                        nodes3116.Add(nodechildren);
                        break;
                    case 3118:
                        nodes3118.Add(nodechildren);
                        break;
                    case 3120:
                        nodes3120.Add(nodechildren);
                        break;
                    case 3121:
                        nodes3121.Add(nodechildren);
                        break;
                    case 3123:
                        nodes3123.Add(nodechildren);
                        break;
                    case 3126:
                        nodes3126.Add(nodechildren);
                        break;
                    case 3130:
                        nodes3130.Add(nodechildren);
                        break;
                    case 3133:
                        nodes3133.Add(nodechildren);
                        break;
                    case 3136:
                        nodes3136.Add(nodechildren);
                        break;
                    case 3140:
                        nodes3140.Add(nodechildren);
                        break;
                    case 3143:
                        nodes3143.Add(nodechildren);
                        break;
                    case 3146:
                        nodes3146.Add(nodechildren);
                        break;
                    case 3150:
                        nodes3150.Add(nodechildren);
                        break;
                    case 3153:
                        nodes3153.Add(nodechildren);
                        break;
                    case 3160:
                        nodes3160.Add(nodechildren);
                        break;
                    case 3200:
                        nodes3200.Add(nodechildren);
                        break;
                    case 3210:
                        nodes3210.Add(nodechildren);
                        break;
                    case 3220:
                        nodes3220.Add(nodechildren);
                        break;
                    case 3230:
                        nodes3230.Add(nodechildren);
                        break;
                    case 3231:
                        nodes3231.Add(nodechildren);
                        break;
                    case 3240:
                        nodes3240.Add(nodechildren);
                        break;
                    case 3250:
                        nodes3250.Add(nodechildren);
                        break;
                    case 3300:
                        nodes3300.Add(nodechildren);
                        break;
                    case 3310:
                        nodes3310.Add(nodechildren);
                        break;
                    case 3320:
                        nodes3320.Add(nodechildren);
                        break;
                    case 3330:
                        nodes3330.Add(nodechildren);
                        break;
                    case 3331:
                        nodes3331.Add(nodechildren);
                        break;
                    case 3400:
                        nodes3400.Add(nodechildren);
                        break;
                    case 3401:
                        nodes3401.Add(nodechildren);
                        break;
                    case 3450:
                        nodes3450.Add(nodechildren);
                        break;
                }
            }
            //Lista com os lay-outs possíveis
            List<string> layoutNames = new List<string>();
            //Lista com os nós encontrados
            List<List<InterpreterNodeLine>> nodesFound = new List<List<InterpreterNodeLine>>();
            //Lista com os lay-outs que ocorreram erro
            string layoutFailedNames;
            //Grupos possiveis para validação de erro obrigatorio e repetição
            nodesFound.Add(nodes3010);
            // nodesFound, layoutNames and the codes in layoutFailedNames are filled in the same
            // order, so position i in each describes the same register: 3010 with <veicProd>, 3020
            // with <med>, 3030 with <arma>, 3040 with <comb>.
            nodesFound.Add(nodes3020);
            nodesFound.Add(nodes3030);
            nodesFound.Add(nodes3040);
            //Lay-outs verificados quando for encontrado mais de 1 ocorrencia de erro obrigatorio ou repetição
            layoutNames.Add("<veicProd>");
            layoutNames.Add("<med>");
            layoutNames.Add("<arma>");
            layoutNames.Add("<comb>");
            //Layou que é testado a solução
            layoutFailedNames = "3010;3020;3030;3040";

            // Validar somente repetição dos grupos
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3010, "<veicProd>");
            // Only 3010 and 3040 get a repetition check on their own, while 3020 and 3030 go only
            // through the choice check. The return values of these helper calls are not read, so
            // Check always continues to the next group. The choice check receives parentNode,
            // which by now is the parent of ctx.NodeCheck and not the node itself.
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3040, "<comb>");
            // Validar se algum grupo de repetição ocorreu mais que o permitido ou o obrigatório não ocorreu
            InterpreterHelper.VerifyIvalidChoice(ctx, parentNode, nodesFound, layoutNames, layoutFailedNames);
            //Final da Validação de Filhos do prod
            //Inicio Validação do Grupo ICMS
            //Grupo ICMS
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3100, "<ICMS00>");
            // Each ICMS register is first checked for repetition on its own, under its tag name.
            // After that, all 22 ICMS lists are checked together as a single choice.
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3101, "<ICMS02>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3103, "<ICMS10>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3105, "<ICMS15>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3106, "<ICMS20>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3110, "<ICMS30>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3113, "<ICMS40>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3116, "<ICMS51>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3118, "<ICMS53>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3120, "<ICMS60>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3121, "<ICMS61>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3123, "<ICMS70>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3126, "<ICMS90>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3130, "<ICMSPart>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3133, "<ICMSST>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3136, "<ICMSSN101>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3140, "<ICMSSN102>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3143, "<ICMSSN201>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3146, "<ICMSSN202>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3150, "<ICMSSN500>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3153, "<ICMSSN900>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3160, "<ICMSPrevistoPagtoAntecip>");
            // The shared collections are emptied before reuse; without the Clear calls the ICMS
            // choice check would also receive the four product-detail lists and names from the
            // previous group.
            nodesFound.Clear();
            nodesFound.Add(nodes3100);
            nodesFound.Add(nodes3101);
            nodesFound.Add(nodes3103);
            nodesFound.Add(nodes3105);
            nodesFound.Add(nodes3106);
            nodesFound.Add(nodes3110);
            nodesFound.Add(nodes3113);
            nodesFound.Add(nodes3116);
            nodesFound.Add(nodes3118);
            nodesFound.Add(nodes3120);
            nodesFound.Add(nodes3121);
            nodesFound.Add(nodes3123);
            nodesFound.Add(nodes3126);
            nodesFound.Add(nodes3130);
            nodesFound.Add(nodes3133);
            nodesFound.Add(nodes3136);
            nodesFound.Add(nodes3140);
            nodesFound.Add(nodes3143);
            nodesFound.Add(nodes3146);
            nodesFound.Add(nodes3150);
            nodesFound.Add(nodes3153);
            nodesFound.Add(nodes3160);
            // layoutNames is rebuilt in step with nodesFound. Entry 0 is <ICMS00> for nodes3100,
            // and entry 21 is <ICMSPrevistoPagtoAntecip> for nodes3160.
            layoutNames.Clear();
            layoutNames.Add("<ICMS00>");
            layoutNames.Add("<ICMS02>");
            layoutNames.Add("<ICMS10>");
            layoutNames.Add("<ICMS15>");
            layoutNames.Add("<ICMS20>");
            layoutNames.Add("<ICMS30>");
            layoutNames.Add("<ICMS40>");
            layoutNames.Add("<ICMS51>");
            layoutNames.Add("<ICMS53>");
            layoutNames.Add("<ICMS60>");
            layoutNames.Add("<ICMS61>");
            layoutNames.Add("<ICMS70>");
            layoutNames.Add("<ICMS90>");
            layoutNames.Add("<ICMSPart>");
            layoutNames.Add("<ICMSST>");
            layoutNames.Add("<ICMSSN101>");
            layoutNames.Add("<ICMSSN102>");
            layoutNames.Add("<ICMSSN201>");
            layoutNames.Add("<ICMSSN202>");
            layoutNames.Add("<ICMSSN500>");
            layoutNames.Add("<ICMSSN900>");
            layoutNames.Add("<ICMSPrevistoPagtoAntecip>");
            // The same 22 codes, separated by semicolons, in the same order as nodesFound and
            // layoutNames.
            layoutFailedNames = "3100;3101;3103;3105;3106;3110;3113;3116;3118;3120;3121;3123;3126;3130;3133;3136;3140;3143;3146;3150;3153;3160";

            // ICMS choice check over the parent's children, using the three aligned collections.
            InterpreterHelper.VerifyIvalidChoice(ctx, parentNode, nodesFound, layoutNames, layoutFailedNames);
            //Final da Validação do Grupo ICMS
            //Inicio Validação do Grupo PIS
            //Grupo PIS
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3200, "<PISAliq>");
            // Repetition checks for the first PIS set, one call per register code.
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3210, "<PISQtde>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3220, "<PISNT>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3230, "<PISOutr>");
            // 3230 and 3231 are both checked under the <PISOutr> tag, so the helper is given the
            // same node name for either register.
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3231, "<PISOutr>");
            // Rebuilds the shared collections for the five-register PIS choice. layoutNames holds
            // <PISOutr> twice, which keeps it the same length and order as nodesFound.
            nodesFound.Clear();
            nodesFound.Add(nodes3200);
            nodesFound.Add(nodes3210);
            nodesFound.Add(nodes3220);
            nodesFound.Add(nodes3230);
            nodesFound.Add(nodes3231);
            layoutNames.Clear();
            layoutNames.Add("<PISAliq>");
            layoutNames.Add("<PISQtde>");
            layoutNames.Add("<PISNT>");
            layoutNames.Add("<PISOutr>");
            layoutNames.Add("<PISOutr>");
            layoutFailedNames = "3200;3210;3220;3230;3231";

            // This call must come before the 3240/3250 set is built, because the Clear calls that
            // follow discard these collections.
            InterpreterHelper.VerifyIvalidChoice(ctx, parentNode, nodesFound, layoutNames, layoutFailedNames);


            // 3240 and 3250 form a separate two-way choice, both named <PISST>, and are checked
            // independently of the first PIS set.
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3240, "<PISST>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3250, "<PISST>");
            nodesFound.Clear();
            nodesFound.Add(nodes3240);
            nodesFound.Add(nodes3250);
            layoutNames.Clear();
            layoutNames.Add("<PISST>");
            layoutNames.Add("<PISST>");
            // Codes for the <PISST> pair, in the same order as nodesFound.
            layoutFailedNames = "3240;3250";

            InterpreterHelper.VerifyIvalidChoice(ctx, parentNode, nodesFound, layoutNames, layoutFailedNames);

            //Final da Validação do Grupo PIS
            //Inicio Validação do Grupo COFINS
            //Grupo COFINS
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3300, "<COFINSAliq>");
            // The first COFINS set follows the PIS pattern: 3300 to 3331, with 3330 and 3331 both
            // named <COFINSOutr>.
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3310, "<COFINSQtde>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3320, "<COFINSNT>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3330, "<COFINSOutr>");
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3331, "<COFINSOutr>");
            // Rebuilds the collections for the five-register COFINS choice; as with PIS, the
            // repeated <COFINSOutr> entry keeps layoutNames aligned with nodesFound.
            nodesFound.Clear();
            nodesFound.Add(nodes3300);
            nodesFound.Add(nodes3310);
            nodesFound.Add(nodes3320);
            nodesFound.Add(nodes3330);
            nodesFound.Add(nodes3331);
            layoutNames.Clear();
            layoutNames.Add("<COFINSAliq>");
            layoutNames.Add("<COFINSQtde>");
            layoutNames.Add("<COFINSNT>");
            layoutNames.Add("<COFINSOutr>");
            layoutNames.Add("<COFINSOutr>");
            layoutFailedNames = "3300;3310;3320;3330;3331";

            InterpreterHelper.VerifyIvalidChoice(ctx, parentNode, nodesFound, layoutNames, layoutFailedNames);
            //grupo 3400
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3400, "<COFINSST>");
            // 3400 and 3401 form the second COFINS choice, both named <COFINSST>.
            InterpreterHelper.VerifyInvalidRepetition(ctx, nodes3401, "<COFINSST>");
            nodesFound.Clear();
            nodesFound.Add(nodes3400);
            nodesFound.Add(nodes3401);
            layoutNames.Clear();
            layoutNames.Add("<COFINSST>");
            layoutNames.Add("<COFINSST>");
            layoutFailedNames = "3400;3401";

            // Last group check; the collections are not used again after it.
            InterpreterHelper.VerifyIvalidChoice(ctx, parentNode, nodesFound, layoutNames, layoutFailedNames);
            //Final da Validação do Grupo COFINS
            //FIM VALIDA SEQUENCIA DOS GRUPOS FILHOS
            string nextOptions = "3001;3005;3008;3010;3020;3030;3040;3050;3090;3100;3101;3103;3105;3106;3110;3113;3116;3118;3120;3121;3123;3126;3127;3128;3130;3133;3136;3140;3143;3146;3150;3153;3154;3155;3156;3160;3180;3181;3182;3190;3195;3197;3200;3210;3220;3230;3231;3240;3250;3300;3310;3320;3330;3331;3400;3401;3450;3460;3461;3462;3466;3467;3480;3481;3482;3483;3486;3487;3488;3489;3490;3491;3492;3493;3494;3495;3496;3497;3498;3499;3500;3501;3521;3522;3600;3700;3710;3750;3800";
            // Calls VerifyPreviousForValidRepetition with the code lists 2310;2400;2500;2550;3000
            // and 2310, and with nextOptions for both remaining lists. A non-null result is
            // returned at once, so the ctx.Next test below runs only when this call passes.
            TransformError errorNext = InterpreterHelper.VerifyPreviousForValidRepetition(ctx,registerLayout, currentNodeName, "2310;2400;2500;2550;3000", "2310", nextOptions, nextOptions);
            if (errorNext != null)
            {
                return errorNext;
            }

            // proxLinha is narrower than nextOptions. Codes such as 3200, 3300 and 3450 appear
            // only in nextOptions, so a 3000 line directly followed by a 3200 line fails the test
            // below even when the helper call above accepted it.
            string proxLinha = "3001;3005;3008;3010;3020;3030;3040;3050;3090;3100;3101;3103;3105;3106;3110;3113;3116;3118;3120;3121;3123;3126;3130;3133;3136;3140;3143;3146;3150;3153;3160;3180;3197;3466;3500;3600;3700;3710;3750;3800";
            // Membership is a plain-text string.IndexOf over the semicolon-separated list, so
            // ctx.Next passes if its text occurs anywhere in it. An empty ctx.Next gives IndexOf
            // 0, so only the IsNullOrEmpty half of the condition rejects it.
            if (proxLinha.IndexOf(ctx.Next) < 0 || string.IsNullOrEmpty(ctx.Next))
            {
                // Reports ctx.ActualLine + 1, with msgFailedLineNext followed by
                // GetFirstFourFields applied to proxLinha.
                return new TransformError(ctx.ActualLine + 1, registerLayout, currentNodeName, "", InterpreterHelper.msgFailedLineNext + InterpreterHelper.GetFirstFourFields(proxLinha));
            }

            // null tells the caller that the 3000 line passed both neighbour checks.
            return null;
        }
    }
}
