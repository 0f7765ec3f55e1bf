/*
 * Opens the <prod> element and writes the product fields of one item from Data, leaving <prod>
 * open for NFeDetProdFooterCommand to close. The whole of Data is split by Separator, and tags are
 * written in a fixed output order that differs from field order; for example, cBarra at index 28
 * follows cEAN at index 2. NVE and the presumed-credit fields carry repeated values joined by
 * two-character sub-separators. NVE yields one tag per value, and the credit fields yield one
 * <gCred> group per value. Exceptions go to Engine.CreateError and are not rethrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;
using static JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe.AbstractTransformToXmlNFe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetProdHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split record. Indexes 25–27 are not listed here, and
        /// NFeDetProdMiddleCommand reads them as xPed, nItemPed and nFCI.
        /// </summary>
        private static readonly int cProd = 1,
            cEAN = 2,
            xProd = 3,
            NCM = 4,
            NVE = 5,
            CEST = 6,
            indEscala = 7,
            CNPJFab = 8,
            cBenef = 9,
            EXTIPI = 10,
            CFOP = 11,
            uCom = 12,
            qCom = 13,
            vUnCom = 14,
            vProd = 15,
            cEANTrib = 16,
            uTrib = 17,
            qTrib = 18,
            vUnTrib = 19,
            vFrete = 20,
            vSeg = 21,
            vDesc = 22,
            vOutro = 23,
            indTot = 24,
            cBarra = 28,
            cBarraTrib = 29,
            cCredPresumido = 30,
            pCredPresumido = 31,
            vCredPresumido = 32,
            indBemMovelUsado = 33,
            tpCredPresIBSZFM = 34,
            vUnComLiq = 35,
            vProdLiq = 36,
            cAtivSN = 37;

        public NFeDetProdHeaderCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<prod>");
            // Unlike the child-element commands, this splits all of Data rather than only its
            // first line.
            string[] arr = Data.Split(Separator);

            try
            {
                AddTag("cProd", arr[cProd], sb, AbstractTransformToXmlNFe400.NotaDet, "<prod>");
                // cEAN is appended directly without a helper, so <cEAN> is written even when the
                // field is empty.
                sb.Append("<cEAN>").Append(arr[cEAN]).Append("</cEAN>");
                // Index 28 is emitted here, ahead of fields 3 onward, through the array-and-index
                // overload.
                AddOptionalTag("cBarra", arr, cBarra, sb);
                AddTag("xProd", arr[xProd], sb, AbstractTransformToXmlNFe400.NotaDet, "<prod>");
                AddTag("NCM", arr[NCM], sb, AbstractTransformToXmlNFe400.NotaDet, "<prod>");

                var nveValue = arr[NVE];
                // An empty or null NVE field writes no NVE tag at all.
                if (!string.IsNullOrEmpty(nveValue))
                {
                    // The sub-separator is chosen to differ from the record's splitter character.
                    // When the splitter is '#', values are joined by ";;", otherwise by "##".
                    var newNVEArray = Engine.Parans.SplitterCharacter == '#' ? ";;" : "##";
                    // Example with a splitter other than '#': "AB0001##CD0002" splits into two
                    // values and produces two NVE tags in input order.
                    var nveArray = nveValue.Split(new[] { newNVEArray }, StringSplitOptions.None);
                    foreach (var itemNVE in nveArray)
                        AddOptionalTag("NVE", itemNVE, sb);
                }

                // CEST, indEscala and CNPJFab (fields 6–8) are handed over as one group, together
                // with section NotaDet and <prod> for error reporting. CEST is flagged false and
                // the other two true.
                AddOptionalMandatoryTagGroup(
                    sb,
                    AbstractTransformToXmlNFe400.NotaDet,
                    "<prod>",
                    new Tag("CEST", arr, CEST, false),
                    new Tag("indEscala", arr, indEscala, true),
                    new Tag("CNPJFab", arr, CNPJFab, true)
                );

                AddOptionalTag("cBenef", arr[cBenef], sb);

                // The credit block runs only when the record has more than 30 fields, so shorter
                // records skip it.
                if (arr.Length > 30)
                {
                    var cred = arr[cCredPresumido];
                    var pCredPresumido = arr[NFeDetProdHeaderCommand.pCredPresumido];
                    var vCredPresumido = arr[NFeDetProdHeaderCommand.vCredPresumido];

                    if (!string.IsNullOrEmpty(cred))
                    {
                        // Both "##" and ";;" are accepted here regardless of the splitter
                        // character. The three fields are split the same way so that their values
                        // line up by position.
                        var credArray = cred.Split(new[] { "##", ";;" }, StringSplitOptions.None);
                        var pCredPresumidoArray = pCredPresumido.Split(new[] { "##", ";;" }, StringSplitOptions.None);
                        var vCredPresumidoArray = vCredPresumido.Split(new[] { "##", ";;" }, StringSplitOptions.None);

                        // i walks the three arrays in parallel. For example, cCredPresumido
                        // "A##B", pCredPresumido "1##2" and vCredPresumido "10##20" give two
                        // <gCred> groups, the first built from A, 1 and 10.
                        var i = 0;
                        // The number of groups follows credArray alone, and the other two arrays
                        // are only read at index i.
                        foreach (var itemCred in credArray)
                        {
                            sb.Append("<gCred>");
                            AddOptionalMandatoryTagGroup(
                                sb,
                                AbstractTransformToXmlNFe400.NotaDet,
                                "<gCred>",
                                new Tag("cCredPresumido", credArray, i, false),
                                new Tag("pCredPresumido", pCredPresumidoArray, i, true),
                                new Tag("vCredPresumido", vCredPresumidoArray, i, true)
                            );
                            sb.Append("</gCred>");
                            i++;
                        }
                    }
                }

                // This field and fields 35–37 below use the array-and-index overload, so those
                // lines do no indexing of their own on short records.
                AddOptionalTag("tpCredPresIBSZFM", arr, tpCredPresIBSZFM, sb);
                AddOptionalTag("EXTIPI", arr[EXTIPI], sb);
                AddTag("CFOP", arr[CFOP], sb, AbstractTransformToXmlNFe400.NotaDet, "<prod>");
                AddTag("uCom", arr[uCom], sb, AbstractTransformToXmlNFe400.NotaDet, "<prod>");
                AddTag("qCom", arr[qCom], sb, AbstractTransformToXmlNFe400.NotaDet, "<prod>");
                AddTag("vUnCom", arr[vUnCom], sb, AbstractTransformToXmlNFe400.NotaDet, "<prod>");
                AddTag("vProd", arr[vProd], sb, AbstractTransformToXmlNFe400.NotaDet, "<prod>");
                AddOptionalTag("vUnComLiq", arr, vUnComLiq, sb);
                AddOptionalTag("vProdLiq", arr, vProdLiq, sb);
                AddTagEmpty("cEANTrib", arr[cEANTrib], sb);
                AddOptionalTag("cBarraTrib", arr, cBarraTrib, sb);
                AddTag("uTrib", arr[uTrib], sb, AbstractTransformToXmlNFe400.NotaDet, "<prod>");
                AddTag("qTrib", arr[qTrib], sb, AbstractTransformToXmlNFe400.NotaDet, "<prod>");
                AddTag("vUnTrib", arr[vUnTrib], sb, AbstractTransformToXmlNFe400.NotaDet, "<prod>");
                AddOptionalTag("vFrete", arr[vFrete], sb);
                AddOptionalTag("vSeg", arr[vSeg], sb);
                AddOptionalTag("vDesc", arr[vDesc], sb);
                AddOptionalTag("vOutro", arr[vOutro], sb);
                // indTot at index 24 is the highest field this method indexes directly, so a
                // record needs 25 fields to reach it without IndexOutOfRangeException.
                AddTag("indTot", arr[indTot], sb, AbstractTransformToXmlNFe400.NotaDet, "<prod>");
                AddOptionalTag("indBemMovelUsado", arr, indBemMovelUsado, sb);
                AddOptionalTag("cAtivSN", arr, cAtivSN, sb);
            }
            catch (IndexOutOfRangeException e)
            {
                // A required field missing from a short record ends up here. Tags already written
                // stay in sb, and <prod> remains open for the footer.
                Engine.CreateError(new TransformError(NumberLine,
                        AbstractTransformToXmlNFe400.NotaDet,
                        "<prod>",
                    "",
                    "Faltou campos necessários",
                    e.Message));
            }
            catch (Exception e)
            {
                Engine.CreateError(new TransformError(NumberLine,
                        AbstractTransformToXmlNFe400.NotaDet,
                        "<prod>",
                    "",
                    "Erro não identificado",
                    e.Message));
            }
        }
    }
}
