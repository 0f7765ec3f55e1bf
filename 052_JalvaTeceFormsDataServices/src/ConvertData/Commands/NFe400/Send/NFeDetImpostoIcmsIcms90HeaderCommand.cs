/*
 * Opens an ICMS90 element and writes its orig and CST values from positions 1 and 2 of the first
 * line of Data. The element is left open: the 90A and 90B commands append inside it, and the
 * footer command appends </ICMS90>.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIcmsIcms90HeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        static readonly int orig = 1;
        static readonly int CST = 2;

        public NFeDetImpostoIcmsIcms90HeaderCommand(String data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                // The opening tag is appended before the split and outside the try, so it is
                // present even when orig or CST fail and an error is recorded.
                sb.Append("<ICMS90>");
                var tags = sr.ReadLine().Split(Separator);
                try
                {
                    AddTag("orig", tags[orig], sb, NotaDetImpostoICMS90, "<ICMS90>");
                    AddTag("CST", tags[CST], sb, NotaDetImpostoICMS90, "<ICMS90>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS90, "<ICMS90>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoICMS90, "<ICMS90>", "", "Erro não identificado", ex.Message));
                }
            }
        }
    }
}
