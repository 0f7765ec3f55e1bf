/*
 * Emits a PISOutr element with CST, vBC, pPIS and vPIS, all required, read from the first
 * delimited line of Data. NFeDetImpostoPisPisOutrBCommand writes the same element name with a
 * different set of fields. This command reports its errors under NotaDetImpostoPISOutrA.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoPisPisOutrACommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line; index 0 is never read.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int vBC = 2;
        private static readonly int pPIS = 3;
        private static readonly int vPIS = 4;

        public NFeDetImpostoPisPisOutrACommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<PISOutr>");
                var fields = sr.ReadLine().Split(Separator);
                try
                {
                    // The order of these calls fixes the order of the child elements, with CST
                    // first and vPIS last.
                    AddTag("CST", fields[CST], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrA, "<PISOutr>");
                    AddTag("vBC", fields[vBC], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrA, "<PISOutr>");
                    AddTag("pPIS", fields[pPIS], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrA, "<PISOutr>");
                    AddTag("vPIS", fields[vPIS], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrA, "<PISOutr>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // A line with fewer than five fields throws at the first missing index. The
                    // error is recorded, the tags already written remain, and the finally block
                    // closes the element.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrA, "<PISOutr>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrA, "<PISOutr>", "",
                        "Erro não identificado", e.Message));
                }
                finally
                {
                    // Keeps PISOutr balanced whether or not a field was missing.
                    sb.Append("</PISOutr>");
                }
            }
        }
    }
}
