/*
 * Writes one optional refDFeAnt tag from field 1 into the currently open gCompraGov group without
 * adding group tags. Missing or failing fields are reported against gCompraGov using the
 * ConhecimentoIdeCompraGovRefDFeAnt key.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTeSimp;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTeSimp400.Send
{
    public class CTeIdeCompraGovRefDFeAntCommand : AbstractTransformToXmlCTeSimp400, ITransformToXmlCommand
    {
        private static readonly int refDFeAnt = 1;

        public CTeIdeCompraGovRefDFeAntCommand(string data)
            : base(data) { }

        public void Execute(StringBuilder sb)
        {
            string[] campos = this.Data.Split(AbstractTransformToXml.Separator);
            try
            {
                // Because campos[1] is read before the call, the field must exist even when empty;
                // a record of just one field is reported as missing fields.
                AddOptionalTag("refDFeAnt", campos[refDFeAnt], sb);
            }
            catch (IndexOutOfRangeException e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoIdeCompraGovRefDFeAnt, "<gCompraGov>", "", "Faltou campos necessários", e.Message));
            }
            catch (Exception e)
            {
                this.Engine.CreateError(new TransformError(this.NumberLine, ConhecimentoIdeCompraGovRefDFeAnt, "<gCompraGov>", "", "Erro não identificado", e.Message));
            }

        }
    }
}
