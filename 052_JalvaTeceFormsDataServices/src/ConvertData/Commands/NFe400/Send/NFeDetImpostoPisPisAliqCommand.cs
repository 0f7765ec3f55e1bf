/*
 * Emits the PISAliq element from one delimited line. It writes the opening tag, then CST, vBC,
 * pPIS and vPIS in that order, all of them required, and then the closing tag from a finally
 * block. Errors go to Engine.CreateError rather than to the caller.
 */
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml;
using JalvaTec.eForms.DataServices.ConvertData.TransformEngines.TxtToXml.NFe;
using System;
using System.IO;
using System.Text;

namespace JalvaTec.eForms.DataServices.ConvertData.Commands.NFe400.Send
{
    public class NFeDetImpostoPisPisAliqCommand : AbstractTransformToXmlNFe400, ITransformToXmlCommand
    {
        /// <summary>
        /// Positions in the split line. Index 0 is never read, so a complete line has at least five
        /// fields.
        /// </summary>
        private static readonly int CST = 1;
        private static readonly int vBC = 2;
        private static readonly int pPIS = 3;
        private static readonly int vPIS = 4;

        public NFeDetImpostoPisPisAliqCommand(string data) : base(data)
        {
        }

        public void Execute(StringBuilder sb)
        {
            using (var sr = new StringReader(Data))
            {
                sb.Append("<PISAliq>");
                var fields = sr.ReadLine().Split(Separator);
                try
                {
                    AddTag("CST", fields[CST], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISAliq, "<PISAliq>");
                    AddTag("vBC", fields[vBC], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISAliq, "<PISAliq>");
                    AddTag("pPIS", fields[pPIS], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISAliq, "<PISAliq>");
                    AddTag("vPIS", fields[vPIS], sb, AbstractTransformToXmlNFe400.NotaDetImpostoPISAliq, "<PISAliq>");
                }
                catch (IndexOutOfRangeException e)
                {
                    // With four fields (indices 0 to 3), CST, vBC and pPIS are written and then
                    // fields[vPIS] throws. The error is recorded, and the partial element is still
                    // closed below.
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoPISAliq, "<PISAliq>", "",
                        "Faltou campos necessários", e.Message));
                }
                catch (Exception e)
                {
                    Engine.CreateError(new TransformEngines.TransformError(NumberLine, AbstractTransformToXmlNFe400.NotaDetImpostoPISAliq, "<PISAliq>", "",
                        "Erro não identificado", e.Message));
                }
                finally
                {
                    // Closes the element on every path through the try block.
                    sb.Append("</PISAliq>");
                }
            }
        }
    }
}
