/*
 * Writes an IPI element whose single child vIPIDevol comes from field 1 of the first line of Data.
 * The opening tag is appended before the try and the closing tag in finally, so the element is
 * balanced on every path that reaches the try. A missing field or an AddTag failure is reported as
 * a TransformError under NotaDetImpostoDevolIPI.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.Exceptions;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.IO;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoDevolIPICommand : AbstractTransformToXmlNFe400
        , ITransformToXmlCommand
    {
        /// <summary>
        /// With a one-field line, values[vIPIDevol] is out of range and the missing-fields branch
        /// runs.
        /// </summary>
        private static readonly int vIPIDevol = 1;

        public NFeDetImpostoDevolIPICommand(String data) : base(data) { }

        public void Execute(StringBuilder sb)
        {
            using (var reader = new StringReader(Data))
            {
                sb.Append(@"<IPI>");

                // If Data is empty, ReadLine returns null and Split throws before the try, leaving
                // <IPI> appended without its closing tag.
                string line = reader.ReadLine();

                var values = line.Split(Separator);

                try
                {
                    AddTag("vIPIDevol", values[vIPIDevol], sb, NotaDetImpostoDevolIPI, "<IPI>");
                }
                catch (IndexOutOfRangeException iore)
                {
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.NotaDetImpostoDevolIPI,
                                "<IPI>",
                                "",
                                "Faltou campos necessários",
                                iore.Message
                            ));
                }
                catch (Exception ex)
                {
                    // Fallback for any other exception, logged with its message.
                    Engine.CreateError(new TransformError(
                                NumberLine,
                                AbstractTransformToXmlNFe400.NotaDetImpostoDevolIPI,
                                "<IPI>",
                                "",
                                "Erro não identificado",
                                ex.Message
                            ));
                }
                finally
                {
                    sb.Append(@"</IPI>");
                }
            }
        }
    }
}
