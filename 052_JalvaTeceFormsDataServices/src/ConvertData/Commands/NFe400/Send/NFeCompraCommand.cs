/*
 * Builds the <compra> element from up to three optional values: xNEmp, xPed and xCont, taken from
 * fields 1 to 3. The opening tag is written before parsing and the closing tag in finally. Errors
 * are reported through Engine.CreateError under NotaCompra.
 */
namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    using JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
    using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
    using System;
    using System.IO;
    using System.Text;

    public class NFeCompraCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions in the split line.
        /// </summary>
        private static readonly int xNEmp = 1;
        private static readonly int xPed = 2;
        private static readonly int xCont = 3;

        public NFeCompraCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {

                strReader.ReadLine();
                strReader.ReadLine();

                // Written before the fields are read, so the element appears even when every
                // optional value is absent.
                sb.Append("<compra>");
                // Splits the whole Data string rather than a line taken from strReader; for
                // one-line input the two give the same fields.
                var lineData = Data.Split(Separator);
                try
                {
                    // The array-and-index overload is used, so indexing for these optional tags is
                    // left to AddOptionalTag.
                    AddOptionalTag("xNEmp", lineData, xNEmp, sb);
                    AddOptionalTag("xPed", lineData, xPed, sb);
                    AddOptionalTag("xCont", lineData, xCont, sb);
                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          NotaCompra,
                                                          "<compra>",
                                                          "",
                                                          "Faltou campos necessários",
                                                          ioore.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          NotaCompra,
                                                          "<compra>",
                                                          "",
                                                          "Erro não identificado",
                                                          ex.Message));
                }
                finally
                {
                    // In finally, so </compra> always matches the opening tag above.
                    sb.Append("</compra>");
                }

            }
        }
    }


}
