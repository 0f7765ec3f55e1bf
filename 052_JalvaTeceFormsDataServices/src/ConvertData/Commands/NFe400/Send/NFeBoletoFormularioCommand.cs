/*
 * Writes a single formulario tag whose content is field 1 of the split Data, reporting errors
 * under BoletoFormulario with the boleto context. A record without field 1 is recorded as the
 * missing-fields error, and any other exception is recorded as the generic error.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeBoletoFormularioCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeBoletoFormularioCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] SN = Data.Split(Separator);
            try
            {
                // The literal index 1 is the only field read; field 0 and anything after field 1
                // are ignored.
                AddTag("formulario", SN[1], sb, BoletoFormulario, "<boleto>");
            }
            catch (IndexOutOfRangeException exception)
            {
                Engine.CreateError(new TransformError(NumberLine, BoletoFormulario, "<boleto>", string.Empty, "Faltou campos necessários", exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, BoletoFormulario, "<boleto>", string.Empty, "Erro não identificado", exception.Message));
            }
        }
    }
}
