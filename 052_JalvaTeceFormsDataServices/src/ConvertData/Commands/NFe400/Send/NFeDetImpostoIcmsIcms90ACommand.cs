/*
 * Writes the child elements of an ICMS90 element from one separator-delimited text line that holds
 * the own-operation ICMS values. Execute reads only the first line of Data, splits it on the
 * inherited Separator and appends tags to the shared StringBuilder in a fixed order. It opens and
 * closes no element itself, so it relies on the header command having opened ICMS90 and on the
 * footer command to close it. Failures are reported through Engine.CreateError against the
 * NotaDetImpostoICMS90A record and the ICMS90 group, and Execute returns normally.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms90ACommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions of each value in the split line; index 0 is never read here.
        /// </summary>
        static readonly int modBC = 1;
        static readonly int vBC = 2;
        static readonly int pRedBC = 3;
        static readonly int pICMS = 4;
        static readonly int vICMS = 5;

        static readonly int vBCFCP = 6;
        static readonly int pFCP = 7;
        static readonly int vFCP = 8;
        static readonly int cBenefRBC = 9;
        static readonly int vICMSOp = 10;
        static readonly int pDif = 11;
        static readonly int vICMSDif = 12;
        static readonly int pFCPDif = 13;
        static readonly int vFCPDif = 14;
        static readonly int vFCPEfet = 15;

        public NFeDetImpostoIcmsIcms90ACommand(String data) : base(data){}

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                var tags = sr.ReadLine().Split(Separator);
                try
                {
                    // The order of elements in the output follows this call sequence, not the
                    // field positions: cBenefRBC (position 9) comes right after pRedBC (3), and
                    // the vICMSOp group (10 to 12) comes before vICMS (5).
                    AddTag("modBC", tags[modBC], sb, NotaDetImpostoICMS90A, "<ICMS90>");
                    AddTag("vBC", tags[vBC], sb, NotaDetImpostoICMS90A, "<ICMS90>");
                    AddOptionalTag("pRedBC", tags[pRedBC], sb);
                    // This overload receives the array and the position instead of an indexed
                    // value, so no index is evaluated on this line.
                    AddOptionalTag("cBenefRBC", tags, cBenefRBC, sb);
                    AddTag("pICMS", tags[pICMS], sb, NotaDetImpostoICMS90A, "<ICMS90>");
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS90A, "<ICMS90>",
                        new Tag("vICMSOp", tags, vICMSOp, false),
                        new Tag("pDif", tags, pDif, false),
                        new Tag("vICMSDif", tags, vICMSDif, false)
                        );
                    AddTag("vICMS", tags[vICMS], sb, NotaDetImpostoICMS90A, "<ICMS90>");
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS90A, "<ICMS90>",
                        new Tag("vBCFCP", tags, vBCFCP, false),
                        new Tag("pFCP", tags, pFCP, false),
                        new Tag("vFCP", tags, vFCP, false)
                        );
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS90A, "<ICMS90>",
                        new Tag("pFCPDif", tags, pFCPDif, false),
                        new Tag("vFCPDif", tags, vFCPDif, false),
                        new Tag("vFCPEfet ", tags, vFCPEfet, true)
                        );
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Reached when the line has fewer fields than a position that is indexed
                    // directly. With four fields (positions 0 to 3), tags[pICMS] at 4 raises after
                    // modBC, vBC and pRedBC were already appended, and those stay in sb.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS90A, "<ICMS90>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS90A, "<ICMS90>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
