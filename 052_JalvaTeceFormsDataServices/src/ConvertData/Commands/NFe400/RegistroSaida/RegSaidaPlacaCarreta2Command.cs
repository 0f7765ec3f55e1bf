/*
 * Writes a placaCarreta2 element with numPlaca from field 1 and cUF from field 2, each passed to
 * AddTag with the NotaRegistroPlacaVeiculo context and placaCarreta2 as the parent name. The start
 * tag is appended before the split and the try, and the finally block appends the end tag. Errors
 * reported to the engine therefore still leave the element closed.
 */
using System;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.RegistroSaida
{
    internal class RegSaidaPlacaCarreta2Command : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public RegSaidaPlacaCarreta2Command(string data) : base(data) { }

        public void Execute(System.Text.StringBuilder sb)
        {
            sb.Append("<placaCarreta2>");
            string[] c = this.Data.Split(Separator);
            try
            {
                if (this.Data != null)
                {
                    AddTag("numPlaca", c[_numPlaca], sb, NotaRegistroPlacaVeiculo, "placaCarreta2");
                    AddTag("cUF", c[_cUF], sb, NotaRegistroPlacaVeiculo, "placaCarreta2");
                }
            }
            catch (IndexOutOfRangeException ioEX)
            {
                // With a 2-field line, numPlaca is written, then c[2] throws. The error is
                // recorded here, and finally still closes placaCarreta2.
                Engine.CreateError(new TransformError(NumberLine, NotaRegistroPlacaVeiculo, "<placaCarreta2>", "", "Faltou campos necessários", ioEX.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaRegistroPlacaVeiculo, "<placaCarreta2>", "", "Erro não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</placaCarreta2>");
            }
        }

        private static readonly int _numPlaca = 1; 
        private static readonly int _cUF = 2;
    }
}
