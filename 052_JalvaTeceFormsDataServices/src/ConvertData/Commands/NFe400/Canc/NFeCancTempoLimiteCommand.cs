/*
 * Writes a single tempoLimite tag whose value is field 1 of the delimited line, passed to AddTag
 * under the NotaCancTempoLimite record. The split happens inside the try, so a failure there is
 * recorded like any other. A line without a separator has no field 1 and is reported as missing
 * fields.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Canc
{
    using System;
    using System.Text;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

    public class NFeCancTempoLimiteCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeCancTempoLimiteCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            try
            {
                var fields = this.Data.Split(AbstractTransformToXml.Separator);

                // No length or value rule is applied, so an empty field 1 is passed to AddTag as
                // is.
                this.AddTag("tempoLimite", fields[1], sb, AbstractTransformToXmlNFe400.NotaCancTempoLimite, "tempoLimite");
            }
            catch (IndexOutOfRangeException itor)
            {
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaCancTempoLimite,
                                    "<tempoLimite>",
                                    string.Empty,
                                    "Faltou campos necessários",
                                    itor.Message));
            }
            catch (Exception ex)
            {
                this.Engine.CreateError(new TransformError(
                                    this.NumberLine,
                                    AbstractTransformToXmlNFe400.NotaCancTempoLimite,
                                    "<tempoLimite>",
                                    string.Empty,
                                    "Erro não identificado",
                                    ex.Message));
            }
        }
    }
}
