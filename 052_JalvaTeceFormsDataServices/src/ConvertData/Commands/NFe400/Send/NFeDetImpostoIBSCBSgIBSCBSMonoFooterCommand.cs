/*
 * Writes the closing part of a <gIBSCBSMono> group: the vTotIBSMonoItem and vTotCBSMonoItem totals
 * from fields 1 and 2 of one delimited line, followed by </gIBSCBSMono>. It appends no start tag,
 * because NFeDetImpostoIBSCBSgIBSCBSMonoHeaderCommand writes <gIBSCBSMono>, so that command must
 * have run earlier for the fragment to be well formed.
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
    public class NFeDetImpostoIBSCBSgIBSCBSMonoFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int vTotIBSMonoItem = 1;
        private static readonly int vTotCBSMonoItem = 2;

        public NFeDetImpostoIBSCBSgIBSCBSMonoFooterCommand(string data) : base(data)
        {
        }
        public void Execute(StringBuilder sb)
        {
            using (StringReader sr = new StringReader(Data))
            {
                string[] arrFields = sr.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {
                    AddTag("vTotIBSMonoItem", arrFields[vTotIBSMonoItem], sb, NotaDetImpostoIBSCBSgIBSCBSMono, "<gIBSCBSMono>");
                    AddTag("vTotCBSMonoItem", arrFields[vTotCBSMonoItem], sb, NotaDetImpostoIBSCBSgIBSCBSMono, "<gIBSCBSMono>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgIBSCBSMono, "<gIBSCBSMono>", "", "Faltou campos necessários", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIBSCBSgIBSCBSMono, "<gIBSCBSMono>", "", "Erro não identificado", ex.Message));
                }
                finally
                {
                    // This runs on success and after either logged error, so the group is closed
                    // in all of those cases.
                    sb.Append("</gIBSCBSMono>");
                }
            }
        }
    }
}
