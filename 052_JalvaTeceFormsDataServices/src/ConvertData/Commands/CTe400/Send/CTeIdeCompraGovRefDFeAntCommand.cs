/*
 * Adds the optional refDFeAnt element from field 1 of the record. It appends no group tags itself,
 * so it relies on being executed while gCompraGov is open, which is also the parent its errors
 * name.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeIdeCompraGovRefDFeAntCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        private static readonly int refDFeAnt = 1;

        public CTeIdeCompraGovRefDFeAntCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            // The whole Data string is split, not just its first line.
            var v = Data.Split(Separator);

            try
            {
                AddOptionalTag("refDFeAnt", v[refDFeAnt], sb);
            }
            catch (IndexOutOfRangeException err)
            {
                // A record with only field 0 lands here, and nothing is written.
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeCompraGovRefDFeAnt, "<gCompraGov>", "", "Faltou campos necessários", err.Message));
            }
            catch (Exception erro)
            {
                Engine.CreateError(new TransformError(NumberLine, ConhecimentoIdeCompraGovRefDFeAnt, "<gCompraGov>", "", "Erro não identificado", erro.Message));
            }
        }
    }
}
