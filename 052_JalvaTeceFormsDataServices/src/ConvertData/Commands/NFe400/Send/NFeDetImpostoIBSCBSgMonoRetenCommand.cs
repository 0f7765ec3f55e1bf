/*
 * Builds a <gMonoReten> element from one delimited line: qBCMonoReten comes from field 1, then for
 * IBS and then for CBS a rate followed by its value, from fields 2 to 5. Field 0 is not read and
 * all five values are required. The start tag is appended before the line is split and the end tag
 * in finally, so both kinds of logged error leave the element closed.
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
    public class NFeDetImpostoIBSCBSgMonoRetenCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int qBCMonoReten = 1;
        private static readonly int adRemIBSReten = 2;
        private static readonly int vIBSMonoReten = 3;
        private static readonly int adRemCBSReten = 4;
        private static readonly int vCBSMonoReten = 5;

        public NFeDetImpostoIBSCBSgMonoRetenCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<gMonoReten>");

                // Only the first line of Data is read; any further lines are ignored.
                string[] arrFields = sr.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    AddTag("qBCMonoReten", arrFields[qBCMonoReten], sb, NotaDetImpostoIBSCBSgMonoReten, "<gMonoReten>");
                    AddTag("adRemIBSReten", arrFields[adRemIBSReten], sb, NotaDetImpostoIBSCBSgMonoReten, "<gMonoReten>");
                    AddTag("vIBSMonoReten", arrFields[vIBSMonoReten], sb, NotaDetImpostoIBSCBSgMonoReten, "<gMonoReten>");
                    AddTag("adRemCBSReten", arrFields[adRemCBSReten], sb, NotaDetImpostoIBSCBSgMonoReten, "<gMonoReten>");
                    AddTag("vCBSMonoReten", arrFields[vCBSMonoReten], sb, NotaDetImpostoIBSCBSgMonoReten, "<gMonoReten>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgMonoReten, "<gMonoReten>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgMonoReten, "<gMonoReten>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gMonoReten>");
                }

            }
        }
    }

}
