/*
 * Builds a <gMonoRet> element from one delimited line, with five required children taken from
 * fields 1 to 5 and field 0 not read. Here each tax's rate is followed by its value (adRemIBSRet,
 * vIBSMonoRet, then adRemCBSRet, vCBSMonoRet), unlike gMonoPadrao, which puts both rates before
 * both values. The end tag is written in finally, so a logged error still closes the element.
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
    public class NFeDetImpostoIBSCBSgMonoRetCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Changing one of these positions changes which field feeds that tag, but not where the
        /// tag appears in the output, which follows the order of the AddTag calls.
        /// </summary>
        private static readonly int qBCMonoRet = 1;
        private static readonly int adRemIBSRet = 2;
        private static readonly int vIBSMonoRet = 3;
        private static readonly int adRemCBSRet = 4;
        private static readonly int vCBSMonoRet = 5;

        public NFeDetImpostoIBSCBSgMonoRetCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                sb.Append("<gMonoRet>");

                string[] arrFields = sr.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    AddTag("qBCMonoRet", arrFields[qBCMonoRet], sb, NotaDetImpostoIBSCBSgMonoRet, "<gMonoRet>");
                    AddTag("adRemIBSRet", arrFields[adRemIBSRet], sb, NotaDetImpostoIBSCBSgMonoRet, "<gMonoRet>");
                    AddTag("vIBSMonoRet", arrFields[vIBSMonoRet], sb, NotaDetImpostoIBSCBSgMonoRet, "<gMonoRet>");
                    AddTag("adRemCBSRet", arrFields[adRemCBSRet], sb, NotaDetImpostoIBSCBSgMonoRet, "<gMonoRet>");
                    AddTag("vCBSMonoRet", arrFields[vCBSMonoRet], sb, NotaDetImpostoIBSCBSgMonoRet, "<gMonoRet>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgMonoRet, "<gMonoRet>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgMonoRet, "<gMonoRet>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</gMonoRet>");
                }
            }
        }
    }
}
