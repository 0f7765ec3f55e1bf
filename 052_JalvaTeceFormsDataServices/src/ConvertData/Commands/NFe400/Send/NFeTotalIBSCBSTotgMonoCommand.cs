/*
 * Writes the gMono group: six values from fields 1 to 6 of Data's first line become vIBSMono,
 * vCBSMono, vIBSMonoReten, vCBSMonoReten, vIBSMonoRet and vCBSMonoRet, in that order, inside
 * <gMono> tags. The closing tag is appended in finally. Exceptions from the field lookups or
 * AddTag are reported to Engine under NotaTotalIBSCBSTotgMono.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTotalIBSCBSTotgMonoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Consecutive positions 1 to 6. Field 0 is not read, so a complete line has at least seven
        /// fields.
        /// </summary>
        private static readonly int vIBSMono = 1;
        private static readonly int vCBSMono = 2;
        private static readonly int vIBSMonoReten = 3;
        private static readonly int vCBSMonoReten = 4;
        private static readonly int vIBSMonoRet = 5;
        private static readonly int vCBSMonoRet = 6;
        public NFeTotalIBSCBSTotgMonoCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            sb.Append("<gMono>");
            using (var strStream = new StringReader(Data))
            {
                string ln = strStream.ReadLine();
                string[] lnItens = ln.Split(Separator);

                // Tags are written in the order listed. If the line has five fields, lookups 1 to
                // 4 succeed and vIBSMonoRet at index 5 throws, so four AddTag calls have run
                // before the error is recorded.
                try
                {
                    AddTag("vIBSMono", lnItens[vIBSMono], sb, NotaTotalIBSCBSTotgMono, "<gMono>");
                    AddTag("vCBSMono", lnItens[vCBSMono], sb, NotaTotalIBSCBSTotgMono, "<gMono>");
                    AddTag("vIBSMonoReten", lnItens[vIBSMonoReten], sb, NotaTotalIBSCBSTotgMono, "<gMono>");
                    AddTag("vCBSMonoReten", lnItens[vCBSMonoReten], sb, NotaTotalIBSCBSTotgMono, "<gMono>");
                    AddTag("vIBSMonoRet", lnItens[vIBSMonoRet], sb, NotaTotalIBSCBSTotgMono, "<gMono>");
                    AddTag("vCBSMonoRet", lnItens[vCBSMonoRet], sb, NotaTotalIBSCBSTotgMono, "<gMono>");
                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalIBSCBSTotgMono, "<gMono>", "", "Faltou campos necessários", e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalIBSCBSTotgMono, "<gMono>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</gMono>");
                }
            }
        }
    }
}
