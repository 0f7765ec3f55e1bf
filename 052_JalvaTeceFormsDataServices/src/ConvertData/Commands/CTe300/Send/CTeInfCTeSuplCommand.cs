/*
 * Wraps the QR code text from field 1 of the first data line in an infCTeSupl element as a
 * qrCodCTe child. The start tag is written before parsing and the end tag in finally. A missing
 * field or any other exception therefore still yields a balanced element, with the problem logged
 * through Engine under the line number.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe300.Send
{
    public class CTeInfCTeSuplCommand : AbstractTransformToXmlCTe300, ITransformToXmlCommand
    {
        private static readonly int qrCodCTe = 1;

        public CTeInfCTeSuplCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<infCTeSupl>");
                var linha = reader.ReadLine().Split(Separator);
                try
                {

                    // Field 0 of the line is not read; only index 1 is used.
                    AddTag("qrCodCTe", linha[qrCodCTe], sb, ConhecimentoQrCode, "<qrCodCTe>");

                }
                catch (IndexOutOfRangeException ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoQrCode, "<infCTeSupl>", "", "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine, ConhecimentoQrCode, "<infCTeSupl>", "", "Problema não identificado", ex.Message));
                }
                finally
                {
                    sb.Append("</infCTeSupl>");
                }
            }
        }
    }
}
