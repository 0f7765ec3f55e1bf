/*
 * Writes an <infLocalCarrega> element containing the CEP from field 1 of the first line of the
 * command data. Errors are labelled with the inherited ManifestoProdPredInfLotacaoInfCarregaCep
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
    public class MDFeProdPredInfLotacaoInfCargaCepCommand : AbstractTransformToXmlMDFe300, ITransformToXmlCommand
    {
        private static readonly int CEP = 1;


        public MDFeProdPredInfLotacaoInfCargaCepCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<infLocalCarrega>");
            using (StringReader stringReader = new StringReader(Data))
            {
                // Reading and splitting happen before the try, so only failures from the field
                // lookup and AddTag become recorded errors.
                string[] array = stringReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("CEP", array[CEP], sb, ManifestoProdPredInfLotacaoInfCarregaCep, "<infLocalCarrega>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoProdPredInfLotacaoInfCarregaCep, "<infLocalCarrega>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex2)
                {
                    Engine.CreateError(new TransformError(NumberLine, ManifestoProdPredInfLotacaoInfCarregaCep, "<infLocalCarrega>", "", "Problema não identificado", ex2.Message));
                }
            }

            // This sits outside the try but is still reached after any error caught above, because
            // both catch blocks swallow the exception. The element is therefore closed even when
            // CEP is missing.
            sb.Append("</infLocalCarrega>");
        }
    }
}
