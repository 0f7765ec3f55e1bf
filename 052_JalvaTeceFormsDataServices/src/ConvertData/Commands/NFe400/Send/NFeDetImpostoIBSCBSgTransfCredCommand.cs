/*
 * Writes a <gTransfCred> element with two required children: vIBS from field 1 and vCBS from field
 * 2 of one delimited line, with field 0 not read. The start tag comes before parsing and the end
 * tag sits in finally, so the fragment stays balanced even when a field is missing.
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
    public class NFeDetImpostoIBSCBSgTransfCredCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int vIBS = 1;
        private static readonly int vCBS = 2;

        public NFeDetImpostoIBSCBSgTransfCredCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<gTransfCred>");

                string[] arrFields = sr.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    AddTag("vIBS", arrFields[vIBS], sb, NotaDetImpostoIBSCBSgTransfCred, "<gTransfCred>");
                    AddTag("vCBS", arrFields[vCBS], sb, NotaDetImpostoIBSCBSgTransfCred, "<gTransfCred>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgTransfCred, "<gTransfCred>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgTransfCred, "<gTransfCred>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gTransfCred>");
                }
            }
        }
    }
}
