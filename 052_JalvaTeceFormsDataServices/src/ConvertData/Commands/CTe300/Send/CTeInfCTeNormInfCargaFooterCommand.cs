/*
 * Writes the closing part of the infCarga element from the first line of its input. It splits that
 * line on the shared separator, adds the optional vCargaAverb value, and then closes the element
 * that the header command in this set opened.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeNormInfCargaFooterCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        public CTeInfCTeNormInfCargaFooterCommand(string data) : base(data) { }

        /// <summary>
        /// Position in the split line; index 0 is not read here.
        /// </summary>
        private static readonly int vCargaAverb = 4;      // Campo OPCIONAL (N1a018)

        public void Execute(StringBuilder sb)
        {
            using (StringReader reader = new StringReader(this.Data))
            {
                string[] fields = reader.ReadLine().Split(AbstractTransformToXml.Separator);

                try
                {

                    // Field 4 is read from this footer line and is optional, so a line with fewer
                    // than five fields just leaves vCargaAverb out.
                    this.AddOptionalTag("vCargaAverb", fields, vCargaAverb, sb);
                }
                catch (IndexOutOfRangeException e)
                {
                    // A missing index becomes a "Falta Campos" TransformError tied to NumberLine;
                    // any other exception goes to the general handler below.
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCarga, "<infCarga>", "", "Falta Campos", e.Message));
                }
                catch (Exception e)
                {
                    this.Engine.CreateError(new TransformError(this.NumberLine, AbstractTransformToXmlCTe300.ConhecimentoInfCarga, "<infCarga>", "", "Problema não identificado", e.Message));
                }
                finally
                {
                    // This runs in finally, so infCarga is closed even when reading the field
                    // fails and an error is recorded instead.
                    sb.Append("</infCarga>");
                }
            }
        }
    }
}
