/*
 * Builds a <gMonoPadrao> element from one delimited line: qBCMono, adRemIBS, adRemCBS, vIBSMono
 * and vCBSMono come from fields 1 to 5, all required, and field 0 is not read. Both adRem rates
 * come before both values, matching the field positions. The end tag is appended in finally, so an
 * error part way through still yields a closed element holding whatever children were already
 * written.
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
    public class NFeDetImpostoIBSCBSgMonoPadraoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// These are indices into the split line, so a line needs at least six fields for every tag
        /// to be written.
        /// </summary>
        private static readonly int qBCMono = 1;
        private static readonly int adRemIBS = 2;
        private static readonly int adRemCBS = 3;
        private static readonly int vIBSMono = 4;
        private static readonly int vCBSMono = 5;

        public NFeDetImpostoIBSCBSgMonoPadraoCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<gMonoPadrao>");

                string[] arrFields = sr.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    AddTag("qBCMono", arrFields[qBCMono], sb, NotaDetImpostoIBSCBSgMonoPadrao, "<gMonoPadrao>");
                    AddTag("adRemIBS", arrFields[adRemIBS], sb, NotaDetImpostoIBSCBSgMonoPadrao, "<gMonoPadrao>");
                    AddTag("adRemCBS", arrFields[adRemCBS], sb, NotaDetImpostoIBSCBSgMonoPadrao, "<gMonoPadrao>");
                    AddTag("vIBSMono", arrFields[vIBSMono], sb, NotaDetImpostoIBSCBSgMonoPadrao, "<gMonoPadrao>");
                    AddTag("vCBSMono", arrFields[vCBSMono], sb, NotaDetImpostoIBSCBSgMonoPadrao, "<gMonoPadrao>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgMonoPadrao, "<gMonoPadrao>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgMonoPadrao, "<gMonoPadrao>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gMonoPadrao>");
                }
            }
        }
    }
}
