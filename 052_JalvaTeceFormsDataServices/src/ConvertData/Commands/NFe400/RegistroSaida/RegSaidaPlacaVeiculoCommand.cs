/*
 * Builds a placaVeiculo element from a delimited line, with numPlaca from field 1 and cUF from
 * field 2, both sent to AddTag with the NotaRegistroPlacaVeiculo context and the placaVeiculo
 * parent name. The start tag comes before the split, and finally appends the end tag, so the
 * element stays balanced when errors are reported to the engine instead of thrown.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.RegistroSaida
{
    internal class RegSaidaPlacaVeiculoCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public RegSaidaPlacaVeiculoCommand(string data) : base(data) { }

        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("<placaVeiculo>");
            string[] c = this.Data.Split(Separator);
            try
            {
                if (this.Data != null)
                {
                    AddTag("numPlaca", c[_numPlaca], sb, NotaRegistroPlacaVeiculo, "placaVeiculo");
                    AddTag("cUF", c[_cUF], sb, NotaRegistroPlacaVeiculo, "placaVeiculo");
                }
            }
            catch (IndexOutOfRangeException ioEX)
            {
                // Reached when the line has fewer than 3 fields. For example, with 2 fields only
                // numPlaca is written before the element is closed.
                Engine.CreateError(new TransformError(NumberLine, NotaRegistroPlacaVeiculo, "<placaVeiculo>", "", "Faltou campos necessários", ioEX.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaRegistroPlacaVeiculo, "<placaVeiculo>", "", "Erro não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</placaVeiculo>");
            }
        }

        private static readonly int _numPlaca = 1; 
        private static readonly int _cUF = 2;
    }
}
