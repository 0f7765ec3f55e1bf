/*
 * Writes a qrcode element with one codigo tag taken from field 1 of the split Data. This class is
 * internal, unlike the public boleto commands. The wrapper tags are appended inside try, with no
 * finally, and failures are recorded under BoletoQrcode through Engine.CreateError.
 */
using System;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    internal class NFeBoletoQrcodeCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// This is the position of the code in the split record; index 0 is not read.
        /// </summary>
        private static readonly int code = 1;

        public NFeBoletoQrcodeCommand(string data)
            : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            var SN = Data.Split(Separator);
            try
            {
                // This is appended before field 1 is indexed, while the closing tag is appended
                // only after AddTag returns.
                sb.Append("<qrcode>");
                AddTag("codigo", SN[code], sb, BoletoQrcode, "<qrcode>");
                sb.Append("</qrcode>");
            }
            catch (IndexOutOfRangeException exception)
            {
                Engine.CreateError(new TransformError(NumberLine, BoletoQrcode, "<qrcode>", string.Empty, "Faltou campos necessários", exception.Message));
            }
            catch (Exception exception)
            {
                Engine.CreateError(new TransformError(NumberLine, BoletoQrcode, "<qrcode>", string.Empty, "Erro não identificado", exception.Message));
            }
        }
    }
}
