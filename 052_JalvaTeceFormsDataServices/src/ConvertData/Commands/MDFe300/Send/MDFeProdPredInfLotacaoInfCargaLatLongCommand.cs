/*
 * Writes an <infLocalCarrega> element holding latitude and longitude from fields 1 and 2 of the
 * first line of the command data. It produces the same element as the CEP command, with
 * coordinates in place of a postal code, and labels errors with
 * ManifestoProdPredInfLotacaoInfCarregalatLong.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeProdPredInfLotacaoInfCargaLatLongCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int latitude = 1;

        private static readonly int longitude = 2;


        public MDFeProdPredInfLotacaoInfCargaLatLongCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<infLocalCarrega>");
            using (StringReader stringReader = new StringReader(Data))
            {
                // Lines after the first are ignored.
                string[] array = stringReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("latitude", array[latitude], sb, ManifestoProdPredInfLotacaoInfCarregalatLong, "<infLocalCarrega>");
                    // With a two-field line, the latitude tag is already written when this lookup
                    // throws. It remains in the output and a missing-fields error is recorded.
                    AddTag("longitude", array[longitude], sb, ManifestoProdPredInfLotacaoInfCarregalatLong, "<infLocalCarrega>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoProdPredInfLotacaoInfCarregalatLong, "<infLocalCarrega>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex2)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoProdPredInfLotacaoInfCarregalatLong, "<infLocalCarrega>", "", "Problema não identificado", ex2.Message));
                }
            }

            // Reached after normal completion and after a caught error alike, so the element is
            // always closed once the line was read.
            sb.Append("</infLocalCarrega>");
        }
    }
}
