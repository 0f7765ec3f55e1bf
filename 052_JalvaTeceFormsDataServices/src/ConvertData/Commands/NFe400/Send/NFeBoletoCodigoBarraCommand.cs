/*
 * Writes a codigobarra element holding a codigo tag from field 1 and a formatado tag from field 2
 * of the split Data. The indexes are literals rather than named fields. The wrapper tags are
 * appended inside try, with no finally. Failures are recorded under BoletoCodigoBarra through
 * Engine.CreateError.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeBoletoCodigoBarraCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        public NFeBoletoCodigoBarraCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            string[] SN = Data.Split(Separator);
            try
            {
                sb.Append("<codigobarra>");
                // A record with fewer than three fields fails at one of these two lines, which
                // sends control to the missing-fields catch.
                AddTag("codigo", SN[1], sb, BoletoCodigoBarra, "<codigobarra>");
                AddTag("formatado", SN[2], sb, BoletoCodigoBarra, "<codigobarra>");
                sb.Append("</codigobarra>");
            }
            catch (IndexOutOfRangeException exception)
            {
                Engine.CreateError(new TransformError(NumberLine, BoletoCodigoBarra, "<codigobarra>", string.Empty, "Faltou campos necessários", exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, BoletoCodigoBarra, "<codigobarra>", string.Empty, "Erro não identificado", exception.Message));
            }
        }
    }
}
