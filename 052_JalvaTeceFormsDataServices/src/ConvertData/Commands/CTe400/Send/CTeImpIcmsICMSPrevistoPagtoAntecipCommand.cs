/*
 * Wraps one required field, vICMSPrevisto, in a <gICMSPrevistoPagtoAntecip> element appended to
 * the caller's StringBuilder. The field is taken from position 1 of the first line of Data. A
 * record without that position, or any other failure inside the try, becomes a TransformError on
 * Engine. The finally block then still closes the element.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeImpIcmsICMSPrevistoPagtoAntecipCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Only position 1 is read, so a record needs at least two fields.
        /// </summary>
        private static readonly int vICMSPrevisto = 1;
        
        public CTeImpIcmsICMSPrevistoPagtoAntecipCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<gICMSPrevistoPagtoAntecip>");
                var values = reader.ReadLine().Split(Separator);

                try
                {
                    // AddTag receives ConhecimentoImpICMSPrevistoPagtoAntecip and the group's
                    // opening tag as context for anything it reports.
                    AddTag("vICMSPrevisto", values[vICMSPrevisto], sb, ConhecimentoImpICMSPrevistoPagtoAntecip, "<gICMSPrevistoPagtoAntecip>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Reached when the line holds no separator at all: Split then returns a
                    // one-element array, so values[1] throws.
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSPrevistoPagtoAntecip, "<gICMSPrevistoPagtoAntecip>", "", "Faltou campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoImpICMSPrevistoPagtoAntecip, "<gICMSPrevistoPagtoAntecip>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    // Runs whether or not a handler fired, so the element is closed once the try
                    // has been entered.
                    sb.Append("</gICMSPrevistoPagtoAntecip>");
                }

            }
        }
    }
}
