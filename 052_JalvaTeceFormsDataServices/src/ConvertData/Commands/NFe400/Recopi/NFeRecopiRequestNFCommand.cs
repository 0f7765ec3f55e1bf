/*
 * Writes one NF element from a delimited line, with fields 1 to 6 mapped in order to Numero,
 * Serie, DataEmissao, DataEntrada, DataSaida and Valor. The two date fields go through
 * AddOptionalTag, which takes only the name, value and builder. The other four use AddTag with the
 * RecopiRequestNF context and the NF parent name. The finally block closes the element whatever
 * happens inside the try.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Recopi
{
    public class NFeRecopiRequestNFCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeRecopiRequestNFCommand(string data) : base(data) { }

        /// <summary>
        /// Field positions. A line needs 7 fields, indexes 0 to 6, to reach Valor.
        /// </summary>
        private static readonly int _numero = 1;
        private static readonly int _serie = 2;
        private static readonly int _dataEmissao = 3;
        private static readonly int _dataEntrada = 4;
        private static readonly int _dataSaida = 5;
        private static readonly int _valor = 6;

        public void Execute(System.Text.StringBuilder sb)
        {
            string[] c = this.Data.Split(Separator);
            sb.Append("<NF>");
            try
            {
                if (this.Data != null)
                {
                    AddTag("Numero", c[_numero], sb, RecopiRequestNF, "NF");
                    AddTag("Serie", c[_serie], sb, RecopiRequestNF, "NF");
                    AddTag("DataEmissao", c[_dataEmissao], sb, RecopiRequestNF, "NF");
                    // An optional tag still needs its field to exist. A 4-field line throws at
                    // c[4] here, so Valor is never written, the error is reported, and NF is still
                    // closed.
                    AddOptionalTag("DataEntrada", c[_dataEntrada], sb);
                    AddOptionalTag("DataSaida", c[_dataSaida], sb);
                    AddTag("Valor", c[_valor], sb, RecopiRequestNF, "NF");
                }
            }
            catch (IndexOutOfRangeException ioEX)
            {
                Engine.CreateError(new TransformError(NumberLine, RecopiRequestNF, "<NF>", "", "Faltou campos necessários", ioEX.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, RecopiRequestNF, "<NF>", "", "Erro não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</NF>");
            }
        }
    }
}
