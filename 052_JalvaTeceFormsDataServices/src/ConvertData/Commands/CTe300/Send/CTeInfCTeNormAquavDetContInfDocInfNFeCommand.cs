/*
 * Builds an <infNFe> element from the first line of Data, with field 1 as the required chave tag
 * and field 2 as the optional unidRat tag. Errors raised while adding tags go to
 * Engine.CreateError rather than being thrown. The closing </infNFe> is appended in finally, so
 * the element is closed on every path through the try.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormAquavDetContInfDocInfNFeCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split record; a valid line needs at least three fields, and index 0 is
        /// never read.
        /// </summary>
        private static readonly int chave = 1;
        private static readonly int unidRat = 2;

        public CTeInfCTeNormAquavDetContInfDocInfNFeCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                sb.Append("<infNFe>");
                string[] array = reader.ReadLine().Split(Separator);
                try
                {
                    AddTag("chave", array[chave], sb, ConhecimentoAquavDetContInfDocInfNFe, "<infNFe>");
                    AddOptionalTag("unidRat", array[unidRat], sb);
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Example: with a two-field record, chave is written from index 1 and then
                    // array[2] throws. The element keeps only the chave tag, and this error names
                    // the infNFe section.
                    Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoAquavDetContInfDocInfNFe, "<infNFe>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoAquavDetContInfDocInfNFe, "<infNFe>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</infNFe>");
                }
            }
        }
    }
}
