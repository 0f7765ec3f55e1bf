/*
 * Emits the idLote tag for an exit-registration batch, choosing between the line's own lote field
 * and the engine's automatic value. Field 0 of the split line is passed as the context both to
 * AddTag and to every reported error.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.RegistroSaida
{
    internal class EnvRegSaidaLoteCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public EnvRegSaidaLoteCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            string[] row = this.Data.Split(Separator);

            try
            {
                // The automatic lote is used only when Parans.InsertAutomaticFields is on and
                // field 1 is null or empty. For example, with that setting on, an empty field 1
                // takes Parans.AutomaticLote. With it off, the empty field is passed through as it
                // is.
                if (this.Engine.Parans.InsertAutomaticFields && string.IsNullOrEmpty(row[loteId]))
                {
                    AddTag("idLote", this.Engine.Parans.AutomaticLote, sb, row[id], "envRegSaida");
                }
                else
                {
                    AddTag("idLote", row[loteId], sb, row[id], "envRegSaida");
                }
            }
            catch (IndexOutOfRangeException ioEX)
            {
                Engine.CreateError(new TransformError(NumberLine, row[id], "<envRegSaida>", "", "Faltou campos necessários", ioEX.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, row[id], "<envRegSaida>", "", "Erro não identificado", ex.Message));
            }
        }

        private static readonly int id = 0;
        private static readonly int loteId = 1;
    }
}
