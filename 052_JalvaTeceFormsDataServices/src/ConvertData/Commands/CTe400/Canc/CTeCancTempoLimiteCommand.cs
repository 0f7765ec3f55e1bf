/*
 * Writes the tempoLimite element from field 1 of the line, with "tempoLimite" as the parent name
 * passed to AddTag. Errors are not thrown. They are recorded through Engine.CreateError under
 * ConhecimentoCancTempoLimite, and no value is appended.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Canc
{
    public class CTeCancTempoLimiteCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeCancTempoLimiteCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            // The split is inside the try, unlike the other commands, but it raises nothing on its
            // own; only the index read can fail.
            try
            {
                //Separo os dados do SEPARATOR 
                string[] dataSplitted = Data.Split(Separator);

                //população da tag tempoLimite para o método de cancelar CT-e
                AddTag("tempoLimite", dataSplitted[1], sb, ConhecimentoCancTempoLimite, "tempoLimite");
            }
            catch (IndexOutOfRangeException ex)
            {
                // A line with no separator yields a single element, so reading index 1 ends here.
                Engine.CreateError(new TransformError(
                    NumberLine,
                    ConhecimentoCancTempoLimite,
                    "<tempoLimite>",
                    "",
                    "Faltou campos necessários",
                    ex.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(
                    NumberLine,
                    ConhecimentoCancTempoLimite,
                    "<tempoLimite>",
                    "",
                    "Erro não identificado",
                    ex.Message));
            }
        }
    }
}
