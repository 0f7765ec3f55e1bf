/*
 * Writes an <infLocalDescarrega> element with latitude and longitude from fields 1 and 2 of the
 * first line of the command data. It mirrors the unloading CEP command with coordinates instead
 * and labels errors with ManifestoProdPredInfLotacaoInfDescarregaLatLong.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeProdPredInfLotacaoInfDescargaLatLongCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int latitude = 1;

        private static readonly int longitude = 2;

        public MDFeProdPredInfLotacaoInfDescargaLatLongCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<infLocalDescarrega>");
            using (StringReader stringReader = new StringReader(Data))
            {
                // Only the first line of Data is considered.
                string[] array = stringReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("latitude", array[latitude], sb, ManifestoProdPredInfLotacaoInfDescarregaLatLong, "<infLocalDescarrega>");
                    // A line with exactly two fields writes latitude and then fails here. Latitude
                    // stays in the output alongside the recorded missing-fields error.
                    AddTag("longitude", array[longitude], sb, ManifestoProdPredInfLotacaoInfDescarregaLatLong, "<infLocalDescarrega>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoProdPredInfLotacaoInfDescarregaLatLong, "<infLocalDescarrega>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex2)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoProdPredInfLotacaoInfDescarregaLatLong, "<infLocalDescarrega>", "", "Problema não identificado", ex2.Message));
                }
            }

            // Closes the element whether the tags succeeded or an error was caught above.
            sb.Append("</infLocalDescarrega>");
        }
    }
}
