/*
 * Writes an ICMSSN101 element from one delimited text line, holding orig, CSOSN, pCredSN and
 * vCredICMSSN taken from positions 1 to 4 of the first line of Data. All four values go through
 * AddTag rather than an optional variant. The element is opened before the split and closed in
 * finally, so it is balanced even when an error is recorded.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcmsSN101Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        static readonly int orig = 1;
        static readonly int CSOSN = 2;
        static readonly int pCredSN = 3;
        static readonly int vCredICMSSN = 4;

        public NFeDetImpostoIcmsIcmsSN101Command(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<ICMSSN101>");
                var tags = sr.ReadLine().Split(Separator);
                try
                {
                    AddTag("orig", tags[orig], sb, NotaDetImpostoICMSSN101, "<ICMSSN101>");
                    AddTag("CSOSN", tags[CSOSN], sb, NotaDetImpostoICMSSN101, "<ICMSSN101>");
                    AddTag("pCredSN", tags[pCredSN], sb, NotaDetImpostoICMSSN101, "<ICMSSN101>");
                    // The shortest line that reaches all four values has five fields (positions 0
                    // to 4). With four fields, tags[vCredICMSSN] raises and the handler below
                    // records the missing-field error.
                    AddTag("vCredICMSSN", tags[vCredICMSSN], sb, NotaDetImpostoICMSSN101, "<ICMSSN101>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMSSN101, "<ICMSSN101>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMSSN101, "<ICMSSN101>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</ICMSSN101>");
                }
            }
        }
    }
}
