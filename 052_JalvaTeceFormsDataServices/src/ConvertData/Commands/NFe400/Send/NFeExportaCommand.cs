/*
 * Writes the exporta element from one separated text line. It opens the element, maps fields 1 to
 * 3 to child tags through the base class helpers, and closes the element in finally. Missing
 * fields are reported to the engine as errors instead of being thrown.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeExportaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Field positions in the split line; position 0 is not read here.
        /// </summary>
        private static readonly int UFSaidaPais = 1;
        private static readonly int xLocExporta = 2;
        private static readonly int xLocDespacho = 3;
        public NFeExportaCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<exporta>");
            string[] c = Data.Split(Separator);

            try
            {
                AddTag("UFSaidaPais", c[UFSaidaPais], sb, NotaExporta, "<exporta>");
                AddTag("xLocExporta", c[xLocExporta], sb, NotaExporta, "<exporta>");
                // This optional field is passed by position, while the required ones above are
                // read directly with c[...].
                AddOptionalTag("xLocDespacho", c, xLocDespacho, sb);
            }
            catch (IndexOutOfRangeException ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaExporta, "<exporta>", "", "Faltou campos necessários", ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaExporta, "<exporta>", "", "Erro não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</exporta>");
            }
        }
    }
}
