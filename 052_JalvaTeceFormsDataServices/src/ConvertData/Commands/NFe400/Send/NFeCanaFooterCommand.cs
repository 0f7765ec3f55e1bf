/*
 * Turns the first line of Data into the closing part of the <cana> element. It splits the line on
 * Separator, writes the vFor, vTotDed and vLiqFor tags from fields 6, 7 and 8, and then appends
 * </cana>. NFeCanaHeaderCommand appends the opening <cana> without closing it, so this command is
 * what ends that element. Missing or failing fields are reported through Engine.CreateError, and
 * Execute still returns normally.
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

    public class NFeCanaFooterCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions in the split line; this command reads only fields 6 to 8.
        /// </summary>
        private static readonly int vFor = 6;
        private static readonly int vTotDed = 7;
        private static readonly int vLiqFor = 8;

        public NFeCanaFooterCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {

                // Split runs outside the try, so an exception at this point (for example, ReadLine
                // returning null for empty Data) reaches the caller instead of Engine.
                var lineData = strReader.ReadLine().Split(Separator);
                try
                {

                    AddTag("vFor", lineData[vFor], sb, NotaCana, "<cana>");
                    AddTag("vTotDed", lineData[vTotDed], sb, NotaCana, "<cana>");
                    AddTag("vLiqFor", lineData[vLiqFor], sb, NotaCana, "<cana>");
                }
                catch (IndexOutOfRangeException ioore)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          NotaCana,
                                                          "<cana>",
                                                          "",
                                                          "Faltou campos necessários",
                                                          ioore.Message));
                }
                catch (Exception ex)
                {
                    Engine.CreateError(new TransformError(NumberLine,
                                                          NotaCana,
                                                          "<cana>",
                                                          "",
                                                          "Erro não identificado",
                                                          ex.Message));
                }
                finally
                {
                    // Sits in finally, so </cana> is appended after success and after either kind
                    // of recorded error.
                    sb.Append("</cana>");
                }
            }
        }
    }


}
