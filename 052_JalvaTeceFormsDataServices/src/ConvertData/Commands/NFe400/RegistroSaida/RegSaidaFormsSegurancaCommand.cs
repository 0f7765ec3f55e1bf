/*
 * Writes a formularioSeguranca element holding numero from field 1 and serie from field 2, both
 * passed to AddTag with the NotaRegistroPlacaVeiculo context. The start tag is appended before the
 * line is split, and the end tag in finally. Once the try is entered, the element is closed even
 * if a missing field is reported as an error.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.RegistroSaida
{
    internal class RegSaidaFormsSegurancaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public RegSaidaFormsSegurancaCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            sb.Append("<formularioSeguranca>");
            string[] c = this.Data.Split(Separator);
            try
            {
                if (this.Data != null)
                {
                    AddTag("numero", c[_numero], sb, NotaRegistroPlacaVeiculo, "formularioSeguranca");
                    AddTag("serie", c[_serie], sb, NotaRegistroPlacaVeiculo, "formularioSeguranca");
                }
            }
            catch (IndexOutOfRangeException ioEX)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaRegistroPlacaVeiculo, "<formularioSeguranca>", "", "Faltou campos necessários", ioEX.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaRegistroPlacaVeiculo, "<formularioSeguranca>", "", "Erro não identificado", ex.Message));
            }
            finally
            {
                sb.Append("</formularioSeguranca>");
            }
        }
        /// <summary>
        /// A line needs 3 fields. With 2 fields, c[2] throws, so only numero is written before the
        /// element is closed.
        /// </summary>
        private static readonly int _numero = 1; 
        private static readonly int _serie = 2;
    }
}
