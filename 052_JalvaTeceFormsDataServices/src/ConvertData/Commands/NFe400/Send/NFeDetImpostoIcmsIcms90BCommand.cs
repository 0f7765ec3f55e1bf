/*
 * Writes the ICMS90 child elements that carry the substitution-tax (ST) values from one delimited
 * text line, appending into an ICMS90 element that this command neither opens nor closes. Only the
 * first line of Data is read. Fields are taken from fixed positions 1 to 9 and written in that
 * order, with pMVAST and pRedBCST optional and the three FCP ST values passed as a group. Errors
 * go to Engine.CreateError under the NotaDetImpostoICMS90B record.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms90BCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        static readonly int modBCST = 1;
        static readonly int pMVAST = 2;
        static readonly int pRedBCST = 3;
        static readonly int vBCST = 4;
        static readonly int pICMSST = 5;
        static readonly int vICMSST = 6;

        static readonly int vBCFCPST = 7;
        static readonly int pFCPST = 8;
        static readonly int vFCPST = 9;

        public NFeDetImpostoIcmsIcms90BCommand(String data) : base(data){}

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                var tags = sr.ReadLine().Split(Separator);
                try
                {
                    // Positions 1 to 6 are indexed directly, so a short line stops at the first
                    // missing one. For a line of five fields (positions 0 to 4), vBCST at 4 is the
                    // last value written and tags[pICMSST] at 5 raises.
                    AddTag("modBCST", tags[modBCST], sb, NotaDetImpostoICMS90B, "<ICMS90>");
                    AddOptionalTag("pMVAST", tags[pMVAST], sb);
                    AddOptionalTag("pRedBCST", tags[pRedBCST], sb);
                    AddTag("vBCST", tags[vBCST], sb, NotaDetImpostoICMS90B, "<ICMS90>");
                    AddTag("pICMSST", tags[pICMSST], sb, NotaDetImpostoICMS90B, "<ICMS90>");
                    AddTag("vICMSST", tags[vICMSST], sb, NotaDetImpostoICMS90B, "<ICMS90>");
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS90B, "<ICMS90>",
                        new Tag("vBCFCPST", tags, vBCFCPST, false),
                        new Tag("pFCPST", tags, pFCPST, false),
                        new Tag("vFCPST", tags, vFCPST, false)
                        );
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Any partial output appended by the steps above is left in sb.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS90B, "<ICMS90>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS90B, "<ICMS90>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
