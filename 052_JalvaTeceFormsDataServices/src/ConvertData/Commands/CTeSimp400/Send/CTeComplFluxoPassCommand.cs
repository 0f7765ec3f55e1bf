/*
 * Writes one pass element of the fluxo group, holding the xPass field from field 1 of the split
 * line. A line can produce one pass element each time this command runs.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    /// <summary>
    /// Classe responsável por gerenciar o grupo pass do fluxo
    /// </summary>
    public class CTeComplFluxoPassCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        /// <summary>
        /// Construtor da classe
        /// </summary>
        /// <param name="data"></param>
        public CTeComplFluxoPassCommand(string data)
            : base(data)
        {
        }

        /// <summary>
        /// Zero-based index, so this is the second element after splitting.
        /// </summary>
        private static readonly int xPass = 1;

        /// <summary>
        /// Define a ordem da criação do XML
        /// CTeInfCTe-Compl
        /// </summary>
        /// <param name="sb"></param>
        public void Execute(StringBuilder sb)
        {
           
            // Split keeps empty entries, so a blank xPass still exists at index 1.
            string[] values = Data.Split(AbstractTransformToXml.Separator);

            try
            {
                // "<pass>" is appended before the index is read. If the line has only one field,
                // the open tag stays in the output but "</pass>" is never written.
                sb.Append("<pass>");
                // Direct indexing throws IndexOutOfRangeException on a short line, which the first
                // catch turns into a recorded error.
                AddOptionalTag("xPass", values[xPass], sb);
                sb.Append("</pass>");
            }
            catch(IndexOutOfRangeException ex)
            {
                // Reported as "Falta Campos" with the pass group code and the "<pass>" context.
                this.Engine.CreateError(new TransformError(NumberLine, ConhecimentoComplFluxoPass, "<pass>", string.Empty, "Falta Campos", ex.Message));
            }
            catch (Exception ex)
            {
                // Any other failure is logged generically and does not stop the conversion.
                this.Engine.CreateError(new TransformError(NumberLine, ConhecimentoComplFluxoPass, "<pass>", string.Empty, "Problema não identificado", ex.Message));
            }
        }
    }
}
