/*
 * Opens the detExport element and writes the optional nDraw value taken from field 1 of Data's
 * first line. The element is left open here, and NFeDetExportFooterCommand appends the matching
 * close tag. Failures are reported to Engine as TransformErrors rather than thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetExportHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field index of nDraw. Unlike the AddTag calls in the sibling commands, the whole array
        /// and the index are passed to AddOptionalTag instead of an already indexed value.
        /// </summary>
        private static readonly int nDraw = 1;
        
        public NFeDetExportHeaderCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            using (var strStream = new StringReader(Data))
            {
                sb.Append("<detExport>");
                string ln = strStream.ReadLine();
                string[] lnItens = ln.Split(Separator);    
                                
                try
                {
                    AddOptionalTag("nDraw", lnItens, nDraw, sb);
                }
                catch (System.IndexOutOfRangeException e)
                {
                    // There is no finally block, so closing detExport is left to the footer
                    // command even after an error is recorded here.
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIPI, "<detExport>", "", "Faltou campos necessários", e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaDetImpostoIPI, "<detExport>", "", "Erro não identificado", e.Message));
                }
            }
        }
    }
}
