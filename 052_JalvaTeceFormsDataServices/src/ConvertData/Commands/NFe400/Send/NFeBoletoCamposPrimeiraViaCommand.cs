/*
 * Appends one tag whose name is field 1 of Data and whose content is field 2. It reports errors
 * under BoletoDadosPrimeiraVia with the camposPrimeiraVia context, the element opened by
 * NFeBoletoCamposPrimeiraViaHeaderCommand. A missing field or any other exception is recorded
 * through Engine.CreateError and is not thrown.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeBoletoCamposPrimeiraViaCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int nType = 1;
        private static readonly int nValue = 2;

        public NFeBoletoCamposPrimeiraViaCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] SN = Data.Split(Separator);
            try
            {
                // The tag name comes from the data, so a record split into [X, vencimento, 10]
                // writes a vencimento tag containing 10.
                AddTag(SN[nType], SN[nValue], sb, BoletoDadosPrimeiraVia, "<camposPrimeiraVia>");
            }
            catch (IndexOutOfRangeException exception)
            {
                Engine.CreateError(new TransformError(NumberLine, BoletoDadosPrimeiraVia, "<camposPrimeiraVia>", string.Empty, "Faltou campos necessários", exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, BoletoDadosPrimeiraVia, "<camposPrimeiraVia>", string.Empty, "Erro não identificado", exception.Message));
            }
        }
    }
}
