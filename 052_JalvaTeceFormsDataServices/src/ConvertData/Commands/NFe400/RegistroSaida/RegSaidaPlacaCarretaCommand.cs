/*
 * Builds a placaCarreta element from a delimited line: numPlaca comes from field 1 and cUF from
 * field 2, each sent to AddTag with the NotaRegistroPlacaVeiculo context and the placaCarreta
 * parent name. The start tag is written before splitting, and the end tag in finally, so a
 * reported missing field or other error still leaves the element closed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.RegistroSaida
{
    internal class RegSaidaPlacaCarretaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public RegSaidaPlacaCarretaCommand(string data) : base(data) { }

        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("<placaCarreta>");
            string[] c = this.Data.Split(Separator);
            try
            {
                if (this.Data != null)
                {
                    AddTag("numPlaca", c[_numPlaca], sb, NotaRegistroPlacaVeiculo, "placaCarreta");
                    AddTag("cUF", c[_cUF], sb, NotaRegistroPlacaVeiculo, "placaCarreta");
                }
            }
            catch (IndexOutOfRangeException ioEX)
            {
                // A 2-field line writes numPlaca, fails on c[2] and lands here. Only cUF is absent
                // from the closed element.
                Engine.CreateError(new TransformError(NumberLine, NotaRegistroPlacaVeiculo, "<placaCarreta>", "", "Faltou campos necessários", ioEX.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaRegistroPlacaVeiculo, "<placaCarreta>", "", "Erro não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</placaCarreta>");
            }
        }

        private static readonly int _numPlaca = 1; 
        private static readonly int _cUF = 2;
    }
}
