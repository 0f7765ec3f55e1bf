/*
 * Adds an empty naoImprimirDocumento tag through AddTagEmpty. Data is never split or read, so the
 * record's content has no effect on the output. Both catch blocks report under BoletoDados with
 * the boleto context, which matches the other boleto commands.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeBoletoNaoImprimirCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeBoletoNaoImprimirCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            try
            {
                // This call takes no field from the record, so no index into the data happens on
                // this path.
                AddTagEmpty("naoImprimirDocumento", string.Empty, sb);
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
