/*
 * Opens the <cana> element and fills in its first two values. It writes the opening tag, splits
 * the first line of Data on Separator, and adds safra and ref from fields 1 and 2 through AddTag.
 * No closing tag is written here; NFeCanaFooterCommand appends </cana> later. Missing or failing
 * fields are reported through Engine.CreateError and do not stop the run.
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

    public class NFeCanaHeaderCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions in the split line.
        /// </summary>
        private static readonly int safra = 1;
        private static readonly int reF = 2;

        public NFeCanaHeaderCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {


                // Appended before the line is read, so <cana> is written even when the fields turn
                // out to be missing.
                sb.Append("<cana>");
                var lineData = strReader.ReadLine().Split(Separator);
                try
                {
                    AddTag("safra", lineData[safra], sb, NotaCana, "<cana>");
                    AddTag("ref", lineData[reF],  sb, NotaCana, "<cana>");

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
                    // Unlike the footer, this method has no finally, so no tag is appended after
                    // an error.
                    Engine.CreateError(new TransformError(NumberLine,
                                                          NotaCana,
                                                          "<cana>",
                                                          "",
                                                          "Erro não identificado",
                                                          ex.Message));
                }
            }
        }
    }


}
