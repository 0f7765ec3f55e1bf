/*
 * Writes the gEstornoCred element with vIBSEstCred and vCBSEstCred from fields 1 and 2 of Data's
 * first line. The opening tag is appended before the StringReader is created and the closing tag
 * in finally, so the pair is balanced whenever the try block is reached. Failures inside the try
 * are logged to Engine rather than thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeTotalIBSCBSTotgEstornoCredCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field 0 is not read. A two-field line fails at vCBSEstCred after the vIBSEstCred AddTag
        /// call has already run.
        /// </summary>
        private static readonly int vIBSEstCred = 1;
        private static readonly int vCBSEstCred = 2;

        public NFeTotalIBSCBSTotgEstornoCredCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            sb.Append("<gEstornoCred>");
            using (var strStream = new StringReader(Data))
            {
                string ln = strStream.ReadLine();
                string[] lnItens = ln.Split(Separator);

                try
                {
                    AddTag("vIBSEstCred", lnItens[vIBSEstCred], sb, NotaTotalIBSCBSTotgEstornoCred, "<gEstornoCred>");
                    AddTag("vCBSEstCred", lnItens[vCBSEstCred], sb, NotaTotalIBSCBSTotgEstornoCred, "<gEstornoCred>");
                }
                catch (System.IndexOutOfRangeException e)
                {
                    // Reaching this handler means the line had fewer than three fields.
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalIBSCBSTotgEstornoCred, "<gEstornoCred>", "", "Faltou campos necessários", e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaTotalIBSCBSTotgEstornoCred, "<gEstornoCred>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    sb.Append("</gEstornoCred>");
                }
            }
        }
    }
}
