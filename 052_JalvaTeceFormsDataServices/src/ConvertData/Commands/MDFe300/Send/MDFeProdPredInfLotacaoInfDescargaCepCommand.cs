/*
 * Writes an <infLocalDescarrega> element containing the CEP from field 1 of the first line of the
 * command data. Errors are labelled with the inherited ManifestoProdPredInfLotacaoInfDescarregaCep
 * value.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.MDFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.MDFe300.Send
{
    public class MDFeProdPredInfLotacaoInfDescargaCepCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int CEP = 1;

        public MDFeProdPredInfLotacaoInfDescargaCepCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<infLocalDescarrega>");
            using (StringReader stringReader = new StringReader(Data))
            {
                // Splitting happens outside the try, so an exception there is not recorded by this
                // command; only lookup and tag failures reach the catch blocks.
                string[] array = stringReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("CEP", array[CEP], sb, ManifestoProdPredInfLotacaoInfDescarregaCep, "<infLocalDescarrega>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoProdPredInfLotacaoInfDescarregaCep, "<infLocalDescarrega>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex2)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoProdPredInfLotacaoInfDescarregaCep, "<infLocalDescarrega>", "", "Problema não identificado", ex2.Message));
                }
            }

            // Appended after the using block. Because every exception inside the try is caught, a
            // missing CEP still leaves a closed, empty element.
            sb.Append("</infLocalDescarrega>");
        }
    }
}
