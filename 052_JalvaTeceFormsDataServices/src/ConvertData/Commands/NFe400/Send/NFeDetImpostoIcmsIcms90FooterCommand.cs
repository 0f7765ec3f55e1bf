/*
 * Closes an ICMS90 element after writing its optional tax-relief values from one delimited text
 * line. It reads positions 3 to 7 of the first line of Data, leaving positions 0 to 2 unread, and
 * passes these values as two groups. It then appends </ICMS90> in a finally block. It pairs with
 * the header command, which appends the opening <ICMS90> and leaves it open.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms90FooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions 3 to 7 are read here; in the header line, positions 1 and 2 hold orig and CST.
        /// </summary>
        static readonly int vICMSDeson = 3;
        static readonly int motDesICMS = 4;
        static readonly int vICMSSTDeson = 5;
        static readonly int motDesICMSST = 6;
        static readonly int indDeduzDeson = 7;

        public NFeDetImpostoIcmsIcms90FooterCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                var tags = sr.ReadLine().Split(Separator);
                try
                {
                    //Grupo de Tributação do ICMS Desonerado (Opcional)
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS90, "<ICMS90>",
                        new Tag("vICMSDeson", tags, vICMSDeson, false),
                        new Tag("motDesICMS", tags, motDesICMS, false),
                        new Tag("indDeduzDeson ", tags, indDeduzDeson, true)
                        );
                    //Grupo Tributação do ICMS ST (Opcional)
                    AddOptionalMandatoryTagGroup(sb, NotaDetImpostoICMS10, "<ICMS90>",
                        new Tag("vICMSSTDeson", tags, vICMSSTDeson, false),
                        new Tag("motDesICMSST", tags, motDesICMSST, false)
                    );
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS90, "<ICMS90>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS90, "<ICMS90>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // This runs whether the groups succeed or throw, so the ICMS90 element opened
                    // by the header is closed even when an error is recorded.
                    sb.Append("</ICMS90>");
                }
            }
        }
    }
}
