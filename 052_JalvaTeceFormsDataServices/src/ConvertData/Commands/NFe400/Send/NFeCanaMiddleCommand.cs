/*
 * Adds three quantity totals to the <cana> element that is already open. It splits the first line
 * of Data and writes qTotMes, qTotAnt and qTotGer from fields 3, 4 and 5 through AddTag. It
 * appends no opening or closing tag of its own. Fields 1 and 2 of the line are not read.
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

    public class NFeCanaMiddleCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Zero-based positions in the split line.
        /// </summary>
        private static readonly int qTotMes = 3;
        private static readonly int qTotAnt = 4;
        private static readonly int qTotGer = 5;

        public NFeCanaMiddleCommand(string data) : base(data)
        {

        }

        public void Execute(StringBuilder sb)
        {
            using (StringReader strReader = new StringReader(Data))
            {

                // Only the first line of Data is used; any further lines are ignored.
                var lineData = strReader.ReadLine().Split(Separator);

                try
                {
                    // Tags are written in order until an index fails: with five fields (0–4),
                    // qTotMes and qTotAnt are written and then lineData[5] throws.
                    AddTag("qTotMes", lineData[qTotMes], sb, NotaCana, "<cana>");
                    AddTag("qTotAnt", lineData[qTotAnt], sb, NotaCana, "<cana>");
                    AddTag("qTotGer", lineData[qTotGer], sb, NotaCana, "<cana>");

                }
                catch (IndexOutOfRangeException ioore)
                {
                    // The error is recorded under NotaCana with "<cana>", the same context the
                    // header and footer use.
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
            }
        }
    }


}
