/*
 * Writes the gIBSUF group with vDif, vDevTrib and vIBSUF from fields 1 to 3 of Data's first line.
 * The open tag is appended before the reader is created and the close tag in finally. Errors
 * inside the try go to Engine under NotaTotalIBSCBSTotgIBSgIBSUF, so conversion continues.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTotalIBSCBSTotgIBSgIBSUFCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    { 
        /// <summary>
        /// Field positions: for a line with fields 0 through 3, field 1 becomes vDif, field 2
        /// vDevTrib and field 3 vIBSUF.
        /// </summary>
        private static readonly int vDif = 1;
        private static readonly int vDevTrib = 2;
        private static readonly int vIBSUF = 3;
        public NFeTotalIBSCBSTotgIBSgIBSUFCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            sb.Append("<gIBSUF>");
            using (var strStream = new StringReader(Data))
            {
                string ln = strStream.ReadLine();
                string[] lnItens = ln.Split(Separator);


                try
                {
                    AddTag("vDif", lnItens[vDif], sb, NotaTotalIBSCBSTotgIBSgIBSUF, "<gIBSUF>");
                    AddTag("vDevTrib", lnItens[vDevTrib], sb, NotaTotalIBSCBSTotgIBSgIBSUF, "<gIBSUF>");
                    AddTag("vIBSUF", lnItens[vIBSUF], sb, NotaTotalIBSCBSTotgIBSgIBSUF, "<gIBSUF>");
                }
                catch (System.IndexOutOfRangeException e)
                {
                    // A line with only three fields reaches this handler at vIBSUF, after the vDif
                    // and vDevTrib AddTag calls have already run.
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalIBSCBSTotgIBSgIBSUF, "<gIBSUF>", "", "Faltou campos necessários", e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalIBSCBSTotgIBSgIBSUF, "<gIBSUF>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</gIBSUF>");
                }
            }
        }
    }
}
