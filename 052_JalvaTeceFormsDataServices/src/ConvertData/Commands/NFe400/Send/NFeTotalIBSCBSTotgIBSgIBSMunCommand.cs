/*
 * Writes the gIBSMun group: vDif, vDevTrib and vIBSMun from fields 1 to 3 of Data's first line,
 * wrapped in <gIBSMun> tags with the closing tag in finally. Missing fields and other exceptions
 * inside the try are passed to Engine.CreateError with NumberLine and
 * NotaTotalIBSCBSTotgIBSgIBSMun instead of propagating.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTotalIBSCBSTotgIBSgIBSMunCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Same positions as in the gIBSUF command, with vIBSMun in place of vIBSUF. Field 0 is not
        /// read.
        /// </summary>
        private static readonly int vDif = 1;
        private static readonly int vDevTrib = 2;
        private static readonly int vIBSMun = 3;

        public NFeTotalIBSCBSTotgIBSgIBSMunCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            sb.Append("<gIBSMun>");
            using (var strStream = new StringReader(Data))
            {
                // Only the first line is used. An empty Data gives a null line, and Split then
                // throws outside the try, after <gIBSMun> has already been appended.
                string ln = strStream.ReadLine();
                string[] lnItens = ln.Split(Separator);

                try
                {
                    AddTag("vDif", lnItens[vDif], sb, NotaTotalIBSCBSTotgIBSgIBSMun, "<gIBSMun>");
                    AddTag("vDevTrib", lnItens[vDevTrib], sb, NotaTotalIBSCBSTotgIBSgIBSMun, "<gIBSMun>");
                    AddTag("vIBSMun", lnItens[vIBSMun], sb, NotaTotalIBSCBSTotgIBSgIBSMun, "<gIBSMun>");
                }
                catch (System.IndexOutOfRangeException e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalIBSCBSTotgIBSgIBSMun, "<gIBSMun>", "", "Faltou campos necessários", e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalIBSCBSTotgIBSgIBSMun, "<gIBSMun>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</gIBSMun>");
                }
            }
        }
    }
}
