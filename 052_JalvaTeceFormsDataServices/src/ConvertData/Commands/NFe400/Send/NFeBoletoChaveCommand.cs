/*
 * Writes a single chave tag whose content is field 1 of the split Data, reporting errors under
 * BoletoDados with the boleto context. A record with only field 0 raises IndexOutOfRangeException,
 * which is recorded as the missing-fields error; any other exception is recorded as the generic
 * error.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeBoletoChaveCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        private static readonly int nValue = 1;

        public NFeBoletoChaveCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] SN = Data.Split(Separator);
            try
            {
                // The tag name is fixed here, unlike NFeBoletoCamposCommand, which takes the name
                // from the record.
                AddTag("chave", SN[nValue], sb, BoletoDados, "<boleto>");
            }
            catch (IndexOutOfRangeException exception)
            {
                Engine.CreateError(new TransformError(NumberLine, BoletoDados, "<boleto>", string.Empty, "Faltou campos necessários", exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, BoletoDados, "<boleto>", string.Empty, "Erro não identificado", exception.Message));
            }
        }
    }
}
