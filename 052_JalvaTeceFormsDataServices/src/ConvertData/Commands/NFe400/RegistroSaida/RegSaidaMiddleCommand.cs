/*
 * Adds the optional qtdVias child to the open regSaida element from field 6 of the line. It writes
 * no start or end tag of its own, so it has to run between the body and footer commands.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.RegistroSaida
{
    internal class RegSaidaMiddleCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public RegSaidaMiddleCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            string[] c = this.Data.Split(Separator);
            try
            {
                if (this.Data != null)
                {
                    AddOptionalTag("qtdVias", c[_qtdVias], sb); 
                }
            }
            catch (IndexOutOfRangeException ioEX)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaRegistro, "<regSaida>", "", "Faltou campos necessários", ioEX.Message));
            }
            catch (Exception ex)
            {
                Engine.CreateError(new TransformError(NumberLine, NotaRegistro, "<regSaida>", "", "Erro não identificado", ex.Message));
            }
        }

        /// <summary>
        /// Index 6 comes after the body command's indexes 1 to 5. A line with fewer than 7 fields
        /// is reported as missing fields under the NotaRegistro context.
        /// </summary>
        private static readonly int _qtdVias = 6; 
    }
}
