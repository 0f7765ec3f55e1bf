/*
 * Writes an ICMSSN102 element with orig and CSOSN from positions 1 and 2 of the first line of
 * Data, opening the element before the split and closing it in finally.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcmsSN102Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        static readonly int orig = 1;
        static readonly int CSOSN = 2;

        public NFeDetImpostoIcmsIcmsSN102Command(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<ICMSSN102>");
                var tags = sr.ReadLine().Split(Separator);
                try
                {
                    // orig goes through the optional overload that takes the array and the
                    // position, while CSOSN is indexed directly. A line without position 2
                    // therefore raises on the CSOSN call and records the missing-field error, and
                    // the element is still closed in finally.
                    AddOptionalTag("orig", tags, orig, sb);
                    AddTag("CSOSN", tags[CSOSN], sb, NotaDetImpostoICMSSN102, "<ICMSSN102>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMSSN102, "<ICMSSN102>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMSSN102, "<ICMSSN102>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</ICMSSN102>");
                }
            }
        }
    }
}
