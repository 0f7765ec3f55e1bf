/*
 * Turns the first line of Data into one <fat> element made of four optional tags: nFat, vOrig,
 * vDesc and vLiq from fields 1 to 4. It opens the element before parsing and closes it in finally.
 * Errors are reported through Engine.CreateError under NotaCobrFat. NFeCobrDupCommand handles the
 * <dup> entries, and NFeCobrHeaderCommand and NFeCobrFooterCommand wrap all of them in <cobr>.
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

    public class NFeCobrFatCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions in the split line.
        /// </summary>
        private static readonly int nFat = 1;
        private static readonly int vOrig = 2;
        private static readonly int vDesc = 3;
        private static readonly int vLiq = 4;

        public NFeCobrFatCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {
                sb.Append("<fat>");
                var lineData = strReader.ReadLine().Split(Separator);
                try
                {
                    // Unlike NFeCobrDupCommand, the whole array and the index are passed, so any
                    // indexing happens inside AddOptionalTag rather than in this method.
                    AddOptionalTag("nFat", lineData, nFat, sb);
                    AddOptionalTag("vOrig", lineData, vOrig, sb);
                    AddOptionalTag("vDesc", lineData, vDesc, sb);
                    AddOptionalTag("vLiq", lineData, vLiq, sb);
                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          NotaCobrFat,
                                                          "<fat>",
                                                          "",
                                                          "Faltou campos necessários",
                                                          ioore.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          NotaCobrFat,
                                                          "<fat>",
                                                          "",
                                                          "Erro não identificado",
                                                          ex.Message));
                }
                finally
                {
                    // In finally, so </fat> is appended after success and after any recorded
                    // error.
                    sb.Append("</fat>");
                }

            }
        }
    }


}
