/*
 * Wraps field 1 of one separated data line in qrCodCTe inside an infCTeSupl element, using AddTag
 * with the ConhecimentoQrCode group. AddTag receives the label "<qrCodCTe>", while the error
 * entries below use "<infCTeSupl>". Failures are recorded through Engine.CreateError, and the
 * finally block closes infCTeSupl.
 */
using System;
using System.IO;
using System.Text;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe;
using AbstractTransformToXmlCTe400 = JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.CTe.AbstractTransformToXmlCTe400;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.CTe400.Send
{
    public class CTeInfCTeSuplCommand : AbstractTransformToXmlCTe400, ITransformToXmlCommand
    {
        public CTeInfCTeSuplCommand(string data) : base(data)
        {
        }

        /// <summary>
        /// Index 0 of the split line is not read, so a one-field line has no value here.
        /// </summary>
        private static readonly int qrCodCTe = 1;

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append("<infCTeSupl>");
                var fields = reader.ReadLine().Split(Separator);

                try
                {
                    AddTag("qrCodCTe", fields[qrCodCTe], sb,
                        AbstractTransformToXmlCTe400.ConhecimentoQrCode, "<qrCodCTe>");
                }
                catch (IndexOutOfRangeException ex)
                {
                    // Without field 1, the output is <infCTeSupl></infCTeSupl> with nothing
                    // inside, plus a "Falta Campos" error.
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoQrCode,
                        "<infCTeSupl>", "",
                        "Falta Campos", ex.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(
                        this.NumberLine,
                        AbstractTransformToXmlCTe400.ConhecimentoQrCode,
                        "<infCTeSupl>", "",
                        "Problema não identificado", ex.Message));
                }
                finally
                {
                    // This runs after either catch, which keeps the element balanced with the
                    // opening tag written before the split.
                    sb.Append("</infCTeSupl>");
                }
            }
        }
    }
}
