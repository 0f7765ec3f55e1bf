/*
 * Emits a PISOutr element with CST, qBCProd, vAliqProd and vPIS, all required, from the first
 * delimited line of Data. It shares the element name with NFeDetImpostoPisPisOutrACommand, which
 * writes vBC and pPIS instead. This command reports its errors under NotaDetImpostoPISOutrB.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoPisPisOutrBCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. Index 0 is never read, so a complete line has five or more
        /// fields.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int qBCProd = 2;
        private static readonly int vAliqProd = 3;
        private static readonly int vPIS = 4;

        public NFeDetImpostoPisPisOutrBCommand(string data) : base(data)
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
                    AddTag("CST", fields[CST], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrB, "<PISOutr>");
                    AddTag("qBCProd", fields[qBCProd], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrB, "<PISOutr>");
                    AddTag("vAliqProd", fields[vAliqProd], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrB, "<PISOutr>");
                    AddTag("vPIS", fields[vPIS], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrB, "<PISOutr>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // Example: a line of three fields (indices 0 to 2) writes CST and qBCProd, and
                    // then fields[vAliqProd] throws. The error is recorded and swallowed.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrB, "<PISOutr>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoPISOutrB, "<PISOutr>", "",
                        "Erro não identificado", e.Message));
                }
                finally
                {
                    // Closes the element even after an error, so the output stays balanced.
                    sb.Append("</PISOutr>");
                }
            }
        }
    }
}
