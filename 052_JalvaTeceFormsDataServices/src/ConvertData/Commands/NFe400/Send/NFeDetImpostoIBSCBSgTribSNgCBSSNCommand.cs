/*
 * Writes a <gCBSSN> element from one delimited line, with pCBSSN from field 1 and vCBSSN from
 * field 2, both required, and field 0 not read. The start tag is appended before the line is
 * parsed and the end tag in finally. A short line or a failing tag therefore still leaves the
 * element closed, with the error passed to Engine.CreateError.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.Tags;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoIBSCBSgTribSNgCBSSNCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int pCBSSN = 1;
        private static readonly int vCBSSN = 2;

        public NFeDetImpostoIBSCBSgTribSNgCBSSNCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<gCBSSN>");

                // Only the first line of Data is used; an empty Data gives null from ReadLine, and
                // Split then throws here, outside the try.
                string[] arrFields = sr.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    AddTag("pCBSSN", arrFields[pCBSSN], sb, NotaDetImpostoIBSCBSgTribSNgCBSSN, "<gCBSSN>");
                    AddTag("vCBSSN", arrFields[vCBSSN], sb, NotaDetImpostoIBSCBSgTribSNgCBSSN, "<gCBSSN>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgTribSNgCBSSN, "<gCBSSN>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgTribSNgCBSSN, "<gCBSSN>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gCBSSN>");
                }
            }
        }

    }
}
