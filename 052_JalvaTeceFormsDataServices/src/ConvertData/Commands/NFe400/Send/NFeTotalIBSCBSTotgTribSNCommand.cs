/*
 * Writes the gTribSN group with vIBSSN and vCBSSN from fields 1 and 2 of Data's first line, inside
 * <gTribSN> tags with the close in finally. Failures in the try are recorded through
 * Engine.CreateError under NotaTotalIBSCBSTotgTribSN.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTotalIBSCBSTotgTribSNCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 0 is not read. A line needs at least three fields, otherwise the vCBSSN lookup
        /// raises IndexOutOfRangeException.
        /// </summary>
        private static readonly int vIBSSN = 1;
        private static readonly int vCBSSN = 2;
        public NFeTotalIBSCBSTotgTribSNCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            sb.Append("<gTribSN>");
            using (var strStream = new StringReader(Data))
            {
                string ln = strStream.ReadLine();
                string[] lnItens = ln.Split(Separator);

                try
                {
                    AddTag("vIBSSN", lnItens[vIBSSN], sb, NotaTotalIBSCBSTotgTribSN, "<gTribSN>");
                    AddTag("vCBSSN", lnItens[vCBSSN], sb, NotaTotalIBSCBSTotgTribSN, "<gTribSN>");
                }
                catch (System.IndexOutOfRangeException e)
                {
                    // Reported with the missing-fields message, for example for a two-field line
                    // after vIBSSN has already gone through AddTag.
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalIBSCBSTotgTribSN, "<gTribSN>", "", "Faltou campos necessários", e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalIBSCBSTotgTribSN, "<gTribSN>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</gTribSN>");
                }
            }
        }
    }
}
