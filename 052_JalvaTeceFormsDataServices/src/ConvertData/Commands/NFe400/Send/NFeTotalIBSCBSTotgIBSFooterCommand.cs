/*
 * Writes the vIBS, vCredPres and vCredPresCondSus totals from fields 1 to 3 of Data's first line,
 * then closes gIBS. The opening tag comes from NFeTotalIBSCBSTotgIBSHeaderCommand, so any commands
 * run between the two nest their output inside gIBS. Errors are reported to Engine under
 * NotaTotalIBSCBSTotgIBS.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTotalIBSCBSTotgIBSFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions. Field 0 is skipped, so at least four fields are needed.
        /// </summary>
        private static readonly int vIBS = 1;
        private static readonly int vCredPres = 2;
        private static readonly int vCredPresCondSus = 3;

        public NFeTotalIBSCBSTotgIBSFooterCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            using (var strStream = new StringReader(Data))
            {
                string ln = strStream.ReadLine();
                string[] lnItens = ln.Split(Separator);

                try
                {
                    AddTag("vIBS", lnItens[vIBS], sb, NotaTotalIBSCBSTotgIBS, "<gIBS>");
                    AddTag("vCredPres", lnItens[vCredPres], sb, NotaTotalIBSCBSTotgIBS, "<gIBS>");
                    AddTag("vCredPresCondSus", lnItens[vCredPresCondSus], sb, NotaTotalIBSCBSTotgIBS, "<gIBS>");
                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalIBSCBSTotgIBS, "<gIBS>", "", "Faltou campos necessários", e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalIBSCBSTotgIBS, "<gIBS>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    // Appends </gIBS> even when a field was missing, which balances the element
                    // opened by the header command.
                    sb.Append("</gIBS>");
                }
            }
        }
    }
}
