/*
 * Writes the exportInd element. It reads only the first line of Data, splits it on Separator, and
 * emits nRE, chNFe and qExport from fields 1 to 3 inside <exportInd>. Any failure is reported to
 * Engine as a TransformError carrying NumberLine and NotaExportInd, instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetExportExportIndCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. Field 0 is never read, so a complete line needs at least
        /// four fields.
        /// </summary>
        private static readonly int nRE = 1;
        private static readonly int chNFe = 2;
        private static readonly int qExport = 3;

        public NFeDetExportExportIndCommand(string data) : base(data)
        {
        }

        public new void Execute(StringBuilder sb)
        {
            using (var strStream = new StringReader(Data))
            {
                sb.Append("<exportInd>");
                string ln = strStream.ReadLine();
                string[] lnItens = ln.Split(Separator);

                try
                {
                    AddTag("nRE", lnItens[nRE], sb, NotaExportInd, "<exportInd>");
                    AddTag("chNFe", lnItens[chNFe], sb, NotaExportInd, "<exportInd>");
                    AddTag("qExport", lnItens[qExport], sb, NotaExportInd, "<exportInd>");
                    
                }
                catch (System.IndexOutOfRangeException e)
                {
                    // The indices are evaluated in order. A three-field line fails at qExport
                    // after the nRE and chNFe AddTag calls have already run, and the error is
                    // recorded rather than thrown.
                    Engine.CreateError(new TransformError(NumberLine, NotaExportInd, "<exportInd>", "", "Faltou campos necessários", e.Message));
                }
                catch (System.Exception e)
                {
                    Engine.CreateError(new TransformError(NumberLine, NotaExportInd, "<exportInd>", "", "Erro não identificado", e.Message));
                }
                finally
                {
                    // Runs after success or after either caught error, so the <exportInd> opened
                    // above gets its closing tag in those cases.
                    sb.Append("</exportInd>");
                }
            }
        }
    }
}
