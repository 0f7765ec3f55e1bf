/*
 * Emits the PISNT element, which holds only CST, read from position 1 of the first delimited line
 * of Data. The opening tag comes before the try block and the closing tag sits in finally.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoPisPisNtCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Index 0 is skipped, so the line needs at least two fields.
        /// </summary>
        private static readonly int CST = 1;

        public NFeDetImpostoPisPisNtCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<PISNT>");
                var fields = sr.ReadLine().Split(Separator);
                try
                {
                    AddTag("CST", fields[CST], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISNT, "<PISNT>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // A line with only one field throws at fields[CST]. The error is recorded and
                    // an empty PISNT element is left in sb.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoPISNT, "<PISNT>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoPISNT, "<PISNT>", "",
                        "Erro não identificado", e.Message));
                }
                finally
                {
                    // Runs on every path through the try block.
                    sb.Append("</PISNT>");
                }
            }
        }
    }
}
